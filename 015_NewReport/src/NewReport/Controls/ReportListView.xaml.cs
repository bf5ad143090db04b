/*
 * Turns image files into report pages for a WPF user control, one ReportListViewItem per page,
 * kept in an observable collection bound to the list box. SetTemplateInformation has to run first:
 * it stores the template file and page and caches how many IR and photo slots that page has.
 * AddImages uses those counts to split the files across pages through AddIrOnly, AddPhotoOnly and
 * AddIRPhoto, and raises ItemCountChanged when pages were added. Each new page is labelled with
 * the page word plus a running number from lastPageCount, and MoveUp, MoveDown and RemoveAt
 * relabel every page by its position after reordering. Page selection is mirrored into
 * SelectedIndex and reported through SelectedIndexChanged, while selection inside each page's
 * image list is kept to one non-photo image across all pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using NewReport.Controls;
using NewReport.Objects;
using WizardClassLibrary;
using Valvobex.Cronos.Windows;
using System.Data;
using NewReport;

namespace NewReport.Controls
{
    public partial class ReportListView : UserControl
    {
        public event TextCommentChangedEventHandler TextCommentChanged;
        public delegate void TextCommentChangedEventHandler(object sender, TextCommentChangedEventArgs e);

        /// <summary>
        /// Raised at most once per AddImages call, and only when that call added pages; moves and
        /// removals do not raise it.
        /// </summary>
        public event ItemCountChangedEventHandler ItemCountChanged;
        public delegate void ItemCountChangedEventHandler(object sender);

        /// <summary>
        /// Raised from the list box selection handler after SelectedIndex has been updated and the
        /// selected page scrolled into view.
        /// </summary>
        public event SelectedIndexChangedEventHandler SelectedIndexChanged;
        public delegate void SelectedIndexChangedEventHandler(object sender);

        public delegate void VoiceCommentFinishedEventHandler(object sender);

        /// <summary>
        /// IR slots on the chosen template page, cached by SetTemplateInformation; it sets the
        /// number of IR images per page and the offset at which photo slot indexes begin.
        /// </summary>
        private int numIROnPage = 0;
        /// <summary>
        /// Photo slots on the template page; when it is zero, AddImages lays out IR images only.
        /// </summary>
        private int numPhotoOnPage = 0;
        /// <summary>
        /// Running number for the next page label; each page builder increments it before labelling
        /// a new page, and RemoveAt resets it to the page count so numbering continues after the
        /// last page.
        /// </summary>
        public int lastPageCount = 0;
        private TemplateFile m_templateFile;
        private bool wordAddinFound;
        private int m_lastPage = 1;
        /// <summary>
        /// Page word followed by a space, used as the prefix of every PageNumber label.
        /// </summary>
        private string pageString;
        /// <summary>
        /// Index of the selected page in reportListItems, mirrored from the list box; -1 means no
        /// page is selected.
        /// </summary>
        private int selectedIndex = -1;
        private MessagePopup displayMessage;
    

        public int SelectedIndex
        { 
            get
            {
                return this.selectedIndex;
            }
            set
            {
                this.selectedIndex = value;
            }
        }

        public int Count
        {
            get { return this.reportListItems.Count; }
        }

        /// <summary>
        /// Returns null when no page is selected, otherwise the page at SelectedIndex.
        /// </summary>
        public ReportListViewItem SelectedPage
        {
            get 
            {
                if (this.SelectedIndex < 0)
                    return null;

                return this.reportListItems[this.SelectedIndex]; 
            }
        }

        /// <summary>
        /// Builds a new array from the list box selection on every read, so changing the array
        /// leaves the selection as it is.
        /// </summary>
        public ReportListViewItem[] SelectedItems
        {
            get
            {
                return this.GetSelectedItems();
            }
        }

        private TemplatePage templatePage;
        private TemplateFile templateFile;
        public TemplateFile TemplateFile 
        {
            get { return this.templateFile; }
            set { this.templateFile = value; }
        }

        /// <summary>
        /// Bound as the list box ItemsSource in the constructor; the setter only replaces the
        /// field, so it neither rebinds the list box nor moves the CollectionChanged handler.
        /// </summary>
        private ObservableCollection<ReportListViewItem> reportListItems;
        public ObservableCollection<ReportListViewItem> ReportListItems
        {
            get { return this.reportListItems; }
            set { this.reportListItems = value; }
        }

        public ReportListView()
        {
            InitializeComponent();
            displayMessage = new MessagePopup();

            TemplateFiles templateFiles = new TemplateFiles();

            reportListItems = new ObservableCollection<ReportListViewItem>();

            string myData = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string templateDirectory = Properties.Settings.Default.Template;
            
            // Because of this binding, every Add, Insert, RemoveAt and Clear below shows up in the
            // list box without further calls.
            this.reportListViewControl.ItemsSource = ReportListItems;

            this.tbMessage.Text = ReportResourceManager.GetResourceString("STRING_DROP_INSTRUCTION");//"Drag images from explorer here or paste from clipboard to this report to create pages.";
            pageString = ReportResourceManager.GetResourceString("STRING_PAGE")+" ";

            reportListItems.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(reportListItems_CollectionChanged);
        }

        private void reportListItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Refresh blocks until the dispatcher has processed work at Render priority, so the
            // list repaints before the caller goes on adding pages.
            this.reportListViewControl.Refresh();
        }

        /// <summary>
        /// Must be called before AddImages: page creation reads templatePage.PageNo and the slot
        /// counts cached here, while AddImages itself only checks templateFile.
        /// </summary>
        public void SetTemplateInformation(TemplateFile templateFile, TemplatePage templatePage)
        {
            this.templatePage = templatePage;
            this.templateFile = templateFile;

            this.numIROnPage = templatePage.GetIRCount();
            this.numPhotoOnPage = templatePage.GetPhotoCount();
        }

        /// <summary>
        /// Handles files dropped from the shell: the FileDrop payload is an array of full paths,
        /// passed straight to AddImages, and a wait cursor shows while pages are built.
        /// </summary>
        private void reportListViewControl_Drop(object sender, System.Windows.DragEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                // Paste the image.
                string[] images = (string[])e.Data.GetData(DataFormats.FileDrop);
                this.AddImages(images);
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// File drags show the copy effect unless the list box's selected item is an
        /// ImageListViewItem, in which case Effects is left as it arrived; other data formats are
        /// not touched.
        /// </summary>
        private void reportListViewControl_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            ImageListViewItem selectedItem = lb.SelectedItem as ImageListViewItem;

            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                if (selectedItem != null)
                    return;

                e.Effects = DragDropEffects.Copy;
                return;
            }
        }

        /// <summary>
        /// Adds attached images to View
        /// </summary>
        /// <param name="fileNames">List of attached images paths</param>
        public void AddImages(string[] fileNames)
        {
            //If template has not been selected.. throw user a message
            if (templateFile == null)
            {
                String msg = ReportResourceManager.GetResourceString("LABEL_NO_TEMPLATE_SELECTED");
                String title = ReportResourceManager.GetAppName();
                
                displayMessage.Show(msg, title,Enums.MessageBoxButtons.OK,Enums.MessageBoxIcon.Information);
                return;
            }
          
            //Save number of elements before they are added
            int before = reportListItems.Count;

            //Parse the attached files and create a list of Images that IR and Visible light 
            ImageAssociator images = new ImageAssociator(fileNames,true, false);

            // The lone IR and lone photo lists are extended in place by the branches below before
            // they are laid out.
            List<ImageAssociator.AssociatedImages> associatedImagesList = images.AssociatedImagesList;
            List<string> singleIrImages = images.SingleIrImagesList;
            List<string> singlePhotoImages = images.SinglePhotoImagesList;

            // With no photo slots, each pair gives only its IR image, appended after the lone IR
            // images, and lone photos are dropped; for example, 2 pairs and 1 lone IR image give 3
            // IR images for AddIrOnly.
            if (numPhotoOnPage == 0)
            {
                foreach (ImageAssociator.AssociatedImages image in associatedImagesList)
                    singleIrImages.Add(image.irImage);

                AddIrOnly(singleIrImages);
            }
            else if (numIROnPage == 0)
            {
                // With photo slots but no IR slots, the pairs give their photo halves instead, and
                // lone IR images are dropped.
                foreach (ImageAssociator.AssociatedImages image in associatedImagesList)
                    singlePhotoImages.Add(image.photoImage);

                AddPhotoOnly(singlePhotoImages);
            }
            else
            {
                // With both kinds of slots, pairs go first, then lone IR images, then lone photos,
                // and each group starts on a new page, so a page never mixes groups.
                AddIRPhoto(associatedImagesList);
                AddIrOnly(singleIrImages);

                AddPhotoOnly(singlePhotoImages);
             
            }

            // Compares against the count saved before any page was built, so the event fires once
            // per call even when several pages were added.
            if (before != reportListItems.Count && ItemCountChanged != null)
                ItemCountChanged(this);
        }

        private void AddIrOnly(List<string> singleIrImages)
        {
            // The page count is the image count divided by the slots per page, rounded up: 5
            // images with 2 IR slots give ceiling(2.5) = 3 pages.
            int numpages = (int)Math.Ceiling((double)(singleIrImages.Count / (double)numIROnPage));
            int i = 0;
            for (int pagenum = 0; pagenum < numpages; pagenum++)
            {
                // Every new page is built from the same template page, passed as PageNo - 1.
                ReportListViewItem reportListViewItem = new ReportListViewItem(templateFile, templatePage.PageNo - 1);
                for (int imagenum = 0; imagenum < numIROnPage; imagenum++)
                {
                    // i keeps running across pages, so in that example page 3 gets image index 4
                    // in slot 0 and leaves slot 1 empty.
                    if (i < singleIrImages.Count)
                        reportListViewItem.InsertImage(singleIrImages[i], imagenum);
                    i++;
                }
                lastPageCount++;
                // Labels continue from lastPageCount, so new pages follow the highest existing
                // number.
                reportListViewItem.PageNumber = pageString + lastPageCount.ToString();
                reportListViewItem.TextCommentChanged += new ReportListViewItem.TextCommentChangedEventHandler(rlb_TextCommentChanged);
                reportListItems.Add(reportListViewItem);
                // Selects the first page only when it is the only one, so adding pages to a
                // non-empty list keeps the current selection.
                SetDefaultSelectedItem();

            }
        }

        void rlb_TextCommentChanged(object sender, TextCommentChangedEventArgs e)
        {
   
        }

        private void AddPhotoOnly(List<string> singlePhotos)
        {
            // Same rounding as AddIrOnly, using the photo slot count: 3 photos with 2 photo slots
            // give 2 pages.
            int numpages = (int)Math.Ceiling((double)(singlePhotos.Count / (double)numPhotoOnPage));
            int i = 0;
            for (int pagenum = 0; pagenum < numpages; pagenum++)
            {
                ReportListViewItem reportListViewItem = new ReportListViewItem(templateFile, templatePage.PageNo - 1);
                // Photo slots are numbered after the IR slots, so this fills indexes numIROnPage
                // to numIROnPage + numPhotoOnPage - 1; with 1 IR slot and 2 photo slots, photos go
                // to slots 1 and 2 and slot 0 stays empty.
                for (int imagenum = numIROnPage; imagenum < numPhotoOnPage + numIROnPage; imagenum++)
                {
                    if (i < singlePhotos.Count)
                        reportListViewItem.InsertImage(singlePhotos[i], imagenum);
                    i++;
                }
                lastPageCount++;
                reportListViewItem.PageNumber = pageString + lastPageCount.ToString();
                reportListViewItem.TextCommentChanged += new ReportListViewItem.TextCommentChangedEventHandler(rlb_TextCommentChanged);
                reportListItems.Add(reportListViewItem);
                SetDefaultSelectedItem();
            }
            
        }

        private void AddIRPhoto(List<ImageAssociator.AssociatedImages> associatedImagesList)
        {
            
            // Each page takes as many pairs as there are IR slots: 3 pairs on a page with 2 IR
            // slots need 2 pages, and the second page holds only the third pair.
            int numpages = (int)Math.Ceiling((double)(associatedImagesList.Count() / (double)numIROnPage));
            int i = 0;
            //Start adding images". Create a new page for each IR image
            for (int pagenum = 0; pagenum < numpages; pagenum++)
            {
                //Hold the IR and Visible light images referenced to the object displayed
                ReportListViewItem reportListViewItem = new ReportListViewItem(templateFile, templatePage.PageNo - 1);

                //Insert # of Images based on files found
                for (int imagenum = 0; imagenum < numIROnPage; imagenum++)
                {
                    if (i < associatedImagesList.Count())
                    {
                        //Insert IR image
                        reportListViewItem.InsertImage(associatedImagesList[i].irImage, imagenum);
                        //Insert light image
                        try
                        {
                            // The photo goes into the photo slot at the same offset after the IR
                            // slots, so the second pair on a 2-IR page uses slots 1 and 3; if this
                            // insert throws, the page keeps the IR image alone.
                            reportListViewItem.InsertImage(associatedImagesList[i].photoImage, numIROnPage + imagenum);
                        }
                        catch
                        {

                        }
                    }
                    i++;

                }//for image loop
                lastPageCount++;
                reportListViewItem.PageNumber = pageString + lastPageCount.ToString();
                reportListViewItem.TextCommentChanged += new ReportListViewItem.TextCommentChangedEventHandler(rlb_TextCommentChanged);
                reportListItems.Add(reportListViewItem);
                SetDefaultSelectedItem();
            }//for pages loop

        }

        private string[] GetFileNamesFromImageList(ImageListViewItem[] items)
        {
            string[] imagearray = new string[items.Count()];
            for (int count = 0; count < items.Count(); count++)
            {
                imagearray[count] = items[count].FilePath;
            }
            return imagearray;
        }

        /// <summary>
        /// Does nothing when no page is selected.
        /// </summary>
        private void DeleteCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            int i = this.SelectedIndex;
            if (i < 0)
                return;

            this.RemoveAt(i);

            // Keeps a selection near the deleted page: removing index 2 of 3 pages leaves 2, so
            // Min(1, 2) = 1 selects the new last page, and an emptied list gives -1.
            this.reportListViewControl.SelectedIndex = Math.Min(this.reportListItems.Count - 1, i);
            this.SelectedIndex = this.reportListViewControl.SelectedIndex;
        }

        /// <summary>
        /// Runs for user clicks and also whenever code changes the list box SelectedIndex, as
        /// SetDefaultSelectedItem, MoveUp, MoveDown, RemoveAt and the delete command do.
        /// </summary>
        private void reportListViewControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Hide message if it was displayed
            tbMessage.Visibility = Visibility.Hidden;
            //Return selected item
            this.SelectedIndex = (sender as ListBox).SelectedIndex;
           
            if (selectedIndex > -1 && this.reportListItems.Count > 0)
                this.reportListViewControl.ScrollIntoView(ReportListItems[selectedIndex]);
            //List is populated so return reportListViewItem
            if (this.SelectedIndexChanged != null)
                this.SelectedIndexChanged(this);
        }
        /// <summary>
        /// Copies the list box's current selection into an array, in the order the list box reports
        /// it, casting each entry to the page type held in reportListItems.
        /// </summary>
        private ReportListViewItem[] GetSelectedItems()
        {
            ReportListViewItem[] selectedItems = new ReportListViewItem[this.reportListViewControl.SelectedItems.Count];
            for (int count = 0; count < selectedItems.Count(); count++)
            {
                selectedItems[count] = (ReportListViewItem)this.reportListViewControl.SelectedItems[count];
            }

            return selectedItems;
        }
        private void SetDefaultSelectedItem()
        {
            //Default settings
            if (reportListViewControl.Items.Count == 1)//only 1 item in list
            {
                reportListViewControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Moves the selected page up one place and relabels every page by its new 1-based
        /// position; the first page, and the no-selection case (i &lt; 1), are left alone.
        /// </summary>
        public void MoveUp()
        {
            int i = this.SelectedIndex;
            if (i < 1)
                return;

            // Removing and then inserting at i - 1 swaps the page with the one above it: pages A B
            // C with B selected become B A C.
            ReportListViewItem item = this.reportListItems[i];
            this.reportListItems.RemoveAt(i);
            this.reportListItems.Insert(i - 1, item);


            List<ReportListViewItem> list = new List<ReportListViewItem>();

            foreach (ReportListViewItem temp in this.reportListItems)
                list.Add(temp);

            // The collection is emptied and refilled from the copy, and each item's label is
            // rewritten just before it is added back.
            this.reportListItems.Clear();

            for (int x = 0; x < list.Count; x++)
            {
                // Position x gets label number x + 1; lastPageCount stays as it is because the
                // page count has not changed.
                list[x].PageNumber = pageString + (x + 1).ToString();
                this.reportListItems.Add(list[x]);
            }

            // Reselects the moved page at its new index, which also updates SelectedIndex through
            // the selection handler.
            this.reportListViewControl.SelectedIndex = i - 1;
        }

        /// <summary>
        /// Mirrors MoveUp: the last page or no selection cannot move down, and after the swap every
        /// label is renumbered and the moved page is reselected at i + 1.
        /// </summary>
        public void MoveDown()
        {
            int i = this.SelectedIndex;
            if (i < 0 || i >= this.reportListItems.Count - 1)
                return;

            ReportListViewItem item = this.reportListItems[i];
            this.reportListItems.RemoveAt(i);
            this.reportListItems.Insert(i + 1, item);

            List<ReportListViewItem> list = new List<ReportListViewItem>();

            foreach (ReportListViewItem temp in this.reportListItems)
                list.Add(temp);

            this.reportListItems.Clear();

            for (int x = 0; x < list.Count; x++)
            {
               list[x].PageNumber = pageString + (x + 1).ToString();
                this.reportListItems.Add(list[x]);
            }

            this.reportListViewControl.SelectedIndex = i + 1;
        }

        /// <summary>
        /// index must be a valid position, or the collection throws ArgumentOutOfRangeException;
        /// for example, removing index 1 of 4 pages relabels the rest 1 to 3 and sets lastPageCount
        /// to 3, so the next added page is number 4.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.reportListItems.RemoveAt(index);

            List<ReportListViewItem> list = new List<ReportListViewItem>();

            foreach (ReportListViewItem temp in this.reportListItems)
                list.Add(temp);

            this.reportListItems.Clear();
            for (int x = 0; x < list.Count; x++)
            {
               list[x].PageNumber = pageString + (x + 1).ToString();
                this.reportListItems.Add(list[x]);
            }

            lastPageCount = this.reportListItems.Count;
            // Selects whatever page now sits at the removed position, which is the following page
            // when there is one.
            this.reportListViewControl.SelectedIndex = index;
            //Hide and show messagebox if there is nothing in the list
            if (this.reportListItems.Count > 0)
            {
                // The drop hint comes back only once the last page has been removed.
                tbMessage.Visibility = Visibility.Hidden;
            }
            else
            {
                tbMessage.Visibility = Visibility.Visible;
            }
                
        }

        /// <summary>
        /// The inner image list box of the page that last had an image selected, so that its
        /// selection can be cleared when another page's list box takes over.
        /// </summary>
        ListBox selectedListBox;
        /// <summary>
        /// Handles selection inside a page's own image list box (the sender), not the outer page
        /// list.
        /// </summary>
        private void lbImageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Clearing the previous inner list keeps at most one image selected across all pages.
            if (selectedListBox != null && selectedListBox != (ListBox)sender)
            {
                selectedListBox.SelectedIndex = -1;
            }

            //Check list count, just in case ... we need atleast 1 item
            if (reportListViewControl.SelectedItems.Count == 1 && this.reportListItems.Count > 0)
            {
                // With exactly one page selected, the page item containing this inner list box is
                // found by walking up the visual tree and made the only selected page.
                selectedListBox = (ListBox)sender;
                ListBoxItem lsi = (ListBoxItem)(FindVisualParent<ListBoxItem>(selectedListBox));

                reportListViewControl.UnselectAll();

                lsi.IsSelected = true;

                if (reportListViewControl.SelectedItems.Count > 0)
                {
                    ReportListViewItem rvi = reportListViewControl.SelectedItems[0] as ReportListViewItem;
                    // Photo slots cannot stay selected: if the chosen slot in the page's ImageList
                    // is a photo, the inner selection is cleared again.
                    if (selectedListBox.SelectedIndex >= 0)
                    {
                        //Check if this is a photo, if so deselect it
                        if (rvi.ImageList[selectedListBox.SelectedIndex].ImageType == ImageTypes.Photo)
                            selectedListBox.SelectedIndex = -1;
                    }
                }
            }
        }
        /// <summary>
        /// Walks up the visual tree from control and returns the first ancestor of type T, or null
        /// when the root is reached without one; control itself is not tested.
        /// </summary>
        private DependencyObject FindVisualParent<T>(DependencyObject control)
        {
            DependencyObject parentControl = VisualTreeHelper.GetParent(control);

            while (parentControl != null &&
                !(parentControl is T))
            {
                parentControl = VisualTreeHelper.GetParent(parentControl);
            }
            return parentControl;
        }

    }
}
