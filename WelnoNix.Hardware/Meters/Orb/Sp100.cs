/*
 * Talks to a device over a serial port set to ASCII, a 5000 ms read timeout and 921600 baud. Only
 * resetting reaches the device; measuring and the serial number return fixed values. Reset writes
 * *RST, ReadFromDevice collects reply lines until a read fails, and ResetDevice returns the first
 * of them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WelnoNix.Hardware.Meters;

using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;

using System.IO.Ports;



namespace WelnoNix.Hardware.Meters.Orb
{
	public class Sp100 : MeterBase
	{
		private SerialPort sPort = null;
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
					sPort.Encoding = Encoding.ASCII;
					sPort.ReadTimeout = 5000;
					sPort.BaudRate = 921600;
				}

			}
		}
		public Sp100(Licensing.LicensedMeter lic) : base(lic)
		{ }

		public Sp100(SerialPort port, Licensing.LicensedMeter lic) : base(lic)
		{
			SPort = port;	
		}

		public override Licensing.ColorCorrection.Mode CorrectionMode
		{
			get
			{
				return this.correctionMode;
			}
			set
			{
				// Only the stored mode matters; the switch cases do nothing.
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

		/// <summary>
		/// The SP100 takes no measurements: the reading is all zero.
		/// </summary>
		public override xyY TriggerMeasurement(MeasurementType mType, ColorLib color)
		{
			return new xyY(0, 0, 0);
		}

		/// <summary>
		/// No serial number is read from the SP100, so it never matches a licence.
		/// </summary>
		public override string GetSerialNumber()
		{
			return "";
		}

		public override string GetVersion()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Sends *RST and reads the reply; with no reply ResetDevice throws.
		/// </summary>
		public override bool Reset()
		{
			ResetDevice();
			return true;
		}

		public override Licensing.MeterType GetMeterType()
		{
			return Licensing.MeterType.OrbSp100;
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

		private string ResetDevice()
		{
			List<string> response = new List<string>();

			WriteToDevice("*RST");
			response = ReadFromDevice(response);
			return response[0];
		}

		/// <summary>
		/// Adds one line per call and recurses into the same list until ReadLine throws, normally
		/// at the 5000 ms timeout once the device is quiet, so a reset waits at least that long.
		/// Any exception ends the read quietly, and the lines gathered so far are returned.
		/// </summary>
		private List<String> ReadFromDevice(List<string> response)
		{
			try
			{
				response.Add(sPort.ReadLine());
				ReadFromDevice(response);
			}
			catch
			{
			}
			return response;
		}
		/// <summary>
		/// Commands end with a carriage return. The port is not opened anywhere in this class, so
		/// it must already be open or Write throws.
		/// </summary>
		private void WriteToDevice(string command)
		{
			sPort.Write(command + Char.ConvertFromUtf32(13));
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
