/*
 * Carries three offsets, which stay 0.0 after the empty constructor, and maps each to an XML
 * attribute for XmlSerializer.
 */
using System;
using System.Xml.Serialization;

namespace WelnoNix.ColorScience.ColorSpace
{
    [Serializable]
    public class Offset
    {
        private double xOffset;

        private double yOffset;

        private double yyOffset;

        public Offset()
        {
        }

        /// <summary>
        /// The attribute names fix the XML form; changing them changes what this class reads and
        /// writes.
        /// </summary>
        [XmlAttribute("XOffset")]
        public double XOffset
        {
            get
            {
                return this.xOffset;
            }
            set
            {
                this.xOffset = value;
            }
        }

        [XmlAttribute("YOffset")]
        public double YOffset
        {
            get
            {
                return this.yOffset;
            }
            set
            {
                this.yOffset = value;
            }
        }

        [XmlAttribute("YyOffset")]
        public double YyOffset
        {
            get
            {
                return this.yyOffset;
            }
            set
            {
                this.yyOffset = value;
            }
        }
    }
}
