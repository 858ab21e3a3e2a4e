/*
 * Talks to a USB meter through the native XdsIII library by sending text commands and reading text
 * replies into a StringBuilder. Connect must run first: it creates the native handle, and every
 * other call passes that handle, with 0 meaning no connection. SendAndReceive is the only path to
 * the device; the calibration, compensation, measurement and query methods each pick a command
 * string and a buffer size and pass them through it. On a failed call the last library error is
 * copied into errorId and errorSubclass, and the finalizer disconnects any handle still open.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Runtime.InteropServices;
using System.Text;
using WelnoNix.ColorScience.ColorSpace;

namespace WelnoNix.Hardware.Meters.xRite.Dpt94Code {
	[Serializable]
	public class Dpt94Integration {
		[DllImport("XdsIII.dll", EntryPoint = "CreateUSBConnection", SetLastError = true)]
		static extern Int64 colorEye_CreateUSBConnection(
			uint deviceId,
			[MarshalAs(UnmanagedType.BStr)]string serialNum,
			uint protocolId);
		[DllImport("XdsIII.dll", EntryPoint = "Connect", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.I1)]
		static extern Boolean colorEye_Connect(Int64 devHndl);
		[DllImport("XdsIII.dll", EntryPoint = "GetLastXdsError", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.I1)]
		static extern Boolean colorEye_GetLastXdsError(Int64 devHndl, [MarshalAs(UnmanagedType.U4)]ref UInt32 pulId,
			[MarshalAs(UnmanagedType.U4)]ref UInt32 pulSubClass);
		[DllImport("XdsIII.dll", EntryPoint = "Disconnect", SetLastError = true)]
		static extern Int32 colorEye_Disconnect(Int64 devHndl);
		[DllImport("XdsIII.dll", EntryPoint = "DestroyConnection", SetLastError = true)]
		static extern Int32 colorEye_DestroyConnection(Int64 devHndl);
		[DllImport("XdsIII.dll", EntryPoint = "SendAndReceive", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.I1)]
		static extern Boolean colorEye_SendAndReceive(Int64 devHndl,
			[MarshalAs(UnmanagedType.LPStr)]string sendBuffer,
			uint sendBufferLen,
			Byte deviceId,
			Int32 cmdDataMode,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder rcvBuffer,
			uint rcvBufferLen,
			uint timeout,
			[MarshalAs(UnmanagedType.U4)]ref UInt32 numBytesRcved,
			[MarshalAs(UnmanagedType.U4)]ref UInt32 statusCode);
		/// <summary>
		/// These sizes are public static and writable, so a change here affects every instance and
		/// every later buffer allocation.
		/// </summary>
		public static Int32 kSmallReadBufferSize = 512;
		public static Int32 kReadBufferSize = 2048;
		/// <summary>
		/// Passed as the timeout argument of every native SendAndReceive call.
		/// </summary>
		public uint inReadTimeout = 9000;
		/// <summary>
		/// Native connection handle. A value of 0 means not connected, and IsConnected tests only
		/// for that.
		/// </summary>
		Int64 handle;
		UInt32 deviceId;
		UInt32 errorId;
		UInt32 errorSubclass;
		UInt32 mDeviceStatus;
		string kCompensationNoneCmd = "0016cf";
		string kCompensationCRTCmd = "0116cf";
		string kCompensationLCDCmd = "0216cf";

		string kCompensationAmbientCmd = "0a16cf";
		string kCalibrateCmd = "CO";
		string kClearErrorsCmd = "CE";
		string kDefinePrecisionCmd = "010acf";
		string kReadMonitorCmd = "0301rm";
		public Dpt94Integration(UInt32 id) {
			handle = 0;
			this.deviceId = id;
			errorId = 0;
			errorSubclass = 0;
		}
		~Dpt94Integration() {
			Disconnect();
		}
		public Boolean IsConnected() {
			if (handle != 0)
				return true;
			return false;
		}
		/// <summary>
		/// Creates the USB connection with an empty serial-number string, then tries Connect up to
		/// twice before giving up. On failure any created handle is destroyed and the field is
		/// reset to 0, so a failed Connect leaves the object not connected.
		/// </summary>
		public Boolean Connect() {
			Boolean returnValue = false;
			this.handle = colorEye_CreateUSBConnection(this.deviceId, "", 1);
			if (this.handle != 0) {
				returnValue = colorEye_Connect(this.handle);
				if (!returnValue) {
					returnValue = colorEye_Connect(this.handle);
				}
			}
			if (!returnValue) {
				if (this.handle != 0)
					colorEye_DestroyConnection(this.handle);
				this.handle = 0;
				CheckErrorInfo();
			}
			return returnValue;
		}
		public Boolean CheckErrorInfo() {
			return colorEye_GetLastXdsError(this.handle, ref errorId, ref errorSubclass);
		}
		/// <summary>
		/// Does nothing when the handle is 0, so a second call, including one from the finalizer
		/// after an explicit call, has no further effect.
		/// </summary>
		public void Disconnect() {
			if (handle != 0) {
				colorEye_Disconnect(handle);
				colorEye_DestroyConnection(handle);
				handle = 0;
			}
		}
		/// <summary>
		/// Clears the stored error fields first, so after a successful call they read 0 rather than
		/// a value left by an earlier failure. inBufferSize is the length the library may write,
		/// and callers pass less than the StringBuilder capacity. mDeviceStatus is overwritten on
		/// each call.
		/// </summary>
		public Boolean SendAndReceive(string inCommand, StringBuilder outBuffer, int inBufferSize, ref uint outBytesReceived) {
			errorId = 0; errorSubclass = 0;
			Boolean returnValue = false;
			byte bId = 1;
			returnValue = colorEye_SendAndReceive(this.handle, inCommand, (uint)inCommand.Length, 0, bId,
				outBuffer, (uint)inBufferSize, inReadTimeout, ref outBytesReceived, ref mDeviceStatus);
			if (!returnValue) {
				CheckErrorInfo();
			}
			return returnValue;
		}
		/// <summary>
		/// An unlisted compensation type sends nothing and returns false. After a compensation
		/// command succeeds, a clear-errors command follows on the same buffer, and its own result
		/// does not change the return value.
		/// </summary>
		public Boolean SetMonitorType(Dpt94CompensationType inCompensationType) {
			Boolean returnValue = false;
			StringBuilder responseBuffer = new StringBuilder(kSmallReadBufferSize);
			uint bytesReceived = 0;
			switch (inCompensationType) {
				case Dpt94CompensationType.eCompensationNone:
					returnValue = SendAndReceive(kCompensationNoneCmd, responseBuffer, kSmallReadBufferSize - 1, ref bytesReceived);
					break;
				case Dpt94CompensationType.eCompensationCRT:
					returnValue = SendAndReceive(kCompensationCRTCmd, responseBuffer, kSmallReadBufferSize - 1, ref bytesReceived);
					break;
				case Dpt94CompensationType.eCompensationLCD:
					returnValue = SendAndReceive(kCompensationLCDCmd, responseBuffer, kSmallReadBufferSize - 1, ref bytesReceived);
					break;
				case Dpt94CompensationType.eCompensationAmbient:
					returnValue = SendAndReceive(kCompensationAmbientCmd, responseBuffer, kSmallReadBufferSize - 1, ref bytesReceived);
					break;
			}
			if (returnValue) {
				SendAndReceive(kClearErrorsCmd, responseBuffer, kSmallReadBufferSize - 1, ref bytesReceived);
			}
			return returnValue;
		}
		public Boolean Calibrate() {
			Boolean returnValue = false;
			StringBuilder responseBuffer = new StringBuilder(kReadBufferSize);
			uint bytesReceived = 0;
			// The && stops at the first failure, so the precision command is sent only after
			// calibration succeeded.
			if (SendAndReceive(kCalibrateCmd, responseBuffer, kReadBufferSize - 1, ref bytesReceived)
				&& SendAndReceive(kDefinePrecisionCmd, responseBuffer, kReadBufferSize - 1, ref bytesReceived)) {
				returnValue = true;
			}
			return returnValue;
		}
		public Boolean MeasureYxy(ref xyY data) {
			Boolean returnValue = false;
			uint pBytesReceived = 0;
			StringBuilder responseBuffer = new StringBuilder(kSmallReadBufferSize);
			// data is assigned only on success, so on a failed send the caller's value is left
			// unchanged. A reply missing any expected marker makes ParseData throw rather than
			// return false.
			if (SendAndReceive(kReadMonitorCmd, responseBuffer, kSmallReadBufferSize - 2, ref pBytesReceived)) {
				returnValue = true;
				data = ParseData(responseBuffer);
			}
			return returnValue;
		}
		/// <summary>
		/// Expects a reply with "Y", then "x", then "y", each followed by its value. y is cut to 6
		/// characters, and the numbers are parsed with the invariant culture, as the meter sends them.
		/// </summary>
		xyY ParseData(StringBuilder responseBuffer){
			int valY = responseBuffer.ToString().IndexOf("Y");
			int valX = responseBuffer.ToString().IndexOf("x");
			int valy = responseBuffer.ToString().IndexOf("y");
			string strY = responseBuffer.ToString().Substring(valY + 1, valX - 1).Trim();
			string strx = responseBuffer.ToString().Substring(valX + 1, valy - valX - 1).Trim();
			string stry = responseBuffer.ToString().Substring(valy + 1, responseBuffer.ToString().Length - valy - 2).Trim();
			stry = stry.Substring(0, 6);
			// The xyY constructor takes x, then y, then Y, which is not the order in which the
			// values appear in the reply.
			xyY xyy = new xyY(Convert.ToDouble(strx, CultureInfo.InvariantCulture), Convert.ToDouble(stry, CultureInfo.InvariantCulture), Convert.ToDouble(strY, CultureInfo.InvariantCulture));
			return xyy;
		}
		public string GetSerialNumber() {
			StringBuilder outBuffer = new StringBuilder(kSmallReadBufferSize);
			uint bytesReceived = 0;
			// The success flag is not checked. If the send fails and the buffer stays empty, the
			// method returns an empty string.
			SendAndReceive("SN", outBuffer, kSmallReadBufferSize-1, ref bytesReceived);
			// Drops the final character of the buffer, if any, then trims at the first line break.
			string serialNumber = outBuffer.ToString(0, Math.Max(outBuffer.Length-1, 0));
			if(serialNumber.Contains("\r\n")){
				serialNumber = serialNumber.Substring(0, serialNumber.IndexOf("\r\n"));
			}
			else if (serialNumber.Contains("\r")) {
				serialNumber = serialNumber.Substring(0, serialNumber.IndexOf("\r"));
			}
			return serialNumber;
		}
		public string GetVersion() {
			StringBuilder outBuffer = new StringBuilder(kSmallReadBufferSize);
			uint bytesReceived = 0;
			SendAndReceive("SV", outBuffer, kSmallReadBufferSize-1, ref bytesReceived);
			// The buffer is returned unmodified, including any line terminator the device sends.
			return outBuffer.ToString();
		}
	}
}
