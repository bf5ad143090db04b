// Stand-in for the DevComponents DotNetBar control suite: plain WinForms controls with the
// members this product sets. It is not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { Office2007 }
    public enum eBarType { StatusBar }
    public enum eGrabHandleStyle { None, ResizeHandle }
    public enum eButtonColor { Flat, OrangeWithBackground }
    public enum eCornerType { Rounded, Round = Rounded }
    public enum eStyleBorderType { Solid }
    public enum eBorderType { SingleLine, RaisedInner }
    public enum eCollapseDirection { TopToBottom }
    public enum eMenuVisibility { VisibleAlways }
    public enum ePopupSide { Right }
    public enum eOrientation { Horizontal, Vertical }
    public enum eDockSide { Document }
    public enum eColorSchemePart
    {
        None, BarBackground, BarBackground2, BarDockedBorder, ItemText, ItemHotText, ItemHotBackground,
        ItemHotBackground2, ItemHotBorder, ItemPressedBackground, ItemPressedBackground2, ItemPressedBorder,
        ItemPressedText, PanelBackground, PanelBackground2, PanelBorder, PanelText,
    }

    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

    public class ExpandedChangeEventArgs : EventArgs
    {
        public ExpandedChangeEventArgs(bool expanded) { NewExpandedValue = expanded; }
        public bool NewExpandedValue { get; private set; }
    }

    /// <summary>A colour that may also name a part of the colour scheme.</summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>Style of panels and buttons (PanelEx.Style, ExpandablePanel.TitleStyle).</summary>
    public class ItemStyle
    {
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public StringAlignment Alignment { get; set; }
        public eBorderType Border { get; set; }
        public int BorderWidth { get; set; } = 1;
        public int GradientAngle { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public int MarginLeft { get; set; }
        public Font Font { get; set; }
        public bool WordWrap { get; set; }
    }

    /// <summary>Style of bars, group titles and label backgrounds.</summary>
    public class ElementStyle
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public int BackColorGradientAngle { get; set; }
        public Color BorderColor { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public int BorderBottomWidth { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerTypeTopLeft { get; set; }
        public eCornerType CornerTypeTopRight { get; set; }
        public Color TextColor { get; set; }
        public Font Font { get; set; }
    }

    /// <summary>
    /// BackgroundStyle and WordWrap are only stored in this stub and change nothing on screen,
    /// unlike DotNetBar's LabelX, which paints its background style.
    /// </summary>
    public class LabelX : Label
    {
        public LabelX() { BackColor = Color.Transparent; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public StringAlignment TextLineAlignment { get; set; }
        public bool WordWrap { get; set; }

        public StringAlignment TextAlignment
        {
            get { return TextAlign == ContentAlignment.MiddleCenter ? StringAlignment.Center : TextAlign == ContentAlignment.MiddleRight ? StringAlignment.Far : StringAlignment.Near; }
            set { TextAlign = value == StringAlignment.Center ? ContentAlignment.MiddleCenter : value == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft; }
        }

        public int PaddingLeft
        {
            get { return Padding.Left; }
            set { Padding = new Padding(value, Padding.Top, Padding.Right, Padding.Bottom); }
        }

        public int PaddingRight
        {
            get { return Padding.Right; }
            set { Padding = new Padding(Padding.Left, Padding.Top, value, Padding.Bottom); }
        }
    }

    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public string Tooltip { get; set; }
    }

    public class PanelEx : Panel
    {
        public ItemStyle Style { get; } = new ItemStyle();
        public ItemStyle StyleMouseDown { get; } = new ItemStyle();
        public ItemStyle StyleMouseOver { get; } = new ItemStyle();
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        /// <summary>Panels carry a caption that is painted with the style's colours.</summary>
        [Browsable(true)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Color back = Style.BackColor1.Color.IsEmpty ? BackColor : Style.BackColor1.Color;
            using (var brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(Text))
                return;
            var format = new StringFormat { Alignment = Style.Alignment, LineAlignment = StringAlignment.Center };
            Rectangle area = new Rectangle(Style.MarginLeft, 0, Width - Style.MarginLeft, Height);
            Color fore = Style.ForeColor.Color.IsEmpty ? ForeColor : Style.ForeColor.Color;
            using (var brush = new SolidBrush(fore))
                e.Graphics.DrawString(Text, Font, brush, area, format);
        }
    }

    /// <summary>A panel with a title bar that collapses it to the title's height.</summary>
    public class ExpandablePanel : PanelEx
    {
        private bool _expanded = true;
        private int _expandedHeight;

        public event ExpandChangeEventHandler ExpandedChanged;

        public ItemStyle TitleStyle { get; } = new ItemStyle();
        public eCollapseDirection CollapseDirection { get; set; }
        public bool ExpandOnTitleClick { get; set; }
        public int TitleHeight { get; set; } = 20;
        public string TitleText { get { return Text; } set { Text = value; } }
        public bool ExpandButtonVisible { get; set; } = true;

        /// <summary>Docked children lie below the title bar.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle area = base.DisplayRectangle;
                return new Rectangle(area.X, area.Y + TitleHeight, area.Width, Math.Max(0, area.Height - TitleHeight));
            }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value)
                    return;
                _expanded = value;
                if (!value)
                {
                    _expandedHeight = Height;
                    Height = TitleHeight;
                }
                else if (_expandedHeight > 0)
                    Height = _expandedHeight;
                ExpandedChanged?.Invoke(this, new ExpandedChangeEventArgs(value));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A title colour given only as a part of the colour scheme is drawn in the system's text colour.
            Color fore = !TitleStyle.ForeColor.Color.IsEmpty ? TitleStyle.ForeColor.Color
                : TitleStyle.ForeColor.ColorSchemePart != eColorSchemePart.None ? SystemColors.ControlText : ForeColor;
            using (var brush = new SolidBrush(fore))
                e.Graphics.DrawString((_expanded ? "- " : "+ ") + Text, Font, brush, 2, 2);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (ExpandOnTitleClick && e.Y < TitleHeight)
                Expanded = !Expanded;
        }
    }

    /// <summary>
    /// This stub is a plain Splitter that only stores these colours, unlike DotNetBar's
    /// ExpandableSplitter, which paints its grip and expand button in them.
    /// </summary>
    public class ExpandableSplitter : Splitter
    {
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }
    }

    /// <summary>A tool or status bar: a strip docked to an edge of its form, showing its items as buttons.</summary>
    public class Bar : Control, ISupportInitialize
    {
        private readonly ToolStrip _strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, Visible = false };
        private readonly BaseItem _root;

        public Bar()
        {
            _root = new BarRoot(this);
            Items = _root.SubItems;
            Controls.Add(_strip);
        }

        public SubItemsCollection Items { get; private set; }
        public eBarType BarType { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public eDockSide DockSide { get; set; }

        public eOrientation DockOrientation
        {
            get { return _strip.LayoutStyle == ToolStripLayoutStyle.VerticalStackWithOverflow ? eOrientation.Vertical : eOrientation.Horizontal; }
            set { _strip.LayoutStyle = value == eOrientation.Vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow; }
        }

        public void BeginInit() { }
        public void EndInit() => RecalcLayout();

        /// <summary>Shows the items again, as they are now.</summary>
        public void RecalcLayout()
        {
            _strip.Items.Clear();
            foreach (BaseItem item in Items)
            {
                ToolStripItem shown = ToToolStrip(item);
                if (shown == null)
                    continue;
                if (item.BeginGroup && _strip.Items.Count > 0)
                    _strip.Items.Add(new ToolStripSeparator());
                _strip.Items.Add(shown);
            }
            _strip.Visible = _strip.Items.Count > 0;
        }

        private static ToolStripItem ToToolStrip(BaseItem item)
        {
            var container = item as ControlContainerItem;
            if (container != null)
                return container.Control == null ? null : new ToolStripControlHost(container.Control);
            var button = item as ButtonItem;
            if (button == null)
                return null;
            ToolStripItem shown;
            if (button.SubItems.Count > 0)
            {
                var dropDown = new ToolStripDropDownButton(button.Text, button.Image);
                foreach (BaseItem sub in button.SubItems)
                {
                    ToolStripItem subItem = ToToolStrip(sub);
                    if (subItem != null)
                        dropDown.DropDownItems.Add(subItem);
                }
                shown = dropDown;
            }
            else
            {
                shown = new ToolStripButton(button.Text, button.Image, (s, e) => button.RaiseClick());
            }
            shown.DisplayStyle = button.Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
            shown.ToolTipText = button.Tooltip;
            shown.Enabled = button.Enabled;
            shown.Visible = button.Visible;
            return shown;
        }

        private class BarRoot : BaseItem
        {
            private readonly Bar _bar;
            public BarRoot(Bar bar) { _bar = bar; }
            public override Control ContainerControl => _bar;
            public override void Refresh() => _bar.RecalcLayout();
        }
    }

    /// <summary>
    /// An Office2007Form in this stub is a plain Form, unlike DotNetBar's, which draws its own
    /// Office 2007 style title bar and border.
    /// </summary>
    public class Office2007Form : Form
    {
    }

    namespace Rendering
    {
        public enum eOffice2007ColorScheme { Black }
    }

    public static class RibbonPredefinedColorSchemes
    {
        /// <summary>The forms of this product paint their own colours; the scheme changes nothing.</summary>
        public static void ChangeOffice2007ColorTable(Control control, Rendering.eOffice2007ColorScheme scheme)
        {
        }
    }

    public class SuperTooltip : Component
    {
        public string LicenseKey { get; set; }
    }

    /// <summary>A tooltip window that shows its text at the mouse.</summary>
    public class ToolTip : Component
    {
        private readonly System.Windows.Forms.ToolTip _tip = new System.Windows.Forms.ToolTip();
        private Form _owner;

        public string Text { get; set; }

        public void ShowToolTip()
        {
            _owner = Form.ActiveForm;
            if (_owner != null)
                _tip.Show(Text, _owner, _owner.PointToClient(Control.MousePosition));
        }

        public void Hide()
        {
            if (_owner != null)
                _tip.Hide(_owner);
        }
    }

    /// <summary>Base of the items that bars and groups hold. A change of how it shows is passed to its container.</summary>
    public class BaseItem : Component
    {
        private string _text;
        private bool _visible = true;
        private bool _enabled = true;

        public BaseItem() { SubItems = new SubItemsCollection(this); }

        public string Name { get; set; }
        public object Tag { get; set; }
        public bool BeginGroup { get; set; }
        public Cursor Cursor { get; set; }
        public BaseItem Parent { get; internal set; }
        public SubItemsCollection SubItems { get; private set; }
        public virtual Control ContainerControl => Parent?.ContainerControl;

        public virtual string Text
        {
            get { return _text; }
            set { _text = value; Changed(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Changed(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; Changed(); }
        }

        public event EventHandler Click;

        public void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);

        public virtual void RecalcSize() => ContainerControl?.PerformLayout();

        public virtual void Refresh() => ContainerControl?.Invalidate();

        protected void Changed()
        {
            if (Parent != null)
                Parent.Refresh();
            else
                Refresh();
        }
    }

    public class SubItemsCollection : CollectionBase
    {
        private readonly BaseItem _owner;

        public SubItemsCollection(BaseItem owner) { _owner = owner; }

        public BaseItem this[int index] => (BaseItem)List[index];

        public int Add(BaseItem item)
        {
            item.Parent = _owner;
            int index = List.Add(item);
            _owner.Refresh();
            return index;
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
                Add(item);
        }
    }

    /// <summary>A menu item; its sub items make a sub menu.</summary>
    public class ButtonItem : BaseItem
    {
        public ButtonItem() { }
        public string Tooltip { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public bool AutoExpandOnClick { get; set; }

        public Image Image
        {
            get { return _image; }
            set { _image = value; Changed(); }
        }

        private Image _image;
        public bool Checked { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        public ePopupSide PopupSide { get; set; }
    }

    /// <summary>An item that shows a control inside its group.</summary>
    public class ControlContainerItem : BaseItem
    {
        public Control Control { get; set; }
        public bool AllowItemResize { get; set; }
        public bool Stretch { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
    }

    /// <summary>A collapsible group of an ExplorerBar: a title and, when expanded, its items.</summary>
    public class ExplorerBarGroupItem : BaseItem
    {
        private bool _expanded;

        internal ExplorerBar Bar { get; set; }
        public override Control ContainerControl => Bar;

        public event EventHandler ExpandChange;

        public ElementStyle BackStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleHotStyle { get; } = new ElementStyle();
        public Image Image { get; set; }
        public bool DropShadow { get; set; }
        public bool ExpandButtonVisible { get; set; } = true;
        public Color ExpandBackColor { get; set; }
        public Color ExpandBorderColor { get; set; }
        public Color ExpandForeColor { get; set; }
        public Color ExpandHotBackColor { get; set; }
        public Color ExpandHotBorderColor { get; set; }
        public Color ExpandHotForeColor { get; set; }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value)
                    return;
                _expanded = value;
                ExpandChange?.Invoke(this, EventArgs.Empty);
                Bar?.RecalcLayout();
            }
        }
    }

    /// <summary>Stacks its groups: each title, then the controls of the expanded ones; scrolls when they are taller than it.</summary>
    public class ExplorerBar : ScrollableControl, ISupportInitialize
    {
        private const int TitleHeight = 24;
        private readonly List<Rectangle> _titles = new List<Rectangle>();

        public ExplorerBar()
        {
            Groups = new GroupCollection(this);
            AutoScroll = true;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        public GroupCollection Groups { get; private set; }
        public ElementStyle BackStyle { get; } = new ElementStyle();
        public ImageList GroupImages { get; set; }
        public ImageList Images { get; set; }
        public int GroupSpacing { get; set; }
        public void BeginInit() { }
        public void EndInit() => RecalcLayout();

        public void RecalcLayout()
        {
            _titles.Clear();
            // The width beside the scroll bar, when it shows (Mono's client area keeps its width).
            bool scrolls = VerticalScroll.Visible;
            int width = scrolls ? Math.Min(ClientSize.Width, Width - SystemInformation.VerticalScrollBarWidth) : ClientSize.Width, y = 0;
            foreach (ExplorerBarGroupItem group in Groups)
            {
                if (!group.Visible)
                {
                    ShowItems(group, false, width, ref y);
                    continue;
                }
                _titles.Add(new Rectangle(0, y, width, TitleHeight));
                y += TitleHeight;
                ShowItems(group, group.Expanded, width, ref y);
                y += GroupSpacing;
            }
            AutoScrollMinSize = new Size(0, y);
            if (VerticalScroll.Visible != scrolls)
                RecalcLayout();
            Invalidate();
        }

        private void ShowItems(ExplorerBarGroupItem group, bool show, int width, ref int y)
        {
            foreach (BaseItem item in group.SubItems)
            {
                Control control = (item as ControlContainerItem)?.Control;
                if (control == null)
                    continue;
                control.Visible = show;
                if (!show)
                    continue;
                control.SetBounds(0, y + AutoScrollPosition.Y, width, control.Height);
                y += control.Height;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_titles.Count > 0 || Groups.Count > 0)
                RecalcLayoutWithoutEvents();
        }

        private bool _inLayout;

        private void RecalcLayoutWithoutEvents()
        {
            if (_inLayout)
                return;
            _inLayout = true;
            try { RecalcLayout(); }
            finally { _inLayout = false; }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int i = 0;
            foreach (ExplorerBarGroupItem group in Groups)
            {
                if (!group.Visible || i >= _titles.Count)
                    continue;
                Rectangle title = _titles[i++];
                title.Offset(0, AutoScrollPosition.Y);
                Color back = group.TitleStyle.BackColor.IsEmpty || group.TitleStyle.BackColor.A == 0 ? Color.DimGray : group.TitleStyle.BackColor;
                using (var brush = new SolidBrush(back))
                    e.Graphics.FillRectangle(brush, title);
                int x = 4;
                if (group.Image != null)
                {
                    e.Graphics.DrawImage(group.Image, x, title.Y + (TitleHeight - 16) / 2, 16, 16);
                    x += 20;
                }
                Color text = group.TitleStyle.TextColor.IsEmpty ? ForeColor : group.TitleStyle.TextColor;
                using (var brush = new SolidBrush(text))
                    e.Graphics.DrawString(group.Text.Replace("&&", "&"), group.TitleStyle.Font ?? Font, brush, x, title.Y + 4);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = 0;
            foreach (ExplorerBarGroupItem group in Groups)
            {
                if (!group.Visible || i >= _titles.Count)
                    continue;
                if (_titles[i++].Contains(e.X, e.Y - AutoScrollPosition.Y))
                {
                    group.Expanded = !group.Expanded;
                    return;
                }
            }
        }

        public class GroupCollection : CollectionBase
        {
            private readonly ExplorerBar _bar;

            public GroupCollection(ExplorerBar bar) { _bar = bar; }

            public BaseItem this[int index] => (BaseItem)List[index];

            public int Add(BaseItem item)
            {
                if (item is ExplorerBarGroupItem group)
                    group.Bar = _bar;
                return List.Add(item);
            }

            public void AddRange(BaseItem[] items)
            {
                foreach (BaseItem item in items)
                    Add(item);
            }
        }
    }

    namespace Controls
    {
        public class CheckBoxX : CheckBox
        {
            public ElementStyle BackgroundStyle { get; } = new ElementStyle();

            public Color TextColor
            {
                get { return ForeColor; }
                set { ForeColor = value; }
            }
        }
    }

    namespace Metro
    {
        /// <summary>Holds the namespace that callers import; the Metro controls are not used.</summary>
        internal static class NamespaceHolder
        {
        }
    }
}
