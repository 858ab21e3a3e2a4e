/*
 * Shows six signed error readings, one per color channel, as bars on a canvas, each with a rounded
 * percentage label. The constructor sets every channel to zero. The per-channel overload picks
 * that channel's rectangle and label and then sizes the bar. The ColorValuePair overload passes
 * each of its six fields to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

using WelnoNix.ColorScience;
using WelnoNix.ColorScience.Collections;

namespace WelnoNix.Controls.Fx
{
    /// <summary>
    /// Interaction logic for FxColorDecoder.xaml
    /// </summary>
    public partial class FxColorDecoder : System.Windows.Controls.UserControl
    {
        public FxColorDecoder()
        {
            InitializeComponent();
            SetColorReading(0, ColorLib.Red);
            SetColorReading(0, ColorLib.Green);
            SetColorReading(0, ColorLib.Blue);
            SetColorReading(0, ColorLib.Yellow);
            SetColorReading(0, ColorLib.Cyan);
            SetColorReading(0, ColorLib.Magenta);
        }

        public void SetColorReading(double error, ColorLib color)
        {
            // These new controls are placeholders. A color other than the six listed leaves them
            // selected, so the update goes to controls that are not in the visual tree.
            Rectangle rect = new Rectangle();
            Label lblRate = new Label();

            if (color == ColorLib.Red) { rect = rRed; lblRate = lblRed; }
            else if (color == ColorLib.Green) { rect = rGreen; lblRate = lblGreen; }
            else if (color == ColorLib.Blue) { rect = rBlue; lblRate = lblBlue; }
            else if (color == ColorLib.Yellow) { rect = rYellow; lblRate = lblYellow; }
            else if (color == ColorLib.Cyan) { rect = rCyan; lblRate = lblCyan; }
            else if (color == ColorLib.Magenta) { rect = rMagenta; lblRate = lblMagenta; }

            // Rounds to one decimal, so 2.46 shows as "2.5%".
            lblRate.Content = Math.Round(error, 1) + "%";

            if (error == 0)
            {
                // At zero the bar collapses to height 0 on the baseline at 150, and any Top set by
                // an earlier reading stays as it was.
                Canvas.SetBottom(rect, 150);                
                rect.Height = 0;
            }
            else if (error > 0)
            {                    
                Canvas.SetBottom(rect, 150);
                // The bar grows 3 units per percent upward from the baseline, truncated to an int.
                // An error of 10 gives height 30 and top 120, and 2.7 gives 8.1, truncated to 8.
                Canvas.SetTop(rect, 150-(int)(error * 3));
                rect.Height = (int)(error * 3);                    
            }
            else if (error < 0)
            {                    
                // A negative error hangs the bar below the baseline. An error of -10 gives top 150
                // and height 30, because the -3 factor makes the height positive.
                Canvas.SetTop(rect, 150);
                Canvas.SetBottom(rect, 150+(int)(error * 3));
                rect.Height = (int)(error * -3);
            }
        }

        public void SetColorReading(ColorValuePair rgb)
        {
            SetColorReading(rgb.red, ColorLib.Red);
            SetColorReading(rgb.green, ColorLib.Green);
            SetColorReading(rgb.blue, ColorLib.Blue);
            SetColorReading(rgb.yellow, ColorLib.Yellow);
            SetColorReading(rgb.cyan, ColorLib.Cyan);
            SetColorReading(rgb.magenta, ColorLib.Magenta);
        }
    }
}
