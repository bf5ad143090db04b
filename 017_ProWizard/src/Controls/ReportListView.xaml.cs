/*
 * A WPF control that shows report pages in a ListBox, each page a ReportListViewItem built from
 * one page of the current template file. Dropped files reach AddImages, which pairs IR images with
 * photos through ImageAssociator and records them in IROpened and PhotosOpened. It then passes
 * pairs and single images to AddIRPhoto, AddIrOnly and AddPhotoOnly; each picks a template page
 * with a GetBestTemplatePage search and creates as many pages as the images need. The methods
 * share templateFile, SelectedPage, selectedTemplatePage and the lastPageCount numbering counter.
 * Voice comments play through the SDK object, and a window message hook reports when playback
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using ProWizard.Enums;
using ProWizard.Objects;
using ImageDropTarget = NewReport.Controls.ImageDropTarget;
using ImageTypes = NewReport.Controls.ImageTypes;
using static NewReport.Objects.ExtensionMethods;
using WizardClassLibrary;
using ProWizard.Properties;
using LicenseManager;
using System.Windows.Threading;
using System.IO;
using LogicNP;

using IRSDKLib;
using WpfImageBrowser_2013;

namespace ProWizard.Controls
{
    /// <summary>
    /// Interaction logic for ReportListView.xaml
    /// </summary>
    public partial class ReportListView : UserControl
    {
        #region EventHandlers

        /// <summary>
        /// Raised by AddImages and AddPage only when the page count differs from its value at the
        /// start of the call; MoveUp, MoveDown, RemoveAt and the delete command do not raise it.
        /// </summary>
        public delegate void ItemCountChangedEventHandler(object sender);
        public event ItemCountChangedEventHandler ItemCountChanged;

        /// <summary>
        /// Raised when the outer ListBox gets a valid selection, and when something is dropped onto
        /// a page's inner image list.
        /// </summary>
        public delegate void SelectedIndexChangedEventHandler(object sender);
        public event SelectedIndexChangedEventHandler SelectedIndexChanged;

        /// <summary>
        /// Raised by VoiceFinishedPlaying when playback ends, and also on every outer selection
        /// change to a valid index, so listeners can reset their play controls.
        /// </summary>
        public delegate void VoiceCommentFinishedEventHandler(object sender);
        public event VoiceCommentFinishedEventHandler VoiceCommentFinished;

        /// <summary>
        /// Raised by rlb_TextCommentChanged, which forwards each page's own TextCommentChanged with
        /// a new args object carrying the same page and IR index.
        /// </summary>
        public delegate void TextCommentChangedEventHandler(object sender, TextCommentChangedEventArgs e);
        public event TextCommentChangedEventHandler TextCommentChanged;
        #endregion

        #region properties
        /// <summary>
        /// Mirrors the outer ListBox selection, with -1 for none. Setting it only stores the value
        /// and does not move the ListBox selection, so code that needs the UI to follow sets
        /// reportListViewControl.SelectedIndex, as DeleteCommand_Executed does.
        /// </summary>
        int selectedIndex;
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

        /// <summary>
        /// Counts pages, not images.
        /// </summary>
        public int Count
        {
            get
            {
                return this.reportListItems.Count;
            }
        }

        /// <summary>
        /// Reads the flag kept by the Play, Resume, Pause and Stop methods and by
        /// VoiceFinishedPlaying.
        /// </summary>
        public bool IsVoicePlaying()
        {
            return isPlaying;
        }

        public bool IsVoicePaused()
        {
            return isPaused;
        }

        /// <summary>
        /// Write-only. The page searches use it only to break ties: when a tier matches several
        /// template pages, the one whose index equals this value wins.
        /// </summary>
        public int SelectedTemplatePage
        {
            set
            {
                selectedTemplatePage = value;
            }
        }

        /// <summary>
        /// A negative index gives null; any other index is used on reportListItems as it stands.
        /// </summary>
        public ReportListViewItem SelectedItem
        {
            get
            {
                if (SelectedIndex < 0)
                {
                    return null;
                }
                return reportListItems[SelectedIndex];
            }
        }

        /// <summary>
        /// Builds a new array on each read, so callers that read it several times get separate
        /// snapshots.
        /// </summary>
        public ReportListViewItem[] SelectedItems
        {
            get
            {
                return GetSelectedItems();
            }
        }

        private TemplateFile m_templateFile;
        /// <summary>
        /// Set by SetTemplateInformation together with templateFile.
        /// </summary>
        private WizardClassLibrary.TemplatePage templatePage;
        private WizardClassLibrary.TemplateFile templateFile;

        /// <summary>
        /// The setter replaces only the template reference; numIROnPage and numPhotoOnPage stay as
        /// they were until SetTemplateInformation or one of the Add methods recomputes them.
        /// </summary>
        public TemplateFile TemplateFile
        {
            get
            {
                return templateFile;
            }
            set
            {
                templateFile = value;
            }
        }

        /// <summary>
        /// Filled as an out value by GetTemplateInfo in the constructor.
        /// </summary>
        private bool wordAddinFound;
        private int selectedTemplatePage;
        /// <summary>
        /// The localized page word plus a space, used as the prefix of every page label; with
        /// "Page" as the resource, the third page reads "Page 3".
        /// </summary>
        private string pageString;
        public MessagePopup displayMessage;

        /// <summary>
        /// Running number for labels on pages made by AddIrOnly, AddPhotoOnly and AddIRPhoto. Each
        /// new page increments it before its label is built. RemoveAt and AddPage reset it to the
        /// current page count, and MoveUp and MoveDown leave it unchanged.
        /// </summary>
        public int lastPageCount;

        /// <summary>
        /// Slot counts of the template page chosen last; AddImages reads them to decide which Add
        /// methods run.
        /// </summary>
        int numIROnPage;
        int numPhotoOnPage;

        /// <summary>
        /// The collection the ListBox shows; the constructor binds it as ItemsSource, and every
        /// page operation works on it.
        /// </summary>
        ObservableCollection<ReportListViewItem> reportListItems;

        public ObservableCollection<ReportListViewItem> ReportListItems
        {
            get
            {
                return reportListItems;
            }
            set
            {
                reportListItems = value;

            }
        }
        #endregion

        /// <summary>
        /// Runs in this order: resolve the template path, unlock the SDK image, load the template
        /// information, set the slot counts, then bind the ListBox and subscribe to collection
        /// changes.
        /// </summary>
        public ReportListView()
        {
            this.InitializeComponent();

            reportListItems = new ObservableCollection<ReportListViewItem>();

            WizardClassLibrary.TemplateFiles templateFiles = new WizardClassLibrary.TemplateFiles();
            displayMessage = new MessagePopup();
            
            string template = Settings.Default.Template;
            // When the saved template path names no existing file, the default path is used
            // instead; that path is not checked for existence here.
            if (!File.Exists(template))
            {
                template = GetDefaultTemplateFilePath();
            }

           
            // IrSdk is a field initializer and is therefore already created here. IrSdkImage and
            // later sound refer to this same object, so Open and playback use the unlocked
            // instance.
            IrSdkImage = IrSdk;
            IrSdkImage.UnlockComponent(IrSdkImage.Identifier - 37);

            // The result can be null; the null checks in the Add methods and page searches then
            // make drops add nothing.
            templateFile = templateFiles.GetTemplateInfo(template, out wordAddinFound, null);
            
            pageString = ReportResourceManager.GetResourceString("STRING_PAGE") + " ";
            if (templateFile != null)
            {
                // SelectedPage still has its default of 0 here, so the first template page
                // supplies the initial slot counts.
                SetTemplateInformation(templateFile, templateFile.TemplatePages[SelectedPage]);
            }

            this.reportListViewControl.ItemsSource = ReportListItems;
           
            this.tbPreview.Text = ReportResourceManager.GetResourceString("STRING_PREVIEW");
            this.reportListItems.CollectionChanged += reportListItems_CollectionChanged;
        }

        
        
        /// <summary>
        /// Handles the CollectionChanged event of the reportListItems control.
        /// Occurs when an item is added, removed, changed, moved, or the entire list is refreshed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void reportListItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Refreshes the ListBox for each add, remove or clear while subscribed; MoveUp,
            // MoveDown and RemoveAt unsubscribe before they rebuild the whole collection.
            reportListViewControl.Refresh();
        }

        /// <summary>
        /// SelectedPage is stored even when it is out of range; the template page and slot counts
        /// change only for an index inside TemplatePages.
        /// </summary>
        public void UpdateTemplatePage(int selectedPage)
        {
            if (templateFile == null)
                return;

            this.SelectedPage = selectedPage;
            if (selectedPage > -1 && selectedPage < templateFile.TemplatePages.Count)
            {
                SetTemplateInformation(templateFile, templateFile.TemplatePages[SelectedPage]);
            }
        }
    
        /// <summary>
        /// Replaces both template references and recomputes the IR and photo slot counts; existing
        /// pages and SelectedPage are not touched.
        /// </summary>
        public void SetTemplateInformation(WizardClassLibrary.TemplateFile templateFile, WizardClassLibrary.TemplatePage templatePage)
        {
           this.templatePage = templatePage;
           this.templateFile = templateFile;
           numIROnPage = templatePage.GetIRCount();
           numPhotoOnPage = templatePage.GetPhotoCount();
        }

        /// <summary>
        /// Builds a fixed template path under the expanded Program Files folder.
        /// </summary>
        private string GetDefaultTemplateFilePath()
        {
            string str;
           
            str = Environment.ExpandEnvironmentVariables("%ProgramFiles%");
            str += "\\VALVOBEX Systems\\VALVOBEX Word Reporting\\Resources\\en-us\\en-US.dotx";
            
            return str;
        }

        /// <summary>
        /// Checks the template setting string rather than templateFile. With no template set, the
        /// user sees a message and the drop is ignored; otherwise the cursor shows Wait while the
        /// dropped files are turned into pages.
        /// </summary>
        private void reportListViewControl_Drop(object sender, DragEventArgs e)
        {
            if (Settings.Default.Template == string.Empty)
            {
                string usermsg = ReportResourceManager.GetResourceString("STRING_NOTEMPLATE_SELECTED");
                displayMessage.Show(usermsg, ReportResourceManager.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ListBox listView = (ListBox)sender;
            this.Cursor = Cursors.Wait;
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                AddImages(fileNames);
            }
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Offers Copy for file drops when the ListBox's selected item is not an ImageListViewItem;
        /// in every other case e.Effects keeps the value WPF gave it.
        /// </summary>
        private void reportListViewControl_DragOver(object sender, DragEventArgs e)
        {
            ListBox listView = (ListBox)sender;
            ImageListViewItem image = listView.SelectedItem as ImageListViewItem;
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                if (image != null)
                    return;
                e.Effects = DragDropEffects.Copy;

            }
        }

        /// <summary>
        /// The single SDK instance, shared through IrSdkImage for opening files and through sound
        /// for playback.
        /// </summary>
        public IRSDKClass IrSdk = new IRSDKClass();

        /// <summary>
        /// Turns dropped files into new pages. A SelectedPage above 0 forces that template page; 0
        /// means choose automatically, so the first template page is reached only through the
        /// search. Raises ItemCountChanged if any page was added.
        /// </summary>
        public void AddImages(string[] fileNames)
        {
            // Compared with the count at the end to decide whether ItemCountChanged is raised.
            int initLen = reportListItems.Count;
            reportListItems.CollectionChanged += reportListItems_CollectionChanged;


            int bestPage;
            if (SelectedPage > 0)
                bestPage = SelectedPage;
            else
                bestPage = GetBestTemplatePageIRAndPhoto();

            // A bestPage of -1 happens when there is no template file or no template pages, and
            // the files are then ignored.
            if (templateFile == null || bestPage < 0)
                return;
            // These counts of the chosen page decide below whether pairs are split into IR-only or
            // photo-only pages or kept together.
            numIROnPage = templateFile.TemplatePages[bestPage].GetIRCount();
            numPhotoOnPage = templateFile.TemplatePages[bestPage].GetPhotoCount();

            ImageAssociator imageAssociator = new ImageAssociator(fileNames, true, false);
            List<ImageAssociator.AssociatedImages> associatedImageList = imageAssociator.AssociatedImagesList;

            // Records every IR image and photo from the pairs and the single lists, skipping ones
            // already listed; the lists keep growing across drops.
            for (int i = 0; i < associatedImageList.Count; i++)
            {
                if (!IROpened.Contains(associatedImageList[i].irImage))
                    IROpened.Add(associatedImageList[i].irImage);
                if (!PhotosOpened.Contains(associatedImageList[i].photoImage))
                    PhotosOpened.Add(associatedImageList[i].photoImage);
            }

            List<string> cles = imageAssociator.SingleIrImagesList;

            for (int i = 0; i < cles.Count; i++)
            {
                if (!IROpened.Contains(cles[i]))
                    IROpened.Add(cles[i]);
            }
  
            List<string> clep = imageAssociator.SinglePhotoImagesList;
            for (int i = 0; i < clep.Count; i++)
            {
                if (!PhotosOpened.Contains(clep[i]))
                    PhotosOpened.Add(clep[i]);
            }

            // With no photo slots, each pair contributes only its IR image to the single IR list
            // and its photo is dropped. For example, 3 pairs and 1 single IR on a page with 2 IR
            // slots give 4 IR images and 2 pages.
            if (numPhotoOnPage == 0)//no photos allowed
            {
                foreach (ImageAssociator.AssociatedImages assimg in associatedImageList)
                {
                    cles.Add(assimg.irImage);
                }
                AddIrOnly(cles);
            }
            else if (numIROnPage == 0) //no ir photos allowed
            {
                foreach (ImageAssociator.AssociatedImages assimg in associatedImageList)
                {
                    clep.Add(assimg.photoImage);
                }
                AddPhotoOnly(clep);
            }

            else
            {
                // Mixed pages: pairs are placed first, then single IR images and single photos
                // each get their own pages, so pages appear in that order.
                AddIRPhoto(associatedImageList);
                AddIrOnly(cles);
                AddPhotoOnly(clep);
            }

            if (initLen != reportListItems.Count)
            {
                if (ItemCountChanged != null)
                    ItemCountChanged(this);
            }
        }



        /// <summary>
        /// 0 means choose automatically; a value above 0 is the forced template page index for the
        /// IR and pair paths. AddPhotoOnly does not read it.
        /// </summary>
        public int SelectedPage { get; set; }
        /// <summary>
        /// Fills pages with IR images only. For example, 5 images on a template page with 2 IR
        /// slots give Ceiling(5/2) = 3 pages; k runs 0 to 5, so the third page gets one image in
        /// slot 0 and leaves slot 1 empty.
        /// </summary>
        private void AddIrOnly(List<string> singleIrImages)
        {
            if (singleIrImages.Count == 0 || templateFile == null)
                return;
              int bestPage;
              if (SelectedPage > 0)
                  bestPage = SelectedPage;
              else
                  bestPage = GetBestTemplatePageSingleIR();
            if (bestPage < 0)
                return;

            // The zero check keeps the page count division below from dividing by zero and ends
            // the call with no pages.
            int numImageOnPage = templateFile.TemplatePages[bestPage].GetIRCount();
            if (numImageOnPage == 0)
                return;

            int numPages = (int)Math.Ceiling(((double)singleIrImages.Count / (double)numImageOnPage));

            int k = 0;

            for (int i = 0; i < numPages; i++)
            {
                ReportListViewItem rlbnew = new ReportListViewItem(templateFile, bestPage);

                for (int j = 0; j < numImageOnPage; j++)
                {
                    if (k < singleIrImages.Count)
                    {
                        // The IR image goes into slot j, so images fill the page's slots in order
                        // from 0.
                        rlbnew.InsertImage(singleIrImages[(k)], j);

                    }
                    // k advances even past the last image, which only leaves the remaining slots
                    // of the final page empty.
                    k++;
                }
                // Increment first, then label: with lastPageCount at 2 the new page reads as page
                // 3.
                lastPageCount++;
                rlbnew.PageNumber = pageString + lastPageCount.ToString();
                rlbnew.TextCommentChanged += new ReportListViewItem.TextCommentChangedEventHandler(rlb_TextCommentChanged);


                // Pages holding only one kind of image are always marked as not associated.
                rlbnew.ISImageAssociated = false;
                reportListItems.Add(rlbnew);
                // Selects the first item only when the list holds exactly one item, that is after
                // the first page goes into an empty list.
                SetDefaultSelectedItem();

            }

        }

        /// <summary>
        /// Fills pages with photos only, always using GetBestTemplatePageSinglePhoto. The local
        /// numPhotoOnPage hides the field of the same name, while numIROnPage here updates the
        /// field, because photo slots are counted from the end of the IR slots.
        /// </summary>
        public void AddPhotoOnly(List<string> singlePhotos)
        {
            if (singlePhotos.Count == 0 || templateFile == null)
                return;

            int bestPage = GetBestTemplatePageSinglePhoto();
            if (bestPage < 0)
                return;

            int numPhotoOnPage = templateFile.TemplatePages[bestPage].GetPhotoCount();
            numIROnPage = templateFile.TemplatePages[bestPage].GetIRCount();
            if (numPhotoOnPage == 0)
                return;

            int numPages = (int)Math.Ceiling(((double)singlePhotos.Count / (double)numPhotoOnPage));

            int k = 0;

            for (int i = 0; i < numPages; i++)
            {
                ReportListViewItem rlbnew = new ReportListViewItem(templateFile, bestPage);

                // Photos go into the slots that follow the IR slots. For example, a page with 1 IR
                // and 2 photo slots gets photos in slots 1 and 2.
                for (int j = numIROnPage; j < (numPhotoOnPage + numIROnPage); j++)
                {
                    if (k < singlePhotos.Count)
                    {
                        rlbnew.InsertImage(singlePhotos[(k)], j);

                    }
                    k++;
                }
                lastPageCount++;
                rlbnew.PageNumber = pageString + lastPageCount.ToString();
                rlbnew.TextCommentChanged += new ReportListViewItem.TextCommentChangedEventHandler(rlb_TextCommentChanged);


                rlbnew.ISImageAssociated = false;
                reportListItems.Add(rlbnew);
                SetDefaultSelectedItem();
            }
        }

        /// <summary>
        /// Places IR and photo pairs, with the number of pages set by the IR slots. For example, 3
        /// pairs on a page with 2 IR slots give 2 pages; on the first, the IR images go into slots
        /// 0 and 1 and their photos into slots 2 and 3.
        /// </summary>
        private void AddIRPhoto(List<ImageAssociator.AssociatedImages> associatedImagesList)
        {
            if (associatedImagesList.Count == 0 || templateFile == null)
                return;

            int bestPage;
            if (SelectedPage > 0)
                bestPage = SelectedPage;
            else
                bestPage = GetBestTemplatePageIRAndPhoto();
            if (bestPage < 0)
                return;

            int numIROnPage = templateFile.TemplatePages[bestPage].GetIRCount();
            // This local hides the numIROnPage field, so the field keeps the value AddImages set.
            int numPages = (int)Math.Ceiling(((double)associatedImagesList.Count() / (double)numIROnPage));

            int k = 0;

            for (int i = 0; i < numPages; i++)
            {
                ReportListViewItem rlbnew = new ReportListViewItem(templateFile, bestPage);

                for (int j = 0; j < numIROnPage; j++)
                {
                    if (k < associatedImagesList.Count())
                    {
                        rlbnew.InsertImage(associatedImagesList[(k)].irImage, j);
                        try
                        {
                            // Any exception while inserting the photo is ignored, so the IR image
                            // stays on the page even when its photo cannot be placed.
                            rlbnew.InsertImage(associatedImagesList[(k)].photoImage, numIROnPage + j);
                        }
                        catch
                        {

                        }
                    }
                    k++;
                }
                lastPageCount++;
                rlbnew.PageNumber = pageString + lastPageCount.ToString();
                rlbnew.TextCommentChanged += new ReportListViewItem.TextCommentChangedEventHandler(rlb_TextCommentChanged);


                // True only when every slot of the page got a file; a partly filled last page is
                // marked false.
                rlbnew.ISImageAssociated = ISAllImagesAsociated(rlbnew);
                reportListItems.Add(rlbnew);
                SetDefaultSelectedItem();

            }
        }

        /// <summary>
        /// Returns false at the first slot whose FileName equals string.Empty and true otherwise,
        /// including for a page with no slots.
        /// </summary>
        public bool ISAllImagesAsociated(ReportListViewItem rlb)
        {
            foreach (ImageDropTarget img in rlb.ImageList)
            {
                if (img.FileName == string.Empty)
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Copies each item's FilePath into a new array in the same order.
        /// </summary>
        private string[] GetFileNamesFromImageList(ImageListViewItem[] items)
        {
            string[] fileNames = new string[items.Count()];
            for (int i = 0; i < items.Count(); i++)
            {
                fileNames[i] = items[i].FilePath;
            }
            return fileNames;
        }

        /// <summary>
        /// Deletes the selected page, then selects the same position clamped to the new last page.
        /// With 5 pages and index 4, 4 pages remain and Math.Min(3, 4) selects 3; deleting the only
        /// page gives Math.Min(-1, 0) = -1, which clears the selection.
        /// </summary>
        private void DeleteCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            int index = SelectedIndex;
            if (index < 0)
                return;

            RemoveAt(index);
            this.reportListViewControl.SelectedIndex = Math.Min(reportListItems.Count - 1, index);
            SelectedIndex = this.reportListViewControl.SelectedIndex;

        }

        /// <summary>
        /// AddImages only appends to these lists; it does not remove entries.
        /// </summary>
        public List<string> PhotosOpened = new List<string>();
        public List<string> IROpened = new List<string>();

        /// <summary>
        /// Keeps SelectedIndex in step with the outer ListBox and scrolls the selected page into
        /// view.
        /// </summary>
        private void reportListViewControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedIndex = (sender as ListBox).SelectedIndex;
            // A cleared selection (-1) or an empty list raises neither event.
            if (selectedIndex > -1 && reportListItems.Count > 0)
            {
                reportListViewControl.ScrollIntoView(ReportListItems[SelectedIndex]);
                if (SelectedIndexChanged != null)
                {
                    SelectedIndexChanged(this);
                }
                if (VoiceCommentFinished != null)
                {
                    VoiceCommentFinished(this);
                }
            }
        }

        /// <summary>
        /// Copies the ListBox's SelectedItems into a typed array, casting each entry to
        /// ReportListViewItem.
        /// </summary>
        private ReportListViewItem[] GetSelectedItems()
        {
            ReportListViewItem[] items = new ReportListViewItem[reportListViewControl.SelectedItems.Count];
            for (int i = 0; i < items.Count(); i++)
            {
                items[i] = (ReportListViewItem)reportListViewControl.SelectedItems[i];
            }
            return items;
        }

        /// <summary>
        /// Chooses a template page for single IR images in three tiers: exactly one IR and no
        /// photos; more than one IR and no photos; then any page with at least one IR slot, photos
        /// allowed. Returns -1 when there is no template or no page has an IR slot. For pages [IR2,
        /// IR1, IR1+Photo1], the first tier matches only index 1.
        /// </summary>
        private int GetBestTemplatePageSingleIR()
        {
            List<int> pageIndexes = new List<int>();
            if (templateFile == null)
            {
                return -1; //templateFile null
            }

            int i = 0;
            bool isTemplate = false;
            foreach (WizardClassLibrary.TemplatePage templatePage in templateFile.TemplatePages)
            {
                if (templatePage.GetIRCount() == 1 && templatePage.GetPhotoCount() == 0)
                {
                    isTemplate = true;
                    pageIndexes.Add(i);
                }
                i++;
            }
            if (isTemplate)
            {
                int bestPage = -1;
                // The selected template page is consulted only when a tier matches more than one
                // page.
                if (pageIndexes.Count > 1)
                {
                    foreach (int pageIndex in pageIndexes)
                    {
                        if (pageIndex == selectedTemplatePage)
                        {
                            bestPage = pageIndex;
                            break;
                        }
                    }
                }
                // The first tier falls back to its first match. For the second tier, a match is
                // returned only when the selected template page is among several candidates. A
                // single match, or several without the selected page, falls through to the next tier.
                if (bestPage == -1)
                {
                    bestPage = pageIndexes[0];
                }
                return bestPage;
            }

            pageIndexes.Clear();
            i = 0;
            isTemplate = false;
            foreach (WizardClassLibrary.TemplatePage templatePage in templateFile.TemplatePages)
            {
                if (templatePage.GetIRCount() > 1 && templatePage.GetPhotoCount() == 0)
                {
                    isTemplate = true;
                    pageIndexes.Add(i);
                }
                i++;
            }
            // For pages [IR2, IR3] with selectedTemplatePage 1, this tier returns 1; with
            // selectedTemplatePage 5 it returns nothing and the last tier picks index 0.
            if (isTemplate)
            {
                int bestPage = -1;
                if (pageIndexes.Count > 1)
                {
                    foreach (int pageIndex in pageIndexes)
                    {
                        if (pageIndex == selectedTemplatePage)
                        {
                            bestPage = pageIndex;
                            break;
                        }
                    }
                }
                if (bestPage != -1)
                {
                    return bestPage;
                }
            }


            // This last tier also admits mixed pages that have photo slots.
            i = 0;
            pageIndexes.Clear();
            isTemplate = false;
            foreach (WizardClassLibrary.TemplatePage templatePage in templateFile.TemplatePages)
            {
                if (templatePage.GetIRCount() >= 1)
                {
                    isTemplate = true;
                    pageIndexes.Add(i);
                }
                i++;
            }
            if (isTemplate)
            {
                int bestPage = -1;
                if (pageIndexes.Count > 1)
                {
                    foreach (int pageIndex in pageIndexes)
                    {
                        if (pageIndex == selectedTemplatePage)
                        {
                            bestPage = pageIndex;

                            break;
                        }

                    }
                }
                if (bestPage == -1)
                {
                    bestPage = pageIndexes[0];
                }
                return bestPage;
            }

            return -1;
        }

        /// <summary>
        /// Same tiering as for single IR, but with photo slots. Unlike the IR search's second
        /// tier, every tier falls back to its first match.
        /// </summary>
        private int GetBestTemplatePageSinglePhoto()
        {
            List<int> pageIndexes = new List<int>();

            if (templateFile == null)
            {
                return -1; //templateFile null
            }
            int bestPage;
            int i = 0;
            bool isTemplate = false;
            // For pages [IR1, Photo2, Photo1], the first tier matches only index 2 and returns it.
            foreach (WizardClassLibrary.TemplatePage templatePage in templateFile.TemplatePages)
            {
                if (templatePage.GetPhotoCount() == 1 && templatePage.GetIRCount() == 0)
                {
                    isTemplate = true;
                    pageIndexes.Add(i);
                }
                i++;
            }
            if (isTemplate)
            {
                bestPage = -1;
                if (pageIndexes.Count > 1)
                {
                    foreach (int pageIndex in pageIndexes)
                    {
                        if (pageIndex == selectedTemplatePage)
                        {
                            bestPage = pageIndex;
                            break;
                        }
                    }
                }
                if (bestPage == -1)
                {
                    bestPage = pageIndexes[0];
                }
                return bestPage;
            }

            // Second tier: pages with several photo slots and no IR slots.
            pageIndexes.Clear();
            i = 0;
            isTemplate = false;
            foreach (WizardClassLibrary.TemplatePage templatePage in templateFile.TemplatePages)
            {
                if (templatePage.GetPhotoCount() > 1 && templatePage.GetIRCount() == 0)
                {
                    isTemplate = true;
                    pageIndexes.Add(i);
                }
                i++;
            }
            if (isTemplate)
            {
                bestPage = -1;
                if (pageIndexes.Count > 1)
                {
                    foreach (int pageIndex in pageIndexes)
                    {
                        if (pageIndex == selectedTemplatePage)
                        {
                            bestPage = pageIndex; break;
                        }
                    }
                }
                if (bestPage == -1)
                {
                    bestPage = pageIndexes[0];
                }
                return bestPage;
            }


            // Last tier: any page with at least one photo slot, mixed pages included; -1 follows
            // only when no page has a photo slot.
            pageIndexes.Clear();
            i = 0;
            isTemplate = false;
            foreach (WizardClassLibrary.TemplatePage templatePage in templateFile.TemplatePages)
            {
                if (templatePage.GetPhotoCount() >= 1)
                {
                    isTemplate = true;
                    pageIndexes.Add(i);
                }
                i++;
            }
            if (isTemplate)
            {
                bestPage = -1;
                if (pageIndexes.Count > 1)
                {
                    foreach (int pageIndex in pageIndexes)
                    {
                        if (pageIndex == selectedTemplatePage)
                        {
                            bestPage = pageIndex;
                            break;
                        }

                    }
                }
                if (bestPage == -1)
                {
                    bestPage = pageIndexes[0];
                }
                return bestPage;
            }

            return -1;
        }

        /// <summary>
        /// Chooses a page for IR and photo pairs: first pages with at least one slot of each kind,
        /// then any page with an IR slot, then any page whose photo count is not negative. The
        /// selected template page wins only when a tier matches several pages; otherwise the tier's
        /// first match is returned.
        /// </summary>
        private int GetBestTemplatePageIRAndPhoto()
        {
            List<int> pageIndexes = new List<int>();
            if (templateFile == null)
            {
                return -1; //templateFile null
            }
            int i = 0;
            bool isTemplate = false;
            foreach (WizardClassLibrary.TemplatePage templatePage in templateFile.TemplatePages)
            {
                if (templatePage.GetPhotoCount() >= 1 && templatePage.GetIRCount() >= 1)
                {
                    isTemplate = true;
                    pageIndexes.Add(i);
                }
                i++;
            }
            if (isTemplate)
            {
                int bestPage = -1;
                if (pageIndexes.Count > 1)
                {
                    foreach (int pageIndex in pageIndexes)
                    {
                        if (pageIndex == selectedTemplatePage)
                        {
                            bestPage = pageIndex; break;
                        }
                    }
                }
                if (bestPage == -1)
                {
                    bestPage = pageIndexes[0];
                }
                return bestPage;
            }


            pageIndexes.Clear();
            i = 0;
            isTemplate = false;
            foreach (WizardClassLibrary.TemplatePage templatePage in templateFile.TemplatePages)
            {
                if (templatePage.GetIRCount() >= 1)
                {
                    isTemplate = true;
                    pageIndexes.Add(i);
                }
                i++;
            }
            if (isTemplate)
            {
                int bestPage = -1;
                if (pageIndexes.Count > 1)
                {
                    foreach (int pageIndex in pageIndexes)
                    {
                        if (pageIndex == selectedTemplatePage)
                        {
                            bestPage = pageIndex; break;
                        }
                    }
                }
                if (bestPage == -1)
                {
                    bestPage = pageIndexes[0];
                }
                return bestPage;
            }

            pageIndexes.Clear();
            i = 0;
            isTemplate = false;

            foreach (WizardClassLibrary.TemplatePage templatePage in templateFile.TemplatePages)
            {
                // As long as counts are never negative, every page matches here, so this tier
                // returns selectedTemplatePage when it is a valid index among several pages and
                // page 0 otherwise; -1 then follows only from an empty page list.
                if (templatePage.GetPhotoCount() >= 0)
                {
                    isTemplate = true;
                    pageIndexes.Add(i);
                }
                i++;
            }
            if (isTemplate)
            {
                int bestPage = -1;
                if (pageIndexes.Count > 1)
                {
                    foreach (int pageIndex in pageIndexes)
                    {
                        if (pageIndex == selectedTemplatePage)
                        {
                            bestPage = pageIndex; break;
                        }
                    }
                }
                if (bestPage == -1)
                {
                    bestPage = pageIndexes[0];
                }
                return bestPage;
            }

            return -1;

        }

        /// <summary>
        /// Add a 'custom' page - the page must be structured to 'match' a template page
        /// </summary>
        /// <param name="reportPage">The report page to add</param>
        /// <returns>The report page</returns>
        public ReportListViewItem AddPage(ProReportPage reportPage)
        {
            int initLen = reportListItems.Count;

            // TemplatePageNr is 1-based and is turned into a 0-based template index, so
            // TemplatePageNr 3 uses template page 2.
            ReportListViewItem rlbnew  = new ReportListViewItem(templateFile, (reportPage.TemplatePageNr - 1));
            // The label comes from the current page count plus one, not from lastPageCount;
            // lastPageCount is synced afterwards.
            rlbnew.PageNumber = pageString + (initLen + 1).ToString();

            // Add IR
            int i;
            // Each IR image keeps its list position as its slot. Null entries and missing files
            // are skipped and leave that slot empty, so later images still land on their own
            // slots. Text comments for the slot are cleared before the stored ones are copied in.
            for (i = 0; i < reportPage.IRImages.Count; i++)
            {
                if (reportPage.IRImages[i] == null) continue;
                if (!System.IO.File.Exists(reportPage.IRImages[i].FileName)) continue;

                rlbnew.InsertImage(reportPage.IRImages[i].FileName, i);
                rlbnew.ClearTextComments(i);
                foreach (WizardClassLibrary.TextComment tcmt in reportPage.IRImages[i].TextComments)
                {
                    rlbnew.SetTextComment(tcmt.CommentLabel, tcmt.CommentValue, i);
                }
            }

            // Add no IR (PhotoCam) images
            for (i = 0; i < reportPage.DCImages.Count; i++)
            {
                if ((reportPage.DCImages[i] != null) && (System.IO.File.Exists(reportPage.DCImages[i].FileName)))
                {
                    // Photo slots start after the IR list's length, counting null entries, so with
                    // 2 IR entries the first photo goes into slot 2.
                    rlbnew.InsertImage(reportPage.DCImages[i].FileName, reportPage.IRImages.Count + i);
                }
            }


            // Unlike the automatic Add methods, this path neither sets ISImageAssociated nor calls
            // SetDefaultSelectedItem.
            rlbnew.TextCommentChanged += new ReportListViewItem.TextCommentChangedEventHandler(rlb_TextCommentChanged);
            reportListItems.Add(rlbnew);

            if (initLen != reportListItems.Count)
            {
                if (ItemCountChanged != null)
                    ItemCountChanged(this);
            }

            // Keeps later automatic pages numbered after the pages added here.
            lastPageCount = reportListItems.Count;

            return rlbnew;
        }

        /// <summary>
        /// Re-raises a page's comment change as this control's event, with fresh args carrying the
        /// same page and IR indexes.
        /// </summary>
        private void rlb_TextCommentChanged(object sender, TextCommentChangedEventArgs e)
        {
            if (TextCommentChanged != null)
            {
                TextCommentChanged(this, new TextCommentChangedEventArgs(e.PageIndex, e.IRIndex));
            }
        }

        //BUTTONS
        public void MoveUp()
        {
            // The first page or no selection leaves the list unchanged.
            int oldIndex = SelectedIndex;
            if (oldIndex < 1)
                return;

            // Unsubscribes so that the clear and re-add below run without a refresh per item.
            this.reportListItems.CollectionChanged -= reportListItems_CollectionChanged;

            // Swaps the selected page with the one above it. For [A, B, C] with index 2, the list
            // becomes [A, C, B] and 1 is selected.
            ReportListViewItem rlb = reportListItems[oldIndex];
            reportListItems.RemoveAt(oldIndex);
            reportListItems.Insert(oldIndex - 1, rlb);

            List<ReportListViewItem> tempList = new List<ReportListViewItem>();
            foreach (ReportListViewItem item in reportListItems)
            {
                tempList.Add(item);
            }                                           
            
            // Clearing and re-adding relabels every page 1 to n by position; it also clears the
            // ListBox selection, so the selection is set again at the end.
            reportListItems.Clear();
            for (int i = 0; i < tempList.Count;i++ )
            {
                tempList[i].PageNumber = pageString + (i+1).ToString();
                reportListItems.Add(tempList[i]);
            }

            this.reportListViewControl.SelectedIndex = oldIndex - 1;
        }

        /// <summary>
        /// Mirror of MoveUp; no selection or the last page leaves the list unchanged.
        /// </summary>
        public void MoveDown()
        {
            int oldIndex = SelectedIndex;
            if (oldIndex < 0 || oldIndex >= (reportListItems.Count-1))
                return;

            this.reportListItems.CollectionChanged -= reportListItems_CollectionChanged;

            ReportListViewItem rlb = reportListItems[oldIndex];
            reportListItems.RemoveAt(oldIndex);
            reportListItems.Insert(oldIndex + 1, rlb);

            List<ReportListViewItem> tempList = new List<ReportListViewItem>();
            foreach (ReportListViewItem item in reportListItems)
            {
                tempList.Add(item);
            }

            reportListItems.Clear();
            for (int i = 0; i < tempList.Count; i++)
            {
                tempList[i].PageNumber = pageString + (i + 1).ToString();
                reportListItems.Add(tempList[i]);
            }

            this.reportListViewControl.SelectedIndex = oldIndex + 1;
        }

        /// <summary>
        /// Removes the page at index, which the caller must supply within range. It then rebuilds
        /// the collection so labels run 1 to n again, and syncs lastPageCount so the next automatic
        /// page continues from there.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.reportListItems.CollectionChanged -= reportListItems_CollectionChanged;

            reportListItems.RemoveAt(index);

            List<ReportListViewItem> tempList = new List<ReportListViewItem>();
            foreach (ReportListViewItem item in reportListItems)
            {
                tempList.Add(item);
            }

            reportListItems.Clear();
            for (int i = 0; i < tempList.Count; i++)
            {
                tempList[i].PageNumber = pageString + (i + 1).ToString();
                reportListItems.Add(tempList[i]);
            }
            lastPageCount = reportListItems.Count;

            // Selects the same position; DeleteCommand_Executed then clamps it to the last
            // remaining page.
            this.reportListViewControl.SelectedIndex = index;
        }


        /// <summary>
        /// Selects the first page only when the list holds exactly one item.
        /// </summary>
        private void SetDefaultSelectedItem()
        {
            if (this.reportListViewControl.Items.Count == 1)
            {
                this.reportListViewControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Finds the image slot the user selected on a page. It takes the page's container from the
        /// ListBox, its ContentPresenter, and the lbImageList element named in its DataTemplate; it
        /// returns that list's selected image, or slot 0 when none is selected.
        /// </summary>
        public ImageDropTarget GetSelectedIRImage(ReportListViewItem rli)
        {
            ListBoxItem lbi = reportListViewControl.ItemContainerGenerator.ContainerFromItem(rli) as ListBoxItem;
            ContentPresenter cp = lbi.FindVisualChild<ContentPresenter>();
            DataTemplate dt = cp.ContentTemplate;
            ListBox lb = dt.FindName("lbImageList", cp) as ListBox;
            ImageDropTarget img = (ImageDropTarget)lb.SelectedItem;
            if (img != null)
            {
                return img;
            }
            return rli.ImageList[0];
        }

        /// <summary>
        /// True only for exactly one selected page. A page with one IR slot checks slot 0; a page
        /// with several checks the highlighted IR slot when there is one. In both cases the file
        /// must exist.
        /// </summary>
        public bool HasVoiceComment()
        {
            if (SelectedItems.Count() > 0)
            {
                ReportListViewItem item = SelectedItems[0];
                ImageHelper imgHelper = new ImageHelper();
               
                if (SelectedItems.Count() != 1)
                {
                    return false;
                }

                if (item.IRCount == 1 && System.IO.File.Exists(item.ImageList[0].FileName))
                {
                    return imgHelper.HasVoiceComment(item.ImageList[0].FileName);
                }
                else if (item.IRCount > 1 && (item.HightlightIR >= 0) && System.IO.File.Exists(item.ImageList[item.HightlightIR].FileName))
                {
                    return imgHelper.HasVoiceComment(item.ImageList[item.HightlightIR].FileName);
                }
            }
            return false;
        }

        WindowInteropHelper windowHandle;

        /// <summary>
        /// The Windows multimedia notify message; WndProc watches for it to learn that playback
        /// ended.
        /// </summary>
        const int MM_MCINOTIFY = 0x3B9;

        /// <summary>
        /// Hooks the owning window's message handling so the end-of-playback message reaches
        /// WndProc. It then opens the selected image through the SDK, treating 0 from Open as
        /// success, and plays it with this window as owner. Exceptions are ignored, and the current
        /// isPlaying value is returned.
        /// </summary>
        public bool PlayVoiceComment()
        {
            windowHandle = new WindowInteropHelper(Window.GetWindow(this));
            HwndSource source = HwndSource.FromHwnd(windowHandle.Handle);
            source.AddHook(new HwndSourceHook(WndProc));

            if (SelectedItems.Count() == 1)
            {
                ReportListViewItem item = SelectedItems[0];
                ImageDropTarget imgDropTarget = GetSelectedIRImage(item);
                if (imgDropTarget.FileName.Length > 0)
                {
                    try
                    {
                        if (IrSdkImage.Open(imgDropTarget.FileName) == 0)
                        {
                            // sound is the same SDK object that just opened the file, so Play uses
                            // that file.
                            sound = IrSdk;
                            sound.OwnerHwnd = windowHandle.Handle.ToInt32();
                            sound.Play();

                            isPlaying = true;
                            isPaused = false;
                        }
                    }
                    catch
                    {
                    }
                }

            }
            return isPlaying;
        }

        /// <summary>
        /// Null until a play succeeds; until then Resume, Pause and Stop throw inside their try
        /// blocks and leave the flags unchanged.
        /// </summary>
        private ISound sound;

        public bool ResumeVoiceComment()
        {
            try
            {
                sound.Resume();
                isPlaying = true;
                isPaused = false;
            }
            catch
            {
            }
            return isPlaying;
        }

        public void PauseVoiceComment()
        {
            try
            {
                sound.Pause();

                isPlaying = false;
                isPaused = true;
            }
            catch
            {
            }

        }

        public void StopVoiceComment()
        {
            try
            {
                sound.Stop();

                isPlaying = false;
                isPaused = false;
            }
            catch
            {
                  
            }
        }

        /// <summary>
        /// Playing is (true, false), paused is (false, true) and stopped is (false, false).
        /// </summary>
        private bool isPlaying;
        private bool isPaused;

        /// <summary>
        /// Does not set handled and returns zero, so the window still processes every message,
        /// including this one.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == MM_MCINOTIFY)
            {
                VoiceFinishedPlaying();
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Resets both flags to stopped and raises VoiceCommentFinished.
        /// </summary>
        public void VoiceFinishedPlaying()
        {
            isPlaying = false;
            isPaused = false;
            if (VoiceCommentFinished != null)
            {
                VoiceCommentFinished(this);
            }
        }

        private IImage IrSdkImage;
        /// <summary>
        /// The inner image list on which the user last selected an image; clearing it when another
        /// page's list is used keeps one image highlighted across all pages.
        /// </summary>
        ListBox selectedListBox;

        /// <summary>
        /// Clears the old inner list's selection when a different one is used. With one page
        /// selected, it moves the outer selection to the page holding the clicked list. Selecting a
        /// photo slot clears the selection, so HightlightIR only holds an IR slot index or -1. Any
        /// playing voice comment stops.
        /// </summary>
        private void lbImageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.selectedListBox != null && this.selectedListBox != ((ListBox)sender))
            {
                this.selectedListBox.SelectedIndex = -1;
            }
            if (this.reportListViewControl.SelectedItems.Count == 1 && reportListItems.Count > 0)
            {
                this.selectedListBox = (ListBox)sender;
                ListBoxItem lbItem = (ListBoxItem)(FindVisualParent<ListBoxItem>(this.selectedListBox));
                this.reportListViewControl.UnselectAll();
                lbItem.IsSelected = true;
                if (this.reportListViewControl.SelectedItems.Count > 0)
                {
                    ReportListViewItem rlbi = this.reportListViewControl.SelectedItems[0] as ReportListViewItem;
                    if (selectedListBox.SelectedIndex >= 0 && rlbi.ImageList[this.selectedListBox.SelectedIndex].ImageType == ImageTypes.Photo)
                    {
                        this.selectedListBox.SelectedIndex = -1;
                    }
                    rlbi.HightlightIR = this.selectedListBox.SelectedIndex;
                    if (rlbi != null)
                        StopVoiceComment();
                }
            }
        }

        /// <summary>
        /// Walks up the visual tree and returns the first ancestor of type T, or null when there is
        /// none.
        /// </summary>
        DependencyObject FindVisualParent<T>(DependencyObject control)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(control);

            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent;
        }

        /// <summary>
        /// Marking the drop handled stops it from bubbling to the outer list's Drop handler, so a
        /// file dropped on a slot does not also become new pages.
        /// </summary>
        private void lbImageList_Drop(object sender, DragEventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this);
            }
            e.Handled = true;
        }
    }
}
