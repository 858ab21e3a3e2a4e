using System;

namespace WelnoNix.Licensing
{
    /// <summary>
    /// The meters a licence can hold. The drivers' own spellings are other names for the same
    /// values.
    /// </summary>
    [Serializable]
    public enum MeterType
    {
        Chroma5,
        Dtp94,
        Hubble,
        EyeOne,
        EyeOnePro,
        K10,
        Sp100,
        PR655,
        PR670,
        chroma5 = Chroma5,
        xRite_Dt94 = Dtp94,
        xRite_i1 = EyeOne,
        KleinK10 = K10,
        OrbSp100 = Sp100
    }
}
