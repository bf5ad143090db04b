/*
 * Tests Pro Wizard rules that need no windows. A WizardState session, holding a tab, folders and a
 * ProReport, is written with BinaryFormatter and read back with WizardStateBinder on the reading
 * side, which refuses other content. FolderSearch runs on another thread and reports through
 * callbacks: a Running state, each matching file name, then a final state. The local Search helper
 * collects these in order and waits for the final one.
 */
extern alias wpf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using ProWizard;
using ProWizard.Objects;
using VALVOBEX.ImageSearcher;
using WizardClassLibrary;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>The Pro Wizard (017) is WPF and does not run here; these are the rules outside its WPF classes.</summary>
    public class ProWizardTests
    {
        [Fact]
        public void SavedSessionOpensWithItsTabTemplateImageFolderAndReport()
        {
            var report = new ProReport { Template = "/templates/Inspection.dotx" };
            var page = new ProReportPage { TemplatePageNr = 2 };
            var ir = new ProIRImage { FileName = "/images/ir1.jpg", Sketch = 1 };
            ir.TextComments.Add(new TextComment { CommentLabel = "Site", CommentValue = "Plant 4" });
            page.IRImages.Add(ir);
            page.DCImages.Add(new ProDCImage { FileName = "/images/photo1.jpg" });
            report.ReportPages.Add(page);
            report.ReportProperties.Add(new ReportProperty { PropertyLabel = "Customer", PropertyValue = "ACME" });
            // The report holds one page with an IR image, a photo and a text comment, plus a
            // report property, so the round trip covers nested lists.
            var state = new WizardState
            {
                TabPage = LoadControl.TextComments,
                TemplateFolder = "/templates",
                Template = report.Template,
                ImageFolder = new wpf::LogicNP.FolderViewControl.PIDL("/images"),
                Report = report,
            };

            // As SaveWizardState writes the session file and OpenWizardState reads it.
            var file = new MemoryStream();
            new BinaryFormatter().Serialize(file, state);
            file.Position = 0;
            // Reading goes through WizardStateBinder, which decides which types the formatter may
            // create.
            var opened = (WizardState)new BinaryFormatter { Binder = new WizardStateBinder() }.Deserialize(file);

            Assert.Equal(LoadControl.TextComments, opened.TabPage);
            Assert.Equal("/templates", opened.TemplateFolder);
            Assert.Equal("/images", opened.ImageFolder.Path);
            // The two reports are compared by the text Serializer.WritePro makes of each.
            Assert.Equal(Serializer.WritePro(report), Serializer.WritePro(opened.Report));

            // A file that holds anything else is refused before its objects are made.
            file = new MemoryStream();
            new BinaryFormatter().Serialize(file, new System.Collections.ArrayList { "not a session" });
            file.Position = 0;
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => new BinaryFormatter { Binder = new WizardStateBinder() }.Deserialize(file));
        }

        [Fact]
        public void FolderSearchReportsRunningEachImageFoundAndCompletedOffTheCallersThread()
        {
            string folder = Run.TempDir();
            foreach (string name in new[] { "roof north.jpg", "ROOF.jpg", "wall.jpg", "walls.jpg", "door.jpg", "roof notes.txt" })
                File.WriteAllText(Path.Combine(folder, name), "");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "roof east.jpg"), "");

            List<object> Search(SearchData data)
            {
                var events = new List<object>();
                var done = new ManualResetEventSlim();
                int caller = Thread.CurrentThread.ManagedThreadId;
                new FolderSearch().StartSearch(folder, data,
                    file => events.Add(Path.GetFileName(file)),
                    current => { },
                    state =>
                    {
                        Assert.NotEqual(caller, Thread.CurrentThread.ManagedThreadId);
                        events.Add(state);
                        // Only a state other than Running ends the search, so done is set once, on
                        // Completed here.
                        if (state != SearchThreadState.Running)
                            done.Set();
                    });
                // The wait is capped at ten seconds, so a search that never reports its end fails
                // the test instead of hanging it.
                Assert.True(done.Wait(10000));
                return events;
            }

            var search = new SearchData { m_text1 = "roof", m_text2 = "wall", m_logicalOperator = SearchData.LogicalOperator.OR };
            // By default a term matches any part of the name in any case. ROOF.jpg and walls.jpg
            // count, door.jpg and the .txt file don't, and the subfolder is not searched.
            Assert.Equal(new object[] { SearchThreadState.Running, "roof north.jpg", "ROOF.jpg", "wall.jpg", "walls.jpg", SearchThreadState.Completed }, Search(search));
            var exact = new SearchData { m_text1 = "roof", m_text2 = "wall", m_logicalOperator = SearchData.LogicalOperator.OR, m_caseSensitive = true, m_exactstring = true };
            // Case-sensitive exact matching leaves only wall.jpg. ROOF.jpg differs in case, and
            // roof north and walls hold their term only as part of the name.
            Assert.Equal(new object[] { SearchThreadState.Running, "wall.jpg", SearchThreadState.Completed }, Search(exact));

            // With AND and recursion both terms must appear, which only sub/roof east.jpg does.
            // The same search object is reused and changed between runs.
            search.m_searchRecursive = true;
            search.m_logicalOperator = SearchData.LogicalOperator.AND;
            search.m_text2 = "east";
            Assert.Equal(new object[] { SearchThreadState.Running, "roof east.jpg", SearchThreadState.Completed }, Search(search));

            // Files made today are outside a range that ended yesterday; the range's days are whole.
            search.m_text2 = "";
            // With the second term empty, AND keeps the files that match roof alone.
            search.m_useDates = true;
            search.m_startDate = DateTime.Today.AddDays(-3);
            search.m_endDate = DateTime.Today.AddSeconds(-1);
            Assert.Equal(new object[] { SearchThreadState.Running, SearchThreadState.Completed }, Search(search));
            // An end one second before tomorrow takes in today's files, with the top-level ones
            // reported before the subfolder's.
            search.m_endDate = DateTime.Today.AddDays(1).AddSeconds(-1);
            Assert.Equal(new object[] { SearchThreadState.Running, "roof north.jpg", "ROOF.jpg", "roof east.jpg", SearchThreadState.Completed }, Search(search));
        }
    }
}
