/*
 * Adapts a meter reached through a Dpt94Integration object to MeterBase. Initialize connects it
 * and selects LCD compensation, and CorrectionMode maps a licensed correction mode onto one of
 * three compensation types. TriggerMeasurement reads xyY and, for Professional licenses, adds
 * per-colour correction offsets. Setting CorrectionMode before Initialize stores the mode, but the
 * device call fails quietly, and Initialize then selects LCD whatever mode was stored.
 */
using System;

using WelnoNix.Licensing;
using WelnoNix.ColorScience.ColorSpace;


namespace WelnoNix.Hardware.Meters.xRite
{
    /// <summary>
    /// Wraps a Dpt94Integration object, which exists only after Initialize. Every member that uses
    /// integration throws a NullReferenceException if called before Initialize, except
    /// SetMonitorType, which catches it.
    /// </summary>
    [Serializable()]
    public class Dpt94 : MeterBase
    {


          Dpt94Code.Dpt94Integration integration;
          /// <summary>
          /// Set to a fixed value in Initialize and handed to the integration constructor; it is
          /// not read from the device.
          /// </summary>
          uint serialNum;
        
          
          public Dpt94(LicensedMeter lic)
            : base(lic)
        {
            this.darkReadingText = "Please take a dark reading";
            this.darkReadingSupported = true;
        }

          public override WelnoNix.Licensing.ColorCorrection.Mode CorrectionMode
          {
              get
              {
                  return this.correctionMode;
              }
              set
              {
                  // The mode is stored before the device call, so TriggerMeasurement uses it for
                  // corrections even if SetMonitorType fails; CRT selects CRT compensation, PLASMA
                  // and every LCD, DLP and LCOS variant select LCD, and any other mode selects
                  // none.
                  this.correctionMode = value;
                  switch (value)
                  {
                      case WelnoNix.Licensing.ColorCorrection.Mode.PLASMA:
                          this.SetMonitorType(Dpt94Code.Dpt94CompensationType.eCompensationLCD);
                          break;
                      case WelnoNix.Licensing.ColorCorrection.Mode.CRT:
                          this.SetMonitorType(Dpt94Code.Dpt94CompensationType.eCompensationCRT);
                          break;
                      case WelnoNix.Licensing.ColorCorrection.Mode.LCD_Backlight_Assist:
                          this.SetMonitorType(Dpt94Code.Dpt94CompensationType.eCompensationLCD);
                          break;
                      case WelnoNix.Licensing.ColorCorrection.Mode.LCD_Backlight_Unassisted:
                          this.SetMonitorType(Dpt94Code.Dpt94CompensationType.eCompensationLCD);
                          break;
                      case WelnoNix.Licensing.ColorCorrection.Mode.DLP_Backlight_Assist:
                          this.SetMonitorType(Dpt94Code.Dpt94CompensationType.eCompensationLCD);
                          break;
                      case WelnoNix.Licensing.ColorCorrection.Mode.DLP_Backlight_Unassisted:
                          this.SetMonitorType(Dpt94Code.Dpt94CompensationType.eCompensationLCD);
                          break;
                      case WelnoNix.Licensing.ColorCorrection.Mode.LCOS_Backlight_Assist:
                          this.SetMonitorType(Dpt94Code.Dpt94CompensationType.eCompensationLCD);
                          break;
                      case WelnoNix.Licensing.ColorCorrection.Mode.LCOS_Backlight_Unassisted:
                          this.SetMonitorType(Dpt94Code.Dpt94CompensationType.eCompensationLCD);
                          break;
                      default:
                          this.SetMonitorType(Dpt94Code.Dpt94CompensationType.eCompensationNone);
                          break;
                  }
              }
          }
          

   
          public override void Initialize()
          {
              this.serialNum = 53396;
              this.integration = new Dpt94Code.Dpt94Integration(this.serialNum);
              this.integration.Connect();
              // Replaces any compensation chosen earlier through CorrectionMode, so CorrectionMode
              // has to be set after this call for the device to match it.
              this.integration.SetMonitorType(Dpt94Code.Dpt94CompensationType.eCompensationLCD);
          }

          /// <summary>
          /// Catches every exception, not only the one raised before Initialize, and reports it as
          /// false; the CorrectionMode setter ignores this result.
          /// </summary>
          public bool SetMonitorType(Dpt94Code.Dpt94CompensationType type)
          {
              try
              {
                  return this.integration.SetMonitorType(type);
              }
              catch
              {
                  return false;
              }
          }

          public override MeterType GetMeterType()
          {
              return MeterType.xRite_Dt94;
          }

          public override String Calibrate()
          {
              // The timestamp is recorded before the device call, so it changes even if Calibrate
              // throws; the device result is returned as its ToString text.
              this.lastCalibrated = DateTime.Now;
              return this.integration.Calibrate().ToString();
          }


          public override xyY TriggerMeasurement(MeasurementType mType, WelnoNix.ColorScience.ColorLib color)
          {
              xyY yxy = new xyY(0, 0, 0);
              // MeasureYxy fills the zeroed object through ref; the caller's colour is attached
              // afterwards because the corrections below are looked up by that colour.
              this.integration.MeasureYxy(ref yxy);
              yxy.Color = color;

              // Offsets apply only for a Professional license whose Corrections contain the
              // current mode; each component gets its own additive offset, e.g. an x reading of
              // 0.3120 with XCorrection 0.0010 becomes 0.3130.
              if (meterLicense.Level == WelnoNix.Licensing.SoftwareLevel.Professional && meterLicense.Corrections.Contains(this.correctionMode))
              {
                  yxy.XValueRaw += meterLicense.Corrections[this.correctionMode].Corrections[color].XCorrection;
                  yxy.yValueRaw += meterLicense.Corrections[this.correctionMode].Corrections[color].YCorrection;
                  yxy.YyValueRaw += meterLicense.Corrections[this.correctionMode].Corrections[color].YyCorrection;
              }

              return yxy;
          }

          public override string GetSerialNumber()
          {
              return this.integration.GetSerialNumber();
          }

          public override string GetVersion()
          {
              return this.integration.GetVersion();
          }

          public override bool IsConnected()
          {
              return this.integration.IsConnected();
          }

          public override bool Reset()
          {
              return true;
          }

          public override void Disconnect()
          {
              this.integration.Disconnect();
          }
    }

   
}
