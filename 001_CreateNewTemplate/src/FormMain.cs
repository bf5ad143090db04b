/*
 * A small fixed dialog that takes a template name and creates the template by copying a source
 * template into the template folder. OK, which is also the accept button, passes the trimmed name
 * to CreateTemplate. That method returns null on success or a localized message on failure. On a
 * message the dialog shows an error box and stays open; otherwise it closes with DialogResult.OK.
 * Cancel closes with DialogResult.Cancel. Texts come from PortalResourceManager, and the folder
 * and source path come from RegistryHelper.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CreateNewTemplate
{
  /// <summary>
  /// Asks for the new template's name and creates it as a copy of the installed source template.
  /// </summary>
  public class FormMain : Form
  {
    private TextBox textBoxName;
    private Button buttonOK;
    private Button buttonCancel;

    public FormMain()
    {
      textBoxName = new TextBox();
      textBoxName.SetBounds(12, 12, 296, 20);
      textBoxName.Text = PortalResourceManager.GetResourceString(PortalResourceManager.TemplateNameHere);
      // OK is enabled only while the trimmed name is non-empty. The handler is attached after the
      // text is set on the line above, so it does not run while buttonOK is still null, and OK
      // starts out enabled.
      textBoxName.TextChanged += delegate { buttonOK.Enabled = textBoxName.Text.Trim().Length > 0; };

      buttonOK = new Button();
      buttonOK.SetBounds(152, 44, 75, 23);
      buttonOK.Text = PortalResourceManager.GetResourceString(PortalResourceManager.ButtonOK, "OK");
      buttonOK.Click += new EventHandler(buttonOK_Click);

      buttonCancel = new Button();
      buttonCancel.SetBounds(233, 44, 75, 23);
      buttonCancel.Text = PortalResourceManager.GetResourceString(PortalResourceManager.ButtonCancel, "Cancel");
      buttonCancel.DialogResult = DialogResult.Cancel;
      buttonCancel.Click += delegate { Close(); };

      Controls.AddRange(new Control[] { textBoxName, buttonOK, buttonCancel });
      AcceptButton = buttonOK;
      CancelButton = buttonCancel;
      ClientSize = new Size(320, 79);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterScreen;
      Text = PortalResourceManager.GetResourceString(PortalResourceManager.NewTemplate);
      // Selecting the placeholder text means the first keystroke replaces it.
      textBoxName.SelectAll();
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      string error = CreateTemplate(textBoxName.Text.Trim());
      if (error != null)
      {
        MessageBox.Show(error, PortalResourceManager.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        // Returning here keeps the dialog open so the user can correct the name.
        return;
      }
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Copies the source template to the template folder under the given name; returns the
    /// message that refuses it, or null when the template was created.
    /// </summary>
    internal string CreateTemplate(string name)
    {
      // The name becomes part of a file name, so a name such as "a/b" is refused before any path
      // is built.
      if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
        return PortalResourceManager.GetResourceString(PortalResourceManager.ErrorIllegalChars);

      // For example, the name "Report" gives "<template folder>\Report.dotx".
      string target = Path.Combine(RegistryHelper.GetTemplateFolder(), name + ".dotx");
      if (File.Exists(target))
        return PortalResourceManager.GetResourceString(PortalResourceManager.TemplateAlreadyExist);

      string source = RegistryHelper.GetSourceTemplate();
      try
      {
        File.Copy(source, target);
      }
      catch
      {
        // Any failure of the copy, such as a missing source file or denied access, gives the
        // CannotOpen text with "%1" replaced by the source path.
        return PortalResourceManager.GetResourceString(PortalResourceManager.CannotOpen).Replace("%1", source);
      }
      return null;
    }
  }
}
