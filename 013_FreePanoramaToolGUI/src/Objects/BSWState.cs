/*
 * Static helpers that show the open, save and ask-to-save dialogs for .bsw files and return the
 * user's choice to the caller.
 */
using ValvobexBSWObjects;
using System.Windows.Forms;
using FreePanoramaTool.GUI.Languages;
using FreePanoramaTool.GUI.Dialogs;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using Mosaik;

namespace FreePanoramaTool.GUI.Objects
{
	class BSWState
	{
		/// <summary>
		/// Private so the class is only used through its static methods.
		/// </summary>
		private BSWState()
		{
		}

		public static string AskForSaveFileName()
		{
			// Stays empty when the dialog is cancelled, so callers test for an empty string.
			string fileName = string.Empty;

			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.OverwritePrompt = true;
				dialog.AddExtension = true;
				dialog.AutoUpgradeEnabled = true;
				dialog.CheckPathExists = true;
				dialog.DefaultExt = ".bsw";
				dialog.Filter = ValvobexBSW_Resources.BSW_FILE_FILTER;
				dialog.ValidateNames = true;
				DialogResult dr = dialog.ShowDialog();

				if (dr == DialogResult.OK)
					fileName = dialog.FileName;
			}
			return fileName;
		}

		public static string AskForOpenName()
		{
			string fileName = string.Empty;

			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.AddExtension = true;
				dialog.AutoUpgradeEnabled = true;
				dialog.CheckPathExists = true;
				dialog.DefaultExt = ".bsw";
				dialog.Filter = ValvobexBSW_Resources.BSW_FILE_FILTER;
				dialog.ValidateNames = true;
				DialogResult dr = dialog.ShowDialog();

				if (dr == DialogResult.OK)
					fileName = dialog.FileName;
			}
			return fileName;
		}

		/// <summary>
		/// The result is read after ShowDialog returns and before the using block disposes the
		/// form.
		/// </summary>
		public static SaveFileForm.SaveFileFormResult AskIfSave()
		{
			using (SaveFileForm dialog = new SaveFileForm())
			{
				dialog.ShowDialog();
				return dialog.FormResult;
			}
		}
	}
}
