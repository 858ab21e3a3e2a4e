/*
 * Holds one calibration run's before-and-after measurements, a set of offsets, an OffsetFile and
 * the session's details, and flattens the measurements into CSV text. The constructor that takes
 * settings records the start time and builds empty pre and post GrayScale and ColorGamut objects.
 * Each of those is handed the session's settings field, and SetPrefs later re-points all four
 * together. The settings reference is left out of serialization, so a restored session needs
 * SetPrefs before settings-dependent results such as GrayScale.DeltaEAvg return anything but 0.
 * ExportCsv only reads the four measurement objects and needs all of them non-null.
 */
using System;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Settings;

namespace WelnoNix.Session {
	[Serializable()]
	public class CalibrationSession
	{
		/// <summary>
		/// Created empty by the settings-taking constructor; neither ExportCsv nor SetPrefs reads
		/// or updates it.
		/// </summary>
		private Offsets sessionOffsets;
		/// <summary>
		/// Taken from DateTime.Now, which is local time, when the settings-taking constructor runs.
		/// </summary>
		private DateTime startTime;
		/// <summary>
		/// Neither constructor sets this, so it stays DateTime's default, MinValue, until a caller
		/// assigns EndTime.
		/// </summary>
		private DateTime endTime;
		private SessionSettings sSettings;
		/// <summary>
		/// The pre and post measurement sets; ExportCsv writes the pre gray scale and pre gamut
		/// first, then the post pair.
		/// </summary>
		private GrayScale preCalibrationGrayScale;
		private GrayScale postCalibrationGrayScale;
		private ColorGamut preColorGamut;
		private ColorGamut postColorGamut;
		private OffsetFile oFile;
		/// <summary>
		/// Marked NonSerialized, so a deserialized session carries no settings here; SetPrefs must
		/// supply them again.
		/// </summary>
		[NonSerialized()]private ApplicationSettings settings;

		/// <summary>
		/// Leaves every field null, so ExportCsv and SetPrefs throw NullReferenceException until
		/// the measurement objects are assigned.
		/// </summary>
		public CalibrationSession() {
		}
		
		/// <summary>
		/// The settings are stored first because the four measurement objects below are each built
		/// from this field.
		/// </summary>
		public CalibrationSession(ref ApplicationSettings appSettings) {
			settings = appSettings;
			startTime = DateTime.Now;
			postCalibrationGrayScale = new GrayScale(ref settings);
			preCalibrationGrayScale = new GrayScale(ref settings);
			preColorGamut = new ColorGamut(ref settings);
			postColorGamut = new ColorGamut(ref settings);
			sessionOffsets = new Offsets();
			oFile = new OffsetFile();
			sSettings = new SessionSettings();
		}

		public SessionSettings Settings
		{
			get { return sSettings; }
			set { sSettings = value; }
		}
		public DateTime StartTime
		{
			get { return startTime; }
			set { startTime = value; }
		}
		public DateTime EndTime
		{
			get { return endTime; }
			set { endTime = value; }
		}

		public Offsets SessionOffsets
		{
			get { return sessionOffsets; }
			set { sessionOffsets = value; }
		}
		public GrayScale PreCalibrationGrayScale
		{
			get { return preCalibrationGrayScale; }
			set { preCalibrationGrayScale = value; }
		}
		public GrayScale PostCalibrationGrayScale
		{
			get { return postCalibrationGrayScale; }
			set { postCalibrationGrayScale = value; }
		}
		public ColorGamut PreColorGamut
		{
			get { return preColorGamut; }
			set { preColorGamut = value; }
		}
		public ColorGamut PostColorGamut
		{
			get { return postColorGamut; }
			set { postColorGamut = value; }
		}
		public OffsetFile OFile {
			get { return oFile; }
			set { oFile = value; }
		}

		/// <summary>
		/// Returns twelve rows, each ending in CRLF: XValue, YValue and YyValue rows for the pre
		/// gray scale, pre gamut, post gray scale and post gamut, in that order. Gray rows list 11
		/// points from Gray0 to Gray100. Gamut rows list 7 points in the order Red, Green, Blue,
		/// Yellow, Cyan, Magenta, White. Every value is followed by a comma, so a gray row holds 11
		/// values plus an empty trailing field. No header is written, so readers depend on this
		/// fixed order.
		/// </summary>
		public string ExportCsv() {
			// Numbers are written with the invariant culture's decimal point whatever the regional
			// settings, so a decimal comma never splits a value into two fields.
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
			// The finally block restores the caller's culture even when a null point or gamut
			// makes the concatenation throw halfway.
			try {
				var str = "";
				str = preCalibrationGrayScale.Gray0.XValue + ",";
				str += preCalibrationGrayScale.Gray10.XValue + ",";
				str += preCalibrationGrayScale.Gray20.XValue + ",";
				str += preCalibrationGrayScale.Gray30.XValue + ",";
				str += preCalibrationGrayScale.Gray40.XValue + ",";
				str += preCalibrationGrayScale.Gray50.XValue + ",";
				str += preCalibrationGrayScale.Gray60.XValue + ",";
				str += preCalibrationGrayScale.Gray70.XValue + ",";
				str += preCalibrationGrayScale.Gray80.XValue + ",";
				str += preCalibrationGrayScale.Gray90.XValue + ",";
				str += preCalibrationGrayScale.Gray100.XValue + ",";
				// The line break comes after the trailing comma, so each row ends with ",\r\n".
				str += "\r\n";
				str += preCalibrationGrayScale.Gray0.YValue + ",";
				str += preCalibrationGrayScale.Gray10.YValue + ",";
				str += preCalibrationGrayScale.Gray20.YValue + ",";
				str += preCalibrationGrayScale.Gray30.YValue + ",";
				str += preCalibrationGrayScale.Gray40.YValue + ",";
				str += preCalibrationGrayScale.Gray50.YValue + ",";
				str += preCalibrationGrayScale.Gray60.YValue + ",";
				str += preCalibrationGrayScale.Gray70.YValue + ",";
				str += preCalibrationGrayScale.Gray80.YValue + ",";
				str += preCalibrationGrayScale.Gray90.YValue + ",";
				str += preCalibrationGrayScale.Gray100.YValue + ",";
				str += "\r\n";
				str += preCalibrationGrayScale.Gray0.YyValue + ",";
				str += preCalibrationGrayScale.Gray10.YyValue + ",";
				str += preCalibrationGrayScale.Gray20.YyValue + ",";
				str += preCalibrationGrayScale.Gray30.YyValue + ",";
				str += preCalibrationGrayScale.Gray40.YyValue + ",";
				str += preCalibrationGrayScale.Gray50.YyValue + ",";
				str += preCalibrationGrayScale.Gray60.YyValue + ",";
				str += preCalibrationGrayScale.Gray70.YyValue + ",";
				str += preCalibrationGrayScale.Gray80.YyValue + ",";
				str += preCalibrationGrayScale.Gray90.YyValue + ",";
				str += preCalibrationGrayScale.Gray100.YyValue + ",";
				str += "\r\n";
				
				// Gamut rows, starting at row four, have 7 fields rather than 11, so rows from
				// different sections differ in width.
				str += preColorGamut.Red.XValue + ",";
				str += preColorGamut.Green.XValue + ",";
				str += preColorGamut.Blue.XValue + ",";
				str += preColorGamut.Yellow.XValue + ",";
				str += preColorGamut.Cyan.XValue + ",";
				str += preColorGamut.Magenta.XValue + ",";
				str += preColorGamut.White.XValue + ",";
				str += "\r\n";
				str += preColorGamut.Red.YValue + ",";
				str += preColorGamut.Green.YValue + ",";
				str += preColorGamut.Blue.YValue + ",";
				str += preColorGamut.Yellow.YValue + ",";
				str += preColorGamut.Cyan.YValue + ",";
				str += preColorGamut.Magenta.YValue + ",";
				str += preColorGamut.White.YValue + ",";
				str += "\r\n";
				str += preColorGamut.Red.YyValue + ",";
				str += preColorGamut.Green.YyValue + ",";
				str += preColorGamut.Blue.YyValue + ",";
				str += preColorGamut.Yellow.YyValue + ",";
				str += preColorGamut.Cyan.YyValue + ",";
				str += preColorGamut.Magenta.YyValue + ",";
				str += preColorGamut.White.YyValue + ",";
				str += "\r\n";
				
				// The post-calibration gray scale fills rows seven to nine and mirrors the layout
				// of rows one to three.
				str += postCalibrationGrayScale.Gray0.XValue + ",";
				str += postCalibrationGrayScale.Gray10.XValue + ",";
				str += postCalibrationGrayScale.Gray20.XValue + ",";
				str += postCalibrationGrayScale.Gray30.XValue + ",";
				str += postCalibrationGrayScale.Gray40.XValue + ",";
				str += postCalibrationGrayScale.Gray50.XValue + ",";
				str += postCalibrationGrayScale.Gray60.XValue + ",";
				str += postCalibrationGrayScale.Gray70.XValue + ",";
				str += postCalibrationGrayScale.Gray80.XValue + ",";
				str += postCalibrationGrayScale.Gray90.XValue + ",";
				str += postCalibrationGrayScale.Gray100.XValue + ",";
				str += "\r\n";
				str += postCalibrationGrayScale.Gray0.YValue + ",";
				str += postCalibrationGrayScale.Gray10.YValue + ",";
				str += postCalibrationGrayScale.Gray20.YValue + ",";
				str += postCalibrationGrayScale.Gray30.YValue + ",";
				str += postCalibrationGrayScale.Gray40.YValue + ",";
				str += postCalibrationGrayScale.Gray50.YValue + ",";
				str += postCalibrationGrayScale.Gray60.YValue + ",";
				str += postCalibrationGrayScale.Gray70.YValue + ",";
				str += postCalibrationGrayScale.Gray80.YValue + ",";
				str += postCalibrationGrayScale.Gray90.YValue + ",";
				str += postCalibrationGrayScale.Gray100.YValue + ",";
				str += "\r\n";
				str += postCalibrationGrayScale.Gray0.YyValue + ",";
				str += postCalibrationGrayScale.Gray10.YyValue + ",";
				str += postCalibrationGrayScale.Gray20.YyValue + ",";
				str += postCalibrationGrayScale.Gray30.YyValue + ",";
				str += postCalibrationGrayScale.Gray40.YyValue + ",";
				str += postCalibrationGrayScale.Gray50.YyValue + ",";
				str += postCalibrationGrayScale.Gray60.YyValue + ",";
				str += postCalibrationGrayScale.Gray70.YyValue + ",";
				str += postCalibrationGrayScale.Gray80.YyValue + ",";
				str += postCalibrationGrayScale.Gray90.YyValue + ",";
				str += postCalibrationGrayScale.Gray100.YyValue + ",";
				str += "\r\n";
				
				// The post gamut fills rows ten to twelve, in the same color order as the pre
				// gamut.
				str += postColorGamut.Red.XValue + ",";
				str += postColorGamut.Green.XValue + ",";
				str += postColorGamut.Blue.XValue + ",";
				str += postColorGamut.Yellow.XValue + ",";
				str += postColorGamut.Cyan.XValue + ",";
				str += postColorGamut.Magenta.XValue + ",";
				str += postColorGamut.White.XValue + ",";
				str += "\r\n";
				str += postColorGamut.Red.YValue + ",";
				str += postColorGamut.Green.YValue + ",";
				str += postColorGamut.Blue.YValue + ",";
				str += postColorGamut.Yellow.YValue + ",";
				str += postColorGamut.Cyan.YValue + ",";
				str += postColorGamut.Magenta.YValue + ",";
				str += postColorGamut.White.YValue + ",";
				str += "\r\n";
				str += postColorGamut.Red.YyValue + ",";
				str += postColorGamut.Green.YyValue + ",";
				str += postColorGamut.Blue.YyValue + ",";
				str += postColorGamut.Yellow.YyValue + ",";
				str += postColorGamut.Cyan.YyValue + ",";
				str += postColorGamut.Magenta.YyValue + ",";
				str += postColorGamut.White.YyValue + ",";
				str += "\r\n";
				// The returned text ends with a CRLF after the twelfth row, not with an
				// unterminated line.
				return str;
			}
			finally {
				// Puts back exactly the culture captured before the swap, so the switch to the
				// invariant culture lasts only for this call.
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}
		
		/// <summary>
		/// Replaces the session's settings and pushes the same reference into all four measurement
		/// objects. Offsets, OFile and Settings are left untouched. This is the step that restores
		/// settings after deserialization.
		/// </summary>
		public void SetPrefs(ref ApplicationSettings appSettings)
		{
			settings = appSettings;
			postCalibrationGrayScale.SetPrefs(ref settings);
			preCalibrationGrayScale.SetPrefs(ref settings);
			preColorGamut.SetPrefs(ref settings);
			postColorGamut.SetPrefs(ref settings);
		}
	}
}
