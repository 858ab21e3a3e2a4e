/*
 * Declares what a colour pattern generator must provide. The colour methods take a PatternType and
 * return a bool. The capability queries return lists of the enums from PatternSetup, and
 * DisplayPattern, SetResolution and SetFormat control what is shown.
 */
namespace WelnoNix.Hardware.ColorGenerators
{
    public interface ICGenBase
    {

        bool Red(PatternType patternType);
        bool Green(PatternType patternType);
        bool Blue(PatternType patternType);
        bool Yellow(PatternType patternType);
        bool Cyan(PatternType patternType);
        bool Magenta(PatternType patternType);
        bool White(PatternType patternType);
        bool GrayScale(PatternType patternType, int percentGray);
        bool CustomColor(PatternType patternType, int percentRed, int percentGreen, int percentBlue);
        /// <summary>
        /// Takes raw channel values, where CustomColor takes percentages; this contract sets no
        /// range for either.
        /// </summary>
        bool ColorByRgb(PatternType patternType, int r, int g, int b);
        System.Collections.Generic.List<PatternResolution> GetSupportedResolutions();
        System.Collections.Generic.List<PatternColorFormat> GetSupportedColorFormats();
        System.Collections.Generic.List<Patterns> GetSupportedPatterns();
        bool DisplayPattern(Patterns pattern);
        void SetResolution(PatternResolution resolution);
        void SetFormat(PatternColorFormat format);
    }
}
