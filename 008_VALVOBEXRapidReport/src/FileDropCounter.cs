/*
 * Handles files dropped onto a .r8r file in the shell. It reads a template name and page number
 * from the target's first two lines into fields. It then writes those values, plus the dropped
 * file names, to a job file through FileCreator. Finally it starts the report creator with that
 * job file's quoted path. OpenRapidReportFile must set the fields before CreateFile reads them.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using LogicNP.EZShellExtensions;

namespace VALVOBEX.RapidReport
{
    [Guid("D74BBFBD-A03B-48c4-8F8B-A292930D2474")]
    [ComVisible(true)]
    [TargetExtension(".r8r", true)]
    public class FileDropCounter : DropExtension {

        /// <summary>
        /// template and pageNo are filled by OpenRapidReportFile during a drop and used immediately
        /// after.
        /// </summary>
        string template;
        int pageNo;
        string reportCreatorPath;

        public FileDropCounter() {

            // Resolved once per instance; an empty path skips the launch below.
            reportCreatorPath = FileCreator.GetCreateReporterPath();

        }

        protected override DragDropEffects OnDragEnter(DragDropEventArgs e) {
            // Copy is offered for every drag, whatever is being dragged.
            return DragDropEffects.Copy;
        }


        /// <summary>
        /// The short-circuit skips reading the target when no creator path is registered.
        /// </summary>
        protected override DragDropEffects OnDragDrop(DragDropEventArgs e) {

            // Open rapid report file
            if (!String.IsNullOrEmpty(reportCreatorPath) && OpenRapidReportFile(TargetFile)) {

                // Create file
                string fileName = FileCreator.CreateFile(this.Files, template, pageNo);

                // Start report creator
                System.Diagnostics.Process.Start(reportCreatorPath, "\"" + fileName + "\"");
            }

            // None is returned whether or not the launch happened.
            return DragDropEffects.None;
        }


        /// <summary>
        /// Runs when the assembly is registered for COM, adding the handler for .r8r targets.
        /// </summary>
        [ComRegisterFunction()]
        public static void Register(Type t) {
            RegisterExtension(typeof(FileDropCounter));
        }

        [ComUnregisterFunction()]
        public static void UnRegister(Type t) {
            UnRegisterExtension(typeof(FileDropCounter));
        }

        /// <summary>
        /// Returns false when the file is missing or cannot be read. It also returns false when the
        /// second line is absent (ReadLine gives null) or is not an integer. A second line of "3"
        /// sets pageNo to 3.
        /// </summary>
        private bool OpenRapidReportFile(string fileName) {

            bool fileOK = false;

            if (File.Exists(fileName)) {
                try {
                    using (StreamReader sr = new StreamReader(fileName)) {
                        template = sr.ReadLine();
                        string page = sr.ReadLine();
                        // Int32.Parse throws on null or non-numeric text. The empty catch swallows
                        // it, leaving fileOK false.
                        pageNo = Int32.Parse(page);
                        fileOK = true;
                    }
                } catch {
                }
            }

            return fileOK;

        }
    }
}
