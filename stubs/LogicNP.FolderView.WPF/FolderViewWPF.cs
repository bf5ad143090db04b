// Stand-in for the LogicNP FolderView WPF control: a tree of the file system's folders, each
// filled when it is expanded. It is not the real library.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LogicNP.FolderViewControl
{
    public class FolderViewWPF : TreeView
    {
        public event EventHandler<FolderViewEventArgs> AfterSelect;

        // The selected node, known before the tree is shown; a folder tree starts on its first root.
        private TreeViewItem selected;

        public FolderViewWPF()
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.IsReady))
                Items.Add(CreateNode(drive.RootDirectory));
            selected = Items.OfType<TreeViewItem>().FirstOrDefault();
            if (selected != null)
                selected.IsSelected = true;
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
            get { return selected == null ? null : (string)selected.Tag; }
        }

        /// <summary>The selected folder, or null.</summary>
        public FolderNode SelectedNode
        {
            get { return SelectedPath == null ? null : new FolderNode(SelectedPath); }
        }

        public bool SelectNode(PIDL pidl, bool expand)
        {
            return pidl != null && SelectNode(pidl.Path, expand);
        }

        /// <summary>
        /// Opens the tree down to the folder and selects it (expanded too, when asked); false when
        /// the tree has no such folder.
        /// </summary>
        public bool SelectNode(string path, bool expand)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            string target = System.IO.Path.GetFullPath(path).TrimEnd(System.IO.Path.DirectorySeparatorChar);
            ItemCollection nodes = Items;
            while (true)
            {
                TreeViewItem node = nodes.OfType<TreeViewItem>()
                    .Where(n => Contains((string)n.Tag, target))
                    .OrderByDescending(n => ((string)n.Tag).Length).FirstOrDefault();
                if (node == null)
                    return false;
                if (string.Equals(((string)node.Tag).TrimEnd(System.IO.Path.DirectorySeparatorChar), target, StringComparison.OrdinalIgnoreCase))
                {
                    if (selected != null)
                        selected.IsSelected = false;
                    selected = node;
                    node.IsSelected = true;
                    node.IsExpanded = expand;
                    node.BringIntoView();
                    return true;
                }
                node.IsExpanded = true;
                nodes = node.Items;
            }
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            if (!(e.NewValue is TreeViewItem node))
                return;
            selected = node;
            if (AfterSelect != null)
                AfterSelect(this, new FolderViewEventArgs(SelectedNode));
        }

        /// <summary>Whether the folder is the path or one of its parents.</summary>
        private static bool Contains(string folder, string path)
        {
            string parent = folder.TrimEnd(System.IO.Path.DirectorySeparatorChar);
            return string.Equals(parent, path, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(parent + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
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
