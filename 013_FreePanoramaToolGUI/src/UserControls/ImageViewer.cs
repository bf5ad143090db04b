/*
 * Shows one image file scaled to fit in a themed panel and passes double-clicks on it to
 * listeners. OpenImage loads the file into a detached bitmap copy so the stream can be closed at
 * once. On any load error it logs the exception and leaves the viewer empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValvobexThemes;
using log4net;using System.Reflection;
using System.IO;

namespace FreePanoramaTool.GUI.UserControls
{
    public class ImageViewer : UserControl
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox _pictureBox;

        public event EventHandler<EventArgs> ImageDoubleClicked;

        public ImageViewer()
        {
            InitializeComponent();
            ApplyStyles();
        }

        /// <summary>
        /// One stylesheet colour goes to both the picture box and the table, so the bars that Zoom
        /// mode leaves around an image blend with the panel.
        /// </summary>
        private void ApplyStyles()
        {
            Color color = ParseStylesheet.GetColor("CenterPanelBackground0", "Organise", "CenterPanel", "Background");
            _pictureBox.BackColor = color;
            tableLayoutPanel1.BackColor = color;
        }

        public void OpenImage(string fileName)
        {
            Stream stream = null;

            try
            {
                bool flag = false;
                // File.Open with only a mode asks for read-write access, so a read-only file first
                // has its attributes replaced by Archive alone; flag records this so ReadOnly can
                // be added back after loading.
                if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(fileName, FileAttributes.Archive);
                    flag = true;
                }

                stream = File.Open(fileName, FileMode.Open);
                Image img;
                using (Image src = Image.FromStream(stream))
                {
                    // An image from Image.FromStream needs its stream for its whole life; copying
                    // it into a new Bitmap lets the finally block close the stream while the
                    // picture box keeps the copy.
                    img = new Bitmap(src);
                }
                _pictureBox.Image = img;

                if (flag)
                {
                    File.SetAttributes(fileName, File.GetAttributes(fileName)
                                                 | FileAttributes.ReadOnly);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Open image", ex);
                _pictureBox.Image = null;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        private void _pictureBox_DoubleClick(object sender, EventArgs e)
        {
            // The local copy keeps the null check and the call on the same delegate.
            var handler = ImageDoubleClicked;
            if (handler != null)
                handler(this, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._pictureBox = new PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._pictureBox, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 84.47205F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 15.52795F));
            this.tableLayoutPanel1.Size = new Size(342, 322);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _pictureBox
            // 
            this._pictureBox.Dock = DockStyle.Fill;
            this._pictureBox.Location = new Point(3, 3);
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.Size = new Size(336, 266);
            this._pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this._pictureBox.TabIndex = 0;
            this._pictureBox.TabStop = false;
            this._pictureBox.DoubleClick += new EventHandler(this._pictureBox_DoubleClick);
            // 
            // ImageViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ImageViewer";
            this.Size = new Size(342, 322);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
