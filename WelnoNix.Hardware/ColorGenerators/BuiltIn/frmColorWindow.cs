using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelnoNix.Hardware.ColorGenerators.BuiltIn
{
    public partial class frmColorWindow : Form,ICGenBase
    {
        /// <summary>
        /// This form hosts the WPF FxColorWindowControl through elementHost1, and every ICGenBase
        /// call below is passed on to that control.
        /// </summary>
        public frmColorWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The form opens on a full black field, because White_0 maps to 0,0,0, and stays that way
        /// until a caller picks a colour.
        /// </summary>
        private void frmColorWindow_Load(object sender, EventArgs e)
        {
            userControl11.SetColor(PatternColor.White_0, PatternType.Fields);
        }

        #region ICGenBase
        public bool Red(PatternType patternType)
        {
            // return true if we did it,false if not;
            userControl11.SetColor(PatternColor.Red, patternType);
            return (true);
        }

        public bool Green(PatternType patternType)
        {
            // return true if we did it,false if not;
            userControl11.SetColor(PatternColor.Green, patternType);
            return (true);

        }

        public bool Blue(PatternType patternType)
        {
            // return true if we did it,false if not;
            userControl11.SetColor(PatternColor.Blue, patternType);
            return (true);
        }

        public bool Yellow(PatternType patternType)
        {
            // return true if we did it,false if not;
            userControl11.SetColor(PatternColor.Yellow, patternType);
            return (true);
        }

        public bool Cyan(PatternType patternType)
        {
            // return true if we did it,false if not;
            userControl11.SetColor(PatternColor.Cyan, patternType);
            return (true);
        }

        public bool Magenta(PatternType patternType)
        {
            // return true if we did it,false if not;
            userControl11.SetColor(PatternColor.Magenta, patternType);
            return (true);
        }

        public bool White(PatternType patternType)
        {
            // return true if we did it,false if not;
            userControl11.SetColor(PatternColor.White_100, patternType);
            return (true);
        }

        public bool GrayScale(PatternType patternType, int percentGray)
        {
            // Every multiple of 5 is mapped. Any other value, such as 42, matches no case, so the
            // current colour stays on screen and false is returned.
            switch (percentGray)
            {
                case 0:
                    userControl11.SetColor(PatternColor.White_0, patternType);
                    break;
                case 5:
                    userControl11.SetColor(PatternColor.White_5, patternType);
                    break;
                case 10:
                    userControl11.SetColor(PatternColor.White_10, patternType);
                    break;
                case 15:
                    userControl11.SetColor(PatternColor.White_15, patternType);
                    break;
                case 20:
                    userControl11.SetColor(PatternColor.White_20, patternType);
                    break;
                case 25:
                    userControl11.SetColor(PatternColor.White_25, patternType);
                    break;
                case 30:
                    userControl11.SetColor(PatternColor.White_30, patternType);
                    break;
                case 35:
                    userControl11.SetColor(PatternColor.White_35, patternType);
                    break;
                case 40:
                    userControl11.SetColor(PatternColor.White_40, patternType);
                    break;
                case 45:
                    userControl11.SetColor(PatternColor.White_45, patternType);
                    break;
                case 50:
                    userControl11.SetColor(PatternColor.White_50, patternType);
                    break;
                case 55:
                    userControl11.SetColor(PatternColor.White_55, patternType);
                    break;
                case 60:
                    userControl11.SetColor(PatternColor.White_60, patternType);
                    break;
                case 65:
                    userControl11.SetColor(PatternColor.White_65, patternType);
                    break;
                case 70:
                    userControl11.SetColor(PatternColor.White_70, patternType);
                    break;
                case 75:
                    userControl11.SetColor(PatternColor.White_75, patternType);
                    break;
                case 80:
                    userControl11.SetColor(PatternColor.White_80, patternType);
                    break;
                case 85:
                    userControl11.SetColor(PatternColor.White_85, patternType);
                    break;
                case 90:
                    userControl11.SetColor(PatternColor.White_90, patternType);
                    break;
                case 95:
                    userControl11.SetColor(PatternColor.White_95, patternType);
                    break;
                case 100:
                    userControl11.SetColor(PatternColor.White_100, patternType);
                    break;
                default:
                    return false;
            }

            return (true);
        }

        public bool ColorByRgb(PatternType patternType, int r, int g, int b)
        {
            // return true if we did it,false if not;
            // The values are passed through as given, and FxColorWindowControl narrows each one to
            // a byte.
            userControl11.SetColor(r, g, b, patternType);
            return (true);
        }

        public bool CustomColor(PatternType patternType, int percentRed, int percentGreen,
            int percentBlue)
        {
            // return true if we did it,false if not;
            return (false);
        }

        // Use this method to display what formats and resolutions are supported.
        public List<PatternResolution> GetSupportedResolutions()
        {
            // An empty list tells callers there are no selectable resolutions, and SetResolution
            // does nothing.
            List<PatternResolution> retData = new List<PatternResolution>();
            return (retData);
        }

        // Use this method to display what formats and resolutions are supported.
        public List<PatternColorFormat> GetSupportedColorFormats()
        {
            // An empty list tells callers there are no selectable colour formats, and SetFormat
            // does nothing.
            List<PatternColorFormat> retData = new List<PatternColorFormat>();
            return (retData);
        }

        public void SetResolution(PatternResolution resolution)
        {
        }

        public void SetFormat(PatternColorFormat format)
        {
        }

        public List<Patterns> GetSupportedPatterns()
        {
            List<Patterns> retData = new List<Patterns>();
            // Crosshatch is the only pattern offered.
            retData.Add(Patterns.Crosshatch);
            return retData;
        }

        public bool DisplayPattern(Patterns pattern)
        {
            // return true if we can do it  or  false if we cannot.
            return (true);
        }
        #endregion

       
    }//end of class Form.
}//End of namespace.
