/*
 * One serializable template page: its page number and the IR and photo objects found on it, with a
 * counter for each object type.
 */
using System;
using System.Collections.Generic;

namespace WizardClassLibrary
{
    [Serializable]
    public class TemplatePage
    {
        private List<TemplatePageObject> templatePageObjects = new List<TemplatePageObject>();

        public List<TemplatePageObject> TemplatePageObjects
        {
            get { return templatePageObjects; }
            set { templatePageObjects = value; }
        }

        private int pageNo;

        public int PageNo
        {
            get { return pageNo; }
            set { pageNo = value; }
        }

        /// <summary>
        /// Counts objects whose type is IR; TemplateFile treats a page as an IR page when this is
        /// above zero.
        /// </summary>
        public int GetIRCount()
        {
            int count = 0;
            foreach (TemplatePageObject pageObject in templatePageObjects)
            {
                if (pageObject.ObjectType == TemplatePageObject.TemplatePageObjectType.IR)
                    ++count;
            }
            return count;
        }

        /// <summary>
        /// Same linear count for Photo objects; each call walks the whole list.
        /// </summary>
        public int GetPhotoCount()
        {
            int count = 0;
            foreach (TemplatePageObject pageObject in templatePageObjects)
            {
                if (pageObject.ObjectType == TemplatePageObject.TemplatePageObjectType.Photo)
                    ++count;
            }
            return count;
        }
    }
}
