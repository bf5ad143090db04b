using System;
using System.Drawing;
using LogicNP.FolderViewControl;


namespace FreePanoramaTool.GUI.UserControls
{
    /// <summary>
    /// This code-behind of this control consists of several parts:
    /// 1. All code to manage/update/setup the control.
    /// 2. Mirroring of TotalFileViewControl. It is just passed on to the FolderViewControls.
    /// 3. Event handling for page/image or quick collection selections
    /// </summary>
    public partial class ImageSourceControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// We need to choose between (Person-) Folders (1) or the Quick Collection source (2).
        /// These are the two options.
        /// </summary>
        public enum Source { Folder, Collection }


        #region Control setup and management

        /// <summary>
        /// The Selected Folder/Person. Setting it requires the PIDL of that folder, not only the path.
        /// Folder selection is then handled by the FolderViewControl.
        /// </summary>
        public PIDL SelectedFolder
        {
            get { return _folderViewControl.SelectedFolder; }
            set { _folderViewControl.SelectedFolder = value; }
        }

        /// <summary>
        /// To store what is the current image source. Setting it will make the selected item
        /// displayed
        /// </summary>
        private Source _imageSource;
        /// <summary>
        /// Every set announces the source through ImageSourceChanged, even when the value doesn't
        /// change.
        /// </summary>
        public Source ImageSource
        {
            get { return _imageSource; }
            set
            {
                // The field is stored before any announcement, so listeners reading ImageSource
                // during the event get the new value.
                _imageSource = value;
                //set the display
                if (_imageSource == Source.Collection)
                {
                    // This clears the folder view and fires the event before the tree node is
                    // selected.
                    ShowQuickCollectionFilesFiles();
                    _quickCollectionControl.SelectQuickCollection();

                    // Keyboard focus moves to the collection, away from the folder view.
                    _quickCollectionControl.Focus();
                }
                else
                    ShowFolderFiles();
            }
        }

        /// <summary>
        /// The contained quick collection control.
        /// </summary>
        public QuickCollectionControl QuickCollectionControl
        {
            // This lets the owner update the count and the node selection directly.
            get { return _quickCollectionControl; }
        }

        /// <summary>
        /// Read once at construction. A stylesheet change after that isn't picked up.
        /// </summary>
        private readonly Color _folderHeaderColor = ValvobexThemes.ParseStylesheet.GetColor(
            "HeaderStyle", "Organise", "LeftPanel", "Header");
        private readonly Font _fontHeader = ValvobexThemes.ParseStylesheet.GetFontStyle(
            "HeaderStyle", "Organise", "LeftPanel", "Header");
 
        /// <summary>
        /// Constructor, sets event handlers
        /// </summary>
        public ImageSourceControl()
        {
            // The handlers below attach to controls created here, so this call has to come first.
            InitializeComponent();

            _folderViewControl.OnFolderClicked += new EventHandler<EventArgs>(_folderViewControl_OnFolderClicked);
            _quickCollectionControl.QuickCollectionSelected += new EventHandler<EventArgs>(_quickCollectionControl_QuickCollectionSelected);
            FreePanoramaTool.GUI.Languages.Localization.LanguageChanged += new EventHandler<EventArgs>(Localization_LanguageChanged);
            // This replaces the designer's fixed header text with the current language.
            LoadResourceStrings();
            // This overrides the designer colors and font, so it must run after
            // InitializeComponent.
            ApplyStyle();
        }

        /// <summary>
        /// Reads the style info from the configuration file
        /// </summary>
        private void ApplyStyle()
        {

 
            // Background
            Color background = ValvobexThemes.ParseStylesheet.GetColor(
                     "LeftPanelBackground1", "Organise", "LeftPanel", "Background");
            // The chained assignment gives all three the same background, replacing the collection
            // control's transparent one.
            this._tableLayoutPanel.BackColor = this._folderViewControl.BackColor = this._quickCollectionControl.BackColor = background;

            // Header
            _panelHeader.Style.BackColor1.Color = background;
            // Equal gradient colors give the header a flat fill.
            _panelHeader.Style.BackColor2.Color = background ;
            this._panelHeader.Font = _fontHeader;
            _panelHeader.Style.ForeColor.Color = _folderHeaderColor;
        }


       /// <summary>
        /// Event handler for changing the displayed language. Currently only the displayed text is changed.
       /// </summary>
       /// <param name="sender">event sender</param>
       /// <param name="e">event arguments</param>
        void Localization_LanguageChanged(object sender, EventArgs e)
        {
            LoadResourceStrings();
        }


        private void LoadResourceStrings()
        {
            this._panelHeader.Text = FreePanoramaTool.GUI.Languages.ValvobexBSW_Resources.PANEL_FOLDERS;
        }
        #endregion

        #region Handling of selections of QuickCollection or Folders

        /// <summary>
        /// Stores the selected path. Note that there are both path and PIDL could be used. Path is easier to use,
        /// and defines filter on all sub-folders also.
        /// </summary>
        private string _selectedPath;


        /// <summary>
        /// Event handler for user selection of a folder.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        void _folderViewControl_OnFolderClicked(object sender, EventArgs e)
        {
            // Any exception from these steps is ignored, and the steps after the one that throws
            // are skipped.
            try
            {
                //store the selected path, and fire event for changes
                _selectedPath = _folderViewControl.SelectedPath;
                // The path is stored first so the event fired by this setter carries the newly
                // clicked folder.
                ImageSource = Source.Folder;
                _folderViewControl.ShowSelection(); // select folder (not all sub-folders, so private scope!)
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Event handler for user selection of a quick collection.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        void _quickCollectionControl_QuickCollectionSelected(object sender, EventArgs e)
        {
            ImageSource = Source.Collection;
            // The folder view loses its visible selection only after the collection has been
            // announced.
            _folderViewControl.HideSelection();
        }
        #endregion

        #region Event publishing
        /// <summary>
        /// This is to allow track changes in either image source. Common to both source is 
        /// still of interest, since a folder may or may not be selected at any time.
        /// </summary>
        public event EventHandler<ImageSourceChangedEventArgs> ImageSourceChanged;


        private void FireEvent(Source imageSource)
        {
            // _selectedPath is sent for either source. It is only set on folder clicks, so it is
            // null until the first one and afterwards keeps the last clicked path.
            if (ImageSourceChanged != null)
                ImageSourceChanged(this, new ImageSourceChangedEventArgs(imageSource, _selectedPath));
        }


        /// <summary>
        /// This control is mirroring the total file view of toghether with FileViewControl.
        /// </summary>
        /// <param name="fileViewControl">the FileViewControl to connect to</param>
        public void SetFileViewControl(FileViewControl fileViewControl)
        {
            _folderViewControl.SetFileViewControl(fileViewControl);
        }
        #endregion


        #region Folders selections

        /// <summary>
        /// Announces the folder source and hides the quick collection selection.
        /// </summary>
        private void ShowFolderFiles()
        {
            // The event fires before the collection node is deselected.
            FireEvent(Source.Folder);
            _quickCollectionControl.DeselectQuickCollection();
        }
        #endregion


        #region Quick Collection selection

      
        /// <summary>
        /// Deselects the folder view and announces the quick collection source.
        /// </summary>
        private void ShowQuickCollectionFilesFiles()
        {
            // The folder view is cleared before the event, so listeners never see a folder still
            // selected.
            _folderViewControl.SelectNoFolder();
            FireEvent(Source.Collection);
        }

        #endregion
    }
}
