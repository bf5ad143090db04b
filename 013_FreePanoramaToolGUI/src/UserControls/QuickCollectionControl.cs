using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ValvobexBSWObjects;

namespace FreePanoramaTool.GUI.UserControls
{
    /// <summary>
    /// This UserControl shows the count and provides some GUI related functions.
    /// </summary>
    public partial class QuickCollectionControl : UserControl
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this color is already read from
        /// the stylesheet when the constructor applies it to the tree.
        /// </summary>
        private readonly Color _folderViewColor = ValvobexThemes.ParseStylesheet.GetColor(
            "LabelStyle", "Organise", "LeftPanel", "Label");
        
        /// <summary>
        /// Create and setup the UserControl
        /// </summary>
        public QuickCollectionControl()
        {
            // The tree view is created here, so its colors can only be set after this call.
            InitializeComponent();

            // The handler only re-renders the label from the stored count.
            FreePanoramaTool.GUI.Languages.Localization.LanguageChanged += new EventHandler<EventArgs>(Localization_LanguageChanged);
            Color folderBackColor = ValvobexThemes.ParseStylesheet.GetColor(
                "LeftPanelBackground1", "Organise", "LeftPanel", "Background");
            _treeViewQC.BackColor = folderBackColor;
            _treeViewQC.ForeColor = _folderViewColor;
        }

        /// <summary>
        /// Event handler for changing the displayed language. Currently only the displayed text is changed.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        void Localization_LanguageChanged(object sender, EventArgs e)
        {
            // Re-applying the stored count re-reads the label from the resources in the new
            // language. Before any count has been set, _count is 0, so the empty-collection label
            // is shown.
            SetQuickCollectionCount(_count);
        }


        /// <summary>
        /// The current number of entries in the quick collection.
        /// </summary>
        private int _count; // to keep track of quick collection size

        /// <summary>
        /// Sets the display of the quick collection item count.
        /// </summary>
        /// <param name="count">number of items in the quick collection</param>
        public void SetQuickCollectionCount(int count)
        {
            // A negative count throws before anything is stored, so _count is never below 0.
            if (count < 0)
                throw new ArgumentException("Quick Collection count can't be < 0");
            _count = count; // to keep track of quick collection size

            // There are three label forms: 0 gives the empty label, 1 the singular label, and
            // anything else the formatted label with the count as its argument, e.g. 5 is passed
            // into the format string.
            if (count == 0)
                _treeViewQC.Nodes[0].Text = FreePanoramaTool.GUI.Languages.ValvobexBSW_Resources.LABEL_EMPTY_COLLECTION;
            else if (count == 1)
                _treeViewQC.Nodes[0].Text = FreePanoramaTool.GUI.Languages.ValvobexBSW_Resources.LABEL_IMAGE_COLLECTION;
            else
                _treeViewQC.Nodes[0].Text = string.Format(FreePanoramaTool.GUI.Languages.ValvobexBSW_Resources.LABEL_MULTIPLE_IMAGE_COLLECTION, count);
        }

        /// <summary>
        /// Unselects the quick collection node, but doesn't fire an event.
        /// </summary>
        public void DeselectQuickCollection()
        {
            _treeViewQC.SelectedNode = null;
        }

        /// <summary>
        /// Selects the quick collection node, but doesn't fire an event.
        /// </summary>
        public void SelectQuickCollection()
        {
            // Nodes[0] is the single node added in InitializeComponent.
            _treeViewQC.SelectedNode = _treeViewQC.Nodes[0];
        }

        /// <summary>
        /// A event that is triggered when the selection changes to this item.
        /// </summary>
        public event EventHandler<EventArgs> QuickCollectionSelected;

        /// <summary>
        /// Fires a QuickCollectionSelected event to the listeners.
        /// </summary>
        private void FireQuickCollectionSelectedEvent()
        {
            if (QuickCollectionSelected != null)
                QuickCollectionSelected(this, new EventArgs());
        }

        /// <summary>
        /// The event handler executed when the user selects the quick collection node. This is done with mouse or
        /// arrow keys. This node is the only one in this TreeView, so always changing to selection is just fine.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void _treeViewQC_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Whatever was clicked, the one node is selected before listeners are told, so they
            // see it selected.
            SelectQuickCollection();
            FireQuickCollectionSelectedEvent();
        }


        #region Support for drag&drop

        /// <summary>
        /// Event handler that checks if object can be dragged into quick collection.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void _treeViewQC_DragEnter(object sender, DragEventArgs e)
        {
            // Only an exact FileDrop format (no conversion) gets the Copy cursor. Anything else is
            // refused with None.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Event handler that checks if object is over quick collection
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void _treeViewQC_DragOver(object sender, DragEventArgs e)
        {
            // Only file drops are set here. For other data the effect is left as it was.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Event handler that allows dragging images into quick collection
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void _treeViewQC_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                // FileDrop data is an array of full paths.
                string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string path in fileNames)
                {
                    // Shortcuts are skipped in any letter case, and so are paths that aren't
                    // existing files, which includes folders. Each remaining file is added one at
                    // a time.
                    if (Path.GetExtension(path).ToLower() != ".lnk" && File.Exists(path))
                        QuickCollection.AddFile(path);
                }
            }
        }
        #endregion
    }
}
