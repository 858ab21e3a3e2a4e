/*
 * Lets the user choose the delta E formula stored in the settings object that the base class
 * holds, using four radio buttons in one group box. Load checks the button that matches the
 * current setting, and every button's CheckedChanged event runs one handler that writes the
 * selection back.
 */
using System;
using System.Windows.Forms;
using WelnoNix.Settings;
using WelnoNix.ColorScience;

namespace WelnoNix.Controls.OptionsControls
{
    public class OptionsDeMothodControl : OptionsBaseControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbdE2000;
        private System.Windows.Forms.RadioButton rbLuv;
        private System.Windows.Forms.RadioButton rbLab;
        private System.Windows.Forms.RadioButton rbDe94;

        public OptionsDeMothodControl(ref ApplicationSettings appsettings) : base(ref appsettings)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after InitializeComponent has attached the handlers, so checking a button here also
        /// fires rbDeMethod_CheckedChanged and stores the same value again; a value outside the
        /// four cases leaves every button unchecked.
        /// </summary>
        private void OptionsDeMothodControl_Load(object sender, EventArgs e)
        {
            switch (settings.DeltaECalculation)
            {
                case DeltaE.CIE2000:
                    this.rbdE2000.Checked = true;
                    break;
                case DeltaE.CIE94:
                    this.rbDe94.Checked = true;
                    break;
                case DeltaE.CIELAB:
                    this.rbLab.Checked = true;
                    break;
                case DeltaE.CIELUV:
                    this.rbLuv.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Reads the buttons rather than the sender, so one handler serves all four; if none is
        /// checked, the setting keeps its old value.
        /// </summary>
        private void rbDeMethod_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbdE2000.Checked)
            {
                settings.DeltaECalculation = DeltaE.CIE2000;
            }
            else if (this.rbDe94.Checked)
            {
                settings.DeltaECalculation = DeltaE.CIE94;
            }
            else if (this.rbLab.Checked)
            {
                settings.DeltaECalculation = DeltaE.CIELAB;
            }
            else if (this.rbLuv.Checked)
            {
                settings.DeltaECalculation = DeltaE.CIELUV;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbdE2000 = new System.Windows.Forms.RadioButton();
            this.rbLuv = new System.Windows.Forms.RadioButton();
            this.rbLab = new System.Windows.Forms.RadioButton();
            this.rbDe94 = new System.Windows.Forms.RadioButton();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbdE2000);
            this.groupBox2.Controls.Add(this.rbLuv);
            this.groupBox2.Controls.Add(this.rbLab);
            this.groupBox2.Controls.Add(this.rbDe94);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(270, 109);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "dE Method";
            // 
            // rbdE2000
            // 
            this.rbdE2000.AutoSize = true;
            this.rbdE2000.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.rbdE2000.Location = new System.Drawing.Point(12, 83);
            this.rbdE2000.Name = "rbdE2000";
            this.rbdE2000.Size = new System.Drawing.Size(66, 17);
            this.rbdE2000.TabIndex = 5;
            this.rbdE2000.TabStop = true;
            this.rbdE2000.Text = "CIE2000";
            this.rbdE2000.UseVisualStyleBackColor = true;
            this.rbdE2000.CheckedChanged += new System.EventHandler(this.rbDeMethod_CheckedChanged);
            // 
            // rbLuv
            // 
            this.rbLuv.AutoSize = true;
            this.rbLuv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.rbLuv.Location = new System.Drawing.Point(12, 14);
            this.rbLuv.Name = "rbLuv";
            this.rbLuv.Size = new System.Drawing.Size(63, 17);
            this.rbLuv.TabIndex = 4;
            this.rbLuv.TabStop = true;
            this.rbLuv.Text = "CIELUV";
            this.rbLuv.UseVisualStyleBackColor = true;
            this.rbLuv.CheckedChanged += new System.EventHandler(this.rbDeMethod_CheckedChanged);
            // 
            // rbLab
            // 
            this.rbLab.AutoSize = true;
            this.rbLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.rbLab.Location = new System.Drawing.Point(12, 37);
            this.rbLab.Name = "rbLab";
            this.rbLab.Size = new System.Drawing.Size(62, 17);
            this.rbLab.TabIndex = 3;
            this.rbLab.TabStop = true;
            this.rbLab.Text = "CIELAB";
            this.rbLab.UseVisualStyleBackColor = true;
            this.rbLab.CheckedChanged += new System.EventHandler(this.rbDeMethod_CheckedChanged);
            // 
            // rbDe94
            // 
            this.rbDe94.AutoSize = true;
            this.rbDe94.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.rbDe94.Location = new System.Drawing.Point(12, 60);
            this.rbDe94.Name = "rbDe94";
            this.rbDe94.Size = new System.Drawing.Size(54, 17);
            this.rbDe94.TabIndex = 2;
            this.rbDe94.TabStop = true;
            this.rbDe94.Text = "CIE94";
            this.rbDe94.UseVisualStyleBackColor = true;
            this.rbDe94.CheckedChanged += new System.EventHandler(this.rbDeMethod_CheckedChanged);
            // 
            // OptionsDeMothodControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Name = "OptionsDeMothodControl";
            this.Size = new System.Drawing.Size(436, 318);
            this.Load += new System.EventHandler(this.OptionsDeMothodControl_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
