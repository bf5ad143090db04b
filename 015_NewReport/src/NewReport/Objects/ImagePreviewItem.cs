/*
 * Binding item for one page thumbnail: FillPreviewTemplateListView sets the page label and WPF
 * image, and ThumbNail simply wraps _thumbNail.
 */
using System.Windows.Controls;
using System.Windows;

namespace NewReport.Objects
{
    public class ImagePreviewItem
    {
        public string PageNumber { get; set; }
        public System.Windows.Controls.Image _thumbNail { get; set; }
        public System.Windows.Controls.Image ThumbNail
        {
            get { return _thumbNail; }
            set { _thumbNail = value; }
        }

        public ImagePreviewItem()
        {
        }
    }

}
