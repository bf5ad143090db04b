/*
 * Serializable record of one IR image: a file name, a sketch value and a list of text comments,
 * each behind a plain property.
 */
using System;
using System.Collections.Generic;
using WizardClassLibrary;

namespace WizardClassLibrary
{
    [Serializable]
    public class ProIRImage
    {
        private string filename;
        private List<TextComment> textComments = new List<TextComment>();
        /// <summary>
        /// Starts at 1, unlike the photo record's default of 0.
        /// </summary>
        private int hasSketch = 1;

        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }

        public int Sketch
        {
            get { return hasSketch; }
            set { hasSketch = value; }
        }

        public List<TextComment> TextComments
        {
            get { return textComments; }
            set { textComments = value; }
        }
    }
}
