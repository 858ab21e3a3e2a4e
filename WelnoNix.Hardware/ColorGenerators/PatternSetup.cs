/*
 * Defines the value sets a pattern generator works with: colours, signal formats, output
 * resolutions and test patterns. Format and resolution members carry System.ComponentModel
 * Description attributes that give readable text for each; the colour and pattern members have
 * none.
 */
using System.ComponentModel;

namespace WelnoNix.Hardware.ColorGenerators
{
    public enum PatternColor
    {
        Red,
        Green,
        Blue,
        Yellow,
        Cyan,
        Magenta,
        /// <summary>
        /// Twenty-one grey levels in five-percent steps, from White_100 (value 6) down to White_0
        /// (value 26). Reordering these members changes every stored or cast value.
        /// </summary>
        White_100,
        White_95,
        White_90,
        White_85,
        White_80,
        White_75,
        White_70,
        White_65,
        White_60,
        White_55,
        White_50,
        White_45,
        White_40,
        White_35,
        White_30,
        White_25,
        White_20,
        White_15,
        White_10,
        White_5,
        White_0
    }

    public enum PatternColorFormat
    {
        [Description("YPbPr Analog")]
        YPbPr_Analog,

        [Description("RGB Digital")]
        RGB_Digital,

        /// <summary>
        /// The leading underscore is needed because a C# identifier cannot start with a digit; the
        /// Description holds the readable name.
        /// </summary>
        [Description("PbPr 480i30")]
        _480i30,

        [Description("PbPr 480p60")]
        _480p60,

        [Description("PbPr 720p60")]
        _720p60,

        [Description("PbPr 1080i30")]
        _1080i30,

        [Description("PbPr 1080p60")]
        _1080p60,

        [Description("DVI 480i30")]
        _480i30_DVI,

        [Description("DVI 480p60")]
        _480p60_DVI,

        [Description("DVI 720p60")]
        _720p60_DVI,

        [Description("DVI 1080i30")]
        _1080i30_DVI,

        [Description("DVI 1080p60")]
        _1080p60_DVI,

        [Description("YCbCr 4:2:2")]
        YCC_422
    }

    public enum PatternResolution
    {
        [Description("480i")]
        pat_480i,

        [Description("480p")]
        pat_480p,
        /// <summary>
        /// An alias with the same value as pat_480p (1), so the two compare equal. It has no
        /// Description of its own. Because implicit values continue from the previous member,
        /// pat_720p60 still gets 2.
        /// </summary>
        Resolution_480p60Hz = pat_480p,

        [Description("720p")]
        pat_720p60,

        [Description("1080i")]
        pat_1080i60,

        [Description("1080p")]
        pat_1080p60,

        [Description("1080p24")]
        pat_1080p24
    }

    public enum Patterns
    {
        Crosshatch,
        Multiburst,
        Sharpness,
        BlackPluge,
        WhitePluge,
        Checkerboard,
        ReverseCheckerboard,
        ColorMultiburst,
        Ramp,
        Overscan,
        Convergence,
        ColorDecoderAdjust,
        ColorDecoderCheck,
        Focus,
        HiLoTrack,
        Staircase,
        HorizontalStaircase,
        ZonePlate,
        Checkerbox
    }
}
