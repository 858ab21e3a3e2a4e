/*
 * Names the integer status codes of a spot-measurement device layer: zero means success, and -100
 * to -81 cover the errors together with the end and default markers at the top of that range.
 */
using System.Runtime.CompilerServices;
using System;
using WelnoNix.ColorScience;
using WelnoNix.ColorScience.ColorSpace;
using WelnoNix.Licensing;

namespace WelnoNix.Hardware.Meters.xRite.HubbleCode
{
    [Serializable()]
    public enum HubbleErros
    {
        gmbSpotSuccess = 0,
        /// <summary>
        /// Each member after gmbSpotErr rises by one, up to gmbSpotDefaultEnum at -81; a code
        /// outside -100..0 matches no member.
        /// </summary>
        gmbSpotErr = -100,
        gmbSpotErrInvalidDevicePtr = -99,
        gmbSpotErrNoDeviceFound = -98,
        gmbSpotErrDeviceOpenErr = -97,
        gmbSpotErrDeviceLocked = -96,
        gmbSpotErrDeviceNotOpen = -95,
        gmbSpotErrFunctionNotSupported = -94,
        gmbSpotErrInvalidInput = -93,
        gmbSpotErrStringTooShort = -92,
        gmbSpotErrInvalidMatrixData = -91,
        gmbSpotErrSaturation = -90,
        gmbSpotErrTooFewColors = -89,
        gmbSpotErrTooManyColors = -88,
        gmbSpotErrNoSuchCalibration = -87,
        gmbSpotErrWrongSlot = -86,
        gmbSpotErrAlreadyExists = -85,
        gmbSpotErrReadOnly = -84,
        gmbSpotErrNoSlotsLeft = -83,
        gmbSpotEndStatus = -82,
        gmbSpotDefaultEnum = -81
    }

}
