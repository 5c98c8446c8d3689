using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Core;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{   
    /// <summary>
    /// Slab assignment and surface loads of one shape. Slab definition, slab id and type go through
    /// the undoable setters. SlabOrder and the surface-load dictionary change without undo
    /// notifications.
    /// </summary>
    [MatsUndoManager]
    public sealed class ShapeAssignmentsModel : MementoUndoableEx, IUndoable, IShapeAssignments
    {
        #region Fields

        private SlabDefinitionModel slabDefinition;
        private int slabId;
        private ShapeType type;
        /// <summary>
        /// Keyed by LoadCase.Case, so a shape holds at most one surface load per load case.
        /// </summary>
        private readonly Dictionary<string, SurfaceLoadAssignmentModel> surfaceLoads; // should be dictionary so that other load assignments could be copied O(1)
        #endregion
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ShapeAssignmentsModel()
        {
            surfaceLoads = new Dictionary<string, SurfaceLoadAssignmentModel>();
            
            // Enabled from construction, so every later change through the undoable setters is
            // recorded.
            UndoEnabled = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the slab definition.
        /// </summary>
        public SlabDefinitionModel SlabDefinition
        {
            get { return slabDefinition; }
            set
            {
                // Reference comparison, so assigning the same definition again raises nothing.
                if (slabDefinition != value)
                {
                    var oldValue = slabDefinition;
                    RaiseUndoablePropertyChanging(oldValue, value, nameof(SlabDefinition));
                    slabDefinition = value;
                    RaiseUndoablePropertyChanged(oldValue, value, nameof(SlabDefinition));
                    // SlabLabel is derived from the definition and has no setter, so its change
                    // has to be announced here.
                    RaisePropertyChanged(nameof(SlabLabel)); // shows if it has a defintion
                }
            }
        }

        /// <summary>
        /// Gets the slab label (from the slab definition).
        /// </summary>
        public string SlabLabel => SlabDefinition?.Label;

        /// <summary>
        /// Gets or sets the slab id (primary text of the shape).
        /// </summary>
        public int SlabId
        {
            get
            { return slabId; }
            set
            {
                var oldValue = slabId;
                RaiseUndoablePropertyChanging(oldValue, value, nameof(SlabId));
                slabId = value;
                RaiseUndoablePropertyChanged(oldValue, value, nameof(SlabId));
            }
        }

        /// <summary>
        /// Gets or sets the order of the slab.
        /// </summary>
        public int SlabOrder { get; set; }

        /// <summary>
        /// Gets or sets the type of the shape.
        /// </summary>
        public ShapeType Type
        {
            get
            { return type; }
            set
            {
                var oldValue = type;
                RaiseUndoablePropertyChanging(oldValue, value, nameof(Type));
                type = value;
                RaiseUndoablePropertyChanged(oldValue, value, nameof(Type));
            }
        }

        /// <summary>
        /// Gets the id to be used for displaying.
        /// </summary>
        public string DisplaySlabId => $"S{SlabId}";

        /// <summary>
        /// Gets the slab soil label (from the slab definition).
        /// </summary>
        public string SoilLabel => SlabDefinition?.Soil?.Label;

        /// <summary>
        /// Gets the slab concrete label (from the slab definition).
        /// </summary>
        public string ConcreteLabel => SlabDefinition?.Concrete?.Label;

        /// <summary>
        /// Gets the slab reinforcement label (from the slab definition).
        /// </summary>
        public string ReinforcementLabel => SlabDefinition?.Reinforcement?.Label;

        /// <summary>
        /// Gets the slab design parameters label (from the slab definition).
        /// </summary>
        public string DesignParametersLabel => SlabDefinition?.DesignParameters?.Label;

        /// <summary>
        /// Gets the surface loads.
        /// </summary>
        public IList<SurfaceLoadAssignmentModel> SurfaceLoads => surfaceLoads.Values.ToList();
        #endregion

        #region Public Methods

        /// <summary>
        /// Takes every value from another ShapeAssignmentsModel. Null, or any other
        /// IShapeAssignments, resets this object: no definition, default Type, id and order 0, and
        /// no loads. The slab definition is shared by reference, and each load is added as its
        /// Clone() result.
        /// </summary>
        public void CopyFrom(IShapeAssignments shapeAssignments)
        {
            var shpAssignment = shapeAssignments as ShapeAssignmentsModel;
            SlabDefinition = shpAssignment?.SlabDefinition; // the assignment object need not be unique, because its a simple interface where everything is read
            Type = shpAssignment?.Type ?? default(ShapeType);
            SlabId = shpAssignment?.SlabId ?? 0;
            SlabOrder = shpAssignment?.SlabOrder ?? 0;

            // I should clear the list only after all individual properties have been loaded from the copied object
            ClearSurfaceLoads();

            if (shpAssignment != null)
            {
                foreach (var surfaceLoad in shpAssignment.SurfaceLoads)
                {
                    AddSurfaceLoad(surfaceLoad.Clone());
                }
            }
        }

        /// <summary>
        /// Compares the labels of the definition and its parts rather than the references, then the
        /// surface loads by Wz and load case. SlabId, Type and SlabOrder are not compared. Null or
        /// another implementation gives false.
        /// </summary>
        public bool Equals(IShapeAssignments shapeAssignments)
        {
            var shpAssignment = shapeAssignments as ShapeAssignmentsModel;

            if (shpAssignment == null)
                return false;

            if (SlabLabel != shpAssignment.SlabLabel)
                return false;

            if (SoilLabel != shpAssignment.SoilLabel)
                return false;

            if (ConcreteLabel != shpAssignment.ConcreteLabel)
                return false;

            if (ReinforcementLabel != shpAssignment.ReinforcementLabel)
                return false;

            if (DesignParametersLabel != shpAssignment.DesignParametersLabel)
                return false;

            return SurfaceLoads.AreEqual(shpAssignment.SurfaceLoads,
                (a1, a2) => (a1.Wz == a2.Wz) && (a1.LoadCase.Case == a2.LoadCase.Case));
        }

        /// <summary>
        /// Adds surface load to the collection.
        /// </summary>
        /// <param name="surfaceLoad">The surface load.</param>
        public void AddSurfaceLoad(SurfaceLoadAssignmentModel surfaceLoad)
        {
            if (surfaceLoad == null)
                throw new ArgumentNullException(nameof(surfaceLoad));

            // A load for a case that is already present replaces the old one instead of adding a
            // second entry.
            var key = surfaceLoad.LoadCase.Case;
            if (surfaceLoads.ContainsKey(key))
            {
                surfaceLoads[key] = surfaceLoad;
            }
            else
            {
                surfaceLoads.Add(key, surfaceLoad);
            }
        }

        /// <summary>
        /// Removes surface load from the collection.
        /// </summary>
        /// <param name="key">The key.</param>
        public bool RemoveSurfaceLoad(string key)
        {
            if (!surfaceLoads.Keys.Contains(key))
                return false;

            surfaceLoads.Remove(key);
            return true;
        }

        /// <summary>
        /// Clears the surface loads.
        /// </summary>
        public void ClearSurfaceLoads()
        {
            surfaceLoads.Clear();
        }

        /// <summary>
        /// Gets surface load or <c>null</c>.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public SurfaceLoadAssignmentModel GetSurfaceLoad(string key)
        {
            // Checked first because TryGetValue throws on a null key.
            if (key == null)
                return null;

            return surfaceLoads.TryGetValue(key, out var load)
                ? load
                : null;
        }

        /// <summary>
        /// Updates the dictionay's keys.
        /// </summary>
        /// <returns>
        /// <c>true</c> if operation succeeds; otherwise, <c>false</c>.
        /// </returns>
        public bool UpdateDictionary()
        {
            // Re-keys entries whose load case name no longer matches their key. The mismatches are
            // collected first, because a dictionary cannot be changed while it is being enumerated,
            // and all of them are taken out before any is put back, so a load can take the name
            // another one is leaving. If the new case name is still a key, that entry stays under
            // its old key and the method returns false.
            var isFailure = false;
            var pairsToRemove = new List<KeyValuePair<string, SurfaceLoadAssignmentModel>>();
            foreach (var pair in surfaceLoads)
            {
                if (!pair.Key.Equals(pair.Value.LoadCase.Case))
                {
                    pairsToRemove.Add(pair);
                }
            }

            foreach (var pair in pairsToRemove)
            {
                surfaceLoads.Remove(pair.Key);
            }

            foreach (var pair in pairsToRemove)
            {
                if (surfaceLoads.Keys.Contains(pair.Value.LoadCase.Case))
                {
                    isFailure = true;
                    surfaceLoads[pair.Key] = pair.Value;
                    continue;
                }

                surfaceLoads[pair.Value.LoadCase.Case] = pair.Value;
            }

            return !isFailure;
        }
        #endregion
    }
}
