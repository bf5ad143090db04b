/*
 * Checks the image classes and the task pane control by driving them directly. The first test has
 * the image factory tell an IR file from a plain JPEG and checks how each thumbnail is drawn. The
 * second runs a folder search through the pane's search control and checks the listed items,
 * thumbnails, stored paths and help topic. Private members are reached through the Private helper.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TaskPaneHelpControl;
using VALVOBEX.ImageSearcher;
using VALVOBEX.Therma.Image;
using Xunit;

namespace Reporting.Tests
{
    public class TaskPaneTests
    {
        [Fact]
        public void ImageFactoryTellsIRImagesFromPhotosAndMakesTheirThumbnails()
        {
            string folder = Run.TempDir();
            string ir = Path.Combine(folder, "ir.jpg"), photo = Pictures.Jpeg(Path.Combine(folder, "photo.jpg"), Color.Red, 120, 60);
            ImageFiles.IR(ir);

            ThermaImage irImage = ImageFactory.GetImage(ir);
            Assert.IsType<ThermaIRImage>(irImage);
            Assert.True(irImage.IsIRImage);
            using (var thumbnail = (Bitmap)irImage.GetThumbnail(80, 60, true))
            {
                Assert.Equal(new Size(80, 60), thumbnail.Size);
                // Column 78 lies near the right edge, where the top pixel must be bright and the
                // bottom pixel dark, so a vertical scale running from hot to cold is drawn there.
                Assert.True(thumbnail.GetPixel(78, 0).GetBrightness() > 0.9 && thumbnail.GetPixel(78, 59).GetBrightness() < 0.25, "the scale runs from hot to cold");
            }

            ThermaImage photoImage = ImageFactory.GetImage(photo);
            Assert.IsType<ThermaPhoto>(photoImage);
            Assert.False(photoImage.IsIRImage);
            // The photo is 120 by 60, so fitted to the 80-pixel width it is 40 high. The
            // assertions expect red at the centre and a fully transparent pixel at row 5, above
            // that band.
            using (var thumbnail = (Bitmap)photoImage.GetThumbnail(80, 60, false))
            {
                Color middle = thumbnail.GetPixel(40, 30);
                Assert.True(middle.R > 240 && middle.G < 16 && middle.B < 16, "the photo fills the middle");
                Assert.Equal(0, thumbnail.GetPixel(40, 5).A);
            }
        }

        [Fact]
        public void SearchListsEachImageFoundWithItsThumbnailAndThePathsItDrags()
        {
            string folder = Run.TempDir();
            ImageFiles.IR(Path.Combine(folder, "wall.jpg"));
            Pictures.Jpeg(Path.Combine(folder, "roof.jpg"), Color.Blue);
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            Pictures.Jpeg(Path.Combine(folder, "sub", "door.jpg"), Color.Green);
            // The text file must not be listed, and the file in sub must be, so three items are
            // expected.
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "no image");
            using (var host = new Form())
            {
                var pane = new ZenraRex.ZenraRex { Dock = DockStyle.Fill };
                host.Controls.Add(pane);
                host.Show();
                pane.SetContext(ZenraRex.ZenraRex.TaskPaneContext.TpContextSearch);
                Assert.Same(Private.Get<TabPage>(pane, "tabPageSearch"), Private.Get<TabControl>(pane, "tabControl1").SelectedTab);

                var search = Private.Get<SearchControl>(pane, "searchControl1");
                search.SearchFolder = folder;
                Private.Call(search, "Search_Click", search, EventArgs.Empty);
                var list = Private.Get<ListView>(pane, "listViewMedia");
                var watch = Stopwatch.StartNew();
                // Pumps the message loop so the search can deliver its results. It stops once
                // searching has ended and three items are listed, or after 20 seconds, after which
                // the assertions report any shortfall.
                while ((search.IsSearching || list.Items.Count < 3) && watch.ElapsedMilliseconds < 20000)
                    Application.DoEvents();

                var paths = Private.Get<IList>(pane, "itemPaths").Cast<string>().ToList();
                Assert.Equal(new[] { "roof.jpg", "wall.jpg", "door.jpg" }, paths.Select(Path.GetFileName));
                // Each list item carries its full path in its second column, entry for entry with
                // itemPaths, and its image index points at its own thumbnail.
                Assert.Equal(paths, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                Assert.Equal(new[] { 0, 1, 2 }, list.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
                Assert.Equal(3, Private.Get<ImageList>(pane, "imageList").Images.Count);

                pane.SetHelpProgId(HelpControl.ProgIdIRPhoto);
                Assert.Equal(HelpControl.HelpIRPhoto, Private.Get<string>(pane.GetHelpControl(), "m_topic"));
            }
        }
    }
}
