namespace RapidReportCreator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using WizardClassLibrary;
    using static WizardClassLibrary.ImageAssociator;

    /// <summary>
    /// Builds a ProReport from image files and a template. GetTemplateInfo must run first: it
    /// creates m_report and sets the slot counts that the Add methods divide by.
    /// </summary>
    class ReportCreator
    {
        #region Member variables
        private TemplateFiles m_templateFiles = new TemplateFiles();
        private int m_numIROnPage;
        private int m_numPhotoOnPage;

        private int m_useTemplatePage;
        private ProReport m_report;

        public bool IgnoreImageAssociation = false;
        #endregion

        #region Properties

        /// <summary>
        /// Get template info
        /// </summary>
        public bool GetTemplateInfo(List<string> fileNames, string template, int pageNo)
        {
            // Get some template infos
            bool exists;
            // When exists is false, Word is restarted with the add-in registered and tf is
            // fetched again. A null tf returns false with no report built.
            TemplateFile tf = m_templateFiles.GetTemplateInfo(template, out exists, null);

            if (exists == false)
            {
                // Kill the winword and start again.
                WordApp.KillWordApp();

                // Get Word version.
                Microsoft.Win32.RegistryKey win32Key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"Word.Application\CurVer");
                // The CurVer default value looks like "Word.Application.12"; the third
                // dot-separated part, 12, is taken as the major version.
                int wordVersion = Convert.ToInt32(win32Key.GetValue("").ToString().Split('.')[2]);
                string applicationDataFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

                // Check the value of pathToValvobexWordAddin if it is .NET dll or COM dll
                string pathToValvobexWordAddin;
                if (wordVersion > 11)
                {
                    // If Word version is 2007 or higher (union value = 12)
                    pathToValvobexWordAddin = applicationDataFolder + @"\VALVOBEX Systems\VALVOBEX Word Reporting\bin\WordAddin_O2k7.dll";
                }
                else
                {
                    pathToValvobexWordAddin = applicationDataFolder + @"\VALVOBEX Systems\VALVOBEX Reporter 9.0\WordAddin\WordAddin.dll";
                }

                // Registration runs before StartApp so the restarted Word instance sees the
                // add-in.
                CheckAndRegisterWordAddin(pathToValvobexWordAddin);
                WordApp.StartApp();
                tf = m_templateFiles.GetTemplateInfo(template, out exists, null);
            }

            if (tf != null)
            {
                // Prepare for report creation!
                m_report = new ProReport();
                m_report.Template = template;

                // pageNo is 1-based; 0 or less picks the template's first IR page instead.
                if (pageNo > 0)
                {
                    m_useTemplatePage = pageNo;
                }
                else
                {
                    m_useTemplatePage = tf.GetFirstIRPage();
                }

                // 0 means no IR page was found; the caller gets false and m_report has no pages.
                if (m_useTemplatePage == 0) return false;

                // Page numbers are 1-based and the list is 0-based: page 3 is TemplatePages[2].
                TemplatePage templatePage = tf.TemplatePages[m_useTemplatePage - 1];
                m_numIROnPage = templatePage.GetIRCount();
                m_numPhotoOnPage = templatePage.GetPhotoCount();

                if (IgnoreImageAssociation)
                {
                    this.AddSequencedImages(fileNames);
                }
                else
                {
                    AddImages(fileNames);
                }
                

                // Populate the intro pages until we find a page that contains IR images
                // all following are summary pages
                bool aSummaryPage = false;
                // Pages without IR images before the first IR page become intro pages, and those
                // after it become summary pages. IR pages themselves are listed in neither.
                foreach (TemplatePage tp in tf.Pages())
                {
                    if (tp.GetIRCount() == 0)
                    {
                        if (aSummaryPage)
                            m_report.SummaryPageNumbers.Add(tp.PageNo);
                        else
                            m_report.IntroPageNumbers.Add(tp.PageNo);
                    }
                    else
                    {
                        aSummaryPage = true;
                    }
                }
            }

            return tf != null;
        }

        /// <summary>
        /// Create Word report
        /// </summary>
        public void CreateReport()
        {
            // invalidLicense is filled by CreateReport but not read here.
            bool invalidLicense;

            // Serialize the structure to an XML string so we can send it
            // to the COM client
            string xmlString = Serializer.WritePro(m_report);

            // Create the report
            WordApp.CreateReport(xmlString, out invalidLicense, null);
        }

        /// <summary>
        /// Runs regsvr32 with /s so no dialog appears, and blocks until it exits. The exit code is
        /// not read.
        /// </summary>
        public void CheckAndRegisterWordAddin(string dllPath)
        {
            try
            {
                // Create argument
                string arguments = "/s \"" + dllPath + "\"";

                // Create process
                System.Diagnostics.Process regsvr32Process = new System.Diagnostics.Process();

                // Register Word Addin
                regsvr32Process.StartInfo.FileName = "regsvr32.exe";
                regsvr32Process.StartInfo.Arguments = arguments;
                regsvr32Process.StartInfo.UseShellExecute = false;
                regsvr32Process.StartInfo.CreateNoWindow = true;
                regsvr32Process.StartInfo.RedirectStandardOutput = true;
                regsvr32Process.Start();
                regsvr32Process.WaitForExit();
                regsvr32Process.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Keeps the sequence order instead of grouping by kind. Each page is filled from a run of
        /// consecutive entries of the same kind.
        /// </summary>
        public void AddSequencedImages(List<string> fileNames)
        {

            ImageAssociator associator = new ImageAssociator(fileNames.ToArray(), true, this.IgnoreImageAssociation);
            var images = associator.SequencedImagesList;

            List<string> singleIrSeqOnly = new List<string>();
            List<string> singleDcSeqOnly = new List<string>();

            if (this.m_numPhotoOnPage == 0)
            {
                // No photos allowed on the template page, put IRs only on the page
                foreach (var ai in images.Where((i) => i.irImage != null))
                {
                    singleIrSeqOnly.Add(ai.irImage);
                }
                this.AddIrOnly(singleIrSeqOnly);
                return;
            }

            if (this.m_numIROnPage == 0)
            {
                // No IRs allowed on the page, put photos only on the page
                foreach (var ai in images.Where((i) => i.photoImage != null))
                {
                    singleDcSeqOnly.Add(ai.photoImage);
                }
                this.AddPhotoOnly(singleDcSeqOnly);
                return;
            }

            #region Process the image list sequence by sequence
            // Looks at a window of m_numIROnPage entries. A uniform window fills one page and
            // advances by the full window. A mixed window places only its first entry on a page of
            // its own and advances by 1. With 2 slots, [pair, IR, IR] gives a pair page, then one
            // IR page holding both IRs. The last window may be shorter than the slot count.
            for (int index = 0; index < images.Count; )
            {
                var img = images.Skip(index).Take(m_numIROnPage).ToList();
                if (img.All((k) => k.irImage != null && k.photoImage != null))
                {
                    // If all sequenced images have both ir and visible images,
                    // add them to the IR-DC collection, jump ahead
                    this.AddIRPhoto(img);
                    index += m_numIROnPage;
                    continue;
                }
                if (img.All((k) => k.irImage != null && k.photoImage == null))
                {
                    // If all sequenced images only have IR images., 
                    // add them to the IR only collection, jump ahead
                    this.AddIrOnly(img.Select((k) => k.irImage).ToList());
                    index += m_numIROnPage;
                    continue;
                }
                if (img.All((k) => k.irImage == null && k.photoImage != null))
                {
                    // If all sequenced images only have visible images.,
                    // add them to the Photo only collection, jump ahead
                    this.AddPhotoOnly(img.Select((k) => k.photoImage).ToList());
                    index += m_numIROnPage;
                    continue;
                }
                //Otherwise, it's a mixed set, add one by one.
                if (img.First().irImage != null && img.First().photoImage != null)
                {
                    AddIRPhoto(new List<AssociatedImages> { img.First() });
                    index += 1;
                    continue;
                }
                if (img.First().irImage != null)
                {
                    this.AddIrOnly(new List<string> { img.First().irImage });
                    index += 1;
                    continue;
                }
                if (img.First().photoImage != null)
                {
                    this.AddPhotoOnly(new List<string> { img.First().photoImage });
                    index += 1;
                    continue;
                }

            }
            #endregion
        }

        /// <summary>
        /// Associate images
        /// </summary>
        public void AddImages(List<string> fileNames)
        {
            // Pairs go first, then unpaired IR images, then unpaired photos. Each group starts on
            // a new page.
            ImageAssociator associator = new ImageAssociator(fileNames.ToArray(), true, this.IgnoreImageAssociation);
            var images = associator.AssociatedImagesList;
            var singleIrImages = associator.SingleIrImagesList;
            var singlePhotoImages = associator.SinglePhotoImagesList;

            if (m_numPhotoOnPage == 0)
            {
                // No photos allowed on the template page,
                // put IRs only on the page
                foreach (AssociatedImages associatedImages in images)
                {
                    // With no photo slots, paired IR images are appended after the unpaired ones
                    // and their photos are left out.
                    singleIrImages.Add(associatedImages.irImage);

                }
                AddIrOnly(singleIrImages);
                return;
            }
            else if (m_numIROnPage == 0)
            {
                // No IRs allowed on the page, put photos only
                // on the page
                foreach (AssociatedImages associatedImages in images)
                {
                    // With no IR slots, paired photos are appended after the unpaired ones and
                    // their IR images are left out.
                    singlePhotoImages.Add(associatedImages.photoImage);

                }
                AddPhotoOnly(singlePhotoImages);
                return;
            }

            // The IR enabled template contains IR and photos
            AddIRPhoto(images);
            AddIrOnly(singleIrImages);
            AddPhotoOnly(singlePhotoImages);
        }
		
        /// <summary>
        /// Add IR images only
        /// </summary>
        private void AddIrOnly(List<string> singleIrImages)
        {
            // Divide the images into pages
            int numPages = (int) Math.Ceiling((double)(singleIrImages.Count) / m_numIROnPage);
            // Pages = ceiling(count / slots). With 5 images and 2 slots this gives 3 pages, and
            // the last page has one empty slot. An empty list adds no pages.
            int i = 0;
            for (int p = 0; p < numPages; p++)
            {
                // Create the report page
                ProReportPage reportPage = new ProReportPage();
                // Every generated page reuses the same template page.
                reportPage.TemplatePageNr = m_useTemplatePage;
                for (int j = 0; j < m_numIROnPage; j++)
                {
                    // Check we have enough IR images, otherwise leave the
                    // slot empty.
                    if (i < singleIrImages.Count)
                    {
                        // Add IR image
                        ProIRImage ir = new ProIRImage();
                        ir.FileName = singleIrImages[i];
                        reportPage.IRImages.Add(ir);
                    }
                    i++;
                }
                m_report.ReportPages.Add(reportPage);
            }
        }
	
        /// <summary>
        /// Add DC image only
        /// </summary>
        private void AddPhotoOnly(List<string> singlePhotos)
        {
            // Divide the images into pages
            int numPages = (int) Math.Ceiling((double)(singlePhotos.Count) / m_numPhotoOnPage);
            int i = 0;
            for (int p = 0; p < numPages; p++)
            {
                // Create the report page
                ProReportPage reportPage = new ProReportPage();
                reportPage.TemplatePageNr = m_useTemplatePage;

                for (int j = 0; j < m_numPhotoOnPage; j++)
                {
                    // Check we have enough photos, otherwise leave the
                    // slot empty.
                    if (i < singlePhotos.Count)
                    {
                        // Add photo
                        ProDCImage vis = new ProDCImage();
                        vis.FileName = singlePhotos[i];
                        reportPage.DCImages.Add(vis);
                    }
                    i++;
                }
                m_report.ReportPages.Add(reportPage);
            }
        }

        /// <summary>
        /// Add IR and photo pairs
        /// </summary>
        private void AddIRPhoto(List<AssociatedImages> associatedImagesList)
        {
            // Divide the images into pages
            int numPages = (int) Math.Ceiling((double)(associatedImagesList.Count) / m_numIROnPage);
            // Pages are counted by IR slots. Each pair adds one IR and one photo at the same
            // index, so IRImages and DCImages stay aligned slot by slot.
            int i = 0;
            for (int p = 0; p < numPages; p++)
            {
                // Create the report page
                ProReportPage reportPage = new ProReportPage();
                reportPage.TemplatePageNr = m_useTemplatePage;
                
                for (int j = 0; j < m_numIROnPage; j++)
                {
                    if (i < associatedImagesList.Count)
                    {
                        // Add IR image and photo
                        ProIRImage ir = new ProIRImage();
                        ProDCImage vis = new ProDCImage();
                        ir.FileName = associatedImagesList[i].irImage;
                        vis.FileName = associatedImagesList[i].photoImage;
                        reportPage.IRImages.Add(ir);
                        reportPage.DCImages.Add(vis);
                    }
                    i++;
                }
                m_report.ReportPages.Add(reportPage);
            }
        }
        #endregion

    }
}
