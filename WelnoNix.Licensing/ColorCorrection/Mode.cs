/*
 * Lists the display modes that a correction table can be keyed by. None is 0, the default of a
 * Mode field, so a new ModeCorrection has the mode None until one is set.
 */
using System;

namespace WelnoNix.Licensing.ColorCorrection
{
    /// <summary>
    /// The display modes the meters correct for; every name is its own value.
    /// </summary>
    [Serializable]
    public enum Mode
    {
        /// <summary>
        /// No member has an explicit value, so each takes the number after the one above it.
        /// Inserting or removing a member renumbers every member that follows.
        /// </summary>
        None,
        CRT,
        LCD,
        PLASMA,
        Plasma,
        cLCD,
        ffLCD,
        CRT_Extended,
        LCD_Extended,
        Plasma_Extended,
        RearProjection_Extended,
        SimulatedXYZ,
        LCD_Backlight_Assist,
        LCD_Backlight_Unassisted,
        DLP_Backlight_Assist,
        DLP_Backlight_Unassisted,
        LCOS_Backlight_Assist,
        LCOS_Backlight_Unassisted,
        AmbientLit,
        DLP,
        PDP,
        PJ,
        TAMP,
        TPS,
        xvYCC,
        EbuSkin,
        EbuYellow,
        EbuBlue,
        FilteredSkin,
        FilteredYellow,
        FilteredBlue,
        SdtvSkin,
        SdtvYellow,
        SdtvBlue,
        NeutralTvSet,
        NeutralProjector,
        SMPTEC,
        HalfDCIProjector,
        DCIProjector,
        D55Blackbody,
        D65Blackbody,
        DarkRoom,
        ITU_R_BT709,
        BT601,
        BT1358NTSC,
        BT1358PAL,
        BT1362FHD,
        BT1362SHD,
        BT1358WRG,
        BT1358NCL
    }
}
