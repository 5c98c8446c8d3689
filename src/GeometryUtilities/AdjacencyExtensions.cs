/*
 * Merges neighbouring ranges of a sequence into longer runs. It walks the source once, extending
 * the current run while the caller's predicate says the run's end touches the next range's start,
 * and emitting the run when it doesn't. Because this is an iterator, the argument checks run only
 * when enumeration starts.
 */
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.Infrastructure.Data;
using Segments;

namespace GeometryUtilities
{
    internal static class AdjacencyExtensions
    {
        public static IEnumerable<LineRange<T>> WhereAdjacent<T>(this IEnumerable<LineRange<T>> source, Func<T, T, bool> isAdjacent)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (isAdjacent == null)
            {
                throw new ArgumentNullException("isAdjacent");
            }

            using (var enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                {
                    // An empty source yields nothing.
                    yield break;
                }

                var run = enumerator.Current;
                while (enumerator.MoveNext())
                {
                    if (isAdjacent(run.End, enumerator.Current.Start))
                    {
                        // The merged run keeps its first start and takes the latest end.
                        run = run.Create(run.Start, enumerator.Current.End);
                    }
                    else
                    {
                        yield return run;
                        run = enumerator.Current;
                    }
                }

                // The final run is emitted after the loop, so a one-element source yields that
                // element.
                yield return run;
            }
        }
    }
}
