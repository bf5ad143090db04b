/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout.
 */
namespace ProWizard.Controls {
    using System.Windows.Controls;
    
    
    /// <summary>
    /// PrepareReport
    /// </summary>
    public partial class PrepareReport : UserControl {
        public PrepareReport() {
            InitializeComponent();
        }
    }
}
