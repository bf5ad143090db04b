using System.Windows;
using System.Windows.Controls;

namespace Mosaik
{
    /// <summary>
    /// Interaction logic for ThumbNailViewer.xaml
    /// </summary>
    public partial class ThumbNailViewer : UserControl
    {
        /// <summary>
        /// Thumbnails go into the WrapPanel wpThumbNailView declared in the XAML.
        /// </summary>
        public ThumbNailViewer()
        {
            // Must run first, or wpThumbNailView is still null.
            InitializeComponent();
        }
    }
}
