using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Times an operation: each checkpoint records the time elapsed since the benchmark started.
    /// </summary>
    public sealed class Benchmark
    {
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();
        private readonly List<KeyValuePair<string, long>> checkpoints = new List<KeyValuePair<string, long>>();

        public Benchmark(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public void AddCheckpoint(string checkpoint) => checkpoints.Add(new KeyValuePair<string, long>(checkpoint, stopwatch.ElapsedMilliseconds));

        /// <summary>
        /// The name and each checkpoint with its time in milliseconds, one per line.
        /// </summary>
        public override string ToString()
        {
            var text = new StringBuilder(Name);
            foreach (var checkpoint in checkpoints)
            {
                text.AppendLine().Append("  ").Append(checkpoint.Key).Append(": ").Append(checkpoint.Value).Append(" ms");
            }

            return text.ToString();
        }
    }
}
