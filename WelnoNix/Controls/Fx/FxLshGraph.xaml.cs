/*
 * Draws one color's lightness, saturation and hue errors as signed vertical bars on a canvas, with
 * text labels for those errors and for delta E. SetColorReading maps the color argument to one of
 * six named sets of bars and labels declared in the companion XAML. It then writes rounded values
 * to the labels and places each bar around a baseline at canvas coordinate 150, at three units per
 * error point. Each call touches only the chosen color's elements, so the colors can be updated
 * independently and in any order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using WelnoNix.ColorScience;


namespace WelnoNix.Controls.Fx
{
    /// <summary>
    /// Interaction logic for FxLshGraph.xaml
    /// </summary>
    public partial class FxLshGraph : UserControl
    {
        #region Constructor
        public FxLshGraph()
        {
            // InitializeComponent loads the XAML and assigns the named element fields that
            // SetColorReading uses, so it must run before that method is called.
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        public void SetColorReading(double lightnessError,
            double saturationError,
            double hueError,
            double deltaE,
            ColorLib color)
        {
            // These fresh, unattached instances act as defaults: if the color is none of the six
            // handled below, the writes that follow land on detached elements and nothing on
            // screen changes.
            Rectangle rLightnessError = new Rectangle();
            Rectangle rSaturationError = new Rectangle();
            Rectangle rHueError = new Rectangle();
            Label lblLError = new Label();
            Label lblSError = new Label();
            Label lblHError = new Label();
            Label lbldE = new Label();

            // Each branch only rebinds the locals to that color's named elements, and the shared
            // code below then updates whichever set was chosen.
            if (color == ColorLib.Red)
            {
                rLightnessError = rRedLightness;
                rSaturationError = rRedSaturation;
                rHueError = rRedHue;
                lblLError = lblRedLightness;
                lblSError = lblRedSaturation;
                lblHError = lblRedHue;
                lbldE = lbldERed;
            }
            else if (color == ColorLib.Green)
            {
                rLightnessError = rGreenLightness;
                rSaturationError = rGreenSaturation;
                rHueError = rGreenHue;
                lblLError = lblGreenLightness;
                lblSError = lblGreenSaturation;
                lblHError = lblGreenHue;
                lbldE = lbldEGreen;
            }
            else if (color == ColorLib.Blue)
            {
                rLightnessError = rBlueLightness;
                rSaturationError = rBlueSaturation;
                rHueError = rBlueHue;
                lblLError = lblBlueLightness;
                lblSError = lblBlueSaturation;
                lblHError = lblBlueHue;
                lbldE = lbldEBlue;
            }
            else if (color == ColorLib.Yellow)
            {
                rLightnessError = rYellowLightness;
                rSaturationError = rYellowSaturation;
                rHueError = rYellowHue;
                lblLError = lblYellowLightness;
                lblSError = lblYellowSaturation;
                lblHError = lblYellowHue;
                lbldE = lbldEYellow;
            }
            else if (color == ColorLib.Cyan)
            {
                rLightnessError = rCyanLightness;
                rSaturationError = rCyanSaturation;
                rHueError = rCyanHue;
                lblLError = lblCyanLightness;
                lblSError = lblCyanSaturation;
                lblHError = lblCyanHue;
                lbldE = lbldECyan;
            }
            else if (color == ColorLib.Magenta)
            {
                rLightnessError = rMagentaLightness;
                rSaturationError = rMagentaSaturation;
                rHueError = rMagentaHue;
                lblLError = lblMagentaLightness;
                lblSError = lblMagentaSaturation;
                lblHError = lblMagentaHue;
                lbldE = lbldEMagenta;
            }

            // Update the labels
            lblLError.Content = Math.Round(lightnessError, 1).ToString() + "%";
            lblSError.Content = Math.Round(saturationError, 1).ToString() + "%";
            lblHError.Content = Math.Round(hueError, 1).ToString() + "%";
            // Delta E is assigned as a number rounded to three decimals, with no percent sign and
            // no bar, while the other labels show one decimal in the current culture's number
            // format.
            lbldE.Content = Math.Round(deltaE, 3);

            
            // Set the L Error
            if (lightnessError == 0)
            {
                // A zero error collapses the bar to no height.
                Canvas.SetBottom(rLightnessError, 150);
                rLightnessError.Height = 0;
            }
            else if (lightnessError > 0)
            {
                Canvas.SetBottom(rLightnessError, 150);
                // Canvas uses Top over Bottom when both are set, so Top and Height place the bar.
                // For example, an error of 12.37 gives (int)37.11 = 37, so the bar spans 113 to
                // 150 and grows upward.
                Canvas.SetTop(rLightnessError, 150 - (int)(lightnessError * 3));
                rLightnessError.Height = (int)(lightnessError * 3);
            }
            else if (lightnessError < 0)
            {
                // Negative errors hang below the baseline. For example, -5.5 gives (int)-16.5 =
                // -16 in the Bottom value, while Height uses (int)16.5 = 16, so the bar spans 150
                // to 166.
                Canvas.SetTop(rLightnessError, 150);
                Canvas.SetBottom(rLightnessError, 150 + (int)(lightnessError * 3));
                rLightnessError.Height = (int)(lightnessError * -3);
            }


            // Set the S Error
            if (saturationError == 0)
            {
                // A NaN error matches none of the three comparisons, so its bar keeps its previous
                // geometry.
                Canvas.SetBottom(rSaturationError, 150);
                rSaturationError.Height = 0;
            }
            else if (saturationError > 0)
            {
                // Saturation and hue use the same baseline and scale as lightness, so a color's
                // three bars can be compared directly.
                Canvas.SetBottom(rSaturationError, 150);
                Canvas.SetTop(rSaturationError, 150 - (int)(saturationError * 3));
                rSaturationError.Height = (int)(saturationError * 3);
            }
            else if (saturationError < 0)
            {
                Canvas.SetTop(rSaturationError, 150);
                Canvas.SetBottom(rSaturationError, 150 + (int)(saturationError * 3));
                rSaturationError.Height = (int)(saturationError * -3);
            }

            // Set the H Error
            if (hueError == 0)
            {
                Canvas.SetBottom(rHueError, 150);
                rHueError.Height = 0;
            }
            else if (hueError > 0)
            {
                Canvas.SetBottom(rHueError, 150);
                Canvas.SetTop(rHueError, 150 - (int)(hueError * 3));
                rHueError.Height = (int)(hueError * 3);
            }
            else if (hueError < 0)
            {
                Canvas.SetTop(rHueError, 150);
                Canvas.SetBottom(rHueError, 150 + (int)(hueError * 3));
                rHueError.Height = (int)(hueError * -3);
            }
        }
        #endregion
    }
}
