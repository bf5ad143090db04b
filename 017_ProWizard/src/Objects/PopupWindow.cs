using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace ProWizard.Objects
{
    /// <summary>
    /// Base window for pop up dialogs. The window is hidden instead of closed
    /// and can be dragged by its client area.
    /// </summary>
    public class PopupWindow : Window
    {
        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat a press on the client area
        /// as a press on the title bar, so the system runs the drag loop.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Created in OnLoaded and placed on the adorner layer of the window content; it is null
        /// until then.
        /// </summary>
        private WindowResizingAdorner _ResizingAdorner;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// The standard constructor
        /// </summary>
        public PopupWindow()
        {
        }

        protected override void OnSourceInitialized(EventArgs fEventArgs)
        {
            base.OnSourceInitialized(fEventArgs);
        }

        /// <summary>
        /// Replaces the system resizing with the resizing adorner
        /// </summary>
        protected void OnLoaded(object sender, RoutedEventArgs e)
        {
            // System resizing is switched off because the adorner takes over resizing.
            ResizeMode = ResizeMode.NoResize;
            // The content must be a UIElement that has an adorner layer above it, or the next line
            // fails on a null layer.
            _ResizingAdorner = new WindowResizingAdorner((UIElement)this.Content, this);
            AdornerLayer.GetAdornerLayer((Visual)this.Content).Add(_ResizingAdorner);
        }

        /// <summary>
        /// Lets the user drag the window as if the caption was pressed
        /// </summary>
        public void OnMouseMove()
        {
            // Mouse capture has to be released first, or the window keeps the mouse and the
            // caption message starts no drag.
            ReleaseCapture();
            SendMessage(new WindowInteropHelper(this).Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }

        /// <summary>
        /// Marking double clicks as handled stops them from reaching the content.
        /// </summary>
        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDoubleClick(e);
            e.Handled = true;
        }

        /// <summary>
        /// The window is only hidden, not closed
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close keeps the window object usable, so it can be shown again after
            // being hidden.
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Empty on purpose: no state change reaches the base handler.
        /// </summary>
        protected override void OnStateChanged(EventArgs e)
        {
        }
    }
}
