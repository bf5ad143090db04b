/*
 * Tests the rapid report creator, which lays a list of images onto a template's image pages and
 * passes the result on. Template registers a template in TemplateCache with given counts of IR and
 * photo slots, so no document content is read. Images makes three IR images and two photos, each
 * photo paired with an IR image through a shared EXIF group id. NewCreator builds the private
 * ReportCreator, Lay calls its GetTemplateInfo, and Pages prints the resulting m_report as file
 * names page by page. The last two tests run the creator as a separate process and drive
 * FileDropCounter, which writes a data file and starts the program the registry names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Valvobex.Cronos.Metadata.Association;
using VALVOBEX.RapidReport;
using WizardClassLibrary;
using Xunit;

namespace Reporting.Tests
{
    public class RapidReportTests
    {
        static readonly Assembly Creator = typeof(RapidReportCreator.FormMain).Assembly;

        /// <summary>A template: an intro page, an image page of the given slots, a summary page.</summary>
        static string Template(int ir, int photos)
        {
            string file = Path.Combine(Run.TempDir(), "rapid.dotx");
            File.WriteAllText(file, "template");
            File.SetLastWriteTime(file, DateTime.Now.AddHours(-1));
            // Each array is one page's IR and photo slot counts: the first and last pages have
            // none, and the middle page has the given slots.
            TemplateCache.Add(TemplateCache.Template(file, new[] { 0, 0 }, new[] { ir, photos }, new[] { 0, 0 }));
            return file;
        }

        /// <summary>IR images f1, f3, f5 and photos f2 (grouped with f3) and f4 (grouped with f1).</summary>
        static List<string> Images()
        {
            string folder = Run.TempDir();
            Func<string, string> path = n => Path.Combine(folder, n + ".jpg");
            foreach (string ir in new[] { "f1", "f3", "f5" })
                ImageFiles.IR(path(ir));
            // f4 is grouped with f1 and f2 with f3; each pair gets its own new Guid, written to
            // both files.
            foreach (string[] pair in new[] { new[] { "f1", "f4" }, new[] { "f3", "f2" } })
            {
                Pictures.Jpeg(path(pair[1]), Color.Gray);
                Guid group = Guid.NewGuid();
                new Exif().SetGroupId(path(pair[0]), group);
                new Exif().SetGroupId(path(pair[1]), group);
            }
            // The list is returned in the order f5, f4, f3, f2, f1.
            return new[] { "f5", "f4", "f3", "f2", "f1" }.Select(path).ToList();
        }

        static object NewCreator(bool ignoreAssociation)
        {
            // Passing true lets Activator use a non-public constructor.
            object creator = Activator.CreateInstance(Creator.GetType("RapidReportCreator.ReportCreator"), true);
            creator.GetType().GetField("IgnoreImageAssociation").SetValue(creator, ignoreAssociation);
            return creator;
        }

        static bool Lay(object creator, List<string> images, string template, int page = 0) =>
            (bool)Private.Call(creator, "GetTemplateInfo", images, template, page);

        /// <summary>
        /// Lists each page's IR names and then its photo names, joined by spaces, with pages joined
        /// by " / ", for example "f1 f3 f4 f2 / f5".
        /// </summary>
        static string Pages(object creator) => string.Join(" / ", Private.Get<ProReport>(creator, "m_report").ReportPages.Select(p =>
            string.Join(" ", p.IRImages.Select(i => Path.GetFileNameWithoutExtension(i.FileName)).Concat(p.DCImages.Select(d => Path.GetFileNameWithoutExtension(d.FileName))))));

        [Fact]
        public void ImagesFillTheSlotsOfTheTemplatePagePageByPage()
        {
            List<string> images = Images();
            string template = Template(2, 2);
            object byGroup = NewCreator(false);
            Assert.True(Lay(byGroup, images, template));
            // With 2 IR and 2 photo slots and grouping on, page one takes f1 and f3 and their
            // photos f4 and f2 in the same order; f5 has no photo and goes to page two.
            Assert.Equal("f1 f3 f4 f2 / f5", Pages(byGroup));
            ProReport report = Private.Get<ProReport>(byGroup, "m_report");
            // Template page 1 is the intro and page 3 the summary, and every image page uses
            // template page 2.
            Assert.Equal(new[] { 1 }, report.IntroPageNumbers);
            Assert.Equal(new[] { 3 }, report.SummaryPageNumbers);
            Assert.All(report.ReportPages, p => Assert.Equal(2, p.TemplatePageNr));

            object bySequence = NewCreator(true);
            Assert.True(Lay(bySequence, images, template));
            // With the association ignored, the photos come in their own order, f2 before f4.
            Assert.Equal("f1 f3 f2 f4 / f5", Pages(bySequence));

            string irTemplate = Template(2, 0), photoTemplate = Template(0, 3), noImages = Template(0, 0);
            object irOnly = NewCreator(false);
            Assert.True(Lay(irOnly, images, irTemplate));
            // Two IR slots and no photo slots give "f5 f1 / f3", and the photos are left out.
            Assert.Equal("f5 f1 / f3", Pages(irOnly));

            object photoOnly = NewCreator(false);
            // With the page argument 2 and three photo slots, both photos share one page.
            Assert.True(Lay(photoOnly, images, photoTemplate, 2));
            Assert.Equal("f4 f2", Pages(photoOnly));

            // A template without image slots makes GetTemplateInfo return false.
            Assert.False(Lay(NewCreator(false), images, noImages));
        }

        [Fact]
        public void CreatingHandsTheReportToWordWhoseAddinIsNotReachable()
        {
            List<string> images = Images();
            string template = Template(2, 2);
            object creator = NewCreator(false);
            Lay(creator, images, template);
            string xml = Serializer.WritePro(Private.Get<ProReport>(creator, "m_report"));
            // The serialized report names images by their full paths.
            Assert.Contains("<FileName>" + images[0] + "</FileName>", xml);
            // Reflection wraps the exception in TargetInvocationException, so the inner one is
            // rethrown for ThrowsAny to see.
            Assert.ThrowsAny<Exception>(() => { try { Private.Call(creator, "CreateReport"); } catch (TargetInvocationException e) { throw e.InnerException; } });

            string data = Path.Combine(Run.TempDir(), "rapid.dat");
            // The data file holds the template path, a page number, then one image path per line,
            // the layout FileDropCounter writes below.
            File.WriteAllLines(data, new[] { template, "0" }.Concat(images));
            Creator.GetType("RapidReportCreator.FormMain").GetMethod("CreateReport", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { data });
            // Only the log entry for the call is checked.
            Assert.Contains("CreateReport " + data, File.ReadAllText(WizardClassLibraryTests.LogFile("RapidReportCreator.log")));
        }

        [Fact]
        public void WithoutALicenceTheCreatorEndsWithoutMakingAReport()
        {
            string home = Run.TempDir();
            string data = Path.Combine(home, "rapid.dat");
            File.WriteAllLines(data, new[] { "missing.dotx", "0", "image.jpg" });
            // HOME points at an empty temp folder, so the process finds nothing from the real
            // user's home. It must exit within 60 seconds and write no log anywhere under that
            // folder.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Run.Dir, "RapidReportCreator.exe") + "\" \"" + data + "\"") { UseShellExecute = false };
            psi.EnvironmentVariables["HOME"] = home;
            using (Process creator = Process.Start(psi))
                Assert.True(creator.WaitForExit(60000));
            Assert.Empty(Directory.GetFiles(home, "*.log", SearchOption.AllDirectories));
        }

        [Fact]
        public void DroppingImagesOnARapidReportFileWritesTheDataFileAndStartsTheCreator()
        {
            string folder = Run.TempDir();
            string started = Path.Combine(folder, "started.txt");
            string fakeCreator = Path.Combine(folder, "creator.sh");
            // The script writes its first argument to started.txt, so the test learns which data
            // file the creator was given.
            File.WriteAllText(fakeCreator, "#!/bin/sh\nprintf '%s' \"$1\" > \"" + started + "\"\n");
            Process.Start("chmod", "+x \"" + fakeCreator + "\"").WaitForExit();
            // FileDropCounter takes the program to start from this Wow6432Node path.
            Reg.Set(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\VALVOBEX Systems\VALVOBEX Word Reporting\RapidReportCreator", "Path", fakeCreator);
            string target = Path.Combine(folder, "inspection.r8r");
            // The .r8r file holds the template path and the page number 2; the dropped image paths
            // are appended after these two lines in the data file.
            File.WriteAllLines(target, new[] { "/templates/inspection.dotx", "2" });
            string[] images = { "/i/a.jpg", "/i/b.jpg", "/i/c.jpg" };

            new FileDropCounter().Drop(target, images);

            // Polls up to 50 times at 100 ms, 5 seconds in all, because the program is started
            // without waiting for it.
            for (int i = 0; i < 50 && !File.Exists(started); i++)
                Thread.Sleep(100);
            string data = File.ReadAllText(started).Trim();
            Assert.Equal(new[] { "/templates/inspection.dotx", "2" }.Concat(images), File.ReadAllLines(data));
            // The data file is rapid.dat under application data; backslashes are turned into
            // slashes before comparing.
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VALVOBEX Systems", "rapid.dat"), data.Replace('\\', '/'));

            File.Delete(started);
            // With a page line that is not a number, nothing is started; the test waits 500 ms
            // before checking that the script did not run.
            File.WriteAllLines(target, new[] { "/templates/inspection.dotx", "page two" });
            new FileDropCounter().Drop(target, images);
            Thread.Sleep(500);
            Assert.False(File.Exists(started));
        }
    }
}
