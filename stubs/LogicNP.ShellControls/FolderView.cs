// Stand-in for the LogicNP FolderView WinForms control: a tree of the file system's folders
// that shows the chosen one in a linked FileView. It is not the real library.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LogicNP.FolderViewControl
{
    public enum BorderStyles { None }

    public class FolderView : UserControl
    {
        private const string Placeholder = "...";
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.None };

        public event EventHandler<FolderViewEventArgs> NodeClick;
        public event EventHandler<FolderViewEventArgs> AfterSelect;
        /// <summary>
        /// Declared but never raised by this stub.
        /// </summary>
        public event EventHandler<FolderViewEventArgs> NodeDelete;

        public FolderView()
        {
            _tree.BeforeExpand += (s, e) => Fill(e.Node);
            _tree.AfterSelect += Tree_AfterSelect;
            _tree.NodeMouseClick += (s, e) => NodeClick?.Invoke(this, new FolderViewEventArgs(new FolderNode((string)e.Node.Tag)));
            _tree.Click += (s, e) => OnClick(e);
            Controls.Add(_tree);
            RefreshView();
        }

        private LogicNP.FileViewControl.FileView _fileView;

        /// <summary>The file view that lists the selected folder; the tree follows the folders it opens.</summary>
        public LogicNP.FileViewControl.FileView FileView
        {
            get { return _fileView; }
            set
            {
                _fileView = value;
                if (value != null)
                    value.CurrentFolderChanged += (s, e) =>
                    {
                        if (value.CurrentFolder != (string)_tree.SelectedNode?.Tag)
                            SelectNode(new PIDL(value.CurrentFolder), false);
                    };
            }
        }
        /// <summary>
        /// Both are only stored: the tree shows no context menus and no border whatever they hold.
        /// </summary>
        public bool ShowContextMenus { get; set; }
        public new BorderStyles BorderStyle { get; set; }
        public bool HideSelection { get { return _tree.HideSelection; } set { _tree.HideSelection = value; } }
        public System.Drawing.Color LineColor { get { return _tree.LineColor; } set { _tree.LineColor = value; } }

        /// <summary>Builds the tree again from its roots: the home folder and the file system root.</summary>
        public void RefreshView()
        {
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            // Unlike the real control, which shows the shell namespace from the Desktop down, this
            // stub roots the tree at the home folder and that folder's root.
            string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            foreach (string root in new[] { home, Path.GetPathRoot(home) ?? "/" }.Where(Directory.Exists).Distinct())
                _tree.Nodes.Add(NewNode(root, root));
            _tree.EndUpdate();
        }

        /// <summary>Opens the tree down to the folder and selects it.</summary>
        public void SelectNode(PIDL pidl, bool expand)
        {
            string target = Path.GetFullPath(pidl.Path).TrimEnd('/');
            TreeNode node = _tree.Nodes.Cast<TreeNode>()
                .Where(n => IsWithin(target, (string)n.Tag))
                .OrderByDescending(n => ((string)n.Tag).Length).FirstOrDefault();
            while (node != null && (string)node.Tag != target && ((string)node.Tag).TrimEnd('/') != target)
            {
                Fill(node);
                node.Expand();
                node = node.Nodes.Cast<TreeNode>().FirstOrDefault(n => IsWithin(target, (string)n.Tag));
            }
            if (node == null)
                return;
            if (expand)
                node.Expand();
            _tree.SelectedNode = node;
        }

        private static bool IsWithin(string path, string folder)
        {
            folder = folder.TrimEnd('/');
            return path == folder || path.StartsWith(folder + "/") || folder.Length == 0;
        }

        private static TreeNode NewNode(string text, string path)
        {
            var node = new TreeNode(text) { Tag = path };
            node.Nodes.Add(Placeholder);
            return node;
        }

        private static void Fill(TreeNode node)
        {
            if (node.Nodes.Count != 1 || node.Nodes[0].Text != Placeholder || node.Nodes[0].Tag != null)
                return;
            node.Nodes.Clear();
            try
            {
                foreach (string dir in Directory.GetDirectories((string)node.Tag).Where(d => !Path.GetFileName(d).StartsWith(".")).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
                    node.Nodes.Add(NewNode(Path.GetFileName(dir), dir));
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (FileView != null && FileView.CurrentFolder != (string)e.Node.Tag)
                FileView.CurrentFolder = (string)e.Node.Tag;
            AfterSelect?.Invoke(this, new FolderViewEventArgs(new FolderNode((string)e.Node.Tag)));
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            _tree.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            _tree.ForeColor = ForeColor;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _tree.Font = Font;
        }
    }
}
