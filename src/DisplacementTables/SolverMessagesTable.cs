/*
 * Lists the solver's output messages in a single column, created with 0 as its first argument and
 * with no header written. Each OutputMessage's text goes into one cell, in the order
 * Results.SolverMessages enumerates them.
 */
using Reports.TableWriting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;

namespace DisplacementTables
{
    internal sealed class SolverMessagesTable : MatsTableBase
    {
        public SolverMessagesTable(MatsReportingModel model) : base(model)
        {
        }

        public override void Write(ITableWriterFactory writer)
        {
            using (var table = writer.Create(0, new double[] { 1 }))
            {
                foreach (OutputMessage solverMessage in Results.SolverMessages)
                {
                    table.WriteCell(new string[] { solverMessage.Message });
                }
            }
        }
    }
}
