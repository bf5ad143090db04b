/*
 * Builds a report from images placed on template pages and hands it to Word. SelectTemplate picks
 * the template and page; the report list is then emptied and laid out for that page. Images are
 * added by drop or from the file view's folder, and pages are reordered or removed in
 * reportListView. Creating the report turns the list into a ProReport, serializes it and passes
 * the text to WordApp, with an error popup on any failure. The chosen template path is kept in the
 * settings, which are saved when the window closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using NewReport.Controls;
using NewReport.Enums;
using NewReport.Objects;
using WizardClassLibrary;

namespace NewReport
{
    /// <summary>
    /// The Simple Wizard: images from the file view become pages of the chosen template page, and
    /// the pages become a Word report.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly Log m_log = new Log();
        private readonly MessagePopup displayMessage = new MessagePopup();
        private string m_templatePath;
        /// <summary>
        /// Page number within the template, counted from one. It is zero before any template is
        /// chosen.
        /// </summary>
        private int m_templatePageNo;

        public MainWindow()
        {
            InitializeComponent();
            // The log stays open for the window's life and is ended in the Closed handler.
            m_log.StartLogging("newreport.log");
            LoadResourceStrings();
            Closed += (sender, e) =>
            {
                Properties.Settings.Default.Save();
                m_log.EndLogging();
            };
        }

        private void LoadResourceStrings()
        {
            groupBoxImageSource.Header = ReportResourceManager.GetResourceString(ReportResourceManager.GroupboxImageSource);
            groupBoxReportPreview.Header = ReportResourceManager.GetResourceString(ReportResourceManager.GroupboxReportPreview);
            groupBoxTemplatePreview.Header = ReportResourceManager.GetResourceString(ReportResourceManager.GroupboxTemplatePreview);
            buttonAddAllImages.Content = ReportResourceManager.GetResourceString(ReportResourceManager.ButtonAddAllImages);
            buttonMovePageUp.Content = ReportResourceManager.GetResourceString(ReportResourceManager.ButtonMovePageUp);
            buttonMovePageDown.Content = ReportResourceManager.GetResourceString(ReportResourceManager.ButtonMovePageDown);
            buttonDeletePage.Content = ReportResourceManager.GetResourceString(ReportResourceManager.ButtonDeletePage);
            buttonSelectTemplate.Content = ReportResourceManager.GetResourceString(ReportResourceManager.ButtonSelectTemplate);
            buttonCreateReport.Content = ReportResourceManager.GetResourceString(ReportResourceManager.ButtonCreateReport);
            ((System.Windows.Controls.TextBlock)prepareReport.Content).Text = ReportResourceManager.GetResourceString(ReportResourceManager.StringPreparingInfraredReport);
        }

        /// <summary>
        /// A new template or page empties the report, whose pages were laid out for the old one.
        /// </summary>
        private void buttonSelectTemplate_Click(object sender, RoutedEventArgs e)
        {
            string lastTemplate = Properties.Settings.Default.Template;
            // An empty saved path is passed as null. The dialog is also told whether the report
            // already has pages.
            SelectTemplate selectTemplate = new SelectTemplate(lastTemplate.Length > 0 ? lastTemplate : null, m_templatePageNo, reportListView.Count > 0, m_log);
            selectTemplate.Owner = this;
            selectTemplate.SelectLastTemplate();
            selectTemplate.ShowDialog();
            // A cancelled dialog, or one with no page chosen, leaves the current template and
            // report as they are.
            if (selectTemplate.UserResult != Result.Yes || selectTemplate.TemplatePage == null)
                return;

            // Pages made for the old layout are removed, from first to last.
            while (reportListView.Count > 0)
                reportListView.RemoveAt(0);
            m_templatePath = selectTemplate.TemplatePath;
            m_templatePageNo = selectTemplate.TemplatePage.PageNo;
            Properties.Settings.Default.Template = m_templatePath;
            reportListView.SetTemplateInformation(selectTemplate.TemplateFile, selectTemplate.TemplatePage);
            // A template named Survey at page 2 reads "Survey, Page 2", with the word for page in
            // the user's language.
            tbTemplateName.Text = Path.GetFileNameWithoutExtension(m_templatePath) + ", " + ReportResourceManager.GetResourceString(ReportResourceManager.StringPage) + " " + m_templatePageNo;
            // Thumbnails count from zero and pages from one, so page 2 uses thumbnail 1.
            System.Drawing.Image thumbnail = selectTemplate.GetPageThumbnail(m_templatePageNo - 1);
            templatePreview.Content = thumbnail == null ? null : selectTemplate.ConvertDrawingImageToWPFImage(thumbnail);
        }

        /// <summary>Adds the pictures of the file view's folder, as a drop of them would.</summary>
        private void buttonAddAllImages_Click(object sender, RoutedEventArgs e)
        {
            string folder = fileView.fileViewCtl.CurrentFolder;
            // Nothing happens when the file view's folder does not exist.
            if (!Directory.Exists(folder))
                return;
            // Only files directly in the folder are taken, matched by lowercased extension. So
            // ".JPG" counts, but other formats do not.
            string[] images = Directory.GetFiles(folder)
                .Where(file => new[] { ".jpg", ".jpeg", ".bmp" }.Contains(Path.GetExtension(file).ToLower())).ToArray();
            if (images.Length > 0)
                reportListView.AddImages(images);
        }

        private void buttonMovePageUp_Click(object sender, RoutedEventArgs e)
        {
            reportListView.MoveUp();
        }

        private void buttonMovePageDown_Click(object sender, RoutedEventArgs e)
        {
            reportListView.MoveDown();
        }

        private void buttonDeletePage_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then nothing is deleted.
            if (reportListView.SelectedIndex >= 0)
                reportListView.RemoveAt(reportListView.SelectedIndex);
        }

        private void buttonCreateReport_Click(object sender, RoutedEventArgs e)
        {
            if (reportListView.Count == 0)
                return;
            // The wait cursor and notice are shown, and the notice refreshed, before the work
            // starts. The work runs on this thread and blocks drawing until it ends.
            Cursor = Cursors.Wait;
            prepareReport.Visibility = Visibility.Visible;
            prepareReport.Refresh();
            try
            {
                string reportText = Serializer.WritePro(InitProReport());
                bool wordAddinFound;
                // Word must start before the report text can be handed over. Each of the two
                // failures gets its own message.
                if (!WordApp.StartApp())
                    displayMessage.Show(ReportResourceManager.GetResourceString(ReportResourceManager.StringCannotStartWord), ReportResourceManager.GetResourceString(ReportResourceManager.StringCriticalError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if (!WordApp.CreateReport(reportText, out wordAddinFound, m_log))
                    displayMessage.Show(ReportResourceManager.GetResourceString(ReportResourceManager.StringCannotCreateReport), ReportResourceManager.GetResourceString(ReportResourceManager.StringCriticalError), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Any exception while building, serializing or handing over the report is logged
                // and reported like a failed report.
                m_log.LogEvent(NSpring.Logging.Level.Exception, "CreateReport " + ex.Message);
                displayMessage.Show(ReportResourceManager.GetResourceString(ReportResourceManager.StringCannotCreateReport), ReportResourceManager.GetResourceString(ReportResourceManager.StringCriticalError), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, so the notice and wait cursor never stay after an error.
                prepareReport.Hide();
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// The report as the Word add-in reads it: the template, one page per report page with its
        /// IR images and comments and its photos, and the template's pages without images before
        /// and after them.
        /// </summary>
        private ProReport InitProReport()
        {
            // Photos saved without their sketch are read from this folder under the same file
            // name.
            string sketchFreeFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Temp\\SketchImages";
            ProReport proReport = new ProReport();
            proReport.Template = m_templatePath;

            foreach (ReportListViewItem reportPage in reportListView.ReportListItems)
            {
                ProReportPage proPage = new ProReportPage();
                proPage.TemplatePageNr = reportPage.TemplatePage.PageNo;
                List<TextComment>[] comments = reportPage.GetTextComments();
                // ImageList holds the IR images first, IRCount of them, then the photos. The
                // comment lists are indexed like the IR images.
                for (int i = 0; i < reportPage.IRCount; i++)
                {
                    ProIRImage proIR = new ProIRImage();
                    proIR.FileName = reportPage.GetIrImage(i);
                    proIR.Sketch = reportPage.ImageList[i].HasSketch;
                    proIR.TextComments.AddRange(comments[i]);
                    proPage.IRImages.Add(proIR);
                }
                for (int i = reportPage.IRCount; i < reportPage.IRCount + reportPage.PhotoCount; i++)
                {
                    ProDCImage proDCImage = new ProDCImage();
                    proDCImage.FileName = reportPage.GetPhoto(i);
                    proDCImage.Sketch = reportPage.ImageList[i].HasSketch;
                    // A photo at Pics\a.jpg marked this way is read from the SketchImages folder
                    // as a.jpg instead.
                    if (reportPage.ImageList[i].SaveDCImageWithoutSketch)
                        proDCImage.FileName = sketchFreeFolder + "\\" + Path.GetFileName(proDCImage.FileName);
                    proPage.DCImages.Add(proDCImage);
                }
                proReport.ReportPages.Add(proPage);
            }

            // Template pages with no image places are split around the first page that has some.
            // For pages 1 text, 2 images, 3 text, 4 images, 5 text, page 1 is an intro page and
            // pages 3 and 5 are summary pages.
            bool foundIRImages = false;
            foreach (TemplatePage page in reportListView.TemplateFile.Pages())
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
    }
}
