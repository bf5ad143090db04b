/*
 * Builds the top toolbar: a row of tab labels over a row of plugin labels, and turns clicks on
 * them into events for the host. The constructor finds plugins through a PluginServices instance,
 * adds an icon and a label for each one, and starts on the Library tab with the plugin row hidden.
 * The current tab is kept in _activeTab and the current plugin in _activePlugin, while the bold
 * font on a plugin label marks which plugin file-selection calls go to. Switching plugin, leaving
 * Tools for Library, or clicking a report tab first asks the active plugin's OkToUnload, and a
 * false answer cancels the switch. Help menu items open documents whose folder and file names are
 * read from the registry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using DevComponents.DotNetBar;
using ValvobexBSWObjects;
using FreePanoramaTool.GUI.Dialogs;
using FreePanoramaTool.GUI.Languages;
using FreePanoramaTool.GUI.Utilities;
using FreePanoramaTool.GUI.Properties;
using ValvobexThemes;
using Valvobex.Cronos.LicenseManager;
using log4net;
using Mosaik;

namespace FreePanoramaTool.GUI.UserControls
{
    public partial class MainToolbar : UserControl
    {
        /// <summary>
        /// Raised when the label tagged "options" is left-clicked.
        /// </summary>
        public event EventHandler<EventArgs> OptionsSelected;

        public event EventHandler<EventArgs> LibraryTabSelected;

        public event EventHandler<EventArgs> ToolsTabSelected;

        public event EventHandler<EventArgs> ReportTabSelected;

        /// <summary>
        /// Raised when the label tagged "exit" is left-clicked, so the host decides how to close.
        /// </summary>
        public event EventHandler<EventArgs> ExitSelected;

        /// <summary>
        /// Raised after a plugin label click has passed the OkToUnload check, carrying the newly
        /// active plugin.
        /// </summary>
        public event EventHandler<PluginSelectedEventArgs> PluginSelected;

        /// <summary>
        /// Re-raised from PluginServices so that subscribers see this toolbar as the sender.
        /// </summary>
        public event EventHandler<FileSavedEventArgs> FileSavedInPlugin;

        /// <summary>
        /// Label colours read from the stylesheet; together with the fonts below they drive both
        /// selection and hover appearance.
        /// </summary>
        private readonly Color _colorUnselected = ParseStylesheet.GetColor("UnSelected", "Organise", "MainToolbar", "Label");
        private readonly Color _colorSelected = ParseStylesheet.GetColor("Selected", "Organise", "MainToolbar", "Label");
        /// <summary>
        /// The hover colour is taken from the stylesheet's separator entry rather than the label
        /// entry.
        /// </summary>
        private readonly Color _colorMouseEnter = ParseStylesheet.GetColor("Separator1", "Organise", "MainToolbar", "Separator");
        
        /// <summary>
        /// Tab labels are treated as selected when their font size equals _fontSelected's size, so
        /// these two stylesheet fonts need different sizes for hover colouring to work.
        /// </summary>
        private readonly Font _fontNormal = ParseStylesheet.GetFontStyle("UnSelected", "Organise", "MainToolbar", "Label");
        private readonly Font _fontSelected = ParseStylesheet.GetFontStyle("Selected", "Organise", "MainToolbar", "Label");

        /// <summary>
        /// Plugin labels are treated as selected when their font is bold; GetActivePlugin and the
        /// plugin hover handlers both rely on this bold flag.
        /// </summary>
        private readonly Font _fontPluginNormal = new Font("Segeo UI", 10, FontStyle.Regular);
        private readonly Font _fontPluginSelected = new Font("Segeo UI", 10, FontStyle.Bold);

        private Timer _timer;
        /// <summary>
        /// Direction flag for _timer_Tick: true grows the control toward 51 pixels, false shrinks
        /// it toward 24.
        /// </summary>
        private bool _expanding;
        /// <summary>
        /// Starts as the plugin named "Library" (set in CreatePluginsLabels), so clicking that
        /// plugin's label first does nothing until another plugin has been chosen.
        /// </summary>
        private Plugin _activePlugin;

        /// <summary>
        /// Starts as None so that the first SelectTab(Library) call in the constructor is not
        /// skipped by SelectTab's early return.
        /// </summary>
        private ReporterBuildingTab _activeTab = ReporterBuildingTab.None;

        private readonly PluginServices _pluginServices = new PluginServices();

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Order matters: the designer controls must exist before labels are added or styled, and
        /// the language is set before plugins are discovered from the startup folder so that
        /// CreatePluginsLabels can use their names.
        /// </summary>
        public MainToolbar()
        {
            InitializeComponent();

            _pluginServices.Language = FreePanoramaTool.GUI.Properties.Settings.Default.Language;
            _pluginServices.FindPlugins(Application.StartupPath);

            CreatePluginsLabels();

            LoadResourceStrings();

            _labelTools.Font = _fontNormal;

            _timer = new Timer {Interval = 20};
            _timer.Tick += _timer_Tick;

            // Collapses the control to the tab rows, because the Library tab hides the plugin row.
            SelectTab(ReporterBuildingTab.Library);
            _labelLibrary.ForeColor = _colorSelected;

            // Subscribes to a static event, so this toolbar stays referenced by Localization for
            // as long as the subscription exists.
            Localization.LanguageChanged += Localization_LanguageChanged;
          
            _pluginServices.FileSavedInPlugin += _pluginServices_FileSavedInPlugin;

            ApplyStyles();            
        }

        /// <summary>
        /// Overrides the designer colours and fonts with stylesheet values; the Options, Help and
        /// Exit labels share one font and colour read in a single call through the ref parameter.
        /// </summary>
        private void ApplyStyles()
        {
            var toolbarBackground = ParseStylesheet.GetColor("ToolbarBackground", "Organise", "MainToolbar", "Background");
            _tableLayoutPanel.BackColor = toolbarBackground;

            _labelTools.Font = _fontNormal;
            _labelPipe1.ForeColor = _colorUnselected;

            Color color = Color.Empty;
            Font fontStyle = ParseStylesheet.GetFontStyle("Misc", "Organise", "MainToolbar", "Label", ref color);
            _labelOptions.ForeColor = color;
            _labelHelp.ForeColor = color;
            _labelExit.ForeColor = color;

            _labelOptions.Font = fontStyle;
            _labelHelp.Font = fontStyle;
            _labelExit.Font = fontStyle;

            color = ParseStylesheet.GetColor("Separator", "Organise", "MainToolbar", "Separator");
            color = ParseStylesheet.GetColor("Separator1", "Organise", "MainToolbar", "Separator");
        }

        /// <summary>
        /// Forwards a save notification from a plugin, passing a new argument object that copies
        /// the file name.
        /// </summary>
        void _pluginServices_FileSavedInPlugin(object sender, FileSavedEventArgs e)
        {
            EventHandler<FileSavedEventArgs> handler = FileSavedInPlugin;
            if (handler != null)
                handler(this, new FileSavedEventArgs(e.FileName));
        }

        /// <summary>
        /// Acts as a click on the first plugin label, which is Controls[0] because
        /// CreatePluginsLabels adds each label before its picture; pluginLabel_Click ignores the
        /// null event args, and nothing happens if that plugin is already active.
        /// </summary>
        public void SelectFirstPlugin()
        {
            if (_tableLayoutPanelPlugins.Controls.Count > 0)
            {
                var label = _tableLayoutPanelPlugins.Controls[0] as LabelX; //first workflow
                if (label != null)
                {
                    pluginLabel_Click(label, null);
                }
            }
        }

        /// <summary>
        /// A null tag does nothing; a "tools" tag moves to the Tools tab, and any tag then marks
        /// the first plugin as chosen.
        /// </summary>
        public void FileDoubleClicked(string tag)
        {
            if (tag == null)
                return;

            if(tag == "tools")
            {
                SelectTab(ReporterBuildingTab.Tools);
                FireToolsTabSelectedEvent();
            }

            if (_tableLayoutPanelPlugins.Controls.Count > 0)
            {
                for (int i = 0; i < _tableLayoutPanelPlugins.Controls.Count; i++)
                {
                    var label = _tableLayoutPanelPlugins.Controls[i] as LabelX;
                    if (label != null)
                    {
                        // Resets every plugin label to the unselected colour, so the first plugin
                        // is the only one coloured as chosen even when the click below returns
                        // early because it is already active.
                        label.ForeColor = _colorUnselected;
                    }
                }

                var label0 = _tableLayoutPanelPlugins.Controls[0] as LabelX; //first workflow
                if (label0 != null)
                {
                    label0.ForeColor = _colorSelected;
                }
            }
            SelectFirstPlugin();
        }

        /// <summary>
        /// Texts come from the resource class, so calling this again after a language change picks
        /// up the new culture's strings.
        /// </summary>
        private void LoadResourceStrings()
        {
            _labelExit.Text = ValvobexBSW_Resources.BUTTON_EXIT;
            _labelOptions.Text = ValvobexBSW_Resources.BUTTON_OPTIONS;
            _labelLibrary.Text = ValvobexBSW_Resources.TAB_LIBRARY;
            _labelTools.Text = ValvobexBSW_Resources.TAB_ANALYZE;
            _labelHelp.Text = ValvobexBSW_Resources.BUTTON_HELP;
            _menuItemAbout.Text = ValvobexBSW_Resources.MENU_ABOUT;
        }

        public PluginServices Plugins
        {
            get
            {
                return _pluginServices;
            }
        }

        /// <summary>
        /// Pushes the new language into each plugin, then re-reads the plugin's Name for its label,
        /// since the name may depend on the language; controls that are not plugin labels, such as
        /// the icons, are skipped.
        /// </summary>
        private void Localization_LanguageChanged(object sender, EventArgs e)
        {
            foreach (Control control in _tableLayoutPanelPlugins.Controls)
            {
                var label = control as LabelX;
                if (label != null)
                {
                    Plugin plugin = label.Tag as Plugin;
                    if (plugin != null) plugin.Instance.Language = Properties.Settings.Default.Language;
                    if (plugin != null) label.Text = plugin.Instance.Name;
                }
            }

            LoadResourceStrings();
        }

        /// <summary>
        /// Lays out the plugin row as a 70-pixel lead column, then for each plugin an icon column
        /// and an auto-sized label column, then a 100 percent filler. With three plugins the
        /// ColumnCount is 2 + 3 × 2 = 8 and the styles are 70, 16, auto, 32, auto, 32, auto, 100%,
        /// eight in total.
        /// </summary>
        private void CreatePluginsLabels()
        {
            _tableLayoutPanelPlugins.ColumnStyles.Clear();
            _tableLayoutPanelPlugins.ColumnCount = 2 + _pluginServices.AvailablePlugins.Count * 2;
            _tableLayoutPanelPlugins.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70));

            _activePlugin = _pluginServices.GetByName("Library"); //default

            int colIndex = 0;

            foreach (Plugin plugin in _pluginServices.AvailablePlugins)
            {
                int height = 16;
                // colIndex is 1-based, so plugin n puts its icon in column 2n − 1 and its label in
                // column 2n, leaving column 0 as the lead gap.
                colIndex++;

                // The first icon column is 16 pixels, the icon's own width; later ones are 32,
                // which leaves a gap after the previous label.
                if (colIndex > 1)
                    _tableLayoutPanelPlugins.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32));
                else
                    _tableLayoutPanelPlugins.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16));

                _tableLayoutPanelPlugins.ColumnStyles.Add(new ColumnStyle());

                LabelX pluginLabel = new LabelX
                    {
                        Name = plugin.Instance.Name,
                        Text = plugin.Instance.Name,
                        Tag = plugin,
                        AutoSize = true,
                        Font = _fontPluginNormal,
                        Margin = new Padding(3, 1, 3, 3),
                        ForeColor = _colorUnselected
                    };

                _tableLayoutPanelPlugins.Controls.Add(pluginLabel, colIndex * 2, 0);
                pluginLabel.Click += pluginLabel_Click;
                pluginLabel.MouseEnter += pluginLabel_MouseEnter;
                pluginLabel.MouseLeave += pluginLabel_MouseLeave;

                // Docked right so the icon sits against the label in the next column.
                PictureBox picture = new PictureBox {Size = new Size(height, height), SizeMode = PictureBoxSizeMode.Zoom, Image = plugin.Instance.Image, Margin = new Padding(0, 0, 0, 0), Dock = DockStyle.Right};

                _tableLayoutPanelPlugins.Controls.Add(picture, colIndex * 2 - 1, 0);

            }

            _tableLayoutPanelPlugins.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        }

        /// <summary>
        /// Restores the colour after hover: bold labels (the active plugin) go back to the selected
        /// colour, others to the unselected one.
        /// </summary>
        private void pluginLabel_MouseLeave(object sender, EventArgs e)
        {
            var label = sender as LabelX;         
            if (label == null) return;
            if (label.Font.Bold != _fontPluginSelected.Bold)
            {
                label.ForeColor = _colorUnselected;
            }
            else
            {
                label.ForeColor = _colorSelected;
            }
        }

        /// <summary>
        /// The active plugin's label keeps its selected colour on hover; only other labels take the
        /// hover colour.
        /// </summary>
        private void pluginLabel_MouseEnter(object sender, EventArgs e)
        {
            var label = sender as LabelX;
            if (label == null) return;

            if (label.Font.Bold == _fontPluginSelected.Bold)
                return;

            label.ForeColor = _colorMouseEnter;
        }

        /// <summary>
        /// Switching is refused when the clicked plugin is already active or when the current
        /// plugin's OkToUnload returns false; in those cases no event fires and no label changes.
        /// </summary>
        private void pluginLabel_Click(object sender, EventArgs e)
        {
            LabelX label = sender as LabelX;
            if (label == null) return;

            Plugin newPlugin = label.Tag as Plugin;
            if (newPlugin == null)
                return;

            if (newPlugin.Equals(_activePlugin))
                return;

            if (_activePlugin != null)
            {
                bool ok = _activePlugin.Instance.OkToUnload();
                if (!ok) return;
            }

            // The event fires before the labels are restyled, so handlers run while the old label
            // still looks bold.
            _activePlugin = newPlugin;

            FirePluginSelectedEvent(_activePlugin);

            foreach (object obj in _tableLayoutPanelPlugins.Controls)
            {
                var pluginLabel = obj as LabelX;
                if (pluginLabel != null)
                {
                    // Exactly one label ends up bold, which GetActivePlugin relies on to find the
                    // active plugin.
                    if (label.Equals(pluginLabel))
                    {
                        pluginLabel.Font = _fontPluginSelected;
                        pluginLabel.ForeColor = _colorSelected;
                    }
                    else
                    {
                        pluginLabel.Font = _fontPluginNormal;
                        pluginLabel.ForeColor = _colorUnselected;
                    }
                }
            }
        }

        /// <summary>
        /// Steps the height by 5 pixels per tick and stops the timer at the limit. Expanding from
        /// 24 takes 24, 29 … 49, then 54 is clamped to 51; shrinking from 51 goes 46 … 26, then 21
        /// is clamped to 24.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            if (_expanding)
            {
                Height += 5;
                if (Height >= 51)
                {
                    Height = 51;
                    _timer.Enabled = false;
                }
            }
            else
            {
                Height -= 5;
                if (Height <= 24)
                {
                    Height = 24;
                    _timer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The plugin is asked only while the Tools tab is showing; on any other tab, or with no
        /// active plugin, closing is allowed.
        /// </summary>
        public bool AskPluginIfItIsOkToClose()
        {
            bool ok = true;
            if (_activeTab == ReporterBuildingTab.Tools)
            {
                if (_activePlugin != null)
                {
                    ok = _activePlugin.Instance.OkToUnload();
                }
            }

            return ok;
        }

        /// <summary>
        /// Updates the font and colour of the Library and Tools labels and resizes the control;
        /// asking for the tab already active does nothing.
        /// </summary>
        private void SelectTab(ReporterBuildingTab newTab)
        {
            if (_activeTab == newTab)
                return;

            _activeTab = newTab;
            _labelLibrary.Font = (newTab == ReporterBuildingTab.Library) ? _fontSelected : _fontNormal;
            _labelTools.Font = (newTab == ReporterBuildingTab.Tools) ? _fontSelected : _fontNormal;
            _labelLibrary.ForeColor = (newTab == ReporterBuildingTab.Library) ? _colorSelected : _colorUnselected;
            _labelTools.ForeColor = (newTab == ReporterBuildingTab.Tools) ? _colorSelected : _colorUnselected;

            if(_activeTab == ReporterBuildingTab.Tools)
            {
                // Grows the control to show the plugin row. The designer sets margins of 0, so
                // this is the outer panel height plus the plugin panel height; with the outer
                // panel at 43 and plugins at 24 it gives 67.
                Height = _tableLayoutPanel.Height + _tableLayoutPanelPlugins.Height + _tableLayoutPanel.Margin.Bottom + _tableLayoutPanel.Margin.Top + _tableLayoutPanelPlugins.Margin.Top + _tableLayoutPanelPlugins.Margin.Bottom;
                _expanding = true;
            }
            else
            {
                // 43 is the first three outer rows (40 + 3 + 0), which hides the plugin row in the
                // fourth.
                Height = 43;
                _expanding = false;
            }
        }

        /// <summary>
        /// A tab label whose font size matches the selected font counts as selected and keeps its
        /// colour on hover.
        /// </summary>
        private void LabelMouseEnter(object sender, EventArgs e)
        {
            var label = sender as LabelX;
            if (label == null) return;

            if (label.Font.Size == _fontSelected.Size)
                return;

            label.ForeColor = _colorMouseEnter;
        }

        private void LabelMouseLeave(object sender, EventArgs e)
        {
            var label = sender as LabelX;
            if (label == null) return;

            if (label.Font.Size != _fontSelected.Size)
                label.ForeColor = _colorUnselected;
            else
                label.ForeColor = _colorSelected;
        }

        /// <summary>
        /// Dispatches on the label's string Tag. A tab is re-selected only if it is not already
        /// active, and each tab switch sets the label's colour after SelectTab because SelectTab
        /// colours only the Library and Tools labels.
        /// </summary>
        private void LabelClick(object sender, EventArgs e)
        {
            // The direct cast assumes Click is raised with MouseEventArgs, as it is for a mouse
            // click on the label.
            var me = (MouseEventArgs)e;
            if (me.Button != MouseButtons.Left) return; //accept only left button

            var label = sender as LabelX;
            if (label == null) return;

            var labelTag = label.Tag as string;
            if (labelTag == null) return;

            // is it ok to unload current tool?
            if ((_activeTab == ReporterBuildingTab.Tools && labelTag == "library") || labelTag == "report")
            {
                if (_activePlugin != null)
                {
                    bool ok = _activePlugin.Instance.OkToUnload();
                    if (!ok) return;
                }
            }

            //ok to click tab to select it only if it is not already selected
            if (labelTag == "library" && _activeTab != ReporterBuildingTab.Library)
            {
                SelectTab(ReporterBuildingTab.Library);
                FireLibraryTabSelectedEvent();
                label.ForeColor = _colorSelected;
                return;
            }

            //ok to click tab to select it only if it is not already selected
            if (labelTag == "tools" && _activeTab != ReporterBuildingTab.Tools)
            {
                SelectTab(ReporterBuildingTab.Tools);
                FireToolsTabSelectedEvent();
                label.ForeColor = _colorSelected;
                return;
            }

            //ok to click tab to select it only if it is not already selected
            if (labelTag == "report" && _activeTab != ReporterBuildingTab.Report)
            {
                SelectTab(ReporterBuildingTab.Report);
                FireReportTabSelectedEvent();
                label.ForeColor = _colorSelected;
                return;
            }

            if(labelTag == "options")
            {
                FireOptionsSelectedEvent();
                return;
            }

            if (labelTag == "help")
            {
                // Opens the help menu just below the Help label, aligned with its left edge.
                _contextMenuStripHelp.Show(_labelHelp, 0, _labelHelp.Height);
                return;
            }

            if (labelTag == "exit")
            {
                FireExitSelectedEvent();      
                return;
            }
        }

        /// <summary>
        /// Each Fire method copies the handler to a local so that a handler removed between the
        /// null check and the call cannot cause a null invocation.
        /// </summary>
        private void FireExitSelectedEvent()
        {
            EventHandler<EventArgs> handler = ExitSelected;
            if (handler != null)
                handler(this, new EventArgs());
        }

        private void FireLibraryTabSelectedEvent()
        {
            EventHandler<EventArgs> handler = LibraryTabSelected;
            if (handler != null)
                handler(this, new EventArgs());
        }

        private void FireToolsTabSelectedEvent()
        {
            EventHandler<EventArgs> handler = ToolsTabSelected;
            if (handler != null)
                handler(this, new EventArgs());
        }

        private void FireReportTabSelectedEvent()
        {
            EventHandler<EventArgs> handler = ReportTabSelected;
            if (handler != null)
                handler(this, new EventArgs());
        }

        private void FireOptionsSelectedEvent()
        {
            EventHandler<EventArgs> handler = OptionsSelected;
            if (handler != null)
                handler(this, new EventArgs());
        }

        private void FirePluginSelectedEvent(Plugin plugin)
        {
            EventHandler<PluginSelectedEventArgs> handler = PluginSelected;
            if (handler != null) handler(this, new PluginSelectedEventArgs(plugin));
        }

        /// <summary>
        /// Carries the plugin that became active to PluginSelected subscribers.
        /// </summary>
        public class PluginSelectedEventArgs : EventArgs
        {
            private readonly Plugin _plugin;

            public PluginSelectedEventArgs(Plugin plugin)
            {
                _plugin = plugin;
            }

            public Plugin Plugin
            {
                get { return _plugin; }
            }
        }

        /// <summary>
        /// Returns the plugin of the first bold label, or null when none is bold; a bold label's
        /// font style must be exactly Bold, with no other flags, to match.
        /// </summary>
        private Plugin GetActivePlugin()
        {
            Plugin result = null;

            foreach (object obj in _tableLayoutPanelPlugins.Controls)
            {
                var label = obj as LabelX;
                if (label != null && label.Font.Style == FontStyle.Bold)
                {
                    result = label.Tag as Plugin;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Before user is allowed to select another file in the thumbnailview,
        /// make sure everything is ok in the Edit -plugin, and if not return false
        /// so that selection will be cancelled.
        /// </summary> 
        public bool BeforeSelectionChange()
        {
            // The active plugin is looked up before the flag check, though the flag path does not
            // use it.
            var plugin = GetActivePlugin();

            // A pending language change lets one selection pass without asking the plugin, and the
            // flag is cleared so the next change asks again.
            if (bLanguageModified)
            {
                bLanguageModified = false;
                return true;
            }

            // With no active plugin the change is allowed; otherwise the plugin's BeforeSelectFile
            // decides.
            return plugin == null || plugin.Instance.BeforeSelectFile();
        }
        /// <summary>
        /// Set by the host; consumed and reset by the next BeforeSelectionChange call.
        /// </summary>
        public bool bLanguageModified;

        /// <summary> 
        /// When selection changes, tell the plugin about it, so that plugin can (if necessary) open the new file instance.       
        /// </summary>        
        public void SelectionChanged(string fileName, int numberOfFilesSelected)
        {
            // Files with a ".seq" extension are not passed to plugins; the comparison is
            // case-sensitive, so ".SEQ" would go through.
            if (Path.GetExtension(fileName) == ".seq")
            {
                return;
            }

            var plugin = GetActivePlugin();

            if(plugin != null)
            {
                // The control two levels up is given to the plugin as its film strip, so this
                // toolbar must sit inside a parent that itself has a parent.
                plugin.Instance.FilmStrip = Parent.Parent;
                plugin.Instance.SelectedFile = fileName;
            }
        }

        /// <summary>
        /// Sets a grey hover background; for the Help label it also sets _labelHelp, which is the
        /// same control here.
        /// </summary>
        private void ButtonMouseEnter(object sender, EventArgs e)
        {
            var label = sender as LabelX;
            if (label == null) return;

            if (label.Tag != null && (string)label.Tag == "help")
                _labelHelp.BackColor = Color.FromArgb(124,124,124); //eyedropper from visible image because of menu focus dotted rectangle

            label.BackColor = Color.FromArgb(124, 124, 124);
        }

        private void ButtonMouseLeave(object sender, EventArgs e)
        {
            var label = sender as LabelX;
            if (label == null) return;

            if (label.Tag != null && (string)label.Tag == "help")
                _labelHelp.BackColor = Color.Black;

            label.BackColor = Color.Black;
        }

        /// <summary>
        /// The about dialog receives the plugin services, and the using block disposes it after it
        /// closes.
        /// </summary>
        private void _menuItemAbout_Click(object sender, EventArgs e)
        {
            using (FormAbout form = new FormAbout(Plugins))
            {
                form.ShowDialog();              
            }
        }

        /// <summary>
        /// Opens a web page through Process.Start, which hands it to the system's default handler;
        /// any failure is logged rather than shown.
        /// </summary>
        private void _menuItemRegister_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.product-registration.example/registration/");
            }
            catch (Exception ex)
            {
                _log.Error("Cannot navigate to product-registration.example", ex);
            }
        }

        private void _menuItemUserFeedback_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://feedback.vendor-support.example");
            }
            catch (Exception ex)
            {
                _log.Error("Cannot navigate to vendor-support.example", ex);
            }
        }

        /// <summary>
        /// Builds DocPath, then the language folder, then the manual file name; "en" is mapped to
        /// "en-US", so with DocPath "docs" and language "en" the result is "docs\en-US\" followed
        /// by the registry's manual file name.
        /// </summary>
        private void _menuItemManual_Click(object sender, EventArgs e)
        {
            string psPath = GetDocPath();
            string fileName = GetHelpFileName(HelpType.Manual);
            string language = Settings.Default.Language;
            if (language == "en")
                language = "en-US";
            string psPath2 = Path.Combine(psPath, language);
            psPath2 = Path.Combine(psPath2, fileName);
            
            LoadFile(psPath2);
        }

        /// <summary>
        /// Same path scheme as the manual, but with the file name taken from the registry's help
        /// file value.
        /// </summary>
        private void _menuItemHelp_Click(object sender, EventArgs e)
        {
            string psPath = GetDocPath();
            string fileName = GetHelpFileName(HelpType.Chm);
            string language = Settings.Default.Language;
            if (language == "en")
                language = "en-US";
            string psPath2 = Path.Combine(psPath, language);
            psPath2 = Path.Combine(psPath2, fileName);

            LoadFile(psPath2);
        }

          /// <summary>
          /// The white paper sits directly in DocPath, with no language folder.
          /// </summary>
          private void _menuItemRValueWhitePaper_Click(object sender, EventArgs e)
        {
            string psPath = GetDocPath();
            string fileName = Path.Combine(psPath, "Whitepaper on R-values.pdf");
            
            LoadFile(fileName);
        }

        /// <summary>
        /// A missing file is reported to the user with the path in the message; a file that exists
        /// is opened with its associated program, and any failure there is only logged.
        /// </summary>
        private void LoadFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                MessageBoxEx.Show(string.Format(ValvobexBSW_Resources._DOES_NOT_EXIST, fileName), Localization.ApplicationName, MessageBoxButtons.OK);
                return;
            }

            try
            {
                Process.Start(fileName);
            }
            catch (Exception ex)
            {
                _log.Error("Load file " + fileName, ex);
            }

        }

        /// <summary>
        /// Chooses which registry value GetHelpFileName reads.
        /// </summary>
        private enum HelpType
        {
            Manual,
            Chm
        }

        /// <summary>
        /// None is the starting value only; SelectTab is never called with it here.
        /// </summary>
        public enum ReporterBuildingTab
        {
            Library,
            Tools,
            Report,
            None
        }

        /// <summary>
        /// Reads the manual or help file name from the application's key under LocalMachine; if the
        /// key is absent or reading throws, the initial empty string is returned and the error is
        /// logged.
        /// </summary>
        private string GetHelpFileName(HelpType helpType)
        {
            var fileName = string.Empty;
            try
            {
                var hklm = Microsoft.Win32.Registry.LocalMachine;
                var subkey = hklm.OpenSubKey(@"SOFTWARE\VALVOBEX Systems\VALVOBEX BuildIR");
                if (subkey != null)
                {
                    if(helpType == HelpType.Manual)
                        fileName = (string)subkey.GetValue("ManualFileName");
                    else if(helpType == HelpType.Chm)
                        fileName = (string)subkey.GetValue("HelpFileName");
                    subkey.Close();
                }
            }
            catch (Exception ex)
            {
                _log.Error("GetHelpFileName", ex);
            }
            return fileName;
        }

        /// <summary>
        /// Reads the documentation folder from the same key, using the same empty-string and
        /// logging fallback as GetHelpFileName.
        /// </summary>
        private string GetDocPath()
        {
            var fileName = string.Empty;
            try
            {
                var hklm = Microsoft.Win32.Registry.LocalMachine;
                var subkey = hklm.OpenSubKey(@"SOFTWARE\VALVOBEX Systems\VALVOBEX BuildIR");
                if (subkey != null)
                {
                    fileName = (string)subkey.GetValue("DocPath");
                    subkey.Close();
                }
            }
            catch (Exception ex)
            {
                _log.Error("GetDocPath", ex);
            }
            return fileName;
        }

        /// <summary>
        /// Any exception from creating the license manager or showing its viewer is discarded, so
        /// on failure the click has no visible effect.
        /// </summary>
        private void _menuItemShowLicenseInfo_Click(object sender, EventArgs e)
        {
            try
            {
                ILicenseManager licenseManager = new LicenseManager();
                licenseManager.ShowLicenseViewer();
            }
            catch (Exception)
            {
            }
        }
    }
}
