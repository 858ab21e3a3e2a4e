/*
 * Holds one list per kind of report row: grayscale and gamut readings before and after
 * calibration, plus the combined chart rows. The lists are created with the object and exposed
 * only through getters, so callers fill the existing lists rather than replacing them.
 */
using System.Collections.Generic;

namespace WelnoNix.Reports
{
    /// <summary>
    /// The rows of the calibration reports, one list per data set of the .rdlc files.
    /// </summary>
    public class CalibrationReportData
    {
        private List<PreGrayscaleData> preGrayscale = new List<PreGrayscaleData>();
        private List<PostGrayscaleData> postGrayscale = new List<PostGrayscaleData>();
        private List<PreColorGamutData> preColorGamut = new List<PreColorGamutData>();
        private List<PostColorGamutData> postColorGamut = new List<PostColorGamutData>();
        /// <summary>
        /// The aggregate rows carry a Series name, so one list can hold both Pre and Post rows, and
        /// for gamut also Ref rows.
        /// </summary>
        private List<AggregateColorGamutData> aggregateColorGamut = new List<AggregateColorGamutData>();
        private List<AggregateGrayscaleData> aggregateGrayscale = new List<AggregateGrayscaleData>();

        public List<PreGrayscaleData> PreGrayscale { get { return preGrayscale; } }
        public List<PostGrayscaleData> PostGrayscale { get { return postGrayscale; } }
        public List<PreColorGamutData> PreColorGamut { get { return preColorGamut; } }
        public List<PostColorGamutData> PostColorGamut { get { return postColorGamut; } }
        public List<AggregateColorGamutData> AggregateColorGamut { get { return aggregateColorGamut; } }
        public List<AggregateGrayscaleData> AggregateGrayscale { get { return aggregateGrayscale; } }
    }
}
