/*
 * Serializable record of one report page: a template page number plus lists of IR images and
 * photos, each behind a plain property.
 */
using System;
using System.Collections.Generic;
using WizardClassLibrary;

namespace WizardClassLibrary
{
    [Serializable]
    public class ProReportPage
    {
        private int templatePageNumber;
        /// <summary>
        /// Both lists start empty, so a new page can take images without any setup.
        /// </summary>
        private List<ProIRImage> iRImages = new List<ProIRImage>();
        private List<ProDCImage> photos = new List<ProDCImage>();

        public int TemplatePageNr
        {
            get { return templatePageNumber; }
            set { templatePageNumber = value; }
        }

        public List<ProIRImage> IRImages
        {
            get { return iRImages; }
            set { iRImages = value; }
        }

        public List<ProDCImage> DCImages
        {
            get { return photos; }
            set { photos = value; }
        }
    }
}
