using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ReportFormatting
{
    /// <summary>
    /// Relative column widths of a report table; Normalize scales them to fractions that add up to one.
    /// </summary>
    public sealed class ColumnWidths : IEnumerable<double>
    {
        private readonly double[] widths;

        public ColumnWidths(params double[] widths)
        {
            this.widths = widths ?? throw new ArgumentNullException(nameof(widths));
        }

        public int Length => widths.Length;

        /// <summary>The widths as fractions of their sum; all zero widths stay zero.</summary>
        public double[] Normalize()
        {
            double sum = widths.Sum();
            return sum <= 0 ? widths.ToArray() : widths.Select(w => w / sum).ToArray();
        }

        public double[] ToArray() => Normalize();

        public double[] GetWidths() => Normalize();

        /// <summary>The widths repeated <paramref name="repeat"/> times side by side, normalized over the whole row.</summary>
        public double[] Normalize(int repeat) => new ColumnWidths(Enumerable.Repeat(widths, Math.Max(1, repeat)).SelectMany(w => w).ToArray()).Normalize();

        public double[] GetWidths(int repeat) => Normalize(repeat);

        /// <summary>Indices of the last column of each repeated group but the last: where a group border goes.</summary>
        public int[] GetColumnSpan(int repeat) => Enumerable.Range(1, Math.Max(0, repeat - 1)).Select(i => i * widths.Length - 1).ToArray();

        /// <summary>The normalized widths.</summary>
        public IEnumerator<double> GetEnumerator() => ((IEnumerable<double>)Normalize()).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
