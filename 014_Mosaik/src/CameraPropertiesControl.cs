/*
 * Shows a camera's filter, lens, model and serial number as caption/value label pairs in a
 * two-column table built by the designer part. Callers push text through write-only properties and
 * can rename the captions. The constructor blanks the values and then applies stylesheet colors
 * and fonts. A cell-paint handler draws a gray border around each occupied cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ValvobexThemes;

namespace Mosaik
{
    public partial class CameraPropertiesControl : UserControl
    {
        public CameraPropertiesControl()
        {
            InitializeComponent();

            // Replaces the designer's "x" text so no value shows until a caller sets one.
            Filter = String.Empty;
            Lens = String.Empty;
            Model = String.Empty;
            SerialNumber = String.Empty;

            ApplyStyles();

        }

        /// <summary>
        /// Write-only: the value cannot be read back from the control.
        /// </summary>
        public string Filter {
            set { _filterValue.Text = value; }
        }

        public string Lens {
            set { _lensValue.Text = value; }
        }

        public string Model {
            set { _modelValue.Text = value; }
        }

        public string SerialNumber {
            set { _serialValue.Text = value; }
        }

        public string FilterLabel
        {
            set { _filterLabel.Text = value; }
        }

        public string LensLabel
        {
            set { _lensLabel.Text = value; }
        }

        public string ModelLabel
        {
            set { _modelLabel.Text = value; }
        }

        public string SerialNumberLabel
        {
            set { _serialLabel.Text = value; }
        }

        public void ClearInformation() {
            _filterValue.Text = String.Empty;
            _lensValue.Text = String.Empty;
            _modelValue.Text = String.Empty;
            _serialValue.Text = String.Empty;
        }

        private void ApplyStyles() {
            // The same color is passed by ref to GetFontStyle. Whatever it holds afterwards
            // becomes the fore color of every label.
            var textColor = ParseStylesheet.GetColor("RightPanelBackground1", "Analyse", "RightPanel", "Background");
            tableLayoutPanel.BackColor = textColor;

            var labelFont = ParseStylesheet.GetFontStyle("LabelStyle", "Analyse", "RightPanel", "Label", ref textColor);

            // Only direct children of the table are styled, which covers all eight LabelX
            // controls.
            foreach (Control ctrl in tableLayoutPanel.Controls) {
                if (ctrl is LabelX){
                    var labelX = ctrl as LabelX;
                    labelX.Font = labelFont;
                    labelX.ForeColor = textColor;
                }
            }
        }

        private void tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Empty cells return null and get no border.
            var ctrl = tableLayoutPanel.GetControlFromPosition(e.Column, e.Row);
            if (ctrl != null)
            {
                var graphics = e.Graphics;
                // DrawRectangle covers width+1 by height+1 pixels, so the last row trims one pixel
                // of height to keep its bottom edge inside the cell.
                if (e.Row == (tableLayoutPanel.RowCount - 1))
                {
                    if (e.Column == 0)
                    {
                        // X-1 lets each left edge overlap the previous cell's right edge.
                        graphics.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width, e.CellBounds.Height - 1);

                    }
                    else
                    {
                        graphics.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width + 1, e.CellBounds.Height - 1);

                    }
                }
                else
                {
                    if (e.Column == 0)
                    {
                        graphics.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width, e.CellBounds.Height);

                    }
                    else
                    {
                        // For a cell at X=75 and width 73, this draws x=74 through x=149.
                        graphics.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width + 2, e.CellBounds.Height);

                    }
                }
            }
        }
    }
}
