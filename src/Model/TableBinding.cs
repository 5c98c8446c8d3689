/*
 * Binds a table name to its ResultCollection so the two travel together; both can be replaced
 * after construction.
 */
using ResultTables;

namespace Model;

internal sealed class TableBinding<T>
{
    public TableBinding(string tableName, ResultCollection<T> itemsTable) {
        TableName = tableName;
        ItemsTable = itemsTable;
    }


    public string TableName { get; set; }
    public ResultCollection<T> ItemsTable { get; set; }
}
