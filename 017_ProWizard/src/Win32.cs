// Description:
//	Win32 API types and imports

using System;
using System.Runtime.InteropServices;

namespace ProWizard
{
	/// <summary>
	/// Contains Win32 API types and imports
	/// </summary>
	class Win32
	{
		//View styles
		public const int WS_CLIPCHILDREN = 0x2000000;
		/// <summary>
		/// These are window style bits, meant to be combined with bitwise OR.
		/// </summary>
		public const int WS_MINIMIZEBOX = 0x20000;
		public const int WS_SYSMENU = 0x80000;

		//The Header Item is valid for HDM_SETITEM messages
		public const int HDI_FORMAT = 0x0004;
        
		//iImage member is valid
		public const int HDI_IMAGE  = 0x0020;

		//HDITEM.fmt - Mask and format flags
		public const int HDF_LEFT        = 0;
		public const int HDF_RIGHT       = 1;
		public const int HDF_CENTER      = 2;
		public const int HDF_STRING      = 0x4000;
		public const int HDF_BITMAP_ON_RIGHT  = 0x1000;
		public const int HDF_IMAGE		= 0x0800;
		public const int HDF_SORTUP		= 0x0400;
		public const int HDF_SORTDOWN	= 0x0200;

		// <summary>
		// The LISTVIEWMESSAGEHANDLER uses these constants
		// </summary>
		
		//Windows messages
		public const int LVM_FIRST = 0x1000;
	    /// <summary>
	    /// Equals LVM_FIRST + 31. It returns the handle of the list view's header control, which
	    /// the HDM_ messages below are sent to.
	    /// </summary>
	    public const int LVM_GETHEADER = 0x1000 + 31;

		//Header messages
		public const int HDM_FIRST = 0x1200;
		/// <summary>
		/// Header messages are offsets from HDM_FIRST.
		/// </summary>
		public const int HDM_SETIMAGELIST = HDM_FIRST + 8;
		public const int HDM_SETITEM = HDM_FIRST + 12;
		

		/// <summary>
		/// Contains PInvoke functions
		/// </summary>

		//Sends a message to the specified window. The function calls the window procedure for the window and
		//does not return until the window procedure has processed the message.
		[DllImport("user32", EntryPoint="SendMessage")]
        public static extern IntPtr SendMessage(IntPtr Handle, int msg, IntPtr wParam, IntPtr lParam);

		//Sends a message to the specified window. The function calls the window procedure for the window and
		//does not return until the window procedure has processed the message.
		[DllImport("user32", EntryPoint="SendMessage")]
		public static extern IntPtr SendMessage2(IntPtr Handle, int msg, IntPtr wParam, ref HDITEM lParam);

		//Loads the specified module into the address space of the calling process
		[DllImport("kernel32.dll")]
		public static extern IntPtr LoadLibrary(string fileName);

		//Retrieves the address of an exported function or variable from the specified dynamic-link library (DLL)
		[DllImport("kernel32.dll", CallingConvention=CallingConvention.Winapi, CharSet=CharSet.Ansi, ExactSpelling=true)]
		public static extern UIntPtr GetProcAddress(IntPtr hModule, string procName);

		//Frees a loaded DLL
		[DllImport("kernel32.dll")]
		public static extern bool FreeLibrary(IntPtr hModule);
		
		// The DLLGETVERSION function is the only way to get the version of the DLL files
		// See http://msdn.microsoft.com/library/periodic/period97/s1097.htm
		[DllImport("comctl32.dll")]
		public static extern int DllGetVersion(ref DLLVERSIONINFO pdvi);
		
		// Sends the specified message to a window or windows. If the window was created
		// by the calling thread, SendNotifyMessage calls the window procedure for the window
		// and does not return until the window procedure has processed the message.
		// If the window was created by a different thread, SendNotifyMessage passes the
		// message to the window procedure and returns immediately; it does not wait for
		// the window procedure to finish processing the message.
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		public static extern Int32 SendNotifyMessage(IntPtr hwnd, IntPtr wMsg, IntPtr wParam, IntPtr lParam);
		
		// Defines a new window message that is guaranteed to be unique throughout the system.
		// The message value can be used when sending or posting messages.
		[DllImport("user32.dll")]
		public static extern UInt32 RegisterWindowMessage(string strMessage);
		//// End of LISTVIEW message handling functions

		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		public static extern Int32 SendMessage(IntPtr handle, int messg, int wparam, int lparam);

		//Define default constructor private to prevent instantiation.  
		private Win32()    {} 

		//Contains DLL vewsion information
		public struct DLLVERSIONINFO
		{
			public int cbSize;
			public int dwMajorVersion;
			public int dwMinorVersion;
			public int dwBuildNumber;
			public int dwPlatformID;
		}

		//A header item
		public struct HDITEM 
		{
			/// <summary>
			/// mask says which of the fields below the header control reads, such as HDI_FORMAT or
			/// HDI_IMAGE. The field order and types must match the native HDITEM struct for the ref
			/// marshaling in SendMessage2 to work.
			/// </summary>
			public Int32  mask;
			public Int32  cxy;
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string  pszText;
			public System.IntPtr hbm;
			public Int32  cchTextMax;
			/// <summary>
			/// Combine one alignment value (HDF_LEFT, HDF_RIGHT or HDF_CENTER) with the HDF_ flags.
			/// HDF_SORTUP and HDF_SORTDOWN draw the sort arrow.
			/// </summary>
			public Int32  fmt;
			public Int32  lParam;
			// DEVNOTE: flat is manaaged comctl32.dll version 4.71 or greater 
			// http://www.windowsitlibrary.com/Content/356/11/7.html#
			public Int32  iImage;        // index of the of the image in the image list
			public Int32  iOrder;        // where to draw this item
		}

		public enum LVM 
		{
            /// <summary>
            /// These values are sent with the int overload of SendMessage. The style mask goes in
            /// wParam and the new style bits in lParam.
            /// </summary>
            LVM_FIRST = 0x1000,  // ListView messages
            LVM_SETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 54,
            LVM_GETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 55
		}
            
		public enum LVS_EX 
		{
		    /// <summary>
		    /// Each of these is a single bit flag and can be combined with the others using bitwise
		    /// OR.
		    /// </summary>
		    LVS_EX_GRIDLINES        = 0x00000001,
		    LVS_EX_SUBITEMIMAGES    = 0x00000002,
		    LVS_EX_CHECKBOXES       = 0x00000004,
		    LVS_EX_TRACKSELECT      = 0x00000008,
		    LVS_EX_HEADERDRAGDROP   = 0x00000010,
		    LVS_EX_FULLROWSELECT    = 0x00000020,      // applies to report mode only
		    LVS_EX_ONECLICKACTIVATE = 0x00000040,
		    LVS_EX_TWOCLICKACTIVATE = 0x00000080,
		    LVS_EX_FLATSB           = 0x00000100,
		    LVS_EX_REGIONAL         = 0x00000200,
		    LVS_EX_INFOTIP          = 0x00000400,      // listview does InfoTips for you
		    LVS_EX_UNDERLINEHOT     = 0x00000800,
		    LVS_EX_UNDERLINECOLD    = 0x00001000,
		    LVS_EX_MULTIWORKAREAS   = 0x00002000,
		    LVS_EX_LABELTIP         = 0x00004000,      // listview unfolds partly hidden labels if it does not have infotip text
		    LVS_EX_BORDERSELECT     = 0x00008000,      // border selection style instead of highlight
		    LVS_EX_DOUBLEBUFFER     = 0x00010000,
		    LVS_EX_HIDELABELS       = 0x00020000,
		    LVS_EX_SINGLEROW        = 0x00040000,
		    LVS_EX_SNAPTOGRID       = 0x00080000,      // Icons automatically snap to grid.
		    LVS_EX_SIMPLESELECT     = 0x00100000      // Also changes overlay rendering to top right for icon mode.
		}

	}
}
