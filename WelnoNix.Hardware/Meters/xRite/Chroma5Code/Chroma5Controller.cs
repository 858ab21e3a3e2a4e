/*
 * Gives names to the integer codes a device layer returns: negative error and warning codes, a
 * success/failure pair, luminance units and measurement modes. Each of the four enums is marked
 * Serializable, so its values can be carried in serialized objects. The explicit numbers must stay
 * as they are, because a returned integer matches a member only by value.
 */
using System.Runtime.CompilerServices;
using System;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Licensing;

namespace WelnoNix.Hardware.Meters.xRite.Chroma5Code
{
    /*Chroma5 SDK equivalent enum*/
    [Serializable()]
    public enum Errors
    {
        /// <summary>
        /// Values are not listed in numeric order (-69 comes before -66) and -68 is absent. Casting
        /// an unlisted integer still succeeds but matches no member, so Enum.IsDefined is how to
        /// tell whether a code is known.
        /// </summary>
        ERR_COMM_INVALID_PORT = -69,
        ERR_COMM_DATAREADY_TIMO = -66,
        ERR_COMM_TRANSACTION_TIMEOUT = -67,
        ERR_COMM_SEND_TOO_MANY = -70,
        ERR_COMM_DSR_TIMO = -71,
        ERR_WRONG_VERSTRING = -103,
        ERR_INVALID_TIMOFLAG = -108,
        ERR_INVALID_TIMEOUT = -109,
        ERR_TIMEOUT_NOT_ENABLED = -110,
        ERR_COMM_SETUP_ERROR = -111,
        ERR_NO_COMM = -112,
        ERR_WIN_BADPORT = -136,
        ERR_WIN_BADDCB = -137,
        ERR_WIN_BADBYTESSENT = -138,
        ERR_WIN_INVALID_COUNT = -139,
        ERR_WIN_OUTBUF_TOOSMALL = -171,
        ERR_WIN_IE_BADID = -172,
        ERR_WIN_IE_BAUDRATE = -173,
        ERR_WIN_IE_BYTESIZE = -174,
        ERR_WIN_IE_DEFAULT = -175,
        ERR_WIN_IE_HARDWARE = -176,
        ERR_WIN_IE_MEMORY = -177,
        ERR_WIN_IE_NOPEN = -178,
        ERR_WIN_IE_OPEN = -179,
        ERR_WIN_CE_BREAK = -180,
        ERR_WIN_CE_CTSTO = -181,
        ERR_WIN_CE_DSRTO = -182,
        ERR_WIN_CE_FRAME = -183,
        ERR_WIN_CE_MODE = -184,
        ERR_WIN_CE_OVERRUN = -185,
        ERR_WIN_CE_RLSDTO = -186,
        ERR_WIN_CE_RXOVER = -187,
        ERR_WIN_CE_RXPARITY = -188,
        ERR_WIN_CE_TXFULL = -189,
        ERR_MTX_NOTCOLORPOD = -190,
        ERR_FF_COULD_NOT_SYNC = -200,
        ERR_INVALID_MATRICES_ORDER = -500,
        ERR_DIVIDE_BY_ZERO = -501,
        ERR_ZERO_INT_TIME = -502,
        ERR_UNKNOWN_CALIBRATOR = -503,
        ERR_FUNCTION_NOT_AVAILABLE = -504,
        ERR_LOCKED_CALIBRATOR = -505,
        ERR_EEPROM_UNINITIALIZED = -506,
        ERR_EEPROM_CORRUPT = -507,
        ERR_CALIBRATOR_ALREADY_OPEN = -508,
        ERR_CALIBRATOR_NOT_OPEN = -509,
        ERR_USB_COMM = -510,
        ERR_CAL_TYPE_NOT_FOUND = -511,
        ERR_EEPROM_WONT_PROGRAM = -512,
        ERR_TRIGGER_TIMEOUT = -513,
        ERR_EXISTING_PORT_NOT_OPEN = -514,
        ERR_INVALID_PORT_HANDLE = -515,
        ERR_INCORRECT_PASSWORD = -516,
        ERR_INVALID_PARAMETER = -517,
        ERR_CANT_ALLOCATE_MEMORY = -518,
        ERR_EEPROM_FAILURE = -519,
        /// <summary>
        /// Members from -600 down are named WARNING_ rather than ERR_, yet they are negative like
        /// the errors; a plain sign test cannot tell the two apart.
        /// </summary>
        WARNING_DARK_CURRENT_EXCEPTION = -600,
        WARNING_MEASUREMENT_TIMEOUT = -601,
        WARNING_SIGMA_LOCK_DETECT_TIMEOUT = -602,
        WARNING_MEASUREMENT_SATURATION = -603
    }

    /*Chroma5 SDK equivalent enum*/
    [Serializable()]
    public enum ChromaEnum
    {
        /// <summary>
        /// S_OK and CR_SUCCESS alias SUCCESS, so all three equal 0. ToString on 0 returns one of
        /// the three names, and .NET does not specify which.
        /// </summary>
        SUCCESS = 0,
        S_OK = SUCCESS,
        CR_SUCCESS = SUCCESS,
        FAILURE = -1
    }

    /*Chroma5 SDK equivalent enum*/
    [Serializable()]
    public enum LuminanceUnitEnum
    {
        /// <summary>
        /// Implicit values: foot-lamberts 0, candelas 1.
        /// </summary>
        UNITS_FOOT_LAMBERTS,
        UNITS_CANDELAS
    }

    [Serializable()]
    public enum MeasureTypesEnum
    {
        /// <summary>
        /// Starts at 1, so the following members run from 2 to 6 (MEASTYPE_LCD_SIM0 is 6). Zero
        /// names no member, so default(MeasureTypesEnum) is not a listed mode.
        /// </summary>
        MEASTYPE_LCD_SIM = 1,

        MEASTYPE_LCD_SEQ,
        MEASTYPE_CRT_FIXED,
        MEASTYPE_CRT_AUTOFREQ,
        MEASTYPE_CRT_AUTODARK,
        MEASTYPE_LCD_SIM0
    }

}
