using System.Globalization;
using Microsoft.Win32;

namespace WizardClassLibrary
{
    /// <summary>
    /// Language class
    /// Contains static methods for language handling.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Language()
        {
        }

        /// <summary>
        /// Get the installation language
        /// </summary>
        /// <returns>The language string (i.e en-Us)</returns>
        public static string GetLanguage()
        {
            int installLangId = 0;
            string language = "en-US";
            try
            {
                RegistryKey RegKey;
                RegKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\VALVOBEX Systems\\VALVOBEX Word Reporting");
                // Only the current-user setting is read. A missing key, a missing value or a
                // non-int value throws and returns "en-US".
                installLangId = (int)RegKey.GetValue("InstallLanguage");
            }
            catch
            {
                return language;
            }

            // if no language id found return the default language
            CultureInfo culture;
            try
            {
                culture = new CultureInfo(installLangId);
                // A valid id gives its culture name, for example 1033 gives "en-US". An unknown id
                // keeps the default.
                language = culture.Name;
            }
            catch
            {
                // nothing special to do here - we fall back to use the default language
                // ...this if the Id is wrong or is not yet supported!
            }

            return language;
        }

        /// <summary>
        /// Get the installation language id as int.
        /// Will first try to use the user specific setting, if not it,
        /// will use the machine wide setting.
        /// </summary>
        /// <returns>The installation language id, or 1033 (en-US) if not found</returns>
        public static int GetLanguageAsInt()
        {
            int installLangId = 0;
            RegistryKey regKey;

            try
            {
                regKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\VALVOBEX Systems\\VALVOBEX Word Reporting");
                // The current-user value comes first. A missing key or value is caught and leaves
                // the id at 0.
                installLangId = (int)regKey.GetValue("InstallLanguage");
            }
            catch
            {
                // ignore exeption
            }

            // 0 means not found, so the machine-wide value is tried next.
            if (installLangId == 0)
            {
                try
                {
                    regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\VALVOBEX Systems\\VALVOBEX Word Reporting");
                    installLangId = (int)regKey.GetValue("InstallLanguage");
                }
                catch
                {
                    // ignore exeption
                }
                
                if (installLangId == 0)
                {
                    // Used only when neither hive gives a non-zero id.
                    installLangId = 1033; // Default to en-us
                }
            }

            return installLangId;
        }
    }
}
