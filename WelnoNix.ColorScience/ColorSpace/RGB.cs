/*
 * Holds red, green and blue values, either given directly or solved from a measured XYZ against
 * the primaries of a chosen colour definition.
 */
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.ColorDefinition;

namespace WelnoNix.ColorScience.ColorSpace
{
	public class RGB : ColorSpaceBase
	{
		private double red;

		private double green;

		private double blue;

		private ColorDefinitionBase def;

		public double Red
		{
			get
			{
				return this.red;
			}
			set
			{
				this.red = value;
			}
		}

		public double Green
		{
			get
			{
				return this.green;
			}
			set
			{
				this.green = value;
			}
		}

		public double Blue
		{
			get
			{
				return this.blue;
			}
			set
			{
				this.blue = value;
			}
		}

		public RGB()
		{
			this.Red = 0.0;
			this.Green = 0.0;
			this.Blue = 0.0;
		}

		public RGB(XYZ xyzMeasurement, ColorSystem colorSystem)
		{
			// Rec709 is the fallback: any ColorSystem other than DCI, PAL or SMPTEC keeps it.
			this.def = new Rec709();
			double luminance = xyzMeasurement.Y;
			if (colorSystem == ColorSystem.DCI)
			{
				this.def = new DCI();
			}
			else if (colorSystem == ColorSystem.PAL)
			{
				this.def = new PAL();
			}
			else if (colorSystem == ColorSystem.SMPTEC)
			{
				this.def = new SMPTEC();
			}
			// Each column holds one primary's X, Y, Z, so primaries × (r, g, b) gives XYZ, and the
			// inverse times the measurement recovers the weights in red, green, blue order.
			Matrix primaries = new Matrix(3, 3);
			primaries[0, 0] = this.def.Red.GetXYZ().X;
			primaries[1, 0] = this.def.Red.GetXYZ().Y;
			primaries[2, 0] = this.def.Red.GetXYZ().Z;
			primaries[0, 1] = this.def.Green.GetXYZ().X;
			primaries[1, 1] = this.def.Green.GetXYZ().Y;
			primaries[2, 1] = this.def.Green.GetXYZ().Z;
			primaries[0, 2] = this.def.Blue.GetXYZ().X;
			primaries[1, 2] = this.def.Blue.GetXYZ().Y;
			primaries[2, 2] = this.def.Blue.GetXYZ().Z;
			Matrix measured = new Matrix(3, 1);
			measured[0, 0] = xyzMeasurement.X;
			measured[1, 0] = xyzMeasurement.Y;
			measured[2, 0] = xyzMeasurement.Z;
			Matrix weights = primaries.Inverse() * measured;
			// Dividing by the measured Y gives values per unit of luminance; a measurement with Y
			// = 0 yields infinities or NaN.
			this.red = weights[0, 0] / luminance;
			this.green = weights[1, 0] / luminance;
			this.blue = weights[2, 0] / luminance;
		}

        public RGB(double _red, double _green, double _blue)
		{
			this.red = _red;
			this.green = _green;
			this.blue = _blue;
		}
    }
}
