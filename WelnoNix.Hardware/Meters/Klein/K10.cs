/*
 * Reads a meter over a serial port and turns its binary reply into an xyY colour reading.
 * TriggerMeasurement sends N5 and a carriage return, then decodeBytes turns three 3-byte fields of
 * the 15-byte reply into X, Y and Z. The x, y and Y values then feed three running averages, whose
 * window widens as luminance falls in continuous mode. The averaged result may then be offset by
 * licence corrections for the current correction mode and colour. Without a port set through
 * SPort, measuring returns an all-zero reading and GetSerialNumber throws.
 */
using System;

using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;

using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;

using WelnoNix.CommonLibrary.CpMath;



namespace WelnoNix.Hardware.Meters.Klein
{
	public class K10 : MeterBase
	{
		private SerialPort sPort = null;
		private BoxCarAverage xAvg;
		private BoxCarAverage yAvg;
		private BoxCarAverage YyAvg;

		public SerialPort SPort
		{
			get
			{
				return sPort;
			}
			set
			{
				sPort = value;
				if (sPort != null)
				{
					sPort.Encoding = System.Text.Encoding.ASCII;
					sPort.ReadTimeout = 5000;
				}

			}
		}
		public K10(Licensing.LicensedMeter lic) : base(lic)
		{
			xAvg = new BoxCarAverage(1);
			yAvg = new BoxCarAverage(1);
			YyAvg = new BoxCarAverage(1);
		}

		public K10(SerialPort port, Licensing.LicensedMeter lic)
			: base(lic)
		{
			SPort = port;
			xAvg = new BoxCarAverage(1);
			yAvg = new BoxCarAverage(1);
			YyAvg = new BoxCarAverage(1);
		}

		public override Licensing.ColorCorrection.Mode CorrectionMode
		{
			get
			{
				return this.correctionMode;
			}
			// Only the stored mode has an effect, through the licence corrections in
			// TriggerMeasurement; the switch cases do nothing.
			set
			{
				correctionMode = value;
				switch (value)
				{
					case Licensing.ColorCorrection.Mode.EbuSkin:
						break;

					case Licensing.ColorCorrection.Mode.EbuYellow:
						break;
					case Licensing.ColorCorrection.Mode.EbuBlue:
						break;
					case Licensing.ColorCorrection.Mode.FilteredSkin:
						break;
					case Licensing.ColorCorrection.Mode.FilteredYellow:
						break;
					case Licensing.ColorCorrection.Mode.FilteredBlue:
						break;
					case Licensing.ColorCorrection.Mode.SdtvSkin:
						break;
					case Licensing.ColorCorrection.Mode.SdtvYellow:
						break;
					case Licensing.ColorCorrection.Mode.SdtvBlue:
						break;
				}
			}
		}
		public override void Initialize()
		{
		}

		public override WelnoNix.ColorScience.ColorSpace.xyY TriggerMeasurement(MeasurementType mType, ColorLib color)
		{
			try
			{
				if (!sPort.IsOpen)
				{
					sPort.Open();
				}

				sPort.DiscardInBuffer();
				Thread.Sleep(125);

				sPort.Write("N5" + Char.ConvertFromUtf32(13));
				Thread.Sleep(50);

				// Bytes 2-4, 5-7 and 8-10 hold X, Y and Z; the rest are read but not decoded. A
				// timeout on any byte, after the 5000 ms set in SPort, skips to the outer catch
				// and its all-zero reading.
				byte[] data = new byte[15];
				data[0] = Convert.ToByte(this.sPort.ReadByte());
				data[1] = Convert.ToByte(this.sPort.ReadByte());
				data[2] = Convert.ToByte(this.sPort.ReadByte());
				data[3] = Convert.ToByte(this.sPort.ReadByte());
				data[4] = Convert.ToByte(this.sPort.ReadByte());
				data[5] = Convert.ToByte(this.sPort.ReadByte());
				data[6] = Convert.ToByte(this.sPort.ReadByte());
				data[7] = Convert.ToByte(this.sPort.ReadByte());
				data[8] = Convert.ToByte(this.sPort.ReadByte());
				data[9] = Convert.ToByte(this.sPort.ReadByte());
				data[10] = Convert.ToByte(this.sPort.ReadByte());
				data[11] = Convert.ToByte(this.sPort.ReadByte());
				data[12] = Convert.ToByte(this.sPort.ReadByte());
				data[13] = Convert.ToByte(this.sPort.ReadByte());
				data[14] = Convert.ToByte(this.sPort.ReadByte());

				double Xvalue;
				double Yvalue;
				double Zvalue;

				try
				{
					Xvalue = decodeBytes(data[2], data[3], data[4]);
					Yvalue = decodeBytes(data[5], data[6], data[7]);

					Zvalue = decodeBytes(data[8], data[9], data[10]);

					// A zero sum of X, Y and Z, as on a black patch, gives a zero chromaticity, the
					// program's failed reading, rather than a NaN that would stay in the averages.
					double x = (Xvalue + Yvalue + Zvalue) == 0 ? 0 : Xvalue / (Xvalue + Yvalue + Zvalue);
					double y = (Xvalue + Yvalue + Zvalue) == 0 ? 0 : Yvalue / (Xvalue + Yvalue + Zvalue);

					// The averages keep values between calls, so the window decides how many
					// earlier readings are blended in. Example: Y = 5 gives a window of 2, Y = 3
					// gives 8, Y = 1.5 gives 32, and Y of 8 or more gives 1.
					if (mType == MeasurementType.Continuous)
					{
						if (Yvalue >= 8)
						{
							this.xAvg.Capacity = 1;
							this.yAvg.Capacity = 1;
							this.YyAvg.Capacity = 1;
						}
						else if (Yvalue < 8 && Yvalue >= 4)
						{
							this.xAvg.Capacity = 2;
							this.yAvg.Capacity = 2;
							this.YyAvg.Capacity = 2;
						}
						else if (Yvalue < 4 && Yvalue >= 2)
						{
							this.xAvg.Capacity = 8;
							this.yAvg.Capacity = 8;
							this.YyAvg.Capacity = 8;
						}
						else if (Yvalue < 2)
						{
							this.xAvg.Capacity = 32;
							this.yAvg.Capacity = 32;
							this.YyAvg.Capacity = 32;
						}
					}
					else
					{
						this.xAvg.Capacity = 1;
						this.yAvg.Capacity = 1;
						this.YyAvg.Capacity = 1;
					}


					this.xAvg.AddValue(x);
					this.yAvg.AddValue(y);
					this.YyAvg.AddValue(Yvalue);
				}
				catch (TimeoutException te)
				{
				}
				catch (Exception e)
				{
					this.sPort.DiscardInBuffer();
				}


				WelnoNix.ColorScience.ColorSpace.xyY xyyValue = new WelnoNix.ColorScience.ColorSpace.xyY(xAvg.Average, yAvg.Average, YyAvg.Average);
				xyyValue.Color = color;

				// Offsets apply only at the ColorCorrect level and when the licence holds the
				// current mode. The values for the given colour are added to raw x, y and Y, and a
				// lookup that throws ends in the all-zero reading.
				if (meterLicense.Level == Licensing.SoftwareLevel.ColorCorrect && meterLicense.Corrections.Contains(this.correctionMode))
				{
					xyyValue.XValueRaw += meterLicense.Corrections[this.correctionMode].Corrections[color].XCorrection;
					xyyValue.yValueRaw += meterLicense.Corrections[this.correctionMode].Corrections[color].YCorrection;
					xyyValue.YyValueRaw += meterLicense.Corrections[this.correctionMode].Corrections[color].YyCorrection;
				}
				return xyyValue;
			}
			catch
			{
				return new xyY(0, 0, 0);
			}
		}

		/// <summary>
		/// Nothing is caught here: a null port, a failed open or a read timeout reaches the caller.
		/// </summary>
		public override string GetSerialNumber()
		{
			if (!sPort.IsOpen)
			{
				sPort.Open();
			}
			sPort.Write("P0" + Char.ConvertFromUtf32(13));
			Thread.Sleep(300);

			// Of the 21 reply bytes, the nine at indexes 9 to 17 form the serial number; for
			// example 12345 followed by four spaces becomes 12345.
			int[] data = new int[21];
			string text = "";

			for (int count = 0; count < 21; count++)
			{
				data[count] = this.sPort.ReadByte();
			}
			for (int count = 9; count < 18; count++)
			{
				text = text + Char.ConvertFromUtf32(data[count]);
			}
				
			return text.TrimEnd(' ');
		}

		public override string GetVersion()
		{
			throw new NotImplementedException();
		}

		public override bool Reset()
		{
			throw new NotImplementedException();
		}

		public override Licensing.MeterType GetMeterType()
		{
			return Licensing.MeterType.KleinK10;
		}

		public override void Disconnect()
		{
			if (sPort != null)
			{
				if (sPort.IsOpen)
				{
					sPort.Close();
				}
			}
		}

		/// <summary>
		/// Decodes a 3-byte value. The top bit of b1 is the sign, and the remaining 7 bits of b1
		/// with b2 form the fraction (b1 + b2/256)/256. b3 is a power-of-two exponent in which
		/// values above 128 count as b3 - 256. Example: b1 = 64, b2 = 0, b3 = 2 gives 0.25 × 4 =
		/// 1.0; b1 = 192 gives -1.0; b3 = 255 gives exponent -1 and 0.125.
		/// </summary>
		public static double decodeBytes(byte b1, byte b2, byte b3)
		{
			double val = b1 + b2;

			int f = 1;

			if (b1 >= 128)
			{
				b1 = Convert.ToByte(b1 - 128);
				f = -1;
			}
			else
			{
				f = 1;
			}
			val = (b1 + b2 / 256d) / 256d;

			int eb3 = b3;

			if (eb3 > 128)
			{
				eb3 = eb3 - 256;
			}

			double result = f * val * Math.Pow(2, eb3);

			return result;
		}


		public override ConnectionType InterfaceType
		{
			get
			{
				return ConnectionType.Serial;
			}
		}
	}
}
