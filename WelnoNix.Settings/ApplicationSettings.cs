/*
 * Holds the application's user settings as one object, with defaults set in the constructor and
 * exposed through get/set properties. Binary serialization stores every field except the change
 * listeners, the signal generator and the meter collection. XML serialization writes the public
 * properties except those marked XmlIgnore. Only the CleanExit, SessionFiles, AutoSaveInterval and
 * AutoSaveEnabled setters raise the changed event, so listeners hear about session and auto-save
 * edits but not about the other options. The Meters and SignalGenerator properties hold runtime
 * objects that neither serializer saves.
 */
using System;
using System.Collections.Generic;
using WelnoNix.Hardware.Meters;
using WelnoNix.ColorScience;
using WelnoNix.Hardware.ColorGenerators;

namespace WelnoNix.Settings
{
    /// <summary>
    /// Has the same parameters as EventHandler; subscribers receive the settings object as sender
    /// and EventArgs.Empty from the setters that raise it.
    /// </summary>
    public delegate void AppSettingsChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Serializable lets a binary formatter persist the private fields, while the NonSerialized
    /// marks below and on the event keep runtime objects out of that stream.
    /// </summary>
    [Serializable()]
    public class ApplicationSettings
    {
        // The listeners are not settings, so binary serialization leaves them out.
        [field: NonSerialized]
        public event AppSettingsChangedEventHandler changed;

        /// <summary>
        /// Raises changed with this object as sender and does nothing when no handler is
        /// subscribed; because it is public, code outside the setters can also notify listeners.
        /// </summary>
        public virtual void OnChanged(EventArgs e)
        {
            if (changed != null)
            {
                changed(this, e);
            }
        }

        private Guid defaultMeter;
        public Guid DefaultMeter
        {
            get { return defaultMeter; }
            set { defaultMeter = value; }
        }

        private Guid selectedMeter;
        public Guid SelectedMeter
        {
            get { return selectedMeter; }
            set { selectedMeter = value; }
        }


        /// <summary>
        /// Assigns fields directly, so building the defaults raises no changed event. XmlSerializer
        /// runs this constructor before filling properties, so values missing from an XML file keep
        /// these defaults. A binary formatter does not run it, so fields absent from the stream
        /// stay at their type defaults.
        /// </summary>
        public ApplicationSettings()
        {
            this.exitWithoutWarning = false;
            this.cleanExit = true;
            // Five is only the starting capacity; the list grows past it as files are added.
            this.sessionFiles = new List<string>(5);
            this.autoSaveEnabled = true;
            this.autoSaveInterval = 120000;
            this.autoSaveRetention = 7;
            this.standardToolStripVisible = true;
            this.calibrationToolStripVisible = true;
            this.deltaEMethod = DeltaE.CIE2000;
            this.colorSys = ColorSystem.ITU_R_BT709;
            this.lum = Luminance.CIE_1964;
            // Matches the MCluster getter, which reads a stored 0 as 1.
            this.mCluster = 1;
            this.mSmoothing = SmoothingMethod.SPLINE;
            this.fixedTargets = true;
            this.meters = new MeterCollection();
            this.selectedMeter = Guid.Empty;
            this.DefaultMeter = Guid.Empty;
            this.signalGenType = SignalGeneratorType.VideoMix;
            this.autoAdvance = false;
            this.autoAdvanceMilliSeconds = 3000;
            this.signalGeneratorPatternType = PatternType.None;
            this.signalGeneratorEnabled = false;
            this.signalGeneratorAlwaysOnTop = false;
            this.signalGeneratorColorFromat = PatternColorFormat.YCC_422;
            this.signalGeneratorResolution = PatternResolution.Resolution_480p60Hz;
            this.ReportLogoPath = "";
            this.ReportUserName = "WelnoNix User";
            this.ReportCompanyName = "WelnoNix Video Calibration Software";
        }

        private SignalGeneratorType signalGenType;
        public SignalGeneratorType SignalGenType
        {
            get { return signalGenType; }
            set { signalGenType = value; }
        }

        private bool autoAdvance;
        public bool AutoAdvance
        {
            get { return autoAdvance; }
            set { autoAdvance = value; }
        }

        private int autoAdvanceMilliSeconds;
        public int AutoAdvanceMilliSeconds
        {
            get { return autoAdvanceMilliSeconds; }
            set { autoAdvanceMilliSeconds = value; }
        }

        private PatternType signalGeneratorPatternType;
        public PatternType SignalGeneratorPatternType
        {
            get { return signalGeneratorPatternType; }
            set { signalGeneratorPatternType = value; }
        }

        private bool signalGeneratorEnabled;
        public bool SignalGeneratorEnabled
        {
            get { return signalGeneratorEnabled; }
            set { signalGeneratorEnabled = value; }
        }

        /// <summary>
        /// Excluded from both binary and XML output and not set by the constructor, so after either
        /// kind of loading this is null until assigned.
        /// </summary>
        [NonSerialized]
        private ICGenBase signalGenerator;
        [System.Xml.Serialization.XmlIgnore]
        public ICGenBase SignalGenerator
        {
            get { return signalGenerator; }
            set { signalGenerator = value; }
        }

        private bool signalGeneratorAlwaysOnTop;
        public bool SignalGeneratorAlwaysOnTop
        {
            get { return signalGeneratorAlwaysOnTop; }
            set { signalGeneratorAlwaysOnTop = value; }
        }

        private PatternColorFormat signalGeneratorColorFromat;
        public PatternColorFormat SignalGeneratorColorFromat
        {
            get { return signalGeneratorColorFromat; }
            set { signalGeneratorColorFromat = value; }
        }

        private PatternResolution signalGeneratorResolution;
        public PatternResolution SignalGeneratorResolution
        {
            get { return signalGeneratorResolution; }
            set { signalGeneratorResolution = value; }
        }

        private bool standardToolStripVisible;
        public bool StandardToolStripVisible
        {
            get { return standardToolStripVisible; }
            set { standardToolStripVisible = value; }
        }

        private bool calibrationToolStripVisible;
        public bool CalibrationToolStripVisible
        {
            get { return calibrationToolStripVisible; }
            set { calibrationToolStripVisible = value; }
        }

        /// <summary>
        /// Not set by the constructor, so it starts false while the other two tool strip flags
        /// start true.
        /// </summary>
        private bool signalGeneratorToolStipVisible;
        public bool SignalGeneratorToolStipVisible
        {
            get { return signalGeneratorToolStipVisible; }
            set { signalGeneratorToolStipVisible = value; }
        }

        private bool cleanExit;
        public bool CleanExit
        {
            get { return cleanExit; }
            // Assigning raises changed even when the new value equals the old one.
            set { cleanExit = value; OnChanged(EventArgs.Empty); }
        }

        private List<string> sessionFiles;
        public List<string> SessionFiles
        {
            get { return sessionFiles; }
            // Only replacing the list raises changed; adding to or removing from the list returned
            // by the getter notifies no one.
            set { sessionFiles = value; OnChanged(EventArgs.Empty); }
        }

        private int autoSaveInterval;
        public int AutoSaveInterval
        {
            get { return autoSaveInterval; }
            set { autoSaveInterval = value; OnChanged(EventArgs.Empty); }
        }

        private bool autoSaveEnabled;
        public bool AutoSaveEnabled
        {
            get { return autoSaveEnabled; }
            set { autoSaveEnabled = value; OnChanged(EventArgs.Empty); }
        }

        private bool exitWithoutWarning;
        public bool ExitWithoutWarning
        {
            get { return exitWithoutWarning; }
            set { exitWithoutWarning = value; }
        }

        private SmoothingMethod mSmoothing;
        public SmoothingMethod MSmoothing
        {
            get { return mSmoothing; }
            set { mSmoothing = value; }
        }

        private int mCluster;
        public int MCluster
        {
            // A stored 0 reads as 1, so setting 0 and reading back gives 1; any other value,
            // negatives included, comes back unchanged.
            get 
            {
                if (mCluster == 0)
                    return 1;

                return mCluster; 
            }
            set { mCluster = value; }
        }

        private DeltaE deltaEMethod;
        public DeltaE DeltaECalculation
        {
            get { return deltaEMethod; }
            set { deltaEMethod = value; }
        }

        private ColorSystem colorSys;
        public ColorSystem ColorSystemSetting
        {
            get { return colorSys; }
            set { colorSys = value; }
        }

        /// <summary>
        /// Like signalGenerator, skipped by both serializers: XML loading keeps the empty
        /// collection made by the constructor, while binary loading leaves this null until
        /// assigned.
        /// </summary>
        [NonSerialized]
        private MeterCollection meters; //Store a list of the meter info for which meter was used.
        [System.Xml.Serialization.XmlIgnore]
        public MeterCollection Meters
        {
            get { return meters; }
            set { meters = value; }
        }

        private Luminance lum;
        public Luminance Lum
        {
            get { return lum; }
            set { lum = value; }
        }

        private bool fixedTargets;
        public bool FixedTargets
        {
            get { return fixedTargets; }
            set { fixedTargets = value; }
        }

        /// <summary>
        /// Unlike the other auto-save settings, changing this raises no changed event.
        /// </summary>
        private int autoSaveRetention;
        public int AutoSaveRetention
        {
            get { return autoSaveRetention; }
            set { autoSaveRetention = value; }
        }

        /// <summary>
        /// XmlIgnore alone keeps this out of XML but not out of the binary stream; the constructor
        /// never sets it, so it starts as BuildType.Standard, the zero value.
        /// </summary>
        private BuildType bType;
        [System.Xml.Serialization.XmlIgnore]
        public BuildType BType
        {
            get { return bType; }
            set { bType = value; }
        }

        /// <summary>
        /// Treated the same way as BType; when unset, it starts as OsTarget.x86.
        /// </summary>
        private OsTarget winTarget;
        [System.Xml.Serialization.XmlIgnore]
        public OsTarget WinTarget
        {
            get { return winTarget; }
            set { winTarget = value; }
        }

        #region Report Demo Fields

        /// <summary>
        /// Stored as given, with no check that the path is non-null or exists.
        /// </summary>
        private string reportLogoPath;
        public string ReportLogoPath
        {
            get { return reportLogoPath; }
            set { reportLogoPath = value; }
        }

        private string reportUserName;
        public string ReportUserName
        {
            get { return reportUserName; }
            set { reportUserName = value; }
        }

        private string reportCompanyName;
        public string ReportCompanyName
        {
            get { return reportCompanyName; }
            set { reportCompanyName = value; }
        }

        #endregion
    }
}
