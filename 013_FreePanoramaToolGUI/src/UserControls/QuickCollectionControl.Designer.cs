namespace FreePanoramaTool.GUI.UserControls
{
    partial class QuickCollectionControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Quick Collection");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickCollectionControl));
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._treeViewQC = new System.Windows.Forms.TreeView();
            this._imageListQCTree = new System.Windows.Forms.ImageList(this.components);
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Controls.Add(this._treeViewQC, 0, 0);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 3;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(179, 35);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // _treeViewQC
            // 
            this._treeViewQC.AllowDrop = true;
            this._treeViewQC.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this._treeViewQC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._tableLayoutPanel.SetColumnSpan(this._treeViewQC, 2);
            this._treeViewQC.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeViewQC.HideSelection = false;
            this._treeViewQC.ImageIndex = 0;
            this._treeViewQC.ImageList = this._imageListQCTree;
            this._treeViewQC.Indent = 19;
            this._treeViewQC.Location = new System.Drawing.Point(0, 0);
            this._treeViewQC.Margin = new System.Windows.Forms.Padding(0);
            this._treeViewQC.Name = "_treeViewQC";
            treeNode1.Name = "Node0";
            treeNode1.Text = "Quick Collection";
            this._treeViewQC.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this._treeViewQC.SelectedImageIndex = 0;
            this._treeViewQC.ShowRootLines = false;
            this._treeViewQC.Size = new System.Drawing.Size(179, 22);
            this._treeViewQC.TabIndex = 4;
            this._treeViewQC.DragDrop += new System.Windows.Forms.DragEventHandler(this._treeViewQC_DragDrop);
            this._treeViewQC.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._treeViewQC_AfterSelect);
            this._treeViewQC.DragEnter += new System.Windows.Forms.DragEventHandler(this._treeViewQC_DragEnter);
            this._treeViewQC.DragOver += new System.Windows.Forms.DragEventHandler(this._treeViewQC_DragOver);
            // 
            // _imageListQCTree
            // 
            this._imageListQCTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageListQCTree.ImageStream")));
            this._imageListQCTree.TransparentColor = System.Drawing.Color.Transparent;
            this._imageListQCTree.Images.SetKeyName(0, "qctreenode.png");
            // 
            // QuickCollectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "QuickCollectionControl";
            this.Size = new System.Drawing.Size(179, 35);
            this._tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private System.Windows.Forms.TreeView _treeViewQC;
        private System.Windows.Forms.ImageList _imageListQCTree;

    }
}
