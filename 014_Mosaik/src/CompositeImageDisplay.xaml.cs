/*
 * Shows one image at a time from a list of stitched images, with first, previous, next and last
 * navigation, and lays editing overlays over it: a crop rectangle held in an adorner, two
 * draggable lines with endpoint dots for horizontal or vertical perspective correction, and curve
 * lines. A caller sets Tool, then calls CreateTool or AddCropRegion, which draw the overlay and
 * show Apply and Cancel. Mouse handlers move whole lines or single dots through shared fields.
 * Apply maps overlay positions to image coordinates with GainOffset, crops or corrects the frame,
 * re-renders it through a colorization pipeline and raises ImageCropped and imageSourceChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Valvobex.Cronos.Filter;
using Valvobex.Cronos.ImageProcessing;
using Valvobex.Cronos.IR.Formats;
using Valvobex.Cronos.IR;
using Valvobex.Cronos.Windows;

namespace Mosaik
{
    /// <summary>
    /// Interaction logic for CompositeImageDisplay.xaml
    /// UserControl to be used for viewing deconstructed panorama
    /// (presenting up to 3 images on the panel - 1 main image and 2 on each side)
    /// as well as for cropping stiched image
    /// </summary>
    public partial class CompositeImageDisplay : System.Windows.Controls.UserControl
    {
        #region Fields

        /// <summary>
        /// Constants defined for "Tag" properties in order to identify shapes (drawn 
        /// on canvas) that will not be removed while deleting "data overlay"
        /// </summary>
        private const string VERTICAL_CURVE_PERSPECTIVE_CORRECTION = "VerticalCurvePerspectiveCorrection";
        /// <summary>
        /// The tags are matched by exact string comparison: RemoveOtherTools tests them on Line
        /// children and RemoveTool tests them on Path children, so a shape is found only if it was
        /// created with the identical constant.
        /// </summary>
        private const string HORIZONTAL_CURVE_PERSPECTIVE_CORRECTION = "HorizontalCurvePerspectiveCorrection";
        private const string HORIZONTAL_LINE_PERSPECTIVE_CORRECTION = "HorizontalLinePerspectiveCorrection";
        private const string VERTICAL_LINE_PERSPECTIVE_CORRECTION = "VerticalLinePerspectiveCorrection";
        private const string HandV_LINE_PERSPECTIVE_CORRECTION = "Horizontal&VerticalLinePerspectiveCorrection";
        
        /// <summary>
        /// Images of the stitched panorama that can be navigated through
        /// </summary>
        private List<System.Windows.Media.ImageSource> stitchedImages = new List<System.Windows.Media.ImageSource>();
        /// <summary>
        /// List of points on the image (in logical coordinates) which are used 
        /// for correction of the image
        /// </summary>
        private List<System.Drawing.Point> _coordinates = new List<System.Drawing.Point>();
        // Lines used for drawing curvelinear reference plane
        Line lineHorizontalCurve, lineVerticalCurve;
        /// <summary>
        /// Class with filter that performs tilt correction filter
        /// </summary>
        PerspectiveCorrectionFilter _perspectiveCorrectionFilter = new PerspectiveCorrectionFilter();
        /// <summary>
        /// Enumaration for type of tool that is being used in tab (container for this user control)
        /// </summary>
        public enum ToolType { HAndVLine, VerticalLine, HorizontalLine, VerticalCurve, HorizontalCurve, Pointer, CropRegion, Crop, All };
        /// <summary>
        /// Holds the tool that is currently applied on the image
        /// </summary>
        ToolType tool;
        /// <summary>
        /// Object representing crop rectangle and regulating zooming and drag and drop 
        /// of points within that rectangle
        /// </summary>
        CroppingAdorner _clp;
        /// <summary>
        /// Object parameterizing image (containing FrameworkElement for determining proper parent, AdornerLayer...)
        /// used for cropping
        /// </summary>
        FrameworkElement _felCur;
        /// <summary>
        /// Used along with "crop" tool to specify coordinates and size of rectangle
        /// that crop-rectangle defines
        /// </summary>
        bool mouseDown = false;
        /// <summary>
        /// Image-space corners of the crop, filled by DoCrop and the crop branch of btnApply_Click
        /// from the adorner's clipping rectangle through GainOffset.LogicalToImage.
        /// </summary>
        System.Drawing.Point topLeft;
        System.Drawing.Point btmRight;
        /// <summary>
        /// Crop rectangle in frame coordinates, built as topLeft plus a size of btmRight minus
        /// topLeft; for corners (40,20) and (120,60) it is X 40, Y 20, width 80, height 40.
        /// </summary>
        System.Drawing.Rectangle rect;
        /// <summary>
        /// Reset to 0 whenever StitchedImages is assigned. The Goto methods index stitchedImages
        /// with it directly, so they depend on EnableNavigateButtons disabling the buttons at
        /// either end to keep it between 0 and Count - 1.
        /// </summary>
        int currentImageIndex = 0;                  // Used for idetifying which sub-image is currently viewing
        /// <summary>
        /// Image handed to AddCropRegion; the crop branch of Apply crops it, renders it and passes
        /// it to ImageCropped and imageSourceChanged.
        /// </summary>
        IFormat imageToBeCropped;
        /// <summary>
        /// Assigned Horizontal or Vertical by the straight-line branches of btnApply_Click just
        /// before the filter runs; the other tool branches pass on whatever value it holds at that
        /// moment.
        /// </summary>
        CorrectionMethod _correctionMethod;
        /// <summary>
        /// Values of drawn lines, used for performing perspective correction
        /// </summary>
        LineGeometry lineGeo1;
        /// <summary>
        /// Both geometries are shared by the vertical and the horizontal tool and are replaced each
        /// time either tool is created; the paths draw them directly, so changing StartPoint or
        /// EndPoint moves the line on screen.
        /// </summary>
        LineGeometry lineGeo2;
        /// <summary>
        /// Mask around points used for drawing/defining lines for vertical & horizontal correction,
        /// and holder of dragged points. Enables the line to be dragged
        /// </summary>
        System.Windows.Shapes.Path pathLineGeo1;
        /// <summary>
        /// Path showing lineGeo2 for the vertical tool; its own mouse handlers drag it as a whole.
        /// </summary>
        System.Windows.Shapes.Path pathLineGeo2;
        /// <summary>
        /// Paths of the horizontal tool; like the vertical pair they take lineGeo1 and lineGeo2 as
        /// Data, so the same geometry fields drive whichever tool was created last.
        /// </summary>
        System.Windows.Shapes.Path pathHorizontalLine1;
        System.Windows.Shapes.Path pathHorizontalLine2;
        /// <summary>
        /// Last mouse position, relative to this control, during a whole-line drag. Each move adds
        /// the difference to both endpoints: from (200,100) to (205,98) shifts the line by (+5,-2),
        /// and lastPoint becomes (205,98).
        /// </summary>
        Point lastPoint;
        /// <summary>
        /// Keeps track if line is being dragged
        /// </summary>
        private bool _trackingDraw = false;
        /// <summary>
        /// Point is a struct, so these are separate copies of the geometry endpoints; the drag code
        /// adjusts them and writes them back to lineGeo1 and lineGeo2, and
        /// SynchronizeDotsWithPoints reloads them from the dots.
        /// </summary>
        Point lineFirstStart;
        Point lineFirstEnd;
        Point lineSecondStart;
        Point lineSecondEnd;
        Line curveLine;
        /// <summary>
        /// Set to false when a curve tool is created and on double-click; _doubleClicked becomes
        /// true only on a double-click under one of the two curve tools.
        /// </summary>
        private bool _trackingCurveDraw = false;
        private bool _doubleClicked = false;
        // For identifying which line segment is being dragged and moved
        enum SelectedLine { None = 0, First, Second };
        /// <summary>
        /// Chooses which line the control-level MouseMove shifts. Line press handlers and dot drags
        /// set it; CreateVerticalLines resets it to None, while CreateHorizontalLines leaves its
        /// previous value.
        /// </summary>
        SelectedLine _selectedLine;
        /// <summary>
        /// Set when a press lands on the ellipse of a Dot and cleared on left-button release; while
        /// set, mouse moves reposition this dot.
        /// </summary>
        Dot draggedDot = null;
        /// <summary>
        /// Anchors for dot dragging: the new centre is startPointDot plus the mouse movement since
        /// the press. A dot at (100,50) pressed at (102,53) with the mouse now at (112,48) moves to
        /// (110,45).
        /// </summary>
        Point startPointMouse;
        Point startPointDot;
        /// <summary>
        /// Rebuilt on every mouse press from the image control's size and irImage.Frame, so irImage
        /// must be set before the user can click on the control.
        /// </summary>
        GainOffset _gainOffset = null;
        /// <summary>
        /// Frame source for perspective correction and for GainOffset in the press and Apply
        /// handlers; exposed through IRImage.
        /// </summary>
        IFormat irImage = null;
        /// <summary>
        /// Coordinates of the crop rectangle
        /// </summary>
        System.Drawing.Rectangle _cropCoordinates = new System.Drawing.Rectangle();
        /// <summary>
        /// Holder of filter pipeline
        /// </summary>
        Pipeline _pipeline = null;

        #endregion

        #region Events

        /// <summary>
        /// Enables the change of the selected image and the change of the image
        /// displayed in the CompositeImageDisplay control
        /// </summary>
        public event ImageCroppedHandler ImageCropped;
        /// <summary>
        /// Called after a crop or a correction is applied, with the image whose frame was changed.
        /// </summary>
        public delegate void ImageCroppedHandler(IFormat croppedImage);

        /// <summary>
        /// Navigation (going from one image to another) through the stiched image
        /// </summary>
        public event ImageNavigate ImageNavigated;
        /// <summary>
        /// Receives the new index after any of the four navigation moves.
        /// </summary>
        public delegate void ImageNavigate(int currentIndex);

        /// <summary>
        /// Event for when the action (crop, tilt...) is cancelled
        /// </summary>
        public event ActionCanceledHandler ActionCanceled;
        /// <summary>
        /// Raised from cancel and failure paths; every call site in this class passes ToolType.All.
        /// </summary>
        public delegate void ActionCanceledHandler(CompositeImageDisplay.ToolType tool);
        /// <summary>
        /// Event for when image source (displayed image) in the CompositeImageDisplay control has benn changed 
        /// </summary>
        public event ImageSourceChanged imageSourceChanged;
        /// <summary>
        /// Raised at the end of every Apply click with the source now shown and the image it came
        /// from.
        /// </summary>
        public delegate void ImageSourceChanged(ImageSource imageSource, IFormat irImage);

        #endregion

        #region Defined properties

        /// <summary>
        /// List of all images (original and merged sub-images)
        /// </summary>
        public List<System.Windows.Media.ImageSource> StitchedImages
        {
            // Assigning the list resets the index but does not change the displayed image or the
            // navigation buttons; those update on the next Goto call or an explicit
            // EnableNavigateButtons call.
            set
            {
                stitchedImages = value;
                currentImageIndex = 0;
            }
            get
            {
                return stitchedImages;
            }
        }
        /// <summary>
        /// Index of iamge that is visible on each update
        /// </summary>
        public int CurrentVisibleImageIndex
        {
            get
            {
                return currentImageIndex;
            }
            // Setting the index does not refresh the display; the next Previous or Next click
            // steps from the value stored here.
            set
            {
                currentImageIndex = value;
            }
        }
        /// <summary>
        /// Identification of tool that is dominant/selected and its behavior is expected
        /// </summary>
        public ToolType Tool
        {
            get { return tool; }
            // Apply and Cancel branch on this value and both set it back to All afterwards;
            // setting it alone draws nothing, CreateTool or AddCropRegion does that.
            set { tool = value; }
        }
        /// <summary>
        /// Index of image that will be used for setting it as a thumbnail
        /// </summary>
        public int ThumbnailImageIndex
        {
            get;
            set;
        }
        /// <summary>
        /// IR image in scrolling panel, control used for selecting image that is set as thumbnail,
        /// or for applying tools (rotating, flipping)
        /// </summary>
        public IFormat IRImage
        {
            get
            {
                return irImage;
            }
            set
            {
                irImage = value;
            }
        }
        /// <summary>
        /// Coordinates of the crop rectangle
        /// </summary>
        public System.Drawing.Rectangle CropCoordinates
        {
            set { _cropCoordinates = value; }
        }

        #endregion

        #region Constructor

        public CompositeImageDisplay()
        {
            // InitializeComponent must run first because the handlers below attach to
            // imgCompositeImage, which it creates.
            this.InitializeComponent();

            this.MouseEnter += new System.Windows.Input.MouseEventHandler(CompositeImageDisplay_MouseEnter);
            this.MouseMove += new System.Windows.Input.MouseEventHandler(CompositeImageDisplay_MouseMove);
            // Mouse events raised on canvas children bubble up to these control-level handlers
            // after the child's own handlers, so one press on a line runs both the line's handler
            // and the ones attached here.
            this.MouseDown += new System.Windows.Input.MouseButtonEventHandler(CompositeImageDisplay_MouseDown);
            this.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(CompositeImageDisplay_MouseLeftButtonDown);
            this.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(CompositeImageDisplay_MouseLeftButtonUp);
            imgCompositeImage.KeyUp += new KeyEventHandler(imgCompositeImage_KeyUp);
            // This handler marks the release handled, which stops it from reaching the
            // control-level MouseLeftButtonUp when the release is routed through the image.
            imgCompositeImage.MouseLeftButtonUp += new MouseButtonEventHandler(imgCompositeImage_MouseLeftButtonUp);
            this.MouseDoubleClick += new MouseButtonEventHandler(CompositeImageDisplay_MouseDoubleClick);
        }

        #endregion
        #region Drawing

        /// <summary>
        /// Entry point for the curvelinear reference plane; currently does nothing
        /// </summary>
        public void CreateSpline()
        {
        }

        /// <summary>
        /// Creates the lines of the curve tool and adds them to the canvas
        /// </summary> 
        private void CreateAndAddSpline(string tag)
        {
            // Both Lines are created with all coordinates at their default of zero, so they stay
            // zero-length until something sets X1, Y1, X2 and Y2; the shared tag is what lets
            // RemoveOtherTools keep them.
            this.lineHorizontalCurve = new Line();
            this.lineVerticalCurve = new Line();
            this.lineHorizontalCurve.Tag = tag;
            this.lineVerticalCurve.Tag = tag;

            this.lineHorizontalCurve.Stroke = System.Windows.Media.Brushes.White;
            this.lineHorizontalCurve.StrokeThickness = 2;
            this.lineVerticalCurve.Stroke = System.Windows.Media.Brushes.White;
            this.lineVerticalCurve.StrokeThickness = 2;

            this.recCanvas.Children.Add(lineHorizontalCurve);
            this.recCanvas.Children.Add(lineVerticalCurve);
        }
        /// <summary>
        /// Check if current tool is drawn on the image before creating another image
        /// </summary>
        private bool CheckToolExists(string tag)
        {
            // Returns true if any Line child carries the tag; Paths and Dots are not inspected.
            bool exisit = false;
            foreach (UIElement elm in recCanvas.Children)
            {
                Type tipElm = elm.GetType();
                // Comparing the full type name matches only the exact Line type, not types derived
                // from it.
                if (tipElm.FullName == "System.Windows.Shapes.Line")
                {
                    Line lnk = (Line)elm;
                    if (lnk.Tag != null && lnk.Tag.ToString() == tag)
                        exisit = true;
                }
            }
            return exisit;
        }
        
        private void RemoveOtherTools(string tag)
        {
            // Removes every Line whose tag is set and differs from the given one; untagged Lines
            // and all non-Line children stay.
            for (int i = 0; i < recCanvas.Children.Count; i++)
            {
                Type tipe = recCanvas.Children[i].GetType();
                if (tipe.FullName == "System.Windows.Shapes.Line")
                {
                    Line lnk = (Line)recCanvas.Children[i];
                    if (lnk.Tag != null && lnk.Tag.ToString() != tag)
                    {
                        recCanvas.Children.RemoveAt(i);
                        // RemoveAt shifts later children down one place, so the index steps back
                        // to examine the element that moved into slot i; with children [A, B, C]
                        // and B removed at i = 1, C is checked next at i = 1.
                        i--;
                    }
                }
            }
        }

        private void RemoveTool(string tag)
        {
            // Removes Paths tagged with the given string and every Dot regardless of tag, so all
            // endpoint handles go no matter which tool is being cleared.
            for (int i = 0; i < recCanvas.Children.Count; i++)
            {
                Type tipe = recCanvas.Children[i].GetType();
                if (tipe.FullName == "System.Windows.Shapes.Path")
                {
                    System.Windows.Shapes.Path path = (System.Windows.Shapes.Path)recCanvas.Children[i];
                    if (path.Tag != null && path.Tag.ToString() == tag)
                    {
                        recCanvas.Children.RemoveAt(i);
                        i--;
                    }
                }
                // Dots carry tags such as "Line11" that never equal a tool tag, so they are
                // matched by type here instead of by tag.
                if (tipe.FullName == "Mosaik.Dot")
                {
                    recCanvas.Children.RemoveAt(i);
                    i--;
                }
            }
        }
        /// <summary>
        /// Removes the drawing
        /// </summary>
        public void RemoveToolForAll()
        {
            // clear crop tool
            if (tool == ToolType.CropRegion)
            {
                // Removes the adorner but raises no ActionCanceled, unlike the line branches
                // below.
                RemoveCropFromCur();
                SetOkCancelButtons(false);
            }
            // if it's HORIZONTAL, clear it
            else if (tool == ToolType.HorizontalLine)
            {
                RemoveTool(HORIZONTAL_LINE_PERSPECTIVE_CORRECTION);
                SetOkCancelButtons(false);
                // ActionCanceled is invoked directly, so this branch requires a subscriber to be
                // attached.
                ActionCanceled(ToolType.All);
                _coordinates.Clear();
            }
            // if it's VERTICAL, clear it
            else if (tool == ToolType.VerticalLine)
            {
                RemoveTool(VERTICAL_LINE_PERSPECTIVE_CORRECTION);
                SetOkCancelButtons(false);
                ActionCanceled(ToolType.All);
                _coordinates.Clear();
            }
        }
        /// <summary>
        /// Creation of other tools on canvas
        /// </summary>
        public bool CreateTool(ToolType tool)
        {
            // Returns true only for the two curve tools; the straight-line tools report false even
            // though they draw lines and show Apply and Cancel.
            bool drawn = false;
            bool exisit = false;
            switch (tool)
            {
                case ToolType.VerticalCurve:
                    RemoveOtherTools(VERTICAL_CURVE_PERSPECTIVE_CORRECTION);
                    if (!exisit)
                    {
                        CreateAndAddSpline(VERTICAL_CURVE_PERSPECTIVE_CORRECTION);
                        _coordinates.Clear();
                        drawn = true;
                    }
                    _trackingCurveDraw = false;
                    _doubleClicked = false;
                    break;
                case ToolType.HorizontalCurve:
                    RemoveOtherTools(HORIZONTAL_CURVE_PERSPECTIVE_CORRECTION);
                    if (!exisit)
                    {
                        CreateAndAddSpline(HORIZONTAL_CURVE_PERSPECTIVE_CORRECTION);
                        _coordinates.Clear();
                        drawn = true;
                    }
                    _trackingCurveDraw = false;
                    _doubleClicked = false;
                    break;
                case ToolType.HorizontalLine:
                    // Points from an earlier tool are dropped, since Apply refills _coordinates
                    // from the line endpoints.
                    _coordinates.Clear();
                    CreateHorizontalLines();
                    SetOkCancelButtons(true);
                    break;
                case ToolType.VerticalLine:
                    _coordinates.Clear();
                    CreateVerticalLines();
                    SetOkCancelButtons(true);
                    break;
                // The HAndV case only clears points and strips other tools' Lines; it draws
                // nothing and leaves the buttons as they are.
                case ToolType.HAndVLine:
                    _coordinates.Clear();
                    RemoveOtherTools(HandV_LINE_PERSPECTIVE_CORRECTION);
                    break;
            }
            return drawn;
        }
        /// <summary>
        /// Creating dragable vertical lines that should be aligned with the line that is supposed to be horizontal
        /// and controlled by keyboard and mouse
        /// </summary>
        private void CreateVerticalLines()
        {
            // Clearing the canvas discards any previous lines and dots along with their handlers;
            // the crop rectangle lives in the adorner layer, not on recCanvas, so it is
            // unaffected.
            recCanvas.Children.Clear();

            pathLineGeo1 = new System.Windows.Shapes.Path();
            pathLineGeo2 = new System.Windows.Shapes.Path();
            pathLineGeo1.Stroke = System.Windows.Media.Brushes.White;
            pathLineGeo1.StrokeThickness = 2;
            pathLineGeo2.Stroke = System.Windows.Media.Brushes.White;
            pathLineGeo2.StrokeThickness = 2;
            pathLineGeo1.Tag = VERTICAL_LINE_PERSPECTIVE_CORRECTION;
            pathLineGeo2.Tag = VERTICAL_LINE_PERSPECTIVE_CORRECTION;

            // Fresh handlers are attached to the new Path objects each time, so earlier paths
            // dropped by Clear keep no handlers in this control.
            pathLineGeo1.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(pathLineGeo1_MouseLeftButtonDown);
            pathLineGeo1.MouseMove += new System.Windows.Input.MouseEventHandler(pathLineGeo1_MouseMove);
            pathLineGeo1.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(pathLineGeo1_MouseLeftButtonUp);
            pathLineGeo2.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(pathLineGeo2_MouseLeftButtonDown);
            pathLineGeo2.MouseMove += new System.Windows.Input.MouseEventHandler(pathLineGeo2_MouseMove);
            pathLineGeo2.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(pathLineGeo2_MouseLeftButtonUp);

            Dot firstStart = new Dot();
            firstStart.Tag = "Line11";
            Dot firstEnd = new Dot();
            firstEnd.Tag = "Line12";
            Dot secondStart = new Dot();
            secondStart.Tag = "Line21";
            Dot secondEnd = new Dot();
            secondEnd.Tag = "Line22";

            lineGeo1 = new LineGeometry();
            lineGeo1.StartPoint = new System.Windows.Point(recCanvas.ActualWidth / 2 - 50, recCanvas.ActualHeight / 2 - 100);
            firstStart.Center = lineGeo1.StartPoint;
            lineFirstStart = lineGeo1.StartPoint;
            lineGeo1.EndPoint = new System.Windows.Point(recCanvas.ActualWidth / 2 - 50, recCanvas.ActualHeight / 2 + 100);
            firstEnd.Center = lineGeo1.EndPoint;
            lineFirstEnd = lineGeo1.EndPoint;
            pathLineGeo1.Data = lineGeo1;

            lineGeo2 = new LineGeometry();
            lineGeo2.StartPoint = new System.Windows.Point(recCanvas.ActualWidth / 2 + 100, recCanvas.ActualHeight / 2 - 100);
            secondStart.Center = lineGeo2.StartPoint;
            lineSecondStart = lineGeo2.StartPoint;
            lineGeo2.EndPoint = new System.Windows.Point(recCanvas.ActualWidth / 2 + 100, recCanvas.ActualHeight / 2 + 100);
            secondEnd.Center = lineGeo2.EndPoint;
            lineSecondEnd = lineGeo2.EndPoint;
            pathLineGeo2.Data = lineGeo2;


            // The add order matters: Paths first, then the dots as line1 start, line1 end, line2
            // start, line2 end, which is the order SynchronizeDotsWithPoints reads as points[0] to
            // points[3].
            recCanvas.Children.Add(pathLineGeo1);
            recCanvas.Children.Add(pathLineGeo2);
            recCanvas.Children.Add(firstStart);
            recCanvas.Children.Add(firstEnd);
            recCanvas.Children.Add(secondStart);
            recCanvas.Children.Add(secondEnd);

            _selectedLine = SelectedLine.None;
        }

        private void pathLineGeo2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends the whole-line drag; mouseDown is shared with the other line handlers and the
            // control-level MouseMove.
            mouseDown = false;
        }

        /// <summary>
        /// Runs only while the pointer is over the path. Because it updates lastPoint first, the
        /// control-level MouseMove that follows in the bubble sees zero movement, so the line is
        /// not shifted twice; once the pointer leaves the path, the control handler alone keeps
        /// dragging via _selectedLine.
        /// </summary>
        private void pathLineGeo2_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown == true)
            {
                Point point = e.GetPosition(this);
                double distanceX = point.X - lastPoint.X;
                double distanceY = point.Y - lastPoint.Y;
                lastPoint = point;

                lineSecondStart.X += distanceX;
                lineSecondStart.Y += distanceY;
                lineSecondEnd.X += distanceX;
                lineSecondEnd.Y += distanceY;

                lineGeo2.StartPoint = lineSecondStart;
                lineGeo2.EndPoint = lineSecondEnd;

                Dot dot;
                foreach (UIElement element in recCanvas.Children)
                {
                    dot = element as Dot;
                    if (dot != null)
                    {
                        if (dot.Tag.ToString() == "Line21")
                            dot.Center = lineGeo2.StartPoint;
                        else if (dot.Tag.ToString() == "Line22")
                            dot.Center = lineGeo2.EndPoint;
                    }
                }
            }
        }

        private void pathLineGeo2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing a line selects it for dragging and shows its two dots in white; the other
            // line's dots keep their current colour.
            this.Cursor = Cursors.SizeAll;
            _selectedLine = SelectedLine.Second;
            Dot dot;
            foreach (UIElement element in recCanvas.Children)
            {
                dot = element as Dot;
                if (dot != null)
                {
                    if (dot.Tag.ToString() == "Line21" || dot.Tag.ToString() == "Line22")
                    {
                        dot.ellipsePath.Stroke = System.Windows.Media.Brushes.White;
                        dot.ellipsePath.Fill = System.Windows.Media.Brushes.White;
                    }
                }
            }
            // lastPoint is set only when no drag is in progress, so a repeat press during a drag
            // does not reset the reference position.
            if (!mouseDown)
            {
                lastPoint = e.GetPosition(this);
                mouseDown = true;
            }
        }

        /// <summary>
        /// Same release logic as the second line: only the shared flag is cleared.
        /// </summary>
        private void pathLineGeo1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mouseDown = false;
        }

        /// <summary>
        /// Same delta tracking as the second line's MouseMove, but this one also sets the SizeAll
        /// cursor on every move.
        /// </summary>
        private void pathLineGeo1_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown == true)
            {
                this.Cursor = Cursors.SizeAll;
                Point point = e.GetPosition(this);
                double distanceX = point.X - lastPoint.X;
                double distanceY = point.Y - lastPoint.Y;
                lastPoint = point;

                lineFirstStart.X += distanceX;
                lineFirstStart.Y += distanceY;
                lineFirstEnd.X += distanceX;
                lineFirstEnd.Y += distanceY;

                lineGeo1.StartPoint = lineFirstStart;
                lineGeo1.EndPoint = lineFirstEnd;

                Dot dot;
                foreach (UIElement element in recCanvas.Children)
                {
                    dot = element as Dot;
                    if (dot != null)
                    {
                        if (dot.Tag.ToString() == "Line11")
                            dot.Center = lineGeo1.StartPoint;
                        else if (dot.Tag.ToString() == "Line12")
                            dot.Center = lineGeo1.EndPoint;
                    }
                }
            }
        }

        private void pathLineGeo1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Cursor = Cursors.SizeAll;
            _selectedLine = SelectedLine.First;
            Dot dot;
            foreach (UIElement element in recCanvas.Children)
            {
                dot = element as Dot;
                if (dot != null)
                {
                    if (dot.Tag.ToString() == "Line11" || dot.Tag.ToString() == "Line12")
                    {
                        dot.ellipsePath.Stroke = System.Windows.Media.Brushes.White;
                        dot.ellipsePath.Fill = System.Windows.Media.Brushes.White;
                    }
                }
            }
            if (!mouseDown)
            {
                lastPoint = e.GetPosition(this);
                mouseDown = true;
            }
        }

        /// <summary>
        /// Builds the same two-line overlay as CreateVerticalLines, but with horizontal lines and
        /// the horizontal tool's tag; it does not reset _selectedLine.
        /// </summary>
        private void CreateHorizontalLines()
        {
            recCanvas.Children.Clear();

            pathHorizontalLine1 = new System.Windows.Shapes.Path();
            pathHorizontalLine2 = new System.Windows.Shapes.Path();
            pathHorizontalLine1.Stroke = System.Windows.Media.Brushes.White;
            pathHorizontalLine1.StrokeThickness = 2;
            pathHorizontalLine2.Stroke = System.Windows.Media.Brushes.White;
            pathHorizontalLine2.StrokeThickness = 2;

            pathHorizontalLine1.Tag = HORIZONTAL_LINE_PERSPECTIVE_CORRECTION;
            pathHorizontalLine2.Tag = HORIZONTAL_LINE_PERSPECTIVE_CORRECTION;

            pathHorizontalLine1.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(pathHorizontalLine1_MouseLeftButtonDown);
            pathHorizontalLine1.MouseMove += new System.Windows.Input.MouseEventHandler(pathHorizontalLine1_MouseMove);
            pathHorizontalLine1.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(pathHorizontalLine1_MouseLeftButtonUp);
            pathHorizontalLine2.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(pathHorizontalLine2_MouseLeftButtonDown);
            pathHorizontalLine2.MouseMove += new System.Windows.Input.MouseEventHandler(pathHorizontalLine2_MouseMove);
            pathHorizontalLine2.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(pathHorizontalLine2_MouseLeftButtonUp);

            Dot firstStart = new Dot();
            firstStart.Tag = "Line11";
            Dot firstEnd = new Dot();
            firstEnd.Tag = "Line12";
            Dot secondStart = new Dot();
            secondStart.Tag = "Line21";
            Dot secondEnd = new Dot();
            secondEnd.Tag = "Line22";

            lineGeo1 = new LineGeometry();
            lineGeo1.StartPoint = new System.Windows.Point(recCanvas.ActualWidth / 2 - 50, recCanvas.ActualHeight / 2 - 100);
            firstStart.Center = lineGeo1.StartPoint;
            lineFirstStart = lineGeo1.StartPoint;
            lineGeo1.EndPoint = new System.Windows.Point(recCanvas.ActualWidth / 2 + 100, recCanvas.ActualHeight / 2 - 100);
            firstEnd.Center = lineGeo1.EndPoint;
            lineFirstEnd = lineGeo1.EndPoint;
            pathHorizontalLine1.Data = lineGeo1;

            lineGeo2 = new LineGeometry();
            lineGeo2.StartPoint = new System.Windows.Point(recCanvas.ActualWidth / 2 - 50, recCanvas.ActualHeight / 2 + 100);
            secondStart.Center = lineGeo2.StartPoint;
            lineSecondStart = lineGeo2.StartPoint;
            lineGeo2.EndPoint = new System.Windows.Point(recCanvas.ActualWidth / 2 + 100, recCanvas.ActualHeight / 2 + 100);
            secondEnd.Center = lineGeo2.EndPoint;
            lineSecondEnd = lineGeo2.EndPoint;
            pathHorizontalLine2.Data = lineGeo2;

            // Same child order as the vertical tool, which SynchronizeDotsWithPoints relies on.
            recCanvas.Children.Add(pathHorizontalLine1);
            recCanvas.Children.Add(pathHorizontalLine2);
            recCanvas.Children.Add(firstStart);
            recCanvas.Children.Add(firstEnd);
            recCanvas.Children.Add(secondStart);
            recCanvas.Children.Add(secondEnd);
        }

        private void pathHorizontalLine2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mouseDown = false;
        }

        /// <summary>
        /// Identical delta logic to the vertical tool's second-line handler, applied to the
        /// horizontal tool's second path.
        /// </summary>
        private void pathHorizontalLine2_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown == true)
            {
                Point point = e.GetPosition(this);
                double distanceX = point.X - lastPoint.X;
                double distanceY = point.Y - lastPoint.Y;
                lastPoint = point;

                lineSecondStart.X += distanceX;
                lineSecondStart.Y += distanceY;
                lineSecondEnd.X += distanceX;
                lineSecondEnd.Y += distanceY;

                lineGeo2.StartPoint = lineSecondStart;
                lineGeo2.EndPoint = lineSecondEnd;

                Dot dot;
                foreach (UIElement element in recCanvas.Children)
                {
                    dot = element as Dot;
                    if (dot != null)
                    {
                        if (dot.Tag.ToString() == "Line21")
                            dot.Center = lineGeo2.StartPoint;
                        else if (dot.Tag.ToString() == "Line22")
                            dot.Center = lineGeo2.EndPoint;
                    }
                }
            }
        }

        private void pathHorizontalLine2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Cursor = Cursors.SizeAll;
            _selectedLine = SelectedLine.Second;
            Dot dot;
            foreach (UIElement element in recCanvas.Children)
            {
                dot = element as Dot;
                if (dot != null)
                {
                    if (dot.Tag.ToString() == "Line21" || dot.Tag.ToString() == "Line22")
                    {
                        dot.ellipsePath.Stroke = System.Windows.Media.Brushes.White;
                        dot.ellipsePath.Fill = System.Windows.Media.Brushes.White;
                    }
                }
            }
            if (!mouseDown)
            {
                lastPoint = e.GetPosition(this);
                mouseDown = true;
            }
        }

        private void pathHorizontalLine1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mouseDown = false;
        }

        /// <summary>
        /// Identical delta logic to the vertical tool's first-line handler, applied to the
        /// horizontal tool's first path.
        /// </summary>
        private void pathHorizontalLine1_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown == true)
            {
                this.Cursor = Cursors.SizeAll;
                Point point = e.GetPosition(this);
                double distanceX = point.X - lastPoint.X;
                double distanceY = point.Y - lastPoint.Y;
                lastPoint = point;

                lineFirstStart.X += distanceX;
                lineFirstStart.Y += distanceY;
                lineFirstEnd.X += distanceX;
                lineFirstEnd.Y += distanceY;

                lineGeo1.StartPoint = lineFirstStart;
                lineGeo1.EndPoint = lineFirstEnd;

                Dot dot;
                foreach (UIElement element in recCanvas.Children)
                {
                    dot = element as Dot;
                    if (dot != null)
                    {
                        if (dot.Tag.ToString() == "Line11")
                            dot.Center = lineGeo1.StartPoint;
                        else if (dot.Tag.ToString() == "Line12")
                            dot.Center = lineGeo1.EndPoint;
                    }
                }
            }
        }

        private void pathHorizontalLine1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Cursor = Cursors.SizeAll;
            _selectedLine = SelectedLine.First;
            Dot dot;
            foreach (UIElement element in recCanvas.Children)
            {
                dot = element as Dot;
                if (dot != null)
                {
                    if (dot.Tag.ToString() == "Line11" || dot.Tag.ToString() == "Line12")
                    {
                        dot.ellipsePath.Stroke = System.Windows.Media.Brushes.White;
                        dot.ellipsePath.Fill = System.Windows.Media.Brushes.White;
                    }
                }
            }
            if (!mouseDown)
            {
                lastPoint = e.GetPosition(this);
                mouseDown = true;
            }
        }

        #endregion

        #region Crop

        /// <summary>
        /// Response to user action in order to create crop tool over canvas
        /// </summary>
        public void AddCropRegion(IFormat panoramaImage)
        {
            // if _felCur contains crop in itself, remove it first
            if (_felCur != null)
            {
                // Takes down any earlier crop rectangle so only one adorner is active on the image
                // at a time.
                RemoveCropFromCur();
            }

            // The new crop rectangle starts out covering the whole displayed image, in the image
            // control's own units.
            Rect rectWindow = new Rect(0, 0, imgCompositeImage.ActualWidth, imgCompositeImage.ActualHeight);
            // GetAdornerLayer returns null when the image has no adorner layer above it, in which
            // case the Add call below throws; the control has to sit inside a visual tree that
            // provides one.
            AdornerLayer al = AdornerLayer.GetAdornerLayer(imgCompositeImage);
            _clp = new CroppingAdorner(imgCompositeImage, rectWindow);
            _clp.Parent = this;
            al.Add((Adorner)_clp);

            // Each new adorner gets its own subscription; the adorner removed earlier is simply
            // dropped along with its handler.
            _clp.CropChanged += new RoutedEventHandler(CropChanged);
            // A non-null _felCur marks a crop as active for RemoveCropFromCur and the KeyUp
            // handler; it stays set after the crop is removed.
            _felCur = imgCompositeImage;
            SetClipColorGrey();
            // Apply and Cancel set the shared drag flag back to false when the crop ends.
            mouseDown = true;

            // Only stored here; the image is not modified until Apply is clicked.
            imageToBeCropped = panoramaImage;

            SetOkCancelButtons(true);
        }
        /// <summary>
        /// Removes the crop rectangle
        /// </summary>
        public void RemoveCropRegion()
        {
            RemoveCropFromCur();
        }

        /// <summary>
        /// Cropping image (based on visible crop rectangle) and showing it in
        /// this same control
        /// </summary>
        public IFormat DoCrop(IFormat mosaikImage, Panorama panorama)
        {
            BitmapSourceUtilities bmpSource = new BitmapSourceUtilities();
            // Requires AddCropRegion to have run, since the clipping rectangle is read from the
            // adorner it creates.
            Rect rec = _clp.ClippingRectangle;

            // The logical rectangle is the displayed image's size, so LogicalToImage converts crop
            // corners from screen units to frame pixels.
            GainOffset mosaikImageGainOffset = new GainOffset(new System.Drawing.Rectangle(0, 0, (int)this.imgCompositeImage.ActualWidth, (int)this.imgCompositeImage.ActualHeight), mosaikImage.Frame);
            // Convert the Composite image corrdinates to Mosaik Image coordinates. 
            topLeft = mosaikImageGainOffset.LogicalToImage(new System.Drawing.Point((int)rec.TopLeft.X, (int)rec.TopLeft.Y));
            btmRight = mosaikImageGainOffset.LogicalToImage(new System.Drawing.Point((int)rec.BottomRight.X, (int)rec.BottomRight.Y));
            // Here the corners are used as LogicalToImage returns them; btnApply_Click is the path
            // that clamps them to zero and forces a minimum size of 1.
            rect = new System.Drawing.Rectangle((int)topLeft.X, (int)topLeft.Y, (int)(btmRight.X - topLeft.X), (int)(btmRight.Y - topLeft.Y));
            System.Drawing.Size newSize = new System.Drawing.Size(rect.Width, rect.Height);

            //Do cropping on thumbnail
            Valvobex.Cronos.ImageProcessing.Panorama.Crop(mosaikImage, rect);
            // The pipeline is rebuilt for the frame now held by the image, since the colorization
            // filter is chosen from the frame's type and settings.
            SetupFilterPipeline(mosaikImage.Frame);
            //Do cropping visually
            System.Windows.Media.ImageSource imgSource = bmpSource.CreateBitmapSource(RunFiltersBitmap(mosaikImage.Frame));

            // Clears any overlay shapes before the cropped image is shown in their place.
            recCanvas.Children.Clear();
            imgCompositeImage.Source = imgSource;
            
            btnApply.Visibility = Visibility.Hidden;
            btnCancel.Visibility = Visibility.Hidden;

            // Returns the same object it was given, so the caller sees the crop through its own
            // reference as well.
            return mosaikImage;
        }

        /// <summary>
        /// Entry point for drawing straight reference lines; currently does nothing
        /// </summary>
        public void CreateStraightLines() 
        {
        }

        #endregion

        #region ControlsEvents

        private void GotoFirstImage()
        {
            currentImageIndex = 0;
            // ElementAt throws on an empty list, so this needs at least one stitched image.
            imgCompositeImage.Source = stitchedImages.ElementAt(currentImageIndex);
            // UpdateLayout forces a layout pass so ActualWidth and ActualHeight match the new
            // image before any handler reads them.
            imgCompositeImage.UpdateLayout();
            // Shows a one-based position: index 2 of a five-image list reads "(3 / 5)".
            txtBlockImageCount.Text = "(" + (currentImageIndex + 1).ToString() + " / " + stitchedImages.Count.ToString() + ")";
            EnableNavigateButtons();
            if (ImageNavigated != null)
                ImageNavigated(currentImageIndex);
        }

        private void GotoPreviousImage()
        {
            // Going below zero throws on the indexer, so this relies on Previous being disabled at
            // index 0.
            currentImageIndex--;
            imgCompositeImage.Source = stitchedImages[currentImageIndex];
            imgCompositeImage.UpdateLayout();
            txtBlockImageCount.Text = "(" + (currentImageIndex + 1).ToString() + " / " + stitchedImages.Count.ToString() + ")";
            EnableNavigateButtons();
            if (ImageNavigated != null)
                ImageNavigated(currentImageIndex);
        }

        private void GotoNextImage()
        {
            // Going past the end throws on the indexer, so this relies on Next being disabled at
            // the last index.
            currentImageIndex++;
            imgCompositeImage.Source = stitchedImages[currentImageIndex];
            imgCompositeImage.UpdateLayout();
            txtBlockImageCount.Text = "(" + (currentImageIndex + 1).ToString() + " / " + stitchedImages.Count.ToString() + ")";
            EnableNavigateButtons();
            if (ImageNavigated != null)
                ImageNavigated(currentImageIndex);
        }

        private void GotoLastImage()
        {
            // Jumps to the final index, Count - 1; with an empty list this is -1 and the indexer
            // throws.
            currentImageIndex = stitchedImages.Count - 1;
            imgCompositeImage.Source = stitchedImages[currentImageIndex];
            imgCompositeImage.UpdateLayout();
            txtBlockImageCount.Text = "(" + (currentImageIndex + 1).ToString() + " / " + stitchedImages.Count.ToString() + ")";
            EnableNavigateButtons();
            if (ImageNavigated != null)
                ImageNavigated(currentImageIndex);
        }
        /// <summary>
        /// Perform tilt correction on image and display it on control
        /// </summary>
        private void RunPerspectiveCorrectionFilter(IFrame image)
        {
            // The same frame is passed as input and as the ref output, and callers then render
            // that frame, so they rely on the corrected pixels ending up there. Horizontal and
            // Vertical read the four points Apply placed in _coordinates.
            _perspectiveCorrectionFilter.ReplaceInput = true;
            _perspectiveCorrectionFilter.CorrectionMethod = _correctionMethod;
            _perspectiveCorrectionFilter.Points = _coordinates;
            _perspectiveCorrectionFilter.Update(ref image, image);
        }
        /// <summary>
        /// Controls sub-images behind the main image, since first image doesn't have
        /// any image behind it, and last doesn't have any image in front of it
        /// </summary>
        public void EnableNavigateButtons()
        {
            // With an empty list no button is changed.
            if (stitchedImages.Count > 0)
            {
                if (currentImageIndex == 0)
                {
                    btnImageFirst.IsEnabled = false;
                    btnImagePrev.IsEnabled = false;
                    btnImageNext.IsEnabled = true;
                    btnImageLast.IsEnabled = true;
                }

                // The checks run in sequence and later ones overwrite earlier ones. With one
                // image, index 0 first enables Next and Last, then enables First and Prev, and the
                // final check turns all four off.
                if (currentImageIndex == stitchedImages.Count - 1)
                {
                    btnImageFirst.IsEnabled = true;
                    btnImagePrev.IsEnabled = true;
                    btnImageNext.IsEnabled = false;
                    btnImageLast.IsEnabled = false;
                }

                if (currentImageIndex > 0 && currentImageIndex < stitchedImages.Count - 1)
                {
                    btnImageFirst.IsEnabled = true;
                    btnImagePrev.IsEnabled = true;
                    btnImageNext.IsEnabled = true;
                    btnImageLast.IsEnabled = true;
                }
                // when there is only one image
                if (currentImageIndex == 0 && currentImageIndex == stitchedImages.Count - 1)
                {
                    btnImageFirst.IsEnabled = false;
                    btnImagePrev.IsEnabled = false;
                    btnImageNext.IsEnabled = false;
                    btnImageLast.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Removing crop region from current object and its parent
        /// </summary>
        private void RemoveCropFromCur()
        {
            if (_felCur != null)
            {
                // The layer is looked up again from _felCur rather than stored, and the current
                // adorner is removed from it.
                AdornerLayer aly = AdornerLayer.GetAdornerLayer(_felCur);
                aly.Remove(_clp);
            }
        }

        /// <summary>
        /// Known event that refreshes the image based on crop rectangle
        /// </summary>
        private void CropChanged(object sender, RoutedEventArgs rea)
        {
            RefreshCropImage();
        }

        /// <summary>
        /// Reads the current crop rectangle
        /// </summary>
        private void RefreshCropImage()
        {
            if (_clp != null)
            {
                Rect rec = _clp.ClippingRectangle;
            }
        }

        /// <summary>
        /// Grey color (behind crop rectangle)
        /// </summary>
        private void SetClipColorGrey()
        {
            if (_clp != null)
            {
                System.Windows.Media.Color clr = System.Windows.Media.Colors.Black;
                // Alpha 110 out of 255 gives black at about 43 percent opacity.
                clr.A = byte.Parse("110");
                _clp.Fill = new SolidColorBrush(clr);
            }
        }

        /// <summary>
        /// Sets up the colorization filter pipeline used to prepare an IR image for presentation.
        /// </summary>
        /// <param name="irImage">The IR image for which the pipeline will be generated.</param>
        private void SetupFilterPipeline(IFrame irImage)
        {
        
            try
            {
                // A new pipeline replaces any previous one, so exactly one colorization filter is
                // active after each call.
                _pipeline = new Pipeline();

                IFusion fusionImage = irImage as IFusion;
                // Valid fusion frames pick a filter by fusion mode; MSX and Fusion share the same
                // filter, and any other mode falls back to signal-linear colorization.
                if (fusionImage != null && fusionImage.IsValid)
                {
                    switch (fusionImage.Mode)
                    {
                        case FusionMode.HighContrast:
                            _pipeline.Add(new HighContrastFusionColorizationFilter());
                            break;

                        case FusionMode.MSX:
                            _pipeline.Add(new FusionColorizationFilter());
                            break;

                        case FusionMode.Fusion:
                            _pipeline.Add(new FusionColorizationFilter());
                            break;

                        default:
                            _pipeline.Add(new SignalLinearColorizationFilter());
                            break;
                    }
                }
                else
                {
                    // Frames that are not fusion images but expose a colour distribution get the
                    // matching filter; unknown distributions and frames without it use histogram
                    // equalization.
                    IScale scaleImage = irImage as IScale;
                    if (scaleImage != null)
                    {
                        switch (scaleImage.ColorDistribution)
                        {
                            case Valvobex.Cronos.IR.ColorDistribution.HistogramEqualization:
                                _pipeline.Add(new HistogramEqualizationColorizationFilter());
                                break;

                            case Valvobex.Cronos.IR.ColorDistribution.LinearSignal:
                                _pipeline.Add(new SignalLinearColorizationFilter());
                                break;

                            case Valvobex.Cronos.IR.ColorDistribution.LinearTemperature:
                                _pipeline.Add(new TemperatureLinearColorizationFilter());
                                break;

                            case Valvobex.Cronos.IR.ColorDistribution.DDE:
                                _pipeline.Add(new DDEColorizationFilter());
                                break;

                            default:
                                _pipeline.Add(new HistogramEqualizationColorizationFilter());
                                break;
                        }
                    }
                    else
                    {
                        _pipeline.Add(new HistogramEqualizationColorizationFilter());
                    }
                }
            }
            catch (Exception)
            {
                // The bare throw keeps the original stack trace, so the exception reaches the
                // catch blocks in btnApply_Click unchanged.
                throw;
            }
        }

        private System.Drawing.Bitmap RunFiltersBitmap(IFrame irImage)
        {
            // Returns null when no pipeline has been built or no frame is given.
            if (_pipeline != null && irImage != null)
            {
                // The frame is locked for writing while the pipeline runs; the finally block
                // unlocks it even if Run or GetImage throws.
                irImage.LockWrite();
                try
                {
                    _pipeline.Run(ref irImage, irImage);
                    System.Drawing.Bitmap bitmap = _pipeline.GetImage();
                    return bitmap;
                }
                finally
                {
                    irImage.UnlockWrite();
                }
            }
            return null;
        }
        #endregion 

        #region Events
        /// <summary>
        /// Remove crop if it is enabled and a key is released during that state
        /// </summary>
        private void imgCompositeImage_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing any key on the image removes the crop rectangle, but the Apply and Cancel
            // buttons stay visible and Tool is unchanged.
            if (_felCur != null)
            {                
                RemoveCropFromCur();
            }
        }
        /// <summary>
        /// Actions that are performed while mouse is released after drag and drop event
        /// </summary>
        private void imgCompositeImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends any whole-line drag; marking the event handled keeps it from going on to the
            // control-level release handler.
            mouseDown = false;
            e.Handled = true;
        }
        /// <summary>
        /// Releasing point (that is being dragged) from the mouse, and enabling the movement of the image if needed, 
        /// and changing cursor to arrow
        /// </summary>
        void CompositeImageDisplay_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {  
            // Capture is taken only when a dot drag starts, so it is released only in that case.
            if (draggedDot != null)
            {
                this.ReleaseMouseCapture();
                draggedDot = null;
            }

            // Resets the SizeAll cursor set by the line press and move handlers.
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Double-click is used for ending the drawing process
        /// </summary>
        void CompositeImageDisplay_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Hides every handle by making the dots transparent; they stay on the canvas and can
            // still be hit.
            Dot dot;
            foreach (UIElement element in recCanvas.Children)
            {
                dot = element as Dot;
                if (dot != null)
                {
                    dot.ellipsePath.Stroke = System.Windows.Media.Brushes.Transparent;
                    dot.ellipsePath.Fill = System.Windows.Media.Brushes.Transparent;
                }
            }
            switch (Tool)
            {
                case ToolType.VerticalCurve:
                    // Curve tags are set on Line elements, which RemoveTool does not match, so for
                    // the curve tools this call removes the Dots only.
                    RemoveTool(VERTICAL_CURVE_PERSPECTIVE_CORRECTION);
                    if (_coordinates.Count > 0)
                        _coordinates.RemoveAt(_coordinates.Count - 1);
                    _trackingCurveDraw = false;
                    _doubleClicked = true;
                    ActionCanceled(ToolType.All);
                    break;
                case ToolType.HorizontalCurve:
                    RemoveTool(HORIZONTAL_CURVE_PERSPECTIVE_CORRECTION);
                    if (_coordinates.Count > 0)
                        _coordinates.RemoveAt(_coordinates.Count - 1);
                    _trackingCurveDraw = false;
                    _doubleClicked = true;
                    ActionCanceled(ToolType.All);
                    break;
                case ToolType.HAndVLine:
                    RemoveTool(HandV_LINE_PERSPECTIVE_CORRECTION);
                    if (_coordinates.Count > 0)
                        _coordinates.RemoveAt(_coordinates.Count - 1);
                    break;
            }

            // Runs for every Tool value, including those the switch does not handle.
            _trackingDraw = false;
        }
        /// <summary>
        /// Controls the "OK" and "Cancel" buttons- shows them on toolbar or doesn't show them
        /// </summary>
        /// <param name="show"></param>
        private void SetOkCancelButtons(bool show)
        {
            if (show)
            {
                // Hidden keeps the buttons' layout space, so the toolbar does not shift when they
                // appear or disappear.
                btnApply.Visibility = Visibility.Visible;
                btnCancel.Visibility = Visibility.Visible;
            }
            else
            {
                btnApply.Visibility = Visibility.Hidden;
                btnCancel.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Update Gain Offset object on each mousedown, and get the cursor position
        /// </summary>
        void CompositeImageDisplay_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.GetPosition(this);
            // irImage must be non-null here, since its Frame is read on every press anywhere on
            // the control.
            this._gainOffset = new GainOffset(new System.Drawing.Rectangle(0, 0, (int)imgCompositeImage.ActualWidth, (int)imgCompositeImage.ActualHeight), irImage.Frame);
         }

        /// <summary>
        /// On mouse click retreive current (dragged) element, tranform and save actual position of it 
        /// </summary>
        void CompositeImageDisplay_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.GetPosition(this);
            this._gainOffset = new GainOffset(new System.Drawing.Rectangle(0, 0, (int)imgCompositeImage.ActualWidth, (int)imgCompositeImage.ActualHeight), irImage.Frame);
            // Dots are grabbed through their ellipse: the press hits a Path whose logical parent
            // is a Dot. A press on a line Path has the canvas as parent and does not start a dot
            // drag.
            if (e.OriginalSource is System.Windows.Shapes.Path)
            {
                DependencyObject depOb = (e.OriginalSource as System.Windows.Shapes.Path).Parent;

                if (depOb is Dot)
                {
                    draggedDot = depOb as Dot;
                    // The red stroke marks the dot being dragged; releasing the button does not
                    // restore it.
                    draggedDot.Stroke = System.Windows.Media.Brushes.Red;
                    
                    startPointDot = draggedDot.Center;
                    startPointMouse = e.GetPosition(this);

                    // Capturing the mouse keeps MouseMove coming to this control even when the
                    // pointer leaves the dot or the control.
                    this.CaptureMouse();
                }
            }
        }

        private void SynchronizeDotsWithPoints()
        {
            // Collects Dot centres in canvas child order, which the Create*Lines methods set to
            // line1 start, line1 end, line2 start, line2 end.
            PointCollection points = new PointCollection();
            Dot dot;
            foreach (UIElement element in recCanvas.Children)
            {
                dot = element as Dot;
                if (dot != null)
                {
                    points.Add(dot.Center);
                }
            }

            // Needs all four dots on the canvas, since it reads points[0] to points[3]; only the
            // selected line's geometry and endpoint copies are updated.
            switch (_selectedLine)
            {
                case SelectedLine.First:
                    lineGeo1.StartPoint = points[0];
                    lineFirstStart = lineGeo1.StartPoint;
                    lineGeo1.EndPoint = points[1];
                    lineFirstEnd = lineGeo1.EndPoint;
                    break;
                case SelectedLine.Second:
                    lineGeo2.StartPoint = points[2];
                    lineSecondStart = lineGeo2.StartPoint;
                    lineGeo2.EndPoint = points[3];
                    lineSecondEnd = lineGeo2.EndPoint;
                    break;
             }
        }
        /// <summary>
        /// One of key events in class, that is used for interaction with user ie. it allows dragging of the lines
        /// etc.
        /// </summary>
        void CompositeImageDisplay_MouseMove(object sender, MouseEventArgs e)
        {
            e.GetPosition(this);
            // This is used for moving of the dots on canvas
            if (draggedDot != null)
            {
                Point pos = e.GetPosition(this);
                // Moves the dot by the mouse travel since the press rather than to the pointer
                // itself, so the dot does not jump to the cursor.
                draggedDot.Center = new Point(startPointDot.X - startPointMouse.X + pos.X, startPointDot.Y - startPointMouse.Y + pos.Y);
                // The dot's tag picks which line the moved handle belongs to, so the following
                // sync updates the matching geometry.
                switch (draggedDot.Tag.ToString())
                {
                    case "Line11":
                        _selectedLine = SelectedLine.First;
                        break;
                    case "Line12":
                        _selectedLine = SelectedLine.First;
                        break;
                    case "Line21":
                        _selectedLine = SelectedLine.Second;
                        break;
                    case "Line22":
                        _selectedLine = SelectedLine.Second;
                        break;
                }
                SynchronizeDotsWithPoints();
            }

            // This is used for moving the line itself - dragability :)
            if (mouseDown == true)
            {
                Point point = e.GetPosition(this);
                double distanceX = point.X - lastPoint.X;
                double distanceY = point.Y - lastPoint.Y;
                lastPoint = point;
                switch (_selectedLine)
                {
                    // With no line selected the position is still recorded in lastPoint, but
                    // nothing moves.
                    case SelectedLine.None:
                        break;
                    case SelectedLine.First:
                        lineFirstStart.X += distanceX;
                        lineFirstStart.Y += distanceY;
                        lineFirstEnd.X += distanceX;
                        lineFirstEnd.Y += distanceY;

                        lineGeo1.StartPoint = lineFirstStart;
                        lineGeo1.EndPoint = lineFirstEnd;

                        Dot dot;
                        foreach (UIElement element in recCanvas.Children)
                        {
                            dot = element as Dot;
                            if (dot != null)
                            {
                                if (dot.Tag.ToString() == "Line11")
                                    dot.Center = lineGeo1.StartPoint;
                                else if (dot.Tag.ToString() == "Line12")
                                    dot.Center = lineGeo1.EndPoint;
                            }
                        }
                        break;
                    case SelectedLine.Second:

                        lineSecondStart.X += distanceX;
                        lineSecondStart.Y += distanceY;
                        lineSecondEnd.X += distanceX;
                        lineSecondEnd.Y += distanceY;

                        lineGeo2.StartPoint = lineSecondStart;
                        lineGeo2.EndPoint = lineSecondEnd;

                        Dot dotSec;
                        foreach (UIElement element in recCanvas.Children)
                        {
                            dotSec = element as Dot;
                            if (dotSec != null)
                            {
                                if (dotSec.Tag.ToString() == "Line21")
                                    dotSec.Center = lineGeo2.StartPoint;
                                else if (dotSec.Tag.ToString() == "Line22")
                                    dotSec.Center = lineGeo2.EndPoint;
                            }
                        }
                        break;
                }

            }


        }
        /// <summary>
        /// Handler for the mouse entering the control; currently does nothing
        /// </summary>
        private void CompositeImageDisplay_MouseEnter(object sender, MouseEventArgs e)
        {
            
        }
        /// <summary>
        /// Clicking on navigated buttons and performing correct actionse
        /// </summary>
        private void btnImageFirst_Click(object sender, RoutedEventArgs e)
        {
            GotoFirstImage();
        }

        private void btnImagePrev_Click(object sender, RoutedEventArgs e)
        {
            GotoPreviousImage();
        }

        private void btnImageNext_Click(object sender, RoutedEventArgs e)
        {
            GotoNextImage();
        }

        private void btnImageLast_Click(object sender, RoutedEventArgs e)
        {
            GotoLastImage();
        }
        /// <summary>
        /// "Ok" button is the only way to save async changes and crop image
        /// Otherwise, changes assigned to images are nullified
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            //Attribute rectangle on canvas to GainOffset object
            GainOffset applyInRange = new GainOffset(new System.Drawing.Rectangle(0, 0, (int)recCanvas.ActualWidth, (int)recCanvas.ActualHeight), irImage.Frame);
            BitmapSourceUtilities bmpSource = new BitmapSourceUtilities();
            switch (Tool)
            {
                // If it is crop tool that is applied
                case ToolType.CropRegion:
                    try
                    {
                        // The clipping rectangle is in the image control's units, so a second
                        // GainOffset sized to the image control converts it.
                        Rect rec = this._clp.ClippingRectangle;

                        GainOffset mosaikImageGainOffset = new GainOffset(new System.Drawing.Rectangle(0, 0, (int)this.imgCompositeImage.ActualWidth, (int)this.imgCompositeImage.ActualHeight), imageToBeCropped.Frame);
                        // Convert the Composite image corrdinates to Mosaik Image coordinates. 
                        topLeft = mosaikImageGainOffset.LogicalToImage(new System.Drawing.Point((int)rec.TopLeft.X, (int)rec.TopLeft.Y));
                        // A rectangle dragged past the left or top edge gives negative corners;
                        // they are clamped to 0, e.g. (-5,10) becomes (0,10).
                        if (topLeft.X < 0)
                            topLeft.X = 0;
                        if (topLeft.Y < 0)
                            topLeft.Y = 0;
                        btmRight = mosaikImageGainOffset.LogicalToImage(new System.Drawing.Point((int)rec.BottomRight.X, (int)rec.BottomRight.Y));
                        rect = new System.Drawing.Rectangle((int)topLeft.X, (int)topLeft.Y, (int)(btmRight.X - topLeft.X), (int)(btmRight.Y - topLeft.Y));
                        System.Drawing.Size newSize = new System.Drawing.Size(rect.Width, rect.Height);

                        //check if cropping size is not equal to zero (or less)
                        if (newSize.Width <= 0)
                        {
                            newSize.Width = 1;
                            rect.Width = 1;
                        }
                        if (newSize.Height <= 0)
                        {
                            newSize.Height = 1;
                            rect.Height = 1;
                        }
                        //Do cropping on thumbnail
                        Valvobex.Cronos.ImageProcessing.Panorama.Crop(imageToBeCropped, rect);
                        // now do thumbnail, because composite image is set
                        SetupFilterPipeline(imageToBeCropped.Frame);
                        // Do cropping visually
                        imgCompositeImage.Source = (System.Windows.Media.ImageSource)bmpSource.CreateBitmapSource(RunFiltersBitmap(imageToBeCropped.Frame));

                        recCanvas.Children.Clear();
                        RemoveCropFromCur();
                        // ImageCropped is invoked directly, so a subscriber must be attached
                        // before Apply is clicked.
                        ImageCropped(imageToBeCropped);
                        SetOkCancelButtons(false);
                        mouseDown = false;
                    }
                    catch (Exception)
                    {
                        // On any failure the crop is abandoned: listeners are told, and the
                        // adorner and buttons are removed.
                        ActionCanceled(ToolType.All);
                        RemoveCropFromCur();
                        SetOkCancelButtons(false);
                    }
                    break;
                case ToolType.HAndVLine:
                    try
                    {
                        // Uses _coordinates and _correctionMethod exactly as they stand; this
                        // branch does not fill them.
                        RunPerspectiveCorrectionFilter(irImage.Frame);
                        SetupFilterPipeline(irImage.Frame);
                        imgCompositeImage.Source = (System.Windows.Media.ImageSource)bmpSource.CreateBitmapSource(RunFiltersBitmap(irImage.Frame));
                        ImageCropped(irImage);
                        SetOkCancelButtons(false);
                        recCanvas.Children.Clear();
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show("HAndV line: " + error.ToString());
                    }
                    break;
                case ToolType.HorizontalLine:
                    try
                    {
                        // Points are collected in the order line1 start, line1 end, line2 start,
                        // line2 end; each is truncated to int before conversion, so (250.7,100.2)
                        // is converted as (250,100).
                        _coordinates.Clear();

                        _coordinates.Add(applyInRange.LogicalToImage(new System.Drawing.Point((int)lineGeo1.StartPoint.X, (int)lineGeo1.StartPoint.Y)));
                        _coordinates.Add(applyInRange.LogicalToImage(new System.Drawing.Point((int)lineGeo1.EndPoint.X, (int)lineGeo1.EndPoint.Y)));
                        _coordinates.Add(applyInRange.LogicalToImage(new System.Drawing.Point((int)lineGeo2.StartPoint.X, (int)lineGeo2.StartPoint.Y)));
                        _coordinates.Add(applyInRange.LogicalToImage(new System.Drawing.Point((int)lineGeo2.EndPoint.X, (int)lineGeo2.EndPoint.Y)));

                        // Selects the horizontal method for the filter run that follows.
                        _correctionMethod = CorrectionMethod.Horizontal;

                        RunPerspectiveCorrectionFilter(irImage.Frame);
                        SetupFilterPipeline(irImage.Frame);
                        imgCompositeImage.Source = (System.Windows.Media.ImageSource)bmpSource.CreateBitmapSource(RunFiltersBitmap(irImage.Frame));
                        recCanvas.Children.Clear();

                        ImageCropped(irImage);
                        SetOkCancelButtons(false);
                        mouseDown = false;
                        _trackingDraw = false;
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show("Horizontal line: " + error.Message);
                        // On failure the overlay and points are dropped and listeners are told the
                        // action was cancelled.
                        RemoveTool(HORIZONTAL_LINE_PERSPECTIVE_CORRECTION);
                        _coordinates.Clear();
                        _trackingDraw = false;
                        SetOkCancelButtons(false);
                        ActionCanceled(ToolType.All);                  
                    }
                    break;
                case ToolType.VerticalLine:
                    try
                    {
                        // Same four-point order as the horizontal tool, taken from the vertical
                        // tool's two lines.
                        _coordinates.Clear();

                        _coordinates.Add(applyInRange.LogicalToImage(new System.Drawing.Point((int)lineGeo1.StartPoint.X, (int)lineGeo1.StartPoint.Y)));
                        _coordinates.Add(applyInRange.LogicalToImage(new System.Drawing.Point((int)lineGeo1.EndPoint.X, (int)lineGeo1.EndPoint.Y)));
                        _coordinates.Add(applyInRange.LogicalToImage(new System.Drawing.Point((int)lineGeo2.StartPoint.X, (int)lineGeo2.StartPoint.Y)));
                        _coordinates.Add(applyInRange.LogicalToImage(new System.Drawing.Point((int)lineGeo2.EndPoint.X, (int)lineGeo2.EndPoint.Y)));

                        _correctionMethod = CorrectionMethod.Vertical;

                        RunPerspectiveCorrectionFilter(irImage.Frame);
                        SetupFilterPipeline(irImage.Frame);
                        imgCompositeImage.Source = (System.Windows.Media.ImageSource)bmpSource.CreateBitmapSource(RunFiltersBitmap(irImage.Frame));
                        recCanvas.Children.Clear();

                        ImageCropped(irImage);
                        SetOkCancelButtons(false);
                        mouseDown = false;
                        _trackingDraw = false;
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show("Vertical line: " + error.Message);
                        RemoveTool(VERTICAL_LINE_PERSPECTIVE_CORRECTION);
                        _coordinates.Clear();
                        _trackingDraw = false;
                        SetOkCancelButtons(false);
                        ActionCanceled(ToolType.All);
                    }
                    break;
                case ToolType.HorizontalCurve:
                    try
                    {
                        // Runs the filter with the current points and correction method, as the
                        // HAndV branch does.
                        RunPerspectiveCorrectionFilter(irImage.Frame);
                        SetupFilterPipeline(irImage.Frame);
                        imgCompositeImage.Source = (System.Windows.Media.ImageSource)bmpSource.CreateBitmapSource(RunFiltersBitmap(irImage.Frame));
                        recCanvas.Children.Clear();
                        ImageCropped(irImage);
                        SetOkCancelButtons(false);
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show("Horizontal curve: " + error.ToString());
                        RemoveTool(HORIZONTAL_CURVE_PERSPECTIVE_CORRECTION);
                        _coordinates.Clear();
                        _trackingDraw = false;
                        ActionCanceled(ToolType.All);
                    }
                    break;
                case ToolType.VerticalCurve:
                    try
                    {
                        RunPerspectiveCorrectionFilter(irImage.Frame);
                        SetupFilterPipeline(irImage.Frame);
                        imgCompositeImage.Source = (System.Windows.Media.ImageSource)bmpSource.CreateBitmapSource(RunFiltersBitmap(irImage.Frame));
                        recCanvas.Children.Clear();
                        ImageCropped(irImage);
                        SetOkCancelButtons(false);
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show("Vertical curve: " + error.ToString());
                        RemoveTool(VERTICAL_CURVE_PERSPECTIVE_CORRECTION);
                        _coordinates.Clear();
                        _trackingDraw = false;
                        ActionCanceled(ToolType.All);
                    }
                    break;
            }

            // Raised after every Apply click, including when the tool's catch block ran, so
            // listeners may receive the source that was already shown.
            if (Tool == ToolType.CropRegion)
            {
                if (imageSourceChanged != null)
                {
                    imageSourceChanged(imgCompositeImage.Source, imageToBeCropped);
                }
            }
            else
            {
                if (imageSourceChanged != null)
                {
                    imageSourceChanged(imgCompositeImage.Source, irImage);
                }
            }

            // Reset to All, which no case in either switch handles, so a second click does nothing
            // until a tool is set again.
            Tool = ToolType.All;
        }
        /// <summary>
        /// Abort use of currently used tool and reset everything
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Each case clears its own overlay and points and raises ActionCanceled; only the crop
            // and straight-line cases also hide the buttons.
            switch (Tool)
            {
                case ToolType.CropRegion:
                    // Only the adorner is removed; imageToBeCropped is left as it was, because
                    // cropping happens only on Apply.
                    RemoveCropFromCur();
                    SetOkCancelButtons(false);
                    ActionCanceled(ToolType.All);
                    mouseDown = false;
                    break;
                case ToolType.HAndVLine:
                    RemoveTool(HandV_LINE_PERSPECTIVE_CORRECTION);
                    _coordinates.Clear();
                    _trackingDraw = false;
                    ActionCanceled(ToolType.All);
                    mouseDown = false;
                    break;
                case ToolType.HorizontalLine:
                    RemoveTool(HORIZONTAL_LINE_PERSPECTIVE_CORRECTION);
                    _coordinates.Clear();
                    _trackingDraw = false;
                    ActionCanceled(ToolType.All);
                    mouseDown = false;
                    SetOkCancelButtons(false);
                    break;
                case ToolType.VerticalLine:
                    RemoveTool(VERTICAL_LINE_PERSPECTIVE_CORRECTION);
                    _coordinates.Clear();
                    _trackingDraw = false;
                    ActionCanceled(ToolType.All);
                    mouseDown = false;
                    SetOkCancelButtons(false);
                    break;
                case ToolType.HorizontalCurve:
                    RemoveTool(HORIZONTAL_CURVE_PERSPECTIVE_CORRECTION);
                    _coordinates.Clear();
                    _trackingDraw = false;
                    ActionCanceled(ToolType.All);
                    mouseDown = false;
                    break;
                case ToolType.VerticalCurve:
                    RemoveTool(VERTICAL_CURVE_PERSPECTIVE_CORRECTION);
                    _coordinates.Clear();
                    _trackingDraw = false;
                    ActionCanceled(ToolType.All);
                    mouseDown = false;
                    break;
            }

            // Returns the control to the idle state so later Apply or Cancel clicks match no tool
            // case.
            Tool = ToolType.All;
        }
        /// <summary>
        /// Handler for updates of the image source; currently does nothing
        /// </summary>
        private void imgCompositeImage_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
        }
        #endregion
    }
}
