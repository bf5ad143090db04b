/*
 * Queries the license manager once and caches the result in a process-wide instance exposed
 * through IProtector. CreateProtector builds that instance on its first call, and Init then reads
 * the display name, remaining days, demo flag and the component's license type. Later calls return
 * the same object until ResetProtector clears the static field.
 */
using System.Windows.Forms;
using LicenseMgrLib;

namespace VALVOBEX.License
{
	public class LicenseProtector : IProtector
	{
		private static IProtector protector = null;

		private int m_LicenseLevel = 0;
		private int m_RemainingDays = 0;
		private bool m_IsDemo = false;
		private string m_DisplayName = "";

		#region Constructors
		
		private LicenseProtector(string componentName)
		{
			Init(componentName);
		}

		public static IProtector CreateProtector(string componentName)
		{
			// componentName matters only on the first call; later calls return the cached instance
			// even when they pass another component.
			if (protector == null)
			{
				protector = new LicenseProtector(componentName);
			}
			return protector;
		}

		public void ResetProtector()
		{
			// Clears only the static reference. Callers still holding the old instance keep its
			// values, and the next CreateProtector queries the manager again.
			protector = null;
		}

		private void Init(string componentName)
		{
			IIRLicenseManager2 irLicenseManager = new IRLicenseManagerClass();
			
			irLicenseManager.UpdateLicense();
			DisplayName = irLicenseManager.LicenseDisplayName;
			RemainingDays = irLicenseManager.RemainingDays;
			IsDemo = irLicenseManager.Demo != 0 ? true : false;

			LICENCE_TYPE license;
			// The license type maps to a level: NO_LICENCE 0, R8 1, PRO 2, STUDIO 3, any other
			// value 0.
			irLicenseManager.GetActivate(componentName, out license);
			if (license == LICENCE_TYPE.NO_LICENCE)
			{
				LicenseLevel = 0;
			}
			else if (license == LICENCE_TYPE.R8)
			{
				LicenseLevel = 1;
			}
			else if (license == LICENCE_TYPE.PRO)
			{
				LicenseLevel = 2;
			}
			else if (license == LICENCE_TYPE.STUDIO)
			{
				LicenseLevel = 3;
			}
			else
			{
				LicenseLevel = 0;
			}
		}
		#endregion

		#region Properties
		public string DisplayName
		{
			get { return m_DisplayName; }
			protected set { m_DisplayName = value; }
		}

		public int LicenseLevel
		{
			get { return m_LicenseLevel; }
			protected set { m_LicenseLevel = value; }
		}

		public int RemainingDays
		{
			get { return m_RemainingDays; }
			protected set { m_RemainingDays = value; }
		}

		public bool IsDemo
		{
			get { return m_IsDemo; }
			protected set { m_IsDemo = value; }
		}
		#endregion
	}
}
