/*
 * The About dialog. InitializeComponent builds the fixed layout, then the constructor fills in
 * localized texts. The version comes from the executing assembly. Each plugin in
 * pluginServices.AvailablePlugins adds one row with its name, version, author and description.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FreePanoramaTool.GUI.Languages;
using FreePanoramaTool.GUI.Utilities;

namespace FreePanoramaTool.GUI.Dialogs
{
    /// <summary>About: the program's name and version and the installed plug-ins.</summary>
    public class FormAbout : Office2007Form
    {
        private LabelX _labelApplication;
        private LabelX _labelPlugins;
        private ListView _listPlugins;
        private ButtonX _buttonClose;

        public FormAbout(PluginServices pluginServices)
        {
            InitializeComponent();
            Text = ValvobexBSW_Resources.HEADER_ABOUT;
            // Version prints in four parts, such as 1.2.0.0.
            _labelApplication.Text = Localization.ApplicationName + "  " + ValvobexBSW_Resources.LABEL_VERSION + " " + Assembly.GetExecutingAssembly().GetName().Version;
            _labelPlugins.Text = ValvobexBSW_Resources.LABEL_INSTALLED_PLUGINS;
            _buttonClose.Text = ValvobexBSW_Resources.BUTTON_CLOSE;
            _listPlugins.Columns.Add(ValvobexBSW_Resources.HEADER_NAME, 120);
            _listPlugins.Columns.Add(ValvobexBSW_Resources.HEADER_VERSION, 60);
            _listPlugins.Columns.Add(ValvobexBSW_Resources.HEADER_AUTHOR, 120);
            _listPlugins.Columns.Add(ValvobexBSW_Resources.HEADER_DESCRIPTION, 260);
            // The subitems follow the order of the four columns added above, so each value lands
            // under its header.
            foreach (Plugin plugin in pluginServices.AvailablePlugins)
                _listPlugins.Items.Add(new ListViewItem(new[] { plugin.Instance.Name, plugin.Instance.Version, plugin.Instance.Author, plugin.Instance.Description }));
        }

        /// <summary>
        /// The close button carries DialogResult.OK, which closes the dialog when it is shown
        /// modally; Enter and Esc both map to it.
        /// </summary>
        private void InitializeComponent()
        {
            this._labelApplication = new LabelX();
            this._labelPlugins = new LabelX();
            this._listPlugins = new ListView();
            this._buttonClose = new ButtonX();
            this.SuspendLayout();
            this._labelApplication.Font = new Font("Arial", 10F, FontStyle.Bold);
            this._labelApplication.Location = new Point(12, 12);
            this._labelApplication.Size = new Size(560, 20);
            this._labelPlugins.Location = new Point(12, 44);
            this._labelPlugins.Size = new Size(560, 20);
            this._listPlugins.Location = new Point(12, 66);
            this._listPlugins.Size = new Size(566, 150);
            this._listPlugins.View = View.Details;
            this._listPlugins.FullRowSelect = true;
            this._buttonClose.DialogResult = DialogResult.OK;
            this._buttonClose.Location = new Point(503, 226);
            this._buttonClose.Size = new Size(75, 23);
            this.AcceptButton = this._buttonClose;
            this.CancelButton = this._buttonClose;
            this.ClientSize = new Size(590, 260);
            this.Controls.AddRange(new Control[] { this._labelApplication, this._labelPlugins, this._listPlugins, this._buttonClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
