using System.Windows.Media;

namespace App.Grid
{
    /// <summary>
    /// Base of the results grid rows in App.Grid: each row reaches its column text, value and
    /// background by a zero-based column index. The row classes override one of the families
    /// below; every family answers false (no such column) unless overridden.
    /// </summary>
    public abstract class GridRowBase
    {
        /// <summary>Sets a column's text through whichever family the row implements; false when the row has no such column.</summary>
        public bool SetCellText(int column, string text)
        {
            return SetText(column, text) || SetTextAt(column, text) || TrySetText(column, text) || TrySetCellText(column, text);
        }

        /// <summary>A column's text, or null when the row has no such column.</summary>
        public string GetCellText(int column)
        {
            return GetText(column, out var t) || GetTextAt(column, out t) || TryGetText(column, out t) || TryGetCellText(column, out t) ? t : null;
        }

        protected virtual bool GetText(int column, out string text) { text = null; return false; }

        protected virtual bool SetText(int column, string text) => false;

        protected virtual bool GetValue(int column, out CellValue value) { value = null; return false; }

        protected virtual bool SetValue(int column, CellValue value) => false;

        protected virtual bool GetBackground(int column, out Brush background) { background = null; return false; }

        protected virtual bool SetBackground(int column, Brush background) => false;

        protected virtual bool GetTextAt(int column, out string text) { text = null; return false; }

        protected virtual bool SetTextAt(int column, string text) => false;

        protected virtual bool GetValueAt(int column, out CellValue value) { value = null; return false; }

        protected virtual bool SetValueAt(int column, CellValue value) => false;

        protected virtual bool GetBackgroundAt(int column, out Brush background) { background = null; return false; }

        protected virtual bool SetBackgroundAt(int column, Brush background) => false;

        protected virtual bool TryGetText(int column, out string text) { text = null; return false; }

        protected virtual bool TrySetText(int column, string text) => false;

        protected virtual bool TryGetValue(int column, out CellValue value) { value = null; return false; }

        protected virtual bool TrySetValue(int column, CellValue value) => false;

        protected virtual bool TryGetBackground(int column, out Brush background) { background = null; return false; }

        protected virtual bool TrySetBackground(int column, Brush background) => false;

        protected virtual bool TryGetBrush(int column, out Brush background) { background = null; return false; }

        protected virtual bool TrySetBrush(int column, Brush background) => false;

        protected virtual bool TryGetCellText(int column, out string text) { text = null; return false; }

        protected virtual bool TrySetCellText(int column, string text) => false;

        protected virtual bool TryGetCellValue(int column, out CellValue value) { value = null; return false; }

        protected virtual bool TrySetCellValue(int column, CellValue value) => false;

        protected virtual bool TryGetCellBackground(int column, out Brush background) { background = null; return false; }

        protected virtual bool TrySetCellBackground(int column, Brush background) => false;
    }
}
