using System;

namespace WelnoNix.Licensing
{
    /// <summary>
    /// The level a meter is licensed at; each driver adds its licence corrections at one level only.
    /// </summary>
    [Serializable]
    public enum SoftwareLevel
    {
        full,
        ColorCorrect,
        Pro,
        Advanced,
        Professional,
        Expert
    }
}
