/*
 * A WPF user control that fills one rectangle with a solid colour, given either as raw RGB
 * components or as a named pattern colour. The rectangle either covers the whole control or sits
 * as a centred window. Both SetColor overloads set the layout first, store the pattern type and
 * then set the brush. UserControl_SizeChanged reapplies the stored layout, so window margins
 * follow the control's current size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WelnoNix.Hardware.ColorGenerators.BuiltIn
{
    /// <summary>
    /// Interaction Logic for the Fx color window control
    /// 
    /// FxColorWindowControl.xaml
    /// </summary>
    public partial class FxColorWindowControl : UserControl
    {
        /// <summary>
        /// Remembered so the layout can be recomputed on resize. It holds the enum's default value
        /// until the first SetColor call.
        /// </summary>
        PatternType patType;
        public FxColorWindowControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each component is cast to Byte, so in the default unchecked context values outside 0 to
        /// 255 wrap rather than clamp. For example, 256 becomes 0 and 300 becomes 44.
        /// </summary>
        public void SetColor(int r, int g, int b, PatternType pType)
        {
            // The layout uses ActualWidth and ActualHeight, which are zero before the first layout
            // pass. Until a size change re-runs it, a Windows pattern set that early gets zero
            // margins.
            this.SetPatternType(pType);
            patType = pType;
            rectangle1.Fill = new SolidColorBrush(Color.FromRgb((Byte)r, (Byte)g, (Byte)b));
        }
        public void SetColor(PatternColor color,PatternType pType)
        {
            this.SetPatternType(pType);
            patType = pType;
            // A PatternColor with no case below leaves the previous fill on screen, although the
            // layout above has already been updated.
            switch (color)
            {
                // Primaries
                case PatternColor.Red:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                    break;
                case PatternColor.Green:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(0, 255, 0));
                    break;
                case PatternColor.Blue:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(0, 0, 255));
                    break;
                
                // Secondaryes
                case PatternColor.Yellow:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(255, 255, 0));
                    break;
                case PatternColor.Cyan:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(0, 255, 255));
                    break;
                case PatternColor.Magenta:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(255, 0, 255));
                    break;
                
                // Grays
                case PatternColor.White_100:
                    // Each gray level is its percentage of 255, rounded to the nearest integer.
                    // For example, White_75 is 0.75 × 255 = 191.25, giving 191, and White_5 is
                    // 12.75, giving 13.
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                    break;
                case PatternColor.White_95:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(242, 242, 242));
                    break;
                case PatternColor.White_90:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(230, 230, 230));
                    break;
                case PatternColor.White_85:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(217, 217, 217));
                    break;
                case PatternColor.White_80:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(204, 204, 204));
                    break;
                case PatternColor.White_75:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(191, 191, 191));
                    break;
                case PatternColor.White_70:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(179, 179, 179));
                    break;
                case PatternColor.White_65:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(166, 166, 166));
                    break;
                case PatternColor.White_60:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(153, 153, 153));
                    break;
                case PatternColor.White_55:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(140, 140, 140));
                    break;
                case PatternColor.White_50:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(128, 128, 128));
                    break;
                case PatternColor.White_45:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(115, 115, 115));
                    break;
                case PatternColor.White_40:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(102, 102, 102));
                    break;
                case PatternColor.White_35:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(89, 89, 89));
                    break;
                case PatternColor.White_30:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(77, 77, 77));
                    break;
                case PatternColor.White_25:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(64, 64, 64));
                    break;
                case PatternColor.White_20:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(51, 51, 51));
                    break;
                case PatternColor.White_15:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(38, 38, 38));
                    break;
                case PatternColor.White_10:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(26, 26, 26));
                    break;
                case PatternColor.White_5:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(13, 13, 13));
                    break;
                case PatternColor.White_0:
                    this.rectangle1.Fill = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                    break;
            }   
        }
        /// <summary>
        /// Fields clears the margin so the rectangle fills the control. Windows puts a 37.5% margin
        /// on every side, leaving a centred patch a quarter of the width and height. For an 800×600
        /// control, marginX is 300 and marginY is 225, so the patch is 200×150. The int casts drop
        /// any fraction of a pixel. Any other pattern type leaves the current margin unchanged.
        /// </summary>
        private void SetPatternType(PatternType pType)
        {
            switch (pType)
            {
                case PatternType.Fields:
                    this.rectangle1.Margin = new Thickness(0);
                    break;
                case PatternType.Windows:
                    double _width = this.ActualWidth;
                    double _height = this.ActualHeight;
                    int marginX, marginY;

                    marginX = (int)(_width * 0.375);
                    marginY = (int)(_height * 0.375);
                    this.rectangle1.Margin = new Thickness
                        (marginX, marginY, marginX, marginY);

                    break;
            }
        }

        /// <summary>
        /// Only the layout is recomputed here, from the stored pattern type and the new actual
        /// size. The fill colour stays as it was.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.SetPatternType(this.patType);
        }

    }//end of class FxColorWindowControl
}//End of namespace
