/*
 * Derives calibration targets from measured red, green and blue xyY values. CalcSecondaryRef
 * places yellow, cyan and magenta where a line from the white point through one primary crosses
 * the edge joining the other two. CalcY then solves for the primary luminances that add up to the
 * white reference, sums pairs of them for the secondaries, and writes fixed chromaticities to the
 * primaries. The parameterless constructor only zeroes all seven colours.
 */
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.ColorSpace;

namespace WelnoNix.ColorScience.ColorDefinition
{
    /// <summary>
    /// This class is used to calculate all the colors the Video Processor should output
    /// to calibrate the TV.
    /// </summary>
    public class CalculatedTargets : ColorDefinitionBase
    {
        //D65.
        protected const double sigma = 0.008856;
        protected const double k = 903.3;
        protected const double Wx = 0.3127;
        protected const double Wy = 0.329;
        //D65 white
        protected const double whiteX = 0.3127;
        protected const double whiteY = 0.329;

        /// <summary>
        /// White reference XYZ with Y normalized to 1, used by CalcY as the total that the three
        /// primaries must mix to.
        /// </summary>
        protected double xr = 0.95047;	        
        protected double yr = 1.0000; 	        
        protected double zr = 1.08881;

        public CalculatedTargets()
        {
            lRed = new xyY(0, 0, 0, ColorLib.Red, new Offset());
            lGreen = new xyY(0, 0, 0, ColorLib.Green, new Offset());
            lBlue = new xyY(0, 0, 0, ColorLib.Blue, new Offset());
            lYellow = new xyY(0, 0, 0, ColorLib.Yellow, new Offset());
            lCyan = new xyY(0, 0, 0, ColorLib.Cyan, new Offset());
            lMagenta = new xyY(0, 0, 0, ColorLib.Magenta, new Offset());
            lWhite = new xyY(0, 0, 0, ColorLib.White, new Offset());
        }
        /// <summary>
        /// Only red, green and blue are read from the measurement. CalcSecondaryRef is called
        /// before CalcY, which ends by replacing the raw x and y written here with fixed values.
        /// </summary>
        public CalculatedTargets(RGBMeasurement rgbMes)
        {
            lRed = new xyY(0, 0, 0, ColorLib.Red, new Offset());
            lGreen = new xyY(0, 0, 0, ColorLib.Green, new Offset());
            lBlue = new xyY(0, 0, 0, ColorLib.Blue, new Offset());
            lYellow = new xyY(0, 0, 0, ColorLib.Yellow, new Offset());
            lCyan = new xyY(0, 0, 0, ColorLib.Cyan, new Offset());
            lMagenta = new xyY(0, 0, 0, ColorLib.Magenta, new Offset());
            lWhite = new xyY(0, 0, 0, ColorLib.White, new Offset());
            Red.XValueRaw = rgbMes.Red.XValue;
            Red.yValueRaw = rgbMes.Red.YValue;
            Red.YyValueRaw = rgbMes.Red.YyValue;

            Green.XValueRaw = rgbMes.Green.XValue;
            Green.yValueRaw = rgbMes.Green.YValue;
            Green.YyValueRaw = rgbMes.Green.YyValue;

            Blue.XValueRaw = rgbMes.Blue.XValue;
            Blue.yValueRaw = rgbMes.Blue.YValue;
            Blue.YyValueRaw = rgbMes.Blue.YyValue;

            CalcSecondaryRef();
            CalcY();
        }
        private void CalcSecondaryRef()
        {

            double blueSlope, blueIntercept, redSlope, redIntercept, greenBlueSlope, redGreenSlope, redGreenIntercept, redBlueSlope, redBlueIntercept, greenSlope, greenIntercept, greenBlueIntercept;
            // Each slope and intercept pair is a line y = slope·x + intercept in the xy plane. For
            // example, blue at (0.15, 0.06) gives a white–blue slope of (0.329 − 0.06)/(0.3127 −
            // 0.15) ≈ 1.653 and an intercept of about −0.188. A primary whose x equals the white x
            // divides by zero, which yields infinity rather than an exception.
            blueSlope = (whiteY - lBlue.YValue) / (whiteX - lBlue.XValue);
            blueIntercept = (lBlue.YValue - lBlue.XValue * blueSlope);
            redSlope = (whiteY - lRed.YValue) / (whiteX - lRed.XValue);
            redIntercept = (lRed.YValue - lRed.XValue * redSlope);

            greenSlope = (whiteY - lGreen.YValue) / (whiteX - lGreen.XValue);
            greenIntercept = (lGreen.YValue - lGreen.XValue * greenSlope);

            redBlueSlope = (lRed.YValue - lBlue.YValue) / (lRed.XValue - lBlue.XValue);
            redBlueIntercept = lBlue.YValue - lBlue.XValue * redBlueSlope;

            redGreenSlope = (lRed.YValue - lGreen.YValue) / (lRed.XValue - lGreen.XValue);
            redGreenIntercept = lGreen.YValue - lGreen.XValue * redGreenSlope;

            greenBlueSlope = (lGreen.YValue - lBlue.YValue) / (lGreen.XValue - lBlue.XValue);
            greenBlueIntercept = lBlue.YValue - lBlue.XValue * greenBlueSlope;
            // Setting the white–blue line equal to the red–green edge and solving for x gives this
            // quotient. Yellow's y is then taken from the white–blue line at lYellow's x.
            Yellow.XValueRaw = (redGreenIntercept - blueIntercept) / (blueSlope - redGreenSlope);
            Yellow.yValueRaw = blueSlope * lYellow.XValue + blueIntercept;

            // Cyan is found the same way from the white–red line and the green–blue edge, and
            // magenta from the white–green line and the red–blue edge.
            Cyan.XValueRaw = (greenBlueIntercept - redIntercept) / (redSlope - greenBlueSlope);
            Cyan.yValueRaw = redSlope * lCyan.XValue + redIntercept;

            Magenta.XValueRaw = (redBlueIntercept - greenIntercept) / (greenSlope - redBlueSlope);
            Magenta.yValueRaw = greenSlope * lMagenta.XValue + greenIntercept;
        }
        private void CalcY()
        {
            // Each column holds one primary's x, y and z = 1 − x − y, so M1 times a vector of
            // per-primary scales gives the XYZ of the mix.
            Matrix M1 = new Matrix(3, 3);
            M1[0, 0] = lRed.XValue;
            M1[1, 0] = lRed.YValue;
            M1[2, 0] = (1.0 - (lRed.XValue + lRed.YValue));
            M1[0, 1] = lGreen.XValue;
            M1[1, 1] = lGreen.YValue;
            M1[2, 1] = (1.0 - (lGreen.XValue + lGreen.YValue));
            M1[0, 2] = lBlue.XValue;
            M1[1, 2] = lBlue.YValue;
            M1[2, 2] = (1.0 - (lBlue.XValue + lBlue.YValue));
            Matrix M2 = new Matrix(3, 1);
            M2[0, 0] = xr;
            M2[1, 0] = yr;
            M2[2, 0] = zr;

            // S holds the scales that make the primaries mix to the white reference. Each scale
            // times that primary's y is its Y, so the three Y values sum to yr, which is 1.
            Matrix S = M1.Inverse() * M2;
            Red.YyValueRaw = S[0, 0] * lRed.YValue;
            Green.YyValueRaw = S[1, 0] * lGreen.YValue;
            Blue.YyValueRaw = S[2, 0] * lBlue.YValue;

            // Secondaries are additive mixes, so yellow's Y is red plus green, cyan's is green
            // plus blue and magenta's is red plus blue.
            Yellow.YyValueRaw = lRed.YyValue + lGreen.YyValue;
            Cyan.YyValueRaw = lGreen.YyValue + lBlue.YyValue;
            Magenta.YyValueRaw = lRed.YyValue + lBlue.YyValue;

            // The primaries get these fixed chromaticities only after their earlier values have
            // fed the luminance solve above.
            Red.XValueRaw = 0.6400;
            Red.yValueRaw = 0.3300;
            Green.XValueRaw = 0.3000;
            Green.yValueRaw = 0.6000;
            Blue.XValueRaw = 0.1500;
            Blue.yValueRaw = 0.0600;


        }
    }
}
