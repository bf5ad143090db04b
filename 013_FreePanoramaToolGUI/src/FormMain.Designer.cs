namespace FreePanoramaTool.GUI
{
	partial class FormMain
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this._mainStatusBar = new DevComponents.DotNetBar.Bar();
			this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._mainToolbar = new FreePanoramaTool.GUI.UserControls.MainToolbar();
			this._mainPanel = new System.Windows.Forms.Panel();
			this._fileViewControl = new FreePanoramaTool.GUI.UserControls.FileViewControl();
			this._libraryControl = new FreePanoramaTool.GUI.UserControls.LibraryControl();
			this._toolsControl = new FreePanoramaTool.GUI.UserControls.ToolsControl();
			((System.ComponentModel.ISupportInitialize)(this._mainStatusBar)).BeginInit();
			this._tableLayoutPanel.SuspendLayout();
			this._mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _mainStatusBar
			// 
			this._mainStatusBar.AccessibleDescription = "DotNetBar Bar (_mainStatusBar)";
			this._mainStatusBar.AccessibleName = "DotNetBar Bar";
			this._mainStatusBar.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
			this._mainStatusBar.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
			this._mainStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._mainStatusBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
			this._mainStatusBar.Location = new System.Drawing.Point(0, 645);
			this._mainStatusBar.Name = "_mainStatusBar";
			this._mainStatusBar.Size = new System.Drawing.Size(878, 25);
			this._mainStatusBar.Stretch = true;
			this._mainStatusBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this._mainStatusBar.TabIndex = 1;
			this._mainStatusBar.TabStop = false;
			this._mainStatusBar.Text = "bar1";
			// 
			// _tableLayoutPanel
			// 
			this._tableLayoutPanel.ColumnCount = 1;
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tableLayoutPanel.Controls.Add(this._mainToolbar, 0, 0);
			this._tableLayoutPanel.Controls.Add(this._mainPanel, 0, 1);
			this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this._tableLayoutPanel.Name = "_tableLayoutPanel";
			this._tableLayoutPanel.RowCount = 2;
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tableLayoutPanel.Size = new System.Drawing.Size(878, 645);
			this._tableLayoutPanel.TabIndex = 6;
			// 
			// _mainToolbar
			// 
			this._mainToolbar.Dock = System.Windows.Forms.DockStyle.Fill;
			this._mainToolbar.Location = new System.Drawing.Point(0, 0);
			this._mainToolbar.Margin = new System.Windows.Forms.Padding(0);
			this._mainToolbar.Name = "_mainToolbar";
			this._mainToolbar.Size = new System.Drawing.Size(878, 43);
			this._mainToolbar.TabIndex = 6;
			// 
			// _mainPanel
			// 
			this._mainPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(189)))), ((int)(((byte)(189)))));
			this._mainPanel.Controls.Add(this._fileViewControl);
			this._mainPanel.Controls.Add(this._libraryControl);
			this._mainPanel.Controls.Add(this._toolsControl);
			this._mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._mainPanel.Location = new System.Drawing.Point(0, 43);
			this._mainPanel.Margin = new System.Windows.Forms.Padding(0);
			this._mainPanel.Name = "_mainPanel";
			this._mainPanel.Size = new System.Drawing.Size(878, 602);
			this._mainPanel.TabIndex = 3;
			// 
			// _fileViewControl
			// 
			this._fileViewControl.BackColor = System.Drawing.Color.Black;
			this._fileViewControl.Location = new System.Drawing.Point(12, 82);
			this._fileViewControl.Name = "_fileViewControl";
			this._fileViewControl.ShowLinkImages = false;
			this._fileViewControl.Size = new System.Drawing.Size(502, 124);
			this._fileViewControl.TabIndex = 5;
			// 
			// _libraryControl
			// 
			this._libraryControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(189)))), ((int)(((byte)(189)))));
			this._libraryControl.ImageViewStyle = FreePanoramaTool.GUI.UserControls.ViewStyleToolbar.ImageViewStyle.Thumbnail;
			this._libraryControl.Location = new System.Drawing.Point(60, 266);
			this._libraryControl.Margin = new System.Windows.Forms.Padding(0);
			this._libraryControl.Name = "_libraryControl";
			this._libraryControl.Size = new System.Drawing.Size(341, 247);
			this._libraryControl.TabIndex = 2;
			// 
			// _toolsControl
			// 
			this._toolsControl.BackColor = System.Drawing.Color.DarkGray;
			this._toolsControl.Location = new System.Drawing.Point(487, 252);
			this._toolsControl.Margin = new System.Windows.Forms.Padding(0);
			this._toolsControl.Name = "_toolsControl";
			this._toolsControl.Size = new System.Drawing.Size(270, 181);
			this._toolsControl.TabIndex = 3;
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(125)))), ((int)(((byte)(125)))));
			this.ClientSize = new System.Drawing.Size(878, 670);
			this.Controls.Add(this._tableLayoutPanel);
			this.Controls.Add(this._mainStatusBar);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Contoso Panorama Tool";
			this.Shown += new System.EventHandler(this.FormMain_Shown);
			((System.ComponentModel.ISupportInitialize)(this._mainStatusBar)).EndInit();
			this._tableLayoutPanel.ResumeLayout(false);
			this._mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DevComponents.DotNetBar.Bar _mainStatusBar;
		private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
		private FreePanoramaTool.GUI.UserControls.MainToolbar _mainToolbar;
		private System.Windows.Forms.Panel _mainPanel;
		private FreePanoramaTool.GUI.UserControls.FileViewControl _fileViewControl;
		private FreePanoramaTool.GUI.UserControls.LibraryControl _libraryControl;
		private FreePanoramaTool.GUI.UserControls.ToolsControl _toolsControl;
	}
}
