/*
 * Normal aliases Single at zero; Continuous follows at one.
 */
namespace WelnoNix.Hardware.Meters
{
    public enum MeasurementType
    {
        Single,
        Normal = Single,
        Continuous
    }
}
