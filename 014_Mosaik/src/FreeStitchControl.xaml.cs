/*
 * Hosts a panel of thumbnails that users fill by dragging files onto it. DragOver and Drop both
 * sort each dropped path with GetFileType and CheckIfIRFile, which reads the JPEG's
 * associated-image type and then asks the format plugins loaded in the constructor to identify the
 * stream. Infrared JPEGs, dropped directly or through .lnk shortcuts, become ImageDisplay children
 * of panImgHolder. The Changed event reports each addition and each removal by path. A click on a
 * thumbnail resets the look of every thumbnail before it is forwarded through
 * imageDisplay_MouseDown.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Input;
using System.Collections.Concurrent;
using System.Windows.Media;
using Valvobex.Cronos.IO;
using Valvobex.Cronos.IR.Formats;
using Valvobex.Cronos.ImageProcessing.IR;
using Valvobex.Cronos.Metadata.Association;
using Valvobex.Cronos.ImageProcessing;
using ValvobexThemes;

namespace Mosaik
{
    /// <summary>
    /// Interaction logic for FreeStitchHolder.xaml
    /// </summary>
    public partial class FreeStitchHolder : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Raised with "ImageAdded" and the loaded path, or "ImageRemoved" and the local path of
        /// the thumbnail's source URI.
        /// </summary>
        public event FreeStitchGridChanged Changed;
        /// <summary>
        /// Raised only when a thumbnail is clicked while a handler is attached, and only after
        /// every thumbnail has been reset to its default border and height.
        /// </summary>
        public event ImageDisplay_MouseDown imageDisplay_MouseDown;
        public delegate void FreeStitchGridChanged(string changeName, string imageDirPath);
        public delegate void ImageDisplay_MouseDown(object sender, MouseButtonEventArgs e);

        public FreeStitchHolder()
        {
            InitializeComponent();
            ApplyStyles();
            // The plugins must be loaded before any drag reaches the panel, because IsIrFile walks
            // FormatFactory.Instance.FormatPlugins to identify each file.
            FormatFactory.Instance.InitFormatPlugins();
        }

        private void panImgHolder_Drop(object sender, DragEventArgs e)
        {
            // Each dropped path is handled on its own, so a mixed selection adds only the infrared
            // files and skips the rest without notice.
            string[] fileName = e.Data.GetData(DataFormats.FileDrop, true) as string[];

            foreach (string strFile in fileName)
            {
                string actualFile = string.Empty;
                FileType fileType = GetFileType(strFile);

                if (fileType == FileType.QC)
                {
                    actualFile = ValvobexBSWObjects.QuickCollection.GetShortcutTarget(strFile);
                }
                else
                {
                    actualFile = strFile;
                }

                if (fileType == FileType.IR)
                    PerfromImageDrop(actualFile, strFile);

                // For a shortcut the thumbnail loads the target file, while the displayed name and
                // Tag keep the .lnk path.
                if (fileType == FileType.QC)
                {
                    string shortcutTarget = ValvobexBSWObjects.QuickCollection.GetShortcutTarget(strFile);

                    if (CheckIfIRFile(shortcutTarget))
                    {
                        PerfromImageDrop(shortcutTarget, strFile);                       
                    }
                }
            }

            e.Handled = true;
        }

        private void PerfromImageDrop(string path, string fileName)
        {
            Uri thumbnailSource = new Uri(path, UriKind.RelativeOrAbsolute);
            BitmapImage bitmapImage = new BitmapImage();

            bitmapImage.BeginInit();
            // OnLoad reads the whole image into memory at EndInit, so the bitmap no longer needs
            // the file afterwards.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.UriSource = new Uri(path);
            bitmapImage.EndInit();

            ImageDisplay imgdisp = new ImageDisplay();
            imgdisp.Change += new ImageDisplay.DeleteImage(imgdisp_Change);
            imgdisp.MouseDown += new System.Windows.Input.MouseButtonEventHandler(imgdisp_MouseDown);

            imgdisp.imgTaggedImage.Source = bitmapImage;
            imgdisp.imgTaggedImage.Height = 70;
            imgdisp.imgBorder.BorderThickness = new System.Windows.Thickness(3);
            imgdisp.imgBorder.CornerRadius = new System.Windows.CornerRadius(5);
            // Keeps the text after the last backslash, so "C:\scans\roof.jpg" gives "roof.jpg". A
            // name with no backslash gives -1 + 1 = 0, which keeps it whole.
            imgdisp.tbImageName.Text = fileName.Substring(fileName.LastIndexOf('\\') + 1);
            imgdisp.Tag = fileName;
            panImgHolder.Children.Add(imgdisp);

            if (Changed != null)
            {
                Changed("ImageAdded", path);
            }
        }

        private void imgdisp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (imageDisplay_MouseDown != null)
            {
                // Casts every child to ImageDisplay and restores the border thickness, corner
                // radius and height that PerfromImageDrop gives new thumbnails.
                foreach (ImageDisplay imd in panImgHolder.Children)
                {
                    imd.imgBorder.BorderThickness = new System.Windows.Thickness(3);
                    imd.imgBorder.CornerRadius = new System.Windows.CornerRadius(5);
                    imd.imgTaggedImage.Height = 70;
                }
                imageDisplay_MouseDown(sender, e);
            }
        }

        private void imgdisp_Change(object sender, EventArgs e)
        {
            ImageDisplay img = (sender as ImageDisplay);
            // The bitmap's UriSource was built from the same path that was sent with "ImageAdded".
            // Subscribers can therefore match a removal to its addition by path, and for a
            // shortcut both events carry the target rather than the .lnk.
            string s = ((BitmapImage)img.imgTaggedImage.Source).UriSource.LocalPath;
            panImgHolder.Children.Remove(img);
            if (Changed != null)
            {
                Changed("ImageRemoved", s);
            }
        }

        private void panImgHolder_DragOver(object sender, DragEventArgs e)
        {
            // Starting at None refuses the drop unless some dragged path is an infrared JPEG or a
            // shortcut to one. A single such path makes the whole drag a copy.
            e.Effects = DragDropEffects.None;

            string[] fileName = e.Data.GetData(DataFormats.FileDrop, true) as string[];

            if (fileName != null)
            {
                foreach (string strFile in fileName)
                {
                    FileType fileType = GetFileType(strFile);

                    if (fileType == FileType.IR)
                        e.Effects = DragDropEffects.Copy;

                    if (fileType == FileType.QC)
                    {
                        string shortcutTarget = ValvobexBSWObjects.QuickCollection.GetShortcutTarget(strFile);

                        if (CheckIfIRFile(shortcutTarget))
                        {
                            e.Effects = DragDropEffects.Copy;
                        }
                    }
                }
            }
            e.Handled = true;
        }

        public FileType GetFileType(string fileName)
        {
            FileType fileType = FileType.NotSupported;
            // Only the extension decides the kind, lowercased so that ".JPG" matches. ".jpeg"
            // falls through to NotSupported here even though IsJpeg accepts it, and shortcuts
            // count as QC without their target being checked.
            string strFileExtension = System.IO.Path.GetExtension(fileName).ToLower();

            if (strFileExtension == ".jpg")
            {
                if (CheckIfIRFile(fileName))
                    fileType = FileType.IR;
                else
                    fileType = FileType.Image;
            }
            else if (strFileExtension == ".lnk")
            {
                fileType = FileType.QC;
            }
            else if (strFileExtension == ".wmv")
            {
                fileType = FileType.Video;
            }
            else
            {
                fileType = FileType.NotSupported;
            }

            return fileType;
        }

        private bool CheckIfIRFile(string fileName)
        {
            // Starts false. A path without a .jpg or .jpeg extension is reported as not IR without
            // being opened. So is a JPEG whose associated type is none of the three thermal kinds.
            // Any exception gives false.
            bool isIRFile = false;
            try
            {
                if (IsJpeg(fileName))
                {
                    using (Exif exif = new Exif())
                    {
                        AssociatedImage image = exif.GetAssociatedImage(fileName);
                        if (image.ImageType == ImageType.Radiometric || image.ImageType == ImageType.ScanRadiometric || image.ImageType == ImageType.Thermal)
                        {
                            isIRFile = IsIrFile(fileName);
                        }
                    }
                }
            }
            catch (Exception)
            {
                isIRFile = false;
            }

            return isIRFile;
        }

        private bool IsIrFile(string path)
        {
            string[] result = null;
            using (Stream stream = CreateFileStream(path))
            {
                // Plugins are asked in order, and the first answer with at least three
                // semicolon-separated fields decides the result: "a;IR;b" gives true and "a;VIS;b"
                // gives false. Shorter or empty answers are skipped, and if no answer qualifies
                // the file is not IR.
                foreach (IFormatPlugin item in FormatFactory.Instance.FormatPlugins)
                {
                    string identification = item.IdentifyFormat(stream);
                    // Rewinds after each probe so that the next plugin reads from the start.
                    stream.Position = 0;
                    if (!string.IsNullOrEmpty(identification))
                    {
                        string[] tokens = identification.Split(new char[] { ';' });
                        if (tokens != null && tokens.Length >= 3)
                        {
                            result = tokens;
                            return 0 == result[1].CompareTo("IR");
                        }
                    }
                }
            }
            return false;
        }

        private static System.IO.FileStream CreateFileStream(String path)
        {
            // Create file stream
            System.IO.FileInfo fi = new System.IO.FileInfo(path);
            System.IO.FileStream fileStream = null;
            // A missing file yields null. Read-only files are opened for reading only and others
            // for read-write. If that open throws, a read-only open is tried, and a second failure
            // also yields null.
            if (fi.Exists)
            {
                try
                {
                    fileStream = fi.IsReadOnly ? new System.IO.FileStream(fi.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite) : new System.IO.FileStream(fi.FullName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                }
                catch
                {
                    // try once again...
                    try
                    {
                        fileStream = new System.IO.FileStream(fi.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    }
                    catch
                    {
                        // no grace
                    }
                }
            }
            return fileStream;
        }

        public static bool IsJpeg(String fileName)
        {
            String extension = System.IO.Path.GetExtension(fileName);

            // The comparison ignores case, so ".JPEG" and ".Jpg" pass. A path with no extension
            // gives an empty string and returns false.
            if (extension.Equals(".jpg", StringComparison.OrdinalIgnoreCase) ||
                extension.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        private void ApplyStyles()
        {
            // Copies the stylesheet's System.Drawing color channel by channel into a WPF color,
            // then uses one brush for both the control and the panel.
            System.Windows.Media.Color c = new System.Windows.Media.Color();
            System.Drawing.Color d = ParseStylesheet.GetColor("CenterPanelBackground1", "Analyse", "CenterPanel", "Background");
            c.A = d.A;
            c.R = d.R;
            c.G = d.G;
            c.B = d.B;
            SolidColorBrush sb = new SolidColorBrush(c);
            this.Background = sb;
            panImgHolder.Background = sb;
        }
    }
}
