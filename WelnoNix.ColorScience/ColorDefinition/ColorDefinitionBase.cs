namespace WelnoNix.ColorScience.ColorDefinition
{
    /// <summary>
    /// Base for a video standard's reference colours: primaries, secondaries and white, plus the
    /// 75%, 50% and 25% tints. Subclasses fill the protected fields; the getters only hand them
    /// out.
    /// </summary>
    public abstract class ColorDefinitionBase
    {
        /// <summary>
        /// Each field holds the chromaticity x, y and the relative luminance Y of one reference
        /// colour.
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lRed;
        protected WelnoNix.ColorScience.ColorSpace.xyY lGreen;
        protected WelnoNix.ColorScience.ColorSpace.xyY lBlue;
        protected WelnoNix.ColorScience.ColorSpace.xyY lYellow;
        protected WelnoNix.ColorScience.ColorSpace.xyY lCyan;
        protected WelnoNix.ColorScience.ColorSpace.xyY lMagenta;
        protected WelnoNix.ColorScience.ColorSpace.xyY lWhite;

        /// <summary>
        /// Red at 75% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lRed75;

        /// <summary>
        /// Green at 75% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lGreen75;

        /// <summary>
        /// Blue at 75% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lBlue75;

        /// <summary>
        /// Yellow at 75% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lYellow75;

        /// <summary>
        /// Cyan at 75% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lCyan75;

        /// <summary>
        /// Magenta at 75% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lMagenta75;

        /// <summary>
        /// Red at 50% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lRed50;

        /// <summary>
        /// Green at 50% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lGreen50;

        /// <summary>
        /// Blue at 50% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lBlue50;

        /// <summary>
        /// Yellow at 50% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lYellow50;

        /// <summary>
        /// Cyan at 50% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lCyan50;

        /// <summary>
        /// Magenta at 50% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lMagenta50;

        /// <summary>
        /// Red at 25% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lRed25;

        /// <summary>
        /// Green at 25% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lGreen25;

        /// <summary>
        /// Blue at 25% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lBlue25;

        /// <summary>
        /// Yellow at 25% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lYellow25;

        /// <summary>
        /// Cyan at 25% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lCyan25;

        /// <summary>
        /// Magenta at 25% (Actual xyY values)
        /// </summary>
        protected WelnoNix.ColorScience.ColorSpace.xyY lMagenta25;

        /// <summary>
        /// Leaves every field null, so a subclass using this constructor must set all fields it
        /// exposes.
        /// </summary>
        protected ColorDefinitionBase() { }

        /// <summary>
        /// Sets only the 100% colours and white; the tint fields stay null unless the subclass sets
        /// them.
        /// </summary>
        protected ColorDefinitionBase(
           WelnoNix.ColorScience.ColorSpace.xyY red,
           WelnoNix.ColorScience.ColorSpace.xyY green,
           WelnoNix.ColorScience.ColorSpace.xyY blue,
           WelnoNix.ColorScience.ColorSpace.xyY yellow,
           WelnoNix.ColorScience.ColorSpace.xyY cyan,
           WelnoNix.ColorScience.ColorSpace.xyY magenta,
           WelnoNix.ColorScience.ColorSpace.xyY white)
        {
            lRed = red;
            lGreen = green;
            lBlue = blue;
            lYellow = yellow;
            lCyan = cyan;
            lMagenta = magenta;
            lWhite = white;
        }

        /// <summary>
        /// The getters return the stored object itself, so a caller that writes through it changes
        /// the standard's reference for that instance.
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Red
        {
            get { return lRed; }
        }

        public WelnoNix.ColorScience.ColorSpace.xyY Green
        {
            get { return lGreen; }
        }

        public WelnoNix.ColorScience.ColorSpace.xyY Blue
        {
            get { return lBlue; }
        }

        public WelnoNix.ColorScience.ColorSpace.xyY Yellow
        {
            get { return lYellow; }
        }

        public WelnoNix.ColorScience.ColorSpace.xyY Cyan
        {
            get { return lCyan; }
        }

        public WelnoNix.ColorScience.ColorSpace.xyY Magenta
        {
            get { return lMagenta; }
        }

        /// <summary>
        /// GetDeltaE writes the measured luminance into this white, so a definition created for one
        /// comparison should not be reused as a fixed reference.
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY White
        {
            get { return lWhite; }
        }

        /// <summary>
        /// Red at 75%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Red75
        {
            get { return lRed75; }
        }

        /// <summary>
        /// Green at 75%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Green75
        {
            get { return lGreen75; }
        }

        /// <summary>
        /// Blue at 75%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Blue75
        {
            get { return lBlue75; }
        }

        /// <summary>
        /// Yellow at 75%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Yellow75
        {
            get { return lYellow75; }
        }

        /// <summary>
        /// Cyan at 75%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Cyan75
        {
            get { return lCyan75; }
        }

        /// <summary>
        /// Magenta at 75%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Magenta75
        {
            get { return lMagenta75; }
        }

        /// <summary>
        /// Red at 50%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Red50
        {
            get { return lRed50; }
        }

        /// <summary>
        /// Green at 50%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Green50
        {
            get { return lGreen50; }
        }

        /// <summary>
        /// Blue at 50%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Blue50
        {
            get { return lBlue50; }
        }

        /// <summary>
        /// Yellow at 50%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Yellow50
        {
            get { return lYellow50; }
        }

        /// <summary>
        /// Cyan at 50%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Cyan50
        {
            get { return lCyan50; }
        }

        /// <summary>
        /// Magenta at 50%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Magenta50
        {
            get { return lMagenta50; }
        }

        /// <summary>
        /// Red at 25%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Red25
        {
            get { return lRed25; }
        }

        /// <summary>
        /// Green at 25%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Green25
        {
            get { return lGreen25; }
        }

        /// <summary>
        /// Blue at 25%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Blue25
        {
            get { return lBlue25; }
        }

        /// <summary>
        /// Yellow at 25%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Yellow25
        {
            get { return lYellow25; }
        }

        /// <summary>
        /// Cyan at 25%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Cyan25
        {
            get { return lCyan25; }
        }

        /// <summary>
        /// Magenta at 25%
        /// </summary>
        public WelnoNix.ColorScience.ColorSpace.xyY Magenta25
        {
            get { return lMagenta25; }
        }

    }
}
