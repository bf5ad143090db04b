/*
 * Shows a message box built as its own modal form, so that button captions come from a per-result
 * table that LoadResourceStrings can overwrite. Show lays out an optional system icon, the text
 * wrapped at 400 pixels and a row of buttons, each closing the form with its DialogResult. The
 * table is static and shared by every caller, so loading a language changes every box shown after
 * it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ValvobexBSWObjects
{
    /// <summary>
    /// A message box whose buttons speak the program's language: LoadResourceStrings reads the
    /// captions (BUTTON_OK, BUTTON_CANCEL, BUTTON_YES, BUTTON_NO, BUTTON_ABORT, BUTTON_RETRY,
    /// BUTTON_IGNORE) from the program's resources.
    /// </summary>
    public static class MessageBoxEx
    {
        /// <summary>
        /// English defaults that stay in use for any result whose resource is missing or empty.
        /// </summary>
        private static readonly Dictionary<DialogResult, string> Captions = new Dictionary<DialogResult, string>
        {
            { DialogResult.OK, "OK" }, { DialogResult.Cancel, "Cancel" }, { DialogResult.Yes, "Yes" },
            { DialogResult.No, "No" }, { DialogResult.Abort, "Abort" }, { DialogResult.Retry, "Retry" },
            { DialogResult.Ignore, "Ignore" },
        };

        public static void LoadResourceStrings(ResourceManager resourceManager, CultureInfo culture)
        {
            // Enumerating a copy of the keys lets the loop assign into Captions.
            foreach (DialogResult result in new List<DialogResult>(Captions.Keys))
            {
                // For example, DialogResult.Retry looks up BUTTON_RETRY.
                string text = resourceManager.GetString("BUTTON_" + result.ToString().ToUpperInvariant(), culture);
                if (!string.IsNullOrEmpty(text))
                    Captions[result] = text;
            }
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, ShowInTaskbar = false })
            {
                var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
                Icon systemIcon = IconOf(icon);
                if (systemIcon != null)
                    layout.Controls.Add(new PictureBox { Image = systemIcon.ToBitmap(), Size = new Size(32, 32) }, 0, 0);
                layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(400, 0), Margin = new Padding(8) }, 1, 0);
                // Right-to-left flow puts the first button added at the right edge.
                var row = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
                foreach (DialogResult result in ResultsOf(buttons))
                {
                    var button = new Button { Text = Captions[result], DialogResult = result };
                    row.Controls.Add(button);
                    // Escape returns the result of this button. With YesNoCancel, Cancel is added
                    // before No, so No is set last and Escape returns No. AbortRetryIgnore gets no
                    // cancel button.
                    if (result == DialogResult.Cancel || result == DialogResult.No || buttons == MessageBoxButtons.OK)
                        form.CancelButton = button;
                }
                layout.Controls.Add(row, 1, 1);
                form.Controls.Add(layout);
                return form.ShowDialog();
            }
        }

        private static IEnumerable<DialogResult> ResultsOf(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                // Listed from the right edge: [Cancel, OK] shows OK then Cancel from left to
                // right.
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.Cancel, DialogResult.OK };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Cancel, DialogResult.Retry };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
                default: return new[] { DialogResult.OK };
            }
        }

        /// <summary>
        /// Hand and Stop share Error's value, Exclamation shares Warning's and Asterisk shares
        /// Information's, so they map here too. None gives null and no picture box.
        /// </summary>
        private static Icon IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }
    }
}
