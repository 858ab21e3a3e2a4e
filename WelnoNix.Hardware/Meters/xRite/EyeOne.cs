/*
 * Drives a meter through native entry points declared twice, once against EyeOne.dll and once
 * against EyeOne64.dll, and picks one set per call by IntPtr.Size, so a 64-bit process uses the
 * 64-bit library. Numeric status codes from the library are turned into names by _toMessage.
 * Options are written as key/value strings through SetOption and read back as ANSI strings through
 * GetOption. Initialize sets the measurement options, including the xyY colour space
 * TriggerMeasurement depends on, and CorrectionMode selects the screen type.
 */
using System;
using System.Runtime.InteropServices;

using WelnoNix.Licensing;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.ColorScience;

namespace WelnoNix.Hardware.Meters.xRite
{
    [Serializable()]
    public class EyeOne : MeterBase
    {
        public EyeOne(LicensedMeter lic)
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
                // Stores the mode, then sets ScreenType to CRT only for Mode.CRT and to LCD for
                // every other value, including the default branch; every branch also sets
                // MeasurementMode to SingleEmission, and the status names SetOption returns are
                // discarded.
                this.correctionMode = value;
                switch (value)
                {
                    case WelnoNix.Licensing.ColorCorrection.Mode.PLASMA:
                        this.SetOption("ScreenType", "LCD");
                        this.SetOption("MeasurementMode", "SingleEmission");

                        break;
                    case WelnoNix.Licensing.ColorCorrection.Mode.CRT:
                        this.SetOption("ScreenType", "CRT");
                        this.SetOption("MeasurementMode", "SingleEmission");
                        break;
                    case WelnoNix.Licensing.ColorCorrection.Mode.LCD_Backlight_Assist:
                       
                        this.SetOption("ScreenType", "LCD");
                        this.SetOption("MeasurementMode", "SingleEmission");
                        break;
                    case WelnoNix.Licensing.ColorCorrection.Mode.LCD_Backlight_Unassisted:
                       
                        this.SetOption("ScreenType", "LCD");
                        this.SetOption("MeasurementMode", "SingleEmission");
                        break;      
                    case WelnoNix.Licensing.ColorCorrection.Mode.DLP_Backlight_Assist:
                       
                        this.SetOption("ScreenType", "LCD");
                        this.SetOption("MeasurementMode", "SingleEmission");
                        break;
                    case WelnoNix.Licensing.ColorCorrection.Mode.DLP_Backlight_Unassisted:
                       
                        this.SetOption("ScreenType", "LCD");
                        this.SetOption("MeasurementMode", "SingleEmission");
                        break; 
                    case WelnoNix.Licensing.ColorCorrection.Mode.LCOS_Backlight_Assist:
                       
                        this.SetOption("ScreenType", "LCD");
                        this.SetOption("MeasurementMode", "SingleEmission");
                        break;
                    case WelnoNix.Licensing.ColorCorrection.Mode.LCOS_Backlight_Unassisted:
                       
                        this.SetOption("ScreenType", "LCD");
                        this.SetOption("MeasurementMode", "SingleEmission");
                        break;    
                    default:
                       
                        this.SetOption("ScreenType", "LCD");
                        this.SetOption("MeasurementMode", "SingleEmission");
                        break;
                }
            }
        }

        /// <summary>
        /// Each entry point exists in both libraries under the same name; the runtime loads a DLL
        /// only when one of its methods is first called, so the size checks below keep the library
        /// that does not match the process from being loaded.
        /// </summary>
        [DllImport("EyeOne.dll", EntryPoint = "I1_IsConnected",
            CharSet = CharSet.None, ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall,
            PreserveSig = true, SetLastError = true)]
        private static extern int eyeOne32_isConnected();

        /// <summary>
        /// Both strings are marshalled as ANSI (LPStr); the int returned is a status code that
        /// callers pass to _toMessage.
        /// </summary>
        [DllImport("EyeOne.dll", EntryPoint = "I1_SetOption",
            CharSet = CharSet.None, ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall,
            PreserveSig = true, SetLastError = true)]
        private static extern int eyeOne32_SetOption(
            [MarshalAs(UnmanagedType.LPStr)] string key,
            [MarshalAs(UnmanagedType.LPStr)] string value);

        /// <summary>
        /// Returns a pointer to a native ANSI string, which GetOption copies into a managed string.
        /// </summary>
        [DllImport("EyeOne.dll", EntryPoint = "I1_GetOption",
            CharSet = CharSet.None, ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall,
            PreserveSig = true, SetLastError = true)]       
        private static extern IntPtr eyeOne32_GetOption([MarshalAs(UnmanagedType.LPStr)] string option);

        [DllImport("EyeOne.dll", EntryPoint = "I1_Calibrate",
            CharSet = CharSet.None, ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall,
            PreserveSig = true, SetLastError = true)]
        private static extern int eyeOne32_Calibrate();

        [DllImport("EyeOne.dll", EntryPoint = "I1_TriggerMeasurement",
            CharSet = CharSet.None, ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall,
            PreserveSig = true, SetLastError = true)]
        private static extern int eyeOne32_TriggerMeasurement();

        /// <summary>
        /// values is passed as a native float array for the library to fill; index is marshalled as
        /// an unsigned 64-bit integer.
        /// </summary>
        [DllImport("EyeOne.dll", EntryPoint = "I1_GetTriStimulus",
            CharSet = CharSet.None, ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall,
            PreserveSig = true, SetLastError = true)]
        private static extern int eyeOne32_GetTriStimulus(
            [MarshalAs(UnmanagedType.LPArray)] float[] values,
            [MarshalAs(UnmanagedType.U8)] long index);

        /// <summary>
        /// 64-bit counterparts of the declarations above, with identical entry points and
        /// marshalling.
        /// </summary>
        [DllImport("EyeOne64.dll", EntryPoint = "I1_IsConnected",
            CharSet = CharSet.None, ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall,
            PreserveSig = true, SetLastError = true)]
        private static extern int eyeOne64_isConnected();

        [DllImport("EyeOne64.dll", EntryPoint = "I1_SetOption",
            CharSet = CharSet.None, ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall,
            PreserveSig = true, SetLastError = true)]
        private static extern int eyeOne64_SetOption(
            [MarshalAs(UnmanagedType.LPStr)] string key,
            [MarshalAs(UnmanagedType.LPStr)] string value);

        [DllImport("EyeOne64.dll", EntryPoint = "I1_GetOption",
            CharSet = CharSet.None, ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall,
            PreserveSig = true, SetLastError = true)]
        private static extern IntPtr eyeOne64_GetOption([MarshalAs(UnmanagedType.LPStr)] string option);

        [DllImport("EyeOne64.dll", EntryPoint = "I1_Calibrate",
           CharSet = CharSet.None, ExactSpelling = false,
           CallingConvention = CallingConvention.StdCall,
           PreserveSig = true, SetLastError = true)]
        private static extern int eyeOne64_Calibrate();

        [DllImport("EyeOne64.dll", EntryPoint = "I1_TriggerMeasurement",
          CharSet = CharSet.None, ExactSpelling = false,
          CallingConvention = CallingConvention.StdCall,
          PreserveSig = true, SetLastError = true)]
        private static extern int eyeOne64_TriggerMeasurement();

        [DllImport("EyeOne64.dll", EntryPoint = "I1_GetTriStimulus",
            CharSet = CharSet.None, ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall,
            PreserveSig = true, SetLastError = true)]
        private static extern int eyeOne64_GetTriStimulus(
            [MarshalAs(UnmanagedType.LPArray)] float[] values,
            [MarshalAs(UnmanagedType.U8)] long index);

      
        
        public override MeterType GetMeterType()
        {
            return MeterType.xRite_i1;
        }
       
        /// <summary>
        /// Sets measurement mode, colour space, illumination and observer without checking the
        /// returned codes; ScreenType is left to the CorrectionMode setter.
        /// </summary>
        public override void Initialize()
        {

            this.SetOption("MeasurementMode", "SingleEmission");
            this.SetOption("ColorSpaceDescription.Type", "CIExyY");
            this.SetOption("Colorimetric.Illumination", "Emission");
            this.SetOption("Colorimetric.Observer", "TwoDegree");
        }

        /// <summary>
        /// Records the timestamp before the device call and returns the code's name, e.g. 0 gives
        /// "eNoError" and 3 gives "eDeviceNotCalibrated".
        /// </summary>
        public override String Calibrate()
        {
            this.lastCalibrated = DateTime.Now;
            string theValue;
            if (IntPtr.Size == 8) theValue = _toMessage(eyeOne64_Calibrate());
            else theValue = _toMessage(eyeOne32_Calibrate());

            return theValue;
        }


        public override xyY TriggerMeasurement(MeasurementType mType, WelnoNix.ColorScience.ColorLib color)
        {
            // readings receives x, y and Y in that order, matching the CIExyY option set in
            // Initialize.
            float[] readings = new float[3];
            // Passed as GetTriStimulus's index argument; it is always 0 here.
            long n = 0;
            xyY measurement = new xyY(0, 0, 0);
            try
            {
                // The names returned by _toMessage are discarded, so an error code from the
                // trigger does not stop the read; only an exception, such as DllNotFoundException
                // when the library is missing, reaches the catch.
                if (IntPtr.Size == 8)
                {
                    _toMessage(eyeOne64_TriggerMeasurement());
                    _toMessage(eyeOne64_GetTriStimulus(readings, n));
                }
                else
                {
                    _toMessage(eyeOne32_TriggerMeasurement());
                    _toMessage(eyeOne32_GetTriStimulus(readings, n));
                }

                // Builds the result from the three floats; any element the library did not write
                // is still zero from the array's creation.
                measurement = new xyY(readings[0], readings[1], readings[2]);
                measurement.Color = color;

                // Offsets are added only for a Professional license whose Corrections contain the
                // current mode, looked up by the colour just attached.
                if (meterLicense.Level == WelnoNix.Licensing.SoftwareLevel.Professional && meterLicense.Corrections.Contains(this.correctionMode))
                {
                    measurement.XValueRaw +=  meterLicense.Corrections[this.correctionMode].Corrections[color].XCorrection;
                    measurement.yValueRaw +=  meterLicense.Corrections[this.correctionMode].Corrections[color].YCorrection;
                    measurement.YyValueRaw +=  meterLicense.Corrections[this.correctionMode].Corrections[color].YyCorrection;
                }
               
            }
            catch
            {
                // Any exception yields a zero reading with no colour attached and no corrections
                // applied.
                return new xyY(0,0,0);
            }

            return measurement;

        }

         public override bool Reset()
        {
            return true;        
        }

        public override string GetSerialNumber()
        {
            return this.GetOption("SerialNumber");
        }

        public override string GetVersion()
        {
            return this.GetOption("Version");
        }

        public override bool IsConnected()
        {
            // Only code 0 maps to "eNoError", so every other code, including unknown ones, reports
            // not connected.
            if(this.isConnected()== "eNoError")
                return true;
            return false;
        }

        public override void Disconnect()
        {

        }

        /// <summary>
        /// Maps the library's status codes 0 through 0x000B to names; any other value, e.g. 12 or
        /// -1, gives "InvalidErrorCode" instead of throwing.
        /// </summary>
        private static string _toMessage(int key)
        {
            string theMessage = "";
            switch (key)
            {
                case 0x0000:
                    theMessage = "eNoError";
                    break;
                case 0x0001:
                    theMessage = "eDeviceNotReady";
                    break;
                case 0x0002:
                    theMessage = "eDeviceNotConnected";
                    break;
                case 0x0003:
                    theMessage = "eDeviceNotCalibrated";
                    break;
                case 0x0004:
                    theMessage = "eKeyNotPressed";
                    break;
                case 0x0005:
                    theMessage = "eNoSubstrateWhite";
                    break;
                case 0x0006:
                    theMessage = "eWrongMeasureMode";
                    break;
                case 0x0007:
                    theMessage = "eStripRecognitionFailed";
                    break;
                case 0x0008:
                    theMessage = "eException";
                    break;
                case 0x0009:
                    theMessage = "eInvalidArgument";
                    break;
                case 0x000A:
                    theMessage = "eUnknownError";
                    break;
                case 0x000B:
                    theMessage = "eWrongDeviceType";
                    break;
                default:
                    theMessage = "InvalidErrorCode";
                    break;
            }

            return theMessage;
        }

        private string isConnected()
        {
            if (IntPtr.Size == 8) return _toMessage(eyeOne64_isConnected());
            else return _toMessage(eyeOne32_isConnected());
        }

        /// <summary>
        /// Returns the status name, e.g. "eInvalidArgument" for code 9; the callers in this class
        /// ignore it.
        /// </summary>
        public string SetOption(String key, String value)
        {
            if (IntPtr.Size == 8) return _toMessage(eyeOne64_SetOption(key, value));
            else return _toMessage(eyeOne32_SetOption(key, value));
        }

        private string GetOption(string option)
        {
            try
            {
                if (IntPtr.Size == 8)
                {
                    IntPtr ptr = eyeOne64_GetOption(option);
                    // PtrToStringAnsi copies the native text into a managed string and returns
                    // null for a zero pointer, so GetSerialNumber and GetVersion can return null.
                    return Marshal.PtrToStringAnsi(ptr);
                }
                else
                {
                    IntPtr ptr = eyeOne32_GetOption(option);
                    return Marshal.PtrToStringAnsi(ptr);
                }
            }
            catch (ArgumentException ae)
            {
                // An ArgumentException is written to the console and turned into an empty string
                // for the caller.
                Console.WriteLine(ae);
                return "";
            }
        }

    }
}
