// Stand-in for the LogicNP FileView WPF control: the folders and files of a folder, entered by a
// double click, whose selected files are dragged out as a file drop. It is not the real library.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LogicNP.FileViewControl
{
    public class FileViewWPF : ListBox
    {
        private string currentFolder;
        private Point dragStart;

        public FileViewWPF()
        {
            SelectionMode = SelectionMode.Extended;
            DisplayMemberPath = "Name";
            CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        /// <summary>The folder shown: its parent (".."), its folders, then its files.</summary>
        public string CurrentFolder
        {
            get { return currentFolder; }
            set
            {
                currentFolder = value;
                Items.Clear();
                if (!Directory.Exists(value))
                    return;
                DirectoryInfo folder = new DirectoryInfo(value);
                if (folder.Parent != null)
                    Items.Add(new ListItem("..", folder.Parent.FullName, true));
                foreach (DirectoryInfo sub in folder.GetDirectories().OrderBy(d => d.Name))
                    Items.Add(new ListItem(sub.Name, sub.FullName, true));
                foreach (FileInfo file in folder.GetFiles().OrderBy(f => f.Name))
                    Items.Add(new ListItem(file.Name, file.FullName, false));
            }
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ListItem item = SelectedItem as ListItem;
            if (item != null && item.IsFolder)
                CurrentFolder = item.Path;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            dragStart = e.GetPosition(this);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Vector moved = e.GetPosition(this) - dragStart;
            if (e.LeftButton != MouseButtonState.Pressed
                || (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance))
                return;
            string[] files = SelectedItems.Cast<ListItem>().Where(i => !i.IsFolder).Select(i => i.Path).ToArray();
            if (files.Length > 0)
                DragDrop.DoDragDrop(this, new DataObject(DataFormats.FileDrop, files), DragDropEffects.Copy);
        }
    }

    /// <summary>A folder or file of the view.</summary>
    public class ListItem
    {
        public ListItem(string name, string path, bool isFolder)
        {
            Name = name;
            Path = path;
            IsFolder = isFolder;
        }

        public string Name { get; private set; }
        public string Path { get; private set; }
        public bool IsFolder { get; private set; }
    }
}
