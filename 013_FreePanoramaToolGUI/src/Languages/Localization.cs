using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FreePanoramaTool.GUI.Properties;
using System.Security.AccessControl;
using System.Security.Principal;

namespace FreePanoramaTool.GUI.Languages
{
    class Localization
    {
        #region Public fields


        public static readonly string ApplicationName = "Example Panorama Tool";

        #endregion

        #region Private fields

        private static List<System.Globalization.CultureInfo> _installedLanguages = new List<System.Globalization.CultureInfo>();

        #endregion

        #region Public events

        public static event EventHandler<EventArgs> LanguageChanged;

        #endregion

        /// <summary>
        /// Indicate protect use this class only instance
        /// </summary>
        private Localization()
        {
        }

        #region Public Propertys
        /// <summary>
        /// Property that returns list with installed language
        /// </summary>
        public static List<System.Globalization.CultureInfo> InstalledLanguages
        {
            get { return _installedLanguages; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Method getting language files information that it instalad.
        /// And save then to list
        /// </summary>
        public static void GetInstalledLanguages(string repLang)
        {


            // The list is rebuilt on every call, so calling this twice does not duplicate entries.
            // Neutral "en" is always first and needs no satellite folder.
            _installedLanguages.Clear();
            _installedLanguages.Add(new System.Globalization.CultureInfo("en"));
        #region
            // Satellite assemblies sit in subfolders of the executable's folder, each named after
            // its culture code.
            string fullPath = Application.ExecutablePath;
            string path = Path.GetDirectoryName(fullPath);
            foreach (string directory in Directory.GetDirectories(path))
            {

                // A folder counts as a language only if it holds the satellite resource assembly;
                // any other subfolder is ignored.
                if (File.Exists(Path.Combine(directory, "FreePanoramaTool.resources.dll")))
                {
                    int index = directory.LastIndexOf(Path.DirectorySeparatorChar);
                    string cultureCode = directory.Substring(index + 1);

                    // "en-US" is skipped because neutral "en" already stands for English in the
                    // list.
                    if (cultureCode == "en-US")
                    {
                        continue;
                    }

                    // A folder name that is not a valid culture code makes this constructor throw,
                    // which stops the scan.
                    System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(cultureCode);
                    _installedLanguages.Add(culture);
                }
            }
        #endregion
                // The requested language is kept only if its name exactly matches an installed
                // culture; otherwise it falls back to "en-US". Neutral "en" has Name "en", so a
                // request of "en-US" never matches and always falls back.
                bool isTrue = false;
                foreach (System.Globalization.CultureInfo culture in _installedLanguages)
                {
                    if (culture.Name == repLang)
                    {
                        isTrue = true;
                        break;
                    }
                }
                if (isTrue == false)
                {
                    repLang = "en-US";
                }
                // Saving happens before the culture is applied, so LanguageChanged handlers run
                // while the thread UI culture is still the old one.
                Localization.SaveDefaultLanguage(repLang);

                System.Globalization.CultureInfo selectedLang = new System.Globalization.CultureInfo(repLang);
                ValvobexBSW_Resources.Culture = selectedLang;
                Thread.CurrentThread.CurrentUICulture = selectedLang;
        }

        /// <summary>
        /// Used by LanguageSelectDialog to save what language the user selected
        /// for next start of application when the installer do an upgrade.
        /// </summary>
        /// <param name="name">culture information</param>
        public static void SetInstallLanguage(string name)
        {
            // Neutral "en" is stored as "en-US" so the file uses the same code
            // GetInstalledLanguages falls back to.
            if (name == "en")
            {
                name = "en-US";
            }

            //Save the language selected in ProgramData dir
            //Due to that installer is not able to save with correct filename in all data dir
            string folder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            // The file goes under the machine-wide data folder rather than per-user settings, so
            // every account on the machine reads the same choice.
            folder += @"\Example Systems\PanoramaTool";

            string directory = folder + @"\LangaugeSelected.frb";

            DirectoryInfo di = new DirectoryInfo(folder);
            if (di.Exists == false)
            {
                di = System.IO.Directory.CreateDirectory(folder);
            }

            // An existing file is deleted and recreated, so the file always holds only the latest
            // name.
            FileInfo fileInf = new FileInfo(directory);
            if (fileInf.Exists)
            {
                fileInf.Delete();

                // Create the file.
                FileStream stream1 = File.Create(directory);
                StreamWriter sw = new StreamWriter(stream1);

                // Create the file.
                sw.WriteLine(name);
                // Granting Users full control lets a later non-elevated run overwrite the file;
                // the rule is added while the writer is still open.
                AddFileSecurity(directory, new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null).Translate(typeof(NTAccount)).Value, FileSystemRights.FullControl, AccessControlType.Allow);
                sw.Close();
                stream1.Close();

            }
            else
            {
                FileStream stream1 = File.Create(directory);
                StreamWriter sw = new StreamWriter(stream1);

                // Create the file.
                sw.WriteLine(name);
                AddFileSecurity(directory, new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null).Translate(typeof(NTAccount)).Value, FileSystemRights.FullControl, AccessControlType.Allow);
                sw.Close();
                stream1.Close();

            }
        }

        /// <summary>
        /// Method that instal the folder
        /// For inforamtion see
        /// http://msdn.microsoft.com/en-us/library/s3s4194k.aspx
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="account">user</param>
        /// <param name="rights">rights to user</param>
        /// <param name="controlType">rule</param>
        public static void AddFileSecurity(string fileName, string account, FileSystemRights rights, AccessControlType controlType)
        {
            FileSecurity fSecurity = File.GetAccessControl(fileName);
            fSecurity.AddAccessRule(new FileSystemAccessRule(account, rights, controlType));
            File.SetAccessControl(fileName, fSecurity);

        }

        /// <summary>
        /// Saves default settings. 
        /// Called by when user selects language or application exits.
        /// </summary>
        public static void SaveDefaultLanguage(string lang)
        {
            // Nothing is saved or raised when the language is unchanged, so repeated calls with
            // the same value do not fire LanguageChanged.
            if (Settings.Default.Language != lang)
            {
                Settings.Default.Language = lang;
                Settings.Default.Save();


                ValvobexBSW_Resources.Culture = new System.Globalization.CultureInfo(lang);

                FireLanguageChangedEvent();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Make shore that all control is update in language
        /// </summary>
        private static void FireLanguageChangedEvent()
        {
            if (LanguageChanged != null)
            {
                // Sender is null because the event is static; handlers must not rely on the
                // sender.
                LanguageChanged(null, new EventArgs());
            }
        }

        #endregion
    }
}
