/*
 * Stores a colour as raw chromaticity x, y and luminance Y, plus an Offset added whenever the
 * value is read, an optional reference white and a colour tag. XML serialisation writes the raw
 * values, while every conversion reads the offset-applied getters. The conversions use the
 * reference white to normalise Y and the inherited xr, yr, zr as the Lab and Luv white. GetDeltaE
 * compares the colour with a chosen standard's white and may first rewrite those inherited fields.
 */
using System;
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.ColorDefinition;
using System.Xml.Serialization;

namespace WelnoNix.ColorScience.ColorSpace
{
    /// <summary>
    /// Lets the XML serializer write and read ReferenceWhite instances wherever an xyY is declared.
    /// </summary>
    [XmlInclude(typeof(ReferenceWhite))]
    [Serializable]
    public class xyY : ColorSpaceBase
    {
        double x;
        double y;
        double Y;

        xyY _white;
        ColorLib color;
        /// <summary>
        /// XValue, YValue, YyValue and GetYyValueModeCorrected add this offset to the raw x, y and
        /// Y; the raw fields themselves are not changed by it.
        /// </summary>
        Offset xyyOffset;



        public xyY() { }

        public xyY(
            double xx,
            double yy,
            double YY)
        {
            x = xx;
            y = yy;
            Y = YY;
            xyyOffset = new Offset();
        }

        public xyY(
            double xx,
            double yy,
            double YY,
            ColorLib _color,
            Offset offset
            )
        {
            x = xx;
            y = yy;
            Y = YY;
            color = _color;
            xyyOffset = offset;
        }

        public xyY(
              double xx,
              double yy,
              double YY,
              xyY white,
              ColorLib _color,
              Offset offset
            )
        {
            x = xx;
            y = yy;
            Y = YY;
            _white = white;
            color = _color;
            xyyOffset = offset;
        }

        [XmlIgnore]
        public double XValue
        {
            get
            {
                // A NaN sum reads as 1e-9 rather than 0, so dividing by YValue in the conversions
                // gives a large finite number rather than a division by zero.
                if (double.IsNaN(x + xyyOffset.XOffset))
                    return 0.000000001;
                else
                    return (x + xyyOffset.XOffset);
            }
        }

        [XmlIgnore]
        public double YValue
        {
            get
            {
                if (double.IsNaN(y + xyyOffset.YOffset))
                    return 0.000000001;
                else
                    return (y + xyyOffset.YOffset);
            }
        }

        [XmlIgnore]
        public double YyValue
        {
            get
            {
                if (double.IsNaN(Y + xyyOffset.YyOffset))
                    return 0.000000001;
                else
                    return (Y + xyyOffset.YyOffset);
            }
        }

        /// <summary>
        /// Follows the same NaN rule as YyValue; in NTSC mode the offset-applied Y is scaled by
        /// 0.2919, so Y 100 reads as 29.19.
        /// </summary>
        public double GetYyValueModeCorrected(Luminance lum)
        {
            if (double.IsNaN(Y + xyyOffset.YyOffset))
                return 0.000000001;
            else
                switch (lum)
                {
                    case Luminance.NTSC:
                        return ((Y + xyyOffset.YyOffset) * 0.2919);
                    default:
                        return (Y + xyyOffset.YyOffset);
                }
        }

        public Offset XyyOffset
        {
            get { return xyyOffset; }
            set { xyyOffset = value; }
        }

        /// <summary>
        /// The raw values are the XML attributes and the offset-applied getters are ignored, so the
        /// offset is not folded into what is stored.
        /// </summary>
        [XmlAttribute("XValueRaw")]
        public double XValueRaw
        {
            get { return x; }
            set { x = value; }
        }
       
        [XmlAttribute("YValueRaw")]
        public double yValueRaw
        {
            get { return y; }
            set { y = value; }
        }

        [XmlAttribute("YyValueRaw")]
        public double YyValueRaw
        {
            get { return Y; }
            set { Y = value; }
        }

        [XmlAttribute("Color")]
        public ColorLib Color
        {
            get { return color; }
            set { color = value; }
        }

        public xyY White
        {
            get { return _white; }
            set { _white = value; }
        }

        public Lab GetLab()
        {
            Lab _lab = new Lab();
            // Converts chromaticity to XYZ with Y normalised to the reference white: X = xY / y
            // and Z = (1 − x − y)Y / y.
            double vX = (XValue * GetYNormalized()) / YValue;
            double vY = GetYNormalized();
            double vZ = ((1.0 - (XValue + YValue)) * GetYNormalized()) / YValue;

            double var_X = vX / xr;
            double var_Y = vY / yr;
            double var_Z = vZ / zr;

            double _vX = 0;

            // Each ratio above sigma takes the cube root; at or below sigma it uses the linear
            // segment (k·t + 16) / 116.
            if (var_X > sigma)
                _vX = Math.Pow(var_X, (1.0 / 3.0));
            else
                _vX = ((k * var_X) + 16) / 116;

            double _vY = 0;

            if (var_Y > sigma)
                _vY = Math.Pow(var_Y, (1.0 / 3.0));
            else
                _vY = ((k * var_Y) + 16) / 116;

            double _vZ = 0;

            if (var_Z > sigma)
                _vZ = Math.Pow(var_Z, (1.0 / 3.0));
            else
                _vZ = ((k * var_Z) + 16) / 116;

            // Example: the D65 white itself (x 0.3127, y 0.329, normalised Y 1) gives X ≈ 0.9505
            // and Z ≈ 1.0891, so all three ratios are ≈ 1, L ≈ 100 and a, b ≈ 0.
            double Llab = (116.0 * _vY) - 16.0;
            double alab = 500 * (_vX - _vY);
            double blab = 200 * (_vY - _vZ);

            _lab.lValue = Llab;
            _lab.aValue = alab;
            _lab.bValue = blab;

            return _lab;
        }

        public Luv GetLuv()
        {
            Luv _luv = new Luv();
            double vX = (XValue * GetYNormalized()) / YValue;
            double vY = GetYNormalized();
            double vZ = ((1.0 - (XValue + YValue)) * GetYNormalized()) / YValue;
            double var_Y = vY / yr;
            // The _n names hold u′ and v′ of this sample and the _0 names those of the reference
            // white xr, yr, zr; u* and v* are 13L times their difference.
            double u_prime_n = (4.0 * vX) / (vX + (15 * vY) + (3 * vZ));
            double v_prime_n = (9 * vY) / (vX + (15 * vY) + (3 * vZ));
            double u_prime_0 = (4 * xr) / (xr + (15 * yr) + (3 * zr));
            double v_prime_0 = (9 * yr) / (xr + (15 * yr) + (3 * zr));

            double _L;

            if (var_Y > sigma)
                _L = 116.0 * Math.Pow(var_Y, (1.0 / 3.0)) - 16;
            else
                _L = k * var_Y;

            double unprime = 13 * _L * (u_prime_n - u_prime_0);
            double vnprime = 13 * _L * (v_prime_n - v_prime_0);

            _luv.lValue = _L;
            _luv.uValue = unprime;
            _luv.vValue = vnprime;

            return _luv;
        }

        public RGB GetRGB(ColorSystem colorSystem)
        {
            // With no reference white set, GetXYZ returns zero XYZ, and that is what the RGB
            // constructor receives.
            return new RGB(GetXYZ(this._white), colorSystem);
        }

        public XYZ GetXYZ()
        {
            // Gives unnormalised XYZ: for Rec. 709 red (x 0.64, y 0.33, Y 0.2126), X ≈ 0.4123 and
            // Z ≈ 0.0193.
            double X = (XValue * YyValue) / YValue;
            double Z = (1.0 - (XValue + YValue)) * (YyValue / YValue);
            return new XYZ(X, this.YyValue, Z);
        }
        public XYZ GetXYZ(xyY white)
        {
            if (white == null)
            {
                return new XYZ(0, 0, 0);
            }
            // All three components are divided by the white's Y, so a white with Y 1 gives the
            // same result as GetXYZ().
            double X = (XValue * YyValue) / white.YyValue / YValue;
            double Z = (1.0 - (XValue + YValue)) * (YyValue / white.YyValue / YValue);
            return new XYZ(X, YyValue / white.YyValue, Z);
        }

        public double GetYNormalized()
        {
            double returnValue = 0;

            try
            {
                // With no reference white, the null dereference throws and the catch returns the
                // raw offset-applied Y. A NaN in either path becomes 0, but a zero white Y under a
                // nonzero Y returns infinity.
                returnValue = YyValue / _white.YyValue;
                return double.IsNaN(returnValue) ? 0 : returnValue;
            }
            catch
            {
                returnValue = YyValue;
                return double.IsNaN(returnValue) ? 0 : returnValue;
            }
        }

        public double GetCCT()
        {
            // Cubic fit in n = (x − 0.3320) / (0.1858 − y). For the D65 white, n ≈ 0.1348 and the
            // result is about 6505 K; a y of 0.1858 makes n infinite.
            double n = ((XValue - 0.3320) / (0.1858 - YValue));

            double CCT = 449 * Math.Pow(n, 3) +
                           3525 * Math.Pow(n, 2) +
                           6823.3 * (n) +
                           5520.33;
            return CCT;
        }

        public double GetDeltaE(ColorSystem system, DeltaE deltaE)
        {
            try
            {
                // SMPTEC is the fallback for any ColorSystem value the switch does not list.
                ColorDefinitionBase color = new SMPTEC();
                double dE = 0;
                switch (system)
                {
                    case ColorSystem.DCI:
                        color = new DCI();
                        break;
                    case ColorSystem.PAL:
                        color = new PAL();
                        break;
                    case ColorSystem.Rec709:
                        color = new Rec709();
                        break;
                    case ColorSystem.SMPTEC:
                        color = new SMPTEC();
                        break;
                }

                // For a white sample, the standard's white takes this sample's offset-applied Y,
                // and its XYZ becomes the Lab and Luv reference for both this object and that
                // white. The new xr, yr, zr stay on this object and affect its later GetLab and
                // GetLuv calls; the standard's definition is built anew on each call.
                if(this.color == ColorLib.White)
                {
                    WelnoNix.ColorScience.ColorSpace.xyY _wRef = color.White;

                    _wRef.YyValueRaw = this.YyValue;
                    XYZ _refXYZ = _wRef.GetXYZ();
                    xr = _refXYZ.X;
                    yr = _refXYZ.Y;
                    zr = _refXYZ.Z;

                    color.White.xr = _refXYZ.X;
                    color.White.yr = _refXYZ.Y;
                    color.White.zr = _refXYZ.Z;
                }

                if(this.Color == ColorLib.White)
                    color.White.YyValueRaw = this.YyValue;

                // Each case compares this colour with the standard's white whatever this colour's
                // tag. A DeltaE value not listed leaves dE at 0, and any exception in the method
                // also returns 0.
                switch (deltaE)
                {
                    case DeltaE.CIE94:
                        {
                            dE = GetLab().DeltaE94(color.White.GetLab());
                        } break;
                    case DeltaE.CIELAB:
                        {
                            dE = GetLab().DeltaECIELab(color.White.GetLab());
                        } break;
                    case DeltaE.CIELUV:
                        {
                            dE = GetLuv().DeltaECIELuv(color.White.GetLuv());
                        } break;
                    case DeltaE.CIE2000:
                        {
                            dE = GetLab().DeltaE2000(color.White.GetLab());
                        } break;
                }
                return dE;                
            }
            catch { return 0; }
        }
    }

    [Serializable]
    public class ReferenceWhite : WelnoNix.ColorScience.ColorSpace.xyY
    {
        /// <summary>
        /// Fixed D65 chromaticity with Y 1, tagged White and without a reference white of its own.
        /// </summary>
        public ReferenceWhite()
            : base(
                      whiteX,
                      whiteY,
                      1,
                      ColorLib.White,
                      new Offset()
            ) { }
    }
}
