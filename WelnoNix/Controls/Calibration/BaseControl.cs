#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelnoNix.ColorScience.Collections;
using WelnoNix.ColorScience.ColorDefinition;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Controls.Wpf;
using WelnoNix.ColorScience;
using WelnoNix.IO;
using WelnoNix.Session;
using WelnoNix.Settings;
using WelnoNix.Hardware.Meters;

#endregion

namespace WelnoNix.Controls.Calibration
{
    /// <summary>
    /// This is the base class for all dynamic screen controls.
    /// </summary>
    public partial class BaseControl : UserControl
    {
        #region Public and Protected Properties
        /// <summary>
        /// Colorimetric representation of the primary color mix
        /// </summary>
        protected xyY color;

        /// <summary>
        /// Colorimetric representation of the red measurement
        /// </summary>
        protected xyY red;

        /// <summary>
        /// Colorimetric representation of the blue measurement
        /// </summary>
        protected xyY blue;

        /// <summary>
        /// Colorimetric representation of the green measurement
        /// </summary>
        protected xyY green;

        /// <summary>
        /// Colorimetric representation of the yellow measurement
        /// </summary>
        protected xyY yellow;

        /// <summary>
        /// Colorimetric representation of the cyan measurement
        /// </summary>
        protected xyY cyan;

        /// <summary>
        /// Colorimetric representation of the magenta measurement
        /// </summary>
        protected xyY magenta;

        /// <summary>
        /// Colorimetric representation of the white measurement
        /// </summary>
        protected xyY white;

        /// <summary>
        /// Represents the application settings information
        /// </summary>
        protected ApplicationSettings settings;

        /// <summary>
        /// Represents the calibration session information
        /// </summary>
        protected CalibrationSession session;

        /// <summary>
        /// This is an instance of the reference RGB color system
        /// </summary>
        protected ColorDefinitionBase RgbRef;

        /// <summary>
        /// Indicates if continuous mode is active
        /// </summary>
        private bool continuousActive;

        /// <summary>
        /// This is only a flag. Setting it neither starts nor stops the background worker.
        /// </summary>
        public bool ContinuousActive
        {
            get { return continuousActive; }
            set { continuousActive = value; }
        }
        #endregion
        #region Protected Functions
        /// <summary>
        /// Sets the measurement in the correct panel
        /// </summary>
        /// <param name="xyYMeasurement">The measurement</param>
        protected virtual void SetMeasurement(xyY xyYMeasurement)
        {
        }
        /// <summary>
        /// Updates the graph object
        /// </summary>
        protected virtual void UpdateGraph()
        {
        }
        /// <summary>
        /// Called when control needs to be refreshed.
        /// </summary>
        /// <param name="e">An event argument representing this class.</param>
        protected virtual void OnRefreshControl(EventArgs e)
        {
        }
        protected virtual void Reset()
        {
            // The mixed colour field is not cleared here.
            white = new xyY(0, 0, 0);
            red = new xyY(0, 0, 0);
            green = new xyY(0, 0, 0);
            blue = new xyY(0, 0, 0);
            yellow = new xyY(0, 0, 0);
            cyan = new xyY(0, 0, 0);
            magenta = new xyY(0, 0, 0);
        }
        public virtual void UpdateMeasurementPanel()
        {
        }
        /// <summary>
        /// Calculates delta E from a given measurement
        /// </summary>
        /// <param name="measured"></param>
        /// <param name="color"></param>
        /// <returns></returns>
      
        protected double CalculateDeltaE(xyY measured, ColorLib color)
        {
            // Each of the four formulas has a case below; 0 stays only for a value outside them.
            double dE = 0;
            // Any colour without a case below, White included, is compared against this zero
            // reference.
            xyY reference = new xyY(0, 0, 0);
            // SMPTEC stays the reference when the colour system setting matches none of the cases
            // below.
            ColorDefinitionBase defaultReference = new SMPTEC();
            switch (settings.ColorSystemSetting)
            {
                case ColorSystem.DCI_P3:
                    defaultReference = new DCI();
                    break;
                case ColorSystem.PAL:
                    defaultReference = new PAL();
                    break;
                case ColorSystem.Rec709:
                    defaultReference = new Rec709();
                    break;
                case ColorSystem.SMPTEC:
                    defaultReference = new SMPTEC();
                    break;
            }
            switch (color)
            {
                case ColorLib.Red:
                    reference = defaultReference.Red;
                    break;
                case ColorLib.Green:
                    reference = defaultReference.Green;
                    break;
                case ColorLib.Blue:
                    reference = defaultReference.Blue;
                    break;
                case ColorLib.Yellow:
                    reference = defaultReference.Yellow;
                    break;
                case ColorLib.Cyan:
                    reference = defaultReference.Cyan;
                    break;
                case ColorLib.Magenta:
                    reference = defaultReference.Magenta;
                    break;
            }

            switch (settings.DeltaECalculation)
            {
                case DeltaE.DE94:
                    dE = measured.GetLab().DeltaE94(reference.GetLab());
                    break;
                case DeltaE.dEab:
                    dE = measured.GetLab().DeltaECIELab(reference.GetLab());
                    break;
                case DeltaE.dEUV:
                    dE = measured.GetLuv().DeltaECIELuv(reference.GetLuv());
                    break;
                case DeltaE.CIE2000:
                    dE = measured.GetLab().DeltaE2000(reference.GetLab());
                    break;
            }
            // A NaN or infinite result is reported as 0. Otherwise the value is rounded to one
            // decimal with banker's rounding, so 2.347 gives 2.3 and 2.25 gives 2.2.
            if (!Double.IsNaN(dE) && !Double.IsNegativeInfinity(dE) && !Double.IsPositiveInfinity(dE))
            {
                return Math.Round(dE, 1);
            }
            return 0;
        }

        /// <summary>
        /// Startup procedures to initialize class
        /// </summary>
        public BaseControl()
        {
            // Leaves settings, session, RgbRef and the colour fields null. Only the other
            // constructor prepares them.
            InitializeComponent();
        }
        public BaseControl(ref ApplicationSettings appSettings, ref CalibrationSession appSession)
        {
            InitializeComponent();
            // The stored settings and session are the caller's own objects, so changes made on
            // either side are visible to the other.
            settings = appSettings;
            session = appSession;
            RgbRef = new SMPTEC();
            red = new xyY(0, 0, 0);
            blue = new xyY(0, 0, 0);
            green = new xyY(0, 0, 0);
            yellow = new xyY(0, 0, 0);
            cyan = new xyY(0, 0, 0);
            magenta = new xyY(0, 0, 0);
            white = new xyY(0, 0, 0);
            color = new xyY(0, 0, 0);
            // Must run after settings is assigned. RgbRef is preset to SMPTEC, so an unmatched
            // colour system keeps that value.
            SetRgbRef();
            // Windows Forms Timer throws ArgumentOutOfRangeException for an interval below 1, so
            // AutoAdvanceMilliSeconds must be at least 1.
            tAutoAdvance.Interval = settings.AutoAdvanceMilliSeconds;
        }
        /// <summary>
        /// Function to update the RGB reference based on the currently selected colorspace
        /// </summary>
        protected void SetRgbRef()
        {
            // A colour system without a case here keeps the previous RgbRef.
            switch (settings.ColorSystemSetting)
            {
                case ColorSystem.DCI_P3:
                    RgbRef = new DCI();
                    break;
                case ColorSystem.PAL:
                    RgbRef = new PAL();
                    break;
                case ColorSystem.Rec709:
                    RgbRef = new Rec709();
                    break;
                case ColorSystem.SMPTEC:
                    RgbRef = new SMPTEC();
                    break;
            }
        }
        protected xyY Measure(ColorLib sColor)
        {
            // Both the key check and the null check must pass. Otherwise the user is told,
            // auto-advance is stopped and a zero reading is returned.
            if (settings.Meters.Contains(settings.SelectedMeter) && settings.Meters[settings.SelectedMeter] != null)
            {
                xyY m = new xyY(0, 0, 0);
                // With MCluster 1 a single reading is used. With MCluster 3, three readings are
                // reduced by median or mean. If the smoothing method is neither of those, m stays
                // at zero.
                if (settings.MCluster == 1)
                    m = settings.Meters[settings.SelectedMeter].TriggerMeasurement(MeasurementType.Normal, sColor);
                else
                {
                    var l = new XyyCollection();
                    for (var i = 1; i <= settings.MCluster; i++)
                    {
                        l.Add(settings.Meters[settings.SelectedMeter].TriggerMeasurement(MeasurementType.Normal, sColor));
                    }
                    if (settings.MSmoothing == SmoothingMethod.Median)
                        m = l.Median();
                    else if (settings.MSmoothing == SmoothingMethod.Mean)
                        m = l.Mean();
                }

                // The colour tag and offset are set once, on the reduced result, not on each raw
                // reading.
                m.Color = sColor;
                if (sColor == ColorLib.Red)
                    m.XyyOffset = session.SessionOffsets.RedOffset;
                else if (sColor == ColorLib.Green)
                    m.XyyOffset = session.SessionOffsets.GreenOffset;
                else if (sColor == ColorLib.Blue)
                    m.XyyOffset = session.SessionOffsets.BlueOffset;
                else if (sColor == ColorLib.Yellow)
                    m.XyyOffset = session.SessionOffsets.YellowOffset;
                else if (sColor == ColorLib.Cyan)
                    m.XyyOffset = session.SessionOffsets.CyanOffset;
                else if (sColor == ColorLib.Magenta)
                    m.XyyOffset = session.SessionOffsets.MagentaOffset;
                else if (sColor == ColorLib.White)
                    m.XyyOffset = session.SessionOffsets.WhiteOffset;
                return m;
            }
            MessageBox.Show(
                "A meter can not be detected.  Please make sure you have a meter connected and try again.",
                "Meter Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Stopping the timer keeps further ticks from triggering more measurements while no
            // meter is available.
            tAutoAdvance.Enabled = false;
            return new xyY(0, 0, 0);
        }

        /// <summary>
        /// Performs measurement
        /// </summary>
        /// <param name="worker">BackgroundWorker class for thread management</param>
        /// <param name="e">DoWorkEventArgs</param>
        /// <returns></returns>

        protected xyY Measure(BackgroundWorker worker, DoWorkEventArgs e)
        {
            var selectedColor = (ColorLib)e.Argument;
            if (settings.Meters[settings.SelectedMeter] == null)
            {
                // This makes CancellationPending true, so the DoWork loop stops after this pass.
                // It relies on WorkerSupportsCancellation being true, as set in
                // InitializeComponent.
                backgroundWorker1.CancelAsync();
                MessageBox.Show(
                    "A meter can not be detected.  Please make sure you have a meter connected and try again.",
                    "Meter Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new xyY(0, 0, 0);
            }
            // Setting Cancel marks the run as cancelled for RunWorkerCompleted. The reading below
            // is still taken, and the DoWork loop ends at its next check.
            if (worker.CancellationPending)
                e.Cancel = true;

            // This overload uses the Continuous measurement type and leaves the colour tag and
            // session offset unset, unlike the single-shot overload.
            xyY m = new xyY(0, 0, 0);

            if (settings.MCluster == 1)
                m = settings.Meters[settings.SelectedMeter].TriggerMeasurement(MeasurementType.Continuous, selectedColor);
            else
            {
                var l = new XyyCollection();
                for (var i = 1; i <= settings.MCluster; i++)
                {
                    l.Add(settings.Meters[settings.SelectedMeter].TriggerMeasurement(MeasurementType.Continuous, selectedColor));
                }
                if (settings.MSmoothing == SmoothingMethod.Median)
                    m = l.Median();
                else if (settings.MSmoothing == SmoothingMethod.Mean)
                    m = l.Mean();
            }

            return m;
        }
        /// <summary>
        /// Starts a background process to trigger the meter
        /// </summary>
        /// <param name="selectedColor"></param>

        protected void StartBackgroundProcess(ColorLib selectedColor)
        {
            // RunWorkerAsync throws if the worker is already running. A repeat call is therefore
            // ignored, and the running loop keeps measuring its original colour.
            if (!backgroundWorker1.IsBusy)
                backgroundWorker1.RunWorkerAsync(selectedColor);
        }
        /// <summary>
        /// Stops the background process
        /// </summary>
        public void StopBackgroundProcess()
        {
            backgroundWorker1.CancelAsync();
        }
        /// <summary>
        /// Called when background process has completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        protected void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Exceptions thrown in DoWork arrive here on the UI thread. A plain cancellation shows
            // nothing.
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);
        }
        /// <summary>
        /// Called when background process is triggered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        protected void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            // Loops until CancelAsync sets CancellationPending. Each pass takes one full reading,
            // so a stop request ends the loop only after the current reading finishes.
            while (!worker.CancellationPending)
            {
                e.Result = Measure(worker, e);
                // DoWork runs on a worker thread, so SetMeasurement overrides run there too and
                // must marshal any control access to the UI thread, for example through Invoke.
                SetMeasurement((xyY)e.Result);
            }
        }

        private void BaseControl_Load(object sender, EventArgs e)
        {
        }

        private void btn_MouseHover(object sender, MouseEventArgs e)
        {
            Cursor.Current = Cursors.Hand;
        }
        /// <summary>
        /// Gets the correct offset for the given color
        /// </summary>
        /// <param name="sColor">The selected color</param>
        /// <returns></returns>

        protected Offset GetOffset(ColorLib sColor)
        {
            // A colour without a case below returns this new default Offset.
            var o = new Offset();
            switch (sColor)
            {
                case ColorLib.Red:
                    o = session.SessionOffsets.RedOffset;
                    break;
                case ColorLib.Green:
                    o = session.SessionOffsets.GreenOffset;
                    break;
                case ColorLib.Blue:
                    o = session.SessionOffsets.BlueOffset;
                    break;
                case ColorLib.Yellow:
                    o = session.SessionOffsets.YellowOffset;
                    break;
                case ColorLib.Cyan:
                    o = session.SessionOffsets.CyanOffset;
                    break;
                case ColorLib.Magenta:
                    o = session.SessionOffsets.MagentaOffset;
                    break;
                case ColorLib.White:
                    o = session.SessionOffsets.WhiteOffset;
                    break;
            }
            return o;
        }

        protected void ExportChart(System.Windows.Forms.DataVisualization.Charting.Chart chart1)
        {

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter =
                "Bitmap (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|EMF (*.emf)|*.emf|PNG (*.png)|*.png|GIF (*.gif)|*.gif|TIFF (*.tif)|*.tif";
            // FilterIndex is 1-based, so 2 preselects JPEG.
            saveFileDialog1.FilterIndex = 2;
            // Puts the process's current directory back after the dialog closes.
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Set image format depending on file extension
                System.Windows.Forms.DataVisualization.Charting.ChartImageFormat format = System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Bmp;
                // Matching is by suffix in any case. Names matching no branch are saved as Bmp.
                if (saveFileDialog1.FileName.EndsWith("bmp", StringComparison.OrdinalIgnoreCase))
                {
                    format = System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Bmp;
                }
                else if (saveFileDialog1.FileName.EndsWith("jpg", StringComparison.OrdinalIgnoreCase))
                {
                    format = System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Jpeg;
                }
                else if (saveFileDialog1.FileName.EndsWith("emf", StringComparison.OrdinalIgnoreCase))
                {
                    format = System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Emf;
                }
                else if (saveFileDialog1.FileName.EndsWith("gif", StringComparison.OrdinalIgnoreCase))
                {
                    format = System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Gif;
                }
                else if (saveFileDialog1.FileName.EndsWith("png", StringComparison.OrdinalIgnoreCase))
                {
                    format = System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Png;
                }
                else if (saveFileDialog1.FileName.EndsWith("tif", StringComparison.OrdinalIgnoreCase))
                {
                    format = System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Tiff;
                }

                // Save image
                chart1.SaveImage(saveFileDialog1.FileName, format);
                
            }
            saveFileDialog1.Dispose();
        }

        protected void StartHelp(string context)
        {
            // The context is appended verbatim after the file name, with no separator added.
            var helpPath = ClassSerialiizer.GetInstallPath() + "\\Help\\DisplayCal.htm" + context;
            OnHelpRequest(new HelpRequestEventArgs(helpPath));
        }

        #endregion
        /// <summary>
        /// Updates the application settings
        /// </summary>
        /// <param name="appSettings">The new application settings</param>
        public void UpdatePreferences(ref ApplicationSettings appSettings)
        {
            settings = appSettings;
        }
        /// <summary>
        /// Updates the current session file
        /// </summary>
        /// <param name="calSession">The new session</param>
        public void UpdateSession(ref CalibrationSession calSession)
        {
            session = calSession;
        }


        /// <summary>
        /// Called when enviroment settings are changed.
        /// This is mainly used to update offsets and application settings.
        /// </summary>
        /// <param name="sender">An instance of this class.</param>
        /// <param name="e">An event argument representing this class.</param>
        public virtual void environment_changed(object sender, EventArgs e)
        {
            // The sender must be frmMain, otherwise the cast throws InvalidCastException.
            session = ((frmMain)sender).session;
            settings = ((frmMain)sender).settings;
        }

        public void ColorRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button losing the check as well as the one gaining it.
            // Testing Checked raises one event per change of selection.
            if (((RadioButton)sender).Checked)
            {
                OnColorChanged(new ColorChangedEventArgs());
            }
        }

        /// <summary>
        /// Called when patch has been displayed.
        /// This is mainly used to trigger the measurement.
        /// </summary>
        /// <param name="sender">An instance of this class.</param>
        /// <param name="e">An event argument representing this class.</param>
        protected virtual void tAutoAdvance_Tick(object sender, EventArgs e)
        {
            
        }

    }
}
