using System.Drawing;
using System.Windows.Forms;

namespace Mosaik
{
    /// <summary>A small window with a running progress bar, shown while images are combined.</summary>
    public class MyProgressBar : Form
    {
        public MyProgressBar()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 40);
            ShowInTaskbar = false;
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill });
        }
    }
}
