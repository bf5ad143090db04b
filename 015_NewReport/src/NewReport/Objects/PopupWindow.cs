/*
 * Window that attaches a resizing adorner to its content when its load handler runs, lets callers
 * start a native window drag, ignores double-clicks and hides instead of closing, so the same
 * instance can be shown again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;

namespace NewReport.Objects
{
    public class PopupWindow : Window
    {
        /// <summary>
        /// Standard Win32 values: sending a non-client left-button-down with the caption hit-test
        /// code makes Windows start moving the window as if its title bar was dragged.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd,
                         int Msg, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        private WindowResizingAdorner _ResizingAdorner;
        protected override void OnSourceInitialized(EventArgs fEventArgs)
        {
            base.OnSourceInitialized(fEventArgs);

            HwndSource hs = PresentationSource.FromVisual(this) as HwndSource;
        }
        protected void OnLoaded(object sender, RoutedEventArgs e)
        {   //Attach the resizing adorner
                // Turns off the window's own border resizing; resizing is done by the adorner.
                // GetAdornerLayer returns null when Content has no adorner layer above it, so
                // Content needs one.
                ResizeMode = ResizeMode.NoResize;
            _ResizingAdorner = new WindowResizingAdorner((UIElement)this.Content, this);
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.Content as Visual);
            layer.Add(_ResizingAdorner);

        }

        public void OnMouseMove()
        {
            // Mouse capture held by WPF is released first so the system move loop started by the
            // message receives the mouse.
            ReleaseCapture();
            SendMessage(new WindowInteropHelper(this).Handle,
                WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }

        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDoubleClick(e);
            // Override WPF behavior.
            e.Handled = true;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling the close and hiding keeps the window object alive so Show can display it
            // again.
            e.Cancel = true;
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Empty override without calling the base method, so the StateChanged event is not raised
        /// for this window.
        /// </summary>
        protected override void OnStateChanged(EventArgs e)
        {
        }
    }
}
