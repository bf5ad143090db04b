namespace IRPhoto
{
    using System.Runtime.InteropServices;

    /// <summary>The coclass interface: what creating an IRPhoto gives.</summary>
    [ComImport]
    [Guid("C11A441B-CF6F-4719-80AB-E9222BE61426")]
    [CoClass(typeof(CIRPhotoClass))]
    public interface CIRPhoto : IIRPhoto, _IIRPhotoEvents_Event
    {
    }

    /// <summary>The photo control's source interface for events (the IID its event provider connects to).</summary>
    [ComImport]
    [Guid("87F23FE1-4CA6-48D0-9CDC-97000168BA04")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IIRPhotoEvents
    {
    }

    /// <summary>The events of _IIRPhotoEvents as .NET events, served by the event provider.</summary>
    [ComVisible(false)]
    [ComEventInterface(typeof(_IIRPhotoEvents), typeof(_IIRPhotoEvents_EventProvider))]
    public interface _IIRPhotoEvents_Event
    {
    }

    internal sealed partial class _IIRPhotoEvents_EventProvider
    {
        /// <summary>Lets go of the sinks still advised on the connection point, and of the point.</summary>
        public void Finalize()
        {
            if (m_ConnectionPoint == null)
                return;
            foreach (_IIRPhotoEvents_SinkHelper sink in m_aEventSinkHelpers)
                m_ConnectionPoint.Unadvise(sink.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
        }
    }
}
