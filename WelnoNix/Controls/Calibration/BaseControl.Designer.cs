namespace WelnoNix.Controls.Calibration
{
    using System;
    using System.Windows.Forms;
    
    public partial class BaseControl : System.Windows.Forms.UserControl
    {
        protected delegate void SetMeasurementCallback(WelnoNix.ColorScience.ColorSpace.xyY xyYMeasurement);
        protected delegate void RedrawGraph();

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
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tAutoAdvance = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            //
            // backgroundWorker1
            //
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            //
            // tAutoAdvance
            //
            this.tAutoAdvance.Tick += new System.EventHandler(this.tAutoAdvance_Tick);
            //
            // BaseControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "BaseControl";
            this.Load += new System.EventHandler(this.BaseControl_Load);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        internal System.Windows.Forms.Timer tAutoAdvance;
    
	#endregion
        #region Events
        public event WelnoNix.Controls.Wpf.ColorChangedEventHandler colorChanged;

        ///<summary>Raise the ColorChanged Event.</summary>
        ///<param name="e"></param>
        public virtual void OnColorChanged(WelnoNix.Controls.Wpf.ColorChangedEventArgs e)
        {
            if (colorChanged != null)
            {
                this.colorChanged(this, e);
            }
        }

        public event HelpRequestEventHandler rHelp;
        ///<summary>Raise the HelpRequest Event.</summary>
        ///<param name="e"></param>
        public virtual void OnHelpRequest(HelpRequestEventArgs e) 
        { 
            if (rHelp != null) 
            { 
                rHelp(this, e);
            } 
        }
        #endregion

    }
    
}
