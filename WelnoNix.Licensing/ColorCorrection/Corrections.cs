using System;
using System.Collections.ObjectModel;
using WelnoNix.ColorScience;

namespace WelnoNix.Licensing.ColorCorrection
{
    /// <summary>
    /// The offsets a licence adds to a reading of one colour.
    /// </summary>
    [Serializable]
    public class ColorCorrectionValue
    {
        public ColorLib Color { get; set; }
        public double XCorrection { get; set; }
        public double YCorrection { get; set; }
        public double YyCorrection { get; set; }
    }

    /// <summary>
    /// The offsets of one mode, keyed by colour.
    /// </summary>
    [Serializable]
    public class ColorCorrectionCollection : KeyedCollection<ColorLib, ColorCorrectionValue>
    {
        protected override ColorLib GetKeyForItem(ColorCorrectionValue item)
        {
            return item.Color;
        }
    }

    /// <summary>
    /// The correction table of one mode.
    /// </summary>
    [Serializable]
    public class ModeCorrection
    {
        public ModeCorrection()
        {
            Corrections = new ColorCorrectionCollection();
        }

        public Mode Mode { get; set; }
        public ColorCorrectionCollection Corrections { get; set; }
    }

    /// <summary>
    /// A licensed meter's correction tables, keyed by mode.
    /// </summary>
    [Serializable]
    public class ModeCorrectionCollection : KeyedCollection<Mode, ModeCorrection>
    {
        protected override Mode GetKeyForItem(ModeCorrection item)
        {
            return item.Mode;
        }
    }
}
