/*
 * Drives a stepwise color-decoding calibration screen: the user measures white, then red, green,
 * blue, yellow, cyan and magenta, and each radio button unlocks only after the previous color
 * gives a nonzero reading. Single readings go through the Measure button handler, which stores the
 * reading for the checked color and calls Calculate. Continuous runs are started in the background
 * for one fixed color, and the SetMeasurement override stores readings for that color, updates its
 * error and queues redraws on the hosted WPF controls' dispatchers. Primary errors compare
 * luminance against a reference and the white reading; secondary errors compare Luv hue. Reset and
 * environment changes push the stored state back to both panels.
 */
namespace WelnoNix.Controls.Calibration
{
    using System;
    using System.Drawing;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using WelnoNix.ColorScience;
    using WelnoNix.ColorScience.Collections;
    using WelnoNix.ColorScience.ColorSpace;
    using WelnoNix.Session;
    using WelnoNix.Settings;
    using WelnoNix.Controls.Wpf;
    using WelnoNix.Controls.Fx;

    public sealed partial class ColorDecodingControl : BaseControl
    {
        /// <summary>
        /// The settings and session are passed by reference straight to the base constructor; this
        /// class later reads them through the base's settings and session members, for settings.Lum
        /// and the per-color session offsets.
        /// </summary>
        public ColorDecodingControl(ref ApplicationSettings appSettings, ref CalibrationSession appSession)
            : base(ref appSettings, ref appSession)
        {
            // Must run before the handlers below are attached, since it creates the radio buttons
            // they hook.
            InitializeComponent();

            //the referance rgb
            this.RgbRef1 = new RGBReferance();

            //the measured rgb
            this.rgbM = new RGBMeasurement();

            //Add the handler fro the radio checcks
            this.rbRed.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
            this.rbBlue.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
            this.rbGreen.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
            this.rbYellow.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
            this.rbCyan.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
            this.rbMagenta.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
            // All seven radios share one handler, so any change of selection goes through the same
            // path, including the programmatic Checked = true used below to advance the sequence.
            this.rbWhite.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);

        }

        #region Local Variables

        /// <summary>
        /// Reference that the primary and hue errors are measured against; it starts
        /// default-constructed and is rebuilt from the measured red, green and blue only in
        /// Calculate, once all seven readings exist.
        /// </summary>
        private RGBReferance RgbRef1;
        private RGBMeasurement rgbM;
        /// <summary>
        /// Color of the last accepted single reading, or the color a continuous run was started
        /// with; SetMeasurement and UpdateXyy use it to decide which slot to fill and which reading
        /// to display.
        /// </summary>
        private ColorLib selectedColor;
        /// <summary>
        /// Primary errors are percent deviations of measured luminance from the reference scaled by
        /// the white luminance; zero means an exact match, and Reset sets all six error fields back
        /// to zero.
        /// </summary>
        private double redError;
        private double greenError;
        private double blueError;
        /// <summary>
        /// Secondary errors are Luv hue differences from the reference, expressed as a percentage
        /// of 60 hue units.
        /// </summary>
        private double yellowError;
        private double cyanError;
        private double magentaError;

        #endregion

        #region Private methods
        /// <summary>
        /// Recomputes all six errors only when every one of the seven measurements is present; if
        /// any is missing it changes nothing and the decoder keeps its previous readings. It first
        /// rebuilds the reference from the measured primaries, so the errors computed here and in
        /// later SetMeasurement calls are relative to that rebuilt reference.
        /// </summary>
        private void Calculate()
        {
            //Check if the Measurements are setted
            if (this.red != null && this.green != null && this.blue != null && this.yellow != null &&
                this.cyan != null && this.magenta != null && this.white != null)
            {
                //Set the referenc values
                this.RgbRef1 = new RGBReferance(new RGBMeasurement(this.red, this.green, this.blue));

                //red error
                this.redError = ((this.red.YyValue / (this.RgbRef1.Red.YyValue * this.white.YyValue)) - 1) * 100;

                //Green error
                this.greenError = ((this.green.YyValue / (this.RgbRef1.Green.YyValue * this.white.YyValue)) - 1) * 100;

                //blue error
                this.blueError = ((this.blue.YyValue / (this.RgbRef1.Blue.YyValue * this.white.YyValue)) - 1) * 100;

                //Yellow error
                this.yellowError = ((this.yellow.GetLuv().Hue - this.RgbRef1.Yellow.GetLuv().Hue) / 60) * 100;

                //Cyan error
                this.cyanError = ((this.cyan.GetLuv().Hue - this.RgbRef1.Cyan.GetLuv().Hue) / 60) * 100;

                //Magenta error
                this.magentaError = ((this.magenta.GetLuv().Hue - this.RgbRef1.Magenta.GetLuv().Hue) / 60) * 100;

                //Send the result to the controll
                this.colorDecoder1.SetColorReading(this.redError, ColorLib.Red);
                // Each error is sent separately with its color, unlike UpdateGraph, which hands
                // all six to the decoder together as one pair.
                this.colorDecoder1.SetColorReading(this.greenError, ColorLib.Green);
                this.colorDecoder1.SetColorReading(this.blueError, ColorLib.Blue);
                this.colorDecoder1.SetColorReading(this.yellowError, ColorLib.Yellow);
                this.colorDecoder1.SetColorReading(this.cyanError, ColorLib.Cyan);
                this.colorDecoder1.SetColorReading(this.magentaError, ColorLib.Magenta);
            }
        }
        #endregion

        #region BaseControl Members
        /// <summary>
        /// Overrides SetMeasurement
        /// </summary>
        /// <param name="xyYMeasurement"></param>
        protected override void SetMeasurement(xyY xyYMeasurement)
        {//Set the current measurement
            // The incoming reading becomes the current color first; the switch then files it under
            // selectedColor.
            this.color = xyYMeasurement;

            //Store the measurement for the selected color
            switch (this.selectedColor)
            {
                // Each branch tags the reading with its color, applies that color's session
                // offset, and recomputes only that color's error; the primary branches divide by
                // the stored white luminance, so white must already be set.
                case ColorLib.Red:
                    //Set the selected color in the measurement
                    this.red = this.color;
                    this.red.Color = ColorLib.Red;

                    //Adjust the colors to the session offsets
                    this.red.XyyOffset = this.session.SessionOffsets.RedOffset;

                    //red error
                    this.redError = ((this.red.YyValue / (this.RgbRef1.Red.YyValue * this.white.YyValue)) - 1) * 100;
                    break;
                case ColorLib.Green:
                    this.green = this.color;
                    this.green.Color = ColorLib.Green;
                    this.green.XyyOffset = this.session.SessionOffsets.GreenOffset;
                    //Green error
                    this.greenError = ((this.green.YyValue / (this.RgbRef1.Green.YyValue * this.white.YyValue)) - 1) * 100;
                    break;
                case ColorLib.Blue:
                    this.blue = this.color;
                    this.blue.Color = ColorLib.Blue;
                    this.blue.XyyOffset = this.session.SessionOffsets.BlueOffset;
                    //blue error
                    this.blueError = ((this.blue.YyValue / (this.RgbRef1.Blue.YyValue * this.white.YyValue)) - 1) * 100;
                    break;
                case ColorLib.Yellow:
                    this.yellow = this.color;
                    this.yellow.Color = ColorLib.Yellow;
                    this.yellow.XyyOffset = this.session.SessionOffsets.YellowOffset;
                    //Yellow error
                    this.yellowError = ((this.yellow.GetLuv().Hue - this.RgbRef1.Yellow.GetLuv().Hue) / 60) * 100;
                    break;
                case ColorLib.Cyan:
                    this.cyan = this.color;
                    this.cyan.Color = ColorLib.Cyan;
                    this.cyan.XyyOffset = this.session.SessionOffsets.CyanOffset;
                    //Cyan error
                    this.cyanError = ((this.cyan.GetLuv().Hue - this.RgbRef1.Cyan.GetLuv().Hue) / 60) * 100;
                    break;
                case ColorLib.Magenta:
                    this.magenta = this.color;
                    this.magenta.Color = ColorLib.Magenta;
                    this.magenta.XyyOffset = this.session.SessionOffsets.MagentaOffset;
                    //Magendta error
                    this.magentaError = ((this.magenta.GetLuv().Hue - this.RgbRef1.Magenta.GetLuv().Hue) / 60) * 100;
                    break;
                // A new white changes the denominator of every primary error, so this branch
                // recomputes all six, which requires every other color to have been measured
                // already.
                case ColorLib.White:
                    this.white = this.color;
                    this.white.Color = ColorLib.White;
                    this.white.XyyOffset = this.session.SessionOffsets.WhiteOffset;
                    //Error calculation
                    this.redError = ((this.red.YyValue / (this.RgbRef1.Red.YyValue * this.white.YyValue)) - 1) * 100;
                    this.greenError = ((this.green.YyValue / (this.RgbRef1.Green.YyValue * this.white.YyValue)) - 1) * 100;
                    this.blueError = ((this.blue.YyValue / (this.RgbRef1.Blue.YyValue * this.white.YyValue)) - 1) * 100;
                    // Example: a measured yellow hue of 66 against a reference hue of 60 gives
                    // ((66 - 60) / 60) * 100 = 10; a hue below the reference gives a negative
                    // error.
                    this.yellowError = ((this.yellow.GetLuv().Hue - this.RgbRef1.Yellow.GetLuv().Hue) / 60) * 100;
                    this.cyanError = ((this.cyan.GetLuv().Hue - this.RgbRef1.Cyan.GetLuv().Hue) / 60) * 100;
                    this.magentaError = ((this.magenta.GetLuv().Hue - this.RgbRef1.Magenta.GetLuv().Hue) / 60) * 100;
                    break;
            }            

            //Update the graph and the xyY panel
            this.colorDecoder1.Dispatcher.BeginInvoke(DispatcherPriority.Render, new RedrawGraph(this.UpdateGraph));
            // Both redraws are queued with BeginInvoke on each WPF control's own dispatcher at
            // Render priority, so this method returns without waiting; the graph update reads the
            // error fields when it runs, not when it is queued.
            this.colorMeasurementPanel1.Dispatcher.BeginInvoke(DispatcherPriority.Render, new RedrawGraph(this.UpdateXyy));
        }

        /// <summary>
        /// Shows only the currently selected color's reading in the xyY panel with the current
        /// settings.Lum; it runs through the dispatcher call queued by SetMeasurement.
        /// </summary>
        private void UpdateXyy()
        {
            switch (this.selectedColor)
            {
                case ColorLib.Red:
                    this.colorMeasurementPanel1.SetMeasurement(this.red, ColorLib.Red, this.settings.Lum);
                    break;
                case ColorLib.Green:
                    this.colorMeasurementPanel1.SetMeasurement(this.green, ColorLib.Green, this.settings.Lum);
                    break;
                case ColorLib.Blue:
                    this.colorMeasurementPanel1.SetMeasurement(this.blue, ColorLib.Blue, this.settings.Lum);
                    break;
                case ColorLib.Yellow:
                    this.colorMeasurementPanel1.SetMeasurement(this.yellow, ColorLib.Yellow, this.settings.Lum);
                    break;
                case ColorLib.Cyan:
                    this.colorMeasurementPanel1.SetMeasurement(this.cyan, ColorLib.Cyan, this.settings.Lum);
                    break;
                case ColorLib.Magenta:
                    this.colorMeasurementPanel1.SetMeasurement(this.magenta, ColorLib.Magenta, this.settings.Lum);
                    break;
                case ColorLib.White:
                    this.colorMeasurementPanel1.SetMeasurement(this.white, ColorLib.White, this.settings.Lum);
                    break;
            }
        }

        /// <summary>
        /// Update the 2d graph
        /// </summary>
        protected override void UpdateGraph()
        {
            // Packs the six current error values in the order red, green, blue, yellow, cyan,
            // magenta, as the constructor takes them, and hands them to the decoder in a single
            // call.
            ColorValuePair p = new ColorValuePair(this.redError, this.greenError, this.blueError,
                this.yellowError, this.cyanError, this.magentaError);
            this.colorDecoder1.SetColorReading(p);
        }
        #endregion

        #region BaseControl Events
        /// <summary>
        /// Handle the measure button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMeasure_Click(object sender, System.EventArgs e)
        {
            //Raise the color changed event
            this.OnColorChanged(new ColorChangedEventArgs());

            //Measure one time the selected color if the continuous checkbox is not checked
            if (this.cbContinuous.Checked == false && !this.ContinuousActive)
            {
                // Single-shot path: taken only when the Continuous box is unchecked and no run is
                // active. The wait cursor is shown while the checked color is measured and is
                // reset at the end of this branch.
                Cursor.Current = Cursors.WaitCursor;
                //measure red
                if (this.rbRed.Checked)
                {
                    // Only the checked radio's color is measured; the branches form an else-if
                    // chain, so at most one of them runs per click.
                    this.color = this.Measure(ColorLib.Red);

                    // A reading with x, y or Y equal to zero counts as failed: nothing is stored,
                    // selectedColor stays as it was and the next color stays locked, but the white
                    // panel render and Calculate below still run.
                    if (this.color.XValue != 0 && this.color.YValue != 0 && this.color.YyValue != 0)
                    {
                        //Select the color that was measured
                        this.selectedColor = ColorLib.Red;

                        //update the white value in all color measurement
                        this.color.White = this.white;

                        //Set the selected color to the measurement
                        this.red = this.color;

                        //Render the result in the xyY panel
                        this.colorMeasurementPanel1.SetMeasurement(this.red, ColorLib.Red, this.settings.Lum);

                        //Enable the next measurement button
                        if (!this.rbGreen.Enabled)
                        {
                            // Unlocks and selects the next color only the first time; re-measuring
                            // red later leaves the current selection alone. Setting Checked raises
                            // the shared CheckedChanged handler.
                            this.rbGreen.Enabled = true;
                            this.rbGreen.Checked = true;
                        }
                    }
                }
                else if (this.rbGreen.Checked)
                {
                    this.color = this.Measure(ColorLib.Green);

                    if (this.color.XValue != 0 && this.color.YValue != 0 && this.color.YyValue != 0)
                    {
                        //Select the color that was measured
                        this.selectedColor = ColorLib.Green;

                        //update the white value in all color measurement
                        this.color.White = this.white;

                        //Set the selected color to the measurement
                        this.green = this.color;

                        //Render the result in the xyY panel
                        this.colorMeasurementPanel1.SetMeasurement(this.green, ColorLib.Green, this.settings.Lum);

                        //Enable the next measurement button
                        if (!this.rbBlue.Enabled)
                        {
                            this.rbBlue.Enabled = true;
                            this.rbBlue.Checked = true;
                        }
                    }
                }
                else if (this.rbBlue.Checked)
                {
                    this.color = this.Measure(ColorLib.Blue);

                    if (this.color.XValue != 0 && this.color.YValue != 0 && this.color.YyValue != 0)
                    {
                        //Select the color that was measured
                        this.selectedColor = ColorLib.Blue;

                        //update the white value in all color measurement
                        this.color.White = this.white;

                        //Set the selected color to the measurement
                        this.blue = this.color;

                        //Render the result in the xyY panel
                        this.colorMeasurementPanel1.SetMeasurement(this.blue, ColorLib.Blue, this.settings.Lum);

                        //Enable the next measurement button
                        if (!this.rbYellow.Enabled)
                        {
                            this.rbYellow.Enabled = true;
                            this.rbYellow.Checked = true;
                        }
                    }
                }
                else if (this.rbYellow.Checked)
                {
                    this.color = this.Measure(ColorLib.Yellow);

                    if (this.color.XValue != 0 && this.color.YValue != 0 && this.color.YyValue != 0)
                    {
                        //Select the color that was measured
                        this.selectedColor = ColorLib.Yellow;

                        //update the white value in all color measurement
                        this.color.White = this.white;

                        //Set the selected color to the measurement
                        this.yellow = this.color;

                        //Render the result in the xyY panel
                        this.colorMeasurementPanel1.SetMeasurement(this.yellow, ColorLib.Yellow, this.settings.Lum);

                        //Enable the next measurement button
                        if (!this.rbCyan.Enabled)
                        {
                            this.rbCyan.Enabled = true;
                            this.rbCyan.Checked = true;
                        }
                    }
                }
                else if (this.rbCyan.Checked)
                {
                    this.color = this.Measure(ColorLib.Cyan);

                    if (this.color.XValue != 0 && this.color.YValue != 0 && this.color.YyValue != 0)
                    {
                        //Select the color that was measured
                        this.selectedColor = ColorLib.Cyan;

                        //update the white value in all color measurement
                        this.color.White = this.white;

                        //Set the selected color to the measurement
                        this.cyan = this.color;

                        //Render the result in the xyY panel
                        this.colorMeasurementPanel1.SetMeasurement(this.cyan, ColorLib.Cyan, this.settings.Lum);

                        //Enable the next measurement button
                        if (!this.rbMagenta.Enabled)
                        {
                            this.rbMagenta.Enabled = true;
                            this.rbMagenta.Checked = true;
                        }
                    }
                }
                else if (this.rbMagenta.Checked)
                {
                    // Magenta is last in the chain: instead of unlocking a radio it enables the
                    // Continuous box, so in single-shot use continuous mode only becomes reachable
                    // after magenta gives a valid reading.
                    this.color = this.Measure(ColorLib.Magenta);

                    if (this.color.XValue != 0 && this.color.YValue != 0 && this.color.YyValue != 0)
                    {
                        //Select the color that was measured
                        this.selectedColor = ColorLib.Magenta;

                        //update the white value in all color measurement
                        this.color.White = this.white;

                        //Set the selected color to the measurement
                        this.magenta = this.color;

                        //Render the result in the xyY panel
                        this.colorMeasurementPanel1.SetMeasurement(this.magenta, ColorLib.Magenta, this.settings.Lum);

                        //Enable the continuous checkbox
                        this.cbContinuous.Enabled = true;
                    }
                }
                else if (this.rbWhite.Checked)
                {
                    // White starts the chain; it is the only color enabled at start and after
                    // Reset.
                    this.color = this.Measure(ColorLib.White);

                    if (this.color.XValue != 0 && this.color.YValue != 0 && this.color.YyValue != 0)
                    {
                        //Select the color that was measured
                        this.selectedColor = ColorLib.White;

                        //Set the selected color to the measurement
                        this.white = this.color;

                        //the white was measured so propagate this measurement to all color measurement
                        this.red.White = this.color;
                        // The new white replaces the White of all six color measurements, so this
                        // step needs the six color fields to be non-null even before those colors
                        // have been measured.
                        this.green.White = this.color;
                        this.blue.White = this.color;
                        this.yellow.White = this.color;
                        this.cyan.White = this.color;
                        this.magenta.White = this.color;


                        //Enable the next measurement button
                        if (!this.rbRed.Enabled)
                        {
                            // After the first valid white, red becomes available and selected.
                            this.rbRed.Enabled = true;
                            this.rbRed.Checked = true;
                        }
                    }
                }

                //Render the result in the xyY panel
                this.colorMeasurementPanel1.SetMeasurement(this.white, ColorLib.White, this.settings.Lum);

                //Calculate the color errors
                this.Calculate();

                // The normal cursor comes back after the measurement whether or not the reading
                // was accepted.
                Cursor.Current = Cursors.Default;

            }
            else if (!this.ContinuousActive)
            {//Measure in the background thread
                // Continuous path. ContinuousActive is set before anything else, so that the next
                // click reaches the stop branch instead of starting another run.
                this.ContinuousActive = true;

                // selectedColor is fixed here from the checked radio, even for a color that has
                // not been measured yet; SetMeasurement files every reading of the run under it.
                if (this.rbRed.Checked)
                {
                    this.selectedColor = ColorLib.Red;
                }
                else if (this.rbGreen.Checked)
                {
                    this.selectedColor = ColorLib.Green;
                }
                else if (this.rbBlue.Checked)
                {
                    this.selectedColor = ColorLib.Blue;
                }
                else if (this.rbYellow.Checked)
                {
                    this.selectedColor = ColorLib.Yellow;
                }
                else if (this.rbCyan.Checked)
                {
                    this.selectedColor = ColorLib.Cyan;
                }
                else if (this.rbMagenta.Checked)
                {
                    this.selectedColor = ColorLib.Magenta;
                }
                else if (this.rbWhite.Checked)
                {
                    this.selectedColor = ColorLib.White;
                }

                // All selectors and the Continuous box are disabled and the button reads Stop, so
                // the color cannot change while the background run files readings under
                // selectedColor.
                this.rbRed.Enabled = false;
                this.rbGreen.Enabled = false;
                this.rbBlue.Enabled = false;
                this.rbYellow.Enabled = false;
                this.rbCyan.Enabled = false;
                this.rbMagenta.Enabled = false;
                this.cbContinuous.Enabled = false;
                this.rbWhite.Enabled = false;
                this.btnMeasure.Text = "Stop";

                //start measurement
                this.StartBackgroundProcess(this.selectedColor);
            }
            else if (this.ContinuousActive)
            {//Stop with the continuous measurement
                // Stop path: the background process is stopped first, then UpdateMeasurementPanel
                // runs while ContinuousActive is still true, because it only re-enables the
                // controls in that state; clearing the flag last keeps that order working.
                this.StopBackgroundProcess();
                this.UpdateMeasurementPanel();
                this.ContinuousActive = false;
            }
        }

        /// <summary>
        /// Reest all buttons in the mwasurement panel for continuous measurement
        /// </summary>
        public override void UpdateMeasurementPanel()
        {
            //Call the base UpdateMeasurement Panel
            base.UpdateMeasurementPanel();

            // Acts only while a continuous run is flagged; it enables all seven radios and the
            // Continuous box at once, so after a stop every color is selectable regardless of
            // which ones have been measured.
            if (this.ContinuousActive)
            {
                this.rbRed.Enabled = true;
                this.rbGreen.Enabled = true;
                this.rbBlue.Enabled = true;
                this.rbYellow.Enabled = true;
                this.rbCyan.Enabled = true;
                this.rbMagenta.Enabled = true;
                this.cbContinuous.Enabled = true;
                this.rbWhite.Enabled = true;
                this.btnMeasure.Text = "Measure";
            }
        }

        /// <summary>
        /// Delegates to the Reset override, which runs the base reset before clearing this
        /// control's own state.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {//Reset the control
            this.Reset();
        }
        #endregion

        /// <summary>
        /// Overrides Reset
        /// </summary>
        protected override void Reset()
        {
            // The base reset runs first; the panels below are then fed whatever values the base
            // left in the seven measurement fields.
            base.Reset();

            // The zeroed errors are sent to the decoder below, so the chart shows no deviation for
            // any color.
            this.redError = 0;
            this.greenError = 0;
            this.blueError = 0;
            this.yellowError = 0;
            this.cyanError = 0;
            this.magentaError = 0;

            //send the reset to the xyY control
            this.colorMeasurementPanel1.SetMeasurement(this.white, ColorLib.White, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.red, ColorLib.Red, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.green, ColorLib.Green, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.blue, ColorLib.Blue, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.yellow, ColorLib.Yellow, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.cyan, ColorLib.Cyan, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.magenta, ColorLib.Magenta, this.settings.Lum);

            //Reset the error panel
            this.colorDecoder1.SetColorReading(this.redError, ColorLib.Red);
            this.colorDecoder1.SetColorReading(this.greenError, ColorLib.Green);
            this.colorDecoder1.SetColorReading(this.blueError, ColorLib.Blue);
            this.colorDecoder1.SetColorReading(this.yellowError, ColorLib.Yellow);
            this.colorDecoder1.SetColorReading(this.cyanError, ColorLib.Cyan);
            this.colorDecoder1.SetColorReading(this.magentaError, ColorLib.Magenta);

            //Enable the white and presset the rest of the radio buttons
            this.rbWhite.Enabled = true;
            // White is checked before the others are disabled, which returns the control to the
            // start of the white-first sequence; only white stays selectable until a valid white
            // is measured.
            this.rbWhite.Checked = true;
            this.rbRed.Enabled = false;
            this.rbGreen.Enabled = false;
            this.rbBlue.Enabled = false;
            this.rbYellow.Enabled = false;
            this.rbCyan.Enabled = false;
            this.rbMagenta.Enabled = false;
            this.cbContinuous.Enabled = false;

            //Uncheck the continuous checkbox
            this.cbContinuous.Checked = false;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens this screen's help topic by its anchor through the base StartHelp.
            this.StartHelp("#Adjusting_the_Color_Decoding.htm");
        }

        #region BaseControl Events
        /// <summary>
        /// After the base handles the change, both panels are redrawn from the stored measurements
        /// with the current settings.Lum; the errors are not recalculated here, only sent again.
        /// </summary>
        public override void environment_changed(object sender, EventArgs e)
        {
            base.environment_changed(sender, e);

            //refresh all controls
            this.colorMeasurementPanel1.SetMeasurement(this.white, ColorLib.White, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.red, ColorLib.Red, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.green, ColorLib.Green, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.blue, ColorLib.Blue, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.yellow, ColorLib.Yellow, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.cyan, ColorLib.Cyan, this.settings.Lum);
            this.colorMeasurementPanel1.SetMeasurement(this.magenta, ColorLib.Magenta, this.settings.Lum);

            //Refresh the error panel
            this.colorDecoder1.SetColorReading(this.redError, ColorLib.Red);
            this.colorDecoder1.SetColorReading(this.greenError, ColorLib.Green);
            this.colorDecoder1.SetColorReading(this.blueError, ColorLib.Blue);
            this.colorDecoder1.SetColorReading(this.yellowError, ColorLib.Yellow);
            this.colorDecoder1.SetColorReading(this.cyanError, ColorLib.Cyan);
            this.colorDecoder1.SetColorReading(this.magentaError, ColorLib.Magenta);
        }
        #endregion
    }
}
