/*
 * Drives a meter through a native library that comes in a 32-bit and a 64-bit build, choosing
 * between them on each call by IntPtr.Size, which is 8 in a 64-bit process. _toMessage turns the
 * library's integer status codes into names, and IsConnected counts only the name for code 0.
 * Initialize sets the measurement options; TriggerMeasurement then starts a reading, fetches three
 * floats into an xyY and, for Expert licences with a matching correction set, adds per-colour
 * offsets chosen by CorrectionMode. Disconnect and Reset do nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Licensing;
using WelnoNix.Licensing.ColorCorrection;

namespace WelnoNix.Hardware.Meters.xRite {
	[Serializable]
	public class EyeOnePro : MeterBase {
		// These calls are used when running as a 32 bit process
		[DllImport("EyeOne.dll", EntryPoint = "I1_IsConnected", SetLastError = true)]
		static extern int eyeOne32_isConnected();
		[DllImport("EyeOne.dll", EntryPoint = "I1_SetOption", SetLastError = true)]
		static extern int eyeOne32_SetOption([MarshalAs(UnmanagedType.LPStr)]string key, [MarshalAs(UnmanagedType.LPStr)]string value);
		[DllImport("EyeOne.dll", EntryPoint = "I1_GetOption", SetLastError = true)]
		static extern IntPtr eyeOne32_GetOption([MarshalAs(UnmanagedType.LPStr)] string a);
		[DllImport("EyeOne.dll", EntryPoint = "I1_Calibrate", SetLastError = true)]
		static extern int eyeOne32_Calibrate();
		[DllImport("EyeOne.dll", EntryPoint = "I1_TriggerMeasurement", SetLastError = true)]
		static extern int eyeOne32_TriggerMeasurement();
		[DllImport("EyeOne.dll", EntryPoint = "I1_GetTriStimulus", SetLastError = true)]
		static extern int eyeOne32_GetTriStimulus([MarshalAs(UnmanagedType.LPArray)] float[] a, [MarshalAs(UnmanagedType.U8)] long b);
		// These calls are used when running as a 64 bit process
		[DllImport("EyeOne64.dll", EntryPoint = "I1_IsConnected", SetLastError = true)]
		static extern int eyeOne64_isConnected();
		[DllImport("EyeOne64.dll", EntryPoint = "I1_SetOption", SetLastError = true)]
		static extern int eyeOne64_SetOption([MarshalAs(UnmanagedType.LPStr)]string key, [MarshalAs(UnmanagedType.LPStr)]string value);
		[DllImport("EyeOne64.dll", EntryPoint = "I1_GetOption", SetLastError = true)]
		static extern IntPtr eyeOne64_GetOption([MarshalAs(UnmanagedType.LPStr)] string a);
		[DllImport("EyeOne64.dll", EntryPoint = "I1_Calibrate", SetLastError = true)]
		static extern int eyeOne64_Calibrate();
		[DllImport("EyeOne64.dll", EntryPoint = "I1_TriggerMeasurement", SetLastError = true)]
		static extern int eyeOne64_TriggerMeasurement();
		[DllImport("EyeOne64.dll", EntryPoint = "I1_GetTriStimulus", SetLastError = true)]
		static extern int eyeOne64_GetTriStimulus([MarshalAs(UnmanagedType.LPArray)] float[] a, [MarshalAs(UnmanagedType.U8)] long b);
		
		public EyeOnePro(LicensedMeter lic) : base(lic) {
			darkReadingInterval = 600000; // 10 minute dark reading interval
			darkReadingText = @"Please take a dark reading.";
			darkReadingSupported = true;
		}
		/// <summary>
		/// The status strings from these four option calls are discarded, so a rejected option does
		/// not stop initialization.
		/// </summary>
		public override void Initialize() {
			SetOption("MeasurementMode", "SingleEmission");
			SetOption("ColorSpaceDescription.Type", "CIExyY");
			SetOption("Colorimetric.Illumination", "Emission");
			SetOption("Colorimetric.Observer", "TwoDegree");
		}
		public override Mode CorrectionMode {
			get {
				return correctionMode;
			}
			// Every mode, including the default, sends the same measurement option. The stored
			// value still matters because TriggerMeasurement uses it to pick the correction set.
			set {
				correctionMode = value;
				switch (value) {
					case Mode.AmbientLit: {
						SetOption("MeasurementMode", "SingleEmission");
						break;
					}
					case Mode.CRT: {
						SetOption("MeasurementMode", "SingleEmission");
						break;
					}
					case Mode.DLP: {
						SetOption("MeasurementMode", "SingleEmission");
						break;
					}
					case Mode.LCD: {
						SetOption("MeasurementMode", "SingleEmission");
						break;
					}
					case Mode.PDP: {
						SetOption("MeasurementMode", "SingleEmission");
						break;
					}
					case Mode.PJ: {
						SetOption("MeasurementMode", "SingleEmission");
						break;
					}
					case Mode.TAMP: {
						SetOption("MeasurementMode", "SingleEmission");
						break;
					}
					case Mode.TPS: {
						SetOption("MeasurementMode", "SingleEmission");
						break;
					}
					case Mode.xvYCC: {
						SetOption("MeasurementMode", "SingleEmission");
						break;
					}
					default: {
						SetOption("MeasurementMode", "SingleEmission");
						break;
					}
				}
				return;
			}
		}
		public override MeterType GetMeterType() {
			return MeterType.EyeOnePro;
		}
		public override string Calibrate() {
			// The time is recorded before the native call, so it is updated even when calibration
			// reports an error.
			lastCalibrated = System.DateTime.Now;
			string status;
			if (IntPtr.Size == 8) {
				status = _toMessage(eyeOne64_Calibrate());
			}
			else {
				status = _toMessage(eyeOne32_Calibrate());
			}
			return status;
		}
		public override xyY TriggerMeasurement(MeasurementType mType, WelnoNix.ColorScience.ColorLib color) {
			// The runtime fills this array with zeros, so if the library writes nothing to it the
			// result is an xyY of three zeros.
			float[] data = new float[3];
			Int64 uSecTimeOut = 0;
			xyY col = new xyY(0, 0, 0);
			if (IntPtr.Size == 8) {
				// This is the eye one integration that will run in a 64 bit process
				_toMessage(eyeOne64_TriggerMeasurement());
				// The status of both calls is converted and then dropped; a failed trigger still
				// produces a result from whatever the array holds.
				_toMessage(eyeOne64_GetTriStimulus(data, uSecTimeOut));
			}
			else {
				// This is the eye one integration that will run in a 32 bit process
				_toMessage(eyeOne32_TriggerMeasurement());
				_toMessage(eyeOne32_GetTriStimulus(data, uSecTimeOut));
			}
			col = new xyY(data[0], data[1], data[2]);
			col.Color = color;
			// Offsets are added to the raw components only when the licence is Expert and holds a
			// set for the current mode; otherwise the reading is returned as measured.
			if (meterLicense.Level == SoftwareLevel.Expert && meterLicense.Corrections.Contains(correctionMode)) {
				col.XValueRaw += meterLicense.Corrections[correctionMode].Corrections[color].XCorrection;
				col.yValueRaw += meterLicense.Corrections[correctionMode].Corrections[color].YCorrection;
				col.YyValueRaw += meterLicense.Corrections[correctionMode].Corrections[color].YyCorrection;
			}
			return col;
		}
		public override string GetSerialNumber() {
			return getOption("SerialNumber");
		}
		public override string GetVersion() {
			return getOption("Version");
		}
		public override bool IsConnected() {
			if (isConnected() == "eNoError") {
				return true;
			}
			return false;
		}
		public override void Disconnect() {
		}
		/// <summary>
		/// Codes 0 to 11 each have a name. Any other code is written to the console and yields an
		/// empty string, which IsConnected treats as not connected.
		/// </summary>
		static string _toMessage(int key) {
			string msg = "";
			switch (key) {
				case 0: {
					msg = "eNoError";
					break;
				}
				case 1: {
					msg = "eDeviceNotReady";
					break;
				}
				case 2: {
					msg = "eDeviceNotConnected";
					break;
				}
				case 3: {
					msg = "eDeviceNotCalibrated";
					break;
				}
				case 4: {
					msg = "eKeyNotPressed";
					break;
				}
				case 5: {
					msg = "eNoSubstrateWhite";
					break;
				}
				case 6: {
					msg = "eWrongMeasureMode";
					break;
				}
				case 7: {
					msg = "eStripRecognitionFailed";
					break;
				}
				case 8: {
					msg = "eException";
					break;
				}
				case 9: {
					msg = "eInvalidArgument";
					break;
				}
				case 10: {
					msg = "eUnknownError";
					break;
				}
				case 11: {
					msg = "eWrongDeviceType";
					break;
				}
				default: {
					Console.WriteLine("Invalid Error Code - " + key);
					break;
				}
			}
			return msg;
		}
		string isConnected() {
			if (IntPtr.Size == 8) {
				return _toMessage(eyeOne64_isConnected());
			}
			else {
				return _toMessage(eyeOne32_isConnected());
			}
		}
		/// <summary>
		/// Returns the library status as a name, such as "eNoError" for 0.
		/// </summary>
		public string SetOption(string key, string value) {
			if (IntPtr.Size == 8) {
				return _toMessage(eyeOne64_SetOption(key, value));
			}
			else {
				return _toMessage(eyeOne32_SetOption(key, value));
			}
		}
		/// <summary>
		/// Reads an option as an ANSI string from the pointer the library returns. An
		/// ArgumentException is logged and turned into an empty string.
		/// </summary>
		string getOption(string option) {
			try {
				IntPtr ptr;
				if (IntPtr.Size == 8) {
					ptr = eyeOne64_GetOption(option);
				}
				else {
					ptr = eyeOne32_GetOption(option);
				}
				// PtrToStringAnsi returns null for a null pointer, so callers can receive null as
				// well as "".
				return Marshal.PtrToStringAnsi(ptr);
			}
			catch (ArgumentException ae) {
				Console.WriteLine(ae);
				return "";
			}
		}
		public override bool Reset(){
			return true;
		}
	}
}
