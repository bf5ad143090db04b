// Stand-in for Word, the host program of the product's Word add-in. It is not Word: no document
// is opened and no add-in is loaded, so callers that look for the add-in find none.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public enum WdDefaultFilePath { wdUserTemplatesPath }

    public interface Application
    {
        string Version { get; }
        string Build { get; }
        bool Visible { get; set; }
        Options Options { get; }
        Microsoft.Office.Core.COMAddIns COMAddIns { get; }
        void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument);
    }

    public class Options
    {
        /// <summary>The folder Word keeps user templates in: the Templates folder of the documents folder.</summary>
        public string get_DefaultFilePath(WdDefaultFilePath path)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Templates");
        }
    }

    public class ApplicationClass : Application
    {
        public string Version => "0.0";
        public string Build => "0";
        public bool Visible { get; set; }
        public Options Options { get; } = new Options();
        public Microsoft.Office.Core.COMAddIns COMAddIns { get; } = new Microsoft.Office.Core.COMAddIns();

        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }
    }
}

namespace Microsoft.Office.Core
{
    public class COMAddIn
    {
        public string ProgId { get; set; }
    }

    /// <summary>The add-ins loaded into Word; none in the stand-in.</summary>
    public class COMAddIns : List<COMAddIn>
    {
    }
}
