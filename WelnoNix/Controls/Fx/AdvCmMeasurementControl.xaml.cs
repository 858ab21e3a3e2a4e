/*
 * Shows a fixed set of 43 measurement patches (white, plus seven for each of red, green, blue,
 * yellow, cyan and magenta) and steps the user through them one at a time. When the control loads,
 * each patch gets a banner brush, a base colour, a group tag and a Next link, which chains all of
 * them from white to the last magenta saturation patch, and then white is selected. A mouse click
 * or a call to Advance moves the selection. SetMeasurement writes a reading into the selected
 * patch, and MeasurementCollection gathers every reading with its tag. When a patch raises
 * cSelected, its colour goes into SelectedColor and the event is passed on through
 * selectedControlChanged.
 */
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.Collections;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Controls.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WelnoNix.Controls.Fx {
    /// <summary>
    /// Interaction logic for AdvCmMeasurementControl.xaml
    /// </summary>
    public partial class AdvCmMeasurementControl : System.Windows.Controls.UserControl {
        #region Member Data

        /// <summary>
        /// Raised only by OnSelectedControlChanged, which passes this control as the sender.
        /// Listeners therefore get the container, not the patch that fired; the patch's colour is
        /// read from SelectedColor.
        /// </summary>
        public event ControlSelectedEventHandler selectedControlChanged;

        /// <summary>
        /// Backing field for SelectedColor. Besides the public setter, only
        /// measurementControlSelected writes it.
        /// </summary>
        private ColorLib selectedColor;

        #endregion Member Data

        /// <summary>
        /// InitializeComponent creates the XAML-declared elements, such as grid1 and the mc patch
        /// fields. Their colours, tags, links and event handlers are not set until
        /// UserControl_Loaded runs.
        /// </summary>
        public AdvCmMeasurementControl() {
            this.InitializeComponent();
        }

        #region Public Properties

        /// <summary>
        /// This holds the base colour of the last patch reported through a patch's cSelected event.
        /// It stays Red, the enum's first value, until the first such report arrives.
        /// </summary>
        public ColorLib SelectedColor {
            get { return this.selectedColor; }
            set {
                // The setter stores the value and raises nothing. Assigning it from outside does
                // not change which patch is selected or notify selectedControlChanged.
                this.selectedColor = value;
            }
        }

        /// <summary>
        /// Returns a collection of XYY values for all measurements in the CmMeasurementControl
        /// </summary>
        public XyyCollection MeasurementCollection {
            get {
                // A new collection is built on every read, so the caller gets a snapshot of the
                // patches' current readings.
                XyyCollection cmColl = new XyyCollection();
                // Readings come out in the order of grid1.Children, not the order of the Next
                // chain. Grid children of other types are skipped, and an empty grid yields an
                // empty collection.
                foreach (object o in grid1.Children) {
                    // The exact type test matches only MeasurementControl itself, so a subclass
                    // placed in the grid would be left out.
                    if (o.GetType() == typeof(MeasurementControl)) {
                        MeasurementControl mc = (MeasurementControl)o;
                        xyY measurement = mc.Measurement;
                        // The patch's Tag ("All" for white and the full primaries, "Standard" for
                        // the 75/50/25 levels, "Saturation" for the Sat patches) is copied onto
                        // the reading, so consumers can group the results without knowing which
                        // patch each came from.
                        measurement.Tag = mc.Tag;
                        cmColl.Add(measurement);
                    }
                }
                return cmColl;
            }
        }

        /// <summary>
        /// Set a measurement in the control  based on the selected control
        /// </summary>
        public void SetMeasurement(xyY measurement) {
            // Every selected MeasurementControl in grid1 receives the reading. If none is
            // selected, the call does nothing. Normally at most one is selected, because the click
            // handler and Advance each leave a single patch selected.
            foreach (object o in grid1.Children) {
                if (o.GetType() == typeof(MeasurementControl)) {
                    if (((MeasurementControl)o).Selected) {
                        ((MeasurementControl)o).Measurement = measurement;
                    }
                }
            }
        }

        #endregion Public Properties

        #region Functions

        /// <summary>
        /// Public, so code outside can also raise selectedControlChanged. The null check avoids
        /// invoking an event that has no subscribers.
        /// </summary>
        public void OnSelectedControlChanged(ColorChangedEventArgs e) {
            if (selectedControlChanged != null) {
                this.selectedControlChanged(this, e);
            }
        }

        /// <summary>
        /// Sets the current control to the next selected on in the order.
        /// </summary>
        /// <returns>Returns whether or not there were any more measurements remaining</returns>
        public bool Advance() {
            // The first selected patch in grid1 order is the one advanced from. Patches with no
            // Next link cannot be advanced past.
            foreach (object o in this.grid1.Children) {
                if (o.GetType() == typeof(MeasurementControl)) {
                    MeasurementControl mc = (MeasurementControl)o;
                    // The current patch is deselected before its successor is selected, so two
                    // patches are never left selected by this method.
                    if (mc.Selected) {
                        mc.Selected = false;
                        // Next was linked in UserControl_Loaded. The last magenta saturation patch
                        // has a null Next, which ends the chain.
                        if (mc.Next != null)//Check to make sure we are not at the end of the list.
                        {
                            mc.Next.Selected = true;
                            // Returning here matters. If the successor came later in
                            // grid1.Children, continuing the loop would find it selected and
                            // advance again, skipping patches.
                            return true;
                        } else {
                            // At the end of the chain, the last patch has already been deselected
                            // above, so after this false no patch is selected.
                            return false;
                        }
                    }
                }
            }
            // Also reached when no patch is selected at all, for example before Loaded has run or
            // after the chain was finished.
            return false;
        }

        /// <summary>
        /// Handles a left click on a patch by making it the only selected one. The sender is cast
        /// to MeasurementControl, so this handler only suits patch sources.
        /// </summary>
        private void measurementControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            foreach (object o in this.grid1.Children) {
                if (o.GetType() == typeof(MeasurementControl)) {
                    // Patches are matched by Name, not by reference. Each patch whose Name equals
                    // the clicked one's keeps or gains selection, and every other patch is
                    // deselected.
                    if (((MeasurementControl)o).Name == ((MeasurementControl)sender).Name) {
                        ((MeasurementControl)sender).Selected = true;
                    } else {
                        ((MeasurementControl)o).Selected = false;
                    }
                }
            }
        }

        #endregion Functions

        #region Events

        /// <summary>
        /// Sets up every patch once the control is in the visual tree. The patch objects from
        /// InitializeComponent exist by then. Each patch gets the same cSelected handler, a banner
        /// brush, a Next link, a base colour and a group tag.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            //White
            this.mcWhite.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            // Banner brushes only tint the patch display. The value compared or measured against
            // is the ColorLib set on Color.
            this.mcWhite.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
            // Next links define the order that Advance walks: white, then each colour's full
            // patch, its 75/50/25 levels and its three Sat patches, then the next colour.
            this.mcWhite.Next = this.mcRed;
            this.mcWhite.Color = ColorLib.White;
            this.mcWhite.Tag = "All";
            //Red
            this.mcRed.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcRed.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
            // The level banners scale the full channel value of 255. The 75 patch uses 191 (255 ×
            // 0.75 = 191.25), the 50 patch uses 128 (127.5 rounded up), and the 25 patch uses 64
            // (63.75).
            this.mcRed.Next = this.mcRed75;
            this.mcRed.Color = ColorLib.Red;
            this.mcRed.Tag = "All";
            this.mcRed75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcRed75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(191, 0, 0));
            this.mcRed75.Next = this.mcRed50;
            this.mcRed75.Color = ColorLib.Red;
            // Level patches are tagged "Standard", while the full primaries and white carry "All".
            // MeasurementCollection copies these tags onto the readings.
            this.mcRed75.Tag = "Standard";
            this.mcRed50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcRed50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(128, 0, 0));
            this.mcRed50.Next = this.mcRed25;
            this.mcRed50.Color = ColorLib.Red;
            this.mcRed50.Tag = "Standard";
            this.mcRed25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcRed25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(64, 0, 0));
            this.mcRed25.Next = this.mcRedSat75;
            this.mcRed25.Color = ColorLib.Red;
            this.mcRed25.Tag = "Standard";
            this.mcRedSat75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            // The Sat banners are fixed tints written out literally. No formula relates them to
            // the level values above.
            this.mcRedSat75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(231, 68, 68));
            this.mcRedSat75.Next = this.mcRedSat50;
            // All seven red patches share ColorLib.Red, so SelectedColor reports only the base
            // colour, never the level or saturation step.
            this.mcRedSat75.Color = ColorLib.Red;
            this.mcRedSat75.Tag = "Saturation";
            this.mcRedSat50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcRedSat50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 93, 93));
            this.mcRedSat50.Next = this.mcRedSat25;
            this.mcRedSat50.Color = ColorLib.Red;
            this.mcRedSat50.Tag = "Saturation";
            this.mcRedSat25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcRedSat25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(171, 111, 111));
            // The last red patch links to full green, so the chain runs on into the next colour
            // group without a break.
            this.mcRedSat25.Next = this.mcGreen;
            this.mcRedSat25.Color = ColorLib.Red;
            this.mcRedSat25.Tag = "Saturation";
            //Green
            this.mcGreen.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcGreen.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 255, 0));
            this.mcGreen.Next = this.mcGreen75;
            this.mcGreen.Color = ColorLib.Green;
            this.mcGreen.Tag = "All";
            this.mcGreen75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcGreen75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 191, 0));
            this.mcGreen75.Next = this.mcGreen50;
            this.mcGreen75.Color = ColorLib.Green;
            this.mcGreen75.Tag = "Standard";
            this.mcGreen50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcGreen50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 128, 0));
            this.mcGreen50.Next = this.mcGreen25;
            this.mcGreen50.Color = ColorLib.Green;
            this.mcGreen50.Tag = "Standard";
            this.mcGreen25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcGreen25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 64, 0));
            this.mcGreen25.Next = this.mcGreenSat75;
            this.mcGreen25.Color = ColorLib.Green;
            this.mcGreen25.Tag = "Standard";
            this.mcGreenSat75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcGreenSat75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(95, 250, 95));
            this.mcGreenSat75.Next = this.mcGreenSat50;
            this.mcGreenSat75.Color = ColorLib.Green;
            this.mcGreenSat75.Tag = "Saturation";
            this.mcGreenSat50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcGreenSat50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(137, 243, 137));
            this.mcGreenSat50.Next = this.mcGreenSat25;
            this.mcGreenSat50.Color = ColorLib.Green;
            this.mcGreenSat50.Tag = "Saturation";
            this.mcGreenSat25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcGreenSat25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(177, 234, 171));
            // Each colour group's last Sat patch points to the next group's full patch. Reordering
            // groups means relinking these edges.
            this.mcGreenSat25.Next = this.mcBlue;
            this.mcGreenSat25.Color = ColorLib.Green;
            this.mcGreenSat25.Tag = "Saturation";
            //Blue
            this.mcBlue.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcBlue.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 255));
            this.mcBlue.Next = this.mcBlue75;
            this.mcBlue.Color = ColorLib.Blue;
            this.mcBlue.Tag = "All";
            this.mcBlue75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcBlue75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 191));
            this.mcBlue75.Next = this.mcBlue50;
            this.mcBlue75.Color = ColorLib.Blue;
            this.mcBlue75.Tag = "Standard";
            this.mcBlue50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcBlue50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 128));
            this.mcBlue50.Next = this.mcBlue25;
            this.mcBlue50.Color = ColorLib.Blue;
            this.mcBlue50.Tag = "Standard";
            this.mcBlue25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcBlue25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 64));
            this.mcBlue25.Next = this.mcBlueSat75;
            this.mcBlue25.Color = ColorLib.Blue;
            this.mcBlue25.Tag = "Standard";
            this.mcBlueSat75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcBlueSat75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(64, 64, 169));
            this.mcBlueSat75.Next = this.mcBlueSat50;
            this.mcBlueSat75.Color = ColorLib.Blue;
            this.mcBlueSat75.Tag = "Saturation";
            this.mcBlueSat50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcBlueSat50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(72, 72, 128));
            this.mcBlueSat50.Next = this.mcBlueSat25;
            this.mcBlueSat50.Color = ColorLib.Blue;
            this.mcBlueSat50.Tag = "Saturation";
            this.mcBlueSat25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcBlueSat25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(76, 76, 100));
            // Blue hands over to yellow here. The secondaries follow the primaries in the chain.
            this.mcBlueSat25.Next = this.mcYellow;
            this.mcBlueSat25.Color = ColorLib.Blue;
            this.mcBlueSat25.Tag = "Saturation";
            //Yellow
            this.mcYellow.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcYellow.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 0));
            this.mcYellow.Next = this.mcYellow75;
            this.mcYellow.Color = ColorLib.Yellow;
            this.mcYellow.Tag = "All";
            this.mcYellow75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcYellow75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(191, 191, 0));
            this.mcYellow75.Next = this.mcYellow50;
            this.mcYellow75.Color = ColorLib.Yellow;
            this.mcYellow75.Tag = "Standard";
            this.mcYellow50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcYellow50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(128, 128, 0));
            this.mcYellow50.Next = this.mcYellow25;
            this.mcYellow50.Color = ColorLib.Yellow;
            this.mcYellow50.Tag = "Standard";
            this.mcYellow25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcYellow25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(64, 64, 0));
            this.mcYellow25.Next = this.mcYellowSat75;
            this.mcYellow25.Color = ColorLib.Yellow;
            this.mcYellow25.Tag = "Standard";
            this.mcYellowSat75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcYellowSat75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(254, 254, 113));
            this.mcYellowSat75.Next = this.mcYellowSat50;
            this.mcYellowSat75.Color = ColorLib.Yellow;
            this.mcYellowSat75.Tag = "Saturation";
            this.mcYellowSat50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcYellowSat50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(252, 252, 162));
            this.mcYellowSat50.Next = this.mcYellowSat25;
            this.mcYellowSat50.Color = ColorLib.Yellow;
            this.mcYellowSat50.Tag = "Saturation";
            this.mcYellowSat25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcYellowSat25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(249, 249, 205));
            // Yellow's last saturation patch continues the chain into cyan.
            this.mcYellowSat25.Next = this.mcCyan;
            this.mcYellowSat25.Color = ColorLib.Yellow;
            this.mcYellowSat25.Tag = "Saturation";
            //Cyan
            this.mcCyan.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcCyan.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 255, 255));
            this.mcCyan.Next = this.mcCyan75;
            this.mcCyan.Color = ColorLib.Cyan;
            this.mcCyan.Tag = "All";
            this.mcCyan75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcCyan75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 191, 191));
            this.mcCyan75.Next = this.mcCyan50;
            this.mcCyan75.Color = ColorLib.Cyan;
            this.mcCyan75.Tag = "Standard";
            this.mcCyan50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcCyan50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 128, 128));
            this.mcCyan50.Next = this.mcCyan25;
            this.mcCyan50.Color = ColorLib.Cyan;
            this.mcCyan50.Tag = "Standard";
            this.mcCyan25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcCyan25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 64, 64));
            this.mcCyan25.Next = this.mcCyanSat75;
            this.mcCyan25.Color = ColorLib.Cyan;
            this.mcCyan25.Tag = "Standard";
            this.mcCyanSat75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcCyanSat75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(123, 249, 249));
            this.mcCyanSat75.Next = this.mcCyanSat50;
            this.mcCyanSat75.Color = ColorLib.Cyan;
            this.mcCyanSat75.Tag = "Saturation";
            this.mcCyanSat50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcCyanSat50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(168, 242, 242));
            this.mcCyanSat50.Next = this.mcCyanSat25;
            this.mcCyanSat50.Color = ColorLib.Cyan;
            this.mcCyanSat50.Tag = "Saturation";
            this.mcCyanSat25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcCyanSat25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(201, 236, 236));
            // Cyan's last saturation patch continues the chain into magenta.
            this.mcCyanSat25.Next = this.mcMagenta;
            this.mcCyanSat25.Color = ColorLib.Cyan;
            this.mcCyanSat25.Tag = "Saturation";
            //Magenta
            this.mcMagenta.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcMagenta.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 255));
            this.mcMagenta.Next = this.mcMagenta75;
            this.mcMagenta.Color = ColorLib.Magenta;
            this.mcMagenta.Tag = "All";
            this.mcMagenta75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcMagenta75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(191, 0, 191));
            this.mcMagenta75.Next = this.mcMagenta50;
            this.mcMagenta75.Color = ColorLib.Magenta;
            this.mcMagenta75.Tag = "Standard";
            this.mcMagenta50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcMagenta50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(128, 0, 128));
            this.mcMagenta50.Next = this.mcMagenta25;
            this.mcMagenta50.Color = ColorLib.Magenta;
            this.mcMagenta50.Tag = "Standard";
            this.mcMagenta25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcMagenta25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(64, 0, 64));
            this.mcMagenta25.Next = this.mcMagentaSat75;
            this.mcMagenta25.Color = ColorLib.Magenta;
            this.mcMagenta25.Tag = "Standard";
            this.mcMagentaSat75.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcMagentaSat75.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(218, 98, 218));
            this.mcMagentaSat75.Next = this.mcMagentaSat50;
            this.mcMagentaSat75.Color = ColorLib.Magenta;
            this.mcMagentaSat75.Tag = "Saturation";
            this.mcMagentaSat50.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcMagentaSat50.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(189, 122, 189));
            this.mcMagentaSat50.Next = this.mcMagentaSat25;
            this.mcMagentaSat50.Color = ColorLib.Magenta;
            this.mcMagentaSat50.Tag = "Saturation";
            this.mcMagentaSat25.cSelected += new ControlSelectedEventHandler(measurementControlSelected);
            this.mcMagentaSat25.BannerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(165, 136, 165));
            // The null Next makes this the final patch. Advance returns false when it leaves this
            // one.
            this.mcMagentaSat25.Next = null;
            this.mcMagentaSat25.Color = ColorLib.Magenta;
            this.mcMagentaSat25.Tag = "Saturation";

            // White is selected last, after every Next link and handler is in place, so the first
            // Advance can follow the chain straight away.
            this.mcWhite.Selected = true;
        }

        /// <summary>
        /// SelectedColor is updated before the event is raised, so a listener that reads
        /// SelectedColor during the event sees the new patch's colour.
        /// </summary>
        private void measurementControlSelected(object sender, ColorChangedEventArgs e) {
            // The sender is cast to MeasurementControl. This handler is subscribed only to the
            // patches' cSelected events, which supply that type.
            SelectedColor = ((MeasurementControl)sender).Color;
            // The patch's event arguments are passed on unchanged. Only the sender is replaced
            // with this control.
            this.OnSelectedControlChanged(e);
        }

        #endregion Events
    }
}
