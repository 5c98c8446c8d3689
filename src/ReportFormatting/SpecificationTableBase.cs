/*
 * Tables built from solver results expose a Specification, which SectionRendererBase uses to query
 * rows in LoadTableData and to clear them in ReleaseLazyRows.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;

namespace ReportFormatting
{
    internal abstract class SpecificationTableBase : MatsTableBase
    {
        protected SpecificationTableBase(MatsReportingModel model)
            : base(model)
        {
        }

        public abstract TableSpecification Specification { get; }
    }
}
