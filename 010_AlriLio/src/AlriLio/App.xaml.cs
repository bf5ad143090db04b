/*
 * Starts the application by reading a license file path from the local-machine registry and
 * building a license manager from it. If the first argument is LicenseOnly, it only runs the
 * RP0000 license check. Otherwise it opens the ReportCenter window, and the result of that check
 * decides whether the report tools panel is enabled. If the license manager cannot be built, the
 * collected error text is shown, and outside license-only mode a window with the tools panel
 * disabled opens instead.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Interop;
using AlriLio.Properties;

namespace AlriLio
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App: Application
    {

        [STAThread]
        static void Main( string [] args )
        {
            // Get the path of the license file from the registry
            RegistryKey myKey = null;
            // Stays null if the key or the LicenseFile value is missing or reading fails. It is
            // still passed unchanged to the license manager constructor below.
            string melretecLicenseFile = null;
            try
            {
                myKey = Registry.LocalMachine.OpenSubKey(AlriLio.Properties.Resources.ReporterRegKey);
                if ( myKey != null )
                    melretecLicenseFile = myKey.GetValue( @"LicenseFile" ) as string;
            }
            catch ( ArgumentNullException )
            {
            }
            catch ( ArgumentException )
            {
            }
            catch ( ObjectDisposedException )
            {
            }
            catch ( System.Security.SecurityException )
            {
            }
            finally
            {
                // Closing in finally releases the registry handle even when GetValue throws.
                if ( myKey != null )
                    myKey.Close();
            }
            // Each caught license error appends its text to this prefix, so the box shows the
            // prefix followed by the error message.
            string message = "General Application Error;\r\n";
            try
            {
                Valvobex.Cronos.LicenseManager.ILicenseManager licenseManager = null;
                bool licenseOnly = false;
                try
                {
                    // Only an exact, case-sensitive first argument of LicenseOnly switches to
                    // check-only mode. The license manager on the next lines is created in both
                    // modes, because only the assignment to licenseOnly depends on this condition.
                    if ( args.Length > 0 && args[0] == "LicenseOnly" )
                        licenseOnly = true;
                        licenseManager = new Valvobex.Cronos.LicenseManager.LicenseManager( melretecLicenseFile );
                        if ( null != licenseManager )
                        {
                            if ( licenseOnly )
                                licenseManager.CheckLicense<bool>( "RP0000", true );
                            else
                            {

                                App newApplication = new App();
                                // The boolean returned by the RP0000 check becomes showAllTabs, so
                                // a check that returns false leaves the report tools panel
                                // disabled.
                                newApplication.MainWindow = new ReportCenter( licenseManager.CheckLicense<bool>( "RP0000", true ) );
                                newApplication.MainWindow.Show();
                                newApplication.MainWindow.Activate();
                                // Run blocks until the application shuts down, so the finally
                                // block below only runs after the window is gone.
                                newApplication.Run();
                            }
                        }
                }
                catch ( Valvobex.Cronos.LicenseManager.LicenseManagerActivationAbortedException eAborted )
                {
                    message += "Error Message: " + eAborted.Message;
                }
                catch ( Valvobex.Cronos.LicenseManager.LicenseManagerLockedException eLocked )
                {
                    message += "Error Message: " + eLocked.Message;
                }
                catch ( Valvobex.Cronos.LicenseManager.LicenseManagerException eManager )
                {
                    message += "Error Message: " + eManager.Message;
                }
                finally
                {
                    // A null manager means its constructor threw. The user then sees the message
                    // and, unless in check-only mode, gets the window with the tools panel
                    // disabled.
                    if ( null == licenseManager )
                    {
                        MessageBox.Show( message, "VALVOBEX Portal" );
                        if ( !licenseOnly )
                        {
                            App newApplication = new App();
                            newApplication.MainWindow = new ReportCenter();
                            newApplication.MainWindow.Show();
                            newApplication.MainWindow.Activate();
                            newApplication.Run();
                        }
                    }
                }
            }
            catch ( Exception exGeneral )
            {
                // Any exception not caught by the license handlers above ends up here, where it
                // only produces a message box.
                message += "Error Message: " + exGeneral.Message;

                MessageBox.Show( message );
            }
        }
    }
}
