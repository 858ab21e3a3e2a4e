namespace WelnoNix.ColorScience
{
    /// <summary>
    /// The colour difference formula; the second and third names are other spellings of the first.
    /// </summary>
    public enum DeltaE
    {
        CIE94,
        CIE97 = CIE94,
        DE94 = CIE94,
        CIELAB,
        CIELab = CIELAB,
        dEab = CIELAB,
        CIELUV,
        CIELuv = CIELUV,
        dEUV = CIELUV,
        CIE2000
    }
}
