/*
 * Shows one xyY measurement converted into Lab, Luv (with chroma, saturation and hue), RGB in the
 * given color system, and XYZ. Each value is rounded to four decimals. The window keeps its own
 * copy of the measurement and replaces it whenever the owning MeasurementControl raises mChanged,
 * then redraws every label through the same UpdateControl path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.ColorScience;

namespace WelnoNix.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for MeasurementDetailWindow.xaml
    /// </summary>
    public partial class MeasurementDetailWindow : Window
    {
        private MeasurementControl mControl;
        private xyY measurement;
        private ColorSystem colorSystem;

        public MeasurementDetailWindow(xyY _measurement, MeasurementControl control, ColorSystem cSystem)
        {
            InitializeComponent();

            measurement = _measurement;
            mControl = control;
            // Subscribes to the control for the window's lifetime so it refreshes on every
            // measurement change, and unsubscribes when it closes, so the control lets it go.
            mControl.mChanged += new MeasurementChangedEventHandler(control_mChanged);
            // The new delegate instance still matches the subscribed one, because Delegate.Remove
            // compares target and method rather than reference.
            Closed += delegate { mControl.mChanged -= new MeasurementChangedEventHandler(control_mChanged); };
            colorSystem = cSystem;


            // Must follow the colorSystem assignment, because the RGB labels convert with it.
            UpdateControl();
        }

        private void control_mChanged(object sender, MeasurementChangedEventArgs e)
        {
            // Replaces the window's copy, so the title and all labels follow the control's latest
            // value.
            measurement = e.Measurement;

            UpdateControl();
        }

        private void UpdateControl()
        {
            // The title and lblColor show the same text.
            this.Title = measurement.Color.ToString();
            lblColor.Content = measurement.Color.ToString();

            // Each label calls the conversion again instead of reusing one result, so a refresh
            // runs the Lab, Luv, RGB and XYZ conversions once per label.
            lblLabL.Content = Math.Round(measurement.GetLab().lValue, 4).ToString();
            lblLabA.Content = Math.Round(measurement.GetLab().aValue, 4).ToString();
            lblLabB.Content = Math.Round(measurement.GetLab().bValue, 4).ToString();

            lblLuvL.Content = Math.Round(measurement.GetLuv().lValue, 4).ToString();
            lblLuvU.Content = Math.Round(measurement.GetLuv().uValue, 4).ToString();
            lblLuvV.Content = Math.Round(measurement.GetLuv().vValue, 4).ToString();

            lblChroma.Content = Math.Round(measurement.GetLuv().Chroma, 4).ToString();
            lblSaturation.Content = Math.Round(measurement.GetLuv().Saturation, 4).ToString();
            lblHue.Content = Math.Round(measurement.GetLuv().Hue, 4).ToString();

            lblRgbR.Content = Math.Round(measurement.GetRGB(colorSystem).Red, 4).ToString();
            lblRgbG.Content = Math.Round(measurement.GetRGB(colorSystem).Green, 4).ToString();
            lblRgbB.Content = Math.Round(measurement.GetRGB(colorSystem).Blue, 4).ToString();

            lblXyzX.Content = Math.Round(measurement.GetXYZ().X, 4).ToString();
            lblXyzY.Content = Math.Round(measurement.GetXYZ().Y, 4).ToString();
            lblXyzZ.Content = Math.Round(measurement.GetXYZ().Z, 4).ToString();
        }
    }
}
