namespace FreePanoramaTool.GUI.UserControls
{
    partial class ImageSourceControl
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
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._panelHeader = new DevComponents.DotNetBar.PanelEx();
            this._folderViewControl = new FolderViewControl();
            this._quickCollectionControl = new QuickCollectionControl();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this._tableLayoutPanel.ColumnCount = 1;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Controls.Add(this._folderViewControl, 0, 2);
            this._tableLayoutPanel.Controls.Add(this._quickCollectionControl, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._panelHeader, 0, 0);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 3;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(210, 434);
            this._tableLayoutPanel.TabIndex = 1;
            // 
            // _panelHeader
            // 
            this._panelHeader.CanvasColor = System.Drawing.Color.FromArgb(224, 224, 224, 224);
            this._panelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelHeader.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._panelHeader.Location = new System.Drawing.Point(0, 0);
            this._panelHeader.Margin = new System.Windows.Forms.Padding(0);
            this._panelHeader.Name = "_panelHeader";
            this._panelHeader.Size = new System.Drawing.Size(210, 25);
            this._panelHeader.Style.BackColor1.Color = System.Drawing.Color.DarkGray;
            this._panelHeader.Style.BackColor2.Color = System.Drawing.Color.LightGray;
            this._panelHeader.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(115)))), ((int)(((byte)(115)))));
            this._panelHeader.Style.BorderWidth = 0;
            this._panelHeader.Style.CornerDiameter = 1;
            this._panelHeader.Style.CornerType = DevComponents.DotNetBar.eCornerType.Round;
            this._panelHeader.Style.ForeColor.Color = System.Drawing.Color.Black;
            this._panelHeader.Style.GradientAngle = 90;
            this._panelHeader.Style.MarginLeft = 8;
            this._panelHeader.TabIndex = 3;
            this._panelHeader.Text = "Folders";
            // 
            // _folderViewControl
            // 
            this._folderViewControl.BackColor = System.Drawing.Color.FromArgb(189, 189, 189);
            this._folderViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._folderViewControl.FireEvent = true;
            this._folderViewControl.Location = new System.Drawing.Point(3, 61);
            this._folderViewControl.Name = "_folderViewControl";
            this._folderViewControl.SelectedFolder = null;
            this._folderViewControl.Size = new System.Drawing.Size(204, 370);
            this._folderViewControl.TabIndex = 0;
            // 
            // _quickCollectionControl
            // 
            this._quickCollectionControl.BackColor = System.Drawing.Color.Transparent;
            this._quickCollectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._quickCollectionControl.ForeColor = System.Drawing.Color.LightGray;
            this._quickCollectionControl.Location = new System.Drawing.Point(3, 28);
            this._quickCollectionControl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._quickCollectionControl.Name = "_quickCollectionControl";
            this._quickCollectionControl.Size = new System.Drawing.Size(204, 30);
            this._quickCollectionControl.TabIndex = 2;
            // 
            // ImageSourceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.Controls.Add(this._tableLayoutPanel);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(189)))), ((int)(((byte)(189)))));
            this.Name = "ImageSourceControl";
            this.Size = new System.Drawing.Size(210, 434);
            this._tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private QuickCollectionControl _quickCollectionControl;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private FolderViewControl _folderViewControl;
        private DevComponents.DotNetBar.PanelEx _panelHeader;


    }
}
