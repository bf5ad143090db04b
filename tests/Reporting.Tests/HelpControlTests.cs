using System.Reflection;
using Microsoft.Win32;
using TaskPaneHelpControl;
using Xunit;

namespace Reporting.Tests
{
    public class HelpControlTests
    {
        const string Root = @"SOFTWARE\VALVOBEX Systems\ThermaCAM Reporter 9\";

        static string Field(HelpControl help, string name) =>
            (string)typeof(HelpControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(help);

        [Fact]
        public void EachKnownProgIdPicksItsTopicInTheHelpFileOfTheInstalledLanguage()
        {
            // The language value under the user key names the SupportedLanguages subkey under the
            // machine key, and that subkey gives the help file path.
            Reg.Set(Registry.CurrentUser, Root, "InstallLanguage", "1031");
            Reg.Set(Registry.LocalMachine, Root + @"SupportedLanguages\1031", "HelpFilePath", "/opt/help/Reporter.de-de.chm");

            using (var help = new HelpControl())
            {
                Assert.Equal(HelpControl.HelpGeneral, Field(help, "m_topic"));
                // The browse base is "ms-its:" + the help file path + "::/".
                Assert.Equal("ms-its:/opt/help/Reporter.de-de.chm::/", Field(help, "m_strURIBaseBrowse"));
                help.SetCurrentObjectProgId(HelpControl.ProgIdIRProfile);
                Assert.Equal(HelpControl.HelpIRProfile, Field(help, "m_topic"));
                help.SetCurrentObjectProgId(HelpControl.ProgIdSearch);
                Assert.Equal(HelpControl.HelpSearch, Field(help, "m_topic"));
                // An unknown ProgId falls back to the general topic instead of keeping the
                // previous one.
                help.SetCurrentObjectProgId("Unknown.Object.1");
                Assert.Equal(HelpControl.HelpGeneral, Field(help, "m_topic"));
            }
        }
    }
}
