namespace FreePanoramaTool.GUI.UserControls
{
    partial class ViewStyleToolbar
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelX2Separator = new DevComponents.DotNetBar.LabelX();
            this.labelX1Separator = new DevComponents.DotNetBar.LabelX();
            this._labelThumbnails = new DevComponents.DotNetBar.LabelX();
            this._labelDetails = new DevComponents.DotNetBar.LabelX();
            this._labelFilmstrip = new DevComponents.DotNetBar.LabelX();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.labelX2Separator, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelX1Separator, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._labelThumbnails, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._labelDetails, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._labelFilmstrip, 4, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(801, 26);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // labelX2Separator
            // 
            this.labelX2Separator.AutoSize = true;
            this.labelX2Separator.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelX2Separator.ForeColor = System.Drawing.Color.Black;
            this.labelX2Separator.Location = new System.Drawing.Point(147, 3);
            this.labelX2Separator.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.labelX2Separator.Name = "labelX2Separator";
            this.labelX2Separator.Size = new System.Drawing.Size(6, 17);
            this.labelX2Separator.TabIndex = 4;
            this.labelX2Separator.Tag = "filmstrip";
            this.labelX2Separator.Text = "|";
            // 
            // labelX1Separator
            // 
            this.labelX1Separator.AutoSize = true;
            this.labelX1Separator.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelX1Separator.ForeColor = System.Drawing.Color.Black;
            this.labelX1Separator.Location = new System.Drawing.Point(82, 3);
            this.labelX1Separator.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.labelX1Separator.Name = "labelX1Separator";
            this.labelX1Separator.Size = new System.Drawing.Size(6, 17);
            this.labelX1Separator.TabIndex = 3;
            this.labelX1Separator.Tag = "filmstrip";
            this.labelX1Separator.Text = "|";
            // 
            // _labelThumbnails
            // 
            this._labelThumbnails.AutoSize = true;
            this._labelThumbnails.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelThumbnails.ForeColor = System.Drawing.Color.Black;
            this._labelThumbnails.Location = new System.Drawing.Point(3, 3);
            this._labelThumbnails.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this._labelThumbnails.Name = "_labelThumbnails";
            this._labelThumbnails.Size = new System.Drawing.Size(71, 17);
            this._labelThumbnails.TabIndex = 1;
            this._labelThumbnails.Tag = "thumbnails";
            this._labelThumbnails.Text = "Thumbnails";
            this._labelThumbnails.MouseLeave += new System.EventHandler(this.ViewStyleMouseLeave);
            this._labelThumbnails.Click += new System.EventHandler(this.ViewStyleClick);
            this._labelThumbnails.MouseEnter += new System.EventHandler(this.ViewStyleMouseEnter);
            // 
            // _labelDetails
            // 
            this._labelDetails.AutoSize = true;
            this._labelDetails.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelDetails.ForeColor = System.Drawing.Color.Black;
            this._labelDetails.Location = new System.Drawing.Point(96, 3);
            this._labelDetails.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this._labelDetails.Name = "_labelDetails";
            this._labelDetails.Size = new System.Drawing.Size(43, 17);
            this._labelDetails.TabIndex = 1;
            this._labelDetails.Tag = "details";
            this._labelDetails.Text = "Details";
            this._labelDetails.MouseLeave += new System.EventHandler(this.ViewStyleMouseLeave);
            this._labelDetails.Click += new System.EventHandler(this.ViewStyleClick);
            this._labelDetails.MouseEnter += new System.EventHandler(this.ViewStyleMouseEnter);
            // 
            // _labelFilmstrip
            // 
            this._labelFilmstrip.AutoSize = true;
            this._labelFilmstrip.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelFilmstrip.ForeColor = System.Drawing.Color.Black;
            this._labelFilmstrip.Location = new System.Drawing.Point(161, 3);
            this._labelFilmstrip.Margin = new System.Windows.Forms.Padding(8, 3, 16, 3);
            this._labelFilmstrip.Name = "_labelFilmstrip";
            this._labelFilmstrip.Size = new System.Drawing.Size(57, 17);
            this._labelFilmstrip.TabIndex = 1;
            this._labelFilmstrip.Tag = "filmstrip";
            this._labelFilmstrip.Text = "Film-strip";
            this._labelFilmstrip.MouseLeave += new System.EventHandler(this.ViewStyleMouseLeave);
            this._labelFilmstrip.Click += new System.EventHandler(this.ViewStyleClick);
            this._labelFilmstrip.MouseEnter += new System.EventHandler(this.ViewStyleMouseEnter);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.Controls.Add(this.tableLayoutPanel1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Margin = new System.Windows.Forms.Padding(0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(801, 26);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(206)))), ((int)(((byte)(206)))));
            this.panelEx1.Style.BackColor2.Color = System.Drawing.Color.White;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(115)))), ((int)(((byte)(115)))));
            this.panelEx1.Style.BorderWidth = 0;
            this.panelEx1.Style.CornerDiameter = 3;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 1;
            // 
            // ViewStyleToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.Controls.Add(this.panelEx1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ViewStyleToolbar";
            this.Size = new System.Drawing.Size(801, 26);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevComponents.DotNetBar.LabelX _labelThumbnails;
        private DevComponents.DotNetBar.LabelX _labelDetails;
        private DevComponents.DotNetBar.LabelX _labelFilmstrip;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.LabelX labelX2Separator;
        private DevComponents.DotNetBar.LabelX labelX1Separator;
    }
}
