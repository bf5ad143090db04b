/*
 * Models one report page built from a template page. It reserves drop slots for that page's IR
 * images, then its photos, and tracks the files placed in them. Counts come from the TemplatePage
 * at construction. Each IR slot also keeps text comments seeded from the template and refreshed
 * from the image whenever an IR file is inserted or dropped. All instances share one static
 * ImageHelper: each operation calls OpenImage first and then reads IsIR, IsPhoto, Thumbnail or
 * GetTextComments, so those reads reflect the file opened last. GetObjectType classifies a file as
 * IR, photo or neither for drag and drop.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows;

using System.Drawing;
using System.Drawing.Imaging;
using NewReport.Enums;
using NewReport.Internals;
using Valvobex.Cronos;
using Valvobex.Cronos.IR;
using Valvobex.Cronos.IR.Formats;
using WizardClassLibrary;

namespace NewReport.Objects
{
    public class ReportListViewItem: BaseView
    {
        public enum ObjectType
        {
            IR,
            Photo,
            None,
        }

        public delegate void TextCommentChangedEventHandler(object sender, TextCommentChangedEventArgs e);
        public event TextCommentChangedEventHandler TextCommentChanged;

        // private fields
        string[] photoFilenames;   // Contains filenames of the pictures added to this work item

        Bitmap[] irImages;  // Contains all loaded IRImages for this work item
        Bitmap[] photoImages;  // Contains all loaded Photos for this work item

        int irCount;        // Contains number of IR objects used
        int photoCount;     //Contains number of photo objects used			

        /// <summary>
        /// Per IR slot, the comments as defined in the template, kept apart so UpdateTextComments
        /// can reset a slot to them.
        /// </summary>
        List<TextComment>[] textCommentsFromTemplate;
        /// <summary>
        /// Per IR slot, the comments in effect: template values merged with those read from the
        /// placed image.
        /// </summary>
        List<TextComment>[] textComments;
        TemplateFile templateFile;
        /// <summary>
        /// Zero-based index into templateFile.TemplatePages.
        /// </summary>
        int templatePage;

        /// <summary>
        /// Placeholder bitmaps loaded by LoadNoppisar and shared by every instance.
        /// </summary>
        static Bitmap irNop;
        static Bitmap photoNop;
        /// <summary>
        /// Shared by every instance; it holds the state of the file opened last.
        /// </summary>
        static ImageHelper reportImage = new ImageHelper();
        /// <summary>
        /// Shared attributes; each constructor sets the colour key again on this one object.
        /// </summary>
        static readonly ImageAttributes imageAttr = new ImageAttributes();

        public string[] irFilenames;

        public TemplatePage TemplatePage
        {
            get
            {
                return templateFile.TemplatePages[templatePage];
            }
        }
        public List<TextComment>[] GetTextComments()
        {
            return textComments;
        }

        public string[] PhotoFilenames
        {
            get { return photoFilenames; }
            set { photoFilenames = value; }
        }

        public string PageNumber { get; set; }
        /// <summary>
        /// Property for IR image placementarray
        /// An array sized after how many Tags the user has specified in the WIZARD.
        /// </summary>
        public string[] IRFilenames
        {
            get { return irFilenames; }
            set { irFilenames = value; }
        }

        /// <summary>
        /// Setting the count only raises notifications; it does not resize irFilenames, the comment
        /// arrays or the slot list built in the constructor.
        /// </summary>
        public int IRCount
        {
            get { return irCount; }

            set
            {
                irCount = value;
                OnPropertyChanged("IRCount");
                OnPropertyChanged("ImageCount");
            }
        }

        public int PhotoCount
        {
            get { return photoCount; }

            set
            {
                photoCount = value;
                OnPropertyChanged("PhotoCount");
                OnPropertyChanged("ImageCount");
            }
        }

        ObservableCollection<Controls.ImageDropTarget> imageList;
        public ObservableCollection<Controls.ImageDropTarget> ImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }

        /// <summary>
        /// Builds the slots in a fixed order: IR slots take indexes 0 to irCount-1 and photos
        /// follow. A slot index below irCount is therefore also its index into textComments.
        /// Example: 2 IR and 1 photo give slots IR, IR, Photo, each 55 units square.
        /// </summary>
        public ReportListViewItem(TemplateFile templateFile, int templatePage)
        {
            double imageHeight = 50;
            double imageWidth = 50;
            this.templatePage = templatePage; // wich page from wizard generated template should this be placed on?
            this.templateFile = templateFile;

            irCount = templateFile.TemplatePages[templatePage].GetIRCount();
            photoCount = templateFile.TemplatePages[templatePage].GetPhotoCount();

            imageHeight = GetDimensions();
            imageWidth = imageHeight;

            // Makes exact magenta (255, 0, 255) transparent for anything drawn with imageAttr; the
            // low and high keys are equal, so no other colour is keyed.
            imageAttr.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255), ColorAdjustType.Default);

            imageList = new ObservableCollection<Controls.ImageDropTarget>();

            irFilenames = new string[irCount];
            photoFilenames = new string[photoCount];

            irImages = new Bitmap[irCount];
            photoImages = new Bitmap[photoCount];

            // Comment lists exist only for IR slots; photo slots have none.
            textComments = new List<TextComment>[irCount];
            textCommentsFromTemplate = new List<TextComment>[irCount];

            for (int i = 0; i < irCount; i++)
            {
                textComments[i] = new List<TextComment>();
                textCommentsFromTemplate[i] = new List<TextComment>();

                irFilenames[i] = string.Empty;
                ///add IR images first
                imageList.Add(new Controls.ImageDropTarget {ImageType = Controls.ImageTypes.IR, Height = imageHeight, Width = imageWidth});
            }

            for (int i = 0; i < photoCount; i++)
            {
                photoFilenames[i] = string.Empty;
                ///add Photo images next
                imageList.Add(new Controls.ImageDropTarget {ImageType = Controls.ImageTypes.Photo, Height = imageHeight, Width = imageWidth});
            }

            GetTextCommentsFromTemplate();
        }

        /// <summary>
        /// Picks one square edge for every slot from the total slot count, shrinking as the count
        /// grows; for example 5 slots give 45, and 7 or more give 30.
        /// </summary>
        private Double GetDimensions()
        {
            int totalcount = irCount + photoCount;
            // 70 is a good image count for one image in the listiview, 55 for two and 45 for 3 or 4 images
            if (totalcount <= 2)
                return 70;
            else if (totalcount <= 4)
                return 55;
            else if (totalcount <= 6)
                return 45;
            else
                return 30;
        }

        /// <summary>
        /// Retrieve the first IR file name, or an empty string if there is none
        /// </summary>
        /// <returns></returns>
        public string GetSelectedIRImage()
        {
            // Reads only irFilenames[0], which the constructor sets to an empty string;
            // File.Exists is false for that, so the result stays empty until a real path is stored
            // there.
            if (irCount == 0)
            {
                return string.Empty;
            }

            if (irCount == 1 && File.Exists(irFilenames[0]))
            {
                return irFilenames[0];
            }

            if (irCount > 1 && File.Exists(irFilenames[0]))
            {
                return irFilenames[0];
            }

            return string.Empty;
        }

        /// <summary>
        /// Opens the file with the shared helper and, for a recognised IR or photo file, puts its
        /// thumbnail and name into slot pos. A negative pos or a file that fails to open changes
        /// nothing. Only IR files refresh the slot's comments, so pos must then be below irCount.
        /// </summary>
        public void InsertImage(string fileName, int pos)
        {
            if (reportImage.OpenImage(fileName))
            {
                if (reportImage.IsIR)
                {
                    if (pos >= 0)
                    {
                        imageList[pos].Thumbnail = reportImage.Thumbnail;
                        imageList[pos].FileName = fileName;

                        UpdateTextComments(pos);
                    }
                }
                else if (reportImage.IsPhoto)
                {
                    if (pos >= 0)
                    {
                        imageList[pos].Thumbnail = reportImage.Thumbnail;
                        imageList[pos].FileName = fileName;
                    }
                }
            }
        }

        //used by the TreeView
        public DragDropEffects DragOver(string filePath, DragEventArgs e)
        {
            // Copy is offered only for file-drop data the helper can open: an IR file that
            // GetObjectType also classes as IR, or a .jpg, .jpeg or .bmp file in any letter case
            // classed as a photo; everything else gets None.
            int pos = -1;
            ObjectType objectType = GetObjectType(filePath, out pos);
            DragDropEffects dde = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) && reportImage.OpenImage(filePath))
            {
                //check if IR image
                if (reportImage.IsIR && objectType == ObjectType.IR)
                {
                    dde = DragDropEffects.Copy;
                }
                else if (objectType == ObjectType.Photo)// check if Photo image
                {
                    string ext = System.IO.Path.GetExtension(filePath);
                    ext = ext.ToLower();
                    if (ext.EndsWith("jpg") || ext.EndsWith("jpeg") || ext.EndsWith("bmp"))
                    {
                        dde = DragDropEffects.Copy;
                    }
                }
            }

            return dde;
        }

        //used by tree view
        public void Drop(Controls.ReportListView parent, DragEventArgs drgevent)
        {
            // Expects the drag data to be an array of ImageListViewItem and acts only when it
            // holds exactly one item. Its FilePath decides the type and slot, its FileName is what
            // gets stored, and photos other than jpg, jpeg or bmp are ignored.
            int pos = -1;
            ImageListViewItem[] filelist = (ImageListViewItem[])drgevent.Data.GetData(DataFormats.FileDrop);
            ObjectType objectType = GetObjectType(filelist[0].FilePath, out pos);
            if (objectType == ObjectType.None)
            {
                return;
            }

            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop, false) && filelist.GetUpperBound(0) == 0)
            {
                if (reportImage.OpenImage(filelist[0].FilePath))
                {
                    if (objectType == ObjectType.IR)
                    {
                        SetIrImage(filelist[0].FileName, pos);
                        UpdateTextComments(pos);
                    }
                    else if (// check if Photo image
                                reportImage.IsPhoto &&
                                objectType == ObjectType.Photo)
                    {
                        string ext = System.IO.Path.GetExtension(filelist[0].FileName);
                        ext = ext.ToLower();
                        if (ext.EndsWith("jpg") || ext.EndsWith("jpeg") || ext.EndsWith("bmp"))
                        {
                            SetPhoto(filelist[0].FileName, pos);
                        }
                    }
                }
            }
        }

        public void SetIrImage(string fileName, int pos)
        {
            // Stores the name in the slot only; its thumbnail and comments stay as they were.
            if (pos >= 0)
            {
                imageList[pos].FileName = fileName;
            }
        }

        public string GetIrImage(int pos)
        {
            // A negative position yields an empty string, and a position past the slot count makes
            // the indexer throw.
            string result = string.Empty;
            if (pos >= 0)
                result = imageList[pos].FileName;

            return result;
        }

        public void SetPhoto(string fileName, int pos)
        {
            if (pos >= 0)
            {
                imageList[pos].FileName = fileName;
            }
        }

        public string GetPhoto(int pos)
        {
            string result = string.Empty;
            if (pos >= 0)
                result = imageList[pos].FileName;

            return result;
        }

        /// <summary>
        /// Tries to read the file as an IR image once per IR slot, and pos is set to the last loop
        /// index reached. With 2 IR slots and a readable IR file the loop completes, i is 2, pos is
        /// 1 and the result is IR. If reading throws on the first pass, pos is -1 and the result is
        /// Photo. With no IR slots the loop never runs, giving None and -1. A readable file whose
        /// format is excluded stays None.
        /// </summary>
        public ObjectType GetObjectType(string fileName, out int pos)
        {
            ObjectType objectType = ObjectType.None;
            FileStream stream = null;
            int i = 0;

            try
            {
                for (i = 0; i < irCount; i++)
                {
                    // check if it's a valid IR file first
                    Valvobex.Cronos.IR.Formats.ImageFormat format = null;
                    IRImage irImage = new IRImage();
                    FileInfo fileInfo = new FileInfo(fileName);
                    // Each pass closes the stream it has read; one that throws is closed in finally.
                    stream = File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    IRIO.Open(stream, irImage, out format);
                    stream.Close();
                    if (format != null)
                    {
                        if ((format.FormatType != IRType.NoIR) &&
                            (int)format.FormatType != 999 &&
                            format.FormatType != IRType.Unknown)
                        {
                            objectType = ObjectType.IR;
                        }
                    }
                }
            }

            catch (Exception)
            {
                objectType = ObjectType.Photo;
            }
            finally
            {
                // Runs on every exit, so pos is set even after an exception; closing a stream
                // already closed in the loop has no further effect.
                pos = i - 1;
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }

            return objectType;
        }

        /// <summary>
        /// Loads each placeholder from the embedded resources only while its static field is null;
        /// a missing resource leaves the field null, so it is tried again on the next call.
        /// </summary>
        void LoadNoppisar()
        {
            if (irNop == null)
            {
                Assembly assem = Assembly.GetExecutingAssembly();
                System.IO.Stream irNopStream = assem.GetManifestResourceStream("NewReport.Images.IR.bmp");
                if (irNopStream != null)
                {
                    System.Drawing.Image img = System.Drawing.Image.FromStream(irNopStream);
                    irNop = new System.Drawing.Bitmap(img);
                }
            }

            if (photoNop == null)
            {
                Assembly assem = Assembly.GetExecutingAssembly();
                System.IO.Stream irNopStream = assem.GetManifestResourceStream("NewReport.Images.Photo.bmp");
                if (irNopStream != null)
                {
                    System.Drawing.Image img = System.Drawing.Image.FromStream(irNopStream);
                    photoNop = new System.Drawing.Bitmap(img);
                }
            }
        }

        /// <summary>
        /// ir counts the IR objects only, so it lines up with the IR slots of textComments.
        /// </summary>
        void GetTextCommentsFromTemplate()
        {
            int ir = 0;
            try
            {
                // The same TextComment objects go into both lists. If the page has more IR objects
                // than irCount, indexing past the arrays throws and the remaining comments are
                // dropped without notice.
                foreach (TemplatePageObject templatePageObject in templateFile.TemplatePages[templatePage].TemplatePageObjects)
                {
                    if (templatePageObject.ObjectType == TemplatePageObject.TemplatePageObjectType.IR)
                    {
                        foreach (TextComment template in templatePageObject.TextCommentsInTemplate)
                        {
                            textComments[ir].Add(template);
                            textCommentsFromTemplate[ir].Add(template);
                        }
                        ir++;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets slot ir to copies of its template comments, then overlays the comments of the
        /// image last opened by the shared helper, so it must run right after OpenImage for that
        /// file. Example: a template Location with no value, plus image comments location=Roof and
        /// Area=North, gives Location=Roof with Area=North appended.
        /// </summary>
        void UpdateTextComments(int ir)
        {
            textComments[ir].Clear();
            // add copies of the comments in the template to textComments, so the template keeps its values
            foreach (TextComment templateComment in textCommentsFromTemplate[ir])
            {
                textComments[ir].Add(new TextComment { CommentLabel = templateComment.CommentLabel, CommentValue = templateComment.CommentValue });
            }
            // update the value from txc-file with values from IR (if they exists)
            List<TextComment> txcFileComments = reportImage.GetTextComments();
            foreach (TextComment txcComment in txcFileComments)
            {
                string labelTxc = txcComment.CommentLabel;
                string valueTxc = txcComment.CommentValue;
                bool newComment = true;
                foreach (TextComment comment in textComments[ir])
                {
                    // Labels match case-insensitively, only the first match is updated, and the
                    // template's spelling of the label is kept.
                    if (string.Compare(labelTxc, comment.CommentLabel, true) == 0)
                    {
                        comment.CommentValue = valueTxc;
                        newComment = false;
                        break;
                    }
                }
                if (newComment)
                {
                    // Unmatched image comments are added as the helper's own objects, not as
                    // copies.
                    textComments[ir].Add(txcComment);
                }
            }
        }
    }

    /// <summary>
    /// Carries the page index and IR slot index that TextCommentChanged handlers receive.
    /// </summary>
    public class TextCommentChangedEventArgs : EventArgs
    {
        private int pageIndex;
        private int irIndex;

        public TextCommentChangedEventArgs(int pageIndex, int irIndex)
        {
            this.pageIndex = pageIndex;
            this.irIndex = irIndex;
        }

        public int PageIndex
        {
            get { return pageIndex; }
        }

        public int IRIndex
        {
            get { return irIndex; }
        }
    }


}
