/*
 * Serializable record of one photo: a file name and an integer sketch value, which starts at 0,
 * each behind a plain property.
 */
using System;
using WizardClassLibrary;

namespace WizardClassLibrary
{
    [Serializable]
    public class ProDCImage
    {
        private string filename;
        private int hasSketch;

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
    }
}
