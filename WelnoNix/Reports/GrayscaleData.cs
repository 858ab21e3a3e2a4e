/*
 * Abstract record of doubles for one grayscale report entry, with no logic of its own. Each
 * property reads and writes only its own backing field, so values are never checked against each
 * other or against any range.
 */
namespace WelnoNix.Reports
{
    /// <summary>
    /// Abstract, so only subclasses such as PreGrayscaleData can be instantiated.
    /// </summary>
    public abstract class GrayscaleData
    {
        private double x;
        private double y;
        private double yy;
        private double percentRed;
        private double percentGreen;
        private double percentBlue;
        private double cct;
        private double deltaE;
        private double percentStimulous;
        private double gamma;

        /// <summary>
        /// Sets nothing, so every field starts at 0.0 and a property that is never set reads as
        /// zero.
        /// </summary>
        public GrayscaleData()
        {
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

        /// <summary>
        /// Yy has its own field, separate from Y, and setting one leaves the other unchanged.
        /// </summary>
        public double Yy
        {
            get { return yy; }
            set { yy = value; }
        }

        public double PercentRed
        {
            get { return percentRed; }
            set { percentRed = value; }
        }

        public double PercentGreen
        {
            get { return percentGreen; }
            set { percentGreen = value; }
        }

        public double PercentBlue
        {
            get { return percentBlue; }
            set { percentBlue = value; }
        }

        public double Cct
        {
            get { return cct; }
            set { cct = value; }
        }

        public double DeltaE
        {
            get { return deltaE; }
            set { deltaE = value; }
        }

        public double PercentStimulous
        {
            get { return percentStimulous; }
            set { percentStimulous = value; }
        }

        public double Gamma
        {
            get { return gamma; }
            set { gamma = value; }
        }
    }
}
