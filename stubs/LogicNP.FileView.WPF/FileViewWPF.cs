// Stand-in for the LogicNP FileView WPF control: the folders and files of a folder, entered by a
// double click, in details (names) or thumbnails; the selected files are dragged out as a file
// drop. It is not the real library.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LogicNP.FileViewControl
{
    public enum ViewStyles { Detail, Thumbnail }

    /// <summary>Cancel stops what the view would do with the item.</summary>
    public class FileViewCancelEventArgs : CancelEventArgs
    {
        public FileViewCancelEventArgs(ListItem item) { Item = item; }
        public ListItem Item { get; private set; }
    }

    public class FileViewWPF : ListBox
    {
        private string currentFolder;
        private Point dragStart;
        private ViewStyles viewStyle = ViewStyles.Detail;
        private System.Drawing.Size thumbnailSize = new System.Drawing.Size(96, 96);

        /// <summary>An item was double-clicked; a folder is entered unless the handler cancels.</summary>
        public event EventHandler<FileViewCancelEventArgs> ItemDblClick;

        public ViewStyles ViewStyle
        {
            get { return viewStyle; }
            set { viewStyle = value; ApplyViewStyle(); }
        }

        public System.Drawing.Size ThumbnailSize
        {
            get { return thumbnailSize; }
            set { thumbnailSize = value; ApplyViewStyle(); }
        }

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
            if (item == null)
                return;
            FileViewCancelEventArgs args = new FileViewCancelEventArgs(item);
            if (ItemDblClick != null)
                ItemDblClick(this, args);
            if (!args.Cancel && item.IsFolder)
                CurrentFolder = item.Path;
        }

        /// <summary>Details show the names in a column; thumbnails show each picture over its name, in rows.</summary>
        private void ApplyViewStyle()
        {
            ClearValue(ItemTemplateProperty);
            ClearValue(ItemsPanelProperty);
            DisplayMemberPath = "Name";
            ScrollViewer.SetHorizontalScrollBarVisibility(this, ScrollBarVisibility.Auto);
            if (viewStyle != ViewStyles.Thumbnail)
                return;
            DisplayMemberPath = string.Empty;
            FrameworkElementFactory picture = new FrameworkElementFactory(typeof(Image));
            picture.SetBinding(Image.SourceProperty, new Binding("Thumbnail"));
            picture.SetValue(WidthProperty, (double)thumbnailSize.Width);
            picture.SetValue(HeightProperty, (double)thumbnailSize.Height);
            FrameworkElementFactory name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetBinding(TextBlock.TextProperty, new Binding("Name"));
            FrameworkElementFactory cell = new FrameworkElementFactory(typeof(StackPanel));
            cell.AppendChild(picture);
            cell.AppendChild(name);
            ItemTemplate = new DataTemplate { VisualTree = cell };
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
            ScrollViewer.SetHorizontalScrollBarVisibility(this, ScrollBarVisibility.Disabled);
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

        /// <summary>The picture of an image file, read small; none for other files.</summary>
        public ImageSource Thumbnail
        {
            get
            {
                try
                {
                    BitmapImage picture = new BitmapImage();
                    picture.BeginInit();
                    picture.UriSource = new Uri(Path);
                    picture.DecodePixelWidth = 256;
                    picture.CacheOption = BitmapCacheOption.OnLoad;
                    picture.EndInit();
                    return picture;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
