using System;

namespace WelnoNix.Reports
{
    /// <summary>
    /// One gamut row of the detailed report's chart; Series tells the Pre, Post and Ref rows apart.
    /// It holds no resources, so a row stays valid after Dispose.
    /// </summary>
    public class AggregateColorGamutData : ColorGamutData, IDisposable
    {
        private string series;

        public AggregateColorGamutData()
        {
        }

        public string Series
        {
            get { return series; }
            set { series = value; }
        }

        public void Dispose()
        {
        }
    }
}
