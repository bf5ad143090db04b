/*
 * One serializable object on a template page, typed as IR or Photo, together with the text
 * comments found for it in the template.
 */
using System;
using System.Collections.Generic;

namespace WizardClassLibrary
{
    [Serializable]
    public class TemplatePageObject
    {
        public enum TemplatePageObjectType {IR, Photo}

        private TemplatePageObjectType objectType;

        public TemplatePageObjectType ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        private List<TextComment> textComments = new List<TextComment>();

        public List<TextComment> TextCommentsInTemplate
        {
            get { return textComments; }
            set { textComments = value; }
        }

    }
}
