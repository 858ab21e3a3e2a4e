using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Controls.Calibration;
using WelnoNix.IO;
using WelnoNix.Session;
using WelnoNix.Settings;
using Xunit;

namespace WelnoNix.Tests
{
    /// <summary>
    /// The program as it starts and as its screens run; it shares the data folder with the other
    /// tests there, and reads its reports from the install folder.
    /// </summary>
    [Collection("data folder")]
    public class ProgramTests : IClassFixture<InstallFolder>
    {
        private static string DataFile(string name)
        {
            return Path.Combine(ClassSerialiizer.GetDataPath(), name);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void StartWithoutLicenceOrSettingsShowsTheMainWindowWithAnEmptyLicence()
        {
            File.Delete(DataFile("WelnoNix.config"));
            File.Delete(DataFile("WelnoNix.lic"));
            frmMain main = null;
            var prompts = Dialogs.Run(() => main = new frmMain());
            using (main)
            {
                Assert.Equal(new[] { "Licence" }, prompts);
                Assert.Empty(main.license.Meters);
                Assert.Equal(DeltaE.CIE2000, main.settings.DeltaECalculation);
                Assert.NotNull(main.session.PreColorGamut);
                main.Show();
                Assert.True(main.Visible);
                Assert.Contains("Screens", main.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
                main.Close();
            }
            File.Delete(DataFile("WelnoNix.config"));
        }

        [Fact]
        public void ReportScreenRunsEachReportWithTheDataSetsItsDefinitionNames()
        {
            ApplicationSettings settings = new ApplicationSettings();
            CalibrationSession session = new CalibrationSession(ref settings);
            session.Settings.Customer.LastName = "Lovelace";
            session.Settings.Tv.Model = "KDL-40";
            session.PreCalibrationGrayScale.Gray50 = new xyY(0.3127, 0.329, 21.8, ColorLib.White, new Offset());
            session.PreColorGamut.Red = new xyY(0.64, 0.33, 21.26, ColorLib.Red, new Offset());
            using (Form form = new Form())
            using (ReportControl reports = new ReportControl(ref settings, ref session))
            {
                form.Controls.Add(reports);
                form.Show();
                ReportViewer viewer = Find<ReportViewer>(reports, "reportViewer1");

                Find<RadioButton>(reports, "rbSettings").Checked = true;
                Find<Button>(reports, "btnRunReport").PerformClick();
                Assert.Equal(11, viewer.LocalReport.DataSources.Count);
                Assert.Contains("DataSet dsDarkInput2Post", viewer.Text);
                Assert.Contains("Lovelace", viewer.Text);
                Assert.Contains("KDL-40", viewer.Text);
                Assert.DoesNotContain("(no data source)", viewer.Text);

                Find<RadioButton>(reports, "rbSimpleRs").Checked = true;
                Find<Button>(reports, "btnRunReport").PerformClick();
                Assert.Equal(new[] { "WelnoNix_Reports_PreGrayscaleData", "WelnoNix_Reports_PostGrayscaleData", "WelnoNix_Reports_PreColorGamutData", "WelnoNix_Reports_PostColorGamutData" },
                    viewer.LocalReport.DataSources.Select(s => s.Name));
                Assert.Contains("Parameter company = " + settings.ReportCompanyName, viewer.Text);
                Assert.Contains("Red\t0.64\t0.33\t21.26", viewer.Text);
                Assert.DoesNotContain("(no data source)", viewer.Text);

                Find<RadioButton>(reports, "rbDetailedRs").Checked = true;
                Find<Button>(reports, "btnRunReport").PerformClick();
                Assert.Equal(6, viewer.LocalReport.DataSources.Count);
                // The aggregate gamut holds the Pre, Post and Ref rows; the Ref rows carry the standard's targets.
                Assert.Contains("Ref\tRed\t0.64\t0.33", viewer.Text);
                Assert.Contains("Pre\tRed\t0.64\t0.33\t21.26", viewer.Text);
                Assert.DoesNotContain("(no data source)", viewer.Text);
            }
        }
    }
}
