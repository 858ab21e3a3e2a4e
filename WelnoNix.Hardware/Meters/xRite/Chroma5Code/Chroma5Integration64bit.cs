/*
 * Wraps a native colorimeter library through platform invoke and keeps a connected flag beside it.
 * Each native status integer is cast to ChromaEnum by _toMessage, and Connect sets the flag true
 * only for status 0. Readers turn failure into fixed values: -1 for times and frequencies, and an
 * all-zero xyY for measurements. The finalizer calls Disconnect, so the close call also runs for
 * an object that never connected.
 */
using System;
using System.Runtime.InteropServices;

namespace WelnoNix.Hardware.Meters.xRite.Chroma5Code
{
	[Serializable()]
	public class Chroma5Integration64bit
	{
		private bool isConnected;

		/// <summary>
		/// Sequential layout keeps the fields in declared order to match the native Yxy record; z
		/// is received but not used by Measure.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct chroma_Yxy
		{
			public double Y;
			public double x;
			public double y;
			public double z;

		}

		[DllImport("SipCal64.dll", EntryPoint = "sipOpenUSBChroma", SetLastError = true)]
		private static extern int chroma_sipOpenUSBChroma([MarshalAs(UnmanagedType.LPStr)] string version, [MarshalAs(UnmanagedType.LPStr)] string pwd);

		[DllImport("SipCal64.dll", EntryPoint = "sipOpenUSBChromaPW", SetLastError = true)]
		private static extern int chroma_sipOpenUSBChromaPW([MarshalAs(UnmanagedType.LPStr)] string version, [MarshalAs(UnmanagedType.LPStr)] string pwd);

		[DllImport("SipCal64.dll", EntryPoint = "sipCloseCalibrator", SetLastError = true)]
		private static extern int chroma_sipCloseCalibrator();

		[DllImport("SipCal64.dll", EntryPoint = "sipGetCalibratorSerialNumber", SetLastError = true)]
		private static extern int chroma_sipGetCalibratorSerialNumber();

		[DllImport("SipCal64.dll", EntryPoint = "sipGetLCDTargetTime", SetLastError = true)]
		private static extern int chroma_sipGetLCDTargetTime([MarshalAs(UnmanagedType.R8)] ref double dSeconds);

		[DllImport("SipCal64.dll", EntryPoint = "sipSetLCDTargetTime", SetLastError = true)]
		private static extern int chroma_sipSetLCDTargetTime(double dSeconds);

		[DllImport("SipCal64.dll", EntryPoint = "sipGetIntegrationTime", SetLastError = true)]
		private static extern int chroma_sipGetIntegrationTime([MarshalAs(UnmanagedType.R8)] ref double dSeconds);

		[DllImport("SipCal64.dll", EntryPoint = "sipSetIntegrationTime", SetLastError = true)]
		private static extern int chroma_sipSetIntegrationTime(double dSeconds);

		[DllImport("SipCal64.dll", EntryPoint = "sipMeasMonFreqAndSetIntTime", SetLastError = true)]
		private static extern int chroma_sipMeasMonFreqAndSetIntTime(ushort usNumFields, [MarshalAs(UnmanagedType.R8)] ref double dMonFreq);

		[DllImport("SipCal64.dll", EntryPoint = "sipMeasureMonitorFrequency", SetLastError = true)]
		private static extern int chroma_sipMeasureMonitorFrequency([MarshalAs(UnmanagedType.R8)] ref double dMonFreq);

		[DllImport("SipCal64.dll", EntryPoint = "sipG5Measure", SetLastError = true)]
		private static extern int chroma_sipG5Measure(ushort Units, ushort meastype, ref chroma_Yxy YxyData);

		[DllImport("SipCal64.dll", EntryPoint = "sipGetToolkitRev", SetLastError = true)]
		private static extern int chroma_sipGetToolkitRev([MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder szToolkitRev);

		public Chroma5Integration64bit()
		{
			this.isConnected = false;
		}

		~Chroma5Integration64bit()
		{
			this.Disconnect();
		}

		public bool IsConnected()
		{
			return this.isConnected;
		}

		/// <summary>
		/// An empty password selects the plain open call; any other value, null included, takes the
		/// password call.
		/// </summary>
		public ChromaEnum Connect(string password)
		{
			string revision = "";
			int value;
			if (password == "")
			{
				value = chroma_sipOpenUSBChroma(revision, "");
			}
			else
			{
				value = chroma_sipOpenUSBChromaPW(revision, password);
			}
			if (value == 0)
			{
				this.isConnected = true;
			}
			else
			{
				this.isConnected = false;
			}
			return this._toMessage(value);
		}

		/// <summary>
		/// isConnected is cleared once the native close returns, whatever its status.
		/// </summary>
		public ChromaEnum Disconnect()
		{
			// A failure from the native call, such as a missing library, is turned into FAILURE so
			// that Disconnect, and through it the finalizer, does not throw.
			try
			{
				int value = chroma_sipCloseCalibrator();
				this.isConnected = false;
				return this._toMessage(value);
			}
			catch
			{
				return ChromaEnum.FAILURE;
			}
		}

		/// <summary>
		/// Returns the native result directly, with no status check.
		/// </summary>
		public int GetSerialNumber()
		{
			return chroma_sipGetCalibratorSerialNumber();
		}

		/// <summary>
		/// The enum values are passed as unsigned 16-bit codes, so a value outside 0 to 65535 makes
		/// Convert throw. On any status other than CR_SUCCESS the result is all zero; otherwise the
		/// native Y, x, y are placed in xyY's x, y, Y order.
		/// </summary>
		public WelnoNix.ColorScience.ColorSpace.xyY Measure(LuminanceUnitEnum luminance, MeasureTypesEnum type)
		{
			chroma_Yxy chromaXyz = new chroma_Yxy();
			ChromaEnum ret = this._toMessage(chroma_sipG5Measure(Convert.ToUInt16(luminance), Convert.ToUInt16(type), ref chromaXyz));
			if (ret == ChromaEnum.CR_SUCCESS)
			{
				return new WelnoNix.ColorScience.ColorSpace.xyY(chromaXyz.x, chromaXyz.y, chromaXyz.Y);
			}
			return new WelnoNix.ColorScience.ColorSpace.xyY(0, 0, 0);
		}

		public double GetLCDTargetTime()
		{
			double seconds = 0;
			ChromaEnum ret = this._toMessage(chroma_sipGetLCDTargetTime(ref seconds));
			if (ret == ChromaEnum.CR_SUCCESS)
			{
				return seconds;
			}
			return -1;
		}

		/// <summary>
		/// seconds is converted to double for the native call, so only whole seconds can be set.
		/// </summary>
		public ChromaEnum SetLCDTargetTime(long seconds)
		{
			return this._toMessage(chroma_sipSetLCDTargetTime(seconds));
		}

		/// <summary>
		/// Calls MeasMonFreqAndSetIntTime over 100 fields first and discards its result, so each
		/// read of the time also runs that native routine.
		/// </summary>
		public double GetIntegrationTime()
		{
			double seconds = 0;
			MeasMonFreqAndSetIntTime(100);
			ChromaEnum ret = this._toMessage(chroma_sipGetIntegrationTime(ref seconds));
			if (ret == ChromaEnum.CR_SUCCESS)
			{
				return seconds;
			}
			return -1;
		}

		/// <summary>
		/// frequency starts at 60 and is passed by reference; on success the value left by the
		/// native call is returned, otherwise -1.
		/// </summary>
		public double MeasMonFreqAndSetIntTime(ushort usNumFields)
		{
			double frequency = 60;
			int ret = chroma_sipMeasMonFreqAndSetIntTime( usNumFields, ref frequency);
			if (this._toMessage(ret) == ChromaEnum.CR_SUCCESS)
			{
				return frequency;
			}
			return -1;
		}

		public double MeasureMonitorFrequency()
		{
			double frequency = 0;
			ChromaEnum ret = this._toMessage(chroma_sipMeasureMonitorFrequency(ref frequency));
			if (ret == ChromaEnum.CR_SUCCESS)
			{
				return frequency;
			}
			return -1.0;
		}

		/// <summary>
		/// As with SetLCDTargetTime, only whole seconds reach the native call.
		/// </summary>
		public ChromaEnum SetIntegrationTime(long seconds)
		{
			return this._toMessage(chroma_sipSetIntegrationTime(seconds));
		}

		/// <summary>
		/// A plain cast, so a code with no named ChromaEnum member comes back as its number.
		/// </summary>
		private ChromaEnum _toMessage(int key)
		{
			return (ChromaEnum)key;
		}


		/// <summary>
		/// The status returned by the native call is ignored.
		/// </summary>
		public string GetToolkitRev()
		{
			// A StringBuilder with room for the native text, which is copied back into it.
			System.Text.StringBuilder psz = new System.Text.StringBuilder(256);
			chroma_sipGetToolkitRev(psz);
			return psz.ToString();
		}
	}
}
