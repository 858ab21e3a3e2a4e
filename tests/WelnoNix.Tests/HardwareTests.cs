/*
 * Checks two behaviours that need no device: a Chroma5 whose native library cannot be loaded, and
 * lookup of meters in a MeterCollection by their licence's Id.
 */
using System;
using WelnoNix.Hardware.Meters;
using WelnoNix.Hardware.Meters.Klein;
using WelnoNix.Hardware.Meters.xRite;
using WelnoNix.Licensing;
using Xunit;

namespace WelnoNix.Tests
{
    public class HardwareTests
    {
        // Runs in the test pass without the stand-in libraries on the library path.
        [Fact]
        [Trait("Category", "NoStandIns")]
        public void Chroma5WithoutItsLibraryReportsItAndDisconnectsQuietly()
        {
            // A licence with only the meter type and serial number set is enough to construct the
            // meter.
            Chroma5 meter = new Chroma5(new LicensedMeter { Meter = MeterType.Chroma5, SerialNumber = "1" });
            // Record.Exception captures what Initialize throws, and IsType demands exactly
            // DllNotFoundException, not a subclass.
            Assert.IsType<DllNotFoundException>(Record.Exception(() => meter.Initialize()));
            // The wrapper's finalizer takes this path; an exception there would end the process.
            meter.Disconnect();
        }

        [Fact]
        public void MeterCollectionFindsAMeterByItsLicenceId()
        {
            LicensedMeter k10Licence = new LicensedMeter { Meter = MeterType.K10, SerialNumber = "K1" };
            LicensedMeter hubbleLicence = new LicensedMeter { Meter = MeterType.Hubble, SerialNumber = "H1" };
            MeterCollection meters = new MeterCollection();
            meters.Add(new K10(k10Licence));
            meters.Add(new Hubble(hubbleLicence));
            // Contains and the indexer both key on the licence's Id, and a freshly made Guid
            // matches no meter.
            Assert.True(meters.Contains(k10Licence.Id));
            Assert.IsType<K10>(meters[k10Licence.Id]);
            Assert.Same(hubbleLicence, meters[hubbleLicence.Id].MeterLicense);
            Assert.False(meters.Contains(Guid.NewGuid()));
        }
    }
}
