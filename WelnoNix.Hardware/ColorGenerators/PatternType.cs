/*
 * Field and FullField are aliases of Fields, sharing value zero.
 */
namespace WelnoNix.Hardware.ColorGenerators
{
    public enum PatternType
    {
        Fields, Windows, Other, None,
        Field = Fields,
        FullField = Fields
    }
}
