/*
 * Shows a file's name, creation date, modification date and size in a two-column grid of caption
 * and value labels, set through write-only string properties that take ready-made text with no
 * formatting. The constructor builds the grid, blanks the values and applies the theme
 * stylesheet's background, font and text colour. Only after that does it attach the CellPaint
 * handler that outlines each occupied cell in gray.
 */
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace BradaNo
{
    public partial class FilePropertiesControl : UserControl
    {
        /// <summary>
        /// Setter only: text goes straight to the value label and cannot be read back through this
        /// control.
        /// </summary>
        public string FileName
        {
            set { this._fileNameValue.Text = value; }
        }

        public string CreatedDate
        {
            set { this._createdValue.Text = value; }
        }

        public string LastModifiedDate
        {
            set { this._modifiedValue.Text = value; }
        }

        public string FileSize
        {
            set { this._sizeValue.Text = value; }
        }

        /// <summary>
        /// Caption setters for the left column, separate from the value setters above.
        /// </summary>
        public string FileNameLabel
        {
            set { this._filenameLabel.Text = value; }
        }

        public string CreatedDateLabel
        {
            set { this._createdLabel.Text = value; }
        }

        public string LastModifiedDateLabel
        {
            set { this._modifiedLabel.Text = value; }
        }

        public string FileSizeLabel
        {
            set { this._sizeLabel.Text = value; }
        }

        public FilePropertiesControl()
        {
            InitializeComponent();
            // Replaces the placeholder texts from the layout, which repeat the caption words, so
            // the value column starts empty.
            this.FileName = string.Empty;
            this.CreatedDate = string.Empty;
            this.LastModifiedDate = string.Empty;
            this.FileSize = string.Empty;
            // Overrides the transparent background the layout code gives the table.
            ApplyStyles();

            // The handler is attached here rather than in the layout code, and it reads
            // _tableLayoutPanel directly instead of using the sender.
            this._tableLayoutPanel.CellPaint += new TableLayoutCellPaintEventHandler(_tableLayoutPanel_CellPaint);
        }

        private void _tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Paint the borders.
            Control c = this._tableLayoutPanel.GetControlFromPosition(e.Column, e.Row);
            // Only cells that hold a control get a border.
            if (c != null)
            {
                Graphics g = e.Graphics;
                // With RowCount 4, row 3 is the last. Its 20-pixel cells are drawn with height 19,
                // because DrawRectangle adds one pixel, so the bottom edge stays inside the cell.
                // Column 1 boxes are drawn one or two pixels wider than column 0's.
                if (e.Row == this._tableLayoutPanel.RowCount - 1) /*last row*/
                {
                    if (e.Column == 0)
                    {
                        g.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width, e.CellBounds.Height - 1);
                    }
                    else
                    {
                        g.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width + 1, e.CellBounds.Height - 1);
                    }
                }
                else
                {
                    if (e.Column == 0)
                    {
                        g.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width, e.CellBounds.Height);
                    }
                    else
                    {
                        g.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width + 2, e.CellBounds.Height);
                    }
                } 
            }
           
        }

        private void ApplyStyles()
        {
            // backgrounds
            Color labelColor = ValvobexThemes.ParseStylesheet.GetColor("RightPanelBackground1", "Organise", "RightPanel", "Background");
            this._tableLayoutPanel.BackColor = labelColor;

            //labels
            System.Drawing.Font labelFont = ValvobexThemes.ParseStylesheet.GetFontStyle("LabelStyle", "Organise", "RightPanel", "Label", ref labelColor);

            // Every child of the table is cast to LabelX, so adding a control of another type
            // makes this loop throw InvalidCastException. labelColor here is the value left by the
            // ref argument to GetFontStyle.
            foreach (LabelX miscLabel in this._tableLayoutPanel.Controls)
            {
                miscLabel.Font = labelFont;
                miscLabel.ForeColor = labelColor;   
            }
        }
    }
}
