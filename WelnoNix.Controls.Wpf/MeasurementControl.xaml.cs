/*
 * Shows one xyY measurement as a selectable WPF panel. Setting Measurement writes the rounded
 * values into labels and raises mChanged. Setting Selected to true highlights the panel and raises
 * cSelected with the banner's color. Mouse hover shades the panel only while it is unselected.
 * Clicking the details element opens a MeasurementDetailWindow, which subscribes to mChanged, so
 * each later Measurement set also refreshes that window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using System.Windows.Media;
using System.Windows;

namespace WelnoNix.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for MeasurementControl.xaml
    /// </summary>
    public partial class MeasurementControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Read by the hover handlers so that hovering never overwrites the selection highlight.
        /// </summary>
        private bool selected = false;
        
        /// <summary>
        /// Starts at (0, 0, 0) so that the details window and the getter have a value before any
        /// measurement is set.
        /// </summary>
        private WelnoNix.ColorScience.ColorSpace.xyY measurement = new xyY(0, 0, 0);

        /// <summary>
        /// Handler chains behind the custom event accessors; each is null while nothing is
        /// subscribed, which the On methods check before invoking.
        /// </summary>
        private MeasurementChangedEventHandler measurementChanged;
        private ControlSelectedEventHandler controlSelected;

        private MeasurementControl next;
        private ColorLib color;
        private Object tag;

        /// <summary>
        /// Event properties
        /// </summary>
        public event MeasurementChangedEventHandler mChanged
        {
            add
            {
                // Delegate.Combine appends the handler, so adding the same handler twice makes it
                // run twice per raise.
                measurementChanged = (MeasurementChangedEventHandler)Delegate.Combine(measurementChanged, value);
            }
            remove
            {
                // Delegate.Remove drops the last matching entry, leaves the chain unchanged if the
                // handler is absent, and yields null once the chain is empty.
                measurementChanged = (MeasurementChangedEventHandler)Delegate.Remove(measurementChanged, value);
            }
        }

        public event ControlSelectedEventHandler cSelected
        {
            add
            {
                controlSelected = (ControlSelectedEventHandler)Delegate.Combine(controlSelected, value);
            }
            remove
            {
                controlSelected = (ControlSelectedEventHandler)Delegate.Remove(controlSelected, value);
            }
        }

        /// <summary>
        /// Properties
        /// </summary>

        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        public MeasurementControl()
        {
            InitializeComponent();
        }

        public ColorLib Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        public MeasurementControl Next
        {
            get
            {
                return next;
            }
            set
            {
                next = value;
            }
        }

        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                // The event fires before the field is updated, so a handler that reads Selected
                // during the raise still sees the old value.
                if(value)
                {
                    this.Background = new SolidColorBrush(Colors.LightBlue);
                    // MeasurementColor casts BannerColor to SolidColorBrush, so selecting requires
                    // the banner background to be a solid brush; any other brush type, or null,
                    // throws here.
                    this.OnSelected(new ColorChangedEventArgs(MeasurementColor.R, MeasurementColor.G, MeasurementColor.B));
                }
                else
                {
                    // Clearing to null also drops any hover shade, even when the pointer is still
                    // over the control.
                    this.Background = null;
                }

                selected = value;
            }
        }

        public String BannerText
        {
            get
            {
                return lblHeader.Content.ToString();
            }
            set
            {
                lblHeader.Content = value;
            }
        }

        public Brush BannerColor
        {
            get
            {
                return lblHeader.Background;
            }
            set
            {
                lblHeader.Background = value;
            }
        }

        public System.Windows.Media.Color MeasurementColor
        {
            get
            {
                return ((SolidColorBrush)BannerColor).Color;
            }
        }

        public xyY Measurement
        {
            get
            {
                return measurement;
            }
            set
            {
                measurement = value;

                // Only the displayed text is rounded. For example, 0.312713 shows as 0.3127, while
                // the stored field keeps full precision.
                lblX.Content = Math.Round(measurement.XValue, 4);
                lblY.Content = Math.Round(measurement.YValue, 4);
                lblYy.Content = Math.Round(measurement.YyValue, 4);

                // Raised on every set, even when the new value equals the old one, so subscribers
                // such as an open details window always recompute.
                this.OnMeasurementChanged(new MeasurementChangedEventArgs(measurement));
            }
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void UserControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Skipped while selected, so the LightBlue selection background stays in place.
            if(!selected)
                this.Background = new SolidColorBrush(Colors.LightGray);
        }

        private void UserControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!selected)
            {
                this.Background = null;
            }
        }

        private void cmDetails_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DisplayDetailWindow();
        }

        /// <summary>
        /// Each click opens another modeless window, always converting with Rec709. Passing this
        /// lets the window follow later measurement changes.
        /// </summary>
        private void DisplayDetailWindow()
        {
            MeasurementDetailWindow frm = new MeasurementDetailWindow(measurement, this, ColorSystem.Rec709);
            frm.Show();
        }

        /// <summary>
        /// Uses this control as the sender for every subscriber.
        /// </summary>
        public void OnMeasurementChanged(MeasurementChangedEventArgs e)
        {
            if (measurementChanged != null)
                measurementChanged(this, e);
        }

        public void OnSelected(ColorChangedEventArgs e)
        {
            if (controlSelected != null)
                controlSelected(this, e);
        }
    }

    /// <summary>
    /// Carries the new xyY to mChanged handlers. A handler can replace Measurement, but the control
    /// never reads it back.
    /// </summary>
    public class MeasurementChangedEventArgs
    {
        private WelnoNix.ColorScience.ColorSpace.xyY measurement;

        public xyY Measurement
        {
            get
            {
                return measurement;
            }
            set
            {
                measurement = value;
            }
        }

        public MeasurementChangedEventArgs(xyY _measurement)
        {
            measurement = _measurement;
        }
    }


    public delegate void MeasurementChangedEventHandler(object sender, MeasurementChangedEventArgs e);
    public delegate void ControlSelectedEventHandler(object sender, ColorChangedEventArgs e);
}
