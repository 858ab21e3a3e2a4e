/*
 * Holds three double components behind plain get/set properties and formats them as one labelled
 * line.
 */
namespace WelnoNix.Hardware.Meters.xRite.HubbleCode
{
    public class RGB
    {
        double r;
        double g;
        double b;

        public double R
        {
            get { return r; }
            set { r = value; }
        }
        public double G
        {
            get { return g; }
            set { g = value; }
        }
        public double B
        {
            get { return b; }
            set { b = value; }
        }

        /// <summary>
        /// Concatenation formats each double with the current culture, e.g. 1, 0.5 and 0 give "R: 1
        /// G: 0.5 B: 0" where the decimal separator is a dot.
        /// </summary>
        public string ConvertToString()
        {
            return "R: " + r + " G: " + g + " B: " + b;
        }
    }
}
