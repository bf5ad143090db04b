using System;

namespace FreePanoramaTool.GUI.UserControls
{
    /// <summary>
    /// The file view of the Quick Collection: the collection's folder of shortcuts, shown like a
    /// folder.
    /// </summary>
    public class FileViewCollection : FileViewFolder
    {
        public event EventHandler<EventArgs> OnSelectionChanged
        {
            add { AfterSelectionChanged += value; }
            remove { AfterSelectionChanged -= value; }
        }

        /// <summary>The folder holding the collection's shortcuts.</summary>
        public string CollectionFolder
        {
            get { return FileViewControl.CurrentFolder; }
            set
            {
                if (value == null)
                    return;
                FileViewControl.FilePattern = "*.lnk";
                FileViewControl.CurrentFolder = value;
            }
        }

        public int SelectionCount
        {
            get { return GetSelectionCount(); }
        }
    }
}
