/*
 * Wraps a COM object as a connection point container and looks up one event connection point by
 * interface identifier. The constructor only stores the container, so Init must run before the
 * connection point or sink list is used.
 */
namespace LicenseMgrLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    internal sealed partial class _IIRLicenseManagerEvents_EventProvider : _IIRLicenseManagerEvents_Event, IDisposable
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Stays null until Init runs.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint RCWOutParam = null;
            // Identifier of the outgoing event interface whose connection point is requested.
            Guid g = new Guid(new byte[] { 189, 0xcb, 0xe0, 0x87, 0x40, 0xac, 0x26, 0x45, 0xb2, 0x86, 0xac, 0x75, 0x86, 0x34, 0x3a, 0xea });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out RCWOutParam);
            this.m_ConnectionPoint = RCWOutParam;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// The cast throws InvalidCastException when RCWin lacks IConnectionPointContainer.
        /// </summary>
        public _IIRLicenseManagerEvents_EventProvider(object RCWin)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)RCWin;
        }

        public void Dispose()
        {
            this.Finalize();
            // Cleanup already ran, so the finalizer need not run again.
            GC.SuppressFinalize(this);
        }
    }
}
