/*
 * Groups a reference xyY, a field xyY and an Offset for each of seven colours, plus a free-text
 * description, into one serializable record. The constructor fills all twenty-one colour slots
 * with zeroed objects, so they read as non-null until a setter stores null, while the description
 * starts null. The properties pass values through with no checks.
 */
using System;
using WelnoNix.ColorScience.ColorSpace;

namespace WelnoNix.ColorScience
{
    /// <summary>
    /// Runtime serialization writes every private field, so xyY and Offset must themselves be
    /// serializable, or serializing an instance throws SerializationException.
    /// </summary>
    [Serializable]
    public class OffsetFile
    {
        private string description;
        /// <summary>
        /// Each colour repeats the same three roles, Ref, Field and Offset. Only the names pair
        /// them, and nothing in this class computes one from the others.
        /// </summary>
        private xyY redRef;
        private xyY redField;
        private Offset redOffset;
        private xyY greenRef;
        private xyY greenField;
        private Offset greenOffset;
        private xyY blueRef;
        private xyY blueField;
        private Offset blueOffset;
        private xyY yellowRef;
        private xyY yellowField;
        private Offset yellowOffset;
        private xyY cyanRef;
        private xyY cyanField;
        private Offset cyanOffset;
        private xyY magentaRef;
        private xyY magentaField;
        private Offset magentaOffset;
        private xyY whiteRef;
        private xyY whiteField;
        private Offset whiteOffset;

        public string Description { get { return description; } set { description = value; } }
       
        /// <summary>
        /// Setters store whatever object is passed, including null, replacing the one made by the
        /// constructor.
        /// </summary>
        public xyY RedRef { get { return redRef; } set { redRef = value; } }
        public xyY RedField { get { return redField; } set { redField = value; } }
        public Offset RedOffset { get { return redOffset; } set { redOffset = value; } }

        public xyY GreenRef { get { return greenRef; } set { greenRef = value; } }
        public xyY GreenField { get { return greenField; } set { greenField = value; } }
        public Offset GreenOffset { get { return greenOffset; } set { greenOffset = value; } }

        public xyY BlueRef { get { return blueRef; } set { blueRef = value; } }
        public xyY BlueField { get { return blueField; } set { blueField = value; } }
        public Offset BlueOffset { get { return blueOffset; } set { blueOffset = value; } }


        public xyY YellowRef { get { return yellowRef; } set { yellowRef = value; } }
        public xyY YellowField { get { return yellowField; } set { yellowField = value; } }
        public Offset YellowOffset { get { return yellowOffset; } set { yellowOffset = value; } }

        public xyY CyanRef { get { return cyanRef; } set { cyanRef = value; } }
        public xyY CyanField { get { return cyanField; } set { cyanField = value; } }
        public Offset CyanOffset { get { return cyanOffset; } set { cyanOffset = value; } }

        public xyY MagentaRef { get { return magentaRef; } set { magentaRef = value; } }
        public xyY MagentaField { get { return magentaField; } set { magentaField = value; } }
        public Offset MagentaOffset { get { return magentaOffset; } set { magentaOffset = value; } }

        public xyY WhiteRef { get { return whiteRef; } set { whiteRef = value; } }
        public xyY WhiteField { get { return whiteField; } set { whiteField = value; } }
        public Offset WhiteOffset { get { return whiteOffset; } set { whiteOffset = value; } }

        /// <summary>
        /// The zeroed xyY values here use the three-value constructor, without the colour tag and
        /// Offset that RGBMeasurement and CalculatedTargets pass.
        /// </summary>
        public OffsetFile()
        {

            redRef = new ColorSpace.xyY(0, 0, 0);
            redField = new ColorSpace.xyY(0, 0, 0);
            redOffset= new Offset();

            greenRef= new ColorSpace.xyY(0, 0, 0);
            greenField = new ColorSpace.xyY(0, 0, 0);
            greenOffset = new Offset();
            
            blueRef= new ColorSpace.xyY(0, 0, 0);
            blueField = new ColorSpace.xyY(0, 0, 0);
            blueOffset = new Offset();
        
            yellowRef = new ColorSpace.xyY(0, 0, 0);
            yellowField= new ColorSpace.xyY(0, 0, 0);
            yellowOffset = new Offset();
        
            cyanRef= new ColorSpace.xyY(0, 0, 0);
            cyanField = new ColorSpace.xyY(0, 0, 0);
            cyanOffset = new Offset();
        
            magentaRef = new ColorSpace.xyY(0, 0, 0);
            magentaField= new ColorSpace.xyY(0, 0, 0);
            magentaOffset = new Offset();
        
            // White is kept here, although RGBMeasurement carries no white entry.
            whiteRef = new ColorSpace.xyY(0, 0, 0);
            whiteField = new ColorSpace.xyY(0, 0, 0);
            whiteOffset = new Offset();
        }
    }
}
