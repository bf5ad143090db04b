/*
 * Tests the portal assembly (AlriLio namespace) and the CreateNewTemplate program, both driven by
 * registry values the tests write. The constructor and Dispose each delete the two product keys
 * from both hives, so every test starts and ends without them. Portal invokes a public static
 * method by type name, choosing the overload from the run-time types of its arguments. Component
 * copies a real assembly into a bin folder so the system-information dialog has a file to read a
 * version from. SeedTemplates prepares the template folder, source template and resource texts
 * that the CreateTemplate tests need.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PortalControlLibrary;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>The Report Center (010): its System Information dialog, the registry rules its tiles rest on, and the Create Template program (001) it starts.</summary>
    public class PortalTests : IDisposable
    {
        const string Reporter = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter";
        const string WordReporting = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting";

        /// <summary>
        /// Cleaning up in the constructor as well removes keys left by an earlier run that stopped
        /// before Dispose.
        /// </summary>
        public PortalTests() => Dispose();

        public void Dispose()
        {
            foreach (RegistryKey hive in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                // Passing false makes the deletion do nothing when the key does not exist.
                hive.DeleteSubKeyTree(Reporter, false);
                hive.DeleteSubKeyTree(WordReporting, false);
            }
        }

        /// <summary>
        /// Overloads are matched on a.GetType(), so arguments must not be null; with no arguments
        /// the parameterless overload is chosen.
        /// </summary>
        static object Portal(string type, string method, params object[] args) =>
            typeof(AlriLio.FormSysInfo).Assembly.GetType("AlriLio." + type)
                .GetMethod(method, Array.ConvertAll(args, a => a.GetType())).Invoke(null, args);

        static string Component(string installDir, string file)
        {
            Directory.CreateDirectory(Path.Combine(installDir, "bin"));
            File.Copy(Path.Combine(Run.Dir, "PortalControlLibrary.dll"), Path.Combine(installDir, "bin", file));
            // The folder is returned with a trailing slash, and that is the form in which the
            // install-dir values are stored here.
            return installDir + "/";
        }

        [Fact]
        public void SystemInformationListsTheSuiteAndTheVersionsOfItsComponentsAndCopiesThem()
        {
            string reporterDir = Run.TempDir(), wordDir = Run.TempDir();
            // Name and version are read from the Reporter key itself, and the serial from its
            // Installation subkey.
            Reg.Set(Registry.LocalMachine, Reporter, "DisplayName", "VALVOBEX Reporter");
            Reg.Set(Registry.LocalMachine, Reporter, "Version", "9.1");
            Reg.Set(Registry.LocalMachine, Reporter + @"\Installation", "Serial", "R9-0042");
            Reg.Set(Registry.LocalMachine, Reporter, "InstallDir", Component(reporterDir, "PortalControlLibrary.dll"));
            // IRField.dll is a renamed copy of the portal library placed under InstallDir\bin; the
            // expected listing reports it as 0.0.0.0.
            Reg.Set(Registry.LocalMachine, WordReporting, "InstallDir", Component(wordDir, "IRField.dll"));
            Reg.Set(Registry.LocalMachine, Reporter + @"\Tools\PanoramaTool", "Path", Path.Combine(Run.Dir, "FreePanoramaTool.exe"));

            using (var dialog = new AlriLio.FormSysInfo())
            {
                // The list view's ToString gives the CRLF-joined text that the copy button is
                // expected to put on the clipboard.
                string text = Private.Get<SysInfoListView>(dialog, "sysInfoListView").ToString();
                Assert.Contains("\r\n\r\nThermaCAM Reporter\r\nName - VALVOBEX Reporter\r\nVersion - 9.1\r\nSerial - R9-0042\r\n\r\n\r\nComponents\r\nIRField - 0.0.0.0\r\n", text);
                Assert.Contains("\r\nThermaCAM Center Controllibrary - 0.0.0.0\r\n", text);
                Assert.Contains("\r\nPanorama Tool - 0.0.0.0\r\n", text);
                // A DLL that is not installed, a tool that is not registered.
                Assert.Contains("\r\nIRViewer - \r\n", text);
                Assert.Contains("\r\nThermaTfe - \r\n", text);
                // Only the heading and label of this section are checked, not the version that
                // follows them.
                Assert.Contains("\r\n\r\nMicrosoft Word\r\nVersion - ", text);

                dialog.Show();
                Private.Get<Button>(dialog, "buttonCopy").PerformClick();
                // Messages are pumped after the click before the clipboard is read back.
                Application.DoEvents();
                Assert.Equal(text, Clipboard.GetText());
            }
        }

        [Fact]
        public void TilesFindTheirProgramsAndDocumentsWhereTheRegistryPutsThem()
        {
            // With no keys the path is empty. A Version alone gives the relative "Resources\", and
            // an InstallDir is put in front of it: C:\Reporter\ plus Resources\.
            Assert.Equal(string.Empty, Portal("RegistryHelper", "GetResourcePath"));
            Reg.Set(Registry.LocalMachine, Reporter, "Version", "9.1");
            Assert.Equal(@"Resources\", Portal("RegistryHelper", "GetResourcePath"));
            Reg.Set(Registry.LocalMachine, Reporter, "InstallDir", @"C:\Reporter\");
            Assert.Equal(@"C:\Reporter\Resources\", Portal("RegistryHelper", "GetResourcePath"));

            // Create Template is found under Word Reporting, not under the Reporter's Portal key.
            Reg.Set(Registry.LocalMachine, Reporter + @"\Portal", "CreateTemplatePath", "/wrong/CreateNewTemplate.exe");
            Reg.Set(Registry.LocalMachine, WordReporting + @"\Portal", "CreateTemplatePath", "/opt/CreateNewTemplate.exe");
            Assert.Equal("/opt/CreateNewTemplate.exe", Portal("RegistryHelper", "GetCreateNewTemplatePath"));

            // A link that is not text is no link.
            Reg.Set(Registry.LocalMachine, Reporter + @"\Portal", "LinkITC", 7);
            Reg.Set(Registry.LocalMachine, Reporter + @"\Portal", "LinkCustomerSupport", "http://support.example");
            // GetLink reads the named value under Reporter\Portal; the integer 7 gives an empty
            // string, while text comes back unchanged.
            Assert.Equal(string.Empty, Portal("RegistryHelper", "GetLink", "LinkITC"));
            Assert.Equal("http://support.example", Portal("RegistryHelper", "GetLink", "LinkCustomerSupport"));

            // Help and manual follow the language.
            Reg.Set(Registry.LocalMachine, WordReporting + @"\SupportedLanguages\1033", "HelpFilePath", "/opt/help.en.chm");
            Reg.Set(Registry.LocalMachine, WordReporting + @"\SupportedLanguages\1031", "HelpFilePath", "/opt/help.de.chm");
            Assert.Equal("/opt/help.en.chm", Portal("RegistryHelper", "GetHelpFilePath"));
            Reg.Set(Registry.CurrentUser, WordReporting, "InstallLanguage", 1031);
            Assert.Equal("/opt/help.de.chm", Portal("RegistryHelper", "GetHelpFilePath"));
        }

        [Fact]
        public void LanguageIsTheUsersThenTheMachinesThenEnglishAndItsTextsFallBackToEnglish()
        {
            // With nothing set, GetLCID is 1033. A user value of 0 is passed over, so the
            // machine's 1053 gives sv-SE. A machine value stored as the string "1031" is not
            // taken, which leaves 1033. A user value of 0x7fff gives en-US.
            Assert.Equal(1033, Portal("RegistryHelper", "GetLCID"));
            Reg.Set(Registry.CurrentUser, WordReporting, "InstallLanguage", 0);
            Reg.Set(Registry.LocalMachine, WordReporting, "InstallLanguage", 1053);
            Assert.Equal("sv-SE", Portal("RegistryHelper", "GetLanguage"));
            Reg.Set(Registry.LocalMachine, WordReporting, "InstallLanguage", "1031");
            Assert.Equal(1033, Portal("RegistryHelper", "GetLCID"));
            Reg.Set(Registry.CurrentUser, WordReporting, "InstallLanguage", 0x7fff);
            Assert.Equal("en-US", Portal("RegistryHelper", "GetLanguage"));

            // LoadLanguage changes the thread's UI culture, so the culture is saved here and
            // restored in finally for the tests that follow.
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Reg.Set(Registry.CurrentUser, WordReporting, "InstallLanguage", 1031);
                // User language 1031 makes LoadLanguage set de-DE, yet CannotOpen comes back in
                // English, the fallback text.
                Portal("PortalResourceManager", "LoadLanguage");
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("Cannot open %1.", Portal("PortalResourceManager", "GetResourceString", "CannotOpen"));
                // The tiles' fallbacks apply only when the lookup fails, not to a key that is absent.
                Assert.Null(Portal("PortalResourceManager", "GetResourceString", "NoSuchText", "Default"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }

        [Fact]
        public void DemoCountdownIsKeptOnlyWhereTheReporterIsInstalledForTheUser()
        {
            // CreateDemoIsRunningOutKey writes only when the Reporter key exists in the
            // current-user hive, so the first call creates nothing. Once TemplateDir is set there,
            // a call with 3 overwrites the earlier 5, leaving daysleft at 3.
            const string Countdown = Reporter + @"\DemoCountdown";
            Portal("RegistryHelper", "CreateDemoIsRunningOutKey", 5);
            Assert.Null(Registry.CurrentUser.OpenSubKey(Countdown));

            Reg.Set(Registry.CurrentUser, Reporter, "TemplateDir", "/templates");
            Portal("RegistryHelper", "CreateDemoIsRunningOutKey", 5);
            Portal("RegistryHelper", "CreateDemoIsRunningOutKey", 3);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Countdown))
                Assert.Equal(3, key.GetValue("daysleft"));

            // Deleting the countdown leaves TemplateDir in place, and GetTemplateFolder still
            // returns it.
            Portal("RegistryHelper", "DeleteDemoIsRunningOutKey");
            Assert.Null(Registry.CurrentUser.OpenSubKey(Countdown));
            Assert.Equal("/templates", Portal("RegistryHelper", "GetTemplateFolder"));
        }
    
        /// <summary>
        /// TemplateDir is stored as %REPORT_TEMPLATES%, so the program must expand it; the variable
        /// points at the templates folder created here. The 1033 source template is the file
        /// written here, returned through out so that a test can delete it.
        /// </summary>
        static string SeedTemplates(out string source)
        {
            string folder = Run.TempDir();
            source = Path.Combine(folder, "Source.dotx");
            File.WriteAllText(source, "the installed template");
            Environment.SetEnvironmentVariable("REPORT_TEMPLATES", Path.Combine(folder, "templates"));
            Directory.CreateDirectory(Path.Combine(folder, "templates"));
            Reg.Set(Registry.LocalMachine, WordReporting, "TemplateDir", "%REPORT_TEMPLATES%");
            Reg.Set(Registry.LocalMachine, WordReporting + @"\SupportedLanguages\1033", "TemplateTemplatePath", source);
            // The program reads its texts from Resources beside it; here that folder is beside the tests, not beside the test host.
            typeof(CreateNewTemplate.FormMain).Assembly.GetType("CreateNewTemplate.PortalResourceManager").GetField("rm", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, System.Resources.ResourceManager.CreateFileBasedResourceManager("Portal", Path.Combine(Run.Dir, "Resources"), null));
            // New templates are expected in this folder.
            return Path.Combine(folder, "templates");
        }

        [Fact]
        public void CreateTemplateCopiesTheSourceTemplateUnderTheNewName()
        {
            string templates = SeedTemplates(out string source);
            using (var form = new CreateNewTemplate.FormMain())
            {
                form.Show();
                // The name is padded with spaces, yet the file checked below is "Roof
                // inspection.dotx", so the name is trimmed.
                Private.Get<TextBox>(form, "textBoxName").Text = " Roof inspection ";
                Private.Get<Button>(form, "buttonOK").PerformClick();
                // The copied file is read only after the form is disposed.
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("the installed template", File.ReadAllText(Path.Combine(templates, "Roof inspection.dotx")));
        }

        [Fact]
        public void CreateTemplateRefusesAnEmptyNameAnExistingOneIllegalCharactersAndASourceItCannotOpen()
        {
            string templates = SeedTemplates(out string source);
            // An existing Walls.dotx with different text shows that a refused name leaves the file
            // untouched.
            File.WriteAllText(Path.Combine(templates, "Walls.dotx"), "mine");
            using (var form = new CreateNewTemplate.FormMain())
            {
                // A name of only whitespace keeps OK disabled.
                Private.Get<TextBox>(form, "textBoxName").Text = "  ";
                Assert.False(Private.Get<Button>(form, "buttonOK").Enabled);

                // CreateTemplate returns the message text when it refuses. The messages come from
                // the resources set up in SeedTemplates, and CannotOpen's %1 is replaced by the
                // source path.
                Assert.Equal("A template with this name already exists.", Private.Call(form, "CreateTemplate", "Walls"));
                Assert.Equal("mine", File.ReadAllText(Path.Combine(templates, "Walls.dotx")));
                Assert.Equal("The name contains characters that are not allowed in a file name.", Private.Call(form, "CreateTemplate", "Roof/Walls"));

                File.Delete(source);
                // With the source deleted, the call fails and no Roof.dotx is created.
                Assert.Equal("Cannot open " + source + ".", Private.Call(form, "CreateTemplate", "Roof"));
                Assert.False(File.Exists(Path.Combine(templates, "Roof.dotx")));
            }
        }
    }
}
