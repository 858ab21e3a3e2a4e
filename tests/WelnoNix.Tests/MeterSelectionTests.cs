/*
 * Checks that the meter selection list initialises a licensed meter only when the connected device
 * reports the licensed serial, and that a second step on an initialised EyeOne meter leaves its
 * state unchanged. Each test builds fresh settings and a licence, hosts a MeterSelectionList in a
 * shown form, finds a meter's row by its MeterId and clicks that row's buttons through
 * Dialogs.Run. Dialogs.Run returns the titles of the messages it saw, and the tests assert on
 * those titles together with the state the list left in the settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WelnoNix.Controls;
using WelnoNix.Controls.MeterConfigControls;
using WelnoNix.Hardware.Meters;
using WelnoNix.Hardware.Meters.PhotoReseach;
using WelnoNix.Licensing;
using WelnoNix.Settings;
using Xunit;

namespace WelnoNix.Tests
{
    public class MeterSelectionTests
    {
        /// <summary>
        /// Lets the tests walk a control tree through the same helper that Dialogs uses.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            return Dialogs.All(parent);
        }

        /// <summary>
        /// Builds the meter list for a K10 licence and a PR670 licence, types the stand-in's port
        /// into the K10 row and presses its step button once; returns the titles of the messages shown.
        /// </summary>
        private static List<string> InitializeK10(string licensedSerial, out ApplicationSettings settings, out LicensedMeter k10, out LicensedMeter pr670)
        {
            // The settings and licence go into the list by ref, so the out parameters hand back
            // whatever the list leaves in those variables.
            settings = new ApplicationSettings();
            LicenseObject licence = new LicenseObject();
            k10 = new LicensedMeter { Meter = MeterType.K10, SerialNumber = licensedSerial, Level = SoftwareLevel.ColorCorrect };
            pr670 = new LicensedMeter { Meter = MeterType.PR670, SerialNumber = "PR000042", Level = SoftwareLevel.Advanced };
            licence.Meters.Add(k10);
            licence.Meters.Add(pr670);
            // The device always reports serial K10-77, so only a licence with that serial matches
            // it.
            using (SerialDevice device = new SerialDevice("k10", "K10-77", "0.64 0.33 21.26"))
            using (Form form = new Form())
            {
                MeterSelectionList list = new MeterSelectionList(ref settings, ref licence);
                form.Controls.Add(list);
                // PerformClick does nothing unless the button can be selected, which needs a
                // visible form.
                form.Show();
                // An out parameter cannot be captured by a lambda, so the id is copied into a
                // local first.
                Guid id = k10.Id;
                MeterSelectionControl row = All(list).OfType<MeterSelectionControl>().Single(r => r.MeterId == id);
                // The callback runs against the Port dialog and types the device's path into its
                // first combo box.
                Dialogs.Run(() => row.Controls.OfType<Button>().Single(b => b.Text == "Port...").PerformClick(),
                    dialog => All(dialog).OfType<SerialPortControl>().Single().Controls.OfType<ComboBox>().First().Text = device.Port);
                List<string> titles = Dialogs.Run(() => row.Controls.OfType<Button>().Single(b => b.Text == "Initialize").PerformClick());
                // Runs inside the using blocks, so the meter lets go of the port before the device
                // process is killed.
                settings.Meters[k10.Id].Disconnect();
                return titles;
            }
        }

        [Fact]
        public void K10WithTheLicencesSerialIsInitialized()
        {
            ApplicationSettings settings;
            LicensedMeter k10, pr670;
            // An empty list means no message box came up during initialisation.
            Assert.Empty(InitializeK10("K10-77", out settings, out k10, out pr670));
            Assert.Equal(MeterState.Initialized, settings.Meters[k10.Id].State);
            Assert.Equal(k10.Id, settings.SelectedMeter);
            // The second licensed meter gets a PR670 entry even though only the K10 row was
            // clicked.
            Assert.IsType<PR670>(settings.Meters[pr670.Id]);
        }

        [Fact]
        public void K10WithAnotherSerialIsRefused()
        {
            ApplicationSettings settings;
            LicensedMeter k10, pr670;
            // With licence serial K10-99 against device serial K10-77, the list shows exactly one
            // message and leaves the meter unselected.
            Assert.Equal(new[] { "Devise not licensed" }, InitializeK10("K10-99", out settings, out k10, out pr670));
            Assert.Equal(MeterState.Uninitialized, settings.Meters[k10.Id].State);
            Assert.NotEqual(k10.Id, settings.SelectedMeter);
        }

        [Fact]
        public void EyeOneThatFailsToCalibrateStaysInitialized()
        {
            ApplicationSettings settings = new ApplicationSettings();
            LicenseObject licence = new LicenseObject();
            LicensedMeter eyeOne = new LicensedMeter { Meter = MeterType.EyeOne, SerialNumber = "i1-556", Level = SoftwareLevel.full };
            licence.Meters.Add(eyeOne);
            // The EyeOne meter reads its serial from this variable, so this value matches the
            // licence until it is cleared before the second click.
            Environment.SetEnvironmentVariable("WELNONIX_EYEONE_SERIAL", "i1-556");
            using (Form form = new Form())
            {
                MeterSelectionList list = new MeterSelectionList(ref settings, ref licence);
                form.Controls.Add(list);
                form.Show();
                Button step = All(list).OfType<MeterSelectionControl>().Single().Controls.OfType<Button>().Single(b => b.Text == "Initialize");
                Dialogs.Run(() => step.PerformClick());
                Assert.Equal(MeterState.Initialized, settings.Meters[eyeOne.Id].State);
                Environment.SetEnvironmentVariable("WELNONIX_EYEONE_SERIAL", null);
                Dialogs.Run(() => step.PerformClick());
                Assert.Equal(MeterState.Initialized, settings.Meters[eyeOne.Id].State);
            }
        }
    }
}
