/*
 * Drives a pattern generator over a serial port by sending short text commands and reading one
 * reply line per command. Each public method maps its arguments to one or more command strings and
 * hands them to SetColor, which opens the port if needed, writes the command, reads the reply and
 * closes the port again. The colour and grey methods report success only when each reply in their
 * sequence is exactly "OK", while the pattern, resolution and format methods ignore the replies.
 * The Get methods list the values that DisplayPattern, SetResolution and SetFormat each have a
 * case for.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;

namespace WelnoNix.Hardware.ColorGenerators.Accupel {
	public class Hdg4000 : ICGenBase {
		/// <summary>
		/// The caller supplies this port with its settings already made; this class only opens and
		/// closes it around each command.
		/// </summary>
		SerialPort comm;
		public Hdg4000(SerialPort sPort) {
			comm = sPort;
		}
		/// <summary>
		/// Sends one command and returns the device's reply line. The port is closed in finally
		/// after every command, so a multi-step sequence such as CustomColor reopens it for each
		/// step. A timeout shows a warning box and returns "Failure", which no caller treats as
		/// "OK". Other exceptions still close the port and then pass to the caller.
		/// </summary>
		string SetColor(string command) {
			if (!comm.IsOpen)
				comm.Open();
			string result;
			try {
				// Write, not WriteLine, so the device receives one line terminator.
				comm.Write(command + "\r\n");
				// ReadLine blocks until the port's NewLine text arrives or its ReadTimeout
				// expires, and that expiry raises the TimeoutException caught below.
				result = comm.ReadLine();
			}
			catch (TimeoutException) {
				MessageBox.Show("The connection to the HDG-4000 has timed out.  Please check the serial port settings and try again.", "Device Timeout", MessageBoxButton.OK, MessageBoxImage.Warning);
				result = "Failure";
			}
			finally {
				comm.Close();
			}
			return result;
		}
		/// <summary>
		/// Field patterns send the full-level command and Windows patterns send the 75 command. Any
		/// other PatternType sends nothing and returns false. Green through White follow the same
		/// mapping with their own colour name.
		/// </summary>
		public bool Red(PatternType pType) {
			if (pType == PatternType.Field) {
				if (SetColor("Red100") == "OK")
					return true;
				else
					return false;
			}
			else if (pType == PatternType.Windows) {
				if (SetColor("Red75") == "OK")
					return true;
				else
					return false;
			}
			return false;
		}
		public bool Green(PatternType pType) {
			if (pType == PatternType.Field) {
				if (SetColor("Green100") == "OK")
					return true;
				else
					return false;
			}
			else if (pType == PatternType.Windows) {
				if (SetColor("Green75") == "OK")
					return true;
				else
					return false;
			}
			return false;
		}
		public bool Blue(PatternType pType) {
			if (pType == PatternType.Field) {
				if (SetColor("Blue100") == "OK")
					return true;
				else
					return false;
			}
			else if (pType == PatternType.Windows) {
				if (SetColor("Blue75") == "OK")
					return true;
				else
					return false;
			}
			return false;
		}
		public bool Yellow(PatternType pType) {
			if (pType == PatternType.Field) {
				if (SetColor("Yellow100") == "OK")
					return true;
				else
					return false;
			}
			else if (pType == PatternType.Windows) {
				if (SetColor("Yellow75") == "OK")
					return true;
				else
					return false;
			}
			return false;
		}
		public bool Cyan(PatternType pType) {
			if (pType == PatternType.Field) {
				if (SetColor("Cyan100") == "OK")
					return true;
				else
					return false;
			}
			else if (pType == PatternType.Windows) {
				if (SetColor("Cyan75") == "OK")
					return true;
				else
					return false;
			}
			return false;
		}
		public bool Magenta(PatternType pType) {
			if (pType == PatternType.Field) {
				if (SetColor("Magenta100") == "OK")
					return true;
				else
					return false;
			}
			else if (pType == PatternType.Windows) {
				if (SetColor("Magenta75") == "OK")
					return true;
				else
					return false;
			}
			return false;
		}
		public bool White(PatternType pType) {
			if (pType == PatternType.Field) {
				if (SetColor("White100") == "OK")
					return true;
				else
					return false;
			}
			else if (pType == PatternType.Windows) {
				if (SetColor("White75") == "OK")
					return true;
				else
					return false;
			}
			return false;
		}
		/// <summary>
		/// The order matters: first pick the user value target, then send the level, then show the
		/// grey pattern. The first reply other than OK stops it with false. Any other pattern
		/// type sends nothing and returns false.
		/// </summary>
		public bool GrayScale(PatternType patternType, int percentGray) {
			if (patternType == PatternType.Field) {
				if (SetColor("UvalField") != "OK") return false;
				// The level goes out as three digits, so 5 percent is sent as "005" and 50 as
				// "050".
				if (SetColor(ConvertPercent(percentGray)) != "OK") return false;
				if (SetColor("GFUser") != "OK") return false;
			}
			else if (patternType == PatternType.Windows) {
				if (SetColor("UvalWindow") != "OK") return false;
				if (SetColor(ConvertPercent(percentGray)) != "OK") return false;
				if (SetColor("GSUser") != "OK") return false;
			}
			return patternType == PatternType.Field || patternType == PatternType.Windows;
		}
		/// <summary>
		/// Scales each 0–255 channel to a whole percent, truncating rather than rounding, then
		/// sends it as a custom colour. For example, r = 128 gives 128 / 255 = 0.502; times 100
		/// that is 50.2, which is cast to 50 and which ConvertPercent sends as "050". An input of
		/// 255 gives exactly 100.
		/// </summary>
		public bool ColorByRgb(PatternType patternType, int r, int g, int b) {
			double red, green, blue;
			red = r;
			green = g;
			blue = b;
			// Dividing as doubles keeps the fraction; integer division of r by 255 would give 0
			// for every value below 255.
			red /= 255d;
			green /= 255d;
			blue /= 255d;
			red *= 100;
			green *= 100;
			blue *= 100;
			return CustomColor(patternType, (int)red, (int)green, (int)blue);
		}
		/// <summary>
		/// Selects the user colour mode, then sets R, G and B in turn, each as a selector followed
		/// by its three-digit value. The first reply other than OK stops it with false, and any
		/// other pattern type sends nothing and returns false.
		/// </summary>
		public bool CustomColor(PatternType patternType, int percentRed, int percentGreen, int percentBlue) {
			if (patternType == PatternType.Field) {
				if (SetColor("UColorField") != "OK") return false;
				if (SetColor("UvalColorR") != "OK") return false;
				if (SetColor(ConvertPercent(percentRed)) != "OK") return false;
				if (SetColor("UvalColorG") != "OK") return false;
				if (SetColor(ConvertPercent(percentGreen)) != "OK") return false;
				if (SetColor("UvalColorB") != "OK") return false;
				if (SetColor(ConvertPercent(percentBlue)) != "OK") return false;
			}
			else if (patternType == PatternType.Windows) {
				if (SetColor("UColorWin") != "OK") return false;
				if (SetColor("UvalColorR") != "OK") return false;
				if (SetColor(ConvertPercent(percentRed)) != "OK") return false;
				if (SetColor("UvalColorG") != "OK") return false;
				if (SetColor(ConvertPercent(percentGreen)) != "OK") return false;
				if (SetColor("UvalColorB") != "OK") return false;
				if (SetColor(ConvertPercent(percentBlue)) != "OK") return false;
			}
			return patternType == PatternType.Field || patternType == PatternType.Windows;
		}
		/// <summary>
		/// Left-pads a percentage with zeros to three characters: 7 gives "007" and 42 gives "042".
		/// A value of 100 or more is sent as is, so 150 stays "150".
		/// </summary>
		string ConvertPercent(int percent) {
			if (percent >= 100)
				return percent.ToString();
			else if (percent < 100 && percent >= 10)
				return "0" + percent.ToString();
			else if (percent < 10)
				return "00" + percent.ToString();
			else
				return "000";
		}
		/// <summary>
		/// Every value listed here has a matching case in DisplayPattern; a value added here
		/// without a case there would send nothing.
		/// </summary>
		public List<Patterns> GetSupportedPatterns() {
			List<Patterns> patterns = new List<Patterns>();
			patterns.Add(Patterns.Crosshatch);
			patterns.Add(Patterns.Multiburst);
			patterns.Add(Patterns.Sharpness);
			patterns.Add(Patterns.BlackPluge);
			patterns.Add(Patterns.WhitePluge);
			patterns.Add(Patterns.Checkerboard);
			patterns.Add(Patterns.ReverseCheckerboard);
			patterns.Add(Patterns.ColorMultiburst);
			patterns.Add(Patterns.Ramp);
			patterns.Add(Patterns.Overscan);
			return patterns;
		}
		/// <summary>
		/// The reply to each command is ignored, and the result is true for every input. A Patterns
		/// value without a case sends nothing.
		/// </summary>
		public bool DisplayPattern(Patterns pattern) {
			switch (pattern) {
				case Patterns.Crosshatch: {
					SetColor("Xhatch");
					break;
				}
				case Patterns.Multiburst: {
					SetColor("Multiburst");
					break;
				}
				case Patterns.Sharpness: {
					SetColor("Crosshair");
					break;
				}
				case Patterns.BlackPluge: {
					SetColor("Pluge0");
					break;
				}
				case Patterns.WhitePluge: {
					SetColor("Pluge100");
					break;
				}
				case Patterns.Checkerboard: {
					SetColor("CheckerBrd");
					break;
				}
				case Patterns.ReverseCheckerboard: {
					SetColor("InvChkerBrd");
					break;
				}
				case Patterns.ColorMultiburst: {
					SetColor("CMultiBurst");
					break;
				}
				case Patterns.Ramp: {
					SetColor("GSHoriz");
					break;
				}
				case Patterns.Overscan: {
					SetColor("Overscan");
					break;
				}
			}
			return true;
		}
		/// <summary>
		/// Each resolution listed here has a case in SetResolution that gives its command text.
		/// </summary>
		public List<PatternResolution> GetSupportedResolutions() {
			List<PatternResolution> res = new List<PatternResolution>();
			res.Add(PatternResolution.pat_1080i60);
			res.Add(PatternResolution.pat_1080p24);
			res.Add(PatternResolution.pat_1080p60);
			res.Add(PatternResolution.pat_480i);
			res.Add(PatternResolution.pat_480p);
			res.Add(PatternResolution.pat_720p60);
			return res;
		}
		public List<PatternColorFormat> GetSupportedColorFormats() {
			List<PatternColorFormat> formats = new List<PatternColorFormat>();
			formats.Add(PatternColorFormat.RGB_Digital);
			formats.Add(PatternColorFormat.YPbPr_Analog);
			return formats;
		}
		/// <summary>
		/// A resolution without a case leaves strRes empty, so only the line terminator is sent.
		/// The reply is not checked.
		/// </summary>
		public void SetResolution(PatternResolution resolution) {
			string strRes = "";
			switch (resolution) {
				case PatternResolution.pat_480i: {
					strRes = "480i";
					break;
				}
				case PatternResolution.pat_480p: {
					strRes = "480p";
					break;
				}
				case PatternResolution.pat_720p60: {
					strRes = "720p";
					break;
				}
				case PatternResolution.pat_1080i60: {
					strRes = "1080i";
					break;
				}
				case PatternResolution.pat_1080p24: {
					strRes = "1080p24";
					break;
				}
				case PatternResolution.pat_1080p60: {
					strRes = "1080p60";
					break;
				}
			}
			SetColor(strRes);
		}
		/// <summary>
		/// Works like SetResolution: an unmatched format sends an empty command, and the reply is
		/// discarded.
		/// </summary>
		public void SetFormat(PatternColorFormat format) {
			string patternFormat = "";
			switch (format) {
				case PatternColorFormat.RGB_Digital: {
					patternFormat = "RGB";
					break;
				}
				case PatternColorFormat.YPbPr_Analog: {
					patternFormat = "YPbPr";
					break;
				}
			}
			SetColor(patternFormat);
		}
	}
}
