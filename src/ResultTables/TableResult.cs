/*
 * Reports the outcome of ResultsManager.LoadTable: the row count after the call, whether the table
 * had no rows before it, and whether results were already held or were produced.
 */
namespace ResultTables
{
    public sealed class TableResult
    {
        private int rowCount;
        private bool wasEmpty;
        private bool succeeded;

        /// <summary>
        /// LoadTable builds a cached answer as (count, false, true); after a solver call it passes
        /// the earlier emptiness and the result of ProcessTable.
        /// </summary>
        public TableResult(int numOfRows, bool wasEmptyBefore, bool success)
        {
            NumOfRows = numOfRows;
            WasEmptyBefore = wasEmptyBefore;
            Success = success;
        }

        public int NumOfRows
        {
            get
            {
                return rowCount;
            }

            set
            {
                rowCount = value;
            }
        }

        public bool WasEmptyBefore
        {
            get
            {
                return wasEmpty;
            }

            set
            {
                wasEmpty = value;
            }
        }

        public bool Success
        {
            get
            {
                return succeeded;
            }

            set
            {
                succeeded = value;
            }
        }
    }
}
