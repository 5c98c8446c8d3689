/*
 * Wraps one untyped result list together with the node and element ranges already loaded into it.
 * ResultsManager checks these ranges to decide whether a request can be answered without calling
 * the solver again.
 */
using System;
using System.Collections;

namespace ResultTables
{
    internal sealed class ResultTable
    {
        private IList items;
        private readonly IntRange nodesRange = new IntRange();
        private readonly IntRange elementsRange = new IntRange();

        /// <summary>
        /// Leaves ItemsTable null until it is assigned; Count then throws, while Clear skips the
        /// list and still resets both ranges.
        /// </summary>
        public ResultTable()
        {
        }

        public ResultTable(IList itemsTable)
        {
            ItemsTable = itemsTable ?? throw new ArgumentNullException("itemsTable");
        }

        public IList ItemsTable
        {
            get
            {
                return items;
            }

            set
            {
                items = value;
            }
        }

        public IntRange NodesRange
        {
            get
            {
                return nodesRange;
            }
        }

        public IntRange ElementsRange
        {
            get
            {
                return elementsRange;
            }
        }

        public int Count
        {
            get
            {
                return ItemsTable.Count;
            }
        }

        public void Clear()
        {
            ItemsTable?.Clear();
            NodesRange.Clear();
            ElementsRange.Clear();
        }

        /// <summary>
        /// Only Node maps to NodesRange; every other kind, including None, gets ElementsRange.
        /// </summary>
        public IntRange GetRange(AffectedItemKind kind)
        {
            if (kind != AffectedItemKind.Node)
            {
                return ElementsRange;
            }

            return NodesRange;
        }
    }
}
