namespace LicenseMgrLib
{
    using System.Runtime.InteropServices;

    /// <summary>The coclass interface: what creating an IRLicenseManager gives.</summary>
    [ComImport]
    [Guid("C9FE0DDF-9FCA-44BF-9684-D862D03BE464")]
    [CoClass(typeof(IRLicenseManagerClass))]
    public interface IRLicenseManager : IIRLicenseManager2, _IIRLicenseManagerEvents_Event
    {
    }

    /// <summary>The licence manager's source interface for events (the IID its event provider connects to).</summary>
    [ComImport]
    [Guid("87E0CBBD-AC40-4526-B286-AC7586343AEA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IIRLicenseManagerEvents
    {
    }

    /// <summary>The events of _IIRLicenseManagerEvents as .NET events, served by the event provider.</summary>
    [ComVisible(false)]
    [ComEventInterface(typeof(_IIRLicenseManagerEvents), typeof(_IIRLicenseManagerEvents_EventProvider))]
    public interface _IIRLicenseManagerEvents_Event
    {
    }

    internal sealed partial class _IIRLicenseManagerEvents_EventProvider
    {
        /// <summary>Lets go of the sinks still advised on the connection point, and of the point.</summary>
        public void Finalize()
        {
            if (m_ConnectionPoint == null)
                return;
            foreach (_IIRLicenseManagerEvents_SinkHelper sink in m_aEventSinkHelpers)
                m_ConnectionPoint.Unadvise(sink.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
        }
    }
}
