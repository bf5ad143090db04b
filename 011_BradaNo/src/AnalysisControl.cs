/*
 * Builds a two-part readout for the loaded file from the static FileInformation data.
 * FillInformation is the entry point. It rebuilds a two-column table of alarm, spot, area and line
 * values. It then groups external sensor readings by loop counter and sends each reading to one of
 * two collapsible panels, MO or EX, with text built by GetExternalSensorQuantity and FormatVal.
 * The ExpandedChanged handlers recompute heights from the flags and measurementRows that
 * FillInformation leaves behind, then make the hosting ExplorerBar lay out again. All labels share
 * one lazily created tooltip, and one CellPaint handler draws gray cell borders in all three
 * tables.
 */
using DevComponents.DotNetBar;
using Valvobex.Cronos.Metadata;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BradaNo
{
    public class AnalysisControl : UserControl
    {
        /// <summary>
        /// Number of rows FillInformation placed in the main table; the expand handlers use it to
        /// restore the main table height as measurementRows * 22 without counting rows again.
        /// </summary>
        private int measurementRows;
        /// <summary>
        /// Single tooltip shared by both expandable panels and every meter-link label; it is
        /// created on mouse enter and set back to null on leave, so each hover builds a fresh one
        /// from MeterLinkToolTip.
        /// </summary>
        private DevComponents.DotNetBar.ToolTip sensortooltip;
        private int heightTableLayoutMOSeries;
        private int heightTableLayoutEXSeries;
        /// <summary>
        /// Set by FillInformation when at least one reading went into the MO or EX table; the
        /// expand handlers use these to decide whether the other panel's title or body counts
        /// toward the meter-link height.
        /// </summary>
        private bool containsMOSeriesData;
        private bool containsEXSeriesData;
        /// <summary>
        /// Last expanded state reported to each ExpandedChanged handler; each handler reads the
        /// other panel's flag to size the shared meter-link area.
        /// </summary>
        private bool moexpanded;
        private bool exexpanded;
        private string _meterLinkToolTip;
        /// <summary>
        /// Designer component container; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _tableLayoutPanel;
        private TableLayoutPanel _tableLayoutPanelMeterLink;
        private ExpandablePanel expandablePanelMOSeries;
        private TableLayoutPanel tableLayoutMOSeries;
        private ExpandablePanel expandablePanelEXSeries;
        private TableLayoutPanel tableLayoutEXSeries;

        /// <summary>
        /// The theme colour is applied after InitializeComponent because the tables do not exist
        /// before it runs; it replaces the Transparent back colour the designer gives the EX table.
        /// </summary>
        public AnalysisControl()
        {
            this.InitializeComponent();
            var color = ValvobexThemes.ParseStylesheet.GetColor("RightPanelBackground1", "Organise", "RightPanel", "Background");
            this.tableLayoutEXSeries.BackColor = color;
            this.tableLayoutMOSeries.BackColor = color;
            this._tableLayoutPanel.BackColor = color;
            this._tableLayoutPanelMeterLink.BackColor = color;
        }

        /// <summary>
        /// The text is copied into the tooltip only when the tooltip is created on mouse enter, so
        /// a change shows on the next hover, not on a tooltip already on screen.
        /// </summary>
        public string MeterLinkToolTip
        {
            get
            {
                return _meterLinkToolTip;
            }

            set
            {
                _meterLinkToolTip = value;
            }
        }

        /// <summary>
        /// Disposes the controls of a panel that is being refilled; the caller then clears it.
        /// </summary>
        internal static void DisposeControls(Control panel)
        {
            // Walks backwards because disposing a WinForms control removes it from its parent's
            // Controls collection; counting forward would skip every other child.
            for (int k = panel.Controls.Count - 1; k >= 0; k--)
            {
                panel.Controls[k].Dispose();
            }
        }

        /// <summary>
        /// Rebuilds both parts of the control from FileInformation and sets its height. Only
        /// IRImage files get rows; every other file type ends with a zero-height control. It must
        /// run before the expand handlers, which rely on the measurementRows value and the contains
        /// flags it sets.
        /// </summary>
        public void FillInformation()
        {    
            // Layout stays suspended on both tables while the controls are added and resumes only
            // at the end, so the tables do not lay out again after each insertion.
            this._tableLayoutPanel.SuspendLayout();
            this._tableLayoutPanelMeterLink.SuspendLayout();
            DisposeControls(this._tableLayoutPanel);
            this._tableLayoutPanel.Controls.Clear();
            this._tableLayoutPanel.RowStyles.Clear();
            this._tableLayoutPanel.RowCount = this.CountRows();
            // The meter-link table is cleared but its children are not disposed, because they are
            // the two expandable panels held in fields and re-added below.
            this._tableLayoutPanelMeterLink.Controls.Clear();
            this._tableLayoutPanelMeterLink.RowStyles.Clear();
            this._tableLayoutPanelMeterLink.RowCount = 2;

            int rows = 0;
            int height = 0;

            if (FileInformation.TypeOfFile == FileInformation.FileType.IRImage)
            {
                // Add Humidity and Insulation Alarms if present
                if (FileInformation.HumidityAlarms.Count > 0)
                {
                    // Each alarm helper appends four rows starting at rows and returns the next
                    // free row index, so humidity rows come before insulation rows.
                    rows = this.AddHumidityAlarm(rows);
                }

                if (FileInformation.InsulationAlarms.Count > 0)
                {
                    rows = this.AddInsulationAlarm(rows);
                }

                // Add Spots and Measurement Markup values
                foreach (var item in FileInformation.Spots)
                {
                    // Every added row gets an auto-size RowStyle, which keeps RowStyles in step
                    // with the rows in use after the clear above; the label goes in column 0, the
                    // value in column 1, and then rows advances.
                    this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
                    LabelX label = this.CreateLabel(item.label);
                    this._tableLayoutPanel.Controls.Add(label, 0, rows);
                    LabelX value = this.CreateLabel(item.value);
                    this._tableLayoutPanel.Controls.Add(value, 1, rows++);
                }

                foreach (var item in FileInformation.Areas)
                {
                    this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
                    LabelX label = this.CreateLabel(item.label);
                    this._tableLayoutPanel.Controls.Add(label, 0, rows);
                    // Areas and lines show as min - max (avg) followed by the unit string, e.g.
                    // "20.1 - 25.4  (22.0)  °C" when the unit string is " °C".
                    LabelX value = this.CreateLabel(item.min + " - " + item.max + "  (" + item.avg + ") " + FileInformation.TunitString);
                    this._tableLayoutPanel.Controls.Add(value, 1, rows++);
                }

                foreach (var item in FileInformation.Lines)
                {
                    this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
                    LabelX label = this.CreateLabel(item.label);
                    this._tableLayoutPanel.Controls.Add(label, 0, rows);
                    LabelX value = this.CreateLabel(item.min + " - " + item.max + "  (" + item.avg + ") " + FileInformation.TunitString);
                    this._tableLayoutPanel.Controls.Add(value, 1, rows++);
                }

                // Captured before the sensor section so the expand handlers can restore the main
                // table height later.
                this.measurementRows = rows;

                // second part. add the MeterlLink

                List<ExternalSensor> groupedExternalSensors = new List<ExternalSensor>();
                // usedIndexes holds positions in ExternalSensors that a group has already claimed;
                // loop is the 1-based group number printed into each label.
                List<int> usedIndexes = new List<int>();
                int loop = 1;
                int outerIndex = 0;
                int i = 0;
                // The series tables are suspended and emptied only when they hold controls; their
                // old children are disposed because every reading gets newly created labels.
                if (this.tableLayoutMOSeries.Controls.Count != 0)
                {
                    this.tableLayoutMOSeries.SuspendLayout();
                    DisposeControls(this.tableLayoutMOSeries);
                    this.tableLayoutMOSeries.Controls.Clear();
                    this.tableLayoutMOSeries.RowStyles.Clear();
                }
                if (this.tableLayoutEXSeries.Controls.Count != 0)
                {
                    this.tableLayoutEXSeries.SuspendLayout();
                    DisposeControls(this.tableLayoutEXSeries);
                    this.tableLayoutEXSeries.Controls.Clear();
                    this.tableLayoutEXSeries.RowStyles.Clear();
                }
                // Flags, row counters and heights start over on each fill, so data from a previous
                // file cannot keep a panel visible.
                this.containsMOSeriesData = false;
                this.containsEXSeriesData = false;
                int rowCounterMO = 0;
                int rowCounterEX = 0;
                this.heightTableLayoutMOSeries = 0;
                this.heightTableLayoutEXSeries = 0;

                // Groups sensors that share a LoopCounter. Example: loop counters [7, 3, 7, 5]
                // give groups {0, 2}, {1} and {3}, numbered 1, 2 and 3; the outer loop skips index
                // 2 because the first group already claimed it.
                foreach (var externalSensor in FileInformation.ExternalSensors)
                {
                    // Claimed positions are skipped but still advance outerIndex, which must stay
                    // aligned with the foreach position.
                    if (usedIndexes.Contains(outerIndex))
                    {
                        outerIndex++;
                        continue;
                    }

                    groupedExternalSensors.Clear();
                    groupedExternalSensors.Add(externalSensor);
                    usedIndexes.Add(outerIndex);
                    i = 0;
                    foreach (var item in FileInformation.ExternalSensors)
                    {
                        // i tracks the position of item and must advance on every path, skips
                        // included, or usedIndexes would record the wrong sensors; matching is by
                        // LoopCounter only and only against unclaimed sensors.
                        if (item == externalSensor || usedIndexes.Contains(i))
                        {
                            i++;
                            continue;
                        }

                        if (externalSensor.LoopCounter == item.LoopCounter)
                        {
                            groupedExternalSensors.Add(item);
                            usedIndexes.Add(i);
                        }

                        i++;
                    }

                    string meterlinkString = "";

                    foreach (var item in groupedExternalSensors)
                    {
                        // Every reading in a group gets the same number, e.g. "Air2:21.5 °C" and
                        // "RH2:45%" for two sensors in the second group.
                        meterlinkString = this.GetExternalSensorQuantity(item, loop);
                        // The text is split at ':' into label and value, and any further parts are
                        // dropped. The empty string returned for an unknown quantity yields one
                        // empty word, so the value label stays blank.
                        string[] words = meterlinkString.Split(':');

                        LabelX label = this.CreateMeterLinkLabel();
                        if (words.Length > 0)
                        {
                            label.Text = words[0];
                        }

                        LabelX value = this.CreateMeterLinkLabel();
                        if (words.Length > 1)
                        {
                            value.Text = words[1];
                        }

                        // && binds tighter than ||. A reading goes to EX when its quantity is not
                        // an MO-series one, or when the group's first sensor has the IR auxiliary
                        // and is alone in its group; every other reading goes to MO.
                        if (!this.IsMOSeriesSensor(item) || externalSensor.Value.Auxiliary == ExternalSensorAuxiliary.IR && groupedExternalSensors.Count == 1)
                        {
                            // EX
                            this.tableLayoutEXSeries.RowStyles.Add(new System.Windows.Forms.RowStyle());
                            this.tableLayoutEXSeries.Controls.Add(label, 0, rowCounterEX);
                            this.tableLayoutEXSeries.Controls.Add(value, 1, rowCounterEX++);
                            this.heightTableLayoutEXSeries++;

                            this.containsEXSeriesData = true;
                        }
                        else
                        {
                            // MO
                            this.tableLayoutMOSeries.RowStyles.Add(new System.Windows.Forms.RowStyle());
                            this.tableLayoutMOSeries.Controls.Add(label, 0, rowCounterMO);
                            this.tableLayoutMOSeries.Controls.Add(value, 1, rowCounterMO++);
                            this.heightTableLayoutMOSeries++;

                            this.containsMOSeriesData = true;
                        }
                    }

                    // loop advances once per group, not once per reading.
                    loop++;

                    outerIndex++;
                }

                // rowPanel puts whichever panels have data at the top of the meter-link table, so
                // with only EX data the EX panel lands in row 0.
                int rowPanel = 0;
                if (this.containsMOSeriesData)
                {
                    this._tableLayoutPanelMeterLink.RowStyles.Add(new System.Windows.Forms.RowStyle());
                    this._tableLayoutPanelMeterLink.Controls.Add(this.expandablePanelMOSeries, 0, rowPanel++);
                    // A collapsed panel takes its 20-pixel title, 3 pixels of padding above and
                    // below, plus 5, i.e. 31. The meter-link height therefore ends as 0, 31 or 62,
                    // depending on which panels have data.
                    height = 20 + 3 * 2 + 5;
                    // Each fill starts with the panel collapsed, matching the collapsed height
                    // just reserved.
                    this.expandablePanelMOSeries.Expanded = false;
                    this.tableLayoutMOSeries.ResumeLayout();
                }

                if (this.containsEXSeriesData)
                {
                    this._tableLayoutPanelMeterLink.RowStyles.Add(new System.Windows.Forms.RowStyle());
                    this._tableLayoutPanelMeterLink.Controls.Add(this.expandablePanelEXSeries, 0, rowPanel++);
                    height += 20 + 3 * 2 + 5;
                    this.expandablePanelEXSeries.Expanded = false;
                    this.tableLayoutEXSeries.ResumeLayout();
                }
            }

            // For files that are not IRImage, height is still 0 here, so the meter-link table
            // collapses to nothing.
            this._tableLayoutPanelMeterLink.Height = height;

            // The main table gets 22 pixels per row; e.g. four humidity rows and two spots give 6
            // * 22 = 132.
            this._tableLayoutPanel.Height = rows * 22;
            this.Height = this._tableLayoutPanel.Height + this._tableLayoutPanelMeterLink.Height;

            // The meter-link table is not docked, so it is moved by hand to sit directly under the
            // main table.
            this._tableLayoutPanelMeterLink.Location = new System.Drawing.Point(this._tableLayoutPanelMeterLink.Location.X, this._tableLayoutPanel.Location.Y + this._tableLayoutPanel.Height);
            // Both panels are sized to the meter-link width minus its left and right margins, the
            // same rule its Resize handler applies.
            this.expandablePanelEXSeries.Width = this._tableLayoutPanelMeterLink.Width - this._tableLayoutPanelMeterLink.Margin.Left - this._tableLayoutPanelMeterLink.Margin.Right;
            this.expandablePanelMOSeries.Width = this._tableLayoutPanelMeterLink.Width - this._tableLayoutPanelMeterLink.Margin.Left - this._tableLayoutPanelMeterLink.Margin.Right;
            this._tableLayoutPanel.ResumeLayout();
            this._tableLayoutPanelMeterLink.ResumeLayout();
        }

        /// <summary>
        /// Hides and discards the shared tooltip; a failure shows in a message box and does not
        /// propagate out of the mouse event.
        /// </summary>
        private void SensorData_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (this.sensortooltip != null)
                {
                    this.sensortooltip.Hide();
                    this.sensortooltip = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in sensorData_MouseLeave: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates the tooltip on the first entry after a leave, using the current MeterLinkToolTip
        /// text, then shows it.
        /// </summary>
        private void SensorData_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (this.sensortooltip == null)
                {
                    this.sensortooltip = new DevComponents.DotNetBar.ToolTip();
                    this.sensortooltip.Text = this.MeterLinkToolTip;
                }

                this.sensortooltip.ShowToolTip();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in sensorData_MouseEnter: " + ex.Message);
            }
        }

        /// <summary>
        /// Recomputes the meter-link area when the EX panel opens or closes, using the MO panel's
        /// stored state for the other part. An open panel's height is half the summed heights of
        /// its table's controls, since each row holds a label and a value, plus 31 for title and
        /// padding; e.g. three rows of 20-pixel labels give 120 / 2 + 31 = 91.
        /// </summary>
        private void expandablePanelEXSeries_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            try
            {
                int height = 0;
                this._tableLayoutPanelMeterLink.SuspendLayout();
                this._tableLayoutPanel.SuspendLayout();
                if (e.NewExpandedValue)
                {
                    this.exexpanded = true;
                    int heightexpandable = 0;
                    foreach (Control item in this.tableLayoutEXSeries.Controls)
                    {
                        heightexpandable += item.Height;
                    }

                    this.expandablePanelEXSeries.Height = heightexpandable / 2 + 20 + 6 + 5;
                    height = this.expandablePanelEXSeries.Height;
                    // Margins are added once for each open panel; a collapsed MO panel adds only
                    // its 31-pixel title strip.
                    this._tableLayoutPanelMeterLink.Height = height + this._tableLayoutPanelMeterLink.Margin.Bottom + this._tableLayoutPanelMeterLink.Margin.Top;

                    if (this.containsMOSeriesData)
                    {
                        if (this.moexpanded)
                        {
                            heightexpandable = 0;
                            foreach (Control item in this.tableLayoutMOSeries.Controls)
                            {
                                heightexpandable += item.Height;
                            }

                            this.expandablePanelMOSeries.Height = heightexpandable / 2 + 20 + 6 + 5;
                            this._tableLayoutPanelMeterLink.Height += this.expandablePanelMOSeries.Height + this._tableLayoutPanelMeterLink.Margin.Bottom + this._tableLayoutPanelMeterLink.Margin.Top;
                        }
                        else
                        {
                            this._tableLayoutPanelMeterLink.Height += 20 + 6 + 5;
                        }
                    }
                }
                else
                {
                    this.exexpanded = false;
                    if (this.containsMOSeriesData)
                    {
                        if (this.moexpanded)
                        {
                            int heightMO = 0;
                            foreach (Control item in this.tableLayoutMOSeries.Controls)
                            {
                                heightMO += item.Height;
                            }

                            this.expandablePanelMOSeries.Height = heightMO / 2 + 20 + 6 + 5;
                            height += this.expandablePanelMOSeries.Height;
                            // With MO open and EX closing, the height is MO's body plus 31 for
                            // EX's title strip plus margins; 62 covers two collapsed titles, and
                            // 31 covers a lone collapsed EX panel.
                            this._tableLayoutPanelMeterLink.Height = height + 20 + 6 + 5 + this._tableLayoutPanelMeterLink.Margin.Bottom + this._tableLayoutPanelMeterLink.Margin.Top;
                        }
                        else
                        {
                            this._tableLayoutPanelMeterLink.Height = 62;
                        }
                    }
                    else
                    {
                        this._tableLayoutPanelMeterLink.Height = 31;
                    }
                }

                // The main table height and the meter-link position are reapplied from
                // measurementRows; the control height is then the sum of both parts.
                this._tableLayoutPanel.Height = this.measurementRows * 22;
                this._tableLayoutPanelMeterLink.Location = new System.Drawing.Point(this._tableLayoutPanelMeterLink.Location.X, this._tableLayoutPanel.Location.Y + this._tableLayoutPanel.Height);
                this.Height = this._tableLayoutPanel.Height + this._tableLayoutPanelMeterLink.Height;

                // update parent
                ExplorerBar bar = (ExplorerBar)this.Parent;
                // The control must sit directly in an ExplorerBar whose fourth group hosts it.
                // That group and its first sub item are resized and redrawn so the bar shows the
                // new height. Any other parent, or a bar with fewer than four groups, throws and
                // ends in the message box below.
                ExplorerBarGroupItem item1 = (ExplorerBarGroupItem)bar.Groups[3];
                item1.RecalcSize();
                BaseItem item2 = item1.SubItems[0];
                item2.Refresh();
                item1.Refresh();
                bar.RecalcLayout();
                bar.Refresh();
                this._tableLayoutPanelMeterLink.ResumeLayout();
                this._tableLayoutPanel.ResumeLayout();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in e2_ExpandedChange: " + ex.Message);
            }
        }

        /// <summary>
        /// Mirror of the EX handler with the roles swapped: it sizes the MO panel when it opens,
        /// then adds the EX panel's open body or its 31-pixel title strip, depending on
        /// containsEXSeriesData and exexpanded.
        /// </summary>
        private void expandablePanelMOSeries_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            try
            {
                int height = 0;
                this._tableLayoutPanelMeterLink.SuspendLayout();
                this._tableLayoutPanel.SuspendLayout();
                if (e.NewExpandedValue)
                {
                    this.moexpanded = true;
                    int heightexpandable = 0;
                    foreach (Control item in this.tableLayoutMOSeries.Controls)
                    {
                        heightexpandable += item.Height;
                    }

                    this.expandablePanelMOSeries.Height = heightexpandable / 2 + 20 + 6 + 5;
                    height = this.expandablePanelMOSeries.Height;
                    this._tableLayoutPanelMeterLink.Height = height + this._tableLayoutPanelMeterLink.Margin.Bottom + this._tableLayoutPanelMeterLink.Margin.Top;

                    if (this.containsEXSeriesData)
                    {
                        heightexpandable = 0;
                        if (this.exexpanded)
                        {
                            foreach (Control item in this.tableLayoutEXSeries.Controls)
                            {
                                heightexpandable += item.Height;
                            }

                            this.expandablePanelEXSeries.Height = heightexpandable / 2 + 20 + 6 + 5;
                            this._tableLayoutPanelMeterLink.Height += this.expandablePanelEXSeries.Height + this._tableLayoutPanelMeterLink.Margin.Bottom + this._tableLayoutPanelMeterLink.Margin.Top;
                        }
                        else
                        {
                            this._tableLayoutPanelMeterLink.Height += 20 + 6 + 5;
                        }
                    }
                }
                else
                {
                    this.moexpanded = false;
                    if (this.containsEXSeriesData)
                    {
                        if (this.exexpanded)
                        {
                            int heightEX = 0;
                            foreach (Control item in this.tableLayoutEXSeries.Controls)
                            {
                                heightEX += item.Height;
                            }

                            this.expandablePanelEXSeries.Height = heightEX / 2 + 20 + 6 + 5;
                            height += this.expandablePanelEXSeries.Height;
                            this._tableLayoutPanelMeterLink.Height = height + 20 + 6 + 5 + this._tableLayoutPanelMeterLink.Margin.Bottom + this._tableLayoutPanelMeterLink.Margin.Top;
                        }
                        else
                        {
                            this._tableLayoutPanelMeterLink.Height = 62;
                        }
                    }
                    else
                    {
                        this._tableLayoutPanelMeterLink.Height = 31;
                    }
                }

                this._tableLayoutPanel.Height = this.measurementRows * 22;
                this._tableLayoutPanelMeterLink.Location = new System.Drawing.Point(this._tableLayoutPanelMeterLink.Location.X, this._tableLayoutPanel.Location.Y + this._tableLayoutPanel.Height);
                this.Height = this._tableLayoutPanel.Height + this._tableLayoutPanelMeterLink.Height;

                // update parent
                ExplorerBar bar = (ExplorerBar)this.Parent;
                // Same parent refresh as in the EX handler, with the same requirement of an
                // ExplorerBar parent that has a fourth group.
                ExplorerBarGroupItem item1 = (ExplorerBarGroupItem)bar.Groups[3];
                item1.RecalcSize();
                BaseItem item2 = item1.SubItems[0];
                item2.Refresh();
                item1.Refresh();
                bar.RecalcLayout();
                bar.Refresh();
                bar.Refresh();
                this._tableLayoutPanelMeterLink.ResumeLayout();
                this._tableLayoutPanel.ResumeLayout();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in e1_ExpandedChange: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds "prefix+number:value+unit" text for one reading, which FillInformation splits at
        /// the colon into label and value. Unknown and unlisted quantities, and any exception, give
        /// an empty string.
        /// </summary>
        public string GetExternalSensorQuantity(ExternalSensor externalSensor, int measurementCount)
        {
            string returnString;
            try
            {
                returnString = "";
                switch (externalSensor.Value.Quantity)
                {
                    case ExternalSensorQuantity.Unknown:
                        break;
                    case ExternalSensorQuantity.DC_Voltage:
                        // For the DC_Voltage quantity, the prefix comes from the auxiliary, AC or
                        // DC, and the value gets the suffix "A".
                        if (externalSensor.Value.Auxiliary == ExternalSensorAuxiliary.AC)
                        {
                            returnString = "AC" + measurementCount + ":";
                        }
                        else
                        {
                            returnString = "DC" + measurementCount + ":";
                        }

                        returnString += this.FormatVal((double)externalSensor.Value.Value) + "A";
                        break;
                    case ExternalSensorQuantity.AC_Voltage:
                        returnString = "V" + measurementCount + ":";
                        double acvalue = (double)externalSensor.Value.Value;
                        returnString += this.FormatVal(acvalue) + "V";
                        break;
                    case ExternalSensorQuantity.Resistance:
                        double rvalue = (double)externalSensor.Value.Value;
                        returnString = "R" + measurementCount + ":";
                        returnString += this.FormatVal(rvalue) + "Ω";
                        break;
                    case ExternalSensorQuantity.Capacitance:
                        double cvalue = (double)externalSensor.Value.Value;
                        returnString = "CAP" + measurementCount + ":";
                        returnString += this.FormatVal(cvalue) + "F";
                        break;
                    case ExternalSensorQuantity.Temperature:
                        double tvalue = (double)externalSensor.Value.Value;
                        // The raw value is shifted by -273.15, kelvin to Celsius. It is converted
                        // with 1.8 * t + 32 only when the unit string is exactly " °F".
                        tvalue -= 273.15;
                        if (FileInformation.TunitString == " °F")
                        {
                            tvalue = 1.8 * tvalue + 32;
                        }

                        // Differential takes priority over the auxiliary; an auxiliary other than
                        // dew point, ambient or IR leaves the prefix empty, e.g. "2:21.5 °C".
                        if (externalSensor.Value.IsDifferential)
                        {
                            returnString = "Diff";
                        }
                        else if (externalSensor.Value.Auxiliary == ExternalSensorAuxiliary.DewPoint)
                        {
                            returnString = "Dew";
                        }
                        else if (externalSensor.Value.Auxiliary == ExternalSensorAuxiliary.Ambient)
                        {
                            returnString = "Air";
                        }
                        else if (externalSensor.Value.Auxiliary == ExternalSensorAuxiliary.IR)
                        {
                            returnString = "IR";
                        }

                        tvalue = (double)Math.Round(tvalue, 2, System.MidpointRounding.AwayFromZero); // MidpointRounding.AwayFromZero need to round 32.05 to 32.1

                        // "{0:.0}" keeps one decimal and has no digit placeholder before the
                        // point, so 0.46 shows as ".5".
                        returnString = returnString + measurementCount + ":" + string.Format("{0:.0}", tvalue) + FileInformation.TunitString;
                        break;
                    case ExternalSensorQuantity.RelativeHumidity:
                        // Relative humidity values use default number formatting, not FormatVal;
                        // the Reference auxiliary gives INT, and any other auxiliary gives EXT.
                        if (ExternalSensorAuxiliary.Reference == externalSensor.Value.Auxiliary)
                        {
                            returnString = "INT" + measurementCount + ":" + externalSensor.Value.Value;
                        }
                        else
                        {
                            returnString = "EXT" + measurementCount + ":" + externalSensor.Value.Value;
                        }

                        returnString += "%";
                        break;
                    case ExternalSensorQuantity.RelativeHumdity2:
                        returnString = "RH" + measurementCount + ":" + externalSensor.Value.Value + "%";
                        break;
                    case ExternalSensorQuantity.AbsoluteHumidity:
                    case ExternalSensorQuantity.AbsoluteHumidity2:
                        double avalue = (double)externalSensor.Value.Value;
                        returnString = "Hum" + measurementCount + ":";
                        // The humidity and pressure unit follows the temperature unit string: "
                        // °C" gives g/Kg (value × 1000) or Pa, and any other unit string gives GPP
                        // or bar.
                        if (FileInformation.TunitString == " °C")
                        {
                            avalue *= 1000;
                            returnString += this.FormatVal(avalue) + "g/Kg";
                        }
                        else
                        {
                            avalue *= 7010.000228881836;
                            returnString += this.FormatVal(avalue) + "GPP";
                        }

                        break;
                    case ExternalSensorQuantity.Pressure:
                        double pvalue = (double)externalSensor.Value.Value;
                        returnString = "P" + measurementCount + ":";
                        if (FileInformation.TunitString == " °C")
                        {
                            returnString += this.FormatVal(pvalue) + "Pa";
                        }
                        else
                        {
                            // Pascals to bar. FormatVal then adds its own SI prefix, so 250000 Pa
                            // shows as "2.5Bar" and 1500 Pa in the Pa branch shows as "1.5kPa".
                            pvalue = pvalue * 0.00001;
                            returnString += this.FormatVal(pvalue) + "Bar";
                        }

                        break;
                    case ExternalSensorQuantity.Frequency:
                        double fvalue = (double)externalSensor.Value.Value;
                        returnString = "Freq" + measurementCount + ":";
                        returnString += this.FormatVal(fvalue) + "Hz";
                        break;
                    default:
                        returnString = "";
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in GetExternalSensorQuantity:" + ex.Message);
                returnString = "";
            }

            return returnString;
        }

        /// <summary>
        /// Defaults to true: only the voltage, resistance, capacitance and frequency quantities
        /// count as non-MO. Temperature, humidity, pressure and unknown readings land in the MO
        /// table unless the IR rule in FillInformation sends them to EX.
        /// </summary>
        private bool IsMOSeriesSensor(ExternalSensor externalSensor)
        {
            bool retVal = true;
            switch (externalSensor.Value.Quantity)
            {
                case ExternalSensorQuantity.DC_Voltage:
                case ExternalSensorQuantity.AC_Voltage:
                case ExternalSensorQuantity.Resistance:
                case ExternalSensorQuantity.Capacitance:
                case ExternalSensorQuantity.Frequency:
                    retVal = false;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Picks an SI prefix from the decimal exponent of a scientific-notation rendering and
        /// prints the scaled value with one decimal. Exponents 3–4 give k, 5–7 M, 8–10 G and above
        /// 10 T; -1 to -4 give m, -5 to -7 µ, -8 to -10 n and below -10 p; 1–2 keep the raw value.
        /// Example: 12345 renders as "1.23E04", exponent 4, so 12.345 prints as "12.3k".
        /// </summary>
        private string FormatVal(double meterlinkValue)
        {
            string returnString;
            try
            {
                // "E-00" writes at least two exponent digits with a sign only when negative, so
                // splitting at 'E' leaves text that int.Parse accepts, such as "04" or "-03";
                // 0.0042 gives "4.2E-03", then "4.2m".
                string unformated = string.Format("{0:#.0#E-00}", meterlinkValue);
                double returnMeasurement = double.MinValue;
                var splitValue = unformated.Split('E');
                string unit = string.Empty;
                int exponent = int.Parse(splitValue[1]);
                int exponentabs = int.MinValue;
                if (exponent > 0)
                {
                    exponentabs = Math.Abs(exponent);
                    if (exponentabs > 10)
                    {
                        returnMeasurement = meterlinkValue * 0.000000000001;
                        unit = "T";
                    }
                    else if (exponentabs <= 10 && exponentabs >= 8)
                    {
                        returnMeasurement = meterlinkValue * 0.000000001;
                        unit = "G";
                    }
                    else if (exponentabs < 8 && exponentabs >= 5)
                    {
                        returnMeasurement = meterlinkValue * 0.000001;
                        unit = "M";
                    }
                    else if (exponentabs < 5 && exponentabs >= 3)
                    {
                        returnMeasurement = meterlinkValue * 0.001;
                        unit = "k";
                    }
                    else
                    {
                        returnMeasurement = meterlinkValue;
                    }
                }
                else if (exponent < 0)
                {
                    exponentabs = Math.Abs(exponent);
                    if (exponentabs > 10)
                    {
                        returnMeasurement = meterlinkValue * 1000000000000;
                        unit = "p";
                    }
                    else if (exponentabs <= 10 && exponentabs >= 8)
                    {
                        returnMeasurement = meterlinkValue * 1000000000;
                        unit = "n";
                    }
                    else if (exponentabs < 8 && exponentabs >= 5)
                    {
                        returnMeasurement = meterlinkValue * 1000000;
                        unit = "µ";
                    }
                    else
                    {
                        returnMeasurement = meterlinkValue * 1000;
                        unit = "m";
                    }
                }
                else
                {
                    // For exponent 0 the already rounded mantissa is used, e.g. 3.14159 renders as
                    // "3.14E00", which prints as "3.1".
                    returnMeasurement = double.Parse(splitValue[0]);
                }

                returnString = returnMeasurement.ToString("0.0") + unit;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in FormaVal:" + ex.Message);
                returnString = "";
            }

            return returnString;
        }

        /// <summary>
        /// Appends the first humidity alarm as a heading row and three detail rows indented by 12,
        /// starting at nextRow, and returns the row after the last one written, e.g. 0 in gives 4
        /// out.
        /// </summary>
        private int AddHumidityAlarm(int nextRow)
        {
            FileInformation.HumidityAlarm humidity = FileInformation.HumidityAlarms[0];
            LabelX label = this.CreateLabel("Humidity temp.");
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Controls.Add(label, 0, nextRow);

            label = this.CreateLabel(humidity.alarmTemp);
            this._tableLayoutPanel.Controls.Add(label, 1, nextRow++);

            //
            //atmTemp
            //
            label = this.CreateLabel("Atm. temp.");
            label.PaddingLeft = 12;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Controls.Add(label, 0, nextRow);
            label = this.CreateLabel(humidity.atmTemp);
            this._tableLayoutPanel.Controls.Add(label, 1, nextRow++);

            //
            //relHumidity
            //
            label = this.CreateLabel("Rel. hum.");
            label.PaddingLeft = 12;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Controls.Add(label, 0, nextRow);
            label = this.CreateLabel(humidity.relHumidity);
            this._tableLayoutPanel.Controls.Add(label, 1, nextRow++);

            //
            //relHumidityLimit
            //
            label = this.CreateLabel("Rel. hum. limit");
            label.PaddingLeft = 12;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Controls.Add(label, 0, nextRow);
            label = this.CreateLabel(humidity.relHumidityLimit);
            this._tableLayoutPanel.Controls.Add(label, 1, nextRow++);

            return nextRow;
        }

        /// <summary>
        /// Same four-row layout as AddHumidityAlarm, for the first insulation alarm: a heading row,
        /// then indoor, outdoor and thermal index rows indented by 12.
        /// </summary>
        private int AddInsulationAlarm(int nextRow)
        {
            FileInformation.InsulationAlarm insulation = FileInformation.InsulationAlarms[0];
            LabelX label = this.CreateLabel("Insulation temp.");
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Controls.Add(label, 0, nextRow);
            label = this.CreateLabel(insulation.alarmTemp);
            this._tableLayoutPanel.Controls.Add(label, 1, nextRow++);

            //
            //indoorTemp
            //
            label = this.CreateLabel("Indoor temp.");
            label.PaddingLeft = 12;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Controls.Add(label, 0, nextRow);
            label = this.CreateLabel(insulation.indoorTemp);
            this._tableLayoutPanel.Controls.Add(label, 1, nextRow++);

            //
            //outdoorTemp
            //
            label = this.CreateLabel("Outdoor temp.");
            label.PaddingLeft = 12;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Controls.Add(label, 0, nextRow);
            label = this.CreateLabel(insulation.outdoorTemp);
            this._tableLayoutPanel.Controls.Add(label, 1, nextRow++);

            //
            //thermalIndex
            //
            label = this.CreateLabel("Thermal index");
            label.PaddingLeft = 12;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Controls.Add(label, 0, nextRow);
            label = this.CreateLabel(insulation.thermalIndex);
            this._tableLayoutPanel.Controls.Add(label, 1, nextRow++);

            return nextRow;
        }

        /// <summary>
        /// Row count given to the main table before filling: a fixed count for each alarm block
        /// present, plus one row per spot, area and line.
        /// </summary>
        private int CountRows()
        {
            int rows = 0;
            if (FileInformation.InsulationAlarms.Count > 0)
            {
                rows += 3;
            }

            if (FileInformation.HumidityAlarms.Count > 0)
            {
                rows += 4;
            }

            rows += FileInformation.Spots.Count;
            rows += FileInformation.Areas.Count;
            rows += FileInformation.Lines.Count;
            return rows;
        }

        /// <summary>
        /// Creates an auto-sized, transparent, themed label for the main table; its 1-pixel top and
        /// bottom margins differ from the meter-link labels.
        /// </summary>
        private LabelX CreateLabel(string label)
        {
            LabelX x = new LabelX()
            {
                Margin = new System.Windows.Forms.Padding(3, 1, 0, 1),
                AutoSize = true,
                BackColor = Color.Transparent,
                Text = label
            };

            ApplyStyletoLabel(ref x);
            return x;
        }

        /// <summary>
        /// Meter-link labels start without text, get their text from the split reading, and show
        /// the shared tooltip on hover.
        /// </summary>
        private LabelX CreateMeterLinkLabel()
        {
            LabelX x = new LabelX()
            {
                Margin = new System.Windows.Forms.Padding(3, 0, 0, 0),
                AutoSize = true,
                BackColor = Color.Transparent,
            };

            x.MouseEnter += this.SensorData_MouseEnter;
            x.MouseLeave += this.SensorData_MouseLeave;

            ApplyStyletoLabel(ref x);
            return x;
        }

        /// <summary>
        /// The main table is docked to the top and the meter-link table is not, so the meter-link
        /// width is copied here whenever the main table resizes.
        /// </summary>
        private void _tableLayoutPanel_Resize(object sender, EventArgs e)
        {
            TableLayoutPanel tab = this._tableLayoutPanel;

            int width = tab.Width;
            this._tableLayoutPanelMeterLink.Width = width;
        }

        /// <summary>
        /// When a vertical scrollbar shows, 22 pixels are reserved for it; each child, the two
        /// expandable panels, then gets that width minus the table margins.
        /// </summary>
        private void _tableLayoutPanelMeterLink_Resize(object sender, EventArgs e)
        {
            TableLayoutPanel tab = this._tableLayoutPanelMeterLink;

            int width = tab.Width;

            if (tab.VerticalScroll.Visible)
            {
                width -= 22;
            }

            foreach (Control control in tab.Controls)
            {
                control.Width = width - tab.Margin.Left - tab.Margin.Right;
            }
        }

        /// <summary>
        /// Font and fore colour come from the theme stylesheet; black is passed by ref as the
        /// starting colour, which the call may replace.
        /// </summary>
        private void ApplyStyletoLabel(ref LabelX label)
        {
            var color = System.Drawing.Color.Black;
            Font f = ValvobexThemes.ParseStylesheet.GetFontStyle("LabelStyle", "Organise", "RightPanel", "Label", ref color);
            label.Font = f;
            label.ForeColor = color;
        }

        /// <summary>
        /// Shared by the main, MO and EX tables; draws a gray rectangle around each occupied cell.
        /// Rectangles start one pixel to the left so neighbouring borders overlap into single
        /// lines. Non-first columns are widened by 1 or 2 pixels, and the last row is one pixel
        /// shorter so its bottom edge stays inside the cell.
        /// </summary>
        private void _tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            TableLayoutPanel panel = sender as TableLayoutPanel;
            Control control = panel.GetControlFromPosition(e.Column, e.Row);

            // Empty cells get no border, so rows counted in RowCount but never filled stay blank.
            if (control != null)
            {
                Graphics gfx = e.Graphics;

                if (e.Row == panel.RowCount - 1)
                {
                    if (e.Column == 0)
                    {
                        gfx.DrawRectangle(System.Drawing.Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width, e.CellBounds.Height - 1);
                    }
                    else
                    {
                        gfx.DrawRectangle(System.Drawing.Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width + 1, e.CellBounds.Height - 1);
                    }
                }
                else
                {
                    if (e.Column == 0)
                    {
                        gfx.DrawRectangle(System.Drawing.Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width, e.CellBounds.Height);
                    }
                    else
                    {
                        gfx.DrawRectangle(System.Drawing.Pens.Gray, e.CellBounds.Location.X - 1, e.CellBounds.Location.Y, e.CellBounds.Width + 2, e.CellBounds.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the designer container, if there is one, before the base class disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: creates the tables and the two expandable panels with 20-pixel
        /// titles and 3-pixel padding, which the 31-pixel height arithmetic elsewhere relies on. It
        /// also wires the CellPaint, Resize, ExpandedChanged and mouse handlers. FillInformation
        /// replaces the row styles and panel positions set here when it clears and refills the
        /// tables.
        /// </summary>
        private void InitializeComponent()
        {
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._tableLayoutPanelMeterLink = new System.Windows.Forms.TableLayoutPanel();
            this.expandablePanelMOSeries = new DevComponents.DotNetBar.ExpandablePanel();
            this.tableLayoutMOSeries = new System.Windows.Forms.TableLayoutPanel();
            this.expandablePanelEXSeries = new DevComponents.DotNetBar.ExpandablePanel();
            this.tableLayoutEXSeries = new System.Windows.Forms.TableLayoutPanel();
            this._tableLayoutPanelMeterLink.SuspendLayout();
            this.expandablePanelMOSeries.SuspendLayout();
            this.expandablePanelEXSeries.SuspendLayout();
            this.SuspendLayout();
            //
            // _tableLayoutPanel
            //
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 9;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(688, 10);
            this._tableLayoutPanel.TabIndex = 0;
            this._tableLayoutPanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this._tableLayoutPanel_CellPaint);
            this._tableLayoutPanel.Resize += new System.EventHandler(this._tableLayoutPanel_Resize);
            //
            // _tableLayoutPanelMeterLink
            //
            this._tableLayoutPanelMeterLink.ColumnCount = 2;
            this._tableLayoutPanelMeterLink.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanelMeterLink.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanelMeterLink.Controls.Add(this.expandablePanelMOSeries, 1, 0);
            this._tableLayoutPanelMeterLink.Controls.Add(this.expandablePanelEXSeries, 1, 1);
            this._tableLayoutPanelMeterLink.Location = new System.Drawing.Point(0, 42);
            this._tableLayoutPanelMeterLink.Name = "_tableLayoutPanelMeterLink";
            this._tableLayoutPanelMeterLink.RowCount = 2;
            this._tableLayoutPanelMeterLink.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayoutPanelMeterLink.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayoutPanelMeterLink.Size = new System.Drawing.Size(682, 41);
            this._tableLayoutPanelMeterLink.TabIndex = 2;
            this._tableLayoutPanelMeterLink.Resize += new System.EventHandler(this._tableLayoutPanelMeterLink_Resize);
            //
            // expandablePanelMOSeries
            //
            this.expandablePanelMOSeries.CanvasColor = System.Drawing.Color.Transparent;
            this.expandablePanelMOSeries.CollapseDirection = DevComponents.DotNetBar.eCollapseDirection.TopToBottom;
            this.expandablePanelMOSeries.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expandablePanelMOSeries.Controls.Add(this.tableLayoutMOSeries);
            this.expandablePanelMOSeries.ExpandOnTitleClick = true;
            this.expandablePanelMOSeries.Location = new System.Drawing.Point(3, 3);
            this.expandablePanelMOSeries.Name = "expandablePanelMOSeries";
            this.expandablePanelMOSeries.Padding = new System.Windows.Forms.Padding(3);
            this.expandablePanelMOSeries.Size = new System.Drawing.Size(200, 14);
            this.expandablePanelMOSeries.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanelMOSeries.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanelMOSeries.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelMOSeries.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expandablePanelMOSeries.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandablePanelMOSeries.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expandablePanelMOSeries.Style.GradientAngle = 90;
            this.expandablePanelMOSeries.TabIndex = 0;
            this.expandablePanelMOSeries.TitleHeight = 20;
            this.expandablePanelMOSeries.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanelMOSeries.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelMOSeries.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expandablePanelMOSeries.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandablePanelMOSeries.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expandablePanelMOSeries.TitleStyle.GradientAngle = 90;
            this.expandablePanelMOSeries.TitleText = "Sensor:MO297";
            this.expandablePanelMOSeries.MouseLeave += new System.EventHandler(this.SensorData_MouseLeave);
            this.expandablePanelMOSeries.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandablePanelMOSeries_ExpandedChanged);
            this.expandablePanelMOSeries.MouseEnter += new System.EventHandler(this.SensorData_MouseEnter);
            //
            // tableLayoutMOSeries
            //
            this.tableLayoutMOSeries.ColumnCount = 2;
            this.tableLayoutMOSeries.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutMOSeries.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutMOSeries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutMOSeries.Location = new System.Drawing.Point(3, 23);
            this.tableLayoutMOSeries.Name = "tableLayoutMOSeries";
            this.tableLayoutMOSeries.RowCount = 2;
            this.tableLayoutMOSeries.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutMOSeries.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutMOSeries.Size = new System.Drawing.Size(194, 0);
            this.tableLayoutMOSeries.TabIndex = 1;
            this.tableLayoutMOSeries.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this._tableLayoutPanel_CellPaint);
            //
            // expandablePanelEXSeries
            //
            this.expandablePanelEXSeries.CanvasColor = System.Drawing.SystemColors.Control;
            this.expandablePanelEXSeries.CollapseDirection = DevComponents.DotNetBar.eCollapseDirection.TopToBottom;
            this.expandablePanelEXSeries.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expandablePanelEXSeries.Controls.Add(this.tableLayoutEXSeries);
            this.expandablePanelEXSeries.ExpandOnTitleClick = true;
            this.expandablePanelEXSeries.Location = new System.Drawing.Point(3, 23);
            this.expandablePanelEXSeries.Name = "expandablePanelEXSeries";
            this.expandablePanelEXSeries.Padding = new System.Windows.Forms.Padding(3);
            this.expandablePanelEXSeries.Size = new System.Drawing.Size(200, 14);
            this.expandablePanelEXSeries.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanelEXSeries.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanelEXSeries.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelEXSeries.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expandablePanelEXSeries.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expandablePanelEXSeries.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandablePanelEXSeries.Style.GradientAngle = 90;
            this.expandablePanelEXSeries.TabIndex = 2;
            this.expandablePanelEXSeries.TitleHeight = 20;
            this.expandablePanelEXSeries.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanelEXSeries.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelEXSeries.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expandablePanelEXSeries.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandablePanelEXSeries.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expandablePanelEXSeries.TitleStyle.GradientAngle = 90;
            this.expandablePanelEXSeries.TitleText = "Sensor:EX845";
            this.expandablePanelEXSeries.MouseLeave += new System.EventHandler(this.SensorData_MouseLeave);
            this.expandablePanelEXSeries.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandablePanelEXSeries_ExpandedChanged);
            this.expandablePanelEXSeries.MouseEnter += new System.EventHandler(this.SensorData_MouseEnter);
            //
            // tableLayoutEXSeries
            //
            this.tableLayoutEXSeries.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutEXSeries.ColumnCount = 2;
            this.tableLayoutEXSeries.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutEXSeries.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutEXSeries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutEXSeries.Location = new System.Drawing.Point(3, 23);
            this.tableLayoutEXSeries.Name = "tableLayoutEXSeries";
            this.tableLayoutEXSeries.RowCount = 2;
            this.tableLayoutEXSeries.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutEXSeries.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutEXSeries.Size = new System.Drawing.Size(194, 0);
            this.tableLayoutEXSeries.TabIndex = 1;
            this.tableLayoutEXSeries.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this._tableLayoutPanel_CellPaint);
            //
            // AnalysisControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tableLayoutPanelMeterLink);
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "AnalysisControl";
            this.Size = new System.Drawing.Size(688, 86);
            this._tableLayoutPanelMeterLink.ResumeLayout(false);
            this.expandablePanelMOSeries.ResumeLayout(false);
            this.expandablePanelEXSeries.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
