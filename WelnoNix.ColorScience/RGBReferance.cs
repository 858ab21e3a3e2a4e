/*
 * Builds a reference set of primaries and secondaries from measured red, green and blue. The
 * measurement constructor first copies the measured offset-applied x, y and Y into new colour
 * objects. CalcSecondaryRef then places each secondary's chromaticity from the primaries and the
 * D65 white point. CalcY solves each primary's Y against the inherited white xr, yr, zr, sums
 * these for the secondaries, and finally resets the primaries' chromaticity to fixed values. The
 * two steps must run in this order because both read measured primary chromaticities that CalcY
 * overwrites at its end.
 */
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.ColorScience.ColorDefinition;

namespace WelnoNix.ColorScience
{
    public class RGBReferance : ColorSpaceBase
    {
        private xyY red;
        private xyY green;
        private xyY blue;
        private xyY yellow;
        private xyY cyan;
        private xyY magenta;

        /// <summary>
        /// Creates the six colours with zero x, y and Y and their tags; no derivation runs.
        /// </summary>
        public RGBReferance()
        {
            Red = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Red,
                        new Offset()
                        );
            Green = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Green,
                        new Offset()
                        );
            Blue = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Blue,
                        new Offset()
                        );
            Yellow = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Yellow,
                        new Offset()
                        );
            Cyan = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Cyan,
                        new Offset()
                        );
            Magenta = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Magenta,
                       new Offset()
                        );            
        }
         public RGBReferance(RGBMeasurement rgbMes)
         {
            Red = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Red,
                       new Offset()
                        );
            Green = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Green,
                       new Offset()
                        );
            Blue = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Blue,
                       new Offset()
                        );
            Yellow = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Yellow,
                       new Offset()
                        );
            Cyan = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Cyan,
                       new Offset()
                        );
            Magenta = new xyY(
                        0,
                        0,
                        0,
                        ColorLib.Magenta,
                       new Offset()
                        );



            // Writes through the fields the property setters just assigned. The values copied from
            // the measurement include its offsets, while the new objects keep their own fresh
            // Offset.
            red.XValueRaw = rgbMes.Red.XValue;
            red.yValueRaw = rgbMes.Red.YValue;
            red.YyValueRaw = rgbMes.Red.YyValue;

            green.XValueRaw = rgbMes.Green.XValue;
            green.yValueRaw = rgbMes.Green.YValue;
            green.YyValueRaw = rgbMes.Green.YyValue;

            blue.XValueRaw = rgbMes.Blue.XValue;
            blue.yValueRaw = rgbMes.Blue.YValue;
            blue.YyValueRaw = rgbMes.Blue.YyValue;

            CalcSecondaryRef();
            CalcY();
        }
        

        /// <summary>
        /// Each secondary lies where the line from the white point through the opposite primary
        /// crosses the edge joining the other two primaries: yellow on red–green opposite blue,
        /// cyan on green–blue opposite red, and magenta on blue–red opposite green. The m and b
        /// values are slope and intercept; a primary whose x equals Wx makes its white-line slope
        /// infinite.
        /// </summary>
        private void CalcSecondaryRef()
        {
            // Insert secondaries from the primaries
            double m_blue = (Wy - blue.YValue) / (Wx - blue.XValue);
            double b_blue = blue.YValue - (blue.XValue * m_blue);
            double m_red = (Wy - red.YValue) / (Wx - red.XValue);
            double b_red = red.YValue - (red.XValue * m_red);
            double m_green = (Wy - green.YValue) / (Wx - green.XValue);
            double b_green = green.YValue - (green.XValue * m_green);

            // Lines along the triangle edges; two primaries with equal x give an infinite slope
            // here, and the intersections become NaN or infinite.
            double m_bluered = (red.YValue - blue.YValue) / (red.XValue - blue.XValue);
            double b_bluered = blue.YValue - (blue.XValue * m_bluered);
            double m_redgreen = (red.YValue - green.YValue) / (red.XValue - green.XValue);
            double b_redgreen = green.YValue - (green.XValue * m_redgreen);
            double m_greenblue = (green.YValue - blue.YValue) / (green.XValue - blue.XValue);
            double b_greenblue = blue.YValue - (blue.XValue * m_greenblue);


            // Example with Rec. 709 primaries: m_blue ≈ 1.6533, b_blue ≈ −0.1880, m_redgreen ≈
            // −0.7941 and b_redgreen ≈ 0.8382. This gives yellow x ≈ 1.0262 / 2.4474 ≈ 0.4193 and
            // y ≈ 0.5053, matching Rec709 yellow. Each y line reads the offset-applied x just
            // stored.
            yellow.XValueRaw = (b_redgreen - b_blue) / (m_blue - m_redgreen);
            yellow.yValueRaw = (m_blue * yellow.XValue) + b_blue;

            cyan.XValueRaw = (b_greenblue - b_red) / (m_red - m_greenblue);
            cyan.yValueRaw = (m_red * cyan.XValue) + b_red;

            magenta.XValueRaw = (b_bluered - b_green) / (m_green - m_bluered);
            magenta.yValueRaw = (m_green * magenta.XValue) + b_green;
        }
               
        private void CalcY()
        {
            // The columns hold x, y and z = 1 − x − y of red, green and blue, so m times a vector
            // of per-primary scale factors gives XYZ.
            Matrix m = new Matrix(3, 3);
            m[0, 0] = red.XValue;
            m[1, 0] = red.YValue;
            m[2, 0] = 1 - (red.XValue + red.YValue);

            m[0, 1] = green.XValue;
            m[1, 1] = green.YValue;
            m[2, 1] = 1 - (green.XValue + green.YValue);

            m[0, 2] = blue.XValue;
            m[1, 2] = blue.YValue;
            m[2, 2] = 1 - (blue.XValue + blue.YValue);

            Matrix n = new Matrix(3, 1);
            n[0, 0] = xr;
            n[1, 0] = yr;
            n[2, 0] = zr;

            // Output holds the inverse of m times the white XYZ, which is the scale of each
            // primary that sums to that white; each primary's Y is its scale times its y. With
            // Rec. 709 primaries and the default D65 white this gives Y ≈ 0.2126, 0.7152 and
            // 0.0722.
            Matrix Output = m.Inverse() * n;

            red.YyValueRaw = Output[0, 0] * red.YValue;
            green.YyValueRaw = Output[1, 0] * green.YValue;
            blue.YyValueRaw = Output[2, 0] * blue.YValue;

            // Each secondary takes the sum of its two primaries' Y, e.g. yellow ≈ 0.2126 + 0.7152
            // = 0.9278.
            yellow.YyValueRaw = red.YyValue + green.YyValue;
            cyan.YyValueRaw = green.YyValue + blue.YyValue;
            magenta.YyValueRaw = red.YyValue + blue.YyValue;

            // The primaries' x and y are replaced by the fixed Rec709 primary values while keeping
            // the Y derived from the measured chromaticity. The secondaries keep the positions
            // computed from the measured primaries.
            red.XValueRaw = 0.64;
            red.yValueRaw = 0.33;
            green.XValueRaw = 0.3;
            green.yValueRaw = 0.6;
            blue.XValueRaw = 0.15;
            blue.yValueRaw = 0.06;
        }        

        
        public xyY Red
        {
            get { return red; }
            set { red = value; }
        }

        public xyY Green
        {
            get { return green; }
            set { green = value; }

        }

        public xyY Blue
        {
            get { return blue; }
            set { blue = value; }
        }

        public xyY Yellow
        {
            get { return yellow; }
            set { yellow = value; }
        }

        public xyY Cyan
        {
            get { return cyan; }
            set { cyan = value; }
        }

        public xyY Magenta
        {
            get { return magenta; }
            set { magenta = value; }
        }
                
    }
}
