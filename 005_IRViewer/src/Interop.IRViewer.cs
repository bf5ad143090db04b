/*
 * Declares the COM interop types for a viewer control: an interface with one method that sets the
 * control's size in pixels through dispatch id 2, a coclass whose extern method passes that call
 * to the COM object, and an event sink helper that holds a connection cookie.
 */
namespace IRViewer
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport]
    [Guid("3287C5C6-E282-400C-B364-3AE92C47662B")]
    [TypeLibType(4160)]
    public interface IIRViewer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void SetControlSize([In][ComAliasName("stdole.OLE_XSIZE_PIXELS")] int x, [In][ComAliasName("stdole.OLE_YSIZE_PIXELS")] int y);
    }
    
    [Guid("C5F5764B-B932-4F33-8BF3-9941F22FAE18")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("IRViewer._IIRViewerEvents\0\0")]
    [TypeLibType(2)]
    [ComImport]
    public class CIRViewerClass : IIRViewer, CIRViewer, _IIRViewerEvents_Event
    {
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetControlSize([In][ComAliasName("stdole.OLE_XSIZE_PIXELS")] int x, [In][ComAliasName("stdole.OLE_YSIZE_PIXELS")] int y);
    }
    
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IIRViewerEvents_SinkHelper : _IIRViewerEvents
    {
        /// <summary>
        /// Starts at zero from the constructor and holds the connection cookie once a caller stores
        /// one.
        /// </summary>
        public int m_dwCookie;
        
        internal _IIRViewerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }
}
