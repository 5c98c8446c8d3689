/*
 * Describes one result table to fetch: result kind, table kind, load-combination index and whether
 * it covers nodes, elements or neither. ResultsManager uses these values to pick a table and its
 * stored range.
 */
using ResultTables;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Core
{
    public sealed class TableSpecification
    {
        private ResultKind resultType;
        private TableKind tableType;
        /// <summary>
        /// Starts at -1, which only the envelope tables can take because they ignore the index; any
        /// per-combination table needs a valid position set first.
        /// </summary>
        private int combinationIndex = -1;
        private AffectedItemKind affectedItem;

        public ResultKind ResultType
        {
            get
            {
                return resultType;
            }

            set
            {
                resultType = value;
            }
        }

        public TableKind TableType
        {
            get
            {
                return tableType;
            }

            set
            {
                tableType = value;
            }
        }

        public int CombinationIndex
        {
            get
            {
                return combinationIndex;
            }

            set
            {
                combinationIndex = value;
            }
        }

        public AffectedItemKind AffectedItem
        {
            get
            {
                return affectedItem;
            }

            set
            {
                affectedItem = value;
            }
        }

        /// <summary>
        /// Member-wise copy of enums and an int, so the copy can be changed without touching this
        /// instance, as ResultsManager does when it derives a companion table.
        /// </summary>
        public TableSpecification Clone()
        {
            return new TableSpecification
            {
                AffectedItem = AffectedItem,
                CombinationIndex = CombinationIndex,
                TableType = TableType,
                ResultType = ResultType
            };
        }
    }
}
