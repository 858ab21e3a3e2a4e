using System;
using System.Windows.Forms;
using WelnoNix.Controls.Calibration;
using WelnoNix.Controls.Wpf;
using WelnoNix.IO;
using WelnoNix.Licensing;
using WelnoNix.Session;
using WelnoNix.Settings;

namespace WelnoNix
{
    /// <summary>
    /// The main window. It holds the settings, the session and the licence, shows one calibration
    /// screen at a time and tells the open screen when the settings or the session change. Screens
    /// that host WPF are created only in their own menu handlers, so this form itself needs no WPF.
    /// </summary>
    public class frmMain : Form
    {
        public ApplicationSettings settings;
        public CalibrationSession session;
        public LicenseObject license;
        /// <summary>
        /// Handed to the meter configuration for the meters' dark readings.
        /// </summary>
        public Timer darkReadingTimer;

        private BaseControl screen;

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
            session = new CalibrationSession(ref settings);
            license = ClassSerialiizer.LoadLicense(settings.BType);
            if (license == null)
            {
                if (MessageBox.Show("No licence was found. Do you want to import a licence file?", "Licence",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    license = ImportLicense();
                }
                if (license == null)
                {
                    license = new LicenseObject();
                }
            }
        }

        public void OnEnvironmentChanged()
        {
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
            if (imported == null || imported.Meters.Count == 0)
            {
                return null;
            }
            ClassSerialiizer.SaveLicense(imported, settings.BType);
            return imported;
        }

        #region Screens

        /// <summary>
        /// Replaces the open screen, stopping its measurements first.
        /// </summary>
        private void ShowScreen(BaseControl newScreen)
        {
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
            environmentChanged += screen.environment_changed;
            pnlScreen.Controls.Add(screen);
        }

        private void miGamma_Click(object sender, EventArgs e)
        {
            ShowScreen(new GammaControl(ref settings, ref session));
        }

        private void miColorManagement_Click(object sender, EventArgs e)
        {
            ShowScreen(new ColorManagementControl(ref settings, ref session));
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

        private void screen_rHelp(object sender, HelpRequestEventArgs e)
        {
            Help.ShowHelp(this, e.HelpContext);
        }

        #endregion

        #region Designer

        private MenuStrip menuStrip1;
        private ToolStripMenuItem miScreens;
        private Panel pnlScreen;

        private void InitializeComponent()
        {
            menuStrip1 = new MenuStrip();
            miScreens = new ToolStripMenuItem("&Screens");
            pnlScreen = new Panel();
            darkReadingTimer = new Timer();
            SuspendLayout();
            miScreens.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("&Gamma", null, miGamma_Click),
                new ToolStripMenuItem("&Primary and Secondary Colors", null, miColorManagement_Click),
                new ToolStripMenuItem("Color &Decoding", null, miColorDecoding_Click),
                new ToolStripMenuItem("&Raw Data", null, miRawData_Click),
                new ToolStripMenuItem("R&eports", null, miReports_Click) });
            menuStrip1.Items.AddRange(new ToolStripItem[] { miScreens });
            pnlScreen.Dock = DockStyle.Fill;
            pnlScreen.Name = "pnlScreen";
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
