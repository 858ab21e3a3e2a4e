using System;
using WelnoNix.Licensing.ColorCorrection;

namespace WelnoNix.Licensing
{
    /// <summary>
    /// One meter of the licence: its type, the serial number the device must report, the level
    /// and the correction tables it may use.
    /// </summary>
    [Serializable]
    public class LicensedMeter
    {
        public LicensedMeter()
        {
            Id = Guid.NewGuid();
            Corrections = new ModeCorrectionCollection();
        }

        public Guid Id { get; set; }
        public MeterType Meter { get; set; }
        public string SerialNumber { get; set; }
        public SoftwareLevel Level { get; set; }
        public ModeCorrectionCollection Corrections { get; set; }
    }
}
