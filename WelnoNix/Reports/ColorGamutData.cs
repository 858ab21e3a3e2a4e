/*
 * Holds one gamut record as plain settable values: a colour label, coordinate values, reference
 * coordinates and error figures. Nothing is computed or checked here; every property stores and
 * returns whatever a caller assigns.
 */
namespace WelnoNix.Reports
{
    /// <summary>
    /// Abstract, so instances come only through subclasses such as PreColorGamutData, whose
    /// constructors run this public one.
    /// </summary>
    public abstract class ColorGamutData
    {
        /// <summary>
        /// Stays null until Color is set, while every double field starts at 0.0, so an unset
        /// figure reads as zero rather than missing.
        /// </summary>
        private string color;
        private double x;
        private double y;
        private double yy;
        private double normalizedYy;

        private double refX;
        private double refY;
        private double deltaE;
        private double lightnessError;
        private double saturationError;
        private double hueError;

        public ColorGamutData()
        {
        }

        public string Color
        {
            get { return color; }
            set { color = value; }
        }

        public double X
        {
            get { return x; }
            set { x = value; }
        }

        public double Y
        {
            get { return y; }
            set { y = value; }
        }

        public double Yy
        {
            get { return yy; }
            set { yy = value; }
        }

        /// <summary>
        /// Not derived from Yy here; whoever fills the record must set both.
        /// </summary>
        public double NormalizedYy
        {
            get { return normalizedYy; }
            set { normalizedYy = value; }
        }

        public double RefX
        {
            get { return refX; }
            set { refX = value; }
        }

        public double RefY
        {
            get { return refY; }
            set { refY = value; }
        }

        public double DeltaE
        {
            get { return deltaE; }
            set { deltaE = value; }
        }

        public double LightnessError
        {
            get { return lightnessError; }
            set { lightnessError = value; }
        }

        public double SaturationError
        {
            get { return saturationError; }
            set { saturationError = value; }
        }

        public double HueError
        {
            get { return hueError; }
            set { hueError = value; }
        }
    }
}
