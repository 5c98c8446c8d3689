/*
 * A List<T> of result rows that also carries a per-row item count, a list of messages about the
 * table and a check flag that starts true. ResultsManager creates one per load combination and
 * table kind and shares it between the solver results and its own ResultTable wrapper.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;

namespace ResultTables
{
    public sealed class ResultCollection<T> : List<T>
    {
        private int itemsPerRow;
        private readonly List<OutputMessage> tableMessages = new List<OutputMessage>();
        private bool checkResult = true;

        public ResultCollection(int itemsPerRow)
        {
            ItemsPerRow = itemsPerRow;
        }

        /// <summary>
        /// Leaves ItemsPerRow at 0; ResultsManager passes 1 only for the moment and soil
        /// collections.
        /// </summary>
        public ResultCollection()
        {
        }

        public ResultCollection(IEnumerable<T> collection, int itemsPerRow) : base(collection)
        {
            ItemsPerRow = itemsPerRow;
        }

        public int ItemsPerRow
        {
            get
            {
                return itemsPerRow;
            }

            set
            {
                itemsPerRow = value;
            }
        }

        public List<OutputMessage> TableMessages
        {
            get
            {
                return tableMessages;
            }
        }

        public bool CheckResult
        {
            get
            {
                return checkResult;
            }

            set
            {
                checkResult = value;
            }
        }
    }
}
