/*
 * Builds one MeterSelectionControl for each meter in the license and stacks them in a scrolling
 * panel. It keeps the shared ApplicationSettings in step: it adds a meter object for each license
 * id that is not yet in settings.Meters, and it records the chosen meter in
 * settings.SelectedMeter. The child controls raise selection, mode and init events, and this class
 * handles them. The init event moves the meter looked up by its id through a cycle: Uninitialized
 * becomes Initialized after the connect and serial check, Initialized becomes Calibrated after the
 * calibration step, and Calibrated goes back to Uninitialized with a fresh meter object. The Close
 * button only raises meterListEvent, so closing is left to whoever subscribes.
 */
namespace WelnoNix.Controls.MeterConfigControls {
public class MeterSelectionList : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Scrolling container for the per-meter controls; the Selected setter and the meterChanged
		/// handler both walk its children to mark exactly the matching one as selected.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnApply;
		/// <summary>
		/// Read only in the constructor, where its Meters list decides which child controls are
		/// created.
		/// </summary>
		private WelnoNix.Licensing.LicenseObject license ;
		/// <summary>
		/// Shared settings object passed in by the caller; every handler reads and writes meters
		/// and the selected meter through it, so changes are visible to the caller.
		/// </summary>
		private WelnoNix.Settings.ApplicationSettings settings;


		/// <summary>
		/// Backing field for Selected; it is written only by the setter, so a click on a child
		/// control updates settings.SelectedMeter but not this field.
		/// </summary>
		private System.Guid selected;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Standard component disposal; child controls in the Controls collection are disposed by
		/// the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout: the panel is anchored on all four sides so it grows with the control,
		/// and the button labelled "Close" stays pinned to the bottom-right corner.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnApply = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel1.AutoScroll = true;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(425, 200);
			this.panel1.TabIndex = 0;
			// 
			// btnApply
			// 
			this.btnApply.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnApply.Location = new System.Drawing.Point(347, 206);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 1;
			this.btnApply.Text = "Close";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// MeterSelectionList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.panel1);
			this.Name = "MeterSelectionList";
			this.Size = new System.Drawing.Size(425, 235);
			this.ResumeLayout(false);

		}
		#region events
		/// <summary>
		/// Raised only from btnApply_Click, with the text "Close".
		/// </summary>
		public event MeterListEventHandler meterListEvent;
		/// <summary>
		/// Skips raising when there are no subscribers, so callers may invoke it without checking.
		/// </summary>
		public void OnMeterListEvent(MeterListEventArgs e)
		{
			if(meterListEvent !=null)
			{
				meterListEvent(this,e);
			}
		}
		#endregion
		/// <summary>
		/// Setting this marks the child control whose MeterId equals the value and clears all
		/// others; the getter returns the last value set, whether or not a control matched.
		/// </summary>
		public System.Guid Selected
		{
			set 
			{
				selected = value;
				// If no child has this id, every control ends up deselected and
				// settings.SelectedMeter keeps its earlier value, while the field still holds the
				// new id.
				foreach(System.Windows.Forms.Control c in this.panel1.Controls)
				{
					if(c is MeterSelectionControl)
					{
						if(((MeterSelectionControl)c).MeterId == value) { ((MeterSelectionControl)c).Selected = true;this.settings.SelectedMeter = value;}
						else {((MeterSelectionControl)c).Selected = false;}
					}
				}
			}
			get
			{
				return selected;
			}
		}

		/// <summary>
		/// The parameters are stored as references, so the list edits the caller's settings object
		/// directly; InitializeComponent must run first because the loop adds controls to panel1.
		/// </summary>
		public MeterSelectionList(ref WelnoNix.Settings.ApplicationSettings appSettings, ref WelnoNix.Licensing.LicenseObject oLicense)
		{
			InitializeComponent();
			this.license = oLicense;
			this.settings = appSettings;
			// Layout is suspended while the controls are added and positioned, and resumed once
			// after the loop.
			this.SuspendLayout();
			// Vertical offset for the next child control; each is placed 50 pixels below the
			// previous one, so the third meter sits at y = 100.
			int i = 0;

			foreach(WelnoNix.Licensing.LicensedMeter l in license.Meters)
			{
				// Each control starts as USB and Uninitialized; for meters already in settings,
				// the correction mode, state and interface type are overwritten below.
				MeterSelectionControl m = new MeterSelectionControl(l.Meter, WelnoNix.Hardware.ConnectionType.USB, l.SerialNumber,l.Corrections, WelnoNix.Hardware.Meters.MeterState.Uninitialized);
				m.MeterId = l.Id;
				// All three child events are routed back into this list, which owns the meter
				// objects in settings.
				m.meterChanged += new SelectedMeterChangedEventHandler(this.meterControl_meterChanged);
				m.meterInit += new InitMeterEventHandler(this.meterControl_meterInit);
				m.modeChanged +=new ModeChangedEventHandler(this.meterControl_modeChanged);
				
				this.panel1.Controls.Add(m);
				m.Location = new System.Drawing.Point(0, i);
				i = i + 50;
				// Chroma5 is the default, so a MeterType that the switch below does not list still
				// adds a Chroma5 object for that license.
				WelnoNix.Hardware.Meters.MeterBase mtr = new WelnoNix.Hardware.Meters.xRite.Chroma5(l);
				// A meter object is created only when settings has none for this license id; an
				// existing one keeps its state and mode, which are copied into the new child
				// control instead.
				if(!settings.Meters.Contains(l.Id))
				{
				
					switch (l.Meter)
					{
						case WelnoNix.Licensing.MeterType.Chroma5:
							mtr = new WelnoNix.Hardware.Meters.xRite.Chroma5(l);
							break;
						case WelnoNix.Licensing.MeterType.Dtp94:
							mtr = new WelnoNix.Hardware.Meters.xRite.Dpt94(l);
							break;
						case WelnoNix.Licensing.MeterType.Hubble:
							mtr = new WelnoNix.Hardware.Meters.xRite.Hubble(l);
							break;
						case WelnoNix.Licensing.MeterType.EyeOne:
							mtr = new WelnoNix.Hardware.Meters.xRite.EyeOne(l);
							break;
						case WelnoNix.Licensing.MeterType.EyeOnePro:
							mtr = new WelnoNix.Hardware.Meters.xRite.EyeOnePro(l);
							break;
						case WelnoNix.Licensing.MeterType.K10:
							mtr = new WelnoNix.Hardware.Meters.Klein.K10(l);
							break;
						case WelnoNix.Licensing.MeterType.Sp100:
							mtr = new WelnoNix.Hardware.Meters.Orb.Sp100(l);
							break;
						case WelnoNix.Licensing.MeterType.PR655:
							mtr = new WelnoNix.Hardware.Meters.PhotoReseach.PR655(l);
							break;
						case WelnoNix.Licensing.MeterType.PR670:
							mtr = new WelnoNix.Hardware.Meters.PhotoReseach.PR670(l);
							break;
					}
					this.settings.Meters.Add(mtr);
				}
				else
				{
					m.CurrentCorrection = this.settings.Meters[l.Id].CorrectionMode;
					m.CurrentState = this.settings.Meters[l.Id].State;
				}
				// Runs for both branches, so the lookup by l.Id must succeed right after Add for
				// newly created meters.
				m.CType = this.settings.Meters[l.Id].InterfaceType;
			}
			this.ResumeLayout();

			// Restores the earlier selection through the Selected setter; Guid.Empty means no
			// meter was selected, and then nothing is highlighted.
			if(this.settings.SelectedMeter!=System.Guid.Empty) 
			{
				this.Selected = this.settings.SelectedMeter;
			}
		}

		/// <summary>
		/// Stores the chosen correction mode on the settings meter with the event's id; the child
		/// control is not touched here.
		/// </summary>
		private void meterControl_modeChanged(object sender, ModeEventArgs e)
		{
			this.settings.Meters[e.MeterId].CorrectionMode = e.MeasurementMode;
		}

		/// <summary>
		/// One click handler steps the meter through its states, choosing the action from the
		/// meter's current State; the wait cursor is shown while a step runs.
		/// </summary>
		private void meterControl_meterInit(object sender, WelnoNix.Controls.MeterConfigControls.MeterInitEventArgs e)
		{
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				switch (this.settings.Meters[e.MeterId].State)
				{
					case WelnoNix.Hardware.Meters.MeterState.Uninitialized:

						try
						{
							// A serial port is handed only to K10, PR655, PR670 and Sp100 meters;
							// the GetType comparisons match exact types only, and a null SPort
							// skips this block.
							if (e.SPort!=null)
							{
								if(this.settings.Meters[e.MeterId].GetType() == typeof(WelnoNix.Hardware.Meters.Klein.K10))
								{
									((WelnoNix.Hardware.Meters.Klein.K10)this.settings.Meters[e.MeterId]).SPort = e.SPort;
								}
								
								else if (this.settings.Meters[e.MeterId].GetType() == typeof(WelnoNix.Hardware.Meters.PhotoReseach.PR655))
								{
									((WelnoNix.Hardware.Meters.PhotoReseach.PR655)this.settings.Meters[e.MeterId]).SPort = e.SPort;
								}
								else if (this.settings.Meters[e.MeterId].GetType()  == typeof(WelnoNix.Hardware.Meters.PhotoReseach.PR670))
								{
									((WelnoNix.Hardware.Meters.PhotoReseach.PR670)this.settings.Meters[e.MeterId]).SPort = e.SPort;
								}
								else if (this.settings.Meters[e.MeterId].GetType()  == typeof(WelnoNix.Hardware.Meters.Orb.Sp100))
								{
									((WelnoNix.Hardware.Meters.Orb.Sp100)this.settings.Meters[e.MeterId]).SPort = e.SPort;
								}
							}
							// A DllNotFoundException is caught just below; any other exception
							// except NullReferenceException leaves the handler.
							this.settings.Meters[e.MeterId].Initialize();
						}
						catch (System.DllNotFoundException)
						{
							System.Windows.Forms.MessageBox.Show("The meter can't be initialized because a required Dll is missing.  Please reinstall WelnoNix and try again.  If the problem persists, please contact technical support", 
								"Dll Not Found", 
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Error);
							// After a missing-Dll error the meter is kept Uninitialized and the
							// handler returns at once.
							this.settings.Meters[e.MeterId].State = WelnoNix.Hardware.Meters.MeterState.Uninitialized;
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							return;
						}
						
						// When no device is detected only a warning is shown, and the state stays
						// Uninitialized so the user can try again.
						if(! this.settings.Meters[e.MeterId].IsConnected())
						{
							System.Windows.Forms.MessageBox.Show("The selected meter was not detected.", 
								"Error", 
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Warning);
						}
						else
						{
							// The meter moves to Initialized and becomes the selected meter only
							// when the serial read from the device equals the serial carried by
							// the event.
							string serial = this.settings.Meters[e.MeterId].GetSerialNumber();
							if(e.SerialNumber == serial)
							{
								this.settings.Meters[e.MeterId].State = WelnoNix.Hardware.Meters.MeterState.Initialized;
								((MeterSelectionControl) sender).CurrentState = this.settings.Meters[e.MeterId].State;
								settings.SelectedMeter = e.MeterId;
								// Chroma5, Dtp94 and EyeOne always show the mode prompt; Hubble,
								// EyeOnePro, K10, Sp100, PR655 and PR670 show it only when the
								// license level is full.
								switch (e.MType)
								{
									case WelnoNix.Licensing.MeterType.Chroma5:
										System.Windows.Forms.MessageBox.Show(
											"Please select the desired mode and then click the Apply Mode button.",
											"Select Mode",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Information);
										break;
									case WelnoNix.Licensing.MeterType.Dtp94:
										System.Windows.Forms.MessageBox.Show(
											"Please select the desired mode and place on a flat surface shielded from any light, and then click Apply Mode button.",
											"Select Mode",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Information);
										break;
									case WelnoNix.Licensing.MeterType.Hubble:
										if(this.settings.Meters[e.MeterId].MeterLicense.Level== WelnoNix.Licensing.SoftwareLevel.full)
										{
											System.Windows.Forms.MessageBox.Show(
											"Please select the desired mode and place on a flat surface shielded from any light, and then click Apply Mode button.",
											"Select Mode",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Information);
										}
										break;

									case WelnoNix.Licensing.MeterType.EyeOne:
										System.Windows.Forms.MessageBox.Show(
											"Please select the desired mode and place on a flat surface shielded from any light, and then click Apply Mode button.",
											"Select Mode",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Information);
										break;
									case WelnoNix.Licensing.MeterType.EyeOnePro:
										
										if(this.settings.Meters[e.MeterId].MeterLicense.Level== WelnoNix.Licensing.SoftwareLevel.full)
										{
											System.Windows.Forms.MessageBox.Show(
											"Please select the desired mode and place on a flat surface shielded from any light, and then click Apply Mode button.",
											"Select Mode",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Information);
									}
									break;
									case WelnoNix.Licensing.MeterType.K10:
										if(this.settings.Meters[e.MeterId].MeterLicense.Level== WelnoNix.Licensing.SoftwareLevel.full)
										{
											System.Windows.Forms.MessageBox.Show(
											"Please select the desired mode and then click the Apply Mode button.",
											"Select Mode",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Information);
										}
										break;
										case WelnoNix.Licensing.MeterType.Sp100:
										if(this.settings.Meters[e.MeterId].MeterLicense.Level== WelnoNix.Licensing.SoftwareLevel.full)
										{
											System.Windows.Forms.MessageBox.Show(
											"Please select the desired mode and then click the Apply Mode button.",
											"Select Mode",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Information);
										}
										break;
									case WelnoNix.Licensing.MeterType.PR655:
										if(this.settings.Meters[e.MeterId].MeterLicense.Level== WelnoNix.Licensing.SoftwareLevel.full)
										{
											System.Windows.Forms.MessageBox.Show(
											"Please select the desired mode and then click the Apply Mode button.",
											"Select Mode",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Information);
										}
										break;
									case WelnoNix.Licensing.MeterType.PR670:
										if(this.settings.Meters[e.MeterId].MeterLicense.Level== WelnoNix.Licensing.SoftwareLevel.full)
										{
											System.Windows.Forms.MessageBox.Show(
											"Please select the desired mode and then click the Apply Mode button.",
											"Select Mode",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Information);
										}
										break;
								}
							}
							else
							{
								// On a serial mismatch each listed type shows the same warning and
								// disconnects the device; the state stays Uninitialized.
								switch (e.MType)
								{
									case WelnoNix.Licensing.MeterType.Chroma5:
										System.Windows.Forms.MessageBox.Show("This device is not licensed for use with this software. Your meters Serial Number: " + e.SerialNumber + " does not match your license. Contact the vendor to obtain a license.", "Devise not licensed",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Warning);
										this.settings.Meters[e.MeterId].Disconnect();
										break;
									case WelnoNix.Licensing.MeterType.EyeOne:
										System.Windows.Forms.MessageBox.Show("This device is not licensed for use with this software. Your meters Serial Number: " + e.SerialNumber + " does not match your license. Contact the vendor to obtain a license.", "Devise not licensed",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Warning);
										this.settings.Meters[e.MeterId].Disconnect();
										break;
									case WelnoNix.Licensing.MeterType.Dtp94:
										System.Windows.Forms.MessageBox.Show("This device is not licensed for use with this software. Your meters Serial Number: " + e.SerialNumber + " does not match your license. Contact the vendor to obtain a license.", "Devise not licensed",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Warning);
										this.settings.Meters[e.MeterId].Disconnect();
										break;
									case WelnoNix.Licensing.MeterType.Hubble:
										System.Windows.Forms.MessageBox.Show("This device is not licensed for use with this software. Your meters Serial Number: " + e.SerialNumber + " does not match your license. Contact the vendor to obtain a license.", "Devise not licensed",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Warning);
										this.settings.Meters[e.MeterId].Disconnect();
										break;
									case WelnoNix.Licensing.MeterType.EyeOnePro:
										System.Windows.Forms.MessageBox.Show("This device is not licensed for use with this software. Your meters Serial Number: " + e.SerialNumber + " does not match your license. Contact the vendor to obtain a license.", "Devise not licensed",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Warning);
										this.settings.Meters[e.MeterId].Disconnect();
										break;
									case WelnoNix.Licensing.MeterType.K10:
										System.Windows.Forms.MessageBox.Show("This device is not licensed for use with this software. Your meters Serial Number: " + e.SerialNumber + " does not match your license. Contact the vendor to obtain a license.", "Devise not licensed",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Warning);
										this.settings.Meters[e.MeterId].Disconnect();
										break;
									case WelnoNix.Licensing.MeterType.Sp100:
										System.Windows.Forms.MessageBox.Show("This device is not licensed for use with this software. Your meters Serial Number: " + e.SerialNumber + " does not match your license. Contact the vendor to obtain a license.", "Devise not licensed",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Warning);
										this.settings.Meters[e.MeterId].Disconnect();
										break;
									case WelnoNix.Licensing.MeterType.PR655:
										System.Windows.Forms.MessageBox.Show("This device is not licensed for use with this software. Your meters Serial Number: " + e.SerialNumber + " does not match your license. Contact the vendor to obtain a license.", "Devise not licensed",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Warning);
										this.settings.Meters[e.MeterId].Disconnect();
										break;
									case WelnoNix.Licensing.MeterType.PR670:
										System.Windows.Forms.MessageBox.Show("This device is not licensed for use with this software. Your meters Serial Number: " + e.SerialNumber + " does not match your license. Contact the vendor to obtain a license.", "Devise not licensed",
											System.Windows.Forms.MessageBoxButtons.OK,
											System.Windows.Forms.MessageBoxIcon.Warning);
										this.settings.Meters[e.MeterId].Disconnect();
										break;
								}
							}
						}
						// Reached after every outcome of the Uninitialized step except the early
						// return for a missing Dll.
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						break;
					// Second click: runs the type-specific calibration step and, unless EyeOne or
					// EyeOnePro report failure, marks the meter Calibrated.
					case WelnoNix.Hardware.Meters.MeterState.Initialized:
						switch (e.MType)
						{
							case WelnoNix.Licensing.MeterType.Chroma5:
								((WelnoNix.Hardware.Meters.xRite.Chroma5)this.settings.Meters[e.MeterId]).GetIntegrationTime();
								this.ReadyMessage();
								break;
							case WelnoNix.Licensing.MeterType.EyeOne:
							// EyeOne: "eNoError" leads to the ready message, "eInvalidArgument"
							// shows the refresh-rate message, and any other text returns with no
							// message.
							string result = this.settings.Meters[e.MeterId].Calibrate();
								if(result == "eNoError")
								{
									System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
									this.ReadyMessage();
								}
								else if(result == "eInvalidArgument")
								{
									System.Windows.Forms.MessageBox.Show("The refresh rate was not detected.  Place the meter against a white test pattern on a CRT display and try again.",
										"Error",
										System.Windows.Forms.MessageBoxButtons.OK,
										System.Windows.Forms.MessageBoxIcon.Error);
									
								}
								// A meter that did not calibrate stays initialized.
								if(result != "eNoError")
								{
									return;
								}
									
								break;
							case WelnoNix.Licensing.MeterType.Dtp94:
								// Dtp94 and Hubble ignore the Calibrate result and always show the
								// ready message.
								this.settings.Meters[e.MeterId].Calibrate();
								this.ReadyMessage();
								break;
							case WelnoNix.Licensing.MeterType.Hubble:
								this.settings.Meters[e.MeterId].Calibrate();
								this.ReadyMessage();
								break;
							case WelnoNix.Licensing.MeterType.EyeOnePro:
								// EyeOnePro: "eDeviceNotCalibrated" asks the user to shield the
								// meter; any result other than "eNoError" returns before the state
								// changes.
								string eye1Res = this.settings.Meters[e.MeterId].Calibrate();
								if(eye1Res == "eNoError")
								{
									this.ReadyMessage();
								}
								else if (eye1Res == "eDeviceNotCalibrated")
								{
									System.Windows.Forms.MessageBox.Show("The meter was not shielded from light.  Please shield the meter from all light sources and retry the calibration.",
										"Meter could not be calibrated.",
										System.Windows.Forms.MessageBoxButtons.OK,
										System.Windows.Forms.MessageBoxIcon.Error);
								}
								if(eye1Res != "eNoError")
								{
									return;
								}
								break;
							// K10, PR655, PR670 and Sp100 have no calibration call and move
							// straight to Calibrated.
							case WelnoNix.Licensing.MeterType.K10:
								this.ReadyMessage();
								break;
							case WelnoNix.Licensing.MeterType.PR655:
								this.ReadyMessage();
								break;
							case WelnoNix.Licensing.MeterType.PR670:
								this.ReadyMessage();
								break;
							case WelnoNix.Licensing.MeterType.Sp100:
								this.ReadyMessage();
								break;
						}
						// The new state is copied into the sender so its display matches; the
						// sender must be a MeterSelectionControl, because the cast is not checked.
						this.settings.Meters[e.MeterId].State = WelnoNix.Hardware.Meters.MeterState.Calibrated;
						((MeterSelectionControl) sender).CurrentState = this.settings.Meters[e.MeterId].State;
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						break;
					// Third click: disconnects the meter and replaces it with a fresh object built
					// from the same license, which resets it to Uninitialized.
					case WelnoNix.Hardware.Meters.MeterState.Calibrated:
					
						// The license is saved before Remove, because after removal the object can
						// no longer be reached through settings.
						WelnoNix.Licensing.LicensedMeter oldLicense = this.settings.Meters[e.MeterId].MeterLicense;
						this.settings.Meters[e.MeterId].Disconnect();

						this.settings.Meters.Remove(e.MeterId);
					
						// Chroma5 is the default again; right after Remove the id is normally
						// absent, so the switch picks the class that matches the license's
						// MeterType.
						WelnoNix.Hardware.Meters.MeterBase m = new WelnoNix.Hardware.Meters.xRite.Chroma5(oldLicense);
						if(!settings.Meters.Contains(oldLicense.Id))
						{

							switch (oldLicense.Meter)
							{
								case WelnoNix.Licensing.MeterType.Chroma5:
									m = new WelnoNix.Hardware.Meters.xRite.Chroma5(oldLicense);
									break;
								case WelnoNix.Licensing.MeterType.Dtp94:
									m = new WelnoNix.Hardware.Meters.xRite.Dpt94(oldLicense);
									break;
								case WelnoNix.Licensing.MeterType.Hubble:
									m = new WelnoNix.Hardware.Meters.xRite.Hubble(oldLicense);
									break;
								case WelnoNix.Licensing.MeterType.EyeOne:
									m = new WelnoNix.Hardware.Meters.xRite.EyeOne(oldLicense);
									break;
								case WelnoNix.Licensing.MeterType.EyeOnePro:
									m = new WelnoNix.Hardware.Meters.xRite.EyeOnePro(oldLicense);
									break;
								case WelnoNix.Licensing.MeterType.K10:
									m = new WelnoNix.Hardware.Meters.Klein.K10(oldLicense);
									break;
								case WelnoNix.Licensing.MeterType.Sp100:
									m = new WelnoNix.Hardware.Meters.Orb.Sp100(oldLicense);
									break;
								case WelnoNix.Licensing.MeterType.PR655:
									m = new WelnoNix.Hardware.Meters.PhotoReseach.PR655(oldLicense);
									break;
								case WelnoNix.Licensing.MeterType.PR670:
									m = new WelnoNix.Hardware.Meters.PhotoReseach.PR670(oldLicense);
									break;
							}
							this.settings.Meters.Add(m);
						}
						// The state is set on the fresh object and mirrored into the sender
						// control.
						this.settings.Meters[e.MeterId].State = WelnoNix.Hardware.Meters.MeterState.Uninitialized;
						((MeterSelectionControl) sender).CurrentState = this.settings.Meters[e.MeterId].State;
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						break;
					// MeterNotFound and Error states do nothing but restore the cursor.
					case WelnoNix.Hardware.Meters.MeterState.MeterNotFound:
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						break;
					case WelnoNix.Hardware.Meters.MeterState.Error:
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						break;
				}
			}
			catch (System.NullReferenceException)
			{
				// A NullReferenceException raised anywhere in the handler, including from meter
				// calls, restores the cursor and is reported as a meter access problem.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show("There was a problem accessing the meter.  Make sure the meter is connected and try again.",
					"Error",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Does the same job as the Selected setter but matches on the sender's MeterId; senders
		/// that are not MeterSelectionControl are ignored.
		/// </summary>
		private void meterControl_meterChanged(object sender, System.EventArgs e)
		{
			if(sender is MeterSelectionControl)
			{
				foreach(System.Windows.Forms.Control c in this.panel1.Controls)
				{
					if(c is MeterSelectionControl)
					{
						if(((MeterSelectionControl)c).MeterId == ((MeterSelectionControl)sender).MeterId) 
						{ 
							((MeterSelectionControl)c).Selected = true;
							// Only settings.SelectedMeter is updated here; the selected field
							// behind the Selected property is left unchanged.
							this.settings.SelectedMeter = ((MeterSelectionControl)sender).MeterId;
						}
						else {((MeterSelectionControl)c).Selected = false;}
					}
				}
			}
		}
		/// <summary>
		/// Shown after a successful calibration step, and directly for meter types that have no
		/// calibration call.
		/// </summary>
		private void ReadyMessage()
		{
			System.Windows.Forms.MessageBox.Show("You are now ready to calibrate your display.", 
				"Ready",
				System.Windows.Forms.MessageBoxButtons.OK,
				System.Windows.Forms.MessageBoxIcon.Information);
		}



		/// <summary>
		/// The button labelled "Close" does not close or dispose this control; it only raises
		/// meterListEvent, and the subscriber must act on the "Close" text.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			this.OnMeterListEvent(new MeterListEventArgs("Close"));
		
		}
	}
}
