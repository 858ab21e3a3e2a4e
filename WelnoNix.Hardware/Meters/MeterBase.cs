using System;
using WelnoNix.ColorScience;
using WelnoNix.Licensing;
using WelnoNix.Licensing.ColorCorrection;
using ColorLib = WelnoNix.ColorScience.ColorLib;
using xyY = WelnoNix.ColorScience.ColorSpace.xyY;

namespace WelnoNix.Hardware.Meters
{
	/// <summary>
	/// Base class for all meter devices in WelnoNix
	/// </summary>
	public abstract class MeterBase
	{
		/// <summary>
		/// Taken from the license whenever MeterLicense is set, so it always matches the license Id
		/// and has no setter of its own.
		/// </summary>
		protected Guid id;
		protected LicensedMeter meterLicense;
        protected Mode correctionMode;

		protected string status;
		protected DateTime lastCalibrated;
		/// <summary>
		/// -1 is the value set when dark readings do not apply; subclasses that support them are
		/// expected to set a real interval.
		/// </summary>
		protected int darkReadingInterval;
		protected bool darkReadingSupported;
		protected string darkReadingText;

	    /// <summary>
	    /// Starts as Disconnected; nothing in the base class changes it, so subclasses or callers
	    /// must update it through State.
	    /// </summary>
	    MeterState state;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="license"></param>
		public MeterBase(LicensedMeter license)
		{
			// Goes through the property so that id is filled from the license; a null license
			// throws here because the setter reads value.Id.
			this.MeterLicense = license;
			
			darkReadingSupported = false;
			darkReadingInterval = -1;
            darkReadingText = "This setting does not apply to this meter.";
		    state = MeterState.Disconnected;
		}


		/// <summary>
		/// Method to initialize meter (nothing in base class)
		/// </summary>
		public virtual void Initialize() { }
		/// <summary>
		/// Method to calibrate the meter (nothing in base class)
		/// </summary>
		/// <returns>The meter's answer; empty in the base class</returns>
		public virtual string Calibrate() { return ""; }
		#region Commands
		/// <summary>
		/// Method to take a reading from the meter
		/// </summary>
		/// <param name="mType">The enum value represeting the kind of reading to be taken</param>
		/// <returns>A xyY value containing the current xyY from the meter.</returns>
        public abstract xyY TriggerMeasurement(MeasurementType mType, ColorLib color);
		/// <summary>
		/// Method to find the serial number of the device
		/// </summary>
		/// <returns>String containing meters serial number</returns>
		public abstract string GetSerialNumber();
		/// <summary>
		/// Method to find the version of the meter
		/// </summary>
		/// <returns>String containing the meters software version</returns>
		public abstract string GetVersion();
		/// <summary>
		/// Method to determine if the meter is connected (base return true always)
		/// </summary>
		/// <returns>Always returns true in the base class</returns>
		public virtual bool IsConnected()
		{
			// Subclasses that talk to hardware override this; the base answer says nothing about a
			// real device.
			return true;
		}
		/// <summary>
		/// Method to find the type of the meter
		/// </summary>
		/// <returns></returns>
		public abstract MeterType GetMeterType();
		/// <summary>
		/// Method to reset the state of the meter
		/// </summary>
		/// <returns></returns>
		public abstract bool Reset();
		/// <summary>
		/// Method to disconnect from the meter
		/// </summary>
		public abstract void Disconnect();

		#endregion

		#region Accessors

		/// <summary>
		/// Property to get or set the date of the last calibration.
		/// </summary>
        public DateTime LastCalibrated
		{
			get { return lastCalibrated; }
			set { lastCalibrated = value; }
		}
		/// <summary>
		/// Property to get meter guid
		/// </summary>
		public Guid Id
		{
			get { return id; }
		}
		/// <summary>
		/// Property to get or set the color correction mode of the meter (base class does not override set)
		/// </summary>
        public virtual Mode CorrectionMode
		{
			get { return correctionMode; }
			set { correctionMode = value; }
		}
		/// <summary>
		/// Property to get or set the license of the meter
		/// </summary>
		public LicensedMeter MeterLicense
		{
			get { return meterLicense; }
			// Replacing the license also replaces the meter Id, so a meter can change identity
			// after construction.
			set { meterLicense = value; id = value.Id;
				
			}
		}
		/// <summary>
		/// Property to get or set the dark reading interval
		/// </summary>
		public int DarkReadingInterval
		{
			get { return darkReadingInterval; }
			set { darkReadingInterval = value; }
		}
		/// <summary>
		/// Property to get or set the text description of the dark reading
		/// </summary>
		public string DarkReadingText
		{
			get { return darkReadingText; }
			set { darkReadingText = value; }
		}
		/// <summary>
		/// Property to determine if dark reading is supported by the meter
		/// </summary>
		public bool DarkReadingSupported
		{
			get { return darkReadingSupported; }
		}
		/// <summary>
		/// Method to determine the interface of the meter
		/// </summary>
		public virtual ConnectionType InterfaceType
		{
			// Default for USB meters; serial or other meters must override this.
			get { return ConnectionType.USB; }
		}

	    public MeterState State
	    {
	        get { return state; }
            set { state = value; }
	    }

		#endregion



	}
}
