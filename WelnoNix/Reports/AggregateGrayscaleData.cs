namespace WelnoNix.Reports
{
    /// <summary>
    /// One grayscale row of the detailed report's chart; Series tells the Pre and Post rows apart.
    /// </summary>
    public class AggregateGrayscaleData : GrayscaleData
    {
        private string series;

        public AggregateGrayscaleData() : base() { }

        public string Series
        {
            get { return series; }
            set { series = value; }
        }
    }
}
