/*
 * Message dialog whose outcome is read from UserResult after it closes. The Yes, No and OK
 * handlers record their result and set _resultChosenByButton before closing, and the Closing
 * handler turns every other close into Cancel. The Cancel handler also saves settings, runs the
 * printer cleanup and closes the owner window. Only the parameterless constructor subscribes the
 * OK click and Closing handlers in code.
 */
using System.Windows;
using System.Windows.Controls;
using NewReport.Properties;
using WizardClassLibrary;


namespace ProWizard.Controls
{
    /// <summary>
    /// Interaction logic for DisplayMessage.xaml
    /// </summary>
    public partial class DisplayMessage : Window
    {
        /// <summary>
        /// Used as the dialog's result codes; the parameterized constructor checks only OK and Yes
        /// to pick which buttons to show.
        /// </summary>
        public enum MessageBoxButtons
        {
            OK = 0,
            OKCancel,
            AbortRetryIgnore,
            No,
            Yes,
            Cancel
        }

        /// <summary>
        /// Several names share one value, e.g. Hand, Stop and Error are all 0x10, so ToString on
        /// such a value returns one of the aliases without .NET defining which.
        /// </summary>
        public enum MessageBoxIcon
        {
            None = 0,
            Hand = 0x10,
            Stop = 0x10,
            Error = 0x10,
            Question = 0x20,
            Exclamation = 0x30,
            Warning = 0x30,
            Asterisk = 0x40,
            Information = 0x40
        }

        /// <summary>
        /// Backing field of UserResult; it holds OK, value 0, until something sets it.
        /// </summary>
        public MessageBoxButtons _result;

        private bool _resultChosenByButton;

        public MessageBoxButtons UserResult
        {
            get { return _result; }
            set { _result = value; }
        }

        public string DisplayString { get; set; }

        public DisplayMessage()
        {
            InitializeComponent();
            this.buttonOK.Click += buttonOK_Click;
            // Any close, including the button handlers' own Close calls, passes through this
            // handler; it records Cancel only when no button has already chosen a result.
            this.Closing += DisplayMessage_Closing;
        }

        private void DisplayMessage_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!_resultChosenByButton)
            {
                UserResult = MessageBoxButtons.Cancel;
            }
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            UserResult = MessageBoxButtons.OK;
            _resultChosenByButton = true;
            this.Close();
        }

        public DisplayMessage(string msg, string title, MessageBoxButtons isOK, MessageBoxIcon message)
        {
            InitializeComponent();
            displayMessage.Text = msg;

            // OK shows OK and Cancel, Yes shows Yes, No and Cancel; any other value leaves the
            // button visibility set in the XAML.
            if (isOK == MessageBoxButtons.OK)
            {
                this.buttonYes.Visibility = Visibility.Hidden;
                this.buttonNO.Visibility = Visibility.Hidden;
                this.buttonOK.Visibility = Visibility.Visible;
                this.buttonCancel.Visibility = Visibility.Visible;
            }

            else if (isOK == MessageBoxButtons.Yes)
            {
                this.buttonOK.Visibility = Visibility.Hidden;
                this.buttonYes.Visibility = Visibility.Visible;
                this.buttonNO.Visibility = Visibility.Visible;
                this.buttonCancel.Visibility = Visibility.Visible;
            }

            // The window title is the name of the icon value, not the text passed as title.
            DisplayWindow.Title = message.ToString();
        }

        private void buttonYes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            UserResult = MessageBoxButtons.Yes;
            _resultChosenByButton = true;
            Close();
        }

        private void buttonNO_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            UserResult = MessageBoxButtons.No;
            _resultChosenByButton = true;
            Close();
        }

        /// <summary>
        /// Cancel saves settings, runs the printer cleanup and closes the owner window before
        /// closing this dialog.
        /// </summary>
        private void buttonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // _resultChosenByButton is not set here, so the Closing handler also records Cancel,
            // which gives the same result.
            this.UserResult = MessageBoxButtons.Cancel;
            Settings.Default.Save();
            LoadBehavior.DeleteNeeviaPrinters();
            // Close the main window, the owner of this dialog.
            Window window = this.Owner;
            // The owner is closed before this dialog, after the settings have been saved and the
            // cleanup has run.
            if (window != null)
            {
                window.Close();
            }

            // Close this window.
            Close();

        }
    }
}
