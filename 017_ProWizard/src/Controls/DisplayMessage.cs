using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ProWizard.Controls
{
    /// <summary>
    /// A return close Window. Specialized for pop up Windows with 
    /// standard 'Button Sets', i.e. 'OK', 'YesNo' etc 
    /// </summary>
    public partial class DisplayMessage : ProWizard.Objects.PopupWindow
    {
  
        /// <summary>
        /// Part A: Standart implementation of a dialog with access to the button pressed 
        /// </summary>
        #region Dialog with button status, i.e. 'Yes' or "No"

        // User result of the messageBox
        public enum Result
        {
            /// <summary>
            /// Undefined is the value before any button or the close box has set a result.
            /// </summary>
            Undefined = 0,
            Yes = 1,
            No = 2,
            OK = 3,
            Cancel = 4,
            Abort = 5,
            Retry = 6,
            Ignore = 7
        }

        /// <summary>
        /// Enumeration to determine the button set
        /// </summary>
        public enum MessageBoxButtons
        {
            // Copy Win32 version in order to avoid the MessageBox dependence
            OK = 0x0,
            /// <summary>
            /// These values follow the Win32 MessageBox button codes.
            /// </summary>
            OKCancel = 0x1,
            AbortRetryIgnore = 0x2,
            YesNoCancel = 0x3,
            YesNo = 0x4,
            Cancel = 0x5,
        }

        /// <summary>
        /// Enumeration to determine the message box icon
        /// </summary>
        public enum MessageBoxIcon
        {
            // Copy Win32 version in order to avoid the MessageBox dependence
            // If conflict exists then use the 'Win32' version
            None = 0x00,
            /// <summary>
            /// Several names share one value, as in Win32, so ToString on such a value returns only
            /// one of the names.
            /// </summary>
            Error = 0x10,
            Hand = 0x10,
            Stop = 0x10,
            Question = 0x20,
            Exclamation = 0x30,
            Warning = 0x30,
            Information = 0x40,
            Asterisk = 0x40,
        }

        private Result _result;

        /// <summary>
        /// Access to the result variable
        /// </summary>
        public Result UserResult
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// The message
        /// </summary>
        public string DisplayString { get; set; }

        /// <summary>
        /// The standard constructor
        /// </summary>
        public DisplayMessage()
        {
            InitializeComponent();
            // This handler runs together with the base OnClosing override, which cancels the close
            // and hides the window.
            this.Closing += DisplayMessage_Closing;
         }


        /// <summary>
        /// Allows for one processing step if user closes the Dialog with the 'x' symbol 
        /// </summary>
        void DisplayMessage_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing through the 'x' counts as Cancel. A result already set by a button is kept.
            if (UserResult == Result.Undefined)
            {
                UserResult = Result.Cancel;
            }
        }

        /// <summary>
        /// A more specialized constructor for simpler MessageBoxes
        /// </summary>
        /// <param name="msg">The Dialog's text message</param>
        /// <param name="title">The title of the dialog</param>
        /// <param name="isOK">Type of button set required</param>
        /// <param name="message">Message Icon type, i.e. ERROR or WARNING</param>
        public DisplayMessage(string msg, string title, MessageBoxButtons isOK, MessageBoxIcon message)
        {
            InitializeComponent();

            // Set the text message
            displayMessage.Text = msg;

            // Each case sets all seven buttons, so a set never depends on the visibility defaults
            // in the markup. A value outside the enum leaves the markup defaults, so every button
            // stays visible.
            switch (isOK)
            {
                // Set the various buttons
                case MessageBoxButtons.OK:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Visible;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.OKCancel:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Visible;
                    buttonCancel.Visibility = Visibility.Visible;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.AbortRetryIgnore:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Visible;
                    buttonRetry.Visibility = Visibility.Visible;
                    buttonIgnore.Visibility = Visibility.Visible;
                    break;

                case MessageBoxButtons.YesNoCancel:
                    buttonYes.Visibility = Visibility.Visible;
                    buttonNO.Visibility = Visibility.Visible;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Visible;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.YesNo:
                    buttonYes.Visibility = Visibility.Visible;
                    buttonNO.Visibility = Visibility.Visible;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.Cancel:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Visible;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;
            }

            // The window title shows the icon name, not the title argument; neither the title nor
            // the icon is used anywhere else.
            this.DisplayWindow.Title = message.ToString();
        }

        /// <summary>
        /// Event handlers for the dialogs. Here we set the result value based on the button pressed
        /// </summary>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // Every button sets UserResult before Close, so the result can be read after the
            // window is hidden.
            UserResult = Result.OK;
            Close();
        }
        private void buttonYes_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Yes;
            Close();
        }
        private void buttonNO_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.No;
            Close();
        }
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel is the only button that also saves the settings, removes the printers and
            // closes the host window.
            UserResult = Result.Cancel;
            // it's the cancel button pressed so, since we're exiting.
            // we need to save all the settings
            ProWizard.Properties.Settings.Default.Save();
            // delete any Neevia port we added
            WizardClassLibrary.LoadBehavior.DeleteNeeviaPrinters();
            // The owner is the host window, which is closed before the dialog.
            Window owerWindow = this.Owner;
            if (owerWindow != null)
            {
                owerWindow.Close();
            }
            Close();
        }
        private void buttonAbort_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Abort;
            Close();
        }
        private void buttonRetry_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Retry;
            Close();
        }
        private void buttonIgnore_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Ignore;
            Close();
        }

        #endregion

    }
}
