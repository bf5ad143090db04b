/*
 * A panel in theme colours holding one word-wrapping label that fills it; Description reads and
 * writes that label's text.
 */
namespace BradaNo
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using ValvobexThemes;

    /// <summary>
    /// UserControl that shows the description stored in an image.
    /// </summary>
    public class ImageDescriptionControl : UserControl
    {
        private readonly LabelX _description = new LabelX { Dock = DockStyle.Fill, WordWrap = true, TextAlign = ContentAlignment.TopLeft };

        public ImageDescriptionControl()
        {
            Color color = ParseStylesheet.GetColor("RightPanelBackground1", "Organise", "RightPanel", "Background");
            BackColor = color;
            // The colour goes in as the background colour, and whatever GetFontStyle leaves in it
            // by ref becomes the label's text colour.
            _description.Font = ParseStylesheet.GetFontStyle("LabelStyle", "Organise", "RightPanel", "Label", ref color);
            _description.ForeColor = color;
            Controls.Add(_description);
        }

        public string Description
        {
            get { return _description.Text; }
            set { _description.Text = value; }
        }
    }
}
