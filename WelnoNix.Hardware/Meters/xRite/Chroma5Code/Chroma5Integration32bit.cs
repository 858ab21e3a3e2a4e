/*
 * Wraps a native calibrator library through platform invoke for a 32-bit process, turning each
 * native integer result into a ChromaEnum by a plain cast. Connect opens the USB device, with or
 * without a password, and sets the flag that IsConnected reports; Disconnect clears it. Measure,
 * the time getters and the frequency helpers each call one native function and fall back to a zero
 * color or -1 when the result is not S_OK. GetIntegrationTime first runs a frequency measurement
 * that sets the integration time, then reads it back. The finalizer calls Disconnect, so a
 * collected instance also calls the native close.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace WelnoNix.Hardware.Meters.xRite.Chroma5Code
{
	 [Serializable]
	 public class Chroma5Integration32bit
	{
			/// <summary>
			/// Set only from Connect's result and by Disconnect; the device itself is never queried
			/// for it.
			/// </summary>
			private bool isConnected;

			public Chroma5Integration32bit()
			{
				isConnected = false;
			}

			/// <summary>
			/// Runs on collection even if Connect was never called; Disconnect's catch turns any
			/// exception from the native call into FAILURE instead of letting it escape.
			/// </summary>
			~Chroma5Integration32bit()
			{
				Disconnect();
			}

			[DllImport("SipCal.dll", EntryPoint = "sipOpenUSBChroma", SetLastError = true)]
			static extern int chroma_sipOpenUSBChroma([MarshalAs(UnmanagedType.LPStr)]string version, [MarshalAs(UnmanagedType.LPStr)] string pwd);

			[DllImport("SipCal.dll", EntryPoint = "sipOpenUSBChromaPW", SetLastError = true)]
			static extern int chroma_sipOpenUSBChromaPW([MarshalAs(UnmanagedType.LPStr)]string version, [MarshalAs(UnmanagedType.LPStr)]string pwd);

			[DllImport("SipCal.dll", EntryPoint = "sipCloseCalibrator", SetLastError = true)]
			static extern int chroma_sipCloseCalibrator();

			[DllImport("SipCal.dll", EntryPoint = "sipGetCalibratorSerialNumber", SetLastError = true)]
			static extern int chroma_sipGetCalibratorSerialNumber();

			[DllImport("SipCal.dll", EntryPoint = "sipGetLCDTargetTime", SetLastError = true)]
			static extern int chroma_sipGetLCDTargetTime([MarshalAs(UnmanagedType.R8)]ref double dSeconds);

			[DllImport("SipCal.dll", EntryPoint = "sipSetLCDTargetTime", SetLastError = true)]
			static extern int chroma_sipSetLCDTargetTime(double dSeconds);
      
			[DllImport("SipCal.dll", EntryPoint = "sipGetIntegrationTime", SetLastError = true)]
			static extern int chroma_sipGetIntegrationTime([MarshalAs(UnmanagedType.R8)]ref double dSeconds);

			[DllImport("SipCal.dll", EntryPoint = "sipSetIntegrationTime", SetLastError = true)]
			static extern int chroma_sipSetIntegrationTime(double dSeconds);

			[DllImport("SipCal.dll", EntryPoint = "sipMeasMonFreqAndSetIntTime", SetLastError = true)]
			static extern int chroma_sipMeasMonFreqAndSetIntTime(UInt16  usNumFields, [MarshalAs(UnmanagedType.R8)]ref double dMonFreq);

			[DllImport("SipCal.dll", EntryPoint = "sipMeasureMonitorFrequency", SetLastError = true)]
			static extern int chroma_sipMeasureMonitorFrequency([MarshalAs(UnmanagedType.R8)] ref  double dMonFreq);

			[DllImport("SipCal.dll", EntryPoint = "sipG5Measure", SetLastError = true)]
			static extern int chroma_sipG5Measure(UInt16  Units, UInt16 meastype, ref chroma_Yxy YxyData);

            [DllImport("SipCal.dll", EntryPoint = "sipGetToolkitRev", SetLastError = true)]
            static extern int chroma_sipGetToolkitRev([MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder szToolkitRev);

			/// <summary>
			/// Field order is part of the native contract: C# structs lay fields out sequentially
			/// by default, and the native call fills this one in place by reference.
			/// </summary>
			struct chroma_Yxy
			{
				   public double Y;		//* Output argument
				   public double x;		//* Output argument
				   public double y;			// Output argument
				   public double z;				// Output argument
			};

			public bool IsConnected()
			{
				return isConnected;
			}

			public ChromaEnum Connect(string password)
			{
                string version = "";
				int ret;
				// An empty password selects the plain open call and any other string selects the
				// password variant; both receive an empty version string.
				if (password == "")
				{
					ret = chroma_sipOpenUSBChroma(version, "");
				}
				else
					ret = chroma_sipOpenUSBChromaPW(version, password);

				// Any code other than S_OK, including values with no enum member, leaves the
				// wrapper marked disconnected.
				if (ret == (int)ChromaEnum.S_OK)
					isConnected = true;
				else
					isConnected = false;


				return _toMessage(ret);
			}

			public ChromaEnum Disconnect()
			{
                try
                {
                    int ret = chroma_sipCloseCalibrator();
                    // Cleared whatever the close call returned; if the call throws, the flag keeps
                    // its old value.
                    isConnected = false;
                    return _toMessage(ret);
                }
                catch
                {
                    return ChromaEnum.FAILURE;
                }
			}

			public int GetSerialNumber()
			{
				return chroma_sipGetCalibratorSerialNumber();
			}

			public WelnoNix.ColorScience.ColorSpace.xyY Measure(LuminanceUnitEnum luminance, MeasureTypesEnum type)
			{
				chroma_Yxy values = new chroma_Yxy();

				// Convert.ToUInt16 throws when an enum value lies outside 0 to 65535.
				if (_toMessage(chroma_sipG5Measure(Convert.ToUInt16(luminance), Convert.ToUInt16(type), ref values)) == ChromaEnum.S_OK)
				{
                    // The xyY constructor takes x, y, then luminance Y, so the struct's fields are
                    // reordered here; z is not used.
                    WelnoNix.ColorScience.ColorSpace.xyY XYZ = new WelnoNix.ColorScience.ColorSpace.xyY(values.x, values.y, values.Y);
					return XYZ;
				}
                // A failed measurement and a reading of zero return the same value to callers.
                return new WelnoNix.ColorScience.ColorSpace.xyY(0, 0, 0);
			}

			public double GetLCDTargetTime()
			{
				double val = 0;
				if (_toMessage(chroma_sipGetLCDTargetTime(ref val)) == ChromaEnum.S_OK)
					return val;
				else
					return -1;
			}

			public ChromaEnum SetLCDTargetTime(long seconds)
			{
				// The long is widened to double for the native call, so only whole seconds can be
				// set.
				return _toMessage(chroma_sipSetLCDTargetTime(seconds));
			}

			public double GetIntegrationTime()
			{
				double val = 0;
				// Measures over 100 fields so the library sets the integration time; its result is
				// discarded, and a failure there does not stop the read below.
				MeasMonFreqAndSetIntTime(100);
				if (_toMessage(chroma_sipGetIntegrationTime(ref val)) ==ChromaEnum.S_OK)
					return val;
				else
					return -1;
			}


			public double MeasMonFreqAndSetIntTime(UInt16 usNumFields)
			{
				// 60 is the starting value of the by-ref frequency argument; on success the value
				// after the call is returned, otherwise -1.
				double value = 60;
				int ret = chroma_sipMeasMonFreqAndSetIntTime(usNumFields, ref value);

				if (_toMessage(ret) == ChromaEnum.S_OK)
					return value;
				else
					return -1;
			}

			public double MeasureMonitorFrequency()
			{
				double value = 0;
				if (_toMessage(chroma_sipMeasureMonitorFrequency(ref value)) == ChromaEnum.S_OK)
					return value;
				else
					return -1;
			}

			public ChromaEnum SetIntegrationTime(long seconds)
			{
				return _toMessage(chroma_sipSetIntegrationTime(seconds));
			}

			private ChromaEnum _toMessage(int key)
			{
				// Codes with no matching member pass through as unnamed values, which compare
				// unequal to S_OK.
				return (ChromaEnum)key;
			}

            public string GetToolkitRev()
            {
                // A StringBuilder with room for the native text, which is copied back into it.
                System.Text.StringBuilder s = new System.Text.StringBuilder(256);
                // The native return code is ignored, so a failed call returns whatever the buffer
                // holds, empty here.
                chroma_sipGetToolkitRev(s);
                return s.ToString();
            }
	}
}
