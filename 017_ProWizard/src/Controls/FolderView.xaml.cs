using System.Windows.Controls;

namespace ProWizard.Controls
{
    /// <summary>
    /// Interaction logic for FolderView.xaml
    /// </summary>
    public partial class FolderView : UserControl
    {
        public FolderView()
        {
            // Named elements such as rect and arrowPath stay null until this runs.
            InitializeComponent();
        }
    }
}
