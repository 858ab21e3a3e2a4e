using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Controls.Fx;
using WelnoNix.Session;
using WelnoNix.Settings;

namespace WelnoNix.Controls.Calibration
{
    /// <summary>
    /// Hosts the WPF AdvCmMeasurementControl: Measure reads the selected patch's colour, stores
    /// the reading, relative to the white patch's reading, in the patch and moves on to the next
    /// patch. Selecting a patch raises colorChanged with the patch's colour.
    /// </summary>
    public class AdvancedColorManagementControl : BaseControl
    {
        private ElementHost elementHost1;
        private Button btnMeasure;
        private xyY whiteReading;

        public AdvancedColorManagementControl(ref ApplicationSettings appSettings, ref CalibrationSession appSession)
            : base(ref appSettings, ref appSession)
        {
            AdvCmMeasurementControl measurements = new AdvCmMeasurementControl();
            measurements.selectedControlChanged += (sender, e) => OnColorChanged(e);
            elementHost1 = new ElementHost { Dock = DockStyle.Fill, Child = measurements };
            btnMeasure = new Button { Dock = DockStyle.Bottom, Text = "Measure" };
            btnMeasure.Click += btnMeasure_Click;
            Controls.Add(elementHost1);
            Controls.Add(btnMeasure);
        }

        private void btnMeasure_Click(object sender, EventArgs e)
        {
            AdvCmMeasurementControl measurements = (AdvCmMeasurementControl)elementHost1.Child;
            xyY reading = Measure(measurements.SelectedColor);
            if (measurements.SelectedColor == ColorLib.White)
                whiteReading = reading;
            reading.White = whiteReading;
            measurements.SetMeasurement(reading);
            measurements.Advance();
        }
    }
}
