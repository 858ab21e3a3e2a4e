/*
 * Fills the inherited reference colours with fixed Rec. 709 values: a D65 white with Y 1, the
 * three primaries and three secondaries at full level, and the same six colours at 75, 50 and 25
 * percent. Each colour gets its tag, its own new Offset and a reference to the one shared white
 * object.
 */
using WelnoNix.ColorScience.ColorSpace;

namespace WelnoNix.ColorScience.ColorDefinition
{
    public class Rec709 : ColorDefinitionBase
    {
        /// <summary>
        /// Within each level set only x and y change, moving toward the white point as the level
        /// drops (red x goes 0.640, 0.5582, 0.4764, 0.3945 against white x 0.3127). Y keeps the
        /// full-level value.
        /// </summary>
        public Rec709()
        {
            // The white is built without a reference white of its own, so xyY.GetYNormalized on it
            // falls back to its raw Y.
            this.lWhite = new xyY(0.3127, 0.329, 1.0000, ColorLib.White, new Offset());

            //100%
            this.lRed = new xyY(0.640, 0.330, 0.2126, lWhite, ColorLib.Red, new Offset());
            this.lGreen = new xyY(0.300, 0.600, 0.7151, lWhite, ColorLib.Green, new Offset());
            this.lBlue = new xyY(0.150, 0.060, 0.0722, lWhite, ColorLib.Blue, new Offset());

            // Each secondary's Y is about the sum of its two primaries' Y, e.g. cyan 0.7151 +
            // 0.0722 = 0.7873.
            this.lYellow = new xyY(0.4193, 0.5053, 0.9278, lWhite, ColorLib.Yellow, new Offset());
            this.lCyan = new xyY(0.2246, 0.3287, 0.7873, lWhite, ColorLib.Cyan, new Offset());
            this.lMagenta = new xyY(0.3209, 0.1542, 0.2849, lWhite, ColorLib.Magenta, new Offset());

            //75%
            this.lRed75 = new xyY(0.5582, 0.3298, 0.2126, lWhite, ColorLib.Red, new Offset());
            this.lGreen75 = new xyY(0.3032, 0.5323, 0.7151, lWhite, ColorLib.Green, new Offset());
            this.lBlue75 = new xyY(0.1907, 0.1273, 0.0722, lWhite, ColorLib.Blue, new Offset());

            this.lYellow75 = new xyY(0.3924, 0.4610, 0.9278, lWhite, ColorLib.Yellow, new Offset());
            this.lCyan75 = new xyY(0.2462, 0.3290, 0.7873, lWhite, ColorLib.Cyan, new Offset());
            this.lMagenta75 = new xyY(0.3189, 0.1978, 0.2849, lWhite, ColorLib.Magenta, new Offset());

            //50%
            this.lRed50 = new xyY(0.4764, 0.3295, 0.2126, lWhite, ColorLib.Red, new Offset());
            this.lGreen50 = new xyY(0.3064, 0.4645, 0.7151, lWhite, ColorLib.Green, new Offset());
            this.lBlue50 = new xyY(0.2314, 0.1945, 0.0722, lWhite, ColorLib.Blue, new Offset());

            this.lYellow50 = new xyY(0.3659, 0.4170, 0.9278, lWhite, ColorLib.Yellow, new Offset());
            this.lCyan50 = new xyY(0.2684, 0.3290, 0.7873, lWhite, ColorLib.Cyan, new Offset());
            this.lMagenta50 = new xyY(0.3169, 0.2415, 0.2849, lWhite, ColorLib.Magenta, new Offset());

            //25%
            this.lRed25 = new xyY(0.3945, 0.3293, 0.2126, lWhite, ColorLib.Red, new Offset());
            this.lGreen25 = new xyY(0.3095, 0.3968, 0.7151, lWhite, ColorLib.Green, new Offset());
            this.lBlue25 = new xyY(0.2720, 0.2618, 0.0722, lWhite, ColorLib.Blue, new Offset());

            this.lYellow25 = new xyY(0.3393, 0.3730, 0.9278, lWhite, ColorLib.Yellow, new Offset());
            this.lCyan25 = new xyY(0.2905, 0.3290, 0.7873, lWhite, ColorLib.Cyan, new Offset());
            this.lMagenta25 = new xyY(0.3148, 0.2853, 0.2849, lWhite, ColorLib.Magenta, new Offset());
        }
    }
}
