/*
 * Gives the SMPTEC colour definition its white, primary, secondary and 75/50/25 percent points,
 * using the short xyY and Offset names from the imported namespace; RGB's constructor chooses it
 * for ColorSystem.SMPTEC.
 */
using WelnoNix.ColorScience.ColorSpace;

namespace WelnoNix.ColorScience.ColorDefinition
{
	public class SMPTEC : ColorDefinitionBase
	{
		public SMPTEC()
		{
			// Built before every other point, since each of them takes this.lWhite as its
			// reference.
			this.lWhite = new xyY(0.3127, 0.329, 1.0, ColorLib.White, new Offset());
			// Here the third values add up exactly: 0.2124 + 0.701 + 0.0866 = 1.0, and each
			// secondary is the sum of its two primaries, e.g. magenta 0.299 = 0.2124 + 0.0866.
			this.lRed = new xyY(0.63, 0.34, 0.2124, this.lWhite, ColorLib.Red, new Offset());
			this.lGreen = new xyY(0.31, 0.595, 0.701, this.lWhite, ColorLib.Green, new Offset());
			this.lBlue = new xyY(0.155, 0.07, 0.0866, this.lWhite, ColorLib.Blue, new Offset());
			this.lYellow = new xyY(0.4209, 0.5067, 0.9134, this.lWhite, ColorLib.Yellow, new Offset());
			this.lCyan = new xyY(0.2306, 0.3262, 0.7876, this.lWhite, ColorLib.Cyan, new Offset());
			this.lMagenta = new xyY(0.3144, 0.1606, 0.299, this.lWhite, ColorLib.Magenta, new Offset());
			// Faded points reuse the full colour's third value and interpolate the first two from
			// white: red75 x = 0.3127 + 0.75 × (0.63 − 0.3127) ≈ 0.5507.
			this.lRed75 = new xyY(0.5507, 0.3373, 0.2124, this.lWhite, ColorLib.Red, new Offset());
			this.lGreen75 = new xyY(0.3107, 0.5285, 0.701, this.lWhite, ColorLib.Green, new Offset());
			this.lBlue75 = new xyY(0.1944, 0.1348, 0.0866, this.lWhite, ColorLib.Blue, new Offset());
			this.lYellow75 = new xyY(0.3938, 0.4622, 0.9134, this.lWhite, ColorLib.Yellow, new Offset());
			this.lCyan75 = new xyY(0.2511, 0.3269, 0.7876, this.lWhite, ColorLib.Cyan, new Offset());
			this.lMagenta75 = new xyY(0.314, 0.2027, 0.299, this.lWhite, ColorLib.Magenta, new Offset());
			this.lRed50 = new xyY(0.4714, 0.3345, 0.2124, this.lWhite, ColorLib.Red, new Offset());
			this.lGreen50 = new xyY(0.3114, 0.462, 0.701, this.lWhite, ColorLib.Green, new Offset());
			// Blue at half is 0.3127 + 0.5 × (0.155 − 0.3127) ≈ 0.2339; its x rises toward white
			// because blue's x sits below white's.
			this.lBlue50 = new xyY(0.2339, 0.1995, 0.0866, this.lWhite, ColorLib.Blue, new Offset());
			this.lYellow50 = new xyY(0.3668, 0.4178, 0.9134, this.lWhite, ColorLib.Yellow, new Offset());
			this.lCyan50 = new xyY(0.2717, 0.3276, 0.7876, this.lWhite, ColorLib.Cyan, new Offset());
			this.lMagenta50 = new xyY(0.3136, 0.2448, 0.299, this.lWhite, ColorLib.Magenta, new Offset());
			this.lRed25 = new xyY(0.392, 0.3318, 0.2124, this.lWhite, ColorLib.Red, new Offset());
			this.lGreen25 = new xyY(0.312, 0.3955, 0.701, this.lWhite, ColorLib.Green, new Offset());
			this.lBlue25 = new xyY(0.2733, 0.2643, 0.0866, this.lWhite, ColorLib.Blue, new Offset());
			this.lYellow25 = new xyY(0.3397, 0.3734, 0.9134, this.lWhite, ColorLib.Yellow, new Offset());
			this.lCyan25 = new xyY(0.2922, 0.3283, 0.7876, this.lWhite, ColorLib.Cyan, new Offset());
			this.lMagenta25 = new xyY(0.3131, 0.2869, 0.299, this.lWhite, ColorLib.Magenta, new Offset());
		}
	}
}
