/*
 * Models one report page as a row of image slots. The constructor reads the IR and photo counts of
 * a template page, builds one ImageDropTarget per slot (IR slots first, then photo slots) sized by
 * the total count, and collects the template's text comments for each IR slot. InsertImage opens a
 * file through the shared static ImageHelper; for an IR image it then replaces that slot's
 * comments with the ones read from the image via UpdateTextComments. The two text comment arrays
 * are indexed by IR slot, so every method taking irNo expects a value from 0 to IRCount - 1.
 * Because the ImageHelper is static, UpdateTextComments relies on it still holding the image that
 * InsertImage has just opened.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using Valvobex.Cronos.IR;
using ProWizard.Controls;
using ImageDropTarget = NewReport.Controls.ImageDropTarget;
using ImageTypes = NewReport.Controls.ImageTypes;
using WizardClassLibrary;

namespace ProWizard.Objects
{
    #region ReportListViewItem

    /// <summary>
    /// This class represents a row in the report listview
    /// </summary>
    public class ReportListViewItem : BaseView
    {
        #region Declarations
        //File name of the thumbnail that represents the row
        private string[] irFilenames;

        //File name of the thumbnail that represents the row
        private string[] photoFilenames;
       
        //Number of IR Images on the page
        private int irCount;

        //Number of photos on the page
        private int photoCount;

        //Text comments as they show up in the listview
        private List<TextComment>[] textCommentsFromTemplate;

        //Comments updated/changed by the user
        private List<TextComment>[] textComments;

        //This helper class is needed by the load image routine
        private static ImageHelper reportImage = new ImageHelper();

        //Pointer to the templatefile object
        private TemplateFile templateFile;

        //The page number in the template associated with this page
        private int templatePage;
        
        //Noppisar. dvs utfylllningsbitmaps for de rutor som ikke har bilder i sig i IRlistan
        private static Bitmap irNop;
        /// <summary>
        /// Photo counterpart of irNop. Both are static, so LoadNoppisar fills each one only while
        /// it is still null, and every row then shares the same bitmap.
        /// </summary>
        private static Bitmap photoNop;
        /// <summary>
        /// Shared by every instance. Each constructor call sets the same color key, pure magenta as
        /// both low and high bound, which in GDI+ makes pixels of exactly that color draw as
        /// transparent.
        /// </summary>
        private static ImageAttributes imageAttr = new ImageAttributes();
        #endregion

        #region EventHandling
        public delegate void TextCommentChangedEventHandler(object sender,
            TextCommentChangedEventArgs e);

        /// <summary>
        /// Subscribers get the page index and IR slot index through TextCommentChangedEventArgs.
        /// </summary>
        public event TextCommentChangedEventHandler TextCommentChanged;

        #endregion

        #region Constructors, Destructors, and other Creators

        /// <summary>
        /// templatePage must be a valid index into templateFile.TemplatePages, since both counts
        /// and the template comments are read from that page. Example: 3 IR and 2 photo slots give
        /// imageList entries 0-2 for IR and 3-4 for photos, each 50 by 50 because the total is 5.
        /// </summary>
        public ReportListViewItem(TemplateFile templateFile, int templatePage)
        {
            // These starting values are replaced by GetDimensions before any slot is created.
            double width = 50;
            double height = 50;
            this.templatePage = templatePage;
            this.templateFile = templateFile;
            this.irCount = templateFile.TemplatePages[templatePage].GetIRCount();
            this.photoCount = templateFile.TemplatePages[templatePage].GetPhotoCount();
            width = this.GetDimensions();
            // Slots are square, so the height follows the width chosen from the total image count.
            height = width;
            imageAttr.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));
            // IR slots are added first and photo slots after them, so a photo's index in imageList
            // is irCount plus its photo index.
            imageList = new ObservableCollection<ImageDropTarget>();
            irFilenames = new string[irCount];
            photoFilenames = new string[photoCount];
            // Both comment arrays hold one list per IR slot only; photo slots carry no text
            // comments.
            textComments = new List<TextComment>[irCount];
            textCommentsFromTemplate = new List<TextComment>[irCount];
            for (int i = 0;
                i < this.irCount; i++)
            {
                textComments[i] = new List<TextComment>();
                textCommentsFromTemplate[i] = new List<TextComment>();
                irFilenames[i] = string.Empty;
                imageList.Add(new ImageDropTarget()
                              {
                                  ImageType = ImageTypes.IR,
                                  Height = height,
                                  Width = width
                              });
            }

            for (int i = 0; i < photoCount; i++)
            {
                photoFilenames[i] = string.Empty;
                imageList.Add(new ImageDropTarget()
                              {
                                  ImageType = ImageTypes.Photo,
                                  Height = height,
                                  Width = width
                              });                
            }
            // Must run after the arrays above exist, because it fills textCommentsFromTemplate
            // slot by slot.
            this.GetTextCommentsFromTemplate();
        }
        #endregion

        #region Properties
        public int ImageHasSketch
        {
            get;
            set;
        }

        public int IRImageHasSketch
        {
            get;
            set;
        }

        public bool ISImageAssociated
        {
            get;
            set;
        }

        /// <summary>
        /// Setting this only stores the count and raises the notifications; it does not resize
        /// imageList or the per-slot arrays built in the constructor.
        /// </summary>
        public int IRCount
        {
            get { return this.irCount; }
            set
            {
                this.irCount = value;
                OnPropertyChanged("IRCount");
                OnPropertyChanged("ImageCount");
            }
        }
    
        public int PhotoCount
        {
            get { return this.photoCount;  }
            set
            {
                this.photoCount = value;
                OnPropertyChanged("PhotoCount");
            }
        }

        public string PageNumber
        {
            get;
            set;
        }

        private int highlightIR = 0;
        public int HightlightIR
        {
            get
            {
                return highlightIR;
            }
            set
            {
                highlightIR = value;
            }
        }

        public string[] IRFilenames
        {
            get { return this.irFilenames;  }
            set { this.irFilenames = value; }
        }

        public List<TextComment>[] TextCommentsFromTemplate
        {
            get { return this.textCommentsFromTemplate; }
            set { this.textCommentsFromTemplate = value; }
        }

        public List<TextComment>[] TextComments
        {
            get { return this.textComments; }
            set { this.textComments = value; }
        }

        private ObservableCollection<ImageDropTarget> imageList;
        public ObservableCollection<ImageDropTarget> ImageList
        {
            get { return this.imageList; }
            set { this.imageList = value; }
        }

        /// <summary>
        /// Looked up on every access, so it returns whatever page the template file holds at the
        /// stored index at that moment.
        /// </summary>
        public TemplatePage TemplatePage
        {
            get { return this.templateFile.TemplatePages[templatePage]; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Maps the total slot count to a square edge. Up to 2 images give 75, 3-4 give 60, 5-6
        /// give 50, and 7 or more give 35. Example: 2 IR plus 3 photos total 5, which gives 50.
        /// </summary>
        private double GetDimensions()
        {
            int total = this.irCount + this.photoCount;
            if (total <= 2)
            {
                return 75;
            }
            if (total <= 4)
            {
                return 60;
            }
            if (total <= 6)
            {
                return 50;
            }
            return 35;
        }

        /// <summary>
        /// If the file opens, the slot at pos gets the thumbnail and file name. Only IR images also
        /// refresh that slot's comments. A file that fails to open, or opens as neither IR nor
        /// photo, changes nothing. pos must be below imageList.Count; a negative pos or an empty
        /// list is ignored.
        /// </summary>
        public void InsertImage(string fileName, int pos)
        {            
            if (reportImage.OpenImage(fileName))
            {
                if (reportImage.IsIR)
                {
                    if ((pos >= 0) && (imageList.Count != 0))
                    {
                        imageList[pos].Thumbnail = reportImage.Thumbnail;
                        imageList[pos].FileName = fileName;
                        // Rebuilds textComments[pos] from the image just opened.
                        // UpdateTextComments returns early when pos is not an IR slot index.
                        UpdateTextComments(pos);
                    }
                }
                else if (reportImage.IsPhoto)
                {
                    if ((pos >= 0) && (imageList.Count != 0))
                    {
                        imageList[pos].Thumbnail = reportImage.Thumbnail;
                        imageList[pos].FileName = fileName;
                    }
                }
            }
        }

        /// <summary>
        /// Sets only the file name and leaves the thumbnail as it is. pos indexes imageList
        /// directly, so a photo position counts the IR slots before it.
        /// </summary>
        public void SetPhoto(string fileName, int pos)
        {
            if (pos >= 0)
            {
                imageList[pos].FileName = fileName;
            }
        }

        public void SetIrImage(string fileName, int pos)
        {
            if (pos >= 0)
            {
                imageList[pos].FileName = fileName;
            }
        }

        /// <summary>
        /// Returns an empty string for a negative pos; otherwise it returns the FileName of the
        /// slot at that index.
        /// </summary>
        public string GetIrImage(int pos)
        {
            string fileName = string.Empty;
            if (pos >= 0)
            {
                fileName = imageList[pos].FileName;
            }
            return fileName;
        }

        public string GetPhoto(int pos)
        {
            string fileName = string.Empty;
            if (pos >= 0)
            {
                fileName = imageList[pos].FileName;
            }
            return fileName;
        }

        /// <summary>
        /// Returns the type of the image in the IR listview that was dropped
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public ObjectType GetObjectType(string fileName, out int pos)
        {
            // The result stays None unless some pass reads a format other than JpegExif, or the
            // open throws.
            var responseType = ObjectType.None;
            FileStream fileInfoStream = null;
            int i = 0;
            try
            {
                var fileInfo = default(FileInfo);
                //if there is an empty space in the IRlist for the new image
                for (i = 0; i < irCount; i++)
                {
                    var format = default(Valvobex.Cronos.IR.Formats.ImageFormat);
                    var ir = new IRImage();
                    fileInfo = new FileInfo(fileName);
                    // The file is opened once for each IR slot. The stream from the previous pass
                    // is closed here, and the one from the last pass is closed in finally.
                    if (fileInfoStream != null)
                    {
                        fileInfoStream.Close();
                    }
                    // Opened read-only with shared read access, so another reader holding the file
                    // does not block this open.
                    fileInfoStream = File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // The outcome depends only on the format written to the out parameter.
                    var error = Valvobex.Cronos.IRIO.Open(fileInfoStream, ir, out format);
                    if (format != null)
                    {
                        // Any recognized format other than JpegExif counts as IR. A JpegExif file
                        // leaves the type unchanged.
                        if (format.FormatType != Valvobex.Cronos.IRType.JpegExif)
                        {
                            responseType = ObjectType.IR;
                        }
                    }

                }
            }
            catch (Exception)
            {
                // Any exception, for example from File.Open on a missing file, classifies the file
                // as Photo.
                responseType = ObjectType.Photo;
            }
            finally
            {
                // pos is set in finally, so the out parameter is assigned on every path. After a
                // full loop, i equals irCount and pos is irCount - 1. With no IR slots, or an
                // exception on the first pass, pos is -1.
                pos = i - 1;
                if (fileInfoStream != null)
                {
                    fileInfoStream.Close();
                    fileInfoStream.Dispose();
                }
            }
            
            return responseType;
        }

        /// <summary>
        /// Loads the two placeholder bitmaps from embedded resources. A resource that is not found
        /// leaves its field null, so the next call tries to load it again.
        /// </summary>
        private void LoadNoppisar()
        {
            if (irNop == null)
            {
                const string resourceName = "ProWizard.Images.IR.bmp";  //Resource'ens namespace och namn
                Assembly a = Assembly.GetExecutingAssembly();
                Stream rs = a.GetManifestResourceStream(resourceName);
                if (rs != null)
                {
                    Image copy = Image.FromStream(rs);
                    irNop = new Bitmap(copy);
                }
            }
            if (photoNop == null)
            {
                const string resourceName = "ProWizard.Images.Photo.bmp";  //Resource'ens namespace och namn
                Assembly a = Assembly.GetExecutingAssembly();
                Stream rs = a.GetManifestResourceStream(resourceName);
                if (rs != null)
                {
                    Image copy = Image.FromStream(rs);
                    photoNop = new Bitmap(copy);
                }                
            }
        }

        /// <summary>
        /// Walks the page's objects in order and gives each IR object the next IR slot through the
        /// counter cp, so the nth IR object's template comments go to slot n. The same TextComment
        /// objects are added, not copies. This relies on the page having no more IR objects than
        /// irCount.
        /// </summary>
        private void GetTextCommentsFromTemplate()
        {

            //Regular IRImages...            
            int cp = 0;
            foreach (var template in this.templateFile.TemplatePages[templatePage].TemplatePageObjects)
            {
                if (template.ObjectType == TemplatePageObject.TemplatePageObjectType.IR)
                {
                    //The page have x numbers of IR images.
                    //Therefore x numbers of textcomments are found. 
                    //One for each IR image
                    foreach (var tc in template.TextCommentsInTemplate)
                    {
                        textCommentsFromTemplate[cp].Add(tc);
                    }
                    cp++;
                }
            }               
        }
        
        /// <summary>
        /// For each IR slot, appends a copy of every template comment whose label is not already in
        /// the user's list. Labels match case-sensitively here, unlike in UpdateTextComment.
        /// Example: if the user has Temp and the template has Temp and Wind, only Wind is added,
        /// with the template's value.
        /// </summary>
        public void AddTextCommentsFromTemplate()
        {
            for (int cl = 0; cl < irCount; cl++)
            {
                foreach (var t in textCommentsFromTemplate[cl])
                {
                    bool found = false;
                    foreach (var tc in textComments[cl])
                    {
                        if (t.CommentLabel == tc.CommentLabel)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // A new TextComment is created so that later edits to the user's list
                        // leave the template's entries unchanged.
                        var textComment = new TextComment();
                        textComment.CommentLabel = t.CommentLabel;
                        textComment.CommentValue = t.CommentValue;
                        textComments[cl].Add(textComment);
                    }
                }
            }
        }    

        /// <summary>
        /// irNo must be a valid IR slot index; the array has no entries for photo slots.
        /// </summary>
        public void ClearTextComments(int irNo)
        {
            textComments[irNo].Clear();
        }

        /// <summary>
        /// Always appends, even when the label already exists, so a slot can hold duplicate labels.
        /// UpdateTextComment replaces an existing entry instead.
        /// </summary>
        public void SetTextComment(string commentLabel, string commentValue, int irNo)
        {
            var tc = new TextComment();
            tc.CommentLabel = commentLabel;
            tc.CommentValue = commentValue;
            textComments[irNo].Add(tc);
        }

        /// <summary>
        /// Replaces the first entry whose label matches tc's label, ignoring case, with tc itself.
        /// If no label matches, nothing is added.
        /// </summary>
        public void UpdateTextComment(TextComment tc, int irNo)
        {
            bool found = false;
            int tPos = 0;
            foreach (var t in this.textComments[irNo])
            {
                if (string.Compare(tc.CommentLabel, t.CommentLabel, true) == 0)
                {
                    found = true;
                    break;
                }
                tPos++;
            }
            if (found)
            {
                textComments[irNo][tPos] = tc;
            }
        }

        /// <summary>
        /// Before returning, this empties any slot whose only comment carries the localized
        /// STRING_LABEL text, ignoring case. Slots with more comments are kept. The stored lists
        /// themselves are changed, not a copy.
        /// </summary>
        public List<TextComment>[] GetTextComments()
        {
            var empty = ReportResourceManager.GetResourceString(ReportResourceManager.StringLabel);
            for (int i = 0; i < this.textComments.Count(); i++)
            {
                if ((textComments[i].Count == 1) && (string.Compare(textComments[i][0].CommentLabel, empty, true) == 0))
                {
                    textComments[i].Clear();
                }
            }
            
            return this.textComments;
        }

        /// <summary>
        /// Refills one slot from the image currently held by the shared ImageHelper, so it must
        /// follow a successful OpenImage. Because the list is cleared first, the inner search only
        /// merges labels that repeat within the image's own comments. A repeated label overwrites
        /// the earlier entry's value instead of adding a second entry. Indices at or beyond IRCount
        /// are ignored.
        /// </summary>
        private void UpdateTextComments(int ir)
        {
            if (ir >= this.IRCount)
            {
                return;
            }
            this.textComments[ir].Clear();
            var tc = reportImage.GetTextComments();
            foreach (var t in tc)
            {
                string label = t.CommentLabel;
                string value = t.CommentValue;
                bool insert = true;
                foreach (var text in this.textComments[ir])
                {
                    if (string.Compare(label, text.CommentLabel, true) == 0)
                    {
                        text.CommentValue = value;
                        insert = false;
                        break;
                    }
                }
                if (insert)
                {
                    this.textComments[ir].Add(t);
                }
            }
        }

        #endregion

        /// <summary>
        /// Result of GetObjectType. None is returned when no pass reached a format other than
        /// JpegExif, and also when there are no IR slots to loop over.
        /// </summary>
        public enum ObjectType
        {
            IR,
            Photo,
            None
        }
    }

    /// <summary>
    /// Generates Text changed event arguments
    /// Used in the ListView controls.
    /// </summary>
    public class TextCommentChangedEventArgs : EventArgs
    {
        private int pageIndex;

        private int irIndex;

        /// <summary>
        /// Carries the page index and IR slot index to TextCommentChanged handlers.
        /// </summary>
        public TextCommentChangedEventArgs(int pageIndex, int irIndex)
        {
            this.pageIndex = pageIndex;
            this.irIndex = irIndex;
        }

        public int PageIndex
        {
            get { return this.pageIndex; }
        }

        public int IRIndex
        {
            get { return this.irIndex; }
        }
    }

    #endregion


}
