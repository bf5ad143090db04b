namespace Mosaik
{
    using System;
    using System.Drawing;

    public class RHPanel : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public string FilePropertiesString
        {
            set
            {
                this._explorerBarGroupFileProperties.Text = value;
                return;
            }
        }

        public string CameraPropertiesString
        {
            set
            {
                this._explorerBarGroupCameraProperties.Text = value;
                return;
            }
        }

        public string FileNameLabel
        {
            set
            {
                this.filePropertiesControl1.FileNameLabel = value;
                return;
            }
        }
        
        public string CreatedDateLabel
        {
            set
            {
                this.filePropertiesControl1.CreatedDateLabel = value;
                return;
            }
        }

        public string LastModifiedDateLabel
        {
            set
            {
                this.filePropertiesControl1.LastModifiedDateLabel = value;
                return;
            }
        }

        public string FileSizeLabel
        {
            set
            {
                this.filePropertiesControl1.FileSizeLabel = value;
                return;
            }
        }

        public string FilterLabel
        {
            set
            {
                this.cameraPropertiesControl1.FilterLabel = value;
                return;
            }
        }

        public string LensLabel
        {
            set
            {
                this.cameraPropertiesControl1.LensLabel = value;
                return;
            }
        }
        
        public string ModelLabel
        {
            set
            {
                this.cameraPropertiesControl1.ModelLabel = value;
                return;
            }
        }

        public string SerialNumberLabel
        {
            set
            {
                this.cameraPropertiesControl1.SerialNumberLabel = value;
                return;
            }
        }

        /// <summary>
        /// Fill the file and camera properties from the current file information
        /// </summary>
        public void FillInformation()
        {
            this.filePropertiesControl1.FileName = FileInformation.FileProps.fileName;
            this.filePropertiesControl1.CreatedDate = FileInformation.FileProps.createdDate + " " + FileInformation.FileProps.createdTime;
            this.filePropertiesControl1.FileSize = FileInformation.FileProps.size;
            this.filePropertiesControl1.LastModifiedDate = FileInformation.FileProps.modified;
            this.cameraPropertiesControl1.Lens = FileInformation.CameraInfo.lens;
            this.cameraPropertiesControl1.Filter = FileInformation.CameraInfo.filter;
            this.cameraPropertiesControl1.Model = FileInformation.CameraInfo.model;
            this.cameraPropertiesControl1.SerialNumber = FileInformation.CameraInfo.serialNumber;            

            this.explorerBar1.RecalcLayout();
            this.explorerBar1.Refresh();
        }
        /// <summary>
        /// This group has been expanded or collapsed.  Change the arrow image to
        /// reflect the new state.
        /// </summary>
        private void explorerBarGroup_ExpandChange(object sender, EventArgs e)
        {
            ChangeArrow();            
        }

        /// <summary>
        /// Change the expansion arrow to match the expanded state
        /// </summary>
        private void ChangeArrow ()
        {
            if (_explorerBarGroupFileProperties.Expanded)
            {
                this._explorerBarGroupFileProperties.Image = global::Mosaik.Properties.Resources.ArrowExpanded;
            }
            else
            {
                this._explorerBarGroupFileProperties.Image = global::Mosaik.Properties.Resources.ArrowCollapsed;
            }

            if (_explorerBarGroupCameraProperties.Expanded)
            {
                this._explorerBarGroupCameraProperties.Image = global::Mosaik.Properties.Resources.ArrowExpanded;
            }
            else
            {
                this._explorerBarGroupCameraProperties.Image = global::Mosaik.Properties.Resources.ArrowCollapsed;
            }            
        }

        /// <summary>
        /// Clear the file and camera properties
        /// </summary>
        public void ClearInformation()
        {
            this.filePropertiesControl1.ClearInformation();
            this.cameraPropertiesControl1.ClearInformation();
        }

        /// <summary>
        /// C'tor
        /// </summary>
        public RHPanel()
        {
            InitializeComponent();

            this._explorerBarGroupFileProperties.ExpandChange += new EventHandler(explorerBarGroup_ExpandChange);
            this._explorerBarGroupCameraProperties.ExpandChange += new EventHandler(explorerBarGroup_ExpandChange);

            ApplyStyles();
        }

        private void ApplyStyles()
        {
            
            Color background = ValvobexThemes.ParseStylesheet.GetColor("RightPanelBackground1", "Analyse", "RightPanel", "Background");
            this.explorerBar1.BackStyle.BackColor = background;
            this.explorerBar1.BackStyle.BackColor2 = background;

            Color text = ValvobexThemes.ParseStylesheet.GetColor("Separator1", "Organise", "MainToolbar", "Separator");
            _explorerBarGroupCameraProperties.TitleHotStyle.TextColor = text;
            _explorerBarGroupFileProperties.TitleHotStyle.TextColor = text;

            // get the header style
            Font headerFont = ValvobexThemes.ParseStylesheet.GetFontStyle("HeaderStyle", "Analyse", "RightPanel", "Header", ref background);
            this._explorerBarGroupCameraProperties.TitleStyle.TextColor = background;
            this._explorerBarGroupFileProperties.TitleStyle.TextColor = background;
            this._explorerBarGroupCameraProperties.TitleStyle.Font = headerFont;
            this._explorerBarGroupFileProperties.TitleStyle.Font = headerFont;

            ChangeArrow();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RHPanel));
            this.explorerBar1 = new DevComponents.DotNetBar.ExplorerBar();
            this.filePropertiesControl1 = new FilePropertiesControl();
            this.cameraPropertiesControl1 = new CameraPropertiesControl();
            this._explorerBarGroupFileProperties = new DevComponents.DotNetBar.ExplorerBarGroupItem();
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this._explorerBarGroupCameraProperties = new DevComponents.DotNetBar.ExplorerBarGroupItem();
            this.controlContainerItem2 = new DevComponents.DotNetBar.ControlContainerItem();
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).BeginInit();
            this.explorerBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // explorerBar1
            // 
            this.explorerBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.explorerBar1.BackColor = System.Drawing.SystemColors.Control;
            this.explorerBar1.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.explorerBar1.BackStyle.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.explorerBar1.BackStyle.BackColorGradientAngle = 90;
            this.explorerBar1.Controls.Add(this.filePropertiesControl1);
            this.explorerBar1.Controls.Add(this.cameraPropertiesControl1);
            this.explorerBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerBar1.GroupImages = null;
            this.explorerBar1.Groups.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._explorerBarGroupFileProperties,
            this._explorerBarGroupCameraProperties});
            this.explorerBar1.GroupSpacing = 5;
            this.explorerBar1.Images = null;            
            this.explorerBar1.Location = new System.Drawing.Point(0, 0);
            this.explorerBar1.Name = "explorerBar1";            
            this.explorerBar1.Size = new System.Drawing.Size(393, 476);
            this.explorerBar1.TabIndex = 0;
            this.explorerBar1.Text = "explorerBar1";
            // 
            // filePropertiesControl1
            // 
            this.filePropertiesControl1.AutoSize = true;
            this.filePropertiesControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.filePropertiesControl1.ForeColor = System.Drawing.Color.Black;
            this.filePropertiesControl1.Location = new System.Drawing.Point(10, 29);
            this.filePropertiesControl1.Name = "filePropertiesControl1";            
            this.filePropertiesControl1.Size = new System.Drawing.Size(373, 94);
            this.filePropertiesControl1.TabIndex = 1;
            // 
            // cameraPropertiesControl1
            // 
            this.cameraPropertiesControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.cameraPropertiesControl1.ForeColor = System.Drawing.Color.Black;
            this.cameraPropertiesControl1.Location = new System.Drawing.Point(10, 156);
            this.cameraPropertiesControl1.Name = "cameraPropertiesControl1";            
            this.cameraPropertiesControl1.Size = new System.Drawing.Size(373, 87);
            this.cameraPropertiesControl1.TabIndex = 1;
            // 
            // _explorerBarGroupFileProperties
            // 
            this._explorerBarGroupFileProperties.BackStyle.BackColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.BackStyle.BackColor2 = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._explorerBarGroupFileProperties.BackStyle.BorderColor = System.Drawing.Color.White;
            this._explorerBarGroupFileProperties.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._explorerBarGroupFileProperties.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._explorerBarGroupFileProperties.Cursor = System.Windows.Forms.Cursors.Default;
            this._explorerBarGroupFileProperties.DropShadow = false;
            this._explorerBarGroupFileProperties.ExpandBackColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.ExpandBorderColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.ExpandButtonVisible = false;
            this._explorerBarGroupFileProperties.Expanded = true;            
            this._explorerBarGroupFileProperties.ExpandForeColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.ExpandHotBackColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.ExpandHotBorderColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.ExpandHotForeColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.Image = ((System.Drawing.Image)(resources.GetObject("_explorerBarGroupFileProperties.Image")));
            this._explorerBarGroupFileProperties.Name = "_explorerBarGroupFileProperties";
            this._explorerBarGroupFileProperties.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem1});
            this._explorerBarGroupFileProperties.Text = "File properties";
            this._explorerBarGroupFileProperties.TitleHotStyle.BackColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.TitleHotStyle.BackColor2 = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.TitleHotStyle.CornerDiameter = 3;
            this._explorerBarGroupFileProperties.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this._explorerBarGroupFileProperties.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this._explorerBarGroupFileProperties.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(124)))), ((int)(((byte)(124)))));
            this._explorerBarGroupFileProperties.TitleStyle.BackColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.TitleStyle.BackColor2 = System.Drawing.Color.Transparent;
            this._explorerBarGroupFileProperties.TitleStyle.CornerDiameter = 3;
            this._explorerBarGroupFileProperties.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this._explorerBarGroupFileProperties.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this._explorerBarGroupFileProperties.TitleStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));

            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = true;
            this.controlContainerItem1.Control = this.filePropertiesControl1;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            this.controlContainerItem1.Text = "controlContainerItem1";
            // 
            // _explorerBarGroupCameraProperties
            // 
            this._explorerBarGroupCameraProperties.BackStyle.BackColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.BackStyle.BackColor2 = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._explorerBarGroupCameraProperties.BackStyle.BorderColor = System.Drawing.Color.White;
            this._explorerBarGroupCameraProperties.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._explorerBarGroupCameraProperties.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._explorerBarGroupCameraProperties.Cursor = System.Windows.Forms.Cursors.Default;
            this._explorerBarGroupCameraProperties.DropShadow = false;
            this._explorerBarGroupCameraProperties.ExpandBackColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.ExpandBorderColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.ExpandButtonVisible = false;
            this._explorerBarGroupCameraProperties.Expanded = true;            
            this._explorerBarGroupCameraProperties.ExpandForeColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.ExpandHotBackColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.ExpandHotBorderColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.ExpandHotForeColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.Image = ((System.Drawing.Image)(resources.GetObject("_explorerBarGroupCameraProperties.Image")));
            this._explorerBarGroupCameraProperties.Name = "_explorerBarGroupCameraProperties";
            this._explorerBarGroupCameraProperties.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem2});
            this._explorerBarGroupCameraProperties.Text = "Camera properties";
            this._explorerBarGroupCameraProperties.TitleHotStyle.BackColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.TitleHotStyle.BackColor2 = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.TitleHotStyle.CornerDiameter = 3;
            this._explorerBarGroupCameraProperties.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this._explorerBarGroupCameraProperties.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this._explorerBarGroupCameraProperties.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(126)))), ((int)(((byte)(124)))), ((int)(((byte)(124)))));
            this._explorerBarGroupCameraProperties.TitleStyle.BackColor = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.TitleStyle.BackColor2 = System.Drawing.Color.Transparent;
            this._explorerBarGroupCameraProperties.TitleStyle.CornerDiameter = 3;
            this._explorerBarGroupCameraProperties.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this._explorerBarGroupCameraProperties.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this._explorerBarGroupCameraProperties.TitleStyle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            // 
            // controlContainerItem2
            // 
            this.controlContainerItem2.AllowItemResize = true;
            this.controlContainerItem2.Control = this.cameraPropertiesControl1;
            this.controlContainerItem2.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem2.Name = "controlContainerItem2";
            this.controlContainerItem2.Text = "controlContainerItem2";
            // 
            // RHPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.explorerBar1);
            this.Name = "RHPanel";
            this.Size = new System.Drawing.Size(393, 476);
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).EndInit();
            this.explorerBar1.ResumeLayout(false);
            this.explorerBar1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.ExplorerBar explorerBar1;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private FilePropertiesControl filePropertiesControl1;
        private CameraPropertiesControl cameraPropertiesControl1;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem2;
        private DevComponents.DotNetBar.ExplorerBarGroupItem _explorerBarGroupCameraProperties;
        private DevComponents.DotNetBar.ExplorerBarGroupItem _explorerBarGroupFileProperties;
    }
}
