/*
 * Defines options that carry a caller-supplied id. DynamicItemsOption extends IdentifiedOption
 * with a required table binding whose item type is the generic parameter, and it starts enabled.
 */
using System;
using Model;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace ReportHelpers
{
    /// <inheritdoc />
    internal sealed class DynamicItemsOption<T> : IdentifiedOption
    {
        /// <inheritdoc />
        public DynamicItemsOption(TableBinding<T> dynamicItemsTable, string id, Option parent, string bookmarkName = null)
                                : base(parent, id, bookmarkName)
        {
            IsEnabled = true;
            // A null binding throws, so DynamicItemsTable is never null; the id is not checked.
            DynamicItemsTable = dynamicItemsTable ?? throw new ArgumentNullException(nameof(dynamicItemsTable));
        }

        /// <inheritdoc />
        public TableBinding<T> DynamicItemsTable { get; }
    }

    /// <inheritdoc />
    internal class IdentifiedOption : Option
    {
        private readonly string _id;

        /// <inheritdoc />
        public IdentifiedOption(Option parent, string id, string bookmarkName = null)
                            : base(parent, bookmarkName)
        {
            // The id is stored as given, including null; nothing here checks it against other
            // options.
            _id = id;
        }

        /// <inheritdoc />
        public string Id => _id;
    }
}
