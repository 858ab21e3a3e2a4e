/*
 * Reads xyY measurements from a meter over a serial port using single-character commands, each
 * followed by a 300 ms pause. Replies are read as lines under the 5000 ms timeout that both SPort
 * and the port-taking constructor set. Initialize opens the port, sends a five-character sequence
 * and drains the reply. TriggerMeasurement and GetSerialNumber send their commands and slice fixed
 * columns from the reply line. Measurements are offset by licence corrections picked by the stored
 * correction mode and the colour measured, and Disconnect sends Q before closing.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;

using CPCommon= WelnoNix.CommonLibrary;
using WelnoNix.ColorScience;
using WelnoNix.Licensing;
using ColorCorrection = WelnoNix.Licensing.ColorCorrection;

namespace WelnoNix.Hardware.Meters.PhotoReseach
{
    public class PR670 : MeterBase
    {
        /// <summary>
        /// Every method dereferences this without a null check, so a meter built with the
        /// licence-only constructor needs SPort set before any call.
        /// </summary>
        private SerialPort sPort;
        /// <summary>
        /// The serial port to interface with the Pr-670. Setting it forces ASCII encoding and a
        /// 5000 ms read timeout, as the constructor that takes a port does.
        /// </summary>
        public SerialPort SPort 
        { 
            get { return sPort; }
            set
            {
                sPort = value;
                if (sPort != null)
                {
                    sPort.Encoding = System.Text.Encoding.ASCII;
                    sPort.ReadTimeout = 5000;
                }
            }
        }

        /// <summary>
        /// Only the stored mode has an effect: TriggerMeasurement looks it up in the licence's
        /// corrections to pick the offsets to add.
        /// </summary>
        public override WelnoNix.Licensing.ColorCorrection.Mode CorrectionMode
        {
            get
            {
                return base.correctionMode;
            }
            set
            {
                base.correctionMode = value;
                switch (value)
                {
                    case ColorCorrection.Mode.None:
                        break;
                    case ColorCorrection.Mode.ITU_R_BT709:
                        break;
                    case ColorCorrection.Mode.BT601:
                        break;
                    case ColorCorrection.Mode.BT1358NTSC:
                        break;
                    case ColorCorrection.Mode.BT1358PAL:
                        break;
                    case ColorCorrection.Mode.BT1362FHD:
                        break;
                    case ColorCorrection.Mode.BT1362SHD:
                        break;
                    case ColorCorrection.Mode.BT1358WRG:
                        break;
                    case ColorCorrection.Mode.BT1358NCL:
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The port is handed in later through SPort.
        /// </summary>
        public PR670(WelnoNix.Licensing.LicensedMeter lic)
            : base(lic)
        {
        }

        /// <summary>
        /// A null port throws at the encoding assignment.
        /// </summary>
        public PR670(SerialPort port, WelnoNix.Licensing.LicensedMeter lic)
            : base(lic)
        {
            this.sPort = port;
            this.sPort.Encoding = System.Text.Encoding.ASCII;
            this.sPort.ReadTimeout = 5000;
        }

        /// <summary>
        /// Characters go out one at a time with 300 ms between them, so this call blocks about 1.5
        /// seconds before reading.
        /// </summary>
        public override void Initialize()
        {
            if (!this.sPort.IsOpen)
            {
                this.sPort.Open();
            }
            this.sPort.Write("P");
            System.Threading.Thread.Sleep(300);
            this.sPort.Write("H");
            System.Threading.Thread.Sleep(300);
            this.sPort.Write("O");
            System.Threading.Thread.Sleep(300);
            this.sPort.Write("T");
            System.Threading.Thread.Sleep(300);
            this.sPort.Write("O");
            System.Threading.Thread.Sleep(300);
            string initStr = "";
            // Drains whatever reply bytes have arrived, so later line reads do not start with
            // leftover text.
            while (this.sPort.BytesToRead > 0)
            {
                initStr += char.ConvertFromUtf32(sPort.ReadByte());
            }
        }

        public override string Calibrate()
        {
            throw new NotImplementedException();
        }

        public override WelnoNix.ColorScience.ColorSpace.xyY TriggerMeasurement(MeasurementType mType, WelnoNix.ColorScience.ColorLib color)
        {
            // Any failure inside, such as a timeout, a line too short for the column slices or an
            // unparsable number, returns (0,0,0). Callers cannot tell this apart from a zero
            // reading.
            try
            {
                if (!this.sPort.IsOpen)
                {
                    this.sPort.Open();
                }
                // Clears earlier bytes so the line read below is the reply to this measurement.
                this.sPort.DiscardInBuffer();
                ColorScience.ColorSpace.xyY returnValue = new ColorScience.ColorSpace.xyY(0, 0, 0);
                this.sPort.Write("M");
                Thread.Sleep(300);
                // Sends only the port's NewLine, ending the command.
                this.sPort.WriteLine("");
                // The reply is read to its line end, however many pieces it arrives in; a silent
                // meter throws after ReadTimeout.
                string currentMeasure = sPort.ReadLine();
                // Fixed columns: Y is characters 8 to 16, x is 18 to 23 and y is 25 to 30. A reply
                // shorter than 31 characters throws.
                string xValue = currentMeasure.Substring(18, 6);
                string yValue = currentMeasure.Substring(25, 6);
                string YyValue = currentMeasure.Substring(8, 9);
                returnValue.XValueRaw = Convert.ToDouble(xValue, System.Globalization.CultureInfo.InvariantCulture);
                returnValue.yValueRaw = Convert.ToDouble(yValue, System.Globalization.CultureInfo.InvariantCulture);
                // NumberStyles.Float accepts an exponent, so a field such as 1.234E+02 gives
                // 123.4. The invariant culture keeps '.' as the decimal point on any locale.
                returnValue.YyValueRaw = double.Parse(YyValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                returnValue.Color = color;
                // Corrections apply only at the Advanced level and only when the licence holds an
                // entry for the current mode.
                if (meterLicense.Level == SoftwareLevel.Advanced
                    && meterLicense.Corrections
                        .Contains(this.correctionMode))
                {
                    // Offsets are added to the raw values, for example x 0.3127 with XCorrection
                    // 0.0010 becomes 0.3137.
                    returnValue.XValueRaw += meterLicense.Corrections[this.correctionMode].Corrections[color].XCorrection;
                    returnValue.yValueRaw += meterLicense.Corrections[this.correctionMode].Corrections[color].YCorrection;
                    returnValue.YyValueRaw += meterLicense.Corrections[this.correctionMode].Corrections[color].YyCorrection;
                }
                return returnValue;
            }
            catch (Exception) { return new ColorScience.ColorSpace.xyY(0, 0, 0); }
        }

        /// <summary>
        /// Nothing is caught here, unlike TriggerMeasurement: a timeout or a reply shorter than 14
        /// characters throws to the caller.
        /// </summary>
        public override string GetSerialNumber()
        {
            if (!this.sPort.IsOpen)
            {
                this.sPort.Open();
            }
            string serialnumber = "";
            sPort.Write("D");
            Thread.Sleep(300);
            sPort.Write("1");
            Thread.Sleep(300);
            sPort.Write("1");
            Thread.Sleep(300);
            sPort.Write("0");
            Thread.Sleep(300);
            sPort.WriteLine("");
            string response = sPort.ReadLine();
            // Eight characters starting at index 6 of the reply line.
            serialnumber = response.Substring(6, 8);
            return serialnumber;
        }

        public override string GetVersion()
        {
            throw new NotImplementedException();
        }

        public override WelnoNix.Licensing.MeterType GetMeterType()
        {
            return WelnoNix.Licensing.MeterType.PR670;
        }

        public override bool Reset()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Does nothing on a closed port. Otherwise it sends Q and a line end, waits 300 ms and
        /// closes the port.
        /// </summary>
        public override void Disconnect()
        {
            if (sPort.IsOpen)
            {
                sPort.Write("Q");
                Thread.Sleep(300);
                sPort.WriteLine("");
                sPort.Close();
            }
        }

        public override ConnectionType InterfaceType
        {
            get { return ConnectionType.Serial; }
        }
    }
}
