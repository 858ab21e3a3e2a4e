/*
 * Runs a gamma calibration screen. It measures a white patch at brightness levels stepping down
 * from 100% to 5%, stores one Gamma per level, and charts the measured gamma against a target
 * gamma. A single measurement records the checked level, then unlocks and selects the next lower
 * level. Continuous mode hands measuring to the base class background process, whose readings come
 * back through SetMeasurement. Both paths store results in the shared gammas collection, which is
 * then pushed to the hosted WPF panel and redrawn by UpdateChart.
 */
using System;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.Collections;
using WelnoNix.Session;
using WelnoNix.Settings;
using System.Windows;
using System.Windows.Threading;
using WelnoNix.Controls.Fx;

namespace WelnoNix.Controls.Calibration
{
	/// <summary>
	/// Summary description for Gamma.
	/// </summary>
	public sealed class GammaControl : BaseControl
	{
		/// <summary>
		/// Holds one Gamma per brightness fraction, read by indexer (for example gammas[.5]). Reset
		/// replaces the whole object, so every caller must read this field again rather than keep
		/// an old reference.
		/// </summary>
		private GammaCollection gammas = new GammaCollection();
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
		private System.Windows.Forms.GroupBox gpMode;
		private System.Windows.Forms.CheckBox cbContinuous;
		private System.Windows.Forms.Button btnMeasure;
		private System.Windows.Forms.Integration.ElementHost elementHost2;
		private WelnoNix.Controls.Fx.FxGammaMeasurementPanel gammaMeasurementPanel1;
		/// <summary>
		/// Target gamma. It is read from the panel's selection on each single measurement and when
		/// continuous mode starts, passed into every new Gamma, and drawn as the flat second chart
		/// series.
		/// </summary>
		private double tGamma = 2;

		private System.Windows.Forms.Button btnExport1;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.Button btnhelp;
		private System.Windows.Forms.Panel panel1;
		internal System.Windows.Forms.RadioButton rb100;
		internal System.Windows.Forms.RadioButton rb90;
		internal System.Windows.Forms.RadioButton rb80;
		internal System.Windows.Forms.RadioButton rb40;
		internal System.Windows.Forms.RadioButton rb70;
		internal System.Windows.Forms.RadioButton rb60;
		internal System.Windows.Forms.RadioButton rb50;
		internal System.Windows.Forms.RadioButton rb30;
		internal System.Windows.Forms.RadioButton rb20;
		internal System.Windows.Forms.RadioButton rb10;
		internal System.Windows.Forms.RadioButton rb5;
		internal System.Windows.Forms.RadioButton rb15;
		internal System.Windows.Forms.RadioButton rb95;
		private System.Windows.Forms.CheckBox cb5;
		private System.Windows.Forms.CheckBox cb15;
		private System.Windows.Forms.CheckBox cb95;
		/// <summary>
		/// Fraction of full output (1 down to .05) for the level being recorded; set from whichever
		/// level button is checked.
		/// </summary>
		private double brightness;
		/// <summary>
		/// Luminance of the latest 100% reading. It is 0 after load and after Reset until a 100%
		/// measurement is taken, and it is passed into every Gamma built after that.
		/// </summary>
		private double whiteY = 0;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
			this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.gpMode = new System.Windows.Forms.GroupBox();
			this.cb5 = new System.Windows.Forms.CheckBox();
			this.cb15 = new System.Windows.Forms.CheckBox();
			this.rb15 = new System.Windows.Forms.RadioButton();
			this.rb95 = new System.Windows.Forms.RadioButton();
			this.rb5 = new System.Windows.Forms.RadioButton();
			this.cbContinuous = new System.Windows.Forms.CheckBox();
			this.rb100 = new System.Windows.Forms.RadioButton();
			this.rb90 = new System.Windows.Forms.RadioButton();
			this.rb80 = new System.Windows.Forms.RadioButton();
			this.rb40 = new System.Windows.Forms.RadioButton();
			this.rb70 = new System.Windows.Forms.RadioButton();
			this.rb60 = new System.Windows.Forms.RadioButton();
			this.rb50 = new System.Windows.Forms.RadioButton();
			this.rb30 = new System.Windows.Forms.RadioButton();
			this.btnMeasure = new System.Windows.Forms.Button();
			this.rb20 = new System.Windows.Forms.RadioButton();
			this.rb10 = new System.Windows.Forms.RadioButton();
			this.cb95 = new System.Windows.Forms.CheckBox();
			this.elementHost2 = new System.Windows.Forms.Integration.ElementHost();
			this.gammaMeasurementPanel1 = new FxGammaMeasurementPanel();
			this.btnExport1 = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.btnhelp = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
			this.gpMode.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chart1
			// 
			this.chart1.BackSecondaryColor = System.Drawing.Color.White;
			this.chart1.BorderlineColor = System.Drawing.Color.Black;
			this.chart1.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			this.chart1.BorderSkin.BackColor = System.Drawing.Color.Red;
			this.chart1.BorderSkin.BackSecondaryColor = System.Drawing.Color.Red;
			this.chart1.BorderSkin.BorderColor = System.Drawing.Color.Red;
			this.chart1.BorderSkin.BorderWidth = 3;
			this.chart1.BorderSkin.PageColor = System.Drawing.Color.Transparent;
			this.chart1.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
			chartArea1.AxisX.LabelStyle.Interval = 10D;
			chartArea1.AxisX.LabelStyle.IsEndLabelVisible = false;
			chartArea1.AxisX.MajorGrid.Enabled = false;
			chartArea1.AxisX.MajorGrid.Interval = 10D;
			chartArea1.AxisX.MajorTickMark.Interval = 10D;
			chartArea1.AxisX.Maximum = 100D;
			chartArea1.AxisX.Minimum = 0D;
			chartArea1.AxisY.LabelStyle.Interval = 0.2D;
			chartArea1.AxisY.MajorGrid.Enabled = false;
			chartArea1.AxisY.MajorGrid.Interval = 0.2D;
			chartArea1.AxisY.MajorTickMark.Interval = 0.2D;
			chartArea1.AxisY.Maximum = 2.8D;
			chartArea1.AxisY.Minimum = 1.4D;
			chartArea1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			chartArea1.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
			chartArea1.BackSecondaryColor = System.Drawing.Color.White;
			chartArea1.Name = "ChartArea1";
			this.chart1.ChartAreas.Add(chartArea1);
			this.chart1.Location = new System.Drawing.Point(3, 309);
			this.chart1.Name = "chart1";
			series1.BorderColor = System.Drawing.Color.Black;
			series1.ChartArea = "ChartArea1";
			series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			series1.EmptyPointStyle.BorderColor = System.Drawing.Color.Black;
			series1.EmptyPointStyle.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.NotSet;
			series1.EmptyPointStyle.BorderWidth = 2;
			series1.EmptyPointStyle.Color = System.Drawing.Color.Red;
			series1.MarkerSize = 10;
			series1.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
			series1.Name = "Series1";
			series2.BorderWidth = 3;
			series2.ChartArea = "ChartArea1";
			series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			series2.Name = "Series2";
			this.chart1.Series.Add(series1);
			this.chart1.Series.Add(series2);
			this.chart1.Size = new System.Drawing.Size(794, 288);
			this.chart1.TabIndex = 39;
			this.chart1.Text = "chart1";
			// 
			// gpMode
			// 
			this.gpMode.BackColor = System.Drawing.Color.White;
			this.gpMode.Controls.Add(this.cb5);
			this.gpMode.Controls.Add(this.cb15);
			this.gpMode.Controls.Add(this.rb15);
			this.gpMode.Controls.Add(this.rb5);
			this.gpMode.Controls.Add(this.cbContinuous);
			this.gpMode.Controls.Add(this.rb100);
			this.gpMode.Controls.Add(this.rb90);
			this.gpMode.Controls.Add(this.rb80);
			this.gpMode.Controls.Add(this.rb40);
			this.gpMode.Controls.Add(this.rb70);
			this.gpMode.Controls.Add(this.rb60);
			this.gpMode.Controls.Add(this.rb50);
			this.gpMode.Controls.Add(this.rb30);
			this.gpMode.Controls.Add(this.btnMeasure);
			this.gpMode.Controls.Add(this.rb20);
			this.gpMode.Controls.Add(this.rb10);
			this.gpMode.Controls.Add(this.cb95);
			this.gpMode.Controls.Add(this.rb95);
			this.gpMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gpMode.Location = new System.Drawing.Point(3, 3);
			this.gpMode.Name = "gpMode";
			this.gpMode.Size = new System.Drawing.Size(227, 151);
			this.gpMode.TabIndex = 38;
			this.gpMode.TabStop = false;
			this.gpMode.Text = "Measurement Mode";
			// 
			// cb5
			// 
			this.cb5.AutoSize = true;
			this.cb5.Location = new System.Drawing.Point(185, 58);
			this.cb5.Name = "cb5";
			this.cb5.Size = new System.Drawing.Size(15, 14);
			this.cb5.TabIndex = 26;
			this.cb5.UseVisualStyleBackColor = true;
			// 
			// cb15
			// 
			this.cb15.AutoSize = true;
			this.cb15.Location = new System.Drawing.Point(185, 22);
			this.cb15.Name = "cb15";
			this.cb15.Size = new System.Drawing.Size(15, 14);
			this.cb15.TabIndex = 25;
			this.cb15.UseVisualStyleBackColor = true;
			// 
			// rb15
			// 
			this.rb15.AutoSize = true;
			this.rb15.Enabled = false;
			this.rb15.Location = new System.Drawing.Point(140, 19);
			this.rb15.Name = "rb15";
			this.rb15.Size = new System.Drawing.Size(45, 17);
			this.rb15.TabIndex = 23;
			this.rb15.Text = "15%";
			this.rb15.UseVisualStyleBackColor = true;
			// 
			// rb95
			// 
			this.rb95.AutoSize = true;
			this.rb95.Enabled = false;
			this.rb95.Location = new System.Drawing.Point(6, 37);
			this.rb95.Name = "rb95";
			this.rb95.Size = new System.Drawing.Size(45, 17);
			this.rb95.TabIndex = 22;
			this.rb95.Text = "95%";
			this.rb95.UseVisualStyleBackColor = true;
			// 
			// rb5
			// 
			this.rb5.AutoSize = true;
			this.rb5.Enabled = false;
			this.rb5.Location = new System.Drawing.Point(140, 55);
			this.rb5.Name = "rb5";
			this.rb5.Size = new System.Drawing.Size(39, 17);
			this.rb5.TabIndex = 21;
			this.rb5.Text = "5%";
			this.rb5.UseVisualStyleBackColor = true;
			// 
			// cbContinuous
			// 
			this.cbContinuous.AutoSize = true;
			this.cbContinuous.Enabled = false;
			this.cbContinuous.Location = new System.Drawing.Point(140, 92);
			this.cbContinuous.Name = "cbContinuous";
			this.cbContinuous.Size = new System.Drawing.Size(79, 17);
			this.cbContinuous.TabIndex = 20;
			this.cbContinuous.Text = "Continuous";
			this.cbContinuous.UseVisualStyleBackColor = true;
			// 
			// rb100
			// 
			this.rb100.AutoSize = true;
			this.rb100.Checked = true;
			this.rb100.Location = new System.Drawing.Point(6, 19);
			this.rb100.Name = "rb100";
			this.rb100.Size = new System.Drawing.Size(51, 17);
			this.rb100.TabIndex = 19;
			this.rb100.TabStop = true;
			this.rb100.Text = "100%";
			this.rb100.UseVisualStyleBackColor = true;
			// 
			// rb90
			// 
			this.rb90.AutoSize = true;
			this.rb90.Enabled = false;
			this.rb90.Location = new System.Drawing.Point(6, 55);
			this.rb90.Name = "rb90";
			this.rb90.Size = new System.Drawing.Size(45, 17);
			this.rb90.TabIndex = 18;
			this.rb90.Text = "90%";
			this.rb90.UseVisualStyleBackColor = true;
			// 
			// rb80
			// 
			this.rb80.AutoSize = true;
			this.rb80.Enabled = false;
			this.rb80.Location = new System.Drawing.Point(6, 73);
			this.rb80.Name = "rb80";
			this.rb80.Size = new System.Drawing.Size(45, 17);
			this.rb80.TabIndex = 17;
			this.rb80.Text = "80%";
			this.rb80.UseVisualStyleBackColor = true;
			// 
			// rb40
			// 
			this.rb40.AutoSize = true;
			this.rb40.Enabled = false;
			this.rb40.Location = new System.Drawing.Point(80, 55);
			this.rb40.Name = "rb40";
			this.rb40.Size = new System.Drawing.Size(45, 17);
			this.rb40.TabIndex = 16;
			this.rb40.Text = "40%";
			this.rb40.UseVisualStyleBackColor = true;
			// 
			// rb70
			// 
			this.rb70.AutoSize = true;
			this.rb70.Enabled = false;
			this.rb70.Location = new System.Drawing.Point(6, 91);
			this.rb70.Name = "rb70";
			this.rb70.Size = new System.Drawing.Size(45, 17);
			this.rb70.TabIndex = 14;
			this.rb70.Text = "70%";
			this.rb70.UseVisualStyleBackColor = true;
			// 
			// rb60
			// 
			this.rb60.AutoSize = true;
			this.rb60.Enabled = false;
			this.rb60.Location = new System.Drawing.Point(80, 19);
			this.rb60.Name = "rb60";
			this.rb60.Size = new System.Drawing.Size(45, 17);
			this.rb60.TabIndex = 13;
			this.rb60.Text = "60%";
			this.rb60.UseVisualStyleBackColor = true;
			// 
			// rb50
			// 
			this.rb50.AutoSize = true;
			this.rb50.Enabled = false;
			this.rb50.Location = new System.Drawing.Point(80, 37);
			this.rb50.Name = "rb50";
			this.rb50.Size = new System.Drawing.Size(45, 17);
			this.rb50.TabIndex = 12;
			this.rb50.Text = "50%";
			this.rb50.UseVisualStyleBackColor = true;
			// 
			// rb30
			// 
			this.rb30.AutoSize = true;
			this.rb30.Enabled = false;
			this.rb30.Location = new System.Drawing.Point(80, 73);
			this.rb30.Name = "rb30";
			this.rb30.Size = new System.Drawing.Size(45, 17);
			this.rb30.TabIndex = 11;
			this.rb30.Text = "30%";
			this.rb30.UseVisualStyleBackColor = true;
			// 
			// btnMeasure
			// 
			this.btnMeasure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMeasure.Location = new System.Drawing.Point(6, 122);
			this.btnMeasure.Name = "btnMeasure";
			this.btnMeasure.Size = new System.Drawing.Size(213, 23);
			this.btnMeasure.TabIndex = 10;
			this.btnMeasure.Text = "Measure";
			this.btnMeasure.UseVisualStyleBackColor = true;
			this.btnMeasure.Click += new System.EventHandler(this.btnMeasure_Click);
			// 
			// rb20
			// 
			this.rb20.AutoSize = true;
			this.rb20.Enabled = false;
			this.rb20.Location = new System.Drawing.Point(80, 91);
			this.rb20.Name = "rb20";
			this.rb20.Size = new System.Drawing.Size(45, 17);
			this.rb20.TabIndex = 10;
			this.rb20.Text = "20%";
			this.rb20.UseVisualStyleBackColor = true;
			// 
			// rb10
			// 
			this.rb10.AutoSize = true;
			this.rb10.Enabled = false;
			this.rb10.Location = new System.Drawing.Point(140, 37);
			this.rb10.Name = "rb10";
			this.rb10.Size = new System.Drawing.Size(45, 17);
			this.rb10.TabIndex = 9;
			this.rb10.Text = "10%";
			this.rb10.UseVisualStyleBackColor = true;
			// 
			// cb95
			// 
			this.cb95.AutoSize = true;
			this.cb95.Location = new System.Drawing.Point(51, 40);
			this.cb95.Name = "cb95";
			this.cb95.Size = new System.Drawing.Size(15, 14);
			this.cb95.TabIndex = 24;
			this.cb95.UseVisualStyleBackColor = true;
			// 
			// elementHost2
			// 
			this.elementHost2.Location = new System.Drawing.Point(236, 3);
			this.elementHost2.Name = "elementHost2";
			this.elementHost2.Size = new System.Drawing.Size(300, 300);
			this.elementHost2.TabIndex = 37;
			this.elementHost2.Text = "elementHost2";
			this.elementHost2.Child = this.gammaMeasurementPanel1;
			// 
			// btnExport1
			// 
			this.btnExport1.Location = new System.Drawing.Point(3, 218);
			this.btnExport1.Name = "btnExport1";
			this.btnExport1.Size = new System.Drawing.Size(221, 23);
			this.btnExport1.TabIndex = 44;
			this.btnExport1.Text = "Save Image";
			this.btnExport1.UseVisualStyleBackColor = true;
			this.btnExport1.Click += new System.EventHandler(this.btnExport1_Click);
			// 
			// btnReset
			// 
			this.btnReset.Location = new System.Drawing.Point(3, 160);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(221, 23);
			this.btnReset.TabIndex = 45;
			this.btnReset.Text = "Reset Form";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// btnhelp
			// 
			this.btnhelp.Location = new System.Drawing.Point(3, 189);
			this.btnhelp.Name = "btnhelp";
			this.btnhelp.Size = new System.Drawing.Size(221, 23);
			this.btnhelp.TabIndex = 46;
			this.btnhelp.Text = "Help";
			this.btnhelp.UseVisualStyleBackColor = true;
			this.btnhelp.Click += new System.EventHandler(this.btnhelp_Click);
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.gpMode);
			this.panel1.Controls.Add(this.chart1);
			this.panel1.Controls.Add(this.btnExport1);
			this.panel1.Controls.Add(this.elementHost2);
			this.panel1.Controls.Add(this.btnhelp);
			this.panel1.Controls.Add(this.btnReset);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(800, 600);
			this.panel1.TabIndex = 47;
			// 
			// GammaControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Name = "GammaControl";
			this.Size = new System.Drawing.Size(800, 600);
			this.Load += new System.EventHandler(this.Gamma_Load);
			((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
			this.gpMode.ResumeLayout(false);
			this.gpMode.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The thirteen level buttons share one CheckedChanged handler.
		/// </summary>
		public GammaControl(ref ApplicationSettings appSettings, ref CalibrationSession appSession)
			: base(ref appSettings, ref appSession)
		{
			// 
			// Required for Windows Form Designer support
			// 
			InitializeComponent();
			rb5.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb10.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb15.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb20.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb30.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb40.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb50.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb60.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb70.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb80.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb90.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb95.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
			rb100.CheckedChanged += new EventHandler(this.ColorRadioButton_CheckedChanged);
		}

		private void btnMeasure_Click(object sender, System.EventArgs e)
		{
			// Three paths. Continuous off and not running takes one reading. Continuous ticked but
			// not running starts the background loop. Any other case, including a running loop,
			// stops it.
			if (!cbContinuous.Checked && !ContinuousActive) 
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				//measure amd check that the meaasurement was valid
				xyY tColor = Measure(ColorLib.White100);
				// A reading with any zero component counts as failed: nothing is stored, no level
				// is unlocked, and only the cursor is restored.
				if(tColor.XValue != 0 && tColor.YValue != 0 && tColor.YyValue != 0)
				{
					// Each branch sets brightness for the checked level and, if the next level is
					// still disabled, enables and checks it. This walks the user down 100, 95 or
					// 90, 80 … 20, then 15 or 10, then 5. The optional 95, 15 and 5 steps need
					// their checkbox ticked and an enabled signal generator; with an Hdg3000 they
					// are skipped and a warning is shown.
					if(rb100.Checked) 
					{
						brightness = 1;
						// Continuous mode is offered once a full-white reading exists.
						cbContinuous.Enabled = true;
						if(cb95.Checked && settings.SignalGeneratorEnabled && settings.SignalGenerator !=null)
						{
							// This runs only while 95% is still locked, so measuring 100% again
							// later leaves the selection where it is.
							if(rb95.Enabled == false)
							{
								if(settings.SignalGenerator.GetType() ==typeof(WelnoNix.Hardware.ColorGenerators.Accupel.Hdg3000))
								{
									this.rb90.Enabled = true;
									rb90.Checked = true;
									System.Windows.Forms.MessageBox.Show("Your signal generator does not supoort this color.  This measurement will be skipped.", "Color Not Supported", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
								}
								else
								{
									this.rb95.Enabled = true;
									this.rb95.Checked = true;
								}
							}
						}
						else
						{
							this.rb90.Enabled = true;
							rb90.Checked = true;
						}
					}
					else if(this.rb95.Checked) 
					{
						brightness = .95;
						if(rb90.Enabled == false) 
						{
							this.rb90.Enabled = true;
							this.rb90.Checked = true;
						}
					}
					else if(this.rb90.Checked) 
					{
						brightness = .9;
						if(rb80.Enabled == false) 
						{
							this.rb80.Enabled = true;
							this.rb80.Checked = true;
						}
					}
					else if(this.rb80.Checked) 
					{
						brightness = .8;
						if(rb70.Enabled == false) 
						{
							this.rb70.Enabled = true;
							this.rb70.Checked = true;
						}			
					}
					else if(this.rb70.Checked) 
					{
						brightness = .7;
						if(rb60.Enabled == false) 
						{
							this.rb60.Enabled = true;
							this.rb60.Checked = true;
						}
					}
					else if(this.rb60.Checked) 
					{
						brightness = .6;
						if(rb50.Enabled == false) 
						{
							this.rb50.Enabled = true;
							this.rb50.Checked = true;
						}
					}
					else if(this.rb50.Checked) 
					{
						brightness = .5;
						if(rb40.Enabled == false) 
						{
							this.rb40.Enabled = true;
							this.rb40.Checked = true;
						}
					}
					else if(this.rb40.Checked) 
					{
						brightness = .4;
						if(rb30.Enabled == false) 
						{
							this.rb30.Enabled = true;
							this.rb30.Checked = true;
						}
					}
					else if(this.rb30.Checked) 
					{
						brightness = .3;
						if(rb20.Enabled == false) 
						{
							this.rb20.Enabled = true;
							this.rb20.Checked = true;
						}
					}
					else if(this.rb20.Checked) 
					{
						brightness = .2;
						if(cb15.Checked && settings.SignalGeneratorEnabled && settings.SignalGenerator !=null)
						{
							if(rb15.Enabled == false)
							{
								if(settings.SignalGenerator.GetType() ==typeof(WelnoNix.Hardware.ColorGenerators.Accupel.Hdg3000))
								{
									this.rb10.Enabled = true;
									rb10.Checked = true;
									System.Windows.Forms.MessageBox.Show("Your signal generator does not supoort this color.  This measurement will be skipped.", "Color Not Supported", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
								}
								else
								{
									this.rb15.Enabled = true;
									this.rb15.Checked = true;
								}
							}
						}
						else
						{
							this.rb10.Enabled = true;
							this.rb10.Checked = true;
						}
					}
					else if(this.rb15.Checked) 
					{
						brightness = .15;
						if(rb10.Enabled == false) 
						{
							this.rb10.Enabled = true;
							this.rb10.Checked = true;
						}
					}
					else if(this.rb10.Checked) 
					{
						brightness = .1;
						if(cb5.Checked) 
						{
							// If cb5 is ticked but no usable generator is set, the selection stays
							// on 10%. If cb5 is unticked, continuous mode is enabled instead of a
							// 5% step.
							if(rb5.Enabled == false && settings.SignalGeneratorEnabled && settings.SignalGenerator !=null)
							{	
								if(settings.SignalGenerator.GetType() ==typeof(WelnoNix.Hardware.ColorGenerators.Accupel.Hdg3000))
								{
									System.Windows.Forms.MessageBox.Show("Your signal generator does not supoort this color.  This measurement will be skipped.", "Color Not Supported", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
								}
								else
								{
									this.rb5.Enabled = true;
									this.rb5.Checked = true;
								}
							}
						}
						else
						{
							cbContinuous.Enabled = true;
						}
					}
					
					else if(this.rb5.Checked)
					{
						brightness = .05;
					}
					// The target is read again on every reading, so a change in the panel applies
					// to the next Gamma stored.
					this.tGamma = this.gammaMeasurementPanel1.GetSelectedGamma();

					// Exact comparison works because brightness is only ever assigned the literal
					// values above.
					if(brightness ==1)
						whiteY = tColor.YyValue;
					Gamma measured = new Gamma(tColor.YyValue, this.tGamma, brightness, whiteY);
					// Removing by brightness before adding keeps one entry per level: measuring
					// 50% twice leaves only the second reading.
					gammas.Remove(measured.Brightness);
					gammas.Add(measured);
					this.gammaMeasurementPanel1.SetMeasurement(ref gammas, settings.Lum);
					UpdateChart();
				
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			else if (!ContinuousActive && cbContinuous.Checked)
			{
				// Every level button and the continuous box are disabled so the level cannot
				// change while background readings arrive; SetMeasurement reads the checked button
				// for each one.
				ContinuousActive = true;
				rb5.Enabled = false;
				rb10.Enabled = false;
				rb15.Enabled = false;
				rb20.Enabled = false;
				rb30.Enabled = false;
				rb40.Enabled = false;
				rb50.Enabled = false;
				rb60.Enabled = false;
				rb70.Enabled = false;
				rb80.Enabled = false;
				rb90.Enabled = false;
				rb95.Enabled = false;
				rb100.Enabled = false;
				cbContinuous.Enabled = false;
				btnMeasure.Text = "Stop";
				tGamma = this.gammaMeasurementPanel1.GetSelectedGamma();

				StartBackgroundProcess(ColorLib.White100);
			}
			else
			{
				// UpdateMeasurementPanel re-enables the controls only while ContinuousActive is
				// still true, so the flag must be cleared after this call, not before.
				StopBackgroundProcess();
				UpdateMeasurementPanel();
				UpdateChart();
				ContinuousActive = false;
			}

		}

		/// <summary>
		/// After the base update, a finished continuous run re-enables all thirteen level buttons.
		/// Every level is then selectable, unlike the one-at-a-time unlocking of single
		/// measurements.
		/// </summary>
		public override void UpdateMeasurementPanel()
		{
			base.UpdateMeasurementPanel();
			if (ContinuousActive)
			{
				rb5.Enabled = true;
				rb10.Enabled = true;
				rb15.Enabled = true;
				rb20.Enabled = true;
				rb30.Enabled = true;
				rb40.Enabled = true;
				rb50.Enabled = true;
				rb60.Enabled = true;
				rb70.Enabled = true;
				rb80.Enabled = true;
				rb90.Enabled = true;
				rb95.Enabled = true;
				rb100.Enabled = true;
				cbContinuous.Enabled = true;
				btnMeasure.Text = "Measure";
			}
		}
	
		/// <summary>
		/// This sets the color and takes care of some stuff.
		/// </summary>
		/// <param name="xyYMeasurement">The measured xyY color.</param>
		protected override void SetMeasurement(xyY xyYMeasurement)
		{
			// color, white and session come from the base class. The reading is tagged as the 100%
			// white patch with the session's white offset before its luminance is used.
			color = xyYMeasurement;
			color.Color = ColorLib.White100;
			color.White = white;
			color.XyyOffset = session.SessionOffsets.WhiteOffset;

			// Same level mapping as btnMeasure_Click but without unlocking the next level. If no
			// button is checked, brightness keeps its previous value.
			if(this.rb100.Checked) 
			{
				brightness = 1;
			}
			else if(this.rb95.Checked) 
			{
				brightness = .95;
			}
			else if(this.rb90.Checked) 
			{
				brightness = .9;
			}
			else if(this.rb80.Checked) 
			{
				brightness = .8;
			}
			else if(this.rb70.Checked) 
			{
				brightness = .7;
			}
			else if(this.rb60.Checked) 
			{
				brightness = .6;
			}
			else if(this.rb50.Checked) 
			{
				brightness = .5;
			}
			else if(this.rb40.Checked) 
			{
				brightness = .4;
			}
			else if(this.rb30.Checked) 
			{
				brightness = .3;
			}
			else if(this.rb20.Checked) 
			{
				brightness = .2;
			}
			else if(this.rb15.Checked) 
			{
				brightness = .15;
			}
			else if(this.rb10.Checked) 
			{
				brightness = .1;
			}
			
			else if(this.rb5.Checked)
			{
				brightness = .05;
			}

			if(brightness ==1)
				whiteY = color.YyValue;
			// The current tGamma and whiteY are passed into the new Gamma, as in the
			// single-measurement path.
			Gamma g = new Gamma(color.YyValue, this.tGamma, brightness, whiteY);
			gammas.Remove(g.Brightness);
			gammas.Add(g);

			// The WPF panel update is queued on that panel's own Dispatcher at Render priority
			// instead of called directly; the chart below is updated on the calling thread.
			gammaMeasurementPanel1.Dispatcher.BeginInvoke(DispatcherPriority.Render, new RedrawGraph(UpdateXyy));
			
			UpdateChart();
		}

		/// <summary>
		/// Pushes the whole collection and the current luminance setting to the WPF panel.
		/// </summary>
		private void UpdateXyy()
		{
			this.gammaMeasurementPanel1.SetMeasurement(ref gammas, settings.Lum);
		}

		private void UpdateChart()
		{
			try
			{
				// This local array shadows the brightness field. It holds the x positions in
				// percent; the 100% and 0% entries are never plotted.
				int[] brightness = new int[] { 95, 90, 80, 70, 60, 50, 40, 30, 20, 15, 10, 5 };
				// A stored gamma of 0 becomes NaN, so the chart treats it as an empty point.
				// Gamma_Load sets the empty-point value to Average, so such points are filled from
				// their neighbours and drawn in the red EmptyPointStyle.
				double[] gamma = { 
								 gammas[.95].MeasuredGamma == 0 ? double.NaN : gammas[.95].MeasuredGamma,
								 gammas[.90].MeasuredGamma == 0 ? double.NaN : gammas[.90].MeasuredGamma,
								 gammas[.80].MeasuredGamma == 0 ? double.NaN : gammas[.80].MeasuredGamma,
								 gammas[.70].MeasuredGamma == 0 ? double.NaN : gammas[.70].MeasuredGamma,
								 gammas[.60].MeasuredGamma == 0 ? double.NaN : gammas[.60].MeasuredGamma,
								 gammas[.50].MeasuredGamma == 0 ? double.NaN : gammas[.50].MeasuredGamma,
								 gammas[.40].MeasuredGamma == 0 ? double.NaN : gammas[.40].MeasuredGamma,
								 gammas[.30].MeasuredGamma == 0 ? double.NaN : gammas[.30].MeasuredGamma,
								 gammas[.20].MeasuredGamma == 0 ? double.NaN : gammas[.20].MeasuredGamma,
								 gammas[.15].MeasuredGamma == 0 ? double.NaN : gammas[.15].MeasuredGamma,
								 gammas[.10].MeasuredGamma == 0 ? double.NaN : gammas[.10].MeasuredGamma,
								 gammas[.05].MeasuredGamma == 0 ? double.NaN : gammas[.05].MeasuredGamma
									 };

				// Same length as the x array, so the target series is a flat line at tGamma across
				// 95 down to 5.
				double[] targetGamma = new double[brightness.Length];
				for (int i = 0; i < brightness.Length; i++) 
				{
					targetGamma[i] = tGamma;
				}

				// Any exception while building or binding is swallowed. If binding fails partway,
				// Series[0] can already be updated while Series[1] is not.
				this.chart1.Series[0].Points.DataBindXY(brightness, gamma);
				this.chart1.Series[1].Points.DataBindXY(brightness, targetGamma);
                
			}
			catch {}  
		}



		private void Gamma_Load(object sender, System.EventArgs e)
		{
			// Seeds fourteen entries, fractions 0 through 1, with zero luminance and whiteY 0, so
			// every indexer lookup in UpdateChart finds its level.
			chart1.Series[0]["EmptyPointValue"] = "Average";
			gammas.Add(new Gamma(0, tGamma, 0, whiteY));
			gammas.Add(new Gamma(0, tGamma, .05, whiteY));
			gammas.Add(new Gamma(0, tGamma, .1, whiteY));
			gammas.Add(new Gamma(0, tGamma, .15, whiteY));
			gammas.Add(new Gamma(0, tGamma, .2, whiteY));
			gammas.Add(new Gamma(0, tGamma, .3, whiteY));
			gammas.Add(new Gamma(0, tGamma, .4, whiteY));
			gammas.Add(new Gamma(0, tGamma, .5, whiteY));
			gammas.Add(new Gamma(0, tGamma, .6, whiteY));
			gammas.Add(new Gamma(0, tGamma, .7, whiteY));
			gammas.Add(new Gamma(0, tGamma, .8, whiteY));
			gammas.Add(new Gamma(0, tGamma, .9, whiteY));
			gammas.Add(new Gamma(0, tGamma, .95, whiteY));
			gammas.Add(new Gamma(0, tGamma, 1, whiteY));
			UpdateChart();
		}

		private void btnExport1_Click(object sender, System.EventArgs e)
		{
			ExportChart(chart1);
		}

		private void btnReset_Click(object sender, System.EventArgs e)
		{
			Reset();
		}

		protected override void Reset()
		{
			base.Reset();
			whiteY = 0;
			gammas = new GammaCollection();
			// Reset seeds the same fourteen levels using 1e-12 rather than 0 as the luminance,
			// with whiteY already cleared. The new collection is pushed to the panel before the
			// chart is redrawn.
			gammas.Add(new Gamma(1e-12, tGamma, 0, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .05, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .1, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .15, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .2, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .3, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .4, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .5, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .6, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .7, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .8, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .9, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, .95, whiteY));
			gammas.Add(new Gamma(1e-12, tGamma, 1, whiteY));
			this.gammaMeasurementPanel1.SetMeasurement(ref gammas, settings.Lum);
			UpdateChart();
			// This matches the starting state: only 100% is enabled and checked, and continuous
			// mode stays off until a new 100% reading.
			rb100.Checked = true;	
			cbContinuous.Checked = false;
			cbContinuous.Enabled = false;
			rb100.Enabled = true;
			rb95.Enabled = false;
			rb90.Enabled = false;
			rb80.Enabled = false;
			rb70.Enabled = false;
			rb60.Enabled = false;
			rb50.Enabled = false;
			rb40.Enabled = false;
			rb30.Enabled = false;
			rb20.Enabled = false;
			rb15.Enabled = false;
			rb10.Enabled = false;
			rb5.Enabled = false;
		}
		
		private void btnhelp_Click(object sender, System.EventArgs e)
		{
		
			// Opens the gamma topic by its anchor within the help file.
			StartHelp("#Setting_Gamma.htm");
		}

		/// <summary>
		/// After the base handling, the panel and chart are redrawn from the stored collection with
		/// the current settings.Lum and tGamma.
		/// </summary>
		public override void environment_changed(object sender, System.EventArgs e)
		{
			base.environment_changed (sender, e);
			UpdateXyy();
			UpdateChart();
		}
	}
}
