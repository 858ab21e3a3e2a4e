namespace WelnoNix.Hardware.Meters.xRiteEyeOneCode
{
    /// <summary>
    /// Represents the EyeOne Illuination sources
    /// </summary>
    public enum EyeOneIllumination
    {
        A,
        B,
        C,
        D50,
        D55,
        D65,
        D75,
        /// <summary>
        /// Dxx, Userdefined and Emission come after the fixed illuminants. Emission is the last
        /// entry.
        /// </summary>
        Dxx,
        Userdefined,
        Emission
    }
}
