namespace WelnoNix.ColorScience
{
    /// <summary>
    /// The colour standard the readings are compared with.
    /// </summary>
    public enum ColorSystem
    {
        Rec709,
        ITU_R_BT709 = Rec709,
        SMPTEC,
        PAL,
        DCI,
        DCI_P3 = DCI
    }
}
