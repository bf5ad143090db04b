/*
 * Binding item for one template file; ThumbNail is an alias of ImageTemplate, and selection reads
 * TemplateFilePath to load previews.
 */
using System.Windows.Controls;
using System.Windows;

namespace NewReport.Objects
{
    public class ImageTemplateItem
    {
        public string FileName { get; set; }
        public System.Windows.Controls.Image ImageTemplate { get; set; }
        public System.Windows.Controls.Image ThumbNail
        {
            get { return ImageTemplate; }
            set { ImageTemplate = value; }
        }
        public string TemplateFilePath { get; set; }
    }
}
