/*
 * Shows three clickable labels that switch the image view between thumbnails, details and
 * film-strip, and reports each switch through ViewstyleChanged. Colours and fonts are read from
 * the stylesheet once, in field initializers, and ApplyStyles then paints the starting look with
 * Thumbnails selected. ViewStyleClick is where the selection changes: it compares the clicked
 * label's Tag with ViewStyle, swaps the fonts, and raises the event only when the style really
 * changes. SelectViewStyle drives that same path from code, while the mouse enter and leave
 * handlers only tint the label under the pointer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FreePanoramaTool.GUI.Languages;
using ValvobexThemes;

namespace FreePanoramaTool.GUI.UserControls
{
    public partial class ViewStyleToolbar : UserControl
    {
        #region Events
        /// <summary>
        /// Raised only from FireViewstyleChangedEvent, so only when ViewStyleClick moves to a
        /// different style; the arguments carry the new style.
        /// </summary>
        public event EventHandler<ViewStyleChangedEventArgs> ViewstyleChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Setting this directly does not update the label fonts or raise ViewstyleChanged; only
        /// ViewStyleClick, also reached through SelectViewStyle, does both.
        /// </summary>
        public ImageViewStyle ViewStyle
        {
            get { return _viewStyle; }
            set { _viewStyle = value; }
        }

        public ImageSourceControl.Source ImageSource
        {
            set
            {
                // Storing a new source also reloads the label texts through LoadResourceStrings.
                _imageSource = value;
                LoadResourceStrings();
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// These initializers run before the constructor body, so the stylesheet values are ready
        /// when ApplyStyles and the handlers use them; _normalColor is the plain label colour and
        /// _mouseOverColor the hover tint.
        /// </summary>
        private readonly Color _normalColor = ParseStylesheet.GetColor("UnSelected", "Organise", "CenterPanel", "Label");
        private readonly Color _mouseOverColor = ParseStylesheet.GetColor("Selected", "Organise", "CenterPanel", "Label");
        private readonly Color _backColor = ParseStylesheet.GetColor("CenterPanelBackground1", "Organise",
                                                                     "CenterPanel", "Background");
        private readonly Font _normalFont = ParseStylesheet.GetFontStyle("UnSelected", "Organise", "CenterPanel",
                                                                         "Label");
        private readonly Font _selectedFont = ParseStylesheet.GetFontStyle("Selected", "Organise", "CenterPanel",
                                                                           "Label");

        private ImageSourceControl.Source _imageSource;
        /// <summary>
        /// Left alone, this field would hold Details, the enum's zero value; the constructor sets
        /// it to Thumbnail.
        /// </summary>
        private ImageViewStyle _viewStyle;

        #endregion

        #region Constructor
        public ViewStyleToolbar()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the labels whose designer texts are
            // replaced here with localized ones.
            LoadResourceStrings();

            // Re-reads the label texts whenever the language changes.
            Localization.LanguageChanged += Localization_LanguageChanged;
            // Set the view style always to the deafult value thumbnails.
            _viewStyle = ImageViewStyle.Thumbnail;

            // ApplyStyles always marks Thumbnails as selected, so the look matches the state only
            // because _viewStyle was set to Thumbnail just before.
            ApplyStyles();
        }
        #endregion

        #region Eventhandling

        private void Localization_LanguageChanged(object sender, EventArgs e)
        {
            LoadResourceStrings();
        }

        /// <summary>
        /// Load strings from resource files in the right culture.
        /// </summary>
        private void LoadResourceStrings()
        {
            // Apply localized strings
            _labelDetails.Text = ValvobexBSW_Resources.BUTTON_VIEW_DETAILS;
            _labelFilmstrip.Text = ValvobexBSW_Resources.BUTTON_VIEW_FILMSTRIP;
            _labelThumbnails.Text = ValvobexBSW_Resources.BUTTON_VIEW_THUMBNAILS;
        }


        /// <summary>
        /// Select a view style in this tool bar depending on the tag that is passed. Raise the events that
        /// the view style has been changed.
        /// </summary>
        /// <param name="tag">Tag must indicate a view style.</param>
        public void SelectViewStyle(string tag)
        {
            // A null tag throws, while a non-null tag that matches none of the three branches does
            // nothing.
            if (null == tag)
            {
                throw new ArgumentNullException();
            }

            if (tag == "thumbnails")
            {
                // ViewStyle is first forced to a different value so that ViewStyleClick sees a
                // change, refreshes the fonts and raises ViewstyleChanged even when the tag names
                // the style already active. For example, with ViewStyle at Thumbnail,
                // SelectViewStyle("thumbnails") sets Details here, and the click then sets
                // Thumbnail again and fires the event.
                ViewStyle = ImageViewStyle.Details;
                ViewStyleClick(_labelThumbnails, null);
            }
            else if (tag == "details")
            {
                ViewStyle = ImageViewStyle.Thumbnail;
                ViewStyleClick(_labelDetails, null);
            }
            else if (tag == "filmstrip")
            {
                ViewStyle = ImageViewStyle.Thumbnail;
                ViewStyleClick(_labelFilmstrip, null);
            }
        }

        /// <summary>
        /// Process a click on the selection tool bar.
        /// </summary>
        /// <param name="sender">Sender object, must be a <c>LabelX</c>(contains a tag with a value).</param>
        /// <param name="e">Event arguments.</param>
        private void ViewStyleClick(object sender, EventArgs e)
        {
            var clickedButton = sender as LabelX;

            // Senders that are not a LabelX, or that have no Tag, are ignored.
            if (null == clickedButton)
            {
                return;
            }

            if (null == (string)clickedButton.Tag)
            {
                return;
            }

            if ((string)clickedButton.Tag == "thumbnails")
            {
                // Clicking the label that is already selected does nothing, so no event is raised.
                if (ViewStyle != ImageViewStyle.Thumbnail)
                {
                    ViewStyle = ImageViewStyle.Thumbnail;
                    _labelThumbnails.Font = _selectedFont;
                    _labelDetails.Font = _normalFont;
                    _labelFilmstrip.Font = _normalFont;
                    // Clears the hover tint that ViewStyleMouseEnter put on this label, so the
                    // newly selected label shows the normal colour.
                    clickedButton.ForeColor = _normalColor;
                    FireViewstyleChangedEvent();
                }
            }
            else if ((string)clickedButton.Tag == "details")
            {
                if (ViewStyle != ImageViewStyle.Details)
                {
                    ViewStyle = ImageViewStyle.Details;
                    clickedButton.ForeColor = _normalColor;
                    _labelDetails.Font = _selectedFont;
                    _labelThumbnails.Font = _normalFont;
                    _labelFilmstrip.Font = _normalFont;
                    FireViewstyleChangedEvent();
                }
            }
            else if ((string)clickedButton.Tag == "filmstrip")
            {
                if (ViewStyle != ImageViewStyle.FilmStrip)
                {
                    ViewStyle = ImageViewStyle.FilmStrip;
                    clickedButton.ForeColor = _normalColor;
                    _labelDetails.Font = _normalFont;
                    _labelThumbnails.Font = _normalFont;
                    _labelFilmstrip.Font = _selectedFont;
                    FireViewstyleChangedEvent();
                }
            }
        }

        private void FireViewstyleChangedEvent()
        {
            // The delegate is copied to a local so the null check and the call use the same
            // invocation list, even if a handler unsubscribes in between.
            var e = ViewstyleChanged;

            if (e != null)
            {
                e(this, new ViewStyleChangedEventArgs(ViewStyle));
            }
        }

        private void ViewStyleMouseEnter(object sender, EventArgs e)
        {
            var eventBytton = sender as LabelX;

            if (null == eventBytton)
            {
                return;
            }

            if (null == (string)eventBytton.Tag)
            {
                return;
            }

            // The selected label gets no hover tint; a label whose Tag matches none of these
            // values falls through and is tinted.
            if ((string)eventBytton.Tag == "thumbnails")
            {
                if (ViewStyle == ImageViewStyle.Thumbnail)
                {
                    return;
                }
            }
            else if ((string)eventBytton.Tag == "details")
            {
                if (ViewStyle == ImageViewStyle.Details)
                {
                    return;
                }
            }
            else if ((string)eventBytton.Tag == "filmstrip")
            {
                if (ViewStyle == ImageViewStyle.FilmStrip)
                {
                    return;
                }
            }

            eventBytton.ForeColor = _mouseOverColor;
        }

        private void ViewStyleMouseLeave(object sender, EventArgs e)
        {
            var eventButton = sender as LabelX;

            if (null != eventButton)
            {
                // The colour is reset on every leave, selected label included.
                eventButton.ForeColor = _normalColor;
            }
        }

        /// <summary>
        /// Applies the styles read from the current stylesheet.
        /// </summary>
        private void ApplyStyles()
        {
            _labelThumbnails.Font = _selectedFont;
            _labelDetails.Font = _normalFont;
            _labelFilmstrip.Font = _normalFont;
            _labelThumbnails.ForeColor = _normalColor;
            _labelDetails.ForeColor = _normalColor;
            _labelFilmstrip.ForeColor = _normalColor;
            tableLayoutPanel1.BackColor = _backColor;
            // Both gradient colours get the same value, so the panel is drawn as a flat background
            // instead of the designer's gradient.
            panelEx1.Style.BackColor1.Color = panelEx1.Style.BackColor2.Color = _backColor;
            // The separator labels use the plain label colour.
            labelX1Separator.ForeColor = labelX2Separator.ForeColor = _normalColor;
        }

        #endregion

        #region Enumerations
        public enum ImageViewStyle
        {
            /// <summary>
            /// Details is 0, so it is the value an uninitialized field of this type holds.
            /// </summary>
            Details = 0,
            Thumbnail = 1,
            FilmStrip = 2
        }
        #endregion
    }

    #region Eventargs
    /// <summary>
    /// Carries the style that ViewStyleClick has just switched to; the private setter keeps it
    /// fixed after construction.
    /// </summary>
    public class ViewStyleChangedEventArgs : EventArgs
    {
        public ViewStyleToolbar.ImageViewStyle NewViewStyle { get; private set; }
        public ViewStyleChangedEventArgs(ViewStyleToolbar.ImageViewStyle newViewStyle)
        {
            NewViewStyle = newViewStyle;
        }

    }
    #endregion
}
