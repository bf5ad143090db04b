/*
 * Draws a crop rectangle over an element and lets the user edit it. A left press decides whether
 * the drag resizes from a corner or moves the whole rectangle, and captures the mouse. Each move
 * rebuilds the rectangle from the one saved at the press, clamps it to the element and raises
 * CropChanged. Release ends the drag.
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
    /// The crop rectangle over an image: the area outside it is shaded with Fill, dragging inside
    /// moves it and dragging near a corner resizes it. CropChanged follows every change.
    /// </summary>
    public class CroppingAdorner : Adorner
    {
        /// <summary>
        /// Side of the drawn corner squares, and the hit tolerance around each corner in pixels on
        /// each axis.
        /// </summary>
        private const double Grip = 8;
        private Rect _clip;
        private Point _start;
        private Rect _startClip;
        private bool _moving;
        /// <summary>
        /// Index into Corners (0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left), or -1 when
        /// no corner is held.
        /// </summary>
        private int _corner = -1;

        public static readonly RoutedEvent CropChangedEvent = EventManager.RegisterRoutedEvent(
            "CropChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CroppingAdorner));

        public CroppingAdorner(UIElement adornedElement, Rect clip) : base(adornedElement)
        {
            _clip = clip;
            Fill = new SolidColorBrush(Color.FromArgb(110, 0, 0, 0));
            IsHitTestVisible = true;
        }

        public event RoutedEventHandler CropChanged
        {
            add { AddHandler(CropChangedEvent, value); }
            remove { RemoveHandler(CropChangedEvent, value); }
        }

        /// <summary>The control the crop belongs to.</summary>
        public new FrameworkElement Parent { get; set; }

        public Brush Fill { get; set; }

        public Rect ClippingRectangle => _clip;

        private Rect Bounds => new Rect(AdornedElement.RenderSize);

        protected override void OnRender(DrawingContext drawingContext)
        {
            var outside = new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(Bounds), new RectangleGeometry(_clip));
            drawingContext.DrawGeometry(Fill, null, outside);
            drawingContext.DrawRectangle(Brushes.Transparent, new Pen(Brushes.White, 1), _clip);
            foreach (Point corner in Corners(_clip))
                drawingContext.DrawRectangle(Brushes.White, null, new Rect(corner.X - Grip / 2, corner.Y - Grip / 2, Grip, Grip));
        }

        private static Point[] Corners(Rect r) => new[] { r.TopLeft, r.TopRight, r.BottomRight, r.BottomLeft };

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            _start = e.GetPosition(this);
            _startClip = _clip;
            Point[] corners = Corners(_clip);
            // Corners are tested before the interior, so a press near a corner inside the
            // rectangle resizes rather than moves.
            _corner = Array.FindIndex(corners, c => Math.Abs(c.X - _start.X) <= Grip && Math.Abs(c.Y - _start.Y) <= Grip);
            _moving = _corner < 0 && _clip.Contains(_start);
            if (_moving || _corner >= 0)
                CaptureMouse();
            // The press is handled whether or not it hit the rectangle, so it never reaches the
            // adorned element.
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!IsMouseCaptured)
                return;
            // The offset is measured from the press point and applied to the rectangle saved then,
            // so small errors don't build up over many moves.
            Vector d = e.GetPosition(this) - _start;
            Rect r = _startClip;
            if (_moving)
                r.Offset(d);
            else
            {
                double left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom;
                // Corners 0 and 3 move the left edge and corners 0 and 1 move the top edge; the
                // other corners move the right and bottom edges.
                if (_corner == 0 || _corner == 3) left += d.X; else right += d.X;
                if (_corner == 0 || _corner == 1) top += d.Y; else bottom += d.Y;
                // Min and Max let a corner cross the opposite edge. Dragging the bottom-right
                // corner of (10,10,100,50) left by 120 gives right = -10, so the rectangle runs
                // from x = -10 to x = 10 before clamping.
                r = new Rect(new Point(Math.Min(left, right), Math.Min(top, bottom)), new Point(Math.Max(left, right), Math.Max(top, bottom)));
            }
            // The rectangle is clamped to the element. A drag that leaves no overlap gives an
            // empty rectangle, and the previous one is kept.
            r.Intersect(Bounds);
            if (r.IsEmpty)
                return;
            _clip = r;
            InvalidateVisual();
            RaiseEvent(new RoutedEventArgs(CropChangedEvent, this));
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            ReleaseMouseCapture();
            _moving = false;
            _corner = -1;
        }
    }
}
