/*
 * Holds a surface load value Wz and the load case it belongs to, for display with change
 * notifications. It can be filled from a stored SurfaceLoadAssignment by matching the stored load
 * case against the existing load case definitions.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.Products.Mats.Model.Entities
{
    /// <summary>
    /// Provides the data context for displaying the surface load assignments of a load case.
    /// </summary>
    public sealed class SurfaceLoadAssignmentModel : NotifyPropertyChangedObjectBase
    {
        private double wz;
        private LoadCaseDefinitionModel loadCase;

        /// <summary>
        /// Leaves the load case null and Wz at 0; LoadCaseDisplayValue then returns an empty
        /// string.
        /// </summary>
        public SurfaceLoadAssignmentModel()
        {
        }

        public SurfaceLoadAssignmentModel(LoadCaseDefinitionModel loadCase)
        {
            this.loadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));
        }

        public SurfaceLoadAssignmentModel(SurfaceLoadAssignment surfaceLoad, IEnumerable<LoadCaseDefinitionModel> existingLoadCaseDefinitions)
        {
            if (surfaceLoad == null)
            {
                throw new ArgumentNullException(nameof(surfaceLoad));
            }

            if (existingLoadCaseDefinitions == null)
            {
                throw new ArgumentNullException(nameof(existingLoadCaseDefinitions));
            }

            this.wz = surfaceLoad.Wz;
            // Picks the first definition whose Case equals the stored load case. If none matches,
            // the load is assigned to the first definition in the list. With an empty list the
            // load case stays null.
            this.loadCase = existingLoadCaseDefinitions.FirstOrDefault(item => item.Case == surfaceLoad.LoadCase);
            if (this.loadCase == null)
            {
                this.loadCase = existingLoadCaseDefinitions.FirstOrDefault();
            }
        }

        public double Wz
        {
            get
            {
                return wz;
            }
            set
            {
                // The comparison is exact; only a differing value raises Changing and Changed.
                if (wz != value)
                {
                    RaisePropertyChanging(nameof(Wz));
                    wz = value;
                    RaisePropertyChanged(nameof(Wz));
                }
            }
        }

        public LoadCaseDefinitionModel LoadCase
        {
            get
            {
                return loadCase;
            }
            set
            {
                if (loadCase != value)
                {
                    RaisePropertyChanging(nameof(LoadCase));
                    loadCase = value;
                    RaisePropertyChanged(nameof(LoadCase));
                }
            }
        }

        /// <summary>
        /// Computed on every read from the current load case, and empty while no load case is set.
        /// </summary>
        public string LoadCaseDisplayValue
        {
            get
            {
                if (loadCase == null)
                {
                    return string.Empty;
                }
                else
                {
                    return loadCase.DisplayValue;
                }
            }
        }

        /// <summary>
        /// Gets a copy of the <see cref="SurfaceLoadAssignmentModel"/>.
        /// </summary>
        /// <returns>The copy of the <see cref="SurfaceLoadAssignmentModel"/>.</returns>
        public SurfaceLoadAssignmentModel Clone()
        {
            // Assigns the fields directly instead of the properties, so the copy raises no
            // notifications. It refers to the same LoadCaseDefinitionModel instance rather than a
            // copy of it.
            return new SurfaceLoadAssignmentModel()
            {
                loadCase = this.loadCase,
                wz = this.wz,
            };
        }
    }
}
