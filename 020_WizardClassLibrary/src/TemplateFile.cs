/*
 * Serializable result of analysing one Word template: its file name, size, last write time,
 * ordered pages and report properties, which TemplateFiles writes and reads as XML. The query
 * methods find pages holding IR objects by asking each TemplatePage for its GetIRCount.
 */
using System;
using System.Collections.Generic;

namespace WizardClassLibrary
{
    [Serializable]
    public class TemplateFile
    {
        private DateTime lastWrite;

        public DateTime LastWrite
        {
            get { return lastWrite; }
            set { lastWrite = value; }
        }

        private Int64 size;

        public Int64 Size
        {
            get { return size; }
            set { size = value; }
        }

        private String fileName;

        public String FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Setting this list to null through the setter makes every query method below throw when
        /// it enumerates.
        /// </summary>
        private List<TemplatePage> templatePages = new List<TemplatePage>();

        public List<TemplatePage> TemplatePages
        {
            get { return templatePages; }
            set { templatePages = value; }
        }

        private List<ReportProperty> reportProperties = new List<ReportProperty>();

        public List<ReportProperty> ReportProperties
        {
            get { return reportProperties; }
            set { reportProperties = value; }
        }

        /// <summary>
        /// With IR objects on the pages numbered 2 and 4 out of four, this returns 2,
        /// GetFirstIRPage returns 2 and GetLastIRPage returns 4.
        /// </summary>
        public int IrPageCount()
        {
            int count = 0;
            foreach (TemplatePage page in templatePages)
            {
                if (page.GetIRCount() > 0)
                    ++count;
            } 
            return count;
        }

        // return 0 if no page found
        public int GetFirstIRPage()
        {
            // Returns the PageNo value, not the list index, of the first page in list order that
            // has an IR object.
            int pageNo = 0;
            foreach (TemplatePage page in templatePages)
            {
                if (page.GetIRCount() > 0)
                {
                    pageNo = page.PageNo;
                    break;
                }
            }
            return pageNo;
        }

        // return -1 if not found
        public int GetLastIRPage()
        {
            int pageNo = -1;
            bool found = false;
            // Scans from the end of the list, so the first match is the last IR page in list
            // order.
            for (int i = templatePages.Count -1; i >= 0; --i)
            {
                TemplatePage page = templatePages[i];
                if (page.GetIRCount() > 0)
                {
                    pageNo = page.PageNo;
                    found = true;
                    break;
                }
            }
            if (found)
            {
                return pageNo;
            }
            return -1;
        }

        /// <summary>
        /// Lazy iterator: each page is tested only as the caller enumerates, and changing the list
        /// during enumeration makes it throw.
        /// </summary>
        public IEnumerable<TemplatePage> IRPages()
        {
            foreach (TemplatePage page in templatePages)
            {
                if (page.GetIRCount() > 0)
                    yield return page; 
            }
        }

        public IEnumerable<TemplatePage> Pages()
        {
            foreach (TemplatePage page in templatePages)
            {
                yield return page;
            }
        }



    }
}
