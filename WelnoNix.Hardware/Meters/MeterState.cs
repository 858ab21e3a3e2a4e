/*
 * Meter states with fixed values; Uninitialized aliases Disconnected at zero, and Unkown is set
 * apart at 99.
 */
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Licensing;

namespace WelnoNix.Hardware.Meters
{
    public enum MeterState
    {
        Disconnected = 0,
        Uninitialized = Disconnected,
        Initialized = 1,
        Calibrated = 2,
        NeedsCalibration = 3,
        MeterNotFound = 4,
        Error = 5,
        Unkown = 99
    }
}
