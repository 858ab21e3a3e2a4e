/*
 * Reduces a list of xyY readings to one xyY by taking the median or the mean of each component on
 * its own, so the result need not equal any single reading. ColorValuePair separately holds six
 * named channel values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelnoNix.ColorScience.ColorSpace;

namespace WelnoNix.ColorScience.Collections
{
    public class XyyCollection : List<xyY>
    {
        public XyyCollection()
            : base()
        {

        }

        /// <summary>
        /// Each component is copied into its own array first, so the sort inside MedianOf reorders
        /// only these copies and never the list.
        /// </summary>
        public xyY Median()
        {
            double[] x = new double[this.Count];
            double[] y = new double[this.Count];
            double[] yy = new double[this.Count];

            int i=0;
            foreach (xyY item in this)
            {
                x[i] = item.XValue;
                y[i] = item.YValue;
                yy[i] = item.YyValue;
                i++;
            }
            return new xyY(MedianOf(x), MedianOf(y), MedianOf(yy));
        }

        public xyY Mean()
        {
            double[] x = new double[this.Count];
            double[] y = new double[this.Count];
            double[] yy = new double[this.Count];

            int i = 0;
            foreach (xyY item in this)
            {
                x[i] = item.XValue;
                y[i] = item.YValue;
                yy[i] = item.YyValue;
                i++;
            }
            return new xyY(MeanOf(x), MeanOf(y), MeanOf(yy));
        }
        private static double MedianOf(double[] v)
        {
            // place all items in an array and sort it      

            // select the middle item if there is an odd number, once we are zero base
            // otherwise, take the average of the 2 middle items
            Array.Sort(v);
            // With 4 values, arraySize is 3 and half is 1, so v[1] and v[2] are averaged; with 5
            // values, arraySize is 4 and half is 2, so v[2] is returned. An empty list gives
            // arraySize -1 and half 0, so v[0] is read and IndexOutOfRangeException is thrown.
            int arraySize = v.Length - 1;  // adjust array size for zero based
            int half = arraySize / 2;
            if (arraySize % 2 == 1)
                return (v[half] + v[half + 1]) / 2;
            return v[half];
        }
        private static double MeanOf(double[] values)
        {
            // Enumerable.Average throws InvalidOperationException on an empty array, so Mean also
            // needs at least one reading.
            return values.Average();
        }

    }
    public class ColorValuePair
    {
        public double red = 0.0;
        public double green = 0.0;
        public double blue = 0.0;
        public double yellow = 0.0;
        public double cyan = 0.0;
        public double magenta = 0.0;
        public ColorValuePair(double r, double g, double b, double y, double c, double m)
        {
            red = r;
            green = g;
            blue = b;
            yellow = y;
            cyan = c;
            magenta = m;
        }

    }
}
