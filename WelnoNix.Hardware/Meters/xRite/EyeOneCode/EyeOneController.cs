using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Licensing;

namespace WelnoNix.Hardware.Meters.xRite.EyeOneCode
{
    /// <summary>
    /// User is the last entry, coming after the named standards.
    /// </summary>
    public enum EyeOneDensityStandardValues
    {
        DIN,
        DINNB,
        ANSIA,
        ANSIT,
        SPI,
        User
    }


    public enum EyeOneObserver
    {
        TwoDegree,
        TenDegree
    }

    /*enum Density Filters	- These are predefined filter values that can be selected on the user interface.
    All of the filter sets defined below claim to be able to use all of your installed built-in filters.
    For instance, some European instruments may not have D65 filters installed.
    If you try to perform a density measurement using an instrument without the selected filter,
    it will report that the filter is not installed.
    If you intended this, do nothing.
    If not, you should install the proper filter, or consult the DENSITO manual to correct the situation.

    Black - Used only for evaluating progress towards neutral areas.
    Cyan	- Used to compare against a set of Cyan only patches
    Magenta - Used to compare against a set of Magenta only patches
    Yellow - Used to compare against a set of Yellow only patches
    Auto - Allows DENSITO to attempt to pick the best filter set to use.
    For instance, it will select the Pol filter if possible to evaluate backlit samples.
    Max - For optimizing Cyan and Magenta simultaneously
    */
    public enum EyeOneDensityFilterValues
    {
        /// <summary>
        /// Filter sets the user can choose. Auto leaves the choice to the instrument, and Max
        /// optimizes cyan and magenta together.
        /// </summary>
        Black,
        Cyan,
        Magenta,
        Yellow,
        Auto,
        Max
    }

    /* enum WhiteBase	- new for deniio II. This determines whether the absolute (0.0) or paper (None filter) white is used to set the white base for the m ultiple filter filter densities.
    eWhiteBaseAbsolute - Densities are calculated using an absolute white base (ie, 0.0) regardless of which filters are used
    eWhiteBasePaper - Densities are calculated using the paper white base, derived from the measurement of the white calibration tile using the None filter
    eWhiteBaseAutomatic - When possible, the paper white is used when calculating the densities. If Pol is selected, the absolute value is used.
    */
    public enum EyeOneWhiteBase
    {
        /// <summary>
        /// Sets which white base the densities are computed against. Automatic uses paper white
        /// when possible and absolute when Pol is selected.
        /// </summary>
        Absolute,
        Paper,
        Automatic
    }



    /*
     * enum ColorSpace - This identifies the colorspaces supported by CipColor.
     * In the table below, L* always represents CIE 1976 L* if computed on white based data, and
     * CIE 1964 L* if computed on absolute data.
     CIELab	- Earlier, this represented the CIELab space computed with a absolute white base.
     Now, it is interpreted as basically the CIE1976 L*a*b* space.  If applied to white based
     original data, the only change is correct L* is computed. If applied to absolute data, you'll
     get L* calculated using the Paper white.  Actually, in most software, your data will have been
     given a white base some time ago, and will not be absolute at all, so the CIELab label will
     refer to L*a*b* computed with a paper white.
     * CIELCh	- Same comments as L*a*b*.
     * CIELuv	- Same comments as L*a*b*.
     * CIELChuv - Same comments as L*a*b*
     * CIEuvY_1960 - This is the CIE 1960 space, and is unaffected by the white base, other than the
     * CIEuvY_1976 - This is the CIE 1976 space, and is unaffected by the white base, other than the
     * CIEXYZ - This is CIE XYZ. It depends only on the source being measured, and is unaffected
     * by the surface used.
     * CIExyY - This is the CIE xyY colorspace, but with a black mask (xy=0) when there is no hue (ab=0)
     * HunterLab - Same comments as L*a*b*.
     * RxRyRz - These are a Munsell color value.
     */
    public enum EyeOneColorSpace
    {
        /// <summary>
        /// Under white-based data, L* is CIE 1976. The 1960 and 1976 uvY spaces and XYZ are
        /// unaffected by the white base.
        /// </summary>
        CIELab,
        CIELCh,
        CIELuv,
        CIELChuv,
        CIEuvY1960,
        CIEuvY1976,
        CIEXYZ,
        /// <summary>
        /// In xyY, xy is masked to 0 when there is no hue.
        /// </summary>
        CIExyY,
        HunterLab,
        RxRyRz,
        LABmg,
        LCHmg,
        RGB,
        CMYK
    };
}
