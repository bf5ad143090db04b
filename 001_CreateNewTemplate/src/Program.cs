using System;
using System.Windows.Forms;

namespace CreateNewTemplate
{
  static class Program
  {
    /// <summary>
    /// Started by the Report Center's Create Template tile: asks for a name and creates the new
    /// template in the user's template folder.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      PortalResourceManager.LoadLanguage();
      Application.Run(new FormMain());
    }
  }
}
