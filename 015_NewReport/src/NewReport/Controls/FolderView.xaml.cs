/*
 * Code-behind for a XAML user control that adds no behavior.
 */
using System.Windows.Controls;

namespace NewReport.Controls
{
    public partial class FileView : UserControl
    {
        public FileView()
        {
            // Loads the control's XAML markup and creates its named elements.
            InitializeComponent();
        }
    }
}
