/*
 * Lists the pattern sources: one built-in and five external units.
 */
namespace WelnoNix.Hardware.ColorGenerators
{
    public enum SignalGeneratorType
    {
        BuiltIn,
        Accupel_Hdg4000,
        Accupel_Hdg3000,
        QuantumData_780,
        Sencore_VP403,
        VideoMix
    }

}
