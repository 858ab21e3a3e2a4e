/*
 * At start-up it loads the settings and the licence, offering to import a licence file when none
 * is found, and offers to recover the last session after an unclean exit. It then registers a new
 * autosave file and marks the exit as not clean until the form closes. Each Screens item replaces
 * the open screen through ShowScreen, which wires that screen's help, colour and environment
 * events. Colour events are turned into generator calls. The Hardware menu chooses the generator
 * and rebuilds the submenus of what it supports. New, Open and Options raise environmentChanged so
 * the open screen can react.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using WelnoNix.Controls;
using WelnoNix.Controls.Calibration;
using WelnoNix.Controls.Fx;
using WelnoNix.Controls.OptionsControls;
using WelnoNix.Controls.Wpf;
using WelnoNix.Hardware.ColorGenerators;
using WelnoNix.Hardware.ColorGenerators.Accupel;
using WelnoNix.Hardware.ColorGenerators.BuiltIn;
using WelnoNix.Hardware.ColorGenerators.QuantumData;
using WelnoNix.Hardware.ColorGenerators.Sencore;
using WelnoNix.IO;
using WelnoNix.Licensing;
using WelnoNix.Session;
using WelnoNix.Settings;

namespace WelnoNix
{
    /// <summary>
    /// The main window. It holds the settings, the session and the licence, shows one calibration
    /// screen at a time, drives the pattern generator from the screens, autosaves the session and
    /// tells the open screen when the settings or the session change. Whatever hosts WPF is
    /// created only in its own menu handler, so this form itself needs no WPF.
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// Passed by ref to every screen and dialog. Unless the autosave interval changed, the
        /// timer keeps the values read at start-up.
        /// </summary>
        public ApplicationSettings settings;
        /// <summary>
        /// Replaced by New, Open or recovery. After New or Open, OnEnvironmentChanged tells the
        /// open screen.
        /// </summary>
        public CalibrationSession session;
        public LicenseObject license;
        /// <summary>
        /// Handed to the meter configuration for the meters' dark readings.
        /// </summary>
        public Timer darkReadingTimer;

        /// <summary>
        /// Null until the first Screens item is chosen.
        /// </summary>
        private BaseControl screen;
        /// <summary>
        /// This run's autosave file. It stays listed in settings.SessionFiles until a clean exit
        /// removes it.
        /// </summary>
        private string autoSaveFile;

        /// <summary>
        /// Raised with this form as sender after the settings or the session change; the open
        /// screen's environment_changed handles it.
        /// </summary>
        public event EventHandler environmentChanged;

        public frmMain()
        {
            InitializeComponent();
            settings = ClassSerialiizer.LoadAppSettings();
            if (settings == null)
            {
                settings = new ApplicationSettings();
            }
            // Created before recovery runs, so RecoverSession can replace it.
            session = new CalibrationSession(ref settings);
            license = ClassSerialiizer.LoadLicense(settings.BType);
            if (license == null)
            {
                if (MessageBox.Show("No licence was found. Do you want to import a licence file?", "Licence",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // ImportLicense returns null for a bad or empty file; the empty licence below
                    // then keeps license from ever being null.
                    license = ImportLicense();
                }
                if (license == null)
                {
                    license = new LicenseObject();
                }
            }
            // This must run before this run's file is added to SessionFiles, because
            // RecoverSession takes the last entry of that list.
            RecoverSession();
            // CleanExit stays false until a normal exit, so a crash is noticed at the next start.
            autoSaveFile = AutoSave.GetNewFileName();
            settings.SessionFiles.Add(autoSaveFile);
            settings.CleanExit = false;
            // Saved at once, so the flag and the file list are on disk before the first autosave.
            ClassSerialiizer.SaveAppSettings(settings);
            tAutoSave.Interval = settings.AutoSaveInterval;
            tAutoSave.Enabled = settings.AutoSaveEnabled;
            UpdateGeneratorMenus();
        }

        public void OnEnvironmentChanged()
        {
            // With no screen open there are no subscribers and nothing is raised.
            if (environmentChanged != null)
            {
                environmentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads a licence file; one that holds meters is saved as this installation's licence.
        /// Returns null when the file is not valid or holds no meter.
        /// </summary>
        private LicenseObject ImportLicense()
        {
            LicenseObject imported = ClassSerialiizer.ImportLicense();
            // An empty licence is neither saved nor returned, so the caller keeps the licence it
            // has.
            if (imported == null || imported.Meters.Count == 0)
            {
                return null;
            }
            ClassSerialiizer.SaveLicense(imported, settings.BType);
            return imported;
        }

        #region Autosave

        /// <summary>
        /// After an exit that was not clean, offers the session autosaved last.
        /// </summary>
        private void RecoverSession()
        {
            // Returns at once after a clean exit or when no autosave file is listed.
            if (settings.CleanExit || settings.SessionFiles.Count == 0)
            {
                return;
            }
            // Only the newest entry is looked at; any older entries stay in the list.
            string last = settings.SessionFiles[settings.SessionFiles.Count - 1];
            if (AutoSave.FileExists(last) && MessageBox.Show("WelnoNix was not closed normally. Do you want to open the session saved last?",
                "Recover Session", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // A file that fails to load leaves the fresh session in place.
                CalibrationSession recovered = AutoSave.LoadSession(last, ref settings);
                if (recovered != null)
                {
                    session = recovered;
                    session.SetPrefs(ref settings);
                }
            }
            // The file is deleted and unlisted whether the user accepts, declines or the load
            // fails, so it is offered only once.
            AutoSave.DeleteFile(last);
            settings.SessionFiles.Remove(last);
        }

        private void tAutoSave_Tick(object sender, EventArgs e)
        {
            // Each tick overwrites the same file with the whole current session.
            AutoSave.SaveSession(session, autoSaveFile);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Autosaving stops before the file below is deleted, so no later tick writes it again.
            tAutoSave.Stop();
            if (screen != null)
            {
                screen.StopBackgroundProcess();
            }
            AutoSave.DeleteFile(autoSaveFile);
            settings.SessionFiles.Remove(autoSaveFile);
            // Only this path sets the flag, so any exit that skips OnFormClosed leads to a
            // recovery offer at the next start.
            settings.CleanExit = true;
            ClassSerialiizer.SaveAppSettings(settings);
            base.OnFormClosed(e);
        }

        #endregion

        #region File

        private void miNewSession_Click(object sender, EventArgs e)
        {
            // The old session is dropped without being saved.
            session = new CalibrationSession(ref settings);
            OnEnvironmentChanged();
        }

        private void miOpenSession_Click(object sender, EventArgs e)
        {
            // A null result leaves the current session and screen untouched.
            CalibrationSession opened = ClassSerialiizer.LoadSessionFile();
            if (opened != null)
            {
                session = opened;
                session.SetPrefs(ref settings);
                OnEnvironmentChanged();
            }
        }

        private void miSaveSession_Click(object sender, EventArgs e)
        {
            ClassSerialiizer.SaveSessionFile(session);
        }

        private void miImportLicence_Click(object sender, EventArgs e)
        {
            LicenseObject imported = ImportLicense();
            if (imported != null)
            {
                license = imported;
            }
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Screens

        /// <summary>
        /// Replaces the open screen, stopping its measurements first, and shows white.
        /// </summary>
        private void ShowScreen(BaseControl newScreen)
        {
            // Order: stop the screen's measurements, unsubscribe it from environmentChanged, then
            // remove and dispose it, so a disposed screen never gets the event.
            if (screen != null)
            {
                screen.StopBackgroundProcess();
                environmentChanged -= screen.environment_changed;
                pnlScreen.Controls.Remove(screen);
                screen.Dispose();
            }
            screen = newScreen;
            screen.Dock = DockStyle.Fill;
            screen.rHelp += screen_rHelp;
            screen.colorChanged += screen_colorChanged;
            environmentChanged += screen.environment_changed;
            pnlScreen.Controls.Add(screen);
            // After each screen switch, the generator, when enabled, shows white.
            if (settings.SignalGeneratorEnabled && settings.SignalGenerator != null)
            {
                settings.SignalGenerator.White(settings.SignalGeneratorPatternType);
            }
        }

        private void miGamma_Click(object sender, EventArgs e)
        {
            ShowScreen(new GammaControl(ref settings, ref session));
        }

        private void miColorManagement_Click(object sender, EventArgs e)
        {
            ShowScreen(new ColorManagementControl(ref settings, ref session));
        }

        private void miAdvancedColorManagement_Click(object sender, EventArgs e)
        {
            ShowScreen(new AdvancedColorManagementControl(ref settings, ref session));
        }

        private void miColorDecoding_Click(object sender, EventArgs e)
        {
            ShowScreen(new ColorDecodingControl(ref settings, ref session));
        }

        private void miRawData_Click(object sender, EventArgs e)
        {
            ShowScreen(new RawDataControl(ref settings, ref session));
        }

        private void miReports_Click(object sender, EventArgs e)
        {
            ShowScreen(new ReportControl(ref settings, ref session));
        }

        /// <summary>
        /// Shows on the generator the colour or grey level of the radio button checked on the
        /// screen (rbRed ... rbWhite, rb0 ... rb100, where 100 % is white). A screen without such
        /// a button passes the colour of its selected patch instead.
        /// </summary>
        private void screen_colorChanged(object sender, ColorChangedEventArgs e)
        {
            ICGenBase generator = settings.SignalGenerator;
            if (!settings.SignalGeneratorEnabled || generator == null)
            {
                return;
            }
            PatternType pattern = settings.SignalGeneratorPatternType;
            // The controls are searched depth first in Controls order, and the first checked
            // button whose name starts with "rb" and is known decides. For example, rb80 gives
            // GrayScale(pattern, 80) and rb100 gives White.
            foreach (RadioButton rb in AllControls((Control)sender).OfType<RadioButton>().Where(r => r.Checked && r.Name.StartsWith("rb")))
            {
                int level;
                switch (rb.Name.Substring(2))
                {
                    case "Red": generator.Red(pattern); return;
                    case "Green": generator.Green(pattern); return;
                    case "Blue": generator.Blue(pattern); return;
                    case "Yellow": generator.Yellow(pattern); return;
                    case "Cyan": generator.Cyan(pattern); return;
                    case "Magenta": generator.Magenta(pattern); return;
                    case "White": generator.White(pattern); return;
                    default:
                        // A name that is neither a colour nor a number, such as rbAll, is skipped
                        // and the search goes on with the next checked button.
                        if (int.TryParse(rb.Name.Substring(2), out level))
                        {
                            if (level == 100) generator.White(pattern);
                            else generator.GrayScale(pattern, level);
                            return;
                        }
                        break;
                }
            }
            // Reached only when no checked button is recognised. The event's bytes are sent as
            // they are; after the parameterless constructor they are all 0.
            generator.ColorByRgb(pattern, e.R, e.G, e.B);
        }

        /// <summary>
        /// Lazy, recursive and in pre-order: each child is returned before its own children, and
        /// the parent itself is left out.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>
        /// The help paths are written with backslashes; the viewer gets the system's separator.
        /// </summary>
        private void screen_rHelp(object sender, HelpRequestEventArgs e)
        {
            Help.ShowHelp(this, e.HelpContext.Replace('\\', Path.DirectorySeparatorChar));
        }

        #endregion

        #region Hardware

        private void miMeter_Click(object sender, EventArgs e)
        {
            // Settings, the dark-reading timer and the licence go in by ref. The dialog is modal
            // and is disposed when it closes.
            using (frmMeterConfigurationNew meters = new frmMeterConfigurationNew(ref settings, ref darkReadingTimer, ref license))
            {
                meters.rHelp += screen_rHelp;
                meters.ShowDialog(this);
            }
        }

        /// <summary>
        /// Creates the chosen generator; a serial one gets its port set in frmSerialPort, VideoMix
        /// leaves the program without a generator.
        /// </summary>
        private void SelectGenerator(SignalGeneratorType type)
        {
            // One port object is shared by the serial generator and frmSerialPort. Any type not
            // listed here, VideoMix among them, leaves generator null.
            SerialPort port = new SerialPort();
            ICGenBase generator = null;
            switch (type)
            {
                case SignalGeneratorType.BuiltIn:
                    generator = CreateColorWindow();
                    break;
                case SignalGeneratorType.Accupel_Hdg4000:
                    generator = new Hdg4000(port);
                    break;
                case SignalGeneratorType.Accupel_Hdg3000:
                    generator = new Hdg3000(port);
                    break;
                case SignalGeneratorType.QuantumData_780:
                    generator = new Qd780(port);
                    break;
                case SignalGeneratorType.Sencore_VP403:
                    generator = new Vp40x(port);
                    break;
            }
            // Only serial generators get the port dialog, and its result is not checked.
            if (generator != null && type != SignalGeneratorType.BuiltIn)
            {
                using (frmSerialPort portForm = new frmSerialPort(generator, ref port))
                {
                    portForm.ShowDialog(this);
                }
            }
            // A previous built-in colour window is a Form and is closed here, after the new
            // generator has been made.
            if (settings.SignalGenerator is Form)
            {
                ((Form)settings.SignalGenerator).Close();
            }
            settings.SignalGenType = type;
            settings.SignalGenerator = generator;
            // The enabled flag follows whether a generator exists, so choosing VideoMix turns the
            // generator off.
            settings.SignalGeneratorEnabled = generator != null;
            UpdateGeneratorMenus();
        }

        private ICGenBase CreateColorWindow()
        {
            frmColorWindow window = new frmColorWindow();
            window.TopMost = settings.SignalGeneratorAlwaysOnTop;
            window.Show();
            return window;
        }

        /// <summary>
        /// Lists what the generator supports; choosing an entry applies it.
        /// </summary>
        private void UpdateGeneratorMenus()
        {
            // A disabled generator counts as none: no type is checked and the three submenus stay
            // empty.
            ICGenBase generator = settings.SignalGeneratorEnabled ? settings.SignalGenerator : null;
            foreach (ToolStripMenuItem item in miGeneratorType.DropDownItems)
            {
                // Tag holds the SignalGeneratorType that InitializeComponent stored on each item.
                item.Checked = generator != null && (SignalGeneratorType)item.Tag == settings.SignalGenType;
            }
            miFullField.Checked = settings.SignalGeneratorPatternType == PatternType.Fields;
            miWindow.Checked = settings.SignalGeneratorPatternType == PatternType.Windows;
            // The submenus are cleared before they are rebuilt, so repeated calls do not add
            // duplicates.
            miResolution.DropDownItems.Clear();
            miColorFormat.DropDownItems.Clear();
            miTestPatterns.DropDownItems.Clear();
            if (generator == null)
            {
                return;
            }
            foreach (PatternResolution resolution in generator.GetSupportedResolutions())
            {
                // Each handler captures its own copy of the value and the generator that was
                // current when the menu was built. SelectGenerator rebuilds the menus, so they
                // stay in step with the generator.
                PatternResolution chosen = resolution;
                miResolution.DropDownItems.Add(Describe(resolution), null, delegate
                {
                    generator.SetResolution(chosen);
                    settings.SignalGeneratorResolution = chosen;
                });
            }
            foreach (PatternColorFormat format in generator.GetSupportedColorFormats())
            {
                PatternColorFormat chosen = format;
                miColorFormat.DropDownItems.Add(Describe(format), null, delegate
                {
                    generator.SetFormat(chosen);
                    settings.SignalGeneratorColorFromat = chosen;
                });
            }
            foreach (Patterns pattern in generator.GetSupportedPatterns())
            {
                Patterns chosen = pattern;
                miTestPatterns.DropDownItems.Add(pattern.ToString(), null, delegate { generator.DisplayPattern(chosen); });
            }
        }

        /// <summary>
        /// The Description of an enum value, or its name.
        /// </summary>
        private static string Describe(object value)
        {
            // An enum's members are its public static fields. The first field with a Description
            // whose value equals the argument gives the text; members that share a value resolve
            // to the first one declared with a Description.
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (description != null && field.GetValue(null).Equals(value))
                {
                    return description.Description;
                }
            }
            return value.ToString();
        }

        private void miPatternType_Click(object sender, EventArgs e)
        {
            // Both menu items share this handler, and sender tells them apart.
            settings.SignalGeneratorPatternType = sender == miWindow ? PatternType.Windows : PatternType.Fields;
            UpdateGeneratorMenus();
        }

        #endregion

        #region Tools and Help

        private void miOptions_Click(object sender, EventArgs e)
        {
            // The options page edits settings directly. They are saved and announced however the
            // dialog is closed.
            using (Form options = new Form { Text = "Options", ClientSize = new System.Drawing.Size(436, 350), FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                options.Controls.Add(new OptionsDeMothodControl(ref settings) { Dock = DockStyle.Fill });
                options.Controls.Add(ok);
                options.AcceptButton = ok;
                options.ShowDialog(this);
            }
            ClassSerialiizer.SaveAppSettings(settings);
            OnEnvironmentChanged();
        }

        private void miLumensCalculator_Click(object sender, EventArgs e)
        {
            // Shown modeless; the form is not disposed here.
            Form calculator = new Form { Text = "Lumens Calculator", ClientSize = new System.Drawing.Size(300, 430) };
            calculator.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new FxLumensCalculator() });
            calculator.Show(this);
        }

        private void miHelpContents_Click(object sender, EventArgs e)
        {
            // The path is built with backslashes, which screen_rHelp converts.
            screen_rHelp(this, new HelpRequestEventArgs(ClassSerialiizer.GetInstallPath() + "\\Help\\DisplayCal.htm"));
        }

        #endregion

        #region Designer

        private MenuStrip menuStrip1;
        private ToolStripMenuItem miFile;
        private ToolStripMenuItem miScreens;
        private ToolStripMenuItem miHardware;
        private ToolStripMenuItem miGeneratorType;
        private ToolStripMenuItem miFullField;
        private ToolStripMenuItem miWindow;
        private ToolStripMenuItem miResolution;
        private ToolStripMenuItem miColorFormat;
        private ToolStripMenuItem miTestPatterns;
        private ToolStripMenuItem miTools;
        private ToolStripMenuItem miHelp;
        private Panel pnlScreen;
        private Timer tAutoSave;
        private IContainer components;

        /// <summary>
        /// components owns both timers, so they are disposed with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the menus and timers. The generator types come from the enum, with underscores
        /// shown as spaces: Accupel_Hdg4000 becomes "Accupel Hdg4000". The panel is added before
        /// the menu strip, so the menu docks first at the top and the panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            menuStrip1 = new MenuStrip();
            miFile = new ToolStripMenuItem("&File");
            miScreens = new ToolStripMenuItem("&Screens");
            miHardware = new ToolStripMenuItem("&Hardware");
            miGeneratorType = new ToolStripMenuItem("Signal &Generator");
            miFullField = new ToolStripMenuItem("&Full Field", null, miPatternType_Click);
            miWindow = new ToolStripMenuItem("&Window", null, miPatternType_Click);
            miResolution = new ToolStripMenuItem("&Resolution");
            miColorFormat = new ToolStripMenuItem("&Color Format");
            miTestPatterns = new ToolStripMenuItem("&Test Patterns");
            miTools = new ToolStripMenuItem("&Tools");
            miHelp = new ToolStripMenuItem("&Help");
            pnlScreen = new Panel();
            darkReadingTimer = new Timer(components);
            tAutoSave = new Timer(components);
            SuspendLayout();
            miFile.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("&New Session", null, miNewSession_Click),
                new ToolStripMenuItem("&Open Session...", null, miOpenSession_Click),
                new ToolStripMenuItem("&Save Session...", null, miSaveSession_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem("&Import Licence...", null, miImportLicence_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem("E&xit", null, miExit_Click) });
            miScreens.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("&Gamma", null, miGamma_Click),
                new ToolStripMenuItem("&Primary and Secondary Colors", null, miColorManagement_Click),
                new ToolStripMenuItem("&Advanced Color Management", null, miAdvancedColorManagement_Click),
                new ToolStripMenuItem("Color &Decoding", null, miColorDecoding_Click),
                new ToolStripMenuItem("&Raw Data", null, miRawData_Click),
                new ToolStripMenuItem("R&eports", null, miReports_Click) });
            foreach (SignalGeneratorType type in Enum.GetValues(typeof(SignalGeneratorType)))
            {
                SignalGeneratorType chosen = type;
                miGeneratorType.DropDownItems.Add(new ToolStripMenuItem(type.ToString().Replace('_', ' '), null, delegate { SelectGenerator(chosen); }) { Tag = type });
            }
            miHardware.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("&Meter...", null, miMeter_Click),
                new ToolStripSeparator(),
                miGeneratorType, miFullField, miWindow, miResolution, miColorFormat, miTestPatterns });
            miTools.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("&Options...", null, miOptions_Click),
                new ToolStripMenuItem("&Lumens Calculator...", null, miLumensCalculator_Click) });
            miHelp.DropDownItems.Add(new ToolStripMenuItem("&Contents", null, miHelpContents_Click));
            menuStrip1.Items.AddRange(new ToolStripItem[] { miFile, miScreens, miHardware, miTools, miHelp });
            pnlScreen.Dock = DockStyle.Fill;
            pnlScreen.Name = "pnlScreen";
            tAutoSave.Tick += tAutoSave_Tick;
            Controls.Add(pnlScreen);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
            ClientSize = new System.Drawing.Size(820, 680);
            Name = "frmMain";
            Text = "WelnoNix";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
