namespace FreePanoramaTool.GUI.UserControls
{
    partial class FileViewFolder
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileViewFolder));
            this._fileView = new LogicNP.FileViewControl.FileView(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this._displayPath = new DevComponents.DotNetBar.LabelX();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _fileView
            // 
            this._fileView.AllowFileExecution = false;
            this._fileView.BorderStyle = LogicNP.FileViewControl.BorderStyles.None;
            this._fileView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._fileView.FilePattern = "*.bmp;*.dib;*.jpeg;*.xls;*.xlsx;*.jpe;*.jpg;*.gif;*.png;*.tiff";
            this._fileView.Location = new System.Drawing.Point(0, 30);
            this._fileView.Margin = new System.Windows.Forms.Padding(0);
            this._fileView.Name = "_fileView";
            this._fileView.ShowBackgroundMenu = false;
            this._fileView.ShowContextMenus = false;
            this._fileView.ShowHiddenItems = false;
            this._fileView.Size = new System.Drawing.Size(276, 102);
            this._fileView.TabIndex = 0;
            this._fileView.Text = "fileView1";
            this._fileView.ViewStyle = LogicNP.FileViewControl.ViewStyles.Thumbnail;
            this._fileView.AfterSelectionChange += new LogicNP.FileViewControl.AfterSelectionChangeEventHandler(this._fileView_AfterSelectionChange);
            this._fileView.DoubleClick += new System.EventHandler(this._fileView_DoubleClick);
            this._fileView.AfterItemAdd += new LogicNP.FileViewControl.AfterItemAddEventHandler(this._fileView_AfterItemAdd);
            this._fileView.Initialize += new LogicNP.FileViewControl.InitializeEventHandler(this._fileView_Initialize);
            this._fileView.BeforeSelectionChange += new LogicNP.FileViewControl.BeforeSelectionChangeEventHandler(this._fileView_BeforeSelectionChange);
            this._fileView.ItemClick += new LogicNP.FileViewControl.ItemClickEventHandler(this._fileView_ItemClick);
            this._fileView.FileViewDragStart += new LogicNP.FileViewControl.FileViewDragStartEventHandler(this._fileView_FileViewDragStart);
            this._fileView.BeforeFill += new LogicNP.FileViewControl.BeforeFillEventHandler(this._fileView_BeforeFill);
            this._fileView.GetInfoTip += new LogicNP.FileViewControl.GetInfoTipEventHandler(this._fileView_GetInfoTip);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._fileView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelEx1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(276, 132);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.Color.Black;
            this.panelEx1.Controls.Add(this._displayPath);
            this.panelEx1.Controls.Add(this.buttonX1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Margin = new System.Windows.Forms.Padding(0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(276, 30);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.panelEx1.Style.BackColor2.Color = System.Drawing.Color.Gray;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(124)))), ((int)(((byte)(124)))));
            this.panelEx1.Style.BorderWidth = 0;
            this.panelEx1.Style.ForeColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.StyleMouseDown.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.panelEx1.StyleMouseDown.BackColor2.Color = System.Drawing.Color.Gray;
            this.panelEx1.StyleMouseDown.BorderWidth = 0;
            this.panelEx1.StyleMouseDown.ForeColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.panelEx1.StyleMouseOver.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.panelEx1.StyleMouseOver.BackColor2.Color = System.Drawing.Color.Gray;
            this.panelEx1.StyleMouseOver.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.panelEx1.StyleMouseOver.BorderWidth = 0;
            this.panelEx1.TabIndex = 1;
            // 
            // _displayPath
            // 
            this._displayPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._displayPath.AutoSize = true;
            this._displayPath.BackColor = System.Drawing.Color.Transparent;
            this._displayPath.ForeColor = System.Drawing.Color.DarkGray;
            this._displayPath.Location = new System.Drawing.Point(34, 6);
            this._displayPath.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this._displayPath.Name = "_displayPath";
            this._displayPath.Size = new System.Drawing.Size(72, 15);
            this._displayPath.TabIndex = 1;
            this._displayPath.Text = "Directory Path";
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.buttonX1.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonX1.Image = ((System.Drawing.Image)(resources.GetObject("buttonX1.Image")));
            this.buttonX1.Location = new System.Drawing.Point(0, 0);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(25, 30);
            this.buttonX1.TabIndex = 0;
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            // 
            // FileViewFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FileViewFolder";
            this.Size = new System.Drawing.Size(276, 132);
            this.Load += new System.EventHandler(this.FileViewFolder_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private LogicNP.FileViewControl.FileView _fileView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.LabelX _displayPath;
        private DevComponents.DotNetBar.ButtonX buttonX1;
    }
}
