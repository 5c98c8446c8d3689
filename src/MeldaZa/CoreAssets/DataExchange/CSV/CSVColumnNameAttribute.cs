using System;

namespace MeldaZa.CoreAssets.DataExchange.CSV
{
    /// <summary>
    /// The name of the CSV column that holds the marked property of a definition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CSVColumnNameAttribute : Attribute
    {
        public CSVColumnNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
