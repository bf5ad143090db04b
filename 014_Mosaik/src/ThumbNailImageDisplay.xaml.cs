/*
 * A WPF user control that stores one thumbnail's data (an identifier, an IFormat image, an index,
 * a rectangle list, a selected flag, an image source and a size) in plain properties with no logic
 * of their own. Pressing the left mouse button on its border raises the Clicked event, with the
 * control itself as the sender. The FileType enum sits beside it in the same namespace.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Valvobex.Cronos.IR.Formats;
using System.Windows.Media;
using Size = System.Drawing.Size;

namespace Mosaik
{
    public partial class ThumbNailImageDisplay : UserControl
    {
        #region variables
        /// <summary>
        /// Starts as an empty list, so Roi returns a non-null list until a caller assigns one; the
        /// setter stores whatever reference it is given, null included.
        /// </summary>
        private List<Rectangle> roi = new List<Rectangle>();
        /// <summary>
        /// Defaults to 0 by 0 until MosaicSize is set.
        /// </summary>
        private Size mosaicSize = new Size();

        #endregion
        #region public variables
        /// <summary>
        /// Handlers receive the control itself along with the WPF mouse arguments, not the border
        /// that was clicked.
        /// </summary>
        public delegate void  ThumbnailMouseDown(ThumbNailImageDisplay sender, System.Windows.Input.MouseButtonEventArgs e);
        public event ThumbnailMouseDown Clicked;

        public Guid Identifier { get; set; }
        public IFormat IRImage { get; set; }
        public int ImageIndex { get; set; }
        public List<Rectangle> Roi
        {
            get
            {
                return roi;
            }
            set
            {
                roi = value;
            }
        }
        public bool isSelected { get; set; }
        public ImageSource originalImageSource { get; set; }
        public Size  MosaicSize
        {
            get
            {
                return mosaicSize;
            }
            set
            {
                mosaicSize = value;
            }
        }

        #endregion
        #region constructors

        public ThumbNailImageDisplay()
        {
            InitializeComponent();
        }

        #endregion
        #region eventHandlers

        private void imgThumbNailView_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void imgBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            
        }

        /// <summary>
        /// Any left clicks to the image border cause the bindable event to get kicked off.
        /// </summary>
        private void imgBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscribers Clicked is null, and invoking it would throw a
            // NullReferenceException, so the event is raised only when a handler is attached.
            if (Clicked != null)
            {
                this.Clicked(this, e);
            }
        }


        #endregion

    }

    public enum FileType
    {
        Video,
        Image,
        QC,
        IR,
        NotSupported
    }
}
