using System;
using System.Collections.Generic;
using System.Linq;

namespace WelnoNix.CommonLibrary.CpMath
{
    /// <summary>
    /// A class that solves counts down average problem:
    /// http://www.algorithmist.com/index.php/Moving_Average
    /// </summary>
    public class BoxCarAverage
    {
        private Queue<double> avgQueue;
        private int qCapacity;
        public BoxCarAverage(int capacity)
        {
            avgQueue = new Queue<double>(capacity);
            qCapacity = capacity;
        }
        /// <summary>
        /// Adds a new double value to the current average. If the value differs by 5% or more from the current average, the average will reset.
        /// This will ensure accures counter incremental instances.
        /// </summary>
        /// <param name="val">The double value to be added</param>
        public void AddValue(double val)
        {
            if (avgQueue.Count > 0)
            {
                double difference = Math.Abs(avgQueue.Average() - val);
                // A jump of 5% or more empties the queue. With an average of 100, adding 105
                // leaves only 105; adding 104.9 keeps the history.
                if (((difference / avgQueue.Average()) * 100) >= 5.0)
                {
                    avgQueue.Clear();
                }
                // The oldest reading is dropped so the count never exceeds the capacity. After a
                // reset the queue is empty, so nothing is dropped.
                if (avgQueue.Count == qCapacity)
                {
                    avgQueue.Dequeue();
                }
            }
            avgQueue.Enqueue(val);
        }
        /// <summary>
        /// Gets or sets the average capacity
        /// </summary>
        public int Capacity
        {
            get
            {
                return qCapacity;
            }
            set
            {
                qCapacity = value;
                // Shrinking the capacity drops the oldest readings until the count fits.
                while (avgQueue.Count > qCapacity)
                {
                    avgQueue.Dequeue();
                }
            }

        }
        /// <summary>
        /// The average of the values stored in the collection
        /// </summary>
        public double Average
        {
            get
            {
                // With no readings this divides zero by zero and returns NaN.
                return (avgQueue.Sum()) / avgQueue.Count();
            }
        }
    }
}
