using System;
using System.Runtime.InteropServices;

namespace FreePanoramaTool.Utilities
{
    /// <summary>
    /// The Win32 list view messages and styles the file views use to switch between one row
    /// (film strip) and wrapped items.
    /// </summary>
    class Win32
    {
        public const int LVM_FIRST = 0x1000;
        public const int LVM_SETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 54;
        public const int LVM_GETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 55;

        [Flags]
        public enum LVS_EX
        {
            LVS_EX_SINGLEROW = 0x00040000,
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern Int32 SendMessage(IntPtr handle, int messg, int wparam, int lparam);

        private Win32() { }
    }
}
