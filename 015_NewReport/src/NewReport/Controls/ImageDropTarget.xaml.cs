/*
 * Shows a placeholder image until a file is dropped or FileName is set, then shows a thumbnail
 * built by ImageHelper and remembers the file path. For JPEG files it loads the file through
 * FormatFactory only to learn whether the frame carries a sketch, showing the sketch toggle button
 * when it does. Unchecking the sketch option renders the frame again with the sketch disabled,
 * through colorization filters chosen by pixel format, fusion mode and color distribution, saves
 * that render to a temp folder and shows it; checking the option restores the thumbnail with the
 * sketch. HasSketch, SketchEnabled, SaveDCImageWithoutSketch and the two cached image sources are
 * shared by these paths, and OpenImage clears the sketch-free source so each newly opened file
 * gets its own render.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.IO;
using WizardClassLibrary;
using Valvobex.Cronos.Filter;
using Valvobex.Cronos.IR.Formats;
using Valvobex.Cronos.Windows;
using System.Xml.Linq;
using System.Windows.Controls.Primitives;
using Valvobex.Cronos.Metadata.Association;
using Valvobex.Cronos.IR;
using System.Security.AccessControl;


namespace NewReport.Controls
{
    /// <summary>
    /// Interaction logic for ImageDropTarget.xaml
    /// </summary>
    public partial class ImageDropTarget : UserControl
    {
        private ImageTypes _imageType;

        /// <summary>
        /// Set by ReadFile; CheckFileHasSketch reads its Frame right after calling ReadFile, so the
        /// two must run in that order.
        /// </summary>
        private IFormat _format;
        
        /// <summary>
        /// When this is non-null on entry to OpenImage it is shown as is and the file is not
        /// reopened for a thumbnail; the drop handler clears it, then fills it for IR drops.
        /// </summary>
        private Bitmap thumbnail;

        /// <summary>
        /// Security identifier string that SetAcl parses with SecurityIdentifier and grants rights
        /// to on the sketch cache directory.
        /// </summary>
        private const string USERS = "S-1-5-32-545";

        /// <summary>
        /// Source shown while the sketch option is checked; built from the thumbnail in OpenImage.
        /// </summary>
        private ImageSource imageSourceWithSketch;
        /// <summary>
        /// Sketch-free source, built only on demand when the sketch option is unchecked; null means
        /// not yet rendered for the current file.
        /// </summary>
        private ImageSource imageSourceWithOutSketch;

        /// <summary>
        /// Last rendered bitmap; SaveBitMapImageWithoutSketch disposes it, so CheckFileHasSketch
        /// clears this right after handing it over.
        /// </summary>
        private Bitmap img;

        /// <summary>
        /// Working values of the render pipeline in CheckFileHasSketch: image is the loaded frame,
        /// newImage the output of each filter step, sketch the frame seen as ISketch.
        /// </summary>
        private IPixels newImage = null;
        private IPixels image = null;
        private ISketch sketch = null;
        
        ImageHelper reportImage;
        BitmapSourceUtilities bitmapSourceUtilites;

        /// <summary>
        /// Placeholder bitmaps decoded once in the constructor and swapped in by the ImageType
        /// setter.
        /// </summary>
        BitmapImage _IRNop = new BitmapImage();
        BitmapImage _photoNop = new BitmapImage();

        string _fileName = string.Empty;
        
        /// <summary>
        /// Setting this loads and displays the file through OpenImage; internal code that only
        /// needs to record the path writes _fileName directly instead.
        /// </summary>
        public string FileName
        {
            get
            {
                return this._fileName;
            }
            set
            {
                this._fileName = value;
                this.OpenImage(_fileName);
            }
        }

        /// <summary>
        /// 1 while a sketch is shown or available, 0 otherwise; written by the toggle handlers and
        /// the sketch detection code.
        /// </summary>
        public int HasSketch { get; set; }
        /// <summary>
        /// Gates Button_Click: the sketch popup opens only while this is true; cleared when a file
        /// has no sketch or a Photo drop turns out to be IR.
        /// </summary>
        bool SketchEnabled = true;
        public string FileWithNOSketch { get; set; }
        /// <summary>
        /// True while the shown image is the sketch-free render, false while the sketch version is
        /// shown.
        /// </summary>
        public bool SaveDCImageWithoutSketch { get; set; }

        public ImageDropTarget()
        {
            InitializeComponent();
            // The placeholders are embedded resources of this assembly, looked up by their
            // manifest names.
            var a = System.Reflection.Assembly.GetExecutingAssembly();

            bitmapSourceUtilites = new BitmapSourceUtilities();

            // StreamSource must be set between BeginInit and EndInit; DecodePixelWidth 200 makes
            // the decoder produce a 200-pixel-wide bitmap with height kept in proportion.
            _IRNop.BeginInit();
            _IRNop.StreamSource = a.GetManifestResourceStream("NewReport.Images.IRNop.png");
            _IRNop.DecodePixelWidth = 200;
            _IRNop.EndInit();

            _photoNop.BeginInit();
            _photoNop.StreamSource = a.GetManifestResourceStream("NewReport.Images.PhotoNop.png");
            _photoNop.DecodePixelWidth = 200;
            _photoNop.EndInit();

            // The same localized string serves as both the checkbox label and its tooltip.
            chkImageSketch.ToolTip = chkImageSketch.Content = ReportResourceManager.GetResourceString("STRING_SKETCH");

            // Format plugins are loaded from the application directory so that Identify and
            // CreateFormat in ReadFile can recognise image files.
            FormatFactory.Instance.InitFormatPlugins(AppDomain.CurrentDomain.BaseDirectory);

        }

       
        public ImageTypes ImageType 
        {
            get 
            { 
                return _imageType; 
            }          
            // Setting the type replaces whatever is shown with the matching placeholder; every
            // value other than IR gets the photo placeholder.
            set 
            {
              
                _imageType = value;
                switch (_imageType)
                {
                    case ImageTypes.IR:
                        this._image.Source = _IRNop;
                        break;
                    default:
                        this._image.Source = _photoNop;
                        break;
                }
            }
        }

        public Bitmap Thumbnail
        {
            get
            {
                return this.thumbnail;
            }
            set
            {
                this.thumbnail = value;
            }
        }

        /// <summary>
        /// Identifies the format from the open stream, reads the whole file into one buffer and
        /// loads it into a new format object. If the file does not exist or the read returns fewer
        /// bytes than the file length, _format keeps its previous value; exceptions go to the
        /// caller.
        /// </summary>
        public void ReadFile(string imagePath)
        {
             
            try
            {
                FileInfo imageFile = new FileInfo(imagePath);
                if (imageFile.Exists)
                {
                    using (FileStream fs = CreateFileStream(imageFile))
                    {
                        string formatName = FormatFactory.Instance.Identify(fs);
                        var inputBuffer = new byte[fs.Length];

                        if (fs.Read(inputBuffer, 0, (int)fs.Length) == fs.Length)
                        {
                            this._format = FormatFactory.Instance.CreateFormat(formatName);
                            this._format.Load(inputBuffer, 0, (int)fs.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>
        /// Opens the file for read-write unless it is marked read-only; if that attempt throws for
        /// any reason, it retries read-only. FileShare.ReadWrite lets other open handles on the
        /// same file coexist; a failure of the retry propagates to the caller.
        /// </summary>
        private static FileStream CreateFileStream(FileInfo info)
        {
            FileStream fs;
            try
            {
                fs = (info.IsReadOnly
                          ? new FileStream(info.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)
                          : new FileStream(info.FullName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite));
            }
            catch
            {
                fs = new FileStream(info.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }

            return fs;
        }

        /// <summary>
        /// Writes the sketch-free render under LocalApplicationData\Temp\SketchImages using the
        /// source file's name. An existing file with that name is replaced by the new render.
        /// </summary>
        void SaveBitMapImageWithoutSketch(Bitmap bitmapImage)
        {
            string LocalApplicationDataPath = string.Empty;
            string special = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            LocalApplicationDataPath = special + "\\Temp\\SketchImages"; 

            string fileName = LocalApplicationDataPath + "\\"+ Path.GetFileName(this._fileName);

            try
            {

                #region Create DIR and Sets Access Levels

                // Permissions are set only when this call creates the directory; an existing
                // directory keeps its current rules.
                if (!Directory.Exists(LocalApplicationDataPath))
                {
                    Directory.CreateDirectory(LocalApplicationDataPath);

                    SetAcl(LocalApplicationDataPath, USERS, FileSystemRights.FullControl);


                }

                #endregion

                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                // The using block disposes the bitmap passed in once it is saved, so the caller
                // must not use it afterwards.
                using (bitmapImage)
                {
                    bitmapImage.Save(fileName);
                }

                // The saved file is reopened through ImageHelper so the sketch-free view is a
                // thumbnail, like the sketch view built in OpenImage.
                reportImage = new ImageHelper();
                reportImage.OpenImage(fileName);

                bitmapSourceUtilites = new BitmapSourceUtilities();
                this.imageSourceWithOutSketch = bitmapSourceUtilites.CreateBitmapSource(reportImage.Thumbnail);

            }
            catch 
            {
                // Fallback: copies the bitmap into a new one of the same size and pixel format,
                // saves that copy and shows it at full size rather than as a thumbnail; exceptions
                // thrown here reach the caller.
                Bitmap thumbImg = new Bitmap(bitmapImage.Width, bitmapImage.Height, bitmapImage.PixelFormat);
                Graphics g = Graphics.FromImage(thumbImg);
                g.DrawImage(bitmapImage, new System.Drawing.Point(0, 0));
                g.Dispose();
                bitmapImage.Dispose();
                thumbImg.Save(fileName);
                this.imageSourceWithOutSketch = bitmapSourceUtilites.CreateBitmapSource(thumbImg);
                
            }
        }

        /// <summary>
        /// Behavior of AD user should be full control on UserFiles , thats why added
        /// </summary>
        private static void SetAcl(string path, string identity, FileSystemRights rights)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            DirectorySecurity security = directoryInfo.GetAccessControl();
            var rule = new FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(identity), rights, AccessControlType.Allow);
            
            bool added;
            // Reset replaces every existing rule for this identity with an allow rule that has no
            // inheritance flags, so it covers the directory itself.
            security.ModifyAccessRule(AccessControlModification.Reset, rule, out added);
            
            var inheritanceFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

            // The second rule is InheritOnly with container and object inheritance, so it does not
            // touch the directory but is passed down to every subfolder and file created inside
            // it.
            var rule1 = new FileSystemAccessRule(
                new System.Security.Principal.SecurityIdentifier(identity),
                rights,
                inheritanceFlags,
                PropagationFlags.InheritOnly, 
                AccessControlType.Allow);
          
            security.ModifyAccessRule(AccessControlModification.Add, rule1, out added);
        
            // Nothing changes on disk until the modified security descriptor is written back here.
            directoryInfo.SetAccessControl(security);

        }


        /// <summary>
        /// With firstLoad true, only detects whether the file has a sketch and sets the toggle
        /// button; otherwise renders the frame with sketch.Enabled set from showSketch and caches
        /// the result as the sketch-free source. Every exception is swallowed, so on failure
        /// imageSourceWithOutSketch stays null and callers keep the current display.
        /// </summary>
        private void CheckFileHasSketch(string filePath, bool showSketch, bool firstLoad)
        {
            try
            {
                ZoomColorizationFilter zoomFilter = new ZoomColorizationFilter();
                ImageOverlayColorizationFilter overlay = new Valvobex.Cronos.Filter.ImageOverlayColorizationFilter();

                // Cleared before rendering; set again below only when a frame was actually
                // rendered with the sketch disabled.
                this.SaveDCImageWithoutSketch = false;

                Valvobex.Cronos.IR.Formats.FormatFactory.Instance.InitFormatPlugins(AppDomain.CurrentDomain.BaseDirectory);
                this.ReadFile(filePath);
                var frame = this._format.Frame;

                this.sketch = frame as ISketch;
                sketch.Enabled = showSketch; 

                //
                // Check if IFormat instance has a sketch.
                //
                if (sketch.Sketch == null)
                {
                    // No sketch: the toggle is hidden, HasSketch becomes 0 and SketchEnabled
                    // false, so Button_Click will not open the popup.
                    this.btnToggle.Visibility = Visibility.Hidden;
                    this.HasSketch = 0;
                    SketchEnabled = false;
                    return;
                }

                // On first load nothing is rendered; the sketch-free image is built later, when
                // the user first unchecks the sketch option.
                if (firstLoad)
                {
                    SketchEnabled = true;
                    EnableDisableSketchButton(sketch);
                    return;
                }
            
                //
                // Apply a zoom colorization filter (when available).
                //

                image = frame;

                if (zoomFilter != null)
                {
                    try
                    {
                        // Zoom settings come from the SourceInfo element of the frame metadata.
                        // With ZoomActive "true", each attribute that is present is copied, factor
                        // and rotation parsed with the invariant culture so "1.5" reads the same
                        // in every locale. When ZoomActive is missing or false the filter is set
                        // to identity: factor 1, pan 0, rotation 0.
                        XElement metaData = frame.MetaData();
                        XElement sourceInfo = metaData.Descendants(XNames.SourceInfoXName).FirstOrDefault();
                        if (sourceInfo != null)
                        {
                            var zoomActive = sourceInfo.Attribute(XNames.ZoomActiveAttributeXName);
                            if ((zoomActive != null) && (Boolean.Parse(zoomActive.Value)))
                            {
                                var zoomFactor = sourceInfo.Attribute(XNames.ZoomFactorAttributeXName);
                                if (zoomFactor != null)
                                {
                                    zoomFilter.ZoomFactor = float.Parse(zoomFactor.Value, System.Globalization.CultureInfo.InvariantCulture);
                                }
                                var panX = sourceInfo.Attribute(XNames.PanXAttributeXName);
                                if (panX != null)
                                {
                                    zoomFilter.PanX = int.Parse(panX.Value);
                                }
                                var panY = sourceInfo.Attribute(XNames.PanYAttributeXName);
                                if (panY != null)
                                {
                                    zoomFilter.PanY = int.Parse(panY.Value);
                                }
                                var zoomRotate = sourceInfo.Attribute(XNames.ZoomRotateAttributeXName);
                                if (zoomRotate != null)
                                {
                                    zoomFilter.ZoomRotate = float.Parse(zoomRotate.Value, System.Globalization.CultureInfo.InvariantCulture);
                                }
                            }
                            else
                            {
                                zoomFilter.ZoomFactor = 1.0F;
                                zoomFilter.PanX = 0;
                                zoomFilter.PanY = 0;
                                zoomFilter.ZoomRotate = 0.0F;
                            }
                        }
                    }
                    catch (Exception )
                    {
                        // Missing zoom tool data...
                    }
                }

                // BW12 frames pass through the zoom filter and then the overlay filter, which
                // draws the sketch only while sketch.Enabled is true.
                if ((null != image) && (image.PixelFormat == Valvobex.Cronos.IR.Formats.PixelFormat.BW12))
                {
                    newImage = zoomFilter.Update(ref frame, image);
                    newImage = overlay.Update(ref frame, newImage);

                    // Wraps the filter output as a 32-bit ARGB bitmap using its width, height,
                    // stride and pixel data.
                    this.img = new Bitmap(newImage.Width, newImage.Height, newImage.Stride, System.Drawing.Imaging.PixelFormat.Format32bppArgb, newImage.PixelData);

                    if (!sketch.Enabled)
                    {
                        this.SaveDCImageWithoutSketch = true;
                    }
                }

                // BW14 frames are colorized without the zoom filter. A valid fusion selects the
                // high-contrast fusion filter for MSX mode and the plain fusion filter for Visible
                // or Thermal; any other fusion mode leaves newImage as it already was. Without
                // fusion, the scale's color distribution picks histogram equalization,
                // temperature-linear or, for any other value, signal-linear.
                if ((null != image) && (image.PixelFormat == Valvobex.Cronos.IR.Formats.PixelFormat.BW14))
                {
                    var fusion = frame as IFusion;

                    var scale = frame as IScale;

                    if (fusion != null && fusion.IsValid)
                    {
                        switch (fusion.Mode)
                        {
                            case FusionMode.MSXMode:
                                var highcontrastcolorzationFilter = new HighContrastFusionColorizationFilter();
                                newImage = highcontrastcolorzationFilter.Update(ref frame, image);
                                break;

                            case FusionMode.Visible:
                            case FusionMode.Thermal:
                                var colorzationFilter = new FusionColorizationFilter();
                                newImage = colorzationFilter.Update(ref frame, image);
                                break;
                        }
                    }
                    else
                    {

                        if (scale.ColorDistribution == ColorDistribution.HistogramEqualization)
                        {
                            var histogramEqualizationFilter = new HistogramEqualizationColorizationFilter();
                            newImage = histogramEqualizationFilter.Update(ref frame, image);
                        }
                        else
                        {
                            if (scale.ColorDistribution == ColorDistribution.Temperature)
                            {
                                var colorzationFilter = new TemperatureLinearColorizationFilter();
                                newImage = colorzationFilter.Update(ref frame, image);
                            }
                            else
                            {
                                var colorzationFilter = new SignalLinearColorizationFilter();
                                newImage = colorzationFilter.Update(ref frame, image);
                            }
                        }
                    }


                    // Apply a image overlay colorization filter  (dynamic ROI & "Hide sketch").
                    newImage = overlay.Update(ref frame, newImage);

                    this.img = new Bitmap(newImage.Width, newImage.Height, newImage.Stride, System.Drawing.Imaging.PixelFormat.Format32bppArgb, newImage.PixelData);

                    if (!sketch.Enabled)
                    {
                        this.SaveDCImageWithoutSketch = true;
                    }

                }

                // The render is saved and turned into the sketch-free source only when no such
                // source is cached for the current file.
                if (this.imageSourceWithOutSketch == null)
                {
                    this.SaveBitMapImageWithoutSketch(img);
                }
                // The bitmap was handed to SaveBitMapImageWithoutSketch, which disposes it, so the
                // reference is dropped here.
                img = null;

             }
             catch (Exception )
             {
                 

             }
        }

        /// <summary>
        /// Visible with HasSketch 1 when the frame has a sketch, Hidden with HasSketch 0 otherwise;
        /// Hidden still keeps the button's layout space.
        /// </summary>
        private void EnableDisableSketchButton(ISketch sketch)
        {
            if (sketch.Sketch != null)
            {
                this.btnToggle.Visibility = Visibility.Visible;
                this.HasSketch = 1;

            }
            else
            {
                this.btnToggle.Visibility = Visibility.Hidden;
                this.HasSketch = 0;

            }

        }

        /// <summary>
        /// Only the first dropped file is examined. For an IR target, a file that opens but is not
        /// IR is rejected with no drop effect before anything is shown; its thumbnail is kept
        /// otherwise so OpenImage does not open the file again.
        /// </summary>
        private void _image_PreviewDrop(object sender, DragEventArgs e)
        {

            SketchEnabled = true;
            
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files == null || files.Length == 0)
            {
                return;
            }
            reportImage = new ImageHelper();
            string imgfilename = files[0];
            thumbnail = null;

            if (this.ImageType == ImageTypes.IR)
            {
                bool isImageOpen = reportImage.OpenImage(imgfilename);
                if (isImageOpen)
                {
                    if (!reportImage.IsIR)
                    {
                        e.Effects = DragDropEffects.None;
                        return;
                    }
                    else
                    {
                        thumbnail = reportImage.Thumbnail;
                    }
                }
            }
            if (this.AllowDrop)
            {
                // A drop of several files is not loaded, although the IR check above has already
                // run on the first one. Any exception from loading is swallowed and the previous
                // image stays.
                if (files.Length == 1)
                {
                    try
                    {
                        OpenImage(files[0]);
                        this._fileName = files[0];
                    }
                    catch { }
                }
            }
            // This runs after OpenImage on purpose: for an IR file dropped on a Photo target it
            // hides the toggle and disables the popup even if sketch detection had just shown
            // them.
            if (this.ImageType == ImageTypes.Photo && reportImage.OpenImage(imgfilename))
            {
                if (reportImage.IsIR == true)
                {
                    SketchEnabled = false;
                    this.btnToggle.Visibility = Visibility.Hidden;
                    this.HasSketch = 0;
                }
            }

            // Marking the event handled stops further handling of this drop by other handlers.
            e.Handled = true;
        }

        /// <summary>
        /// A path that does not exist is ignored. Otherwise the thumbnail is shown, the tooltip set
        /// to the file name, the cached sketch-free source cleared so it is rendered again for this
        /// file, and JPEG files checked for a sketch in first-load mode.
        /// </summary>
        private void OpenImage(string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                if (this.thumbnail == null)
                {
                    reportImage = new ImageHelper();
                    reportImage.OpenImage(fileName);
                    this.thumbnail = reportImage.Thumbnail;
                    imageSourceWithSketch = bitmapSourceUtilites.CreateBitmapSource(thumbnail);
                    this._image.Source = imageSourceWithSketch;
                }
                else if (thumbnail != null)
                {
                    this.imageSourceWithSketch = this.bitmapSourceUtilites.CreateBitmapSource(this.thumbnail);
                    this._image.Source = this.imageSourceWithSketch;
                }

                this._image.ToolTip = Path.GetFileName(fileName);
                this.imageSourceWithOutSketch = null;
                this._fileName = fileName;
                if (IsJpeg(fileName))
                {
                    this.CheckFileHasSketch(fileName, true, true);
                }
            }
        }

        /// <summary>
        /// Case-insensitive check of the extension only, e.g. "A.JPEG" and "b.jpg" give true,
        /// "c.png" and a name without extension give false; file contents are not read.
        /// </summary>
        public static bool IsJpeg(string fileName)
        {

            var extension = Path.GetExtension(fileName);
            if (extension != null)
            {
                if (extension.Equals(".jpg", StringComparison.OrdinalIgnoreCase) ||
                    extension.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Restores the thumbnail with the sketch when a file is loaded and closes the popup;
        /// HasSketch becomes 1 even when no file is loaded.
        /// </summary>
        private void chkImageSkect_Checked(object sender, RoutedEventArgs e)
        {
            this.HasSketch = 1;
            if (this.FileName != string.Empty)
            {
                _image.Source = this.imageSourceWithSketch;
                this.SaveDCImageWithoutSketch = false;
            }
            popUp.IsOpen = false;
        }

        /// <summary>
        /// Builds the sketch-free render on first use with showSketch false and firstLoad false,
        /// then shows it. If rendering failed the source stays null, so the displayed image and
        /// SaveDCImageWithoutSketch are left unchanged.
        /// </summary>
        private void chkImageSkect_Unchecked(object sender, RoutedEventArgs e)
        {
            this.HasSketch = 0;
            if (this.FileName != string.Empty)
            {
                if (this.imageSourceWithOutSketch == null)
                {
                    this.CheckFileHasSketch(this.FileName, false, false);
                }

                if (this.imageSourceWithOutSketch != null)
                {
                    this._image.Source = this.imageSourceWithOutSketch;
                    this.SaveDCImageWithoutSketch = true;
                }
            }
            popUp.IsOpen = false;
        }

       /// <summary>
       /// Returns false when a JPEG's associated image type is thermal, IR with CDF or OGA, or when
       /// reading it throws; returns true otherwise, e.g. "photo.png" gives true without the file
       /// being opened.
       /// </summary>
       public static bool CheckIfIRFile(string fileName)
       {
           var IsValidFile = true;
           try
           {

               if (IsJpeg(fileName))
               {
                   using (var exif = new Exif())
                   {
                       AssociatedImage ai = exif.GetAssociatedImage(fileName);
                       if ((ai.ImageType == Valvobex.Cronos.IO.ImageType.ThermalImage)
                           || (ai.ImageType == Valvobex.Cronos.IO.ImageType.IRImagesWithCDF) ||
                           (ai.ImageType == Valvobex.Cronos.IO.ImageType.OGAImage))
                       {
                           IsValidFile = false;
                       }
                   }
               }
           }
           catch (Exception)
           {
               IsValidFile = false;
           }
           return IsValidFile;
       }

       /// <summary>
       /// The sketch popup opens only when the loaded file has a sketch that can be toggled and a
       /// file name is set.
       /// </summary>
       private void Button_Click(object sender, RoutedEventArgs e)
       {
           if (SketchEnabled && this.FileName != string.Empty)
           {
               popUp.IsOpen = true;
           }
       }
    }
}
