/*
 * Declares COM interop types: a class and an interface that both expose Open, which passes a path
 * as a BSTR under dispatch id 1, plus a sealed class that implements the event interface and holds
 * an int cookie starting at zero.
 */
namespace IRPhoto
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface((short) 0), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IIRPhotoEvents_SinkHelper : _IIRPhotoEvents
    {
        public int m_dwCookie;

        internal _IIRPhotoEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    /// <summary>
    /// The source-interface string is null-delimited and names _IIRPhotoEvents as the interface
    /// whose events this class raises.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("8A903829-A978-4540-ADF9-E0806426F83B"), TypeLibType((short) 2), ComSourceInterfaces("IRPhoto._IIRPhotoEvents\0\0")]
    public class CIRPhotoClass : IIRPhoto, CIRPhoto, _IIRPhotoEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void Open([In, MarshalAs(UnmanagedType.BStr)] string path);
    }

    [ComImport, Guid("C11A441B-CF6F-4719-80AB-E9222BE61426"), TypeLibType((short) 0x1040)]
    public interface IIRPhoto
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string path);
    }
}
