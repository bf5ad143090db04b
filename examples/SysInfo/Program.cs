using System;
using System.Windows.Forms;

namespace SysInfo
{
    /// <summary>Does what the portal's System Information tile does: creates the dialog and shows it.</summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            new AlriLio.FormSysInfo().ShowDialog();
        }
    }
}
