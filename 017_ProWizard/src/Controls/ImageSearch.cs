/*
 * Gathers search criteria from the control's check boxes, date pickers, operator combo box and two
 * text boxes into a reused SearchData, then hands it to a FolderSearch together with the control
 * itself. A single button both starts and stops the search; which of the two it does depends on
 * FolderSearch.IsSearching. The public ThreadStatus and ImageFound methods take a thread state or
 * a found file name. They switch the button text and animation, and raise SearchStarted and
 * FileFound. LoadLanguage copies localized texts from a temporary SearchControl into the headers,
 * labels, option texts and the two stored button texts.
 */
#region

using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using VALVOBEX.ImageSearcher;

#endregion

namespace ProWizard.Controls
{
    /// <summary>
    /// Control for searching image files in a folder.
    /// </summary>
    public partial class ImageSearch : System.Windows.Controls.UserControl
    {
        #region MemberParams

        /// <summary>
        /// One FolderSearch serves every search; its IsSearching state decides whether the button
        /// and the text setters act in search or stop mode.
        /// </summary>
        private ProWizard.Objects.FolderSearch m_folderSearch = new ProWizard.Objects.FolderSearch();
        /// <summary>
        /// Reused across searches. Each click overwrites its fields, except the dates, which are
        /// only replaced when both pickers hold a value.
        /// </summary>
        private ProWizard.Objects.SearchData m_searchData = new ProWizard.Objects.SearchData();
        /// <summary>
        /// A public field, so assigning it directly skips the trailing-separator handling done by
        /// the SearchFolder setter.
        /// </summary>
        public string m_searchFolder = null;
        /// <summary>
        /// The start and stop texts are kept in fields so ThreadStatus can swap the button content
        /// back and forth as the search state changes.
        /// </summary>
        private string m_ButtonSearchText = "Go";
        private string m_ButtonStopSearchingText = "Stop searching";
        private string m_OptionANDText = "AND";
        private string m_OptionORText = "OR";

        /// <summary>
        /// Starts as "default", so a LoadLanguage call with "default" loads nothing until another
        /// language id has been set.
        /// </summary>
        private string m_languageId = "default";

        /// <summary>
        /// Created in code; ThreadStatus shows and plays it while running and hides and stops it
        /// when finished.
        /// </summary>
        VALVOBEX.ImageSearcher.AnimationControl animationSearch4File = new AnimationControl();

        #endregion

        /// <summary>
        /// Called when search has started
        /// </summary>
        public delegate void SearchStartedEventHandler(object sender);

        /// <summary>
        /// Raised only from ThreadStatus when the state becomes Running.
        /// </summary>
        public event SearchStartedEventHandler SearchStarted;

        /// <summary>
        /// Called by event handlers
        /// </summary>
        public delegate void FileFoundEventHandler(object sender, FileFoundEventArgs e);

        /// <summary>
        /// Called when a file is found
        /// </summary>
        public event FileFoundEventHandler FileFound;
        /// <summary>
        /// Part of function InvokeRequired
        /// </summary>
        /// <param name="fileName"></param>
        public delegate void ImageFoundDelegate(string fileName);

        /// <summary>
        /// Part of function InvokeRequired - busy receiving
        /// </summary>
        /// <param name="sts"></param>
        public delegate void ThreadStatusDelegate(SearchThreadState sts);

        /// <summary>
        /// Part of function InvokeRequired
        /// </summary>
        /// <param name="folder"></param>
        public delegate void SearchingFolderDelegate(string folder);


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ImageSearch()
        {
            InitializeComponent();

            // attach the event handler for the search button
            this.buttonSearch.Click += new System.Windows.RoutedEventHandler(this.buttonSearch_Click);
            // Both pickers start at today's date with a zero time of day; the time part is rebuilt
            // anyway when a search starts.
            dateTimePickerStart.SelectedDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            dateTimePickerEnd.SelectedDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets search folder where searching will start
        /// </summary>
        public string SearchFolder
        {
            get { return m_searchFolder; }
            set
            {
                // A null value is ignored and the previous folder is kept.
                if (value == null)
                {
                    return;
                }
                m_searchFolder = value;
                // Ensures the folder ends with a separator, e.g. on Windows "C:\Images" becomes
                // "C:\Images\", while "C:\Images\" is left unchanged.
                if (!m_searchFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    m_searchFolder = m_searchFolder + Path.DirectorySeparatorChar;
                }
            }
        }
        /// <summary>
        /// Groupbox header text for search criterias
        /// </summary>
        public string GroupboxSearchForText { get { return this.groupBoxSearchFor.Header.ToString(); } set { this.groupBoxSearchFor.Header = value; } }
        
        /// <summary>
        /// Groupbox header text for search options
        /// </summary>
        public string GroupboxSearchOptionsText { get { return this.groupBoxOptions.Header.ToString(); } set { this.groupBoxOptions.Header = value; } }
        /// <summary>
        /// Groupbox header text for date criterias
        /// </summary>
        public string GroupboxCreatedDateText { get { return this.groupBoxCreatedDate.Header.ToString(); } set { this.groupBoxCreatedDate.Header = value; } }

        /// <summary>
        /// Search button text
        /// during searching this button will also indicate as a stop searching button
        /// </summary>
        public string ButtonSearchText
        {
            get { return m_ButtonSearchText; }
            set
            {
                m_ButtonSearchText = value;
                // While a search runs the new text is only stored; ThreadStatus puts it on the
                // button when the search completes or stops.
                if (!m_folderSearch.IsSearching())
                {
                    buttonSearch.Content = m_ButtonSearchText;
                }
            }
        }


        /// <summary>
        /// Search button text
        /// during searching this button will also indicate the current folder
        /// </summary>
        public string ButtonStopSearchingText
        {
            get { return m_ButtonStopSearchingText; }
            set
            {
                m_ButtonStopSearchingText = value;
                // The reverse case: the stop text is shown at once only if a search is already
                // running, otherwise ThreadStatus applies it later.
                if (m_folderSearch.IsSearching())
                {
                    buttonSearch.Content = m_ButtonStopSearchingText;
                }
            }
        }


        /// <summary>
        /// Combobox text for logical AND operation
        /// </summary>
        public string OptionANDText
        {
            get { return m_OptionANDText; }
            set
            {
                m_OptionANDText = value;
                // Rebuilds the combo box items so the new text appears, keeping the current
                // selection.
                SetOptionStrings();
            }
        }


        /// <summary>
        /// Combobox text for logical OR operation
        /// </summary>
        public string OptionORText
        {
            get { return m_OptionORText; }
            set
            {
                m_OptionORText = value;
                SetOptionStrings();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Stops searching
        /// </summary>
        public void StopSearching()
        {
            // Only asks FolderSearch to stop when a search is actually running.
            if (m_folderSearch.IsSearching())
            {
                m_folderSearch.StopSearching();
            }

        }

        private void SearchControl_Load(System.Object sender, System.EventArgs e)
        {
            // Fills the operator combo box with the two current option texts.
            SetOptionStrings();
        }

        private void SetOptionStrings()
        {
            // The selection is read before Clear because clearing the items resets it. For
            // example, with OR selected the index 1 is restored after the rebuild, and a missing
            // selection (-1) falls back to 0, which means AND.
            int index = comboBoxOperator.SelectedIndex;
            comboBoxOperator.Items.Clear();
            comboBoxOperator.Items.Add(m_OptionANDText);
            comboBoxOperator.Items.Add(m_OptionORText);
            if (index < 0)
            {
                index = 0;
            }
            comboBoxOperator.SelectedIndex = index;
        }
    /// <summary>
    /// Part of function InvokeRequired
    /// </summary>
    /// <param name="fileName"></param>
    public void ImageFound(string fileName)
        {
            // The event is only raised when there is a subscriber; it carries just the file name.
            if (FileFound != null)
            {
                FileFound(this, new FileFoundEventArgs(fileName));
            }
        }
    /// <summary>
    /// Part of function InvokeRequired
    /// </summary>
    /// <param name="folder"></param>
    public void SearchingFolder(string folder)
        {
        }

        /// <summary>
        /// Part of function InvokeRequired
        /// </summary>
        /// <param name="sts"></param>
        public void ThreadStatus(SearchThreadState sts)
        {
            switch (sts)
            {
                // Completed and Stopped both restore the search text and hide and stop the
                // animation.
                case SearchThreadState.Completed:
                case SearchThreadState.Stopped:
                    buttonSearch.Content = m_ButtonSearchText;
                    animationSearch4File.Visible = false;
                    animationSearch4File.Stop();
 
                    break;
                case SearchThreadState.Running:
                    buttonSearch.Content = m_ButtonStopSearchingText;
                    animationSearch4File.Visible = true;
                    animationSearch4File.Play();
                    // Refresh is called after Play so the animation is redrawn right away.
                    animationSearch4File.Refresh();

                    // SearchStarted fires each time a Running state arrives, and only if someone
                    // subscribed.
                    if (this.SearchStarted != null)
                    {
                        SearchStarted(this);
                    }
                    break;
            }
        }

        private void buttonSearch_Click(System.Object sender, System.EventArgs e)
        {
            // While searching, the click acts as a stop request and returns without touching the
            // criteria.
            if (m_folderSearch.IsSearching())
            {
                m_folderSearch.StopSearching();
                return;
            }
            m_searchData.m_searchFolder = m_searchFolder;
            // A null IsChecked, the indeterminate state, counts as false here and for the other
            // three check boxes.
            bool? yesNo = checkBoxCaseSensitive.IsChecked;  
            if ((yesNo == true) && yesNo.HasValue)
            {
                m_searchData.m_caseSensitive = true;
            }
            else
            {
            	m_searchData.m_caseSensitive = false;
            }
            yesNo = checkBoxExactString.IsChecked;  
            if ((yesNo == true) && yesNo.HasValue)
            {
                m_searchData.m_exactstring = true;
            }
            else
            {
            	m_searchData.m_exactstring = false;
            }
            yesNo = checkBoxSearchSubfolders.IsChecked;  
            if ((yesNo == true) && yesNo.HasValue)
            {
                m_searchData.m_searchRecursive = true;
            }
            else
            {
            	m_searchData.m_searchRecursive = false;
            }
            yesNo = checkBoxUseDate.IsChecked;  
            if ((yesNo == true) && yesNo.HasValue)
            {
                m_searchData.m_useDates = true;
            }
            else
            {
            	m_searchData.m_useDates = false;
            }
            // The start date is set to 00:00:00 and the end date to 23:59:59, so the whole end day
            // is included. For example, start and end both set to today covers all of today. If
            // either picker is empty, the dates from the previous search are kept.
            if (dateTimePickerStart.SelectedDate != null && dateTimePickerEnd.SelectedDate != null)
            {
                m_searchData.m_startDate = new DateTime(dateTimePickerStart.SelectedDate.Value.Year, dateTimePickerStart.SelectedDate.Value.Month, dateTimePickerStart.SelectedDate.Value.Day, 0, 0, 0);
                m_searchData.m_endDate = new DateTime(dateTimePickerEnd.SelectedDate.Value.Year, dateTimePickerEnd.SelectedDate.Value.Month, dateTimePickerEnd.SelectedDate.Value.Day, 23, 59, 59);
            }

            // Index 0 means AND; any other index, including -1, means OR.
            m_searchData.m_logicalOperator = ((comboBoxOperator.SelectedIndex == 0) ? ProWizard.Objects.SearchData.LogicalOperator.AND : ProWizard.Objects.SearchData.LogicalOperator.OR);
            m_searchData.m_text1 = textBoxSearch1.Text;
            m_searchData.m_text2 = textBoxSearch2.Text;

            // The folder is passed both inside the data and as its own argument, with the control
            // as the first argument.
            m_folderSearch.StartSearch(this, m_searchFolder, m_searchData);

        }

        private void checkBoxUseDate_CheckedChanged(object sender, System.EventArgs e)
        {
            // HasValue is true for both the checked and the unchecked state, so the group box is
            // disabled only in the indeterminate state.
            groupBoxCreatedDate.IsEnabled = checkBoxUseDate.IsChecked.HasValue;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Load all language specific strings
        /// </summary>
        /// <param name="languageId">Language Id</param>
        /// <param name="resPath">Path to resource dll, empty if used into main project, e.g. linked files</param>
        public void LoadLanguage(string languageId, string resPath)
        {
            // If new strings - load them
            if (languageId != m_languageId)
            {
                // The id is stored before loading, so a second call with the same id does nothing.
                m_languageId = languageId;
                System.Globalization.CultureInfo langId = new System.Globalization.CultureInfo(languageId);

                // A temporary SearchControl loads the strings for the language from resPath; only
                // its text properties are read.
                SearchControl searchCtrl = new SearchControl();
                searchCtrl.LoadLanguage(m_languageId, resPath);
                this.groupBoxSearchFor.Header = searchCtrl.GroupboxSearchForText;
                this.groupBoxCreatedDate.Header = searchCtrl.GroupboxCreatedDateText;
                this.txtFrom.Text = searchCtrl.LabelFromText;
                this.txtTo.Text = searchCtrl.LabelToText;
                // These go through the property setters, so the combo box is rebuilt with the new
                // texts and keeps its selection.
                this.OptionANDText = searchCtrl.OptionANDText;
                this.OptionORText = searchCtrl.OptionORText;
                this.groupBoxOptions.Header = searchCtrl.GroupboxSearchOptionsText;
                this.checkBoxExactString.Content = searchCtrl.CheckboxExactString;
                this.checkBoxSearchSubfolders.Content = searchCtrl.CheckboxSearchSubfoldersText;
                this.checkBoxCaseSensitive.Content = searchCtrl.CheckboxCaseSensitiveText;
                this.checkBoxUseDate.Content = searchCtrl.CheckboxUsedate;
                // The button content and both stored texts are written directly, so later
                // ThreadStatus switches use the new language.
                this.buttonSearch.Content = searchCtrl.ButtonSearchText;
                this.m_ButtonSearchText = searchCtrl.ButtonSearchText;
                this.m_ButtonStopSearchingText = searchCtrl.ButtonStopSearchingText;
            }
        }
        #endregion
        private void checkBoxUseDate_Click(object sender, RoutedEventArgs e)
        {
            // Any click on the use-date box enables both date pickers.
            dateTimePickerEnd.IsEnabled = dateTimePickerStart.IsEnabled = true;
        }

        private void checkBoxUseDate_Unchecked(object sender, RoutedEventArgs e)
        {
            // Disables both date pickers when the use-date box becomes unchecked.
            dateTimePickerEnd.IsEnabled = dateTimePickerStart.IsEnabled = false;
        }
    }
}
