namespace Mosaik
{
    partial class CameraPropertiesControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._filterLabel = new DevComponents.DotNetBar.LabelX();
            this._filterValue = new DevComponents.DotNetBar.LabelX();
            this._lensLabel = new DevComponents.DotNetBar.LabelX();
            this._lensValue = new DevComponents.DotNetBar.LabelX();
            this._modelLabel = new DevComponents.DotNetBar.LabelX();
            this._modelValue = new DevComponents.DotNetBar.LabelX();
            this._serialLabel = new DevComponents.DotNetBar.LabelX();
            this._serialValue = new DevComponents.DotNetBar.LabelX();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this._filterLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this._filterValue, 1, 0);
            this.tableLayoutPanel.Controls.Add(this._lensLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this._lensValue, 1, 1);
            this.tableLayoutPanel.Controls.Add(this._modelLabel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this._modelValue, 1, 2);
            this.tableLayoutPanel.Controls.Add(this._serialLabel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this._serialValue, 1, 3);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(151, 89);
            this.tableLayoutPanel.TabIndex = 2;
            this.tableLayoutPanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tableLayoutPanel_CellPaint);
            // 
            // _filterLabel
            // 
            this._filterLabel.AutoSize = true;
            this._filterLabel.Location = new System.Drawing.Point(3, 3);
            this._filterLabel.Name = "_filterLabel";
            this._filterLabel.Size = new System.Drawing.Size(27, 15);
            this._filterLabel.TabIndex = 0;
            this._filterLabel.Text = "Filter";
            // 
            // _filterValue
            // 
            this._filterValue.AutoSize = true;
            this._filterValue.Location = new System.Drawing.Point(78, 3);
            this._filterValue.Name = "_filterValue";
            this._filterValue.Size = new System.Drawing.Size(8, 15);
            this._filterValue.TabIndex = 0;
            this._filterValue.Text = "x";
            // 
            // _lensLabel
            // 
            this._lensLabel.AutoSize = true;
            this._lensLabel.Location = new System.Drawing.Point(3, 24);
            this._lensLabel.Name = "_lensLabel";
            this._lensLabel.Size = new System.Drawing.Size(26, 15);
            this._lensLabel.TabIndex = 0;
            this._lensLabel.Text = "Lens";
            // 
            // _lensValue
            // 
            this._lensValue.AutoSize = true;
            this._lensValue.Location = new System.Drawing.Point(78, 24);
            this._lensValue.Name = "_lensValue";
            this._lensValue.Size = new System.Drawing.Size(8, 15);
            this._lensValue.TabIndex = 0;
            this._lensValue.Text = "x";
            // 
            // _modelLabel
            // 
            this._modelLabel.AutoSize = true;
            this._modelLabel.Location = new System.Drawing.Point(3, 45);
            this._modelLabel.Name = "_modelLabel";
            this._modelLabel.Size = new System.Drawing.Size(33, 15);
            this._modelLabel.TabIndex = 0;
            this._modelLabel.Text = "Model";
            // 
            // _modelValue
            // 
            this._modelValue.AutoSize = true;
            this._modelValue.Location = new System.Drawing.Point(78, 45);
            this._modelValue.Name = "_modelValue";
            this._modelValue.Size = new System.Drawing.Size(8, 15);
            this._modelValue.TabIndex = 0;
            this._modelValue.Text = "x";
            // 
            // _serialLabel
            // 
            this._serialLabel.AutoSize = true;
            this._serialLabel.Location = new System.Drawing.Point(3, 66);
            this._serialLabel.Name = "_serialLabel";
            this._serialLabel.Size = new System.Drawing.Size(71, 15);
            this._serialLabel.TabIndex = 0;
            this._serialLabel.Text = "Serial number";
            // 
            // _serialValue
            // 
            this._serialValue.AutoSize = true;
            this._serialValue.Location = new System.Drawing.Point(78, 66);
            this._serialValue.Name = "_serialValue";
            this._serialValue.Size = new System.Drawing.Size(8, 15);
            this._serialValue.TabIndex = 0;
            this._serialValue.Text = "x";
            // 
            // CameraPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "CameraPropertiesControl";
            this.Size = new System.Drawing.Size(151, 89);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private DevComponents.DotNetBar.LabelX _filterLabel;
        private DevComponents.DotNetBar.LabelX _filterValue;
        private DevComponents.DotNetBar.LabelX _lensLabel;
        private DevComponents.DotNetBar.LabelX _lensValue;
        private DevComponents.DotNetBar.LabelX _modelLabel;
        private DevComponents.DotNetBar.LabelX _modelValue;
        private DevComponents.DotNetBar.LabelX _serialLabel;
        private DevComponents.DotNetBar.LabelX _serialValue;
    }
}
