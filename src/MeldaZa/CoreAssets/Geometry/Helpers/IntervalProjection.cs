/*
 * Maps a value linearly from one interval onto another and then adds a shift. Both range widths
 * are computed once in the constructor. E.g. old [0, 10], new [100, 200] and shift 5 map 4 to 40 +
 * 100 + 5 = 145. A reversed interval flips the direction.
 */
using System;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    /// <summary>
    /// Projection class which can be used to project an interval onto another interval.
    /// Projected value = (X - oldMin) * factor + newMin + shift
    /// </summary>
    public sealed class IntervalProjection
    {
        #region Fields

        private readonly double oldMin;
        private readonly double newMin;
        private readonly double newMax;
        private readonly double shift;
        private readonly double oldRange;
        private readonly double newRange;

        #endregion

        #region Constructors

        public IntervalProjection(double oldMin, double oldMax, double newMin, double newMax, double shift = 0)
        {
            this.oldMin = oldMin;
            this.newMin = newMin;
            this.newMax = newMax;
            this.shift = shift;
            oldRange = oldMax - oldMin;
            newRange = newMax - newMin;
        }

        #endregion

        #region Methods

        public double Project(double origin)
        {
            // A degenerate old interval maps every input to newMax, without the shift.
            if (Math.Abs(oldRange) < 1e-9)
            {
                return newMax;
            }
            return (origin - oldMin) * newRange / oldRange + newMin + shift;
        }

        #endregion
    }
}
