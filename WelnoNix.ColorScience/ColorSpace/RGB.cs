using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.ColorDefinition;

namespace WelnoNix.ColorScience.ColorSpace
{
	/// <summary>
	/// Linear RGB weights relative to the primaries of one reference gamut.
	/// </summary>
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

		/// <summary>
		/// Solves primaries matrix times RGB equals the measured XYZ, then divides by the measured
		/// Y so the result is relative to the measurement's luminance.
		/// </summary>
		public RGB(XYZ xyzMeasurement, ColorSystem colorSystem)
		{
			// Rec709 is used for any color system other than DCI, PAL or SMPTEC.
			this.def = new Rec709();
			// A measured Y of zero makes every channel infinite or NaN.
			double num = xyzMeasurement.Y;
			double num2 = 0.0;
			double num3 = 0.0;
			double num4 = 0.0;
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
			// Columns hold the XYZ of red, green and blue, so the inverse maps XYZ back to channel
			// weights.
			Matrix matrix = new Matrix(3, 3);
			matrix[0, 0] = this.def.Red.GetXYZ().X;
			matrix[1, 0] = this.def.Red.GetXYZ().Y;
			matrix[2, 0] = this.def.Red.GetXYZ().Z;
			matrix[0, 1] = this.def.Green.GetXYZ().X;
			matrix[1, 1] = this.def.Green.GetXYZ().Y;
			matrix[2, 1] = this.def.Green.GetXYZ().Z;
			matrix[0, 2] = this.def.Blue.GetXYZ().X;
			matrix[1, 2] = this.def.Blue.GetXYZ().Y;
			matrix[2, 2] = this.def.Blue.GetXYZ().Z;
			Matrix matrix2 = new Matrix(3, 1);
			matrix2[0, 0] = xyzMeasurement.X;
			matrix2[1, 0] = xyzMeasurement.Y;
			matrix2[2, 0] = xyzMeasurement.Z;
			matrix.Inverse();
			Matrix matrix3 = matrix.Inverse() * matrix2;
			num2 = matrix3[0, 0];
			num3 = matrix3[1, 0];
			num4 = matrix3[2, 0];
			this.red = num2 / num;
			this.green = num3 / num;
			this.blue = num4 / num;
		}

        public RGB(double _red, double _green, double _blue)
		{
			this.red = _red;
			this.green = _green;
			this.blue = _blue;
		}
    }
}
