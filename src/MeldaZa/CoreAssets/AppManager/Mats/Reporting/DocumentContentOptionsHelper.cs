/*
 * Decides which sections of a report's content options are enabled, based on what the reporting
 * model holds: input data, an analytical model and solver results. ApplyOptions first enables
 * every option, then narrows each one in turn from whether the matching input list, element list
 * or result flag is present and non-empty, and updates each group after its children.
 * ResetLoadCombinationChildren rebuilds the child options of the service and ultimate result
 * sections, one per load combination. ApplyOptions treats those sections as enabled only when they
 * have children, so the child lists matter when it runs.
 */
using ReportHelpers;

using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

using System;
using System.Linq;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting
{
    public sealed class DocumentContentOptionsHelper
    {
        /// <summary>
        /// Option tree that gets its IsEnabled flags set and some children rebuilt; the helper
        /// changes it in place.
        /// </summary>
        private readonly MatsDocumentContentOptions _options;

        /// <summary>
        /// Source of the data checked; it is only read here.
        /// </summary>
        private readonly MatsReportingModel _model;

        public DocumentContentOptionsHelper(MatsDocumentContentOptions options, MatsReportingModel model)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public MatsDocumentContentOptions Options => _options;

        public MatsReportingModel Model => _model;

        #region Enabled Properties

        /// <summary>
        /// Recomputes every enabled flag from the current model, overwriting earlier values.
        /// </summary>
        public void ApplyOptions()
        {
            // Counts as solved only when a result object exists and reports success; a missing
            // Results gives false.
            var isSolved = Model.Results != null && Model.Results.SolvedSuccessfuly;

            // Starts from all enabled, so every later step only narrows and any option not
            // reassigned below stays enabled.
            Options.GetAllOptions().ForEachItem(o => o.IsEnabled = true);

            Options.AnalyticalModel.SetEnabled(Model.AnalyticalModel != null && Model.Input != null);

            Options.Results.SetEnabled(isSolved);

            // Input
            Options.InputGridLines.IsEnabled = Model.Input?.GridLines.Any() == true;
            // Vertical X grid lines are those with IsHorizontal false. If Input is null, the whole
            // chain yields null and the option is disabled.
            EnableHasChildren(Options.InputGridLinesXVertical, Model.Input?.GridLines.Where(item => item.IsHorizontal == false).ToList());
            EnableHasChildren(Options.InputGridLinesYHorizontal, Model.Input?.GridLines.Where(item => item.IsHorizontal).ToList());

            EnableHasChildren(Options.ObjectsSlabs, Model.Input?.SlabDefinitions);
            EnableHasChildren(Options.ObjectsColumns, Model.Input?.ColumnDefinitions);
            // Pile properties and pile geometry both depend on the same list of pile definitions.
            EnableHasChildren(Options.ObjectsPileProperties, Model.Input?.PileDefinitions);
            EnableHasChildren(Options.ObjectsPileGeometry, Model.Input?.PileDefinitions);

            EnableHasChildren(Options.PropertiesSoil, Model.Input?.SoilDefinitions);
            EnableHasChildren(Options.PropertiesConcrete, Model.Input?.ConcreteDefinitions);
            EnableHasChildren(Options.PropertiesReinforcement, Model.Input?.ReinforcementDefinitions);
            EnableHasChildren(Options.PropertiesDesignParameters, Model.Input?.DesignParametersDefinitions);

            EnableHasChildren(Options.RestraintsNodalSprings, Model.Input?.NodalSpringDefinitions);
            EnableHasChildren(Options.RestraintsSlavedNodes, Model.Input?.SlavedNodeDefinitions);

            EnableHasChildren(Options.LoadCaseComboLoadCases, Model.Input?.LoadCaseDefinitions);
            EnableHasChildren(Options.LoadCaseComboServiceLoadCombinations, Model.Input?.ServiceLoadCombinationDefinitions);
            EnableHasChildren(Options.LoadCaseComboUltimateLoadCombinations, Model.Input?.UltimateLoadCombinationDefinitions);

            EnableHasChildren(Options.AssignedNodes, Model.Input?.Nodes);
            EnableHasChildren(Options.AssignedSlabs, Model.Input?.Shapes);
            // A node counts as an assigned column or pile only if its label is non-empty.
            EnableHasChildren(Options.AssignedColumns, Model.Input?.Nodes.Where(item => !string.IsNullOrEmpty(item.ColumnLabel)).ToList());
            EnableHasChildren(Options.AssignedPiles, Model.Input?.Nodes.Where(item => !string.IsNullOrEmpty(item.PileLabel)).ToList());
            // Enabled when at least one node carries a concentrated load; a null Input gives
            // false.
            Options.PointLoadsAssignments.IsEnabled = Model.Input?.Nodes.Any(item => item.ConcentratedLoads.Any()) ?? false;
            // Needs a shape that both has a non-blank slab label and carries surface loads.
            Options.AreaLoadsAssignments.IsEnabled = Model.Input?.Shapes.Any(item => !string.IsNullOrWhiteSpace(item.SlabLabel) && item.SurfaceLoads.Any()) ?? false;
            // Runs after the assignment children above are set, so it works from their final
            // values.
            Options.Assignments.EnableHasChildren();

            // Analytical Model
            EnableHasChildren(Options.AnalyticalModelElementGeometry, Model.AnalyticalModel?.GetOrderedElements().ToList());
            EnableHasChildren(Options.AnalyticalModelElementAssignments, Model.AnalyticalModel?.GetOrderedElements().ToList());
            // Only elements whose model shape carries surface loads count as loaded.
            EnableHasChildren(Options.AnalyticalModelLoadedElements, Model.AnalyticalModel?.GetOrderedElements().Where(item => item.ModelShape.SurfaceLoads.Any()).ToList());
            Options.AnalyticalModel.EnableHasChildren();

            // Used Objects in Analytical Model
            var usedSlabs = new System.Collections.Generic.HashSet<string>(
                Model.Input?.Shapes.Select(item => item.SlabLabel).Where(label => !string.IsNullOrWhiteSpace(label)) ?? new System.Collections.Generic.List<string>());

            // True only if a slab definition referenced by some shape has a non-blank Soil. For
            // example, shape labels "S1" and "" give used set {S1}; definitions S1 (Soil "Clay")
            // and S2 (Soil "Sand") leave only S1, so the result is true. An unused definition with
            // soil does not count.
            var hasSlabDefinitions = (Model.Input?.SlabDefinitions.Where(definition => usedSlabs.Contains(definition.Label)) ?? new System.Collections.Generic.List<SlabDefinition>()).Any(item => !string.IsNullOrWhiteSpace(item.Soil));
            // These flags read node data, so a null Input makes them all false.
            var hasRestraints = Model.Input?.Nodes.Any(item => item.Restraints.Any()) ?? false;
            var hasSlavedNodes = Model.Input?.Nodes.Any(item => item.SlavedNodes.Any()) ?? false;
            var hasSprings = Model.Input?.Nodes.Any(item => !string.IsNullOrWhiteSpace(item.NodalSpringLabel)) ?? false;
            var hasPiles = Model.Input?.Nodes.Any(item => !string.IsNullOrWhiteSpace(item.PileLabel)) ?? false;

            // Solver Messages
            Options.ResultsSolverMessages.IsEnabled = Model.Results?.SolverMessages.Any() ?? false;

            // Results Envelope
            Options.ResultsEnvelopeNodalDisplacements.IsEnabled = isSolved;
            // Soil, spring and pile reactions need results plus at least one of the three support
            // kinds; the ultimate version below uses the same rule.
            Options.ResultsEnvelopeServiceReactionsSoilSpringPiles.IsEnabled = isSolved && (hasSlabDefinitions || hasSprings || hasPiles);
            Options.ResultsEnvelopeServiceReactionsRestraints.IsEnabled = isSolved && hasRestraints;
            Options.ResultsEnvelopeServiceReactionsSlavedNodes.IsEnabled = isSolved && hasSlavedNodes;
            Options.ResultsEnvelopeServiceReactions.EnableHasChildren();
            Options.ResultsEnvelopeUltimateReactionsSoilSpringPiles.IsEnabled = isSolved && (hasSlabDefinitions || hasSprings || hasPiles);
            Options.ResultsEnvelopeUltimateReactionsRestraints.IsEnabled = isSolved && hasRestraints;
            Options.ResultsEnvelopeUltimateReactionsSlavedNodes.IsEnabled = isSolved && hasSlavedNodes;
            Options.ResultsEnvelopeUltimateReactions.EnableHasChildren();
            // Soil displacement and pressure need a used slab definition with soil, not just any
            // support.
            Options.ResultsEnvelopeSoilDispAndPressure.IsEnabled = isSolved && hasSlabDefinitions;
            Options.ResultsEnvelopeElementTopMoment.IsEnabled = isSolved;
            Options.ResultsEnvelopeElementBotMoment.IsEnabled = isSolved;
            Options.ResultsEnvelopeElementTopDesignMomentAndReinf.IsEnabled = isSolved;
            Options.ResultsEnvelopeElementBotDesignMomentAndReinf.IsEnabled = isSolved;
            Options.ResultsEnvelope.EnableHasChildren();

            // Results Service
            EnableIfHasChildren(Options.ResultsServiceForceVector, isSolved);
            // These sections are enabled only when solved and already holding children. If no
            // children exist, for example before ResetLoadCombinationChildren has built them, they
            // stay disabled.
            EnableIfHasChildren(Options.ResultsServiceDisplacementVector, isSolved);
            EnableIfHasChildren(Options.ResultsServiceReactions, isSolved);
            EnableIfHasChildren(Options.ResultsServiceSumOfReactions, isSolved);
            EnableIfHasChildren(Options.ResultsServiceSoilDispAndPressure, isSolved);
            // After the child-based check, SetEnabled is called again with the stricter condition
            // that also requires a used slab definition with soil.
            Options.ResultsServiceSoilDispAndPressure.SetEnabled(isSolved && hasSlabDefinitions);
            Options.ResultsService.EnableHasChildren();

            // Results Ultimate
            EnableIfHasChildren(Options.ResultsUltimateForceVector, isSolved);
            EnableIfHasChildren(Options.ResultsUltimateDisplacementVector, isSolved);
            EnableIfHasChildren(Options.ResultsUltimateReactions, isSolved);
            EnableIfHasChildren(Options.ResultsUltimateSumOfReactions, isSolved);
            EnableIfHasChildren(Options.ResultsUltimateElementNodalMoments, isSolved);
            Options.ResultsUltimate.EnableHasChildren();

            // The top results group is updated last, after the envelope, service and ultimate
            // groups beneath it.
            Options.Results.EnableHasChildren();
        }

        /// <summary>
        /// Rebuilds the result sections' children from the current load combinations. It reads
        /// Model.Input directly, so Input must be set before calling.
        /// </summary>
        public void ResetLoadCombinationChildren()
        {
            // The service sections get one child per service load combination.
            EnableUsingParentIfEnabled(Options.ResultsServiceForceVector);
            EnableUsingParentIfEnabled(Options.ResultsServiceDisplacementVector);
            EnableUsingParentIfEnabled(Options.ResultsServiceReactions);
            EnableUsingParentIfEnabled(Options.ResultsServiceSumOfReactions);
            EnableUsingParentIfEnabled(Options.ResultsServiceSoilDispAndPressure);

            // The ultimate sections get one child per ultimate load combination.
            EnableUsingLoadComboIfParentEnabled(Options.ResultsUltimateForceVector);
            EnableUsingLoadComboIfParentEnabled(Options.ResultsUltimateDisplacementVector);
            EnableUsingLoadComboIfParentEnabled(Options.ResultsUltimateReactions);
            EnableUsingLoadComboIfParentEnabled(Options.ResultsUltimateSumOfReactions);
            EnableUsingLoadComboIfParentEnabled(Options.ResultsUltimateElementNodalMoments);
        }

        /// <summary>
        /// Sets the flag only for leaf options. Options with children keep their current value, so
        /// their state comes from the group-level calls. A null or empty list disables the leaf.
        /// </summary>
        private void EnableHasChildren<T>(Option opt, System.Collections.Generic.List<T> items)
        {
            if (opt.Children.Any() == false)
            {
                opt.IsEnabled = items != null && items.Any();
            }
        }

        private void EnableIfHasChildren(Option opt, bool isSolved)
        {
            opt.IsEnabled = isSolved && opt.Children.Any();
        }

        /// <summary>
        /// Takes the children from the ultimate load combinations, with no check of the parent's
        /// flag.
        /// </summary>
        private void EnableUsingLoadComboIfParentEnabled(Option parent)
        {
            var loadCases = Model.Input.UltimateLoadCombinationDefinitions;

            CreateChildEnablers(parent, loadCases);
        }

        private void EnableUsingParentIfEnabled(Option parent)
        {
            // Takes the children from the service load combinations, with no check of the parent's
            // flag.
            var loadCases = Model.Input.ServiceLoadCombinationDefinitions;

            CreateChildEnablers(parent, loadCases);
        }

        private static void CreateChildEnablers(Option parent, System.Collections.Generic.List<LoadCombinationDefinition> loadCases)
        {
            // Clears first, so repeated calls replace the children instead of adding duplicates.
            parent.Children.Clear();

            for (int i = 0; i < loadCases.Count; i++)
            {
                var loadCase = loadCases[i];
                // The index, not the label, keeps names distinct. With BookmarkName "Sec" and i =
                // 2 this gives "Sec_2".
                var bookmarkName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_{1}", parent.BookmarkName, i);
                // The parent must be an IdentifiedOption, or the cast throws. With Id "A", i = 2
                // and label "C1" this gives "A_2_C1"; a null label leaves the last segment empty.
                var bookmarkId = $"{((IdentifiedOption)parent).Id}_{i}_{loadCase.Label?.Limit(15)}";

                // The new option is not stored here; its only link is the parent passed to its
                // constructor.
                new IdentifiedOption(parent, bookmarkId, bookmarkName) { };
            }
        }

        #endregion
    }
}
