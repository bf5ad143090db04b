/*
 * The language option dialog. It lists Localization.InstalledLanguages as CultureInfo objects
 * shown by NativeName and preselects the saved Settings.Default.Language. OK switches the current
 * thread's UI culture and saves the choice through Localization.SaveDefaultLanguage.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FreePanoramaTool.GUI.Languages;
using FreePanoramaTool.GUI.Properties;

namespace FreePanoramaTool.GUI.Dialogs
{
    /// <summary>Options: the language of the user interface, chosen from the installed ones.</summary>
    public class FormOptions : Office2007Form
    {
        private LabelX _labelHeader;
        private LabelX _labelLanguage;
        private ComboBox _comboLanguage;
        private ButtonX _buttonOK;
        private ButtonX _buttonCancel;

        public FormOptions()
        {
            InitializeComponent();
            Text = ValvobexBSW_Resources.FORM_OPTIONS_TITLE;
            _labelHeader.Text = ValvobexBSW_Resources.HEADER_CHANGELANGUAGE;
            _labelLanguage.Text = ValvobexBSW_Resources.LABEL_LANGUAGE;
            _buttonOK.Text = ValvobexBSW_Resources.BUTTON_OK;
            _buttonCancel.Text = ValvobexBSW_Resources.BUTTON_CANCEL;
            foreach (CultureInfo culture in Localization.InstalledLanguages)
                _comboLanguage.Items.Add(culture);
            _comboLanguage.DisplayMember = "NativeName";
            // The default setting "en-US" is mapped to "en" so that it can match an installed
            // culture of that name. With no match, FirstOrDefault gives null and nothing is
            // selected.
            string current = Settings.Default.Language == "en-US" ? "en" : Settings.Default.Language;
            _comboLanguage.SelectedItem = Localization.InstalledLanguages.FirstOrDefault(c => c.Name == current);
        }

        private void _buttonOK_Click(object sender, EventArgs e)
        {
            // When nothing is selected the cast gives null, and the dialog only closes without
            // changing anything.
            var culture = _comboLanguage.SelectedItem as CultureInfo;
            if (culture != null)
            {
                // This changes only the current thread's UI culture, so it affects resource texts
                // looked up afterwards on this thread.
                Thread.CurrentThread.CurrentUICulture = culture;
                Localization.SaveDefaultLanguage(culture.Name);
            }
            Close();
        }

        private void InitializeComponent()
        {
            this._labelHeader = new LabelX();
            this._labelLanguage = new LabelX();
            this._comboLanguage = new ComboBox();
            this._buttonOK = new ButtonX();
            this._buttonCancel = new ButtonX();
            this.SuspendLayout();
            this._labelHeader.Font = new Font("Arial", 10F, FontStyle.Bold);
            this._labelHeader.Location = new Point(12, 12);
            this._labelHeader.Size = new Size(300, 20);
            this._labelLanguage.Location = new Point(12, 44);
            this._labelLanguage.Size = new Size(90, 20);
            this._comboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboLanguage.Location = new Point(110, 42);
            this._comboLanguage.Size = new Size(200, 21);
            this._buttonOK.Location = new Point(154, 84);
            this._buttonOK.Size = new Size(75, 23);
            this._buttonOK.DialogResult = DialogResult.OK;
            this._buttonOK.Click += new EventHandler(this._buttonOK_Click);
            this._buttonCancel.Location = new Point(235, 84);
            this._buttonCancel.Size = new Size(75, 23);
            this._buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this._buttonOK;
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new Size(324, 120);
            this.Controls.AddRange(new Control[] { this._labelHeader, this._labelLanguage, this._comboLanguage, this._buttonOK, this._buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptions";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
