/*
 * Keeps Gamma items keyed by their Brightness, so items are looked up by brightness, and adding a
 * second item with an equal brightness throws.
 */
using System.Collections.ObjectModel;
using WelnoNix.ColorScience.Calculations;

namespace WelnoNix.ColorScience.Collections
{
    public class GammaCollection : KeyedCollection<double, Gamma>
    {
        public GammaCollection()
            : base()
        {
        }

        protected override double GetKeyForItem(Gamma item)
        {
            return item.Brightness;
        }
    }
}
