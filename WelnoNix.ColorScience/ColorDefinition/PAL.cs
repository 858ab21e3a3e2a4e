/*
 * Sets up the PAL colour definition with the same layout as the other definitions: one white, the
 * primaries and secondaries, and faded versions of each at 75, 50 and 25 percent. RGB's
 * constructor uses it for ColorSystem.PAL, and all points share the white built first.
 */
namespace WelnoNix.ColorScience.ColorDefinition
{
	public class PAL : ColorDefinitionBase
	{
		public PAL()
		{
			// Must stay the first assignment, since the following lines pass this.lWhite as each
			// point's reference white.
			this.lWhite = new ColorSpace.xyY(0.3127, 0.329, 1.0, ColorLib.White, new WelnoNix.ColorScience.ColorSpace.Offset());
			// Third values sum to roughly the white's 1.0 (0.222 + 0.7066 + 0.0713 = 0.9999), and
			// secondaries roughly add their primaries, e.g. yellow 0.9287 against 0.222 + 0.7066 =
			// 0.9286.
			this.lRed = new ColorSpace.xyY(0.64, 0.33, 0.222, this.lWhite, ColorLib.Red, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lGreen = new ColorSpace.xyY(0.29, 0.6, 0.7066, this.lWhite, ColorLib.Green, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lBlue = new ColorSpace.xyY(0.15, 0.06, 0.0713, this.lWhite, ColorLib.Blue, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lYellow = new ColorSpace.xyY(0.4172, 0.5018, 0.9287, this.lWhite, ColorLib.Yellow, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lCyan = new ColorSpace.xyY(0.2197, 0.3287, 0.778, this.lWhite, ColorLib.Cyan, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lMagenta = new ColorSpace.xyY(0.3271, 0.1576, 0.2934, this.lWhite, ColorLib.Magenta, new WelnoNix.ColorScience.ColorSpace.Offset());
			// Each faded point keeps its colour's third value; its first two values are white plus
			// that fraction of the gap to the full colour, e.g. red75 x = 0.3127 + 0.75 × (0.64 −
			// 0.3127) ≈ 0.5582.
			this.lRed75 = new ColorSpace.xyY(0.5582, 0.3298, 0.222, this.lWhite, ColorLib.Red, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lGreen75 = new ColorSpace.xyY(0.2957, 0.5323, 0.7066, this.lWhite, ColorLib.Green, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lBlue75 = new ColorSpace.xyY(0.1907, 0.1273, 0.0713, this.lWhite, ColorLib.Blue, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lYellow75 = new ColorSpace.xyY(0.3911, 0.4586, 0.9287, this.lWhite, ColorLib.Yellow, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lCyan75 = new ColorSpace.xyY(0.2429, 0.3288, 0.778, this.lWhite, ColorLib.Cyan, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lMagenta75 = new ColorSpace.xyY(0.3235, 0.2005, 0.2934, this.lWhite, ColorLib.Magenta, new WelnoNix.ColorScience.ColorSpace.Offset());
			// At one half red's x is 0.3127 + 0.5 × 0.3273 ≈ 0.4764, while green's x barely moves,
			// 0.3127 + 0.5 × (0.29 − 0.3127) ≈ 0.3014, because green's x lies close to white's.
			this.lRed50 = new ColorSpace.xyY(0.4764, 0.3295, 0.222, this.lWhite, ColorLib.Red, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lGreen50 = new ColorSpace.xyY(0.3014, 0.4645, 0.7066, this.lWhite, ColorLib.Green, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lBlue50 = new ColorSpace.xyY(0.2314, 0.1945, 0.0713, this.lWhite, ColorLib.Blue, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lYellow50 = new ColorSpace.xyY(0.365, 0.4154, 0.9287, this.lWhite, ColorLib.Yellow, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lCyan50 = new ColorSpace.xyY(0.2662, 0.3289, 0.778, this.lWhite, ColorLib.Cyan, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lMagenta50 = new ColorSpace.xyY(0.3199, 0.2433, 0.2934, this.lWhite, ColorLib.Magenta, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lRed25 = new ColorSpace.xyY(0.3945, 0.3293, 0.222, this.lWhite, ColorLib.Red, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lGreen25 = new ColorSpace.xyY(0.307, 0.3968, 0.7066, this.lWhite, ColorLib.Green, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lBlue25 = new ColorSpace.xyY(0.272, 0.2618, 0.0713, this.lWhite, ColorLib.Blue, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lYellow25 = new ColorSpace.xyY(0.3388, 0.3722, 0.9287, this.lWhite, ColorLib.Yellow, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lCyan25 = new ColorSpace.xyY(0.2894, 0.3289, 0.778, this.lWhite, ColorLib.Cyan, new WelnoNix.ColorScience.ColorSpace.Offset());
			this.lMagenta25 = new ColorSpace.xyY(0.3163, 0.2862, 0.2934, this.lWhite, ColorLib.Magenta, new WelnoNix.ColorScience.ColorSpace.Offset());
		}
	}
}
