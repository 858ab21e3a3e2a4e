/*
 * Stores eleven xyY points, Gray0 to Gray100, and nine Gamma values, Gamma10 to Gamma90, and
 * derives averages from them. GammaAvg, DeltaEAvg and CctAvg each skip entries whose gamma or
 * YValue is not above zero and divide by how many remain. Only DeltaEAvg needs the settings
 * reference, which comes from the constructor or SetPrefs and is not serialized. Without it,
 * DeltaEAvg returns 0.
 */
using System;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Settings;

namespace WelnoNix.Session
{
	[Serializable()]
	public class GrayScale
	{
		/// <summary>
		/// Not serialized, so it is null after deserialization until SetPrefs runs, and DeltaEAvg
		/// returns 0 meanwhile.
		/// </summary>
		[NonSerialized()]private ApplicationSettings settings;

		private Gamma gamma10;
		private Gamma gamma20;
		private Gamma gamma30;
		private Gamma gamma40;
		private Gamma gamma50;
		private Gamma gamma60;
		private Gamma gamma70;
		private Gamma gamma80;
		private Gamma gamma90;
		private xyY gray0;
		private xyY gray10;
		private xyY gray20;
		private xyY gray30;
		private xyY gray40;
		private xyY gray50;
		private xyY gray60;
		private xyY gray70;
		private xyY gray80;
		private xyY gray90;
		private xyY gray100;

		public Gamma Gamma10 {
			get { return gamma10; }
			set { gamma10 = value; }
		}
		public Gamma Gamma20 {
			get { return gamma20; }
			set { gamma20 = value; }
		}
		public Gamma Gamma30 {
			get { return gamma30; }
			set { gamma30 = value; }
		}
		public Gamma Gamma40 {
			get { return gamma40; }
			set { gamma40 = value; }
		}
		public Gamma Gamma50 {
			get { return gamma50; }
			set { gamma50 = value; }
		}
		public Gamma Gamma60 {
			get { return gamma60; }
			set { gamma60 = value; }
		}
		public Gamma Gamma70 {
			get { return gamma70; }
			set { gamma70 = value; }
		}
		public Gamma Gamma80 {
			get { return gamma80; }
			set { gamma80 = value; }
		}
		public Gamma Gamma90 {
			get { return gamma90; }
			set { gamma90 = value; }
		}

		public xyY Gray0 {
			get { return gray0; }
			set { gray0 = value; }
		}
		public xyY Gray10 {
			get { return gray10; }
			set { gray10 = value; }
		}
		public xyY Gray20 {
			get { return gray20; }
			set { gray20 = value; }
		}
		public xyY Gray30 {
			get { return gray30; }
			set { gray30 = value; }
		}
		public xyY Gray40 {
			get { return gray40; }
			set { gray40 = value; }
		}
		public xyY Gray50 {
			get { return gray50; }
			set { gray50 = value; }
		}
		public xyY Gray60 {
			get { return gray60; }
			set { gray60 = value; }
		}
		public xyY Gray70 {
			get { return gray70; }
			set { gray70 = value; }
		}
		public xyY Gray80 {
			get { return gray80; }
			set { gray80 = value; }
		}
		public xyY Gray90 {
			get { return gray90; }
			set { gray90 = value; }
		}
		public xyY Gray100 {
			get { return gray100; }
			set { gray100 = value; }
		}

		/// <summary>
		/// Leaves every point, gamma and the settings null. GammaAvg and CctAvg then throw
		/// NullReferenceException, while DeltaEAvg returns 0 because settings is null.
		/// </summary>
		public GrayScale() {
		}

		/// <summary>
		/// Every point starts as an xyY of three zeros with ColorLib.NewLib and a new Offset, and
		/// every gamma starts as Gamma(0, 0, 0, 0).
		/// </summary>
		public GrayScale(ref ApplicationSettings appSettings) {
			settings = appSettings;
			gray0 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gray10 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gray20 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gray30 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gray40 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gray50 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gray60 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gray70 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gray80 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gray90 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gray100 = new xyY(0, 0, 0, ColorLib.NewLib, new Offset());
			gamma10 = new Gamma(0, 0, 0, 0);
			gamma20 = new Gamma(0, 0, 0, 0);
			gamma30 = new Gamma(0, 0, 0, 0);
			gamma40 = new Gamma(0, 0, 0, 0);
			gamma50 = new Gamma(0, 0, 0, 0);
			gamma60 = new Gamma(0, 0, 0, 0);
			gamma70 = new Gamma(0, 0, 0, 0);
			gamma80 = new Gamma(0, 0, 0, 0);
			gamma90 = new Gamma(0, 0, 0, 0);
		}

		/// Average the various gammas of the gray scale
		public double GammaAvg
		{
			get {
				// Only gammas with MeasuredGamma above zero count. For example, 2.2 at Gamma20,
				// 2.4 at Gamma50 and zero elsewhere give 4.6 / 2 = 2.3.
				double sum = 0;
				int count = 0;
				if (gamma10.MeasuredGamma > 0) {
					sum += gamma10.MeasuredGamma;
					count++;
				}
				if (gamma20.MeasuredGamma > 0) {
					sum += gamma20.MeasuredGamma;
					count++;
				}
				if (gamma30.MeasuredGamma > 0) {
					sum += gamma30.MeasuredGamma;
					count++;
				}
				if (gamma40.MeasuredGamma > 0) {
					sum += gamma40.MeasuredGamma;
					count++;
				}
				if (gamma50.MeasuredGamma > 0) {
					sum += gamma50.MeasuredGamma;
					count++;
				}
				if (gamma60.MeasuredGamma > 0) {
					sum += gamma60.MeasuredGamma;
					count++;
				}
				if (gamma70.MeasuredGamma > 0) {
					sum += gamma70.MeasuredGamma;
					count++;
				}
				if (gamma80.MeasuredGamma > 0) {
					sum += gamma80.MeasuredGamma;
					count++;
				}
				if (gamma90.MeasuredGamma > 0) {
					sum += gamma90.MeasuredGamma;
					count++;
				}
				
				// sum is a double, so this is floating-point division; with no positive gamma it
				// evaluates 0.0 / 0 and yields NaN instead of throwing.
				return (double) (sum / count);
			}
		}
		
		/// Average the Delta E from all 20-100 points of the grayscale
		public double DeltaEAvg
		{
			// Gray0 and Gray10 are never included; only points from Gray20 to Gray100 with YValue
			// above zero are averaged.
			get {
				try {
					if (settings != null) {
						// The color system and delta-E setting are read once and passed unchanged
						// to every GetDeltaE call below.
						var cs = settings.ColorSystemSetting;
						var dE = settings.DeltaECalculation;
						double sum = 0;
						int count = 0;
						
						if (gray20.YValue > 0) {
							sum += gray20.GetDeltaE(cs, dE);
							count++;
						}
						if (gray30.YValue > 0) {
							sum += gray30.GetDeltaE(cs, dE);
							count++;
						}
						if (gray40.YValue > 0) {
							sum += gray40.GetDeltaE(cs, dE);
							count++;
						}
						if (gray50.YValue > 0) {
							sum += gray50.GetDeltaE(cs, dE);
							count++;
						}
						if (gray60.YValue > 0) {
							sum += gray60.GetDeltaE(cs, dE);
							count++;
						}
						if (gray70.YValue > 0) {
							sum += gray70.GetDeltaE(cs, dE);
							count++;
						}
						if (gray80.YValue > 0) {
							sum += gray80.GetDeltaE(cs, dE);
							count++;
						}
						if (gray90.YValue > 0) {
							sum += gray90.GetDeltaE(cs, dE);
							count++;
						}
						if (gray100.YValue > 0) {
							sum += gray100.GetDeltaE(cs, dE);
							count++;
						}
						
						// When no point qualifies, this is 0.0 / 0.0 and gives NaN without an
						// exception, so the catch below does not turn it into 0.
						return (double) (sum / (double)count);
					} else
						return 0;
				} catch {
					// Any exception from GetDeltaE, or from a null point, is reported as 0, so a
					// zero result can also mean the calculation did not complete.
					return 0;
				}
			}
		}

		/// Average the CCT of the grayscale
		public double CctAvg {
			// Uses the same Gray20 to Gray100 and YValue > 0 filter as DeltaEAvg but needs no
			// settings and has no catch, so a null point throws.
			get {
				double sum = 0;
				int count = 0;
				
				if (gray20.YValue > 0) {
					sum += gray20.GetCCT();
					count++;
				}
				if (gray30.YValue > 0) {
					sum += gray30.GetCCT();
					count++;
				}
				if (gray40.YValue > 0) {
					sum += gray40.GetCCT();
					count++;
				}
				if (gray50.YValue > 0) {
					sum += gray50.GetCCT();
					count++;
				}
				if (gray60.YValue > 0) {
					sum += gray60.GetCCT();
					count++;
				}
				if (gray70.YValue > 0) {
					sum += gray70.GetCCT();
					count++;
				}
				if (gray80.YValue > 0) {
					sum += gray80.GetCCT();
					count++;
				}
				if (gray90.YValue > 0) {
					sum += gray90.GetCCT();
					count++;
				}
				if (gray100.YValue > 0) {
					sum += gray100.GetCCT();
					count++;
				}
				
				// Yields NaN when no point has a positive YValue, because count stays 0.
				return (double) (sum / (double)count);
			}
		}

		/// <summary>
		/// Only swaps the reference; DeltaEAvg reads settings on every call, so the new settings
		/// apply to the next read.
		/// </summary>
		public void SetPrefs(ref ApplicationSettings appSettings)
		{
			settings = appSettings;
		}
	}
}
