/*
 * Drives a meter over a SerialPort by writing single-character commands, pausing 300 ms after
 * each, and then reading the replies. The SPort setter fixes ASCII encoding and a 5 s read
 * timeout, and every later read depends on these. Initialize opens the port and sends a
 * five-character sync sequence. TriggerMeasurement and GetSerialNumber each send a command, read
 * one reply line and cut fields out of it at fixed positions. Measurements come back as xyY and
 * are offset by licence-held corrections for the current CorrectionMode when the licence level is
 * Pro.
 */
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Licensing;
using ColorCorrection = WelnoNix.Licensing.ColorCorrection;
using System.IO.Ports;
using System;
using System.Text;
using System.Threading;

namespace WelnoNix.Hardware.Meters.PhotoReseach
{
    public class PR655 : MeterBase
    {

        private SerialPort sPort;
        public SerialPort SPort
        {
            get { return sPort; }
            set
            {
                sPort = value;
                if(sPort != null)
                {
                    sPort.Encoding = System.Text.Encoding.ASCII;
                    // Bounds each ReadLine below to 5000 ms; when it runs out, SerialPort throws
                    // TimeoutException.
                    sPort.ReadTimeout = 5000;
                }
            }
        }

        /// <summary>
        /// Leaves the port unset; SPort must be assigned before Initialize, TriggerMeasurement or
        /// GetSerialNumber is called.
        /// </summary>
        public PR655(LicensedMeter lic)
            : base(lic)
        {

        }

        public PR655(SerialPort port, LicensedMeter lic)
            : base(lic)
        {
            // Goes through the setter so that the encoding and timeout are applied.
            SPort = port;
        }

        public override ColorCorrection.Mode CorrectionMode
        {
            get
            {
                return correctionMode;
            }
            set
            {
                // The stored mode selects which correction set TriggerMeasurement looks up in the
                // licence.
                correctionMode = value;

                switch (value)
                {
                    case ColorCorrection.Mode.NeutralTvSet:
                        break;
                    case ColorCorrection.Mode.NeutralProjector:
                        break;
                    case ColorCorrection.Mode.SMPTEC:
                        break;
                    case ColorCorrection.Mode.HalfDCIProjector:
                        break;
                    case ColorCorrection.Mode.DCIProjector:
                        break;
                    case ColorCorrection.Mode.None:
                        break;
                    case ColorCorrection.Mode.D55Blackbody:
                        break;
                    case ColorCorrection.Mode.D65Blackbody:
                        break;
                    case ColorCorrection.Mode.DarkRoom:
                        break;
                }
            }
        }

        public override void Initialize()
        {
            // Opens only if closed, since SerialPort.Open throws InvalidOperationException on a
            // port that is already open.
            if(!sPort.IsOpen)
            {
                sPort.Open();
            }
            
            /// Send Sync
            sPort.Write("P");
            // Each character is followed by a 300 ms pause, so the five-character sequence takes
            // about 1.5 s.
            System.Threading.Thread.Sleep(300);

            sPort.Write("H");
            System.Threading.Thread.Sleep(300);

            sPort.Write("O");
            System.Threading.Thread.Sleep(300);

            sPort.Write("T");
            System.Threading.Thread.Sleep(300);
            
            sPort.Write("O");
            System.Threading.Thread.Sleep(300);

            string rX = "";
            // Drains the bytes received so far, turning each byte value into a character; the loop
            // stops as soon as the buffer is empty, not when a reply is complete.
            while (sPort.BytesToRead > 0)
            {
                rX += Char.ConvertFromUtf32(sPort.ReadByte());
            }
            
        }

        public override xyY TriggerMeasurement(MeasurementType mType, ColorLib color)
        {
            try
            {
                if (!sPort.IsOpen)
                {
                    sPort.Open();
                }

                // Clears leftover input so that the ReadLine below gets the reply to this command
                // and not stale bytes.
                sPort.DiscardInBuffer();

                xyY data = new xyY(0, 0, 0);

                // measur
                sPort.Write("M");
                System.Threading.Thread.Sleep(300);

                // WriteLine with an empty string sends only the port's NewLine, which ends the
                // command.
                sPort.WriteLine("");

                // The reply is read to its line end, however many pieces it arrives in; a silent
                // meter throws after ReadTimeout.
                string rX = sPort.ReadLine();

                // Fields are cut at fixed offsets: Y is 9 characters from index 8 (8–16), x is 6
                // from 18 (18–23) and y is 6 from 25 (25–30). A reply shorter than 31 characters
                // makes Substring throw, and the catch then returns zeros.
                string x = rX.Substring(18, 6);
                string y = rX.Substring(25, 6);

                string Y = rX.Substring(8, 9);

                // InvariantCulture makes a dot the decimal separator whatever the system locale;
                // NumberStyles.Float also lets Y carry an exponent.
                data.XValueRaw = Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture);
                data.yValueRaw = Convert.ToDouble(y, System.Globalization.CultureInfo.InvariantCulture);
                data.YyValueRaw = Double.Parse(Y, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                data.Color = color;

                // Corrections apply only at Pro level and only when the licence holds a set for
                // the current mode. Each value then gets an additive offset for the given colour:
                // for example, a raw x of 0.3127 with an XCorrection of 0.0010 becomes 0.3137.
                if (meterLicense.Level == SoftwareLevel.Pro)
                {
                    if (meterLicense.Corrections.Contains(correctionMode))
                    {

                        // The per-colour entry is indexed directly; if that lookup throws, the
                        // catch below returns a zero reading.
                        data.XValueRaw += meterLicense.Corrections[correctionMode].Corrections[color].XCorrection;
                        data.yValueRaw += meterLicense.Corrections[correctionMode].Corrections[color].YCorrection;
                        data.YyValueRaw += meterLicense.Corrections[correctionMode].Corrections[color].YyCorrection;
                    }
                }
                return data;

            }
            catch (Exception ex)
            {
                // Any failure, such as a port that will not open, a timeout, or a short or
                // unparsable reply, yields an all-zero reading with no Color in place of an
                // exception.
                return new xyY(0, 0, 0);
            }



        }

        public override System.String GetSerialNumber()
        {
            if (!sPort.IsOpen)
            {
                sPort.Open();
            }

            // Sends a four-character command followed by a newline. Like the measurement, it reads
            // the reply to its line end, or throws after ReadTimeout.
            sPort.Write("D");
            // Four characters at 300 ms each add 1.2 s before the newline is sent.
            System.Threading.Thread.Sleep(300);

            sPort.Write("1");
            System.Threading.Thread.Sleep(300);

            sPort.Write("1");
            System.Threading.Thread.Sleep(300);

            sPort.Write("0");
            System.Threading.Thread.Sleep(300);

            sPort.WriteLine("");

            string rX = sPort.ReadLine();

            // The serial number is the 8 characters from index 6 (6–13), so the reply needs at
            // least 14 characters. There is no catch here, so failures reach the caller.
            string serialNumber = rX.Substring(6, 8);

            return serialNumber;
        }

        public override string GetVersion()
        {
            throw new NotImplementedException();
        }

        public override MeterType GetMeterType()
        {
            return MeterType.PR655;
        }

        public override bool Reset()
        {
            throw new NotImplementedException();
        }

        public override void Disconnect()
        {
            // Does nothing when no port was set or it is closed; otherwise it sends the Q command
            // line and then closes the port.
            if (sPort != null && sPort.IsOpen)
            {
                sPort.Write("Q");
                System.Threading.Thread.Sleep(300);

                sPort.WriteLine("");

                sPort.Close();
            }
        }

        /// <summary>
        /// Fixed to Serial, matching the SerialPort this class works through.
        /// </summary>
        public override ConnectionType InterfaceType
        {
            get { return ConnectionType.Serial; }
        }
    }
}
