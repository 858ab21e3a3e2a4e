/*
 * Checks the colour-science code against fixed numbers: xyY conversion to XYZ, Lab, Luv, RGB and
 * colour temperature, the ΔE formulas, a gamma step, secondaries built from measured primaries,
 * the reduced targets of each colour system, matrix inversion and the median and mean of readings.
 * Results are compared to a set number of decimals, so a change in the last checked digit fails.
 */
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.Collections;
using WelnoNix.ColorScience.ColorDefinition;
using WelnoNix.ColorScience.ColorSpace;
using Xunit;

namespace WelnoNix.Tests
{
    public class ColorScienceTests
    {
        /// <summary>
        /// Builds a reading against a reference white at the D65 chromaticity with Y = 1, so the Y
        /// passed in is relative to white; 0.2126 is the luminance share of Rec709 red.
        /// </summary>
        private static xyY Reading(double x, double y, double Y, ColorLib color)
        {
            return new xyY(x, y, Y, new xyY(0.3127, 0.329, 1.0), color, new Offset());
        }

        [Fact]
        public void XyYConvertsToXyzLabAndLuv()
        {
            XYZ white = new xyY(0.3127, 0.329, 100).GetXYZ();
            // Expected values follow X = xY/y and Z = (1 − x − y)Y/y: 0.3127 × 100 / 0.329 =
            // 95.0456 and 0.3583 × 100 / 0.329 = 108.9058.
            Assert.Equal(95.0456, white.X, 4);
            Assert.Equal(100, white.Y, 4);
            Assert.Equal(108.9058, white.Z, 4);

            // Rec709 red relative to a white of Y = 1: the sRGB red's Lab and Luv.
            xyY red = Reading(0.64, 0.33, 0.2126, ColorLib.Red);
            Lab lab = red.GetLab();
            Assert.Equal(53.233, lab.lValue, 3);
            Assert.Equal(80.085, lab.aValue, 3);
            Assert.Equal(67.199, lab.bValue, 3);
            Luv luv = red.GetLuv();
            Assert.Equal(53.233, luv.lValue, 3);
            Assert.Equal(174.995, luv.uValue, 3);
            Assert.Equal(37.762, luv.vValue, 3);
        }

        /// <summary>
        /// Each row is two Lab colours and their expected ΔE2000; the third row gives a* of
        /// opposite sign with b* near zero, so the hue angles lie about 180° apart and the
        /// wrap-around of the hue difference is exercised.
        /// </summary>
        [Theory]
        [InlineData(50, 2.6772, -79.7751, 50, 0, -82.7485, 2.0425)]
        [InlineData(50, 0, 0, 50, -1, 2, 2.3669)]
        [InlineData(50, 2.49, -0.001, 50, -2.49, 0.0009, 7.1792)]
        [InlineData(50, 2.5, 0, 73, 25, -18, 27.1492)]
        [InlineData(60.2574, -34.0099, 36.2677, 60.4626, -34.1751, 39.4387, 1.2644)]
        [InlineData(22.7233, 20.0904, -46.694, 23.0331, 14.973, -42.5619, 2.0373)]
        public void DeltaE2000MatchesPublishedPairs(double l1, double a1, double b1, double l2, double a2, double b2, double expected)
        {
            Assert.Equal(expected, new Lab(l1, a1, b1).DeltaE2000(new Lab(l2, a2, b2)), 4);
        }

        [Fact]
        public void DeltaE76And94AndLuv()
        {
            Lab reference = new Lab(50, 2.6772, -79.7751);
            Lab sample = new Lab(50, 0, -82.7485);
            // ΔE76 is the plain distance, √(0² + 2.6772² + 2.9734²) = √16.0085 = 4.0011, and the
            // static and instance forms must agree.
            Assert.Equal(4.0011, reference.DeltaECIELab(sample), 4);
            Assert.Equal(4.0011, Lab.DeltaECIELab(reference, sample), 4);
            // CIE94 weights chroma and hue by the reference's chroma only.
            Assert.Equal(1.3950, reference.DeltaE94(sample), 4);
            // Likewise a plain distance in Luv: √(0 + 3² + 4²) = 5.
            Assert.Equal(5.0, new Luv(50, 10, 20).DeltaECIELuv(new Luv(50, 13, 24)), 6);
        }

        [Fact]
        public void GammaOfAGreyStep()
        {
            Gamma step = new Gamma(21.8, 2.2, 0.5, 100);
            // The numbers fit measured Y 21.8, target gamma 2.2, stimulus 0.5 and white Y 100:
            // TargetY = 100 × 0.5^2.2 = 21.7638 and MeasuredGamma = log(21.8 / 100) / log 0.5 =
            // 2.1976.
            Assert.Equal(21.7638, step.TargetY, 4);
            Assert.Equal(2.1976, step.MeasuredGamma, 4);
            Assert.Equal(step.TargetY * 0.2919, step.GetTargetYModeCorrected(Luminance.NTSC), 10);
            // At full brightness the log divides by zero and the gamma reads 0.
            Assert.Equal(0, new Gamma(100, 2.2, 1.0, 100).MeasuredGamma);
        }

        [Fact]
        public void Rec709WhiteIsEqualRgb()
        {
            xyY white = new xyY(0.3127, 0.329, 100, new xyY(0.3127, 0.329, 100), ColorLib.White, new Offset());
            RGB rgb = white.GetRGB(ColorSystem.Rec709);
            Assert.Equal(1.0, rgb.Red, 3);
            Assert.Equal(1.0, rgb.Green, 3);
            Assert.Equal(1.0, rgb.Blue, 3);
        }

        [Fact]
        public void ReferenceFromRec709PrimariesGivesRec709Secondaries()
        {
            RGBMeasurement measured = new RGBMeasurement(
                new xyY(0.64, 0.33, 21.26), new xyY(0.30, 0.60, 71.52), new xyY(0.15, 0.06, 7.22));
            RGBReferance reference = new RGBReferance(measured);
            // Secondaries are expected at the xy of summed primaries in XYZ: red (41.23, 21.26,
            // 1.93) plus green (35.76, 71.52, 11.92) gives (76.99, 92.78, 13.85), so yellow's x =
            // 76.99 / 183.62 = 0.4193.
            Assert.Equal(0.4193, reference.Yellow.XValue, 3);
            Assert.Equal(0.5053, reference.Yellow.YValue, 3);
            Assert.Equal(0.2246, reference.Cyan.XValue, 3);
            Assert.Equal(0.3287, reference.Cyan.YValue, 3);
            Assert.Equal(0.3209, reference.Magenta.XValue, 3);
            Assert.Equal(0.1542, reference.Magenta.YValue, 3);
            // Expected Y values are the measured ones over 100, here the total of the three
            // primaries: yellow's 21.26 + 71.52 = 92.78 becomes 0.9278.
            Assert.Equal(0.2126, reference.Red.YyValue, 3);
            Assert.Equal(0.9278, reference.Yellow.YyValue, 3);
            Assert.Equal(0.7873, reference.Cyan.YyValue, 3);
            Assert.Equal(0.2848, reference.Magenta.YyValue, 3);
        }

        [Fact]
        public void ReducedTargetsLieThatShareOfTheWayFromWhiteToTheirColour()
        {
            foreach (ColorDefinitionBase definition in new ColorDefinitionBase[] { new Rec709(), new SMPTEC(), new PAL(), new DCI() })
            {
                xyY white = definition.White;
                foreach (xyY[] targets in new[] {
                    new[] { definition.Red, definition.Red75, definition.Red50, definition.Red25 },
                    new[] { definition.Green, definition.Green75, definition.Green50, definition.Green25 },
                    new[] { definition.Blue, definition.Blue75, definition.Blue50, definition.Blue25 },
                    new[] { definition.Yellow, definition.Yellow75, definition.Yellow50, definition.Yellow25 },
                    new[] { definition.Cyan, definition.Cyan75, definition.Cyan50, definition.Cyan25 },
                    new[] { definition.Magenta, definition.Magenta75, definition.Magenta50, definition.Magenta25 } })
                {
                    for (int i = 1; i < 4; i++)
                    {
                        // i = 1, 2, 3 picks the 75, 50 and 25 targets, which must lie at shares
                        // 0.75, 0.5 and 0.25 of the xy line from white to the full colour, each
                        // within 0.0005.
                        double share = 1 - 0.25 * i;
                        Assert.InRange(targets[i].XValue - (white.XValue + share * (targets[0].XValue - white.XValue)), -0.0005, 0.0005);
                        Assert.InRange(targets[i].YValue - (white.YValue + share * (targets[0].YValue - white.YValue)), -0.0005, 0.0005);
                    }
                }
            }
        }

        [Fact]
        public void ReferenceFromUnmeasuredPrimariesDoesNotThrow()
        {
            RGBReferance reference = new RGBReferance(new RGBMeasurement());
            Assert.NotNull(reference.Yellow);
        }

        [Fact]
        public void MatrixInverseTimesMatrixIsIdentity()
        {
            Matrix m = new Matrix(3, 3);
            double[] values = { 0, 2, 1, 1, 0, 3, 4, 1, 0 };
            // Fills m row by row (i / 3 the row, i % 3 the column); its top-left entry is 0, so an
            // inversion taking the first diagonal entry as its first pivot would fail, and the
            // last assert checks m itself is unchanged.
            for (int i = 0; i < 9; i++) m[i / 3, i % 3] = values[i];
            Matrix product = m.Inverse() * m;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Assert.Equal(i == j ? 1.0 : 0.0, product[i, j], 10);
            Assert.Equal(0, m[0, 0]);
        }

        [Fact]
        public void MedianAndMeanTakeEachComponent()
        {
            XyyCollection readings = new XyyCollection();
            readings.Add(new xyY(0.30, 0.32, 100));
            readings.Add(new xyY(0.31, 0.30, 90));
            readings.Add(new xyY(0.33, 0.31, 120));
            readings.Add(new xyY(0.32, 0.35, 110));
            xyY median = readings.Median();
            // With four readings each component's median is the mean of the middle two: x sorts to
            // 0.30, 0.31, 0.32, 0.33 giving 0.315, and Y gives (100 + 110) / 2 = 105.
            Assert.Equal(0.315, median.XValue, 6);
            Assert.Equal(0.315, median.YValue, 6);
            Assert.Equal(105, median.YyValue, 6);
            readings.Add(new xyY(0.5, 0.5, 1000));
            // An outlying fifth reading moves the median only to the middle x, 0.32, while the
            // mean takes it in full: x = 1.76 / 5 = 0.352 and Y = 1420 / 5 = 284.
            Assert.Equal(0.32, readings.Median().XValue, 6);
            xyY mean = readings.Mean();
            Assert.Equal(0.352, mean.XValue, 6);
            Assert.Equal(284, mean.YyValue, 6);
        }

        [Fact]
        public void CctOfD65()
        {
            // The D65 chromaticity has a correlated colour temperature of about 6504 K, which this
            // range brackets.
            Assert.InRange(new xyY(0.3127, 0.329, 100).GetCCT(), 6500, 6510);
        }
    }
}
