using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WelnoNix.Controls.MeterConfigControls;
using WelnoNix.Settings;
using WelnoNix.Hardware;
using WelnoNix.Licensing;
using WelnoNix.IO;

namespace WelnoNix
{
	public class frmMeterConfigurationNew : System.Windows.Forms.Form
	{
		#region Constructor and Destructor
		/// <summary>
		/// Settings and license are passed on to the selection list, which fills the whole form and
		/// handles all meter selection and setup.
		/// </summary>
		public frmMeterConfigurationNew(ref ApplicationSettings appSettings, ref Timer dT, ref LicenseObject license)
		{
            InitializeComponent();

            // Layout is suspended while the docked list is added, so it is sized once on
            // ResumeLayout.
            this.SuspendLayout();

            // Create a meter selection list control
            MeterSelectionList msl = new MeterSelectionList(ref appSettings, ref license);
            
            msl.meterListEvent += new MeterListEventHandler(msl_meterListEvent);
            
            this.Controls.Add(msl);
            msl.Dock = DockStyle.Fill;

            this.ResumeLayout();
		}
		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Events

        #region Windows Generated Event Code
        /// Event Declaration
        public event HelpRequestEventHandler rHelp;  // Called when user requests help

        /// Event Handler Raising Event Code
        public virtual void OnHelpRequest(HelpRequestEventArgs e)
        {
            if (rHelp != null)
            {
                rHelp(this, e);
            }
        }
        #endregion
        #endregion

        #region Form Designer generated code
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600, 324);
			this.Name = "frmMeterConfigurationNew";
			this.Text = "Select/Initialize Meter";
			this.ResumeLayout(false);
		}
		#endregion

		#region Events
        // Method to call helpfile in context
        protected void StartHelp(string context)
        {
            // The context is appended directly after the file name with no separator, so it must
            // carry its own.
            string helpPath = ClassSerialiizer.GetInstallPath() + "\\Help\\RenleVio.htm" + context;
            OnHelpRequest(new HelpRequestEventArgs(helpPath));
        }

        // Meter List Event fires when working w/ meter selection and config
        private void msl_meterListEvent(object sender, MeterListEventArgs e)
        {
            // Only the "Close" action is handled here. The match is case-sensitive, and every
            // other action is ignored.
            switch (e.Action)
            {
                case "Close":
                    this.Close();
                    break;
                default:
                    break;
            }
        }
		#endregion
	}
}
