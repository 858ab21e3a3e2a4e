namespace WelnoNix.Controls.Calibration
{
    partial class ColorDecodingControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.colorMeasurementPanel1 = new WelnoNix.Controls.Fx.FxColorMeasurementPanel();
            this.elementHost2 = new System.Windows.Forms.Integration.ElementHost();
            this.colorDecoder1 = new WelnoNix.Controls.Fx.FxColorDecoder();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gpMode.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            this.gpMode.TabIndex = 35;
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
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(3, 138);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(225, 280);
            this.elementHost1.TabIndex = 34;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.colorMeasurementPanel1;
            // 
            // elementHost2
            // 
            this.elementHost2.Location = new System.Drawing.Point(234, 3);
            this.elementHost2.Name = "elementHost2";
            this.elementHost2.Size = new System.Drawing.Size(525, 300);
            this.elementHost2.TabIndex = 33;
            this.elementHost2.Text = "elementHost2";
            this.elementHost2.Child = this.colorDecoder1;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(234, 338);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 36;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(234, 309);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 37;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.gpMode);
            this.panel1.Controls.Add(this.btnReset);
            this.panel1.Controls.Add(this.btnHelp);
            this.panel1.Controls.Add(this.elementHost2);
            this.panel1.Controls.Add(this.elementHost1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 600);
            this.panel1.TabIndex = 38;
            // 
            // ColorDecodingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ColorDecodingControl";
            this.Size = new System.Drawing.Size(800, 600);
            this.gpMode.ResumeLayout(false);
            this.gpMode.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.GroupBox gpMode;
        internal System.Windows.Forms.CheckBox cbContinuous;
        internal System.Windows.Forms.RadioButton rbMagenta;
        internal System.Windows.Forms.RadioButton rbCyan;
        internal System.Windows.Forms.RadioButton rbYellow;
        internal System.Windows.Forms.RadioButton rbBlue;
        private System.Windows.Forms.Button btnMeasure;
        internal System.Windows.Forms.RadioButton rbGreen;
        internal System.Windows.Forms.RadioButton rbRed;
        internal System.Windows.Forms.RadioButton rbWhite;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private WelnoNix.Controls.Fx.FxColorMeasurementPanel colorMeasurementPanel1;
        private System.Windows.Forms.Integration.ElementHost elementHost2;
        private WelnoNix.Controls.Fx.FxColorDecoder colorDecoder1;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Panel panel1;
    }
}
