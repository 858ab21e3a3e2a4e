/*
 * Estimates screen dimensions, brightness and projector lumens from a lux reading and the form's
 * selections. The button handler runs Calculate, which parses the inputs, fills the private fields
 * and then has SetValues write them to labels at one decimal. Any exception, such as unparsable
 * text or no combo selection, is swallowed, and the labels keep their old values.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WelnoNix.Controls.Fx {
    /// <summary>
    /// Interaction logic for FxLumensCalculator.xaml
    /// </summary>
    public partial class FxLumensCalculator : System.Windows.Controls.UserControl {
        public FxLumensCalculator() {
            InitializeComponent();
        }

        /// <summary>
        /// Calculate fills these fields and SetValues reads them. A run that throws partway can
        /// leave some fields updated but never shown.
        /// </summary>
        private double _screenSize;
        private double _screenArea;

        private double _diagonal;
        private double _height;
        private double _width;

        private double _fL;
        private double _cdm2;

        private double _lumens;
        private double _lux;

        /// <summary>
        /// Lux and screen size parse with the current culture, but the gain parses with the
        /// invariant one.
        /// </summary>
        private void Calculate() {
            _lux = Convert.ToDouble(tbLux.Text);

            _screenSize = Convert.ToDouble(tbScreenSize.Text);

            // Calculate Diagonal
            if (((ComboBoxItem)cbDimension.SelectedItem).Content.ToString() == "_diagonal") {
                // Only a dimension item that reads exactly "_diagonal" keeps the size as entered.
                // Otherwise a size of 100 becomes 108.68 or 114.6, depending on the aspect ratio.
                _diagonal = _screenSize;
            }
            else if (((ComboBoxItem)cbAspectRatio.SelectedItem).Content.ToString() == "2.35:1")
                _diagonal = _screenSize * 1.0868;
            else
                _diagonal = _screenSize * 1.146;

            // Calculate Height and Width
            if (((ComboBoxItem)cbAspectRatio.SelectedItem).Content.ToString() == "2.35:1") {
                _height = _diagonal * .3916;
                _width = _diagonal * .92;
            }
            else {
                // For example, a diagonal of 100 gives 49.091 by 87.247, and dividing their
                // product by 144 yields an area of about 29.74.
                _height = _diagonal * .49091;
                _width = _diagonal * .87247;
            }

            // Calculate Screen Area
            _screenArea = ((_height * _width) / 144);

            // Calculate fL
            _fL = (_lux / 10.76) * Convert.ToDouble(((ComboBoxItem)cbGain.SelectedItem).Content, System.Globalization.CultureInfo.InvariantCulture);

            // Calculate cd/m2
            _cdm2 = _fL / .2919;

            // Calculate Lumens
            if (((ComboBoxItem)cbUnits.SelectedItem).Content.ToString() == "inches") {
                // For example, 500 lux on an area of 29.74 gives about 1382, and the other unit
                // divides that again by 6.45.
                _lumens = (_lux * _screenArea) / 10.76;
            }
            else {
                _lumens = ((_lux * _screenArea) / 10.76) / 6.45;
            }

            SetValues();
        }

        private void SetValues() {
            lblScreenArea.Content = Math.Round(_screenArea, 1).ToString();
            lblDiagonal.Content = Math.Round(_diagonal, 1).ToString();
            lblHeight.Content = Math.Round(_height, 1).ToString();
            lblWidth.Content = Math.Round(_width, 1).ToString();
            lblfL.Content = Math.Round(_fL, 1).ToString();
            lblCdM2.Content = Math.Round(_cdm2, 1).ToString();
            lblLumens.Content = Math.Round(_lumens, 1).ToString();
        }

        private void btnCalc_Click(object sender, RoutedEventArgs e) {
            try {
                Calculate();
            }
            catch (Exception) { }
        }

    }
}
