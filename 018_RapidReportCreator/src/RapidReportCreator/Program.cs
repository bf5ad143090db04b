/*
 * Starts the main form only after the license checks pass. A license file path is read from a
 * local-machine registry key and handed to the license manager, which must accept both RP0000 and
 * RP5000. If the manager reports MODULE_NOT_FOUND, FT5010 is accepted instead. Any other failure
 * ends the program without showing a form.
 */
namespace RapidReportCreator
{
    using System;
    using System.Windows.Forms;
    using Valvobex.Cronos.LicenseManager;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Microsoft.Win32.RegistryKey key = null;
            string licensePath = null;
            try
            {
                // Registry errors are swallowed, and a missing key leaves licensePath null, which
                // is still passed to the license manager.
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Properties.Resources.ReporterKey);
                if (key != null)
                    licensePath = key.GetValue("LicenseFile") as string;
            }
            catch (ArgumentNullException) {}
            catch (ArgumentException) { }
            catch (ObjectDisposedException) { }
            catch (System.Security.SecurityException) { }
            finally
            {
                // The key is closed in every case, including when the value read fails.
                if (key != null)
                    key.Close();
            }

            ILicenseManager lm = new LicenseManager(licensePath);
            try
            {
                // Both codes must pass in this order; the first failure skips the rest and the
                // form.
                lm.CheckLicense<string>("RP0000");
                lm.CheckLicense<string>("RP5000");
                Application.Run(new FormMain());
            }
            catch (LicenseManagerException le)
            {
                // Only a message equal to MODULE_NOT_FOUND starts the fallback; any other license
                // error exits at once.
                if (le.Message.CompareTo("MODULE_NOT_FOUND") == 0)
                {
                    // Pro module is not present, check the old Pro module
                    try
                    {
                        // A failure here is swallowed, so the program exits without showing a
                        // form.
                        lm.CheckLicense<string>("FT5010");
                        Application.Run(new FormMain());
                    }
                    catch (LicenseManagerException)
                    {
                    }
                }
                return;
            }
            catch (Exception)
            {
                // could not decrypt enough data to fill buffer,
                // license file is corrupt
                return;
            }
        }
    }

}
