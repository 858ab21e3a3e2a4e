/*
 * Shows one chromaticity measurement in the panel. SetMeasurement picks the row of three labels
 * for the given color and writes the x and y coordinates and a luminance value into them. The
 * luminance comes from the xyY object's own mode-corrected accessor with the supplied Luminance,
 * so the panel does no color math itself. Values are rounded to three decimals and formatted with
 * the current culture.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WelnoNix.ColorScience;
using ColorSpace = WelnoNix.ColorScience.ColorSpace;


namespace WelnoNix.Controls.Fx {
    /// <summary>
    /// Interaction logic for FxColorMeasurementPanel.xaml
    /// </summary>
    public partial class FxColorMeasurementPanel : System.Windows.Controls.UserControl {

        public FxColorMeasurementPanel() {
            InitializeComponent();
        } 

        /// <summary>
        /// Only the given color's row changes on each call, and the other rows keep what they
        /// showed. A color outside the seven handled ones leaves every label unchanged. Rounding
        /// and then ToString drops trailing zeros, so x = 0.64049 shows as "0.64", not "0.640".
        /// </summary>
        public void SetMeasurement(ColorSpace.xyY xyy, ColorLib color, Luminance lum) {
            if (color == ColorLib.Red) {
                lblRedX.Content = Math.Round(xyy.XValue, 3).ToString();
                lblRedY.Content = Math.Round(xyy.YValue, 3).ToString();
                // Unlike x and y, this label is not a stored value but the result of
                // GetYyValueModeCorrected with lum, so the same measurement can display
                // differently under another Luminance argument.
                lblRedYY.Content = Math.Round(xyy.GetYyValueModeCorrected(lum), 3).ToString();
            }
            else if (color == ColorLib.Green) {
                lblGreenX.Content = Math.Round(xyy.XValue, 3).ToString();
                lblGreenY.Content = Math.Round(xyy.YValue, 3).ToString();
                lblGreenYY.Content = Math.Round(xyy.GetYyValueModeCorrected(lum), 3).ToString();
            }
            else if (color == ColorLib.Blue) {
                lblBlueX.Content = Math.Round(xyy.XValue, 3).ToString();
                lblBlueY.Content = Math.Round(xyy.YValue, 3).ToString();
                lblBlueYY.Content = Math.Round(xyy.GetYyValueModeCorrected(lum), 3).ToString();
            }
            else if (color == ColorLib.Yellow) {
                lblYellowX.Content = Math.Round(xyy.XValue, 3).ToString();
                lblYellowY.Content = Math.Round(xyy.YValue, 3).ToString();
                lblYellowYY.Content = Math.Round(xyy.GetYyValueModeCorrected(lum), 3).ToString();
            }
            else if (color == ColorLib.Cyan) {
                lblCyanX.Content = Math.Round(xyy.XValue, 3).ToString();
                lblCyanY.Content = Math.Round(xyy.YValue, 3).ToString();
                lblCyanYY.Content = Math.Round(xyy.GetYyValueModeCorrected(lum), 3).ToString();
            }
            else if (color == ColorLib.Magenta) {
                lblMagentaX.Content = Math.Round(xyy.XValue, 3).ToString();
                lblMagentaY.Content = Math.Round(xyy.YValue, 3).ToString();
                lblMagentaYY.Content = Math.Round(xyy.GetYyValueModeCorrected(lum), 3).ToString();
            }
            else if (color == ColorLib.White) {
                lblWhiteX.Content = Math.Round(xyy.XValue, 3).ToString();
                lblWhiteY.Content = Math.Round(xyy.YValue, 3).ToString();
                lblWhiteYY.Content = Math.Round(xyy.GetYyValueModeCorrected(lum), 3).ToString();
            }
        }
    }
}
