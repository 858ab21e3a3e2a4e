/*
 * Fills a colour definition with fixed points: a white, three primaries, three secondaries, and
 * each of those six again at 75, 50 and 25 percent, all stored in fields inherited from
 * ColorDefinitionBase. RGB's constructor picks this class for ColorSystem.DCI and reads its Red,
 * Green and Blue points to build a conversion matrix.
 */
namespace WelnoNix.ColorScience.ColorDefinition
{
	public class DCI : ColorDefinitionBase
	{
		public DCI()
		{
			// White goes first and takes no reference white, because every later point is passed
			// this.lWhite; assigning a point above this line would hand it whatever lWhite held
			// beforehand.
			this.lWhite = new ColorSpace.xyY(0.314, 0.351, 1.0, ColorLib.White, new WelnoNix.ColorScience.ColorSpace.Offset());
			// Third arguments split the white's 1.0 among the primaries: 0.2095 + 0.7216 + 0.0689
			// = 1.0. Each secondary carries the sum of its two primaries, e.g. yellow 0.2095 +
			// 0.7216 = 0.9311. Every point gets its own new Offset, so none are shared.
			this.lRed = new ColorSpace.xyY(0.68, 0.32, 0.2095, this.lWhite, ColorLib.Red, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lGreen = new ColorSpace.xyY(0.265, 0.69, 0.7216, this.lWhite, ColorLib.Green, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lBlue = new ColorSpace.xyY(0.15, 0.06, 0.0689, this.lWhite, ColorLib.Blue, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lYellow = new ColorSpace.xyY(0.4248, 0.5476, 0.9311, this.lWhite, ColorLib.Yellow, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lCyan = new ColorSpace.xyY(0.2048, 0.3602, 0.7905, this.lWhite, ColorLib.Cyan, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lMagenta = new ColorSpace.xyY(0.3424, 0.1544, 0.2784, this.lWhite, ColorLib.Magenta, new WelnoNix.ColorScience.ColorSpace.Offset());
			// Reduced points keep the full colour's third value and move the first two that
			// fraction of the way from white: red75 x = 0.314 + 0.75 × (0.68 − 0.314) ≈ 0.5885, y
			// = 0.351 + 0.75 × (0.32 − 0.351) ≈ 0.3278.
			this.lRed75 = new ColorSpace.xyY(0.5885, 0.3278, 0.2095, this.lWhite, ColorLib.Red, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lGreen75 = new ColorSpace.xyY(0.2773, 0.6053, 0.7216, this.lWhite, ColorLib.Green, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lBlue75 = new ColorSpace.xyY(0.191, 0.1328, 0.0689, this.lWhite, ColorLib.Blue, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lYellow75 = new ColorSpace.xyY(0.3971, 0.4984, 0.9311, this.lWhite, ColorLib.Yellow, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lCyan75 = new ColorSpace.xyY(0.2321, 0.3579, 0.7905, this.lWhite, ColorLib.Cyan, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lMagenta75 = new ColorSpace.xyY(0.3353, 0.2035, 0.2784, this.lWhite, ColorLib.Magenta, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lRed50 = new ColorSpace.xyY(0.497, 0.3355, 0.2095, this.lWhite, ColorLib.Red, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lGreen50 = new ColorSpace.xyY(0.2895, 0.5205, 0.7216, this.lWhite, ColorLib.Green, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lBlue50 = new ColorSpace.xyY(0.232, 0.2055, 0.0689, this.lWhite, ColorLib.Blue, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lYellow50 = new ColorSpace.xyY(0.3694, 0.4493, 0.9311, this.lWhite, ColorLib.Yellow, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lCyan50 = new ColorSpace.xyY(0.2594, 0.3556, 0.7905, this.lWhite, ColorLib.Cyan, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lMagenta50 = new ColorSpace.xyY(0.3282, 0.2527, 0.2784, this.lWhite, ColorLib.Magenta, new WelnoNix.ColorScience.ColorSpace.Offset());
			// Red's x drops by the same 0.0915 at each level, 0.5885, 0.497, 0.4055, approaching
			// white's 0.314.
			this.lRed25 = new ColorSpace.xyY(0.4055, 0.3433, 0.2095, this.lWhite, ColorLib.Red, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lGreen25 = new ColorSpace.xyY(0.3018, 0.4358, 0.7216, this.lWhite, ColorLib.Green, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lBlue25 = new ColorSpace.xyY(0.273, 0.2783, 0.0689, this.lWhite, ColorLib.Blue, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lYellow25 = new ColorSpace.xyY(0.3417, 0.4001, 0.9311, this.lWhite, ColorLib.Yellow, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lCyan25 = new ColorSpace.xyY(0.2867, 0.3533, 0.7905, this.lWhite, ColorLib.Cyan, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lMagenta25 = new ColorSpace.xyY(0.3211, 0.3018, 0.2784, this.lWhite, ColorLib.Magenta, new WelnoNix.ColorScience.ColorSpace.Offset());
		}
	}
}
