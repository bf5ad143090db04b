namespace VALVOBEX.License
{
	/// <summary>
	/// The levels LicenseProtector gives (none 0, R8 1, PRO 2, STUDIO 3), by the names the portal
	/// compares them with.
	/// </summary>
	public static class LicenseLevel
	{
		/// <summary>The first, limited level: an R8 licence.</summary>
		public const int Ltd1 = 1;
	}
}
