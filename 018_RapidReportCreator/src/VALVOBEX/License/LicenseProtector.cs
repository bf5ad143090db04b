/*
 * Keeps license status, read once from a COM license manager, in one shared instance.
 * CreateProtector builds that instance on its first call with the given component name. Later
 * calls return the same instance and ignore their argument until ResetProtector clears it. Init
 * refreshes the license, copies the display name, remaining days and demo flag, and then turns the
 * component's activation type into a level from 0 to 3.
 */
namespace VALVOBEX.License
{
	using System;
	using System.Windows.Forms;

	using LicenseMgrLib;
	/// <summary>
	/// Summary description for LicenseProtector.
	/// </summary>
	public class LicenseProtector : IProtector
	{
		private LicenseProtector(String componentName)
		{
			Init(componentName);
		}
		
		private static IProtector protector;
		
		private int m_LicenseLevel;

		private int m_RemainingDays;
		
		private bool m_IsDemo;

		private String m_DisplayName = "";

		//
		// returns single instance of the class LicenseProtector
		//
		public static IProtector CreateProtector(String componentName)
		{
			if( protector == null)
			{
				// Init runs only here, so the license is read once per instance.
				protector = new LicenseProtector(componentName);
			} 
			return protector;
		}

        // resets the single instance of the license protector
        public void ResetProtector()
        {
            // The next CreateProtector call builds a new instance and reads the license again.
            // References to the old instance keep their old values.
            protector = null;
        }
		//------------------- Init -------------------------

		//
		// Initialize and get license 
		//
		private void Init(String componentName)
		{
			IIRLicenseManager2 iRLicenseManagerInstance ;
			LICENCE_TYPE defaultLicenceType;


            iRLicenseManagerInstance = new IRLicenseManagerClass();
            // The license is updated before any of its values are read.
            iRLicenseManagerInstance.UpdateLicense();
			

			DisplayName = iRLicenseManagerInstance.LicenseDisplayName;
			RemainingDays = iRLicenseManagerInstance.RemainingDays;
			// Any nonzero Demo value counts as a demo.
			IsDemo = (iRLicenseManagerInstance.Demo != 0);

			iRLicenseManagerInstance.GetActivate(componentName, out defaultLicenceType);

			// The levels go NONE 0, DEMO 1, DEMO_ORG 2, COMPLETE 3. Any type not listed falls back
			// to 0.
			if( defaultLicenceType == LICENCE_TYPE.IR_NONE )
			{
				LicenseLevel = 0;
			}
			else if( defaultLicenceType == LICENCE_TYPE.IR_DEMO )
			{
				LicenseLevel = 1;
			}
			else if( defaultLicenceType == LICENCE_TYPE.IR_DEMO_ORG )
			{
				LicenseLevel = 2;
			}
			else if( defaultLicenceType == LICENCE_TYPE.COMPLETE )
			{
				LicenseLevel = 3;
			}
			else
			{
				LicenseLevel = 0;
			}
		}

        /// <summary>
        /// Gets license display name
        /// </summary>
		public String DisplayName
		{
			get
			{
				return(m_DisplayName);
			}
			protected set
			{ 
				m_DisplayName = value;
			}
		}

		/// <summary>
		/// Gets license level
		/// </summary>
		public int LicenseLevel
		{
			get
			{
				return(m_LicenseLevel);
			}
			protected set
			{ 
				m_LicenseLevel = value;
			}
		}

		public int RemainingDays
		{
			get
			{
				return(m_RemainingDays);
			}
			protected set
			{ 
				m_RemainingDays = value;
			}
		}

		public bool IsDemo
		{
			get
			{
				return(m_IsDemo);
			}
			protected set
			{ 
				m_IsDemo = value;
			}
		}
	} // of class
} // of namespace
