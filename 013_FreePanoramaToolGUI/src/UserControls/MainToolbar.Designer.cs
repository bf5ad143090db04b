namespace FreePanoramaTool.GUI.UserControls
{
	public partial class MainToolbar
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainToolbar));
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this._labelPipe1 = new DevComponents.DotNetBar.LabelX();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._labelLibrary = new DevComponents.DotNetBar.LabelX();
            this._labelTools = new DevComponents.DotNetBar.LabelX();
            this._labelOptions = new DevComponents.DotNetBar.LabelX();
            this.panel1 = new System.Windows.Forms.Panel();
            this._tableLayoutPanelPlugins = new System.Windows.Forms.TableLayoutPanel();
            this._labelHelp = new DevComponents.DotNetBar.LabelX();
            this._contextMenuStripHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemManual = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemRValueWhitePaper = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this._menuItemUserFeedback = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this._menuItemRegister = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemShowLicenseInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this._menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this._labelExit = new DevComponents.DotNetBar.LabelX();
            this._tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this._contextMenuStripHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(82)))), ((int)(((byte)(82)))));
            this._tableLayoutPanel.ColumnCount = 12;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.Controls.Add(this.pictureBox2, 0, 2);
            this._tableLayoutPanel.Controls.Add(this._labelPipe1, 1, 0);
            this._tableLayoutPanel.Controls.Add(this.pictureBox1, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._labelLibrary, 0, 0);
            this._tableLayoutPanel.Controls.Add(this._labelTools, 2, 0);
            this._tableLayoutPanel.Controls.Add(this._labelOptions, 9, 0);
            this._tableLayoutPanel.Controls.Add(this.panel1, 0, 3);
            this._tableLayoutPanel.Controls.Add(this._labelHelp, 10, 0);
            this._tableLayoutPanel.Controls.Add(this._labelExit, 11, 0);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 4;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Size = new System.Drawing.Size(1000, 67);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this._tableLayoutPanel.SetColumnSpan(this.pictureBox2, 12);
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox2.Location = new System.Drawing.Point(0, 43);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(1000, 1);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            // 
            // _labelPipe1
            // 
            this._labelPipe1.AutoSize = true;
            this._labelPipe1.BackColor = System.Drawing.Color.Transparent;
            this._labelPipe1.Cursor = System.Windows.Forms.Cursors.Default;
            this._labelPipe1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelPipe1.ForeColor = System.Drawing.Color.White;
            this._labelPipe1.Location = new System.Drawing.Point(100, 10);
            this._labelPipe1.Margin = new System.Windows.Forms.Padding(0, 10, 0, 14);
            this._labelPipe1.Name = "_labelPipe1";
            this._labelPipe1.Size = new System.Drawing.Size(7, 20);
            this._labelPipe1.TabIndex = 8;
            this._labelPipe1.Tag = "tools";
            this._labelPipe1.Text = "|";
            this._labelPipe1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this._tableLayoutPanel.SetColumnSpan(this.pictureBox1, 12);
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(0, 40);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1000, 3);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // _labelLibrary
            // 
            this._labelLibrary.AutoSize = true;
            this._labelLibrary.BackColor = System.Drawing.Color.Transparent;
            this._labelLibrary.Cursor = System.Windows.Forms.Cursors.Default;
            this._labelLibrary.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelLibrary.ForeColor = System.Drawing.Color.White;
            this._labelLibrary.Location = new System.Drawing.Point(13, 10);
            this._labelLibrary.Margin = new System.Windows.Forms.Padding(13, 10, 15, 0);
            this._labelLibrary.Name = "_labelLibrary";
            this._labelLibrary.Size = new System.Drawing.Size(57, 20);
            this._labelLibrary.TabIndex = 1;
            this._labelLibrary.Tag = "library";
            this._labelLibrary.Text = "Library";
            this._labelLibrary.TextAlignment = System.Drawing.StringAlignment.Center;
            this._labelLibrary.Click += new System.EventHandler(this.LabelClick);
            this._labelLibrary.MouseEnter += new System.EventHandler(this.LabelMouseEnter);
            this._labelLibrary.MouseLeave += new System.EventHandler(this.LabelMouseLeave);
            // 
            // _labelTools
            // 
            this._labelTools.AutoSize = true;
            this._labelTools.BackColor = System.Drawing.Color.Transparent;
            this._labelTools.Cursor = System.Windows.Forms.Cursors.Default;
            this._labelTools.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelTools.ForeColor = System.Drawing.Color.White;
            this._labelTools.Location = new System.Drawing.Point(122, 10);
            this._labelTools.Margin = new System.Windows.Forms.Padding(15, 10, 15, 0);
            this._labelTools.Name = "_labelTools";
            this._labelTools.Size = new System.Drawing.Size(63, 20);
            this._labelTools.TabIndex = 1;
            this._labelTools.Tag = "tools";
            this._labelTools.Text = "Analyze";
            this._labelTools.TextAlignment = System.Drawing.StringAlignment.Center;
            this._labelTools.Click += new System.EventHandler(this.LabelClick);
            this._labelTools.MouseEnter += new System.EventHandler(this.LabelMouseEnter);
            this._labelTools.MouseLeave += new System.EventHandler(this.LabelMouseLeave);
            // 
            // _labelOptions
            // 
            this._labelOptions.AutoSize = true;
            this._labelOptions.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this._labelOptions.BackgroundStyle.BorderBottomWidth = 1;
            this._labelOptions.BackgroundStyle.BorderColor = System.Drawing.Color.AntiqueWhite;
            this._labelOptions.Cursor = System.Windows.Forms.Cursors.Default;
            this._labelOptions.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelOptions.ForeColor = System.Drawing.Color.White;
            this._labelOptions.Location = new System.Drawing.Point(781, 10);
            this._labelOptions.Margin = new System.Windows.Forms.Padding(3, 10, 17, 14);
            this._labelOptions.Name = "_labelOptions";
            this._labelOptions.PaddingLeft = 3;
            this._labelOptions.PaddingRight = 3;
            this._labelOptions.Size = new System.Drawing.Size(64, 20);
            this._labelOptions.TabIndex = 1;
            this._labelOptions.Tag = "options";
            this._labelOptions.Text = "Options";
            this._labelOptions.Visible = false;
            this._labelOptions.Click += new System.EventHandler(this.LabelClick);
            this._labelOptions.MouseEnter += new System.EventHandler(this.LabelMouseEnter);
            this._labelOptions.MouseLeave += new System.EventHandler(this.LabelMouseLeave);
            // 
            // panel1
            // 
            this._tableLayoutPanel.SetColumnSpan(this.panel1, 12);
            this.panel1.Controls.Add(this._tableLayoutPanelPlugins);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 43);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1000, 24);
            this.panel1.TabIndex = 6;
            // 
            // _tableLayoutPanelPlugins
            // 
            this._tableLayoutPanelPlugins.ColumnCount = 1;
            this._tableLayoutPanelPlugins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanelPlugins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanelPlugins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanelPlugins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanelPlugins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanelPlugins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanelPlugins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanelPlugins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanelPlugins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanelPlugins.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanelPlugins.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanelPlugins.Margin = new System.Windows.Forms.Padding(0);
            this._tableLayoutPanelPlugins.Name = "_tableLayoutPanelPlugins";
            this._tableLayoutPanelPlugins.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._tableLayoutPanelPlugins.RowCount = 1;
            this._tableLayoutPanelPlugins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanelPlugins.Size = new System.Drawing.Size(1000, 24);
            this._tableLayoutPanelPlugins.TabIndex = 0;
            // 
            // _labelHelp
            // 
            this._labelHelp.AutoSize = true;
            this._labelHelp.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this._labelHelp.BackgroundStyle.BorderBottomWidth = 1;
            this._labelHelp.BackgroundStyle.BorderColor = System.Drawing.Color.AntiqueWhite;
            this._labelHelp.ContextMenuStrip = this._contextMenuStripHelp;
            this._labelHelp.Cursor = System.Windows.Forms.Cursors.Default;
            this._labelHelp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelHelp.ForeColor = System.Drawing.Color.White;
            this._labelHelp.Location = new System.Drawing.Point(880, 10);
            this._labelHelp.Margin = new System.Windows.Forms.Padding(18, 10, 17, 14);
            this._labelHelp.Name = "_labelHelp";
            this._labelHelp.PaddingLeft = 3;
            this._labelHelp.Size = new System.Drawing.Size(38, 20);
            this._labelHelp.TabIndex = 1;
            this._labelHelp.Tag = "help";
            this._labelHelp.Text = "Help";
            this._labelHelp.Visible = false;
            this._labelHelp.Click += new System.EventHandler(this.LabelClick);
            this._labelHelp.MouseEnter += new System.EventHandler(this.LabelMouseEnter);
            this._labelHelp.MouseLeave += new System.EventHandler(this.LabelMouseLeave);
            // 
            // _contextMenuStripHelp
            // 
            this._contextMenuStripHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuItemHelp,
            this._menuItemManual,
            this._menuItemRValueWhitePaper,
            this.toolStripMenuItem2,
            this._menuItemUserFeedback,
            this.manualToolStripMenuItem,
            this._menuItemRegister,
            this._menuItemShowLicenseInfo,
            this.toolStripMenuItem1,
            this._menuItemAbout});
            this._contextMenuStripHelp.Name = "_contextMenuStripHelp";
            this._contextMenuStripHelp.Size = new System.Drawing.Size(209, 176);
            // 
            // _menuItemHelp
            // 
            this._menuItemHelp.Name = "_menuItemHelp";
            this._menuItemHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this._menuItemHelp.Size = new System.Drawing.Size(208, 22);
            this._menuItemHelp.Text = "VALVOBEX BuildIR Help";
            this._menuItemHelp.Click += new System.EventHandler(this._menuItemHelp_Click);
            // 
            // _menuItemManual
            // 
            this._menuItemManual.Name = "_menuItemManual";
            this._menuItemManual.Size = new System.Drawing.Size(208, 22);
            this._menuItemManual.Text = "VALVOBEX BuildIR Manual";
            this._menuItemManual.Click += new System.EventHandler(this._menuItemManual_Click);
            // 
            // _menuItemRValueWhitePaper
            // 
            this._menuItemRValueWhitePaper.Name = "_menuItemRValueWhitePaper";
            this._menuItemRValueWhitePaper.Size = new System.Drawing.Size(208, 22);
            this._menuItemRValueWhitePaper.Text = "Whitepaper on R-values";
            this._menuItemRValueWhitePaper.Click += new System.EventHandler(this._menuItemRValueWhitePaper_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(205, 6);
            // 
            // _menuItemUserFeedback
            // 
            this._menuItemUserFeedback.Name = "_menuItemUserFeedback";
            this._menuItemUserFeedback.Size = new System.Drawing.Size(208, 22);
            this._menuItemUserFeedback.Text = "User Feedback...";
            this._menuItemUserFeedback.Click += new System.EventHandler(this._menuItemUserFeedback_Click);
            // 
            // manualToolStripMenuItem
            // 
            this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
            this.manualToolStripMenuItem.Size = new System.Drawing.Size(205, 6);
            // 
            // _menuItemRegister
            // 
            this._menuItemRegister.Name = "_menuItemRegister";
            this._menuItemRegister.Size = new System.Drawing.Size(208, 22);
            this._menuItemRegister.Text = "Register Product";
            this._menuItemRegister.Click += new System.EventHandler(this._menuItemRegister_Click);
            // 
            // _menuItemShowLicenseInfo
            // 
            this._menuItemShowLicenseInfo.Name = "_menuItemShowLicenseInfo";
            this._menuItemShowLicenseInfo.Size = new System.Drawing.Size(208, 22);
            this._menuItemShowLicenseInfo.Text = "Show license information";
            this._menuItemShowLicenseInfo.Click += new System.EventHandler(this._menuItemShowLicenseInfo_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(205, 6);
            // 
            // _menuItemAbout
            // 
            this._menuItemAbout.Name = "_menuItemAbout";
            this._menuItemAbout.Size = new System.Drawing.Size(208, 22);
            this._menuItemAbout.Text = "About VALVOBEX BuildIR";
            this._menuItemAbout.Click += new System.EventHandler(this._menuItemAbout_Click);
            // 
            // _labelExit
            // 
            this._labelExit.AutoSize = true;
            this._labelExit.BackColor = System.Drawing.Color.Transparent;
            this._labelExit.Cursor = System.Windows.Forms.Cursors.Default;
            this._labelExit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelExit.ForeColor = System.Drawing.Color.White;
            this._labelExit.Location = new System.Drawing.Point(953, 10);
            this._labelExit.Margin = new System.Windows.Forms.Padding(18, 10, 10, 14);
            this._labelExit.Name = "_labelExit";
            this._labelExit.PaddingLeft = 3;
            this._labelExit.PaddingRight = 3;
            this._labelExit.Size = new System.Drawing.Size(35, 20);
            this._labelExit.TabIndex = 1;
            this._labelExit.Tag = "exit";
            this._labelExit.Text = "Exit";
            this._labelExit.Click += new System.EventHandler(this.LabelClick);
            this._labelExit.MouseEnter += new System.EventHandler(this.LabelMouseEnter);
            this._labelExit.MouseLeave += new System.EventHandler(this.LabelMouseLeave);
            // 
            // MainToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MainToolbar";
            this.Size = new System.Drawing.Size(1000, 67);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this._contextMenuStripHelp.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
		private DevComponents.DotNetBar.LabelX _labelLibrary;
		private DevComponents.DotNetBar.LabelX _labelTools;
		private DevComponents.DotNetBar.LabelX _labelExit;
		private DevComponents.DotNetBar.LabelX _labelOptions;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelPlugins;
		private DevComponents.DotNetBar.LabelX _labelHelp;
        private System.Windows.Forms.ContextMenuStrip _contextMenuStripHelp;
		private System.Windows.Forms.ToolStripMenuItem _menuItemHelp;
		private System.Windows.Forms.ToolStripMenuItem _menuItemManual;
		private System.Windows.Forms.ToolStripSeparator manualToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _menuItemRegister;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem _menuItemAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem _menuItemUserFeedback;
        private System.Windows.Forms.ToolStripMenuItem _menuItemRValueWhitePaper;
        private System.Windows.Forms.ToolStripMenuItem _menuItemShowLicenseInfo;
		private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.LabelX _labelPipe1;
        private System.Windows.Forms.PictureBox pictureBox2;
	}
}
