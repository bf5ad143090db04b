namespace BradaNo
{
        using System;
        using System.ComponentModel;
        using System.Drawing;
        using System.Windows.Forms;
        using DevComponents.DotNetBar;
        using ValvobexThemes;

    /// <summary>
    /// UserControl that has labels and labels only to show the object parameters.
    /// </summary>
    public class ObjectParametersControl : UserControl
    {
        /// <summary>
        /// The components
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Table layout panel that contains the labels
        /// </summary>
        private TableLayoutPanel _tableLayoutPanel;

        /// <summary>
        /// Emissivity label
        /// </summary>
        private LabelX _emissivityLabel;

        /// <summary>
        /// Reflective temperature label
        /// </summary>
        private LabelX _reflTempLabel;

        /// <summary>
        /// Distance to object label
        /// </summary>
        private LabelX _distanceLabel;

        /// <summary>
        /// Atmospheric temperature label
        /// </summary>
        private LabelX _atmTempLabel;

        /// <summary>
        /// Relative humidity label
        /// </summary>
        private LabelX _relHumLabel;

        /// <summary>
        /// Emissivity value label
        /// </summary>
        private LabelX _emissivityValue;

        /// <summary>
        /// Reflective temperature value label
        /// </summary>
        private LabelX _reflTempValue;

        /// <summary>
        /// Distance value label
        /// </summary>
        private LabelX _distanceValue;

        /// <summary>
        /// Atmospheric temperature value label
        /// </summary>
        private LabelX _atmTempValue;

        /// <summary>
        /// Relative humidity value label
        /// </summary>
        private LabelX _relHumValue;

        /// <summary>
        /// Clears the labels.
        /// </summary>
        public void ClearValues()
        {
            // Only the value column is emptied. The captions keep their current text.
            this._emissivityValue.Text = string.Empty;
            this._relHumValue.Text = string.Empty;
            this._reflTempValue.Text = string.Empty;
            this._atmTempValue.Text = string.Empty;
            this._distanceValue.Text = string.Empty;
        }

        /// <summary>
        /// Sets the emissivity value.
        /// </summary>
        /// <value>
        /// The emissivity.
        /// </value>
        public string Emissivity
        {
            // The value properties are write-only, and the string is shown exactly as given, with
            // no formatting or units added.
            set
            {
                this._emissivityValue.Text = value;
            }
        }

        /// <summary>
        /// Sets the relative humidity value.
        /// </summary>
        /// <value>
        /// The relative humidity.
        /// </value>
        public string RelativeHumidity
        {
            set
            {
                this._relHumValue.Text = value;
            }
        }

        /// <summary>
        /// Sets the reflective temperature value.
        /// </summary>
        /// <value>
        /// The refl temp.
        /// </value>
        public string ReflTemp
        {
            set
            {
                this._reflTempValue.Text = value;
            }
        }

        /// <summary>
        /// Sets the distance to object value.
        /// </summary>
        /// <value>
        /// The distance.
        /// </value>
        public string Distance
        {
            set
            {
                this._distanceValue.Text = value;
            }
        }

        /// <summary>
        /// Sets the atmospheric temperature value.
        /// </summary>
        /// <value>
        /// The atm temp.
        /// </value>
        public string AtmTemp
        {
            set
            {
                this._atmTempValue.Text = value;
            }
        }

        /// <summary>
        /// Sets the emissivity label.
        /// </summary>
        /// <value>
        /// The emissivity label.
        /// </value>
        public string EmissivityLabel
        {
            // The caption properties replace the designer's default caption text.
            set
            {
                this._emissivityLabel.Text = value;
            }
        }

        /// <summary>
        /// Sets the relative humidity label.
        /// </summary>
        /// <value>
        /// The relative humidity label.
        /// </value>
        public string RelativeHumidityLabel
        {
            set
            {
                this._relHumLabel.Text = value;
            }
        }

        /// <summary>
        /// Sets the reflective temperature label.
        /// </summary>
        /// <value>
        /// The refl temp label.
        /// </value>
        public string ReflTempLabel
        {
            set
            {
                this._reflTempLabel.Text = value;
            }
        }

        /// <summary>
        /// Sets the distance label.
        /// </summary>
        /// <value>
        /// The distance label.
        /// </value>
        public string DistanceLabel
        {
            set
            {
                this._distanceLabel.Text = value;
            }
        }

        /// <summary>
        /// Sets the atmospheric temperature label.
        /// </summary>
        /// <value>
        /// The atm temp label.
        /// </value>
        public string AtmTempLabel
        {
            set
            {
                this._atmTempLabel.Text = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectParametersControl"/> class.
        /// </summary>
        public ObjectParametersControl()
            : base()
        {
            // InitializeComponent must run first because it creates the labels that the next two
            // calls use. ClearValues then wipes the designer's placeholder "Emissivity" text from
            // all five value cells.
            this.InitializeComponent();
            this.ClearValues();
            this.ApplyStyles();
        }

        /// <summary>
        /// Sets the color and font from the theme files
        /// </summary>
        private void ApplyStyles()
        {
            // This colour is also passed by ref to GetFontStyle below, so it may be replaced
            // there. The labels get whatever it holds after that call, not necessarily the
            // background colour.
            Color controlForeColor = ParseStylesheet.GetColor("RightPanelBackground1", "Organise", "RightPanel", "Background");

            // Set background color
            this._tableLayoutPanel.BackColor = controlForeColor;

            // Set label fonts
            Font _LabelStyle = ParseStylesheet.GetFontStyle("LabelStyle", "Organise", "RightPanel", "Label", ref controlForeColor);

            // Every child of the table is cast to LabelX. Adding any other control type to the
            // table throws InvalidCastException here.
            foreach (LabelX l in this._tableLayoutPanel.Controls)
            {
                l.Font = _LabelStyle;
                l.ForeColor = controlForeColor;
            }
        }

        #region Table layout event handlers

        /// <summary>
        /// Draw the borders on each cell of the table
        /// </summary>
        /// <param name="sender">Object which sent the event</param>
        /// <param name="e">Paint event arguments</param>
        private void _tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // GetControlFromPosition returns null for a cell that holds no control, so only cells
            // with a caption or value label get a border.
            Control c = this._tableLayoutPanel.GetControlFromPosition(e.Column, e.Row);

            if (c != null)
            {
                Graphics g = e.Graphics;

                // Draw border on bottom cells
                if (e.Row == this._tableLayoutPanel.RowCount - 1)
                {
                    // Bottom left cell, adjust width accordingly
                    if (e.Column == 0)
                    {
                        // Each cell's rectangle starts one pixel left of its bounds so it overlaps
                        // its left neighbour's right edge, and adjacent cells share a single grey
                        // line instead of doubling it. In the bottom row the height is reduced by
                        // one because DrawRectangle with a one-pixel pen covers Y to Y + Height
                        // inclusive. With row 4 at Y = 80 and 20 pixels high, the bottom edge
                        // lands on 99, the last visible row of a 100-pixel panel, instead of 100.
                        g.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width, e.CellBounds.Height - 1);
                    }
                    else
                    {
                        // The value column is one pixel wider than the caption column's rectangle,
                        // so its right edge lines up with the panel's right side.
                        g.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width + 1, e.CellBounds.Height - 1);
                    }
                }
                else
                {
                    // First column cell, adjust width accordingly
                    if (e.Column == 0)
                    {
                        g.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width, e.CellBounds.Height);
                    }
                    else
                    {
                        // Upper value cells are widened by two pixels, one more than the
                        // bottom-right cell.
                        g.DrawRectangle(Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width + 2, e.CellBounds.Height);
                    }
                }
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._emissivityLabel = new DevComponents.DotNetBar.LabelX();
            this._reflTempLabel = new DevComponents.DotNetBar.LabelX();
            this._distanceLabel = new DevComponents.DotNetBar.LabelX();
            this._atmTempLabel = new DevComponents.DotNetBar.LabelX();
            this._relHumLabel = new DevComponents.DotNetBar.LabelX();
            this._emissivityValue = new DevComponents.DotNetBar.LabelX();
            this._reflTempValue = new DevComponents.DotNetBar.LabelX();
            this._distanceValue = new DevComponents.DotNetBar.LabelX();
            this._atmTempValue = new DevComponents.DotNetBar.LabelX();
            this._relHumValue = new DevComponents.DotNetBar.LabelX();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();

            //
            // _tableLayoutPanel
            //
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._tableLayoutPanel.Controls.Add(this._emissivityLabel, 0, 0);
            this._tableLayoutPanel.Controls.Add(this._reflTempLabel, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._distanceLabel, 0, 2);
            this._tableLayoutPanel.Controls.Add(this._atmTempLabel, 0, 3);
            this._tableLayoutPanel.Controls.Add(this._relHumLabel, 0, 4);
            this._tableLayoutPanel.Controls.Add(this._emissivityValue, 1, 0);
            this._tableLayoutPanel.Controls.Add(this._reflTempValue, 1, 1);
            this._tableLayoutPanel.Controls.Add(this._distanceValue, 1, 2);
            this._tableLayoutPanel.Controls.Add(this._atmTempValue, 1, 3);
            this._tableLayoutPanel.Controls.Add(this._relHumValue, 1, 4);
            this._tableLayoutPanel.Dock = DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 5;
            this._tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this._tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this._tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this._tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this._tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this._tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this._tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this._tableLayoutPanel.Size = new Size(175, 100);
            this._tableLayoutPanel.TabIndex = 2;
            this._tableLayoutPanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this._tableLayoutPanel_CellPaint);

            //
            // _emissivityLabel
            //
            this._emissivityLabel.AutoSize = true;
            this._emissivityLabel.Location = new System.Drawing.Point(3, 3);
            this._emissivityLabel.Name = "_emissivityLabel";
            this._emissivityLabel.Size = new Size(52, 15);
            this._emissivityLabel.TabIndex = 0;
            this._emissivityLabel.Text = "Emissivity";

            //
            // _reflTempLabel
            //
            this._reflTempLabel.AutoSize = true;
            this._reflTempLabel.Location = new System.Drawing.Point(3, 23);
            this._reflTempLabel.Name = "_reflTempLabel";
            this._reflTempLabel.Size = new Size(56, 15);
            this._reflTempLabel.TabIndex = 0;
            this._reflTempLabel.Text = "Refl. temp.";

            //
            // _distanceLabel
            //
            this._distanceLabel.AutoSize = true;
            this._distanceLabel.Location = new System.Drawing.Point(3, 43);
            this._distanceLabel.Name = "_distanceLabel";
            this._distanceLabel.Size = new Size(45, 15);
            this._distanceLabel.TabIndex = 0;
            this._distanceLabel.Text = "Distance";

            //
            // _atmTempLabel
            //
            this._atmTempLabel.AutoSize = true;
            this._atmTempLabel.Location = new System.Drawing.Point(3, 63);
            this._atmTempLabel.Name = "_atmTempLabel";
            this._atmTempLabel.Size = new Size(56, 15);
            this._atmTempLabel.TabIndex = 0;
            this._atmTempLabel.Text = "Atm. temp.";

            //
            // _relHumLabel
            //
            this._relHumLabel.AutoSize = true;
            this._relHumLabel.Location = new System.Drawing.Point(3, 83);
            this._relHumLabel.Name = "_relHumLabel";
            this._relHumLabel.Size = new Size(66, 15);
            this._relHumLabel.TabIndex = 0;
            this._relHumLabel.Text = "Rel. humidity";

            //
            // _emissivityValue
            //
            this._emissivityValue.AutoSize = true;
            this._emissivityValue.Location = new System.Drawing.Point(90, 3);
            this._emissivityValue.Name = "_emissivityValue";
            this._emissivityValue.Size = new Size(52, 15);
            this._emissivityValue.TabIndex = 0;
            this._emissivityValue.Text = "Emissivity";

            //
            // _reflTempValue
            //
            this._reflTempValue.AutoSize = true;
            this._reflTempValue.Location = new System.Drawing.Point(90, 23);
            this._reflTempValue.Name = "_reflTempValue";
            this._reflTempValue.Size = new Size(52, 15);
            this._reflTempValue.TabIndex = 0;
            this._reflTempValue.Text = "Emissivity";

            //
            // _distanceValue
            //
            this._distanceValue.AutoSize = true;
            this._distanceValue.Location = new System.Drawing.Point(90, 43);
            this._distanceValue.Name = "_distanceValue";
            this._distanceValue.Size = new Size(52, 15);
            this._distanceValue.TabIndex = 0;
            this._distanceValue.Text = "Emissivity";

            //
            // _atmTempValue
            //
            this._atmTempValue.AutoSize = true;
            this._atmTempValue.Location = new System.Drawing.Point(90, 63);
            this._atmTempValue.Name = "_atmTempValue";
            this._atmTempValue.Size = new Size(52, 15);
            this._atmTempValue.TabIndex = 0;
            this._atmTempValue.Text = "Emissivity";

            //
            // _relHumValue
            //
            this._relHumValue.AutoSize = true;
            this._relHumValue.Location = new System.Drawing.Point(90, 83);
            this._relHumValue.Name = "_relHumValue";
            this._relHumValue.Size = new Size(52, 15);
            this._relHumValue.TabIndex = 0;
            this._relHumValue.Text = "Emissivity";

            //
            // this
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "ObjectParametersControl";
            this.Size = new Size(175, 100);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
