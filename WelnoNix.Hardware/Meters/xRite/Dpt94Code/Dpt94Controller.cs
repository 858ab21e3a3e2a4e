using System.Runtime.CompilerServices;
using System;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Licensing;

namespace WelnoNix.Hardware.Meters.xRite.Dpt94Code
{
    /*
     * Dpt3 SDK equivalent enum
     * Used for specifiying Dpt Compensation Id
    */
    public enum Dpt94CompensationType
    {
        /// <summary>
        /// The explicit values 0 to 3 identify the compensation id.
        /// </summary>
        eCompensationNone = 0,
        eCompensationCRT = 1,
        eCompensationLCD = 2,
        eCompensationAmbient = 3
    }

    /*
     * Dpt3 SDK equivalent enum
     * what communication we use between the Dpt3 and the calibrator
    */
    [Serializable()]
    public enum Dpt94Protocol
    {
        /// <summary>
        /// MAX_PROTOCOL is a count bound, one past the last real protocol, and is not itself a
        /// protocol.
        /// </summary>
        PROTOCOL_NONE = 0,
        PROTOCOL_RCI = 1,
        PROTOCOL_ICP = 2,
        PROTOCOL_BCP = 3,
        MAX_PROTOCOL = 4
    }

}
