// Stand-in for the LogicNP FileView WinForms control: a list of the files of a folder, with
// thumbnails or details. It is not the real library.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LogicNP.FileViewControl
{
    public enum ViewStyles { Details, Thumbnail }
    public enum BorderStyles { None }

    public delegate void AfterSelectionChangeEventHandler(object sender, FileViewEventArgs e);
    public delegate void BeforeSelectionChangeEventHandler(object sender, FileViewCancelEventArgs e);
    public delegate void AfterItemAddEventHandler(object sender, FileViewEventArgs e);
    public delegate void ItemClickEventHandler(object sender, FileViewEventArgs e);
    public delegate void InitializeEventHandler(object sender, InitializeEventArgs e);
    public delegate void FileViewDragStartEventHandler(object sender, FileViewDragStartEventArgs e);
    public delegate void BeforeFillEventHandler(object sender, EventArgs e);
    public delegate void GetInfoTipEventHandler(object sender, GetInfoTipEventArgs e);
    public delegate void CurrentFolderChangedEventHandler(object sender, EventArgs e);

    public class FileViewEventArgs : EventArgs
    {
        public FileViewEventArgs(ListItem item) { Item = item; }
        public ListItem Item { get; private set; }
    }

    public class FileViewCancelEventArgs : FileViewEventArgs
    {
        public FileViewCancelEventArgs(ListItem item) : base(item) { }
        public bool Cancel { get; set; }
    }

    public class GetInfoTipEventArgs : FileViewEventArgs
    {
        public GetInfoTipEventArgs(ListItem item) : base(item) { }
        public string InfoTip { get; set; }
    }

    public class InitializeEventArgs : EventArgs { }

    public class FileViewDragStartEventArgs : EventArgs
    {
        public FileViewDragStartEventArgs(DataObject data) { Data = data; }
        public DataObject Data { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>A file or folder shown in the view.</summary>
    public class ListItem : ListViewItem
    {
        public ListItem(string path) : base(System.IO.Path.GetFileName(path)) { Path = path; }
        public string Path { get; private set; }
        public bool IsFolder() => Directory.Exists(Path);
        public bool IsCustom() => false;
    }

    /// <summary>The texts the view shows, such as its column names.</summary>
    public class StringResourceManager
    {
        public const int STR_COLUMNNAME_NAME = 0;
        public const int STR_COLUMNNAME_SIZE = 1;
        public const int STR_COLUMNNAME_TYPE = 2;
        public const int STR_COLUMNNAME_DATEMODIFIED = 3;

        private readonly string[] _strings = { "Name", "Size", "Type", "Date Modified" };
        internal event EventHandler Changed;

        public string this[int id]
        {
            get { return _strings[id]; }
            set { _strings[id] = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    public class FileView : UserControl
    {
        private readonly ListView _list = new ListView();
        private readonly ImageList _thumbnails = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        private readonly ImageList _icons = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
        private string _currentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        private string _filePattern = "*";
        private ViewStyles _viewStyle = ViewStyles.Thumbnail;
        private Size _thumbnailSize = new Size(96, 96);
        private List<ListItem> _selection = new List<ListItem>();
        private IEnumerator<ListItem> _selectionWalk;
        private int _updating;
        private bool _filling;
        private bool _reverting;

        public event AfterSelectionChangeEventHandler AfterSelectionChange;
        public event BeforeSelectionChangeEventHandler BeforeSelectionChange;
        public event AfterItemAddEventHandler AfterItemAdd;
        public event ItemClickEventHandler ItemClick;
        public event InitializeEventHandler Initialize;
        public event FileViewDragStartEventHandler FileViewDragStart;
        public event BeforeFillEventHandler BeforeFill;
        public event GetInfoTipEventHandler GetInfoTip;
        public event CurrentFolderChangedEventHandler CurrentFolderChanged;

        public FileView() : this(null) { }

        public FileView(IContainer container)
        {
            container?.Add(this);
            _list.Dock = DockStyle.Fill;
            _list.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _list.LargeImageList = _thumbnails;
            _list.SmallImageList = _icons;
            _list.ShowItemToolTips = true;
            _list.HideSelection = false;
            _list.SelectedIndexChanged += List_SelectedIndexChanged;
            _list.DoubleClick += List_DoubleClick;
            _list.MouseClick += List_MouseClick;
            _list.ItemDrag += List_ItemDrag;
            Controls.Add(_list);
            StringResources.Changed += (s, e) => UpdateColumns();
            ApplyViewStyle();
        }

        public StringResourceManager StringResources { get; } = new StringResourceManager();
        /// <summary>
        /// These flags are only stored and change nothing: unlike the real control, this stub never
        /// runs files, shows no context or background menus and lists no special folders.
        /// </summary>
        public bool AllowFileExecution { get; set; }
        public bool ShowBackgroundMenu { get; set; }
        public bool ShowContextMenus { get; set; }
        public bool ShowHiddenItems { get; set; }
        public bool ShowFolders { get; set; } = true;
        public bool ShowSpecialFolders { get; set; }
        /// <summary>
        /// Stored and ignored: the inner list always has no border, whatever this holds.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }

        public bool AllowMultipleSelection
        {
            get { return _list.MultiSelect; }
            set { _list.MultiSelect = value; }
        }

        /// <summary>Semicolon-separated wildcards of the files shown, matched without case.</summary>
        public string FilePattern
        {
            get { return _filePattern; }
            set { _filePattern = value; RefreshView(); }
        }

        public string CurrentFolder
        {
            get { return _currentFolder; }
            set
            {
                _currentFolder = value;
                RefreshView();
                CurrentFolderChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string CurrentFolderDisplayName => Path.GetFileName(_currentFolder.TrimEnd('/', '\\')) is string name && name.Length > 0 ? name : _currentFolder;

        public ViewStyles ViewStyle
        {
            get { return _viewStyle; }
            set { _viewStyle = value; ApplyViewStyle(); }
        }

        /// <summary>A size that is not positive stands for the default 96 x 96.</summary>
        public Size ThumbnailSize
        {
            get { return _thumbnailSize; }
            set
            {
                _thumbnailSize = value;
                RefreshView();
            }
        }

        public int ItemCount => _list.Items.Count;

        /// <summary>Items count from 1.</summary>
        public ListItem GetListItem(int index) => index >= 1 && index <= _list.Items.Count ? (ListItem)_list.Items[index - 1] : null;

        public List<ListItem> SelectedItems => _list.SelectedItems.Cast<ListItem>().ToList();

        public int SelectedCount => _list.SelectedItems.Count;

        public ListItem FirstSelectedItem
        {
            get
            {
                _selectionWalk = SelectedItems.GetEnumerator();
                return NextSelectedItem;
            }
        }

        public ListItem NextSelectedItem => _selectionWalk != null && _selectionWalk.MoveNext() ? _selectionWalk.Current : null;

        public void BeginUpdate()
        {
            _updating++;
            _list.BeginUpdate();
        }

        public void EndUpdate(bool refresh)
        {
            _updating--;
            _list.EndUpdate();
            if (refresh)
                RefreshView();
        }

        public void GoUp()
        {
            DirectoryInfo parent = Directory.GetParent(_currentFolder.TrimEnd('/', '\\'));
            if (parent != null)
                CurrentFolder = parent.FullName;
        }

        /// <summary>Lists the folder again, keeping the selection of the files still there.</summary>
        public void RefreshView()
        {
            var selected = new HashSet<string>(SelectedItems.Select(i => i.Path));
            _filling = true;
            _list.BeginUpdate();
            try
            {
                BeforeFill?.Invoke(this, EventArgs.Empty);
                _list.Items.Clear();
                _thumbnails.Images.Clear();
                _icons.Images.Clear();
                int side = _thumbnailSize.Width > 0 ? Math.Min(_thumbnailSize.Width, 256) : 96;
                _thumbnails.ImageSize = new Size(side, side);
                foreach (string path in Entries())
                {
                    var item = new ListItem(path);
                    Image thumbnail = Thumbnail(path, side);
                    _thumbnails.Images.Add(thumbnail);
                    _icons.Images.Add(new Bitmap(thumbnail, 16, 16));
                    item.ImageIndex = _thumbnails.Images.Count - 1;
                    AddDetails(item);
                    _list.Items.Add(item);
                    item.Selected = selected.Contains(path);
                    var tip = new GetInfoTipEventArgs(item);
                    GetInfoTip?.Invoke(this, tip);
                    item.ToolTipText = tip.InfoTip;
                    AfterItemAdd?.Invoke(this, new FileViewEventArgs(item));
                }
            }
            finally
            {
                _list.EndUpdate();
                _filling = false;
            }
            _selection = SelectedItems;
        }

        private IEnumerable<string> Entries()
        {
            if (!Directory.Exists(_currentFolder))
                return Enumerable.Empty<string>();
            var patterns = _filePattern.Split(';').Where(p => p.Trim().Length > 0)
                .Select(p => new Regex("^" + Regex.Escape(p.Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase)).ToList();
            IEnumerable<string> folders = ShowFolders ? Directory.GetDirectories(_currentFolder).OrderBy(d => d, StringComparer.OrdinalIgnoreCase) : Enumerable.Empty<string>();
            IEnumerable<string> files = Directory.GetFiles(_currentFolder)
                .Where(f => patterns.Any(p => p.IsMatch(Path.GetFileName(f))))
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase);
            // Hidden here means a name that starts with a dot, whereas the real control follows
            // the Windows hidden attribute.
            return folders.Concat(files).Where(p => ShowHiddenItems || !Path.GetFileName(p).StartsWith("."));
        }

        private static void AddDetails(ListItem item)
        {
            var info = new FileInfo(item.Path);
            bool folder = item.IsFolder();
            item.SubItems.Add(folder ? "" : ((info.Length + 1023) / 1024) + " KB");
            // The type text is made from the extension, such as "PDF File", not taken from the
            // type name registered with the shell as in the real control.
            item.SubItems.Add(folder ? "Folder" : info.Extension.TrimStart('.').ToUpperInvariant() + " File");
            item.SubItems.Add((folder ? Directory.GetLastWriteTime(item.Path) : info.LastWriteTime).ToString("g"));
        }

        /// <summary>The picture scaled into a square, or a plain glyph for folders and other files.</summary>
        private static Image Thumbnail(string path, int side)
        {
            // Files that are not pictures get a flat coloured rectangle here, where the real
            // control shows their shell icon or thumbnail.
            var canvas = new Bitmap(side, side);
            using (Graphics g = Graphics.FromImage(canvas))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                Image picture = null;
                try
                {
                    if (File.Exists(path))
                        picture = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
                }
                catch (ArgumentException)
                {
                }
                if (picture != null)
                {
                    using (picture)
                    {
                        float scale = Math.Min((float)side / picture.Width, (float)side / picture.Height);
                        int w = Math.Max(1, (int)(picture.Width * scale)), h = Math.Max(1, (int)(picture.Height * scale));
                        g.DrawImage(picture, (side - w) / 2, (side - h) / 2, w, h);
                    }
                }
                else
                {
                    bool folder = Directory.Exists(path);
                    using (var brush = new SolidBrush(folder ? Color.Goldenrod : Color.Gainsboro))
                        g.FillRectangle(brush, side / 6, side / 4, side * 2 / 3, side / 2);
                }
            }
            return canvas;
        }

        private void ApplyViewStyle()
        {
            _list.View = _viewStyle == ViewStyles.Details ? View.Details : View.LargeIcon;
            UpdateColumns();
        }

        private void UpdateColumns()
        {
            _list.Columns.Clear();
            _list.Columns.Add(StringResources[StringResourceManager.STR_COLUMNNAME_NAME], 200);
            _list.Columns.Add(StringResources[StringResourceManager.STR_COLUMNNAME_SIZE], 80, HorizontalAlignment.Right);
            _list.Columns.Add(StringResources[StringResourceManager.STR_COLUMNNAME_TYPE], 100);
            _list.Columns.Add(StringResources[StringResourceManager.STR_COLUMNNAME_DATEMODIFIED], 140);
        }

        /// <summary>Asks BeforeSelectionChange first; a cancelled change puts the old selection back.</summary>
        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_filling || _reverting)
                return;
            var before = new FileViewCancelEventArgs(SelectedItems.FirstOrDefault());
            BeforeSelectionChange?.Invoke(this, before);
            if (before.Cancel)
            {
                _reverting = true;
                foreach (ListItem item in _list.Items)
                    item.Selected = _selection.Contains(item);
                _reverting = false;
                return;
            }
            _selection = SelectedItems;
            AfterSelectionChange?.Invoke(this, new FileViewEventArgs(_selection.FirstOrDefault()));
        }

        private void List_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
            ListItem item = SelectedItems.FirstOrDefault();
            if (item != null && item.IsFolder())
                CurrentFolder = item.Path;
        }

        private void List_MouseClick(object sender, MouseEventArgs e)
        {
            var item = _list.GetItemAt(e.X, e.Y) as ListItem;
            if (item != null)
                ItemClick?.Invoke(this, new FileViewEventArgs(item));
        }

        private void List_ItemDrag(object sender, ItemDragEventArgs e)
        {
            var data = new DataObject(DataFormats.FileDrop, SelectedItems.Select(i => i.Path).ToArray());
            var args = new FileViewDragStartEventArgs(data);
            FileViewDragStart?.Invoke(this, args);
            if (!args.Cancel)
                DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Initialize?.Invoke(this, new InitializeEventArgs());
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            _list.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            _list.ForeColor = ForeColor;
        }
    }
}
