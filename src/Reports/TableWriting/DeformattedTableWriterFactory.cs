/*
 * Creates a new DeformattedTableWriter for each table, all sharing one TextDeformatter. The
 * deformatter is checked for null once here, because the writer's constructor stores it without a
 * check.
 */
using Deformatting;
using TextUtilities;

using System;

namespace Reports.TableWriting
{
    internal sealed class DeformattedTableWriterFactory : ITableWriterFactory
    {
        private readonly TextDeformatter textDeformatter;

        public DeformattedTableWriterFactory(TextDeformatter textDeformatter)
        {
            if (textDeformatter == null)
            {
                throw new ArgumentNullException(nameof(textDeformatter));
            }

            this.textDeformatter = textDeformatter;
        }

        public ITableWriter Create(int headerRowsCount, params double[] columnWidths)
        {
            return new DeformattedTableWriter(textDeformatter, headerRowsCount, columnWidths);
        }
    }
}
