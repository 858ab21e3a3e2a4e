namespace WelnoNix.ColorScience
{
    /// <summary>
    /// The colours a reading or a target can belong to. Each name has its own value, because the
    /// reports compare the name as text.
    /// </summary>
    public enum ColorLib
    {
        Red,
        Green,
        Blue,
        Yellow,
        Cyan,
        Magenta,
        White,
        White100,
        NewLib
    }
}
