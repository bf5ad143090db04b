/*
 * Hosts a Windows Forms user control that stitches infrared images into mosaics: images placed on
 * a free-stitch grid are grouped by their embedded panorama tags, registered and blended through
 * the Cronos Panorama API, and shown as a large composite next to a thumbnail strip of the
 * results. Combine runs CreateFreeStitch, which calls askCronosToStitchImages and fills
 * panoramaImageHolderList; the thumbnails, the composite display and the outlines drawn by
 * IdentifyIndividualImages all index into that list. Crop and perspective tools edit the displayed
 * result, and the flags ImageModified, isFreeStitchGridChanged, isCombinedImageModified and
 * isThumbnailImageChanged decide when to restitch and when to ask about saving. Views switch by
 * toggling Dock and Visible on ElementHost controls, and rendered bitmaps go through the shared
 * _pipeline, so SetupFilterPipeline must run right before RunFiltersBitmap.
 */
namespace Mosaik
{
    using DevComponents.DotNetBar;
    using Valvobex.Cronos;
    using Valvobex.Cronos.Filter;
    using Valvobex.Cronos.Format.Interfaces;
    using Valvobex.Cronos.ImageProcessing;
    using Valvobex.Cronos.IR;
    using Valvobex.Cronos.IR.Formats;
    using ValvobexBSWObjects;
    using log4net;
    using global::Mosaik.Languages;
    using Valvobex.Cronos.Windows;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Forms;
    using System.Windows.Shapes;
    using Point = System.Windows.Point;
    using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

    public class Mosaik : System.Windows.Forms.UserControl, IDisposable
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region Construction
        public Mosaik()
        {
            InitializeComponent();

            // Wires the hosted WPF controls back to this control: grid changes and clicks update
            // the file-properties panel and the button states, and the composite display reports
            // navigation, finished edits, cancelled tools and replaced image sources so the
            // thumbnails and tool bar can follow.
            this.mainDisplayGrid1.addImage += new MainDisplayGrid.AddImage(mainDisplayGrid1_addImage);
            this.freeStitchHolder2.Changed += new FreeStitchHolder.FreeStitchGridChanged(this.freeStitchHolder2_Changed);
            this.freeStitchHolder2.imageDisplay_MouseDown += new FreeStitchHolder.ImageDisplay_MouseDown(this.freeStitchHolder2_imageDisplay_MouseDown);
            this.compositeImageDisplay2.ImageNavigated += new CompositeImageDisplay.ImageNavigate(this.compositeImageDisplay2_ImageNavigated);
            this.compositeImageDisplay2.ImageCropped += new CompositeImageDisplay.ImageCroppedHandler(this.compositeImageDisplay2_ImageCropped);
            this.compositeImageDisplay2.ActionCanceled += new CompositeImageDisplay.ActionCanceledHandler(this.compositeImageDisplay2_ActionCanceled);
            this.compositeImageDisplay2.imageSourceChanged += new CompositeImageDisplay.ImageSourceChanged(compositeImageDisplay2_imageSourceChanged);
            // The properties panel is reparented at run time into panelRight and filled there; the
            // designer only puts elementHost5, the thumbnail viewer, into that panel.
            this.rhPanel.Parent = panelRight;
            this.rhPanel.Show();
            this.rhPanel.Dock = DockStyle.Fill;

            // Starts in grid view: elementHost3 (the free-stitch grid) fills the panel while
            // elementHost4 (composite result), elementHost1 and elementHost2 are undocked. Every
            // later view change uses the same pairing of Dock and Visible on these hosts.
            this.elementHost3.Dock = DockStyle.Fill;
            this.elementHost3.Visible = true;
            this.elementHost4.Dock = DockStyle.None;
            this.elementHost4.Visible = false;
            this.elementHost1.Dock = DockStyle.None;
            this.elementHost2.Dock = DockStyle.None;
            // Combine, Clear and Save as stay disabled until an image is added;
            // freeStitchHolder2_Changed and mainDisplayGrid1_addImage turn them on.
            this.btnCombine.Enabled = false;
            this.btnClear.Enabled = false;
            this.btnSaveAs.Enabled = false;
            // Pointer state disables both crop and perspective tools, since there is no composite
            // image to edit yet.
            ResetToolBar(CompositeImageDisplay.ToolType.Pointer);
            ApplyStyles();
            // The plug-in path is the application's base directory, not the process's current
            // directory.
            FormatFactory.Instance.InitFormatPlugins(AppDomain.CurrentDomain.BaseDirectory);
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// Progress bar exposed to callers; nothing shown here drives it.
        /// </summary>
        public MyProgressBar proBar = new MyProgressBar();
        private object _filmStrip;
        /// <summary>
        /// Index into panoramaImageHolderList of the result shown in the composite display; -1
        /// means none, and IdentifyIndividualImages draws nothing while it is -1.
        /// </summary>
        private int currentImageIndex = -1;
        /// <summary>
        /// Backing flag for ImageModified: set once a stitch is shown or a Save dialog is
        /// cancelled, cleared after a save or discard. BeforeSelectFile prompts only while it is
        /// set.
        /// </summary>
        private bool _imageModified = false;
        /// <summary>
        /// Set by any add or remove on the free-stitch grid; btnCombine_Click restitches only when
        /// this or isCombinedImageModified is set and otherwise just re-shows the previous results.
        /// </summary>
        private bool isFreeStitchGridChanged;
        /// <summary>
        /// True while a crop or perspective tool is active; compositeImageDisplay1_MouseMove then
        /// skips the hover outlines so they do not overlap the tool.
        /// </summary>
        private bool isCropSelected;
        /// <summary>
        /// Set when an edit is applied to a result; forces a restitch on the next Combine and makes
        /// btnShowGrid_Click drop the thumbnails.
        /// </summary>
        private bool isCombinedImageModified;
        /// <summary>
        /// Set when the displayed result has been edited; switching thumbnails then asks through
        /// ThumbnailSaveConfirmation first.
        /// </summary>
        private bool isThumbnailImageChanged;
        private string selectedFile = string.Empty;
        private string saveQuestion = string.Empty;
        /// <summary>
        /// Path of the most recently added grid image; SaveImage opens its dialog in that file's
        /// directory.
        /// </summary>
        private string freeStitchPath = string.Empty;
        private string path = string.Empty;
        private string imageSavedPath = string.Empty;
        private string originalFileName = string.Empty;
        private string sel = string.Empty;
        /// <summary>
        /// Remembers the answer BeforeSelectFile last gave, so that a second call within one second
        /// can repeat it without showing the dialog again.
        /// </summary>
        private bool _lastRetValue = true;
        /// <summary>
        /// Time of the last BeforeSelectFile call; starts at construction, so a call in the first
        /// second repeats the initial true answer.
        /// </summary>
        private DateTime _dtLastCall = DateTime.Now;
        /// <summary>
        /// ImageData for the batch currently being stitched, parallel to imageHolderList;
        /// ClearLists empties both between batches.
        /// </summary>
        private List<ImageData> imageDataList = new List<ImageData>();
        /// <summary>
        /// Filled by groupTaggedImagesTogether with every tagged grid image; CreateFreeStitch picks
        /// members of each group from it.
        /// </summary>
        private List<Mosaik.TaggedImage> taggedImageList = new List<TaggedImage>();
        /// <summary>
        /// Distinct non-empty panorama group ids in the order first seen; each becomes one
        /// deterministic stitching batch.
        /// </summary>
        private List<Guid> groupList = new List<Guid>();
        /// <summary>
        /// Paths of grid images without panorama tags; they are stitched together in one pairwise
        /// batch.
        /// </summary>
        private List<string> nonTaggedImagesPath = new List<string>();
        /// <summary>
        /// One ArrayList of four Line objects per ROI, in the order top, right, bottom, left;
        /// compositeImageDisplay1_MouseMove relies on that order for its hit test.
        /// </summary>
        private ArrayList lineListForFreeStitch = new ArrayList();
        /// <summary>
        /// Stitch results in display order; the thumbnail ImageIndex and currentImageIndex are
        /// positions in this list.
        /// </summary>
        private List<PanoramaImageHolder> panoramaImageHolderList = new List<PanoramaImageHolder>();
        private List<System.Windows.Media.ImageSource> stitchedBmpImages = new List<System.Windows.Media.ImageSource>(); 
        private string language = string.Empty;

        private System.Type typeParent;
        private MethodInfo info;
        private RHPanel rhPanel = new RHPanel();
        private System.Resources.ResourceManager resourceManager;
        private System.Globalization.CultureInfo _ci;

        /// <summary>
        /// Reports 1 whatever is assigned; the setter stores nothing.
        /// </summary>
        public int TemperatureUnits
        {
            get
            {
                return 1;
            }

            set
            {
                
            }
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Setting a culture name reloads every localized label. The culture is built first and
        /// resourceManager assigned before LoadResourceStrings, because GetResourceString reads
        /// both.
        /// </summary>
        public string Language
        {
            get { return language; }
            set
            {
                try
                {
                    language = value;
                    _ci = new System.Globalization.CultureInfo(language);
                    resourceManager = Languages.MosaikResources.ResourceManager;
                    LoadResourceStrings();
                    saveFileForm.LanguageChanged(language, resourceManager);
                }
                catch (Exception ex)
                {
                    // On any failure the culture falls back to en-EN, the error is logged and the
                    // exception still propagates to the caller.
                    _ci = new System.Globalization.CultureInfo("en-EN");
                    _log.Error("Failed to set language", ex);
                    throw;
                }
            }
        }
        public string SelectedFile
        {
            get { return selectedFile; }
            set
            {
                selectedFile = value;
            }
        }
        public object FilmStrip
        {
            get { return _filmStrip; }
            set { _filmStrip = value; }
        }
        private bool ImageModified
        {
            get { return _imageModified; }
            set { _imageModified = value; }
        }
        /// <summary>
        /// Asks whether the current selection may change. Both branches record the call time, and a
        /// call within one second of the previous one repeats the previous answer: if the user
        /// cancelled at t = 0 s, a call at t = 0.4 s returns false with no dialog, while a call at
        /// t = 1.5 s prompts again.
        /// </summary>
        public bool BeforeSelectFile()
        {
            if (_lastRetValue == false)
            {
                DateTime dtNow = DateTime.Now;
                TimeSpan sp = dtNow - _dtLastCall;
                _dtLastCall = dtNow;
                if (sp.TotalSeconds < 1)
                {
                    return false;
                }
            }
            else
            {
                DateTime dtNow = DateTime.Now;
                TimeSpan sp = dtNow - _dtLastCall;
                _dtLastCall = dtNow;
                if (sp.TotalSeconds < 1)
                {
                    return true;
                }
            }
            // The prompt appears only when there are unsaved stitch results. Temp thumbnail files
            // are deleted unless the user cancels.
            bool retValue = true;

            if (ImageModified == true)
            {
                // Save returns the dialog result, Don't Save clears the grid and returns true,
                // Cancel returns false and keeps everything.
                retValue = AskSaveConfirmation();
            }
            _lastRetValue = retValue;
            _dtLastCall = DateTime.Now;
            if (retValue)
            {
                // Thumbnail temp files are found by walking the thumbnail strip, so this has to
                // run before the strip is cleared.
                DeleteTempStitchedImages();
            }
            return retValue;
        }
        #region Multiselect events
        /// <summary>
        /// Calls a public parameterless EnableMultiSelect on whatever FilmStrip holds, by
        /// reflection. If FilmStrip is null, or its type has no such method (GetMethod then returns
        /// null), a NullReferenceException results.
        /// </summary>
        public void ToggleMultiSelect()
        {
            typeParent = _filmStrip.GetType();
            info = typeParent.GetMethod("EnableMultiSelect");
            info.Invoke(_filmStrip, null);
        }
        #endregion
        #endregion

        #region Private Support Methods
        /// <summary>
        /// Replaces _pipeline with a fresh Pipeline holding one colorization filter chosen from the
        /// frame. A valid fusion frame wins and is colored by fusion mode; otherwise a frame with a
        /// scale is colored by its color distribution; anything else, or an unknown value, gets
        /// histogram equalization.
        /// </summary>
        private void SetupFilterPipeline(IFrame irImage)
        {
            try
            {
                _pipeline = new Pipeline();
                IFusion fusion = irImage as IFusion;
                if (fusion != null && fusion.IsValid)
                {
                    switch (fusion.Mode)
                    {
                        case Valvobex.Cronos.IR.Formats.FusionMode.MspInside:
                            _pipeline.Add(new HighContrastFusionColorizationFilter());
                            break;
                        case Valvobex.Cronos.IR.Formats.FusionMode.MsxInside:
                            _pipeline.Add(new FusionColorizationFilter());
                            break;
                        case Valvobex.Cronos.IR.Formats.FusionMode.PanAndZoom:
                            _pipeline.Add(new FusionColorizationFilter());
                            break;
                        default:
                            _pipeline.Add(new Valvobex.Cronos.Filter.SignalLinearColorizationFilter());
                            break;
                    }
                    // Returns right after the fusion filter so a fusion frame that also has a
                    // scale does not get a second colorization filter.
                    return;
                }
                IScale scale = irImage as IScale;
                if (scale != null)
                {
                    switch (scale.ColorDistribution)
                    {
                        case ColorDistribution.Equalization:
                            _pipeline.Add(new HistogramEqualizationColorizationFilter());
                            break;
                        case ColorDistribution.SignalLinear:
                            _pipeline.Add(new SignalLinearColorizationFilter());
                            break;
                        case ColorDistribution.TemperatureLinear:
                            _pipeline.Add(new TemperatureLinearColorizationFilter());
                            break;
                        case ColorDistribution.DigitalDetailEnhancement:
                            _pipeline.Add(new DDEColorizationFilter());
                            break;
                        default:
                            _pipeline.Add(new HistogramEqualizationColorizationFilter());
                            break;
                    }
                    return;
                }
                _pipeline.Add(new HistogramEqualizationColorizationFilter());
                return;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Renders the frame through the pipeline built by the last SetupFilterPipeline call and
        /// returns the resulting Bitmap, or null when no pipeline exists or the frame is null. The
        /// frame is write-locked for the run, and the lock is released in finally even when the run
        /// throws.
        /// </summary>
        private Bitmap RunFiltersBitmap(IFrame irImage)
        {
            if (_pipeline != null && irImage != null)
            {
                irImage.LockWrite();
                try
                {
                    _pipeline.Run(ref irImage, irImage);
                    return _pipeline.GetImage();
                }
                finally
                {
                    irImage.UnlockWrite();
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Disposes each ImageHolder before clearing, since the holders own loaded image data; the
        /// ImageData entries are only dropped from their list.
        /// </summary>
        private static void ClearLists(List<ImageData> imageData, List<ImageHolder> list)
        {
            foreach (ImageHolder img in list)
            {
                img.Dispose();
            }
            list.Clear();
            imageData.Clear();
        }
        private void DisableToolButtons()
        {
            foreach (DevComponents.DotNetBar.ButtonItem btn in mosaikToolBar.Items)
            {
                btn.Enabled = false;
            }
        }
        /// <summary>
        /// Applies resource strings for the current _ci culture to buttons, tooltips and the
        /// properties panel labels, and hands the same manager and culture to MessageBoxEx.
        /// saveQuestion is cached here for both save dialogs, so a language change also changes
        /// their wording.
        /// </summary>
        private void LoadResourceStrings()
        {
            this.btnClear.Text = GetResourceString("BUTTON_CLEAR", "C&lear", resourceManager);
            this.btnCombine.Text = GetResourceString("BUTTON_COMBINE", "&Combine", resourceManager);
            this.btnSaveAs.Text = GetResourceString("BUTTON_SAVE_AS", "&Save as...", resourceManager);
            this.rhPanel.FilterLabel = GetResourceString("LABEL_FILTER", "Filter", resourceManager);
            this.rhPanel.LensLabel = GetResourceString("LABEL_LENS", "Lens", resourceManager);
            this.rhPanel.ModelLabel = GetResourceString("LABEL_MODEL", "Model", resourceManager);
            this.rhPanel.SerialNumberLabel = GetResourceString("LABEL_SERIAL", "Serial", resourceManager);
            this.rhPanel.FileNameLabel = GetResourceString("LABEL_FILENAME", "FileName", resourceManager);
            this.rhPanel.FileSizeLabel = GetResourceString("LABEL_SIZE", "Size", resourceManager);
            this.rhPanel.CreatedDateLabel = GetResourceString("LABEL_CREATEDDATE", "Created", resourceManager);
            this.rhPanel.LastModifiedDateLabel = GetResourceString("LABEL_LASTMODIFIED", "Last Modified", resourceManager);
            this.rhPanel.FilePropertiesString = GetResourceString("LABEL_FILEPROPERTYSTRING", "File Properties", resourceManager);
            this.rhPanel.CameraPropertiesString = GetResourceString("LABEL_CAMERAPROPERTYSTRING", "Camera Properties", resourceManager);
            ValvobexBSWObjects.MessageBoxEx.LoadResourceStrings((System.Resources.ResourceManager)resourceManager, _ci);
            this.saveQuestion = GetResourceString("SAVE_QUESTION", "Do you want to save changes to", resourceManager);
            btnItemCropRegion.Tooltip = GetResourceString("TOOLTIP_CROP_REGION", "Place crop region over image.", resourceManager);
            btnPerspectiveCorrection.Tooltip = GetResourceString("TOOLTIP_PERSPECTIVE_CORRECTION", "Tools for perspective correction.", resourceManager);
            btnVerticalLineCorrection.Tooltip = GetResourceString("TOOLTIP_VERTICAL_LINE", "Perspective correction using vertical line.", resourceManager);
            btnHorizontalLineCorrection.Tooltip = GetResourceString("TOOLTIP_HORIZONTAL_LINE", "Perspective correction using horizontal line.", resourceManager);
            btnHorizontalAndVerticalLineCorrection.Tooltip = GetResourceString("TOOLTIP_HORIZONTAL_VERTICAL_LINE", "Perspective correction using horizontal & vertical line.", resourceManager);          
            btnVerticalCurveCorrection.Tooltip = GetResourceString("TOOLTIP_VERTICAL_CURVE", "Perspective correction using vertical curve.", resourceManager);          
            btnHorizontalCurveCorrection.Tooltip = GetResourceString("TOOLTIP_HORIZONTAL_CURVE", "Perspective correction using horizontal curve.", resourceManager);          

            btnShowGrid.Text = GetResourceString("BUTTON_SHOWGRID", "&Back to Images", resourceManager);
            btnShowGrid.Tooltip = GetResourceString("TOOLTIP_SHOW_GRID", "Click here for grid view.", resourceManager);

            btnPerspectiveCorrection.Text = GetResourceString("BUTTON_PERSPECTIVE_CORRECTION", "Perspective correction", resourceManager);           
            btnVerticalLineCorrection.Text = GetResourceString("BUTTON_VERTICAL_LINE_PERSPECTIVE_CORRCTION", "Vertical line",resourceManager);
            btnHorizontalLineCorrection.Text = GetResourceString("BUTTON_HORIZONTAL_LINE_PERSPECTIVE_CORRCTION", "Horizontal line", resourceManager);
        }
        /// <summary>
        /// Loads an infrared image file into irImage. FileShare.Read lets other readers keep the
        /// file open, and the stream is closed as soon as IRIO.Open returns.
        /// </summary>
        private void ReadFile(string imagePath,IRImage irImage)
        {
            try
            {
                using (System.IO.FileStream imageStream = System.IO.File.Open(imagePath, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    IRIO.Open(imageStream, irImage); //Read Image   
                }                
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Setup and run are paired because _pipeline is shared: the filter is chosen from this
        /// format's frame and then used at once to produce the bitmap that BitmapSourceUtilities
        /// turns into a WPF ImageSource.
        /// </summary>
        private System.Windows.Media.ImageSource CreateImageSource(IFormat irImage)
        {
            SetupFilterPipeline(irImage.Frame);
            BitmapSourceUtilities bitmapSourceUtilities = new BitmapSourceUtilities();
            System.Windows.Media.ImageSource imageSource = bitmapSourceUtilities.CreateBitmapSource(RunFiltersBitmap(irImage.Frame));
            return imageSource;
          
        }
        /// <summary>
        /// Returns the default text only when the lookup throws, for example when resourceManager
        /// is still null before Language has been set.
        /// </summary>
        private string GetResourceString(string label, string defaultValue, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                return resourceManager.GetString(label, _ci);
            }
            catch
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// Rebuilds every stitch result from the images on the free-stitch grid and shows them. A
        /// single image is shown as it is; otherwise tagged images are stitched per group with
        /// deterministic registration, untagged images together with pairwise registration, and all
        /// results go into panoramaImageHolderList before the display and thumbnails are refreshed.
        /// Returns false when nothing was produced.
        /// </summary>
        private bool CreateFreeStitch()
        {
            panoramaImageHolderList.Clear();
            thumbNailViewer1.wpThumbNailView.Children.Clear();
            bool returnValue = true;
            imageDataList.Clear();

            // With one image there is nothing to register, so it becomes a result with one ROI
            // covering the whole frame.
            if (freeStitchHolder2.panImgHolder.Children.Count == 1) //only one image in free stitch
            {
                ImageDisplay img = (ImageDisplay)freeStitchHolder2.panImgHolder.Children[0];
                string imagePath = img.imgTaggedImage.Source.ToString().Substring(img.imgTaggedImage.Source.ToString().LastIndexOf(@":") - 1);
                irImage = new ImageHolder(imagePath);
                if (irImage != null)
                {
                    IPixels irBuffer = irImage.Frame;
                    if (irBuffer != null)
                    {
                        System.Drawing.Rectangle roi = new System.Drawing.Rectangle(0, 0, irBuffer.Width, irBuffer.Height);
                        List<System.Drawing.Rectangle> roiList = new List<System.Drawing.Rectangle>();
                        roiList.Add(roi);

                        PanoramaImageHolder panImgHolder = new PanoramaImageHolder
                        {
                            panoramaIRImage = irImage.Format,
                            panoramaBitmapImage = CreateImageSource(irImage.Format),
                            roi = roiList,
                            mosaicSize = new System.Drawing.Size(irImage.Frame.Width, irImage.Frame.Height),
                        };
                        panoramaImageHolderList.Add(panImgHolder);                        
                    }
                }
            }
            else
            {
                nonTaggedImagesPath.Clear();
                groupList.Clear();
                taggedImageList.Clear();       

                List<List<TaggedImage>> listOfTaggedImageLists = new List<List<TaggedImage>>();

                // First pass sorts every grid image into a tagged group or the untagged list; no
                // stitching happens until all images are classified.
                foreach (ImageDisplay image in freeStitchHolder2.panImgHolder.Children)
                {
                    string imagePath = image.imgTaggedImage.Source.ToString().Substring(image.imgTaggedImage.Source.ToString().LastIndexOf(@":") - 1);
                    groupTaggedImagesTogether(imagePath);
                }

                // Collects the members of each group, then sorts them by stitch sequence id
                // through TaggedImage.CompareTo, so the stitcher receives them in capture order.
                foreach (Guid groupId in groupList)
                {
                    List<TaggedImage> taggedImgList = new List<TaggedImage>();
                    foreach (TaggedImage taggedImg in taggedImageList)
                    {
                        if (taggedImg.groupId == groupId)
                        {
                            taggedImgList.Add(taggedImg);
                        }
                    }
                    taggedImgList.Sort();
                    listOfTaggedImageLists.Add(taggedImgList);
                }

                foreach (List<TaggedImage> taggedImageDataList in listOfTaggedImageLists)
                {
                    List<string> imagePathList = new List<string>();
                    // Disposes the previous batch's holders before loading this group, so only one
                    // batch is held in imageHolderList at a time.
                    ClearLists(imageDataList, imageHolderList);
                    foreach (TaggedImage taggedImgData in taggedImageDataList)
                    {
                        imageHolderList.Add(new ImageHolder(taggedImgData.imagePath));
                        imageDataList.Add(new ImageData(imageHolderList[imageHolderList.Count - 1].Format));
                        imagePathList.Add(taggedImgData.imagePath);
                    }

                    // Each group may yield several results; all are appended so the thumbnail
                    // strip shows every one of them.
                    List<PanoramaImageHolder> stitchedImageHolder = askCronosToStitchImages(imageDataList, imagePathList, RegistrationMethod.Deterministic);
                    foreach (var img in stitchedImageHolder)
                    {
                        panoramaImageHolderList.Add(img);
                    }
                }
                //For pairwise images
                List<string> nonTaggedImagesList = new List<string>();
                // Untagged images form one more batch after all tagged groups, so their results
                // always come last in panoramaImageHolderList.
                ClearLists(imageDataList, imageHolderList);
                foreach (string imagePath in nonTaggedImagesPath)
                {
                    imageHolderList.Add(new ImageHolder(imagePath));
                    imageDataList.Add(new ImageData(imageHolderList[imageHolderList.Count - 1].Format));
                    nonTaggedImagesList.Add(imagePath);
                }
                {
                    List<PanoramaImageHolder> stitchedNonTaggedImageHolder = askCronosToStitchImages(imageDataList, nonTaggedImagesList, RegistrationMethod.Pairwise);
                    foreach (var img in stitchedNonTaggedImageHolder)
                    {
                        panoramaImageHolderList.Add(img);
                    }
                    ClearLists(imageDataList, imageHolderList);
                }
                //End for pairwise images
            }

            {
                try
                {
                    {
                        // Hides the grid host; the composite and thumbnail hosts are shown below
                        // only when at least one result exists.
                        elementHost3.Dock = DockStyle.None;
                        elementHost3.Visible = false;

                        compositeImageDisplay2.recCanvas.Children.Clear();
                        compositeImageDisplay2.Tool = CompositeImageDisplay.ToolType.Pointer;

                        if (panoramaImageHolderList.Count > 0)
                        {                            
                                compositeImageDisplay2.imgCompositeImage.Source = panoramaImageHolderList[0].panoramaBitmapImage;
                                compositeImageDisplay2.IRImage = panoramaImageHolderList[0].panoramaIRImage;

                                // Builds one thumbnail per result, with ImageIndex equal to its
                                // position in panoramaImageHolderList so clicks and edits can map
                                // back to the list.
                                for (int im = 0; im < panoramaImageHolderList.Count; ++im)
                                {
                                    ThumbNailImageDisplay imgThumbnailDisplay = new ThumbNailImageDisplay();
                                    imgThumbnailDisplay.Identifier = Guid.NewGuid();
                                    imgThumbnailDisplay.imgThumbNailView.Source = panoramaImageHolderList[im].panoramaBitmapImage;
                                    imgThumbnailDisplay.IRImage = panoramaImageHolderList[im].panoramaIRImage;
                                    imgThumbnailDisplay.Roi = panoramaImageHolderList[im].roi;
                                    imgThumbnailDisplay.MosaicSize = panoramaImageHolderList[im].mosaicSize;
                                    imgThumbnailDisplay.ImageIndex = im;
                                    imgThumbnailDisplay.isSelected = true;
                                    // Kept so ThumbnailSaveConfirmation can restore the unedited
                                    // picture when the user discards changes.
                                    imgThumbnailDisplay.originalImageSource = panoramaImageHolderList[im].panoramaBitmapImage; // save original image source.

                                    // Writes a filtered JPEG named after the thumbnail's new Guid
                                    // into the temp folder. ThumbnailSaveConfirmation reloads this
                                    // file to undo edits, and DeleteTempStitchedImages removes it
                                    // by the same name.
                                    using (System.IO.FileStream imageStream = new System.IO.FileStream(System.IO.Path.GetTempPath() + @"\" + imgThumbnailDisplay.Identifier + ".jpg", FileMode.Create))
                                    {
                                        SetupFilterPipeline(imgThumbnailDisplay.IRImage.Frame);
                                        imgThumbnailDisplay.IRImage.Save(imageStream, RunFiltersBitmap(imgThumbnailDisplay.IRImage.Frame));
                                    }
                                    imgThumbnailDisplay.Clicked += new ThumbNailImageDisplay.ThumbnailMouseDown(this.thumbNailImgDiaplay_Clicked);
                                    thumbNailViewer1.wpThumbNailView.Children.Add(imgThumbnailDisplay);
                                }

                                //To differentiate Thumbnail
                                ((ThumbNailImageDisplay)thumbNailViewer1.wpThumbNailView.Children[0]).imgBorder.BorderThickness = new System.Windows.Thickness(3);
                                // Switches to result view: thumbnails on the right and the
                                // composite display filling the centre, with the grid hidden.
                                elementHost5.Dock = DockStyle.Fill;
                                elementHost5.Visible = true;

                                elementHost4.Dock = DockStyle.Fill;
                                elementHost4.Visible = true;
                                mainDisplayGrid1.Visibility = Visibility.Hidden;

                                this.compositeImageDisplay2.recCanvas.Children.Clear();
                                this.compositeImageDisplay2.UpdateLayout();
                                // Index 0 matches the first result placed in the composite display
                                // above, so the outlines drawn next belong to that image.
                                currentImageIndex = 0;
                                this.IdentifyIndividualImages();
                                // Outlines are recomputed on resize because
                                // IdentifyIndividualImages converts ROIs using the current
                                // on-screen image size.
                                this.compositeImageDisplay2.SizeChanged += new SizeChangedEventHandler(this.compositeImageDisplay2_SizeChanged);
                                // Marks the fresh stitch as unsaved, so BeforeSelectFile will
                                // prompt before leaving.
                                ImageModified = true;
                                returnValue = true;                            
                        }
                        else
                        {
                            returnValue = false;
                        }
                    }
                }
                catch (Exception)
                {

                }
                finally
                {
                    // The wait cursor set by btnCombine_Click is reset here whether or not
                    // stitching threw.
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                return returnValue;
            }
        }
        /// <summary>
        /// Stitches one batch and returns one PanoramaImageHolder per result. An empty list gives
        /// an empty result; one image, or a registration that finds no groups, returns each input
        /// unchanged with a full-frame ROI; otherwise each registered group is blended into its own
        /// mosaic. On any exception the list is emptied and the result hosts are shown with the
        /// composite host disabled.
        /// </summary>
        private List<PanoramaImageHolder> askCronosToStitchImages(List<ImageData> imageDataList, List<string> imagePathList, RegistrationMethod regMethod)
        {
            List<PanoramaImageHolder> holder = new List<PanoramaImageHolder>();
            try
            {
                // One Panorama instance is created lazily and reused for every batch; its
                // algorithm settings are reassigned on each use.
                if (panorama == null)
                {
                    panorama = new global::Valvobex.Cronos.ImageProcessing.Panorama();
                }
                imageDataList.TrimExcess();
                if (imageDataList.Count <= 0) {return holder;}

                int retVal;
                // A single image skips registration and goes down the same path as a failed
                // registration.
                if (imageDataList.Count == 1)
                {
                    retVal = 0;
                }
                else
                {
                    panorama.RegistrationAlgorithm = regMethod;
                    // The return value is used as the number of image groups: groups 0 to retVal -
                    // 1 are read back with GetImageGroup.
                    retVal = panorama.RegisterImages(imageDataList);
                }
                if (retVal > 0)
                {
                    for (int count = 0; count < retVal; count++)
                    {
                        panorama.BlendingAlgorithm = Blending.SuperResolution;
                        using (System.IO.MemoryStream irImage = new MemoryStream())
                        {
                            List<ImageData> bestOf = panorama.GetImageGroup(count);

                            // The first image of the group supplies the container for the mosaic:
                            // its format is saved with a blank bitmap of its own size, and the
                            // bytes are loaded into a new format of the same identity, giving an
                            // independent object for CreatePanorama to fill.
                            ImageData i = bestOf[0];

                            IFormat format = i.Format;
                            format.Save(irImage, new Bitmap(i.Pixels.Width, i.Pixels.Height));

                            mosaicImage = new ImageHolder(FormatFactory.Instance.CreateFormat(format.Identity));
                            byte[] imgBmp = irImage.ToArray();
                            mosaicImage.Format.Load(imgBmp, 0, imgBmp.Length);

                            panorama.CreatePanorama(count, mosaicImage.Format);
                        }
                        PanoramaImageHolder holderObj = new PanoramaImageHolder();
                        holderObj.panoramaIRImage = mosaicImage.Format;
                        holderObj.panoramaBitmapImage = CreateImageSource(mosaicImage.Format);
                        // Copies the panorama's ROI list, because the same Panorama object is
                        // reused for the next group.
                        holderObj.roi = new List<System.Drawing.Rectangle>(panorama.Roi);
                        holderObj.mosaicSize = new System.Drawing.Size(mosaicImage.Frame.Width, mosaicImage.Frame.Height);
                        holder.Add(holderObj);
                    }

                }
                else
                {
                    // Fallback path: each file is reopened and becomes its own result, and its
                    // ImageData is also appended to the caller's imageDataList.
                    foreach (string imagePath in imagePathList)
                    {
                        irImageSelected = new ImageHolder(imagePath);
                        ImageData imageData = new ImageData(irImageSelected.Format);
                        imageDataList.Add(imageData);

                        System.Drawing.Rectangle roi = new System.Drawing.Rectangle(0, 0, irImageSelected.Frame.Width,
                                irImageSelected.Frame.Height);
                        List<System.Drawing.Rectangle> roiList = new List<System.Drawing.Rectangle>();
                        roiList.Add(roi);

                        PanoramaImageHolder holderObj = new PanoramaImageHolder();
                        holderObj.panoramaIRImage = irImageSelected.Format;
                        holderObj.panoramaBitmapImage = CreateImageSource(irImageSelected.Format);
                        holderObj.roi = roiList;
                        holderObj.mosaicSize = new System.Drawing.Size(irImageSelected.Frame.Width,
                                irImageSelected.Frame.Height);
                        holder.Add(holderObj);
                    }
                }
            }
            catch (Exception)
            {
                holder.Clear();

                elementHost3.Dock = DockStyle.None;
                elementHost3.Visible = true;
                elementHost4.Visible = true;
                elementHost4.Dock = DockStyle.Fill;
                elementHost4.Enabled = false;
                elementHost5.Visible = true;
                elementHost5.Dock = DockStyle.Fill;
                return holder;
            }
            return holder;
        }
        /// <summary>
        /// Loads one file and sorts it into taggedImageList plus groupList, or into
        /// nonTaggedImagesPath. The holder is disposed on leaving the using block. Any exception is
        /// swallowed, so a file that cannot be read ends up in neither list and is left out of
        /// stitching.
        /// </summary>
        private void groupTaggedImagesTogether(string filename)
        {
            try
            {
                using (ImageHolder image = new ImageHolder(filename))
                {
                    ImageData imageData = new ImageData(image.Format);

                    if (imageData.HasPanoramaInfo)
                    {
                        // The current image has tagging info

                        TaggedImage taggedImgDef;

                        taggedImgDef.groupId = new Guid(imageData.GroupId);

                        taggedImgDef.xCoord = imageData.X;
                        taggedImgDef.yCoord = imageData.Y;
                        taggedImgDef.imagePath = filename;
                        taggedImgDef.stitchSeqId = imageData.SequenceId;
                        taggedImageList.Add(taggedImgDef);

                        // Adds each non-empty group id once, so two images tagged with the same
                        // group give one batch.
                        if (taggedImgDef.groupId != Guid.Empty && !groupList.Contains(taggedImgDef.groupId))
                        {
                            // group id not already in the list - add it to the list
                            groupList.Add(taggedImgDef.groupId);
                        }
                    }
                    else
                    {
                        nonTaggedImagesPath.Add(filename);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Draws a hidden white rectangle of four lines over the composite display for each ROI of
        /// the current result, scaling from mosaic pixels to display units. Example: mosaic 1000 x
        /// 500 shown at 500 x 250 in a 700 x 400 grid with a 50-high bottom bar; ROI (200, 100,
        /// 400, 200) gives width 200, height 100, margins 100 and 50, and a box from (200, 100) to
        /// (400, 200).
        /// </summary>
        private void IdentifyIndividualImages()
        {
            if (panoramaImageHolderList.Count <= 0) { return; }
            // Returns when no result is selected; with a non-empty list the second test always
            // holds, so only the -1 case stops here.
            if (currentImageIndex == -1 && currentImageIndex < panoramaImageHolderList.Count) { return; }

            System.Drawing.Size mosaicSz = panoramaImageHolderList[currentImageIndex].mosaicSize;
            List<System.Drawing.Rectangle> roi = panoramaImageHolderList[currentImageIndex].roi;

            // Old Line objects are forgotten here but left on the canvas; callers clear recCanvas
            // before redrawing.
            lineListForFreeStitch.Clear();
            CompositeImageDisplay imageDisplay = compositeImageDisplay2;
            foreach (System.Drawing.Rectangle rect in roi)
            {
                ArrayList lines = new ArrayList();
                double width = (rect.Width / (double)mosaicSz.Width) * imageDisplay.imgCompositeImage.ActualWidth;
                double height = (rect.Height / (double)mosaicSz.Height) * imageDisplay.imgCompositeImage.ActualHeight;
                // The image is centred horizontally in the grid; vertically it is centred in the
                // space above the bottom bar, hence its height is added to the image height before
                // halving.
                double marginX = ((imageDisplay.dgMainGrid.ActualWidth - imageDisplay.imgCompositeImage.ActualWidth) / 2);
                double marginY = ((imageDisplay.dgMainGrid.ActualHeight - (imageDisplay.imgCompositeImage.ActualHeight + imageDisplay.dgBottomCenter.ActualHeight)) / 2);
                double x = (rect.X / (double)mosaicSz.Width) * imageDisplay.imgCompositeImage.ActualWidth;
                double y = (rect.Y / (double)mosaicSz.Height) * imageDisplay.imgCompositeImage.ActualHeight;
                // Offsets and sizes are truncated to int separately, so a corner can be off by up
                // to one unit from the exact scaled position.
                Int32 x1 = (int)x + (int)marginX;
                Int32 y1 = (int)y + (int)marginY;
                Int32 x2 = (int)x1 + (int)width;
                Int32 y2 = (int)y1;

                // Lines are added top, right, bottom, left; the hit test reads the top line's
                // start and the right line's end as the top-left and bottom-right corners.
                Line line = DrawLine(x1, y1, x2, y2);
                lines.Add(line);
                imageDisplay.recCanvas.Children.Add(line);

                Int32 x3 = x2;
                Int32 y3 = y2;
                Int32 x4 = x3;
                Int32 y4 = (int)y3 + (int)height;

                line = DrawLine(x3, y3, x4, y4);
                imageDisplay.recCanvas.Children.Add(line);
                lines.Add(line);

                Int32 x5 = x4;
                Int32 y5 = y4;
                Int32 x6 = (int)x1;
                Int32 y6 = (int)y1 + (int)height;

                line = DrawLine(x5, y5, x6, y6);
                imageDisplay.recCanvas.Children.Add(line);
                lines.Add(line);

                Int32 x7 = (int)x6;
                Int32 y7 = (int)y6;
                Int32 x8 = x1;
                Int32 y8 = y1;

                line = DrawLine(x7, y7, x8, y8);
                imageDisplay.recCanvas.Children.Add(line);
                lines.Add(line);

                lineListForFreeStitch.Add(lines);
            }

            // Hover reveals the outline under the cursor; see compositeImageDisplay1_MouseMove.
            imageDisplay.MouseMove += new System.Windows.Input.MouseEventHandler(compositeImageDisplay1_MouseMove);
        }
        /// <summary>
        /// Lines start hidden and are aligned top-left so their coordinates are measured from the
        /// canvas origin.
        /// </summary>
        private Line DrawLine(int x1, int y1, int x2, int y2)
        {
            Line ln = new Line();
            ln.Stroke = System.Windows.Media.Brushes.White;
            ln.X1 = x1;
            ln.X2 = x2;
            ln.Y1 = y1;
            ln.Y2 = y2;
            
            ln.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ln.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            ln.StrokeThickness = 2;
            ln.Visibility = Visibility.Hidden;
            return ln;
        }        
        /// <summary>
        /// Asks whether to keep edits to the currently selected result before another thumbnail is
        /// shown; returns false only when the user cancels or the Save dialog is dismissed. Saving
        /// writes the image currently in the composite display.
        /// </summary>
        private bool ThumbnailSaveConfirmation(ThumbNailImageDisplay thumbnailDisplay)
        {
            bool retValue = true;
            string question = this.saveQuestion;
            this.saveFileForm.Question = question;
            this.saveFileForm.ShowDialog();
            switch (this.saveFileForm.FormResult)
            {
                case SaveFileForm.SaveFileFormResult.Save:
                    retValue = SaveImage(freeStitchPath,"");
                    isThumbnailImageChanged = false;
                    break;
                case SaveFileForm.SaveFileFormResult.Cancel:
                    retValue = false;
                    break;
                case SaveFileForm.SaveFileFormResult.DontSave:
                    retValue = true;
                    isThumbnailImageChanged = false;
                    // Discarding restores the unedited picture and reloads the image from the temp
                    // JPEG written when the thumbnail was created, undoing crops and perspective
                    // corrections.
                    thumbnailDisplay.imgThumbNailView.Source = thumbnailDisplay.originalImageSource; //To clear the temporary filter
                    ImageHolder holder = new ImageHolder(System.IO.Path.GetTempPath() + @"\" + thumbnailDisplay.Identifier + ".jpg");
                    thumbnailDisplay.IRImage = holder.Format;
                    break;
            }
            return retValue;
        }
        /// <summary>
        /// Shows a Save dialog opened in the directory of InitialDirectoryPath and, on OK, writes
        /// the composite display's image through the colorization pipeline. The file is written
        /// only when InitialDirectoryPath is non-empty; the FileSaved event and the flag reset
        /// happen on any OK. Cancel marks the image as still unsaved and returns false.
        /// </summary>
        private bool SaveImage(string InitialDirectoryPath, string FileName)
        {
            bool retValue = true;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(InitialDirectoryPath);
                saveFileDialog.DefaultExt = @"*.jpg";
                saveFileDialog.FileName = System.IO.Path.GetFileName(FileName);
                saveFileDialog.AddExtension = true;
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.ValidateNames = true;
                saveFileDialog.CheckPathExists = true;
                saveFileDialog.Filter = "JPEG file(*.jpg)|*.jpg|All files (*.*)|*.*";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (InitialDirectoryPath != string.Empty)
                    {
                        using (System.IO.FileStream imageStream = new System.IO.FileStream(saveFileDialog.FileName, FileMode.Create))
                        {
                            SetupFilterPipeline(compositeImageDisplay2.IRImage.Frame);
                            compositeImageDisplay2.IRImage.Save(imageStream, RunFiltersBitmap(compositeImageDisplay2.IRImage.Frame));
                        }
                    }
                    FireFileSavedEvent(saveFileDialog.FileName);
                    retValue = true;
                    ImageModified = false;
                    isThumbnailImageChanged = false;
                }
                else
                {
                    // Keeps the modified flag set after Cancel so the next BeforeSelectFile still
                    // prompts.
                    ImageModified = true;
                    retValue = false;
                }
            }
            return retValue;
        }
        /// <summary>
        /// Maps a tool to the enabled state of the two tool-bar entries: All enables both, Pointer
        /// neither, CropRegion only crop, and every line or curve tool only perspective correction.
        /// Only All, Pointer and CropRegion uncheck the perspective sub-buttons; the line and curve
        /// cases leave the chosen one checked.
        /// </summary>
        private void ResetToolBar(CompositeImageDisplay.ToolType tool)
        {
            switch (tool)
            {
                case CompositeImageDisplay.ToolType.All:
                    btnPerspectiveCorrection.Enabled = true;
                    this.btnItemCropRegion.Enabled = true;
                    UncheckPreviousPerspectiveButtons();
                    break;
                case CompositeImageDisplay.ToolType.Pointer:
                    btnPerspectiveCorrection.Enabled = false;
                    this.btnItemCropRegion.Enabled = false;
                    UncheckPreviousPerspectiveButtons();
                    break;
                case CompositeImageDisplay.ToolType.CropRegion:
                    btnPerspectiveCorrection.Enabled = false;
                    this.btnItemCropRegion.Enabled = true;
                    UncheckPreviousPerspectiveButtons();
                    break;
                case CompositeImageDisplay.ToolType.HorizontalLine:
                    btnPerspectiveCorrection.Enabled = true;
                    this.btnItemCropRegion.Enabled = false;
                    break;
                case CompositeImageDisplay.ToolType.VerticalLine:
                    btnPerspectiveCorrection.Enabled = true;
                    this.btnItemCropRegion.Enabled = false;
                    break;
                case CompositeImageDisplay.ToolType.HAndVLine:
                    btnPerspectiveCorrection.Enabled = true;
                    this.btnItemCropRegion.Enabled = false;
                    break;
                case CompositeImageDisplay.ToolType.HorizontalCurve:
                    btnPerspectiveCorrection.Enabled = true;
                    this.btnItemCropRegion.Enabled = false;
                    break;
                case CompositeImageDisplay.ToolType.VerticalCurve:
                    btnPerspectiveCorrection.Enabled = true;
                    this.btnItemCropRegion.Enabled = false;
                    break;
            }
        }
        private void UncheckPreviousToolButton()
        {
            BaseItem btn;
            SubItemsCollection sic = this.mosaikToolBar.Items;
            foreach (object o in sic)
            {
                btn = (BaseItem)o;
            }
        }
        /// <summary>
        /// Deletes the temp JPEG for each thumbnail still in the strip; files of thumbnails already
        /// removed are not found here.
        /// </summary>
        private void DeleteTempStitchedImages()
        {
            string imgPath = "";
            foreach (ThumbNailImageDisplay child in thumbNailViewer1.wpThumbNailView.Children)
            {
                imgPath = System.IO.Path.GetTempPath() + @"\" + child.Identifier + ".jpg";
                if (File.Exists(imgPath))
                {
                    File.Delete(imgPath);
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Shows the stitch results, restitching only when the grid or a result changed since the
        /// last Combine; otherwise the existing results are shown again and marked unsaved. The
        /// composite is then left on the All tool unless another tool is active, and editing and
        /// saving are disabled if no image came out.
        /// </summary>
        private void btnCombine_Click(object sender, EventArgs e)
        {
            this.btnCombine.Enabled = false;
            this.btnClear.Enabled = false;
            compositeImageDisplay2.RemoveToolForAll();
            this.Cursor = Cursors.WaitCursor;
            if (this.isFreeStitchGridChanged == true || this.isCombinedImageModified == true)
            {
                // Clears the current image, crop region and index before restitching so nothing
                // from the previous results is left on screen.
                this.currentImageIndex = -1;
                compositeImageDisplay2.imgCompositeImage.Source = null;
                compositeImageDisplay2.RemoveCropRegion();
                isCropSelected = false;
                CreateFreeStitch();
                if (this.elementHost3.Visible == true)
                {
                    this.elementHost3.Dock = DockStyle.None;
                    this.elementHost3.Visible = false;
                }
                if (this.btnCombine.Visible == true)
                {
                    this.btnCombine.Visible = false;
                }
                if (this.btnShowGrid.Visible == false)
                {
                    this.btnShowGrid.Visible = true;
                }
                this.btnSaveAs.Enabled = true;
                isFreeStitchGridChanged = false;
                this.btnItemCropRegion.Enabled = true;
                isCombinedImageModified = false;
            }
            else
            {
                this.elementHost4.Dock = DockStyle.Fill;
                elementHost4.Visible = true;
                this.btnCombine.Visible = false;
                this.btnShowGrid.Visible = true;
                this.btnSaveAs.Enabled = true;
                ImageModified = true;
                this.btnItemCropRegion.Enabled = true;
                elementHost5.Visible = true;
                elementHost5.Dock = DockStyle.Fill;
            }
            this.compositeImageDisplay2.dgBottomParent.Visibility = Visibility.Visible;
            this.Cursor = Cursors.Default;
            if (compositeImageDisplay2.Tool == CompositeImageDisplay.ToolType.Pointer)
            {
                compositeImageDisplay2.Tool = CompositeImageDisplay.ToolType.All;
            }
            ResetToolBar(compositeImageDisplay2.Tool);
            // No composite image means stitching produced nothing, so crop, perspective and save
            // are turned off again.
            if (compositeImageDisplay2.imgCompositeImage.Source == null)
            {
                btnItemCropRegion.Enabled = false;
                btnPerspectiveCorrection.Enabled = false;
                btnSaveAs.Enabled = false;
            }
        }
        /// <summary>
        /// Empties the grid and returns to grid view with the editing tools disabled.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            this.ClearFreeStitchGrid();
            ResetToolBar(CompositeImageDisplay.ToolType.Pointer);
        }
        /// <summary>
        /// Starts the vertical-line perspective tool. The thumbnail strip and splitter are disabled
        /// until the edit is applied or cancelled, and isCropSelected stops the hover outlines
        /// while the tool is active.
        /// </summary>
        private void btnVerticalLineCorrection_Click(object sender, EventArgs e)
        {
            elementHost5.Enabled = false;
            this.expandableSplitterRight.Enabled = false;            
            ResetToolBar(CompositeImageDisplay.ToolType.VerticalLine);
            // ResetToolBar leaves the perspective sub-buttons as they are for line tools, so the
            // previously checked one is unchecked here before this one is checked.
            UncheckPreviousPerspectiveButtons();
            btnVerticalLineCorrection.Checked = true;
            isCropSelected = true;
            compositeImageDisplay2.Tool = CompositeImageDisplay.ToolType.VerticalLine;
            compositeImageDisplay2.CreateTool(CompositeImageDisplay.ToolType.VerticalLine);
        }
        /// <summary>
        /// Same sequence as the vertical-line tool, for the horizontal-line tool.
        /// </summary>
        private void btnHorizontalLineCorrection_Click(object sender, EventArgs e)
        {
            elementHost5.Enabled = false;
            this.expandableSplitterRight.Enabled = false;
            ResetToolBar(CompositeImageDisplay.ToolType.HorizontalLine);
            UncheckPreviousPerspectiveButtons();   
            btnHorizontalLineCorrection.Checked = true;
            isCropSelected = true;
            compositeImageDisplay2.Tool = CompositeImageDisplay.ToolType.HorizontalLine;
            compositeImageDisplay2.CreateTool(CompositeImageDisplay.ToolType.HorizontalLine);
        }
        /// <summary>
        /// Same sequence as the vertical-line tool, for the combined horizontal and vertical tool.
        /// </summary>
        private void btnHorizontalAndVerticalLineCorrection_Click(object sender, EventArgs e)
        {
            elementHost5.Enabled = false;
            this.expandableSplitterRight.Enabled = false;
            ResetToolBar(CompositeImageDisplay.ToolType.HAndVLine);
            UncheckPreviousPerspectiveButtons();                  
            btnHorizontalAndVerticalLineCorrection.Checked = true;
            isCropSelected = true;
            compositeImageDisplay2.Tool = CompositeImageDisplay.ToolType.HAndVLine;
            compositeImageDisplay2.CreateTool(CompositeImageDisplay.ToolType.HAndVLine);
        }
        /// <summary>
        /// Same sequence as the vertical-line tool, for the vertical-curve tool.
        /// </summary>
        private void btnVerticalCurveCorrection_Click(object sender, EventArgs e)
        {
            elementHost5.Enabled=false;
            this.expandableSplitterRight.Enabled = false;
            ResetToolBar(CompositeImageDisplay.ToolType.VerticalCurve);
            UncheckPreviousPerspectiveButtons();                  
            btnVerticalCurveCorrection.Checked = true;
            isCropSelected = true;
            compositeImageDisplay2.Tool = CompositeImageDisplay.ToolType.VerticalCurve;
            compositeImageDisplay2.CreateTool(CompositeImageDisplay.ToolType.VerticalCurve);
        }
        /// <summary>
        /// Same sequence as the vertical-line tool, for the horizontal-curve tool.
        /// </summary>
        private void btnHorizontalCurveCorrection_Click(object sender, EventArgs e)
        {
            elementHost5.Enabled = false;
            this.expandableSplitterRight.Enabled = false;
            ResetToolBar(CompositeImageDisplay.ToolType.HorizontalCurve);
            UncheckPreviousPerspectiveButtons();   
            btnHorizontalCurveCorrection.Checked = true;
            isCropSelected = true;
            compositeImageDisplay2.Tool = CompositeImageDisplay.ToolType.HorizontalCurve;
            compositeImageDisplay2.CreateTool(CompositeImageDisplay.ToolType.HorizontalCurve);
        }
        
        /// <summary>
        /// Clear and Save as are disabled while the modal dialog runs and are re-enabled afterwards
        /// whatever the user chose.
        /// </summary>
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            this.btnClear.Enabled = false;
            this.btnSaveAs.Enabled = false;
            SaveImage(freeStitchPath,"");
            this.btnClear.Enabled = true;
            this.btnSaveAs.Enabled = true;
        }
        private void FireFileSavedEvent(string fileName)
        {
            // Copies the delegate to a local first so a handler removed between the null check and
            // the call cannot cause a null invocation.
            EventHandler<FileSavedEventArgs> h = FileSaved;
            if (h != null)
            {
                h(this, new FileSavedEventArgs(fileName));
            }
        }
        /// <summary>
        /// Hides the hover outlines and places a crop region over the current result, locking the
        /// thumbnail strip until the crop is applied or cancelled.
        /// </summary>
        private void btnItemCropRegion_Click(object sender, EventArgs e)
        {
            elementHost5.Enabled = false;
            this.expandableSplitterRight.Enabled = false;
            isCropSelected = true;
            ResetToolBar(CompositeImageDisplay.ToolType.CropRegion);
            HideLines();
            compositeImageDisplay2.Tool = CompositeImageDisplay.ToolType.CropRegion;                
            compositeImageDisplay2.AddCropRegion(compositeImageDisplay2.IRImage);           
        }
        /// <summary>
        /// Returns to grid view, keeping the last results for the next Combine unless a result was
        /// edited. ImageModified is cleared, so leaving the grid does not prompt.
        /// </summary>
        private void btnShowGrid_Click(object sender, EventArgs e)
        {
            this.btnCombine.Visible = true;
            this.btnCombine.Enabled = true;       
            this.btnClear.Enabled = true;
            this.btnSaveAs.Enabled = false;
            this.btnShowGrid.Visible = false;

            this.elementHost4.Enabled = true;
            this.elementHost4.Visible = false;
            this.elementHost4.Dock = DockStyle.None;

            this.elementHost3.Dock = DockStyle.Fill;
            elementHost3.Visible = true;

            elementHost5.Visible = false;
            ImageModified = false;
            
            // After an edit the thumbnail strip is emptied; isCombinedImageModified stays set, so
            // the next Combine restitches.
            if (isCombinedImageModified)
            {
                thumbNailViewer1.wpThumbNailView.Children.Clear();
                DeleteTempStitchedImages();
            }
            ResetToolBar(CompositeImageDisplay.ToolType.Pointer);
        }
        /// <summary>
        /// Shows the clicked result in the composite display. A click on the result already shown
        /// does nothing; if the selected result has unsaved edits the user is asked first, and
        /// Cancel leaves the selection as it was.
        /// </summary>
        private void thumbNailImgDiaplay_Clicked(ThumbNailImageDisplay sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sender.IRImage == compositeImageDisplay2.IRImage)
            {
                return;
            }

            ResetToolBar(CompositeImageDisplay.ToolType.All);

            // The save question is asked inside the loop, before any selection flag changes, so an
            // early return on Cancel leaves every thumbnail's selection untouched.
            foreach (ThumbNailImageDisplay thumbNailChild in thumbNailViewer1.wpThumbNailView.Children)
            {
                if (thumbNailChild.isSelected == true)
                {
                    if (isThumbnailImageChanged == true)
                    {
                        if (!ThumbnailSaveConfirmation(thumbNailChild))
                        {
                            return;
                        }
                    }
                }
                // A border of 3 marks the selected thumbnail and 1 the others, the same convention
                // CreateFreeStitch uses for the first result.
                if (thumbNailChild == sender)
                {
                    thumbNailChild.isSelected = true;
                    thumbNailChild.imgBorder.BorderThickness = new System.Windows.Thickness(3);
                }
                else
                {
                    thumbNailChild.isSelected = false;
                    thumbNailChild.imgBorder.BorderThickness = new System.Windows.Thickness(1);
                }
            }
            compositeImageDisplay2.recCanvas.Children.Clear();
            compositeImageDisplay2.Tool = CompositeImageDisplay.ToolType.Pointer;
            compositeImageDisplay2.imgCompositeImage.Source = sender.imgThumbNailView.Source;
            compositeImageDisplay2.IRImage = sender.IRImage;
            compositeImageDisplay2.ThumbnailImageIndex = sender.ImageIndex;
            currentImageIndex = compositeImageDisplay2.ThumbnailImageIndex;
            compositeImageDisplay2.recCanvas.Children.Clear();
            compositeImageDisplay2.UpdateLayout();
            this.IdentifyIndividualImages();
            compositeImageDisplay2.SizeChanged += new SizeChangedEventHandler(this.compositeImageDisplay2_SizeChanged);
            isCropSelected = false;
        }
        /// <summary>
        /// Reads theme colors from the stylesheet by panel and element keys. The right-panel color
        /// is also converted to a WPF Color because the thumbnail viewer is a WPF control and needs
        /// a brush.
        /// </summary>
        private void ApplyStyles()
        {
            System.Windows.Media.Color color = new System.Windows.Media.Color();
            System.Drawing.Color cli;
            
            cli = ValvobexThemes.ParseStylesheet.GetColor("RightPanelBackground1", "Analyse", "RightPanel", "Background");  

            color.A = cli.A;
            color.R = cli.R;
            color.G = cli.G;
            color.B = cli.B;

            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(color);

          
	        this.panelRight.BackColor = cli;      
            this.elementHost5.BackColor = cli;
            this.thumbNailViewer1.Background = brush;

            cli = ValvobexThemes.ParseStylesheet.GetColor("CenterPanelBackground1", "Analyse", "CenterPanel", "Background");            
	        this.tableLayoutPanel7.BackColor = cli;     
            this.leftTableLayoutPanelMain.BackColor = cli;	        
            this.leftMainTableLayoutPanel.BackColor = cli;
            this.elementHost1.BackColor = cli;
            this.elementHost2.BackColor = cli;
            this.elementHost3.BackColor = cli;
            this.elementHost4.BackColor = cli;
            this.mosaikToolBar.BackColor = cli;	        
            this.panelEx1.CanvasColor = cli;

            cli = ValvobexThemes.ParseStylesheet.GetColor("CenterPanelBackground3", "Analyse", "CenterPanel", "Background");
            this.tableLayoutPanelToolBar.BackColor = cli;	 

            cli = ValvobexThemes.ParseStylesheet.GetColor("BorderColor", "Analyse", "RightPanel", "Row");
            this.expandableSplitterRight.BackColor = cli;
            this.expandableSplitterRight.BackColor2 = cli;                	        
        }
        /// <summary>
        /// Redraws the ROI outlines after a resize so they match the new on-screen image size; the
        /// canvas is cleared first only when the grid has changed.
        /// </summary>
        private void compositeImageDisplay2_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (isFreeStitchGridChanged)
            {
                compositeImageDisplay2.recCanvas.Children.Clear();
            }
            IdentifyIndividualImages();
        }
        /// <summary>
        /// Runs when an edit replaces the composite image. It re-enables the thumbnail strip and
        /// splitter locked by the tool buttons, then copies the new image to the thumbnail at
        /// ThumbnailImageIndex and to the matching panoramaImageHolderList entry, which share that
        /// index.
        /// </summary>
        void compositeImageDisplay2_imageSourceChanged(System.Windows.Media.ImageSource imageSource, IFormat irImage)
        {
            elementHost5.Enabled = true;
            this.expandableSplitterRight.Enabled = true;
            for (int im = 0; im < thumbNailViewer1.wpThumbNailView.Children.Count; im++)
            {
                if (im == compositeImageDisplay2.ThumbnailImageIndex)
                {
                    ThumbNailImageDisplay thumbNailImageDisplay = (ThumbNailImageDisplay)thumbNailViewer1.wpThumbNailView.Children[im];
                    thumbNailImageDisplay.imgThumbNailView.Source = compositeImageDisplay2.imgCompositeImage.Source;
                    thumbNailImageDisplay.IRImage = irImage;
                    // The edited image's thumbnail loses its ROI list and mosaic size.
                    thumbNailImageDisplay.Roi.Clear();
                    thumbNailImageDisplay.MosaicSize = System.Drawing.Size.Empty;
                    panoramaImageHolderList[im].panoramaBitmapImage = imageSource;
                    panoramaImageHolderList[im].panoramaIRImage = irImage;
                }
            }
        }
        /// <summary>
        /// Unlocks the thumbnail strip and splitter after a tool is cancelled; outlines are redrawn
        /// only when returning to the All state.
        /// </summary>
        private void compositeImageDisplay2_ActionCanceled(CompositeImageDisplay.ToolType tool)
        {
            elementHost5.Enabled = true;
            this.expandableSplitterRight.Enabled = true;
            isCropSelected = false;
            if (tool == CompositeImageDisplay.ToolType.All)
            {
                IdentifyIndividualImages();
            }
            ResetToolBar(tool);
        }
        /// <summary>
        /// Clears the tool flag so hover outlines work again, and redraws them.
        /// </summary>
        private void compositeImageDisplay2_ImageNavigated(int currentIndex)
        {
            isCropSelected = false;
            IdentifyIndividualImages();
        }
        /// <summary>
        /// The image's Tag holds its file path; the properties panel is filled from that file.
        /// </summary>
        private void freeStitchHolder2_imageDisplay_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageDisplay grid = (ImageDisplay)sender;
            FileInformation.OpenFile(grid.Tag.ToString());
            rhPanel.FillInformation();
        }
        private void mainDisplayGrid1_addImage(string fileName)
        {
            btnSaveAs.Enabled = false;            
            btnCombine.Enabled = true;
            btnCombine.Visible = true;
            btnClear.Enabled = true;            
        }        
        /// <summary>
        /// Handles grid changes reported by name. Adding an image records its path for the Save
        /// dialog and shows its properties; removing the last image disables the buttons and clears
        /// the panel. The thumbnail strip is emptied on every change, even when imageDirPath is
        /// empty.
        /// </summary>
        private void freeStitchHolder2_Changed(string changeName, string imageDirPath)
        {
            if (imageDirPath != string.Empty)
            {
                this.isFreeStitchGridChanged = true;

                if (changeName == "ImageAdded")
                {
                    freeStitchPath = imageDirPath;
                    this.btnSaveAs.Enabled = false;
                    this.btnCombine.Enabled = true;
                    this.btnCombine.Visible = true;
                    this.btnClear.Enabled = true;
                    FileInformation.OpenFile(imageDirPath);
                    rhPanel.FillInformation();
                }
                if (changeName == "ImageRemoved" && freeStitchHolder2.panImgHolder.Children.Count <= 0)
                {
                    this.btnSaveAs.Enabled = false;
                    this.btnCombine.Enabled = false;
                    this.btnCombine.Visible = true;
                    this.btnClear.Enabled = false;
                    rhPanel.ClearInformation();
                }
            }
            thumbNailViewer1.wpThumbNailView.Children.Clear();
        }
        /// <summary>
        /// Shows the outline of every ROI containing the cursor and hides the others. Inside means
        /// strictly between the top-left and bottom-right corners: with a box from (200, 100) to
        /// (400, 200), the point (300, 150) is inside and (200, 150) on the edge is not.
        /// Overlapping ROIs can be shown together.
        /// </summary>
        private void compositeImageDisplay1_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (isCropSelected == true)
            {
                return;
            }

            CompositeImageDisplay cid = (CompositeImageDisplay)sender;
            // The cursor position is truncated to whole units, matching the integer line
            // coordinates.
            Point p = new Point((int)System.Windows.Input.Mouse.GetPosition(cid.recCanvas).X, (int)System.Windows.Input.Mouse.GetPosition(cid.recCanvas).Y);
            foreach (ArrayList lineList in lineListForFreeStitch)
            {
                if ((p.X > ((Line)lineList[0]).X1) && p.Y > ((Line)lineList[0]).Y1 && p.X < ((Line)lineList[1]).X2 && p.Y < ((Line)lineList[1]).Y2)
                {
                    foreach (Line ln in lineList)
                    {
                        ln.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    foreach (Line ln in lineList)
                    {
                        ln.Visibility = Visibility.Hidden;
                    }
                }
            }
        }
        /// <summary>
        /// Hides every outline so none stays visible under a tool placed on the image.
        /// </summary>
        private void HideLines()
        {
            foreach (ArrayList lineList in lineListForFreeStitch)
            {
                foreach (Line ln in lineList)
                {
                    ln.Visibility = Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// Runs when a crop or perspective edit is applied. Both modified flags are set, so
        /// switching thumbnails prompts and the next Combine restitches; the crop overlay is
        /// removed and each editing tool returns the tool bar to the All state.
        /// </summary>
        private void compositeImageDisplay2_ImageCropped(IFormat croppedImage)
        {
            isCombinedImageModified = true;
            isThumbnailImageChanged = true;
            switch (compositeImageDisplay2.Tool)
            {
                case CompositeImageDisplay.ToolType.CropRegion:
                    compositeImageDisplay2.RemoveCropRegion();
                    ResetToolBar(CompositeImageDisplay.ToolType.All);
                    break;
                case CompositeImageDisplay.ToolType.HorizontalLine:
                    ResetToolBar(CompositeImageDisplay.ToolType.All);
                    break;
                case CompositeImageDisplay.ToolType.VerticalLine:
                    ResetToolBar(CompositeImageDisplay.ToolType.All);
                    break;
                case CompositeImageDisplay.ToolType.HAndVLine:
                    ResetToolBar(CompositeImageDisplay.ToolType.All);
                    break;
                case CompositeImageDisplay.ToolType.HorizontalCurve:
                    ResetToolBar(CompositeImageDisplay.ToolType.All);
                    break;
                case CompositeImageDisplay.ToolType.VerticalCurve:
                    ResetToolBar(CompositeImageDisplay.ToolType.All);
                    break;
                case CompositeImageDisplay.ToolType.Pointer:
                    break;
            }
        }

        #region Save confirmation
        /// <summary>
        /// One dialog instance serves both save confirmations and receives language changes through
        /// the Language setter.
        /// </summary>
        private SaveFileForm saveFileForm = new SaveFileForm();              
        #endregion
                      
        #endregion
        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposes the designer's component container when called from Dispose, then lets the base
        /// class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// Unchecks the first checked perspective sub-button; the tool buttons always uncheck
        /// before checking, so at most one is checked.
        /// </summary>
        private void UncheckPreviousPerspectiveButtons()
        {
            SubItemsCollection sic = this.btnPerspectiveCorrection.SubItems;
            foreach (ButtonItem btn in sic)
            {
                if (btn.Checked == true)
                {
                    btn.Checked = false;
                    break;
                }
            }
        }
        #region Private Fields

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelRight;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitterRight;
        private System.Windows.Forms.TableLayoutPanel leftMainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelToolBar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private DevComponents.DotNetBar.ButtonX _buttonSave;
        private DevComponents.DotNetBar.ButtonX _buttonSaveAs;
        private DevComponents.DotNetBar.ButtonX btnCombine;
        private System.Windows.Forms.TableLayoutPanel leftTableLayoutPanelMain;
        private DevComponents.DotNetBar.Bar mosaikToolBar;
        private FreeStitchHolder freeStitchHolder1;
        private System.Windows.Forms.Integration.ElementHost elementHost2;
        private CompositeImageDisplay compositeImageDisplay1;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private MainDisplayGrid mainDisplayGrid1;
        private System.Windows.Forms.Integration.ElementHost elementHost4;
        private CompositeImageDisplay compositeImageDisplay2;
        private System.Windows.Forms.Integration.ElementHost elementHost3;
        private DevComponents.DotNetBar.ButtonItem btnItemCropRegion;      
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private FreeStitchHolder freeStitchHolder2;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private DevComponents.DotNetBar.ButtonItem btnPerspectiveCorrection;
        private DevComponents.DotNetBar.ButtonItem btnVerticalLineCorrection;
        private DevComponents.DotNetBar.ButtonItem btnHorizontalLineCorrection;
        private DevComponents.DotNetBar.ButtonItem btnHorizontalAndVerticalLineCorrection;
        private DevComponents.DotNetBar.ButtonItem btnVerticalCurveCorrection;
        private DevComponents.DotNetBar.ButtonItem btnHorizontalCurveCorrection;
        private System.Windows.Forms.Integration.ElementHost elementHost5;
        private ThumbNailViewer thumbNailViewer1;
        ArrayList lineList = new ArrayList();    	
        /// <summary>
        /// Results list; nothing shown here reads or writes it.
        /// </summary>
        private List<Valvobex.Cronos.ImageProcessing.Panorama> panoramaImages = new List<Valvobex.Cronos.ImageProcessing.Panorama>();
        private List<Valvobex.Cronos.IR.IRImage> croppedImageList = new List<Valvobex.Cronos.IR.IRImage>();        
        private DevComponents.DotNetBar.ButtonX btnShowGrid;       
        #endregion

        #region Private Methods        
        /// <summary>
        /// Asks about saving the whole stitch session; returns false when the user cancels or
        /// dismisses the Save dialog. Don't Save discards everything by clearing the grid, unlike
        /// ThumbnailSaveConfirmation, which only undoes one result's edits.
        /// </summary>
        private bool AskSaveConfirmation()
        {
            bool retValue = true;
            string question = this.saveQuestion;
            this.saveFileForm.Question = question;
            this.saveFileForm.ShowDialog();
            switch (this.saveFileForm.FormResult)
            {
                case SaveFileForm.SaveFileFormResult.Save:
                    retValue = SaveImage(freeStitchPath,"");
                    break;
                case SaveFileForm.SaveFileFormResult.Cancel:
                    retValue = false;
                    break;
                case SaveFileForm.SaveFileFormResult.DontSave:
                    ClearFreeStitchGrid();
                    ResetToolBar(CompositeImageDisplay.ToolType.Pointer);
                    ImageModified = false;
                    break;
            }
            return retValue;
        }
        /// <summary>
        /// Returns to grid view with no images: the grid and properties panel are emptied, the
        /// result hosts hidden, the buttons reset, the composite image dropped and its stitched
        /// images cleared. Any exception is shown to the user and logged instead of propagating.
        /// </summary>
        private void ClearFreeStitchGrid()
        {
            try
            {
                elementHost3.Dock = DockStyle.Fill;
                elementHost4.Dock = DockStyle.None;
                freeStitchHolder2.panImgHolder.Children.Clear();
                rhPanel.ClearInformation();
                elementHost3.Visible = true;
                elementHost4.Visible = false;
                elementHost5.Visible = false;                
                this.btnCombine.Enabled = false;
                this.btnCombine.Visible = true;
                this.btnShowGrid.Visible = false;
                this.btnClear.Enabled = false;
                this.btnSaveAs.Enabled = false;
                if (compositeImageDisplay2.imgCompositeImage.Source != null)
                {
                    compositeImageDisplay2.imgCompositeImage.Source = null;
                    ImageModified = false;
                    isCropSelected = false;
                }
                compositeImageDisplay2.StitchedImages.Clear();
                currentImageIndex = 0;
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
                _log.Error("Failed to open image.", e);
            }
        }
        #region Fields
        private DevComponents.DotNetBar.ButtonX btnClear;
        private DevComponents.DotNetBar.ButtonX btnSaveAs;
        /// <summary>
        /// Holder for the single-image case of CreateFreeStitch; replaced on each such stitch and
        /// not disposed here.
        /// </summary>
        private ImageHolder irImage = null;       
        /// <summary>
        /// Holder for the latest image taken through the fallback path of askCronosToStitchImages.
        /// </summary>
        private ImageHolder irImageSelected = null;
        /// <summary>
        /// Holder for the mosaic being built; replaced for each registered group, and its Format is
        /// kept by that group's PanoramaImageHolder.
        /// </summary>
        private ImageHolder mosaicImage = null;
        /// <summary>
        /// Holders of the batch being stitched, disposed by ClearLists between batches.
        /// </summary>
        private List<ImageHolder> imageHolderList = new List<ImageHolder>();        
        private global::Valvobex.Cronos.ImageProcessing.Panorama panorama = null;
        /// <summary>
        /// Shared filter pipeline: each SetupFilterPipeline replaces it, so a run must follow its
        /// own setup with no other setup in between.
        /// </summary>
        private Pipeline _pipeline = null;
        #endregion
        #region Fields XClass
        /// <summary>
        /// One tagged grid image with its group, position, path and stitch sequence id. Ordering
        /// compares only stitchSeqId, so List.Sort puts a group in sequence order; images with
        /// equal ids have no guaranteed order because the sort is not stable.
        /// </summary>
        public struct TaggedImage : IComparable<TaggedImage>
        {
            public Guid groupId;
            public int xCoord;
            public int yCoord;
            public string imagePath;
            public int stitchSeqId;

            #region IComparable<TaggedImage> Members

            public int CompareTo(TaggedImage other)
            {
                return this.stitchSeqId.CompareTo(other.stitchSeqId);
            }
            #endregion
        }
        /// <summary>
        /// One stitch result: its infrared format, its rendered WPF image, the rectangles of the
        /// source images in mosaic pixels, and the mosaic size used to scale those rectangles onto
        /// the screen.
        /// </summary>
        internal class PanoramaImageHolder
        {
            public IFormat panoramaIRImage;
            public System.Windows.Media.ImageSource panoramaBitmapImage;
            public List<System.Drawing.Rectangle> roi;
            public System.Drawing.Size mosaicSize;
        }        
        #endregion

        /// <summary>
        /// Raised with the chosen file name after the user confirms a Save dialog.
        /// </summary>
        public event EventHandler<FileSavedEventArgs> FileSaved;

        private delegate void OpenImageDelegate();        
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Builds the layout: a tool bar and a panel of ElementHosts on the left with the button
        /// row below, a splitter, and the thumbnail panel on the right. elementHost3 hosts the
        /// free-stitch grid, elementHost4 the composite display, elementHost5 the thumbnail viewer,
        /// while elementHost1 and elementHost2 start hidden; only the three perspective line tools
        /// besides horizontal-and-vertical start visible, the combined and curve tools being hidden
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelRight = new System.Windows.Forms.Panel();
            this.elementHost5 = new System.Windows.Forms.Integration.ElementHost();
            this.thumbNailViewer1 = new ThumbNailViewer();
            this.expandableSplitterRight = new DevComponents.DotNetBar.ExpandableSplitter();
            this.leftMainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelToolBar = new System.Windows.Forms.TableLayoutPanel();
            this.btnShowGrid = new DevComponents.DotNetBar.ButtonX();
            this.btnClear = new DevComponents.DotNetBar.ButtonX();
            this.btnSaveAs = new DevComponents.DotNetBar.ButtonX();
            this.btnCombine = new DevComponents.DotNetBar.ButtonX();
            this.leftTableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.mosaikToolBar = new DevComponents.DotNetBar.Bar();
            this.btnItemCropRegion = new DevComponents.DotNetBar.ButtonItem();
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.btnPerspectiveCorrection = new DevComponents.DotNetBar.ButtonItem();
            this.btnVerticalLineCorrection = new DevComponents.DotNetBar.ButtonItem();
            this.btnHorizontalLineCorrection = new DevComponents.DotNetBar.ButtonItem();
            this.btnHorizontalAndVerticalLineCorrection = new DevComponents.DotNetBar.ButtonItem();
            this.btnVerticalCurveCorrection = new DevComponents.DotNetBar.ButtonItem();
            this.btnHorizontalCurveCorrection = new DevComponents.DotNetBar.ButtonItem();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.elementHost4 = new System.Windows.Forms.Integration.ElementHost();
            this.compositeImageDisplay2 = new CompositeImageDisplay();
            this.elementHost2 = new System.Windows.Forms.Integration.ElementHost();
            this.compositeImageDisplay1 = new CompositeImageDisplay();
            this.elementHost3 = new System.Windows.Forms.Integration.ElementHost();
            this.freeStitchHolder2 = new FreeStitchHolder();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.mainDisplayGrid1 = new MainDisplayGrid();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this._buttonSave = new DevComponents.DotNetBar.ButtonX();
            this._buttonSaveAs = new DevComponents.DotNetBar.ButtonX();
            this.panelRight.SuspendLayout();
            this.leftMainTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanelToolBar.SuspendLayout();
            this.leftTableLayoutPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mosaikToolBar)).BeginInit();
            this.panelEx1.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.elementHost5);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(471, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(207, 541);
            this.panelRight.TabIndex = 3;
            // 
            // elementHost5
            // 
            this.elementHost5.Location = new System.Drawing.Point(4, 185);
            this.elementHost5.Name = "elementHost5";
            this.elementHost5.Size = new System.Drawing.Size(178, 100);
            this.elementHost5.TabIndex = 0;
            this.elementHost5.Text = "elementHost5";
            this.elementHost5.Visible = false;
            this.elementHost5.Child = this.thumbNailViewer1;
            // 
            // expandableSplitterRight
            // 
            this.expandableSplitterRight.BackColor2 = System.Drawing.Color.FromArgb(0, 45, 150);
            this.expandableSplitterRight.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterRight.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitterRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.expandableSplitterRight.ExpandFillColor = System.Drawing.Color.FromArgb(0, 45, 150);
            this.expandableSplitterRight.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterRight.ExpandLineColor = System.Drawing.SystemColors.ControlText;
            this.expandableSplitterRight.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterRight.GripDarkColor = System.Drawing.SystemColors.ControlText;
            this.expandableSplitterRight.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterRight.GripLightColor = System.Drawing.Color.FromArgb(223, 237, 254);
            this.expandableSplitterRight.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterRight.HotBackColor = System.Drawing.Color.FromArgb(254, 142, 75);
            this.expandableSplitterRight.HotBackColor2 = System.Drawing.Color.FromArgb(255, 207, 139);
            this.expandableSplitterRight.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitterRight.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitterRight.HotExpandFillColor = System.Drawing.Color.FromArgb(0, 45, 150);
            this.expandableSplitterRight.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterRight.HotExpandLineColor = System.Drawing.SystemColors.ControlText;
            this.expandableSplitterRight.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitterRight.HotGripDarkColor = System.Drawing.Color.FromArgb(0, 45, 150);
            this.expandableSplitterRight.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitterRight.HotGripLightColor = System.Drawing.Color.FromArgb(223, 237, 254);
            this.expandableSplitterRight.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitterRight.Location = new System.Drawing.Point(470, 0);
            this.expandableSplitterRight.Margin = new System.Windows.Forms.Padding(0);
            this.expandableSplitterRight.Name = "expandableSplitterRight";
            this.expandableSplitterRight.Size = new System.Drawing.Size(1, 541);
            this.expandableSplitterRight.TabIndex = 6;
            this.expandableSplitterRight.TabStop = false;
            // 
            // leftMainTableLayoutPanel
            // 
            this.leftMainTableLayoutPanel.ColumnCount = 1;
            this.leftMainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.leftMainTableLayoutPanel.Controls.Add(this.tableLayoutPanelToolBar, 0, 1);
            this.leftMainTableLayoutPanel.Controls.Add(this.leftTableLayoutPanelMain, 0, 0);
            this.leftMainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftMainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.leftMainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.leftMainTableLayoutPanel.Name = "leftMainTableLayoutPanel";
            this.leftMainTableLayoutPanel.RowCount = 2;
            this.leftMainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.leftMainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.leftMainTableLayoutPanel.Size = new System.Drawing.Size(470, 541);
            this.leftMainTableLayoutPanel.TabIndex = 7;
            // 
            // tableLayoutPanelToolBar
            // 
            this.tableLayoutPanelToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.tableLayoutPanelToolBar.ColumnCount = 4;
            this.tableLayoutPanelToolBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelToolBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelToolBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelToolBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelToolBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelToolBar.Controls.Add(this.btnShowGrid, 0, 0);
            this.tableLayoutPanelToolBar.Controls.Add(this.btnClear, 2, 0);
            this.tableLayoutPanelToolBar.Controls.Add(this.btnSaveAs, 3, 0);
            this.tableLayoutPanelToolBar.Controls.Add(this.btnCombine, 1, 0);
            this.tableLayoutPanelToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelToolBar.Location = new System.Drawing.Point(0, 511);
            this.tableLayoutPanelToolBar.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelToolBar.Name = "tableLayoutPanelToolBar";
            this.tableLayoutPanelToolBar.RowCount = 1;
            this.tableLayoutPanelToolBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelToolBar.Size = new System.Drawing.Size(470, 30);
            this.tableLayoutPanelToolBar.TabIndex = 1;
            // 
            // btnShowGrid
            // 
            this.btnShowGrid.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnShowGrid.AutoSize = true;
            this.btnShowGrid.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnShowGrid.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnShowGrid.Location = new System.Drawing.Point(142, 3);
            this.btnShowGrid.Name = "btnShowGrid";
            this.btnShowGrid.Size = new System.Drawing.Size(82, 23);
            this.btnShowGrid.TabIndex = 4;
            this.btnShowGrid.Text = "&Back to Images";
            this.btnShowGrid.Tooltip = "Click here for grid view.";
            this.btnShowGrid.Visible = false;
            this.btnShowGrid.Click += new System.EventHandler(this.btnShowGrid_Click);
            // 
            // btnClear
            // 
            this.btnClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClear.AutoSize = true;
            this.btnClear.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClear.Location = new System.Drawing.Point(311, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 2;
            this.btnClear.Text = "C&lear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSaveAs.AutoSize = true;
            this.btnSaveAs.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSaveAs.Location = new System.Drawing.Point(392, 3);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(75, 23);
            this.btnSaveAs.TabIndex = 1;
            this.btnSaveAs.Text = "Save &As...";
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnCombine
            // 
            this.btnCombine.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCombine.AutoSize = true;
            this.btnCombine.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCombine.Location = new System.Drawing.Point(230, 3);
            this.btnCombine.Name = "btnCombine";
            this.btnCombine.Size = new System.Drawing.Size(75, 23);
            this.btnCombine.TabIndex = 3;
            this.btnCombine.Text = "&Combine";
            this.btnCombine.Click += new System.EventHandler(this.btnCombine_Click);
            // 
            // leftTableLayoutPanelMain
            // 
            this.leftTableLayoutPanelMain.ColumnCount = 2;
            this.leftTableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.leftTableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 95F));
            this.leftTableLayoutPanelMain.Controls.Add(this.mosaikToolBar, 0, 0);
            this.leftTableLayoutPanelMain.Controls.Add(this.panelEx1, 1, 0);
            this.leftTableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftTableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.leftTableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.leftTableLayoutPanelMain.Name = "leftTableLayoutPanelMain";
            this.leftTableLayoutPanelMain.RowCount = 1;
            this.leftTableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.leftTableLayoutPanelMain.Size = new System.Drawing.Size(470, 511);
            this.leftTableLayoutPanelMain.TabIndex = 2;
            // 
            // mosaikToolBar
            // 
            this.mosaikToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mosaikToolBar.DockOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.mosaikToolBar.DockSide = DevComponents.DotNetBar.eDockSide.Document;
            this.mosaikToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnItemCropRegion,
            this.controlContainerItem1,
            this.btnPerspectiveCorrection});
            this.mosaikToolBar.Location = new System.Drawing.Point(0, 0);
            this.mosaikToolBar.Margin = new System.Windows.Forms.Padding(0);
            this.mosaikToolBar.Name = "mosaikToolBar";
            this.mosaikToolBar.Size = new System.Drawing.Size(28, 511);
            this.mosaikToolBar.Stretch = true;
            this.mosaikToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.mosaikToolBar.TabIndex = 3;
            this.mosaikToolBar.TabStop = false;
            this.mosaikToolBar.Text = "bar1";
            // 
            // btnItemCropRegion
            // 
            this.btnItemCropRegion.BeginGroup = true;
            this.btnItemCropRegion.Image = global::Mosaik.Properties.Resources.crop;
            this.btnItemCropRegion.ImagePaddingHorizontal = 8;
            this.btnItemCropRegion.Name = "btnItemCropRegion";
            this.btnItemCropRegion.Text = "buttonItem1";
            this.btnItemCropRegion.Tooltip = "Place crop region over image.";
            this.btnItemCropRegion.Click += new System.EventHandler(this.btnItemCropRegion_Click);
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = false;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // btnPerspectiveCorrection
            // 
            this.btnPerspectiveCorrection.AutoExpandOnClick = true;
            this.btnPerspectiveCorrection.BeginGroup = true;
            this.btnPerspectiveCorrection.Image = global::Mosaik.Properties.Resources.Persp16x18;
            this.btnPerspectiveCorrection.ImagePaddingHorizontal = 8;
            this.btnPerspectiveCorrection.Name = "btnPerspectiveCorrection";
            this.btnPerspectiveCorrection.PopupSide = DevComponents.DotNetBar.ePopupSide.Right;
            this.btnPerspectiveCorrection.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnVerticalLineCorrection,
            this.btnHorizontalLineCorrection,
            this.btnHorizontalAndVerticalLineCorrection,
            this.btnVerticalCurveCorrection,
            this.btnHorizontalCurveCorrection});
            this.btnPerspectiveCorrection.Text = "Perspective Correction";
            this.btnPerspectiveCorrection.Tooltip = "Click here to select tools  perspective correction.";
            // 
            // btnVerticalLineCorrection
            // 
            this.btnVerticalLineCorrection.Image = global::Mosaik.Properties.Resources.Persp_v;
            this.btnVerticalLineCorrection.ImagePaddingHorizontal = 8;
            this.btnVerticalLineCorrection.Name = "btnVerticalLineCorrection";
            this.btnVerticalLineCorrection.Text = "Vertical Line";
            this.btnVerticalLineCorrection.Tooltip = "Vertical line for perspective correction.";
            this.btnVerticalLineCorrection.Click += new System.EventHandler(this.btnVerticalLineCorrection_Click);
            // 
            // btnHorizontalLineCorrection
            // 
            this.btnHorizontalLineCorrection.Image = global::Mosaik.Properties.Resources.Persp_h;
            this.btnHorizontalLineCorrection.ImagePaddingHorizontal = 8;
            this.btnHorizontalLineCorrection.Name = "btnHorizontalLineCorrection";
            this.btnHorizontalLineCorrection.Text = "Horizontal Line";
            this.btnHorizontalLineCorrection.Tooltip = "Horizontal line for perspective correction.";
            this.btnHorizontalLineCorrection.Click += new System.EventHandler(this.btnHorizontalLineCorrection_Click);
            // 
            // btnHorizontalAndVerticalLineCorrection
            // 
            this.btnHorizontalAndVerticalLineCorrection.ImagePaddingHorizontal = 8;
            this.btnHorizontalAndVerticalLineCorrection.Name = "btnHorizontalAndVerticalLineCorrection";
            this.btnHorizontalAndVerticalLineCorrection.Text = "Horizontal and Vertical Line";
            this.btnHorizontalAndVerticalLineCorrection.Tooltip = "Horizontal and vertical line for perspective correction.";
            this.btnHorizontalAndVerticalLineCorrection.Visible = false;
            this.btnHorizontalAndVerticalLineCorrection.Click += new System.EventHandler(this.btnHorizontalAndVerticalLineCorrection_Click);
            // 
            // btnVerticalCurveCorrection
            // 
            this.btnVerticalCurveCorrection.BeginGroup = true;
            this.btnVerticalCurveCorrection.ImagePaddingHorizontal = 8;
            this.btnVerticalCurveCorrection.Name = "btnVerticalCurveCorrection";
            this.btnVerticalCurveCorrection.Text = "Vertical Curve";
            this.btnVerticalCurveCorrection.Tooltip = "Vertical curve for perspective correction.";
            this.btnVerticalCurveCorrection.Visible = false;
            this.btnVerticalCurveCorrection.Click += new System.EventHandler(this.btnVerticalCurveCorrection_Click);
            // 
            // btnHorizontalCurveCorrection
            // 
            this.btnHorizontalCurveCorrection.ImagePaddingHorizontal = 8;
            this.btnHorizontalCurveCorrection.Name = "btnHorizontalCurveCorrection";
            this.btnHorizontalCurveCorrection.Text = "Horizontal Curve";
            this.btnHorizontalCurveCorrection.Tooltip = "Horizontal curve for perspective correction.";
            this.btnHorizontalCurveCorrection.Visible = false;
            this.btnHorizontalCurveCorrection.Click += new System.EventHandler(this.btnHorizontalCurveCorrection_Click);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.Color.FromArgb(255, 128, 128);
            this.panelEx1.Controls.Add(this.elementHost4);
            this.panelEx1.Controls.Add(this.elementHost2);
            this.panelEx1.Controls.Add(this.elementHost3);
            this.panelEx1.Controls.Add(this.elementHost1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(23, 0);
            this.panelEx1.Margin = new System.Windows.Forms.Padding(0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(447, 511);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.StyleMouseDown.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.StyleMouseDown.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.panelEx1.StyleMouseDown.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.panelEx1.StyleMouseDown.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.panelEx1.StyleMouseDown.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedText;
            this.panelEx1.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.StyleMouseOver.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotBackground;
            this.panelEx1.StyleMouseOver.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotBackground2;
            this.panelEx1.StyleMouseOver.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotBorder;
            this.panelEx1.StyleMouseOver.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotText;
            this.panelEx1.TabIndex = 5;
            this.panelEx1.Text = "panelEx1";
            // 
            // elementHost4
            // 
            this.elementHost4.Location = new System.Drawing.Point(149, 204);
            this.elementHost4.Name = "elementHost4";
            this.elementHost4.Size = new System.Drawing.Size(137, 85);
            this.elementHost4.TabIndex = 1;
            this.elementHost4.Text = "elementHost4";
            this.elementHost4.Child = this.compositeImageDisplay2;
            // 
            // elementHost2
            // 
            this.elementHost2.Location = new System.Drawing.Point(278, 91);
            this.elementHost2.Name = "elementHost2";
            this.elementHost2.Size = new System.Drawing.Size(24, 26);
            this.elementHost2.TabIndex = 1;
            this.elementHost2.Text = "elementHost2";
            this.elementHost2.Visible = false;
            this.elementHost2.Child = this.compositeImageDisplay1;
            // 
            // elementHost3
            // 
            this.elementHost3.Location = new System.Drawing.Point(12, 3);
            this.elementHost3.Name = "elementHost3";
            this.elementHost3.Size = new System.Drawing.Size(223, 124);
            this.elementHost3.TabIndex = 0;
            this.elementHost3.Text = "elementHost3";
            this.elementHost3.Child = this.freeStitchHolder2;
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(278, 65);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(24, 20);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Visible = false;
            this.elementHost1.Child = this.mainDisplayGrid1;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 4;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.Controls.Add(this._buttonSave, 2, 0);
            this.tableLayoutPanel7.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel7.TabIndex = 0;
            // 
            // _buttonSave
            // 
            this._buttonSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonSave.AutoSize = true;
            this._buttonSave.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this._buttonSave.Location = new System.Drawing.Point(121, 3);
            this._buttonSave.Name = "_buttonSave";
            this._buttonSave.Size = new System.Drawing.Size(75, 23);
            this._buttonSave.TabIndex = 2;
            this._buttonSave.Text = "Save";
            // 
            // _buttonSaveAs
            // 
            this._buttonSaveAs.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonSaveAs.AutoSize = true;
            this._buttonSaveAs.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this._buttonSaveAs.Location = new System.Drawing.Point(384, 3);
            this._buttonSaveAs.Name = "_buttonSaveAs";
            this._buttonSaveAs.Size = new System.Drawing.Size(75, 23);
            this._buttonSaveAs.TabIndex = 1;
            this._buttonSaveAs.Text = "Save As...";
            // 
            // Mosaik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.leftMainTableLayoutPanel);
            this.Controls.Add(this.expandableSplitterRight);
            this.Controls.Add(this.panelRight);
            this.Name = "Mosaik";
            this.Size = new System.Drawing.Size(678, 541);
            this.panelRight.ResumeLayout(false);
            this.leftMainTableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanelToolBar.ResumeLayout(false);
            this.tableLayoutPanelToolBar.PerformLayout();
            this.leftTableLayoutPanelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mosaikToolBar)).EndInit();
            this.panelEx1.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
