/*
 * A modal message box built on PopupWindow: it shows a message and a title, reveals only the
 * buttons that match a MessageBoxButtons choice, and records the pressed button in UserResult.
 * Callers can build it through the four-argument constructor, or call Show on an instance, which
 * applies the same setup and then opens the window modally. Each setup resets UserResult to
 * Result.Undefined. Each button handler then stores its own Result and closes through ClosePopup,
 * so a caller blocked in ShowDialog reads the final UserResult once the call returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NewReport.Objects;
using NewReport.Enums;
using WizardClassLibrary;

namespace NewReport.Controls
{
    /// <summary>
    /// Interaction logic for MessagePopup.xaml
    /// </summary>
    public partial class MessagePopup : PopupWindow
    {
        /// <summary>
        /// Backing store for UserResult. Both setup paths reset it to Result.Undefined, and it
        /// changes only when a handler in this class assigns it.
        /// </summary>
        private Result _result;      
        public Result UserResult { get { return _result; } set { _result = value; } }
        public string DisplayString { get; set; }

        /// <summary>
        /// Loads the XAML-defined controls. The four-argument constructor chains here through
        /// this(), so every named button and text block exists before its Visibility or Text is
        /// set.
        /// </summary>
        public MessagePopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Configures the popup without showing it. Only isOK decides the button layout, and the
        /// caller must still open the window. The cast on the next line throws InvalidCastException
        /// if the application's main window is not a MainWindow.
        /// </summary>
        public MessagePopup(string msg, string title, MessageBoxButtons isOK, MessageBoxIcon message):this()
        {
            Owner = (MainWindow)Application.Current.MainWindow;           
            // Resetting to Undefined means that closing without any button handler, for example
            // through Exit_Clicked, reports Undefined rather than Result's default value.
            UserResult = Result.Undefined;
            // Every case sets all nine buttons explicitly, so no visibility is left over from an
            // earlier layout. For example, YesNoCancel shows Yes, No and Cancel and collapses the
            // other six. A value that matches no case changes no button, and the buttons keep
            // whatever state they already had.
            switch (isOK)
            {
                case MessageBoxButtons.OK:
                    // Collapsed rather than Hidden, so a button that is not shown takes no layout
                    // space and the visible ones close up in the button row.
                    buttonYes.Visibility = System.Windows.Visibility.Collapsed;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Visible;
                    buttonCancel.Visibility = System.Windows.Visibility.Collapsed;
                    buttonAbort.Visibility=System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButtons.OKCancel:
                    buttonYes.Visibility = System.Windows.Visibility.Collapsed;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Visible;
                    buttonCancel.Visibility = System.Windows.Visibility.Visible;
                    buttonAbort.Visibility=System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    buttonYes.Visibility = System.Windows.Visibility.Collapsed;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Collapsed;
                    buttonCancel.Visibility = System.Windows.Visibility.Collapsed;
                    buttonAbort.Visibility = System.Windows.Visibility.Visible;
                    buttonRetry.Visibility = System.Windows.Visibility.Visible;
                    buttonIgnore.Visibility = System.Windows.Visibility.Visible;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    buttonYes.Visibility = System.Windows.Visibility.Visible;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Visible;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Collapsed;
                    buttonCancel.Visibility = System.Windows.Visibility.Visible;
                    buttonAbort.Visibility = System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButtons.YesNo:
                    buttonYes.Visibility = System.Windows.Visibility.Visible;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Visible;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Collapsed;
                    buttonCancel.Visibility = System.Windows.Visibility.Collapsed;
                    buttonAbort.Visibility = System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButtons.Cancel:
                    buttonYes.Visibility = System.Windows.Visibility.Collapsed;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Collapsed;
                    buttonCancel.Visibility = System.Windows.Visibility.Visible;
                    buttonAbort.Visibility = System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                // Overwrite is the only layout that makes YesToAll and NoToAll visible, alongside
                // Yes and No, so only this layout can return the to-all results.
                case MessageBoxButtons.Overwrite:
                    buttonYes.Visibility = System.Windows.Visibility.Visible;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Visible;
                    buttonNO.Visibility = System.Windows.Visibility.Visible;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Visible;
                    buttonOK.Visibility = System.Windows.Visibility.Collapsed;
                    buttonCancel.Visibility = System.Windows.Visibility.Collapsed;
                    buttonAbort.Visibility = System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }            
            // The message and title are set after the buttons. Neither value is checked, so
            // whatever string is passed, including an empty one, is displayed as given.
            displayMessage.Text = msg;
            tbTitle.Text = title; 
        }        

        /// <summary>
        /// Stores Cancel and then closes. It takes the Closing event's signature, but e.Cancel is
        /// never set, so it does not veto the close. Unlike buttonCancel_Click, it does not call
        /// the LoadBehavior routine.
        /// </summary>
        void DisplayMessage_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UserResult = Result.Cancel;
            ClosePopup();
        }

        /// <summary>
        /// Lets one instance be reconfigured and reused. It repeats the constructor's setup step
        /// for step and then opens the window modally. Because ShowDialog blocks until the window
        /// closes, UserResult is final when this method returns after showing the dialog.
        /// </summary>
        public void Show(string msg, string title, MessageBoxButtons isOK, MessageBoxIcon message)
        {
            // Owner is set again on each call, so a reused instance stays owned by the current
            // main window. The cast has the same MainWindow requirement as in the constructor.
            Owner = (MainWindow)Application.Current.MainWindow;            
            // Clears any result left from a previous showing of the same instance, so a stale Yes
            // or OK cannot leak into this call.
            UserResult = Result.Undefined;
            // Identical mapping to the constructor's switch. A change to one button layout has to
            // be made in both switches, or the two setup paths will show different buttons.
            switch (isOK)
            {
                case MessageBoxButtons.OK:
                    buttonYes.Visibility = System.Windows.Visibility.Collapsed;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Visible;
                    buttonCancel.Visibility = System.Windows.Visibility.Collapsed;
                    buttonAbort.Visibility = System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButtons.OKCancel:
                    buttonYes.Visibility = System.Windows.Visibility.Collapsed;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Visible;
                    buttonCancel.Visibility = System.Windows.Visibility.Visible;
                    buttonAbort.Visibility = System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    buttonYes.Visibility = System.Windows.Visibility.Collapsed;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Collapsed;
                    buttonCancel.Visibility = System.Windows.Visibility.Collapsed;
                    buttonAbort.Visibility = System.Windows.Visibility.Visible;
                    buttonRetry.Visibility = System.Windows.Visibility.Visible;
                    buttonIgnore.Visibility = System.Windows.Visibility.Visible;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    buttonYes.Visibility = System.Windows.Visibility.Visible;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Visible;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Collapsed;
                    buttonCancel.Visibility = System.Windows.Visibility.Visible;
                    buttonAbort.Visibility = System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButtons.YesNo:
                    buttonYes.Visibility = System.Windows.Visibility.Visible;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Visible;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Collapsed;
                    buttonCancel.Visibility = System.Windows.Visibility.Collapsed;
                    buttonAbort.Visibility = System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButtons.Cancel:
                    buttonYes.Visibility = System.Windows.Visibility.Collapsed;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNO.Visibility = System.Windows.Visibility.Collapsed;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Collapsed;
                    buttonOK.Visibility = System.Windows.Visibility.Collapsed;
                    buttonCancel.Visibility = System.Windows.Visibility.Visible;
                    buttonAbort.Visibility = System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case MessageBoxButtons.Overwrite:
                    buttonYes.Visibility = System.Windows.Visibility.Visible;
                    buttonYesToAll.Visibility = System.Windows.Visibility.Visible;
                    buttonNO.Visibility = System.Windows.Visibility.Visible;
                    buttonNoToAll.Visibility = System.Windows.Visibility.Visible;
                    buttonOK.Visibility = System.Windows.Visibility.Collapsed;
                    buttonCancel.Visibility = System.Windows.Visibility.Collapsed;
                    buttonAbort.Visibility = System.Windows.Visibility.Collapsed;
                    buttonRetry.Visibility = System.Windows.Visibility.Collapsed;
                    buttonIgnore.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }                       
            // Text is replaced before the IsActive check, so the new message and buttons appear in
            // either branch below.
            displayMessage.Text = msg;           
            tbTitle.Text = title;     

            // When the window is already active, only its contents and buttons are updated and no
            // second ShowDialog is started. In that case Show returns at once, without waiting for
            // a button press.
            if (!IsActive)
            {
                this.ShowDialog();
            }
        }

        /// <summary>
        /// Every button handler follows the same order: store the result first, then close. Closing
        /// ends a pending ShowDialog, so the value has to be in place before the caller resumes.
        /// </summary>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.OK;
            ClosePopup();
        }

        private void buttonYes_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Yes;
            ClosePopup();
        }

        private void buttonNO_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.No;
            ClosePopup();
        }

        /// <summary>
        /// Cancel is the only button with a side effect besides closing. It calls the static
        /// LoadBehavior routine after storing the result. That routine does not run when the window
        /// closes through Exit_Clicked or the Closing handler.
        /// </summary>
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Cancel;
            LoadBehavior.DeleteNeeviaPrinters();
            ClosePopup();
        }

        /// <summary>
        /// Abort, Retry and Ignore are visible only in the AbortRetryIgnore layout, so these three
        /// results come only from that layout.
        /// </summary>
        private void buttonAbort_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Abort;
            ClosePopup();
        }

        private void buttonRetry_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Retry;
            ClosePopup();
        }

        private void buttonIgnore_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Ignore;
            ClosePopup();
        }

        /// <summary>
        /// Reachable only under the Overwrite layout, the single case that makes buttonYesToAll
        /// visible.
        /// </summary>
        private void buttonYesToAll_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.YesToAll;
            ClosePopup();
        }

        /// <summary>
        /// Reachable only under the Overwrite layout, the same as buttonYesToAll.
        /// </summary>
        private void buttonNoToAll_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.NoToAll;
            ClosePopup();
        }

        /// <summary>
        /// Closes without assigning UserResult. After either setup path, the caller therefore sees
        /// Result.Undefined.
        /// </summary>
        private void Exit_Clicked(object sender, RoutedEventArgs e)
        {
            ClosePopup();
        }

        /// <summary>
        /// Starts the inherited OnMouseMove only while the left mouse button is held down. Presses
        /// with other buttons are ignored, so they cannot start a move.
        /// </summary>
        protected void MoveWindow(Object Sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                OnMouseMove();
            }  
        }

        /// <summary>
        /// The single exit point used by every handler. Close on a window opened with ShowDialog
        /// ends the modal loop and returns control to the code that called Show.
        /// </summary>
        private void ClosePopup()
        {
            this.Close();
            
        }
    }
}
