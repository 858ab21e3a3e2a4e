namespace WelnoNix.Reports
{
    /// <summary>
    /// Holds the readings taken after calibration; adds nothing to the base type.
    /// </summary>
    public class PostColorGamutData : ColorGamutData
    {
        public PostColorGamutData()
        {
        }

    }
}
