/*
 * Declares the Win32 interop used to color list view group headers. SetGroupHeaderColor fills an
 * LVGROUPMETRICS structure with its own size and a mask that selects only the text color, then
 * sends LVM_SETGROUPMETRICS to the given window handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PortalControlLibrary
{
    public class ListViewAPI
    {
        /// <summary>
        /// Field order and int sizes must match the native group-metrics layout, because the struct
        /// is passed by reference straight to SendMessage.
        /// </summary>
        public struct LVGROUPMETRICS
        {
            /// <summary>
            /// Size of the structure, in bytes.
            /// </summary>
            public int cbSize;
            public int mask;
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
            public int crLeft;
            public int crTop;
            public int crRight;
            public int crBottom;
            public int crHeader;
            public int crFooter;
        }

        [DllImport("User32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref LVGROUPMETRICS lParam);

        public const int LVM_FIRST = 0x1000;
        public const int LVM_SETGROUPMETRICS = (LVM_FIRST + 155);

        /// <summary>
        /// These are bit flags that can be combined with OR; here only LVGMF_TEXTCOLOR is set.
        /// </summary>
        public const int LVGMF_NONE = 0;
        public const int LVGMF_BORDERSIZE = 1;
        public const int LVGMF_BORDERCOLOR = 2;
        public const int LVGMF_TEXTCOLOR = 4;

        public static void SetGroupHeaderColor(IntPtr handle, int color)
        {
            LVGROUPMETRICS metrics = new LVGROUPMETRICS();
            metrics.cbSize = Marshal.SizeOf(typeof(LVGROUPMETRICS));
            metrics.mask = LVGMF_TEXTCOLOR;
            // crHeader is a Win32 COLORREF laid out as 0x00BBGGRR, so red and blue are swapped
            // compared with 0xRRGGBB for any color whose channels differ.
            metrics.crHeader = color;
            int result = (int)SendMessage(handle, LVM_SETGROUPMETRICS, 0, ref metrics);
        }

    }
}
