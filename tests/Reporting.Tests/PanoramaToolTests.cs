using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FreePanoramaTool.GUI;
using FreePanoramaTool.GUI.UserControls;
using LogicNP.FileViewControl;
using LogicNP.FolderViewControl;
using Microsoft.Win32;
using Valvobex.Cronos.Metadata.Association;
using ValvobexBSWObjects;
using Xunit;

namespace Reporting.Tests
{
    public class PanoramaToolTests : IDisposable
    {
        readonly string _folder = Run.TempDir();
        /// <summary>
        /// The quick collection folder is deleted before each test, so the image counts such as "(2
        /// images)" start from an empty collection.
        /// </summary>
        readonly string _qc = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sample Vendor", "BSW", "QC");
        readonly FormMain _form;

        public PanoramaToolTests()
        {
            if (Directory.Exists(_qc))
                Directory.Delete(_qc, true);
            foreach (string name in new[] { "a", "b", "c" })
                Pictures.Jpeg(Path.Combine(_folder, name + ".jpg"), Color.Blue);
            // The text file and the subfolder check that the listing shows folders first and
            // leaves non-images out.
            File.WriteAllText(Path.Combine(_folder, "notes.txt"), "not an image");
            Directory.CreateDirectory(Path.Combine(_folder, "sub"));
            _form = new FormMain("en-US");
            _form.Show();
            Application.DoEvents();
            // The form's file views start background workers; their completions must not wait
            // for a message loop that the test does not run.
            SynchronizationContext.SetSynchronizationContext(null);
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        LibraryControl Library => Private.Get<LibraryControl>(_form, "_libraryControl");
        FileViewControl Files => Private.Get<FileViewControl>(_form, "_fileViewControl");

        /// <summary>
        /// GetListItem is called with indices 1..ItemCount here.
        /// </summary>
        string[] Listed(FileView view) => Enumerable.Range(1, view.ItemCount).Select(i => Path.GetFileName(view.GetListItem(i).Path)).ToArray();

        void Select(FileView view, params string[] names)
        {
            foreach (string name in names)
                Enumerable.Range(1, view.ItemCount).Select(view.GetListItem).First(i => Path.GetFileName(i.Path) == name).Selected = true;
        }

        void Browse(string folder)
        {
            // DoEvents lets the form handle the folder change before the test reads the views.
            _form.SelectedFolder = new PIDL(folder);
            Application.DoEvents();
        }

        static Process StartProgram(string home, string language)
        {
            // HOME is replaced so that the program's log and user settings go to a throwaway
            // folder and not the real user's.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Run.Dir, "FreePanoramaTool.exe") + "\" " + language) { UseShellExecute = false, WorkingDirectory = Run.Dir };
            psi.EnvironmentVariables["HOME"] = home;
            return Process.Start(psi);
        }

        static string LogFile(string home) => Path.Combine(home, ".config", "Example Systems", "BSW", "LogFile.txt");

        [Fact]
        public void StartsInTheLanguageGivenAndWritesItsLog()
        {
            string home = Run.TempDir();
            string log = LogFile(home);
            // All user.config files under the home are joined, because the folder that holds them
            // is not fixed here.
            Func<string> settings = () => string.Concat(Directory.GetFiles(home, "user.config", SearchOption.AllDirectories).Select(File.ReadAllText));
            using (Process program = StartProgram(home, "en"))
            {
                // Polls for up to 60 × 500 ms = 30 s, until the log exists and the settings end
                // with "</configuration>", so that a half-written file is not read.
                for (int i = 0; i < 60 && !(File.Exists(log) && settings().Contains("</configuration>")); i++)
                    Thread.Sleep(500);
                Assert.False(program.HasExited, "the program ended at its start");
                program.Kill();
            }
            Assert.Contains("Application started", File.ReadAllText(log));
            Assert.Contains("<value>en</value>", settings());

            string plainStart = Run.TempDir();
            using (Process program = StartProgram(plainStart, ""))
            {
                for (int i = 0; i < 60 && !File.Exists(LogFile(plainStart)); i++)
                    Thread.Sleep(500);
                // Without a language argument the program must still be running 3 s later.
                Assert.False(program.WaitForExit(3000), "the program ended when started without a language");
                program.Kill();
            }
        }

        [Fact]
        public void OpensOnTheLibraryAndListsTheImagesOfTheChosenFolder()
        {
            Assert.Equal(1, _form.SelectedTab);
            Browse(_folder);
            Assert.Equal(new[] { "sub", "a.jpg", "b.jpg", "c.jpg" }, Listed(Files.FileView));

            var folderView = Private.Get<UserControl>(Files, "_fileViewFolder");
            Private.Call(folderView, "buttonX1_Click", null, EventArgs.Empty);
            Assert.Equal(Path.GetDirectoryName(_folder), Files.FileView.CurrentFolder);
            Assert.Equal(Files.FileView.CurrentFolder, Private.Get<Label>(folderView, "_displayPath").Text);
        }

        [Fact]
        public void ViewStylesChangeTheFileView()
        {
            Browse(_folder);
            var toolbar = Library.ViewStyleToolbar;
            toolbar.SelectViewStyle("details");
            Assert.Equal(ViewStyles.Details, Files.FileView.ViewStyle);

            toolbar.SelectViewStyle("filmstrip");
            Assert.Equal(ViewStyles.Thumbnail, Files.FileView.ViewStyle);
            // The filmstrip style is expected as a thumbnail view with 50 × 50 thumbnails on a
            // single row.
            Assert.Equal(new Size(50, 50), Files.FileView.ThumbnailSize);
            const int LVM_GETEXTENDEDLISTVIEWSTYLE = 0x1037, LVS_EX_SINGLEROW = 0x40000;
            // Only the single-row bit is masked, because other extended styles may also be set.
            Assert.Equal(LVS_EX_SINGLEROW, SendMessage(Files.FileView.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0) & LVS_EX_SINGLEROW);
            Assert.True(Private.Get<Control>(Library, "_imageViewer").Visible);

            toolbar.SelectViewStyle("thumbnails");
            // Going back to thumbnails must clear the single-row bit and hide the viewer again.
            Assert.Equal(0, SendMessage(Files.FileView.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0) & LVS_EX_SINGLEROW);
            Assert.False(Private.Get<Control>(Library, "_imageViewer").Visible);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern int SendMessage(IntPtr handle, int message, int wparam, int lparam);

        [Fact]
        public void QuickCollectionGathersImagesFromSelectionAndDropAndCountsThem()
        {
            Browse(_folder);
            Select(Files.FileView, "a.jpg", "b.jpg");
            Files.AddSelectedImagesToQC();
            var qcControl = Library.ImageSourceControl.QuickCollectionControl;
            TreeView node = Private.Get<TreeView>(qcControl, "_treeViewQC");
            Assert.Equal("Image collection (2 images)", node.Nodes[0].Text);

            string dropped = Pictures.Jpeg(Path.Combine(Run.TempDir(), "dropped.jpg"), Color.Red);
            // The folder in the drop must be ignored: the count only goes from 2 to 3.
            var data = new DataObject(DataFormats.FileDrop, new[] { dropped, Path.Combine(_folder, "sub") });
            // No real drag runs here, so the drop handler is called directly.
            Private.Call(qcControl, "_treeViewQC_DragDrop", node, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Assert.Equal("Image collection (3 images)", node.Nodes[0].Text);

            Library.ImageSourceControl.ImageSource = ImageSourceControl.Source.Collection;
            Assert.True(Files.IsImageSourceQC());
            FileView collection = Private.Get<UserControl>(Files, "_fileViewCollection").Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<FileView>().Single();
            // The collection holds shortcuts named after each image with ".lnk" added, and each
            // one points at the original file.
            Assert.Equal(new[] { "a.jpg.lnk", "b.jpg.lnk", "dropped.jpg.lnk" }, Listed(collection));
            Assert.Equal(dropped, QuickCollection.GetShortcutTarget(collection.GetListItem(3).Path));

            Select(collection, "a.jpg.lnk");
            Files.RemoveSelectedImagesFromQC();
            Assert.Equal(new[] { "b.jpg.lnk", "dropped.jpg.lnk" }, Listed(collection));
            Assert.Equal("Image collection (2 images)", node.Nodes[0].Text);
        }

        [Fact]
        public void LinkedImagesFormAGroupThatIsShownAndCanBeUndone()
        {
            Browse(_folder);
            Select(Files.FileView, "a.jpg", "b.jpg");
            Files.LinkSelectedImages();
            var exif = new Exif();
            // Linking gives both images the same group id in their metadata. An unlinked image
            // reads back Guid.Empty.
            Guid group = exif.GetAssociatedImage(Path.Combine(_folder, "a.jpg")).GroupId;
            Assert.NotEqual(Guid.Empty, group);
            Assert.Equal(group, exif.GetAssociatedImage(Path.Combine(_folder, "b.jpg")).GroupId);
            Assert.Equal(Guid.Empty, exif.GetAssociatedImage(Path.Combine(_folder, "c.jpg")).GroupId);

            Files.ShowLinkedImages(Path.Combine(_folder, "a.jpg"));
            // The linked files of a.jpg list only the other members of its group, not a.jpg
            // itself.
            Assert.Equal(new[] { Path.Combine(_folder, "b.jpg") }, AssCollection.Files);
            Assert.Equal("b.jpg", Private.Get<ListBox>(Library, "_linkedImages").Items.Cast<string>().Single());

            Files.RemoveSelectedImageFromLinkedFiles();
            // Removing the selected image clears its group id, so a.jpg then has no linked files.
            Assert.Equal(Guid.Empty, exif.GetAssociatedImage(Path.Combine(_folder, "a.jpg")).GroupId);
            Files.ShowLinkedImages(Path.Combine(_folder, "a.jpg"));
            Assert.Empty(AssCollection.Files);
        }

        [Fact]
        public void DoubleClickedImageIsShownLargeOverAFilmStrip()
        {
            Browse(_folder);
            Select(Files.FileView, "c.jpg");
            // The double-click handler is called directly with c.jpg selected.
            Private.Call(_form, "_fileViewControl_FileDoubleClicked", Files, EventArgs.Empty);
            Assert.Equal(ViewStyleToolbar.ImageViewStyle.FilmStrip, Library.ViewStyleToolbar.ViewStyle);
            var viewer = Private.Get<ImageViewer>(Library, "_imageViewer");
            Assert.NotNull(Private.Get<PictureBox>(viewer, "_pictureBox").Image);
        }

        [Fact]
        public void ExitSavesSettingsLastFolderAndRecentProjectsForTheNextStart()
        {
            const string Mru = @"SOFTWARE\VALVOBEX Systems\PanoramaTool\MRU";
            Reg.Set(Registry.CurrentUser, Mru, "1", "/projects/one.bsw");
            using (var second = new FormMain("en-US"))
            {
                second.Show();
                Application.DoEvents();
            }
            Browse(_folder);
            Library.ImageSourceControl.ImageSource = ImageSourceControl.Source.Folder;

            // False means the exit was not cancelled, so the settings, last folder and MRU are
            // saved.
            Assert.False((bool)Private.Call(_form, "CancelExit"));

            using (var key = Registry.CurrentUser.OpenSubKey(Mru))
                Assert.Equal("/projects/one.bsw", key.GetValue("1"));
            using (var next = new FormMain("en-US"))
            {
                next.Show();
                Application.DoEvents();
                var library = Private.Get<LibraryControl>(next, "_libraryControl");
                // The next form must start in the folder the first one last showed.
                Assert.Equal(_folder, library.FileViewControl.FileView.CurrentFolder);
                library.ImageSourceControl.ImageSource = ImageSourceControl.Source.Collection;
                // The Collection source chosen before this exit must be the one the third form
                // starts with.
                Private.Call(next, "CancelExit");
            }
            using (var third = new FormMain("en-US"))
            {
                third.Show();
                Application.DoEvents();
                Assert.True(Private.Get<FileViewControl>(third, "_fileViewControl").IsImageSourceQC());
            }
        }
    }
}
