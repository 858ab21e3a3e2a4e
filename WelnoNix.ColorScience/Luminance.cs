namespace WelnoNix.ColorScience
{
    /// <summary>
    /// How luminance is shown: as measured, or scaled for NTSC.
    /// </summary>
    public enum Luminance
    {
        ABSOLUTE,
        CIE_1964,
        NTSC
    }
}
