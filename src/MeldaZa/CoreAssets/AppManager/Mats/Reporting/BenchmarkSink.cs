/*
 * Gathers Benchmark objects in a private list in arrival order and renders them as text, one line
 * each; Reset empties the list for the next run.
 */
using System.Collections.Generic;
using System.Text;
using MeldaZa.CoreAssets.GUI.Framework;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting
{
    /// <summary>Collects the benchmarks of one report generation run for its log.</summary>
    public sealed class BenchmarkSink
    {
        private readonly List<Benchmark> benchmarks = new List<Benchmark>();

        public void Add(Benchmark benchmark) => benchmarks.Add(benchmark);

        public void Reset() => benchmarks.Clear();

        /// <summary>
        /// An empty sink yields an empty string; otherwise every line, including the last, ends in
        /// a newline.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var b in benchmarks)
            {
                sb.AppendLine(b.ToString());
            }

            return sb.ToString();
        }
    }
}
