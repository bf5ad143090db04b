/*
 * Read-only license status, plus a method to reset the protector.
 */
namespace VALVOBEX.License
{
	public interface IProtector
	{
		string DisplayName
		{
			get;
		}
		int LicenseLevel
		{
			get;
		}
		int RemainingDays
		{
			get;
		}
		bool IsDemo
		{
			get;
		}

		void ResetProtector();
	}
}
