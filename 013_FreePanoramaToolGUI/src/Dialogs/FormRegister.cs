/*
 * Shows a registration prompt whose underlined label opens the registration web page in the
 * default browser and then closes the form. Every way of closing raises FormClosing, which writes
 * 1 to the Registered value under a per-user registry key if the checkbox is ticked. The static
 * IsRegistered reads that value back and returns true only for an integer 1. Registry errors are
 * silently swallowed on both the read and write paths.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using log4net;
using Microsoft.Win32;

namespace FreePanoramaTool.GUI.Dialogs
{
    public class FormRegister : Office2007Form
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Subkey path under HKEY_CURRENT_USER, shared by SetRegistryKey and IsRegistered.
        /// </summary>
        private const string REGKEY_THERMACAM_BSW = @"SOFTWARE\VALVOBEX Systems\PanoramaTool";
        private const string REGKEY_REGISTERED = @"Registered";

        private DevComponents.DotNetBar.Controls.CheckBoxX _checkBoxDoNotShowThisAgain;
        private ButtonX _buttonClose;
        private DevComponents.DotNetBar.LabelX _labelRegsiterHeader;
        private DevComponents.DotNetBar.LabelX _labelRegister;
        private System.ComponentModel.IContainer components;

        public FormRegister()
        {
            InitializeComponent();
            // Must follow InitializeComponent because the button has to exist; it replaces the
            // designer text "Close" with the localized string.
            LoadResourceStrings();

             DevComponents.DotNetBar.RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this, DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Black);
        }

        #region Private methods

        private void LoadResourceStrings()
        {
            _buttonClose.Text = Languages.ValvobexBSW_Resources.BUTTON_CLOSE;
        }

        private void RegisterApplication()
        {
            try
            {
                // Passing a URL to Process.Start lets the shell open it with the default handler;
                // if that fails, the error is logged and the dialog still closes.
                Process.Start("http://www.registration.example/registration/");
            }
            catch (Exception ex)
            {
                _log.Error("Cannot navigate to registration.example", ex);
            }

            // Closing raises FormClosing, so the checkbox state is saved on this path too.
            this.Close();
        }

        #endregion

        #region Event handling

        private void _labelRegister_Click(object sender, EventArgs e)
        {
            RegisterApplication();
        }

        private void FormRegister_FormClosing(object sender, FormClosingEventArgs e)
        {
            // An unticked box writes nothing, so any stored value is left as it was.
            if (_checkBoxDoNotShowThisAgain.Checked)
            {
                SetRegistryKey(true);
            }
        }

        #endregion

        #region Registry methods

        static void SetRegistryKey(bool registered)
        {
            try
            {
                // OpenSubKey returns null when the key is absent; the key is not created, so
                // nothing is stored in that case.
                RegistryKey registryKeyThermaCAM = Registry.CurrentUser.OpenSubKey(REGKEY_THERMACAM_BSW, true);
                if (registryKeyThermaCAM != null)
                {
                    if (registered)
                    {
                        registryKeyThermaCAM.SetValue(REGKEY_REGISTERED, 1);
                    }
                    else
                    {
                        registryKeyThermaCAM.SetValue(REGKEY_REGISTERED, 0);
                    }
                }
            }
            catch
            {
            }
        }

        public static bool IsRegistered()
        {
            bool registered = false;
            try
            {
                RegistryKey registryKeyThermaCAM = Registry.CurrentUser.OpenSubKey(REGKEY_THERMACAM_BSW, true);
                if (registryKeyThermaCAM != null)
                {
                    // A missing value makes GetValue return null, so the unboxing cast throws; a
                    // non-integer value throws too, and both cases fall through to false.
                    int registeredValue = (int) registryKeyThermaCAM.GetValue(REGKEY_REGISTERED);
                    if (registeredValue == 1)
                    {
                        registered = true;
                    }
                }
            }
            catch
            {
            }

            return registered;
        }

        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// CancelButton and DialogResult.Cancel let Escape or the Close button dismiss the form,
        /// and both routes still pass through FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            this._checkBoxDoNotShowThisAgain = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this._buttonClose = new DevComponents.DotNetBar.ButtonX();
            this._labelRegsiterHeader = new DevComponents.DotNetBar.LabelX();
            this._labelRegister = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // _checkBoxDoNotShowThisAgain
            // 
            this._checkBoxDoNotShowThisAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._checkBoxDoNotShowThisAgain.Location = new System.Drawing.Point(12, 114);
            this._checkBoxDoNotShowThisAgain.Name = "_checkBoxDoNotShowThisAgain";
            this._checkBoxDoNotShowThisAgain.Size = new System.Drawing.Size(290, 23);
            this._checkBoxDoNotShowThisAgain.TabIndex = 1;
            this._checkBoxDoNotShowThisAgain.Text = "Do not show this dialog again";
            this._checkBoxDoNotShowThisAgain.TextColor = System.Drawing.Color.WhiteSmoke;
            // 
            // _buttonClose
            // 
            this._buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonClose.AutoSize = true;
            this._buttonClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this._buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonClose.Location = new System.Drawing.Point(390, 114);
            this._buttonClose.Name = "_buttonClose";
            this._buttonClose.Size = new System.Drawing.Size(75, 23);
            this._buttonClose.TabIndex = 2;
            this._buttonClose.Text = "Close";
            // 
            // _labelRegsiterHeader
            // 
            this._labelRegsiterHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this._labelRegsiterHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this._labelRegsiterHeader.ForeColor = System.Drawing.Color.WhiteSmoke;
            this._labelRegsiterHeader.Location = new System.Drawing.Point(0, 0);
            this._labelRegsiterHeader.Name = "_labelRegsiterHeader";
            this._labelRegsiterHeader.Size = new System.Drawing.Size(477, 38);
            this._labelRegsiterHeader.TabIndex = 3;
            this._labelRegsiterHeader.Text = "Register your copy of PanoramaTool";
            this._labelRegsiterHeader.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // _labelRegister
            // 
            this._labelRegister.Cursor = System.Windows.Forms.Cursors.Hand;
            this._labelRegister.Dock = System.Windows.Forms.DockStyle.Top;
            this._labelRegister.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelRegister.ForeColor = System.Drawing.Color.WhiteSmoke;
            this._labelRegister.Location = new System.Drawing.Point(0, 38);
            this._labelRegister.Name = "_labelRegister";
            this._labelRegister.Size = new System.Drawing.Size(477, 23);
            this._labelRegister.TabIndex = 0;
            this._labelRegister.Text = "Click here to navigate to the registration site";
            this._labelRegister.TextAlignment = System.Drawing.StringAlignment.Center;
            this._labelRegister.Click += new System.EventHandler(this._labelRegister_Click);
            // 
            // FormRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonClose;
            this.ClientSize = new System.Drawing.Size(477, 147);
            this.Controls.Add(this._labelRegister);
            this.Controls.Add(this._labelRegsiterHeader);
            this.Controls.Add(this._buttonClose);
            this.Controls.Add(this._checkBoxDoNotShowThisAgain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRegister";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Register";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRegister_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
