using WelnoNix.ColorScience;
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Session;
using WelnoNix.Settings;
using Xunit;

namespace WelnoNix.Tests
{
    public class SessionTests
    {
        [Fact]
        public void GreyScaleAveragesTakeOnlyMeasuredSteps()
        {
            ApplicationSettings settings = new ApplicationSettings();
            GrayScale grey = new GrayScale(ref settings);
            grey.Gamma50 = new Gamma(21.8, 2.2, 0.5, 100);
            grey.Gamma80 = new Gamma(100 * System.Math.Pow(0.8, 2.4), 2.2, 0.8, 100);
            grey.Gray50 = new xyY(0.3127, 0.329, 21.8, ColorLib.White, new Offset());
            grey.Gray100 = new xyY(0.3227, 0.329, 100, ColorLib.White, new Offset());

            Assert.Equal(2.2988, grey.GammaAvg, 4);
            Assert.Equal(6241.767, grey.CctAvg, 3);
            // CIEDE2000 against the Rec709 white: 0 for the D65 step, 6.8727 for the other.
            Assert.Equal(3.4363, grey.DeltaEAvg, 4);
            // Without settings there is no colour standard to compare with.
            Assert.Equal(0, new GrayScale().DeltaEAvg);
        }
    }
}
