/*
 * Builds a resizable dialog in code, with the system information list filling it above a bottom
 * button panel. Copy puts the text from the list view's ToString on the clipboard. OK closes the
 * dialog through its DialogResult, and both Enter and Esc map to it.
 */
using System;
using System.Windows.Forms;
using PortalControlLibrary;

namespace AlriLio
{
    /// <summary>
    /// The portal's System Information dialog: the system details list, with a button that copies
    /// them as text for a support request.
    /// </summary>
    public class FormSysInfo : Form
    {
        private SysInfoListView sysInfoListView;
        private Button buttonCopy;
        private Button buttonClose;

        public FormSysInfo()
        {
            sysInfoListView = new SysInfoListView();
            sysInfoListView.Dock = DockStyle.Fill;

            buttonCopy = new Button();
            // Unlike the other texts, this caption is fixed and not taken from
            // PortalResourceManager.
            buttonCopy.Text = "Copy";
            buttonCopy.Dock = DockStyle.Left;
            buttonCopy.Click += new EventHandler(buttonCopy_Click);

            buttonClose = new Button();
            buttonClose.Text = PortalResourceManager.GetResourceString(PortalResourceManager.ButtonOK, "OK");
            buttonClose.Dock = DockStyle.Right;
            buttonClose.DialogResult = DialogResult.OK;

            Panel panelButtons = new Panel();
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Height = 30;
            panelButtons.Padding = new Padding(4);
            panelButtons.Controls.Add(buttonCopy);
            panelButtons.Controls.Add(buttonClose);

            // The order matters for docking. The control added last docks first, so the bottom
            // panel claims its strip and the filling list takes the rest. In the reverse order the
            // list would cover the panel.
            Controls.Add(sysInfoListView);
            Controls.Add(panelButtons);
            AcceptButton = buttonClose;
            CancelButton = buttonClose;
            Text = PortalResourceManager.GetResourceString(PortalResourceManager.ButtonSystemInfo, "System Information");
            ClientSize = new System.Drawing.Size(520, 480);
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(sysInfoListView.ToString());
        }
    }
}
