/*
 * Shows a caption with four buttons, and each button records its Result in UserResult and then
 * closes the window, so the caller reads UserResult once the window has closed.
 */
using System.Windows;

namespace ProWizard
{
    /// <summary>
    /// Interaction logic for OverwriteDialog.xaml
    /// </summary>
    public partial class OverwriteDialog : Window
    {
        public enum Result
        {
            /// <summary>
            /// Zero is the default of an unset Result field, so a window closed other than by the
            /// four buttons reports Undefined unless UserResult was set beforehand.
            /// </summary>
            Undefined = 0,
            Yes = 1,
            No = 2,
            YesToAll = 3,
            NoToAll = 4
        }

        private Result _result;

        public OverwriteDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes txtCaption's text directly, so it can be set before the window is
        /// shown.
        /// </summary>
        public string Caption
        {
            set
            {
                txtCaption.Text = value;
            }
            get
            {
                return txtCaption.Text;
            }
        }

        public Result UserResult
        {
            get { return _result; }
            set { _result = value; }
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Yes;
            // The result is stored before Close so that code reacting to the close already sees
            // Yes.
            this.Close();
        }

        private void btnYesToAll_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.YesToAll;
            this.Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.No;
            this.Close();
        }

        private void btnNoToAll_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.NoToAll;
            this.Close();
        }
    }
}
