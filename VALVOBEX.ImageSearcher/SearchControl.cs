/*
 * Lets the user choose a folder and set up a search for images by file name and creation date.
 * Clicking Search copies every setting into locals on the user interface thread, raises
 * SearchStarted, then starts a background thread that runs ImageSearch.Run with a test combining
 * NameMatches and the date range. Each hit and the final caption reset are posted back with
 * BeginInvoke. Clicking again during a search only sets the volatile stop flag, which Run checks
 * before each file. Captions can be replaced through the string properties or all at once by
 * LoadLanguage.
 */
using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace VALVOBEX.ImageSearcher
{
    /// <summary>
    /// A form to search a folder for images: one or two texts (joined by AND or OR) that the file
    /// names must hold, options (case, exact match, subfolders) and a range of creation dates.
    /// The search runs off the user interface thread; SearchStarted comes first, then FileFound
    /// for each image found.
    /// </summary>
    public class SearchControl : UserControl
    {
        public delegate void FileFoundEventHandler(object sender, FileFoundEventArgs args);
        public delegate void SearchStartedEventHandler(object sender);

        public event FileFoundEventHandler FileFound;
        public event SearchStartedEventHandler SearchStarted;

        private readonly GroupBox _groupSearchFor = new GroupBox { Text = "Search for", Dock = DockStyle.Top, Height = 72 };
        private readonly TextBox _text1 = new TextBox { Left = 6, Top = 18, Width = 150 };
        private readonly ComboBox _operator = new ComboBox { Left = 160, Top = 18, Width = 60, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox _text2 = new TextBox { Left = 6, Top = 44, Width = 150 };
        private readonly GroupBox _groupOptions = new GroupBox { Text = "Search options", Dock = DockStyle.Top, Height = 86 };
        private readonly CheckBox _caseSensitive = new CheckBox { Text = "Case sensitive", Left = 6, Top = 16, AutoSize = true };
        private readonly CheckBox _exactString = new CheckBox { Text = "Exact string", Left = 6, Top = 38, AutoSize = true };
        private readonly CheckBox _subfolders = new CheckBox { Text = "Search subfolders", Left = 6, Top = 60, AutoSize = true, Checked = true };
        private readonly GroupBox _groupDate = new GroupBox { Text = "Created date", Dock = DockStyle.Top, Height = 92 };
        private readonly CheckBox _useDate = new CheckBox { Text = "Use date", Left = 6, Top = 16, AutoSize = true };
        private readonly Label _labelFrom = new Label { Text = "From:", Left = 6, Top = 42, Width = 40 };
        private readonly DateTimePicker _from = new DateTimePicker { Left = 50, Top = 38, Width = 150, Format = DateTimePickerFormat.Short };
        private readonly Label _labelTo = new Label { Text = "To:", Left = 6, Top = 68, Width = 40 };
        private readonly DateTimePicker _to = new DateTimePicker { Left = 50, Top = 64, Width = 150, Format = DateTimePickerFormat.Short };
        private readonly Label _folder = new Label { Dock = DockStyle.Top, Height = 30, AutoEllipsis = true };
        private readonly Button _changeFolder = new Button { Text = "Change folder...", Dock = DockStyle.Top };
        private readonly Button _search = new Button { Text = "Search", Dock = DockStyle.Top };
        /// <summary>
        /// The two captions are stored apart from the button, so a caption set for the state not
        /// shown now is kept for later.
        /// </summary>
        private string _searchText = "Search";
        private string _stopText = "Stop searching";
        private string _searchFolder;
        /// <summary>
        /// Written on the user interface thread and read by the search thread before every file;
        /// volatile makes each read see the latest write.
        /// </summary>
        private volatile bool _stop;
        /// <summary>
        /// Replaced by each new search; IsSearching is false before the first search and once this
        /// thread has ended.
        /// </summary>
        private Thread _thread;

        public SearchControl()
        {
            _operator.Items.AddRange(new object[] { "AND", "OR" });
            _operator.SelectedIndex = 0;
            _groupSearchFor.Controls.AddRange(new Control[] { _text1, _operator, _text2 });
            _groupOptions.Controls.AddRange(new Control[] { _caseSensitive, _exactString, _subfolders });
            _groupDate.Controls.AddRange(new Control[] { _useDate, _labelFrom, _from, _labelTo, _to });
            // The date pickers start disabled and follow the Use date box from then on.
            _from.Enabled = _to.Enabled = false;
            _useDate.CheckedChanged += (s, e) => _from.Enabled = _to.Enabled = _useDate.Checked;
            _changeFolder.Click += ChangeFolder_Click;
            _search.Click += Search_Click;
            // Docked controls are laid out from the end of the collection, so from top to bottom
            // they show the folder label, Change folder, the search texts, the options, the dates
            // and the Search button.
            Controls.AddRange(new Control[] { _search, _groupDate, _groupOptions, _groupSearchFor, _changeFolder, _folder });
        }

        public bool IsSearching => _thread != null && _thread.IsAlive;

        public string SearchFolder
        {
            get { return _searchFolder; }
            set
            {
                _searchFolder = value;
                _folder.Text = value;
            }
        }

        public string ButtonChangeFolderText { get { return _changeFolder.Text; } set { _changeFolder.Text = value; } }
        public string CheckboxCaseSensitiveText { get { return _caseSensitive.Text; } set { _caseSensitive.Text = value; } }
        public string CheckboxExactString { get { return _exactString.Text; } set { _exactString.Text = value; } }
        public string CheckboxSearchSubfoldersText { get { return _subfolders.Text; } set { _subfolders.Text = value; } }
        public string CheckboxUsedate { get { return _useDate.Text; } set { _useDate.Text = value; } }
        public string GroupboxCreatedDateText { get { return _groupDate.Text; } set { _groupDate.Text = value; } }
        public string GroupboxSearchForText { get { return _groupSearchFor.Text; } set { _groupSearchFor.Text = value; } }
        public string GroupboxSearchOptionsText { get { return _groupOptions.Text; } set { _groupOptions.Text = value; } }
        public string LabelFromText { get { return _labelFrom.Text; } set { _labelFrom.Text = value; } }
        public string LabelToText { get { return _labelTo.Text; } set { _labelTo.Text = value; } }
        /// <summary>
        /// Renaming an item keeps its index, so index 0 still means AND in Search_Click.
        /// </summary>
        public string OptionANDText { get { return (string)_operator.Items[0]; } set { _operator.Items[0] = value; } }
        public string OptionORText { get { return (string)_operator.Items[1]; } set { _operator.Items[1] = value; } }

        public string ButtonSearchText
        {
            get { return _searchText; }
            // While a search runs, the new caption is only stored; it is shown when the search
            // ends.
            set { _searchText = value; if (!IsSearching) _search.Text = value; }
        }

        public string ButtonStopSearchingText
        {
            get { return _stopText; }
            set { _stopText = value; if (IsSearching) _search.Text = value; }
        }

        /// <summary>
        /// Takes the captions of the language from the file resources "ImageSearcher" in the folder,
        /// each under its property's name; captions it has no text for stay as they are.
        /// </summary>
        public void LoadLanguage(string language, string resourcePath)
        {
            try
            {
                ResourceManager resources = ResourceManager.CreateFileBasedResourceManager("ImageSearcher", resourcePath, null);
                var culture = new CultureInfo(language);
                foreach (var property in GetType().GetProperties())
                {
                    // GetProperties also returns the public string properties inherited from
                    // UserControl, such as Text and Name, so a resource under one of those names
                    // sets it too. SearchFolder alone is left out, so a caption file cannot change
                    // the folder.
                    if (property.PropertyType != typeof(string) || !property.CanWrite || property.Name == nameof(SearchFolder))
                        continue;
                    // Looks for the resources file of the culture in the folder and falls back to
                    // the neutral one. A language name CultureInfo does not know throws into the
                    // catch, and an exception partway through keeps the captions already set.
                    string text = resources.GetString(property.Name, culture);
                    if (!string.IsNullOrEmpty(text))
                        property.SetValue(this, text);
                }
            }
            catch (Exception)
            {
                // No resources for the language: the captions stay.
            }
        }

        private void ChangeFolder_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = _searchFolder })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SearchFolder = dialog.SelectedPath;
        }

        private void Search_Click(object sender, EventArgs e)
        {
            if (IsSearching)
            {
                // The button caption is not changed here; the search thread resets it once Run
                // returns.
                _stop = true;
                return;
            }
            // Every control value is read here on the user interface thread, because the search
            // thread must not touch the controls.
            string folder = _searchFolder, text1 = _text1.Text, text2 = _text2.Text;
            bool and = _operator.SelectedIndex == 0, caseSensitive = _caseSensitive.Checked, exact = _exactString.Checked, recursive = _subfolders.Checked;
            // The upper bound is the day after To, at midnight, and is exclusive. From day 3 and
            // To day 5 give the range from day 3 00:00 up to but not including day 6 00:00, so a
            // file created at 23:59 on day 5 still passes.
            DateTime? from = _useDate.Checked ? _from.Value.Date : (DateTime?)null, to = _useDate.Checked ? _to.Value.Date.AddDays(1) : (DateTime?)null;
            // Raised before the thread starts, so listeners can clear old results before any
            // FileFound arrives.
            SearchStarted?.Invoke(this);
            _stop = false;
            _search.Text = _stopText;
            _thread = new Thread(() =>
            {
                // A missing or null folder means no search, but the caption is still reset below.
                if (Directory.Exists(folder))
                    ImageSearch.Run(folder, recursive,
                        file => ImageSearch.NameMatches(file, text1, text2, and, caseSensitive, exact) && InRange(File.GetCreationTime(file), from, to),
                        file => BeginInvoke(new Action(() => FileFound?.Invoke(this, new FileFoundEventArgs(file)))),
                        current => { },
                        () => _stop);
                // Posted after every FileFound of this search, so the caption returns to Search
                // only after all results have been delivered.
                BeginInvoke(new Action(() => _search.Text = _searchText));
            }) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// From is inclusive and to is exclusive; a null bound does not limit.
        /// </summary>
        private static bool InRange(DateTime date, DateTime? from, DateTime? to) =>
            (from == null || date >= from) && (to == null || date < to);
    }
}
