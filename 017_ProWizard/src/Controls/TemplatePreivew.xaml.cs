/*
 * Shows page thumbnails of a Word template (.dotx) in a WPF user control.
 * FillPreviewTemplateListView gets the template's info and its rendered page images from the
 * TemplateFiles helper. It converts each GDI+ image to a WPF Image with
 * ConvertDrawingImageToWPFImage and adds numbered items to the observable collection bound to the
 * list box. While the info has to be generated, a 'creating preview' text replaces the list. If no
 * images come back, IsDiskspaceLow queries WMI so the error message can point to low disk space
 * instead of an open template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WizardClassLibrary;
using System.IO;
using System.Windows.Interop;
using ProWizard.Objects;
using ImagePreviewItem = NewReport.Objects.ImagePreviewItem;
using static NewReport.Objects.ExtensionMethods;
using System.Drawing;
using System.Collections.ObjectModel;
using System.Management;

namespace ProWizard.Controls
{
    /// <summary>
    /// Interaction logic for TemplatePreivew.xaml
    /// </summary>
    public partial class TemplatePreivew : UserControl
    {
        private const string templateExtension = "*.dotx";
        private const string tildeCharacter = "~";
        /// <summary>
        /// Free-space threshold in bytes for the low-disk check, so a drive reporting 49,999,999
        /// free bytes counts as low.
        /// </summary>
        private const long minDiskSpace = 50000000;
        /// <summary>
        /// Set to true by every call of FillPreviewTemplateListView that gets a non-empty path;
        /// nothing here resets it.
        /// </summary>
        public bool wizardDirty { get; set; }
        private string m_templateFolder;
        private string m_templatePath;
        private TemplateFile m_templateFile;
        private TemplateFiles m_templateFiles = new TemplateFiles();
        private Log m_log;

        /// <summary>
        /// Releases the GDI bitmap handle that Bitmap.GetHbitmap creates in
        /// ConvertDrawingImageToWPFImage.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        // Public properties 
        public TemplateFile m_TemplateFile
        {
            get { return m_templateFile; }  
            set { m_templateFile = value; }
        }
        public TemplateFiles m_TemplateFiles
        {
            get { return m_templateFiles; }
            set { m_templateFiles = value; }
        }
       
        /// <summary>
        /// Image thumbnails
        /// </summary>
        public ObservableCollection<ImagePreviewItem> imageListPreview;
        /// <summary>
        /// The constructor passes this collection to the list box as its DataContext once, so
        /// assigning a different collection here does not rebind the list box.
        /// </summary>
        public ObservableCollection<ImagePreviewItem> ImageListPreview
        {
            get { return imageListPreview; }
            set { imageListPreview = value; }
        }        
        
        /// <summary>
        /// Constructor
        /// </summary>
        public TemplatePreivew()
        {
            InitializeComponent();
            // Created before the DataContext assignment, so the list box is bound to a live
            // collection that later Clear and Add calls update in place.
            imageListPreview = new ObservableCollection<ImagePreviewItem>();
            listBoxPreview.DataContext = ImageListPreview;
            tbPreview.Text = ReportResourceManager.GetResourceString("STRING_PREVIEW");
        }

        /// <summary>
        /// Fill in the template preview list view      
        /// </summary>
        /// <param name="m_templatePath">Template path</param>
        /// <returns>true if template exists, false if templatePath empty</returns>
        public bool FillPreviewTemplateListView(string m_templatePath)
        {
            // Only an empty string stops here; any other path returns true below, even when no
            // thumbnails could be made. The parameter hides the m_templatePath field, which stays
            // untouched.
            if (m_templatePath == string.Empty)
            {
                return false;
            }

            wizardDirty = true; 
            bool showErrorMsgBox;
            int previewThumbNailCount = 0;
            ImagePreviewItem previewItem;
            string pageTxt = "";

            // Old thumbnails are dropped first, so a failed preview leaves the list empty rather
            // than showing the previous template.
            imageListPreview.Clear();
            Cursor = Cursors.Wait;

            if (m_templateFiles == null)
            {
                m_templateFiles = new TemplateFiles();
            }

            // If IsTemplateInfoOK passes, the info is read directly; otherwise the busy text is
            // shown first because GetTemplateInfo then creates the preview.
            if (m_templateFiles.IsTemplateInfoOK(m_templatePath))
            {
                m_templateFile = m_templateFiles.GetTemplateInfo(m_templatePath, out showErrorMsgBox, m_log);
            }
            else
            {
                // Enable the creating preview message
                tbCreatingPreview.Text = ReportResourceManager.GetResourceString("STRING_CREATING_PREVIEW");
                tbCreatingPreview.Visibility = System.Windows.Visibility.Visible;
                listBoxPreview.Visibility = System.Windows.Visibility.Hidden;
                tbCreatingPreview.Refresh();
                
                // Create preview templatefile
                m_templateFile = m_templateFiles.GetTemplateInfo(m_templatePath, out showErrorMsgBox, m_log);
            }

            // A null array is the failure case handled in the else branch below; the
            // showErrorMsgBox output is not read afterwards.
            System.Drawing.Image[] imageListThumbnails = m_templateFiles.GetTemplatePreview(m_templatePath, out showErrorMsgBox, m_log);
            SelectedTemplate.Text = System.IO.Path.GetFileNameWithoutExtension(m_templatePath);
            pageTxt = ReportResourceManager.GetResourceString("STRING_PAGE") + " ";

            if (imageListThumbnails != null)
            {
                // Images are numbered from 1 in array order. The third image is labelled with the
                // page text, a space, another space and 3.
                for (int i = 0; i <= imageListThumbnails.GetUpperBound(0); i++)
                {
                    // Create thumbnail
                    previewItem = new ImagePreviewItem();
                    previewItem.ThumbNail = ConvertDrawingImageToWPFImage(imageListThumbnails[i]);
                    previewThumbNailCount = previewThumbNailCount + 1;
                    previewItem.PageNumber = pageTxt + " " + previewThumbNailCount.ToString();
                    imageListPreview.Add(previewItem);
                }
            }
            else
            {
                string errorMsg;
               
                // The drive that holds the wizard folder under roaming AppData is the one checked.
                // Remove(2) keeps the first two characters, so 'C:\Users\...' becomes 'C:'.
                string msAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                msAppData += @"\Sample Vendor\Sample Studio\Wizard";
                string driveLetter = msAppData;
                driveLetter = driveLetter.Remove(2);

                // The WMI check runs only when the second character is a colon, so a UNC path such
                // as '\\server\...' skips it and gets the generic message.
                if (driveLetter[1] == ':' && IsDiskspaceLow(driveLetter))
                {
                    errorMsg = driveLetter + " " + ReportResourceManager.GetResourceString("STRING_LOW_DISK_SPACE");
                }
                else
                {                   
                    errorMsg = ReportResourceManager.GetResourceString("STRING_CANNOT_CREATE_PREVIEW");
                    string reason = ReportResourceManager.GetResourceString("STRING_CHECK_IF_TEMPLATE_OPEN");
                    errorMsg = errorMsg + ". " + reason;
                }

                MessageBox.Show(errorMsg, ReportResourceManager.GetResourceString("STRING_CRITICAL_ERROR"), MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Disable the creating preview message
            tbCreatingPreview.Visibility = System.Windows.Visibility.Hidden;
            listBoxPreview.Visibility = System.Windows.Visibility.Visible;
            Cursor = Cursors.Arrow;

            return true;
        }

        /// <summary>
        /// Converter from System.Drawing.Image to WPF Image
        /// </summary>
        /// <param name="gdiImg">Drawing image</param>
        /// <returns>WPF Image</returns>
        public System.Windows.Controls.Image ConvertDrawingImageToWPFImage(System.Drawing.Image gdiImg)
        {
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            // Copying into a new Bitmap gives a GDI+ bitmap from any Image subtype, so GetHbitmap
            // can be called on it.
            Bitmap bmp = new Bitmap(gdiImg);
            
            // GetHbitmap allocates a GDI handle. CreateBitmapSourceFromHBitmap copies its pixels
            // into a WPF BitmapSource, so the handle can be deleted right after without affecting
            // the result. Each thumbnail needs its own DeleteObject, or its GDI handle stays
            // allocated.
            IntPtr bmpPt = bmp.GetHbitmap();
            BitmapSource bitmapSource =
                 System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                      bmpPt,
                      IntPtr.Zero,
                      System.Windows.Int32Rect.Empty,
                      System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(bmpPt);
            
            img.Source = bitmapSource;
            return img;
        }

        private bool IsDiskspaceLow(string driveLetter)
        {
            
            // Builds a WMI object path such as win32_logicaldisk.deviceid="C:" and loads that
            // disk's properties with Get.
            string windowsString = "win32_logicaldisk.deviceid=";
            windowsString = windowsString + "\"" + driveLetter + "\"";
            ManagementObject mo = new ManagementObject(windowsString);
            mo.Get();
            // FreeSpace is reported in bytes; any value below minDiskSpace makes this return true.
            long freeSpace = System.Convert.ToInt64(mo["FreeSpace"].ToString());
            if (freeSpace < minDiskSpace)
            {
                return true;
            }

            return false;

        }
    }
}
