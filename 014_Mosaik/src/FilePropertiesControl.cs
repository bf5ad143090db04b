/*
 * Shows four file properties as caption/value label pairs in a two-column table, colours and fonts
 * them from the stylesheet, and draws gray cell borders by custom painting. Callers push text in
 * through write-only properties, and ClearInformation blanks only the value column. The
 * constructor has to run InitializeComponent before any setter or styling, because those touch
 * labels that it creates.
 */
namespace Mosaik
{
    using System.Windows.Forms;

    using ValvobexThemes;
    using System.Drawing;

    public partial class FilePropertiesControl : UserControl
    {
        /// <summary>
        /// Value setters have no getters, so the shown text cannot be read back through this
        /// control.
        /// </summary>
        public string FileName { set { _fileNameValue.Text = value; } }

        public string CreatedDate { set { _createdValue.Text = value; } }

        public string LastModifiedDate { set { _modifiedValue.Text = value; } }

        public string FileSize { set { _sizeValue.Text = value; } }

        /// <summary>
        /// Caption setters replace the designer's default left-column text, such as "Filename".
        /// </summary>
        public string FileNameLabel { set { _filenameLabel.Text = value; } }

        public string CreatedDateLabel { set { _createdLabel.Text = value; } }

        public string LastModifiedDateLabel { set { _modifiedLabel.Text = value; } }

        public string FileSizeLabel { set { _sizeLabel.Text = value; } }

        public FilePropertiesControl()
        {
            this.InitializeComponent();
            // Wipes the designer placeholder text so the value column stays empty until a file is
            // assigned.
            this.FileName = string.Empty;
            this.CreatedDate = string.Empty;
            this.LastModifiedDate = string.Empty;
            this.FileSize = string.Empty;
            // Runs after the labels are added to tableLayoutPanel, since it styles whatever
            // children the panel holds at that moment.
            ApplyStyles();
        }

        /// <summary>
        /// Captions are left unchanged; only the four value labels are emptied.
        /// </summary>
        public void ClearInformation()
        {
            this._fileNameValue.Text = string.Empty;
            this._createdValue.Text = string.Empty;
            this._modifiedValue.Text = string.Empty;
            this._sizeValue.Text = string.Empty;
        }

        private void ApplyStyles()
        {
            // Apply background color
            Color backColor = ParseStylesheet.GetColor("RightPanelBackground1", "Analyse", "RightPanel", "Background");
            tableLayoutPanel.BackColor = backColor;

            // Apply fonts
            Color fontColor = backColor;
            // fontColor starts as the background colour and is passed by ref, so whatever
            // GetFontStyle leaves in it becomes every label's ForeColor.
            Font isothermFont = ParseStylesheet.GetFontStyle("LabelStyle", "Analyse", "RightPanel", "Label", ref fontColor);
            foreach (Control control in tableLayoutPanel.Controls)
            {
                // Only LabelX children are restyled, and all of them share the same Font instance.
                if (control is DevComponents.DotNetBar.LabelX)
                {
                    DevComponents.DotNetBar.LabelX label = control as DevComponents.DotNetBar.LabelX;
                    label.Font = isothermFont;
                    label.ForeColor = fontColor;
                }
            }
        }

        private void tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Cells without a control get no border.
            Control control = tableLayoutPanel.GetControlFromPosition(e.Column, e.Row);

            if (control != null)
            {
                // Get the graphics context
                Graphics g = e.Graphics;

                // DrawRectangle puts the bottom edge at Y+Height, one pixel below the cell, so the
                // last row uses Height-1 to keep its bottom line inside. For example, a cell at
                // Y=66 with Height 25 draws its bottom edge at 90 instead of 91.
                if (e.Row == tableLayoutPanel.RowCount - 1)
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
                        // X-1 moves each left edge one pixel left, and right-column rectangles are
                        // widened by two pixels here, or by one in the last row.
                        g.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width + 2, e.CellBounds.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer's components container only on an explicit dispose, then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
