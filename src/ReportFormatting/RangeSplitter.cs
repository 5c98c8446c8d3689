using System;
using System.Collections.Generic;

namespace ReportFormatting
{
    /// <summary>A run of consecutive column indices, both ends inclusive.</summary>
    public sealed class LoadCaseRange
    {
        public LoadCaseRange(int absoluteStart, int absoluteEnd)
        {
            AbsoluteStart = absoluteStart;
            AbsoluteEnd = absoluteEnd;
        }

        public int AbsoluteStart { get; }

        public int AbsoluteEnd { get; }
    }

    /// <summary>Splits a count of columns into tables of at most a given width.</summary>
    public static class RangeSplitter
    {
        /// <summary>Split(3, 7) gives 0-2, 3-5, 6-6; a zero count gives no range.</summary>
        public static IList<LoadCaseRange> Split(int perRange, int count)
        {
            if (perRange <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(perRange));
            }

            var ranges = new List<LoadCaseRange>();
            for (long start = 0; start < count; start += perRange)
            {
                ranges.Add(new LoadCaseRange((int)start, (int)Math.Min(count - 1, start + perRange - 1)));
            }

            return ranges;
        }
    }
}
