/*
 * Shows a raw xyY reading for a chosen test color, either as one measurement or as a continuous
 * run started and stopped through the base control. Six radio buttons pick a color and eleven more
 * are percentage buttons; any choice other than the six colors is measured and labeled as White. A
 * single shot stores its reading in m and draws it straight into the hosted WPF graph.
 * SetMeasurement instead tags a reading with the selected color, the white reference and that
 * color's session offset, then queues a redraw. While a continuous run is active, all selectors
 * and the Continuous box are disabled and the button reads Stop.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Session;
using WelnoNix.Settings;

namespace WelnoNix.Controls.Calibration
{
    public sealed class RawDataControl : BaseControl
    {
        /// <summary>
        /// Last single-shot reading; it is reset to zero on each Measure click, so after a
        /// continuous run starts it stays zero.
        /// </summary>
        private xyY m;

        private System.ComponentModel.IContainer components;
        private ElementHost elementHost1;
        /// <summary>
        /// WPF chart hosted inside elementHost1; it must be updated on its own dispatcher thread.
        /// </summary>
        private Fx.FxRawXyY rawXyY1;
        private GroupBox gpMode;
        private CheckBox cbContinuous;
        private Button btnMeasure;
        private Button btnHelp;
        private Panel panel1;
        internal RadioButton rbMagenta;
        internal RadioButton rbCyan;
        internal RadioButton rbYellow;
        internal RadioButton rbBlue;
        internal RadioButton rbGreen;
        internal RadioButton rbRed;
        /// <summary>
        /// The only button checked at design time, so the first measurement defaults to White.
        /// </summary>
        public RadioButton rb100;
        public RadioButton rb90;
        public RadioButton rb80;
        public RadioButton rb40;
        public RadioButton rb70;
        public RadioButton rb60;
        public RadioButton rb50;
        public RadioButton rb0;
        public RadioButton rb10;
        public RadioButton rb20;
        public RadioButton rb30;

        /// <summary>
        /// Every color and percentage button shares one CheckedChanged handler, which is not
        /// defined in this class.
        /// </summary>
        public RawDataControl(ref ApplicationSettings appSettings, ref CalibrationSession appSession) : base(ref appSettings, ref appSession)
        {
            InitializeComponent();
            rbRed.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbBlue.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbGreen.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbYellow.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbCyan.CheckedChanged += ColorRadioButton_CheckedChanged;
            rbMagenta.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb0.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb10.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb20.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb30.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb40.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb50.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb60.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb70.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb80.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb90.CheckedChanged += ColorRadioButton_CheckedChanged;
            rb100.CheckedChanged += ColorRadioButton_CheckedChanged;

            m = new xyY(0, 0, 0);            
        }

        private void btnMeasure_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            ColorLib color;
            // Cleared before branching, so a Start or Stop click leaves m at zero rather than the
            // previous reading.
            m = new xyY(0,0,0);
            if (rbRed.Checked)
            {
                color = ColorLib.Red;
            }
            else if (rbGreen.Checked)
            {
                color = ColorLib.Green;
            }
            else if (rbBlue.Checked)
            {
                color = ColorLib.Blue;
            }
            else if (rbYellow.Checked)
            {
                color = ColorLib.Yellow;
            }
            else if (rbCyan.Checked)
            {
                color = ColorLib.Cyan;
            }
            else if (rbMagenta.Checked)
            {
                color = ColorLib.Magenta;
            }
            else
            {
                color = ColorLib.White;
            }

            // Uses non-short-circuit & on two booleans. The three branches cover: idle and
            // unchecked (one reading), idle and checked (start), and any active run (stop,
            // whatever the box shows).
            if (!cbContinuous.Checked & !ContinuousActive)
            {
                // Draws m without going through SetMeasurement, so no color, white reference or
                // session offset is attached to it.
                m = Measure(color);
                rawXyY1.UpdateXyY(m, settings.Lum);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else if (!ContinuousActive & cbContinuous.Checked)
            {
                // The flag is set before the selectors are locked so that UpdateMeasurementPanel
                // later knows to unlock them.
                ContinuousActive = true;
                rbRed.Enabled = false;
                rbGreen.Enabled = false;
                rbBlue.Enabled = false;
                rbYellow.Enabled = false;
                rbCyan.Enabled = false;
                rbMagenta.Enabled = false;
                cbContinuous.Enabled = false;
                rb0.Enabled = false;
                rb10.Enabled = false;
                rb20.Enabled = false;
                rb30.Enabled = false;
                rb40.Enabled = false;
                rb50.Enabled = false;
                rb60.Enabled = false;
                rb70.Enabled = false;
                rb80.Enabled = false;
                rb90.Enabled = false;
                rb100.Enabled = false;

                btnMeasure.Text = "Stop";
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                StartBackgroundProcess(color);
            }
            else if (ContinuousActive)
            {
                StopBackgroundProcess();
                // Must run while ContinuousActive is still true; clearing the flag first would
                // skip the re-enable block and leave every selector disabled.
                UpdateMeasurementPanel();
                ContinuousActive = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// The unlock step only runs during an active run, so calling it when idle just performs
        /// the base update.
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
                rb0.Enabled = true;
                rb10.Enabled = true;
                rb20.Enabled = true;
                rb30.Enabled = true;
                rb40.Enabled = true;
                rb50.Enabled = true;
                rb60.Enabled = true;
                rb70.Enabled = true;
                rb80.Enabled = true;
                rb90.Enabled = true;
                rb100.Enabled = true;

                btnMeasure.Text = "Measure";
            }
        }

        /// <summary>
        /// Writes to the inherited color field rather than a local. The offset comes from the
        /// session entry that matches the checked button, and White is used when only a percentage
        /// button is checked.
        /// </summary>
        protected override void SetMeasurement(xyY xyYMeasurement)
        {
            color = xyYMeasurement;
            color.White = white;
            if (rbRed.Checked)
            {
                color.Color = ColorLib.Red;
                color.XyyOffset = session.SessionOffsets.RedOffset;
            }
            else if (rbGreen.Checked)
            {
                color.Color = ColorLib.Green;
                color.XyyOffset = session.SessionOffsets.GreenOffset;
            }
            else if (rbBlue.Checked)
            {
                color.Color = ColorLib.Blue;
                color.XyyOffset = session.SessionOffsets.BlueOffset;
            }
            else if (rbYellow.Checked)
            {
                color.Color = ColorLib.Yellow;
                color.XyyOffset = session.SessionOffsets.YellowOffset;
            }
            else if (rbCyan.Checked)
            {
                color.Color = ColorLib.Cyan;
                color.XyyOffset = session.SessionOffsets.CyanOffset;
            }
            else if (rbMagenta.Checked)
            {
                color.Color = ColorLib.Magenta;
                color.XyyOffset = session.SessionOffsets.MagentaOffset;
            }
            else
            {
                color.Color = ColorLib.White;
                color.XyyOffset = session.SessionOffsets.WhiteOffset;
            }
            // BeginInvoke queues UpdateXyy on the thread that owns rawXyY1 at Render priority and
            // returns without waiting. UpdateXyy reads color when it runs, so it uses whatever
            // value color holds at that moment.
            rawXyY1.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new RedrawGraph(UpdateXyy));
        }

        private void UpdateXyy()
        {
            rawXyY1.UpdateXyY(color, settings.Lum);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            StartHelp("#Measuring_Raw_Data.htm");
        }

        /// <summary>
        /// Relabels and redraws the stored single-shot reading m after the base handler has
        /// refreshed its state. If no single shot has been taken since the last Measure click, m is
        /// the zero reading.
        /// </summary>
        public override void environment_changed(object sender, EventArgs e)
        {
            base.environment_changed(sender, e);
            SetMeasurement(m);
        }

        /// <summary>
        /// Only the designer container is disposed here; every child control is left to base
        /// disposal through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form: a color and percentage group with the Measure button and Continuous
        /// box, a 250×250 WPF host below it, and a Help button, all inside an auto-scrolling panel
        /// that fills the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new ElementHost();
            this.rawXyY1 = new Fx.FxRawXyY();
            this.gpMode = new GroupBox();
            this.rb100 = new RadioButton();
            this.cbContinuous = new CheckBox();
            this.rbMagenta = new RadioButton();
            this.rb90 = new RadioButton();
            this.rbCyan = new RadioButton();
            this.rbYellow = new RadioButton();
            this.rb80 = new RadioButton();
            this.rbBlue = new RadioButton();
            this.rb40 = new RadioButton();
            this.btnMeasure = new Button();
            this.rb70 = new RadioButton();
            this.rbGreen = new RadioButton();
            this.rb60 = new RadioButton();
            this.rbRed = new RadioButton();
            this.rb50 = new RadioButton();
            this.rb0 = new RadioButton();
            this.rb10 = new RadioButton();
            this.rb20 = new RadioButton();
            this.rb30 = new RadioButton();
            this.btnHelp = new Button();
            this.panel1 = new Panel();
            this.gpMode.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(3, 177);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(250, 250);
            this.elementHost1.TabIndex = 24;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.rawXyY1;
            // 
            // gpMode
            // 
            this.gpMode.BackColor = System.Drawing.Color.White;
            this.gpMode.Controls.Add(this.rb100);
            this.gpMode.Controls.Add(this.cbContinuous);
            this.gpMode.Controls.Add(this.rbMagenta);
            this.gpMode.Controls.Add(this.rb90);
            this.gpMode.Controls.Add(this.rbCyan);
            this.gpMode.Controls.Add(this.rbYellow);
            this.gpMode.Controls.Add(this.rb80);
            this.gpMode.Controls.Add(this.rbBlue);
            this.gpMode.Controls.Add(this.rb40);
            this.gpMode.Controls.Add(this.btnMeasure);
            this.gpMode.Controls.Add(this.rb70);
            this.gpMode.Controls.Add(this.rbGreen);
            this.gpMode.Controls.Add(this.rb60);
            this.gpMode.Controls.Add(this.rbRed);
            this.gpMode.Controls.Add(this.rb50);
            this.gpMode.Controls.Add(this.rb0);
            this.gpMode.Controls.Add(this.rb10);
            this.gpMode.Controls.Add(this.rb20);
            this.gpMode.Controls.Add(this.rb30);
            this.gpMode.FlatStyle = FlatStyle.Flat;
            this.gpMode.Location = new System.Drawing.Point(3, 3);
            this.gpMode.Name = "gpMode";
            this.gpMode.Size = new System.Drawing.Size(248, 168);
            this.gpMode.TabIndex = 23;
            this.gpMode.TabStop = false;
            this.gpMode.Text = "Measurement Mode";
            // 
            // rb100
            // 
            this.rb100.AutoSize = true;
            this.rb100.Checked = true;
            this.rb100.Location = new System.Drawing.Point(163, 95);
            this.rb100.Name = "rb100";
            this.rb100.Size = new System.Drawing.Size(51, 17);
            this.rb100.TabIndex = 30;
            this.rb100.TabStop = true;
            this.rb100.Text = "100%";
            this.rb100.UseVisualStyleBackColor = true;
            // 
            // cbContinuous
            // 
            this.cbContinuous.AutoSize = true;
            this.cbContinuous.Location = new System.Drawing.Point(163, 115);
            this.cbContinuous.Name = "cbContinuous";
            this.cbContinuous.Size = new System.Drawing.Size(79, 17);
            this.cbContinuous.TabIndex = 15;
            this.cbContinuous.Text = "Continuous";
            this.cbContinuous.UseVisualStyleBackColor = true;
            // 
            // rbMagenta
            // 
            this.rbMagenta.AutoSize = true;
            this.rbMagenta.Location = new System.Drawing.Point(6, 114);
            this.rbMagenta.Name = "rbMagenta";
            this.rbMagenta.Size = new System.Drawing.Size(67, 17);
            this.rbMagenta.TabIndex = 14;
            this.rbMagenta.Text = "Magenta";
            this.rbMagenta.UseVisualStyleBackColor = true;
            // 
            // rb90
            // 
            this.rb90.AutoSize = true;
            this.rb90.Location = new System.Drawing.Point(163, 76);
            this.rb90.Name = "rb90";
            this.rb90.Size = new System.Drawing.Size(45, 17);
            this.rb90.TabIndex = 29;
            this.rb90.Text = "90%";
            this.rb90.UseVisualStyleBackColor = true;
            // 
            // rbCyan
            // 
            this.rbCyan.AutoSize = true;
            this.rbCyan.Location = new System.Drawing.Point(6, 95);
            this.rbCyan.Name = "rbCyan";
            this.rbCyan.Size = new System.Drawing.Size(49, 17);
            this.rbCyan.TabIndex = 13;
            this.rbCyan.Text = "Cyan";
            this.rbCyan.UseVisualStyleBackColor = true;
            // 
            // rbYellow
            // 
            this.rbYellow.AutoSize = true;
            this.rbYellow.Location = new System.Drawing.Point(6, 76);
            this.rbYellow.Name = "rbYellow";
            this.rbYellow.Size = new System.Drawing.Size(56, 17);
            this.rbYellow.TabIndex = 12;
            this.rbYellow.Text = "Yellow";
            this.rbYellow.UseVisualStyleBackColor = true;
            // 
            // rb80
            // 
            this.rb80.AutoSize = true;
            this.rb80.Location = new System.Drawing.Point(163, 57);
            this.rb80.Name = "rb80";
            this.rb80.Size = new System.Drawing.Size(45, 17);
            this.rb80.TabIndex = 28;
            this.rb80.Text = "80%";
            this.rb80.UseVisualStyleBackColor = true;
            // 
            // rbBlue
            // 
            this.rbBlue.AutoSize = true;
            this.rbBlue.Location = new System.Drawing.Point(6, 57);
            this.rbBlue.Name = "rbBlue";
            this.rbBlue.Size = new System.Drawing.Size(46, 17);
            this.rbBlue.TabIndex = 11;
            this.rbBlue.Text = "Blue";
            this.rbBlue.UseVisualStyleBackColor = true;
            // 
            // rb40
            // 
            this.rb40.AutoSize = true;
            this.rb40.Location = new System.Drawing.Point(87, 95);
            this.rb40.Name = "rb40";
            this.rb40.Size = new System.Drawing.Size(45, 17);
            this.rb40.TabIndex = 27;
            this.rb40.Text = "40%";
            this.rb40.UseVisualStyleBackColor = true;
            // 
            // btnMeasure
            // 
            this.btnMeasure.FlatStyle = FlatStyle.Flat;
            this.btnMeasure.Location = new System.Drawing.Point(6, 138);
            this.btnMeasure.Name = "btnMeasure";
            this.btnMeasure.Size = new System.Drawing.Size(236, 23);
            this.btnMeasure.TabIndex = 10;
            this.btnMeasure.Text = "Measure";
            this.btnMeasure.UseVisualStyleBackColor = true;
            this.btnMeasure.Click += new EventHandler(this.btnMeasure_Click);
            // 
            // rb70
            // 
            this.rb70.AutoSize = true;
            this.rb70.Location = new System.Drawing.Point(163, 38);
            this.rb70.Name = "rb70";
            this.rb70.Size = new System.Drawing.Size(45, 17);
            this.rb70.TabIndex = 26;
            this.rb70.Text = "70%";
            this.rb70.UseVisualStyleBackColor = true;
            // 
            // rbGreen
            // 
            this.rbGreen.AutoSize = true;
            this.rbGreen.Location = new System.Drawing.Point(6, 38);
            this.rbGreen.Name = "rbGreen";
            this.rbGreen.Size = new System.Drawing.Size(54, 17);
            this.rbGreen.TabIndex = 10;
            this.rbGreen.Text = "Green";
            this.rbGreen.UseVisualStyleBackColor = true;
            // 
            // rb60
            // 
            this.rb60.AutoSize = true;
            this.rb60.Location = new System.Drawing.Point(163, 19);
            this.rb60.Name = "rb60";
            this.rb60.Size = new System.Drawing.Size(45, 17);
            this.rb60.TabIndex = 25;
            this.rb60.Text = "60%";
            this.rb60.UseVisualStyleBackColor = true;
            // 
            // rbRed
            // 
            this.rbRed.AutoSize = true;
            this.rbRed.Location = new System.Drawing.Point(6, 19);
            this.rbRed.Name = "rbRed";
            this.rbRed.Size = new System.Drawing.Size(45, 17);
            this.rbRed.TabIndex = 9;
            this.rbRed.Text = "Red";
            this.rbRed.UseVisualStyleBackColor = true;
            // 
            // rb50
            // 
            this.rb50.AutoSize = true;
            this.rb50.Location = new System.Drawing.Point(87, 114);
            this.rb50.Name = "rb50";
            this.rb50.Size = new System.Drawing.Size(45, 17);
            this.rb50.TabIndex = 24;
            this.rb50.Text = "50%";
            this.rb50.UseVisualStyleBackColor = true;
            // 
            // rb0
            // 
            this.rb0.AutoSize = true;
            this.rb0.Location = new System.Drawing.Point(87, 19);
            this.rb0.Name = "rb0";
            this.rb0.Size = new System.Drawing.Size(39, 17);
            this.rb0.TabIndex = 20;
            this.rb0.Text = "0%";
            this.rb0.UseVisualStyleBackColor = true;
            // 
            // rb10
            // 
            this.rb10.AutoSize = true;
            this.rb10.Location = new System.Drawing.Point(87, 38);
            this.rb10.Name = "rb10";
            this.rb10.Size = new System.Drawing.Size(45, 17);
            this.rb10.TabIndex = 21;
            this.rb10.Text = "10%";
            this.rb10.UseVisualStyleBackColor = true;
            // 
            // rb20
            // 
            this.rb20.AutoSize = true;
            this.rb20.Location = new System.Drawing.Point(87, 57);
            this.rb20.Name = "rb20";
            this.rb20.Size = new System.Drawing.Size(45, 17);
            this.rb20.TabIndex = 22;
            this.rb20.Text = "20%";
            this.rb20.UseVisualStyleBackColor = true;
            // 
            // rb30
            // 
            this.rb30.AutoSize = true;
            this.rb30.Location = new System.Drawing.Point(87, 76);
            this.rb30.Name = "rb30";
            this.rb30.Size = new System.Drawing.Size(45, 17);
            this.rb30.TabIndex = 23;
            this.rb30.Text = "30%";
            this.rb30.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(3, 433);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(250, 23);
            this.btnHelp.TabIndex = 25;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.gpMode);
            this.panel1.Controls.Add(this.btnHelp);
            this.panel1.Controls.Add(this.elementHost1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 600);
            this.panel1.TabIndex = 26;
            // 
            // RawDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "RawDataControl";
            this.Size = new System.Drawing.Size(800, 600);
            this.gpMode.ResumeLayout(false);
            this.gpMode.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
