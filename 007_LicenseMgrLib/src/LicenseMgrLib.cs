/*
 * Declares how .NET code reaches a COM licence-manager component and the enums it uses. The
 * interface and coclass list the same members with the same DispIds. Each member is extern with
 * InternalCall, so no managed body exists and every call crosses into the COM object. Enums carry
 * the function level and the change status as plain integers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LicenseMgrLib
{
	/// <summary>
	/// As a dual interface, callers may bind through the vtable or through IDispatch by DispId.
	/// Member order here fixes the vtable slots, so reordering members breaks early-bound calls.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("C9FE0DDF-9FCA-44BF-9684-D862D03BE464")]
	[ComImport]
	public interface IIRLicenseManager2
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void GetActivate([In][MarshalAs(UnmanagedType.BStr)] string Id, [ComAliasName("LicenseMgrLib.LICENCE_TYPE")] out LICENCE_TYPE FuncLevel);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void UpdateLicense();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		void ApplyActivationKey([In][MarshalAs(UnmanagedType.BStr)] string Key);

		/// <summary>
		/// Differs from ApplyActivationKey only by also handing back a LicenseChangeStatus through
		/// status.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		void ApplyActivationKey2([In][MarshalAs(UnmanagedType.BStr)] string Key, [ComAliasName("LicenseMgrLib.LicenseChangeStatus")] out LicenseChangeStatus status);
		[DispId(3)]
		string LicenseDisplayName { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(4)]
		int RemainingDays { [MethodImpl(MethodImplOptions.InternalCall)] get; }

		[DispId(5)]
		int Demo { [MethodImpl(MethodImplOptions.InternalCall)] get; }
	}

	/// <summary>
	/// The source interface names form a null-separated list, and the double null ends it.
	/// </summary>
	[ComSourceInterfaces("LicenseMgrLib._IIRLicenseManagerEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("7F9264DC-2646-4A3A-A2E8-7F89C9F9536D")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class IRLicenseManagerClass : IIRLicenseManager2, IRLicenseManager, _IIRLicenseManagerEvents_Event
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern void GetActivate([In][MarshalAs(UnmanagedType.BStr)] string Id, [ComAliasName("LicenseMgrLib.LICENCE_TYPE")] out LICENCE_TYPE FuncLevel);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern void UpdateLicense();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void ApplyActivationKey([In][MarshalAs(UnmanagedType.BStr)] string Key);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern void ApplyActivationKey2([In][MarshalAs(UnmanagedType.BStr)] string Key, [ComAliasName("LicenseMgrLib.LicenseChangeStatus")] out LicenseChangeStatus status);
		[DispId(3)]
		public virtual extern string LicenseDisplayName { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(4)]
		public virtual extern int RemainingDays { [MethodImpl(MethodImplOptions.InternalCall)] get; }

		[DispId(5)]
		public virtual extern int Demo { [MethodImpl(MethodImplOptions.InternalCall)] get; }
	}

	/// <summary>
	/// Holds the same numbers as LICENCE_TYPE, so a cast between the two keeps the level.
	/// </summary>
	public enum __MIDL___MIDL_itf_LicenseMgr_0001_0064_0001
	{
		FUNCTION_OFF = 0,
		FUNCTION_LEVEL_1 = 1,
		FUNCTION_LEVEL_2 = 2,
		FUNCTION_LEVEL_3 = 3
	}

	public enum __MIDL___MIDL_itf_LicenseMgr_0001_0064_0002
	{
		NoChange = 0,
		Upgraded = 1,
		Downgraded = 2
	}

	public enum LICENCE_TYPE
	{
		FUNCTION_OFF = 0,
		FUNCTION_LEVEL_1 = 1,
		FUNCTION_LEVEL_2 = 2,
		FUNCTION_LEVEL_3 = 3,
		// The names the licence protectors use for the four levels.
		NO_LICENCE = FUNCTION_OFF,
		R8 = FUNCTION_LEVEL_1,
		PRO = FUNCTION_LEVEL_2,
		STUDIO = FUNCTION_LEVEL_3
	}

	public enum LicenseChangeStatus
	{
		NoChange = 0,
		Upgraded = 1,
		Downgraded = 2
	}

	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _IIRLicenseManagerEvents_SinkHelper : _IIRLicenseManagerEvents
	{
		public int m_dwCookie;
		/// <summary>
		/// The constructor is internal, so only this assembly creates sinks, and m_dwCookie starts
		/// at 0.
		/// </summary>
		internal _IIRLicenseManagerEvents_SinkHelper()
		{
			m_dwCookie = 0;
		}
	}
}
