/*
 * Shows one of two file views, one over a disk folder and one over a quick-collection folder of
 * shortcuts, and SetImageSource decides which is visible. Most public queries and actions go to
 * whichever view is visible; adding to the quick collection reads the folder view, and removing
 * from it reads the collection view. Selection, before-selection and double-click events from both
 * inner views are re-raised as this control's own events. Linking writes one new group id into the
 * metadata of the selected JPEGs through an association reader, and unlinking writes the empty
 * Guid instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FreePanoramaTool.GUI.Languages;
using ValvobexBSWObjects;
using ValvobexThemes;
using Valvobex.Cronos.Metadata;
using Valvobex.Cronos.Metadata.Association;
using System.IO;
using DevComponents.DotNetBar;
using log4net;
using LogicNP.FileViewControl;

namespace FreePanoramaTool.GUI.UserControls
{
    /// <summary>
    /// Carries a selection snapshot to subscribers. Every value is fixed in the constructor except
    /// CancelChange, which a BeforeSelectionChanged handler can set to veto the change in the inner
    /// view.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        private readonly string _fileName;
        private readonly string _sourceFolder;
        private readonly int _numberOfFilesSelected;
        private readonly bool _qcSelected;
        /// <summary>
        /// Starts as false, so a change goes ahead unless some handler sets it to true.
        /// </summary>
        private bool _cancelChange = false;

        public SelectionChangedEventArgs(string fileName, int numberOfFilesSelected, bool qcSelected, string sourceFolder)
        {
            this._fileName = fileName;
            this._numberOfFilesSelected = numberOfFilesSelected;
            this._qcSelected = qcSelected;
            this._sourceFolder = sourceFolder;
        }

        /// <summary>
        /// Empty in before-change args. For the collection view it holds the shortcut's target, not
        /// the shortcut itself.
        /// </summary>
        public string FileName
        {
            get
            {
                return this._fileName;
            }
        }
        
        /// <summary>
        /// Wherever this control builds these args, the value comes from the folder view's source
        /// folder, even when the collection view raised the event.
        /// </summary>
        public string SourceFolder
        {
            get
            {
                return this._sourceFolder;
            }
        }

        /// <summary>
        /// Passed as 0 in before-change args.
        /// </summary>
        public int NumberOfFilesSelected
        {
			get
			{
				return this._numberOfFilesSelected;
			}
        }

        public bool QcSelected
        {
            get
            {
                return this._qcSelected;
            }
        }

		public bool CancelChange
		{
			get
			{
				return this._cancelChange;
			}
			set
			{
				_cancelChange = value;
			}
		}
    }
    
    /// <summary>
    /// UserControl holding file panel and quick collection panel
    /// </summary>
    public class FileViewControl : UserControl
    {
        /// <summary>
        /// Used only to log a failure to create the quick collection folder.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<SelectionChangedEventArgs> BeforeSelectionChanged;
        public event EventHandler<EventArgs> QuickCollectionCountChanged;
        public event EventHandler<EventArgs> FileDoubleClicked;
        public event EventHandler<EventArgs> FolderDoubleClicked;
        
        /// <summary>
        /// Default style until SetImageViewStyle pushes another one into both views.
        /// </summary>
        private ViewStyleToolbar.ImageViewStyle _imageViewStyle = ViewStyleToolbar.ImageViewStyle.Thumbnail;
        /// <summary>
        /// Set only through SetImageSource; a comparison with Collection fills QcSelected in every
        /// event this control raises.
        /// </summary>
        private ImageSourceControl.Source _imageSource;
        /// <summary>
        /// Bound to the same folder as the collection view. Its CountChanged is relayed as
        /// QuickCollectionCountChanged.
        /// </summary>
        private QuickCollection _quickCollection;
       	/// <summary>
       	/// Mirrors the flag last given to the folder view; the collection view is never told.
       	/// </summary>
       	private bool _showLinkImages = false;

        private IContainer components;
        private FileViewFolder _fileViewFolder;
        private FileViewCollection _fileViewCollection;
        private SuperTooltip _superTooltip;


		#region Properties

		/// <summary>
		/// Always returns the folder view's inner control, even while the collection view is shown.
		/// </summary>
		public LogicNP.FileViewControl.FileView FileView
		{
			get
			{
				return _fileViewFolder.FileViewControl;
			}
		}

		/// <summary>
		/// Refreshes only the visible view; when neither view is visible nothing happens.
		/// </summary>
		public void RefreshContent()
		{
			if (_fileViewFolder.Visible)
			{
				_fileViewFolder.RefreshContent();
			}
			else if (_fileViewCollection.Visible)
			{
				_fileViewCollection.RefreshContent();
			}
		}

        /// <summary>
        /// Sets ImageViewStyle
        /// </summary>
        /// <param name="imageViewStyle"></param>
        public void SetViewStyleAndFireEvent(ViewStyleToolbar.ImageViewStyle imageViewStyle)
		{
 			// Only forwards to SetImageViewStyle, which stores the style and applies it to both
 			// views.
 			SetImageViewStyle(imageViewStyle);
		}

        public void ShowLinkedImages(string fileName)
        {
			// AssCollection is emptied before the visible view is asked to show the images linked
			// to fileName.
			AssCollection.RemoveAllFiles();

			if (_fileViewFolder.Visible)
			{
				_fileViewFolder.ShowLinkedImages(fileName);
			}
			else if (_fileViewCollection.Visible)
			{
				_fileViewCollection.ShowLinkedImages(fileName);
			}
        }
		
		public bool IsImageLinked(string fileName)
		{
			// Returns true at the first selected item in the visible view that is linked. An empty
			// selection, or no visible view, gives false.
			if (_fileViewFolder.Visible || _fileViewCollection.Visible)
			{
				// The selection is walked in the view that is shown.
				FileViewFolder view = _fileViewFolder.Visible ? _fileViewFolder : _fileViewCollection;
				// The selection is read as a cursor, starting at FirstSelectedItem and calling
				// NextSelectedItem until it returns null.
				ListItem item = view.FileViewControl.FirstSelectedItem;
				
				while (item != null)
				{
					if (view.IsImageLinked(item.Path))
					{
						return true;
					}
					
					item = view.FileViewControl.NextSelectedItem;
				}
			}
			return false;
		}

        public string GetSelectedFile()
        {
            // Stays empty when neither view is visible.
            string selectedFile = string.Empty;
            
            if (_fileViewFolder.Visible)
            {
                selectedFile = _fileViewFolder.GetSelectedFile();
            }
            else if (_fileViewCollection.Visible)
            {
                selectedFile = _fileViewCollection.GetSelectedFile();
            }
            
            return selectedFile;
        }

        public void SetThumbnailSize(Size size)
        {
            // do nothing if sizes are equal
            if (this._fileViewFolder.ThumbnailSize.Equals(size))
            {
                return;
            }

            // Only the folder view's size is compared, so both views are always given the same
            // value. Example: going from 96x96 to 128x128 updates both views; a second call with
            // 128x128 returns early.
            this._fileViewFolder.ThumbnailSize = size;
            this._fileViewCollection.ThumbnailSize = size;
        }

	    
		#endregion
	    
		#region Constructor

		public FileViewControl()
		{
            // Required to initialize variables
            InitializeComponent();
            
            // Both views fill the whole control, so visibility alone decides which one is seen.
            _fileViewFolder.Dock = DockStyle.Fill;
            _fileViewCollection.Dock = DockStyle.Fill;
            // GetQCFolder creates the folder if it is missing, and the quick collection and the
            // collection view share it.
            _quickCollection = new QuickCollection(GetQCFolder());
            _fileViewCollection.CollectionFolder = GetQCFolder();
            // The control starts in folder mode with the collection view hidden.
            SetImageSource(ImageSourceControl.Source.Folder);
            _fileViewFolder.AfterSelectionChanged += _fileViewFolder_OnSelectionChanged;
            _fileViewFolder.FileDoubleClicked += _fileViewFolder_FileDoubleClicked;
            _fileViewFolder.BeforeSelectionChanged += _fileViewFolder_BeforeSelectionChanged;
            _fileViewCollection.OnSelectionChanged += _fileViewCollection_OnSelectionChanged;
            _fileViewCollection.FileDoubleClicked += _fileViewCollection_FileDoubleClicked;
            _fileViewCollection.BeforeSelectionChanged += _fileViewCollection_BeforeSelectionChanged;
            // Column headings are reloaded each time the language changes.
            Localization.LanguageChanged += Localization_LanguageChanged;

            _quickCollection.CountChanged += this._quickCollection_CountChanged;
            
            LoadResourceStrings();
            
            // Stylesheet colours are applied to the folder view only; the collection view keeps
            // the control colour set in InitializeComponent.
            Color selectionBackgroundColor = ParseStylesheet.GetColor("CenterPanelBackground0", "Organise", "CenterPanel", "Background");
            _fileViewFolder.BackColor = selectionBackgroundColor; 
            _fileViewFolder.ForeColor = ParseStylesheet.GetColor("Selected", "Organise", "MainToolbar", "Label"); 
        }
		
		private void Localization_LanguageChanged(object sender, EventArgs e)
		{
			LoadResourceStrings();
		}
		
		/// <summary>
		/// Writes the localized name, size, type and date-modified column headers into each view's
		/// string table. Both blocks must list the same keys, or the two views will show different
		/// headings.
		/// </summary>
		private void LoadResourceStrings()
		{
			StringResourceManager rm;
			
			rm = _fileViewFolder.FileViewControl.StringResources;
			rm[StringResourceManager.STR_COLUMNNAME_NAME] = ValvobexBSW_Resources.HEADER_NAME;
			rm[StringResourceManager.STR_COLUMNNAME_SIZE] = ValvobexBSW_Resources.HEADER_SIZE;
			rm[StringResourceManager.STR_COLUMNNAME_TYPE] = ValvobexBSW_Resources.HEADER_TYPE;
			rm[StringResourceManager.STR_COLUMNNAME_DATEMODIFIED] = ValvobexBSW_Resources.HEADER_DATEMODIFIED;

			rm = _fileViewCollection.FileViewControl.StringResources;
			rm[StringResourceManager.STR_COLUMNNAME_NAME] = ValvobexBSW_Resources.HEADER_NAME;
			rm[StringResourceManager.STR_COLUMNNAME_SIZE] = ValvobexBSW_Resources.HEADER_SIZE;
			rm[StringResourceManager.STR_COLUMNNAME_TYPE] = ValvobexBSW_Resources.HEADER_TYPE;
			rm[StringResourceManager.STR_COLUMNNAME_DATEMODIFIED] = ValvobexBSW_Resources.HEADER_DATEMODIFIED;
		}

        /// <summary>
        /// Whenever the folder view is hidden, the count comes from the collection view without
        /// checking whether that view is visible.
        /// </summary>
        public int SelectionCount
        {
            get
            {
                if (_fileViewFolder.Visible)
                {
					return _fileViewFolder.FileViewControl.SelectedCount;
                }
                else
                {
                    return _fileViewCollection.FileViewControl.SelectedCount;
                }
            }
        }
		
		/// <summary>
		/// Relays the quick collection's own count change as this control's event.
		/// </summary>
		private void _quickCollection_CountChanged(object sender, EventArgs e)
		{
			FireQuickCollectionCountChanged();
		}

        #endregion

        /// <summary>
        /// Raises FileDoubleClicked when exactly one item is selected and FolderDoubleClicked when
        /// none is. Example: with 3 items selected, neither event fires.
        /// </summary>
        private void _fileViewFolder_FileDoubleClicked(object sender, EventArgs e)
        {
            var number = _fileViewFolder.GetSelectionCount();
            if (number == 1)
            {
                if (this.FileDoubleClicked != null)
                {
                    this.FileDoubleClicked(this, new EventArgs());
                }
            }
            else
            {
                if (number == 0)
                {
                    if (this.FolderDoubleClicked != null)
                    {
                        this.FolderDoubleClicked(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same rule as the folder handler, but reads the count from the collection
        /// view's SelectionCount property.
        /// </summary>
        private void _fileViewCollection_FileDoubleClicked(object sender, EventArgs e)
        {
            var number = _fileViewCollection.SelectionCount;
            if (number == 1)
            {
                if (this.FileDoubleClicked != null)
                {
                    this.FileDoubleClicked(this, new EventArgs());
                }
            }
            else
            {
                if (number == 0)
                {
                    if (this.FolderDoubleClicked != null)
                    {
                        this.FolderDoubleClicked(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Lets subscribers veto a selection change in the collection view. Name and count are sent
        /// as empty and 0. CancelChange is copied to e.Cancel so that a veto stops the change. With
        /// no subscriber, e.Cancel is left as it was.
        /// </summary>
        private void _fileViewCollection_BeforeSelectionChanged(object sender, FileViewCancelEventArgs e)
        {
            if (this.BeforeSelectionChanged != null)
            {
                var args = new SelectionChangedEventArgs(string.Empty, 0, _imageSource == ImageSourceControl.Source.Collection, _fileViewFolder.GetSourceFolder());
                this.BeforeSelectionChanged(this, args);
                e.Cancel = args.CancelChange;
            }
        }

        /// <summary>
        /// Same veto path as for the collection view, but for the folder view.
        /// </summary>
        private void _fileViewFolder_BeforeSelectionChanged(object sender, FileViewCancelEventArgs e)
        {
            if (this.BeforeSelectionChanged != null)
            {
                var args = new SelectionChangedEventArgs(string.Empty, 0, _imageSource == ImageSourceControl.Source.Collection, _fileViewFolder.GetSourceFolder());
                this.BeforeSelectionChanged(this, args);
                e.Cancel = args.CancelChange;
            }
        }

        /// <summary>
        /// Shortcuts in the collection are resolved to their targets so subscribers get the image
        /// path. An empty selection skips the resolution and sends an empty name.
        /// </summary>
        private void _fileViewCollection_OnSelectionChanged(object sender, EventArgs e)
        {
            string selectedFile = _fileViewCollection.GetSelectedFile();
			if (selectedFile.Length > 0)
			{
				selectedFile = QuickCollection.GetShortcutTarget(selectedFile);
			}
			int numberOfSelections = _fileViewCollection.SelectionCount; 
        	
			if (this.SelectionChanged != null)
            {
                SelectionChangedEventArgs args = new SelectionChangedEventArgs(selectedFile, numberOfSelections, _imageSource == ImageSourceControl.Source.Collection, _fileViewFolder.GetSourceFolder());
                this.SelectionChanged(this, args);
            }
        }

        /// <summary>
        /// Folder view paths are passed on as they are, with no shortcut resolution.
        /// </summary>
        private void _fileViewFolder_OnSelectionChanged(object sender, EventArgs e)
        {
            var selectedFile = _fileViewFolder.GetSelectedFile();
            var number = _fileViewFolder.GetSelectionCount();
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, new SelectionChangedEventArgs(selectedFile, number, _imageSource == ImageSourceControl.Source.Collection, _fileViewFolder.GetSourceFolder()));
            }
        }

        /// <summary>
        /// Returns the image view style
        /// </summary>
        /// <returns></returns>
        public ViewStyleToolbar.ImageViewStyle GetImageViewStyle()
        {
            return _imageViewStyle;
        }

        /// <summary>
        /// set the image view style
        /// </summary>
        /// <param name="imageViewStyle"></param>
        public void SetImageViewStyle(ViewStyleToolbar.ImageViewStyle imageViewStyle)
        {
            // The style is stored before both views receive it, so GetImageViewStyle matches what
            // the views show.
            _imageViewStyle = imageViewStyle;
            _fileViewCollection.SetViewStyle(imageViewStyle);
            _fileViewFolder.SetViewStyle(imageViewStyle);
        }

        public void EnableMultiSelect()
        {
            // Goes through the write-only MultiSelect setter, which sets both views.
            this.MultiSelect = true;
        }

        public void DisableMultiSelect()
        {
            this.MultiSelect = false;
        }

		/// <summary>
		/// Set whether or not to view linked images
		/// </summary>
		public bool ShowLinkImages 
		{
			get 
			{
				return _showLinkImages; 
			}
			set 
			{
				_showLinkImages = value; 
				// Only the folder view receives the flag.
				_fileViewFolder.ShowLinkImages = value;
			}
		}
		
         /// <summary>
         /// Write-only; it sets multiple selection on both inner views at once.
         /// </summary>
         public bool MultiSelect
        {
            set
            {
                _fileViewFolder.FileViewControl.AllowMultipleSelection = value;
                _fileViewCollection.FileViewControl.AllowMultipleSelection = value;
            }
        }
        
        /// <summary>
        /// Any value other than Folder or Collection only updates _imageSource and leaves
        /// visibility unchanged.
        /// </summary>
        public void SetImageSource(ImageSourceControl.Source imageSource)
        {
            _imageSource = imageSource;

            switch (imageSource)
            {
                case ImageSourceControl.Source.Folder:
                    _fileViewFolder.Visible = true;
                    _fileViewCollection.Visible = false;
                    break;
                case ImageSourceControl.Source.Collection:
                    // Reassigning the folder calls GetQCFolder again, which recreates the folder
                    // if it was removed after construction.
                    _fileViewCollection.CollectionFolder = GetQCFolder();
                    _fileViewFolder.Visible = false;
                    _fileViewCollection.Visible = true;
                    break;
            }
        }

        public bool IsImageSourceQC()
        {
            return (this._imageSource == ImageSourceControl.Source.Collection);
        }

        public string GetSourceFolder()
        {
            // When the current folder string begins with ':', its display name is returned instead
            // of the raw string.
            if (_fileViewFolder.FileViewControl.CurrentFolder.StartsWith(":"))
            {
                return _fileViewFolder.FileViewControl.CurrentFolderDisplayName;
            }
            return _fileViewFolder.FileViewControl.CurrentFolder;
        }

		public int QuickCollectionCount()
		{
			return _quickCollection.Count();
		}
		
		/// <summary>
		/// Adds the selection from the folder view only, even when that view is hidden.
		/// </summary>
		public void AddSelectedImagesToQC()
		{
			ListItem item = _fileViewFolder.FileViewControl.FirstSelectedItem;
			
			while (item != null)
			{
				// Stops at the first file that AddFile refuses, so later selected items are not
				// added. The count event is still raised afterwards.
				if(!QuickCollection.AddFile(item.Path))
				{
					break;
				}
				item = _fileViewFolder.FileViewControl.NextSelectedItem;
			}
			
			FireQuickCollectionCountChanged();

		}

		/// <summary>
		/// Remove image from QC
		/// </summary>
		public void RemoveSelectedImagesFromQC()
		{
			// Works on the collection view's selection, whichever view is visible, and raises the
			// count event once at the end.
			ListItem item = _fileViewCollection.FileViewControl.FirstSelectedItem;

			while (item != null)
			{
				QuickCollection.RemoveFile(item.Path);
				item = _fileViewCollection.FileViewControl.NextSelectedItem;
			}
			
			FireQuickCollectionCountChanged();
		}

		/// <summary>
		/// Remove link from the selected images
		/// </summary>
		public void RemoveSelectedImageFromLinkedFiles()
		{
			// Takes the selection from the visible view.
			FileView fileView = null;
			
			if (_fileViewFolder.Visible)
			{
				fileView = _fileViewFolder.FileViewControl;
			}
			else if (_fileViewCollection.Visible)
			{
				fileView = _fileViewCollection.FileViewControl;
			}

			// open a Exif reader
			using (var assoc = new Valvobex.Cronos.Metadata.Association.Exif())
			{
				Guid uuid = Guid.NewGuid();

				ListItem item = fileView.FirstSelectedItem;

				// run through all selected items
				while (item != null)
				{
					// retrieve the full filename of the jpg
					string imageFileName = item.Path;

					// it can be a shortcut path initially
					if (Path.GetExtension(imageFileName) == ".lnk")
					{
						imageFileName = QuickCollection.GetShortcutTarget(imageFileName);
					}

					// do nothing if the file is not a jpeg
					string extension = Path.GetExtension(imageFileName).ToLower();
					// Only .jpg and .jpeg files are handled, in any letter case. The cursor must
					// move on before continue, or the loop would test the same item forever.
					if (extension != ".jpg" && extension != ".jpeg")
					{
						item = fileView.NextSelectedItem;
						continue;
					}

					// get associated image from image
					AssociatedImage associatedImage = assoc.GetAssociatedImage(imageFileName);

					// open file to wirte exif tags to
					using (FileStream fs = File.Open(imageFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
					{
						using (new Valvobex.Cronos.Metadata.Exif(fs))
						{
							fs.Close();
							fs.Dispose();
							// Unlinking means writing Guid.Empty as the group id for the
							// associated image's file name.
							assoc.SetGroupId(associatedImage.FileName, Guid.Empty);
						}
					}

					item = fileView.NextSelectedItem;
				}

				// update link images view
				if (_fileViewFolder.Visible)
				{
					// The visible view reloads its linked images so the cleared ids show.
					_fileViewFolder.RefreshLinkedImages();
				}
				else if (_fileViewCollection.Visible)
				{
					_fileViewCollection.RefreshLinkedImages();
				}

			}
		}
		
		/// <summary>
		/// Create link on selected images
		/// </summary>
		public void LinkSelectedImages()
		{
			// Takes the selection from the visible view; every JPEG that is linked gets the same
			// new uuid.
			FileView fileView = null;
			
			if (_fileViewFolder.Visible)
			{
				fileView = _fileViewFolder.FileViewControl;
			}
			else if (_fileViewCollection.Visible)
			{
				fileView = _fileViewCollection.FileViewControl;
			}
			
			// open a Exif reader
			using (Valvobex.Cronos.Metadata.Association.Exif assoc = new Valvobex.Cronos.Metadata.Association.Exif())
			{
				// create a new panorama uuid
				Guid uuid = Guid.NewGuid();
				
				ListItem item = fileView.FirstSelectedItem;
	
				// run through all selected items
				while (item != null)
				{
					// retrieve the full filename of the jpg
					string imageFileName = item.Path;
					
					// it can be a shortcut path initially
					if (Path.GetExtension(imageFileName).ToLower() == ".lnk")
					{
						imageFileName = QuickCollection.GetShortcutTarget(imageFileName);
					}
					
					// do nothing if the file is not a jpeg
					string extension = Path.GetExtension(imageFileName).ToLower();
					// Same filter as in unlinking: only .jpg and .jpeg files are handled, and the
					// cursor must move on before continue.
					if (extension != ".jpg" && extension != ".jpeg")
					{
						item = fileView.NextSelectedItem;
						continue;
					}
								
					// The associated image is looked up before the file is opened, and its GroupId
					// is updated in memory below.
					AssociatedImage thisAssociatedImage = assoc.GetAssociatedImage(imageFileName);
	
					try
					{									
						
						// open file to write exif tags to
						using (FileStream fs = File.Open(imageFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
						{
							using (var exif = new Valvobex.Cronos.Metadata.Exif(fs))
							{
								fs.Close();
								fs.Dispose();
								
								// Only images without stitching information receive the shared id.
								// The first image that has it aborts the run: an error is shown,
								// the whole selection is cleared, and the method returns without a
								// refresh. Ids already written to earlier images stay.
								if (exif.ValvobexMakerNote.HasStitchingInformation == false)
								{	
									// set groupid
									if(assoc.SetGroupId(thisAssociatedImage.FileName, uuid))
									{
										// The in-memory group id changes only when SetGroupId
										// reports success.
										thisAssociatedImage.GroupId = uuid;										
									}
								}
								else
								{
									MessageBoxEx.Show(ValvobexBSW_Resources.LABEL_LINKING_ERROR, Localization.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
									foreach (ListItem selectionItem in fileView.SelectedItems)
									{
										selectionItem.Selected = false;
									}
									return;
								}
							}
									
							
						}
					}
					catch (Exception ex)
					{
						// An exception for one file is shown in a message box and the loop goes on
						// to the next item.
						MessageBoxEx.Show(ex.Message, Localization.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					item = fileView.NextSelectedItem;
				}
			}
			// update link images view 
			if (_fileViewFolder.Visible)
			{
				// The refresh runs only when the loop ends normally, not after the stitching
				// abort.
				_fileViewFolder.RefreshLinkedImages();
			}
			else if (_fileViewCollection.Visible)
			{
				_fileViewCollection.RefreshLinkedImages();
			}
		}
		
		/// <summary>
		/// Lets FireQuickCollectionCountChanged be queued to the UI thread.
		/// </summary>
		delegate void FireQuickCollectionCountChangedDelegate();

		private void FireQuickCollectionCountChanged()
		{
			// Calls from another thread are posted to the UI thread with BeginInvoke, which
			// returns without waiting. This same method then runs again there and raises the
			// event.
			if (this.InvokeRequired)
			{
				FireQuickCollectionCountChangedDelegate fireQuickCollectionCountChangedDel = new FireQuickCollectionCountChangedDelegate(FireQuickCollectionCountChanged);
				this.BeginInvoke(fireQuickCollectionCountChangedDel);
			}
			else
			{
				if (this.QuickCollectionCountChanged != null)
				{
					this.QuickCollectionCountChanged(this, new EventArgs());
				}
			}
		}
        
        private string GetQCFolder()
        {
            // The quick collection lives in a fixed subfolder of the user's application data
            // folder.
            string qcFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Sample Vendor\BSW\QC");
            if (!Directory.Exists(qcFolder))
            {
                try
                {
                    Directory.CreateDirectory(qcFolder);
                }
                catch(Exception ex)
                {
                	// A failure is only logged, and the path is still returned, so callers may
                	// receive a folder that does not exist.
                	_log.Error("Create QC folder", ex);
                }
            }
            return qcFolder;
        }

        /// <summary>
        /// Wired to the collection view's Load event in InitializeComponent; it does nothing.
        /// </summary>
        private void _fileViewCollection_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls. The designer positions and sizes set here are replaced by the
        /// Dock Fill set in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this._superTooltip = new SuperTooltip();
            this._fileViewFolder = new FileViewFolder();
            this._fileViewCollection = new FileViewCollection();
            this.SuspendLayout();
            // 
            // _superTooltip
            // 
            this._superTooltip.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // 
            // _fileViewFolder
            // 
            this._fileViewFolder.AutoScroll = true;
            this._fileViewFolder.Location = new Point(239, 56);
            this._fileViewFolder.Name = "_fileViewFolder";
            this._fileViewFolder.ShowLinkImages = false;
            this._fileViewFolder.Size = new Size(99, 68);
            this._fileViewFolder.TabIndex = 1;
            this._fileViewFolder.ThumbnailSize = new Size(96, 96);
            // 
            // _fileViewCollection
            // 
            this._fileViewCollection.BackColor = SystemColors.Control;
            this._fileViewCollection.CollectionFolder = null;
            this._fileViewCollection.Location = new Point(34, 15);
            this._fileViewCollection.Name = "_fileViewCollection";
            this._fileViewCollection.Size = new Size(97, 100);
            this._fileViewCollection.TabIndex = 0;
            this._fileViewCollection.ThumbnailSize = new Size(96, 96);
            this._fileViewCollection.Load += new EventHandler(this._fileViewCollection_Load);
            // 
            // FileViewControl
            // 
            this.BackColor = Color.Black;
            this.Controls.Add(this._fileViewFolder);
            this.Controls.Add(this._fileViewCollection);
            this.Name = "FileViewControl";
            this.Size = new Size(346, 141);
            this.ResumeLayout(false);
        }
    }
}
