using System;
using System.Drawing;
using System.Windows.Forms;

namespace TaskPaneHost
{
    /// <summary>Shows the ZenraRex task pane as Word's add-in does: created, given its context, shown.</summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var pane = new ZenraRex.ZenraRex { Dock = DockStyle.Fill };
            pane.SetContext(ZenraRex.ZenraRex.TaskPaneContext.TpContextSearch);
            var host = new Form { Text = "Task pane", ClientSize = new Size(290, 820) };
            host.Controls.Add(pane);
            Application.Run(host);
        }
    }
}
