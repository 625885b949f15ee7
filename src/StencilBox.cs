using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Stencil
{
    /// <summary>
    /// Renders alphanumeric text onto this control or a printer.
    /// </summary>
    public partial class StencilBox : Panel, INotifyPropertyChanged
    {
        public const float SizeInPointsMax = 1200f;                         //!< Do NOT remove this limit, without checking downstream effects

        #region Class Members

        /// The text to render on control
        private String text = "";

        private Timer redraw_delay;

        /// To show the title under the stencil block.
        private Font titleFont;

        /// Occurs when the class requests a redraw of control.
        private event StencilBoxDrawRequiredEventHandler DrawRequiredInternal;

        private event System.ComponentModel.PropertyChangedEventHandler PropertyChangedInternal;

        /// Font used to render the text.
        private Font font;

        /// Display the block size under the print pre-view.
        private bool showTitle;

        /// Foreground colour.
        private Color fontColour;

        /// Outline colour.
        private Color outlineColour;

        /// Redraw counter.
        private int redrawCounter;

        /// Enable outlining on font
        private bool outlineEnable;

        /// Outline displayed in pixel thickness around font/stencil.
        private int outlineThickness;

        /// Page seperation for multiple page display.
        private Padding pagePadding;

        /// Line spacing within margins.
        private Margins pageMargins;

        /// Relative pixel location where the page prints to.
        private Rectangle pageBounds;

        /// True uses block mode printing
        private bool blockEnable;

        /// Allow the block mode to be angled.
        private bool blockAngleEnable;

        /// What angle to use to display and print the stencil.
        private double blockAngleRadians;

        /// Block left to right shift.
        private int blockOffset;

        /// To display the grid in display.
        private bool gridEnable;

        /// Grid spacing in UnitLengths.
        private float gridSpacing = 1f;

        /// Grid spacing unit size. 
        /// Once set, it will not auto-update when display unit changes.
        private UnitLength gridSpacingUnit;

        /// Block mode spacing between blocks.
        private int blockSpacing;

        /// Get blockAngle from stencil font (experimental).
        private bool autoAngle;

        private float zoom;

        private bool wordWrap;

        private HorizontalAlignment horizontalPosition;

        private VerticalAlignment verticalPosition;

        /// The "font is too large" warning was shown since the text last fitted.
        private bool fontTooLargeShown;
        #endregion

        #region Class creation / destruction

        /// <summary>
        /// Default Constructor
        /// </summary>
        public StencilBox()
        {
            InitializeComponent();

            // Double buffering keeps the many outline passes out of view until the paint
            // completes.
            DoubleBuffered = true;
            ResizeRedraw = true;

            // The control handles its own DrawRequired, so every property change reaches Refresh
            // or the delay timer. It subscribes after InitializeComponent, so the font and padding
            // set there request no repaint.
            DrawRequired += new StencilBoxDrawRequiredEventHandler(StencilBox_DrawRequired);

            HorizontalPosition = System.Windows.Forms.HorizontalAlignment.Center;
            VerticalPosition = System.Windows.Forms.VisualStyles.VerticalAlignment.Center;


            titleFont = new Font(StencilBoxProperties.EVALUATION_FONT, 7.5f);

            // Until this timer exists, draw requests, including those from the alignment setters
            // above, fall through to an immediate Refresh.
            redraw_delay = new Timer();
            redraw_delay.Tick += new EventHandler(redraw_delay_Tick);
        }
        #endregion

        #region Methods
        private void redraw_delay_Tick(object sender, EventArgs e)
        {
            Timer t = sender as Timer;
            if (t != null)
            {
                // Stopping before Refresh makes the timer one-shot, and lets a request raised
                // during or after the repaint arm it again.
                t.Stop();
                this.Refresh();
            }
        }


        /// <summary>
        /// Common property method to set all the StencilBox properties.
        /// </summary>
        public void set_StencilBoxProperties(StencilBoxProperties properties)
        {
            // Font is replaced first, so the style setters that follow find nothing to change. A
            // setter rejecting its value throws part way through, leaving earlier properties
            // applied. Text is copied only when Verify.Licensee.IsFullVersion is true.
            Font = new Font(properties.FontName, properties.SizeInPoints, properties.Style);
            Bold = Font.Bold;
            Italic = Font.Italic;
            Underline = Font.Underline;
            Strikeout = Font.Strikeout;
            OutlineEnable = properties.OutlineEnable;
            OutlineThickness = properties.OutlineThickness;
            BlockEnable = properties.BlockEnable;
            BlockAngleEnable = properties.BlockAngleEnable;
            BlockAngle = properties.BlockAngle;
            BlockOffset = properties.BlockLeftShift;
            GridEnable = properties.GridEnable;
            GridSpacing = properties.GridSpacing;
            BlockSpacing = properties.LetterSpacing;
            ShowTitle = properties.ShowTitle;
            FontColour = properties.FontColour;
            OutlineColour = properties.OutlineColour;

            if (Verify.Licensee.IsFullVersion)
            {
                Text = properties.Text;
            }
            // Requests one more redraw even if nothing changed.
            NotifyDrawRequired();
        }

        /// <summary>
        /// Common property method to get all the StencilBox properties into an easy carryable structure.
        /// </summary>
        public StencilBoxProperties get_StencilBoxProperties()
        {
            StencilBoxProperties properties = new StencilBoxProperties();
            properties.FontName = Font.Name;
            properties.Style = Font.Style;
            properties.SizeInPoints = Font.SizeInPoints;
            properties.OutlineEnable = OutlineEnable;
            properties.OutlineThickness = OutlineThickness;
            properties.BlockEnable = BlockEnable;
            properties.BlockAngleEnable = BlockAngleEnable;
            properties.BlockAngle = BlockAngle;
            properties.BlockLeftShift = BlockOffset;
            properties.GridEnable = GridEnable;
            properties.GridSpacing = GridSpacing;
            properties.LetterSpacing = BlockSpacing;
            properties.ShowTitle = ShowTitle;
            properties.FontColour = FontColour;
            properties.OutlineColour = OutlineColour;
            // Text is left unset in the returned structure unless the full-version check passes.
            if (Verify.Licensee.IsFullVersion)
            {
                properties.Text = Text;
            }

            return properties;
        }
        #endregion

        #region Events
        [Description("Fires when a redraw is required by the class."),
        Category("Action")]
        public event StencilBoxDrawRequiredEventHandler DrawRequired
        {
            add { DrawRequiredInternal += value; }
            remove { DrawRequiredInternal -= value; }
        }

        protected virtual void NotifyDrawRequired()
        {
            if (DrawRequiredInternal != null)
                DrawRequiredInternal(this);
        }

        void StencilBox_DrawRequired(object sender)
        {
            if (redraw_delay != null && OutlineEnable)
            {
                if (!redraw_delay.Enabled)
                {
                    // With outlines on, repaints are coalesced. The first request arms a one-shot
                    // timer of ten milliseconds per pixel of thickness, so thickness 20 gives 200
                    // ms. Requests arriving while the timer runs add nothing. Math.Max keeps the
                    // interval at least 1, because a Forms timer rejects zero. Without outlines,
                    // every request repaints at once.
                    redraw_delay.Interval = Math.Max(1, OutlineThickness * 10);

                    redraw_delay.Start();
                }
            }
            else
                this.Refresh();
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { PropertyChangedInternal += value; }
            remove { PropertyChangedInternal -= value; }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChangedInternal != null)
                PropertyChangedInternal(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Properties
        /// <summary>
        /// What shows up in the StencilBox
        /// </summary>
        public override string Text
        {
            get
            {
                return text;
            }

            set
            {
                if (value != text)
                {
                    text = value;
                    NotifyPropertyChanged("Text");
                    NotifyDrawRequired();
                }
            }
        }

        /// <summary>
        /// Font to use for rendering.
        /// </summary>
        public override Font Font
        {
            get
            {
                return font;
            }

            set
            {
                // Fonts are compared by reference, so assigning a new but equal Font still
                // notifies and redraws. Style notifications use the flag names, which match the
                // Bold, Italic, Underline and Strikeout properties. Regular is zero and never
                // differs.
                if (font != value)
                {
                    if (font != null)
                    {
                        if (font.SizeInPoints != value.SizeInPoints)
                        {
                            NotifyPropertyChanged("SizeInPoints");
                        }

                        foreach (FontStyle fs in Enum.GetValues(typeof(FontStyle)))
                        {
                            if ((fs & font.Style) != (fs & value.Style))
                            {
                                NotifyPropertyChanged(fs.ToString());
                            }
                        }
                    }
                    else
                    {
                        // The first font raises every style name, Regular included, plus
                        // SizeInPoints.
                        foreach (FontStyle fs in Enum.GetValues(typeof(FontStyle)))
                        {
                            NotifyPropertyChanged(fs.ToString());
                        }

                        NotifyPropertyChanged("SizeInPoints");
                    }
                    font = value;
                    NotifyPropertyChanged("Font");
                    NotifyDrawRequired();
                }
            }
        }

        public float SizeInPoints
        {
            get
            {
                return Font.SizeInPoints;
            }

            set
            {
                // Size changes of 0.09 pt or less are ignored. A size above SizeInPointsMax
                // throws, and the current font stays.
                if (Math.Abs(Font.SizeInPoints - value) > 0.09f)    // differences > 0 indicate an update
                {
                    if (value <= SizeInPointsMax)
                        Font = new Font(Font.Name, value, Font.Style);
                    else
                        throw new ArgumentOutOfRangeException("SizeInPoints", "Value is limited to " + SizeInPointsMax.ToString());
                }

            }
        }

        public bool Bold
        {
            get
            {
                return (Font.Style & FontStyle.Bold) == FontStyle.Bold;
            }

            set
            {
                // The guard turns the XOR into a one-way set or clear, and skips creating a Font
                // when the style already matches.
                if ((value && ((Font.Style & FontStyle.Bold) == 0))    // Need to write a one to set bold
                    || ((false == value) && ((Font.Style & FontStyle.Bold) == FontStyle.Bold)))  // Need to write a zero to reset bold
                    Font = new Font(Font.Name, Font.SizeInPoints, Font.Style ^ FontStyle.Bold) ;
            }
        }
        public bool Underline
        {
            get
            {
                return (Font.Style & FontStyle.Underline) == FontStyle.Underline;
            }

            set
            {
                if ((value && ((Font.Style & FontStyle.Underline) == 0))    // Need to write a one to set underline
                    || ((false == value) && ((Font.Style & FontStyle.Underline) == FontStyle.Underline)))  // Need to write a zero to reset underline
                    Font = new Font(Font.Name, Font.SizeInPoints, Font.Style ^ FontStyle.Underline);

            }
        }
        public bool Italic
        {
            get
            {
                return (Font.Style & FontStyle.Italic) == FontStyle.Italic;
            }

            set
            {
                if ((value && ((Font.Style & FontStyle.Italic) == 0))    // Need to write a one to set italic
                    || ((false == value) && ((Font.Style & FontStyle.Italic) == FontStyle.Italic)))  // Need to write a zero to reset italic
                    Font = new Font(Font.Name, Font.SizeInPoints, Font.Style ^ FontStyle.Italic);

            }
        }
        public bool Strikeout
        {
            get
            {
                return (Font.Style & FontStyle.Strikeout) == FontStyle.Strikeout;
            }

            set
            {
                if ((value && ((Font.Style & FontStyle.Strikeout) == 0))    // Need to write a one to set strikeout
                    || ((false == value) && ((Font.Style & FontStyle.Strikeout) == FontStyle.Strikeout)))  // Need to write a zero to reset strikeout
                    Font = new Font(Font.Name, Font.SizeInPoints, Font.Style ^ FontStyle.Strikeout);

            }
        }

        /// <summary>
        /// Shows the font details under each rendered block.
        /// </summary>
        public bool ShowTitle
        {
            get
            {
                return showTitle;
            }

            set
            {
                if (value != showTitle)
                {
                    showTitle = value;
                    NotifyPropertyChanged("ShowTitle");
                    NotifyDrawRequired();
                }
            }
        }

        // Font & Edge colours.
        public Color FontColour
        {
            get
            {
                return fontColour;
            }

            set
            {
                if (value != fontColour)
                {
                    fontColour = value;
                    NotifyPropertyChanged("FontColour");
                    NotifyDrawRequired();
                }
            }
        }
        public Color OutlineColour
        {
            get
            {
                return outlineColour;
            }

            set
            {
                if (value != outlineColour)
                {
                    outlineColour = value;
                    NotifyPropertyChanged("OutlineColour");
                    NotifyDrawRequired();
                }
            }
        }

        public int RedrawCounter
        {
            get
            {
                return redrawCounter;
            }

            private set
            {
                // Raised once per draw call; it never requests a redraw.
                if (value != redrawCounter)
                {
                    redrawCounter = value;
                    NotifyPropertyChanged("RedrawCounter");
                }
            }
        }

        public bool OutlineEnable
        {
            get
            {
                return outlineEnable;
            }

            set
            {
                if (value != outlineEnable)
                {
                    outlineEnable = value;
                    NotifyPropertyChanged("OutlineEnable");
                    NotifyDrawRequired();
                }
            }
        }
        public int OutlineThickness
        {
            get
            {
                return outlineThickness;
            }

            set
            {
                if (value != outlineThickness)
                {
                    // Accepts 0 to 100 pixels, and anything else throws, leaving the thickness
                    // unchanged. At 100 the repaint delay is one second.
                    if ((value >= 0) && (value <= 100))
                    {
                        outlineThickness = value;
                        NotifyPropertyChanged("OutlineThickness");
                        NotifyDrawRequired();
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("Font border must be greater than zero");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the tolocation padding of this control.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Windows.Forms.Padding"/>.
        /// </returns>
        [Category("Layout")]
        [Description("Seperation of displayed pages.")]
        public Padding PagePadding
        {
            get { return pagePadding; }
            set
            {
                if (pagePadding != value)
                {
                    pagePadding = value;
                    NotifyPropertyChanged("PagePadding");
                    NotifyDrawRequired();
                }
            }
        }

        /// <summary>
        /// Gets or sets the margins of this control relative to the GetPageBounds property.
        /// </summary>
        /// <returns>
        /// This property is relative to the PageSettings associated with this instance.
        /// </returns>
        [Description("Margins.  Look it up.")]
        [Category("Layout")]
        public Margins PageMargins
        {
            get { return pageMargins; }
            set
            {
                if (pageMargins != value)
                {
                    pageMargins = value;
                    NotifyPropertyChanged("PageMargins");
                    NotifyDrawRequired();
                }
            }
        }

        /// <summary>
        /// Gets or sets the size 
        /// of the page, including 
        /// margins.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Drawing.Rectangle"/> object that represents the complete size of the page.
        /// </returns>
        [Description("Physical boundaries of the page.")]
        [Category("Layout")]
        public Rectangle PageBounds
        {
            get { return pageBounds; }
            set
            {
                if (pageBounds != value)
                {
                    pageBounds = value;
                    NotifyPropertyChanged("PageBounds");
                    NotifyDrawRequired();
                }
            }
        }

        /// <summary>
        /// Size of the page minus the margins.
        /// </summary>
        public Rectangle PageMarginBounds
        {
            get
            {
                // Margins are measured inward from the origin, not from PageBounds.Location.
                // Example: 850x1100 with 50 on every side gives (50,50,750,1000).
                int L = PageMargins.Left,
                    T = PageMargins.Top,
                    W = PageBounds.Width - PageMargins.Left - PageMargins.Right,
                    H = PageBounds.Height - PageMargins.Top - PageMargins.Bottom;
                return new Rectangle(L, T, W, H);
            }
        }

        /// <summary>
        /// When enabled, exngages block letter rendering.
        /// </summary>
        public bool BlockEnable
        {
            get
            {
                return blockEnable;
            }

            set
            {
                if (blockEnable != value)
                {
                    blockEnable = value;
                    NotifyPropertyChanged("BlockEnable");
                    NotifyDrawRequired();
                }
            }
        }

        /// <summary>
        /// When enabled, displays the block letter from an angle.
        /// </summary>
        public bool BlockAngleEnable
        {
            get
            {
                return blockAngleEnable;
            }

            set
            {
                if (blockAngleEnable != value)
                {
                    blockAngleEnable = value;
                    NotifyPropertyChanged("BlockAngleEnable");
                    NotifyDrawRequired();
                }
            }
        }

        /// <summary>
        /// Angle when displaying Block Mode of stenciling.
        /// </summary>
        private double BlockAngleRadians
        {
            get
            {
                return blockAngleRadians;
            }

            set
            {
                if (Math.Abs(value - blockAngleRadians) > 0.00017453292519943296)
                {
                    // Limited to 0..PI/3 radians, the same range BlockAngle accepts in degrees.
                    // This setter requests no redraw.
                    if (value >= 0.0 && value <= Math.PI / 3.0)
                    {
                        blockAngleRadians = value;
                        NotifyPropertyChanged("BlockAngleRadians");
                    }
                    else
                        throw new ArgumentOutOfRangeException("BlockAngleRadians", "Must be between 0 and PI/2.");
                }
            }
        }

        /// <summary>
        /// A degrees view of blockAngleRadians. Changes of 0.01 degree or less are ignored, and 0
        /// to 60 is accepted.
        /// </summary>
        public float BlockAngle { get { return (float)(blockAngleRadians * 180 / Math.PI); } set { if (Math.Abs(BlockAngle - value) > 0.01f) { if (value >= 0.0f && value <= 60) { BlockAngleRadians = value * Math.PI / 180; NotifyPropertyChanged("BlockAngle"); NotifyDrawRequired(); } else throw new ArgumentOutOfRangeException("BlockAngle", "Angle is limited to Zero (0) and 45 degrees."); } } }

        public int BlockOffset
        {
            get
            {
                return blockOffset;
            }

            set
            {
                if (blockOffset != value)
                {
                    // A percentage; AngleGuess produces values in the same 0 to 100 range.
                    if (value >= 0 && value <= 100)
                    {
                        blockOffset = value;
                        NotifyPropertyChanged("BlockOffset");
                        NotifyDrawRequired();
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("BlockOffset", "Property must be between 0 and 100%.");
                    }
                }
            }
        }

        /// <summary>
        /// When enabled, will draw a few grids in the block mode to give an idea of
        /// what unit value the displayed font is relative to.
        /// </summary>
        public bool GridEnable
        {
            get
            {
                return gridEnable;
            }

            set
            {
                if (value != gridEnable)
                {
                    gridEnable = value;
                    NotifyPropertyChanged("GridEnable");
                    NotifyDrawRequired();
                }
            }
        }

        /// <summary>
        /// Get or set the spacing of the grid to be displayed on the stencil.
        /// </summary>
        public float GridSpacing
        {
            get
            {
                return gridSpacing;
            }

            set
            {
                if (value != gridSpacing)
                {
                    // Must be positive: RenderText steps grid lines by this spacing, and zero
                    // would never advance.
                    if (value > 0)
                    {
                        gridSpacing = value;
                        NotifyPropertyChanged("GridSpacing");
                        NotifyDrawRequired();
                    }
                    else
                        throw new ArgumentOutOfRangeException("GridSpacing", "Grid spacing must be greater than zero.");
                }
            }
        }

        public UnitLength GridSpacingUnit
        {
            get
            {
                return gridSpacingUnit;
            }

            set
            {
                if (value != gridSpacingUnit)
                {
                    gridSpacingUnit = value;
                    NotifyPropertyChanged("GridSpacingUnit");
                    NotifyDrawRequired();
                }
            }
        }

        /// <summary>
        /// If in block mode and the system detects that this font in 
        /// this size is unable to be spaced to design, 
        /// this property takes the next failing block and adds this spacing in pixels.
        /// </summary>
        public int BlockSpacing
        {
            get
            {
                return blockSpacing;
            }

            set
            {
                if (blockSpacing != value)
                {
                    // No range check. In block mode the value is added after each character and to
                    // each word-wrap line pitch.
                    blockSpacing = value;
                    NotifyPropertyChanged("BlockSpacing");
                    NotifyDrawRequired();
                }
            }
        }

        /// <summary>
        /// Automatically find the greatest left/right tilt which will fit in the block box outine.
        /// User must enable Block Angle first.
        /// </summary>
        public bool AutoAngle
        {
            get
            {
                return autoAngle;
            }

            set
            {
                if (autoAngle != value)
                {
                    autoAngle = value;
                    NotifyPropertyChanged("AutoAngle");
                    // Only switching on requests a redraw; switching off keeps the last estimated
                    // angle and offset.
                    if (value)
                        NotifyDrawRequired();
                }
            }
        }

        /// <summary>
        /// Scale the data rendered to fit larger/smaller.
        /// </summary>
        public float Zoom
        {
            get { return zoom; }
            set
            {
                // The field is zero until first assigned; only this setter clamps to 0.1..2.
                if (Math.Abs(zoom - value) >= Single.Epsilon)
                {
                    if (value < 0.1f) 
                        zoom = .1f;
                    else if (value > 2f) 
                        zoom = 2f;
                    else 
                        zoom = value;

                    NotifyDrawRequired();
                    NotifyPropertyChanged("Zoom");
                }
            }
        }

        /// <summary>
        /// Put a full string in each line of the block box.
        /// </summary>
        public bool WordWrap
        {
            get
            {
                return wordWrap;
            }

            set
            {
                if (wordWrap != value)
                {
                    wordWrap = value;
                    NotifyDrawRequired();
                    NotifyPropertyChanged("WordWrap");
                }
            }
        }

        public HorizontalAlignment HorizontalPosition 
        {
            get
            {
                return horizontalPosition;
            }

            set
            {
                if (horizontalPosition != value)
                {
                    horizontalPosition = value;
                    NotifyDrawRequired();
                    NotifyPropertyChanged("HorizontalPosition");
                }
            }
        }

        public VerticalAlignment VerticalPosition 
        {
            get
            {
                return verticalPosition;
            }

            set
            {
                if (verticalPosition != value)
                {
                    verticalPosition = value;
                    NotifyDrawRequired();
                    NotifyPropertyChanged("VerticalPosition");
                }
            }
        }
        #endregion Properties

        #region Constants

        /// <summary>
        /// Line render mode flag.
        /// </summary>
        enum LineMode
        {
            LM_BLOCK,
            LM_WORD
        }
        #endregion Constants

        #region Working methods

        /// <summary>
        /// Renders the provided text onto provided graphics subsystem flipped.
        /// </summary>
        private int Render(String text, Graphics graphics, RectangleF renderLimits, Point location, bool showMargins = true)
        {
            int charactersPrinted = 0;

            if (text != null && text.Length > 0)
            {
                // The automatic angle is re-estimated on every Render call, so once for each page
                // of each paint. It can change BlockAngle and BlockOffset while painting.
                if (BlockEnable && BlockAngleEnable && AutoAngle)
                {
                    AngleGuess();
                }

                // GenericTypographic is copied, so the measurable ranges that textOutline sets do
                // not alter the shared instance.
                using (StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic))
                {
                    charactersPrinted = textLineOut(text, BlockEnable ? LineMode.LM_BLOCK : LineMode.LM_WORD,
                        location, stringFormat, graphics, showMargins);
                }
            }

            return charactersPrinted;
        }


        private GlyphOutline textOutline(String text, StringFormat stringFormat, Graphics graphics, PointF location)
        {
            GlyphOutline outline;
            CharacterRange[] characterRanges = { new CharacterRange(0, text.Length) };

            // The ranges are reset on the caller's StringFormat on every call. One range spanning
            // the whole string yields one region, and its bounding box becomes the outline.
            stringFormat.SetMeasurableCharacterRanges(characterRanges);

            // The layout box is made large so that a single line is measured without wrapping or
            // clipping.
            RectangleF printingRectangle = new RectangleF(0, 0, 5000, 5000);

            Region[] stringRegions = graphics.MeasureCharacterRanges(text, Font, printingRectangle, stringFormat);

            RectangleF glyphLocation = stringRegions[0].GetBounds(graphics);

            outline = new GlyphOutline(glyphLocation);

            outline.Location = location;

            if (OutlineEnable)
            {
                if ((outline.Height > 0) || (outline.Width > 0))
                {
                    SizeF borderOffset = new SizeF(OutlineThickness, OutlineThickness);

                    // need to pad out the graphics bounding rectangle to fit the outline.
                    outline.Enlarge(borderOffset);

                    // then center the text
                    outline.Location += borderOffset;
                }
            }

            // The skew applies whenever BlockAngleEnable is set, in character mode too. It comes
            // after the outline padding, so the slanted box includes that padding.
            if (BlockAngleEnable)
            {
                outline.Skew(BlockAngleRadians, BlockOffset);
            }

            return outline;
        }

        /// <summary>
        /// Trim text until it fits in word/block box mode.
        /// </summary>
        /// <returns>How many characters were printed.</returns>
        private int TextFitLine(String text, StringFormat stringFormat, Graphics graphics, Rectangle margins, PointF location, int printed)
        {
            // TrimStart(null) trims all leading white space. charactersPadded starts as the number
            // of skipped leading characters, and the returned total includes them, so the caller
            // advances past that white space.
            String trimmedText = text.TrimStart(null);
            int charactersPadded = text.Length - trimmedText.Length;

            if (trimmedText.Length > 0)      // not a blank line.
            {
                /* Block mode: Place each character in a line in a location to fit the entire line in
                 * the block format.  Little more complex than simply lining up the letters.*/
                if (BlockEnable)
                {
                    GlyphOutline outline;
                    // Block mode places one character per box. location.X always advances by the
                    // box width, even when the character is not drawn, and this is what ends the
                    // loop once a character overruns the right margin. A character that does not
                    // fit is not counted and starts the next line. If the first one fails, only
                    // leading white space is counted, and a zero result makes OnPaint show the
                    // too-large warning.
                    do
                    {
                        // Indexing uses the untrimmed text, since charactersPadded already points
                        // past the leading white space. Spaces inside the line get their own box.
                        outline = textOutline(text[charactersPadded].ToString(), stringFormat,
                            graphics, location);

                        if (outline.Left < margins.Left)    // shift displayed glyph to fit horizontally
                        {
                            SizeF shift = new SizeF(margins.Left - outline.Left, 0);
                            location += shift;
                            outline.Shift(shift);
                        }

                        location.X += outline.Width;

                        if (outline.Right < margins.Right)
                        {
                            RenderText(text[charactersPadded].ToString(), stringFormat, graphics, outline);
                            location.X += BlockSpacing;     // Space the next character in black stencil mode.

                            charactersPadded++;
                        }
                    }
                    while ((location.X < margins.Right) && (charactersPadded < text.Length));  // left pos of entire block
                }
                else
                {
                    /* Character Mode: trim the end of the text until the text string fits on the page horizontal
                     * to its maximum length without word wrap, then move to next line. */
                    String horizontalText = trimmedText;

                    GlyphOutline outline;
                    // Character mode drops whole words from the end until the line fits. With no
                    // space left, it drops one character at a time. Example: "AB CD" too wide
                    // becomes "AB", then "A".
                    do
                    {
                        outline = textOutline(horizontalText, stringFormat, graphics, location);

                        if (outline.Horizontal > margins.Width)
                        {
                            int last_space = horizontalText.LastIndexOf(" ");    // trim a word at a time
                            if (last_space < 0)                              // catch end of the string trim
                            {
                                last_space = horizontalText.Length;
                                
                                // A single remaining character is kept even if it is still too
                                // wide, so this path always consumes at least one character.
                                if (last_space <= 1)
                                    break;
                                last_space--;
                            }
                            horizontalText = horizontalText.Remove(last_space);
                        }
                    }
                    while (outline.Horizontal > margins.Width);     // right pos greater than page, and letters remain to back off on

                    // The space removed with a trailing word is not counted. In word-wrap mode,
                    // TextFitPage skips it as leading white space of the next line.
                    charactersPadded += horizontalText.Length;

                    // Only the horizontal position is realigned here; the vertical one comes from
                    // the location passed in.
                    outline = HorizontalGlyphAlign(margins, outline, HorizontalPosition);

                    RenderText(horizontalText, stringFormat, graphics, outline);
                }
            }
            
            return charactersPadded;
        }

        /// <summary>
        /// Trim text until it fits on the current page location.
        /// </summary>
        /// <param name="text">Text to be printed</param>
        /// <param name="stringFormat">Format specifier</param>
        /// <param name="graphics">Graphics isntance</param>
        /// <param name="margins">Size of the page to print on.</param>
        /// <returns>The characters which fit on the page.</returns>
        private int TextFitPage(String text, StringFormat stringFormat, Graphics graphics, Rectangle margins)
        {
            int charactersPrinted = 0;      // count of characters rendered.  used to drive "next page"
            
            PointF location = margins.Location;                // Global page writing location,

            // The sample holds tall capitals and a descender. Its measured height includes any
            // outline padding and skew from textOutline. That height is the line pitch in
            // word-wrap mode, and otherwise it is the box that VerticalGlyphAlign positions.
            GlyphOutline printChecker = textOutline("XHQj", stringFormat, graphics, margins.Location);

            float lineHeight = printChecker.Height;            // gives us a readable text reference on the page as opposed to the blocks.
            float titleHeight = 0;
            
            if(ShowTitle)       // if the title is displayed, keep it in mind for odrawing the block
            {
                // Room reserved per line for the title drawn under each block in titleFont.
                titleHeight = 30;
            }

            if (WordWrap)      // Do the word wrap while writing the letters to better fit a staggered left and right block edge.
            {
                String textLine = text;
                do
                {
                    if (charactersPrinted > 0)
                    {
                        // Later lines continue from the first unprinted character. Leading white
                        // space there is counted as printed but not drawn, so no line starts with
                        // a gap.
                        textLine = text.Substring(charactersPrinted, text.Length - charactersPrinted);
                        String trimmedText = textLine.TrimStart(null);

                        if (textLine.Length > trimmedText.Length)
                        {
                            charactersPrinted += (textLine.Length - trimmedText.Length);
                            textLine = trimmedText;
                        }
                    }

                    // location is passed by value, so each line starts again at the left margin
                    // whatever X the previous line reached.
                    charactersPrinted += TextFitLine(textLine, stringFormat, graphics, margins, location, charactersPrinted);
                    // Line pitch is the sample height plus BlockSpacing plus the title allowance.
                    // The loop stops once the next line would reach the bottom margin, leaving the
                    // remaining text for the next page.
                    location.Y += lineHeight + BlockSpacing + titleHeight;

                    // exit if nothing else will fit on the page.
                    if ((lineHeight + location.Y) >= margins.Bottom)    
                        break;
                }
                while (charactersPrinted < text.Length);
            }
            else
            {
                // just overlap the text to display without wrapping (leave for HTML rendering, or word document)
                printChecker = VerticalGlyphAlign(margins, printChecker);

                // Without word wrap, only one line is fitted per page, placed by VerticalPosition,
                // and OnPaint sends the rest to the following pages. In word-wrap mode
                // VerticalPosition has no effect, and lines start at the top margin.
                charactersPrinted += TextFitLine(text, stringFormat, graphics, margins, printChecker.Location, charactersPrinted);
            }

            return charactersPrinted;
        }

        /// <summary>
        /// Write the text onto the bitmap at the location provided, filling the specified 
        /// width wth characters.
        /// </summary>
        /// <param name="text">Text to be written to screen (truncated in width)</param>
        /// <param name="mode">Render mode</param>
        /// <param name="pageLocation">Location of the page to print on</param>
        /// <param name="stringFormat">Block or virtical justification</param>
        /// <param name="graphics">Graphics class to use</param>
        /// <param name="showMargins">If enabled, shows the margins of the document</param>
        /// <returns>Number of characters rendered onto the bitmap</returns>
        private int textLineOut(String text, LineMode mode, Point pageLocation, StringFormat stringFormat, Graphics graphics, bool showMargins)
        {
            if (text.Length == 0)       // nothing to do.
                return 0;

            // Background is whole page
            Rectangle render_screen = PageBounds;
            // The page rectangle takes its size from PageBounds and its origin from the page slot
            // chosen by OnPaint.
            render_screen.Location = pageLocation;

            using (SolidBrush backgroundBrush = new SolidBrush(BackColor))
            {
                graphics.FillRectangle(backgroundBrush, render_screen);
            }

            // render intersections of page and margins
            Rectangle margins = PageMarginBounds;
            // PageMarginBounds is relative to the page origin, so it is offset by the page
            // location. Example: an 850x1100 page with 50 margins placed at (859,3) gives a margin
            // box at (909,53) sized 750x1000.
            margins.Location += new Size(render_screen.Location);

            if (showMargins)
            {
                graphics.DrawRectangle(Pens.LightGray, margins);
            }

            return TextFitPage(text, stringFormat, graphics, margins);
        }

        /// <summary>
        /// Draws grid, block box, outline passes, fill and title, in that order, so later layers
        /// paint over earlier ones. Returns the text length whether or not anything was drawn.
        /// </summary>
        int RenderText(String text, StringFormat stringFormat, Graphics graphics, GlyphOutline p)
        {
            if (text.Length > 0)       // not blank
            {
                if (GridEnable)    // Used to help get a good start for the block mode.
                {
                    float scale;
                    // Converts GridSpacing into drawing units. Millimetres are divided by 0.254,
                    // and any other unit is multiplied by 100. So 2 mm gives about 7.87 units, and
                    // 0.5 of the other unit gives 50.
                    if (GridSpacingUnit == UnitLength.MM)
                        scale = .254f;
                    else
                        scale = 1 / 100f;
                    SizeF gridOffset = new SizeF(GridSpacing / scale, GridSpacing / scale);

                    SizeF h_shift = new SizeF(gridOffset.Width, 0);
                    SizeF v_shift = new SizeF(0, gridOffset.Height);
                    SizeF v_angle, h_angle;
                    // Both vectors lie along the slant. v_angle steps each row down and to the
                    // left by tan(angle) per spacing, and h_angle is the direction of the slanted
                    // sides used to clip the verticals. The BlockAngle > 0 test keeps the tangent
                    // away from zero.
                    if (BlockAngleEnable && BlockAngle > 0)
                    {
                        double tangent = Math.Tan(blockAngleRadians);
                        h_angle = new SizeF(gridOffset.Width, (float)(-gridOffset.Height / tangent));
                        v_angle = new SizeF((float)(-gridOffset.Width * tangent), gridOffset.Height);
                    }
                    else
                    {
                        v_angle = v_shift;
                        h_angle = h_shift;
                    }

                    PointF topLeftPoint = p.TopLeft;
                    PointF topRightPoint = p.TopRight;

                    // Horizontal lines run from the top edge down until they pass the bottom-left
                    // corner.
                    while (topLeftPoint.Y < p.BottomLeft.Y)     // left pos in block
                    {
                        graphics.DrawLine(Pens.LightBlue, topLeftPoint, topRightPoint);

                        topLeftPoint += v_angle;
                        topRightPoint += v_angle;
                    }

                    // Verticals start on the bottom edge; without an angle, they rise the full box
                    // height.
                    SizeF grid = new SizeF(0, p.Height);
                    PointF bottomPoint = p.BottomLeft;
                    // Draw verticals in block mode.
                    while (bottomPoint.X < p.BottomRight.X)
                    {
                        PointF topPoint;
                        if (BlockAngleEnable && BlockAngle > 0)
                        {
                            // With an angle, each vertical ends where it meets the slanted left
                            // side, but never above the top edge.
                            PointF linePoint = GlyphOutline.LineIntersection(bottomPoint, v_shift, p.BottomLeft, h_angle);
                            if (linePoint.Y < p.TopLeft.Y)
                            {
                                topPoint = new PointF(linePoint.X, p.TopLeft.Y);
                            }
                            else
                                topPoint = linePoint;
                        }
                        else 
                        {
                            topPoint = bottomPoint - grid;  // printed with block angle enable
                        }
                        graphics.DrawLine(Pens.LightBlue, bottomPoint, topPoint);

                        bottomPoint += h_shift;
                    }

                    // Verticals continue past the bottom-right corner up to the top-right X. These
                    // start on the slanted right side and end on the left side or the top edge.
                    while (bottomPoint.X < p.TopRight.X)
                    {
                        PointF topPoint;

                        if (BlockAngleEnable && BlockAngle > 0)
                        {
                            PointF linePoint = GlyphOutline.LineIntersection(bottomPoint, v_shift, p.TopRight, h_angle); 

                            if (linePoint.Y < p.TopLeft.Y)
                            {
                                bottomPoint = new PointF(linePoint.X, p.TopLeft.Y);
                            }
                            else 
                                bottomPoint = linePoint;

                            linePoint = GlyphOutline.LineIntersection(bottomPoint, v_shift, p.BottomLeft, h_angle);
                            if (linePoint.Y < p.TopLeft.Y)
                            {
                                topPoint = new PointF(linePoint.X, p.TopLeft.Y);
                            }
                            else
                                topPoint = linePoint;
                        }
                        else 
                        {
                            topPoint = bottomPoint - grid;  // printed with block angle enable
                        }
                        graphics.DrawLine(Pens.LightBlue, bottomPoint, topPoint);

                        bottomPoint += h_shift;
                    }
                }

                if (BlockEnable)
                {
                    graphics.DrawLine(Pens.LightSalmon, p.BottomLeft, p.BottomRight);
                    graphics.DrawLine(Pens.LightSalmon, p.BottomRight, p.TopRight);
                    graphics.DrawLine(Pens.LightSalmon, p.TopRight, p.TopLeft);
                    graphics.DrawLine(Pens.LightSalmon, p.TopLeft, p.BottomLeft);
                }
                
                /* Start rendering the letters */
                using (SolidBrush fontBrush = new SolidBrush(FontColour))
                {
                    if (OutlineEnable)
                    {
                        using (SolidBrush outlineBrush = new SolidBrush(OutlineColour))
                        {
                            // the outline will be drawn on a circle, this improves speed.
                            float precision = 8f;

                            // Each outline pass redraws the whole string in OutlineColour at an
                            // offset (s, y), and the fill goes on top afterwards. elipseDimension
                            // is the squared offset radius divided by the squared thickness, so 1
                            // is the circle edge. Below a thickness of 5, every offset inside the
                            // circle is drawn. From 5 up, only an inner core below step3 - step
                            // and a rim above step2 + step are drawn. With thickness 10: step =
                            // 100/625/8 = 0.02, step2 = 0.8125 and step3 = 0.25, so passes are
                            // drawn where the ratio is under 0.23 or between 0.8325 and 1.
                            float step = OutlineThickness * OutlineThickness / 25f / 25f / precision;
                            float step2 = 1 - 1 / precision - 1 / (precision * 2);
                            float step3 = 2 / precision;
                            float max = OutlineThickness * OutlineThickness;
                            float half = .5f;

                            // Offsets run from -OutlineThickness up to just under it, in
                            // half-pixel steps. The clamp caps the next value at OutlineThickness,
                            // which ends the loop. A thickness of 0 runs no pass, so only the fill
                            // is drawn.
                            for (float s = -OutlineThickness; s < OutlineThickness; s = (s > OutlineThickness - half ? OutlineThickness - half : s) + half)
                            {
                                float outlineSize = s * s;

                                for (float y = -OutlineThickness; y < OutlineThickness; y = (y > OutlineThickness - half ? OutlineThickness - half : y) + half)
                                {
                                    float elipseDimension = outlineSize / max + (float)(y * y / max);

                                    if (OutlineThickness < 5 || (elipseDimension < step3 - step || elipseDimension > step2 + step))
                                    {
                                        if(elipseDimension <= 1)
                                        {
                                            // One count per DrawString. With thickness 1, 11 of
                                            // the 16 candidate offsets fall inside the circle, so
                                            // one RenderText call adds 12 including the fill.
                                            RedrawCounter++;
                                            graphics.DrawString(text, Font, outlineBrush, p.Location.X + s, p.Location.Y + y, stringFormat);
                                        }
                                    }
                                }
                            }
                        }
                        RedrawCounter++;
                        graphics.DrawString(text, Font, fontBrush, p.Location, stringFormat);
                    }
                    else
                    {
                        RedrawCounter++;
                        graphics.DrawString(text, Font, fontBrush, p.Location, stringFormat);
                    }

                    // Single spaces, which block mode draws as their own boxes, get no title.
                    if (ShowTitle && !text.Equals(" "))
                    {
                        // Example: "Arial", a line break, then "72 (3) pts (BI)" for a 72 pt bold
                        // italic font with a 3 pixel outline.
                        String title = Font.Name + Environment.NewLine + SizeInPoints.ToString("0");
                        if(OutlineEnable)
                            title += " (" + OutlineThickness.ToString("0") + ")";
                        title += " pts";
                        String style = "";
                        style += (Bold ? "B" : "");
                        style += (Italic ? "I" : "");
                        style += (Underline ? "U" : "");
                        style += (Strikeout ? "S" : "");

                        if (style.Length > 0)
                            title += " (" + style + ")";

                        // Drawn one unit below the box's bottom-left corner, inside the space that
                        // titleHeight reserves in word-wrap mode.
                        graphics.DrawString(title, titleFont, fontBrush, p.BottomLeft + new SizeF(0, 1));
                    }
                }
            }           

            return text.Length;
        }

        #endregion Working Methods

        #region OnPaint override

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Fills the whole client area light gray; each page then paints its own BackColor
            // rectangle over it.
            e.Graphics.FillRectangle(Brushes.LightGray, ClientRectangle);
        }

        /// <summary>
        /// Renders the page onto the paint system as per Microsoft code documentation.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            /* Zoom, then offset scroll of control */
            e.Graphics.TranslateTransform(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
            // The scale is prepended after the translation, so page coordinates are zoomed while
            // the scroll offset stays in device pixels.
            e.Graphics.ScaleTransform(Zoom, Zoom);

            Point pageLocation = new Point(PagePadding.Left, PagePadding.Top);
            Size pageMax = new Size(pageLocation);

            int totalCharacters = 0;

            // Outline rendering can issue many DrawString calls per character, so the wait cursor
            // covers the whole paint and is restored at the end.
            Cursor saveCursor = Cursor.Current; 
            Cursor.Current = Cursors.WaitCursor;

            // Each pass renders one page with the remaining text, and Render returns how many
            // characters that page took. A zero result means not even one character fitted. It
            // ends the loop, because retrying would never progress.
            while (totalCharacters < Text.Length)       // while there is more text
            {
                int charactersPrinted = Render(Text.Substring(totalCharacters, Text.Length - totalCharacters),
                    e.Graphics, DisplayRectangle, pageLocation);
    
                if (charactersPrinted > 0)
                {
                    totalCharacters += charactersPrinted;

                    if (totalCharacters < Text.Length)       // while there is more text
                    {
                        // A new row of pages starts once the current page origin passes the
                        // unzoomed client width less five thirds of a page plus padding. Example:
                        // a client 1000 wide at zoom 0.5 is 2000 units wide. A page of 850 plus
                        // padding 6 gives 856 * 5/3 ≈ 1427, so the limit is about 573. A page at X
                        // 3 gets a neighbour at 859, and the page after that wraps to a new row.
                        if (pageLocation.X > (ClientSize.Width / Zoom) - (PageBounds.Width + PagePadding.Horizontal) * 5f / 3f)
                        {
                            pageLocation = new Point(PagePadding.Left, pageLocation.Y +
                                PagePadding.Vertical + PageBounds.Height);
                        }
                        else
                        {
                            pageLocation += new Size(PageBounds.Width + PagePadding.Horizontal, 0);
                        }

                        if (pageLocation.Y > pageMax.Height)
                            pageMax = new Size(pageMax.Width, pageLocation.Y);

                        if (pageLocation.X > pageMax.Width)
                            pageMax = new Size(pageLocation.X, pageMax.Height);
                    }

                }
                else
                {
                    String errMsg = "The font you have chosen is to big to fit a single character on the page.\n\nIf you think the "+
                        "font can fit on the page, try either\nadjusting the page marings in \"Page Setup\", or\n"+
                        "adjust the font size to make it smaller.";

                    if (!fontTooLargeShown)     // once, not on every repaint
                    {
                        fontTooLargeShown = true;
                        MessageBox.Show(errMsg, "Font is too large", 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    break;  // exit!
                }
            }

            // The warning is re-armed only after a paint in which all the text fitted, so it
            // appears once for as long as the font stays too large.
            if (totalCharacters >= Text.Length)
                fontTooLargeShown = false;

            // pageMax holds the furthest page origin, and adding one page plus padding gives the
            // full extent. Two pages side by side at (3,3) and (859,3), with 850x1100 pages and
            // padding 3, give 1715 x 1109. That extent is then scaled by Zoom for the scroll
            // range.
            pageMax += new Size(PageBounds.Width + PagePadding.Size.Width, 
                PageBounds.Height + PagePadding.Size.Height);
            AutoScrollMinSize = Size.Round(new SizeF(pageMax.Width * Zoom, pageMax.Height * Zoom));
            Cursor.Current = saveCursor;
        }
        #endregion OnPaint override
        #region Printing methods

        /// <summary>
        /// Render a print request with the supplied graphics handler.
        /// </summary>
        /// <param name="g">Handle to graphics device to drive</param>
        /// <param name="text">Text to print</param>
        /// <param name="bounds">Boundaries to print within</param>
        /// <returns>Number of characters printed</returns>
        public int Print(Graphics g, String text, Rectangle bounds)
        {
            // The page is drawn at the graphics origin without the margin rectangle. The returned
            // count tells how much of text fitted, so the rest starts at that index.
            return Render(text, g, bounds, System.Drawing.Point.Empty, false);
        }

        /// <summary>
        /// Finds the first inked row from the top and from the bottom, recording the leftmost inked
        /// pixel in each. If nothing is inked, the ref points keep their incoming values.
        /// </summary>
        private void LeadingPixelLocate(Bitmap bmp, Graphics g, Font font, ref Point topLeft, ref Point bottomLeft, String test)
        {
            int white = Color.White.ToArgb();

            g.Clear(Color.White);

            using (SolidBrush sb = new SolidBrush(Color.Black))
            {
                g.DrawString(test, font, sb, 0.0f, 0.0f);
            }

            bool found;

            found = true;
            for (int j = 0; j < bmp.Height && found != false; j++)
            {
                for (int i = 0; i < bmp.Width; i++)
                {
                    Color p = bmp.GetPixel(i, j);

                    if (p.ToArgb() != white)
                    {
                        topLeft = new Point(i, j);
                        found = false;
                        break;
                    }
                }
            }

            found = true;
            // The upward scan starts at the last row and stops before row 0.
            for (int j = bmp.Height; (--j) > 0 && found != false; )
            {
                for (int i = 0; i < bmp.Width; i++)
                {
                    Color p = bmp.GetPixel(i, j);

                    if (p.ToArgb() != white)
                    {
                        bottomLeft = new Point(i, j);
                        found = false;
                        break;
                    }
                }
            }

            // Below is a "patch" to try to get past what I believe is a Microsoft bug.
            // This is an issue with stretching a font vertically such as with "l", causing the 
            // degree of difference to be zero.
            float lSize = (bottomLeft.Y - topLeft.Y) / 5f;

            // A second pass starts a fifth of the ink height inside each end, so the points come
            // from the stroke body rather than its tips. Example: ink from row 8 to row 48 gives
            // 8, so the scans start at rows 16 and 39. This pass runs only when the ink spans more
            // than 10 rows.
            if (lSize > 2)
            {
                found = true;
                for (int j = topLeft.Y + (int)lSize; j < bmp.Height && found != false; j++)
                {
                    for (int i = 0; i < bmp.Width; i++)
                    {
                        Color p = bmp.GetPixel(i, j);

                        if (p.ToArgb() != white)
                        {
                            topLeft = new Point(i, j);
                            found = false;
                            break;
                        }
                    }
                }

                found = true;
                for (int j = bottomLeft.Y - (int)lSize; (--j) > 0 && found != false; )
                {
                    for (int i = 0; i < bmp.Width; i++)
                    {
                        Color p = bmp.GetPixel(i, j);

                        if (p.ToArgb() != white)
                        {
                            bottomLeft = new Point(i, j);
                            found = false;
                            break;
                        }
                    }
                }
            }
        }
        #endregion Printing methods

        /// <summary>
        /// When in automatic mode, find the greatest angle which represents
        /// this fonts best possible angle to print at.
        /// </summary>
        private void AngleGuess()
        {
            // Estimates the italic slant. It renders "l" upright and italic at size 30 on a 120x60
            // bitmap, then compares the lines through each stroke's top and bottom leading pixels.
            Point topLeft = new Point();
            Point bottomLeft = new Point();
            Point itopLeft = new Point();
            Point ibottomLeft = new Point();

            String font_test = "l";
            float sizeInPixel = 30;
            // Font Bounding Box for the string test

            RectangleF boundBox;
            using (Bitmap bmp = new Bitmap((int)sizeInPixel * 4, (int)sizeInPixel * 2))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    //
                    // This section is my grand reasoning for calculating the
                    // angle.
                    //
                    FontStyle newStyle = Font.Style | FontStyle.Italic;

                    using (Font italicTest = new Font(Font.Name, sizeInPixel, newStyle))
                    {
                        LeadingPixelLocate(bmp, g, italicTest, ref itopLeft, ref ibottomLeft, font_test);
                    }

                    // XOR clears the italic bit just added, giving the upright variant even when
                    // the font is already italic.
                    newStyle ^= FontStyle.Italic;

                    using (Font font = new Font(Font.Name, sizeInPixel, newStyle))
                    {
                        LeadingPixelLocate(bmp, g, font, ref topLeft, ref bottomLeft, font_test);
                    

                        using (StringFormat stringFormat = new StringFormat())
                        {
                            CharacterRange[] characterRanges = { new CharacterRange(0, font_test.Length) };
                            SizeF printingBounds = TextRenderer.MeasureText(font_test, font,
                                new Size((int)font.SizeInPoints, (int)font.SizeInPoints));

                            stringFormat.SetMeasurableCharacterRanges(characterRanges);

                            Region[] stringRegions = g.MeasureCharacterRanges(font_test, font, new RectangleF(new PointF(0, 0),
                                printingBounds), stringFormat);

                            boundBox = stringRegions[0].GetBounds(g);
                        }
                    }
                }
            }

            try
            {
                PointF intersection = GlyphOutline.LineIntersection(bottomLeft, topLeft, ibottomLeft, itopLeft);

                // The slant is the difference between the angles of the two stroke lines. It is
                // clamped to 0..PI/3 to stay within the BlockAngleRadians setter's range.
                double newRadAngle = Math.Atan2(ibottomLeft.Y - itopLeft.Y, ibottomLeft.X - itopLeft.X) - Math.Atan2(bottomLeft.Y - topLeft.Y, bottomLeft.X - topLeft.X);
                if (newRadAngle < 0) newRadAngle = 0d;
                if (newRadAngle > Math.PI / 3) newRadAngle = Math.PI / 3;

                // BlockAngleRadians raises only "BlockAngleRadians", so "BlockAngle" is raised
                // here. No redraw is requested from inside the paint.
                if (Math.Abs(newRadAngle - blockAngleRadians) > double.Epsilon)
                {
                    BlockAngleRadians = newRadAngle;
                    NotifyPropertyChanged("BlockAngle");
                }

                int alignmentShift;
              
                // used to set up the mean position for the block mode.
                if (intersection.Y <= boundBox.Bottom && intersection.Y >= boundBox.Top)
                {
                    // The percentage is the height of the stroke-line intersection above the glyph
                    // box bottom, divided by the box height. Example: a box from 5 to 45 with the
                    // intersection at 35 gives 25.
                    alignmentShift = (int)(100 * (boundBox.Bottom - intersection.Y) / boundBox.Height);

                    if (alignmentShift < 0)
                    {
                        alignmentShift = 0;
                    }
                    if (alignmentShift > 100)
                    {
                        alignmentShift = 100;
                    }
                }
                else
                {
                    alignmentShift = 0;
                }

                if (alignmentShift != BlockOffset)
                {
                    // The field is written directly, so the BlockOffset setter's redraw request is
                    // not triggered from inside a paint.
                    blockOffset = alignmentShift;
                    NotifyPropertyChanged("BlockOffset");
                }
            }
            catch (ArithmeticException)
            {
                // Any ArithmeticException in the estimate resets both angle and offset to zero.
                if (BlockAngleRadians != 0.0)
                {
                    BlockAngleRadians = 0.0;
                    NotifyPropertyChanged("BlockAngle");
                }

                if (BlockOffset != 0)
                {
                    blockOffset = 0;
                    NotifyPropertyChanged("BlockOffset");
                }
            }
        }


        /// <summary>
        /// Align a single glyph rendering object onto the supplied write area.
        /// </summary>
        /// <remarks>Called once each time a glyph is transitioning to a new line.</remarks>
        /// <param name="margins">Hard limits for the glyph's bitmap render area.</param>
        /// <param name="letterOutline">Object used to describe each glyph's bounding vertices on the write area.</param>
        /// <param name="position">Horizontal alignment to apply.</param>
        private GlyphOutline HorizontalGlyphAlign(Rectangle margins, 
            GlyphOutline letterOutline, HorizontalAlignment position)
        {
            switch (position)
            {
                case HorizontalAlignment.Center:
                    // Example: margins starting at 50 and 750 wide, with a 300-wide line, give
                    // Left = 50 + 225 = 275.
                    letterOutline.Left = margins.Left + (margins.Width - letterOutline.Horizontal) / 2;
                    break;
                case HorizontalAlignment.Left:
                    letterOutline.Left = margins.Left;
                    break;
                case HorizontalAlignment.Right:
                    letterOutline.Right = margins.Right;
                    break;
            }
            return letterOutline;
        }

        /// <summary>
        /// Align a single glyph rendering object onto the supplied write area.
        /// </summary>
        /// <remarks>Called once on the first line of the write area, 
        /// after calculating font size and boundary limits.</remarks>
        /// <param name="margins">Vertical limits for the glyph's bitmap render area.</param>
        /// <param name="letterOutline">Object used to 
        /// describe each character's bounding vertices on the write area.</param>
        private GlyphOutline VerticalGlyphAlign(Rectangle margins, GlyphOutline letterOutline)
        {
            switch (VerticalPosition)
            {
                case VerticalAlignment.Center:
                    // Used only when word wrap is off.
                    letterOutline.Top = margins.Top + (margins.Height - letterOutline.Height) / 2;
                    break;
                case VerticalAlignment.Top:
                    letterOutline.Top = margins.Top;
                    break;
                case VerticalAlignment.Bottom:
                    letterOutline.Bottom = margins.Bottom;
                    break;
            }
            return letterOutline;
        }
    }
}
