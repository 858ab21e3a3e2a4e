/*
 * Shows a measured xyY reading as three labels: x and y rounded to three decimals, and the
 * luminance Y taken from the xyY object corrected for the given Luminance mode, then rounded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.ColorScience;


namespace WelnoNix.Controls.Fx
{
    /// <summary>
    /// Interaction logic for FxRawXyY.xaml
    /// </summary>
    public partial class FxRawXyY : UserControl
    {
        #region Constructor
        public FxRawXyY()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        public void UpdateXyY(xyY mXyY, Luminance lum)
        {
            lblX.Content = Math.Round(mXyY.XValue, 3);
            lblY.Content = Math.Round(mXyY.YValue, 3);
            lblYy.Content = Math.Round(mXyY.GetYyValueModeCorrected(lum), 3);
        }
        #endregion
    }
}
