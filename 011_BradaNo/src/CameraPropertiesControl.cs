/*
 * Shows four camera details (filter, lens, model, serial number) as a two-column grid of caption
 * and value labels, each settable through write-only string properties. The constructor builds the
 * grid, blanks the value labels, then takes colour and font for every label from the theme
 * stylesheet. The grid's CellPaint handler outlines each occupied cell in gray.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace BradaNo
{
    public partial class CameraPropertiesControl : UserControl
    {
        #region properties

        /// <summary>
        /// Write-only: the setter puts text straight into the value label and nothing reads it
        /// back. The caption properties below work the same way on the left-hand labels.
        /// </summary>
        public string Filter
        {
            set { this._filterValue.Text = value; }
        }

        public string Lens
        {
            set { this._lensValue.Text = value; }
        }

        public string Model
        {
            set { this._modelValue.Text = value; }
        }

        public string SerialNumber
        {
            set { this._serialValue.Text = value; }
        }


        public string FilterLabel
        {
            set { this._filterLabel.Text = value; }
        }

        public string LensLabel
        {
            set { this._lensLabel.Text = value; }
        }

        public string ModelLabel
        {
            set { this._modelLabel.Text = value; }
        }

        public string SerialNumberLabel
        {
            set { this._serialLabel.Text = value; }
        }

        #endregion 

        public CameraPropertiesControl()
        {
            InitializeComponent();
            // Clears the placeholder text the layout gives each value label, so values stay blank
            // until a caller sets them.
            Filter = String.Empty;
            Lens = String.Empty;
            Model = String.Empty;
            SerialNumber = String.Empty;
            ApplyStyles();
        }

        void ApplyStyles()
        {
            // backgrounds
            Color labelColor = ValvobexThemes.ParseStylesheet.GetColor("RightPanelBackground1", "Organise", "RightPanel", "Background");
            tableLayoutPanel2.BackColor = labelColor;

            //labels
            System.Drawing.Font labelFont = ValvobexThemes.ParseStylesheet.GetFontStyle("LabelStyle", "Organise", "RightPanel", "Label", ref labelColor);

            // labelColor is passed by ref to GetFontStyle, so whatever it holds after that call
            // becomes every label's fore colour. Each control in the grid is cast to LabelX, so
            // any other control type added to the table makes this loop throw
            // InvalidCastException.
            foreach (LabelX miscLabel in tableLayoutPanel2.Controls)
            {
                miscLabel.Font = labelFont;
                miscLabel.ForeColor = labelColor;   
            }
        }

        private void tableLayoutPanel2_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            TableLayoutPanel tableLayout = sender as TableLayoutPanel;
            Control c = tableLayout.GetControlFromPosition(e.Column, e.Row);
            // Empty cells get no border.
            if (c != null)
            {
                Graphics g = e.Graphics;
                // DrawRectangle covers Width+1 by Height+1 pixels. In the last row, Height - 1
                // keeps a 20-pixel cell's bottom edge on its own last pixel row; other rows draw
                // the full height so their bottom edge lands on the next row's top. X - 1 shifts
                // every box one pixel left so neighbouring vertical edges overlap.
                if (e.Row == tableLayout.RowCount - 1) /*last row*/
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
    }
}
