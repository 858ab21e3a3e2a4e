/*
 * Builds calibration reports from the current session and shows them in the ReportViewer laid out
 * by the designer part of this class. The Run Report button resets the viewer and then runs one of
 * three builders, picked by the checked radio button. The settings builder sends ten one-row data
 * sets taken from session.Settings. The simple and detailed builders turn the session's grayscale
 * and colour-gamut measurements into report rows through GetGrayScaleData and GetColorGamutData,
 * which use the inherited settings to choose the colour system and delta-E formula. They then
 * point the designer's binding sources at those rows, set the logo, company and user parameters,
 * and refresh the viewer. Export renders report pages to image files.
 */
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience.ColorDefinition;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.IO;
using WelnoNix.Reports;
using WelnoNix.Session;
using WelnoNix.Settings;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
namespace WelnoNix.Controls.Calibration
{
    public sealed partial class ReportControl : BaseControl
    {

        /// <summary>
        /// The appSettings and appSession references go straight to BaseControl. The settings and
        /// session members read throughout this class are declared in neither part of this class,
        /// so they come from the base.
        /// </summary>
        public ReportControl(ref WelnoNix.Settings.ApplicationSettings appSettings, ref Session.CalibrationSession appSession) : base(ref appSettings, ref appSession)
        {
            // Creates the viewer, binding sources and radio buttons and wires the Load, Click and
            // RenderingComplete handlers. Anything that touches those controls must run after this
            // call.
            InitializeComponent();
        }

        /// <summary>
        /// The settings radio button is hidden in the designer and made visible here when the
        /// control loads.
        /// </summary>
        private void ReportControl_Load(object sender, EventArgs e)
        {
            // Until this handler runs, only the simple and detailed report options are offered.
            rbSettings.Visible = true; 
        }

        /// <summary>
        /// The three radio buttons share one group box, so at most one is checked and at most one
        /// builder runs. The designer checks none of them, so a click with no selection only resets
        /// the viewer and leaves it blank.
        /// </summary>
        private void btnRunReport_Click(object sender, EventArgs e)
        {
            // Reset returns the viewer to its default state. Data sources, the report path and the
            // parameters from the previous run are therefore not carried into the new one, and
            // each builder must register everything its report needs again.
            reportViewer1.Reset();
            // Reset also clears the designer's EnableExternalImages setting, so it is set again
            // before any builder loads a report. A report that shows images from outside itself
            // needs this setting.
            reportViewer1.LocalReport.EnableExternalImages = true;
            if (rbSettings.Checked)
            {
                RunSettingsReport();
                return;
            }
            if (rbSimpleRs.Checked)
            {
                RunLocalSimpleReport();
                return;
            }
            if (rbDetailedRs.Checked)
            {
                RunLocalDetailedReport();
                return;
            }
        }

        /// <summary>
        /// Every data set here follows the same five steps: create a binding source, give it the
        /// row type as its schema, wrap it in a named ReportDataSource, add that to the local
        /// report, and then replace the schema with a one-element list. The ten sets are customer,
        /// display, technician, four NormalMode entries (inputs 1 and 2, before and after) and four
        /// DarkMode entries in the same pattern.
        /// </summary>
        private void RunSettingsReport()
        {
            reportViewer1.Visible = true;
            reportViewer1.ProcessingMode = ProcessingMode.Local;
            // The report file is loaded from the Reports folder under the install path rather than
            // from an embedded resource. That file must exist at run time for RefreshReport to
            // succeed.
            reportViewer1.LocalReport.ReportPath = ClassSerialiizer.GetInstallPath() + "\\Reports\\SettingsReport.rdlc";
            // Creating the binding source inside components ties its lifetime to this control's
            // Dispose, not to this method.
            BindingSource myBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myBindingSource).BeginInit();
            // Setting the type first gives the binding source its Person schema before it holds
            // any data. The list assigned a few lines below then replaces that schema with the
            // single row.
            myBindingSource.DataSource = typeof(Person);
            ((System.ComponentModel.ISupportInitialize)myBindingSource).EndInit();
            ReportDataSource myReportDataSource = new ReportDataSource();
            // The name must match a dataset name declared in SettingsReport.rdlc. A report dataset
            // with no source of that name fails to process.
            myReportDataSource.Name = "dsCustomer";
            myReportDataSource.Value = myBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myReportDataSource);
            // A report dataset binds to a collection, so the single customer object is wrapped in
            // a one-element list and appears as one row.
            List<Person> myCustomerData = new List<Person>();
            myCustomerData.Add(session.Settings.Customer);
            myBindingSource.DataSource = myCustomerData;
            // The display gets its own data set, dsTv, built the same way with the Display type.
            BindingSource myDisplayBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myDisplayBindingSource).BeginInit();
            myDisplayBindingSource.DataSource = typeof(Display);
            ((System.ComponentModel.ISupportInitialize)myDisplayBindingSource).EndInit();
            ReportDataSource myDisplayReportDataSource = new ReportDataSource();
            myDisplayReportDataSource.Name = "dsTv";
            myDisplayReportDataSource.Value = myDisplayBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myDisplayReportDataSource);
            List<Display> myDisplayData = new List<Display>();
            myDisplayData.Add(session.Settings.Tv);
            myDisplayBindingSource.DataSource = myDisplayData;
            // The technician uses the same Person type as the customer but a separate source,
            // dsTech, so the report can show both people side by side.
            BindingSource myTechBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myTechBindingSource).BeginInit();
            myTechBindingSource.DataSource = typeof(Person);
            ((System.ComponentModel.ISupportInitialize)myTechBindingSource).EndInit();
            ReportDataSource myTechReportDataSource = new ReportDataSource();
            myTechReportDataSource.Name = "dsTech";
            myTechReportDataSource.Value = myTechBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myTechReportDataSource);
            List<Person> myTechData = new List<Person>();
            myTechData.Add(session.Settings.Technician);
            myTechBindingSource.DataSource = myTechData;
            // The four NormalMode sets that follow differ only in their source names and in which
            // session.Settings member supplies the row: input 1 or 2, before or after.
            BindingSource myInput1PreBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myInput1PreBindingSource).BeginInit();
            myInput1PreBindingSource.DataSource = typeof(NormalMode);
            ((System.ComponentModel.ISupportInitialize)myInput1PreBindingSource).EndInit();
            ReportDataSource myInput1PreReportDataSource = new ReportDataSource();
            myInput1PreReportDataSource.Name = "dsNormalInput1Pre";
            myInput1PreReportDataSource.Value = myInput1PreBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myInput1PreReportDataSource);
            List<NormalMode> myInput1PreData = new List<NormalMode>();
            myInput1PreData.Add(session.Settings.NormalInput1Pre);
            myInput1PreBindingSource.DataSource = myInput1PreData;
            BindingSource myInput2PreBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myInput2PreBindingSource).BeginInit();
            myInput2PreBindingSource.DataSource = typeof(NormalMode);
            ((System.ComponentModel.ISupportInitialize)myInput2PreBindingSource).EndInit();
            ReportDataSource myInput2PreReportDataSource = new ReportDataSource();
            myInput2PreReportDataSource.Name = "dsNormalInput2Pre";
            myInput2PreReportDataSource.Value = myInput2PreBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myInput2PreReportDataSource);
            List<NormalMode> myInput2PreData = new List<NormalMode>();
            myInput2PreData.Add(session.Settings.NormalInput2Pre);
            myInput2PreBindingSource.DataSource = myInput2PreData;
            BindingSource myInput1PostBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myInput1PostBindingSource).BeginInit();
            myInput1PostBindingSource.DataSource = typeof(NormalMode);
            ((System.ComponentModel.ISupportInitialize)myInput1PostBindingSource).EndInit();
            ReportDataSource myInput1PostReportDataSource = new ReportDataSource();
            myInput1PostReportDataSource.Name = "dsNormalInput1Post";
            myInput1PostReportDataSource.Value = myInput1PostBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myInput1PostReportDataSource);
            List<NormalMode> myInput1PostData = new List<NormalMode>();
            myInput1PostData.Add(session.Settings.NormalInput1Post);
            myInput1PostBindingSource.DataSource = myInput1PostData;
            BindingSource myInput2PostBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myInput2PostBindingSource).BeginInit();
            myInput2PostBindingSource.DataSource = typeof(NormalMode);
            ((System.ComponentModel.ISupportInitialize)myInput2PostBindingSource).EndInit();
            ReportDataSource myInput2PostReportDataSource = new ReportDataSource();
            myInput2PostReportDataSource.Name = "dsNormalInput2Post";
            myInput2PostReportDataSource.Value = myInput2PostBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myInput2PostReportDataSource);
            List<NormalMode> myInput2PostData = new List<NormalMode>();
            myInput2PostData.Add(session.Settings.NormalInput2Post);
            myInput2PostBindingSource.DataSource = myInput2PostData;
            // The four DarkMode sets repeat the NormalMode pattern with their own source names and
            // settings members.
            BindingSource myDarkInput1PreBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myDarkInput1PreBindingSource).BeginInit();
            myDarkInput1PreBindingSource.DataSource = typeof(DarkMode);
            ((System.ComponentModel.ISupportInitialize)myDarkInput1PreBindingSource).EndInit();
            ReportDataSource myDarkInput1PreReportDataSource = new ReportDataSource();
            myDarkInput1PreReportDataSource.Name = "dsDarkInput1Pre";
            myDarkInput1PreReportDataSource.Value = myDarkInput1PreBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myDarkInput1PreReportDataSource);
            List<DarkMode> myDarkInput1PreData = new List<DarkMode>();
            myDarkInput1PreData.Add(session.Settings.DarkInput1Pre);
            myDarkInput1PreBindingSource.DataSource = myDarkInput1PreData;
            BindingSource myDarkInput2PreBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myDarkInput2PreBindingSource).BeginInit();
            myDarkInput2PreBindingSource.DataSource = typeof(DarkMode);
            ((System.ComponentModel.ISupportInitialize)myDarkInput2PreBindingSource).EndInit();
            ReportDataSource myDarkInput2PreReportDataSource = new ReportDataSource();
            myDarkInput2PreReportDataSource.Name = "dsDarkInput2Pre";
            myDarkInput2PreReportDataSource.Value = myDarkInput2PreBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myDarkInput2PreReportDataSource);
            List<DarkMode> myDarkInput2PreData = new List<DarkMode>();
            myDarkInput2PreData.Add(session.Settings.DarkInput2Pre);
            myDarkInput2PreBindingSource.DataSource = myDarkInput2PreData;
            BindingSource myDarkInput1PostBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myDarkInput1PostBindingSource).BeginInit();
            myDarkInput1PostBindingSource.DataSource = typeof(DarkMode);
            ((System.ComponentModel.ISupportInitialize)myDarkInput1PostBindingSource).EndInit();
            ReportDataSource myDarkInput1PostReportDataSource = new ReportDataSource();
            myDarkInput1PostReportDataSource.Name = "dsDarkInput1Post";
            myDarkInput1PostReportDataSource.Value = myDarkInput1PostBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myDarkInput1PostReportDataSource);
            List<DarkMode> myDarkInput1PostData = new List<DarkMode>();
            myDarkInput1PostData.Add(session.Settings.DarkInput1Post);
            myDarkInput1PostBindingSource.DataSource = myDarkInput1PostData;
            BindingSource myDarkInput2PostBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)myDarkInput2PostBindingSource).BeginInit();
            myDarkInput2PostBindingSource.DataSource = typeof(DarkMode);
            ((System.ComponentModel.ISupportInitialize)myDarkInput2PostBindingSource).EndInit();
            ReportDataSource myDarkInput2PostReportDataSource = new ReportDataSource();
            myDarkInput2PostReportDataSource.Name = "dsDarkInput2Post";
            myDarkInput2PostReportDataSource.Value = myDarkInput2PostBindingSource;
            reportViewer1.LocalReport.DataSources.Add(myDarkInput2PostReportDataSource);
            List<DarkMode> myDarkInput2PostData = new List<DarkMode>();
            myDarkInput2PostData.Add(session.Settings.DarkInput2Post);
            myDarkInput2PostBindingSource.DataSource = myDarkInput2PostData;
            // Processing starts only here, and by this point all ten named sources are registered
            // and filled.
            reportViewer1.RefreshReport();
        }

        /// <summary>
        /// The returned row is a PreGrayscaleData only when t is exactly that type; any other type
        /// gives a PostGrayscaleData. Callers cast the result back with as, so the typeof argument
        /// and the cast target must agree, or a null row is added to the list.
        /// </summary>
        private GrayscaleData GetGrayScaleData(xyY xyy, double lum, Type t)
        {
            GrayscaleData myGrayScale;
            if (t == typeof(PreGrayscaleData))
            {
                myGrayScale = new PreGrayscaleData();
            }
            else
            {
                myGrayScale = new PostGrayscaleData();
            }
            // The red, green and blue balance is computed against the configured colour system,
            // and GetRGB is called once for each channel.
            myGrayScale.PercentBlue = xyy.GetRGB(settings.ColorSystemSetting).Blue;
            myGrayScale.PercentGreen = xyy.GetRGB(settings.ColorSystemSetting).Green;
            myGrayScale.PercentRed = xyy.GetRGB(settings.ColorSystemSetting).Red;
            myGrayScale.X = xyy.XValue;
            myGrayScale.Y = xyy.YValue;
            myGrayScale.Yy = xyy.YyValue;
            // lum is the stimulus level the caller assigns to this step, such as 0.5 for the 50%
            // patch, and is not a measurement. The measured luminance is stored in Yy.
            myGrayScale.PercentStimulous = lum;
            // The grayscale delta-E uses the configured colour system and formula. The gamut rows
            // recompute theirs against the standard's primaries instead.
            myGrayScale.DeltaE = xyy.GetDeltaE(settings.ColorSystemSetting, settings.DeltaECalculation);
            myGrayScale.Cct = xyy.GetCCT();
            return myGrayScale;
        }

        /// <summary>
        /// Builds one gamut row from a measured colour. DeltaE is first set by GetDeltaE and is
        /// then replaced, for the six primary and secondary colours, by a comparison with the
        /// matching colour of the chosen standard. White keeps the GetDeltaE value. The last steps
        /// store the reference coordinates and the lightness, saturation and hue errors relative to
        /// the reference.
        /// </summary>
        private ColorGamutData GetColorGamutData(xyY xyy, Type t)
        {
            ColorGamutData myColorGamut;
            // Type selection works as in GetGrayScaleData: any type other than PreColorGamutData
            // produces a PostColorGamutData.
            if (t == typeof(PreColorGamutData))
            {
                myColorGamut = new PreColorGamutData();
            }
            else
            {
                myColorGamut = new PostColorGamutData();
            }
            myColorGamut.X = xyy.XValue;
            myColorGamut.Y = xyy.YValue;
            myColorGamut.Yy = xyy.YyValue;
            myColorGamut.NormalizedYy = xyy.GetYNormalized();
            myColorGamut.Color = xyy.Color.ToString();
            // This value remains the result for White, for any colour the switch below does not
            // match, and for a DeltaE setting outside the four listed cases.
            myColorGamut.DeltaE = xyy.GetDeltaE(settings.ColorSystemSetting, settings.DeltaECalculation);
            ColorDefinitionBase standard = new SMPTEC();
            // SMPTEC is the fallback whenever the colour system is not one of the four listed, so
            // an unknown setting is still compared against SMPTE C and never leaves standard null.
            switch (settings.ColorSystemSetting)
            {
                case ColorSystem.DCI:
                    standard = new DCI();
                    break;
                case ColorSystem.PAL:
                    standard = new PAL();
                    break;
                case ColorSystem.Rec709:
                    standard = new Rec709();
                    break;
                case ColorSystem.SMPTEC:
                    standard = new SMPTEC();
                    break;
                default:
                    break;
            }
            // Each chain is a series of plain ifs, but xyy.Color has a single value, so at most
            // one of them assigns. The three Lab options compare the Lab values of the measurement
            // and the reference; CIELuv compares their Luv values.
            switch (settings.DeltaECalculation)
            {
                case DeltaE.CIE97:
                    if (xyy.Color == ColorLib.Red)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE94(standard.Red.GetLab());
                    if (xyy.Color == ColorLib.Green)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE94(standard.Green.GetLab());
                    if (xyy.Color == ColorLib.Blue)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE94(standard.Blue.GetLab());
                    if (xyy.Color == ColorLib.Yellow)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE94(standard.Yellow.GetLab());
                    if (xyy.Color == ColorLib.Cyan)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE94(standard.Cyan.GetLab());
                    if (xyy.Color == ColorLib.Magenta)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE94(standard.Magenta.GetLab());
                    break;
                case DeltaE.CIE2000:
                    if (xyy.Color == ColorLib.Red)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE2000(standard.Red.GetLab());
                    if (xyy.Color == ColorLib.Green)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE2000(standard.Green.GetLab());
                    if (xyy.Color == ColorLib.Blue)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE2000(standard.Blue.GetLab());
                    if (xyy.Color == ColorLib.Yellow)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE2000(standard.Yellow.GetLab());
                    if (xyy.Color == ColorLib.Cyan)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE2000(standard.Cyan.GetLab());
                    if (xyy.Color == ColorLib.Magenta)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaE2000(standard.Magenta.GetLab());
                    break;
                case DeltaE.CIELab:
                    if (xyy.Color == ColorLib.Red)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaECIELab(standard.Red.GetLab());
                    if (xyy.Color == ColorLib.Green)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaECIELab(standard.Green.GetLab());
                    if (xyy.Color == ColorLib.Blue)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaECIELab(standard.Blue.GetLab());
                    if (xyy.Color == ColorLib.Yellow)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaECIELab(standard.Yellow.GetLab());
                    if (xyy.Color == ColorLib.Cyan)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaECIELab(standard.Cyan.GetLab());
                    if (xyy.Color == ColorLib.Magenta)
                        myColorGamut.DeltaE = xyy.GetLab().DeltaECIELab(standard.Magenta.GetLab());
                    break;
                case DeltaE.CIELuv:
                    if (xyy.Color == ColorLib.Red)
                        myColorGamut.DeltaE = xyy.GetLuv().DeltaECIELuv(standard.Red.GetLuv());
                    if (xyy.Color == ColorLib.Green)
                        myColorGamut.DeltaE = xyy.GetLuv().DeltaECIELuv(standard.Green.GetLuv());
                    if (xyy.Color == ColorLib.Blue)
                        myColorGamut.DeltaE = xyy.GetLuv().DeltaECIELuv(standard.Blue.GetLuv());
                    if (xyy.Color == ColorLib.Yellow)
                        myColorGamut.DeltaE = xyy.GetLuv().DeltaECIELuv(standard.Yellow.GetLuv());
                    if (xyy.Color == ColorLib.Cyan)
                        myColorGamut.DeltaE = xyy.GetLuv().DeltaECIELuv(standard.Cyan.GetLuv());
                    if (xyy.Color == ColorLib.Magenta)
                        myColorGamut.DeltaE = xyy.GetLuv().DeltaECIELuv(standard.Magenta.GetLuv());
                    break;
                default:
                    break;
            }
            // myReference starts as a new xyY. If the colour is none of the seven listed, RefX and
            // RefY keep their defaults and the three errors below are measured against that empty
            // reference.
            xyY myReference = new xyY();
            switch (xyy.Color)
            {
                case ColorLib.Red:
                    myColorGamut.RefX = standard.Red.XValue;
                    myColorGamut.RefY = standard.Red.YValue;
                    myReference = standard.Red;
                    break;
                case ColorLib.Green:
                    myColorGamut.RefX = standard.Green.XValue;
                    myColorGamut.RefY = standard.Green.YValue;
                    myReference = standard.Green;
                    break;
                case ColorLib.Blue:
                    myColorGamut.RefX = standard.Blue.XValue;
                    myColorGamut.RefY = standard.Blue.YValue;
                    myReference = standard.Blue;
                    break;
                case ColorLib.Yellow:
                    myColorGamut.RefX = standard.Yellow.XValue;
                    myColorGamut.RefY = standard.Yellow.YValue;
                    myReference = standard.Yellow;
                    break;
                case ColorLib.Cyan:
                    myColorGamut.RefX = standard.Cyan.XValue;
                    myColorGamut.RefY = standard.Cyan.YValue;
                    myReference = standard.Cyan;
                    break;
                case ColorLib.Magenta:
                    myColorGamut.RefX = standard.Magenta.XValue;
                    myColorGamut.RefY = standard.Magenta.YValue;
                    myReference = standard.Magenta;
                    break;
                case ColorLib.White:
                    myColorGamut.RefX = standard.White.XValue;
                    myColorGamut.RefY = standard.White.YValue;
                    myReference = standard.White;
                    break;
                default:
                    break;
            }
            // The error is the ratio minus one, so 0 means a match. A measured lightness of 55
            // against a reference of 50 gives 55 / 50 - 1 = 0.1, which is 10% too bright. The
            // result is meaningful only when the reference lightness is not zero.
            myColorGamut.LightnessError = (xyy.GetLuv().Lightness / myReference.GetLuv().Lightness) - 1;
            // Saturation works the same way: 0.45 against 0.5 gives -0.1, which is 10%
            // undersaturated. In the hue line below, the +540 keeps the left operand of %
            // positive, because C# gives % the sign of its dividend. Measured 350 against
            // reference 10 gives (880 % 360 - 180) / 60 = -20 / 60, about -0.33.
            myColorGamut.SaturationError = (xyy.GetLuv().Saturation / myReference.GetLuv().Saturation) - 1;
            // Hue error is the hue difference divided by 60, so a 30-unit shift reads as 0.5. The
            // difference is wrapped into -180 to 180, so two hues either side of 0/360 read close.
            myColorGamut.HueError = ((xyy.GetLuv().Hue - myReference.GetLuv().Hue + 540) % 360 - 180) / 60;

            return myColorGamut;
        }

        /// <summary>
        /// The simple report uses nine grayscale steps from 20% to 100%, with no 10% step and no
        /// gamma, plus seven gamut colours each for before and after. It registers four data
        /// sources and no aggregate series.
        /// </summary>
        private void RunLocalSimpleReport()
        {
            
            // CalibrationReportData holds the typed lists that the designer's binding sources are
            // pointed at below.
            CalibrationReportData myCalibrationReport = new CalibrationReportData();
            // Each step passes the session's patch for that level together with a matching
            // stimulus fraction, from 0.2 up to 1. The list order, 20% first, becomes the row
            // order in the report.
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray20, 0.2, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray30, 0.3, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray40, 0.4, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray50, 0.5, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray60, 0.6, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray70, 0.7, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray80, 0.8, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray90, 0.9, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray100, 1, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray20, 0.2, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray30, 0.3, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray40, 0.4, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray50, 0.5, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray60, 0.6, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray70, 0.7, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray80, 0.8, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray90, 0.9, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray100, 1, typeof(PostGrayscaleData)) as PostGrayscaleData);

            // Gamut rows are added in the fixed order Red, Green, Blue, Yellow, Cyan, Magenta,
            // White, and the report receives them in that order.
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Red, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Green, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Blue, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Yellow, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Cyan, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Magenta, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.White, typeof(PreColorGamutData)) as PreColorGamutData);

            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Red, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Green, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Blue, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Yellow, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Cyan, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Magenta, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.White, typeof(PostColorGamutData)) as PostColorGamutData);

            reportViewer1.Visible = true;
            reportViewer1.ProcessingMode = ProcessingMode.Local;
            // The report file is loaded from the install folder, which takes the place of the
            // embedded resource the designer named.
            reportViewer1.LocalReport.ReportPath = ClassSerialiizer.GetInstallPath() + "\\Reports\\CalibrationSummary.rdlc";

            // The name matches the one the designer used and that CalibrationSummary.rdlc expects.
            // It is added again because Reset removed the designer's data sources.
            ReportDataSource preGs = new ReportDataSource();
            preGs.Name = "WelnoNix_Reports_PreGrayscaleData";
            preGs.Value = PreGrayscaleDataBindingSource;
            reportViewer1.LocalReport.DataSources.Add(preGs);
            // The viewer holds the binding source itself, so the list can be attached after Add.
            // The data is read when RefreshReport processes the report.
            PreGrayscaleDataBindingSource.DataSource = myCalibrationReport.PreGrayscale;
           
            
            ReportDataSource postGs = new ReportDataSource();
            postGs.Name = "WelnoNix_Reports_PostGrayscaleData";
            postGs.Value = PostGrayscaleDataBindingSource;
            reportViewer1.LocalReport.DataSources.Add(postGs);
            PostGrayscaleDataBindingSource.DataSource = myCalibrationReport.PostGrayscale;

            ReportDataSource preCg = new ReportDataSource();
            preCg.Name = "WelnoNix_Reports_PreColorGamutData";
            preCg.Value = PreColorGamutDataBindingSource;
            reportViewer1.LocalReport.DataSources.Add(preCg);

            PreColorGamutDataBindingSource.DataSource = myCalibrationReport.PreColorGamut;

            ReportDataSource postCg = new ReportDataSource();
            postCg.Name = "WelnoNix_Reports_PostColorGamutData";
            postCg.Value = PostColorGamutDataBindingSource;
            reportViewer1.LocalReport.DataSources.Add(postCg);

            PostColorGamutDataBindingSource.DataSource = myCalibrationReport.PostColorGamut;
            // The three parameter names must be declared in the loaded report. SetParameters
            // rejects a name the report does not define, and the refresh below would then not be
            // reached.
            ReportParameter p1 = new ReportParameter("logo", settings.ReportLogoPath);
            ReportParameter p2 = new ReportParameter("company", settings.ReportCompanyName);
            ReportParameter p3 = new ReportParameter("user", settings.ReportUserName);
            reportViewer1.LocalReport.SetParameters(new ReportParameter[] { p1, p2, p3 });
            // The report is processed here, using the four grayscale and gamut sources and the
            // parameters set above.
            reportViewer1.RefreshReport();
        }

        /// <summary>
        /// The detailed report extends the simple one with a 10% grayscale step and a gamma value
        /// for each step. It also adds two aggregate lists that merge the before, after and
        /// reference data into labelled series. Six data sources and the same three parameters are
        /// sent to CalibrationSummaryDetailed.rdlc.
        /// </summary>
        private void RunLocalDetailedReport()
        {
            

            CalibrationReportData myCalibrationReport = new CalibrationReportData();

            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray10, 0.1, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray20, 0.2, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray30, 0.3, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray40, 0.4, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray50, 0.5, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray60, 0.6, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray70, 0.7, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray80, 0.8, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray90, 0.9, typeof(PreGrayscaleData)) as PreGrayscaleData);
            myCalibrationReport.PreGrayscale.Add(GetGrayScaleData(session.PreCalibrationGrayScale.Gray100, 1, typeof(PreGrayscaleData)) as PreGrayscaleData);
            
            // Gamma compares each step's luminance with the 100% white luminance of the same
            // before-calibration run, against a target of 2.2 and the step's stimulus fraction.
            foreach (var item in myCalibrationReport.PreGrayscale)
            {
                item.Gamma = new Gamma(item.Yy, 2.2, item.PercentStimulous, session.PreCalibrationGrayScale.Gray100.YyValue).MeasuredGamma;
            }

            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray10, 0.1, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray20, 0.2, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray30, 0.3, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray40, 0.4, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray50, 0.5, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray60, 0.6, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray70, 0.7, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray80, 0.8, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray90, 0.9, typeof(PostGrayscaleData)) as PostGrayscaleData);
            myCalibrationReport.PostGrayscale.Add(GetGrayScaleData(session.PostCalibrationGrayScale.Gray100, 1, typeof(PostGrayscaleData)) as PostGrayscaleData);
            foreach (var item in myCalibrationReport.PostGrayscale)
            {
                // The after-calibration rows are measured against the after-calibration 100%
                // luminance, so each series is normalised to its own white.
                item.Gamma = new Gamma(item.Yy, 2.2, item.PercentStimulous, session.PostCalibrationGrayScale.Gray100.YyValue).MeasuredGamma;
            }
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Red, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Green, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Blue, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Yellow, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Cyan, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.Magenta, typeof(PreColorGamutData)) as PreColorGamutData);
            myCalibrationReport.PreColorGamut.Add(GetColorGamutData(session.PreColorGamut.White, typeof(PreColorGamutData)) as PreColorGamutData);

            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Red, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Green, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Blue, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Yellow, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Cyan, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.Magenta, typeof(PostColorGamutData)) as PostColorGamutData);
            myCalibrationReport.PostColorGamut.Add(GetColorGamutData(session.PostColorGamut.White, typeof(PostColorGamutData)) as PostColorGamutData);


            // The aggregate gamut list ends up holding 21 rows: seven labelled Pre, seven labelled
            // Post and seven labelled Ref. The Series column tells the report which group each row
            // belongs to.
            foreach (WelnoNix.Reports.PreColorGamutData item in myCalibrationReport.PreColorGamut)
            {
                AggregateColorGamutData myAggregate = new AggregateColorGamutData();
                myAggregate.Series = "Pre";
                myAggregate.Color = item.Color;
                myAggregate.X = item.X;
                myAggregate.Y = item.Y;
                myAggregate.Yy = item.Yy;
                myAggregate.NormalizedYy = item.NormalizedYy;
                myAggregate.RefX = item.RefX;
                myAggregate.RefY = item.RefY;
                myAggregate.DeltaE = item.DeltaE;
                myCalibrationReport.AggregateColorGamut.Add(myAggregate);
            }

            // These copies are made after the gamut rows are finished, so the DeltaE values and
            // reference coordinates they carry are the final values from GetColorGamutData.
            foreach (WelnoNix.Reports.PostColorGamutData item in myCalibrationReport.PostColorGamut)
            {
                AggregateColorGamutData myAggregate = new AggregateColorGamutData();
                myAggregate.Series = "Post";
                myAggregate.Color = item.Color;
                myAggregate.X = item.X;
                myAggregate.Y = item.Y;
                myAggregate.Yy = item.Yy;
                myAggregate.NormalizedYy = item.NormalizedYy;
                myAggregate.RefX = item.RefX;
                myAggregate.RefY = item.RefY;
                myAggregate.DeltaE = item.DeltaE;
                myCalibrationReport.AggregateColorGamut.Add(myAggregate);
            }



            // Reference
            ColorDefinitionBase standard = new SMPTEC();
            // The standard is chosen the same way as in GetColorGamutData, so the Ref rows match
            // the references the measured rows were compared with.
            switch (settings.ColorSystemSetting)
            {
                case ColorSystem.DCI:
                    standard = new DCI();
                    break;
                case ColorSystem.PAL:
                    standard = new PAL();
                    break;
                case ColorSystem.Rec709:
                    standard = new Rec709();
                    break;
                case ColorSystem.SMPTEC:
                    standard = new SMPTEC();
                    break;
                default:
                    break;
            }
            // Red Ref
            using (AggregateColorGamutData myRed = new AggregateColorGamutData())
            {
                // A Ref row carries only the colour name and the standard's x, y and luminance.
                // Its DeltaE, RefX, RefY and NormalizedYy keep their default values.
                myRed.Series = "Ref";
                myRed.Color = "Red";
                myRed.X = standard.Red.XValue;
                myRed.Y = standard.Red.YValue;
                myRed.Yy = standard.Red.YyValue;

                myCalibrationReport.AggregateColorGamut.Add(myRed);
            }
            using (AggregateColorGamutData myGreen = new AggregateColorGamutData())
            {
                myGreen.Series = "Ref";
                myGreen.Color = "Green";
                myGreen.X = standard.Green.XValue;
                myGreen.Y = standard.Green.YValue;
                myGreen.Yy = standard.Green.YyValue;
                myCalibrationReport.AggregateColorGamut.Add(myGreen);
            }
            using (AggregateColorGamutData myBlue = new AggregateColorGamutData())
            {
                myBlue.Series = "Ref";
                myBlue.Color = "Blue";
                myBlue.X = standard.Blue.XValue;
                myBlue.Y = standard.Blue.YValue;
                myBlue.Yy = standard.Blue.YyValue;
                myCalibrationReport.AggregateColorGamut.Add(myBlue);
            }
            using (AggregateColorGamutData myYellow = new AggregateColorGamutData())
            {
                myYellow.Series = "Ref";
                myYellow.Color = "Yellow";
                myYellow.X = standard.Yellow.XValue;
                myYellow.Y = standard.Yellow.YValue;
                myYellow.Yy = standard.Yellow.YyValue;
                myCalibrationReport.AggregateColorGamut.Add(myYellow);
            }
            using (AggregateColorGamutData myCyan = new AggregateColorGamutData())
            {
                myCyan.Series = "Ref";
                myCyan.Color = "Cyan";
                myCyan.X = standard.Cyan.XValue;
                myCyan.Y = standard.Cyan.YValue;
                myCyan.Yy = standard.Cyan.YyValue;
                myCalibrationReport.AggregateColorGamut.Add(myCyan);
            }
            using (AggregateColorGamutData myMagenta = new AggregateColorGamutData())
            {
                myMagenta.Series = "Ref";
                myMagenta.Color = "Magenta";
                myMagenta.X = standard.Magenta.XValue;
                myMagenta.Y = standard.Magenta.YValue;
                myMagenta.Yy = standard.Magenta.YyValue;
                myCalibrationReport.AggregateColorGamut.Add(myMagenta);
            }
            using (AggregateColorGamutData myWhite = new AggregateColorGamutData())
            {
                myWhite.Series = "Ref";
                myWhite.Color = "White";
                myWhite.X = standard.White.XValue;
                myWhite.Y = standard.White.YValue;
                myWhite.Yy = standard.White.YyValue;
                myCalibrationReport.AggregateColorGamut.Add(myWhite);
            }

            // This copy must come after the two gamma loops. If it ran earlier, each aggregate row
            // would copy an unset Gamma. The grayscale aggregate holds 20 rows: ten Pre followed
            // by ten Post.
            foreach (WelnoNix.Reports.PreGrayscaleData item in myCalibrationReport.PreGrayscale)
            {
                AggregateGrayscaleData myAggregate = new AggregateGrayscaleData();
                myAggregate.Series = "Pre";
                myAggregate.X = item.X;
                myAggregate.Y = item.Y;
                myAggregate.Yy = item.Yy;
                myAggregate.Cct = item.Cct;
                myAggregate.DeltaE = item.DeltaE;
                myAggregate.PercentBlue = item.PercentBlue;
                myAggregate.PercentGreen = item.PercentGreen;
                myAggregate.PercentRed = item.PercentRed;
                myAggregate.PercentStimulous = item.PercentStimulous;
                myAggregate.Gamma = item.Gamma;
                myCalibrationReport.AggregateGrayscale.Add(myAggregate);
            }

            // After-calibration rows are labelled Post and carry the same fields, including the
            // gamma measured against the post-calibration white.
            foreach (WelnoNix.Reports.PostGrayscaleData item in myCalibrationReport.PostGrayscale)
            {
                AggregateGrayscaleData myAggregate = new AggregateGrayscaleData();
                myAggregate.Series = "Post";
                myAggregate.X = item.X;
                myAggregate.Y = item.Y;
                myAggregate.Yy = item.Yy;
                myAggregate.Cct = item.Cct;
                myAggregate.DeltaE = item.DeltaE;
                myAggregate.PercentBlue = item.PercentBlue;
                myAggregate.PercentGreen = item.PercentGreen;
                myAggregate.PercentRed = item.PercentRed;
                myAggregate.PercentStimulous = item.PercentStimulous;
                myAggregate.Gamma = item.Gamma;
                myCalibrationReport.AggregateGrayscale.Add(myAggregate);
            }


            reportViewer1.Visible = true;
            reportViewer1.ProcessingMode = ProcessingMode.Local;
            // The detailed report file is read from the install folder, as in the simple report.
            reportViewer1.LocalReport.ReportPath = ClassSerialiizer.GetInstallPath() + "\\Reports\\CalibrationSummaryDetailed.rdlc";

            ReportDataSource preGs = new ReportDataSource();
            preGs.Name = "WelnoNix_Reports_PreGrayscaleData";
            preGs.Value = PreGrayscaleDataBindingSource;
            reportViewer1.LocalReport.DataSources.Add(preGs);
            PreGrayscaleDataBindingSource.DataSource = myCalibrationReport.PreGrayscale;


            ReportDataSource postGs = new ReportDataSource();
            postGs.Name = "WelnoNix_Reports_PostGrayscaleData";
            postGs.Value = PostGrayscaleDataBindingSource;
            reportViewer1.LocalReport.DataSources.Add(postGs);
            PostGrayscaleDataBindingSource.DataSource = myCalibrationReport.PostGrayscale;

            ReportDataSource preCg = new ReportDataSource();
            preCg.Name = "WelnoNix_Reports_PreColorGamutData";
            preCg.Value = PreColorGamutDataBindingSource;
            reportViewer1.LocalReport.DataSources.Add(preCg);

            PreColorGamutDataBindingSource.DataSource = myCalibrationReport.PreColorGamut;

            ReportDataSource postCg = new ReportDataSource();
            postCg.Name = "WelnoNix_Reports_PostColorGamutData";
            postCg.Value = PostColorGamutDataBindingSource;
            reportViewer1.LocalReport.DataSources.Add(postCg);

            PostColorGamutDataBindingSource.DataSource = myCalibrationReport.PostColorGamut;

            // The two aggregate sources are registered only for the detailed report. The simple
            // report's file does not receive them.
            ReportDataSource aggCg = new ReportDataSource();
            aggCg.Name = "WelnoNix_Reports_AggregateColorGamutData";
            aggCg.Value = AggregateColorGamutDataBindingSource;
            reportViewer1.LocalReport.DataSources.Add(aggCg);

            AggregateColorGamutDataBindingSource.DataSource = myCalibrationReport.AggregateColorGamut;

            ReportDataSource aggGs = new ReportDataSource();
            aggGs.Name = "WelnoNix_Reports_AggregateGrayscaleData";
            aggGs.Value = AggregateGrayscaleDataBindingSource;
            reportViewer1.LocalReport.DataSources.Add(aggGs);

            // After this assignment, all six named sources in the detailed report have data.
            AggregateGrayscaleDataBindingSource.DataSource = myCalibrationReport.AggregateGrayscale;

            ReportParameter p1 = new ReportParameter("logo", settings.ReportLogoPath);
            ReportParameter p2 = new ReportParameter("company", settings.ReportCompanyName);
            ReportParameter p3 = new ReportParameter("user", settings.ReportUserName);
            reportViewer1.LocalReport.SetParameters(new ReportParameter[] { p1, p2, p3 });
            // Processing runs here with all six sources and the three parameters in place.
            reportViewer1.RefreshReport();
        }

        /// <summary>
        /// Renders a report one page at a time with the Image renderer and writes each page to its
        /// own file. The page count comes from the report argument's local report.
        /// </summary>
        private void Export(ReportViewer report, ImageFormat format)
        {
            // Pages are numbered from 1. With three pages, the loop renders StartPage 1, 2 and 3
            // and writes three files.
            int currentPageIndex = 1;
            int totalPageCount = report.LocalReport.GetTotalPages();
            while (currentPageIndex <= totalPageCount)
            {
                // StartPage in the device-info XML chooses which single page the Image renderer
                // returns on each pass.
                string deviceInfo = "<DeviceInfo>" +
                                "<StartPage>" + currentPageIndex + "</StartPage>" +
                                "</DeviceInfo>";
                Warning[] warnings;
                string[] streamids;
                string mimeType;
                string encoding;
                string extension;
                // Only the rendered bytes are used. The MIME type, encoding, extension, stream ids
                // and warnings are read into locals and then ignored.
                byte[] bytes = reportViewer1.LocalReport.Render("Image", deviceInfo, out mimeType, out encoding, out extension, out streamids, out warnings);

                // Each page's Image is disposed once saved; its MemoryStream holds no native resource.
                System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(bytes));

                // The file name is built from the page number and the format's name, so page 2
                // saved as Png becomes report2.Png at the root of drive C.
                image.Save("c:\\report" + currentPageIndex + "." + format.ToString(), format);
                image.Dispose();

                currentPageIndex++;
            }
        }

        /// <summary>
        /// The designer wires this handler to the viewer's RenderingComplete event. It does
        /// nothing, so no work follows when rendering finishes.
        /// </summary>
        private void reportViewer1_RenderingComplete(object sender, RenderingCompleteEventArgs e)
        {

        }
    }
}
