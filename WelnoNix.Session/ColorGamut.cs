/*
 * Holds seven colour points as xyY values: the red, green and blue primaries, the yellow, cyan and
 * magenta secondaries, and white. Settings are kept alongside them but left out of serialization.
 */
using System;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Settings;

namespace WelnoNix.Session
{
    [Serializable]
    public class ColorGamut
    {
        /// <summary>
        /// Because this field is NonSerialized, a deserialized ColorGamut has no settings until
        /// SetPrefs supplies them again.
        /// </summary>
        [NonSerialized]
        private ApplicationSettings settings;

        xyY red, green, blue;
        xyY yellow, cyan, magenta;
        xyY white;


        /// <summary>
        /// Leaves settings and all seven colour fields at their default values instead of creating
        /// xyY points.
        /// </summary>
        public ColorGamut() { }

        /// <summary>
        /// Builds every colour point with zero coordinates, its matching ColorLib constant and its
        /// own new Offset.
        /// </summary>
        public ColorGamut(ref ApplicationSettings appSettings)
        {
            settings = appSettings;

            red = new xyY(0, 0, 0, ColorLib.Red, new Offset());
            green = new xyY(0, 0, 0, ColorLib.Green, new Offset());
            blue = new xyY(0, 0, 0, ColorLib.Blue, new Offset());
            yellow = new xyY(0, 0, 0, ColorLib.Yellow, new Offset());
            cyan = new xyY(0, 0, 0, ColorLib.Cyan, new Offset());
            magenta = new xyY(0, 0, 0, ColorLib.Magenta, new Offset());
            white = new xyY(0, 0, 0, ColorLib.White, new Offset());
        }

        /// <summary>
        /// Replaces only the stored settings and leaves the colour points untouched.
        /// </summary>
        public void SetPrefs(ref ApplicationSettings appSettings)
        {
            settings = appSettings;
        }

        #region Properties
        /// <summary>
        /// Each colour property stores whatever is assigned, without any validation.
        /// </summary>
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

        public xyY White
        {
            get { return white; }
            set { white = value; }
        }
        #endregion
    }//end class ColorGamut
}//end namespace
