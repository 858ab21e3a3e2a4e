namespace WelnoNix.Hardware.Meters.xRiteEyeOneCode
{
    /*enum SourceIllumination - This identifies the illumination sources we support.
    NOTE: The D50 source for the DENSITO should *NOT* be confused with the CIE D50 illumination!!
    You can only make these measurements if you are using a DENSITO with a D50 illumination built in.
    Many Asian and all European DENSITO instruments do NOT have I
    */
}
