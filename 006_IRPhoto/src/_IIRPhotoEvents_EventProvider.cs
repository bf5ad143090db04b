/*
 * Links a COM source object's event interface to .NET subscribers: the constructor keeps the
 * source as a connection point container, Init finds the connection point and starts an empty sink
 * list, and Dispose cleans up.
 */
namespace IRPhoto{
    
    
    /// <summary>
    ///Wrapper for _IIRPhotoEvents_EventProvider event sink helper.
    ///</summary>
    internal sealed partial class _IIRPhotoEvents_EventProvider : _IIRPhotoEvents_Event, System.IDisposable {
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Sink helpers registered with the connection point; Init creates the list, so it is null
        /// until Init runs.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            // Interface id of the event interface, passed by reference to FindConnectionPoint.
            System.Guid IID__IIRPhotoEvents_Event = new System.Guid(new byte[] {
                        225,
                        63,
                        242,
                        135,
                        166,
                        76,
                        208,
                        72,
                        156,
                        220,
                        151,
                        0,
                        1,
                        104,
                        186,
                        4});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref IID__IIRPhotoEvents_Event, out tempConnectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tempConnectionPoint));
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// The cast throws InvalidCastException when the source is not a connection point
        /// container; Init is not called here.
        /// </summary>
        public _IIRPhotoEvents_EventProvider(object sourceObject) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(sourceObject));
        }
        
        public void Dispose() {
            // Runs the finalization cleanup now, then suppresses the finalizer so it does not run
            // again.
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
