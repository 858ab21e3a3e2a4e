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
        double initialError;

        public FxColorDecoder()
        {
            InitializeComponent();
            initialError = 0.0;
            SetColorReading(initialError, ColorLib.RED);
            SetColorReading(initialError, ColorLib.GREEN);
            SetColorReading(initialError, ColorLib.BLUE);
            SetColorReading(initialError, ColorLib.YELLOW);
            SetColorReading(initialError, ColorLib.CYAN);
            SetColorReading(initialError, ColorLib.MAGENTA);
        }

        /// <summary>
        /// Draws one bar at 3 px per percent around the zero line at y=150, which matches the
        /// ±5…±40 gridlines, e.g. +10 gives top 120 and height 30. Fractions are truncated, so 2.9
        /// gives 8 px. An unknown colour leaves the new placeholder shapes untouched.
        /// </summary>
        public void SetColorReading(double error, ColorLib color)
        {
            Rectangle rect = new Rectangle();
            Label lblRate = new Label();

            if (color == ColorLib.RED) { rect = rRed; lblRate = lblRed; }
            else if (color == ColorLib.GREEN) { rect = rGreen; lblRate = lblGreen; }
            else if (color == ColorLib.BLUE) { rect = rBlue; lblRate = lblBlue; }
            else if (color == ColorLib.YELLOW) { rect = rYellow; lblRate = lblYellow; }
            else if (color == ColorLib.CYAN) { rect = rCyan; lblRate = lblCyan; }
            else if (color == ColorLib.MAGENTA) { rect = rMagenta; lblRate = lblMagenta; }

            // The label keeps one decimal, e.g. -3.14 shows "-3.1%".
            lblRate.Content = Math.Round(error, 1) + "%";

            if (error == 0)
            {
                Canvas.SetBottom(rect, 150);                
                rect.Height = 0;
            }
            else if (error > 0)
            {                    
                Canvas.SetBottom(rect, 150);
                Canvas.SetTop(rect, 150-(int)(error * 3));
                rect.Height = (int)(error * 3);                    
            }
            else if (error < 0)
            {                    
                // Negative bars hang down from the zero line, e.g. -5 gives height 15 and reaches
                // y=165.
                Canvas.SetTop(rect, 150);
                Canvas.SetBottom(rect, 150+(int)(error * 3));
                rect.Height = (int)(error * -3);
            }
        }

        public void SetColorReading(ColorValuePair rgb)
        {
            SetColorReading(rgb.red, ColorLib.RED);
            SetColorReading(rgb.green, ColorLib.GREEN);
            SetColorReading(rgb.blue, ColorLib.BLUE);
            SetColorReading(rgb.yellow, ColorLib.YELLOW);
            SetColorReading(rgb.cyan, ColorLib.CYAN);
            SetColorReading(rgb.magenta, ColorLib.MAGENTA);
        }
    }
}
