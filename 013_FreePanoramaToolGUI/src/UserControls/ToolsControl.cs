/*
 * Hosts a plugin's interface in the top panel and a file browser in a fixed-height bottom strip,
 * with a splitter between them. SetFileViewControl installs the browser, and ShowPlugin replaces
 * the top content each time it is called.
 */
using System.Windows.Forms;
using FreePanoramaTool.GUI.Properties;
using DevComponents.DotNetBar.Metro;
using ValvobexBSWObjects;
using System.Timers;
using DevComponents.DotNetBar;
using System.Drawing;


namespace FreePanoramaTool.GUI.UserControls
{
    public class ToolsControl : UserControl
    {
        FileViewControl _fileViewControl;

        private System.ComponentModel.IContainer components;
        private Panel _panelTop;
        private Panel _panelBottom;
        private ExpandableSplitter expandableSplitter1;

        public ToolsControl()
        {
            InitializeComponent();
            // Equal minimum and maximum heights pin the bottom strip at 150 pixels, while the zero
            // width leaves its width free for docking to stretch.
            _panelBottom.MaximumSize = new System.Drawing.Size(0, 150);
            _panelBottom.MinimumSize = new System.Drawing.Size(0, 150);
            _panelBottom.Size = new System.Drawing.Size(676, 150);
            _panelBottom.BackColor = Color.FromArgb(214, 214, 214);
        }

        public void SetFileViewControl(FileViewControl fileViewControl)
        {
            _fileViewControl = fileViewControl;
            _fileViewControl.SetImageViewStyle(ViewStyleToolbar.ImageViewStyle.FilmStrip);
            _fileViewControl.FileView.ShowFolders = true;
            _fileViewControl.FileView.ShowSpecialFolders = true;
            _fileViewControl.Dock = DockStyle.Fill;
            _panelBottom.Controls.Add(_fileViewControl);
        }

        public void ShowPlugin(Plugin plugin)
        {
            if (plugin != null)
            {               
                _panelTop.Controls.Clear();
                Control control = plugin.Instance.MainInterface as Control;

                // A control named MainInterface disables the splitter; any other control, or an
                // interface that is not a Control, enables it. A null plugin leaves the content
                // and splitter untouched.
                if (control != null && string.Compare(control.Name, "MainInterface") == 0)
                {
                    expandableSplitter1.Enabled = false;
                }
                else
                {
                    expandableSplitter1.Enabled = true;
                }

                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                    // The plugin gets the saved language setting before its control is shown.
                    plugin.Instance.Language = Settings.Default.Language;
                    _panelTop.Controls.Add(control);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked controls added later are laid out first, so the bottom panel takes the bottom
        /// edge, the splitter sits above it and the top panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this._panelBottom = new Panel();
            this._panelTop = new Panel();
            this.expandableSplitter1 = new ExpandableSplitter();
            this.SuspendLayout();
            // 
            // _panelBottom
            // 
            this._panelBottom.Dock = DockStyle.Bottom;
            this._panelBottom.Location = new Point(0, 454);
            this._panelBottom.Name = "_panelBottom";
            this._panelBottom.Size = new System.Drawing.Size(676, 124);
            this._panelBottom.TabIndex = 1;
            // 
            // _panelTop
            // 
            this._panelTop.Dock = DockStyle.Fill;
            this._panelTop.Location = new Point(0, 0);
            this._panelTop.Name = "_panelTop";
            this._panelTop.Size = new System.Drawing.Size(676, 453);
            this._panelTop.TabIndex = 0;
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor = Color.FromArgb(107, 107, 107);
            this.expandableSplitter1.BackColor2 = Color.FromArgb(140, 140, 150);
            this.expandableSplitter1.BackColor2SchemePart = eColorSchemePart.None;
            this.expandableSplitter1.BackColorSchemePart = eColorSchemePart.None;
            this.expandableSplitter1.Dock = DockStyle.Bottom;
            this.expandableSplitter1.ExpandFillColor = Color.FromArgb(0, 45, 150);
            this.expandableSplitter1.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = SystemColors.ControlText;
            this.expandableSplitter1.ExpandLineColorSchemePart = eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = SystemColors.ControlText;
            this.expandableSplitter1.GripDarkColorSchemePart = eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = Color.FromArgb(223, 237, 254);
            this.expandableSplitter1.GripLightColorSchemePart = eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = Color.FromArgb(254, 142, 75);
            this.expandableSplitter1.HotBackColor2 = Color.FromArgb(255, 207, 139);
            this.expandableSplitter1.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = Color.FromArgb(0, 45, 150);
            this.expandableSplitter1.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = SystemColors.ControlText;
            this.expandableSplitter1.HotExpandLineColorSchemePart = eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = Color.FromArgb(0, 45, 150);
            this.expandableSplitter1.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = Color.FromArgb(223, 237, 254);
            this.expandableSplitter1.HotGripLightColorSchemePart = eColorSchemePart.BarBackground;
            this.expandableSplitter1.Location = new Point(0, 453);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(676, 1);
            this.expandableSplitter1.TabIndex = 2;
            this.expandableSplitter1.TabStop = false;
            // 
            // ToolsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DarkGray;
            this.Controls.Add(this._panelTop);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this._panelBottom);
            this.Margin = new Padding(0);
            this.Name = "ToolsControl";
            this.Size = new System.Drawing.Size(676, 578);
            this.ResumeLayout(false);
        }
    }
}
