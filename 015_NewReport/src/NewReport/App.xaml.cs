using System.Windows;
using WizardClassLibrary;

namespace NewReport
{
    /// <summary>
    /// The Simple Wizard, started by the Report Center: its texts follow the user's language.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            ReportResourceManager.LoadLanguage(Language.GetLanguage());
            // Made here, after its message popup, so that it is the main window the popups look for.
            MainWindow = new MainWindow();
            MainWindow.Show();
        }
    }
}
