/*
 * Checks the wizard library against the files and registry keys it reads and writes. It covers
 * template info looked up in the cache that TemplateCache fills, rewriting that cache for another
 * profile, page queries over TemplateFile, a report round trip through XML, pairing IR images with
 * photos, registry-driven language and add-in settings, and EXIF values read as text. The tests
 * share the application data folder and the registry, so cache entries written by one test stay
 * there for the others.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Win32;
using Valvobex.Cronos.Metadata.Association;
using WizardClassLibrary;
using Xunit;

namespace Reporting.Tests
{
    public class WizardClassLibraryTests
    {
        /// <summary>
        /// A log started as StartLogging(name) is read back from this path, as the cache test does.
        /// </summary>
        internal static string LogFile(string name) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VALVOBEX Systems", "VALVOBEX Reporter", name);

        [Fact]
        public void TemplateInfoComesFromTheCacheUntilTheTemplateChanges()
        {
            string templateFile = Path.Combine(Run.TempDir(), "inspection.dotx");
            File.WriteAllText(templateFile, "template");
            // Dated an hour back, the template is older than its cached analysis, so the lookup
            // finds it. Moving the date an hour ahead later makes the entry stale: GetTemplateInfo
            // returns null with found false and logs that the WordAddin was not found.
            File.SetLastWriteTime(templateFile, DateTime.Now.AddHours(-1));
            // Two pages, an empty one and one with two IR objects and a photo, so the cached info
            // has two pages.
            TemplateCache.Add(TemplateCache.Template(templateFile, new[] { 0, 0 }, new[] { 2, 1 }));
            var log = new Log();
            log.StartLogging("cache.log");
            bool found;

            TemplateFile info = new TemplateFiles().GetTemplateInfo(templateFile, out found, log);
            Assert.Equal(2, info.TemplatePages.Count);
            Assert.True(found);

            File.SetLastWriteTime(templateFile, DateTime.Now.AddHours(1));
            Assert.Null(new TemplateFiles().GetTemplateInfo(templateFile, out found, log));
            Assert.False(found);
            log.EndLogging();
            Assert.Contains("AnalyzeTemplate " + templateFile + " WordAddin not found", File.ReadAllText(LogFile("cache.log")));
        }

        [Fact]
        public void PatchingMovesTheCacheToAnotherProfile()
        {
            // PatchDictionary("newuser") must rewrite the user folder in each cached path, so
            // afterwards the entry is found under /Users/newuser and no longer under
            // /Users/olduser.
            TemplateCache.Add(TemplateCache.Template("/Users/olduser/Templates/report.dotx", new[] { 1, 0 }));
            new TemplateFiles().PatchDictionary("newuser");
            var dictionary = (TemplateDictionary)new XmlSerializer(typeof(TemplateDictionary)).Deserialize(new StringReader(File.ReadAllText(Path.Combine(TemplateCache.Folder, "dotdic.xml"))));
            Assert.NotNull(dictionary.GetInfoFile("/Users/newuser/Templates/report.dotx"));
            Assert.Null(dictionary.GetInfoFile("/Users/olduser/Templates/report.dotx"));
        }

        [Fact]
        public void TemplateQueriesFindTheImagePages()
        {
            // IR counts per page are 0, 2, 0, 1, 0, so the IR pages are 2 and 4: first 2, last 4,
            // count 2. TemplatePages is indexed from 0, so TemplatePages[2] is page 3 with its
            // three photos.
            TemplateFile template = TemplateCache.Template("t.dotx", new[] { 0, 0 }, new[] { 2, 1 }, new[] { 0, 3 }, new[] { 1, 0 }, new[] { 0, 0 });
            Assert.Equal(2, template.GetFirstIRPage());
            Assert.Equal(4, template.GetLastIRPage());
            Assert.Equal(2, template.IrPageCount());
            Assert.Equal(new[] { 2, 4 }, template.IRPages().Select(p => p.PageNo));
            Assert.Equal(5, template.Pages().Count());
            Assert.Equal(3, template.TemplatePages[2].GetPhotoCount());
            Assert.Equal(2, template.TemplatePages[1].GetIRCount());

            // With no IR page at all, GetFirstIRPage gives 0 while GetLastIRPage gives -1.
            TemplateFile photos = TemplateCache.Template("p.dotx", new[] { 0, 2 });
            Assert.Equal(0, photos.GetFirstIRPage());
            Assert.Equal(-1, photos.GetLastIRPage());
        }

        [Fact]
        public void ReportIsWrittenAsXmlThatReadsBackTheSame()
        {
            var report = new ProReport { Template = "/t/inspection.dotx" };
            var page = new ProReportPage { TemplatePageNr = 2 };
            var ir = new ProIRImage { FileName = "/i/ir1.jpg", Sketch = 0 };
            ir.TextComments.Add(new TextComment { CommentLabel = "Room", CommentValue = "204" });
            page.IRImages.Add(ir);
            page.DCImages.Add(new ProDCImage { FileName = "/i/dc1.jpg", Sketch = 1 });
            report.ReportPages.Add(page);
            report.ReportProperties.Add(new ReportProperty { PropertyLabel = "Customer", PropertyValue = "Contoso" });
            report.IntroPageNumbers.Add(1);
            report.SummaryPageNumbers.AddRange(new[] { 3, 4 });

            // WritePro returns the XML as a string. Reading it back with a plain XmlSerializer
            // must restore each field, including the intro and summary page number lists.
            string xml = Serializer.WritePro(report);
            var back = (ProReport)new XmlSerializer(typeof(ProReport)).Deserialize(new StringReader(xml));
            Assert.Equal("/t/inspection.dotx", back.Template);
            ProReportPage backPage = back.ReportPages.Single();
            Assert.Equal(2, backPage.TemplatePageNr);
            Assert.Equal("/i/ir1.jpg", backPage.IRImages.Single().FileName);
            Assert.Equal(0, backPage.IRImages.Single().Sketch);
            Assert.Equal("204", backPage.IRImages.Single().TextComments.Single().CommentValue);
            Assert.Equal("/i/dc1.jpg", backPage.DCImages.Single().FileName);
            Assert.Equal("Contoso", back.ReportProperties.Single().PropertyValue);
            Assert.Equal(new[] { 1 }, back.IntroPageNumbers);
            Assert.Equal(new[] { 3, 4 }, back.SummaryPageNumbers);
        }

        /// <summary>
        /// IR images a1 and b1 with photos a2 (grouped with a1) and c2 (no group), IR image d1, and
        /// a folder and a text file, which are no images.
        /// </summary>
        static string[] Images()
        {
            string folder = Run.TempDir();
            Func<string, string> path = n => Path.Combine(folder, n + ".jpg");
            ImageFiles.IR(path("a1"));
            Pictures.Jpeg(path("a2"), Color.Gray);
            Pictures.Jpeg(path("c2"), Color.Gray);
            ImageFiles.IR(path("b1"));
            ImageFiles.IR(path("d1"));
            Guid group = Guid.NewGuid();
            // The shared group id written into a1 and a2 is what pairs them when grouping is used;
            // c2 gets none.
            new Exif().SetGroupId(path("a1"), group);
            new Exif().SetGroupId(path("a2"), group);
            Directory.CreateDirectory(Path.Combine(folder, "b2"));
            File.WriteAllText(Path.Combine(folder, "b3.txt"), "no image");
            // The files are returned out of name order, d1 first, with the folder b2 and the text
            // file b3.txt last. The expected results come out as a, b, c, d, so the order passed
            // in is not the order used, and neither non-image may appear in any list.
            return new[] { "d1", "c2", "b1", "a2", "a1" }.Select(path).Concat(new[] { "b2", "b3.txt" }.Select(n => Path.Combine(folder, n))).ToArray();
        }

        [Fact]
        public void ImagesArePairedByTheirGroupOrByTheirOrder()
        {
            string[] files = Images();
            Func<string, string> name = f => f == null ? null : Path.GetFileNameWithoutExtension(f);

            // With the third argument false, pairing goes by group. Only a1 and a2 share one,
            // which leaves b1 and d1 as single IR images and c2 as a single photo.
            var byGroup = new ImageAssociator(files, true, false);
            Assert.Equal(new[] { "a1+a2" }, byGroup.AssociatedImagesList.Select(a => name(a.irImage) + "+" + name(a.photoImage)));
            Assert.Equal(new[] { "b1", "d1" }, byGroup.SingleIrImagesList.Select(name));
            Assert.Equal(new[] { "c2" }, byGroup.SinglePhotoImagesList.Select(name));
            // files[4] is a1, whose partner a2 is found. files[1] is c2, which has no group, so
            // the search for its IR image comes back empty.
            Assert.Equal(new[] { "a2" }, byGroup.FindAssociatedPhoto(files[4], true).Select(name));
            Assert.Empty(byGroup.FindAssociatedIr(files[1], true));

            // With the third argument true, images are paired in sequence: a1 with a2, b1 with the
            // next photo c2, and d1 with no photo left. d1 is then the only single IR image, and
            // no photo stays single.
            var bySequence = new ImageAssociator(files, true, true);
            Assert.Equal(new[] { "a1+a2", "b1+c2", "d1+" }, bySequence.SequencedImagesList.Select(a => name(a.irImage) + "+" + name(a.photoImage)));
            Assert.Equal(new[] { "d1" }, bySequence.SingleIrImagesList.Select(name));
            Assert.Empty(bySequence.SinglePhotoImagesList);
        }

        [Fact]
        public void LanguageAndLoadBehaviourComeFromTheRegistry()
        {
            const string Reporting = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting";
            // Both hives are cleared so the default en-US (1033) shows. The machine value 1053
            // then replaces that default, and the user value 1031 takes precedence over the
            // machine value.
            Registry.CurrentUser.DeleteSubKeyTree(Reporting, false);
            Registry.LocalMachine.DeleteSubKeyTree(Reporting, false);
            Assert.Equal("en-US", Language.GetLanguage());
            Assert.Equal(1033, Language.GetLanguageAsInt());
            Reg.Set(Registry.LocalMachine, Reporting, "InstallLanguage", 1053);
            Assert.Equal(1053, Language.GetLanguageAsInt());
            Reg.Set(Registry.CurrentUser, Reporting, "InstallLanguage", 1031);
            Assert.Equal("de-DE", Language.GetLanguage());
            Assert.Equal(1031, Language.GetLanguageAsInt());

            const string AddIn = @"SOFTWARE\Microsoft\Office\Word\Addins\WordAddin.WordAddin";
            Reg.Set(Registry.LocalMachine, AddIn, "LoadBehavior", 0);
            // ResetLoadBehavior must replace the 0 in the machine key with 3.
            LoadBehavior.ResetLoadBehavior();
            using (var key = Registry.LocalMachine.OpenSubKey(AddIn))
                Assert.Equal(3, key.GetValue("LoadBehavior"));

            const string Disabled = @"Software\Microsoft\Office\11.0\Word\Resiliency\DisabledItems";
            // Each value is 12 zero bytes followed by a UTF-16 path. EnableAddins must delete the
            // entry whose path names WordAddin.dll and leave the other add-in's entry alone.
            Func<string, byte[]> item = p => new byte[12].Concat(Encoding.Unicode.GetBytes(p)).ToArray();
            Reg.Set(Registry.CurrentUser, Disabled, "ours", item(@"C:\Reporter\bin\WordAddin.dll"));
            Reg.Set(Registry.CurrentUser, Disabled, "other", item(@"C:\Other\Addin.dll"));
            LoadBehavior.EnableAddins();
            using (var key = Registry.CurrentUser.OpenSubKey(Disabled))
                Assert.Equal(new[] { "other" }, key.GetValueNames());

            // A first run copies the sample images into the user's pictures.
            const string Reporter = @"SOFTWARE\VALVOBEX Systems\VALVOBEX Reporter";
            string install = Run.TempDir(), profile = Run.TempDir();
            Directory.CreateDirectory(Path.Combine(install, "Sample Images"));
            Pictures.Jpeg(Path.Combine(install, "Sample Images", "roof.jpg"), Color.Red);
            // InstallDir ends in a slash. The user's reporter key is removed so the run counts as
            // a first run, and USERPROFILE sends the copied images to a temporary profile under
            // Pictures.
            Reg.Set(Registry.LocalMachine, Reporter, "InstallDir", install + "/");
            Registry.CurrentUser.DeleteSubKeyTree(Reporter, false);
            Environment.SetEnvironmentVariable("USERPROFILE", profile);
            LoadBehavior.InitializeWordTemplatesAndSampleImages();
            Assert.True(File.Exists(Path.Combine(profile, "Pictures", "VALVOBEX Systems", "roof.jpg")));
        }

        [Fact]
        public void ExifValuesComeOutAsText()
        {
            // The tags are a maker string and two rationals, 2/500 and 28/10. The first must come
            // out reduced to 1/250 and the second as a decimal in the current culture, while a
            // date tag absent from the file gives an empty string.
            string photo = ImageFiles.Photo(Path.Combine(Run.TempDir(), "exif.jpg"),
                ImageFiles.Tag.Ascii(0x010F, "Contoso"),
                ImageFiles.Tag.Rational(0x829A, 2, 500, true),
                ImageFiles.Tag.Rational(0x829D, 28, 10, true));
            var exif = new ExifExtractor();
            using (Image image = Image.FromFile(photo))
                exif.ExtractExifData(image);
            Assert.Equal("Contoso", exif.GetExifData(ExifExtractor.PropertyTags.PropertyTagEquipMake));
            Assert.Equal("1/250", exif.GetExifData(ExifExtractor.PropertyTags.PropertyTagExifExposureTime));
            Assert.Equal(2.8.ToString("0.0####"), exif.GetExifData(ExifExtractor.PropertyTags.PropertyTagExifFNumber));
            Assert.Equal(string.Empty, exif.GetExifData(ExifExtractor.PropertyTags.PropertyTagDateTime));
        }
    }
}
