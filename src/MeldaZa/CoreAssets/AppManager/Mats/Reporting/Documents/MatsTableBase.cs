/*
 * Provides the shared base for report table sections built from one reporting model. The model is
 * fixed at construction, and the analytical model, results and units are read through it.
 * Subclasses can turn a section off or name excluded and added fields; GetAllFields merges the two
 * lists. Helpers format yes/no cells, unit symbols and dash-framed titles. Each range check picks
 * a limit set with the same rule: the model's results limits when layout options apply to the
 * writer or the model asks for them, otherwise its reporter limits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Reports.TableWriting;
using App.Units.Attributes;
using Limits;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents
{
    internal abstract class MatsTableBase : WritableTableSection
    {
        protected const int TableWidth = 86;

        private readonly MatsReportingModel _model;

        protected MatsTableBase(MatsReportingModel model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public MatsReportingModel Model
        {
            get { return _model; }
        }

        protected Geometry.Meshing.AnalyticalModel AnalyticalModel
        {
            get { return Model.AnalyticalModel; }
        }

        protected Solver.Results.SolverResultsModel Results
        {
            get { return Model.Results; }
        }

        protected StructureUnitAttributes Units
        {
            get { return Model.Units; }
        }

        public virtual bool IsEnabled()
        {
            return true;
        }

        public virtual IEnumerable<string> GetExcludedFields()
        {
            return new List<string>();
        }

        public virtual IEnumerable<string> GetAdditionalFields()
        {
            return new List<string>();
        }

        public virtual IList<string> GetAllFields()
        {
            // Union drops duplicates, so a field named in both lists appears once, at the position
            // of its first occurrence.
            return GetExcludedFields().Union(GetAdditionalFields()).ToList();
        }

        protected string FormatYesNo(ISet<string> cellSet, string cell)
        {
            return cellSet.Contains(cell) ? Strings.StringYes : Strings.StringNo;
        }

        protected string GetUnitSymbol(MeldaZa.CoreAssets.Units.UnitSets.DefinitionAttribute unit)
        {
            return unit.DefaultUnit.UnitSymbol.Symbol;
        }

        protected string FormatUnderlinedTitle(ITableWriter writer, string title, int tabLevel, int charCount = 1)
        {
            // When layout options apply to this writer, the caller's tabLevel is ignored and
            // charCount sets the dash count, which is 1 by default.
            if (LayoutOptions.IsEnabledFor(writer))
            {
                tabLevel = charCount;
            }

            // A level of zero or less gives no dashes. The pattern puts the dash run on both sides
            // of the title, so title Loads with level 3 gives "--- Loads ---".
            var tab = tabLevel > 0 ? string.Empty.PadRight(tabLevel, '-') : string.Empty;
            return StringExtensions.FormatText("{1} {0} {1}", title, tab);
        }

        protected bool IsInElementRange(ITableWriter writer, int modelIndex)
        {
            LimitRange vm = GetResultsLimitSelector(writer);
            // Both bounds are inclusive: with ElementFrom 1 and ElementTo 10, index 10 is in range
            // and 11 is not.
            return modelIndex >= vm.ElementFrom && modelIndex <= vm.ElementTo;
        }

        protected bool IsInNodeRange(ITableWriter writer, int modelIndex)
        {
            LimitRange vm = GetResultsLimitSelector(writer);
            return modelIndex >= vm.NodesFrom && modelIndex <= vm.NodesTo;
        }

        private LimitRange GetResultsLimitSelector(ITableWriter writer)
        {
            // Reporter limits are used only when both conditions fail; either one alone selects
            // the results limits.
            if (!LayoutOptions.IsEnabledFor(writer) && !Model.UseResultsElementAndNodeLimits)
            {
                return Model.ReporterLimits;
            }

            return Model.ResultsLimits;
        }
    }
}
