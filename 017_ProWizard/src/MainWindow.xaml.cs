/*
 * Drives a four-step report wizard window: the user picks a document template, collects images
 * into report pages, edits text and voice comments per page, and fills in report properties before
 * Finish builds the report. Steps change through the SelectedTab setter, whose LoadUserControls
 * call sets toolbar styles and visibility, while Back and Next work out the current step from
 * which control is visible. The chosen template and image folders are stored as serialized PIDL
 * files and reselected in MainWindow_Loaded, with the m_loaded and m_templateRestored flags
 * steering the first AfterSelect events. A whole session can be saved to and reopened from a
 * binary WizardState file, and CreateReport turns pages and properties into a ProReport that
 * Serializer.WritePro passes to WordApp.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;

using LogicNP.FolderViewControl;
using LogicNP.FileViewControl;
using WizardClassLibrary;

using ProWizard.Objects;
using static NewReport.Objects.ExtensionMethods;
using ProWizard.Controls;
using ProWizard.Enums;

using System.Windows.Media.Imaging;
using VALVOBEX.ImageSearcher;



namespace ProWizard
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Constants
        
        /// <summary>
        /// Win32 broadcast handle: a message sent to it reaches every top-level window, which
        /// MainWindow_Loaded uses to announce that this window has started.
        /// </summary>
        private const int HWND_BROADCAST = 0xffff;
        #endregion

        #region member variables


        /// <summary>
        /// Template file in use. It is seeded from settings in the constructor, replaced by
        /// WordTemplateChanged and RestoreTemplate, and copied into ProReport.Template by
        /// InitProReport, so this field is what the built report uses.
        /// </summary>
        private string m_templatePath = string.Empty;
        private string m_oldTemplatePath = string.Empty;
        private string m_templateFolder = string.Empty;
        /// <summary>
        /// Page number handed to SetTemplate whenever the remembered template is reapplied, in the
        /// constructor and on the No answer in WordTemplateChanged; RestoreTemplate passes 1
        /// instead.
        /// </summary>
        private int m_templatePageNo = -1;
        /// <summary>
        /// Shared one-shot flag for both folder trees. MainWindow_Loaded sets it when restoring;
        /// the first image-tree AfterSelect clears it after reselecting the stored image folder,
        /// and the template tree honours it only together with m_templateRestored, so if the image
        /// event runs first the template event takes its normal path.
        /// </summary>
        private bool m_loaded;
        /// <summary>
        /// Limits the template tree's restore branch to a single run: after the first restoring
        /// AfterSelect, every later selection updates the template folder and settings.
        /// </summary>
        private bool m_templateRestored;
        /// <summary>
        /// Shell item of the last chosen template folder, written to pwpidl.dat on every step
        /// change, on close and before a report is built. It stays null until the template tree
        /// handler or SelectDefaultTemplateFolder assigns it, and LoadUserControls and CreateReport
        /// skip saving while it is null.
        /// </summary>
        private PIDL m_lastPIDL;
        /// <summary>
        /// Reused for every unrecorded file in btnAddAssociatedImages_Click; after OpenImage
        /// succeeds, IsIR decides whether the file counts as an IR image or a photo.
        /// </summary>
        private ImageHelper m_reportImage = new ImageHelper();
        private Dictionary<string, string> m_imageUniqueID = new Dictionary<string, string>();
        /// <summary>
        /// Set only in OpenWizardState from reportPropertiesControl; when it is null there, no
        /// template is loaded and the stored report properties are not restored.
        /// </summary>
        private TemplateFile m_templateFile = null;
        /// <summary>
        /// Backing field of SelectedTab. Assigning it directly changes what UpdateVoiceButtons and
        /// EnableDisableButtons see without running LoadUserControls, so the visible step would not
        /// follow.
        /// </summary>
        public LoadControl selectedTab = LoadControl.Templates;
        private string DesktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        /// <summary>
        /// Session files default to a subfolder of the user's Documents folder; the DefaultDir
        /// property creates it on first read so both session dialogs can open there.
        /// </summary>
        private string defaultDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\VALVOBEX Systems";

        /// <summary>
        /// Shell item of the image folder, persisted to imageFolderPidl.dat. It is set from the
        /// image tree, from SelectDefaultImagePath and from a loaded session, and saved on close
        /// and before report creation.
        /// </summary>
        private PIDL imageFolderPIDL;
        /// <summary>
        /// True only while OpenWizardState runs; every exit path of that method, including the
        /// early return after a failed template restore, sets it back to false.
        /// </summary>
        private bool wizardRestoring = false;
        /// <summary>
        /// Cleared at the end of MainWindow_Loaded, so the default-folder branch there can only run
        /// on the first Loaded event.
        /// </summary>
        private bool firstShow = true;
        /// <summary>
        /// Set once CreateReport succeeds so the Closing handler closes without asking the exit
        /// question again.
        /// </summary>
        private bool isFinishClicked = false;

        /// <summary>
        /// True when the report has at least one page or the comments control holds edited items;
        /// the non-short-circuit | evaluates both counts. WordTemplateChanged uses it to decide
        /// whether switching templates has to be confirmed.
        /// </summary>
        private bool isWizardEdited
        {
            get
            {
                return this.reportListViewControl.ReportListItems.Count > 0 | this.txtCommentsControl.EditItem.Count > 0 ;
            }
        }

        /// <summary>
        /// Single shared popup whose UserResult callers read after Show, so the value outlives each
        /// dialog; Open_Click and Save_Click preset it to Yes so that skipping the question counts
        /// as consent. The constructor replaces this instance with a fresh one before any use.
        /// </summary>
        public MessagePopup displayMessage = new MessagePopup();
        /// <summary>
        /// Temp folder for sketch images under LocalApplicationData. InitProReport points photos
        /// saved without sketch at files of the same name here, and buttonFinish_Click deletes
        /// every file in it after a successful report.
        /// </summary>
        public string path;
        /// <summary>
        /// Index of the selected preview page, forwarded to the report list; it is -1 when the
        /// preview list has no selection.
        /// </summary>
        public int selectedPage { get; set; }
        /// <summary>
        /// Separates user template picks from the reselection done after the user answers No. After
        /// No it is false; if reselecting the old template raises WordTemplateChanged again, that
        /// call finds the flag false, skips the prompt and only sets it back to true.
        /// </summary>
        private bool isUserChangedTemplate = true;
        /// <summary>
        /// Started in the constructor before any SetTemplate call needs it, passed to SetTemplate
        /// and WordApp.CreateReport, used by SavePIDL to record failures, and ended in OnClosed.
        /// </summary>
        Log m_log;
        /// <summary>
        /// Path picked in the most recent confirmed open or save dialog; it is null until one of
        /// them is confirmed, and GetWizardFilename returns it unchanged.
        /// </summary>
        private string wizardFileName;

        #endregion

        /// <summary>
        /// Language resources are loaded before InitializeComponent and LoadResourceStrings so
        /// every label comes out localized. The remembered template is applied before
        /// WordTemplateChanged is subscribed, so that initial restore cannot reach the change
        /// confirmation. Setting SelectedTab near the end runs LoadUserControls and shows the
        /// template step.
        /// </summary>
        public MainWindow()
        {
            LoadBehavior.InitializeWordTemplatesAndSampleImages();
            ReportResourceManager.LoadLanguage(WizardClassLibrary.Language.GetLanguage());
            path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Temp\\SketchImages";
            InitializeComponent();
            m_log = new Log();
            m_log.StartLogging( "prowizard.log");

            displayMessage = new MessagePopup();

            // An empty template-folder setting skips this whole restore block, leaving preview,
            // properties and report list without a template until the user picks one.
            SelectTemplateControl.TemplateFolder = ProWizard.Properties.Settings.Default.TemplateFolder;
            m_templatePath = ProWizard.Properties.Settings.Default.Template;

            if (SelectTemplateControl.TemplateFolder != string.Empty)
            {
                // The third argument tells SetTemplate whether pages exist; the report list is
                // still empty during construction, so it is false here.
                SelectTemplateControl.SetTemplate(m_templatePath, m_templatePageNo, (reportListViewControl.ReportListItems.Count > 0), m_log);
                SelectTemplateControl.FillTemplatesListView();
                SelectTemplateControl.SelectLastTemplate();
                TemplatePreviewControl.FillPreviewTemplateListView(m_templatePath);
                // The preview control loads the template; its TemplateFile object is then handed
                // to the properties control and the report list so all three work from the same
                // loaded template.
                reportPropertiesControl.m_TemplateFile = TemplatePreviewControl.m_TemplateFile;
                reportPropertiesControl.FillPropertyList();
                reportListViewControl.TemplateFile = TemplatePreviewControl.m_TemplateFile;
            }

            ImageSearch.SearchStarted +=ImageSearch_SearchStarted;
            SelectTemplateControl.WordTemplateChanged += SelectTemplateControl_WordTemplateChanged;
            ImageSearch.FileFound += ImageSearch_FileFound;
  

            txtCommentsControl.PlayVoiceComment += txtCommentsControl_PlayVoiceComment;
            reportListViewControl.VoiceCommentFinished += reportListViewControl_VoiceCommentFinished;
            this.Loaded += MainWindow_Loaded;
           
            btnTemplates.Click += btnTemplates_Click;
            btnImages.Click += btnImages_Click;
            btnTextComments.Click += btnTextComments_Click;
            btnReportProperties.Click += btnReportProperties_Click;

            reportListViewControl.SelectedIndexChanged += reportListViewControl_SelectedIndexChanged;

            // Preview selection decides which template page the selected report page uses, through
            // listBoxPreview_SelectionChanged.
            TemplatePreviewControl.listBoxPreview.SelectionChanged += listBoxPreview_SelectionChanged;

            // Runs while the report list is empty, so page-related buttons start disabled.
            EnableDisableButtons();

            this.Closing += new System.ComponentModel.CancelEventHandler(MainWindow_Closing);

            imgListViewControl.ItemDblClick += imgListViewControl_ItemDblClick;
          
            // Assigning through the property runs LoadUserControls; m_lastPIDL is still null here,
            // so nothing is written to the PIDL file yet.
            SelectedTab = LoadControl.Templates;

            LoadResourceStrings();
            UpdateVoiceButtons();
          
            imageListViewSearchControl.DoubleClicked += imageListViewSearchControl_doubleClicked;
        }

        /// <summary>
        /// Search-result double-clicks pass the clicked paths straight to AddImages, the same call
        /// the add buttons use.
        /// </summary>
        private void imageListViewSearchControl_doubleClicked(List<string> items)
        {
            this.reportListViewControl.AddImages(items.ToArray());
        }


        /// <summary>
        /// Forwards the preview index to the report list, which updates the template page of its
        /// selected page; a cleared selection forwards -1.
        /// </summary>
        private void listBoxPreview_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
                selectedPage = this.TemplatePreviewControl.listBoxPreview.SelectedIndex;
                this.reportListViewControl.UpdateTemplatePage(selectedPage);
        }

        /// <summary>
        /// When playback ends the buttons return to the idle state, with Play enabled only if the
        /// selected page still has a recording.
        /// </summary>
        private void reportListViewControl_VoiceCommentFinished(object sender)
        {
            UpdateVoiceButtons();
        }

        /// <summary>
        /// Acts only on the text-comments step, where the voice buttons are shown, and leaves them
        /// untouched elsewhere. It sets the idle state: Pause and Stop off, Play on only when
        /// HasVoiceComment reports a recording.
        /// </summary>
        private void UpdateVoiceButtons()
        {
            if (selectedTab == LoadControl.TextComments)
            {
                txtCommentsControl.btnPlayResume.IsEnabled = reportListViewControl.HasVoiceComment();
                txtCommentsControl.btnPause.IsEnabled = false;
                txtCommentsControl.btnStop.IsEnabled = false;
            }
        }

        /// <summary>
        /// Adds every selected file, not only the one under the pointer, then sets Cancel so the
        /// file view skips its own double-click handling.
        /// </summary>
        private void imgListViewControl_ItemDblClick(object sender, FileViewCancelEventArgs e)
        {
            List<string> args = new List<string>();
            foreach (ListItem item in this.imgListViewControl.SelectedItems)
            {
                args.Add(item.Path);
            }
            this.reportListViewControl.AddImages(args.ToArray());
            e.Cancel = true;
        }

        /// <summary>
        /// Asks the exit question unless Finish already produced a report. On Yes, settings and
        /// both folder PIDLs are saved and the whole application is shut down; any other answer
        /// sets Cancel and keeps the window open.
        /// </summary>
        void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            string strMessage = ReportResourceManager.GetResourceString("STRING_EXIT_QUESTION");

            if (isFinishClicked || (displayMessage.Show(strMessage, ReportResourceManager.GetAppName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == Result.Yes))
            {
                ProWizard.Properties.Settings.Default.Save();
                SavePIDL(m_lastPIDL, LoadControl.Templates);
                SavePIDL(imageFolderPIDL, LoadControl.Images);
            
                App.Current.Shutdown();
            }
            else
                e.Cancel = true;


        }

        /// <summary>
        /// Runs after Closing. Folder PIDLs and settings are written again only when the window is
        /// in Normal state, while printer cleanup and EndLogging run however the window was sized,
        /// so m_log must not be used after this point.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (WindowState == WindowState.Normal)
            {
                SavePIDL(m_lastPIDL, LoadControl.Templates);
                SavePIDL(imageFolderPIDL, LoadControl.Images);
                ProWizard.Properties.Settings.Default.Save();
            }

            LoadBehavior.DeleteNeeviaPrinters();
            m_log.EndLogging();
        }


        #region public properties

        /// <summary>
        /// Every assignment, even of the current value, rebuilds the visible step through
        /// LoadUserControls; Back, Next and the tab buttons all navigate through here.
        /// </summary>
        public LoadControl SelectedTab
        {
            get { return selectedTab; }
            set
            {
                selectedTab = value;
                LoadUserControls(selectedTab);
            }
        }

        /// <summary>
        /// Creates the folder lazily, so reading the property has a side effect;
        /// Directory.CreateDirectory also creates any missing parent folders.
        /// </summary>
        private string DefaultDir
        {
            get {
                if (!Directory.Exists(defaultDir))
                    Directory.CreateDirectory(defaultDir);
                return defaultDir;
            }
        }

        #endregion

        /// <summary>
        /// UserResult is preset to Yes so that with no report properties the session opens without
        /// a prompt; when properties exist, the answer to the popup decides. A Yes leads to
        /// OpenWizardState and a refresh of the Open and Save buttons.
        /// </summary>
        private void Open_Click(object sender, RoutedEventArgs e)
        {

            this.displayMessage.UserResult = ProWizard.Enums.Result.Yes;
            if (this.reportPropertiesControl.ReportPropertyList.Count > 0)
            {
                string strMessage = ReportResourceManager.GetResourceString("STRING_OPEN_WIZARD_SESSION_QUESTION");                
                displayMessage.Show(strMessage, ReportResourceManager.GetAppName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }


            if (this.displayMessage.UserResult == ProWizard.Enums.Result.Yes)
            {
                this.OpenWizardState();
                EnableOpenSaveButtons();
            }


        }

        /// <summary>
        /// Same consent pattern as Open_Click: the question is only asked when report properties
        /// exist, otherwise the save dialog follows directly.
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            this.displayMessage.UserResult = ProWizard.Enums.Result.Yes;
            if (this.reportPropertiesControl.ReportPropertyList.Count > 0)
            {
                string strMessage = ReportResourceManager.GetResourceString("STRING_QUERY_SAVE_SESSION");
                displayMessage.Show(strMessage, ReportResourceManager.GetAppName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if (this.displayMessage.UserResult == ProWizard.Enums.Result.Yes)
            {
                this.SaveWizardState();
                EnableOpenSaveButtons();
            }




        }


        #region private / protected methods

        /// <summary>
        /// The sender passes a command whose text is compared case-insensitively with Play, Pause
        /// and Stop. Buttons switch to the playing state only when resume or play reports success;
        /// a failed call leaves them as they were. Example: after Pause, a Play command finds
        /// IsVoicePaused true and resumes; if that resume fails, the else-if chain does not fall
        /// back to a fresh PlayVoiceComment.
        /// </summary>
        void txtCommentsControl_PlayVoiceComment(object data)
        {
            if (string.Compare(data.ToString(), "Play", true) == 0)
            {
                if (reportListViewControl.IsVoicePaused())
                {
                    if (reportListViewControl.ResumeVoiceComment())
                    {
                        this.txtCommentsControl.btnPause.IsEnabled = true;
                        this.txtCommentsControl.btnStop.IsEnabled = true;
                        this.txtCommentsControl.btnPlayResume.IsEnabled = false;
                        return;
                    }
                }
                else if (this.reportListViewControl.PlayVoiceComment())
                {
                    
                    this.txtCommentsControl.btnPause.IsEnabled = true;
                    this.txtCommentsControl.btnStop.IsEnabled = true;
                    this.txtCommentsControl.btnPlayResume.IsEnabled = false;
                    return;
                }
            }
            else if (string.Compare(data.ToString(), "Pause", true) == 0)
            {
                // Pausing keeps Stop available and lets Play act as resume.
                this.reportListViewControl.PauseVoiceComment();
                this.txtCommentsControl.btnPause.IsEnabled = false;
                this.txtCommentsControl.btnStop.IsEnabled = true;
                this.txtCommentsControl.btnPlayResume.IsEnabled = true;
                return;

            }
            else if (string.Compare(data.ToString(), "Stop", true) == 0)
            {
                // After Stop only Play stays enabled.
                this.reportListViewControl.StopVoiceComment();
                this.txtCommentsControl.btnPause.IsEnabled = false;
                this.txtCommentsControl.btnStop.IsEnabled = false;
                this.txtCommentsControl.btnPlayResume.IsEnabled = true;
            }
           

        }
        #endregion

        #region events
        #region  Events that can be replaced with styles

        /// <summary>
        /// The two view buttons act as a radio pair, each unchecking the other; the size slider is
        /// enabled only in thumbnail view.
        /// </summary>
        private void btnDetailView_Click(object sender, RoutedEventArgs e)
        {
            this.btnThumbnailView.IsChecked = false;
            this.imageSlider.IsEnabled = false;
            this.imgListViewControl.Visibility = Visibility.Visible;
            this.imgListViewControl.ViewStyle = ViewStyles.Detail;

        }

        private void btnThumbnailView_Click(object sender, RoutedEventArgs e)
        {
            this.btnDetailView.IsChecked = false;
            this.imageSlider.IsEnabled = true;
            this.imgListViewControl.ViewStyle = ViewStyles.Thumbnail;
            this.imgListViewControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The current step is recognized by which control is visible rather than by selectedTab;
        /// the images step counts as active when either the folder list or the search results are
        /// shown. Returning to a folder step goes through UpdateTemplateTab or UpdateImageTab so
        /// the stored folder is reselected.
        /// </summary>
        private void buttonBack_Click(object sender, RoutedEventArgs e)
        {
            if (this.imgListViewControl.Visibility == System.Windows.Visibility.Visible || this.imageListViewSearchControl.Visibility == System.Windows.Visibility.Visible)
            {
                UpdateTemplateTab();
            }
            else if (this.txtCommentsControl.Visibility == System.Windows.Visibility.Visible)
            {
                UpdateImageTab();
            }
            else if (this.reportPropertiesControl.Visibility == System.Windows.Visibility.Visible)
            {
                SelectedTab = LoadControl.TextComments;
            }
        }

        /// <summary>
        /// Switches the images step to the search results list and empties it, so the FileFound
        /// events of this search fill it from scratch.
        /// </summary>
        void ImageSearch_SearchStarted(object sender)
        {
            this.imgListViewControl.Visibility = System.Windows.Visibility.Hidden;
            this.imageListViewSearchControl.Visibility = System.Windows.Visibility.Visible;
            this.imageListViewSearchControl.ClearImageList();
        }

        /// <summary>
        /// Mirrors buttonBack_Click; no branch handles the properties step, where LoadUserControls
        /// disables Next. Entering the images step goes through UpdateImageTab so the remembered
        /// image folder is selected first.
        /// </summary>
        private void buttonNext_Click(object sender, RoutedEventArgs e)
        {
            if (this.SelectTemplateControl.Visibility == System.Windows.Visibility.Visible)
            {
                UpdateImageTab();
            }
            else if (this.imgListViewControl.Visibility == System.Windows.Visibility.Visible || this.imageListViewSearchControl.Visibility == System.Windows.Visibility.Visible)
            {
                SelectedTab = LoadControl.TextComments;

            }
            else if (this.txtCommentsControl.Visibility == System.Windows.Visibility.Visible)
            {
                SelectedTab = LoadControl.ReportProperties;
            }
        }

        /// <summary>
        /// On success isFinishClicked is set first so Closing does not ask again, then the sketch
        /// temp folder is emptied and the window closed. Any exception, from report building or
        /// from deleting the temp files, is swallowed and leaves the window open.
        /// </summary>
        private void buttonFinish_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (CreateReport())
                {
                    isFinishClicked = true;       // to avoid additional display of Exit Dialog
                    string[] tempFileNames = Directory.GetFiles(path);
                    foreach (string fileName in tempFileNames)
                    {
                        File.Delete(fileName);
                    }

                    this.Close();
                }
            }
            catch (Exception)
            {
                //Do nothing
            }

        }

        /// <summary>
        /// Takes all search results when that list is showing, otherwise every file of the current
        /// folder list, then refreshes buttons that depend on the page count.
        /// </summary>
        private void btnAddAllImages_Click(object sender, RoutedEventArgs e)
        {

            if (imageListViewSearchControl.Visibility == System.Windows.Visibility.Visible)
            {
                reportListViewControl.AddImages(imageListViewSearchControl.GetAllItems());
            }
            else
            {
                List<string> args = new List<string>();
                foreach (ListItem item in this.imgListViewControl.Items)
                {
                    args.Add(item.Path);
                }
                reportListViewControl.AddImages(args.ToArray());
            }
            EnableDisableButtons();
        }

        /// <summary>
        /// Same source choice as btnAddAllImages_Click, limited to the selected entries.
        /// </summary>
        private void btnAddSelectedImages_Click(object sender, RoutedEventArgs e)
        {
            if (imageListViewSearchControl.Visibility == System.Windows.Visibility.Visible)
            {
                reportListViewControl.AddImages(this.imageListViewSearchControl.GetSelectedItems());
            }
            else
            {
                
                List<string> args = new List<string>();
                foreach (ListItem item in this.imgListViewControl.SelectedItems)
                {
                    args.Add(item.Path);
                }
                reportListViewControl.AddImages(args.ToArray());
            }
            EnableDisableButtons();
        }

        /// <summary>
        /// Moving a page changes the selected index, so the move buttons' enabled state is
        /// recomputed after each move.
        /// </summary>
        private void btnMovePageDown_Click(object sender, RoutedEventArgs e)
        {
            reportListViewControl.MoveDown();
            EnableDisableButtons();
        }

        private void btnMovePageUp_Click(object sender, RoutedEventArgs e)
        {
            reportListViewControl.MoveUp();
            EnableDisableButtons();
        }

        /// <summary>
        /// Returns at once when nothing is selected. After removal, if an item is still selected,
        /// idx is clamped to the new last index to pick whose comments to show. Example: 3 pages,
        /// the third deleted, 2 left: Math.Min(2, 1) = 1 shows the new last page; with no selection
        /// left the comment editor is reset.
        /// </summary>
        private void btnDeleteSelectedPage_Click(object sender, RoutedEventArgs e)
        {
            if (reportListViewControl.SelectedItems.Count() == 0)
            {
                return;
            }

            int idx = reportListViewControl.SelectedIndex;
            if (idx >= 0)
            {
                reportListViewControl.RemoveAt(idx);
                // Playback stops on every deletion and the voice buttons go back to idle.
                reportListViewControl.StopVoiceComment();
                UpdateVoiceButtons();
            }
            if (reportListViewControl.SelectedItems.Count() > 0)
            {
                idx = Math.Min(idx, reportListViewControl.ReportListItems.Count() - 1);
                txtCommentsControl.FillTextComments(reportListViewControl.ReportListItems[idx]);
            }
            else
            {
                this.txtCommentsControl.InitTextComments();
            }
            this.btnDeleteAllPages.IsEnabled = reportListViewControl.ReportListItems.Count() > 0;
            EnableDisableButtons();
        }

        /// <summary>
        /// Besides the pages it clears IROpened and PhotosOpened, the record of already classified
        /// files that btnAddAssociatedImages_Click checks first, and resets lastPageCount to 0 as
        /// OpenWizardState and the template switch also do.
        /// </summary>
        private void btnDeleteAllPages_Click(object sender, RoutedEventArgs e)
        {

            reportListViewControl.ReportListItems.Clear();
            reportListViewControl.IROpened.Clear();
            reportListViewControl.PhotosOpened.Clear();
            reportListViewControl.StopVoiceComment();
            this.txtCommentsControl.btnPlayResume.IsEnabled = false;
            reportListViewControl.lastPageCount = 0;
            this.txtCommentsControl.InitTextComments();
            EnableDisableButtons();

        }

        /// <summary>
        /// An empty selection returns before EnableDisableButtons, so the buttons keep their
        /// previous state; with several pages selected, only the first one's comments are shown.
        /// </summary>
        private void reportListViewControl_SelectedIndexChanged(object sender)
        {
            if (this.reportListViewControl.SelectedItems.Count() == 0)
            {
                return;
            }
            else
                this.txtCommentsControl.FillTextComments(this.reportListViewControl.SelectedItems[0]);

            EnableDisableButtons();

        }


        /// <summary>
        /// Raised once per file the search finds; each path is appended to the search results list
        /// as it arrives.
        /// </summary>
        void ImageSearch_FileFound(object sender, VALVOBEX.ImageSearcher.FileFoundEventArgs e)
        {
           string fileName = Path.GetFileName(e.FileName);

           imageListViewSearchControl.FillListView(e.FileName);
           
        }


        private void btnTextComments_Click(object sender, RoutedEventArgs e)
        {
            SelectedTab = LoadControl.TextComments;
        }

        private void btnReportProperties_Click(object sender, RoutedEventArgs e)
        {
            SelectedTab = LoadControl.ReportProperties;
        }

        private void btnTemplates_Click(object sender, RoutedEventArgs e)
        {
            UpdateTemplateTab();
        }

        private void btnImages_Click(object sender, RoutedEventArgs e)
        {
            UpdateImageTab();
        }

        /// <summary>
        /// The stored image PIDL is reselected first; the file list, search folder and ImageFolder
        /// setting then all take the tree's current node, which stays the old selection when
        /// nothing was stored or the node could not be selected.
        /// </summary>
        private void UpdateImageTab()
        {
            this.btnDetailView.Visibility = System.Windows.Visibility.Visible;
            this.btnThumbnailView.Visibility = System.Windows.Visibility.Visible;

            PIDL lastSelectedPid = ReadPIDL(LoadControl.Images);
            if (lastSelectedPid != null)
            {
                this.folderView.SelectNode(lastSelectedPid, true);
            }
            this.imgListViewControl.CurrentFolder = this.folderView.SelectedNode.Path;
            this.ImageSearch.SearchFolder = this.folderView.SelectedNode.Path;
            ProWizard.Properties.Settings.Default.ImageFolder = this.folderView.SelectedNode.Path;
            
            SelectedTab = LoadControl.Images;
        }

        /// <summary>
        /// The template folder is re-read from settings, which the template tree handler and
        /// RestoreTemplate keep current; the view-style buttons are hidden because they only serve
        /// the image lists.
        /// </summary>
        private void UpdateTemplateTab()
        {
            this.btnDetailView.Visibility = System.Windows.Visibility.Hidden;
            this.btnThumbnailView.Visibility = System.Windows.Visibility.Hidden;

            SelectTemplateControl.TemplateFolder = ProWizard.Properties.Settings.Default.TemplateFolder;

            PIDL lastSelectedPid = ReadPIDL(LoadControl.Templates);
            if (lastSelectedPid != null)
            {
                this.folderViewTemplate.SelectNode(lastSelectedPid, true);
            }

            SelectedTab = LoadControl.Templates;
        }

        /// <summary>
        /// Selects the sample images folder under My Pictures and writes its PIDL at once, so later
        /// ReadPIDL calls find it. The file list, search and settings then use whatever node the
        /// tree has selected.
        /// </summary>
        private void SelectDefaultImagePath()
        {
            string imagePath = GetThermaCAMImageFolder();
            folderView.SelectNode(imagePath, true);

            imageFolderPIDL = folderView.SelectedNode.Pidl;
            SavePIDL(imageFolderPIDL, LoadControl.Images);

            this.imgListViewControl.CurrentFolder = this.folderView.SelectedNode.Path;
            this.ImageSearch.SearchFolder = this.folderView.SelectedNode.Path;
            ProWizard.Properties.Settings.Default.ImageFolder = this.folderView.SelectedNode.Path;
        }

        /// <summary>
        /// Every caption and tooltip comes from ReportResourceManager, whose language the
        /// constructor loaded before this call.
        /// </summary>
        private void LoadResourceStrings()
        {
            buttonCancel.Content = ReportResourceManager.GetResourceString("BUTTON_CANCEL");
            buttonBack.Content = ReportResourceManager.GetResourceString("BUTTON_BACK");
            buttonNext.Content = ReportResourceManager.GetResourceString("BUTTON_NEXT");
            buttonFinish.Content = ReportResourceManager.GetResourceString("BUTTON_FINISH");
            tbSearchFor.Text = ReportResourceManager.GetResourceString("STRING_SEARCHFOLDERS");

            btnTemplates.Content = ReportResourceManager.GetResourceString("TAB_TEMPLATES");
            btnImages.Content = ReportResourceManager.GetResourceString("TAB_IMAGES");
            btnTextComments.Content = ReportResourceManager.GetResourceString("TAB_TEXTCOMMENTS");
            btnReportProperties.Content = ReportResourceManager.GetResourceString("TAB_REPORTPROPS");

            btnSave.Content = ReportResourceManager.GetResourceString("STRING_SAVE");
            btnOpen.Content = ReportResourceManager.GetResourceString("STRING_OPEN");
            btnSave.ToolTip = ReportResourceManager.GetResourceString("BUTTON_SAVE_WIZARD_STATE");
            btnOpen.ToolTip = ReportResourceManager.GetResourceString("BUTTON_OPEN_WIZARD_STATE");
            btnDefault.Content = ReportResourceManager.GetResourceString("STRING_VALVOBEX_DEFAULT_TEMPLATES");

            btnAddCommentsFromTemplate.ToolTip = ReportResourceManager.GetResourceString("BUTTON_ADD_TEXTCOMMENT_FROM_TEMPLATE");
            btnGetSettings.ToolTip = ReportResourceManager.GetResourceString("STRING_BUTTONTOOLTIP_MERGEFROMPROPERTYSETTINGS");
            btnRevertSettings.ToolTip = ReportResourceManager.GetResourceString("STRING_BUTTONTOOLTIP_USETEMPLATESETTINGS");
            btnSaveSettings.ToolTip = ReportResourceManager.GetResourceString("STRING_BUTTONTOOLTIP_SAVEPROPERTYSETTINGS");

            btnMovePageUp.ToolTip = ReportResourceManager.GetResourceString("STRING_MOVE_PAGE_UP");
            btnMovePageDown.ToolTip = ReportResourceManager.GetResourceString("STRING_MOVE_PAGE_DOWN");
            btnDeleteSelectedPage.ToolTip = ReportResourceManager.GetResourceString("STRING_DELETE_PAGE");
            btnDeleteAllPages.ToolTip = ReportResourceManager.GetResourceString("STRING_DELETE_ALL_PAGES");
            btnAddAssociatedImages.ToolTip = ReportResourceManager.GetResourceString("STRING_ADD_ASSOCIATED_IMAGES");
            btnAddAllImages.ToolTip = ReportResourceManager.GetResourceString("STRING_ADD_ALL_IMAGES");
            btnAddSelectedImages.ToolTip = ReportResourceManager.GetResourceString("STRING_ADD_SELECTED_IMAGES");
            btnThumbnailView.ToolTip = ReportResourceManager.GetResourceString("BUTTON_VIEW_THUMBNAILS");
            btnDetailView.ToolTip = ReportResourceManager.GetResourceString("BUTTON_VIEW_DETAILS");
        }

        /// <summary>
        /// Settings are saved and printer cleanup runs before Close; Close still goes through
        /// MainWindow_Closing, so the exit question is asked and a No keeps the window open.
        /// </summary>
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            ProWizard.Properties.Settings.Default.Save();
            LoadBehavior.DeleteNeeviaPrinters();
            this.Close();
        }

        /// <summary>
        /// Two paths depending on isWizardEdited. Unedited: the new template is applied straight
        /// away, an empty path first clearing the preview images. Edited: the user is asked only
        /// when the template list has a selection and the change did not come from the No-branch
        /// reselection; Yes applies the template and discards all pages and comments, No reapplies
        /// m_templatePath with its page number.
        /// </summary>
        void SelectTemplateControl_WordTemplateChanged(string templatePath)
        {


            if (isWizardEdited)
            {
                string strMessage = ReportResourceManager.GetResourceString("STRING_CHANGE_TEMPLATE");
                // A -1 index means the template list has no selection; such events skip the prompt
                // and only reset the flag.
                if (this.SelectTemplateControl.listBoxTemplates.SelectedIndex != -1 && isUserChangedTemplate)
                {
                    displayMessage.Show(strMessage, ReportResourceManager.GetAppName(), MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                    if (displayMessage.UserResult == ProWizard.Enums.Result.Yes)
                    {
                        isUserChangedTemplate = true;
                        m_templatePath = templatePath;
                        TemplatePreviewControl.FillPreviewTemplateListView(templatePath);
                        reportPropertiesControl.m_TemplateFile = TemplatePreviewControl.m_TemplateFile;
                        reportPropertiesControl.FillPropertyList();
                        reportListViewControl.TemplateFile = TemplatePreviewControl.m_TemplateFile;
                        // Yes discards every page and resets lastPageCount and the comment editor,
                        // so the report restarts on the new template.
                        this.reportListViewControl.ReportListItems.Clear();
                        reportListViewControl.lastPageCount = 0;
                        this.txtCommentsControl.InitTextComments();
                    }
                    else if (displayMessage.UserResult == ProWizard.Enums.Result.No)
                    {
                        isUserChangedTemplate = false;
                        SelectTemplateControl.SetTemplate(m_templatePath, m_templatePageNo, (reportListViewControl.ReportListItems.Count > 0), m_log);
                        SelectTemplateControl.SelectLastTemplate();
                        TemplatePreviewControl.FillPreviewTemplateListView(m_templatePath);
                        reportPropertiesControl.m_TemplateFile = TemplatePreviewControl.m_TemplateFile;
                        reportPropertiesControl.FillPropertyList();
                        reportListViewControl.TemplateFile = TemplatePreviewControl.m_TemplateFile;
                    }                    
                }
                else
                    isUserChangedTemplate = true;
            }
            else
            {
                if (templatePath == string.Empty)
                {
                    m_templatePath = templatePath;
                    TemplatePreviewControl.ImageListPreview.Clear();
                }
                m_templatePath = templatePath;
                TemplatePreviewControl.FillPreviewTemplateListView(templatePath);
                reportPropertiesControl.m_TemplateFile = TemplatePreviewControl.m_TemplateFile;
                reportPropertiesControl.FillPropertyList();
                reportListViewControl.TemplateFile = TemplatePreviewControl.m_TemplateFile;

                // Only the unedited path refreshes the Open and Save buttons.
                EnableOpenSaveButtons();
            }
        }


        /// <summary>
        /// Gathers candidate paths from whichever list is showing, sorts them into photos and IR
        /// images, then lets AddAssociatedPhotos fill photo slots from IR images already on pages
        /// and AddAssociatedIR fill IR slots from photos. A file found in neither opened list that
        /// OpenImage rejects is dropped.
        /// </summary>
        private void btnAddAssociatedImages_Click(object sender, RoutedEventArgs e)
        {
            // Sort the images into photos and IR images before
            // associating them with the report pages.

            List<string> patchedPhotos = new List<string>();
            List<string> patchedIR     = new List<string>();

            try
            {
                List<string> argsArray = new List<string>();
                if (imageListViewSearchControl.Visibility == System.Windows.Visibility.Visible)
                {
                    foreach (string item in this.imageListViewSearchControl.GetAllItems())
                    {
                        argsArray.Add(item);
                    }
                }
                else
                {
                    foreach (ListItem item in this.imgListViewControl.Items)
                    {
                        argsArray.Add(item.Path);
                    }
                }

                // PhotosOpened is checked before IROpened, so a path recorded in both counts as a
                // photo; only unrecorded paths are opened from disk.
                foreach (string item in argsArray)
                {
                    if (reportListViewControl.PhotosOpened.Contains(item))
                    {
                        patchedPhotos.Add(item);
                    }
                    else if (reportListViewControl.IROpened.Contains(item))
                    {
                        patchedIR.Add(item);
                    }
                    else if (m_reportImage.OpenImage(item))
                    {
                        if (m_reportImage.IsIR)
                        {
                            patchedIR.Add(item);
                        }
                        else
                        {
                            patchedPhotos.Add(item);
                        }
                    }

                }
                AddAssociatedPhotos(patchedPhotos.ToArray());
                AddAssociatedIR(patchedIR.ToArray());
            }
            finally
            {
                // The finally block restores the arrow cursor even when opening a file throws.
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion
        #endregion







        /// <summary>
        /// The null checks matter because ValueChanged can fire while InitializeComponent sets the
        /// slider's initial value, before the named list controls are assigned. Convert.ToInt32
        /// rounds half to even, so 96.4 and 96.5 both give 96x96 thumbnails, while the search list
        /// takes the raw double.
        /// </summary>
        private void imageSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.imgListViewControl != null)
            {
                this.imgListViewControl.ThumbnailSize = new System.Drawing.Size(Convert.ToInt32(e.NewValue), Convert.ToInt32(e.NewValue));
            }
            if (this.imageListViewSearchControl != null)
            {
                this.imageListViewSearchControl.ItemHeight = e.NewValue;
                this.imageListViewSearchControl.ItemWidth = e.NewValue;
            }
        }


        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            SelectDefaultTemplateFolder();
        }


        #region main window

        /// <summary>
        /// Reads the template directory from the reporting key under HKLM and expands environment
        /// variables in it; without the key it returns with nothing changed. Otherwise it selects
        /// that folder, fills the template list, stores the folder PIDL and clears the preview and
        /// the saved Template setting, so no template from the old folder stays selected.
        /// </summary>
        private void SelectDefaultTemplateFolder()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting");
            if (key == null)
                return;

            string path = key.GetValue("TemplateDir") as string;
            path = Valvobex.Cronos.Diagnostics.Log.Extensions.ExpandEnvironmentVariables(path);

            SelectTemplateControl.TemplateFolder = path;
            folderViewTemplate.SelectNode(path, true);
            SelectTemplateControl.FillTemplatesListView();
            
            m_lastPIDL = folderViewTemplate.SelectedNode.Pidl;
            SavePIDL(m_lastPIDL, LoadControl.Templates);
            
            TemplatePreviewControl.SelectedTemplate.Text = string.Empty;
            TemplatePreviewControl.imageListPreview.Clear();
            ProWizard.Properties.Settings.Default.Template = string.Empty;                
        }

        /// <summary>
        /// Order matters: icon, search language and load behavior come first, then the stored
        /// folders are reselected, and only afterwards are the AfterSelect handlers attached, so on
        /// first load these programmatic selections reach no handler and cannot overwrite the
        /// stored folders.
        /// </summary>
        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            // The icon comes from an embedded resource looked up by its manifest name, so moving
            // or renaming that file changes the name needed here.
            System.IO.Stream icon = assembly.GetManifestResourceStream("ProWizard.Images.ProWizard.Images.ico");
            this.Icon = BitmapFrame.Create(icon);

            EnableOpenSaveButtons();
            ImageSearch.LoadLanguage(WizardClassLibrary.Language.GetLanguage(), ReportResourceManager.GetResourcePath() + "ImageSearcher");

            LoadBehavior.ResetLoadBehavior();
            LoadBehavior.EnableAddins();

            PatchPreviewCache();

            // RegisterWindowMessage returns the same ID in every process for the same string, so
            // any window that registered that name can recognize this broadcast; SendNotifyMessage
            // does not wait for windows on other threads.
            Win32.SendNotifyMessage((IntPtr)HWND_BROADCAST, (IntPtr)(long)Win32.RegisterWindowMessage("VALVOBEXAppStartedMsg"), IntPtr.Zero, IntPtr.Zero);


            // Default folders are picked here only on the first show, with no session restore
            // running and m_templateFolder not empty.
            if (firstShow && (!wizardRestoring && m_templateFolder != string.Empty))
            {
                SelectDefaultTemplateFolder();                
                SelectDefaultImagePath();
            }


            try
            {
                // A stored template PIDL that can no longer be selected falls back to
                // GetDefaultTemplateFolder, used only when non-empty and existing; no stored PIDL
                // at all means SelectDefaultTemplateFolder.
                PIDL lastSelectedPid = ReadPIDL(LoadControl.Templates);
                if (lastSelectedPid != null)
                {
                    m_loaded = true;
                    if (!folderViewTemplate.SelectNode(lastSelectedPid, true))
                    {
                        // Fall back to the default template folder.
                        string path = GetDefaultTemplateFolder();
                        if ((path.Length > 0) && Directory.Exists(path))
                        {
                            folderViewTemplate.SelectNode(path, true);
                        }
                    }
                }
                else//otherwise - set the word template folder
                {
                    SelectDefaultTemplateFolder();
                }

                // Images follow the same pattern, falling back to the sample images folder or,
                // with nothing stored, to SelectDefaultImagePath.
                PIDL imgfolderpid = ReadPIDL(LoadControl.Images);
                if (imgfolderpid != null)
                {
                    if (!folderView.SelectNode(imgfolderpid, true))
                    {
                        // Fall back to the sample images folder.
                        string path = GetThermaCAMImageFolder();
                        if ((path.Length > 0) && Directory.Exists(path))
                        {
                            folderView.SelectNode(path, true);
                        }
                    }
                 }
                 else
                 {
                     SelectDefaultImagePath();
                 }

                

                folderViewTemplate.AfterSelect += folderViewTemplate_AfterSelect;
                folderView.AfterSelect += FolderViewWPF_AfterSelect;
                
                // Set after the handlers are attached, so the first AfterSelect of each tree goes
                // through its restore branch.
                m_loaded = true;
            }
                
            catch
            {
                //cant find it, no big deal; the folder handlers are still attached
                folderViewTemplate.AfterSelect += folderViewTemplate_AfterSelect;
                // An exception anywhere in the restore still attaches both handlers, so later
                // folder picks keep updating lists and settings.
                folderView.AfterSelect += FolderViewWPF_AfterSelect;
            }

            firstShow = false;
        }
        #endregion
       
        /// <summary>
        /// The folder tree column is shown only on the template and images steps, with a 200 pixel
        /// minimum; with GridUnitType.Auto the 200 is ignored and the column sizes to its content.
        /// Other steps collapse it to zero width and hide the splitter.
        /// </summary>
        private void SetNavigationPaneWidth()
        {
            if (selectedTab == LoadControl.Templates || selectedTab == LoadControl.Images )
            {
                this.Col1.Width = new GridLength(200, GridUnitType.Auto);
                this.Col1.MinWidth = 200;
                this.gridSplitterLeft.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.Col1.Width = new GridLength(0);
                this.Col1.MinWidth = 0;
                this.gridSplitterLeft.Visibility = System.Windows.Visibility.Collapsed;
            }
        }


        #region save/restore wizard state
        /// <summary>
        /// Restores a saved session in this order: file dialog, deserializing WizardState through
        /// WizardStateBinder, RestoreTemplate, image folder, pages, properties, then the saved
        /// step. A failed template restore shows an error and stops before pages are touched; any
        /// exception is reported with its message. Report pages are replaced, not merged.
        /// </summary>
        private void OpenWizardState()
        {
            wizardRestoring = true;
            try
            {
                BinaryFormatter deserializer = new BinaryFormatter { Binder = new WizardStateBinder() };

                Microsoft.Win32.OpenFileDialog openFileDlg = new Microsoft.Win32.OpenFileDialog();

                //create the filter
                string filterText = ReportResourceManager.GetResourceString("STRING_FILTER_WIZARDSESSIONFILE");
                // When the lookup yields "???" a built-in filter for .dat session files is used;
                // SaveWizardState applies the same rule, so both dialogs match.
                if (filterText == "???")
                {
                    filterText = "Wizard Session File (*.dat)|*.dat";
                }

                openFileDlg.Filter = filterText;
                openFileDlg.AddExtension = true;
                openFileDlg.InitialDirectory = DefaultDir;

                Nullable<bool> userClickedOk = openFileDlg.ShowDialog();

                // Cancelling returns here; the finally block still clears wizardRestoring.
                if (userClickedOk == false)
                {
                    return;
                }

                wizardFileName = openFileDlg.FileName;

                Stream stream = File.OpenRead(GetWizardFilename());

                WizardState wizardState = (WizardState)deserializer.Deserialize(stream);

                stream.Close();

                // RestoreTemplate fails when the stored template folder or the template file no
                // longer exists.
                if (!RestoreTemplate(wizardState))
                {
                    string strMessage = ReportResourceManager.GetResourceString("STRING_CANNOT_OPEN_WIZARD_SESSION");
                    displayMessage.Show(strMessage, ReportResourceManager.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    wizardRestoring = false;
                    return;
                }

                // A session without an image folder keeps the current one.
                if ( wizardState.ImageFolder != null )
                {
                    folderView.AfterSelect += FolderViewWPF_AfterSelect;
                    imageFolderPIDL = wizardState.ImageFolder;
                    folderView.SelectNode(imageFolderPIDL, true);
                }

                reportListViewControl.ReportListItems.Clear();
                reportListViewControl.lastPageCount = 0;
                foreach (ProReportPage object1 in wizardState.Report.ReportPages)
                {
                    reportListViewControl.AddPage(object1);
                }

                // RestoreTemplate has just handed the loaded TemplateFile to
                // reportPropertiesControl; if none loaded, the stored properties are skipped and
                // the current list is kept.
                m_templateFile = reportPropertiesControl.m_TemplateFile;

                if (m_templateFile != null)
                {
                    reportPropertiesControl.ReportPropertyList.Clear();
                    foreach (ReportProperty object1 in wizardState.Report.ReportProperties)
                    {
                        ExReportProperty prop = new ExReportProperty();
                        prop.PropertyLabel = object1.PropertyLabel;
                        prop.PropertyValue = object1.PropertyValue;
                        reportPropertiesControl.ReportPropertyList.Add(prop);
                    }
                }
                
                // Assigned through the property so LoadUserControls shows the step the session was
                // saved on.
                SelectedTab = wizardState.TabPage;
            }
            
            catch (Exception wizExp)
            {
                string strMessage = ReportResourceManager.GetResourceString("STRING_WIZARD_SESSION_ERROR");
                displayMessage.Show(strMessage + wizExp.Message, ReportResourceManager.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                wizardRestoring = false;
            }

        }


        /// <summary>
        /// Compares Environment.OSVersion against 6.0.0 and also requires the Win32NT platform.
        /// </summary>
        private bool RunOnVista()
        {
            return (Environment.OSVersion.Version >= new Version("6.0.0")) && (Environment.OSVersion.Platform == PlatformID.Win32NT);
        }

        /// <summary>
        /// Tries, in order, the saved TemplateFolder setting, the TemplateDir registry value, then
        /// WordApp's user templates path with an IR subfolder; a candidate is returned only if the
        /// folder exists, otherwise the empty string. Example: a user templates path of D:\Tpl or
        /// D:\Tpl\ both become D:\Tpl\IR. Unlike SelectDefaultTemplateFolder, the registry value is
        /// not environment-expanded here.
        /// </summary>
        private string GetDefaultTemplateFolder()
        {
            string templatePath = ProWizard.Properties.Settings.Default.TemplateFolder;
            if ((templatePath.Length > 0) && Directory.Exists(templatePath))
            {
                return templatePath;
            }

            // Get the default folder for report templates
            try
            {
                // A missing key leaves key null so GetValue throws; the empty catch keeps
                // templatePath at the settings value, which then fails the existence check and
                // leads to the WordApp fallback.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting");
                templatePath = key.GetValue("TemplateDir") as string;
            }
            catch { }

            if ((templatePath == null) || (templatePath.Length == 0) || !Directory.Exists(templatePath))
            {
                if (WordApp.StartApp())
                {
                    templatePath = WordApp.GetUserTemplatesPath();
                    if (templatePath.Length > 0)
                    {
                        if (!templatePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        {
                            templatePath += Path.DirectorySeparatorChar;
                        }
                        templatePath += "IR";
                    }
                }
            }

            if ((templatePath != null) && (templatePath.Length > 0) && Directory.Exists(templatePath))
            {
                return templatePath;
            }

            // Else: pick default
            return string.Empty;
        }

        /// <summary>
        /// Runs the dictionary patch for the current user until it succeeds: MarkCacheAsPatched is
        /// reached only after PatchDictionary returns, and the empty catch leaves the flag unset so
        /// a later load tries again.
        /// </summary>
        private void PatchPreviewCache()
        {
            if (TemplateFiles.IsCachePatched())
            {
                return;
            }

            try
            {
                string userName = Environment.UserName;

                TemplateFiles templates = new TemplateFiles();
                templates.PatchDictionary(userName);

                TemplateFiles.MarkCacheAsPatched();
            }
            catch { }
        }

        /// <summary>
        /// Builds My Pictures plus the sample images subfolder without checking that it exists, so
        /// callers that need an existing folder test it themselves, as MainWindow_Loaded does.
        /// </summary>
        private string GetThermaCAMImageFolder()
        {
            string settingPath = string.Empty;

            try
            {
                settingPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                settingPath += "\\VALVOBEX Systems\\Sample Images";
            }
            catch
            {}

            if (settingPath == null)
                settingPath = string.Empty;
            return settingPath;
        }


        /// <summary>
        /// Each tab has its own file under the roaming application data folder; any other tab
        /// leaves the name empty. Every failure, whether missing file, unreadable data or empty
        /// name, is swallowed and returns null, which callers take as nothing stored.
        /// </summary>
        private PIDL ReadPIDL(LoadControl tab)
        {
            string filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string fileName = string.Empty;
            PIDL returnPID = null;

            if (tab == LoadControl.Templates)
            {
                fileName = filePath + "\\VALVOBEX Systems\\VALVOBEX Reporter\\pwpidl.dat";

            }
            else if (tab == LoadControl.Images)
            {
                fileName = filePath + "\\VALVOBEX Systems\\VALVOBEX Reporter\\imageFolderPidl.dat";
            }

            try
                {
                BinaryFormatter deserializer = new BinaryFormatter();
                Stream stream = File.OpenRead(fileName);
                returnPID = (PIDL)deserializer.Deserialize(stream);
                stream.Close();

            }
            catch
            {
                //do nothing! cant find it, no big deal
            }
            return returnPID;
        }

        /// <summary>
        /// FileMode.Create overwrites the previous file; the folder itself is not created here, so
        /// if it is missing the open throws and the error is only logged. A tab other than
        /// Templates or Images leaves the name empty and ends the same way.
        /// </summary>
        private void SavePIDL(PIDL pidl, LoadControl tab)
        {
            string fileName = string.Empty;
            string filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

            if (tab == LoadControl.Templates)
            {
                fileName = filePath + "\\VALVOBEX Systems\\VALVOBEX Reporter\\pwpidl.dat";
            }
            else if (tab == LoadControl.Images)
            {
                fileName = filePath + "\\VALVOBEX Systems\\VALVOBEX Reporter\\imageFolderPidl.dat";
            }

            try
            {
                BinaryFormatter serializer = new BinaryFormatter();
                Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                serializer.Serialize(stream, pidl);

                stream.Close();
            }
            catch (Exception e )
            {
                m_log.LogEvent(NSpring.Logging.Level.Exception, "SavePidl: " + e.Message);
            }
        }

        #endregion

        /// <summary>
        /// Saves the template PIDL on every step change, then sets toolbar styles and visibility
        /// for the chosen step: Back is disabled on the template step, Next on the properties step,
        /// and the default-templates button is enabled only on the template step.
        /// SetNavigationPaneWidth runs last and reads selectedTab, already updated by the setter.
        /// </summary>
        private void LoadUserControls(LoadControl c)
        {
            if (m_lastPIDL != null)
                SavePIDL(m_lastPIDL, LoadControl.Templates);
        
            

            if (c == LoadControl.Templates)
            {
                this.btnTemplates.Style = (Style) this.Resources["ToolBarSelectedButtonStyle"];
                this.btnImages.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];
                this.btnTextComments.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];
                this.btnReportProperties.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];

                this.folderViewTemplate.Visibility = System.Windows.Visibility.Visible;
                this.folderView.Visibility = System.Windows.Visibility.Hidden;
                this.TemplatePreviewControl.Visibility = System.Windows.Visibility.Visible;
                this.imgListViewControl.Visibility = System.Windows.Visibility.Hidden;
                this.imageListViewSearchControl.Visibility = System.Windows.Visibility.Hidden;
                this.reportListViewControl.Visibility = System.Windows.Visibility.Hidden;
                this.OptionControls.Visibility = System.Windows.Visibility.Hidden;
                this.txtCommentsControl.Visibility = System.Windows.Visibility.Hidden;
                this.reportPropertiesControl.Visibility = System.Windows.Visibility.Hidden;
                this.btnDetailView.Visibility = System.Windows.Visibility.Hidden;
                this.btnThumbnailView.Visibility = System.Windows.Visibility.Hidden;
                this.imageSlider.Visibility = System.Windows.Visibility.Hidden;
                this.SelectTemplateControl.Visibility = System.Windows.Visibility.Visible;

                this.spImagesToolbar.Visibility = System.Windows.Visibility.Hidden;
                this.spTextCommentsToolbar.Visibility = System.Windows.Visibility.Hidden;
                this.spReportPropertiesToolbar.Visibility = System.Windows.Visibility.Hidden;
                this.spImageSearch.Visibility = System.Windows.Visibility.Collapsed;
                
                buttonBack.IsEnabled = false;
                buttonNext.IsEnabled = true;
                btnDefault.IsEnabled = true;
            }
            else if( c == LoadControl.Images )
            {
                this.btnTemplates.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];
                this.btnImages.Style = (Style)this.Resources["ToolBarSelectedButtonStyle"];
                this.btnTextComments.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];
                this.btnReportProperties.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];

                this.imgListViewControl.Visibility = System.Windows.Visibility.Visible;
                this.imageListViewSearchControl.Visibility = System.Windows.Visibility.Visible;
                this.reportListViewControl.Visibility = System.Windows.Visibility.Visible;
                this.OptionControls.Visibility = System.Windows.Visibility.Visible;
                this.btnDetailView.Visibility = System.Windows.Visibility.Visible;
                this.btnThumbnailView.Visibility = System.Windows.Visibility.Visible;
                this.spImagesToolbar.Visibility = System.Windows.Visibility.Visible;
                this.spImageSearch.Visibility = System.Windows.Visibility.Visible;

                this.folderViewTemplate.Visibility = System.Windows.Visibility.Hidden;
                this.folderView.Visibility = System.Windows.Visibility.Visible;
                this.SelectTemplateControl.Visibility = System.Windows.Visibility.Hidden;
                this.TemplatePreviewControl.Visibility = System.Windows.Visibility.Hidden;
                this.txtCommentsControl.Visibility = System.Windows.Visibility.Hidden;
                this.reportPropertiesControl.Visibility = System.Windows.Visibility.Hidden;
                this.imageSlider.Visibility = System.Windows.Visibility.Visible;
                // The slider is usable only while thumbnail view is checked, matching
                // btnThumbnailView_Click.
                this.imageSlider.IsEnabled = btnThumbnailView.IsChecked.Value;

                // The search results list ends up hidden when this step opens;
                // ImageSearch_SearchStarted makes it visible again.
                this.imageListViewSearchControl.Visibility = System.Windows.Visibility.Hidden;
                this.spTextCommentsToolbar.Visibility = System.Windows.Visibility.Hidden;
                this.spReportPropertiesToolbar.Visibility = System.Windows.Visibility.Hidden;
                                
                this.btnAddAllImages.IsEnabled = true;
                this.btnAddSelectedImages.IsEnabled = true;
                this.btnAddAssociatedImages.IsEnabled = true;
                buttonBack.IsEnabled = true;
                buttonNext.IsEnabled = true;
                btnDefault.IsEnabled = false;
            }
            else if( c == LoadControl.TextComments )
            {
                this.btnTemplates.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];
                this.btnImages.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];
                this.btnTextComments.Style = (Style)this.Resources["ToolBarSelectedButtonStyle"];
                this.btnReportProperties.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];

                this.txtCommentsControl.Visibility = System.Windows.Visibility.Visible;
                this.reportListViewControl.Visibility = System.Windows.Visibility.Visible;
                this.OptionControls.Visibility = System.Windows.Visibility.Visible;
                this.spTextCommentsToolbar.Visibility = System.Windows.Visibility.Visible;

                this.SelectTemplateControl.Visibility = System.Windows.Visibility.Hidden;
                this.folderViewTemplate.Visibility = System.Windows.Visibility.Hidden;
                this.folderView.Visibility = System.Windows.Visibility.Visible;
                this.folderViewTemplate.Visibility = System.Windows.Visibility.Hidden;
                this.folderView.Visibility = System.Windows.Visibility.Hidden;
                this.TemplatePreviewControl.Visibility = System.Windows.Visibility.Hidden;
                this.imgListViewControl.Visibility = System.Windows.Visibility.Hidden;
                this.imageListViewSearchControl.Visibility = System.Windows.Visibility.Hidden;
                this.reportPropertiesControl.Visibility = System.Windows.Visibility.Hidden;
                this.btnDetailView.Visibility = System.Windows.Visibility.Hidden;
                this.btnThumbnailView.Visibility = System.Windows.Visibility.Hidden;
                this.imageSlider.Visibility = System.Windows.Visibility.Hidden;

                this.spImagesToolbar.Visibility = System.Windows.Visibility.Hidden;
                this.spReportPropertiesToolbar.Visibility = System.Windows.Visibility.Hidden;
                this.spImageSearch.Visibility = System.Windows.Visibility.Collapsed;

                this.btnAddAllImages.IsEnabled = false;
                this.btnAddSelectedImages.IsEnabled = false;
                this.btnAddAssociatedImages.IsEnabled = false;
                buttonBack.IsEnabled = true;
                buttonNext.IsEnabled = true;
                btnDefault.IsEnabled = false;
            }
            else if( c == LoadControl.ReportProperties )
            {
                this.btnTemplates.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];
                this.btnImages.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];
                this.btnTextComments.Style = (Style)this.Resources["ToolBarUnSelectedButtonStyle"];
                this.btnReportProperties.Style = (Style)this.Resources["ToolBarSelectedButtonStyle"];

                this.folderViewTemplate.Visibility = System.Windows.Visibility.Hidden;
                this.folderView.Visibility = System.Windows.Visibility.Visible;
                this.reportPropertiesControl.Visibility = System.Windows.Visibility.Visible;
                this.reportListViewControl.Visibility = System.Windows.Visibility.Visible;
                this.OptionControls.Visibility = System.Windows.Visibility.Visible;
                this.spReportPropertiesToolbar.Visibility = System.Windows.Visibility.Visible;
                
                this.folderViewTemplate.Visibility = System.Windows.Visibility.Hidden;
                this.folderView.Visibility = System.Windows.Visibility.Hidden;
                this.imgListViewControl.Visibility = System.Windows.Visibility.Hidden;
                this.imageListViewSearchControl.Visibility = System.Windows.Visibility.Hidden;
                this.SelectTemplateControl.Visibility = System.Windows.Visibility.Hidden;
                this.TemplatePreviewControl.Visibility = System.Windows.Visibility.Hidden;
                this.txtCommentsControl.Visibility = System.Windows.Visibility.Hidden;
                this.btnDetailView.Visibility = System.Windows.Visibility.Hidden;
                this.btnThumbnailView.Visibility = System.Windows.Visibility.Hidden;
                this.imageSlider.Visibility = System.Windows.Visibility.Hidden;

                this.spImagesToolbar.Visibility = System.Windows.Visibility.Hidden;
                this.spTextCommentsToolbar.Visibility = System.Windows.Visibility.Hidden;
                this.spImageSearch.Visibility = System.Windows.Visibility.Collapsed;

                this.btnAddAllImages.IsEnabled = false;
                this.btnAddSelectedImages.IsEnabled = false;
                this.btnAddAssociatedImages.IsEnabled = false;
                buttonBack.IsEnabled = true;
                buttonNext.IsEnabled = false;
                btnDefault.IsEnabled = false;
            }

            SetNavigationPaneWidth();
        }

        /// <summary>
        /// Save follows the preview control's wizardDirty flag; Open is always available.
        /// </summary>
        private void EnableOpenSaveButtons()
        {
            btnSave.IsEnabled = TemplatePreviewControl.wizardDirty;
            btnOpen.IsEnabled = true;
        }

        /// <summary>
        /// Recomputes every button that depends on the page list, the selection or the properties
        /// list. btnAddAssociatedImages is set from the page count first and then set again by the
        /// step check, so its final state depends only on the step.
        /// </summary>
        private void EnableDisableButtons()
        {
            btnDeleteSelectedPage.IsEnabled = (reportListViewControl.ReportListItems.Count() > 0);
            btnDeleteAllPages.IsEnabled = (reportListViewControl.ReportListItems.Count() > 0);
            btnAddAssociatedImages.IsEnabled = (reportListViewControl.ReportListItems.Count() > 0);

            btnAddCommentsFromTemplate.IsEnabled = (reportListViewControl.SelectedItems.Count() > 0);
            
            btnGetSettings.IsEnabled = (this.reportPropertiesControl.ReportPropertyList.Count > 0);
            btnSaveSettings.IsEnabled = (this.reportPropertiesControl.ReportPropertyList.Count > 0);
            btnRevertSettings.IsEnabled = (this.reportPropertiesControl.ReportPropertyList.Count > 0);

            if (this.selectedTab == LoadControl.TextComments  || this.selectedTab == LoadControl.ReportProperties)
            {
                this.btnAddAssociatedImages.IsEnabled = false;
            }
            else
            {
                this.btnAddAssociatedImages.IsEnabled = true;
            }

            // Move buttons by selection: with one page or none, or with no selection, both are
            // off; the first page allows only down, the last only up, any other both. Example: 4
            // pages with index 3 selected enables only Move Up.
            if (reportListViewControl.Count <= 1)
            {
                btnMovePageDown.IsEnabled = false;
                btnMovePageUp.IsEnabled = false;
            }
            else
            {
                int pageIndex = -1;

                if (reportListViewControl.Count > 0)
                {
                    pageIndex = reportListViewControl.SelectedIndex;
                }

                if (pageIndex < 0)
                {
                    btnMovePageUp.IsEnabled = false;
                    btnMovePageDown.IsEnabled = false;
                }
                else
                {
                    if (pageIndex == 0)
                    {
                        btnMovePageUp.IsEnabled = false;
                        btnMovePageDown.IsEnabled = true;
                    }
                    else if (pageIndex == (reportListViewControl.Count - 1))
                    {
                        btnMovePageUp.IsEnabled = true;
                        btnMovePageDown.IsEnabled = false;
                    }
                    else
                    {
                        btnMovePageUp.IsEnabled = true;
                        btnMovePageDown.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// For each page with photo slots, looks up the photo associated with each IR image and
        /// writes it into a photo slot; lookups returning more than one candidate are ignored.
        /// Slots form one list with IR images first, so photo slots start at IRCount. Example:
        /// IRCount 2, PhotoCount 1 gives 2 + Math.Min(i, 0) = 2 for both IR images, so a second
        /// match overwrites the first. The bound check keeps writes below IRCount + PhotoCount.
        /// </summary>
        private void AddAssociatedPhotos(string[] photos)
        {
            ImageAssociator associator = new ImageAssociator(photos, true, false);
            foreach (ReportListViewItem page in reportListViewControl.ReportListItems)
            {
                if (page.PhotoCount != 0)
                {
                    int irCount = page.IRCount;
                    for (int i = 0; i < irCount; ++i)
                    {
                        // Get IRfile only if associated image is not already assosiated

                        string irfile = page.GetIrImage(i);
                        // Stops as soon as the page is marked fully associated; after the loop the
                        // flag is recomputed from the page's slots.
                        if (page.ISImageAssociated == true)
                            break;
                        if (irfile.Length > 0)
                        {
                            List<string> files = associator.FindAssociatedPhoto(irfile, true);
                            // Which photo slot index for start appending?
                            int fileIndex = page.IRCount + Math.Min(i, page.PhotoCount - 1);

                            if (files.Count <= 1)
                            {
                                for (int j = 0; j < files.Count; ++j)
                                {
                                    if ((fileIndex + j) < (page.IRCount + page.PhotoCount))
                                    {
                                        page.SetPhoto(files[j], fileIndex + j);
                                    }
                                }
                            }

                        }
                    }
                    page.ISImageAssociated = reportListViewControl.ISAllImagesAsociated(page);
                }
            }
        }

        /// <summary>
        /// Mirror of AddAssociatedPhotos for IR slots: each photo sits at slot IRCount + i, and its
        /// match goes to IR slot Math.Min(i, IRCount - 1). Example: IRCount 1, PhotoCount 2 sends
        /// both photos' matches to slot 0. Only single matches are written, and pages already
        /// marked associated are skipped.
        /// </summary>
        private void AddAssociatedIR(string[] irImages)
        {
            ImageAssociator associator = new ImageAssociator(irImages, true, false);
            foreach (ReportListViewItem page in reportListViewControl.ReportListItems)
            {
                if (page.IRCount != 0)
                {
                    int photoCount = page.PhotoCount;
                    for (int i = 0; i < photoCount; ++i)
                    {
                        // Get images only if associated image is not already associated
                        if(page.ISImageAssociated == true)
                            break;
                        string photoFile = page.GetPhoto(page.IRCount + i);
                        if (photoFile.Length > 0)
                        {
                            List<string> files = associator.FindAssociatedIr(photoFile, true);

                            // Which IR slot index for start appending?
                            int fileIndex = Math.Min(i, page.IRCount -1);

                            if (files.Count <= 1)
                            {
                                for (int j = 0; j < files.Count; ++j)
                                {
                                    if ((fileIndex + j) < (page.IRCount + page.PhotoCount))
                                    {
                                        page.SetIrImage(files[j], fileIndex + j);

                                    }
                                }
                            }

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Stops with a message when no template is selected or the report has no pages. Otherwise
        /// builds the ProReport, pushes property edits, saves folder PIDLs, serializes the report
        /// with Serializer.WritePro and passes the text to WordApp.CreateReport. Every failure,
        /// exceptions included, shows an error, restores the arrow cursor and returns false; only
        /// full success returns true.
        /// </summary>
        private bool CreateReport()
        {
            if (this.SelectTemplateControl.TemplatePath == string.Empty)
            {
                string strMessage = ReportResourceManager.GetResourceString("STRING_NOTEMPLATE_SELECTED");
                displayMessage.Show(strMessage, ReportResourceManager.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                return false;
            }

            if (reportListViewControl.ReportListItems.Count == 0)
            {
                string strMessage = ReportResourceManager.GetResourceString("STRING_NOIMAGES");
                string strTitle = ReportResourceManager.GetResourceString("STRING_CRITICAL_ERROR");
                displayMessage.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            PrepareReport prepareReport = new PrepareReport();

                ProReport proReportWizard;
                try
                {
                    this.Cursor = Cursors.Wait;
                    proReportWizard = InitProReport();

                    reportPropertiesControl.UpdateProperties();

                // Both PIDLs are saved only when m_lastPIDL is set; imageFolderPIDL is written in
                // that case whatever its own value.
                if (m_lastPIDL != null)
                {
                    SavePIDL(m_lastPIDL, LoadControl.Templates);
                    SavePIDL(imageFolderPIDL, LoadControl.Images);
                }

                string reportText = Serializer.WritePro(proReportWizard);

                if (!WordApp.StartApp())
                {
                    string strTitle = ReportResourceManager.GetResourceString("STRING_CRITICAL_ERROR");
                    string strMessage = ReportResourceManager.GetResourceString("STRING_CANNOT_START_WORD");
                    displayMessage.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    this.Cursor = Cursors.Arrow;
                    return false;
                }

                bool sketchWarnings;
                if (!WordApp.CreateReport(reportText, out sketchWarnings, m_log))

                {
                    string strMessage = ReportResourceManager.GetResourceString("STRING_CANNOT_CREATE_REPORT");
                    string strTitle = ReportResourceManager.GetResourceString("STRING_CRITICAL_ERROR");

                    displayMessage.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Cursor = Cursors.Arrow;
                    return false;
                }
                              
            }
            catch (Exception)
            {
                string strMessage = ReportResourceManager.GetResourceString("STRING_REPORT_CREATION_HALTED");
                string strTitle = ReportResourceManager.GetResourceString("STRING_CRITICAL_ERROR");

                displayMessage.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Arrow;
                return false;

            }

            this.Cursor = Cursors.Arrow;

            return true;
        }

        /// <summary>
        /// Copies template path, properties and pages into a ProReport. IR images come from slots 0
        /// to IRCount-1, with text comments taken from GetTextComments at the same index; photos
        /// come from slots IRCount onward and carry only a sketch flag. Photos marked
        /// SaveDCImageWithoutSketch are redirected to a file of the same name in the sketch temp
        /// folder.
        /// </summary>
        private ProReport InitProReport()
        {
            ProReport proReport = new ProReport();

            proReport.Template = m_templatePath;
            

            foreach (ExReportProperty prop in reportPropertiesControl.ReportPropertyList)
            {
                ReportProperty p = new ReportProperty();
                p.PropertyLabel = prop.PropertyLabel;
                p.PropertyValue = prop.PropertyValue;
                proReport.ReportProperties.Add(p);
            }


            foreach (ReportListViewItem reportPage in reportListViewControl.ReportListItems)
            {
                ProReportPage proPage = new ProReportPage();
                proPage.TemplatePageNr = reportPage.TemplatePage.PageNo;

                // Example: IRCount 2 and PhotoCount 1 read IR images from ImageList[0] and [1]
                // with comments[0] and [1], and the photo from ImageList[2].
                for (int i = 0; i < reportPage.IRCount; i++)
                {
                    ProIRImage proIR = new ProIRImage();
                    proIR.FileName = reportPage.GetIrImage(i);
                    proIR.Sketch = reportPage.ImageList[i].HasSketch;

                    List<TextComment>[] comments = reportPage.GetTextComments();

                    foreach (TextComment comment in comments[i])
                    {
                        proIR.TextComments.Add(comment);

                    }

                    proPage.IRImages.Add(proIR);
                }

                for (int i = 0; i < reportPage.PhotoCount; i++)
                {
                    ProDCImage proDCImage = new ProDCImage();
                    proDCImage.FileName = reportPage.GetPhoto(i + reportPage.IRCount);
                    proDCImage.Sketch = reportPage.ImageList[i + reportPage.IRCount].HasSketch;
                    
                    if (reportPage.ImageList[i + reportPage.IRCount].SaveDCImageWithoutSketch)
                    {
                        string originalFileName = Path.GetFileName(proDCImage.FileName);

                        proDCImage.FileName = path + "\\" + originalFileName;
                    }
                    proPage.DCImages.Add(proDCImage);
                }

                proReport.ReportPages.Add(proPage);


            }

            // Template pages with no IR and no photo slots count as intro pages until the first
            // image page is met and as summary pages after it. Example: pages 1 cover, 2 images, 3
            // text, 4 images, 5 text give intro {1} and summary {3, 5}.
            bool foundIRImages = false;
            foreach (TemplatePage page in reportListViewControl.TemplateFile.Pages())
            {
                if (page.GetIRCount() == 0 && page.GetPhotoCount() == 0)
                {
                    if (foundIRImages)
                        proReport.SummaryPageNumbers.Add(page.PageNo);
                    else
                        proReport.IntroPageNumbers.Add(page.PageNo);

                }
                else
                    foundIRImages = true;
            }

            return proReport;
        }

        private string GetWizardFilename()
        {
            return wizardFileName;
        }
        #region wizard state

        /// <summary>
        /// Builds the whole WizardState before showing the dialog, so an exception there, such as
        /// no template loaded in the preview control, shows the save error without any dialog.
        /// Cancelling the dialog returns without writing anything.
        /// </summary>
        private void SaveWizardState()
        {

            try
            {
                BinaryFormatter serializer = new BinaryFormatter();

                WizardState wizardState = new WizardState();
                wizardState.TabPage = selectedTab;
                wizardState.TemplateFolder = SelectTemplateControl.TemplateFolder;
                wizardState.Template = TemplatePreviewControl.m_TemplateFile.FileName;
                wizardState.ImageFolder = folderView.SelectedNode.Pidl;

                // A session saved from the template tab holds no report pages.
                wizardState.Report = InitProReport();
                if (wizardState.TabPage == LoadControl.Templates)
                {
                    wizardState.Report.ReportPages.Clear();

                }
                // InitProReport already filled the properties; this replaces them with an equal
                // copy from GetReportProperties.
                wizardState.Report.ReportProperties = GetReportProperties();


                bool result = false;
                Microsoft.Win32.SaveFileDialog saveFileDlg = new Microsoft.Win32.SaveFileDialog();


                string filterText = ReportResourceManager.GetResourceString("STRING_FILTER_WIZARDSESSIONFILE");
                if (filterText == "???")
                {
                    filterText = "Wizard Session File (*.dat)|*.dat";
                }
                saveFileDlg.Filter = filterText;
                saveFileDlg.InitialDirectory = DefaultDir;
                saveFileDlg.AddExtension = true;

                Nullable<bool> userClickedOk = saveFileDlg.ShowDialog();

                if (userClickedOk == true)
                {
                    result = true;
                    wizardFileName = saveFileDlg.FileName;

                }

                if (result == false)
                {
                    return; 
                }


                // FileMode.Create replaces any existing file of the chosen name.
                Stream stream = new FileStream(GetWizardFilename(), FileMode.Create, FileAccess.Write, FileShare.None);
                serializer.Serialize(stream, wizardState);

                stream.Close();

                string msg = ReportResourceManager.GetResourceString("STRING_WIZARD_SESSION_SAVED");

                displayMessage.Show(msg, ReportResourceManager.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception)
            {
                string strMessage = ReportResourceManager.GetResourceString("STRING_COULD_NOT_SAVE_WIZARD_SESSION");
                displayMessage.Show(strMessage, ReportResourceManager.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }



        /// <summary>
        /// Copies label and value of each ExReportProperty into a new ReportProperty, the type
        /// stored in WizardState and read back by OpenWizardState.
        /// </summary>
        private List<ReportProperty> GetReportProperties()
        {
            List<ReportProperty> wizReportProperties = new List<ReportProperty>();

            foreach (ExReportProperty reportProp in reportPropertiesControl.ReportPropertyList)
            {
                wizReportProperties.Add(new ReportProperty() { PropertyLabel = reportProp.PropertyLabel, PropertyValue = reportProp.PropertyValue });
            }

            return wizReportProperties;
        }

        /// <summary>
        /// Returns true only when both the stored template folder and the template file exist. The
        /// folder check comes first and everything is applied to controls and settings before the
        /// file check, so a missing template file still leaves the new folder and settings in place
        /// while returning false.
        /// </summary>
        private bool RestoreTemplate(WizardState wizardState)
        {

            if (wizardState.TemplateFolder != null && Directory.Exists(wizardState.TemplateFolder))
            {
                SelectTemplateControl.TemplateFolder = wizardState.TemplateFolder;
                SelectTemplateControl.SetTemplate(wizardState.Template, 1, (reportListViewControl.ReportListItems.Count > 0), m_log);
                SelectTemplateControl.FillTemplatesListView();
                // The chained assignment keeps SelectTemplateControl.TemplatePath and
                // m_templatePath identical, so CreateReport's check and InitProReport see the same
                // template.
                SelectTemplateControl.TemplatePath = m_templatePath = wizardState.Template;

                TemplatePreviewControl.FillPreviewTemplateListView(wizardState.Template);

                TemplatePreviewControl.listBoxPreview.Refresh();
                reportPropertiesControl.m_TemplateFile = TemplatePreviewControl.m_TemplateFile;
                reportListViewControl.TemplateFile = TemplatePreviewControl.m_TemplateFile;

                ProWizard.Properties.Settings.Default.TemplateFolder = SelectTemplateControl.TemplateFolder;
                ProWizard.Properties.Settings.Default.Template = SelectTemplateControl.TemplatePath;
            }
            else
            {
                return false;
            }

            bool result = false;
            if (wizardState.Template != null && File.Exists(wizardState.Template))
            {
                result = true;
            }
            else
            {
                return false;
            }
            return result;
        }


        #endregion

        /// <summary>
        /// Registers a DLL silently with regsvr32 and waits for it to exit. A path containing a
        /// double quote is rejected because the path is wrapped in quotes; a null path passes the
        /// check and yields /s "" since concatenating null adds nothing. Exceptions are swallowed,
        /// so callers learn nothing of the outcome.
        /// </summary>
        public void CheckAndRegisterWordAddin(string dllPath)
        {
            try
            {
                if (dllPath != null && dllPath.IndexOf('\"') >= 0)
                {
                    return;
                }

                string argument = "/s " + '\"' + dllPath + '\"';

                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = "regsvr32.exe";
                process.StartInfo.Arguments = argument;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                process.WaitForExit();
                process.Close();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The first event after load, while m_loaded is true and m_templateRestored false,
        /// reselects the stored template folder instead of using the event's node, and
        /// m_templateRestored keeps that branch to one run. Every other event sets the template
        /// folder, clears the chosen template and preview, saves settings immediately and stores
        /// the folder PIDL.
        /// </summary>
        void folderViewTemplate_AfterSelect(object sender, FolderViewEventArgs e)
        {
            if (m_loaded && !m_templateRestored)
            {
                m_templateRestored = true;
                m_lastPIDL = ReadPIDL(LoadControl.Templates);
                if (m_lastPIDL != null)
                {
                    folderViewTemplate.SelectNode(m_lastPIDL, true);
                }
            }
            else
            {
                if (SelectTemplateControl != null)
                {
                    SelectTemplateControl.TemplateFolder = e.Node.Path;
                    SelectTemplateControl.TemplatePath = string.Empty;
                    SelectTemplateControl.FillTemplatesListView();
                    TemplatePreviewControl.ImageListPreview.Clear();
                    TemplatePreviewControl.SelectedTemplate.Text = string.Empty;

                    
                    ProWizard.Properties.Settings.Default.TemplateFolder = e.Node.Path;
                    ProWizard.Properties.Settings.Default.Template = string.Empty;
                    ProWizard.Properties.Settings.Default.Save();


                    m_lastPIDL = folderViewTemplate.SelectedNode.Pidl;
                    SavePIDL(m_lastPIDL, LoadControl.Templates);
                }
            }
        }


        /// <summary>
        /// The first event while m_loaded is true reselects the stored image folder and clears
        /// m_loaded, which the template tree's restore branch also reads. Later events point the
        /// file list and settings at the chosen node, store its PIDL and switch from search results
        /// back to the folder list. The search folder always follows the event's node.
        /// </summary>
        void FolderViewWPF_AfterSelect(object sender, FolderViewEventArgs e)
        {
            if (m_loaded)
            {
                imageFolderPIDL = ReadPIDL(LoadControl.Images);
                if (imageFolderPIDL != null)
                {
                    folderView.SelectNode(imageFolderPIDL, true);

                    this.imgListViewControl.CurrentFolder = e.Node.Path;
                    ImageSearch.SearchFolder = e.Node.Path;
                }
                m_loaded = false;
            }
            else
            {
                if (imgListViewControl != null)
                {
                    this.imgListViewControl.CurrentFolder = e.Node.Path;
                    ProWizard.Properties.Settings.Default.ImageFolder = e.Node.Path;
                    ProWizard.Properties.Settings.Default.Save();
                    imageFolderPIDL = folderView.SelectedNode.Pidl;

                    this.imageListViewSearchControl.Visibility = System.Windows.Visibility.Hidden;
                    this.imgListViewControl.Visibility = System.Windows.Visibility.Visible;

                    SavePIDL(imageFolderPIDL, LoadControl.Images);
                }
            }
            if (ImageSearch != null)
            {
            ImageSearch.SearchFolder = e.Node.Path;
            }
        }


        /// <summary>
        /// EnableDisableButtons enables this button only while a report page is selected.
        /// </summary>
        private void btnAddCommentsFromTemplate_Click(object sender, RoutedEventArgs e)
        {
            this.txtCommentsControl.AddCommentsFromTemplate();
        }

        /// <summary>
        /// These three settings buttons only delegate to reportPropertiesControl;
        /// EnableDisableButtons enables them only while the property list has entries.
        /// </summary>
        private void btnGetSettings_Click(object sender, RoutedEventArgs e)
        {
            reportPropertiesControl.GetPropertySettings();
        }

        private void btnSaveSettings_Click(object sender, RoutedEventArgs e)
        {
            reportPropertiesControl.SavePropertySettings();
        }

        private void btnRevertSettings_Click(object sender, RoutedEventArgs e)
        {
            reportPropertiesControl.RevertPropertySettings();
        }
    }
}
