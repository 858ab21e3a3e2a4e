namespace WelnoNix.ColorScience
{
    /// <summary>
    /// How several readings of one patch are combined.
    /// </summary>
    public enum SmoothingMethod
    {
        Mean,
        Median,
        SPLINE
    }
}
