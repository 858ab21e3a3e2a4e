/*
 * Drives a pattern generator over a serial port by sending text commands through SetColor.
 * SetColor opens the port if needed, writes the command, pauses 100 ms and reads whatever reply is
 * buffered. The colour methods that send anything, and DisplayPattern, first call Sync. Sync
 * reloads the window or raster image and sends FMTU only on the first call or when the requested
 * pattern type differs from the last one. After that the method sends its colour and level
 * commands. SetResolution and SetFormat send their commands directly and leave the pattern state
 * alone, and the Get methods return fixed lists matching the cases those methods handle.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace WelnoNix.Hardware.ColorGenerators.QuantumData
{
    /// <summary>
    /// All device traffic goes through SetColor, so every command shares the same open-on-demand,
    /// write, pause and read sequence.
    /// </summary>
    public class Qd780 : ICGenBase
    {

        /// <summary>
        /// Stored as given by the constructor and opened by SetColor on first use if it is not
        /// already open.
        /// </summary>
        SerialPort comm;

        /// <summary>
        /// Last pattern type Sync set up. It starts at Windows, so without firstPass a first
        /// Windows request would match it and no window image would ever load.
        /// </summary>
        private PatternType currentPattern = PatternType.Windows;
        /// <summary>
        /// Forces the first Sync to send its commands whatever type is asked for. Sync clears it,
        /// and nothing sets it again.
        /// </summary>
        private bool firstPass = true;
        /// <summary>
        /// Example: a first Red(Windows) sends IMGL Window1, IMGU and FMTU. A following
        /// Green(Windows) sends nothing here. DisplayPattern passes Other, which loads no image but
        /// still sends FMTU and records Other, so the next Windows call reloads Window1.
        /// </summary>
        private void Sync(PatternType pattern)
        {
            if (firstPass || pattern != currentPattern)
            {
                firstPass = false;
                switch (pattern)
                {
                    case PatternType.Windows:
                        SetColor("IMGL Window1");
                        SetColor("IMGU");
                        break;
                    case PatternType.Fields:
                        SetColor("IMGL Raster");
                        SetColor("IMGU");
                        break;
                    default:
                        break;
                }
                // Sent on every change of type, Other included, after any image load.
                SetColor("FMTU");
                // Recorded only after all commands went out. If SetColor throws partway, the old
                // type stays, and a later call with the new type retries the switch.
                currentPattern = pattern;
            }
        }


        /// <summary>
        /// Keeps the port as configured by the caller; nothing is opened until the first command.
        /// </summary>
        public Qd780(SerialPort sPort)
        {
            comm = sPort;
        }

        /// <summary>
        /// Windows and Fields send the same colour commands and differ only in the image Sync
        /// loads. Any other type still runs Sync but sends no colour, and true is returned either
        /// way.
        /// </summary>
        public bool Red(PatternType patternType)
        {
            Sync(patternType);
            switch (patternType)
            {
                case PatternType.Windows:
                    SetColor("XVSG 1,0,0");
                    SetColor("SIRE 100");
                    break;
                case PatternType.Fields:
                    SetColor("XVSG 1,0,0");
                    SetColor("SIRE 100");
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Same sequence as Red, with XVSG 0,1,0.
        /// </summary>
        public bool Green(PatternType patternType)
        {
            Sync(patternType);
            switch (patternType)
            {
                case PatternType.Windows:
                    SetColor("XVSG 0,1,0");
                    SetColor("SIRE 100");
                    break;
                case PatternType.Fields:
                    SetColor("XVSG 0,1,0");
                    SetColor("SIRE 100");
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Same sequence as Red, with XVSG 0,0,1.
        /// </summary>
        public bool Blue(PatternType patternType)
        {
            Sync(patternType);
            switch (patternType)
            {
                case PatternType.Windows:
                    SetColor("XVSG 0,0,1");
                    SetColor("SIRE 100");
                    break;
                case PatternType.Fields:
                    SetColor("XVSG 0,0,1");
                    SetColor("SIRE 100");
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Same sequence as Red, with XVSG 1,1,0.
        /// </summary>
        public bool Yellow(PatternType patternType)
        {
            Sync(patternType);
            switch (patternType)
            {
                case PatternType.Windows:
                    SetColor("XVSG 1,1,0");
                    SetColor("SIRE 100");
                    break;
                case PatternType.Fields:
                    SetColor("XVSG 1,1,0");
                    SetColor("SIRE 100");
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Same sequence as Red, with XVSG 0,1,1.
        /// </summary>
        public bool Cyan(PatternType patternType)
        {
            Sync(patternType);
            switch (patternType)
            {
                case PatternType.Windows:
                    SetColor("XVSG 0,1,1");
                    SetColor("SIRE 100");
                    break;
                case PatternType.Fields:
                    SetColor("XVSG 0,1,1");
                    SetColor("SIRE 100");
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Same sequence as Red, with XVSG 1,0,1.
        /// </summary>
        public bool Magenta(PatternType patternType)
        {
            Sync(patternType);
            switch (patternType)
            {
                case PatternType.Windows:
                    SetColor("XVSG 1,0,1");
                    SetColor("SIRE 100");
                    break;
                case PatternType.Fields:
                    SetColor("XVSG 1,0,1");
                    SetColor("SIRE 100");
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Same sequence as Red, with XVSG 1,1,1; GrayScale with 100 sends exactly these commands.
        /// </summary>
        public bool White(PatternType patternType)
        {
            Sync(patternType);
            switch (patternType)
            {
                case PatternType.Windows:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    break;
                case PatternType.Fields:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// The level is sent as given after XVSG 1,1,1: 35 becomes SIRE 35, and no range check is
        /// made here.
        /// </summary>
        public bool GrayScale(PatternType patternType, int percentGray)
        {
            Sync(patternType);
            switch (patternType)
            {
                case PatternType.Windows:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE " + percentGray.ToString());
                    break;
                case PatternType.Fields:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE " + percentGray.ToString());
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Sends nothing, not even Sync, and reports false.
        /// </summary>
        public bool CustomColor(PatternType patternType, int percentRed, int percentGreen, int percentBlue)
        {
            return false;
        }

        /// <summary>
        /// Like CustomColor, no command is sent and false is returned.
        /// </summary>
        public bool ColorByRgb(PatternType patternType, int r, int g, int b)
        {
            return false;
        }

        /// <summary>
        /// Each of the five entries has a case in SetResolution; a new entry also needs a case
        /// there, or selecting it sends nothing.
        /// </summary>
        public List<PatternResolution> GetSupportedResolutions()
        {
            List<PatternResolution> returnVal = new List<PatternResolution>();
            returnVal.Add(PatternResolution.pat_480i);
            returnVal.Add(PatternResolution.pat_480p);
            returnVal.Add(PatternResolution.pat_720p60);
            returnVal.Add(PatternResolution.pat_1080i60);
            returnVal.Add(PatternResolution.pat_1080p60);
            return returnVal;
        }

        /// <summary>
        /// Each entry has a case in SetFormat.
        /// </summary>
        public List<PatternColorFormat> GetSupportedColorFormats()
        {
            List<PatternColorFormat> returnVal = new List<PatternColorFormat>();
            returnVal.Add(PatternColorFormat.RGB_Digital);
            returnVal.Add(PatternColorFormat.YPbPr_Analog);
            return returnVal;
        }

        /// <summary>
        /// Loads the named format and then sends FMTU, as Sync also does; unlisted values send
        /// nothing. currentPattern is untouched, so the next colour call of the same type skips
        /// Sync's reload.
        /// </summary>
        public void SetResolution(PatternResolution resolution)
        {
            switch (resolution)
            {
                case PatternResolution.pat_480i:
                    SetColor("FMTL 480i60");
                    SetColor("FMTU");
                    break;
                case PatternResolution.pat_480p:
                    SetColor("FMTL 480p60");
                    SetColor("FMTU");
                    break;
                case PatternResolution.pat_720p60:
                    SetColor("FMTL 720p60");
                    SetColor("FMTU");
                    break;
                case PatternResolution.pat_1080i60:
                    SetColor("FMTL 1080i60");
                    SetColor("FMTU");
                    break;
                case PatternResolution.pat_1080p60:
                    SetColor("FMTL 1080p60");
                    SetColor("FMTU");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends XVSI 4 or XVSI 9; other values send nothing and the pattern state is not touched.
        /// </summary>
        public void SetFormat(PatternColorFormat format)
        {
            switch (format)
            {
                case PatternColorFormat.RGB_Digital:
                    SetColor("XVSI 4");
                    break;
                case PatternColorFormat.YPbPr_Analog:
                    SetColor("XVSI 9");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fifteen entries, each with a matching case in DisplayPattern.
        /// </summary>
        public List<Patterns> GetSupportedPatterns()
        {
            List<Patterns> returnVal = new List<Patterns>();
            returnVal.Add(Patterns.Crosshatch);
            returnVal.Add(Patterns.Multiburst);
            returnVal.Add(Patterns.Sharpness);
            returnVal.Add(Patterns.BlackPluge);
            returnVal.Add(Patterns.WhitePluge);
            returnVal.Add(Patterns.HorizontalStaircase);
            returnVal.Add(Patterns.Checkerbox);
            returnVal.Add(Patterns.Focus);
            returnVal.Add(Patterns.Overscan);
            returnVal.Add(Patterns.ColorDecoderAdjust);
            returnVal.Add(Patterns.ColorDecoderCheck);
            returnVal.Add(Patterns.Ramp);
            returnVal.Add(Patterns.Convergence);
            returnVal.Add(Patterns.Staircase);
            returnVal.Add(Patterns.ZonePlate);
            return returnVal;
        }

        /// <summary>
        /// Sync(Other) sends FMTU, also reloading nothing, and marks the state Other so a later
        /// colour call reloads its window or raster. Each pattern sets XVSG 1,1,1 and SIRE 100
        /// before loading its image and sending IMGU.
        /// </summary>
        public bool DisplayPattern(Patterns pattern)
        {
            Sync(PatternType.Other);
            switch (pattern)
            {
                case Patterns.Crosshatch:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL CrossHtch");
                    SetColor("IMGU");
                    break;
                case Patterns.Multiburst:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL Multibrst");
                    SetColor("IMGU");
                    break;
                case Patterns.Sharpness:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL Regulate");
                    SetColor("IMGU");
                    break;
                case Patterns.BlackPluge:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL Pluge");
                    SetColor("IMGU");
                    break;
                case Patterns.WhitePluge:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL HiLoTrk");
                    SetColor("IMGU");
                    break;
                case Patterns.HorizontalStaircase:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL H_Stair");
                    SetColor("IMGU");
                    break;
                case Patterns.Checkerbox:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL Checker");
                    SetColor("IMGU");
                    break;
                case Patterns.Focus:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL Focus");
                    SetColor("IMGU");
                    break;
                case Patterns.Overscan:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL Overscan");
                    SetColor("IMGU");
                    break;
                case Patterns.ColorDecoderAdjust:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL DecodAdj");
                    SetColor("IMGU");
                    break;
                case Patterns.ColorDecoderCheck:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL DecodChk");
                    SetColor("IMGU");
                    break;
                case Patterns.Ramp:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL Ramp");
                    SetColor("IMGU");
                    break;
                case Patterns.Convergence:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL Converge");
                    SetColor("IMGU");
                    break;
                case Patterns.Staircase:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL Staircase");
                    SetColor("IMGU");
                    break;
                case Patterns.ZonePlate:
                    SetColor("XVSG 1,1,1");
                    SetColor("SIRE 100");
                    SetColor("IMGL ZonePlate");
                    SetColor("IMGU");
                    break;
                // Unlisted patterns still go through Sync and return true.
                default:
                    break;
            }
            return true;
        }

        #region internal methods

        /// <summary>
        /// Returns whatever the device has sent within the pause. Each command goes out followed by
        /// Environment.NewLine and then by the port's NewLine that WriteLine adds.
        /// </summary>
        private string SetColor(string command)
        {
            if (!comm.IsOpen)
            {
                comm.Open();
            }
            // An IOException on the first write gets one retry after 200 ms. A second IOException
            // is not caught and reaches the caller.
            try
            {
                comm.WriteLine(command + Environment.NewLine);
                // ReadExisting returns only bytes already buffered, so this pause gives the reply
                // time to arrive. It also paces commands: a first Red call sends five commands and
                // blocks about half a second.
                Thread.Sleep(100);
            }
            catch (System.IO.IOException)
            {
                Thread.Sleep(200);
                comm.WriteLine(command + Environment.NewLine);
            }
            // A TimeoutException here shows a modal message box and returns the string Failure in
            // place of a reply.
            try
            {
                return comm.ReadExisting();
            }
            catch (System.TimeoutException)
            {
                System.Windows.MessageBox.Show("The connection to the HDG-4000 has timed out.  Please check the serial port settings and try again.", "Device Timeout", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return "Failure";
            }
        }
        #endregion internal methods
    }
}
