/*
 * Displays gamma measurements for a set of brightness steps. For each Gamma in a collection it
 * writes the luminance, measured gamma and target luminance into the labels of the row whose
 * brightness matches exactly. It keeps the collection and the luminance mode, so that picking a
 * new target gamma in the combo box can write it to every entry and redraw the labels. Until
 * SetMeasurement is called, the panel works on the empty collection made by the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using WelnoNix.ColorScience.Collections;
using WelnoNix.ColorScience.Calculations;
using WelnoNix.ColorScience;

namespace WelnoNix.Controls.Fx
{
    /// <summary>
    /// Interaction logic for FxGammaMeasurementPanel.xaml
    /// </summary>
    public partial class FxGammaMeasurementPanel : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shared with cbGamma_SelectionChanged, which rewrites TargetGamma on these same objects
        /// before redrawing.
        /// </summary>
        GammaCollection gammas;
        Luminance luminance;

        public FxGammaMeasurementPanel()
        {
            InitializeComponent();
            // Created before SelectedIndex is set because setting the index may raise
            // SelectionChanged, and that handler iterates this collection.
            gammas = new GammaCollection();
            cbGamma.SelectedIndex = 1;
            luminance = Luminance.ABSOLUTE;
        }

        /// <summary>
        /// The ref parameter is never reassigned. The stored field refers to the caller's Gamma
        /// objects, so later target-gamma changes reach them too.
        /// </summary>
        public void SetMeasurement(ref GammaCollection _gammas, Luminance lum)
        {
            luminance = lum;
            
            gammas = _gammas;

            // Rows are matched by exact double equality, so a Brightness such as 0.949999 matches
            // no row and its labels keep their previous text. A brightness of 1.0 fills only the
            // luminance label, since that row has no gamma or target.
            foreach (Gamma g in gammas)
            {
                if (g.Brightness == 1.0)
                {
                    // All values are rounded to two decimals. Luminance and target are corrected
                    // for the mode passed in, while measured gamma is shown unchanged.
                    lblY100.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.95)
                {
                    lblY95.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG95.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy95.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.90)
                {
                    lblY90.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG90.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy90.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.80)
                {
                    lblY80.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG80.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy80.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.70)
                {
                    lblY70.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG70.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy70.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.60)
                {
                    lblY60.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG60.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy60.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.50)
                {
                    lblY50.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG50.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy50.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.40)
                {
                    lblY40.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG40.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy40.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.30)
                {
                    lblY30.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG30.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy30.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.20)
                {
                    lblY20.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG20.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy20.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.15)
                {
                    lblY15.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG15.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy15.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.10)
                {
                    lblY10.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG10.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy10.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
                else if (g.Brightness == 0.05)
                {
                    lblY5.Content = Math.Round(g.GetLuminanceModeCorrected(lum), 2).ToString();
                    lblG5.Content = Math.Round(g.MeasuredGamma, 2).ToString();
                    lblTy5.Content = Math.Round(g.GetTargetYModeCorrected(lum), 2).ToString();
                }
            }
        }        

        public double GetSelectedGamma()
        {
            // Assumes the selected item is a ComboBoxItem whose Content is numeric text.
            // InvariantCulture makes "2.2" parse as 2.2 whatever the system locale, and a null
            // selection or non-numeric content throws.
            return System.Convert.ToDouble(((ComboBoxItem)(cbGamma.SelectedItem)).Content, System.Globalization.CultureInfo.InvariantCulture);
        }

        private void cbGamma_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Applies the chosen target to every entry and then reruns SetMeasurement with the
            // stored mode, so the target luminance labels reflect the new gamma. Passing the field
            // by ref gives back the same collection, so only the labels change.
            double tmpTargetGamma = GetSelectedGamma();
            foreach (Gamma g in gammas)
            {
                g.TargetGamma = tmpTargetGamma;
            }
            SetMeasurement(ref gammas, luminance);
        }

    }
}
