using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Mosaik
{
    /// <summary>
    /// A round handle on the correction canvas, centred on a line end; dragging it moves that end.
    /// Its circle is its content, so a hit on the circle finds the Dot as the circle's parent.
    /// </summary>
    public class Dot : UserControl
    {
        private const double Radius = 5;
        private Point _center;

        public Path ellipsePath;

        public Dot()
        {
            ellipsePath = new Path
            {
                Data = new EllipseGeometry(new Point(Radius, Radius), Radius, Radius),
                Fill = Brushes.White,
                Stroke = Brushes.White,
                StrokeThickness = 1,
                Cursor = System.Windows.Input.Cursors.Hand,
            };
            Content = ellipsePath;
        }

        /// <summary>The point on the canvas the dot is centred on.</summary>
        public Point Center
        {
            get { return _center; }
            set
            {
                _center = value;
                Canvas.SetLeft(this, value.X - Radius);
                Canvas.SetTop(this, value.Y - Radius);
            }
        }

        public Brush Stroke
        {
            get { return ellipsePath.Stroke; }
            set { ellipsePath.Stroke = value; }
        }
    }
}
