namespace WelnoNix.Reports
{
    /// <summary>
    /// Holds the grayscale readings taken after calibration; adds nothing to the base type.
    /// </summary>
    public class PostGrayscaleData : GrayscaleData
    {
        public PostGrayscaleData() : base() { }
    }
}
