/*
 * Carries measured xyY values for three primaries and three secondaries. CalculatedTargets reads
 * only Red, Green and Blue from it.
 */
using WelnoNix.ColorScience.ColorSpace;

namespace WelnoNix.ColorScience
{
    public class RGBMeasurement
    {
        private xyY red;
        private xyY green;
        private xyY blue;
        private xyY yellow;
        private xyY cyan;
        private xyY magenta;

        /// <summary>
        /// Each colour starts at zero chromaticity and luminance, tagged with its ColorLib colour
        /// and given its own Offset.
        /// </summary>
        public RGBMeasurement()
        {
            Red = new ColorSpace.xyY(0, 0, 0, ColorLib.Red, new Offset());
            Green = new ColorSpace.xyY(0, 0, 0, ColorLib.Green, new Offset());
            Blue = new ColorSpace.xyY(0, 0, 0, ColorLib.Blue, new Offset());
            Yellow = new ColorSpace.xyY(0, 0, 0, ColorLib.Yellow, new Offset());
            Magenta  = new ColorSpace.xyY(0, 0, 0, ColorLib.Magenta, new Offset());
            Cyan = new ColorSpace.xyY(0, 0, 0, ColorLib.Cyan, new Offset());
        }
        /// <summary>
        /// Only the primaries are stored, so Yellow, Cyan and Magenta stay null. That is enough for
        /// CalculatedTargets, but not for code that reads the secondaries.
        /// </summary>
        public RGBMeasurement(xyY _red, xyY _green, xyY _blue)
        {
            this.red = _red;
            this.green = _green;
            this.blue =_blue;
        }

        public xyY Red { get { return red; } set { red = value; } }
        public xyY Green { get { return green; } set { green= value; } }
        public xyY Blue { get { return blue; } set { blue= value; } }

        public xyY Yellow { get { return yellow; } set { yellow = value; } }
        public xyY Cyan { get { return cyan; } set { cyan = value; } }
        public xyY Magenta { get { return magenta; } set { magenta = value; } }
    }
}
