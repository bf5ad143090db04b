using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

/// <summary>
/// Lets a borderless window be resized: invisible grips along the edges and in the corners of
/// its content drag the window's sides. The portal and both wizards use it, so it stands in no
/// namespace of its own.
/// </summary>
public class WindowResizingAdorner : Adorner
{
    private const double GripSize = 6;
    private readonly VisualCollection m_grips;
    private readonly Window m_window;

    public WindowResizingAdorner(UIElement adornedElement, Window window)
        : base(adornedElement)
    {
        m_window = window;
        m_grips = new VisualCollection(this);
        // Edges first, so the corners lie above them. -1 moves the left or top side, 1 the right
        // or bottom side, 0 neither.
        int[,] sides = { { -1, 0 }, { 1, 0 }, { 0, -1 }, { 0, 1 }, { -1, -1 }, { 1, -1 }, { -1, 1 }, { 1, 1 } };
        for (int i = 0; i < sides.GetLength(0); i++)
        {
            m_grips.Add(CreateGrip(sides[i, 0], sides[i, 1]));
        }
    }

    private Thumb CreateGrip(int x, int y)
    {
        Thumb grip = new Thumb();
        grip.Tag = new Vector(x, y);
        grip.Opacity = 0;
        if (x == 0)
            grip.Cursor = Cursors.SizeNS;
        else if (y == 0)
            grip.Cursor = Cursors.SizeWE;
        else
            grip.Cursor = x == y ? Cursors.SizeNWSE : Cursors.SizeNESW;
        grip.DragDelta += (sender, e) => Resize(x, y, e.HorizontalChange, e.VerticalChange);
        return grip;
    }

    private void Resize(int x, int y, double dx, double dy)
    {
        if (x != 0)
        {
            double width = Math.Max(m_window.MinWidth, m_window.ActualWidth + x * dx);
            if (x < 0)
                m_window.Left += m_window.ActualWidth - width;
            m_window.Width = width;
        }
        if (y != 0)
        {
            double height = Math.Max(m_window.MinHeight, m_window.ActualHeight + y * dy);
            if (y < 0)
                m_window.Top += m_window.ActualHeight - height;
            m_window.Height = height;
        }
    }

    protected override int VisualChildrenCount
    {
        get { return m_grips.Count; }
    }

    protected override Visual GetVisualChild(int index)
    {
        return m_grips[index];
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        foreach (Thumb grip in m_grips)
        {
            Vector side = (Vector)grip.Tag;
            double left = side.X > 0 ? finalSize.Width - GripSize : 0;
            double top = side.Y > 0 ? finalSize.Height - GripSize : 0;
            double width = side.X == 0 ? finalSize.Width : GripSize;
            double height = side.Y == 0 ? finalSize.Height : GripSize;
            grip.Arrange(new Rect(left, top, width, height));
        }
        return finalSize;
    }
}
