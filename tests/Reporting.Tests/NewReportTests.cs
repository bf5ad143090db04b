using System.Globalization;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>The Simple Wizard (015) is WPF and does not run here; these are the rules outside its WPF classes.</summary>
    public class NewReportTests
    {
        static object Resources(string method, params object[] args) =>
            typeof(NewReport.Enums.MessageBoxIcon).Assembly.GetType("NewReport.ReportResourceManager").GetMethod(method).Invoke(null, args);

        [Fact]
        public void WizardTextsFollowTheLanguageAndFallBackToEnglish()
        {
            const string Reporter = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter";
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // The key is removed first so that the resource path is checked with no install
                // folder: an empty string is expected.
                Registry.LocalMachine.DeleteSubKeyTree(Reporter, false);
                Assert.Equal(string.Empty, Resources("GetResourcePath"));
                Reg.Set(Registry.LocalMachine, Reporter, "InstallDir", @"C:\Reporter\");
                // The resource path is InstallDir + "Resources\", so the trailing separator of
                // InstallDir matters.
                Assert.Equal(@"C:\Reporter\Resources\", Resources("GetResourcePath"));

                Resources("LoadLanguage", "de-DE");
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                // The UI culture becomes de-DE, but English texts are still expected: the test
                // relies on the fallback to English.
                Assert.Equal("Create Report", Resources("GetResourceString", "BUTTON_CREATE_REPORT"));
                Assert.Equal("Page", Resources("GetResourceString", "STRING_PAGE"));
                // An unknown key gives null, not the key or an exception.
                Assert.Null(Resources("GetResourceString", "NO_SUCH_TEXT"));
                Assert.Throws<TargetInvocationException>(() => Resources("LoadLanguage", "xx-NOPE-1"));
                // A failed load must leave the UI culture as it was.
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(Reporter, false);
                // The UI culture belongs to the thread, so it is restored for the tests that run
                // after this one.
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }
    }
}
