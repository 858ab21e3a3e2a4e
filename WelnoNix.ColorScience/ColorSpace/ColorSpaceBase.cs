/*
 * Shared base for colour values: the fixed constants for the Lab and Luv conversions, a
 * per-instance reference white xr, yr, zr (D65 with Y 1 by default) and a free Tag object.
 */
using System;

namespace WelnoNix.ColorScience.ColorSpace
{
    [Serializable]
    public abstract class ColorSpaceBase
    {
        #region Constants (D65)
        protected const double sigma = 0.008856;
        protected const double k = 903.3;
        protected const double Wx = 0.3127;
        protected const double Wy = 0.329;
        #endregion
        #region Constants (D65 white point)

        protected const double whiteX = 0.3127;
        protected const double whiteY = 0.329;
        #endregion
        protected object tag;
        /// <summary>
        /// These are instance fields rather than constants because xyY.GetDeltaE overwrites them.
        /// </summary>
        protected double xr = 0.95046;
        protected double yr = 1.0000;
        protected double zr = 1.08906;

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }


        protected ColorSpaceBase() { }

    }
}
