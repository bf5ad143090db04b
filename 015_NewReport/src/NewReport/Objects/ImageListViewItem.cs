/*
 * Plain data holder for one file in a list: whether it is IR, its name, path and original pixel
 * size, with no logic of its own. Drop in ReportListViewItem casts dropped data to an array of
 * these, reading FilePath to classify the file and FileName to store it.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;


namespace NewReport.Objects
{
    public class ImageListViewItem
    {
        private bool isIR;
        public bool IsIR
        {
            get { return isIR; }
            set { isIR = value; }
        }

        private string fileName;
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        private string filePath;
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        private int originalWidth;
        public int OriginalWidth
        { get { return originalWidth; } set { originalWidth = value; } }

        private int originalHeight;
        public int OriginalHeight
        { get { return originalHeight; } set { originalHeight = value; } }

        public ImageListViewItem()
        {
        }
    }
}
