namespace FreePanoramaTool.GUI.UserControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using LogicNP.FolderViewControl;

    public class FolderViewControl : UserControl
    {
        #region Event
        private LogicNP.FolderViewControl.PIDL _selectedFolder;
        public event EventHandler<EventArgs> OnFolderClicked;
        #endregion
        
        #region Variables
        private readonly Color _folderViewColor = ValvobexThemes.ParseStylesheet.GetColor("LabelStyle", "Organise", "LeftPanel", "Label");
        private readonly Font _fontSubHeader = ValvobexThemes.ParseStylesheet.GetFontStyle("LabelStyle", "Organise", "LeftPanel", "Label");
        private bool _fireEvent = true;
        private string _selectedPath;
        private System.ComponentModel.IContainer components = null;
        private BSWFolderViewControl _folderView;
        #endregion

        public FolderViewControl()
        {
            InitializeComponent();
            _folderView.NodeClick += _folderView_NodeClick;
            _folderView.Click += _folderView_Click;
            _folderView.AfterSelect += _folderView_AfterSelect;
            _folderView.NodeDelete += _folderView_NodeDelete;
            ApplyStyles();
        }

        private void ApplyStyles()
        {
            var backColor = ValvobexThemes.ParseStylesheet.GetColor("LeftPanelBackground1", "Organise", "LeftPanel", "Background");
            _folderView.BackColor = backColor;
            _folderView.ForeColor = _folderViewColor;
            _folderView.Font = _fontSubHeader;
        }

        private void _folderView_NodeDelete(object sender, FolderViewEventArgs e)
        {
        }

        public string SelectedPath
        {
            get { return _selectedPath; }
        }

        /// <summary>
        /// Only doing it with folder view
        /// </summary>
        public void HideSelection()
        {
            _folderView.HideSelection = true;
        }

        /// <summary>
        /// Only doing it with folder view
        /// </summary>
        public void ShowSelection()
        {
            _folderView.HideSelection = false;
        }

        void _folderView_AfterSelect(object sender, FolderViewEventArgs e)
        {
            try
            {
                _selectedPath = e.Node.Path;
                _selectedFolder = e.Node.Pidl;
                if (FireEvent)
                {
                    if (OnFolderClicked != null) OnFolderClicked(this, new EventArgs());
                }
            }
            catch (Exception)
            {
            }
        }

        void _folderView_NodeClick(object sender, FolderViewEventArgs e)
        {
            _selectedFolder = e.Node.Pidl;
        }

        /// <summary>
        /// Remove the selection from the folder view, also to remove the file view
        /// </summary>
        public void SelectNoFolder()
        {
            FireEvent = false;
            _folderView.HideSelection = true;
            _folderView.RefreshView();
            FireEvent = true;
        }

        public LogicNP.FolderViewControl.PIDL SelectedFolder
        {
            get { return _selectedFolder; }
            set
            {
                if (value != null)
                {
                    _folderView.SelectNode(value, true);
                }
            }
        }

        public bool FireEvent
        {
            get { return _fireEvent; }
            set { _fireEvent = value; }
        }

        /// <summary>
        /// here is where we send the clicked event
        /// </summary>
        void _folderView_Click(object sender, EventArgs e)
        {
            if (OnFolderClicked != null) OnFolderClicked(this, new EventArgs());
        }

        public void SetFileViewControl(FileViewControl fileViewControl)
        {
            if (fileViewControl != null)
            {
                _folderView.FileView = fileViewControl.FileView;
            }
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._folderView = new BSWFolderViewControl();
            this.SuspendLayout();
            // 
            // _folderView
            // 
            this._folderView.BackColor = Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this._folderView.BorderStyle = BorderStyles.None;
            this._folderView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._folderView.HideSelection = true;
            this._folderView.LineColor = Color.WhiteSmoke;
            this._folderView.Location = new System.Drawing.Point(0, 0);
            this._folderView.Name = "_folderView";
            this._folderView.ShowContextMenus = false;
            this._folderView.Size = new System.Drawing.Size(150, 150);
            this._folderView.TabIndex = 0;
            this._folderView.Text = "folderView1";
            // 
            // FolderViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(189)))), ((int)(((byte)(189)))));
            this.Controls.Add(this._folderView);
            this.Name = "FolderViewControl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
