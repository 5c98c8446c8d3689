using ClosedXML.Excel;

namespace Deformatting
{
    /// <summary>
    /// Creates table writers that share this factory's WorkbookContext and its current pixel
    /// widths.
    /// </summary>
    internal sealed class SheetFactory : Reports.TableWriting.ITableWriterFactory
    {
        #region Properties
        /// <summary>
        /// Gets the or sets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public WorkbookContext Context
        {
            get { return this.context; }
            private set { this.context = value; }
        }

        /// <summary>
        /// Gets the or sets the pixel widths.
        /// </summary>
        /// <value>
        /// The pixel widths.
        /// </value>
        public int[] PixelWidths
        {
            get { return this.pixelWidths; }
            set { this.pixelWidths = value; }
        }

        #endregion

        #region Fields
        private WorkbookContext context;
        private int[] pixelWidths;
        #endregion

        #region Constructor
        public SheetFactory(WorkbookContext context)
        {
            this.Context = context;
        }
        #endregion

        #region Generation method
        /// <summary>
        /// Creates a table writer for the given column widths.
        /// </summary>
        public Reports.TableWriting.ITableWriter Create(int headerRowsCount, params double[] columnWidths)
        {
            // When PixelWidths is set, it needs one entry per column width. For example,
            // three pixel widths with four column widths throws. A null PixelWidths skips the
            // check.
            if (this.PixelWidths != null && this.PixelWidths.Length != columnWidths.Length)
            {
                throw new System.ArgumentOutOfRangeException("columnWidths", "The number of column widths expressed in pixels do not match the original column number.");
            }

            // PixelWidths is read here at creation time. Assigning a new array to the factory
            // later does not change writers already returned.
            return new WorksheetTableWriter(this.Context, headerRowsCount, columnWidths) { PixelWidths = this.PixelWidths };
        }
        #endregion
    }
}
