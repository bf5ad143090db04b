/*
 * Event data carrying a saved file's name, fixed at construction and exposed read-only.
 */
using System;

namespace Mosaik
{
    public class FileSavedEventArgs : EventArgs
    {
        private readonly string _fileName;
        public FileSavedEventArgs( string fileName)
        {
            _fileName = fileName;
        }
        public string FileName
        {
            get { return _fileName; }
        }
    }
}
