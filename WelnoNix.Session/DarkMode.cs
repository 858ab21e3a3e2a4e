using System;

namespace WelnoNix.Session
{
    /// <summary>
    /// Dark viewing mode; it adds nothing to the shared base settings.
    /// </summary>
    [Serializable]
    public class DarkMode : ModeBase
    {
        public DarkMode()
            : base() { }
    }//end class DarkMode
}//end namespace
