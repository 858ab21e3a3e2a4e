/*
 * Adapts the Spot methods of HubbleIntegration to the MeterBase interface. Initialize must run
 * first and calls them in the order initialize, get handle, open. Calibration measures dark
 * current, and a measurement is read into an xyY and then corrected from the licence.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Controls;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Hardware.Meters.xRite.HubbleCode;
using WelnoNix.Licensing;
using WelnoNix.Licensing.ColorCorrection;
using System.Windows.Media;

namespace WelnoNix.Hardware.Meters.xRite {
	[Serializable]
	public class Hubble : MeterBase {
		HubbleCode.HubbleIntegration integration;
		public Hubble(LicensedMeter lic) : base(lic) {
			integration = new HubbleIntegration();
			darkReadingInterval = 600000; // 10 minute dark reading interval
			darkReadingSupported = true;
			darkReadingText = "Please take a dark reading";
		}
		public override Mode CorrectionMode {
			get {
				return correctionMode;
			}
			// Only stores the mode; no case sends anything to the device. TriggerMeasurement later
			// uses the mode to pick corrections.
			set {
				correctionMode = value;
				switch (value) {
					case Mode.AmbientLit: {
						break;
					}
					case Mode.CRT: {
						break;
					}
					case Mode.DLP: {
						break;
					}
					case Mode.LCD: {
						break;
					}
					case Mode.PDP: {
						break;
					}
					case Mode.PJ: {
						break;
					}
					case Mode.TAMP: {
						break;
					}
					case Mode.TPS: {
						break;
					}
					case Mode.xvYCC: {
						break;
					}
				}
				return;
			}
		}
		public override void Initialize(){
			integration.SpotInitialize();
			integration.SpotGetDeviceHandle();
			integration.SpotDeviceOpen();
		}
		public override MeterType GetMeterType() {
			return MeterType.Hubble;
		}
		public override string Calibrate() {
			lastCalibrated = System.DateTime.Now;
			return integration.SpotMeasureDarkCurrent().ToString();
		}
		public override xyY TriggerMeasurement(MeasurementType mType, WelnoNix.ColorScience.ColorLib color) {
			xyY col = new xyY(0, 0, 0);
			// The value SpotMeasureYxy returns is not checked here, and col starts as all zeros.
			integration.SpotMeasureYxy(ref col);
			col.Color = color;
			// Offsets are added only for Expert licences that hold a correction set for the
			// current mode.
			if (meterLicense.Level == SoftwareLevel.Expert && meterLicense.Corrections.Contains(correctionMode)) {
				col.XValueRaw += meterLicense.Corrections[correctionMode].Corrections[color].XCorrection;
				col.yValueRaw += meterLicense.Corrections[correctionMode].Corrections[color].YCorrection;
				col.YyValueRaw += meterLicense.Corrections[correctionMode].Corrections[color].YyCorrection;
			}
			return col;
		}
		public override string GetSerialNumber() {
			return integration.SpotGetSerialNumber().ToString();
		}
		public override string GetVersion() {
			return integration.SpotGetToolkitVersion();
		}
		public override bool IsConnected() {
			// Connected means that at least one device is reported, not that this object has
			// opened it.
			if (integration.SpotGetNumberOfDevices() > 0)
				return true;
			else
				return false;
		}
		public override bool Reset() {
			return true;
		}
		public override void Disconnect() {
		}
	}
}
