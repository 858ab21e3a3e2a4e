using System;
using WelnoNix.ColorScience;
using WelnoNix.Licensing;
using WelnoNix.Licensing.ColorCorrection;
using WelnoNix.Hardware.Meters.xRite.Chroma5Code;
using ColorLib = WelnoNix.ColorScience.ColorLib;
using xyY = WelnoNix.ColorScience.ColorSpace.xyY;

namespace WelnoNix.Hardware.Meters.xRite
{
	/// <summary>
	/// Class that encapsulates the Xrite Chroma5 meter
	/// </summary>
	[Serializable]
	public class Chroma5 : MeterBase
	{

		/// <summary>
		/// Only one of these two wrappers is created, picked by process bitness in Initialize; the
		/// other stays null.
		/// </summary>
		Chroma5Integration32bit chrm32;
		Chroma5Integration64bit chrm64;

		public MeasureTypesEnum  mTypeEnum;
		string password;

        /// <summary>
        /// Constructor
        /// </summary>
        public Chroma5(LicensedMeter lic)
            : base(lic)
        {
            // Set to the same value the CorrectionMode setter uses for most modes, so a meter used
            // before CorrectionMode is assigned still has a measure type.
            mTypeEnum = MeasureTypesEnum.MEASTYPE_LCD_SIM;
            // An empty password makes Connect use the open call without a password.
            password = "";
            darkReadingText = "This setting does not apply to this meter.";
        }
		/// <summary>
		/// Property to get or set the color correction mode of the device
		/// </summary>
		public override Mode CorrectionMode
		{
			get { return correctionMode; }
			set
			{
				correctionMode = value;
                switch (value)
				{
                    case Mode.CRT:
						{
							// CRT is the only mode that picks a different measure type; every
							// other mode, including unknown ones, uses the LCD_SIM type.
							mTypeEnum = MeasureTypesEnum.MEASTYPE_CRT_AUTODARK;
							break;
						}
                    case Mode.cLCD:
						{
							mTypeEnum = MeasureTypesEnum.MEASTYPE_LCD_SIM;
							break;
						}
                    case Mode.ffLCD:
						{
							mTypeEnum = MeasureTypesEnum.MEASTYPE_LCD_SIM;
							break;
						}
                    case Mode.Plasma:
						{
							mTypeEnum = MeasureTypesEnum.MEASTYPE_LCD_SIM;
							break;
						}
                    case Mode.CRT_Extended:
						{
							mTypeEnum = MeasureTypesEnum.MEASTYPE_LCD_SIM;
							break;
						}
                    case Mode.LCD_Extended:
						{
							mTypeEnum = MeasureTypesEnum.MEASTYPE_LCD_SIM;
							break;
						}
                    case Mode.Plasma_Extended:
						{
							mTypeEnum = MeasureTypesEnum.MEASTYPE_LCD_SIM;
							break;
						}
                    case Mode.RearProjection_Extended:
						{
							mTypeEnum = MeasureTypesEnum.MEASTYPE_LCD_SIM;
							break;
						}
                    case Mode.SimulatedXYZ:
                        {
                            mTypeEnum = MeasureTypesEnum.MEASTYPE_LCD_SIM;
                            break;
                        }
					default:
						{
							mTypeEnum = MeasureTypesEnum.MEASTYPE_LCD_SIM;
							break;
						}
				}
			}

		}
		/// <summary>
		/// Method to initialize the device
		/// </summary>
		public override void Initialize()
		{

            // IntPtr.Size is 8 in a 64-bit process, so the wrapper chosen here must match the
            // bitness of the native library loaded.
            if (IntPtr.Size == 8)
            {
                chrm64 = new Chroma5Integration64bit();
                chrm64.Connect(password);
            }
            else
            {
				chrm32 = new Chroma5Integration32bit();
				chrm32.Connect(password);
            }
		}

		/// <summary>
		/// Method to find the meter type (xrite chroma5)
		/// </summary>
		/// <returns></returns>
		public override MeterType GetMeterType()
		{
			return MeterType.chroma5;
		}

		/// <summary>
		/// Method to trigger a measurment (xRite Chroma5)
		/// </summary>
		/// <param name="mType"></param>
		/// <returns></returns>

        public override xyY TriggerMeasurement(MeasurementType mType, ColorLib color)
		{
			// Records the time of the last measurement, not of a calibration routine.
			lastCalibrated = DateTime.Now;
			// This placeholder is always replaced by the Measure result; Initialize must have run
			// first or the wrapper field is null.
			xyY value = new xyY(0, 0, 0);

            if (IntPtr.Size == 8)
				value = chrm64.Measure(LuminanceUnitEnum.UNITS_CANDELAS, mTypeEnum);
            else
				value = chrm32.Measure(LuminanceUnitEnum.UNITS_CANDELAS, mTypeEnum);
		
			// The color is attached before corrections because the correction table is keyed by
			// value.Color.
			value.Color = color;

            // Only Professional licenses get per-display corrections, and only when the license
            // holds a table for the current mode.
            if (meterLicense.Level == SoftwareLevel.Professional)
            {
                if (meterLicense.Corrections.Contains(correctionMode))
                {
                    // Corrections are added as offsets. For example, a raw x of 0.3127 with an
                    // XCorrection of 0.0020 becomes 0.3147. A color missing from the table is
                    // looked up directly, without a Contains check.
                    value.XValueRaw += meterLicense.Corrections[correctionMode].Corrections[value.Color].XCorrection;
                    value.yValueRaw += meterLicense.Corrections[correctionMode].Corrections[value.Color].YCorrection;
                    value.YyValueRaw += meterLicense.Corrections[correctionMode].Corrections[value.Color].YyCorrection;
                }
            }
			
			return value;
		}
		/// <summary>
		/// Method to determine the chroma5 serial number.
		/// </summary>
		/// <returns></returns>
		public override string GetSerialNumber()
		{

            if (IntPtr.Size == 8)
			{
				int value = chrm64.GetSerialNumber();
				return value.ToString();
			}
			else
				return chrm32.GetSerialNumber().ToString();

		}
		/// <summary>
		/// Method to find the current meter version.
		/// </summary>
		/// <returns></returns>
		public override string GetVersion()
		{
		    return IntPtr.Size == 8 ? chrm64.GetToolkitRev() : chrm32.GetToolkitRev();
		}

		/// <summary>
		/// Method to determine if the chroma5 is connected
		/// </summary>
		/// <returns></returns>
		public override bool IsConnected()
		{
            return IntPtr.Size == 8 ? chrm64.IsConnected() : chrm32.IsConnected();
		}
		/// <summary>
		/// Method to disconnect the meter
		/// </summary>
		public override void Disconnect()
		{
            if (IntPtr.Size == 8)
			{
				// The null checks make repeated Disconnect calls harmless; after this the meter
				// needs Initialize again before use.
				if (chrm64 != null) 
				{
					chrm64.Disconnect();
					chrm64 = null;
				}
			}
            else if (chrm32 != null)
            {
                chrm32.Disconnect();
                chrm32 = null;
            }
		}
		/// <summary>
		/// Method to set chroma5 integration time
		/// </summary>
		public void SetIntegrationTime()
		{
            if (IntPtr.Size == 8)
			{
				// The integration time is always sent as 1; this method takes no argument.
				chrm64.SetIntegrationTime(1);
			}
			else
				chrm32.SetIntegrationTime(1);
		}
		/// <summary>
		/// Method ot set the chroma5 LCD target time (represents amount of time that the xrite device is trying to sync with the screen)
		/// </summary>
		/// <param name="time"></param>
		public void SetTargetTime(long time)
		{
            if (IntPtr.Size == 8)
			{
				// The long is widened to double by the wrapper, so only whole seconds can be set.
				chrm64.SetLCDTargetTime(time);
			}
			else
				chrm32.SetLCDTargetTime(time);
		}
		/// <summary>
		/// Method to get the chroma5 target time.
		/// </summary>
		/// <returns></returns>
		public double GetTargetTime()
		{
            if (IntPtr.Size == 8)
			{
				return chrm64.GetLCDTargetTime();
			}
			else
				return chrm32.GetLCDTargetTime();
		}
		/// <summary>
		/// Method to determine the chroma5 integration time.
		/// </summary>
		/// <returns></returns>
		public double GetIntegrationTime()
		{
            if (IntPtr.Size == 8)
			{
				return chrm64.GetIntegrationTime();
			}
			else
				return chrm32.GetIntegrationTime();
		}
		/// <summary>
		/// Method to reset the state of the chroma5
		/// </summary>
		/// <returns></returns>
		public override bool Reset()
		{
			// Nothing is sent to the device; a reset always reports success.
			return true;
		}
	}
}
