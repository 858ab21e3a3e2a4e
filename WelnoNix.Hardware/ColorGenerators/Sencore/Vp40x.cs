/*
 * Drives a pattern generator over a serial port by writing text commands one at a time through
 * SetColor, which opens the port on first use, pauses after each write and returns whatever reply
 * bytes are buffered. Each colour method first calls Sync, which re-sends a layout image and FMTU
 * only when the PatternType differs from the last one sent. It then sends XVSG with three 0/1
 * flags and SIRE with a level. DisplayPattern syncs to PatternType.Other and loads a named image,
 * and SetFormat loads a named format. The two supported-list methods name exactly the values those
 * switches handle.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;



namespace WelnoNix.Hardware.ColorGenerators.Sencore
{
    public class Vp40x : ICGenBase
    {
        /// <summary>
        /// Supplied by the caller and opened lazily by SetColor on the first command; nothing in
        /// this class closes it, so closing is left to whoever owns the port.
        /// </summary>
        SerialPort comm;

        /// <summary>
        /// Last PatternType passed to Sync; Sync compares against it on every call so the layout
        /// image is re-sent only when the type changes.
        /// </summary>
        PatternType currentPattern = PatternType.Windows;
        /// <summary>
        /// Forces the first Sync to send its commands; without it a first Red(PatternType.Windows)
        /// would equal the initial currentPattern and send no layout at all.
        /// </summary>
        bool firstPass = true;

        public Vp40x(SerialPort sPort)
        {
            comm = sPort;
        }
           
        #region ICGenBase Members


        /// <summary>
        /// The Windows and Fields branches send the same two commands, so the two layouts differ
        /// only through what Sync sends. Any other PatternType still runs Sync but sends no colour,
        /// and true is returned in every case without looking at the device reply.
        /// </summary>
        public bool Red(PatternType patternType)
        {
            // Example: Red(Windows) on a fresh instance sends IMGL Window1, IMGU, FMTU, XVSG
            // 1,0,0, SIRE 100; a following Green(Windows) sends only XVSG 0,1,0 and SIRE 100.
            Sync(patternType);
           
             switch(patternType)
             {
                 case PatternType.Windows:
                 SetColor("XVSG 1,0,0");
                 SetColor("SIRE 100");
                 break;
                 case PatternType.Fields:
                 SetColor("XVSG 1,0,0");
                 SetColor("SIRE 100");
                 break;
             }

            return true;
        }       
        
        public bool Green(PatternType patternType)
        {
            Sync(patternType);
           
            switch(patternType)
            {
                case PatternType.Windows:
                 SetColor("XVSG 0,1,0");
                 SetColor("SIRE 100");
                break;
                case PatternType.Fields:
                 SetColor("XVSG 0,1,0");
                 SetColor("SIRE 100");
                break;
            }
            return true;
        }

        public bool Blue(PatternType patternType)
        {
            Sync(patternType);
           
            switch(patternType)
            {
                case PatternType.Windows:
                 SetColor("XVSG 0,0,1");
                 SetColor("SIRE 100");
                break;
                case PatternType.Fields:
                 SetColor("XVSG 0,0,1");
                 SetColor("SIRE 100");
                break;
            }
            return true;
        }

        public bool Yellow(PatternType patternType)
        {
            Sync(patternType);
           
               switch(patternType)
            {
                case PatternType.Windows:
                 SetColor("XVSG 1,1,0");
                 SetColor("SIRE 100");
                 break;
                case PatternType.Fields:
                 SetColor("XVSG 1,1,0");
                 SetColor("SIRE 100");
                 break;
            }
            return true;
        }

        public bool Cyan(PatternType patternType)
        {
            Sync(patternType);
           
               switch(patternType)
            {
                case PatternType.Windows:
                 SetColor("XVSG 0,1,1");
                 SetColor("SIRE 100");
                break;
                case PatternType.Fields:
                 SetColor("XVSG 0,1,1");
                 SetColor("SIRE 100");
                break;
            }
            return true;
        }

        public bool Magenta(PatternType patternType)
        {
            Sync(patternType);
           
               switch(patternType)
            {
                case PatternType.Windows:
                 SetColor("XVSG 1,0,1");
                 SetColor("SIRE 100");
                break;
                case PatternType.Fields:
                 SetColor("XVSG 1,0,1");
                 SetColor("SIRE 100");
                break;
            }
            return true;
        }

        public bool White(PatternType patternType)
        {
            Sync(patternType);
          
               switch(patternType)
            {
                case PatternType.Windows:
                 SetColor("XVSG 1,1,1");
                 SetColor("SIRE 100");
                break;
                case PatternType.Fields:
                 SetColor("XVSG 1,1,1");
                 SetColor("SIRE 100");
                break;
            }
            return true;
        }

        /// <summary>
        /// Uses the same flags as White and puts percentGray into the SIRE command, so GrayScale(t,
        /// 100) sends exactly what White(t) sends; the value is not range-checked, so 50 becomes
        /// "SIRE 50" and -5 is sent as "SIRE -5".
        /// </summary>
        public bool GrayScale(PatternType patternType, int percentGray)
        {
            Sync(patternType);
          
               switch(patternType)
            {
                case PatternType.Windows:
                 SetColor("XVSG 1,1,1");
                 SetColor("SIRE " + percentGray.ToString());
                break;
                case PatternType.Fields:
                 SetColor("XVSG 1,1,1");
                 SetColor("SIRE " + percentGray.ToString());
                break;
            }
            return true;
        }        

        public bool CustomColor(PatternType patternType, int percentRed, int percentGreen, int percentBlue)
        {
            return false;
        }

        public bool ColorByRgb(PatternType patternType, int r, int g, int b)
        {
            return false;
        }

        public List<PatternResolution> GetSupportedResolutions()
        {
            List<PatternResolution> t = new List<PatternResolution>();

            return t;
        }
        
        /// <summary>
        /// Each of these ten values has a case in SetFormat; a format added here without a matching
        /// case there would be offered to callers, but SetFormat would send nothing for it.
        /// </summary>
        public List<PatternColorFormat> GetSupportedColorFormats()
        {
            List<PatternColorFormat> t = new List<PatternColorFormat>();

            t.Add(PatternColorFormat._480i30);
            t.Add(PatternColorFormat._480p60);
            t.Add(PatternColorFormat._720p60);
            t.Add(PatternColorFormat._1080i30);
            t.Add(PatternColorFormat._1080p60);     
            
            t.Add(PatternColorFormat._480i30_DVI);
            t.Add(PatternColorFormat._480p60_DVI);
            t.Add(PatternColorFormat._720p60_DVI);
            t.Add(PatternColorFormat._1080i30_DVI);
            t.Add(PatternColorFormat._1080p60_DVI);  

            return t;
        }

        public void SetResolution(PatternResolution resolution)
        {
           
        }

        /// <summary>
        /// Sends FMTL with the format's name, then FMTU; a value with no case sends no command and
        /// raises no error. currentPattern is left as it is, so the next colour call with an
        /// unchanged type still skips Sync's commands.
        /// </summary>
        public void SetFormat(PatternColorFormat format)
        {
            switch (format)
            {
                
                case PatternColorFormat._480i30:
                        SetColor("FMTL 480i30");
                        SetColor("FMTU");
                break;
                case PatternColorFormat._480p60:
                        SetColor("FMTL 480p60");
                        SetColor("FMTU");
                break;
                case PatternColorFormat._720p60:
                        SetColor("FMTL 720p60");
                        SetColor("FMTU");
                break;
                case PatternColorFormat._1080i30:
                        SetColor("FMTL 1080i30");
                        SetColor("FMTU");
                break;
                case PatternColorFormat._1080p60:
                        SetColor("FMTL 1080p60");
                        SetColor("FMTU");
                break;
                case PatternColorFormat._480i30_DVI:
                        SetColor("FMTL 480i30_DVI");
                        SetColor("FMTU");
                break;
                case PatternColorFormat._480p60_DVI:
                        SetColor("FMTL 480p60_DVI");
                        SetColor("FMTU");
                break;
                case PatternColorFormat._720p60_DVI:
                        SetColor("FMTL 720p60_DVI");
                        SetColor("FMTU");
                break;
                case PatternColorFormat._1080i30_DVI:
                        SetColor("FMTL 1080i30_DVI");
                        SetColor("FMTU");
                break;
                case PatternColorFormat._1080p60_DVI:
                        SetColor("FMTL 1080p60_DVI");
                        SetColor("FMTU");
                break;
              
            }            
        }

        /// <summary>
        /// Lists the fourteen patterns DisplayPattern has cases for; keep both in step, because a
        /// value missing from DisplayPattern's switch sends nothing yet still returns true.
        /// </summary>
        public List<Patterns> GetSupportedPatterns()
        {
            List<Patterns> t = new List<Patterns>();
            
            t.Add(Patterns.Crosshatch);
            t.Add(Patterns.Multiburst);
            t.Add(Patterns.Sharpness);
            t.Add(Patterns.BlackPluge);
            t.Add(Patterns.WhitePluge);
            t.Add(Patterns.Convergence);
            t.Add(Patterns.ColorDecoderAdjust);
            t.Add(Patterns.ColorDecoderCheck);
            t.Add(Patterns.Checkerboard);
            t.Add(Patterns.Focus);
            t.Add(Patterns.HiLoTrack);
            t.Add(Patterns.Staircase);
            t.Add(Patterns.Ramp);
            t.Add(Patterns.Overscan);

            return t;
        }

        public bool DisplayPattern(Patterns pattern)
        {         
            // Recording PatternType.Other makes the next Windows or Fields colour call differ from
            // currentPattern, so Sync re-sends Window1 or Raster after a pattern image was loaded;
            // for Other itself Sync sends only FMTU.
            Sync(PatternType.Other);
                         
            switch(pattern)
            {
                case Patterns.Crosshatch:
                        // Every case first sends the same XVSG 1,1,1 and SIRE 100 pair that White
                        // sends, then loads its named image with IMGL followed by IMGU.
                        SetColor("XVSG 1,1,1");
                        SetColor("SIRE 100");
                        SetColor("IMGL Crosshtch");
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
                case Patterns.Convergence:
                        SetColor("XVSG 1,1,1");
                        SetColor("SIRE 100");
                        SetColor("IMGL Converge");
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
                case Patterns.Checkerboard:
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
                case Patterns.HiLoTrack:
                        SetColor("XVSG 1,1,1");
                        SetColor("SIRE 100");
                        SetColor("IMGL HiLoTrk");
                        SetColor("IMGU");
                    break;
                case Patterns.Staircase:
                        SetColor("XVSG 1,1,1");
                        SetColor("SIRE 100");
                        SetColor("IMGL H_Stair");
                        SetColor("IMGU");
                    break;
                case Patterns.Ramp:
                        SetColor("XVSG 1,1,1");
                        SetColor("SIRE 100");
                        SetColor("IMGL Ramp");
                        SetColor("IMGU");
                    break;
                case Patterns.Overscan:
                        SetColor("XVSG 1,1,1");
                        SetColor("SIRE 100");
                        SetColor("IMGL Overscan");
                        SetColor("IMGU");
                    break;
            }                      

            return true;
        }

        #endregion
        
        /// <summary>
        /// Sends any command, not only colours, and returns the reply text. Open is called only
        /// when the port is closed, and exceptions it throws, such as when the port is already in
        /// use, are not caught here. Every caller in this class discards the returned string.
        /// </summary>
        private string SetColor(string command)
        {
            if (!comm.IsOpen)
            {
                comm.Open();
            }
            try
            {
                // SerialPort.WriteLine appends the port's own NewLine after the text, so each
                // command ends with Environment.NewLine followed by that terminator.
                comm.WriteLine(command + Environment.NewLine);
                // ReadExisting does not wait for data, so this pause is what gives the reply time
                // to reach the input buffer before it is read.
                System.Threading.Thread.Sleep(100);
            }
            catch (System.IO.IOException)
            {
                // One retry after a longer pause; if this second write also throws, the exception
                // leaves SetColor. This path reads without the 100 ms wait.
                System.Threading.Thread.Sleep(200);
                comm.WriteLine(command + Environment.NewLine);

            }
          
            try 
            { 
                return comm.ReadExisting();
            }
            catch(TimeoutException)
            {
                // Shows a modal warning on the calling thread and returns the literal "Failure" in
                // place of reply text.
                MessageBox.Show("The connection to the HDG-4000 has timed out.  Please check the serial port settings and try again.", "Device Timeout", MessageBoxButton.OK, MessageBoxImage.Warning);
                return "Failure";
            }
        }

        private void Sync(PatternType pattern)
        {
            // True on the first call and whenever the type changes; for example Windows, Windows,
            // Fields sends layout commands on the first and third calls only.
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
                }

                // FMTU is sent for every type, including ones with no IMGL case such as Other.
                SetColor("FMTU");

                // Updated only after all of the commands above were sent.
                currentPattern = pattern;
            }
        }
    }
}
