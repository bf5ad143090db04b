/* Stand-in for the few user32 calls the Panorama Tool makes under Mono; it is not Windows'
 * user32. Mono loads it as libuser32.so from the program's folder. */
#include <stdint.h>
#include <string.h>

#define MAX_NAMES 64
#define MAX_WINDOWS 256
#define LVM_SETEXTENDEDLISTVIEWSTYLE 0x1036
#define LVM_GETEXTENDEDLISTVIEWSTYLE 0x1037

static char names[MAX_NAMES][128];
static int name_count;
static struct { intptr_t hwnd; int style; } styles[MAX_WINDOWS];
static int style_count;

/* One id per message name, from 0xC000 as on Windows. */
unsigned int RegisterWindowMessage(const char *name)
{
    int i;
    for (i = 0; i < name_count; i++)
        if (strcmp(names[i], name) == 0)
            return 0xC000 + i;
    if (name_count == MAX_NAMES)
        return 0;
    strncpy(names[name_count], name, sizeof names[0] - 1);
    return 0xC000 + name_count++;
}

/* No other program listens here: the broadcast reaches nobody. */
int SendNotifyMessage(intptr_t hwnd, intptr_t msg, intptr_t wparam, intptr_t lparam)
{
    return 1;
}

/* Keeps a list view's extended style, as the list view itself would. */
intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    int i;
    for (i = 0; i < style_count && styles[i].hwnd != hwnd; i++)
        ;
    if (msg == LVM_GETEXTENDEDLISTVIEWSTYLE)
        return i < style_count ? styles[i].style : 0;
    if (msg == LVM_SETEXTENDEDLISTVIEWSTYLE && i < MAX_WINDOWS) {
        int old = i < style_count ? styles[i].style : 0;
        styles[i].hwnd = hwnd;
        styles[i].style = (int)lparam;
        if (i == style_count)
            style_count++;
        return old;
    }
    return 0;
}
