/*
 * Tests plug-in discovery and how the main window hosts a plug-in on its tools tab. The first test
 * points PluginServices at the test output folder and then at a temp folder that holds a file
 * which is not an assembly. It checks which plug-ins load and that the host, language and
 * initialization reach the one that does. The second opens FormMain, loads the same plug-in into
 * its toolbar through private members reached with Private, then drives selection, tab changes and
 * closing while RecordingPlugin records what it was told. The plug-in must be found and its labels
 * built before the tools tab is selected.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FreePanoramaTool.GUI;
using FreePanoramaTool.GUI.UserControls;
using FreePanoramaTool.GUI.Utilities;
using LogicNP.FolderViewControl;
using Xunit;

namespace Reporting.Tests
{
    public class PluginHostTests
    {
        [Fact]
        public void FindsThePluginsOfAFolderAndPassesOverWhatCantBeLoaded()
        {
            // Language is set before FindPlugins, because the loaded plug-in is expected to have
            // received it already (LanguageSet).
            var services = new PluginServices { Language = "en-US" };
            services.FindPlugins(Run.Dir);
            // The cast holds because the plug-in named Recorder is a RecordingPlugin in the test
            // output folder.
            var plugin = (RecordingPlugin)services.GetByName("Recorder").Instance;
            Assert.Same(services, plugin.Host);
            Assert.Equal("en-US", plugin.LanguageSet);
            Assert.True(plugin.Initialized);
            // Mosaik lies beside the program; it needs WPF, which Mono lacks, so it is passed over.
            Assert.True(File.Exists(Path.Combine(Run.Dir, "Mosaik.dll")));
            // Only the recorder is listed, so a plug-in that fails to load leaves no entry instead
            // of raising an exception.
            Assert.Single(services.AvailablePlugins);

            string folder = Run.TempDir();
            File.WriteAllText(Path.Combine(folder, "broken.dll"), "not an assembly");
            // A second FindPlugins on another folder replaces the list: the recorder from the
            // first call is gone, and the unreadable DLL adds nothing.
            services.FindPlugins(folder);
            Assert.Empty(services.AvailablePlugins);
        }

        [Fact]
        public void AnalyzeTabShowsThePluginPassesItTheSelectionAndAsksBeforeLeaving()
        {
            string folder = Run.TempDir();
            // The test later selects list items 1 and 2 and expects item 1 to be a.jpg.
            Pictures.Jpeg(Path.Combine(folder, "a.jpg"), Color.Red);
            Pictures.Jpeg(Path.Combine(folder, "b.jpg"), Color.Green);
            using (var form = new FormMain("en-US"))
            {
                form.Show();
                // Pumps pending messages so the form's child controls exist before their private
                // fields are read.
                Application.DoEvents();
                SynchronizationContext.SetSynchronizationContext(null);
                var toolbar = Private.Get<MainToolbar>(form, "_mainToolbar");
                toolbar.Plugins.FindPlugins(Run.Dir);
                // CreatePluginsLabels is private; calling it makes the toolbar build its plug-in
                // entries from the list just loaded.
                Private.Call(toolbar, "CreatePluginsLabels");
                var plugin = (RecordingPlugin)toolbar.Plugins.AvailablePlugins.Single().Instance;
                // Pumping messages after setting the folder lets the file view list the two
                // pictures.
                form.SelectedFolder = new PIDL(folder);
                Application.DoEvents();

                // A left click on the tools label switches tabs; SelectFirstPlugin then makes the
                // plug-in's screen the only control in the tools panel's top.
                Private.Call(toolbar, "LabelClick", Private.Get<LabelX>(toolbar, "_labelTools"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                toolbar.SelectFirstPlugin();
                Assert.Same(plugin.Screen, Private.Get<Panel>(Private.Get<ToolsControl>(form, "_toolsControl"), "_panelTop").Controls.Cast<Control>().Single());

                var files = Private.Get<FileViewControl>(form, "_fileViewControl");
                // Selecting a file passes its full path to the plug-in and gives it a film strip.
                files.FileView.GetListItem(1).Selected = true;
                Assert.Equal(Path.Combine(folder, "a.jpg"), plugin.SelectedFiles.Last());
                Assert.NotNull(plugin.FilmStripSet);

                // With AllowSelect false the plug-in vetoes the change: the view keeps a.jpg and
                // the plug-in receives no second path.
                plugin.AllowSelect = false;
                files.FileView.GetListItem(2).Selected = true;
                Assert.Equal(Path.Combine(folder, "a.jpg"), files.GetSelectedFile());
                Assert.Single(plugin.SelectedFiles);

                // With AllowUnload false, leaving is refused. The library click leaves SelectedTab
                // at 2, and the click and the direct question each ask once, giving 2. form.Close
                // asks a third time and the form stays visible.
                plugin.AllowUnload = false;
                Private.Call(toolbar, "LabelClick", Private.Get<LabelX>(toolbar, "_labelLibrary"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal(2, form.SelectedTab);
                Assert.False(toolbar.AskPluginIfItIsOkToClose());
                Assert.Equal(2, plugin.UnloadQuestions);
                form.Close();
                Assert.Equal(3, plugin.UnloadQuestions);
                Assert.True(form.Visible, "the window closed although the plug-in refused");

                // Counts the QC folder's files before the save, so exactly one added file can be
                // detected.
                string qc = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sample Vendor", "BSW", "QC");
                int before = Directory.GetFiles(qc).Length;
                Library(form).ImageSourceControl.ImageSource = ImageSourceControl.Source.Collection;
                string saved = Pictures.Jpeg(Path.Combine(folder, "panorama.jpg"), Color.Blue);
                // With the library set to show Collection, FileSaved adds the saved picture to the
                // QC folder.
                plugin.Host.FileSaved(saved, plugin);
                Assert.Equal(before + 1, Directory.GetFiles(qc).Length);
            }
        }

        /// <summary>
        /// Reads the form's private library control.
        /// </summary>
        static LibraryControl Library(FormMain form) => Private.Get<LibraryControl>(form, "_libraryControl");
    }
}
