/*
 * Code-behind for a WPF control whose content comes from its XAML markup, with a method callers
 * use to hide it.
 */
using System.Windows;
using System.Windows.Controls;

namespace NewReport.Controls
{
    /// <summary>
    /// Interaction logic for PrepareReport.xaml
    /// </summary>
    public partial class PrepareReport
    {
        public PrepareReport()
        {
            // Builds the child elements declared in the XAML; named elements exist only after this
            // call.
            this.InitializeComponent();
            Loaded += PrepareReport_Loaded;
        }
 
        private void PrepareReport_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void Hide()
        {
          // Hidden keeps the control's layout space reserved, unlike Collapsed.
          Visibility = Visibility.Hidden;
        }
    }
}
