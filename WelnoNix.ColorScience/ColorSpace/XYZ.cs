/*
 * Holds one CIE XYZ tristimulus triple as three settable doubles. The parameterless constructor
 * leaves each at zero, and no setter checks its range.
 */
using System.Xml.Serialization;

namespace WelnoNix.ColorScience.ColorSpace
{
    /// <summary>
    /// Represents CIE XYZ Tristimulus values
    /// </summary>
    public class XYZ : ColorSpaceBase
    {
        private double x;
        private double y;
        private double z;
        public XYZ()
        {
            
        }

        public XYZ(double xx, double yy, double zz)
        {
            x = xx;
            y = yy;
            z = zz;
        }

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Z { get { return z; } set { z = value; } }
    }

}
