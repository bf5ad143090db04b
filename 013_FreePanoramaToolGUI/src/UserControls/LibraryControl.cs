/*
 * Builds the Library tab and keeps its parts in step. The file view is owned elsewhere and handed
 * in through SetFileViewControl, so each path that uses it checks for null until then. A
 * view-style change rearranges the tab: film strip shows the image viewer above a strip of fixed
 * height, and other styles let the file view fill the middle. Changes from the image source
 * control reach the file view, the toolbar and the Quick Collection buttons, then go on through
 * ImageSourceChanged. AssCollection changes refill the list of linked images.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FreePanoramaTool.GUI.Languages;
using ValvobexBSWObjects;
using ValvobexThemes;

namespace FreePanoramaTool.GUI.UserControls
{
    /// <summary>
    /// The Library tab: the image source (folders and Quick Collection) on the left, the view-style
    /// bar and the file view in the middle, and the images linked to the selected one on the right.
    /// In film strip style the file view is a strip under the selected image.
    /// </summary>
    public class LibraryControl : UserControl
    {
        /// <summary>
        /// Height in pixels of the file view strip under the image viewer in film strip style. In
        /// other styles the host fills the space and this height has no effect.
        /// </summary>
        private const int FilmStripHeight = 150;

        private FileViewControl _fileViewControl;
        /// <summary>
        /// Path shown in the image viewer. It is empty when no single file is selected and is never
        /// null, so Length can be read safely.
        /// </summary>
        private string _selectedFile = string.Empty;

        private ImageSourceControl _imageSourceControl;
        private ViewStyleToolbar _viewStyleToolbar;
        private FlowLayoutPanel _actionBar;
        private ButtonX _buttonAddToQC;
        private ButtonX _buttonRemoveFromQC;
        private ButtonX _buttonLink;
        private ButtonX _buttonUnlink;
        private Panel _linkedPanel;
        private LabelX _linkedHeader;
        private ListBox _linkedImages;
        private ImageViewer _imageViewer;
        private Panel _fileViewHost;

        public event EventHandler<ImageSourceChangedEventArgs> ImageSourceChanged;

        public LibraryControl()
        {
            InitializeComponent();
            _imageSourceControl.ImageSourceChanged += _imageSourceControl_ImageSourceChanged;
            // Double-clicking the large image goes back to thumbnails, the reverse of
            // FileDoubleClicked.
            _imageViewer.ImageDoubleClicked += (s, e) => _viewStyleToolbar.SelectViewStyle("thumbnails");
            // AssCollection is static, so this subscription is removed in Dispose to let the
            // control be released.
            AssCollection.Changed += AssCollection_Changed;
            Localization.LanguageChanged += (s, e) => LoadResourceStrings();
            LoadResourceStrings();
            _linkedPanel.BackColor = ParseStylesheet.GetColor("RightPanelBackground1", "Organise", "RightPanel", "Background");
            // Sets the first layout before any file view has been handed in.
            ApplyViewStyle(ViewStyleToolbar.ImageViewStyle.Thumbnail);
        }

        public ViewStyleToolbar ViewStyleToolbar
        {
            get { return _viewStyleToolbar; }
        }

        public ImageSourceControl ImageSourceControl
        {
            get { return _imageSourceControl; }
        }

        public FileViewControl FileViewControl
        {
            get { return _fileViewControl; }
        }

        public ViewStyleToolbar.ImageViewStyle ImageViewStyle
        {
            get { return _viewStyleToolbar.ViewStyle; }
            set { _viewStyleToolbar.ViewStyle = value; }
        }

        /// <summary>Takes the shared file view into this tab.</summary>
        public void SetFileViewControl(FileViewControl fileViewControl)
        {
            _fileViewControl = fileViewControl;
            // The image source control gets the same instance, so both act on one view.
            _imageSourceControl.SetFileViewControl(fileViewControl);
            _fileViewControl.Dock = DockStyle.Fill;
            _fileViewHost.Controls.Add(_fileViewControl);
            // The view takes the toolbar's current style, which may have changed before the view
            // arrived.
            _fileViewControl.SetImageViewStyle(_viewStyleToolbar.ViewStyle);
            QuickCollectionCountChanged();
        }

        public void ViewstyleChanged(ViewStyleToolbar.ImageViewStyle viewStyle)
        {
            // The layout changes first; the file view follows only once it has been handed in.
            ApplyViewStyle(viewStyle);
            if (_fileViewControl != null)
                _fileViewControl.SetImageViewStyle(viewStyle);
        }

        public void SelectionChanged(string fileName, int numberOfFilesSelected)
        {
            // Only a single selection drives the viewer. With two files selected, _selectedFile
            // becomes empty and the viewer keeps its image.
            _selectedFile = numberOfFilesSelected == 1 ? fileName : string.Empty;
            if (_imageViewer.Visible && _selectedFile.Length > 0)
                _imageViewer.OpenImage(_selectedFile);
        }

        /// <summary>An image double-clicked in the file view is shown large, over a film strip.</summary>
        public void FileDoubleClicked()
        {
            string file = _fileViewControl.GetSelectedFile();
            // A .lnk file is replaced by the file it points to, so the viewer opens the picture
            // and not the shortcut.
            if (Path.GetExtension(file).ToLower() == ".lnk")
                file = QuickCollection.GetShortcutTarget(file);
            _selectedFile = file;
            // The style is selected only when it differs, so a style already shown is not selected
            // again.
            if (_viewStyleToolbar.ViewStyle != ViewStyleToolbar.ImageViewStyle.FilmStrip)
                _viewStyleToolbar.SelectViewStyle("filmstrip");
            _imageViewer.OpenImage(file);
        }

        public void QuickCollectionCountChanged()
        {
            if (_fileViewControl == null)
                return;
            // The count beside the Quick Collection comes from the file view. When that collection
            // is the current source, the view reloads so added or removed images appear.
            _imageSourceControl.QuickCollectionControl.SetQuickCollectionCount(_fileViewControl.QuickCollectionCount());
            if (_fileViewControl.IsImageSourceQC())
                _fileViewControl.RefreshContent();
        }

        private void ApplyViewStyle(ViewStyleToolbar.ImageViewStyle viewStyle)
        {
            bool filmStrip = viewStyle == ViewStyleToolbar.ImageViewStyle.FilmStrip;
            _imageViewer.Visible = filmStrip;
            // In film strip style the host docks at the bottom under the viewer. Otherwise the
            // viewer is hidden, takes no part in docking, and the host fills the space.
            _fileViewHost.Dock = filmStrip ? DockStyle.Bottom : DockStyle.Fill;
            _fileViewHost.Height = FilmStripHeight;
            // Reopening the selected file means a selection made in another style shows as soon as
            // film strip is chosen.
            if (filmStrip && _selectedFile.Length > 0)
                _imageViewer.OpenImage(_selectedFile);
        }

        private void _imageSourceControl_ImageSourceChanged(object sender, ImageSourceChangedEventArgs e)
        {
            if (_fileViewControl != null)
                _fileViewControl.SetImageSource(e.ImageSource);
            _viewStyleToolbar.ImageSource = e.ImageSource;
            // Images can be removed from the Quick Collection only while it is shown, and added
            // only while a folder is shown. Any other source disables both buttons.
            _buttonRemoveFromQC.Enabled = e.ImageSource == ImageSourceControl.Source.Collection;
            _buttonAddToQC.Enabled = e.ImageSource == ImageSourceControl.Source.Folder;
            // The handler is copied first, so a subscriber that leaves between the check and the
            // call can't cause a call on null.
            EventHandler<ImageSourceChangedEventArgs> handler = ImageSourceChanged;
            if (handler != null)
                handler(this, e);
        }

        private void AssCollection_Changed(object sender, EventArgs e)
        {
            // The event may be raised on another thread. The call is reposted to the UI thread and
            // this run stops, so the list is changed only on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(AssCollection_Changed), sender, e);
                return;
            }
            _linkedImages.Items.Clear();
            // Only file names are listed, so two linked files with the same name in different
            // folders look alike.
            foreach (string file in AssCollection.Files)
                _linkedImages.Items.Add(Path.GetFileName(file));
        }

        private void LoadResourceStrings()
        {
            _buttonAddToQC.Text = ValvobexBSW_Resources.BUTTON_ADD_TO_QC;
            _buttonRemoveFromQC.Text = ValvobexBSW_Resources.BUTTON_REMOVE_FROM_QC;
            _buttonLink.Text = ValvobexBSW_Resources.BUTTON_LINK_FILES;
            _linkedHeader.Text = ValvobexBSW_Resources.HEADER_LINKED_IMAGES;
        }

        /// <summary>
        /// All action-bar buttons share this flat, auto-sized look and small margin.
        /// </summary>
        private static ButtonX NewButton(string text, EventHandler click)
        {
            var button = new ButtonX { Text = text, AutoSize = true, ColorTable = eButtonColor.Flat, Margin = new Padding(3, 2, 3, 2) };
            button.Click += click;
            return button;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                AssCollection.Changed -= AssCollection_Changed;
            base.Dispose(disposing);
        }

        /// <summary>
        /// WinForms docks controls from the last added to the first. So the source column takes the
        /// left edge first, then the toolbar and action bar take the top, the linked panel the
        /// right, the file view host the bottom or the rest, and the viewer fills what remains.
        /// Inside the linked panel, the header is added after the list so it docks above it.
        /// Reordering the Add calls changes the layout. The button lambdas read _fileViewControl
        /// only when clicked, so they act on the view given last to SetFileViewControl.
        /// </summary>
        private void InitializeComponent()
        {
            this._imageSourceControl = new ImageSourceControl();
            this._viewStyleToolbar = new ViewStyleToolbar();
            this._actionBar = new FlowLayoutPanel();
            this._buttonAddToQC = NewButton("Add to QC", (s, e) => _fileViewControl.AddSelectedImagesToQC());
            this._buttonRemoveFromQC = NewButton("Remove from QC", (s, e) => _fileViewControl.RemoveSelectedImagesFromQC());
            this._buttonLink = NewButton("Link files", (s, e) => _fileViewControl.LinkSelectedImages());
            this._buttonUnlink = NewButton("Unlink", (s, e) => _fileViewControl.RemoveSelectedImageFromLinkedFiles());
            this._linkedPanel = new Panel();
            this._linkedHeader = new LabelX();
            this._linkedImages = new ListBox();
            this._imageViewer = new ImageViewer();
            this._fileViewHost = new Panel();
            this.SuspendLayout();
            // 
            // _imageSourceControl
            // 
            this._imageSourceControl.Dock = DockStyle.Left;
            this._imageSourceControl.Name = "_imageSourceControl";
            this._imageSourceControl.Width = 210;
            // 
            // _viewStyleToolbar
            // 
            this._viewStyleToolbar.Dock = DockStyle.Top;
            this._viewStyleToolbar.Name = "_viewStyleToolbar";
            this._viewStyleToolbar.Height = 26;
            // 
            // _actionBar
            // 
            this._actionBar.Dock = DockStyle.Top;
            this._actionBar.Height = 30;
            this._actionBar.Name = "_actionBar";
            this._actionBar.Controls.AddRange(new Control[] { this._buttonAddToQC, this._buttonRemoveFromQC, this._buttonLink, this._buttonUnlink });
            this._buttonRemoveFromQC.Enabled = false;
            // 
            // _linkedPanel
            // 
            this._linkedHeader.Dock = DockStyle.Top;
            this._linkedHeader.Font = new Font("Arial", 9F, FontStyle.Bold);
            this._linkedImages.Dock = DockStyle.Fill;
            this._linkedImages.BorderStyle = BorderStyle.None;
            this._linkedImages.Name = "_linkedImages";
            this._linkedPanel.Controls.Add(this._linkedImages);
            this._linkedPanel.Controls.Add(this._linkedHeader);
            this._linkedPanel.Dock = DockStyle.Right;
            this._linkedPanel.Name = "_linkedPanel";
            this._linkedPanel.Width = 170;
            // 
            // _imageViewer and _fileViewHost
            // 
            this._imageViewer.Dock = DockStyle.Fill;
            this._imageViewer.Name = "_imageViewer";
            this._fileViewHost.Name = "_fileViewHost";
            // 
            // LibraryControl
            // 
            this.Controls.Add(this._imageViewer);
            this.Controls.Add(this._fileViewHost);
            this.Controls.Add(this._linkedPanel);
            this.Controls.Add(this._actionBar);
            this.Controls.Add(this._viewStyleToolbar);
            this.Controls.Add(this._imageSourceControl);
            this.Name = "LibraryControl";
            this.Size = new Size(800, 500);
            this.ResumeLayout(false);
        }
    }
}
