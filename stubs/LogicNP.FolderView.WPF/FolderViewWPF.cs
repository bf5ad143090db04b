// Stand-in for the LogicNP FolderView WPF control: a tree of the file system's folders, each
// filled when it is expanded. It is not the real library.
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace LogicNP.FolderViewControl
{
    public class FolderViewWPF : TreeView
    {
        public FolderViewWPF()
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.IsReady))
                Items.Add(CreateNode(drive.RootDirectory));
        }

        /// <summary>The background colour, as the WinForms control names it.</summary>
        public System.Drawing.Color BackColor
        {
            set { Background = new SolidColorBrush(Color.FromArgb(value.A, value.R, value.G, value.B)); }
        }

        public System.Drawing.Color ForeColor
        {
            set { Foreground = new SolidColorBrush(Color.FromArgb(value.A, value.R, value.G, value.B)); }
        }

        /// <summary>The path of the selected folder, or null.</summary>
        public string SelectedPath
        {
            get { return SelectedItem is TreeViewItem node ? (string)node.Tag : null; }
        }

        private static TreeViewItem CreateNode(DirectoryInfo folder)
        {
            TreeViewItem node = new TreeViewItem { Header = folder.Name, Tag = folder.FullName };
            // A placeholder child shows the expander until the folder is read.
            node.Items.Add(null);
            node.Expanded += (sender, e) =>
            {
                if (node.Items.Count != 1 || node.Items[0] != null)
                    return;
                node.Items.Clear();
                try
                {
                    foreach (DirectoryInfo sub in folder.GetDirectories().OrderBy(d => d.Name))
                        node.Items.Add(CreateNode(sub));
                }
                catch (IOException) { }
                catch (System.UnauthorizedAccessException) { }
            };
            return node;
        }
    }
}
