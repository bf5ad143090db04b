/*
 * Shows a modal message box in the application's own popup style, with a title, a message and one
 * of several button sets chosen by a MessageBoxButtons value. A caller either builds the window
 * with the four-argument constructor, which fills it in without showing it, or calls Show, which
 * fills it in the same way, opens it modally and returns the stored result once it closes. Each
 * button handler writes one Result value into UserResult and then closes the window through
 * ClosePopup. Show reads that value after ShowDialog returns. Button captions come from the
 * resource manager when the window is built.
 */
namespace ProWizard.Controls
{
    #region Using Directives

    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using Enums;
    using Objects;
    using WizardClassLibrary;

    #endregion Using Directives

    /// <summary>
    ///    Interaction logic for MessagePopup.xaml
    /// </summary>
    public partial class MessagePopup : PopupWindow
    {
        /// <summary>
        /// Backing store for UserResult. The parameterless constructor does not set it, so it holds
        /// the default Result value until the four-argument constructor or Show resets it to
        /// Undefined.
        /// </summary>
        private Result _result;

        /// <summary>
        /// Gets or sets Result
        /// </summary>
        /// <value>The result.</value>
        public Result UserResult
        {
            get { return _result; }

            set { _result = value; }
        }

         ///<summary>
         /// Display string
         ///</summary>
        public string DisplayString { get; set; }

        /// <summary>
        /// MessagePopup constructor
        /// </summary>
        public MessagePopup()
        {
            // InitializeComponent creates the named buttons and text blocks, so it has to run
            // before LoadResourceStrings or any visibility switch touches them.
            InitializeComponent();
            // Captions are set once here; neither the four-argument constructor nor Show writes
            // button Content again, so these texts stay for the life of the window.
            LoadResourceStrings();
        }

        /// <summary>
        /// MessagePopup constructor
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="title">Title</param>
        /// <param name="isOK">Message buttons</param>
        /// <param name="message">Message icon</param>
        public MessagePopup(string msg, string title, MessageBoxButtons isOK, MessageBoxIcon message) : this()
        {
            // The cast requires the application's main window to be a MainWindow; any other type
            // throws InvalidCastException. As owner, the main window keeps this popup in front of
            // it.
            Owner = (MainWindow)System.Windows.Application.Current.MainWindow;
            // Starts from Undefined so that a later read can tell no handler has stored an answer
            // yet.
            UserResult = Result.Undefined;

            // Each case sets all nine buttons, so the outcome does not depend on their earlier
            // state; for example YesNoCancel shows Yes, No and Cancel and hides the other six.
            // Hidden, unlike Collapsed, keeps each button's layout space, so the visible buttons
            // stay where the layout puts them. A value with no case leaves every button's
            // visibility unchanged.
            switch (isOK)
            {
                case MessageBoxButtons.OK:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Visible;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.OKCancel:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Visible;
                    buttonCancel.Visibility = Visibility.Visible;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.AbortRetryIgnore:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Visible;
                    buttonRetry.Visibility = Visibility.Visible;
                    buttonIgnore.Visibility = Visibility.Visible;
                    break;

                case MessageBoxButtons.YesNoCancel:
                    buttonYes.Visibility = Visibility.Visible;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Visible;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Visible;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.YesNo:
                    buttonYes.Visibility = Visibility.Visible;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Visible;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.Cancel:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Visible;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                // Overwrite is the only set with four buttons: Yes, Yes to All, No and No to All.
                case MessageBoxButtons.Overwrite:
                    buttonYes.Visibility = Visibility.Visible;
                    buttonYesToAll.Visibility = Visibility.Visible;
                    buttonNO.Visibility = Visibility.Visible;
                    buttonNoToAll.Visibility = Visibility.Visible;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;
            }

            // This constructor only fills in the window; displaying it is left to the caller.
            displayMessage.Text = msg;

            tbTitle.Text = title;
        }

        /// <summary>
        /// DisplayMessage_Closing
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">CancelEventArgs e</param>
        private void DisplayMessage_Closing(object sender, CancelEventArgs e)
        {
            // Stores Cancel before closing, so a read of UserResult after this handler has run
            // gives Cancel.
            UserResult = Result.Cancel;
            ClosePopup();
        }

        /// <summary>
        /// Show - Common method that displays a window for the Message
        /// </summary>
        /// <param name="msg">Message string</param>
        /// <param name="title">Title string</param>
        /// <param name="isOK">Message buttons</param>
        /// <param name="message">Message icon</param>
        /// <returns>Result result enum</returns>
        public Result Show(string msg, string title, MessageBoxButtons isOK, MessageBoxIcon message)
        {
            // Repeats the constructor's setup so a window built with either constructor is
            // configured the same way before it is shown.
            Owner = (MainWindow)System.Windows.Application.Current.MainWindow;
            UserResult = Result.Undefined;

            // Same mapping as the constructor's switch; a change to one button set has to be made
            // in both places for the two paths to keep showing the same buttons.
            switch (isOK)
            {
                case MessageBoxButtons.OK:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Visible;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.OKCancel:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Visible;
                    buttonCancel.Visibility = Visibility.Visible;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.AbortRetryIgnore:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Visible;
                    buttonRetry.Visibility = Visibility.Visible;
                    buttonIgnore.Visibility = Visibility.Visible;
                    break;

                case MessageBoxButtons.YesNoCancel:
                    buttonYes.Visibility = Visibility.Visible;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Visible;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Visible;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.YesNo:
                    buttonYes.Visibility = Visibility.Visible;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Visible;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.Cancel:
                    buttonYes.Visibility = Visibility.Hidden;
                    buttonYesToAll.Visibility = Visibility.Hidden;
                    buttonNO.Visibility = Visibility.Hidden;
                    buttonNoToAll.Visibility = Visibility.Hidden;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Visible;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;

                case MessageBoxButtons.Overwrite:
                    buttonYes.Visibility = Visibility.Visible;
                    buttonYesToAll.Visibility = Visibility.Visible;
                    buttonNO.Visibility = Visibility.Visible;
                    buttonNoToAll.Visibility = Visibility.Visible;
                    buttonOK.Visibility = Visibility.Hidden;
                    buttonCancel.Visibility = Visibility.Hidden;
                    buttonAbort.Visibility = Visibility.Hidden;
                    buttonRetry.Visibility = Visibility.Hidden;
                    buttonIgnore.Visibility = Visibility.Hidden;
                    break;
            }

             displayMessage.Text = msg;

             tbTitle.Text = title;
            
             // ShowDialog runs only when the window is not already active; if it is, Show skips
             // displaying and returns Undefined at once, because UserResult was just reset above.
             // WPF refuses ShowDialog on a window that has been closed, and every button handler
             // closes it, so one instance serves one dialog.
             if (!IsActive)
             {
                 ShowDialog();
             }

            // ShowDialog blocks until the window closes, so by this point a handler has had its
            // chance to store the user's choice; for example pressing Yes in a YesNo popup returns
            // Result.Yes.
            return UserResult;
        }

        /// <summary>
        /// buttonOK_Click handle
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // Each button handler follows this order: store the matching Result first, then close,
            // since Show reads UserResult only after the modal loop ends.
            UserResult = Result.OK;
            ClosePopup();
        }

        /// <summary>
        /// buttonYes_Click handle
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void buttonYes_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Yes;
            ClosePopup();
        }

        /// <summary>
        /// buttonNO_Click handle
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void  buttonNO_Click(object sender, RoutedEventArgs e)
        {
 	        UserResult = Result.No;
            ClosePopup();
        }

        /// <summary>
        /// buttonCancel_Click handle
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void  buttonCancel_Click(object sender, RoutedEventArgs e)
        {
             UserResult = Result.Cancel;
             // Cancel is the only button that also runs a LoadBehavior cleanup routine, and it
             // runs before closing, so that work finishes while the dialog is still open and
             // before Show returns Cancel.
             LoadBehavior.DeleteNeeviaPrinters();
             ClosePopup();
        }

        /// <summary>
        /// buttonAbort_Click handle
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void  buttonAbort_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Abort;
            ClosePopup();
        }

        /// <summary>
        /// Retry handler, wired like the others: it stores Retry for Show to return and closes the
        /// popup; repeating any work is left to the caller that reads the result.
        /// </summary>
        private void buttonRetry_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Retry;
            ClosePopup();
        }

        /// <summary>
        /// buttonIgnore_Click handle
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void  buttonIgnore_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.Ignore;
            ClosePopup();
        }

        /// <summary>
        /// buttonYesToAll_Click handle
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void  buttonYesToAll_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.YesToAll;
            ClosePopup();
        }

        /// <summary>
        /// buttonNoToAll_Click handle
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void buttonNoToAll_Click(object sender, RoutedEventArgs e)
        {
            UserResult = Result.NoToAll;
            ClosePopup();
        }

        /// <summary>
        /// Exit_Clicked event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventArgs</param>
        private void Exit_Clicked(object sender, RoutedEventArgs e)
        {
            // Closes without writing a result itself, so UserResult keeps its current value unless
            // a closing handler changes it.
            ClosePopup();
        }

        /// <summary>
        /// MoveWindow
        /// </summary>
        /// <param name="Sender">Sender</param>
        /// <param name="e">MouseButtonEventArgs</param>
        protected void MoveWindow(object Sender, MouseButtonEventArgs e)
        {
            // Acts only while the left button is held, so a right or middle press on the drag area
            // does nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                OnMouseMove();
            }
        }

        /// <summary>
        /// Close popup
        /// </summary>
        private void ClosePopup()
        {
            // Every handler closes through this one method, which gives a single place for work
            // that must happen on each close.
            Close();
        }

        /// <summary>
        /// Method to load resource strings
        /// </summary>
        private void LoadResourceStrings()
        {
            // Only six captions are set here; Abort, Retry and Ignore keep the content
            // InitializeComponent gave them. Each key is passed as it stands to the resource
            // manager.
            buttonYes.Content = ReportResourceManager.GetResourceString("STRING_BUTTONYES");
            buttonNO.Content = ReportResourceManager.GetResourceString("STRING_BUTTONNO");
            buttonYesToAll.Content = ReportResourceManager.GetResourceString("STRING_BUTTONYESTOALL");
            buttonNoToAll.Content = ReportResourceManager.GetResourceString("BUTTON_CANCEL");
            buttonCancel.Content = ReportResourceManager.GetResourceString("BUTTON_CANCEL");
            buttonOK.Content = ReportResourceManager.GetResourceString("BUTTON_OK");
        }
    }
}
