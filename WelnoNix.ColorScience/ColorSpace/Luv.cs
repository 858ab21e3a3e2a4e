/*
 * Holds a colour as L, u and v and derives chroma, hue in degrees and a chroma-to-lightness ratio
 * from them; its two angle converters are also used by Lab.
 */
using System;

namespace WelnoNix.ColorScience.ColorSpace
{
	public class Luv : ColorSpaceBase
	{
		private double L;

		private double u;

		private double v;

		public double lValue
		{
			get
			{
				return this.L;
			}
			set
			{
				this.L = value;
			}
		}

		public double uValue
		{
			get
			{
				return this.u;
			}
			set
			{
				this.u = value;
			}
		}

		public double vValue
		{
			get
			{
				return this.v;
			}
			set
			{
				this.v = value;
			}
		}

		public double Lightness
		{
			get
			{
				return this.L;
			}
		}

		public double Chroma
		{
			get
			{
				return Math.Pow(Math.Pow(u, 2.0) + Math.Pow(v, 2.0), 0.5);
			}
		}

		public double Hue
		{
			get
			{
				double hue = Math.Atan2(this.v, this.u);
				// Atan2 gives (−π, π]; zero or negative angles get 360 added, so hue lies in (0,
				// 360] and a colour with v = 0 and u > 0 reports 360, not 0.
				if (hue > 0.0)
				{
					hue = Luv.ConvertRadiansToDegrees(hue);
				}
				else
				{
					hue = Luv.ConvertRadiansToDegrees(hue) + 360.0;
				}
				return hue;
			}
		}

		public double Saturation
		{
			get
			{
				// Double division: at Lightness 0 this gives infinity, or NaN when chroma is also
				// 0.
				return this.Chroma / this.Lightness;
			}
		}

		public Luv()
		{
			this.lValue = 0.0;
			this.uValue = 0.0;
			this.vValue = 0.0;
		}

		public Luv(double ll, double uu, double vv)
		{
			this.L = ll;
			this.u = uu;
			this.v = vv;
		}

		public double DeltaECIELuv(Luv luv)
		{
			return Math.Sqrt(Math.Pow(this.lValue - luv.lValue, 2.0) + Math.Pow(this.uValue - luv.uValue, 2.0) + Math.Pow(this.vValue - luv.vValue, 2.0));
		}

		public static double ConvertRadiansToDegrees(double radians)
		{
			return radians * 180.0 / Math.PI;
		}

		public static double ConvertDegreesToRadians(double degrees)
		{
			return degrees * Math.PI / 180.0;
		}
	}
}
