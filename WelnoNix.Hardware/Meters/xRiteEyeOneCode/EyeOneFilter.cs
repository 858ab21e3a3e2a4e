namespace WelnoNix.Hardware.Meters.xRiteEyeOneCode
{
    /// <summary>
    /// Represents the EyeOne Filter Types
    /// </summary>
    public enum EyeOneFilter
    {
        No,
        Polarizer,
        D65,
        UVCut,
        /// <summary>
        /// Marks the end of the selectable filters, so it must stay last.
        /// </summary>
        LastSelectable	// Not a real filter
    }
}
