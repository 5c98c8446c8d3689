using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Grid
{
    /// <summary>
    /// The definition grid of the project data views. In <see cref="ColumnsSizeMode.MaintainMaxSize"/>
    /// a column keeps the widest width it has had.
    /// </summary>
    public class BaseGridControl : GridControl, IDisposable
    {
        private readonly Dictionary<GridViewColumn, double> maxWidths = new Dictionary<GridViewColumn, double>();

        public event EventHandler EditCanceled;

        public ColumnsSizeMode ColumnsSizeMode { get; set; }

        /// <summary>
        /// Gives each column at least the widest width it has had.
        /// </summary>
        public void KeepMaxWidthColumns()
        {
            foreach (var column in Columns)
            {
                var width = column.Width.Value;
                if (maxWidths.TryGetValue(column, out var max) && max > width)
                {
                    column.Width = new GridViewLength(max, column.Width.UnitType);
                }
                else
                {
                    maxWidths[column] = width;
                }
            }
        }

        /// <summary>
        /// Applies the width rule of <see cref="ColumnsSizeMode"/>: the widest widths kept, or widths fitted to the content.
        /// </summary>
        public void ApplyMaxWidthConstraints()
        {
            if (ColumnsSizeMode == ColumnsSizeMode.MaintainMaxSize)
            {
                KeepMaxWidthColumns();
            }
            else if (ColumnsSizeMode == ColumnsSizeMode.AdjustAutomatically)
            {
                AutoSizeColumns();
            }
        }

        /// <summary>
        /// Fits every column to its content (the remembered widest widths are forgotten).
        /// </summary>
        public void AutoSizeColumns()
        {
            maxWidths.Clear();
            foreach (var column in Columns)
            {
                column.Width = new GridViewLength(1, GridViewLengthUnitType.Auto);
            }
        }

        /// <summary>
        /// The width the grid needs for all its columns (0: none given).
        /// </summary>
        public double ReferenceWidth { get; set; }

        /// <summary>
        /// Gives the grid its <see cref="ReferenceWidth"/>, then applies the width rule of the columns.
        /// </summary>
        public void RefreshColumnWidths()
        {
            if (ReferenceWidth > 0)
            {
                Width = ReferenceWidth;
            }

            ApplyMaxWidthConstraints();
        }

        /// <summary>
        /// The headers of the columns, one per line.
        /// </summary>
        public string GetDesription() => string.Join(Environment.NewLine, Columns.Select(column => column.Header?.ToString()).Where(header => !string.IsNullOrEmpty(header)));

        public new bool CancelEdit()
        {
            var cancelled = base.CancelEdit();
            EditCanceled?.Invoke(this, EventArgs.Empty);
            return cancelled;
        }

        public void Dispose() => maxWidths.Clear();
    }
}
