/*
 * Drives each meter and generator class through a scripted SerialDevice or environment-fed library
 * and checks serial numbers, readings, calibration replies and the exact commands sent. Licence
 * builds a licence whose EbuSkin mode carries one correction for red, so a test can switch
 * CorrectionMode or Level on the same objects and watch the red reading shift or stay raw.
 * Readings go through AssertReading, which compares x and y to three places and Y to two. Some
 * runs happen under a German culture to show that decimal points are read regardless of culture,
 * and serial tests call Disconnect before checking what the device received.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Controls;
using WelnoNix.Hardware.ColorGenerators.Accupel;
using WelnoNix.Hardware.Meters;
using WelnoNix.Hardware.Meters.Klein;
using WelnoNix.Hardware.Meters.Orb;
using WelnoNix.Hardware.Meters.PhotoReseach;
using WelnoNix.Hardware.Meters.xRite;
using WelnoNix.Licensing;
using WelnoNix.Licensing.ColorCorrection;
using Xunit;

namespace WelnoNix.Tests
{
    /// <summary>
    /// Each driver against its stand-in, with a licence built in memory.
    /// </summary>
    public class DriverTests
    {
        /// <summary>
        /// Builds an in-memory licence for one meter whose single correction is for red in EbuSkin
        /// mode: +0.01 to x, -0.01 to y and +1 to Y, which the correction tests below trace.
        /// </summary>
        private static LicensedMeter Licence(MeterType type, string serial, SoftwareLevel level)
        {
            LicensedMeter licence = new LicensedMeter { Meter = type, SerialNumber = serial, Level = level };
            ModeCorrection skin = new ModeCorrection { Mode = Mode.EbuSkin };
            skin.Corrections.Add(new ColorCorrectionValue { Color = ColorLib.Red, XCorrection = 0.01, YCorrection = -0.01, YyCorrection = 1 });
            licence.Corrections.Add(skin);
            return licence;
        }

        /// <summary>
        /// Runs the action with a culture whose decimal separator is a comma.
        /// </summary>
        private static void UnderCommaCulture(Action action)
        {
            // The previous culture is kept and restored in finally, so a failing assertion inside
            // the action cannot leave later tests on this thread parsing with a comma.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// xUnit's precision overload rounds both values before comparing, so x and y must agree to
        /// 0.001 and Y to 0.01; a Y of 21.264 rounds to 21.26 and passes, while 21.27 fails.
        /// </summary>
        private static void AssertReading(double x, double y, double Y, xyY reading)
        {
            Assert.Equal(x, reading.XValue, 3);
            Assert.Equal(y, reading.YValue, 3);
            Assert.Equal(Y, reading.YyValue, 2);
        }

        [Fact]
        public void K10ReadsItsDeviceAndAddsTheCorrectionOfItsLevelAndMode()
        {
            // The device is built from model, serial number and the xyY line it reports; the three
            // assertions below expect that same line for every measurement.
            using (SerialDevice device = new SerialDevice("k10", "K10-77", "0.64 0.33 21.26"))
            {
                LicensedMeter licence = Licence(MeterType.K10, "K10-77", SoftwareLevel.ColorCorrect);
                K10 meter = new K10(device.NewPort(), licence);
                meter.Initialize();
                Assert.Equal("K10-77", meter.GetSerialNumber());
                // At ColorCorrect level with no correction mode chosen, the raw reading comes
                // back.
                AssertReading(0.64, 0.33, 21.26, meter.TriggerMeasurement(MeasurementType.Single, ColorLib.Red));
                meter.CorrectionMode = Mode.EbuSkin;
                // With EbuSkin the red correction is added: 0.64 + 0.01 = 0.65, 0.33 - 0.01 =
                // 0.32, 21.26 + 1 = 22.26.
                AssertReading(0.65, 0.32, 22.26, meter.TriggerMeasurement(MeasurementType.Single, ColorLib.Red));
                // The meter holds this licence object, so lowering Level here takes effect on the
                // next measurement; at Pro the correction is no longer added although the mode is
                // still EbuSkin.
                licence.Level = SoftwareLevel.Pro;
                AssertReading(0.64, 0.33, 21.26, meter.TriggerMeasurement(MeasurementType.Single, ColorLib.Red));
                meter.Disconnect();
                // Received(4) lists the lines the device got, in order: one line before the first
                // measurement and one per measurement, three in all.
                Assert.Equal(new[] { "P0", "N5", "N5", "N5" }, device.Received(4));
            }
        }

        [Fact]
        public void K10OnABlackPatchReadsZeroAndADimPatchAfterIt()
        {
            // Both devices report the same white chromaticity, one with Y 0 and one with Y 1.
            using (SerialDevice black = new SerialDevice("k10", "K10-77", "0.3127 0.329 0"))
            using (SerialDevice dim = new SerialDevice("k10", "K10-77", "0.3127 0.329 1"))
            {
                K10 meter = new K10(black.NewPort(), Licence(MeterType.K10, "K10-77", SoftwareLevel.full));
                meter.Initialize();
                xyY reading = meter.TriggerMeasurement(MeasurementType.Continuous, ColorLib.White);
                // A black patch must read exactly 0, with no tolerance, rather than raise an
                // error.
                Assert.Equal(0, reading.YyValue);
                meter.Disconnect();
                // Assigning SPort after Disconnect points the same meter at the second device with
                // no new Initialize; the next reading must come from it.
                meter.SPort = dim.NewPort();
                AssertReading(0.3127, 0.329, 1, meter.TriggerMeasurement(MeasurementType.Continuous, ColorLib.White));
                meter.Disconnect();
            }
        }

        [Fact]
        public void PR655AndPR670ReadTheirDeviceUnderACommaCulture()
        {
            // Both models share a serial number, a reading and a command sequence, so one loop
            // covers them and only the meter class and MeterType are chosen per model.
            UnderCommaCulture(() =>
            {
                foreach (string model in new[] { "pr655", "pr670" })
                {
                    using (SerialDevice device = new SerialDevice(model, "PR000042", "0.3127 0.329 21.8"))
                    {
                        LicensedMeter licence = Licence(model == "pr655" ? MeterType.PR655 : MeterType.PR670, "PR000042", SoftwareLevel.full);
                        // Unlike K10, these classes take only the licence in their constructor,
                        // and SPort is assigned afterwards.
                        MeterBase meter = model == "pr655" ? (MeterBase)new PR655(licence) { SPort = device.NewPort() } : new PR670(licence) { SPort = device.NewPort() };
                        meter.Initialize();
                        Assert.Equal("PR000042", meter.GetSerialNumber());
                        // Under de-DE a culture-dependent parse of "21.8" would give 218, so this
                        // assertion shows the reading is parsed with a fixed decimal point.
                        AssertReading(0.3127, 0.329, 21.8, meter.TriggerMeasurement(MeasurementType.Single, ColorLib.White));
                        meter.Disconnect();
                        // The command sequence must match exactly, and in this order, for both
                        // models.
                        Assert.Equal(new[] { "PHOTO", "D110", "M", "Q" }, device.Received(4));
                    }
                }
            });
        }

        [Fact]
        public void Chroma5ReadsItsLibraryAndAddsTheCorrectionOfItsLevelAndMode()
        {
            // The library-backed meters get their serial number and reading from these process
            // environment variables; they are never cleared, so they stay set for later tests in
            // the process.
            Environment.SetEnvironmentVariable("WELNONIX_CHROMA5_SERIAL", "50123");
            Environment.SetEnvironmentVariable("WELNONIX_CHROMA5_XYY", "0.64 0.33 21.26");
            LicensedMeter licence = Licence(MeterType.Chroma5, "50123", SoftwareLevel.Professional);
            Chroma5 meter = new Chroma5(licence);
            meter.Initialize();
            Assert.True(meter.IsConnected());
            Assert.Equal("50123", meter.GetSerialNumber());
            // 100 / 60 is about 1.666667, compared to six places.
            Assert.Equal(100 / 60.0, meter.GetIntegrationTime(), 6);
            Assert.Equal("SipCal64 stand-in", meter.GetVersion());
            // At Professional level the raw reading comes back until a mode is chosen; after that
            // the same +0.01, -0.01, +1 shift as for K10 is expected.
            AssertReading(0.64, 0.33, 21.26, meter.TriggerMeasurement(MeasurementType.Single, ColorLib.Red));
            meter.CorrectionMode = Mode.EbuSkin;
            AssertReading(0.65, 0.32, 22.26, meter.TriggerMeasurement(MeasurementType.Single, ColorLib.Red));
            meter.Disconnect();
        }

        [Fact]
        public void Dtp94ReadsItsLibraryUnderACommaCulture()
        {
            Environment.SetEnvironmentVariable("WELNONIX_DTP94_SERIAL", "94001");
            Environment.SetEnvironmentVariable("WELNONIX_DTP94_XYY", "0.3127 0.329 21.8");
            Dpt94 meter = new Dpt94(Licence(MeterType.Dtp94, "94001", SoftwareLevel.full));
            meter.Initialize();
            Assert.True(meter.IsConnected());
            Assert.Equal("94001", meter.GetSerialNumber());
            // Calibrate reports its result as a string, and this driver answers "True".
            Assert.Equal("True", meter.Calibrate());
            // Only the measurement runs under the comma culture; Initialize and Calibrate run
            // under the previous one.
            UnderCommaCulture(() => AssertReading(0.3127, 0.329, 21.8, meter.TriggerMeasurement(MeasurementType.Single, ColorLib.White)));
            meter.Disconnect();
            // After Disconnect the meter must report itself disconnected.
            Assert.False(meter.IsConnected());
        }

        [Fact]
        public void EyeOneAndEyeOneProReadTheirLibrary()
        {
            // Both classes read the same two variables, so one serial number and one reading serve
            // both passes of the loop.
            Environment.SetEnvironmentVariable("WELNONIX_EYEONE_SERIAL", "i1-555");
            Environment.SetEnvironmentVariable("WELNONIX_EYEONE_XYY", "0.30 0.60 71.5");
            foreach (MeterBase meter in new MeterBase[] { new EyeOne(Licence(MeterType.EyeOne, "i1-555", SoftwareLevel.full)), new EyeOnePro(Licence(MeterType.EyeOnePro, "i1-555", SoftwareLevel.full)) })
            {
                meter.Initialize();
                Assert.True(meter.IsConnected());
                Assert.Equal("i1-555", meter.GetSerialNumber());
                // "eNoError" is the success reply this library's Calibrate is expected to give.
                Assert.Equal("eNoError", meter.Calibrate());
                AssertReading(0.30, 0.60, 71.5, meter.TriggerMeasurement(MeasurementType.Single, ColorLib.Green));
                meter.Disconnect();
            }
        }

        [Fact]
        public void HubbleReadsItsLibrary()
        {
            Environment.SetEnvironmentVariable("WELNONIX_HUBBLE_SERIAL", "7007");
            Environment.SetEnvironmentVariable("WELNONIX_HUBBLE_XYY", "0.15 0.06 7.2");
            Hubble meter = new Hubble(Licence(MeterType.Hubble, "7007", SoftwareLevel.full));
            meter.Initialize();
            Assert.True(meter.IsConnected());
            Assert.Equal("7007", meter.GetSerialNumber());
            Assert.Equal("SpotMeterSDK stand-in", meter.GetVersion());
            // "gmbSpotSuccess" is the success reply expected from this library's Calibrate.
            Assert.Equal("gmbSpotSuccess", meter.Calibrate());
            AssertReading(0.15, 0.06, 7.2, meter.TriggerMeasurement(MeasurementType.Single, ColorLib.Blue));
            meter.Disconnect();
        }

        [Fact]
        public void Sp100ResetSendsReset()
        {
            using (SerialDevice device = new SerialDevice("hdg", "SP1"))
            {
                // Sp100 takes its port in the constructor, and the port is opened directly instead
                // of through Initialize, so Reset sends the only line.
                Sp100 meter = new Sp100(device.NewPort(), Licence(MeterType.Sp100, "SP1", SoftwareLevel.full));
                meter.SPort.Open();
                Assert.True(meter.Reset());
                meter.Disconnect();
                // Exactly one line, "*RST", must have been received.
                Assert.Equal(new[] { "*RST" }, device.Received(1));
            }
        }

        [Fact]
        public void SerialPortTestLogsTheGeneratorsVersion()
        {
            using (SerialDevice device = new SerialDevice("hdg", "HDG-9"))
            {
                // The form gets the port by ref, alongside a generator built on the same port
                // object.
                System.IO.Ports.SerialPort port = new System.IO.Ports.SerialPort();
                using (frmSerialPort form = new frmSerialPort(new Hdg4000(port), ref port))
                {
                    form.Show();
                    ((ComboBox)form.Controls.Find("serialPortControl1", true).Single().Controls.OfType<ComboBox>().First()).Text = device.Port;
                    ((Button)form.Controls.Find("btnTest", true).Single()).PerformClick();
                    ListBox log = (ListBox)form.Controls.Find("lbTestLog", true).Single();
                    // The Test button must log the generator's version line and end the log with
                    // "Test Successful".
                    Assert.Contains("HDG stand-in HDG-9", log.Items.Cast<string>());
                    Assert.Equal("Test Successful", log.Items.Cast<string>().Last());
                    ((Button)form.Controls.Find("btnCancel", true).Single()).PerformClick();
                    // Cancel must leave the caller's port with a name other than the one typed
                    // into the form.
                    Assert.NotEqual(device.Port, port.PortName);
                }
                // "Ver?", from the Test button, is the only line the device received.
                Assert.Equal(new[] { "Ver?" }, device.Received(1));
            }
        }
    }
}
