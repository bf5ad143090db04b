/*
 * Loads image files from a folder on a BackgroundWorker and shows them in two views bound to one
 * observable collection. Users can drag the selected files out as a file drop, or double-click to
 * raise an event with their paths. Setting ImageFolder starts a load: DoWork lists files by
 * extension, opens each with ImageHelper and passes each readable one through ReportProgress.
 * ProgressChanged then adds it to the collection on the thread that started the worker. If the
 * folder changes mid-load, a flag plus cancellation make RunWorkerCompleted clear the list and
 * load the new folder.
 */
using ProWizard.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WizardClassLibrary;

namespace ProWizard.Controls
{
    /// <summary>
    /// Interaction logic for ImageListViewControl.xaml
    /// </summary>
    public partial class ImageListViewControl : UserControl
    {
        /// <summary>
        /// Raised only from the ImageFolder setter, never as the background load adds items, so the
        /// count handlers read may still grow afterwards.
        /// </summary>
        public delegate void ItemCountChangedEventHandler(object sender);
        public event ItemCountChangedEventHandler ItemCountChanged;

        /// <summary>
        /// Receives the file paths selected when the double-click happened; the list can be empty.
        /// </summary>
        public delegate void ItemDoubleClicked(List<string> items);
        public event ItemDoubleClicked DoubleClicked;

        /// <summary>
        /// Holds the list box that last took a left-button press, set before the drag check.
        /// </summary>
        ListBox dragSource = null;
        private bool showAssociatedImages = false;
        public bool ShowAssociatedImages
        {
            get { return showAssociatedImages; }
            set
            {
                if (showAssociatedImages != value)
                    showAssociatedImages = value;
            }
        }
        private string imageFolder;
        public string ImageFolder
        {
            get { return imageFolder; }
            set
            {
                // The comparison ignores case, so assigning a path that differs only in letter
                // case does not reload and does not raise ItemCountChanged.
                if (String.Compare(imageFolder, value, true) == 0)
                    return;

                imageFolder = value;

                // A running load is stopped first; when it has ended, the list is cleared and the
                // new folder is loaded.
                if (bw.IsBusy)
                {
                    // RunWorkerCompleted reads this flag to know it must clear the list and start
                    // over on the new folder.
                    reloadImageFolder = true;
                    bw.CancelAsync();
                }
                else if (Directory.Exists(imageFolder))
                {
                    imageList.Clear();
                    bw.RunWorkerAsync();
                }
                else
                {
                    imageList.Clear();
                }

                // This fires before the new folder's load adds anything, so handlers see an empty
                // list, or the old folder's items while its stopped load ends.
                if (this.ItemCountChanged != null)
                    ItemCountChanged(this);
            }
        }

        /// <summary>
        /// Builds a new array on each read, from imageListView's selection only.
        /// </summary>
        public String[] SelectedItems
        {
            get { return GetSelectedItems(); }
        }


        /// <summary>
        /// Both item sizes default to 75 when not set in XAML.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty =
           DependencyProperty.Register("ItemWidth", typeof(double), typeof(ImageListViewControl),
            new PropertyMetadata((double)75));

        public static readonly DependencyProperty ItemHeightProperty =
           DependencyProperty.Register("ItemHeight", typeof(double), typeof(ImageListViewControl),
            new PropertyMetadata((double)75));

        /// <summary>
        /// Replaced on each call of the parameterless FillListView, which runs on the worker
        /// thread.
        /// </summary>
        private List<string> Items;

        private System.Collections.ObjectModel.ObservableCollection<ImageListViewItem> imageList =
            new System.Collections.ObjectModel.ObservableCollection<ImageListViewItem>();
        private BackgroundWorker bw;
        private bool reloadImageFolder = false;

        /// <summary>
        /// The views take this collection as DataContext once, in the constructor, so they keep
        /// showing the collection that was current then.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ImageListViewItem> ImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }

        public double ItemWidth
        {
            get
            {
                return (double)GetValue(ItemWidthProperty);
            }
            set
            {
                SetValue(ItemWidthProperty, value);
            }
        }

        public double ItemHeight
        {
            get
            {
                return (double)GetValue(ItemHeightProperty);
            }
            set
            {
                SetValue(ItemHeightProperty, value);
            }
        }

        public ImageListViewControl()
        {
            InitializeComponent();
            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.WorkerSupportsCancellation = true;
            bw.WorkerReportsProgress = true;

            // The worker must exist before ImageFolder is set, because the setter calls bw.IsBusy
            // and may start it.
            Environment.SpecialFolder folder = Environment.SpecialFolder.Desktop;
            string path = Environment.GetFolderPath(folder);

            ImageFolder = path;

            this.imageListView.DataContext = this.ImageList;
            this.detaisView.DataContext = this.ImageList;

        }

        /// <summary>
        /// Searches only the folder itself, not subfolders. The result is grouped by extension in
        /// the order of the calls below, not sorted by name.
        /// </summary>
        private List<string> FillListView()
        {
            Items = new List<string>();

            string[] jpgFiles = Directory.GetFiles(imageFolder, "*.jpg");
            string[] jpegFiles = Directory.GetFiles(imageFolder, "*.jpeg");
            string[] irFoldersFiles = Directory.GetFiles(imageFolder, "*.img");
            string[] irFilesFiles = Directory.GetFiles(imageFolder, "*.fff");
            string[] irSeqFiles = Directory.GetFiles(imageFolder, "*.seq");
            string[] bmpFiles = Directory.GetFiles(imageFolder, "*.bmp");
            string[] tiffFiles = Directory.GetFiles(imageFolder, "*.tif");
            string[] tifffFiles = Directory.GetFiles(imageFolder, "*.tiff");
            string[] tgwFiles = Directory.GetFiles(imageFolder, "*.tgw");
            string[] tmwFiles = Directory.GetFiles(imageFolder, "*.tmw");
            string[] tlwFiles = Directory.GetFiles(imageFolder, "*.tlw");

            Items.AddRange(jpgFiles); Items.AddRange(jpegFiles); Items.AddRange(irFoldersFiles);
            Items.AddRange(irFilesFiles); Items.AddRange(irSeqFiles); Items.AddRange(bmpFiles);
            Items.AddRange(tiffFiles); Items.AddRange(tifffFiles); Items.AddRange(tgwFiles);
            Items.AddRange(tmwFiles); Items.AddRange(tlwFiles);

            return Items;
        }


        /// <summary>
        /// The point only checks that some element lies under the cursor. The data carries the
        /// paths of all selected items, not just the one pressed, and null is returned when nothing
        /// is hit.
        /// </summary>
        private static object GetDataFromListBox(ListBox source, Point point)
        {
            var elementAtMousePositio = source.InputHitTest(point) as UIElement;
            if (elementAtMousePositio != null)
            {
                DataObject o = new DataObject();
                string[] items = new string[source.SelectedItems.Count];

                for (int i = 0; i < source.SelectedItems.Count; i++)
                    items[i] = ((ImageListViewItem)source.SelectedItems[i]).FilePath;

                o.SetData(DataFormats.FileDrop, items);
                return o;
            }
            return null;
        }

        public string[] GetSelectedItems()
        {
            string[] items = new string[imageListView.SelectedItems.Count];
            // Paths come out in the order of SelectedItems, which need not match the display
            // order.
            for (int i = 0; i < items.Count(); i++)
                items[i] = ((ImageListViewItem)imageListView.SelectedItems[i]).FilePath;

            return items;
        }

        /// <summary>
        /// Paths come out in collection order, which is the order the load reported them.
        /// </summary>
        public string[] GetAllItems()
        {
            string[] items = new string[imageList.Count];
            for (int i = 0; i < imageList.Count; i++)
                items[i] = ((ImageListViewItem)imageList[i]).FilePath;

            return items;
        }

        /// <summary>
        /// A drag starts only when the press lands on an item that is already selected. The first
        /// click selects, and a later press on a selected item drags. DoDragDrop blocks until the
        /// drop ends.
        /// </summary>
        private void ListViewControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ListBox parent = (ListBox)sender;
            dragSource = parent;
            var hit = parent.InputHitTest(e.GetPosition(parent)) as UIElement;
            // The hit element is usually a part of the item template, so the code walks up to the
            // enclosing ListBoxItem unless the hit is the container itself.
            ListBoxItem container = hit as ListBoxItem ?? (hit == null ? null : FindVisualParent<ListBoxItem>(hit) as ListBoxItem);
            if (container == null || !container.IsSelected)
                return;
            object data = GetDataFromListBox(dragSource, e.GetPosition(parent));

            if (data != null)
            {
                DragDrop.DoDragDrop(parent, data, DragDropEffects.Move);
            }
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState carries the item built on the worker thread; the progress number is
            // ignored here.
            ImageListViewItem item = (ImageListViewItem)e.UserState;
            imageList.Add(item);
        }

        /// <summary>
        /// After a plain end or a cancel with no folder change, nothing happens and the items
        /// already added stay.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The folder changed while the load ran: the items of the old folder go, and the new
            // folder is loaded if it exists.
            if (reloadImageFolder)
            {
                reloadImageFolder = false;
                imageList.Clear();
                if (Directory.Exists(imageFolder))
                    bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Each file costs a full open through ImageHelper. Cancellation is checked once before
        /// each file, so a stop waits for the current file to finish.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string> items = FillListView();
            string[] arr = items.ToArray();
            e.Result = "";
            ImageHelper imageHelper = new ImageHelper();
            ImageListViewItem item;

            for (int i = 0; i < arr.Length; i++)
            {
                if (bw.CancellationPending)
                {
                    // Returning leaves e.Cancel unset; the items reported so far stay in the list
                    // unless RunWorkerCompleted clears them.
                    return;
                }
                // Files ImageHelper cannot open are skipped without any report, so the list can
                // end up shorter than the file count.
                if (imageHelper.OpenImage(items[i]))
                {
                    item = new ImageListViewItem();
                    item.FilePath = items[i];
                    item.IsIR = imageHelper.IsIR;
                    item.FileName = Path.GetFileName(items[i]);
                    item.OriginalHeight = imageHelper.Height;
                    item.OriginalWidth = imageHelper.Width;
                    FileInfo fi = new FileInfo(item.FilePath);
                    // Integer division, then one added: 2048 bytes gives 2 + 1 = 3 KB, 1000 bytes
                    // gives 0 + 1 = 1 KB, and an empty file shows 1 KB.
                    long size = (fi.Length / 1024) + 1;
                    item.FileSize = size.ToString() + " KB";
                    // Uses the current culture's short date and time formats.
                    item.DateModified = fi.LastWriteTime.ToShortDateString() + " " + fi.LastWriteTime.ToShortTimeString();
                    // The file index is passed as the progress value, so it can exceed 100.
                    bw.ReportProgress(i, item);
                }
            }
        }

        /// <summary>
        /// Adds one file right away on the caller's thread. FileSize and DateModified stay unset,
        /// there is no duplicate check and no ItemCountChanged. During a running load the item
        /// mixes in with the loaded ones.
        /// </summary>
        public void FillListView(string fileName)
        {
            ImageHelper imageHelper = new ImageHelper();

            if (imageHelper.OpenImage(fileName))
            {
                ImageListViewItem item = new ImageListViewItem();
                item.FilePath = fileName;
                item.IsIR = imageHelper.IsIR;
                item.FileName = Path.GetFileName(fileName);
                item.OriginalHeight = imageHelper.Height;
                item.OriginalWidth = imageHelper.Width;
                imageList.Add(item);
            }
        }


        /// <summary>
        /// Fires for a double-click anywhere in the view, including empty space, using whatever is
        /// selected at that moment.
        /// </summary>
        private void imageListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            List<string> items = new List<string>();
            foreach (object obj in imageListView.SelectedItems)
            {
                items.Add(((ImageListViewItem)obj).FilePath);
            }

            if (DoubleClicked != null)
                DoubleClicked(items);
        }

        private void Image_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Here the sender is the image inside an item template, so its container is found by
            // walking up the visual tree.
            ListBoxItem container = FindVisualParent<ListBoxItem>((DependencyObject)sender) as ListBoxItem;
            if (container == null || !container.IsSelected)
                return;
            object data = GetDataFromListBox(imageListView, e.GetPosition(imageListView));

            if (data != null)
            {
                DragDrop.DoDragDrop(imageListView, data, DragDropEffects.Move);
            }
        }


        /// <summary>
        /// The search starts at the parent, so the control itself is never returned, and the result
        /// is null when no ancestor is of type T.
        /// </summary>
        private DependencyObject FindVisualParent<T>(DependencyObject control)
        {
            DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(control);
            while (parent != null && !(parent is T))
            {
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
            }

            return parent;

        }

        public void ClearImageList()
        {
            // Does not stop a running load, so later reports still add items. It does not raise
            // ItemCountChanged.
            imageList.Clear();
        }
    }
}
