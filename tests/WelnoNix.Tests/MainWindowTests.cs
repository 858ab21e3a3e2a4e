/*
 * Drives frmMain and its screens as a user would, clicking menu items and buttons found by their
 * text or name, with every modal prompt answered through Dialogs.Run. Start deletes the licence
 * file so each launch raises the licence prompt, which is then declined, and several tests delete
 * WelnoNix.config before and after they run so settings saved by one test cannot leak into the
 * next. Temporary session files and the help viewer script get Guid-based names in the temp
 * folder. Reports are checked by searching the ReportViewer's text for data set names and values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Controls.Calibration;
using WelnoNix.Hardware.ColorGenerators.Accupel;
using WelnoNix.IO;
using WelnoNix.Session;
using WelnoNix.Settings;
using Xunit;

namespace WelnoNix.Tests
{
    /// <summary>
    /// The program as it starts, its screens and the jobs its menu reaches, as a user takes them;
    /// every dialog is answered from the test. It shares the data folder with the other tests
    /// there, and reads its reports from the install folder.
    /// </summary>
    [Collection("data folder")]
    public class MainWindowTests : IClassFixture<InstallFolder>
    {
        /// <summary>
        /// Builds paths under the program's data folder, where both the licence and WelnoNix.config
        /// are kept.
        /// </summary>
        private static string DataFile(string name)
        {
            return Path.Combine(ClassSerialiizer.GetDataPath(), name);
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return Dialogs.All(parent);
        }

        /// <summary>
        /// Walks the menu one level per path entry, matching text with the &amp; mnemonic marks
        /// removed; Single throws when a level has no match or more than one, so a renamed or
        /// duplicated item fails the test right there. For example, ("File", "Save Session...")
        /// finds File on the strip, then Save Session... in its drop-down.
        /// </summary>
        private static ToolStripMenuItem Menu(frmMain main, params string[] path)
        {
            ToolStripItemCollection items = main.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text.Replace("&", "") == text);
                items = item.DropDownItems;
            }
            return item;
        }

        private static void Press(Form dialog, string text)
        {
            // Unlike Menu, this takes the first matching button in control order and throws only
            // when none matches.
            All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>
        /// Answers a file dialog with the given path.
        /// </summary>
        private static void ChooseFile(Form dialog, string path, string button)
        {
            // The file name box is taken to be the first combo box that accepts typed text
            // (DropDown style); the path is typed there and then the named button is pressed.
            All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Press(dialog, button);
        }

        /// <summary>
        /// Starts the program with no licence; the licence prompt is declined.
        /// </summary>
        private static frmMain Start()
        {
            // With the licence removed, the constructor raises the licence prompt, which the
            // handler answers with No.
            File.Delete(DataFile("WelnoNix.lic"));
            frmMain main = null;
            // main is assigned inside the action so it is built while the prompt handler is
            // active; Show runs only after Run returns.
            Dialogs.Run(() => main = new frmMain(), dialog => Press(dialog, "No"));
            main.Show();
            return main;
        }

        private static ReportViewer RunReport(frmMain main, string report)
        {
            // Single requires the Reports screen to be on the window already, so callers open it
            // from the Screens menu first.
            ReportControl screen = All(main).OfType<ReportControl>().Single();
            All(screen).OfType<RadioButton>().Single(r => r.Name == report).Checked = true;
            All(screen).OfType<Button>().Single(b => b.Name == "btnRunReport").PerformClick();
            // The viewer is fetched after the click, so its text holds the report that was just
            // run.
            return All(screen).OfType<ReportViewer>().Single();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants, not only direct children, and demands exactly one control
            // with that name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Exposes BaseControl's protected CalculateDeltaE so the test can call it without a full
        /// screen.
        /// </summary>
        private sealed class DeltaEScreen : BaseControl
        {
            public DeltaEScreen(ref ApplicationSettings settings, ref CalibrationSession session) : base(ref settings, ref session) { }

            public double Of(xyY measured, ColorLib color)
            {
                return CalculateDeltaE(measured, color);
            }
        }

        [Fact]
        public void ScreensComputeTheDeltaEOfTheChosenFormula()
        {
            ApplicationSettings settings = new ApplicationSettings();
            CalibrationSession session = new CalibrationSession(ref settings);
            DeltaEScreen screen = new DeltaEScreen(ref settings, ref session);
            // A measured red with Y 0.2, referenced to a white of Y 1.0 at 0.3127, 0.329; the
            // target comes from the Rec709 definition.
            xyY red = new xyY(0.62, 0.34, 0.2, new xyY(0.3127, 0.329, 1.0), ColorLib.Red, new Offset());
            Lab target = new WelnoNix.ColorScience.ColorDefinition.Rec709().Red.GetLab();
            // CIEDE2000 is the default setting.
            Assert.Equal(Math.Round(red.GetLab().DeltaE2000(target), 1), screen.Of(red, ColorLib.Red));
            // Guards against both sides being 0, which would let the formula checks pass without
            // telling the formulas apart.
            Assert.NotEqual(0, screen.Of(red, ColorLib.Red));
            // The setting is read on each call, so changing it on the same settings object
            // switches the formula.
            settings.DeltaECalculation = DeltaE.CIELAB;
            Assert.Equal(Math.Round(red.GetLab().DeltaECIELab(target), 1), screen.Of(red, ColorLib.Red));
        }

        [Fact]
        public void StartWithoutLicenceOrSettingsShowsTheMainWindowWithAnEmptyLicence()
        {
            // With neither file present, the program starts on defaults and the licence prompt is
            // the only modal window; Dialogs closes it unanswered.
            File.Delete(DataFile("WelnoNix.config"));
            File.Delete(DataFile("WelnoNix.lic"));
            frmMain main = null;
            var prompts = Dialogs.Run(() => main = new frmMain());
            using (main)
            {
                Assert.Equal(new[] { "Licence" }, prompts);
                // The licence holds no meters, ΔE defaults to CIE2000, and the session already has
                // a pre-calibration gamut.
                Assert.Empty(main.license.Meters);
                Assert.Equal(DeltaE.CIE2000, main.settings.DeltaECalculation);
                Assert.NotNull(main.session.PreColorGamut);
                main.Show();
                Assert.True(main.Visible);
                Assert.Contains("Screens", main.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
                main.Close();
            }
            // Any config left by this run is removed, so the next test starts without one.
            File.Delete(DataFile("WelnoNix.config"));
        }

        [Fact]
        public void ReportScreenRunsEachReportWithTheDataSetsItsDefinitionNames()
        {
            ApplicationSettings settings = new ApplicationSettings();
            CalibrationSession session = new CalibrationSession(ref settings);
            // These values must show up in the report text below.
            session.Settings.Customer.LastName = "Lovelace";
            session.Settings.Tv.Model = "KDL-40";
            session.PreCalibrationGrayScale.Gray50 = new xyY(0.3127, 0.329, 21.8, ColorLib.White, new Offset());
            session.PreColorGamut.Red = new xyY(0.64, 0.33, 21.26, ColorLib.Red, new Offset());
            using (Form form = new Form())
            using (ReportControl reports = new ReportControl(ref settings, ref session))
            {
                // ReportControl is hosted in a plain form and shown so that its controls exist
                // before they are clicked.
                form.Controls.Add(reports);
                form.Show();
                ReportViewer viewer = Find<ReportViewer>(reports, "reportViewer1");

                Find<RadioButton>(reports, "rbSettings").Checked = true;
                Find<Button>(reports, "btnRunReport").PerformClick();
                // The settings report binds eleven data sets, and none of them may render as "(no
                // data source)".
                Assert.Equal(11, viewer.LocalReport.DataSources.Count);
                Assert.Contains("DataSet dsDarkInput2Post", viewer.Text);
                Assert.Contains("Lovelace", viewer.Text);
                Assert.Contains("KDL-40", viewer.Text);
                Assert.DoesNotContain("(no data source)", viewer.Text);

                Find<RadioButton>(reports, "rbSimpleRs").Checked = true;
                Find<Button>(reports, "btnRunReport").PerformClick();
                // The simple report uses exactly these four data sources, in this order.
                Assert.Equal(new[] { "WelnoNix_Reports_PreGrayscaleData", "WelnoNix_Reports_PostGrayscaleData", "WelnoNix_Reports_PreColorGamutData", "WelnoNix_Reports_PostColorGamutData" },
                    viewer.LocalReport.DataSources.Select(s => s.Name));
                Assert.Contains("Parameter company = " + settings.ReportCompanyName, viewer.Text);
                // Values appear tab-separated: color, then x, y and Y.
                Assert.Contains("Red\t0.64\t0.33\t21.26", viewer.Text);
                Assert.DoesNotContain("(no data source)", viewer.Text);

                Find<RadioButton>(reports, "rbDetailedRs").Checked = true;
                Find<Button>(reports, "btnRunReport").PerformClick();
                // The detailed report binds six data sources.
                Assert.Equal(6, viewer.LocalReport.DataSources.Count);
                // The aggregate gamut holds the Pre, Post and Ref rows; the Ref rows carry the standard's targets.
                Assert.Contains("Ref\tRed\t0.64\t0.33", viewer.Text);
                Assert.Contains("Pre\tRed\t0.64\t0.33\t21.26", viewer.Text);
                Assert.DoesNotContain("(no data source)", viewer.Text);
            }
        }
        [Fact]
        public void SavedSessionOpensIntoTheOpenReportScreen()
        {
            File.Delete(DataFile("WelnoNix.config"));
            // The Guid in the name keeps separate runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), "welnonix-" + Guid.NewGuid().ToString("N") + ".calx");
            using (frmMain main = Start())
            {
                main.session.Settings.Customer.LastName = "Hopper";
                // Save Session... opens a file dialog; ChooseFile types the path and presses Save,
                // and the written file must then contain the customer name.
                Dialogs.Run(() => Menu(main, "File", "Save Session...").PerformClick(), dialog => ChooseFile(dialog, path, "Save"));
                Assert.Contains("Hopper", File.ReadAllText(path));
                // New Session replaces the session, so the settings report must no longer show the
                // name until the file is opened again.
                Menu(main, "File", "New Session").PerformClick();
                Menu(main, "Screens", "Reports").PerformClick();
                Assert.DoesNotContain("Hopper", RunReport(main, "rbSettings").Text);
                // Opening the file must restore the name both on the session object and in a
                // freshly run report.
                Dialogs.Run(() => Menu(main, "File", "Open Session...").PerformClick(), dialog => ChooseFile(dialog, path, "Open"));
                Assert.Equal("Hopper", main.session.Settings.Customer.LastName);
                Assert.Contains("Hopper", RunReport(main, "rbSettings").Text);
                main.Close();
            }
            // This runs only after the window closes, so a failed assertion above leaves the file
            // in the temp folder.
            File.Delete(path);
        }

        [Fact]
        public void BinarySessionFileOpens()
        {
            ApplicationSettings settings = new ApplicationSettings();
            CalibrationSession saved = new CalibrationSession(ref settings);
            saved.Settings.Customer.LastName = "Lovelace";
            string path = Path.Combine(Path.GetTempPath(), "welnonix-" + Guid.NewGuid().ToString("N") + ".cal");
            using (FileStream file = File.Create(path))
            {
                // Writes the session with BinaryFormatter into a .cal file instead of going
                // through the program's own save.
                new BinaryFormatter().Serialize(file, saved);
            }
            CalibrationSession opened = null;
            Dialogs.Run(() => opened = ClassSerialiizer.LoadSessionFile(), dialog =>
            {
                // The file type box is the combo with two entries whose second is "Session File";
                // it is switched to that entry before the path is typed.
                All(dialog).OfType<ComboBox>().Single(c => c.Items.Count == 2 && c.Items[1].ToString() == "Session File").SelectedIndex = 1;
                ChooseFile(dialog, path, "Open");
            });
            // Deleting before the assertion means only an exception from Run can leave the file
            // behind.
            File.Delete(path);
            Assert.Equal("Lovelace", opened.Settings.Customer.LastName);
        }

        [Fact]
        public void ChangedDeltaEMethodIsSavedWithTheSettings()
        {
            File.Delete(DataFile("WelnoNix.config"));
            using (frmMain main = Start())
            {
                // The Options dialog is modal; the handler checks rbLuv, and Dialogs then closes
                // the dialog.
                Dialogs.Run(() => Menu(main, "Tools", "Options...").PerformClick(),
                    dialog => All(dialog).OfType<RadioButton>().Single(r => r.Name == "rbLuv").Checked = true);
                Assert.Equal(DeltaE.CIELUV, main.settings.DeltaECalculation);
                // Reloading from disk while the window is still open shows the change was written,
                // not only held in memory.
                Assert.Equal(DeltaE.CIELUV, ClassSerialiizer.LoadAppSettings().DeltaECalculation);
                main.Close();
            }
        }

        [Fact]
        public void AutosavedSessionIsRemovedOnExitAndOfferedAfterACrash()
        {
            ApplicationSettings fast = new ApplicationSettings();
            // A short autosave interval is saved before Start, so the first autosave lands within
            // the polling loop below.
            fast.AutoSaveInterval = 200;
            ClassSerialiizer.SaveAppSettings(fast);
            frmMain crashed = Start();
            crashed.session.Settings.Customer.LastName = "Liskov";
            // The last entry of SessionFiles is taken as this session's autosave path.
            string autosave = crashed.settings.SessionFiles.Last();
            // Polls up to 50 times at 50 ms, about 2.5 s; DoEvents lets the window's timer run on
            // this thread while the test waits.
            for (int i = 0; i < 50 && !AutoSave.FileExists(autosave); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(AutoSave.FileExists(autosave));
            // The window goes away without closing, as in a crash.
            crashed.Hide();
            crashed.Dispose();
            // CleanExit stays false because Close never ran.
            Assert.False(ClassSerialiizer.LoadAppSettings().CleanExit);

            frmMain main = null;
            // The second launch must raise, in order, the licence prompt (declined), the recovery
            // offer (accepted) and a completion notice, which the default handling closes.
            List<string> prompts = Dialogs.Run(() => main = new frmMain(), dialog =>
            {
                if (dialog.Text == "Licence") Press(dialog, "No");
                if (dialog.Text == "Recover Session") Press(dialog, "Yes");
            });
            using (main)
            {
                Assert.Equal(new[] { "Licence", "Recover Session", "Load Complete" }, prompts);
                Assert.Equal("Liskov", main.session.Settings.Customer.LastName);
                // Recovery removes the old autosave file.
                Assert.False(AutoSave.FileExists(autosave));
                string current = main.settings.SessionFiles.Last();
                main.Show();
                main.Close();
                // A normal Close removes the new session's autosave file as well.
                Assert.False(AutoSave.FileExists(current));
            }
            ApplicationSettings saved = ClassSerialiizer.LoadAppSettings();
            // After a clean exit, the saved settings record it and list no session files.
            Assert.True(saved.CleanExit);
            Assert.Empty(saved.SessionFiles);
            File.Delete(DataFile("WelnoNix.config"));
        }

        [Fact]
        public void GeneratorMenuListsWhatTheChosenGeneratorSupports()
        {
            File.Delete(DataFile("WelnoNix.config"));
            using (frmMain main = Start())
            {
                // Before any generator is chosen, the Resolution menu is empty.
                Assert.Empty(Menu(main, "Hardware", "Resolution").DropDownItems);
                // Choosing the Hdg4000 opens the serial port dialog, which Dialogs closes without
                // an answer, yet the generator is still selected and enabled.
                Assert.Equal(new[] { "Serial Port Configuration" }, Dialogs.Run(() => Menu(main, "Hardware", "Signal Generator", "Accupel Hdg4000").PerformClick()));
                Assert.IsType<Hdg4000>(main.settings.SignalGenerator);
                Assert.True(main.settings.SignalGeneratorEnabled);
                Assert.Equal(new[] { "1080i", "1080p24", "1080p", "480i", "480p", "720p" },
                    Menu(main, "Hardware", "Resolution").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal(new[] { "RGB Digital", "YPbPr Analog" },
                    Menu(main, "Hardware", "Color Format").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                // The Test Patterns menu lists ten entries for this generator.
                Assert.Equal(10, Menu(main, "Hardware", "Test Patterns").DropDownItems.Count);
                Menu(main, "Hardware", "Window").PerformClick();
                Assert.Equal(Hardware.ColorGenerators.PatternType.Windows, main.settings.SignalGeneratorPatternType);
                // Picking VideoMix turns the generator off and empties the pattern list.
                Menu(main, "Hardware", "Signal Generator", "VideoMix").PerformClick();
                Assert.False(main.settings.SignalGeneratorEnabled);
                Assert.Empty(Menu(main, "Hardware", "Test Patterns").DropDownItems);
                main.Close();
            }
        }

        [Fact]
        public void HelpRequestOpensThePageAtItsAnchor()
        {
            File.Delete(DataFile("WelnoNix.config"));
            string viewer = Path.Combine(Path.GetTempPath(), "welnonix-viewer-" + Guid.NewGuid().ToString("N"));
            string opened = viewer + ".txt";
            // A shell script that writes its arguments to the opened file; MONO_HELP_VIEWER names
            // it, and the test expects the help request to run it, so the recorded arguments show
            // which page and anchor were asked for.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + opened + "\n");
            // The script needs the execute bit before it can be started.
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            using (frmMain main = Start())
            {
                Menu(main, "Screens", "Reports").PerformClick();
                All(main).OfType<ReportControl>().Single().OnHelpRequest(
                    new HelpRequestEventArgs(ClassSerialiizer.GetInstallPath() + "\\Help\\DisplayCal.htm#Setting_Gamma.htm"));
                // Waits up to 40 times at 50 ms, about 2 s, for the script to write its file.
                for (int i = 0; i < 40 && !File.Exists(opened); i++) Thread.Sleep(50);
                // The text before '#' is the page path as passed to the viewer; File.ReadAllText
                // must be able to open it here, and the page must contain an element with the
                // anchor's id.
                string page = File.ReadAllText(opened).Trim().Split('#')[0];
                Assert.EndsWith("#Setting_Gamma.htm", File.ReadAllText(opened).Trim());
                Assert.Contains("id=\"Setting_Gamma.htm\"", File.ReadAllText(page));
                main.Close();
            }
            // Clearing the variable keeps later tests from starting the script.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
            File.Delete(viewer);
            File.Delete(opened);
            File.Delete(DataFile("WelnoNix.config"));
        }
    }
}
