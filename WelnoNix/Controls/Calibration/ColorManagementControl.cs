/*
 * Measures white and six primary and secondary colours one at a time and shows how far each lies
 * from a reference in lightness, saturation, hue and DeltaE. The Measure button either takes one
 * reading for the selected radio button, or starts and stops continuous readings of one colour.
 * Readings delivered to the SetMeasurement override update the same state as single readings. Each
 * reading is stored in a per-colour field and pointed at the current white. The error fields here
 * are computed from Luv values against RgbRef and pushed to a hosted WPF graph and measurement
 * panel. Single readings follow the order white, red, green, blue, yellow, cyan, magenta, because
 * each accepted reading enables and selects the next button.
 */
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Controls.Fx;
using WelnoNix.Session;
using WelnoNix.Settings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;

namespace WelnoNix.Controls.Calibration
{
    /// <summary>
    /// A calibration page that turns stored colour readings into percentage errors against RgbRef
    /// and keeps the radio buttons, the Continuous box and the Measure/Stop button in step with the
    /// measuring sequence.
    /// </summary>
    public sealed class ColorManagementControl : BaseControl
    {
        #region " Member Data "

        private RGBMeasurement rgbM;

        /// <summary>
        /// Colour chosen when continuous mode starts. SetMeasurement and UpdateXyy use it to decide
        /// which stored reading a new continuous result replaces and shows.
        /// </summary>
        private ColorLib selectedColor;

        /// <summary>
        /// Percent difference from the reference lightness. For example, a measured lightness of 55
        /// against a reference of 50 gives (55 / 50 - 1) * 100 = 10. The saturation fields use the
        /// same formula.
        /// </summary>
        private double redLightnessError;

        private double redSaturationError;

        /// <summary>
        /// Hue errors are scaled so that 60 degrees of hue difference equals 100. Only red's
        /// difference is wrapped into -180..180 before scaling.
        /// </summary>
        private double redHueError;

        /// <summary>
        /// Result of CalculateDeltaE for the red reading. It is recomputed on every red reading, on
        /// a continuous white reading and on environment_changed.
        /// </summary>
        private double redDeltaE;

        private double greenLightnessError;

        private double greenSaturationError;

        private double greenHueError;

        private double greenDeltaE;

        private double blueLightnessError;

        private double blueSaturationError;

        private double blueHueError;

        private double blueDeltaE;

        private double yellowLightnessError;

        private double yellowSaturationError;

        private double yellowHueError;

        private double yellowDeltaE;

        private double cyanLightnessError;

        private double cyanSaturationError;

        private double cyanHueError;

        private double cyanDeltaE;

        private double magentaLightnessError;

        private double magentaSaturationError;

        private double magentaHueError;

        private double magentaDeltaE;


        #endregion

        #region " Form Designer "

        internal System.Windows.Forms.CheckBox cbContinuous;
        internal System.Windows.Forms.RadioButton rbMagenta;
        internal System.Windows.Forms.RadioButton rbCyan;
        internal System.Windows.Forms.RadioButton rbYellow;
        internal System.Windows.Forms.RadioButton rbBlue;
        internal System.Windows.Forms.RadioButton rbGreen;
        internal System.Windows.Forms.RadioButton rbRed;
        internal System.Windows.Forms.RadioButton rbWhite;

        private IContainer components;

        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.GroupBox gpMode;
        private System.Windows.Forms.Button btnMeasure;
        private System.Windows.Forms.Integration.ElementHost elementHost2;
        private FxLshGraph lshGraph1;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private FxColorMeasurementPanel colorMeasurementPanel1;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Disposes the designer's component container when one was created, then lets the base
        /// control release the rest.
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
        /// Builds the layout: the mode group with seven colour radio buttons, Continuous and
        /// Measure on the left, the measurement panel below it, and the graph on the right. Only
        /// White starts enabled and checked. The other radios and Continuous start disabled and are
        /// unlocked by the measuring sequence in btnMeasure_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnReset = new System.Windows.Forms.Button();
            this.gpMode = new System.Windows.Forms.GroupBox();
            this.cbContinuous = new System.Windows.Forms.CheckBox();
            this.rbMagenta = new System.Windows.Forms.RadioButton();
            this.rbCyan = new System.Windows.Forms.RadioButton();
            this.rbYellow = new System.Windows.Forms.RadioButton();
            this.rbBlue = new System.Windows.Forms.RadioButton();
            this.btnMeasure = new System.Windows.Forms.Button();
            this.rbGreen = new System.Windows.Forms.RadioButton();
            this.rbRed = new System.Windows.Forms.RadioButton();
            this.rbWhite = new System.Windows.Forms.RadioButton();
            this.elementHost2 = new System.Windows.Forms.Integration.ElementHost();
            this.lshGraph1 = new WelnoNix.Controls.Fx.FxLshGraph();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.colorMeasurementPanel1 = new WelnoNix.Controls.Fx.FxColorMeasurementPanel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gpMode.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(234, 359);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 25;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // gpMode
            // 
            this.gpMode.BackColor = System.Drawing.Color.White;
            this.gpMode.Controls.Add(this.cbContinuous);
            this.gpMode.Controls.Add(this.rbMagenta);
            this.gpMode.Controls.Add(this.rbCyan);
            this.gpMode.Controls.Add(this.rbYellow);
            this.gpMode.Controls.Add(this.rbBlue);
            this.gpMode.Controls.Add(this.btnMeasure);
            this.gpMode.Controls.Add(this.rbGreen);
            this.gpMode.Controls.Add(this.rbRed);
            this.gpMode.Controls.Add(this.rbWhite);
            this.gpMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpMode.Location = new System.Drawing.Point(3, 3);
            this.gpMode.Name = "gpMode";
            this.gpMode.Size = new System.Drawing.Size(225, 129);
            this.gpMode.TabIndex = 24;
            this.gpMode.TabStop = false;
            this.gpMode.Text = "Measurement Mode";
            // 
            // cbContinuous
            // 
            this.cbContinuous.AutoSize = true;
            this.cbContinuous.Enabled = false;
            this.cbContinuous.Location = new System.Drawing.Point(111, 20);
            this.cbContinuous.Name = "cbContinuous";
            this.cbContinuous.Size = new System.Drawing.Size(79, 17);
            this.cbContinuous.TabIndex = 15;
            this.cbContinuous.Text = "Continuous";
            this.cbContinuous.UseVisualStyleBackColor = true;
            // 
            // rbMagenta
            // 
            this.rbMagenta.AutoSize = true;
            this.rbMagenta.Enabled = false;
            this.rbMagenta.Location = new System.Drawing.Point(111, 73);
            this.rbMagenta.Name = "rbMagenta";
            this.rbMagenta.Size = new System.Drawing.Size(67, 17);
            this.rbMagenta.TabIndex = 14;
            this.rbMagenta.Text = "Magenta";
            this.rbMagenta.UseVisualStyleBackColor = true;
            // 
            // rbCyan
            // 
            this.rbCyan.AutoSize = true;
            this.rbCyan.Enabled = false;
            this.rbCyan.Location = new System.Drawing.Point(111, 55);
            this.rbCyan.Name = "rbCyan";
            this.rbCyan.Size = new System.Drawing.Size(49, 17);
            this.rbCyan.TabIndex = 13;
            this.rbCyan.Text = "Cyan";
            this.rbCyan.UseVisualStyleBackColor = true;
            // 
            // rbYellow
            // 
            this.rbYellow.AutoSize = true;
            this.rbYellow.Enabled = false;
            this.rbYellow.Location = new System.Drawing.Point(111, 37);
            this.rbYellow.Name = "rbYellow";
            this.rbYellow.Size = new System.Drawing.Size(56, 17);
            this.rbYellow.TabIndex = 12;
            this.rbYellow.Text = "Yellow";
            this.rbYellow.UseVisualStyleBackColor = true;
            // 
            // rbBlue
            // 
            this.rbBlue.AutoSize = true;
            this.rbBlue.Enabled = false;
            this.rbBlue.Location = new System.Drawing.Point(6, 73);
            this.rbBlue.Name = "rbBlue";
            this.rbBlue.Size = new System.Drawing.Size(46, 17);
            this.rbBlue.TabIndex = 11;
            this.rbBlue.Text = "Blue";
            this.rbBlue.UseVisualStyleBackColor = true;
            // 
            // btnMeasure
            // 
            this.btnMeasure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMeasure.Location = new System.Drawing.Point(6, 96);
            this.btnMeasure.Name = "btnMeasure";
            this.btnMeasure.Size = new System.Drawing.Size(213, 23);
            this.btnMeasure.TabIndex = 10;
            this.btnMeasure.Text = "Measure";
            this.btnMeasure.UseVisualStyleBackColor = true;
            this.btnMeasure.Click += new System.EventHandler(this.btnMeasure_Click);
            // 
            // rbGreen
            // 
            this.rbGreen.AutoSize = true;
            this.rbGreen.Enabled = false;
            this.rbGreen.Location = new System.Drawing.Point(6, 55);
            this.rbGreen.Name = "rbGreen";
            this.rbGreen.Size = new System.Drawing.Size(54, 17);
            this.rbGreen.TabIndex = 10;
            this.rbGreen.Text = "Green";
            this.rbGreen.UseVisualStyleBackColor = true;
            // 
            // rbRed
            // 
            this.rbRed.AutoSize = true;
            this.rbRed.Enabled = false;
            this.rbRed.Location = new System.Drawing.Point(6, 37);
            this.rbRed.Name = "rbRed";
            this.rbRed.Size = new System.Drawing.Size(45, 17);
            this.rbRed.TabIndex = 9;
            this.rbRed.Text = "Red";
            this.rbRed.UseVisualStyleBackColor = true;
            // 
            // rbWhite
            // 
            this.rbWhite.AutoSize = true;
            this.rbWhite.Checked = true;
            this.rbWhite.Location = new System.Drawing.Point(6, 19);
            this.rbWhite.Name = "rbWhite";
            this.rbWhite.Size = new System.Drawing.Size(53, 17);
            this.rbWhite.TabIndex = 8;
            this.rbWhite.TabStop = true;
            this.rbWhite.Text = "White";
            this.rbWhite.UseVisualStyleBackColor = true;
            // 
            // elementHost2
            // 
            this.elementHost2.Location = new System.Drawing.Point(234, 3);
            this.elementHost2.Name = "elementHost2";
            this.elementHost2.Size = new System.Drawing.Size(520, 350);
            this.elementHost2.TabIndex = 23;
            this.elementHost2.Text = "elementHost2";
            this.elementHost2.Child = this.lshGraph1;
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(3, 138);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(225, 280);
            this.elementHost1.TabIndex = 22;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.colorMeasurementPanel1;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(679, 359);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 26;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.gpMode);
            this.panel1.Controls.Add(this.btnHelp);
            this.panel1.Controls.Add(this.elementHost2);
            this.panel1.Controls.Add(this.btnReset);
            this.panel1.Controls.Add(this.elementHost1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 600);
            this.panel1.TabIndex = 27;
            // 
            // ColorManagementControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ColorManagementControl";
            this.Size = new System.Drawing.Size(800, 600);
            this.gpMode.ResumeLayout(false);
            this.gpMode.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Settings and session are passed by reference straight to the base control. Every colour
        /// radio shares one CheckedChanged handler, wired here after InitializeComponent has
        /// created the buttons.
        /// </summary>
        public ColorManagementControl(ref ApplicationSettings appSettings, ref CalibrationSession appSession)
            : base(ref appSettings, ref appSession)
        {
            InitializeComponent();

            rbRed.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbBlue.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbGreen.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbYellow.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbCyan.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbMagenta.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbWhite.CheckedChanged += ColorRadioButton_CheckedChanged;

            rgbM = new RGBMeasurement();

            // Draws the graph only if all seven readings are already held when the page is built;
            // otherwise the graph is left as created.
            Calculate();
        }

        /// <summary>
        /// Pushes all six error sets to the graph, but only once white and all six colours have
        /// been measured. UpdateGraph pushes the same values without that check.
        /// </summary>
        private void Calculate()
        {
            if ((red != null) && (green != null) && (blue != null) && (yellow != null) && (cyan != null) && (magenta != null) &&
                (white != null))
            {
                //Red
                lshGraph1.SetColorReading(redLightnessError, redSaturationError, redHueError, redDeltaE, ColorLib.Red);

                //Green
                lshGraph1.SetColorReading(greenLightnessError, greenSaturationError, greenHueError, greenDeltaE, ColorLib.Green);

                //Blue
                lshGraph1.SetColorReading(blueLightnessError, blueSaturationError, blueHueError, blueDeltaE, ColorLib.Blue);

                //Yellow
                lshGraph1.SetColorReading(yellowLightnessError, yellowSaturationError, yellowHueError, yellowDeltaE, ColorLib.Yellow);

                //Cyan
                lshGraph1.SetColorReading(cyanLightnessError, cyanSaturationError, cyanHueError, cyanDeltaE, ColorLib.Cyan);

                //Magenta
                lshGraph1.SetColorReading(magentaLightnessError, magentaSaturationError, magentaHueError, magentaDeltaE, ColorLib.Magenta);
            }
        }

        /// <summary>
        /// Three modes, chosen by the Continuous box and ContinuousActive. If neither is set, one
        /// blocking reading is taken for the checked colour. If Continuous is checked and nothing
        /// is running, a continuous run starts. If a run is active, it stops.
        /// </summary>
        private void btnMeasure_Click(object sender, EventArgs e)
        {
            if (!cbContinuous.Checked && !ContinuousActive)
            {
                // The wait cursor covers the blocking Measure call and is restored after the graph
                // is redrawn.
                Cursor.Current = Cursors.WaitCursor;

                if (rbRed.Checked)
                {
                    color = Measure(ColorLib.Red);

                    // A reading with a zero X, Y or Yy value is discarded. No field changes, the
                    // sequence does not advance, and Calculate simply redraws the old values.
                    if ((color.XValue != 0) && (color.YValue != 0) && (color.YyValue != 0))
                    {
                        // The reading is tied to the current white before it is stored, so its Luv
                        // values use that white. If no white exists yet, the errors are skipped
                        // but the reading is still stored and shown.
                        color.White = white;

                        red = color;

                        if (white != null)
                        {
                            //Red
                            redLightnessError = ((red.GetLuv().Lightness / RgbRef.Red.GetLuv().Lightness) - 1) * 100;
                            // Same ratio formula as lightness. A measured saturation of 0.9
                            // against a reference of 1.0 gives (0.9 / 1.0 - 1) * 100 = -10.
                            redSaturationError = ((red.GetLuv().Saturation / RgbRef.Red.GetLuv().Saturation) - 1) * 100;
                            // Hue error is the hue difference scaled so that 60 degrees equals
                            // 100, e.g. a hue 6 degrees above the reference gives (6/60) * 100 =
                            // 10. Red's difference is wrapped into -180..180, as its reference
                            // lies near 0/360.
                            redHueError = (((red.GetLuv().Hue - RgbRef.Red.GetLuv().Hue + 540) % 360 - 180) / 60) * 100;
                            // DeltaE comes from the base helper for the reading against the red
                            // reference. The local copy is passed, which is the same object just
                            // stored in red.
                            redDeltaE = CalculateDeltaE(color, ColorLib.Red);
                        }

                        // Shows the raw reading in the side panel, using the luminance setting
                        // from the application settings.
                        colorMeasurementPanel1.SetMeasurement(red, ColorLib.Red, settings.Lum);

                        // Enable green
                        if (rbGreen.Enabled == false)
                        {
                            // The next colour is enabled and checked only the first time through.
                            // When red is re-measured later, Green is already enabled, so the
                            // selection stays on Red.
                            rbGreen.Enabled = true;
                            rbGreen.Checked = true;
                        }
                    }
                }
                else if (rbGreen.Checked)
                {
                    color = Measure(ColorLib.Green);

                    if ((color.XValue != 0) && (color.YValue != 0) && (color.YyValue != 0))
                    {
                        color.White = white;

                        green = color;

                        if (white != null)
                        {
                            //Green
                            greenLightnessError = ((green.GetLuv().Lightness / RgbRef.Green.GetLuv().Lightness) - 1) * 100;
                            greenSaturationError = ((green.GetLuv().Saturation / RgbRef.Green.GetLuv().Saturation) - 1) * 100;
                            // Unlike red, the green hue difference is not wrapped. For example, a
                            // hue 12 degrees below the reference gives (-12 / 60) * 100 = -20.
                            greenHueError = ((green.GetLuv().Hue - RgbRef.Green.GetLuv().Hue) / 60) * 100;
                            greenDeltaE = CalculateDeltaE(color, ColorLib.Green);
                        }

                        // Panel update and the enabling of the next step both happen only for an
                        // accepted reading.
                        colorMeasurementPanel1.SetMeasurement(green, ColorLib.Green, settings.Lum);

                        // Enable blue                
                        if (rbBlue.Enabled == false)
                        {
                            rbBlue.Enabled = true;
                            // Checking Blue makes the next press of Measure read blue, continuing
                            // the white-to-magenta order.
                            rbBlue.Checked = true;
                        }
                    }
                }
                else if (rbBlue.Checked)
                {
                    color = Measure(ColorLib.Blue);

                    if ((color.XValue != 0) && (color.YValue != 0) && (color.YyValue != 0))
                    {
                        color.White = white;

                        blue = color;

                        if (white != null)
                        {
                            //Blue
                            blueLightnessError = ((blue.GetLuv().Lightness / RgbRef.Blue.GetLuv().Lightness) - 1) * 100;
                            blueSaturationError = ((blue.GetLuv().Saturation / RgbRef.Blue.GetLuv().Saturation) - 1) * 100;
                            // Hue error for blue, scaled so that 60 degrees equals 100 and not
                            // wrapped.
                            blueHueError = ((blue.GetLuv().Hue - RgbRef.Blue.GetLuv().Hue) / 60) * 100;
                            blueDeltaE = CalculateDeltaE(color, ColorLib.Blue);
                        }

                        // Shows the blue reading in the panel with the current luminance setting.
                        colorMeasurementPanel1.SetMeasurement(blue, ColorLib.Blue, settings.Lum);

                        // Enable yellow                
                        if (rbYellow.Enabled == false)
                        {
                            rbYellow.Enabled = true;
                            // Advances the sequence to yellow on the first accepted blue reading.
                            rbYellow.Checked = true;
                        }
                    }
                }
                else if (rbYellow.Checked)
                {
                    color = Measure(ColorLib.Yellow);

                    if ((color.XValue != 0) && (color.YValue != 0) && (color.YyValue != 0))
                    {
                        color.White = white;

                        yellow = color;

                        if (white != null)
                        {
                            //Yellow
                            yellowLightnessError = ((yellow.GetLuv().Lightness / RgbRef.Yellow.GetLuv().Lightness) - 1) * 100;
                            yellowSaturationError = ((yellow.GetLuv().Saturation / RgbRef.Yellow.GetLuv().Saturation) - 1) * 100;
                            yellowHueError = ((yellow.GetLuv().Hue - RgbRef.Yellow.GetLuv().Hue) / 60) * 100;
                            yellowDeltaE = CalculateDeltaE(color, ColorLib.Yellow);
                        }

                        // Shows the yellow reading in the panel with the current luminance
                        // setting.
                        colorMeasurementPanel1.SetMeasurement(yellow, ColorLib.Yellow, settings.Lum);

                        // Enable cyan                
                        if (rbCyan.Enabled == false)
                        {
                            rbCyan.Enabled = true;
                            // Advances the sequence to cyan on the first accepted yellow reading.
                            rbCyan.Checked = true;
                        }
                    }
                }
                else if (rbCyan.Checked)
                {
                    color = Measure(ColorLib.Cyan);

                    if ((color.XValue != 0) && (color.YValue != 0) && (color.YyValue != 0))
                    {
                        color.White = white;

                        cyan = color;

                        if (white != null)
                        {
                            //Cyan
                            cyanLightnessError = ((cyan.GetLuv().Lightness / RgbRef.Cyan.GetLuv().Lightness) - 1) * 100;
                            cyanSaturationError = ((cyan.GetLuv().Saturation / RgbRef.Cyan.GetLuv().Saturation) - 1) * 100;
                            cyanHueError = ((cyan.GetLuv().Hue - RgbRef.Cyan.GetLuv().Hue) / 60) * 100;
                            cyanDeltaE = CalculateDeltaE(color, ColorLib.Cyan);
                        }

                        // Shows the cyan reading in the panel with the current luminance setting.
                        colorMeasurementPanel1.SetMeasurement(cyan, ColorLib.Cyan, settings.Lum);

                        // Enable magenta                
                        if (rbMagenta.Enabled == false)
                        {
                            rbMagenta.Enabled = true;
                            // Advances the sequence to magenta on the first accepted cyan reading.
                            rbMagenta.Checked = true;
                        }
                    }
                }
                else if (rbMagenta.Checked)
                {
                    color = Measure(ColorLib.Magenta);

                    if ((color.XValue != 0) && (color.YValue != 0) && (color.YyValue != 0))
                    {
                        color.White = white;

                        magenta = color;

                        if (white != null)
                        {
                            //Magenta
                            magentaLightnessError = ((magenta.GetLuv().Lightness / RgbRef.Magenta.GetLuv().Lightness) - 1) * 100;
                            magentaSaturationError = ((magenta.GetLuv().Saturation / RgbRef.Magenta.GetLuv().Saturation) - 1) * 100;
                            magentaHueError = ((magenta.GetLuv().Hue - RgbRef.Magenta.GetLuv().Hue) / 60) * 100;
                            magentaDeltaE = CalculateDeltaE(color, ColorLib.Magenta);
                        }

                        // Magenta is the last colour, so no radio follows. Instead the Continuous
                        // box is unlocked, which makes continuous mode available only after the
                        // full sequence.
                        colorMeasurementPanel1.SetMeasurement(magenta, ColorLib.Magenta, settings.Lum);

                        // Enable continuous
                        cbContinuous.Enabled = true;
                    }
                }
                else if (rbWhite.Checked)
                {
                    color = Measure(ColorLib.White);

                    if ((color.XValue != 0) && (color.YValue != 0) && (color.YyValue != 0))
                    {
                        // A new white replaces the reference white without recomputing any error
                        // fields. Calculate then redraws the values computed from earlier
                        // readings.
                        white = color;

                        // Each colour stored so far is re-pointed at the new white so that its
                        // later Luv values use it; before the first sequence none is stored.
                        if (red != null) { red.White = color; }
                        if (green != null) { green.White = color; }
                        if (blue != null) { blue.White = color; }
                        if (yellow != null) { yellow.White = color; }
                        if (cyan != null) { cyan.White = color; }
                        if (magenta != null) { magenta.White = color; }

                        // Shows the white reading in the panel with the current luminance setting.
                        colorMeasurementPanel1.SetMeasurement(white, ColorLib.White, settings.Lum);

                        //red
                        if (rbRed.Enabled == false)
                        {
                            rbRed.Enabled = true;
                            // The first accepted white enables and selects Red, starting the
                            // colour sequence.
                            rbRed.Checked = true;
                        }
                    }
                }

                // Redraws the graph after every single reading, whether it was accepted or not.
                Calculate();

                Cursor.Current = Cursors.Default;
            }
            else if (!ContinuousActive && cbContinuous.Checked)
            {
                // Start Continuous
                ContinuousActive = true;

                // The checked radio decides which colour the continuous run measures. It is kept
                // in selectedColor because the radios are disabled during the run.
                if (rbRed.Checked)
                {
                    selectedColor = ColorLib.Red;
                }
                else if (rbGreen.Checked)
                {
                    selectedColor = ColorLib.Green;
                }
                else if (rbBlue.Checked)
                {
                    selectedColor = ColorLib.Blue;
                }
                else if (rbYellow.Checked)
                {
                    selectedColor = ColorLib.Yellow;
                }
                else if (rbCyan.Checked)
                {
                    selectedColor = ColorLib.Cyan;
                }
                else if (rbMagenta.Checked)
                {
                    selectedColor = ColorLib.Magenta;
                }
                else if (rbWhite.Checked)
                {
                    selectedColor = ColorLib.White;
                }

                // Locks every colour radio and the Continuous box for the run, so Stop, shown on
                // the Measure button, is the only way out.
                rbRed.Enabled = false;
                rbGreen.Enabled = false;
                rbBlue.Enabled = false;
                rbYellow.Enabled = false;
                rbCyan.Enabled = false;
                rbMagenta.Enabled = false;
                cbContinuous.Enabled = false;
                rbWhite.Enabled = false;
                btnMeasure.Text = "Stop";

                // Starts the background measurement for the chosen colour. Its readings are
                // handled in SetMeasurement.
                StartBackgroundProcess(selectedColor);
            }
            else if (ContinuousActive)
            {
                // Stop Continuous
                StopBackgroundProcess();
                // UpdateMeasurementPanel must run while ContinuousActive is still true, because
                // that flag is what makes it re-enable the controls and restore the Measure label.
                // Clearing the flag first would leave the page locked.
                UpdateMeasurementPanel();
                ContinuousActive = false;
            }
        }

        /// <summary>
        /// Runs the base update first. After a continuous run it unlocks all seven radios and the
        /// Continuous box at once, since continuous mode is only reachable after the full sequence.
        /// </summary>
        public override void UpdateMeasurementPanel()
        {
            base.UpdateMeasurementPanel();

            if (ContinuousActive)
            {
                rbRed.Enabled = true;
                rbGreen.Enabled = true;
                rbBlue.Enabled = true;
                rbYellow.Enabled = true;
                rbCyan.Enabled = true;
                rbMagenta.Enabled = true;
                cbContinuous.Enabled = true;
                rbWhite.Enabled = true;

                btnMeasure.Text = "Measure";
            }
        }

        /// <summary>
        /// Handles one continuous reading. It stores the reading as the selected colour, tags it
        /// with the colour and that colour's session offset, and recomputes that colour's errors.
        /// It then queues the graph and panel redraws on the WPF dispatchers at Render priority,
        /// instead of drawing directly.
        /// </summary>
        protected override void SetMeasurement(xyY xyYMeasurement)
        {
            color = xyYMeasurement;

            // The white is attached before the switch so that the Luv values computed below use
            // it. A null white skips each colour's error update.
            color.White = white;

            switch (selectedColor)
            {
                case ColorLib.Red:
                    red = color;
                    red.Color = ColorLib.Red;
                    red.XyyOffset = session.SessionOffsets.RedOffset;

                    if (white != null)
                    {
                        //Red
                        redLightnessError = ((red.GetLuv().Lightness / RgbRef.Red.GetLuv().Lightness) - 1) * 100;
                        redSaturationError = ((red.GetLuv().Saturation / RgbRef.Red.GetLuv().Saturation) - 1) * 100;
                        // Wrap example: a reference hue of 10 and a measured hue of 350 give (350
                        // - 10 + 540) % 360 - 180 = -20 degrees, so the error is (-20 / 60) * 100,
                        // about -33.3.
                        redHueError = (((red.GetLuv().Hue - RgbRef.Red.GetLuv().Hue + 540) % 360 - 180) / 60) * 100;
                        redDeltaE = CalculateDeltaE(color, ColorLib.Red);
                    }
                    break;
                case ColorLib.Green:
                    green = color;
                    green.Color = ColorLib.Green;
                    green.XyyOffset = session.SessionOffsets.GreenOffset;

                    if (white != null)
                    {
                        //Green
                        greenLightnessError = ((green.GetLuv().Lightness / RgbRef.Green.GetLuv().Lightness) - 1) * 100;
                        greenSaturationError = ((green.GetLuv().Saturation / RgbRef.Green.GetLuv().Saturation) - 1) * 100;
                        greenHueError = ((green.GetLuv().Hue - RgbRef.Green.GetLuv().Hue) / 60) * 100;
                        greenDeltaE = CalculateDeltaE(color, ColorLib.Green);
                    }
                    break;
                case ColorLib.Blue:
                    blue = color;
                    blue.Color = ColorLib.Blue;
                    blue.XyyOffset = session.SessionOffsets.BlueOffset;

                    if (white != null)
                    {
                        //Blue
                        blueLightnessError = ((blue.GetLuv().Lightness / RgbRef.Blue.GetLuv().Lightness) - 1) * 100;
                        blueSaturationError = ((blue.GetLuv().Saturation / RgbRef.Blue.GetLuv().Saturation) - 1) * 100;
                        blueHueError = ((blue.GetLuv().Hue - RgbRef.Blue.GetLuv().Hue) / 60) * 100;
                        blueDeltaE = CalculateDeltaE(color, ColorLib.Blue);
                    }
                    break;
                case ColorLib.Yellow:
                    yellow = color;
                    yellow.Color = ColorLib.Yellow;
                    yellow.XyyOffset = session.SessionOffsets.YellowOffset;

                    if (white != null)
                    {
                        //Yellow
                        yellowLightnessError = ((yellow.GetLuv().Lightness / RgbRef.Yellow.GetLuv().Lightness) - 1) * 100;
                        yellowSaturationError = ((yellow.GetLuv().Saturation / RgbRef.Yellow.GetLuv().Saturation) - 1) * 100;
                        yellowHueError = ((yellow.GetLuv().Hue - RgbRef.Yellow.GetLuv().Hue) / 60) * 100;
                        yellowDeltaE = CalculateDeltaE(color, ColorLib.Yellow);
                    }
                    break;
                case ColorLib.Cyan:
                    cyan = color;
                    cyan.Color = ColorLib.Cyan;
                    cyan.XyyOffset = session.SessionOffsets.CyanOffset;

                    if (white != null)
                    {
                        //Cyan
                        cyanLightnessError = ((cyan.GetLuv().Lightness / RgbRef.Cyan.GetLuv().Lightness) - 1) * 100;
                        cyanSaturationError = ((cyan.GetLuv().Saturation / RgbRef.Cyan.GetLuv().Saturation) - 1) * 100;
                        cyanHueError = ((cyan.GetLuv().Hue - RgbRef.Cyan.GetLuv().Hue) / 60) * 100;
                        cyanDeltaE = CalculateDeltaE(color, ColorLib.Cyan);
                    }
                    break;
                case ColorLib.Magenta:
                    magenta = color;
                    magenta.Color = ColorLib.Magenta;
                    magenta.XyyOffset = session.SessionOffsets.MagentaOffset;

                    if (white != null)
                    {
                        //Magenta
                        magentaLightnessError = ((magenta.GetLuv().Lightness / RgbRef.Magenta.GetLuv().Lightness) - 1) * 100;
                        magentaSaturationError = ((magenta.GetLuv().Saturation / RgbRef.Magenta.GetLuv().Saturation) - 1) * 100;
                        magentaHueError = ((magenta.GetLuv().Hue - RgbRef.Magenta.GetLuv().Hue) / 60) * 100;
                        magentaDeltaE = CalculateDeltaE(color, ColorLib.Magenta);
                    }
                    break;
                // A continuous white reading recomputes every colour's errors against the new
                // white. It reads all six colour fields directly, so each colour must already be
                // stored before white runs continuously; the radio sequence ensures this.
                case ColorLib.White:
                    white = color;
                    white.Color = ColorLib.White;
                    white.XyyOffset = session.SessionOffsets.WhiteOffset;

                    //Red
                    redLightnessError = ((red.GetLuv().Lightness / RgbRef.Red.GetLuv().Lightness) - 1) * 100;
                    redSaturationError = ((red.GetLuv().Saturation / RgbRef.Red.GetLuv().Saturation) - 1) * 100;
                    redHueError = (((red.GetLuv().Hue - RgbRef.Red.GetLuv().Hue + 540) % 360 - 180) / 60) * 100;
                    // Each stored colour is passed here, not the white reading held in color.
                    redDeltaE = CalculateDeltaE(red, ColorLib.Red);

                    //Green
                    greenLightnessError = ((green.GetLuv().Lightness / RgbRef.Green.GetLuv().Lightness) - 1) * 100;
                    greenSaturationError = ((green.GetLuv().Saturation / RgbRef.Green.GetLuv().Saturation) - 1) * 100;
                    greenHueError = ((green.GetLuv().Hue - RgbRef.Green.GetLuv().Hue) / 60) * 100;
                    greenDeltaE = CalculateDeltaE(green, ColorLib.Green);

                    //Blue
                    blueLightnessError = ((blue.GetLuv().Lightness / RgbRef.Blue.GetLuv().Lightness) - 1) * 100;
                    blueSaturationError = ((blue.GetLuv().Saturation / RgbRef.Blue.GetLuv().Saturation) - 1) * 100;
                    blueHueError = ((blue.GetLuv().Hue - RgbRef.Blue.GetLuv().Hue) / 60) * 100;
                    blueDeltaE = CalculateDeltaE(blue, ColorLib.Blue);

                    //Yellow
                    yellowLightnessError = ((yellow.GetLuv().Lightness / RgbRef.Yellow.GetLuv().Lightness) - 1) * 100;
                    yellowSaturationError = ((yellow.GetLuv().Saturation / RgbRef.Yellow.GetLuv().Saturation) - 1) * 100;
                    yellowHueError = ((yellow.GetLuv().Hue - RgbRef.Yellow.GetLuv().Hue) / 60) * 100;
                    yellowDeltaE = CalculateDeltaE(yellow, ColorLib.Yellow);

                    //Cyan
                    cyanLightnessError = ((cyan.GetLuv().Lightness / RgbRef.Cyan.GetLuv().Lightness) - 1) * 100;
                    cyanSaturationError = ((cyan.GetLuv().Saturation / RgbRef.Cyan.GetLuv().Saturation) - 1) * 100;
                    cyanHueError = ((cyan.GetLuv().Hue - RgbRef.Cyan.GetLuv().Hue) / 60) * 100;
                    cyanDeltaE = CalculateDeltaE(cyan, ColorLib.Cyan);

                    //Magenta
                    magentaLightnessError = ((magenta.GetLuv().Lightness / RgbRef.Magenta.GetLuv().Lightness) - 1) * 100;
                    magentaSaturationError = ((magenta.GetLuv().Saturation / RgbRef.Magenta.GetLuv().Saturation) - 1) * 100;
                    magentaHueError = ((magenta.GetLuv().Hue - RgbRef.Magenta.GetLuv().Hue) / 60) * 100;
                    magentaDeltaE = CalculateDeltaE(magenta, ColorLib.Magenta);

                    break;
            }

            // BeginInvoke only queues the redraws and returns, so the graph and panel update later
            // on their own dispatcher threads, in the order queued.
            lshGraph1.Dispatcher.BeginInvoke(DispatcherPriority.Render, new BaseControl.RedrawGraph(UpdateGraph));
            colorMeasurementPanel1.Dispatcher.BeginInvoke(DispatcherPriority.Render, new BaseControl.RedrawGraph(UpdateXyy));
        }

        /// <summary>
        /// Refreshes the panel with the stored reading for the colour being measured continuously.
        /// White has no case, so a continuous white reading leaves the panel unchanged.
        /// </summary>
        private void UpdateXyy()
        {
            switch (selectedColor)
            {
                case ColorLib.Red:
                    colorMeasurementPanel1.SetMeasurement(red, ColorLib.Red, settings.Lum);
                    break;
                case ColorLib.Green:
                    colorMeasurementPanel1.SetMeasurement(green, ColorLib.Green, settings.Lum);
                    break;
                case ColorLib.Blue:
                    colorMeasurementPanel1.SetMeasurement(blue, ColorLib.Blue, settings.Lum);
                    break;
                case ColorLib.Yellow:
                    colorMeasurementPanel1.SetMeasurement(yellow, ColorLib.Yellow, settings.Lum);
                    break;
                case ColorLib.Cyan:
                    colorMeasurementPanel1.SetMeasurement(cyan, ColorLib.Cyan, settings.Lum);
                    break;
                case ColorLib.Magenta:
                    colorMeasurementPanel1.SetMeasurement(magenta, ColorLib.Magenta, settings.Lum);
                    break;
            }
        }

        /// <summary>
        /// Pushes all six error sets to the graph with no check for missing readings. Fields never
        /// computed are still zero.
        /// </summary>
        protected override void UpdateGraph()
        {
            //Red
            lshGraph1.SetColorReading(redLightnessError, redSaturationError, redHueError, redDeltaE, ColorLib.Red);

            //Green
            lshGraph1.SetColorReading(greenLightnessError, greenSaturationError, greenHueError, greenDeltaE, ColorLib.Green);

            //Blue
            lshGraph1.SetColorReading(blueLightnessError, blueSaturationError, blueHueError, blueDeltaE, ColorLib.Blue);

            //Yellow
            lshGraph1.SetColorReading(yellowLightnessError, yellowSaturationError, yellowHueError, yellowDeltaE, ColorLib.Yellow);

            //Cyan
            lshGraph1.SetColorReading(cyanLightnessError, cyanSaturationError, cyanHueError, cyanDeltaE, ColorLib.Cyan);

            //Magenta
            lshGraph1.SetColorReading(magentaLightnessError, magentaSaturationError, magentaHueError, magentaDeltaE, ColorLib.Magenta);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// Runs the base reset, zeros every error field and redraws the graph and panel from the
        /// stored readings. It then puts the controls back to their starting state: only White
        /// enabled and checked, and Continuous disabled and cleared.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();

            redLightnessError = 0;
            redSaturationError = 0;
            redHueError = 0;
            redDeltaE = 0;

            greenLightnessError = 0;
            greenSaturationError = 0;
            greenHueError = 0;
            greenDeltaE = 0;

            blueLightnessError = 0;
            blueSaturationError = 0;
            blueHueError = 0;
            blueDeltaE = 0;

            yellowLightnessError = 0;
            yellowSaturationError = 0;
            yellowHueError = 0;
            yellowDeltaE = 0;

            cyanLightnessError = 0;
            cyanSaturationError = 0;
            cyanHueError = 0;
            cyanDeltaE = 0;

            magentaLightnessError = 0;
            magentaSaturationError = 0;
            magentaHueError = 0;
            magentaDeltaE = 0;

            #region " Update Panels "

            //Red
            lshGraph1.SetColorReading(redLightnessError, redSaturationError, redHueError, redDeltaE, ColorLib.Red);

            //Green
            lshGraph1.SetColorReading(greenLightnessError, greenSaturationError, greenHueError, greenDeltaE, ColorLib.Green);

            //Blue
            lshGraph1.SetColorReading(blueLightnessError, blueSaturationError, blueHueError, blueDeltaE, ColorLib.Blue);

            //Yellow
            lshGraph1.SetColorReading(yellowLightnessError, yellowSaturationError, yellowHueError, yellowDeltaE, ColorLib.Yellow);

            //Cyan
            lshGraph1.SetColorReading(cyanLightnessError, cyanSaturationError, cyanHueError, cyanDeltaE, ColorLib.Cyan);

            //Magenta
            lshGraph1.SetColorReading(magentaLightnessError, magentaSaturationError, magentaHueError, magentaDeltaE, ColorLib.Magenta);

            // The panel is refreshed from whatever readings the fields hold after base.Reset.
            colorMeasurementPanel1.SetMeasurement(white, ColorLib.White, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(red, ColorLib.Red, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(green, ColorLib.Green, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(blue, ColorLib.Blue, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(yellow, ColorLib.Yellow, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(cyan, ColorLib.Cyan, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(magenta, ColorLib.Magenta, settings.Lum);

            #endregion

            rbWhite.Enabled = true;
            // Checking White makes the next Measure read white, restarting the sequence from its
            // first step.
            rbWhite.Checked = true;
            rbRed.Enabled = false;
            rbGreen.Enabled = false;
            rbBlue.Enabled = false;
            rbYellow.Enabled = false;
            rbCyan.Enabled = false;
            rbMagenta.Enabled = false;
            cbContinuous.Enabled = false;
            cbContinuous.Checked = false;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens the help topic for this page, using its anchor string.
            StartHelp("#Adjusting_the_Primary_Secondary_Colors.htm");
        }

        /// <summary>
        /// After the base handler runs, only DeltaE is recomputed for each colour. Lightness,
        /// saturation and hue errors keep their last values before the graph and panel are redrawn.
        /// </summary>
        public override void environment_changed(object sender, EventArgs e)
        {
            base.environment_changed(sender, e);

            redDeltaE = CalculateDeltaE(red, ColorLib.Red);
            greenDeltaE = CalculateDeltaE(green, ColorLib.Green);
            blueDeltaE = CalculateDeltaE(blue, ColorLib.Blue);
            yellowDeltaE = CalculateDeltaE(yellow, ColorLib.Yellow);
            cyanDeltaE = CalculateDeltaE(cyan, ColorLib.Cyan);
            magentaDeltaE = CalculateDeltaE(magenta, ColorLib.Magenta);

            //Red
            lshGraph1.SetColorReading(redLightnessError, redSaturationError, redHueError, redDeltaE, ColorLib.Red);

            //Green
            lshGraph1.SetColorReading(greenLightnessError, greenSaturationError, greenHueError, greenDeltaE, ColorLib.Green);

            //Blue
            lshGraph1.SetColorReading(blueLightnessError, blueSaturationError, blueHueError, blueDeltaE, ColorLib.Blue);

            //Yellow
            lshGraph1.SetColorReading(yellowLightnessError, yellowSaturationError, yellowHueError, yellowDeltaE, ColorLib.Yellow);

            //Cyan
            lshGraph1.SetColorReading(cyanLightnessError, cyanSaturationError, cyanHueError, cyanDeltaE, ColorLib.Cyan);

            //Magenta
            lshGraph1.SetColorReading(magentaLightnessError, magentaSaturationError, magentaHueError, magentaDeltaE, ColorLib.Magenta);

            // The panel is refreshed for all seven colours so it reflects the changed environment.
            colorMeasurementPanel1.SetMeasurement(white, ColorLib.White, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(red, ColorLib.Red, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(green, ColorLib.Green, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(blue, ColorLib.Blue, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(yellow, ColorLib.Yellow, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(cyan, ColorLib.Cyan, settings.Lum);
            colorMeasurementPanel1.SetMeasurement(magenta, ColorLib.Magenta, settings.Lum);
        }
    }
}
