using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model
{
    /// <summary>
    /// Each set is filled once, in the constructor. A set stays empty when any label used for its
    /// kind has no matching definition, so a missing definition hides every label of that kind.
    /// </summary>
    public sealed class MatsAssignedDefinitions
    {
        private readonly MainStorageModel storageModel;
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
           storageModel = model ?? throw new ArgumentNullException(nameof(model));
            CollectAll();
        }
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
        /// Only CollectSoil depends on other data here: it looks up slab and pile definitions
        /// directly, so this order has no effect on the results.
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
            // The check is all-or-nothing: one slab label with no matching definition leaves Slabs
            // empty for the whole report, not just without that label.
            List<string> v1 = storageModel.Shapes.Where(a => !string.IsNullOrWhiteSpace(a.SlabLabel)).Select(x => x.SlabLabel).Distinct().ToList();
            HashSet<string> v2 = new HashSet<string>(storageModel.SlabDefinitions.Select(x => x.Label));
            // All over an empty list is true, so a model using no slabs still reaches AddRange,
            // which then adds nothing.
            if (v1.All(a => v2.Contains(a)))
            {
                Slabs.AddRange(v1);
            }
        }

        private void CollectPiles()
        {
            List<string> v1 = storageModel.Nodes.Where(a => !string.IsNullOrWhiteSpace(a.PileLabel)).Select(x => x.PileLabel).Distinct().ToList();
            HashSet<string> v2 = new HashSet<string>(storageModel.PileDefinitions.Select(x => x.Label));
            if (v1.All(a => v2.Contains(a)))
            {
                Piles.AddRange(v1);
            }
        }
        private void CollectColumns()
        {
            List<string> v1 =
                storageModel.Nodes.Where(a => !string.IsNullOrWhiteSpace(a.ColumnLabel)).Select(x => x.ColumnLabel).ToList();
            v1 = v1.Distinct().ToList();
            // Each label costs a linear scan of ColumnDefinitions, so checking n labels against m
            // definitions takes about n×m comparisons.
            if (v1.All(IsColumnDefined))
            {
                Columns.AddRange(v1);
            }
        }
        private void CollectSoil()
        {
            // GetSlabSoil and GetPileSoil use List.Find, which returns null when no definition has
            // the label, so they then return a null soil for that label. This query is
            // lazy, so it runs only at Soil.AddRange.
            IEnumerable<string> v1 =
                storageModel.Shapes.Where(a => !string.IsNullOrEmpty(a.SlabLabel)).Select(GetSlabSoil);
            IEnumerable<string> v2 =
                storageModel.Nodes.Where(a => !string.IsNullOrEmpty(a.PileLabel)).Select(GetPileSoil);
            IEnumerable<string> v3;
            // A slab or pile definition's soil is also collected even when nothing uses that
            // definition, and no check is made that the soil label is itself defined.
            v3 = v1.Concat(v2).Concat(storageModel.SlabDefinitions.Select(a => a.Soil).Where(a => !string.IsNullOrWhiteSpace(a)))
                 .Concat(storageModel.PileDefinitions.Select(a => a.Soil).Where(a => !string.IsNullOrWhiteSpace(a)));
            // Duplicates are dropped here by the HashSet, and the empty or whitespace soils from
            // shape and node lookups are not filtered out.
            Soil.AddRange(v3);
        }
        private void CollectConcrete()
        {
            List<string> v1 =
                storageModel.SlabDefinitions.Where(a => !string.IsNullOrWhiteSpace(a.Concrete)).Select(s => s.Concrete).ToList();
            v1 = v1.Distinct().ToList();
            if (v1.All(IsConcreteDefined))
            {
                Concrete.AddRange(v1);
            }
        }
        private void CollectReinforcement()
        {
            List<string> v1 =
                storageModel.SlabDefinitions.Where(a => !string.IsNullOrWhiteSpace(a.Reinforcement)).Select(s=>s.Reinforcement).ToList();
            v1 = v1.Distinct().ToList();
            if (v1.All(IsReinforcementDefined))
            {
                Reinforcement.AddRange(v1);
            }
        }
        private void CollectDesignParameters()
        {

            List<string> v1 =
                storageModel.SlabDefinitions.Where(a => !string.IsNullOrWhiteSpace(a.DesignParameters)).Select(s => s.DesignParameters).ToList();
            v1 = v1.Distinct().ToList();
            if (v1.All(IsDesignParametersDefined))
            {
                DesignParameters.AddRange(v1);
            }
        }
        /// <summary>
        /// Unlike the other collectors this one skips only null or empty labels, not
        /// whitespace-only ones. It also does not call Distinct, but the HashSet drops duplicates
        /// anyway.
        /// </summary>
        private void CollectNodalSprings()
        {
            List<string> v1 =
                storageModel.Nodes.Where(a => !string.IsNullOrEmpty(a.NodalSpringLabel)).Select(s => s.NodalSpringLabel).ToList();
            if (v1.All(IsNodalSpringDefined))
            {
                NodalSprings.AddRange(v1);
            }
        }
        /// <summary>
        /// Slaved node labels are not filtered for null or blank values, so one such entry fails
        /// the definition check and leaves SlavedNodes empty.
        /// </summary>
        private void CollectSlavedNodes()
        {
            List<string> v1 =
                storageModel.Nodes.Where(a => a.SlavedNodes.Any()).SelectMany(s => s.SlavedNodes).Distinct().ToList();
            if (v1.All(IsSlavedNodeDefined))
            {
                SlavedNodes.AddRange(v1);
            }
        }
        /// <summary>
        /// Labels are matched with ordinal, case-sensitive string equality.
        /// </summary>
        private bool IsColumnDefined(string a)
        {
            return storageModel.ColumnDefinitions.Select(s => s.Label).Contains(a);
        }
        private string GetSlabSoil(Shape a)
        {
            return storageModel.SlabDefinitions.Find(s => s.Label == a.SlabLabel)?.Soil;
        }
        private string GetPileSoil(Node a)
        {
            return storageModel.PileDefinitions.Find(s => s.Label == a.PileLabel)?.Soil;
        }
        private bool IsConcreteDefined(string a)
        {
            return storageModel.ConcreteDefinitions.Select(s => s.Label).Contains(a);
        }
        private bool IsReinforcementDefined(string a)
        {
            return storageModel.ReinforcementDefinitions.Select(s => s.Label).Contains(a);
        }
        private bool IsDesignParametersDefined(string a)
        {
            return storageModel.DesignParametersDefinitions.Select(s => s.Label).Contains(a);
        }

        private bool IsNodalSpringDefined(string a)
        {
            return storageModel.NodalSpringDefinitions.Select(s => s.Label).Contains(a);
        }

        private bool IsSlavedNodeDefined(string a)
        {
            return storageModel.SlavedNodeDefinitions.Select(s => s.Label).Contains(a);
        }
    }
}
