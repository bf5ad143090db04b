/*
 * Shows one dropped image with its name and offers deletion through a mark that appears on hover.
 * The mark is an adorner added on mouse enter and removed on mouse leave. Clicking it raises
 * Change, and taking the display away is left to the subscriber.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Mosaik
{
    /// <summary>
    /// An image dropped for combining: its picture in a border, its name below, and a delete mark
    /// at the top-right corner while the pointer is over it.
    /// </summary>
    public class ImageDisplay : UserControl
    {
        public delegate void DeleteImage(object sender, EventArgs e);

        /// <summary>Raised when the user deletes the image.</summary>
        public event DeleteImage Change;

        public Image imgTaggedImage = new Image { Stretch = Stretch.Uniform, Margin = new Thickness(2) };
        public Border imgBorder = new Border { BorderBrush = Brushes.Gray, Margin = new Thickness(3) };
        public TextBlock tbImageName = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis, MaxWidth = 110 };

        /// <summary>
        /// 16 by 16 pixels, the size that DeleteMark draws at.
        /// </summary>
        private readonly Image _delete = new Image { Width = 16, Height = 16, Cursor = Cursors.Hand, ToolTip = "Delete" };
        private ImageAdorner _adorner;

        public ImageDisplay()
        {
            var panel = new StackPanel();
            imgBorder.Child = imgTaggedImage;
            panel.Children.Add(imgBorder);
            panel.Children.Add(tbImageName);
            Content = panel;
            _delete.Source = DeleteMark();
            _delete.MouseLeftButtonDown += (s, e) =>
            {
                // The press is marked handled so it doesn't bubble further.
                e.Handled = true;
                Change?.Invoke(this, EventArgs.Empty);
            };
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(imgBorder);
            // The layer is null until the border is in a visual tree that has one. The null check
            // on _adorner stops a second enter from adding a second mark.
            if (layer != null && _adorner == null)
            {
                _adorner = new ImageAdorner(imgBorder, _delete);
                layer.Add(_adorner);
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (_adorner != null)
            {
                // Clearing the field lets the next enter add a new mark.
                AdornerLayer.GetAdornerLayer(imgBorder)?.Remove(_adorner);
                _adorner = null;
            }
        }

        /// <summary>A red cross in a white circle.</summary>
        private static ImageSource DeleteMark()
        {
            var drawing = new DrawingGroup();
            using (DrawingContext dc = drawing.Open())
            {
                // A circle of radius 7 centred at (8,8) fills the 16-pixel square, and the two
                // lines from 5 to 11 cross at its centre.
                dc.DrawEllipse(Brushes.White, new Pen(Brushes.Gray, 1), new Point(8, 8), 7, 7);
                var pen = new Pen(Brushes.Red, 2);
                dc.DrawLine(pen, new Point(5, 5), new Point(11, 11));
                dc.DrawLine(pen, new Point(11, 5), new Point(5, 11));
            }
            return new DrawingImage(drawing);
        }
    }
}
