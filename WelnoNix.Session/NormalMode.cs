/*
 * Extends the shared mode settings with drive and cutoff values for the red, green and blue
 * channels. These are also kept as unparsed strings.
 */
using System;

namespace WelnoNix.Session
{
    [Serializable]
    public class NormalMode : ModeBase
    {
        /// <summary>
        /// All six channel fields start as null. Nothing requires the three channels to be set
        /// together.
        /// </summary>
        string redDrive;
        string greenDrive;
        string blueDrive;
        string redCutoff;
        string greenCutoff;
        string blueCutoff;

        public NormalMode()
            : base() { }

        #region Properties
        /// <summary>
        /// Each channel property stores the given string unchanged.
        /// </summary>
        public string RedDrive
        {
            get { return redDrive; }
            set { redDrive = value; }
        }

        public string GreenDrive
        {
            get { return greenDrive; }
            set { greenDrive = value; }
        }

        public string BlueDrive
        {
            get { return blueDrive; }
            set { blueDrive = value; }
        }

        public string RedCutoff
        {
            get { return redCutoff; }
            set { redCutoff = value; }
        }

        public string GreenCutoff
        {
            get { return greenCutoff; }
            set { greenCutoff = value; }
        }

        public string BlueCutoff
        {
            get { return blueCutoff; }
            set { blueCutoff = value; }
        }
        #endregion
    }//end class NormalMode
}//end namespace
