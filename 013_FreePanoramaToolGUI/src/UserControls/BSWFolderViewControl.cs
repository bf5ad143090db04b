using System;
using System.Windows.Forms;
using LogicNP.FolderViewControl;

namespace FreePanoramaTool.GUI.UserControls
{
    /// <summary>
    /// The folder view isn't stable when you use shellbrowse in Win7
    /// The following class is a bandaid
    /// </summary>
    public class BSWFolderViewControl : FolderView
    {
        /// <summary>
        /// Every exception from base message handling is swallowed here, so a failing message does
        /// not end the program.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception)
            { }
        }
    }
}
