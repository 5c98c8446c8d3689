/*
 * Mirrors a SolverParameters object as eight undoable properties. The constructor copies the
 * values straight into the fields, so building the model raises no notices; afterwards each setter
 * goes through the private Set, which skips equal values and otherwise raises the undoable
 * changing notice, writes the field and raises the changed notice with old value, new value and
 * property name. No value is range-checked, and nothing in this class writes back to
 * SolverParameters.
 */
using System.Runtime.CompilerServices;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// The solver and mesh settings of a project; changes are undoable.
    /// </summary>
    [MatsUndoManager]
    public sealed class SolverParametersModel : MementoUndoableEx
    {
        private int maximumNumberOfIterations;
        private double maximumAllowedServiceDisplacement;
        private double minimumRatioOfSoilContactArea;
        private double minimumRatioOfActiveSprings;
        private double matUpliftDisplacement;
        private ComputeRequiredReinforcementBasedOn computeRequiredReinforcementBasedOn;
        private double maxMeshSize;
        private double maxAllowedAspectRatio;

        /// <summary>
        /// A null parameters argument throws NullReferenceException on the first read.
        /// </summary>
        public SolverParametersModel(SolverParameters parameters)
        {
            this.maximumNumberOfIterations = parameters.MaximumNumberOfIterations;
            this.maximumAllowedServiceDisplacement = parameters.MaximumAllowedServiceDisplacement;
            // Field names are shorter than the storage members, but every public property except
            // MaxMeshSize (from MaximumMeshSize) keeps the storage member's name.
            this.minimumRatioOfSoilContactArea = parameters.MinimumRatioOfSoilContactAreaInitialSoilSupportedArea;
            this.minimumRatioOfActiveSprings = parameters.MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles;
            this.matUpliftDisplacement = parameters.MatUpliftOccursForPositiveNodalDisplacementExceeding;
            this.computeRequiredReinforcementBasedOn = parameters.ComputeRequiredReinforcementBasedOn;
            this.maxMeshSize = parameters.MaximumMeshSize;
            this.maxAllowedAspectRatio = parameters.MaxAllowedAspectRatio;
        }

        public int MaximumNumberOfIterations { get => this.maximumNumberOfIterations; set => this.Set(ref this.maximumNumberOfIterations, value); }

        public double MaximumAllowedServiceDisplacement { get => this.maximumAllowedServiceDisplacement; set => this.Set(ref this.maximumAllowedServiceDisplacement, value); }

        public double MinimumRatioOfSoilContactAreaInitialSoilSupportedArea { get => this.minimumRatioOfSoilContactArea; set => this.Set(ref this.minimumRatioOfSoilContactArea, value); }

        public double MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles { get => this.minimumRatioOfActiveSprings; set => this.Set(ref this.minimumRatioOfActiveSprings, value); }

        public double MatUpliftOccursForPositiveNodalDisplacementExceeding { get => this.matUpliftDisplacement; set => this.Set(ref this.matUpliftDisplacement, value); }

        public ComputeRequiredReinforcementBasedOn ComputeRequiredReinforcementBasedOn { get => this.computeRequiredReinforcementBasedOn; set => this.Set(ref this.computeRequiredReinforcementBasedOn, value); }

        public double MaxMeshSize { get => this.maxMeshSize; set => this.Set(ref this.maxMeshSize, value); }

        public double MaxAllowedAspectRatio { get => this.maxAllowedAspectRatio; set => this.Set(ref this.maxAllowedAspectRatio, value); }

        /// <summary>
        /// Equals boxes both values, so enums and doubles compare through their own Equals; writing
        /// NaN over NaN counts as equal and raises nothing.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (!Equals(field, value))
            {
                var oldValue = field;
                // The changing notice goes out while the field still holds the old value and the
                // changed notice after the write, so listeners on either side see a consistent
                // state.
                this.RaiseUndoablePropertyChanging(oldValue, value, propertyName);
                field = value;
                this.RaiseUndoablePropertyChanged(oldValue, value, propertyName);
            }
        }
    }
}
