/*
 * Holds one gamma test point: the measured luminance Y at a drive level, the white luminance and a
 * target gamma. It also holds two values derived from them: the expected luminance
 * brightness^gamma × white, and the gamma implied by the measurement, log(Y / white) /
 * log(brightness). The constructor and the TargetGamma setter compute both derived values; the
 * other setters only store, so each XML attribute can restore its field. The mode-corrected
 * getters can scale luminances by a fixed NTSC factor.
 */
using System;
using System.Xml.Serialization;

namespace WelnoNix.ColorScience.Calculations
{
    using LuminanceMode = Luminance;

    [Serializable]
    public class Gamma
    {
        double measuredGamma;
        double targetY;
        double luminance;
        double wLuminance;
        double brightness;
        double targetGamma;

        public Gamma() { }

        public Gamma(
               double Y,
               double gammaLevel,
               double percentBrightness,
               double whiteLuminance
            )
        {
            brightness = percentBrightness;
            luminance = Y;
            wLuminance = whiteLuminance;
            targetGamma = gammaLevel;
            targetY = Math.Pow((percentBrightness), gammaLevel) * whiteLuminance;  
            // Example: brightness 0.5, target gamma 2.2 and white 100 give targetY ≈ 21.76, and a
            // measured Y of 20 gives log(0.2) / log(0.5) ≈ 2.32. A brightness of 1 makes the
            // divisor log(1) zero, so the result is infinite or NaN and MeasuredGamma reads it as
            // 0.
            measuredGamma = Math.Log(Y / whiteLuminance) / Math.Log(percentBrightness);
        }

        [XmlAttribute("TargetGamma")]
        public double TargetGamma
        {
            get
            {
                return targetGamma;
            }
            // Recomputes both derived values from the stored brightness, luminance and white
            // luminance, so those must already be set for the result to match the constructor's.
            set
            {
                targetGamma = value;
                targetY = Math.Pow((brightness), targetGamma) * wLuminance;
                measuredGamma = Math.Log(luminance / wLuminance) / Math.Log(brightness);
            }
        }

        [XmlAttribute("MeasuredGamma")]
        public double MeasuredGamma
        {
            get
            {
                // Non-finite results, such as those from a brightness of 1, are reported as 0; the
                // field keeps the raw value.
                if (double.IsNaN(measuredGamma) ||
                    double.IsNegativeInfinity(measuredGamma) ||
                    double.IsInfinity(measuredGamma)
                    )
                {
                    return 0;
                }
                return measuredGamma;
            }
            set { measuredGamma = value; }

        }

        [XmlAttribute("Brightness")]
        public double Brightness
        {
            get { return brightness; }
            set { brightness = value; }
        }

        [XmlAttribute("TargetY")]
        public double TargetY
        {
            get { return targetY; }
            set { targetY = value; }
        }

        [XmlAttribute("Luminance")]
        public double Luminance
        {
            get { return luminance; }
            set { luminance = value; }

        }

        /// <summary>
        /// In NTSC mode the stored target is scaled by 0.2919, so 21.76 becomes about 6.35; any
        /// other mode returns it unchanged.
        /// </summary>
        public double GetTargetYModeCorrected(LuminanceMode lum)
        {
            switch (lum)
            {
                case LuminanceMode.NTSC:
                    return targetY * 0.2919;
                default:
                    return targetY;
            }
        }

        public double GetLuminanceModeCorrected(LuminanceMode lum)
        {
            switch (lum)
            {
                case LuminanceMode.NTSC:
                    return luminance * 0.2919;
                default:
                    return luminance ;
            }
        }

        [XmlAttribute("WhiteLuminance")]
        public double WhiteLuminance
        {
            get { return wLuminance; }
            set { wLuminance = value; }

        }

    }
}
