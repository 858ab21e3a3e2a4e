/*
 * Checks that BoxCarAverage averages only its newest values up to capacity, starts over when a
 * value jumps away, and keeps the newest when capacity shrinks.
 */
using WelnoNix.CommonLibrary.CpMath;
using Xunit;

namespace WelnoNix.Tests
{
    public class CommonLibraryTests
    {
        [Fact]
        public void BoxCarAverageKeepsCapacityAndResetsOnAJump()
        {
            BoxCarAverage average = new BoxCarAverage(3);
            average.AddValue(100);
            average.AddValue(101);
            average.AddValue(102);
            average.AddValue(103);
            // After 100 drops out of the three-value window, 101, 102 and 103 average 102.
            Assert.Equal(102, average.Average, 6);
            average.AddValue(110);
            Assert.Equal(110, average.Average, 6);
            average.AddValue(111);
            average.Capacity = 1;
            Assert.Equal(111, average.Average, 6);
        }
    }
}
