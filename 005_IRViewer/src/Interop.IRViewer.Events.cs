namespace IRViewer
{
    using System.Runtime.InteropServices;

    /// <summary>The coclass interface: what creating an IRViewer gives.</summary>
    [ComImport]
    [Guid("3287C5C6-E282-400C-B364-3AE92C47662B")]
    [CoClass(typeof(CIRViewerClass))]
    public interface CIRViewer : IIRViewer, _IIRViewerEvents_Event
    {
    }

    /// <summary>The viewer's source interface for events; the viewer raises none that callers use.</summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IIRViewerEvents
    {
    }

    /// <summary>The events of _IIRViewerEvents as .NET events.</summary>
    [ComVisible(false)]
    public interface _IIRViewerEvents_Event
    {
    }
}
