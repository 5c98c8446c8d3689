/*
 * Keeps one ResultTable for every result table the solver can produce and decides when the solver
 * must be called to fill one. InitializeTables must run first: it binds the envelope tables to the
 * lists in context.Results and creates one collection per load combination, shared between
 * context.Results and the local lists. A caller then describes a table with a TableRanges, and
 * GetTable turns its TableSpecification into the matching ResultTable. LoadTable either reports
 * the rows already held or clears the table, asks interop.ProcessTable to fill it and records the
 * loaded range through UpdateRanges.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;

namespace ResultTables
{
    public sealed class ResultsManager
    {
        private readonly SolverInterop interop;
        private readonly SolverInteropContext context;
        /// <summary>
        /// The eight envelope tables exist from construction but have no list until
        /// InitializeTables assigns one.
        /// </summary>
        private readonly ResultTable nodalDisplacementEnvelopes = new ResultTable();
        private readonly ResultTable serviceReactionEnvelopes = new ResultTable();
        private readonly ResultTable ultimateReactionEnvelopes = new ResultTable();
        private readonly ResultTable soilDisplacementAndPressureEnvelopes = new ResultTable();
        private readonly ResultTable elementTopMomentEnvelopes = new ResultTable();
        private readonly ResultTable elementBottomMomentEnvelopes = new ResultTable();
        private readonly ResultTable elementTopDesignMomentsAndReinforcements = new ResultTable();
        private readonly ResultTable elementBottomDesignMomentsAndReinforcements = new ResultTable();
        /// <summary>
        /// One entry per load combination, in the order InitializeTables walks the definitions;
        /// GetTable indexes these lists by CombinationIndex.
        /// </summary>
        private readonly List<ResultTable> serviceForceVectors = new List<ResultTable>();
        private readonly List<ResultTable> serviceDisplacementVectors = new List<ResultTable>();
        private readonly List<ResultTable> serviceReactions = new List<ResultTable>();
        private readonly List<ResultTable> serviceSumOfReactions = new List<ResultTable>();
        private readonly List<ResultTable> serviceSoilDisplacementAndPressure = new List<ResultTable>();
        private readonly List<ResultTable> ultimateForceVectors = new List<ResultTable>();
        private readonly List<ResultTable> ultimateDisplacementVectors = new List<ResultTable>();
        private readonly List<ResultTable> ultimateReactions = new List<ResultTable>();
        private readonly List<ResultTable> ultimateSumOfReactions = new List<ResultTable>();
        /// <summary>
        /// Filled only for ultimate combinations, just as soil results are filled only for service
        /// ones.
        /// </summary>
        private readonly List<ResultTable> elementNodalMoments = new List<ResultTable>();

        internal ResultsManager(SolverInterop interop, SolverInteropContext context)
        {
            this.interop = interop ?? throw new System.ArgumentNullException("interop");
            this.context = context ?? throw new System.ArgumentNullException("context");
        }

        internal ResultTable NodalDisplacementEnvelopes
        {
            get
            {
                return nodalDisplacementEnvelopes;
            }
        }

        internal ResultTable ServiceReactionEnvelopes
        {
            get
            {
                return serviceReactionEnvelopes;
            }
        }

        internal ResultTable UltimateReactionEnvelopes
        {
            get
            {
                return ultimateReactionEnvelopes;
            }
        }

        internal ResultTable SoilDisplacementAndPressureEnvelopes
        {
            get
            {
                return soilDisplacementAndPressureEnvelopes;
            }
        }

        internal ResultTable ElementTopMomentEnvelopes
        {
            get
            {
                return elementTopMomentEnvelopes;
            }
        }

        internal ResultTable ElementBottomMomentEnvelopes
        {
            get
            {
                return elementBottomMomentEnvelopes;
            }
        }

        internal ResultTable ElementTopDesignMomentsAndReinforcements
        {
            get
            {
                return elementTopDesignMomentsAndReinforcements;
            }
        }

        internal ResultTable ElementBottomDesignMomentsAndReinforcements
        {
            get
            {
                return elementBottomDesignMomentsAndReinforcements;
            }
        }

        internal List<ResultTable> ServiceForceVectors
        {
            get
            {
                return serviceForceVectors;
            }
        }

        internal List<ResultTable> ServiceDisplacementVectors
        {
            get
            {
                return serviceDisplacementVectors;
            }
        }

        internal List<ResultTable> ServiceReactions
        {
            get
            {
                return serviceReactions;
            }
        }

        internal List<ResultTable> ServiceSumOfReactions
        {
            get
            {
                return serviceSumOfReactions;
            }
        }

        internal List<ResultTable> ServiceSoilDisplacementAndPressure
        {
            get
            {
                return serviceSoilDisplacementAndPressure;
            }
        }

        internal List<ResultTable> UltimateForceVectors
        {
            get
            {
                return ultimateForceVectors;
            }
        }

        internal List<ResultTable> UltimateDisplacementVectors
        {
            get
            {
                return ultimateDisplacementVectors;
            }
        }

        internal List<ResultTable> UltimateReactions
        {
            get
            {
                return ultimateReactions;
            }
        }

        internal List<ResultTable> UltimateSumOfReactions
        {
            get
            {
                return ultimateSumOfReactions;
            }
        }

        internal List<ResultTable> ElementNodalMoments
        {
            get
            {
                return elementNodalMoments;
            }
        }

        /// <summary>
        /// Must run before LoadTable or HasResults: until then the envelope tables have a null list
        /// and the per-combination lists are empty, so lookups throw. Each call appends to every
        /// list and clears none of them first.
        /// </summary>
        public void InitializeTables()
        {
            var results = context.Results;
            // The envelope tables are given the lists from context.Results themselves, so rows the
            // solver writes there are what Count and LoadTable report.
            NodalDisplacementEnvelopes.ItemsTable = results.NodalDisplacementEnvelopes;
            ServiceReactionEnvelopes.ItemsTable = results.ServiceReactionEnvelopes;
            UltimateReactionEnvelopes.ItemsTable = results.UltimateReactionEnvelopes;
            SoilDisplacementAndPressureEnvelopes.ItemsTable = results.SoilDisplacementAndPressureEnvelopes;
            ElementTopMomentEnvelopes.ItemsTable = results.ElementTopMomentEnvelopes;
            ElementBottomMomentEnvelopes.ItemsTable = results.ElementBottomMomentEnvelopes;
            ElementTopDesignMomentsAndReinforcements.ItemsTable = results.ElementTopDesignMomentsAndReinforcements;
            ElementBottomDesignMomentsAndReinforcements.ItemsTable = results.ElementBottomDesignMomentsAndReinforcements;

            // The loop variable is unused; the loop only creates one set of five collections per
            // ultimate combination. Each collection is added to context.Results and, wrapped, to
            // the matching local list, so both sides share the same rows. With three ultimate
            // definitions on a first call, UltimateForceVectors gets entries 0 to 2.
            foreach (var _ in context.Input.UltimateLoadCombinationDefinitions)
            {
                var forces = new ResultCollection<Model.NodalForceVector>();
                results.UltimateForceVectors.Add(forces);

                UltimateForceVectors.Add(new ResultTable(forces));

                var displacements = new ResultCollection<Model.NodalDisplacement>();
                results.UltimateDisplacementVectors.Add(displacements);

                UltimateDisplacementVectors.Add(new ResultTable(displacements));

                var reactions = new ResultCollection<Model.NodalForces>();
                results.UltimateReactions.Add(reactions);

                UltimateReactions.Add(new ResultTable(reactions));

                var sumOfReactions = new ResultCollection<SumOfReactionsDto>();
                results.UltimateSumOfReactions.Add(sumOfReactions);

                UltimateSumOfReactions.Add(new ResultTable(sumOfReactions));

                // Moment collections are created with ItemsPerRow 1; the other collections keep
                // the default of 0.
                var moments = new ResultCollection<Model.ElementNodalMoments>(1);
                results.ElementNodalMoments.Add(moments);

                ElementNodalMoments.Add(new ResultTable(moments));
            }

            // Same pattern for service combinations, except that soil displacement and pressure
            // takes the place of element nodal moments.
            foreach (var _ in context.Input.ServiceLoadCombinationDefinitions)
            {
                var forces = new ResultCollection<Model.NodalForceVector>();
                results.ServiceForceVectors.Add(forces);

                ServiceForceVectors.Add(new ResultTable(forces));

                var displacements = new ResultCollection<Model.NodalDisplacement>();
                results.ServiceDisplacementVectors.Add(displacements);

                ServiceDisplacementVectors.Add(new ResultTable(displacements));

                var reactions = new ResultCollection<Model.NodalForces>();
                results.ServiceReactions.Add(reactions);

                ServiceReactions.Add(new ResultTable(reactions));

                var sumOfReactions = new ResultCollection<SumOfReactionsDto>();
                results.ServiceSumOfReactions.Add(sumOfReactions);

                ServiceSumOfReactions.Add(new ResultTable(sumOfReactions));

                var soil = new ResultCollection<Model.ElementDzQz>(1);
                results.ServiceSoilDisplacementAndPressure.Add(soil);

                ServiceSoilDisplacementAndPressure.Add(new ResultTable(soil));
            }
        }

        /// <summary>
        /// For a table tied to nodes or elements, results count as present only when the stored
        /// range for that kind Contains the requested active range, however many rows the list
        /// holds. For AffectedItem None, any row is enough.
        /// </summary>
        public bool HasResults(TableRanges ranges)
        {
            var resultTable = GetTable(ranges.Table);
            if (ranges.Table.AffectedItem != AffectedItemKind.None)
            {
                var activeRange = ranges.ActiveRange;
                return resultTable.GetRange(ranges.Table.AffectedItem).Contains(activeRange);
            }

            return resultTable.Count > 0;
        }

        /// <summary>
        /// Empties the list and clears both ranges of the table chosen by GetTable; it throws as
        /// GetTable does for a null spec, an unknown kind or a bad index.
        /// </summary>
        public void ClearResults(TableSpecification table)
        {
            GetTable(table).Clear();
        }

        /// <summary>
        /// wasEmpty is read before anything changes. When HasResults is true, the solver is not
        /// called. Otherwise the table is cleared first so no stale rows or ranges survive,
        /// ProcessTable fills it, and ranges are recorded only on success; after a failure the
        /// ranges stay cleared. The row count in the result is always read after these steps.
        /// </summary>
        public TableResult LoadTable(TableRanges ranges)
        {
            var resultTable = GetTable(ranges.Table);
            var wasEmpty = resultTable.ItemsTable.Count <= 0;
            if (HasResults(ranges))
            {
                // A cached answer always reports WasEmptyBefore false and Success true, whatever
                // wasEmpty holds.
                return new TableResult(resultTable.ItemsTable.Count, false, true);
            }

            ClearResults(ranges.Table);
            bool succeeded;
            if (succeeded = interop.ProcessTable(context, ranges))
            {
                UpdateRanges(ranges);
            }

            return new TableResult(resultTable.ItemsTable.Count, wasEmpty, succeeded);
        }

        /// <summary>
        /// Records the range just loaded: ElementsRange for Element, NodesRange for any other kind
        /// except None, which records nothing in this step.
        /// </summary>
        private void UpdateRanges(TableRanges ranges)
        {
            var table = ranges.Table;
            var activeRange = ranges.ActiveRange;
            if (table.AffectedItem != AffectedItemKind.None)
            {
                var resultTable = GetTable(table);
                (table.AffectedItem == AffectedItemKind.Element
                    ? resultTable.ElementsRange
                    : resultTable.NodesRange).Set(activeRange.From, activeRange.To);
            }

            // Reactions and SumOfReactions are paired: loading either also sets the other's
            // NodesRange to the same From and To, using a clone so the caller's spec is unchanged.
            // A later Node request for the partner is then checked against this range, while the
            // partner's list is neither cleared nor filled here.
            if (table.TableType == TableKind.SumOfReactions || table.TableType == TableKind.Reactions)
            {
                var companion = table.Clone();
                companion.TableType = table.TableType == TableKind.SumOfReactions ? TableKind.Reactions : TableKind.SumOfReactions;
                GetTable(companion).NodesRange.Set(activeRange.From, activeRange.To);
            }
        }

        /// <summary>
        /// Envelope kinds ignore ResultType and CombinationIndex. For the force, displacement,
        /// reaction and sum-of-reaction kinds, Service selects the service list and every other
        /// ResultKind selects the ultimate list; soil always reads the service list and element
        /// nodal moments always the ultimate list. Per-combination kinds index by CombinationIndex,
        /// so the default -1 or an index at or above the number of combinations throws
        /// ArgumentOutOfRangeException from the list, and an unlisted kind throws the same
        /// exception from the default case.
        /// </summary>
        private ResultTable GetTable(TableSpecification table)
        {
            if (table == null)
            {
                throw new System.ArgumentNullException("table");
            }

            var combinationIndex = table.CombinationIndex;
            switch (table.TableType)
            {
                default:
                    throw new System.ArgumentOutOfRangeException();
                case TableKind.NodalDisplacementEnvelopes:
                    return NodalDisplacementEnvelopes;
                case TableKind.ServiceReactionEnvelopes:
                    return ServiceReactionEnvelopes;
                case TableKind.UltimateReactionEnvelopes:
                    return UltimateReactionEnvelopes;
                case TableKind.SoilDisplacementAndPressureEnvelopes:
                    return SoilDisplacementAndPressureEnvelopes;
                case TableKind.ElementTopMomentEnvelopes:
                    return ElementTopMomentEnvelopes;
                case TableKind.ElementBottomMomentEnvelopes:
                    return ElementBottomMomentEnvelopes;
                case TableKind.ElementTopDesignMomentsAndReinforcements:
                    return ElementTopDesignMomentsAndReinforcements;
                case TableKind.ElementBottomDesignMomentsAndReinforcements:
                    return ElementBottomDesignMomentsAndReinforcements;
                case TableKind.ForceVectors:
                    if (table.ResultType != ResultKind.Service)
                    {
                        return UltimateForceVectors[combinationIndex];
                    }

                    return ServiceForceVectors[combinationIndex];
                case TableKind.DisplacementVectors:
                    if (table.ResultType != ResultKind.Service)
                    {
                        return UltimateDisplacementVectors[combinationIndex];
                    }

                    return ServiceDisplacementVectors[combinationIndex];
                case TableKind.Reactions:
                    if (table.ResultType != ResultKind.Service)
                    {
                        return UltimateReactions[combinationIndex];
                    }

                    return ServiceReactions[combinationIndex];
                case TableKind.SumOfReactions:
                    if (table.ResultType != ResultKind.Service)
                    {
                        return UltimateSumOfReactions[combinationIndex];
                    }

                    return ServiceSumOfReactions[combinationIndex];
                case TableKind.SoilDisplacementAndPressure:
                    return ServiceSoilDisplacementAndPressure[combinationIndex];
                case TableKind.ElementNodalMoments:
                    return ElementNodalMoments[combinationIndex];
            }
        }
    }
}
