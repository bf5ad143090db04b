using System;
using System.Windows.Forms;
using FreePanoramaTool.GUI;
using log4net;
using System.IO;
using System.Reflection;
using log4net.Config;
using log4net.Repository;

namespace FreePanoramaTool.GUI
{
    static class Program
    {

        #region Private field

        static FormMain _mainForm;

        #endregion

        #region APPLICATION ENTRY POINT

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] repLang)
        {
            // Only the local variable is reassigned to en-US; the thread's current culture stays
            // unchanged.
            System.Globalization.CultureInfo culture1 = System.Globalization.CultureInfo.CurrentCulture;
            culture1.ClearCachedData();
            culture1 = System.Globalization.CultureInfo.GetCultureInfo("en-US");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Setup logging
            ConfigureLog4Net();

            // Get logger
            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

            ILoggerRepository rep = log.Logger.Repository;

            // The file path from Log4Net.config is replaced with a file in the user's roaming data
            // folder, and ActivateOptions reopens the appender on that path.
            foreach (log4net.Appender.IAppender app in rep.GetAppenders())
            {
                if (app is log4net.Appender.FileAppender)
                {
                    log4net.Appender.FileAppender fa = app as log4net.Appender.FileAppender;

                    string dir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),@"Example Systems\BSW");
                    fa.File = System.IO.Path.Combine(dir, "LogFile.txt");
                    fa.ActivateOptions();
                }
            }
            log.Info("Application started");
            
            // The first command-line argument is the requested language; starting with no
            // arguments falls back to the en-US culture name.
            _mainForm = new FormMain(repLang.Length > 0 ? repLang[0] : culture1.Name);

            // Component handling application or form can pass unhandled exceptions down to the
            // common language runtime(CLR). If you implement an event handler for the 
            // Application.ThreadException event, unhandled exceptions will no longer be passed
            // to the common language runtime. 
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(AppDomain_UnhandledException);

            Application.Run(_mainForm);
        }

        private static void ConfigureLog4Net()
        {
            // The config path is relative, so it resolves against the working directory, not the
            // executable's folder.
            XmlConfigurator.Configure(new FileInfo("Log4Net.config"));
        }

        private static void AppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Try to cast
            Exception ex = e.ExceptionObject as Exception;

            // Invalid cast
            if (ex == null) return;

            // Publish exception
            PublishOnMainThread(ex);
        }

        private delegate void ExceptionDelegate(Exception x);

        private static void PublishOnMainThread(System.Exception exception)
        {
            // The handler can run on a worker thread, so the dialog is marshalled to the form's UI
            // thread.
            if (_mainForm.InvokeRequired)
            {
                _mainForm.Invoke(new ExceptionDelegate(HandleException), exception);
            }
            else
            {
                HandleException(exception);
            }
        }

        private static void HandleException(System.Exception exception)
        {
            // Only show thread exception dialog if interactive user mode
            if (SystemInformation.UserInteractive)
            {
                // Log exception
                ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                
                if(_log != null)
                {
                    _log.Fatal("Unhandled exception thrown", exception);

                    _log.Info("Terminating application");
                }

                // Cancel returns without exiting.
                using (ThreadExceptionDialog exceptionDialog = new ThreadExceptionDialog(exception))
                {
                    DialogResult result = exceptionDialog.ShowDialog();

                    // Cancel from exception dialog
                    if (result == DialogResult.Cancel)
                    {
                        // Any other result ends the message loop and then forces the process to
                        // exit with code 0.
                        return;
                    }
                }

                // Send application exit to message loop
                Application.Exit();

                // Exit process
                Environment.Exit(0);
            }
        }

        #endregion

    }
}
