/*
 * Finds a component's file through the local-machine registry under one of two vendor base keys
 * and returns that file's version string. GetVersionInfo either reads a full path from a named
 * value in a component subkey, or appends a relative path to the base key's InstallDir value.
 * Every failure along the way, whether reading the registry or reading the file version, ends as
 * an empty string, so callers get text they can show directly.
 */
using System.Diagnostics;
using Microsoft.Win32;

namespace PortalControlLibrary
{
    internal class ComponentInfo
    {
        #region Constants

        private const string ReporterBaseKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter";
        private const string WordReportingBaseKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting";

        #endregion

        #region Public static methods

        /// <summary>
        /// isReporterKey picks the Reporter base key when true and the Word Reporting key
        /// otherwise. A non-empty keyText names a value under base\component that holds a full
        /// path. Example: (false, @"bin\IRField.dll", "") reads InstallDir and appends
        /// "bin\IRField.dll".
        /// </summary>
        public static string GetVersionInfo(bool isReporterKey, string component, string keyText)
        {
            string version = string.Empty;
            string path = string.Empty;

            try
            {
                if (isReporterKey == true)
                {
                    if (!string.IsNullOrEmpty(keyText))
                    {
                        Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ReporterBaseKey + @"\" + component);
                        path = (string)key.GetValue(keyText);
                        key.Close();
                    }
                    else
                    {
                        Microsoft.Win32.RegistryKey key = Registry.LocalMachine.OpenSubKey(ReporterBaseKey);
                        path = (string)key.GetValue("InstallDir");
                        // The strings are joined with no separator added, so InstallDir must end
                        // with a backslash for the path to resolve.
                        path += component;
                        key.Close();
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(keyText))
                    {
                        Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(WordReportingBaseKey + @"\" + component);
                        path = (string)key.GetValue(keyText);
                        key.Close();
                    }
                    else
                    {
                        Microsoft.Win32.RegistryKey key = Registry.LocalMachine.OpenSubKey(WordReportingBaseKey);
                        path = (string)key.GetValue("InstallDir");
                        path += component;
                        key.Close();
                    }
                }
            }
            catch
            {
                // A missing subkey makes OpenSubKey return null, so the next GetValue throws; this
                // catch turns that into an empty path.
                path = string.Empty;
            }

            // path is null when the registry value is absent, so null, empty and non-existent
            // paths all skip the version lookup.
            if (path != null && path.Length > 0 && System.IO.File.Exists(path) == true)
            {
                try
                {
                    System.Diagnostics.FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(path);
                    version = fileInfo.FileVersion.ToString();
                }
                catch
                {
                    version = string.Empty;
                }
            }

            if (version == null)
            {
                version = string.Empty;
            }

            return version;
        }

        #endregion
    }
}
