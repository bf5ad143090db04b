/*
 * Starts the application: it reads a license file path from a local machine registry value, checks
 * two license codes with the license manager, and only then creates the main window and runs the
 * message loop. Registry errors are swallowed and leave the path null. License failures end the
 * program quietly.
 */
namespace ProWizard
{
    using System;
    using System.Windows;
    using Microsoft.Win32;

    using Valvobex.Cronos.LicenseManager;
    using System.IO;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// WPF needs the entry thread to be single-threaded apartment.
        /// </summary>
        [STAThread()]
        private static void Main()
        {
            RegistryKey regkey = null;
            string licenseFile = null;
            try
            {         
                regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ProWizard.Properties.Resources.RegKey);
                // A missing key or a non-string value leaves licenseFile null, and that null is
                // still passed to the license manager.
                if (regkey != null) licenseFile = regkey.GetValue("LicenseFile") as string;
            }
            catch (ArgumentNullException)
            { }
            catch (ArgumentException)
            { }
            catch (ObjectDisposedException)
            { }
            catch (System.Security.SecurityException)
            { }
            finally
            {
                if (regkey != null) regkey.Close();
            }

            try
            {
                ILicenseManager lic = new LicenseManager(licenseFile);
                // Both checks run before any window exists, so a license exception here ends Main
                // without showing the UI.
                lic.CheckLicense<string>("RP0000");
                lic.CheckLicense<string>("RP5000");

                App app = new App();
                app.MainWindow = new ProWizard.MainWindow();
                app.MainWindow.Show();

                // Blocks until the application shuts down.
                app.Run();
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("A");
            }            
            catch (LicenseManagerActivationAbortedException)
            {            
             // The user aborted the activation. Just close the app.
            }
            catch (LicenseManagerLockedException)
            {       
                // No valid license found. Just close the app.
            }
            catch (LicenseManagerException)
            {       
                // Another error occured in the LicenseManager. Just close the app.
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
            
        }
    }
}
