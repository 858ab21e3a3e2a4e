using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;

namespace WelnoNix.Hardware.ColorGenerators.Accupel
{
	/// <summary>
	/// Class that encapsulates the Accupel HDG 3000 Color generator
	/// </summary>
	public class Hdg3000 : ICGenBase
	{

		SerialPort comm;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sPort">The serial port the HDG 3000 is connected through</param>
		public Hdg3000(SerialPort sPort) : base()
		{
			comm = sPort;
		}


		/// <summary>
		/// Opens the port when needed and always closes it after one command, even a failed one, so
		/// every command pays the cost of opening the port. On timeout it shows a dialog and
		/// returns "Failure", which is never equal to "OK".
		/// </summary>
		private string SetColor(string command)
		{
			if (!comm.IsOpen)
				comm.Open();

			string response;

			try
			{
				// Write, not WriteLine, so the device receives one line terminator and answers
				// one line.
				comm.Write(command + Environment.NewLine);
				response = comm.ReadLine();
			}
			catch (TimeoutException)
			{
				MessageBox.Show("The connection to the HDG-3000 has timed out.  Please check the serial port settings and try again.", "Device Timeout", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				response = "Failure";
			}
			finally
			{
				comm.Close();
			}

			return response;
		}
		/// <summary>
		/// Method to set the HDG-3000 to a full field red
		/// </summary>
		/// <returns></returns>
		public bool Red(PatternType pType)
		{
			if (pType == PatternType.FullField)
			{
				if (SetColor("Red100") == "OK")
					return true;
				else return false;
			}
			else if (pType == PatternType.Windows)
			{
				if (SetColor("Red75") == "OK")
					return true;
				else return false;
			}
			else return false;
		}
		/// <summary>
		/// Method to set the HDG 3000 to a full field green
		/// </summary>
		/// <returns></returns>
		public bool Green(PatternType pType)
		{
			if (pType == PatternType.FullField)
			{
				if (SetColor("Green100") == "OK")
					return true;
				else return false;
			}
			else if (pType == PatternType.Windows)
			{
				if (SetColor("Green75") == "OK")
					return true;
				else return false;
			}
			else return false;
		}
		/// <summary>
		/// Method to set the HDG 3000 to a full field blue
		/// </summary>
		/// <returns></returns>
		public bool Blue(PatternType pType)
		{
			if (pType == PatternType.FullField)
			{
				if (SetColor("Blue100") == "OK")
					return true;
				else return false;
			}
			else if (pType == PatternType.Windows)
			{
				if (SetColor("Blue75") == "OK")
					return true;
				else return false;
			}
			else return false;
		}
		/// <summary>
		/// Method to set the HDG 3000 to a full field yellow
		/// </summary>
		/// <returns></returns>
		public bool Yellow(PatternType pType)
		{
			if (pType == PatternType.FullField)
			{
				if (SetColor("Yellow100") == "OK")
					return true;
				else return false;
			}
			else if (pType == PatternType.Windows)
			{
				if (SetColor("Yellow75") == "OK")
					return true;
				else return false;
			}
			else return false;
		}
		/// <summary>
		/// Method to set the HDG 3000 to a full field cyan
		/// </summary>
		/// <returns></returns>
		public bool Cyan(PatternType pType)
		{
			if (pType == PatternType.FullField)
			{
				if (SetColor("Cyan100") == "OK")
					return true;
				else return false;
			}
			else if (pType == PatternType.Windows)
			{
				if (SetColor("Cyan75") == "OK")
					return true;
				else return false;
			}
			else return false;
		}
		/// <summary>
		/// Method to set the HDG 3000 to a full field magenta / fuchsia
		/// </summary>
		/// <returns></returns>
		public bool Magenta(PatternType pType)
		{
			if (pType == PatternType.FullField)
			{
				if (SetColor("Magenta100") == "OK")
					return true;
				else return false;
			}
			else if (pType == PatternType.Windows)
			{
				if (SetColor("Magenta75") == "OK")
					return true;
				else return false;
			}
			else return false;
		}
		/// <summary>
		/// Method to set the HDG 3000 to a full field white
		/// </summary>
		/// <returns></returns>
		public bool White(PatternType pType)
		{
			if (pType == PatternType.FullField)
			{
				if (SetColor("White100") == "OK")
					return true;
				else return false;
			}
			else if (pType == PatternType.Windows)
			{
				if (SetColor("White75") == "OK")
					return true;
				else return false;
			}
			else return false;
		}
		/// <summary>
		/// Method to set the HDG 3000 to a full field gray shade
		/// </summary>
		/// <param name="percentGray"></param>
		/// <returns></returns>
		public bool GrayScale(PatternType patternType, int percentGray)
		{
			// Only multiples of 10 from 0 to 100 send a command; any other value sends nothing.
			// The method returns true only when the device answered OK. patternType is not used.
			string response = "Failure";
			switch (percentGray)
			{
				case 0:
					// The 0% level uses the GF command prefix while every other level uses GS.
					response = SetColor("GF0");
					break;
				case 10:
					response = SetColor("GS10");
					break;
				case 20:
					response = SetColor("GS20");
					break;
				case 30:
					response = SetColor("GS30");
					break;
				case 40:
					response = SetColor("GS40");
					break;
				case 50:
					response = SetColor("GS50");
					break;
				case 60:
					response = SetColor("GS60");
					break;
				case 70:
					response = SetColor("GS70");
					break;
				case 80:
					response = SetColor("GS80");
					break;
				case 90:
					response = SetColor("GS90");
					break;
				case 100:
					response = SetColor("GS100");
					break;
			}

			return response == "OK";

		}
		/// <summary>
		/// Scales 0-255 channel values to whole percentages by truncation, e.g. 128 gives 50.19,
		/// which becomes 50, and 255 gives 100.
		/// </summary>
		public bool ColorByRgb(PatternType patternType, int r, int g, int b)
		{
			double red, green, blue;
			red = r;
			green = g;
			blue = b;
			red /= 255d;
			green /= 255d;
			blue /= 255d;
			red *= 100;
			green *= 100;
			blue *= 100;
			return CustomColor(patternType, (int)red, (int)green, (int)blue);
		}
		/// <summary>
		/// Method ot set the HDG 3000 to a full field of the specified color
		/// </summary>
		/// <param name="percentRed"></param>
		/// <param name="percentGreen"></param>
		/// <param name="percentBlue"></param>
		/// <returns></returns>
		public bool CustomColor(PatternType patternType, int percentRed, int percentGreen, int percentBlue)
		{

			// Each channel is sent as a selector command followed by its value in a separate round
			// trip. The first reply other than OK stops it with false, and a PatternType other
			// than these two sends nothing and returns false.
			if (patternType == PatternType.FullField)
			{
				if (SetColor("UColorField") != "OK") return false;
				if (SetColor("UvalColorR") != "OK") return false;
				if (SetColor(ConvertPercent(percentRed)) != "OK") return false;

				if (SetColor("UvalColorG") != "OK") return false;
				if (SetColor(ConvertPercent(percentGreen)) != "OK") return false;

				if (SetColor("UvalColorB") != "OK") return false;
				if (SetColor(ConvertPercent(percentBlue)) != "OK") return false;
			}
			else if (patternType == PatternType.Windows)
			{
				if (SetColor("UColorWin") != "OK") return false;
				if (SetColor("UvalColorR") != "OK") return false;
				if (SetColor(ConvertPercent(percentRed)) != "OK") return false;

				if (SetColor("UvalColorG") != "OK") return false;
				if (SetColor(ConvertPercent(percentGreen)) != "OK") return false;

				if (SetColor("UvalColorB") != "OK") return false;
				if (SetColor(ConvertPercent(percentBlue)) != "OK") return false;
			}

			return patternType == PatternType.FullField || patternType == PatternType.Windows;
		}
		/// <summary>
		/// Method to convert a normal percent into a percent that the HDG-3000 can use
		/// </summary>
		/// <param name="percent"></param>
		/// <returns></returns>
		private string ConvertPercent(int percent)
		{
			// Values are padded to three digits, for example 5 becomes "005" and 42 becomes "042".
			// A negative value takes the last branch, so -5 becomes "00-5". The final return is
			// never reached.
			if (percent >= 100)
				return percent.ToString();
			else if (percent < 100 && percent >= 10)
				return "0" + percent.ToString();
			else if (percent < 10)
				return "00" + percent.ToString();

			return "000";
		}
		/// <summary>
		/// Method to return supported resolutions.
		/// </summary>
		/// <returns></returns>
		public List<PatternResolution> GetSupportedResolutions()
		{
			List<PatternResolution> list = new List<PatternResolution>();
			list.Add(PatternResolution.pat_1080i60);
			list.Add(PatternResolution.pat_480i);
			list.Add(PatternResolution.pat_480p);
			list.Add(PatternResolution.pat_720p60);
			return list;
		}
		/// <summary>
		/// Method to return all supported color formats
		/// </summary>
		/// <returns></returns>
		public List<PatternColorFormat> GetSupportedColorFormats()
		{
			List<PatternColorFormat> list = new List<PatternColorFormat>();
            list.Add(PatternColorFormat.RGB_Digital);
            list.Add(PatternColorFormat.YPbPr_Analog);
			return list;
		}
		/// <summary>
		/// Method to set the HDG 3000 resolution
		/// </summary>
		/// <param name="resolution"></param>
		public void SetResolution(PatternResolution resolution)
		{
			// If the resolution is not one of the four listed, the empty string is still sent to
			// the device.
			string strRes = "";
			switch (resolution)
			{
				case PatternResolution.pat_480i:
					strRes = "480i";
					break;
				case PatternResolution.pat_480p:
					strRes = "480p";
					break;
				case PatternResolution.pat_720p60:
					strRes = "720p";
					break;
				case PatternResolution.pat_1080i60:
					strRes = "1080i";
					break;
			}

			SetColor(strRes);
		}
		/// <summary>
		/// Method to set the HDG 3000 color format
		/// </summary>
		/// <param name="format"></param>
        public void SetFormat(PatternColorFormat format)
		{
			// If the format is not one of the two listed, the empty string is still sent to the
			// device.
			string strFormat = "";
			switch (format)
			{
                case PatternColorFormat.RGB_Digital:
					strFormat = "RGB";
					break;
                case PatternColorFormat.YPbPr_Analog:
					strFormat = "YPbPr";
					break;
			}

			SetColor(strFormat);
		}
		/// <summary>
		/// Method to determine the different patterns supported by the HDG- 3000
		/// </summary>
		/// <returns></returns>
		public List<Patterns> GetSupportedPatterns()
		{
			List<Patterns> list = new List<Patterns>();
			list.Add(Patterns.Crosshatch);
			list.Add(Patterns.Multiburst);
			list.Add(Patterns.Sharpness);
			list.Add(Patterns.BlackPluge);
			list.Add(Patterns.WhitePluge);
			return list;
		}
		/// <summary>
		/// Method to display a specific pattern
		/// </summary>
		/// <param name="pattern"></param>
		/// <returns></returns>
		public bool DisplayPattern(Patterns pattern)
		{

			switch (pattern)
			{
				case Patterns.Crosshatch:
					SetColor("Xhatch");
					break;
				case Patterns.Multiburst:
					SetColor("Multiburst");
					break;
				// Sharpness is shown with the Crosshair command.
				case Patterns.Sharpness:
					SetColor("Crosshair");
					break;
				case Patterns.BlackPluge:
					SetColor("Pluge0");
					break;
				case Patterns.WhitePluge:
					SetColor("Pluge100");
					break;

			}

			return true;
		}
	}
}
