namespace BradaNo
{
    partial class FilePropertiesControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._filenameLabel = new DevComponents.DotNetBar.LabelX();
            this._createdLabel = new DevComponents.DotNetBar.LabelX();
            this._modifiedLabel = new DevComponents.DotNetBar.LabelX();
            this._sizeLabel = new DevComponents.DotNetBar.LabelX();
            this._fileNameValue = new DevComponents.DotNetBar.LabelX();
            this._createdValue = new DevComponents.DotNetBar.LabelX();
            this._modifiedValue = new DevComponents.DotNetBar.LabelX();
            this._sizeValue = new DevComponents.DotNetBar.LabelX();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayoutPanel.Controls.Add(this._filenameLabel, 0, 0);
            this._tableLayoutPanel.Controls.Add(this._createdLabel, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._modifiedLabel, 0, 2);
            this._tableLayoutPanel.Controls.Add(this._sizeLabel, 0, 3);
            this._tableLayoutPanel.Controls.Add(this._fileNameValue, 1, 0);
            this._tableLayoutPanel.Controls.Add(this._createdValue, 1, 1);
            this._tableLayoutPanel.Controls.Add(this._modifiedValue, 1, 2);
            this._tableLayoutPanel.Controls.Add(this._sizeValue, 1, 3);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 4;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(186, 80);
            this._tableLayoutPanel.TabIndex = 2;
            // 
            // _filenameLabel
            // 
            this._filenameLabel.AutoSize = true;
            this._filenameLabel.Location = new System.Drawing.Point(3, 3);
            this._filenameLabel.Name = "_filenameLabel";
            this._filenameLabel.Size = new System.Drawing.Size(48, 15);
            this._filenameLabel.TabIndex = 0;
            this._filenameLabel.Text = "Filename";
            // 
            // _createdLabel
            // 
            this._createdLabel.AutoSize = true;
            this._createdLabel.Location = new System.Drawing.Point(3, 23);
            this._createdLabel.Name = "_createdLabel";
            this._createdLabel.Size = new System.Drawing.Size(42, 15);
            this._createdLabel.TabIndex = 0;
            this._createdLabel.Text = "Created";
            // 
            // _modifiedLabel
            // 
            this._modifiedLabel.AutoSize = true;
            this._modifiedLabel.Location = new System.Drawing.Point(3, 43);
            this._modifiedLabel.Name = "_modifiedLabel";
            this._modifiedLabel.Size = new System.Drawing.Size(68, 15);
            this._modifiedLabel.TabIndex = 0;
            this._modifiedLabel.Text = "Last modified";
            // 
            // _sizeLabel
            // 
            this._sizeLabel.AutoSize = true;
            this._sizeLabel.Location = new System.Drawing.Point(3, 63);
            this._sizeLabel.Name = "_sizeLabel";
            this._sizeLabel.Size = new System.Drawing.Size(24, 15);
            this._sizeLabel.TabIndex = 0;
            this._sizeLabel.Text = "Size";
            // 
            // _fileNameValue
            // 
            this._fileNameValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._fileNameValue.Location = new System.Drawing.Point(96, 3);
            this._fileNameValue.Name = "_fileNameValue";
            this._fileNameValue.Size = new System.Drawing.Size(87, 14);
            this._fileNameValue.TabIndex = 0;
            this._fileNameValue.Text = "Filename";
            // 
            // _createdValue
            // 
            this._createdValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._createdValue.Location = new System.Drawing.Point(96, 23);
            this._createdValue.Name = "_createdValue";
            this._createdValue.Size = new System.Drawing.Size(87, 14);
            this._createdValue.TabIndex = 0;
            this._createdValue.Text = "Created";
            // 
            // _modifiedValue
            // 
            this._modifiedValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._modifiedValue.Location = new System.Drawing.Point(96, 43);
            this._modifiedValue.Name = "_modifiedValue";
            this._modifiedValue.Size = new System.Drawing.Size(87, 14);
            this._modifiedValue.TabIndex = 0;
            this._modifiedValue.Text = "Last modified";
            // 
            // _sizeValue
            // 
            this._sizeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._sizeValue.Location = new System.Drawing.Point(96, 63);
            this._sizeValue.Name = "_sizeValue";
            this._sizeValue.Size = new System.Drawing.Size(87, 14);
            this._sizeValue.TabIndex = 0;
            this._sizeValue.Text = "Size";
            this._sizeValue.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // FilePropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "FilePropertiesControl";
            this.Size = new System.Drawing.Size(186, 80);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private DevComponents.DotNetBar.LabelX _filenameLabel;
        private DevComponents.DotNetBar.LabelX _createdLabel;
        private DevComponents.DotNetBar.LabelX _modifiedLabel;
        private DevComponents.DotNetBar.LabelX _sizeLabel;
        private DevComponents.DotNetBar.LabelX _fileNameValue;
        private DevComponents.DotNetBar.LabelX _createdValue;
        private DevComponents.DotNetBar.LabelX _modifiedValue;
        private DevComponents.DotNetBar.LabelX _sizeValue;
    }
}
