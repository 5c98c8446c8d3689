/*
 * Gathers, once at construction, the labels that a storage model actually uses for each kind of
 * definition. The constructor runs every Collect method in turn. Each one reads the model's
 * shapes, nodes or slab definitions, takes the non-blank labels, and fills only its own set. For
 * most kinds, the set is filled only when every used label matches some definition's Label;
 * otherwise it stays empty. Soil works differently: it takes soils reached through slab and pile
 * labels plus every soil named in slab and pile definitions, without that check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model
{
    public sealed class MatsAssignedDefinitions
    {
        /// <summary>
        /// Only read, never changed here. Every Collect method and helper queries it during
        /// construction.
        /// </summary>
        private readonly MainStorageModel storageModel;
        /// <summary>
        /// Each set holds labels of one kind and uses default ordinal string equality, so "C1" and
        /// "c1" count as different labels.
        /// </summary>
        private readonly ISet<string> slabs  = new HashSet<string>();
        private readonly ISet<string> piles  = new HashSet<string>();
        private readonly ISet<string> soil  = new HashSet<string>();
        private readonly ISet<string> concrete  = new HashSet<string>();
        private readonly ISet<string> columns  = new HashSet<string>();
        private readonly ISet<string> reinforcement  = new HashSet<string>();
        private readonly ISet<string> designParameters  = new HashSet<string>();
        private readonly ISet<string> nodalSprings  = new HashSet<string>();
        private readonly ISet<string> slavedNodes  = new HashSet<string>();
        public MatsAssignedDefinitions(MainStorageModel model)
        {
           // The null check must come before CollectAll, because every Collect method dereferences
           // storageModel.
           storageModel = model ?? throw new ArgumentNullException(nameof(model));
            CollectAll();
        }
        /// <summary>
        /// These properties return the live sets, not copies. A caller that adds or removes labels
        /// changes what every other reader of this instance sees.
        /// </summary>
        public ISet<string> Slabs  => slabs;
        public ISet<string> Piles  => piles;
        public ISet<string> Soil=> soil;
        public ISet<string> Concrete  => concrete;
        public ISet<string> Columns  => columns;
        public ISet<string> Reinforcement  => reinforcement;
        public ISet<string> DesignParameters  => designParameters;
        public ISet<string> NodalSprings  => nodalSprings;
        public ISet<string> SlavedNodes  => slavedNodes;
        /// <summary>
        /// Each Collect method reads storageModel and writes only its own set, so these calls do
        /// not depend on one another's results.
        /// </summary>
        private void CollectAll()
        {
            CollectColumns();
            CollectSoil();
            CollectConcrete();
            CollectReinforcement();
            CollectDesignParameters();
            CollectPiles();
            CollectSlabs();
            CollectNodalSprings();
            CollectSlavedNodes();
        }

        private void CollectSlabs()
        {
            // Example: shapes labelled "S1", "S1" and "S2" give usedLabels ["S1","S2"]. If the
            // definitions hold only "S1", All is false and Slabs stays empty. With no labelled
            // shapes, usedLabels is empty, All returns true, and nothing is added.
            List<string> usedLabels = storageModel.Shapes.Where(a => !string.IsNullOrWhiteSpace(a.SlabLabel)).Select(x => x.SlabLabel).Distinct().ToList();
            // The HashSet makes each membership check constant time instead of a scan of the
            // definitions per label. Duplicate definition labels collapse into one entry.
            HashSet<string> definedLabels = new HashSet<string>(storageModel.SlabDefinitions.Select(x => x.Label));
            if (usedLabels.All(a => definedLabels.Contains(a)))
            {
                Slabs.AddRange(usedLabels);
            }
        }

        private void CollectPiles()
        {
            // Same all-or-nothing rule as for slabs, here applied to node pile labels against pile
            // definitions.
            List<string> usedLabels = storageModel.Nodes.Where(a => !string.IsNullOrWhiteSpace(a.PileLabel)).Select(x => x.PileLabel).Distinct().ToList();
            HashSet<string> definedLabels = new HashSet<string>(storageModel.PileDefinitions.Select(x => x.Label));
            if (usedLabels.All(a => definedLabels.Contains(a)))
            {
                Piles.AddRange(usedLabels);
            }
        }
        private void CollectColumns()
        {
            List<string> usedLabels =
                storageModel.Nodes.Where(a => !string.IsNullOrWhiteSpace(a.ColumnLabel)).Select(x => x.ColumnLabel).ToList();
            usedLabels = usedLabels.Distinct().ToList();
            // IsColumnDefined scans all column definitions for every used label, so the cost grows
            // with used labels times definitions.
            if (usedLabels.All(IsColumnDefined))
            {
                Columns.AddRange(usedLabels);
            }
        }
        private void CollectSoil()
        {
            // GetSlabSoil and GetPileSoil use List.Find, which returns null when no definition has
            // the label, so they then return a null soil for that label. This query is
            // lazy, so it runs only at Soil.AddRange.
            IEnumerable<string> slabSoils =
                storageModel.Shapes.Where(a => !string.IsNullOrEmpty(a.SlabLabel)).Select(GetSlabSoil);
            // The filter is IsNullOrEmpty, so a whitespace-only pile label still triggers a
            // lookup. That lookup finds nothing unless a definition has the same label.
            IEnumerable<string> pileSoils =
                storageModel.Nodes.Where(a => !string.IsNullOrEmpty(a.PileLabel)).Select(GetPileSoil);
            IEnumerable<string> soils;
            // Soils named in definitions are included even when no shape or node uses that
            // definition. Soil labels are not compared against any soil definition list.
            soils = slabSoils.Concat(pileSoils).Concat(storageModel.SlabDefinitions.Select(a => a.Soil).Where(a => !string.IsNullOrWhiteSpace(a)))
                 .Concat(storageModel.PileDefinitions.Select(a => a.Soil).Where(a => !string.IsNullOrWhiteSpace(a)));
            Soil.AddRange(soils);
        }
        private void CollectConcrete()
        {
            List<string> usedLabels =
                storageModel.SlabDefinitions.Where(a => !string.IsNullOrWhiteSpace(a.Concrete)).Select(s => s.Concrete).ToList();
            usedLabels = usedLabels.Distinct().ToList();
            if (usedLabels.All(IsConcreteDefined))
            {
                Concrete.AddRange(usedLabels);
            }
        }
        private void CollectReinforcement()
        {
            List<string> usedLabels =
                storageModel.SlabDefinitions.Where(a => !string.IsNullOrWhiteSpace(a.Reinforcement)).Select(s=>s.Reinforcement).ToList();
            usedLabels = usedLabels.Distinct().ToList();
            if (usedLabels.All(IsReinforcementDefined))
            {
                Reinforcement.AddRange(usedLabels);
            }
        }
        private void CollectDesignParameters()
        {

            List<string> usedLabels =
                storageModel.SlabDefinitions.Where(a => !string.IsNullOrWhiteSpace(a.DesignParameters)).Select(s => s.DesignParameters).ToList();
            usedLabels = usedLabels.Distinct().ToList();
            if (usedLabels.All(IsDesignParametersDefined))
            {
                DesignParameters.AddRange(usedLabels);
            }
        }
        private void CollectNodalSprings()
        {
            List<string> usedLabels =
                storageModel.Nodes.Where(a => !string.IsNullOrEmpty(a.NodalSpringLabel)).Select(s => s.NodalSpringLabel).ToList();
            if (usedLabels.All(IsNodalSpringDefined))
            {
                NodalSprings.AddRange(usedLabels);
            }
        }
        private void CollectSlavedNodes()
        {
            List<string> usedLabels =
                storageModel.Nodes.Where(a => a.SlavedNodes.Any()).SelectMany(s => s.SlavedNodes).Distinct().ToList();
            if (usedLabels.All(IsSlavedNodeDefined))
            {
                SlavedNodes.AddRange(usedLabels);
            }
        }
        private bool IsColumnDefined(string label)
        {
            return storageModel.ColumnDefinitions.Select(s => s.Label).Contains(label);
        }
        private string GetSlabSoil(Shape shape)
        {
            // When several slab definitions share the label, List.Find returns the first one, so
            // only its Soil is used.
            return storageModel.SlabDefinitions.Find(s => s.Label == shape.SlabLabel)?.Soil;
        }
        private string GetPileSoil(Node node)
        {
            // Mirrors GetSlabSoil for piles: the first pile definition whose Label equals the
            // node's PileLabel supplies the soil.
            return storageModel.PileDefinitions.Find(s => s.Label == node.PileLabel)?.Soil;
        }
        private bool IsConcreteDefined(string label)
        {
            return storageModel.ConcreteDefinitions.Select(s => s.Label).Contains(label);
        }
        private bool IsReinforcementDefined(string label)
        {
            return storageModel.ReinforcementDefinitions.Select(s => s.Label).Contains(label);
        }
        private bool IsDesignParametersDefined(string label)
        {
            return storageModel.DesignParametersDefinitions.Select(s => s.Label).Contains(label);
        }

        private bool IsNodalSpringDefined(string label)
        {
            return storageModel.NodalSpringDefinitions.Select(s => s.Label).Contains(label);
        }

        private bool IsSlavedNodeDefined(string label)
        {
            // Compares each slaved-node label against definition labels with default string
            // equality, scanning the whole list per call.
            return storageModel.SlavedNodeDefinitions.Select(s => s.Label).Contains(label);
        }
    }
}
