using System;
using System.Collections.ObjectModel;

namespace WelnoNix.Licensing
{
    /// <summary>
    /// The licence file's content: the meters this installation may use.
    /// </summary>
    [Serializable]
    public class LicenseObject
    {
        public LicenseObject()
        {
            Meters = new Collection<LicensedMeter>();
        }

        public Collection<LicensedMeter> Meters { get; set; }
    }
}
