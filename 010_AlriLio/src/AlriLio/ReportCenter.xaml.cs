/*
 * Provides the main portal window, which launches external tools, help files and web pages. Most
 * buttons look up a path through RegistryHelper and pass it to StartProcess, which ignores empty
 * paths and reports launch failures with a localized message; StartProcessWithoutErrorMsg does the
 * same without a message. On load, the window hides tool buttons based on whether the main
 * application is installed and on per-tool license checks. When a demo license is close to expiry,
 * it also records that state in the registry, watches the start page file and starts the start
 * page updater. Moving and maximizing the window are handled in MoveWindow, and resizing is done
 * through an adorner.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.Win32;
using System.Diagnostics;
using AlriLio.Properties;

namespace AlriLio
{
    /// <summary>
    /// Interaction logic for ReportCenter.xaml
    /// </summary>
    public partial class ReportCenter: Window
    {
        #region DllImport        
        /// <summary>
        /// Used together with ReleaseCapture in MoveWindow to hand a mouse press over to the
        /// system's window dragging.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd,
            int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        #endregion
        /// <summary>
        /// Non-client left-button-down message. Sent with HT_CAPTION, it makes the system treat the
        /// press as a press on the title bar, which starts a drag of the window.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;
        /// <summary>
        /// Created in Window_Loaded only when the demo is running out; otherwise it stays null.
        /// </summary>
        private FileSystemWatcher m_startPageWatcher = null;
        /// <summary>
        /// Attached in OnLoaded to provide resizing, because OnLoaded turns off the window's own
        /// resizing.
        /// </summary>
        private WindowResizingAdorner _ResizingAdorner;
        /// <summary>
        /// When showAllTabs is false, the report tools panel is still shown but disabled. The
        /// language is loaded first, and then LoadResourceStrings replaces the label texts.
        /// </summary>
        public ReportCenter(bool showAllTabs)
        {
            InitializeComponent();
            if (!showAllTabs)
            {
                spReportTools.IsEnabled = false;
            }
            PortalResourceManager.LoadLanguage();

            LoadResourceStrings();
        }

        /// <summary>
        /// Opens with the report tools panel disabled. App uses this constructor when no license
        /// manager could be created.
        /// </summary>
        public ReportCenter()
            : this(false)
        {
            InitializeComponent();
        }

        private void btnInfraredCameras_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.thermalvendor.example/thg/camera");
        }

        private void btnAnalysisReportingSoftware_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.thermalvendor.example/thg/software");
        }

        private void btnCompanyWebsite_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.thermalvendor.example/thg");
        }

        private void btnProductRegistration_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.thermalvendor.example/thg/productregistration");
        }

        private void btnCustomerSupportCentre_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The help button, the manual button and the support and training buttons differ only in
        /// which RegistryHelper lookup supplies the target. StartProcess skips null or empty
        /// results, so a missing registry entry makes the button do nothing.
        /// </summary>
        private void btnR8Help_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetHelpFilePath());
        }


        private void btnCustomerSupport_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetLink("LinkCustomerSupport"));
        }

        private void btnInfraRedTraining_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetLink("LinkITC"));
        }

        private void btnUserManual_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetManualFilePath());
        }

        private void btnCheckForUpdates_Click(object sender, RoutedEventArgs e)
        {
            // Uses the silent variant, so a missing or failing updater produces no message.
            StartProcessWithoutErrorMsg(RegistryHelper.GetSoftwareUpdater());
        }

        private void btnVisitOurCompanyWebsite_Click(object sender, RoutedEventArgs e)
        {
            string startString = "http://www.thermalvendor.example/thg";
            Process.Start(startString);
        }

        private void btnRegisterYourVALVOBEXProduct_Click(object sender, RoutedEventArgs e)
        {
            string startString = "http://www.thermalvendor.example/thg/productregistration";
            Process.Start(startString);
        }

        /// <summary>
        /// Reads the license file path in the same way as App.Main. If a license manager can be
        /// built from that path, its license viewer is opened.
        /// </summary>
        private void btnShowLicenseInformation_Click(object sender, RoutedEventArgs e)
        {
            // Get the path of the license file from the registry
            RegistryKey myKey = null;
            string melretecLicenseFile = null;
            try
            {
                myKey = Registry.LocalMachine.OpenSubKey(AlriLio.Properties.Resources.ReporterRegKey);
                if (myKey != null)
                    melretecLicenseFile = myKey.GetValue(@"LicenseFile") as string;
            }
            catch (ArgumentNullException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (System.Security.SecurityException)
            {
            }
            finally
            {
                if (myKey != null)
                    myKey.Close();
            }
            // Only exceptions from constructing the manager are appended to this text; other
            // failures go to the outer catch, which shows its own message box.
            string message = "General Application Error;\r\n";
            try
            {
                Valvobex.Cronos.LicenseManager.ILicenseManager licenseManager = null;
                try
                {
                    licenseManager = new Valvobex.Cronos.LicenseManager.LicenseManager(melretecLicenseFile);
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
                    if ( null == licenseManager )
                    {
                        MessageBox.Show( message, "VALVOBEX Portal" );

                        App newApplication = new App();
                        newApplication.MainWindow = new ReportCenter();
                        newApplication.MainWindow.Show();
                        newApplication.Run();
                    }
                    else
                    {
                        // Reached only when construction succeeded, so the viewer always has a
                        // working manager.
                        licenseManager.ShowLicenseViewer();
                    }
                }
            }
            catch ( Exception exGeneral )
            {
                message += "Error Message: " + exGeneral.Message;

                MessageBox.Show( message );
            }
        }

        private void btnCreatTemplate_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetCreateNewTemplatePath());
        }

        /// <summary>
        /// Unlike StartProcess, this passes the language from RegistryHelper as the command-line
        /// argument. The empty-path check and the error message otherwise match StartProcess.
        /// </summary>
        private void btnPanoramaTool_Click(object sender, RoutedEventArgs e)
        {
            string toolPath = RegistryHelper.GetPanoramaToolPath();
            if (toolPath == null || toolPath.Length == 0)
                return;

            try
            {
                Process.Start(toolPath, RegistryHelper.GetLanguage());
            }
            catch
            {
                string errorMessageString = PortalResourceManager.GetResourceString("CannotOpen");
                errorMessageString = errorMessageString.Replace("%1", toolPath);
                MessageBox.Show(errorMessageString, PortalResourceManager.GetAppName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnEditTextAnnotations_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetTextCommentEditorPath());
        }

        private void btnAviWizard_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetAviWizardPath());
        }

        private void btnRapidReportTool_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetRapidReportMgrToolPath());
        }

        private void btnStartR8_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetR9Path());
        }

        private void btnStartSimpleWizard_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetNewReportPath());
        }

        private void btnStartProWizard_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetProWizardPath());
        }

        private void btnCreateTcf_Click(object sender, RoutedEventArgs e)
        {
            StartProcess(RegistryHelper.GetTextCommentEditorPath());
        }

        private void btnSystemInfo_Click(object sender, RoutedEventArgs e)
        {
            ShowSystemInfo();
        }

        private void Window_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Marking every double-click as handled during the tunnelling preview phase stops the
            // bubbling MouseDoubleClick from reaching elements inside the window.
            e.Handled = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Button visibility is settled first. The demo state is then written to the registry
            // on every load, either by creating the key with the remaining days or by deleting it,
            // so a key left from an earlier run does not survive once the demo is no longer
            // running out.
            CheckForApplications();
            // Stays 0 unless IsDemoRunningOut finds a demo with ten or fewer days left.
            int daysleft = 0;
            bool demoRunningOut = IsDemoRunningOut(ref daysleft);
            if (demoRunningOut)
            {
                RegistryHelper.CreateDemoIsRunningOutKey(daysleft);
            }
            else
            {
                RegistryHelper.DeleteDemoIsRunningOutKey();
            }

            if ( demoRunningOut )
            {
                string file = RegistryHelper.GetStartPage();
                // Watches only the start page file in its own directory, and only for changes to
                // its write time or access time.
                m_startPageWatcher = new FileSystemWatcher();
                m_startPageWatcher.Path = Path.GetDirectoryName(file);
                m_startPageWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.LastAccess;
                m_startPageWatcher.Filter = Path.GetFileName(file);
                m_startPageWatcher.Changed += new FileSystemEventHandler(m_startPageWatcher_Changed);
                m_startPageWatcher.EnableRaisingEvents = true;
                // The updater is started after the watcher is enabled, so writes it makes to the
                // start page raise Changed events.
                StartProcessWithoutErrorMsg(RegistryHelper.GetStartpageUpdater());
            }

        }

        void m_startPageWatcher_Changed(object sender, FileSystemEventArgs e)
        {
        }

        protected override void OnSourceInitialized(EventArgs fEventArgs)
        {
            base.OnSourceInitialized(fEventArgs);

            HwndSource hWndSource = (PresentationSource.FromVisual(this) as HwndSource);

        }

        #region Resizing

        /// <summary>
        /// NoResize turns off the window's own resizing, and the adorner added to the content's
        /// adorner layer supplies resizing instead.
        /// </summary>
        protected void OnLoaded(object sender, RoutedEventArgs e)
        {
            ResizeMode = ResizeMode.NoResize;
             // Attach the resize adorner

              _ResizingAdorner = new WindowResizingAdorner((UIElement)this.Content,this);
              AdornerLayer aLayer = AdornerLayer.GetAdornerLayer((Visual)this.Content); aLayer.Add(_ResizingAdorner);
        }
        #endregion

        #region Moving
        /// <summary>
        /// Handles mouse presses that move the window. A double-click toggles between Normal and
        /// Maximized; a single left press starts a system drag.
        /// </summary>
        protected void MoveWindow(object fSender, MouseButtonEventArgs fMouseButtonEventArgs)
        {

            if (fMouseButtonEventArgs.LeftButton == MouseButtonState.Pressed)
            {
                if (fMouseButtonEventArgs.ClickCount == 2)
                {
                    if (WindowState == WindowState.Normal)
                    {
                        WindowState = WindowState.Maximized;
                    }//if
                    else
                    {
                        WindowState = WindowState.Normal;
                    }//else
                }
                else
                {
                    // The mouse capture is released first so the system, not a WPF element,
                    // receives the mouse for the drag.
                    ReleaseCapture();
                    SendMessage(
                        new WindowInteropHelper(this).Handle,
                        WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                }
            }
        }
        #endregion

        #region ExitClick
        private void Exit_Clicked(object sender, RoutedEventArgs e)
        {
            Close();            
            // Calling Shutdown as well as Close ends the application even if other windows are
            // still open.
            System.Windows.Application.Current.Shutdown();
        }
        #endregion

        /// <summary>
        /// Any launch error is caught and discarded, which suits the updaters, whose absence should
        /// not be reported.
        /// </summary>
        private void StartProcessWithoutErrorMsg(string fileName)
        {
            if (fileName == null || fileName.Length == 0)
                return;
            try
            {
                Process.Start(fileName);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns without doing anything for null or empty names. Any exception from
        /// Process.Start, such as one for a missing file, becomes a localized error box naming the
        /// path.
        /// </summary>
        private void StartProcess(string fileName)
        {
            if ( fileName == null || fileName.Length == 0 )
                return;
            try
            {
                Process.Start(fileName);
            }
            catch
            {
                string errorMessageString = PortalResourceManager.GetResourceString("CannotOpen");
                // %1 in the resource text stands for the path. For example, a text of "Cannot open
                // %1" with C:\Tools\x.exe becomes "Cannot open C:\Tools\x.exe".
                errorMessageString = errorMessageString.Replace("%1", fileName);
                MessageBox.Show(errorMessageString, PortalResourceManager.GetAppName(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        private void CheckForApplications()
        {
            // If the main application executable is missing, its related buttons are hidden, and
            // the Panorama and registration buttons are shown.
            if (!File.Exists(RegistryHelper.GetR9Path()))
            {
                btnStartR8.Visibility = System.Windows.Visibility.Hidden;
                btnStartSimpleWizard.Visibility = System.Windows.Visibility.Hidden;
                btnStartProWizard.Visibility = System.Windows.Visibility.Hidden;
                btnCreateTemplate.Visibility = System.Windows.Visibility.Hidden;
                btnCreateTcf.Visibility = System.Windows.Visibility.Hidden;
                btnAviWizard.Visibility = System.Windows.Visibility.Hidden;
                btnPanoramaTool.Visibility = System.Windows.Visibility.Visible; // allow Panorama if user has no R9
                btnRegisterYourVALVOBEXProduct.Visibility = System.Windows.Visibility.Visible;
            }
            // These license checks always run afterwards and overwrite the visibility of the
            // ProWizard, Tcf and AviWizard buttons, so for those three buttons the license result
            // decides rather than the executable check above.
            System.Windows.Visibility visibility = CheckIfShow("ProWizard");
            btnStartProWizard.Visibility = visibility;

            visibility = CheckIfShow("TxtCommentEditor");
            btnCreateTcf.Visibility = visibility;

            visibility = CheckIfShow("AviWizard");
            btnAviWizard.Visibility = visibility;

            visibility = CheckIfShow("RapidReport");
            btnRapidReportTool.Visibility = visibility;
        }

        /// <summary>
        /// Returns true only for a demo license with ten or fewer remaining days. For example, 7
        /// days gives true and sets daysleft to 7, while 11 days or a non-demo license gives false
        /// and leaves daysleft untouched. Errors from creating or querying the protector are
        /// swallowed and count as false.
        /// </summary>
        private bool IsDemoRunningOut(ref int daysleft)
        {
            bool demoRunningOutValue = false;
            try
            {
                VALVOBEX.License.IProtector prot = VALVOBEX.License.LicenseProtector.CreateProtector("NewReport");
                if (prot != null)
                {
                    if (prot.IsDemo && prot.RemainingDays <= 10)
                    {
                        daysleft = prot.RemainingDays;
                        demoRunningOutValue = true;
                    }
                    // Called only after the values have been read; it is skipped if one of the
                    // queries throws.
                    prot.ResetProtector();
                }
            }
            catch
            {
                //Ignore
            }
            return demoRunningOutValue;
        }

        /// <summary>
        /// Returns Visible whenever the license level is not Ltd1, in both the demo and the
        /// full-license branch, so the demo flag does not change the result. It returns Hidden for
        /// Ltd1, for a null protector, or on an error, which is also shown in a message box.
        /// </summary>
        private System.Windows.Visibility CheckIfShow(string app)
        {
            System.Windows.Visibility result = System.Windows.Visibility.Hidden;
            try
            {
                VALVOBEX.License.IProtector prot = VALVOBEX.License.LicenseProtector.CreateProtector(app);
                if (prot != null)
                {
                    if (prot.IsDemo)
                    {
                        if (prot.LicenseLevel != VALVOBEX.License.LicenseLevel.Ltd1)
                        {
                            result = Visibility.Visible;
                        }
                    }
                    else
                    {
                        if (prot.LicenseLevel != VALVOBEX.License.LicenseLevel.Ltd1)
                        {
                            result = Visibility.Visible;
                        }

                    }
                    // Reached only when neither property query threw.
                    prot.ResetProtector();
                }

            }
            catch (Exception e)
            {

                MessageBox.Show(e.Message);
            }

            return result;
        }

        private void ShowSystemInfo()
        {
            // The wait cursor covers only the construction of the form. It is reset before
            // ShowDialog, which blocks until the dialog closes.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            AlriLio.FormSysInfo frmSysInfo = new AlriLio.FormSysInfo();
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            frmSysInfo.ShowDialog();
        }
        private void LoadResourceStrings()
        {

            // Each call passes a resource key together with the element's current text, and the
            // returned string replaces that text.
            tbReport.Text = PortalResourceManager.GetResourceString("TabReportTitle", tbReport.Text);
            tbTools.Text = PortalResourceManager.GetResourceString("TabToolsTitle", tbTools.Text);

            tbR8Text.Text = PortalResourceManager.GetResourceString("LabelStartR8Text", tbR8Text.Text);
            tbSimpleWizardText.Text = PortalResourceManager.GetResourceString("LabelStartSimpleWizardText", tbSimpleWizardText.Text);
            tbProWizardText.Text = PortalResourceManager.GetResourceString("LabelStartProWizardText", tbProWizardText.Text);
            tbCreateTemplate.Text = PortalResourceManager.GetResourceString("LabelCreateTemplate", tbCreateTemplate.Text);
            tbCreateTemplateText.Text = PortalResourceManager.GetResourceString("LabelCreateTemplateText", tbCreateTemplateText.Text);
            tbCreateTcf.Text = PortalResourceManager.GetResourceString("LabelCreateTcf", tbCreateTcf.Text);
            tbCreateTcfText.Text = PortalResourceManager.GetResourceString("LabelCreateTcfText", tbCreateTcfText.Text);
            tbAviWizard.Text = PortalResourceManager.GetResourceString("LabelAviWizard", tbAviWizard.Text);
            tbAviWizardText.Text = PortalResourceManager.GetResourceString("LabelAviWizardText", tbAviWizardText.Text);
            tbPanoramaTool.Text = PortalResourceManager.GetResourceString("LabelPanoramaTool", tbPanoramaTool.Text);
            tbPanoramaToolText.Text = PortalResourceManager.GetResourceString("LabelPanoramaToolText", tbPanoramaToolText.Text);
            tbRapidReport.Text = PortalResourceManager.GetResourceString("LabelRapidReport", tbRapidReport.Text);
            tbRapidReportText.Text = PortalResourceManager.GetResourceString("LabelRapidReportText", tbRapidReportText.Text);


            tbR8Help.Text = PortalResourceManager.GetResourceString("LabelR8Help", tbR8Help.Text);
            tbUserManual.Text = PortalResourceManager.GetResourceString("LabelUserManual", tbUserManual.Text);
            tbITC.Text = PortalResourceManager.GetResourceString("LabelITC", tbITC.Text);
            tbCustomerSupport.Text = PortalResourceManager.GetResourceString("LabelCustomerSupport", tbCustomerSupport.Text);
            tbCheckForUpdates.Text = PortalResourceManager.GetResourceString("LabelCheckForUpdates", tbCheckForUpdates.Text);
            tbSystemInfo.Text = PortalResourceManager.GetResourceString("ButtonSystemInfo", tbSystemInfo.Text);
            tbRegisterYourVALVOBEXProduct.Text = PortalResourceManager.GetResourceString("LabelRegValvobexProductLink", tbRegisterYourVALVOBEXProduct.Text);
            tbVisitOurCompanyWebsite.Text = PortalResourceManager.GetResourceString("LabelVisistCompany", tbVisitOurCompanyWebsite.Text);
            tbShowLicenseInformation.Text = PortalResourceManager.GetResourceString("LabelShowLicenseInformation", tbShowLicenseInformation.Text);

            // The same key sets both the window title and the title text block inside the window.
            this.Title = PortalResourceManager.GetResourceString("LabelVALVOBEXReporterCenter", this.Title);
            tbTitle.Text = PortalResourceManager.GetResourceString("LabelVALVOBEXReporterCenter", tbTitle.Text);
        }
    }
}
