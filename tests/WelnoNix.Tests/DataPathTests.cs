/*
 * Runs the settings, session and licence storage through real files in the program's data folder:
 * settings are saved and reloaded, a filled-in session goes through AutoSave and back, the same
 * session is exported as CSV under a comma-decimal culture, and missing or damaged licence files
 * load as null. Tests that write a file remove it in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.IO;
using WelnoNix.Session;
using WelnoNix.Settings;
using Xunit;

namespace WelnoNix.Tests
{
    /// <summary>
    /// Tests that write to the program's data folder; they run one at a time.
    /// </summary>
    [Collection("data folder")]
    public class DataPathTests
    {
        private static string DataFile(string name)
        {
            // Builds the path of a named file in the folder ClassSerialiizer.GetDataPath returns,
            // so the tests can delete the settings and licence files there before and after use.
            return Path.Combine(ClassSerialiizer.GetDataPath(), name);
        }

        private static CalibrationSession SessionWithReadings(ref ApplicationSettings settings)
        {
            // Only some pre-calibration readings and the customer's first name are set; every
            // other reading keeps its default, which the CSV test relies on, and Gray100's x
            // differs from Gray50's so a reload into the wrong slot would show.
            CalibrationSession session = new CalibrationSession(ref settings);
            session.PreCalibrationGrayScale.Gray50 = new xyY(0.3127, 0.329, 21.8, ColorLib.White, new Offset());
            session.PreCalibrationGrayScale.Gray100 = new xyY(0.3227, 0.329, 100, ColorLib.White, new Offset());
            session.PreCalibrationGrayScale.Gamma50 = new Gamma(21.8, 2.2, 0.5, 100);
            session.PreColorGamut.Red = new xyY(0.64, 0.33, 21.26, ColorLib.Red, new Offset());
            session.PreColorGamut.White = new xyY(0.3127, 0.329, 100, ColorLib.White, new Offset());
            session.Settings.Customer.FirstName = "Ada";
            return session;
        }

        [Fact]
        public void SettingsAreSavedAndLoadedAgain()
        {
            // Deleting first makes the load start from no file, where LoadAppSettings must return
            // null and Dialogs.Run's result must be empty.
            File.Delete(DataFile("WelnoNix.config"));
            ApplicationSettings loaded = null;
            Assert.Empty(Dialogs.Run(() => loaded = ClassSerialiizer.LoadAppSettings()));
            Assert.Null(loaded);

            ApplicationSettings settings = new ApplicationSettings();
            settings.DeltaECalculation = DeltaE.CIELUV;
            settings.ColorSystemSetting = ColorSystem.PAL;
            try
            {
                Assert.Empty(Dialogs.Run(() => ClassSerialiizer.SaveAppSettings(settings)));
                Assert.Empty(Dialogs.Run(() => loaded = ClassSerialiizer.LoadAppSettings()));
                Assert.Equal(DeltaE.CIELUV, loaded.DeltaECalculation);
                Assert.Equal(ColorSystem.PAL, loaded.ColorSystemSetting);
                Assert.Equal(settings.AutoSaveInterval, loaded.AutoSaveInterval);
            }
            finally
            {
                File.Delete(DataFile("WelnoNix.config"));
            }
        }

        [Fact]
        public void SettingsWithAWindowListeningAreSerializedWithoutIt()
        {
            ApplicationSettings settings = new ApplicationSettings();
            using (System.Windows.Forms.Form listener = new System.Windows.Forms.Form())
            {
                settings.changed += (sender, e) => listener.Text = "changed";
                // BinaryFormatter serializes an event's delegates together with their targets, and
                // Form is not serializable, so this passes only if the changed event is left out
                // of the serialized settings.
                new BinaryFormatter().Serialize(Stream.Null, settings);
            }
        }

        [Fact]
        public void AutoSavedSessionIsReadBack()
        {
            ApplicationSettings settings = new ApplicationSettings();
            CalibrationSession session = SessionWithReadings(ref settings);
            string name = AutoSave.GetNewFileName();
            try
            {
                AutoSave.SaveSession(session, name);
                Assert.True(AutoSave.FileExists(name));
                CalibrationSession loaded = null;
                var titles = Dialogs.Run(() => loaded = AutoSave.LoadSession(name, ref settings));
                Assert.Equal(new[] { "Load Complete" }, titles);
                Assert.Equal(0.3227, loaded.PreCalibrationGrayScale.Gray100.XValue, 10);
                Assert.Equal(21.26, loaded.PreColorGamut.Red.YyValue, 10);
                Assert.Equal(ColorLib.Red, loaded.PreColorGamut.Red.Color);
                // 2.1976 is log(21.8 / 100) / log 0.5, so the gamma step's inputs must come back,
                // not only the colour readings.
                Assert.Equal(2.1976, loaded.PreCalibrationGrayScale.Gamma50.MeasuredGamma, 4);
                Assert.Equal("Ada", loaded.Settings.Customer.FirstName);
            }
            finally
            {
                AutoSave.DeleteFile(name);
            }
            Assert.False(AutoSave.FileExists(name));
        }

        [Fact]
        public void SessionExportsTwelveCsvRowsUnderACommaCulture()
        {
            ApplicationSettings settings = new ApplicationSettings();
            CalibrationSession session = SessionWithReadings(ref settings);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German formatting uses a comma as decimal separator, so the expected "0.3127" and
            // the fixed field counts only hold if the export writes numbers with a point whatever
            // the culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            string[] rows;
            try
            {
                rows = session.ExportCsv().Split(new[] { "\r\n" }, StringSplitOptions.None);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Each of the twelve rows ends in \r\n, so the split leaves a thirteenth, empty
            // element.
            Assert.Equal(13, rows.Length);
            Assert.Equal("", rows[12]);
            // Pre grey scale: x, y, Y of 0 to 100 %, each value followed by a comma.
            Assert.Equal(12, rows[0].Split(',').Length);
            // Rows 0 to 2 hold x, y and Y; the column is percent / 10, so index 5 is Gray50's x
            // and index 10 of the Y row is Gray100's 100.
            Assert.Equal("0.3127", rows[0].Split(',')[5]);
            Assert.Equal("100", rows[2].Split(',')[10]);
            // Pre gamut: R, G, B, Y, C, M, W.
            Assert.Equal(8, rows[3].Split(',').Length);
            Assert.Equal("0.64", rows[3].Split(',')[0]);
            // Rows 3 to 5 are the gamut's x, y and Y, so column 0 of row 5 is red's 21.26 and
            // column 6 is white's 100.
            Assert.Equal("21.26", rows[5].Split(',')[0]);
            Assert.Equal("100", rows[5].Split(',')[6]);
            // The six later rows have no readings set, so they must hold only zeros and the
            // trailing empty field.
            Assert.True(rows.Skip(6).Take(6).All(r => r.Split(',').All(v => v == "0" || v == "")));
        }

        [Fact]
        public void MissingOrDamagedLicenceLoadsAsNull()
        {
            string path = DataFile("WelnoNix.lic");
            File.Delete(path);
            Assert.Null(ClassSerialiizer.LoadLicense(BuildType.Standard));
            try
            {
                // A file of sixteen bytes that are not a licence must also load as null rather
                // than throw.
                File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 });
                Assert.Null(ClassSerialiizer.LoadLicense(BuildType.Standard));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
