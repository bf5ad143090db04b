/*
 * Reads the Reporter installation's display name, version and serial number from string values
 * under the local-machine registry. Each method returns an empty string when reading throws. It
 * returns null when the key exists but the value does not, because a missing value casts to a null
 * string. The private constructor leaves only the static methods.
 */
using System;
using Microsoft.Win32;

namespace PortalControlLibrary
{
    internal class ReporterInfo
    {
        #region Constants

        private const string RKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter";
        private const string InstallationKey = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter\Installation";

        #endregion

        #region Private constructors

        private ReporterInfo()
        {
        }

        #endregion

        #region Public static methods

        public static string SerialNumber()
        {
            string serialNumber = string.Empty;

            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(InstallationKey);
                // A missing key makes OpenSubKey return null, and the method then returns the
                // initial empty string.
                if (key != null)
                {
                    serialNumber = (string)key.GetValue("Serial");
                    key.Close();
                }

            }
            catch
            {
            }

            return serialNumber;
        }

        public static string DisplayName()
        {
            string name = string.Empty;

            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(RKey);
                if (key != null)
                {
                    name = (string)key.GetValue("DisplayName");
                }
                // Close sits outside the null check. When the key is missing, this call throws and
                // the empty catch returns the initial empty name.
                key.Close();

            }
            catch
            {
            }

            return name;
        }

        public static string Version()
        {
            string version = string.Empty;

            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(RKey);
                if (key != null)
                {
                    version = (string)key.GetValue("Version");
                }
                key.Close();
            }
            catch
            {
            }

            return version;
        }

        #endregion
    }
}
