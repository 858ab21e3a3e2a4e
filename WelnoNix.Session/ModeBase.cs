/*
 * Serves as the abstract serializable base for the session's modes. Its nine adjustment values,
 * from PMode through Comments, are each kept as a plain string with no parsing or range checking.
 * DarkMode adds nothing to this set, while NormalMode extends it with per-channel values.
 */
using System;

namespace WelnoNix.Session
{
    [Serializable]
    public abstract class ModeBase
    {
        private string pMode;
        private string pTemp;
        private string contrast;
        private string brightness;
        private string color;
        private string hue;
        private string sharpness;
        private string backlight;
        private string comments;

        /// <summary>
        /// Assigns nothing, so every setting starts as null until a caller sets it.
        /// </summary>
        public ModeBase()
            : base() { }

        #region Properties
        /// <summary>
        /// Each property passes its value straight through. Null, an empty string and non-numeric
        /// text are all stored exactly as given, and null and empty stay distinct.
        /// </summary>
        public string PMode
        {
            get { return pMode; }
            set { pMode = value; }
        }

        public string PTemp
        {
            get { return pTemp; }
            set { pTemp = value; }
        }

        public string Contrast
        {
            get { return contrast; }
            set { contrast = value; }
        }

        public string Brightness
        {
            get { return brightness; }
            set { brightness = value; }
        }

        public string Color
        {
            get { return color; }
            set { color = value; }
        }

        public string Hue
        {
            get { return hue; }
            set { hue = value; }
        }

        public string Sharpness
        {
            get { return sharpness; }
            set { sharpness = value; }
        }

        public string Backlight
        {
            get { return backlight; }
            set { backlight = value; }
        }

        public string Comments
        {
            get { return comments; }
            set { comments = value; }
        }
        #endregion
    }//end class ModeBase
}//end namespace 
