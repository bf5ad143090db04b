/*
 * Reads install paths, portal links and language settings for the reporting product from the
 * Windows registry, and writes or removes a per-user demo countdown value. Most accessors open one
 * fixed subkey, read one named value and close the key inside a try block whose empty catch
 * swallows any failure. A missing key therefore yields an empty string, while a missing value
 * yields null. Language-dependent lookups first call GetLCID and use its number to choose a subkey
 * under the supported-languages key. The class keeps no state; each call opens the registry
 * afresh.
 */
using System.IO;
using Microsoft.Win32;
using System.Globalization;

namespace AlriLio
{
	internal class RegistryHelper
	{
		#region Constants

		private const string ReporterBaseKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter";
		private const string WordReportingBaseKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting";

        /// <summary>
        /// Each of these Reporter subkeys is read for its "Path" value by a matching accessor
        /// below, except PortalKey, which holds StartPage and the named links.
        /// </summary>
        private const string ProWizardStartKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\ProWizardStart";
		private const string R9Key = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\Reporter 9";
		private const string NewReportStartKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\NewReportStart";
		private const string UpdateKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\Update";
		private const string PortalKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\Portal";
		private const string ToolsKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\Tools";

		private const string SupportedLanguagesKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\SupportedLanguages";
		private const string TfeRegKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\Tools\ThermaTfe";
		private const string AviWizRegKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\Tools\MtxAviWizard";
        private const string PanoramaRegKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\Tools\PanoramaTool";
		private const string RapidReportMgrKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\RapidReportMgr";

        private const string CreateNewTemplateKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting\Portal";

		#endregion

		#region Static methods

		/// <summary>
		/// Reads the value named by destination from the Portal key. If the key is missing,
		/// GetValue on null throws and is caught, so string.Empty is returned. A missing value
		/// returns null. A non-string value makes the cast throw, which also leaves string.Empty.
		/// </summary>
		public static string GetLink(string destination)
		{
			string result = string.Empty;

			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(PortalKey);
				result = (string) key.GetValue(destination);
				key.Close();
			}
			catch
			{
			}

			return result;
		}

		public static string GetHelpFilePath()
		{
			string result = string.Empty;

			int lcid = GetLCID();

			try
			{
				// Builds the per-language subkey from the LCID; for the default 1033 it opens
				// SupportedLanguages\1033 and reads HelpFilePath there.
				RegistryKey key = Registry.LocalMachine.OpenSubKey(SupportedLanguagesKey + @"\" + lcid.ToString());
				result = (string) key.GetValue("HelpFilePath");

				key.Close();
			}
			catch
			{
			}

			return result;
		}

		public static string GetManualFilePath()
		{
			string result = string.Empty;

			int lcid = GetLCID();

			try
			{
				// Same per-language subkey as the help file, but reads ManualFilePath.
				RegistryKey key = Registry.LocalMachine.OpenSubKey(SupportedLanguagesKey + @"\" + lcid.ToString());
				result = (string) key.GetValue("ManualFilePath");

				key.Close();
			}
			catch
			{
			}

			return result;
		}

		public static string GetAviWizardPath()
		{
			string result = string.Empty;
			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(AviWizRegKey);
				// Unlike the cast used for the Portal and per-language lookups, "as string" turns
				// a non-string value into null instead of throwing.
				result = key.GetValue("Path") as string;
				key.Close();
			}
			catch
			{				
			}
			return result;
		}

        public static string GetTextCommentEditorPath()
        {
            string result = string.Empty;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(TfeRegKey);
                result = key.GetValue("Path") as string;
                key.Close();
            }
            catch
            {
            }
            return result;
        }

        public static string GetPanoramaToolPath()
        {
            string result = string.Empty;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(PanoramaRegKey);
                result = key.GetValue("Path") as string;
                key.Close();
            }
            catch
            {
            }
            return result;
        }

		public static string GetRapidReportMgrToolPath()
		{
			string result = string.Empty;
			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(RapidReportMgrKey);
				result = key.GetValue("Path") as string;
				key.Close();
			}
			catch
			{				
			}

			return result;
		}

		public static string GetProWizardPath()
		{
			string result = string.Empty;
			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(ProWizardStartKey);
				result = key.GetValue("Path") as string;
				key.Close();
			}
			catch
			{				
			}
			return result;
		}

		public static string GetNewReportPath()
		{
			string result = string.Empty;
			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(NewReportStartKey);
				result = key.GetValue("Path") as string;
				key.Close();
			}
			catch
			{
			}
			return result;
		}

        public static string GetR9Path()
        {
            string result = string.Empty;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(R9Key);
                result = key.GetValue("Path") as string;
                key.Close();
            }
            catch
            {
            }
            return result;
        }

		public static string GetResourcePath()
		{
			string result = string.Empty;
			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(ReporterBaseKey);
				result = key.GetValue("InstallDir") as string;
				// InstallDir must end with a backslash, because none is inserted; "C:\App\"
				// becomes "C:\App\Resources\". If InstallDir is absent, null plus the literal
				// gives the relative "Resources\".
				result += @"Resources\";
				key.Close();
			}
			catch
			{				
			}
			return result;
		}

		public static string GetStartPage()
		{
			string result = string.Empty;
			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(PortalKey);
				result = key.GetValue("StartPage") as string;
				key.Close();
			}
			catch
			{				
			}
			return result;
		}

        /// <summary>
        /// Reads the same Update "Path" value as GetSoftwareUpdater, so both methods return the
        /// same string.
        /// </summary>
        public static string GetStartpageUpdater()
        {
            string result = string.Empty;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(UpdateKey);
                result = key.GetValue("Path") as string;
                key.Close();
            }
            catch
            {
            }
            return result;
        }

        public static string GetSoftwareUpdater()
        {
            string result = string.Empty;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(UpdateKey);
                result = key.GetValue("Path") as string;
                key.Close();
            }
            catch
            {
            }
            return result;
        }

		/// <summary>
		/// Turns the LCID into a culture name, for example 1033 into "en-US" or 1031 into "de-DE".
		/// An LCID the runtime cannot map throws, and "en-US" is kept.
		/// </summary>
		public static string GetLanguage()
		{
			int lcid = GetLCID();

			string lang = @"en-US";
			try
			{
				CultureInfo cultureInfo = new CultureInfo(lcid);
				lang = cultureInfo.Name;
			}
			catch
			{
			}
			return lang;
		}

        public static string GetCreateNewTemplatePath()
        {
            string result = string.Empty;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(CreateNewTemplateKey);
                result = key.GetValue("CreateTemplatePath") as string;
                key.Close();
            }
            catch
            {
            }
            return result;
        }

		/// <summary>
		/// Resolves the language in three steps: the current user's InstallLanguage, then the
		/// machine's, then 1033. The value must be stored as a DWORD. A string value makes the int
		/// cast throw, and the result is treated as 0, just like a missing value.
		/// </summary>
		public static int GetLCID()
		{
			int language = 0;

			try
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(WordReportingBaseKey);
				language = (int) key.GetValue("InstallLanguage");
				key.Close();
			}
			catch
			{
			}

			// Zero means the user hive gave nothing usable, so the machine-wide setting is tried
			// next.
			if (language == 0)
			{
				try
				{
					RegistryKey key = Registry.LocalMachine.OpenSubKey(WordReportingBaseKey);
					language = (int) key.GetValue("InstallLanguage");
					key.Close();
				}
				catch
				{
				}

				// A stored 0 is indistinguishable from a missing value and also falls back to
				// 1033.
				if (language == 0)
				{
					language = 1033;				
				}
			}
			return language;
		}

		public static string GetSourceTemplate()
		{
			string result = string.Empty;

			int lcid = GetLCID();

			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(SupportedLanguagesKey + @"\" + lcid.ToString());
				// Reads TemplateTemplatePath from the per-language subkey chosen by GetLCID.
				result = (string) key.GetValue("TemplateTemplatePath");
				key.Close();
			}
			catch
			{
			}

			return result;
		}

		public static string GetTemplateFolder()
		{
			string result = string.Empty;
			try
			{
				// Unlike the install paths, the template folder is read from the current user
				// hive.
				RegistryKey key = Registry.CurrentUser.OpenSubKey(ReporterBaseKey);
				result = key.GetValue("TemplateDir") as string;
				key.Close();
			}
			catch
			{				
			}
			return result;
		}

		/// <summary>
		/// Create a DemoIsRunningOut key in the current user key.
		/// </summary>
		public static void CreateDemoIsRunningOutKey(int daysLeft)
		{
			try
			{
				// Opens the Reporter key writable; if it does not exist, the null reference throws
				// and nothing is written. CreateSubKey opens DemoCountdown if it is already
				// present, so repeated calls overwrite daysleft. The int is stored as a DWORD.
				RegistryKey hkeyReporter = Registry.CurrentUser.OpenSubKey(ReporterBaseKey, true);
				RegistryKey demoCountdown = hkeyReporter.CreateSubKey(@"DemoCountdown");
				demoCountdown.SetValue(@"daysleft", daysLeft);
				hkeyReporter.Close();
			}
			catch
			{
			}

		}

		/// <summary>
		/// Deletes a DemoIsRunningOut key if it is present in the current user config.
		/// </summary>
		public static void DeleteDemoIsRunningOutKey()
		{
			try
			{
				RegistryKey hkeyReporter = Registry.CurrentUser.OpenSubKey(ReporterBaseKey, true);
				// DeleteSubKey throws when DemoCountdown is absent, and the catch swallows it, so
				// calling this without a countdown does nothing.
				hkeyReporter.DeleteSubKey(@"DemoCountdown");
				hkeyReporter.Close();
			}
			catch
			{
			}
		}

		#endregion
	}
}
