/*
 * Lets the user pick a Word template from a folder and then one page of it. FillTemplatesListView
 * fills the template list from m_templateFolder. Selecting an entry stores its path in
 * m_templatePath, and FillPreviewTemplateListView then loads page info and thumbnails through
 * m_templateFiles into the preview list. Every selection change reruns EnableDisableOKButton,
 * which reads m_templateFile and both list selections. On OK, buttonOK_Click resolves the chosen
 * TemplatePage, may ask for confirmation when m_warnIfOK is set, and leaves the decision in
 * UserResult; Browse and Default only change the folder and refill the list.
 */
using System;
using System.Linq;
using System.IO;
using System.Security.Policy;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using NewReport.Enums;
using NewReport.Controls;
using NewReport.Objects;
using NewReport.Internals;
using WizardClassLibrary;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using Valvobex.Cronos.Diagnostics.Log;
using System.Drawing;
using Microsoft.Win32;


namespace NewReport.Controls
{
  public partial class SelectTemplate : PopupWindow
    {
        /// <summary>
        /// Directory.GetFiles treats a three-character extension pattern as a prefix match, so
        /// "*.dot" also returns .dotx and .dotm files; the regex in FillTemplatesListView then
        /// keeps only those two.
        /// </summary>
        const string templateExtension = "*.dot";
        /// <summary>
        /// File names starting with this character are left out of the template list.
        /// </summary>
        const string tildeCharacter = "~";

        MessagePopup displayMessage;
        #region Properties

        /// <summary>
        /// Folder shown in the template list; it starts as the directory of the path given to the
        /// constructor and is replaced by Browse or Default.
        /// </summary>
        private string m_templateFolder;
        public string TemplateFolder
        {
            get
            {
                return m_templateFolder;
            }
            set
            {
                m_templateFolder = value;
            }
        }

        private NewReport.Enums.Result _result;
        public NewReport.Enums.Result UserResult
        {
            get { return _result; }
            set { _result = value; }
        }

        public ObservableCollection<ImagePreviewItem> imageListPreview;
        public ObservableCollection<ImageTemplateItem> imageListTemplate;


        public ObservableCollection<ImagePreviewItem> ImageListItems
        {
            get { return imageListPreview; }
            set { imageListPreview = value; }
        }

        public ObservableCollection<ImageTemplateItem> ImageListTemplate
        {
            get { return imageListTemplate; }
            set { imageListTemplate = value; }
        }


        /// <summary>
        /// Path of the template selected in the list, or empty once the selection is cleared; null
        /// until the first selection.
        /// </summary>
        private string m_templatePath;
        public string TemplatePath
        {
            get { return m_templatePath; }
            set { m_templatePath = value; }
        }

        /// <summary>
        /// Set only by buttonOK_Click, so it is null before OK is pressed.
        /// </summary>
        private WizardClassLibrary.TemplatePage m_templatePage;
        public WizardClassLibrary.TemplatePage TemplatePage
        {
            get
            {
                return m_templatePage;
            }
        }
        

        /// <summary>
        /// Loaded for the selected template by FillPreviewTemplateListView; null when the template
        /// info could not be read.
        /// </summary>
        private WizardClassLibrary.TemplateFile m_templateFile;
        public WizardClassLibrary.TemplateFile TemplateFile
        {
            get { return m_templateFile; }
        }


        #endregion Properties

        /// <summary>
        /// Returns the thumbnail at a zero-based page index from the last preview load; an index
        /// out of range, or no preview loaded yet, makes the lookup throw, and the result is then
        /// null.
        /// </summary>
        public System.Drawing.Image GetPageThumbnail(int page)
        {
            try
            {
                return m_thumbnails[page];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Helper that reads template page info and renders page thumbnails.
        /// </summary>
        WizardClassLibrary.TemplateFiles m_templateFiles = new WizardClassLibrary.TemplateFiles();
        /// <summary>
        /// When true, OK asks before switching away from the current template; it is cleared when
        /// the user picks the same template and page again.
        /// </summary>
        bool m_warnIfOK;
        /// <summary>
        /// Template path and page number the dialog was opened with; OK compares the choice against
        /// them, and SelectLastTemplate uses the path.
        /// </summary>
        string m_currentTemplatePath;
        int m_currrentTemplatePageNo;
        /// <summary>
        /// Thumbnails from the last preview load, indexed by zero-based page and kept for
        /// GetPageThumbnail.
        /// </summary>
        System.Drawing.Image[] m_thumbnails;
        WizardClassLibrary.Log m_log;
        
        public bool ISOK;

        #region Constructors

        /// <summary>
        /// The collections are created and given to the lists before FillTemplatesListView runs, so
        /// the first fill lands in them. Example: a templatePath of Templates\Report.dotx makes
        /// Templates the starting folder. The list is filled but nothing is selected;
        /// SelectLastTemplate preselects the opening template.
        /// </summary>
        public SelectTemplate(String templatePath, 
            int templatePageNo,
            bool warnIfOK,
            WizardClassLibrary.Log log)
        {
            InitializeComponent();
            m_warnIfOK = warnIfOK;
            m_currentTemplatePath = templatePath;
            m_templateFolder = System.IO.Path.GetDirectoryName(templatePath);
            m_currrentTemplatePageNo = templatePageNo;

            m_log = log;
            displayMessage = new MessagePopup();


            KeyDown += new System.Windows.Input.KeyEventHandler(SelectTemplate_KeyDown);
            listBoxTemplates.SelectionChanged += new SelectionChangedEventHandler(listBoxTemplates_SelectionChanged);
            listBoxPreview.SelectionChanged += new SelectionChangedEventHandler(listBoxPreview_SelectionChanged);
            Loaded += new RoutedEventHandler(SelectTemplate_Loaded);

            imageListPreview = new ObservableCollection<ImagePreviewItem>();
            imageListTemplate = new ObservableCollection<ImageTemplateItem>();
           
            listBoxPreview.DataContext = ImageListItems;
            listBoxTemplates.DataContext = ImageListTemplate;
             
            LoadResourceStrings();
            FillTemplatesListView();
        }
        #endregion Constructors
	
        #region Windows Event Handlers
        #region KeyDown

        ///
        /// <summary>
        /// Closes the window when Escape is pressed
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">The key event</param>
        ///
        private void SelectTemplate_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Matches on the key's enum name; any other key is ignored.
            if(e.Key.ToString() == "Escape")
                this.Close();   
        }
        #endregion KeyDown
        #endregion Windows Event Handlers

        #region Private Methods

        private void LoadResourceStrings()
        {
            buttonDefault.Content = ReportResourceManager.GetResourceString("STRING_DEFAULTTEMPLATES");
            buttonCancel.Content = ReportResourceManager.GetResourceString("BUTTON_CANCEL");
            buttonOK.Content = ReportResourceManager.GetResourceString("BUTTON_OK");
            buttonBrowse.Content = ReportResourceManager.GetResourceString("BUTTON_BROWSE");
            txtSelectTemplate.Text = ReportResourceManager.GetResourceString("BUTTON_SELECT_TEMPLATE");

            buttonDefault.Content = ReportResourceManager.GetResourceString("STRING_VALVOBEX_DEFAULT_TEMPLATES");
        }

        /// <summary>
        /// Nothing is selected when the window loads, so this disables OK.
        /// </summary>
        private void SelectTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            buttonOK.IsEnabled = EnableDisableOKButton();
        }

        void listBoxPreview_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            buttonOK.IsEnabled = EnableDisableOKButton();
        }

        /// <summary>
        /// Selecting a template loads its pages and thumbnails; clearing the selection only empties
        /// the path, leaving loaded previews and m_templateFile in place while OK turns off.
        /// </summary>
        void listBoxTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listBoxTemplates.SelectedItems.Count > 0)
            {
                int selectedTemplate = listBoxTemplates.SelectedIndex;
                string path = imageListTemplate[selectedTemplate].TemplateFilePath;
                m_templatePath = path;
                FillPreviewTemplateListView();
            }
            else
            {
                m_templatePath = string.Empty;
            }
            
            buttonOK.IsEnabled = EnableDisableOKButton();
        }

        /// <summary>
        /// Opens a folder picker at the current folder; on confirmation the template list is
        /// refilled from the new folder, which also empties the previews.
        /// </summary>
        void buttonBrowse_Click(object sender, EventArgs e)
        {
            LogicNP.FolderViewControl.FolderBrowserDialog folderBrowser = new LogicNP.FolderViewControl.FolderBrowserDialog();
            folderBrowser.FolderBrowserDialogForm.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(83, 83, 83));
            folderBrowser.FolderBrowserDialogForm.Foreground = System.Windows.Media.Brushes.White;
            folderBrowser.FolderView.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            folderBrowser.FolderView.ForeColor = System.Drawing.Color.White;
            folderBrowser.FolderBrowserDialogForm.Width = 300;
            folderBrowser.FolderBrowserDialogForm.Height = 600;
            folderBrowser.SelectedPath = m_templateFolder;
            folderBrowser.ShowNewFolderButton = false;
            folderBrowser.Description = ReportResourceManager.GetResourceString("DIALOGTITLE_SELECT_TEMPLATE_FOLDER");
            bool? result = folderBrowser.ShowDialog(Window.GetWindow(this));
            if (result.Value)
            {
                m_templateFolder = folderBrowser.SelectedPath;
                FillTemplatesListView();
            }
        }

        /// <summary>
        /// Rebuilds the template list from m_templateFolder. A missing folder leaves the list
        /// empty. Any exception is swallowed, so a failure partway keeps only the entries added so
        /// far. When no exception occurs, the preview list is emptied at the end whether or not the
        /// folder exists.
        /// </summary>
        private void FillTemplatesListView()
        {
            imageListTemplate.Clear();

            Assembly assem = Assembly.GetExecutingAssembly();
            try
            {
                if (Directory.Exists(m_templateFolder))
                {
                    var filterExtensions = "dotx|dotm";
                    // Example: Report.dotx and Letter.dotm pass, while Old.dot is returned by the
                    // pattern but rejected by the regex.
                    var files = Directory.GetFiles(m_templateFolder, templateExtension).Where(item => System.Text.RegularExpressions.Regex.IsMatch(item, "^.+\\.("+filterExtensions+")$"));

                    ImageTemplateItem imageItem;
                    foreach (var file in files)
                    {
                        string fileName = Path.GetFileNameWithoutExtension(file);
                        if (!fileName.StartsWith(tildeCharacter))
                        {
                            imageItem = new ImageTemplateItem();
                            imageItem.FileName = fileName;
                            // A fresh resource stream and icon are made for every file; every
                            // entry shows the same embedded icon.
                            System.IO.Stream manifestStream = assem.GetManifestResourceStream("NewReport.Images.word-icon50x50-1.png");
                            imageItem.ImageTemplate = ConvertDrawingImageToWPFImage(System.Drawing.Image.FromStream(manifestStream));
                            imageItem.TemplateFilePath = file;
                            imageListTemplate.Add(imageItem);
                        }
                    }

                    foreach (ImageTemplateItem listBoxTemplate in listBoxTemplates.Items)
                    {
                        if (string.Compare(m_templatePath, listBoxTemplate.TemplateFilePath, true) == 0)
                        {
                            break;
                        }
                    }

                    buttonOK.IsEnabled = EnableDisableOKButton();
                }
                imageListPreview.Clear();
                ImageListItems.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads page info for m_templatePath, then its thumbnails, into the preview list. If the
        /// info cannot be read and Word is reported installed, the template is treated as not
        /// found: an error is shown, the template list is refilled, which also empties the
        /// previews, and the method returns. If Word is reported missing, it still goes on to ask
        /// for thumbnails.
        /// </summary>
        private void FillPreviewTemplateListView()
        {
            int i = 0;

            imageListPreview.Clear();
            ImageListItems.Clear();

            Cursor = System.Windows.Input.Cursors.Arrow;

            ImagePreviewItem item;

            string message;
           
            bool isWordComInstalled;
            m_templateFile = m_templateFiles.GetTemplateInfo(m_templatePath, out isWordComInstalled, m_log); 

            if (m_templateFile == null)
            {
                if (!isWordComInstalled)
                {
                    message = ReportResourceManager.GetResourceString("STRING_CANNOT_CREATE_PREVIEW");
                }
                else
                {
                    message = ReportResourceManager.GetResourceString("STRING_TEMPLATENOTFOUND");
                    displayMessage.Show(message, ReportResourceManager.GetAppName(), MessageBoxButtons.OK,Enums.MessageBoxIcon.Error);
                    FillTemplatesListView();
                    return;
                }
            }

            // This call writes its own result into isWordComInstalled, replacing the one from
            // GetTemplateInfo.
            m_thumbnails = m_templateFiles.GetTemplatePreview(m_templatePath, out isWordComInstalled, m_log);
             
            string pageNumber = ReportResourceManager.GetResourceString("STRING_PAGE");
            pageNumber = pageNumber + " ";
            if (m_thumbnails != null)
            {
                // GetUpperBound(0) is the last index, so every thumbnail is covered; with three
                // thumbnails n runs 0 to 2 and the labels end in 1, 2 and 3.
                for (int n = 0; n <= m_thumbnails.GetUpperBound(0); n++)
                {

                    item = new ImagePreviewItem();

                    item.ThumbNail = ConvertDrawingImageToWPFImage(m_thumbnails[n]);

                    i++;
                    item.PageNumber = pageNumber + " " + i.ToString();

                    imageListPreview.Add(item);
                }
            }
            else
            {
                if (!isWordComInstalled)
                {
                    message = ReportResourceManager.GetResourceString("STRING_WORDADDINNOTFOUND");
                }
                else
                {
                    message = ReportResourceManager.GetResourceString("STRING_CANNOT_CREATE_PREVIEW");
                }

                message = ReportResourceManager.GetResourceString("STRING_CRITICAL_ERROR");
            }

            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Copies the GDI+ image into a new Bitmap so an HBITMAP can be taken from it. Only that
        /// copy is disposed, so the caller keeps ownership of gdiImg. The returned control holds a
        /// WPF bitmap that no longer depends on either GDI object.
        /// </summary>
        public System.Windows.Controls.Image  ConvertDrawingImageToWPFImage(System.Drawing.Image gdiImg)
        {
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();

            Bitmap bmp = new Bitmap(gdiImg);
            // GetHbitmap creates a GDI handle that must be freed with DeleteObject; it is
            // released once the WPF copy has been made.
            IntPtr hBitmap = bmp.GetHbitmap();
            ImageSource WpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                                        hBitmap,
                                        IntPtr.Zero, Int32Rect.Empty,
                                        System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBitmap);
            bmp.Dispose();

            image.Source = WpfBitmap;
            return image;
        }

        /// <summary>
        /// OK needs a selected template with readable page info. With exactly one IR page that page
        /// is implied and OK is enabled. Otherwise a thumbnail must be selected whose one-based
        /// page number appears in IRPages. Example: with IR pages 2 and 4, the second thumbnail
        /// (index 1, page 2) enables OK and the third (index 2, page 3) does not.
        /// </summary>
        private bool EnableDisableOKButton()
        {
            if (listBoxTemplates.SelectedItems.Count == 0)
            {
                return false;
            }
            if (m_templateFile == null)
            {
                return false;
            }
            int count = m_templateFile.IrPageCount();
            if (count == 0 || count > 1)
            {
                if (listBoxPreview.SelectedItems.Count == 0)
                {
                    return false;
                }
                int selectedPreview = listBoxPreview.SelectedIndex;
                bool enableButton = false;
                foreach (WizardClassLibrary.TemplatePage templatePage in m_templateFile.IRPages())
                {
                    if (selectedPreview == templatePage.PageNo - 1)
                    {
                        enableButton = true;
                        break;
                    }
                }

                return enableButton;
            }
            return true;
        }

        /// <summary>
        /// Picks the page. With no IR pages it takes the first page. With one IR page it takes that
        /// page; GetFirstIRPage is one-based, so 3 maps to index 2. Otherwise it takes the selected
        /// thumbnail's index. DialogResult is set true in every case, so callers must read
        /// UserResult for the decision.
        /// </summary>
        void buttonOK_Click(object sender, EventArgs e)
        {
            UserResult = NewReport.Enums.Result.Yes;

            switch (m_templateFile.IrPageCount())
            {
                case 0:
                    m_templatePage = m_templateFile.TemplatePages[0];
                    break;
                case 1:
                    int irPage = m_templateFile.GetFirstIRPage();
                    m_templatePage = m_templateFile.TemplatePages[irPage - 1];
                    break;
                default:
                    int selectedIndex = listBoxPreview.SelectedIndex;
                    m_templatePage = m_templateFile.TemplatePages[selectedIndex];
                    break;
            }

            // The same template (path compared case-insensitively) on the same page counts as no
            // change: the result becomes No and the question below is skipped.
            if (m_warnIfOK && string.Compare(m_currentTemplatePath, m_templatePath, true) == 0 && m_currrentTemplatePageNo == m_templatePage.PageNo)
            {
                m_warnIfOK = false;
                UserResult = NewReport.Enums.Result.No;
                
                
            }

            if (m_warnIfOK)
            {
                string message = ReportResourceManager.GetResourceString("STRING_CHANGE_TEMPLATE_QUESTION");
                string title = ReportResourceManager.GetResourceString("STRING_CHANGE_TEMPLATE");
                
                // Only Yes keeps the change; No or closing the question leaves the template as it was.
                displayMessage.Show(message, title, MessageBoxButtons.YesNo, Enums.MessageBoxIcon.Question);
                UserResult = displayMessage.UserResult;
               
            }

            DialogResult = true;
        }

        /// <summary>
        /// Preselects the template the dialog was opened with, comparing paths case-insensitively.
        /// The index change raises listBoxTemplates_SelectionChanged, which loads its previews.
        /// When no entry matches, the selection stays as it is.
        /// </summary>
        public void SelectLastTemplate()
        {
            for (int i = 0; i < imageListTemplate.Count; i++)
            {
                if (string.Compare(m_currentTemplatePath, imageListTemplate[i].TemplateFilePath, true) == 0)
                {
                    listBoxTemplates.SelectedIndex = i;
                    break;
                }
            }
        }

        void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel reports No and goes through CloseWindow, so settings are saved just as on
            // Exit.
            UserResult = NewReport.Enums.Result.No;
            CloseWindow();
        }
   
        /// <summary>
        /// Points the list at the folder stored as TemplateDir under the machine registry key. If
        /// the key is missing, OpenSubKey returns null and the GetValue call throws. That and any
        /// other failure before the assignment is swallowed, leaving the folder and list as they
        /// were.
        /// </summary>
        void buttonDefault_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\VALVOBEX Systems\VALVOBEX Word Reporting");
                string templateDir = key.GetValue("TemplateDir") as string;
                templateDir = templateDir.ExpandEnvironmentVariables();
                m_templateFolder = templateDir;
                FillTemplatesListView();
            }
            catch
            {}
        }

        protected void MoveWindow(Object Sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.OnMouseMove();
            }
        }

        private void Exit_Clicked(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// Saves settings, removes printers and closes the window.
        /// </summary>
        private void CloseWindow()
        {
            NewReport.Properties.Settings.Default.Save();
            LoadBehavior.DeleteNeeviaPrinters();
            Close();
        }
        #endregion Private Methods
    }
}
