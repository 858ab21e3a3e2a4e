/*
 * Wraps a native spot-meter library through platform invoke around a single device handle. The
 * handle starts as zero, and SpotGetDeviceHandle fills it for device index 0. SpotDeviceOpen, the
 * measurement calls and SpotGetSerialNumber all pass whatever handle is stored. Native status
 * integers are cast to HubbleErros by _toMessage. SpotDeviceClose sets the handle back to zero,
 * and the finalizer closes the device only while the handle is non-zero.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using WelnoNix.ColorScience.ColorSpace;

using WelnoNix.Licensing;

namespace WelnoNix.Hardware.Meters.xRite.HubbleCode
{
	[Serializable()]
	public class HubbleIntegration
	{
		private IntPtr handle;

		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotInitialize", SetLastError = true)]
		private static extern int hubble_gmbSpotInitialize();


		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotDestroy", SetLastError = true)]
		private static extern int hubble_gmbSpotDestroy();

		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotGetNumberOfDevices", SetLastError = true)]
		private static extern uint hubble_gmbSpotGetNumberOfDevices();

		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotGetToolkitVersion", SetLastError = true)]
		private static extern IntPtr hubble_gmbSpotGetToolkitVersion([MarshalAs(UnmanagedType.LPStr)] string version); 

		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotGetDeviceHandle", SetLastError = true)]
		private static extern int hubble_gmbSpotGetDeviceHandle([MarshalAs(UnmanagedType.U4)]uint whichDevice, ref IntPtr devHndl); 

		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotDeviceOpen", SetLastError = true)]
		private static extern int hubble_gmbSpotDeviceOpen(IntPtr devHndl); 

		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotDeviceClose", SetLastError = true)]
		private static extern int hubble_gmbSpotDeviceClose(IntPtr devHndl);

		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotGetSerialNumber", SetLastError = true)]
		private static extern int hubble_gmbSpotGetSerialNumber(IntPtr devHndl, [MarshalAs(UnmanagedType.U8)] ref long ulSerialNum);



		/// <summary>
		/// The record structs use sequential layout so their doubles line up with the native
		/// records in declared order.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct hubble_gmbSpotXYZ_t
		{
			public double X;
			public double Y;
			public double Z;

		}
		
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct hubble_gmbSpotRGB_t
		{
			public double R;
			public double G;
			public double B;
		}
		
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct hubble_gmbSpotYxy_t
		{
			public double Y;
			public double x;
			public double y;
			public double z;
		}

		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotGetLastMeasurementData", SetLastError = true)]
		private static extern int hubble_gmbSpotGetLastMeasurementData(IntPtr devHndl, ref hubble_gmbSpotXYZ_t spotXYZ, ref hubble_gmbSpotRGB_t spotRGB);

		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotMeasureDarkCurrent", SetLastError = true)]
		private static extern int hubble_gmbSpotMeasureDarkCurrent(IntPtr devHndl);
		[DllImport("SpotMeterSDK.dll", EntryPoint = "gmbSpotMeasureYxy", SetLastError = true)]
		private static extern int hubble_gmbSpotMeasureYxy(IntPtr devHndl, ref hubble_gmbSpotYxy_t dYxyMeas);

		public HubbleIntegration()
		{
			// Sets the handle to zero through unmanaged memory, which is released at once.
			IntPtr ptr = Marshal.AllocHGlobal(IntPtr.Size);
			Marshal.WriteIntPtr(ptr, IntPtr.Zero);
			handle = Marshal.ReadIntPtr(ptr);
			Marshal.FreeHGlobal(ptr);

		}

		/// <summary>
		/// Only the device is closed here; SpotDestroy is not called.
		/// </summary>
		~HubbleIntegration()
		{
			if (handle != IntPtr.Zero)
			{
				hubble_gmbSpotDeviceClose(handle);
			}

		}


		/// <summary>
		/// A plain cast, so a code with no named HubbleErros member comes back as its number.
		/// </summary>
		private HubbleErros _toMessage(int key)
		{
			return (HubbleErros)key;
		}

		public HubbleErros SpotInitialize()
		{
			return _toMessage(hubble_gmbSpotInitialize());
		}


		public HubbleErros SpotDestroy()
		{
			return _toMessage(hubble_gmbSpotDestroy());
		}

		public uint SpotGetNumberOfDevices()
		{
			return hubble_gmbSpotGetNumberOfDevices();
		}

		public string SpotGetToolkitVersion()
		{
			// The 100-character buffer is sent as input; the version comes back as the native
			// return value, which the library keeps, so it is copied and not freed here.
			string version = new string('a', 100);
			return Marshal.PtrToStringAnsi(hubble_gmbSpotGetToolkitVersion(version));

		}

		/// <summary>
		/// Asks for device index 0 whatever SpotGetNumberOfDevices reports, and stores the result
		/// in handle for the calls that follow.
		/// </summary>
		public HubbleErros SpotGetDeviceHandle()
		{
			return _toMessage(hubble_gmbSpotGetDeviceHandle(0, ref handle));
		}

		public HubbleErros SpotDeviceOpen()
		{
			return _toMessage(hubble_gmbSpotDeviceOpen(handle));
		}

		/// <summary>
		/// Forgets the handle once closed, so the finalizer does not close the device again.
		/// </summary>
		public HubbleErros SpotDeviceClose()
		{
			HubbleErros result = _toMessage(hubble_gmbSpotDeviceClose(handle));
			handle = IntPtr.Zero;
			return result;
		}


		/// <summary>
		/// The status is ignored; if the native call writes nothing, the result is 0.
		/// </summary>
		public long SpotGetSerialNumber()
		{
			long sn = 0;
			hubble_gmbSpotGetSerialNumber(handle, ref sn);
			return sn;
		}


		public HubbleErros SpotMeasureDarkCurrent()
		{
			return _toMessage(hubble_gmbSpotMeasureDarkCurrent(handle));
		}

		/// <summary>
		/// The native values are copied into xyz and rgb whatever the status. On failure the caller
		/// gets what the call left in the records, which is zeros if it left them untouched.
		/// </summary>
		public HubbleErros SpotGetLastMeasurementData(ref WelnoNix.ColorScience.ColorSpace.XYZ xyz, ref RGB rgb)
		{
			hubble_gmbSpotXYZ_t spotXYZ = new hubble_gmbSpotXYZ_t();
			hubble_gmbSpotRGB_t spotRGB = new hubble_gmbSpotRGB_t();
			HubbleErros ret = _toMessage(hubble_gmbSpotGetLastMeasurementData(handle, ref spotXYZ, ref spotRGB));
			xyz.X = spotXYZ.X;
			xyz.Y = spotXYZ.Y;
			xyz.Z = spotXYZ.Z;
			rgb.R = spotRGB.R;
			rgb.G = spotRGB.G;
			rgb.B = spotRGB.B;
			
			return ret;
		}


		/// <summary>
		/// As with SpotGetLastMeasurementData, values are copied even on failure; x, y and Y go
		/// into the raw fields and z is not used.
		/// </summary>
		public HubbleErros SpotMeasureYxy(ref xyY xyy)
		{
			hubble_gmbSpotYxy_t yxy = new hubble_gmbSpotYxy_t();
			HubbleErros ret = _toMessage(hubble_gmbSpotMeasureYxy(handle, ref yxy));
			xyy.XValueRaw = yxy.x;
			xyy.yValueRaw = yxy.y;
			xyy.YyValueRaw = yxy.Y;
			return ret;
		}

	}


}
