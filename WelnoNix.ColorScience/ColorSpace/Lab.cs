/*
 * Holds a colour as lightness plus a and b, and measures the difference between two such colours
 * by three formulas: straight Euclidean distance, a chroma-weighted form, and a longer form that
 * rescales a, averages hues with wrap-around and adds a rotation term. Angle conversions come from
 * Luv's static helpers.
 */
using System;

namespace WelnoNix.ColorScience.ColorSpace
{
	public class Lab : ColorSpaceBase
	{
		private double lightness;

		private double a;

		private double b;

		public double lValue
		{
			get
			{
				return this.lightness;
			}
			set
			{
				this.lightness = value;
			}
		}

		public double aValue
		{
			get
			{
				return this.a;
			}
			set
			{
				this.a = value;
			}
		}

		public double bValue
		{
			get
			{
				return this.b;
			}
			set
			{
				this.b = value;
			}
		}

		public Lab()
		{
			this.lightness = 0.0;
			this.a = 0.0;
			this.b = 0.0;
		}

		public Lab(double ll, double aa, double bb)
		{
			this.lightness = ll;
			this.a = aa;
			this.b = bb;
		}

		/// <summary>
		/// Euclidean distance across L, a and b; symmetric, and the static overload gives the same
		/// value for any two objects.
		/// </summary>
		public double DeltaECIELab(Lab lab)
		{
			return Math.Sqrt(Math.Pow(this.lightness - lab.lValue, 2.0) + Math.Pow(this.a - lab.aValue, 2.0) + Math.Pow(this.b - lab.bValue, 2.0));
		}

		public static double DeltaECIELab(Lab lab1, Lab lab2)
		{
			return Math.Sqrt(Math.Pow(lab1.lValue - lab2.lValue, 2.0) + Math.Pow(lab1.aValue - lab2.aValue, 2.0) + Math.Pow(lab1.bValue - lab2.bValue, 2.0));
		}

		/// <summary>
		/// sc and sh come from this object's chroma c1 only, so a.DeltaE94(b) and b.DeltaE94(a) can
		/// differ when the chromas differ; sl stays 1.
		/// </summary>
		public double DeltaE94(Lab lab)
		{
			double deltaL = this.lightness - lab.lValue;
			double c1 = Math.Sqrt(Math.Pow(this.a, 2.0) + Math.Pow(this.b, 2.0));
			double c2 = Math.Sqrt(Math.Pow(lab.aValue, 2.0) + Math.Pow(lab.bValue, 2.0));
			double deltaC = c1 - c2;
			double deltaA = this.a - lab.aValue;
			double deltaB = this.b - lab.bValue;
			double sl = 1.0;
			double sc = 1.0 + 0.045 * c1;
			double sh = 1.0 + 0.015 * c1;
			// deltaA² + deltaB² is never below deltaC² in exact arithmetic, so Math.Abs only
			// absorbs rounding that would hand Math.Sqrt a tiny negative and give NaN.
			double deltaH = Math.Sqrt(Math.Abs(Math.Pow(deltaA, 2.0) + Math.Pow(deltaB, 2.0) - Math.Pow(deltaC, 2.0)));
			return Math.Sqrt(Math.Pow(deltaL / sl, 2.0) + Math.Pow(deltaC / sc, 2.0) + Math.Pow(deltaH / sh, 2.0));
		}

		public double DeltaE2000(Lab lab)
		{
            double l = this.lightness;//L1
            double l2 =lab.lValue;//L2   
            double a1 =this.a;//a1
            double a2 =lab.aValue;//a2
            double b1 =this.b;//b1
            double b2 =lab.bValue;//b2
            double lT = (l + l2) / 2;////L'
            double cab1 = Math.Sqrt(Math.Pow(a1, 2) + Math.Pow(b1, 2));
            double cab2 = Math.Sqrt(Math.Pow(a2, 2) + Math.Pow(b2, 2));
            double cabt = (cab1+cab2)/2;   //mean of C1 and C2, for G only   
            // g is 0.5 when the mean chroma is 0 and sinks toward 0 as cabt grows well past 25;
            // both a values are then scaled by 1 + g.
            double g = (1 - Math.Sqrt(Math.Pow(cabt, 7) / (Math.Pow(cabt, 7) + Math.Pow(25, 7)))) / 2;
            ////////////求a1' a2'
            double a1T = a1 * (1 + g);
            double a2T = a2 * (1 + g);
            ////////////求c1' c2'
            double c1T = Math.Sqrt((Math.Pow(a1T, 2) + Math.Pow(b1, 2)));
            double c2T = Math.Sqrt((Math.Pow(a2T, 2) + Math.Pow(b2, 2))); 
            double cT = (c1T + c2T) / 2;   //mean of C'1 and C'2
            ////////////求h1' h2'
            double h1T = (b1 >= 0) ? Luv.ConvertRadiansToDegrees(Math.Atan2(b1, a1T)) : Luv.ConvertRadiansToDegrees(Math.Atan2(b1, a1T)) + 360;
            
            // Atan2 on negative b gives −180 to 0 degrees, so adding 360 puts both hues in 0 to
            // 360.
            double h2T = (b2 >= 0) ? Luv.ConvertRadiansToDegrees(Math.Atan2(b2, a2T)) : Luv.ConvertRadiansToDegrees(Math.Atan2(b2, a2T)) + 360;

            ////////////求H'
            double hT = (Math.Abs(h1T - h2T) > 180) ? ((h1T + h2T + 360) / 2) : ((h1T + h2T) / 2);

            // hT is the mean hue taken the short way round: hues 350 and 10 differ by 340, so it
            // uses (350 + 10 + 360) / 2 = 360 instead of 180.
            double t = 1 - 0.17 * Math.Cos(Luv.ConvertDegreesToRadians(hT - 30)) + 0.24 * Math.Cos(Luv.ConvertDegreesToRadians(2 * hT)) + 0.32 * Math.Cos(Luv.ConvertDegreesToRadians(3 * hT + 6)) - 0.20 * Math.Cos(Luv.ConvertDegreesToRadians(4 * hT - 63));

            ////////////求Dh
            double dh = (Math.Abs(h2T - h1T) <= 180) ? (h2T - h1T) : (h2T <= h1T) ? (h2T - h1T + 360) :(h2T - h1T - 360);
            //////求DL Dc Dh
            double dl = l2 - l;
            // dh above is the hue difference wrapped into −180..180: h1 350 and h2 10 give 10 −
            // 350 + 360 = 20.
            double dc = c2T - c1T;
            // Turns the angle into a chroma-scaled difference: chromas 10 and 10 with dh 20 give 2
            // × 10 × sin 10° ≈ 3.47.
            double dh1 = 2 * Math.Sqrt(c1T * c2T) * Math.Sin(Luv.ConvertDegreesToRadians(dh / 2));

            double sl = 1 + 0.015 * Math.Pow((lT - 50),2) / Math.Sqrt(20+ Math.Pow((lT - 50),2));
            double sc = 1 + 0.045 * cT;
            double sh = 1 + 0.015 * cT * t;

            // dth peaks at 30 when hT is 275 and falls off away from it; rt then couples the
            // chroma and hue terms, growing with mean chroma.
            double dth = 30 * Math.Exp(-1 * Math.Pow(((hT - 275) / 25), 2));
            double rc = Math.Sqrt(Math.Pow(cT, 7) / (Math.Pow(cT, 7) + Math.Pow(25, 7)));
            double rt = -2 * rc * Math.Sin(Luv.ConvertDegreesToRadians(2 * dth));

            double kl = 1;
            double kc = 1;
            double kh = 1;

            return Math.Sqrt(Math.Pow(dl / kl / sl, 2) + Math.Pow(dc / kc / sc, 2) + Math.Pow(dh1 / kh / sh, 2) + rt * (dc / kc / sc) * (dh1 / kh / sh));
		}
	}
}
