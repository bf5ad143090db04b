using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ValvobexBSWObjects;
using Valvobex.Cronos.Metadata.Association;
using FreePanoramaTool.Utilities;
using LogicNP.FileViewControl;
using log4net;

namespace FreePanoramaTool.GUI.UserControls
{
    public partial class FileViewFolder : UserControl
    {
        #region Private Fields

        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// True only inside the ThumbnailSize setter.
        /// </summary>
        private bool _isChangingThumbnailSize;

        #endregion

        #region Public Events

        /// <summary>
        /// Event that is raised to customize the tooltip.
        /// </summary>
        public event EventHandler<GetInfoTipEventArgs> ShowToolTip;

        /// <summary>
        /// Event that is raised after selection changed.
        /// </summary>
        public event EventHandler<EventArgs> AfterSelectionChanged;

        /// <summary>
        /// Event that is raised before selection changed.
        /// </summary>
        public event EventHandler<FileViewCancelEventArgs> BeforeSelectionChanged;

        /// <summary>
        /// Event that is raised after double click.
        /// </summary>
        public event EventHandler<EventArgs> FileDoubleClicked;

        #endregion

        #region Public Properties

        public FileView FileViewControl
        {
            get { return _fileView; }
        }

        #endregion

        #region Constructors and Destructors

        public FileViewFolder()
        {
            InitializeComponent();

            Color backgroundColor = ValvobexThemes.ParseStylesheet.GetColor("CenterPanelBackground0", "Organise", "CenterPanel", "Background");
            _fileView.BackColor = backgroundColor;
            _fileView.ForeColor = ValvobexThemes.ParseStylesheet.GetColor("Selected", "Organise", "MainToolbar", "Label");
            this.BackColor = backgroundColor;
            tableLayoutPanel1.BackColor = backgroundColor;
        }

        #endregion Constructors and Destructors

        #region Public Methods and Operators

        public void RefreshContent()
        {
            _fileView.RefreshView();

            // loop thru each item and see which one have been selected
            for (int i = 1; i <= _fileView.ItemCount; i++)
            {
                // Item indexes start at 1 and run up to ItemCount inclusive. Only the first
                // selected item is scrolled into view.
                var item = _fileView.GetListItem(i);
                if (item != null && item.Selected)
                {
                    item.EnsureVisible();
                    break;
                }
            }
        }

        /// <summary>
        /// Holds only JPEGs whose group id is not empty. Filled by AfterItemAdd workers or by
        /// RefreshLinkedImages, and cleared on BeforeFill unless a thumbnail resize is running.
        /// The workers run at once, so the list is only used under its lock.
        /// </summary>
        private List<AssociatedImage> _assImages = new List<AssociatedImage>();

        /// <summary>
        /// A copy of the grouped pictures, taken once per lookup, for the UI thread to read while
        /// workers still add.
        /// </summary>
        private AssociatedImage[] GetAssImages()
        {
            lock (_assImages)
            {
                return _assImages.ToArray();
            }
        }

        /// <summary>
        /// recreate the linked image list with the updated table
        /// </summary>
        public void RefreshLinkedImages()
        {
            // Cleared first so a rebuild does not add the same pictures twice.
            lock (_assImages)
            {
                _assImages.Clear();
            }
            for (int i = 1; i <= _fileView.ItemCount; i++)
            {
                ListItem item = _fileView.GetListItem(i);
                AddImageToList(item.Path);
            }
        }

        /// <summary>
        /// Check if the image is linked to a group
        /// </summary>
        /// <param name="fileName">file to check</param>
        /// <returns></returns>
        public bool IsImageLinked(string fileName)
        {
            // A shortcut is replaced by its target before the extension check.
            if (Path.GetExtension(fileName) == ".lnk")
            {
                fileName = QuickCollection.GetShortcutTarget(fileName);
            }

            if (Path.GetExtension(fileName).ToLower() != ".jpg")
            {
                return false;
            }

            // linkedId stays Empty when the file is not in the list; since the list only holds
            // non-empty group ids, nothing then matches and the result is false.
            AssociatedImage[] assImages = GetAssImages();
            Guid linkedId = Guid.Empty;
            foreach (AssociatedImage ai in assImages)
            {
                if (string.Compare(fileName, ai.FileName, true) == 0)
                {
                    linkedId = ai.GroupId;
                    break;
                }
            }
            foreach (AssociatedImage ai in assImages)
            {
                // The file itself is skipped, so a picture that is alone in its group does not
                // count as linked.
                if (string.Compare(fileName, ai.FileName, true) != 0 && linkedId == ai.GroupId)
                {
                    return true;
                }
            }
            return false;
        }

        public void ShowLinkedImages(string fileName)
        {
            // With no grouped pictures known, nothing can be linked.
            AssociatedImage[] assImages = GetAssImages();
            if (assImages.Length == 0)
            {
                return;
            }

            if (Path.GetExtension(fileName) == ".lnk")
            {
                fileName = QuickCollection.GetShortcutTarget(fileName);
            }

            if (Path.GetExtension(fileName).ToLower() != ".jpg")
            {
                return;
            }

            Guid linkedId = Guid.Empty;
            foreach (AssociatedImage ai in assImages)
            {
                if (string.Compare(fileName, ai.FileName, true) == 0)
                {
                    linkedId = ai.GroupId;
                    break;
                }
            }
            foreach (AssociatedImage ai in assImages)
            {
                if (linkedId == ai.GroupId && string.Compare(fileName, ai.FileName, true) != 0)
                {
                    // Adds every other member of the group to the collection, never the file
                    // itself.
                    AssCollection.AddFile(ai.FileName);
                }
            }
        }

        /// <summary>
        /// Determine if we will show linked images when add an image to the avoid mark list
        /// </summary>
        public bool ShowLinkImages { get; set; }

        /// <summary>
        /// Get or sets the thumbnail size.
        /// </summary>
        public Size ThumbnailSize
        {
            get { return _fileView.ThumbnailSize; }
            set
            {
                // The handlers for BeforeFill and AfterItemAdd check this flag, so a refill caused
                // by resizing neither clears the linked list nor reads EXIF again. It must be set
                // before the size changes and cleared after EndUpdate.
                _isChangingThumbnailSize = true;
                _fileView.BeginUpdate();
                _fileView.ThumbnailSize = value;
                _fileView.EndUpdate(false);
                _isChangingThumbnailSize = false;
            }
        }

        /// <summary>
        /// Get the selected file in the control
        /// </summary>
        /// <returns></returns>
        public string GetSelectedFile()
        {
            // Returns the first selected path, or an empty string when nothing is selected.
            for (int i = 1; i <= _fileView.ItemCount; i++)
            {
                ListItem item = _fileView.GetListItem(i);
                if (item != null && item.Selected)
                {
                    return item.Path;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Get the selected folder in the control
        /// </summary>
        /// <returns></returns>
        public string GetSourceFolder()
        {
            return _fileView.CurrentFolder;
        }

        /// <summary>
        /// Gets the number of selected images and text.
        /// </summary>
        /// <returns>Item count.</returns>
        public int GetSelectionCount()
        {
            int retval = 0;

            foreach (ListItem item in _fileView.SelectedItems)
            {
                // Folders and custom items are not counted.
                if (!item.IsFolder() && !item.IsCustom())
                {
                    retval++;
                }
            }
            return retval;
        }

        /// <summary>
        /// Sets the view style.
        /// </summary>
        /// <param name="viewStyle">View style.</param>
        public void SetViewStyle(ViewStyleToolbar.ImageViewStyle viewStyle)
        {
            switch (viewStyle)
            {
                case ViewStyleToolbar.ImageViewStyle.Details:
                    SetImageViewStyleDetails();
                    break;

                case ViewStyleToolbar.ImageViewStyle.Thumbnail:
                    SetImageViewStyleThumbnail();
                    break;

                case ViewStyleToolbar.ImageViewStyle.FilmStrip:
                    SetImageViewStyleFilmStrip();
                    break;
            }
        }

        /// <summary>
        /// Sets the view style to details.
        /// </summary>
        private void SetImageViewStyleDetails()
        {
            // Row 0 holds the path bar and the up button; a height of 0 hides them.
            tableLayoutPanel1.RowStyles[0].Height = 0f;
            _fileView.ViewStyle = ViewStyles.Details;
            Win32.LVS_EX lvStyleEx = (Win32.LVS_EX)Win32.SendMessage(_fileView.Handle, Win32.LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
            // The current extended style is read and changed, so the other bits are kept. Clearing
            // single-row lets the items wrap.
            lvStyleEx = lvStyleEx & (~Win32.LVS_EX.LVS_EX_SINGLEROW);
            Win32.SendMessage(_fileView.Handle, Win32.LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int)lvStyleEx);
        }

        /// <summary>
        /// Sets the view style to thumbnail.
        /// </summary>
        private void SetImageViewStyleThumbnail()
        {
            tableLayoutPanel1.RowStyles[0].Height = 0f;
            _fileView.ViewStyle = ViewStyles.Thumbnail;
            Win32.LVS_EX lvStyleEx = (Win32.LVS_EX)Win32.SendMessage(_fileView.Handle, Win32.LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
            lvStyleEx = lvStyleEx & (~Win32.LVS_EX.LVS_EX_SINGLEROW);
            Win32.SendMessage(_fileView.Handle, Win32.LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int)lvStyleEx);
        }

        /// <summary>
        /// Sets the view style to filmstrip.
        /// </summary>
        private void SetImageViewStyleFilmStrip()
        {
            tableLayoutPanel1.RowStyles[0].Height = 30f;
            _fileView.ViewStyle = ViewStyles.Thumbnail;
            Win32.LVS_EX lvStyleEx = (Win32.LVS_EX)Win32.SendMessage(_fileView.Handle, Win32.LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
            // Filmstrip is the thumbnail view kept to one row, with the path bar shown at 30
            // pixels.
            lvStyleEx = lvStyleEx | Win32.LVS_EX.LVS_EX_SINGLEROW;
            Win32.SendMessage(_fileView.Handle, Win32.LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int)lvStyleEx);
        }

        /// <summary>
        /// File view FileViewDragStart event handler.
        /// </summary>
        private void _fileView_FileViewDragStart(object sender, FileViewDragStartEventArgs e)
        {
            // The control's own drag is cancelled and a new one is started that offers only Copy.
            e.Cancel = true;
            _fileView.DoDragDrop(e.Data, DragDropEffects.Copy);
        }

        /// <summary>
        /// File view AfterSelectionChange event handler.
        /// </summary>
        private void _fileView_AfterSelectionChange(object sender, FileViewEventArgs e)
        {
            // Copied to a local so a handler removed during the check is not called on null.
            var eh = AfterSelectionChanged;
            if (eh != null)
            {
                eh(this, new EventArgs());
            }
        }

        /// <summary>
        /// File view DoubleClick event handler.
        /// </summary>
        private void _fileView_DoubleClick(object sender, EventArgs e)
        {
            var eh = FileDoubleClicked;
            if (eh != null)
            {
                eh(this, new EventArgs());
            }
        }

        /// <summary>
        /// File view AfterItemAdd event handler.
        /// </summary>
        private void _fileView_AfterItemAdd(object sender, FileViewEventArgs e)
        {
            if (_isChangingThumbnailSize == false)
            {
                // A new worker per added item keeps EXIF reading off the UI thread.
                var afterItemAddedWorker = new BackgroundWorker();
                afterItemAddedWorker.DoWork += new DoWorkEventHandler(afterItemAddedWorker_DoWork);
                afterItemAddedWorker.RunWorkerAsync(e.Item.Path);
            }
        }

        /// <summary>
        /// Runs on a worker thread.
        /// </summary>
        void afterItemAddedWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var fileName = e.Argument as string;
            AddImageToList(fileName);
        }

        void AddImageToList(string fileName)
        {
            if (Path.GetExtension(fileName) == ".lnk")
            {
                fileName = QuickCollection.GetShortcutTarget(fileName);
            }

            if (Path.GetExtension(fileName).ToLower() != ".jpg")
            {
                return;
            }

            // A shortcut target may no longer exist.
            if (File.Exists(fileName) == false)
            {
                return;
            }

            try
            {
                using (Exif exif = new Exif())
                {
                    AssociatedImage item = exif.GetAssociatedImage(fileName);
                    // Pictures without a group are not kept, so an empty list means no links in
                    // the folder.
                    if (item.GroupId != Guid.Empty)
                    {
                        lock (_assImages)
                        {
                            _assImages.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A file whose EXIF cannot be read is logged and skipped, and the other files are
                // still read.
                _log.Error("Using exif " + fileName, ex);
            }
        }

        /// <summary>
        /// File view Initialize event handler.
        /// </summary>
        private void _fileView_Initialize(object sender, InitializeEventArgs e)
        {

        }

        /// <summary>
        /// File view BeforeFill event handler.
        /// </summary>
        private void _fileView_BeforeFill(object sender, EventArgs e)
        {
            if (_isChangingThumbnailSize == false)
            {
                lock (_assImages)
                {
                    _assImages.Clear();
                }
            }
        }

        /// <summary>
        /// File view BeforeSelectionChange event handler.
        /// </summary>
        private void _fileView_BeforeSelectionChange(object sender, FileViewCancelEventArgs e)
        {
            var eh = BeforeSelectionChanged;
            if (eh != null)
            {
                // Subscribers get the same cancel args, so they can cancel the change.
                eh(this, e);
            }

            // Rebuilds the list on the UI thread before the selection moves. This runs even when a
            // subscriber cancelled the change.
            if (ShowLinkImages)
            {
                RefreshLinkedImages();
            }
        }

        /// <summary>
        /// File view ItemClick event handler.
        /// </summary>
        private void _fileView_ItemClick(object sender, FileViewEventArgs e)
        {
            // Handled do not do anything
        }

        /// <summary>
        /// File view GetInfoTip event handler.
        /// </summary>
        private void _fileView_GetInfoTip(object sender, GetInfoTipEventArgs e)
        {
            // Cleared first so no tip shows unless a subscriber sets one.
            e.InfoTip = string.Empty;
            var eh = ShowToolTip;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            this.FileViewControl.GoUp();
            // Shows the new folder after going up one level.
            _displayPath.Text = this.FileViewControl.CurrentFolder;
        }

        private void FileViewFolder_Load(object sender, EventArgs e)
        {
            _displayPath.Text = this.FileViewControl.CurrentFolder;
            // The label is set once here; later folder changes reach it through this handler.
            this.FileViewControl.CurrentFolderChanged += new CurrentFolderChangedEventHandler(FileViewControl_CurrentFolderChanged);
        }

        void FileViewControl_CurrentFolderChanged(object sender, EventArgs e)
        {
            _displayPath.Text = this.FileViewControl.CurrentFolder;
        }

        #endregion Public Methods and Operators
    }
}
