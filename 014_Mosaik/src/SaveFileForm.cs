/*
 * A save / don't save / cancel prompt. The caller sets Question, which shows the text and resets
 * the result to Cancel, then shows the form and reads FormResult after it closes. Each button
 * handler records its choice and closes the form. Closing by any other path keeps Cancel.
 * LanguageChanged can be called at any time to relabel the three buttons from a resource manager.
 */
namespace Mosaik
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using System.Resources;
    using System.Globalization;

    /// <summary>
    /// Asks whether to save, not save or cancel.
    /// </summary>
    public class SaveFileForm : System.Windows.Forms.Form
    {
        public void LanguageChanged(string language, ResourceManager resourceManager)
        {
            // Culture and manager are stored before LoadResourceStrings, because GetResourceString
            // reads both fields.
            this.language = language;
            _ci = new CultureInfo(this.language);
            this.resourceManager = resourceManager;
            this.LoadResourceStrings();
        }

        private void LoadResourceStrings()
        {
            this._buttonSave.Text = GetResourceString("BUTTON_SAVE_GRAPH", "&Save", this.resourceManager);
            this._buttonCancel.Text = GetResourceString("BUTTON_CANCEL", "&Cancel", this.resourceManager);
            this._buttonDontSave.Text = GetResourceString("BUTTON_DONT_SAVE", "&Don't Save", this.resourceManager);
        }

        /// <summary>
        /// Falls back to the English default only when the lookup throws, for example on a null
        /// manager or missing resources. A null returned by GetString is passed through as the
        /// button text.
        /// </summary>
        private string GetResourceString(string label, string defaultValue, ResourceManager resourceManager)
        {
            try
            {
                return resourceManager.GetString(label, _ci);
            }
            catch
            {
                return defaultValue;
            }

        }

        public enum SaveFileFormResult
        {
            Save,
            Cancel,
            DontSave
        }

        /// <summary>
        /// Meaningful once the form has closed; until a button is pressed it reads Cancel.
        /// </summary>
        public SaveFileFormResult FormResult
        {
            get { return _saveFileFormResult; }
        }
        #region Fields

        private System.Resources.ResourceManager resourceManager;
        private CultureInfo _ci;
        /// <summary>
        /// Holds Cancel, also after each new Question, until a button handler sets it.
        /// </summary>
        private SaveFileFormResult _saveFileFormResult = SaveFileFormResult.Cancel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only used to build _ci inside LanguageChanged. Until that call the button texts are the
        /// designer captions.
        /// </summary>
        private string language = "en-EN";

        #endregion

        public SaveFileForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public string Question
        {
            set
            {
                this._labelQuestion.Text = value;
                // Resetting here means a reused form never reports the previous prompt's answer.
                _saveFileFormResult = SaveFileFormResult.Cancel;
            }
        }

        #region Button events

        private void _buttonSave_Click(object sender, EventArgs e)
        {
            _saveFileFormResult = SaveFileFormResult.Save;
            // Store the choice before Close so FormResult is already set when the caller resumes.
            this.Close();
        }

        private void _buttonDontSave_Click_1(object sender, EventArgs e)
        {
            _saveFileFormResult = SaveFileFormResult.DontSave;
            this.Close();
        }

        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            _saveFileFormResult = SaveFileFormResult.Cancel;
            // Also reached by Escape, since the form's CancelButton is this button.
            this.Close();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this._buttonDontSave = new DevComponents.DotNetBar.ButtonX();
            this._buttonSave = new DevComponents.DotNetBar.ButtonX();
            this._labelQuestion = new DevComponents.DotNetBar.LabelX();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._buttonCancel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this._buttonDontSave, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._buttonSave, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._labelQuestion, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(448, 90);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _buttonCancel
            // 
            this._buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Location = new System.Drawing.Point(332, 59);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(108, 23);
            this._buttonCancel.TabIndex = 0;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
            // 
            // _buttonDontSave
            // 
            this._buttonDontSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonDontSave.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this._buttonDontSave.Location = new System.Drawing.Point(221, 59);
            this._buttonDontSave.Name = "_buttonDontSave";
            this._buttonDontSave.Size = new System.Drawing.Size(105, 23);
            this._buttonDontSave.TabIndex = 1;
            this._buttonDontSave.Text = "Don\'t Save";
            this._buttonDontSave.Click += new System.EventHandler(this._buttonDontSave_Click_1);
            // 
            // _buttonSave
            // 
            this._buttonSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonSave.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this._buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._buttonSave.Location = new System.Drawing.Point(110, 59);
            this._buttonSave.Name = "_buttonSave";
            this._buttonSave.Size = new System.Drawing.Size(105, 23);
            this._buttonSave.TabIndex = 2;
            this._buttonSave.Text = "Save";
            this._buttonSave.Click += new System.EventHandler(this._buttonSave_Click);
            // 
            // _labelQuestion
            // 
            this.tableLayoutPanel1.SetColumnSpan(this._labelQuestion, 4);
            this._labelQuestion.Dock = System.Windows.Forms.DockStyle.Fill;
            this._labelQuestion.ForeColor = System.Drawing.SystemColors.ControlText;
            this._labelQuestion.Location = new System.Drawing.Point(8, 8);
            this._labelQuestion.Name = "_labelQuestion";
            this._labelQuestion.Size = new System.Drawing.Size(432, 45);
            this._labelQuestion.TabIndex = 3;
            this._labelQuestion.Text = "labelX1";
            this._labelQuestion.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this._labelQuestion.WordWrap = true;
            // 
            // SaveFileForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new System.Drawing.Size(448, 90);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveFileForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Globex Panorama Tool";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion    
        /// <summary>
        /// Row 0 holds the question label spanning all four columns. Row 1 holds Save, Don't Save
        /// and Cancel in columns 1 to 3, behind a stretching empty column 0.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ButtonX _buttonCancel;
        private ButtonX _buttonDontSave;
        private ButtonX _buttonSave;
        private DevComponents.DotNetBar.LabelX _labelQuestion;

    }
}
