using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.Products.Mats.Model.Entities
{
    /// <summary>
    /// Provides the data context for a displaying the concentrated load assignment of a load case.
    /// </summary>
    public sealed class ConcentratedLoadAssignmentModel : NotifyPropertyChangedObjectBase
    {
        private LoadCaseDefinitionModel loadCase;
        private double pz;
        private double mx;
        private double my;

        /// <summary>
        /// Leaves the load case null; LoadCaseDisplayValue then returns an empty string.
        /// </summary>
        public ConcentratedLoadAssignmentModel()
        {
        }

        public ConcentratedLoadAssignmentModel(LoadCaseDefinitionModel loadCase)
        {
            this.loadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));
        }

        public ConcentratedLoadAssignmentModel(LoadCaseDefinitionModel loadCase, double pz, double mx, double my)
        {
            this.loadCase = loadCase ?? throw new ArgumentNullException(nameof(loadCase));
            this.pz = pz;
            this.mx = mx;
            this.my = my;
        }

        internal ConcentratedLoadAssignmentModel(PointLoadAssignment concentratedLoad, IEnumerable<LoadCaseDefinitionModel> existingLoadCaseDefinitions)
        {
            if (concentratedLoad == null)
            {
                throw new ArgumentNullException(nameof(concentratedLoad));
            }

            if (existingLoadCaseDefinitions == null)
            {
                throw new ArgumentNullException(nameof(existingLoadCaseDefinitions));
            }

            // Matches the stored load case by its Case value; when none matches, the first
            // existing definition is used, and it stays null if the list is empty.
            this.loadCase = existingLoadCaseDefinitions.FirstOrDefault(item => item.Case == concentratedLoad.LoadCase);
            if (this.loadCase == null)
            {
                this.loadCase = existingLoadCaseDefinitions.FirstOrDefault();
            }

            this.pz = concentratedLoad.Pz;
            this.mx = concentratedLoad.Mx;
            this.my = concentratedLoad.My;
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

        public double Pz
        {
            get
            {
                return pz;
            }
            set
            {
                if (pz != value)
                {
                    RaisePropertyChanging(nameof(Pz));
                    pz = value;
                    RaisePropertyChanged(nameof(Pz));
                }
            }
        }

        public double Mx
        {
            get
            {
                return mx;
            }
            set
            {
                if (mx != value)
                {
                    RaisePropertyChanging(nameof(Mx));
                    mx = value;
                    RaisePropertyChanged(nameof(Mx));
                }
            }
        }

        public double My
        {
            get
            {
                return my;
            }
            set
            {
                if (my != value)
                {
                    RaisePropertyChanging(nameof(My));
                    my = value;
                    RaisePropertyChanged(nameof(My));
                }
            }
        }

        /// <summary>
        /// Null-tolerant text for display; notifications are not raised for this property when
        /// LoadCase changes.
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
        /// Determines whether the specified <see cref="ConcentratedLoadAssignmentModel"/> is equal to the current model.
        /// </summary>
        /// <param name="other">The <see cref="ConcentratedLoadAssignmentModel"/>
        /// to compare with the current <see cref="ConcentratedLoadAssignmentModel"/>.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="ConcentratedLoadAssignmentModel"/> is equal
        /// to the current <see cref="ConcentratedLoadAssignmentModel"/>; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEqual(ConcentratedLoadAssignmentModel other)
        {
            if (other == null)
            {
                return false;
            }

            // Compares load cases by their Case value rather than by reference, and the loads by
            // exact double equality; a null LoadCase on either side is treated as having no Case value.
            return string.Equals(LoadCase?.Case, other.LoadCase?.Case) && 
                Mx == other.Mx && 
                My == other.My && 
                Pz == other.Pz;
        }

        /// <summary>
        /// Gets a copy of the <see cref="ConcentratedLoadAssignmentModel"/>.
        /// </summary>
        /// <returns>The copy of the <see cref="ConcentratedLoadAssignmentModel"/>.</returns>
        public ConcentratedLoadAssignmentModel Clone()
        {
            // The copy shares the same LoadCase instance; setting properties through the
            // initializer raises change notifications on the new object only.
            return new ConcentratedLoadAssignmentModel()
            {
                LoadCase = this.LoadCase,
                Mx = this.Mx,
                My = this.My,
                Pz = this.Pz,
            };
        }
    }
}
