// Stand-in for the LogicNP folder browser dialog (WPF): a window holding a folder tree with OK
// and Cancel. It is not the real library.
using System.Windows;
using System.Windows.Controls;

namespace LogicNP.FolderViewControl
{
    public class FolderBrowserDialog
    {
        public FolderBrowserDialog()
        {
            FolderView = new FolderViewWPF();
            FolderBrowserDialogForm = new Window { WindowStartupLocation = WindowStartupLocation.CenterOwner };
        }

        public Window FolderBrowserDialogForm { get; private set; }
        public FolderViewWPF FolderView { get; private set; }
        public string SelectedPath { get; set; }
        public string Description { get; set; }
        /// <summary>The stand-in makes no folders, so it has no New Folder button to show.</summary>
        public bool ShowNewFolderButton { get; set; }

        /// <summary>Shows the dialog; true when a folder was chosen with OK.</summary>
        public bool? ShowDialog(Window owner)
        {
            Button ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(4) };
            Button cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(4) };
            ok.Click += (sender, e) =>
            {
                if (FolderView.SelectedPath != null)
                    FolderBrowserDialogForm.DialogResult = true;
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            DockPanel.SetDock(buttons, Dock.Bottom);
            DockPanel panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(FolderView);
            FolderBrowserDialogForm.Title = Description;
            FolderBrowserDialogForm.Content = panel;
            FolderBrowserDialogForm.Owner = owner;
            bool? result = FolderBrowserDialogForm.ShowDialog();
            if (result == true)
                SelectedPath = FolderView.SelectedPath;
            return result;
        }
    }
}
