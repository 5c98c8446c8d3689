/*
 * Runs the concrete definitions grid, whose rows are the project model's ConcreteDefinitions. New
 * rows are capped by matsLimits; a new row either copies the selected row's material values under
 * a fresh label or starts from the default definition. A row counts as assigned when a slab
 * definition points at it. When CompressiveStrength or DensityAndUnitWeight changes and a row is
 * selected, that row's YoungModulus is recalculated: strength is converted to MPa or psi, both
 * inputs are range-checked, the ACI or CSA formula is applied, and the result is converted to the
 * model's selected modulus unit.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Core.API;
using ConcreteDefinition = MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.ConcreteDefinition;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal sealed class DefineConcretePanelViewModel : DefinitionViewModelBase<ConcreteDefinitionModel, IDefineConcretePanelView>,
        IDefineConcretePanelViewModel
    {
        /// <summary>
        /// Supplies the ConcreteDefinitions row cap that CanAddNewRow checks against.
        /// </summary>
        private readonly IMatsLimits matsLimits;

        public DefineConcretePanelViewModel(Lazy<IDefineConcretePanelView> view, IViewModelServices services, IMatsLimits matsLimits)
            : base(view, services)
        {
            this.matsLimits = matsLimits;

            // The constructor subscribes so that MessageBus_ProjectLoaded can refresh validation
            // after a project loads.
            services.MessageBus.ProjectLoaded += MessageBus_ProjectLoaded;
        }

        #region Properties

        public override CustomObservableCollection<ConcreteDefinitionModel> ItemsData
        {
            // When ReturnNullItemsData is set this yields null, which makes CanAddNewRow return
            // false and leaves the grid without a source.
            get { return !ReturnNullItemsData ? Services.ProjectContext.Model.ConcreteDefinitions : null; }
        }

        protected override string DefinitionIsUsedOrAssignedMessage
        {
            get { return Strings.StringDefinitionUsedInTheModelOrOtherDefinitionSCannotBeDeleted.Dot(); }
        }

        #endregion //Properties       

        #region Methods

        protected override bool CanAddNewRow(object parameter)
        {
            // A null ItemsData makes Count a null int?, and comparing null with < is false, so no
            // row can be added. With a cap of 10 and 10 rows the result is false; with 9 rows it
            // is true.
            return ItemsData?.Count < matsLimits.ConcreteDefinitions;
        }


        protected override ConcreteDefinitionModel CreateNewRow()
        {
            if (this.SelectedItem != null)
            {
                // The new label is derived from all existing labels and the ConcreteDefinition
                // prefix, so the copy never reuses the selected row's label.
                var label = UniquenessHelper.GetNextLabel(
                   ItemsData.Select(item => item.Label).ToList(),
                   ConcreteDefinition.LabelPrefix);

                return new ConcreteDefinitionModel(label, SelectedItem.CompressiveStrength,
                    SelectedItem.DensityAndUnitWeight, SelectedItem.YoungModulus, SelectedItem.PoissonRatio, SelectedItem.IsPrecast);
            }


            // With nothing selected, the default definition is used and its label is adjusted
            // against the existing items to avoid a clash.
            var def = Services.DefaultDefinitions.GetDefaultConcreteDefinition();
            MatsModelHelper.EnsureLabelIsUnique(this.ItemsData, def, ConcreteDefinition.LabelPrefix);
            return def;
        }

        protected override void OnItemChanged(CollectionItemChangedEventArgs args)
        {
            base.OnItemChanged(args);

            if (this.SelectedItem != null)
            {
                // Only these two inputs trigger recalculation. The YoungModulus assignment inside
                // the calculation raises a change under another name, so it does not loop back
                // here. A value the user types into YoungModulus is kept until strength or unit
                // weight changes again.
                if (args.PropertyName == nameof(ConcreteDefinitionModel.CompressiveStrength) ||
                args.PropertyName == nameof(ConcreteDefinitionModel.DensityAndUnitWeight))
                {
                    // The recalculation targets SelectedItem, not the item carried in args.
                    this.CalculateConcreteYoungModulus(this.SelectedItem);
                }
            }
        }

        protected override bool IsSelectedItemAssigned()
        {
            // A row counts as used when any slab definition's Concrete holds it, matched through
            // Contains with default equality.
            return Project.Model.SlabDefinitions.Select(item => item.Concrete).Contains(SelectedItem);
        }

        public override void OnPanelActivated()
        {
            base.OnPanelActivated();

            // The slab concretes are put in a set once, so flagging every definition takes one
            // lookup per definition instead of a scan of all slabs.
            var assignedConcreteDefinitions = new HashSet<ConcreteDefinitionModel>(Project.Model.SlabDefinitions.Select(item => item.Concrete));
            foreach (var concreteDefinition in Project.Model.ConcreteDefinitions)
            {
                concreteDefinition.IsAssigned = assignedConcreteDefinitions.Contains(concreteDefinition);
            }
        }

        private void MessageBus_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            // Validation is refreshed only for a new project whose definitions were not loaded
            // from templates.
            if (e.IsNewProject && !Services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates)
            {
                RefreshItemsValidation();
            }
        }

        #region Young Modulus calculations
        /// <summary>
        /// Calculates concrete Young Modulus
        /// </summary>
        /// <param name="concreteDefinition">Concrete definition</param>
        private void CalculateConcreteYoungModulus(ConcreteDefinitionModel concreteDefinition, MatsModel model = null)
        {
            // When no model is passed, the current project model is used.
            model = model ?? Services.ProjectContext.Model;

            var unitSystem = model.ModelInfo.UnitSystem;
            var isCodeAci = model.ModelInfo.IsCodeAci;

            // Strength is converted from the displayed unit so that the range check and the
            // formulas see MPa (SI) or psi (other systems). Unit weight is used exactly as stored.
            double compressiveStrength = ConvertCompressiveStrengthToCommonUnit(unitSystem, concreteDefinition.CompressiveStrength, model);
            double unitWeight = concreteDefinition.DensityAndUnitWeight;

            if (!CheckIfConcreteIsEligibleForYoungModulusCalculation(unitSystem, compressiveStrength, unitWeight))
            {
                // If either input falls outside the range, the existing YoungModulus is left
                // unchanged.
                return;
            }

            double youngModulusCalculated = PerformYoungModulusCalculation(unitSystem, isCodeAci, compressiveStrength, unitWeight, model);

            // Converting 'Young Modulus' to the current unit (from base unit)
            var convertedYoungModulus = ConvertYoungModulusToTheCurrentUnit(unitSystem, youngModulusCalculated, model);
            concreteDefinition.YoungModulus = convertedYoungModulus;
        }

        private bool CheckIfConcreteIsEligibleForYoungModulusCalculation(UnitSystem unitSystem, double compressiveStrength, double unitWeight)
        {
            if (unitSystem == UnitSystem.SIMetric)
            {
                // The SI bounds are 3 to 300 for strength and 400 to 8000 for unit weight; other
                // systems use 500 to 50000 and 25 to 500. All bounds are inclusive.
                return (compressiveStrength >= 3) && (compressiveStrength <= 300) &&
                        (unitWeight >= 400) && (unitWeight <= 8000);
            }

            return (compressiveStrength >= 500) && (compressiveStrength <= 50000) &&
                    (unitWeight >= 25) && (unitWeight <= 500);
        }

        private double ConvertCompressiveStrengthToCommonUnit(UnitSystem unitSystem, double compressiveStrength, MatsModel model)
        {
            var unitSet = model.Units.ConcreteCompressiveStrength.UnitSet;
            var converter = unitSet;
            var selectedUnit = model.Units.ConcreteCompressiveStrength.SelectedUnit;
            // The conversion runs from the selected unit to the base unit. The base unit is chosen
            // by unit system: MPa for SIMetric, psi otherwise.
            var baseUnit = unitSet.GetUnit(unitSystem == UnitSystem.SIMetric ? ForcePerAreaUnit.MegaPascal : ForcePerAreaUnit.PoundForcePerSquareInch);

            return converter.Convert(selectedUnit, baseUnit, compressiveStrength);
        }

        private double PerformYoungModulusCalculation(UnitSystem unitSystem, bool isCodeAci,
           double compressiveStrength, double unitWeight, MatsModel model)
        {
            if (isCodeAci)
            {
                if (unitSystem == UnitSystem.SIMetric)
                {
                    // ACI uses k·w^1.5·√f'c with k = 0.043 for SI. For w = 2400 and f'c = 30:
                    // 2400^1.5 ≈ 117575.5, times 0.043 ≈ 5055.7, times √30 ≈ 5.477 gives about
                    // 27692.
                    return 0.043 * Math.Pow(unitWeight, 1.5) * Math.Sqrt(compressiveStrength);
                }
                else
                {
                    // Other unit systems use the same form with k = 0.033.
                    return 0.033 * Math.Pow(unitWeight, 1.5) * Math.Sqrt(compressiveStrength);
                }

            }
            else
            {
                // Every code other than ACI takes the CSA path.
                return CalculateYoungModulusForCSA(unitSystem, compressiveStrength, unitWeight, model);
            }

        }

        private double CalculateYoungModulusForCSA(UnitSystem unitSystem, double compressiveStrength, double unitWeight, MatsModel model)
        {
            if (unitSystem == UnitSystem.USCustomary)
            {
                // The CSA formula is evaluated in metric, so USCustomary inputs are first
                // converted to MPa and kg/m³.
                compressiveStrength = ConvertCompressiveStrengthToMetricUnit(compressiveStrength, model);
                unitWeight = ConvertUnitWeightToMetricUnit(unitWeight, model);
            }

            // For f'c = 30 and w = 2300: 3300·5.477 + 6900 ≈ 24975, and the factor (2300/2300)^1.5
            // is 1, so the result is about 24975.
            double result = (3300 * Math.Sqrt(compressiveStrength) + 6900) * Math.Pow(unitWeight / 2300, 1.5);

            if (unitSystem != UnitSystem.SIMetric)
            {
                // A non-SI result is turned from MPa into ksi, because
                // ConvertYoungModulusToTheCurrentUnit treats ksi as the base unit outside
                // SIMetric.
                return ConvertYoungModulusToEnglishUnit(result, model);
            }

            return result;
        }

        private double ConvertCompressiveStrengthToMetricUnit(double compressiveStrength, MatsModel model)
        {
            var unitSet = model.SIMetricUnits.ConcreteCompressiveStrength.UnitSet;
            var converter = unitSet;
            // The psi unit comes from the current unit set and MPa from the SI set, and the SI set
            // performs the conversion.
            var selectedUnit = model.Units.ConcreteCompressiveStrength.UnitSet.GetUnit(ForcePerAreaUnit.PoundForcePerSquareInch);
            var baseUnit = unitSet.GetUnit(ForcePerAreaUnit.MegaPascal);

            return converter.Convert(selectedUnit, baseUnit, compressiveStrength);
        }

        private double ConvertUnitWeightToMetricUnit(double unitWeight, MatsModel model)
        {
            var unitSet = model.SIMetricUnits.ConcreteDensityAndUnitWeight.UnitSet;
            var converter = unitSet;
            var selectedUnit = model.Units.ConcreteDensityAndUnitWeight.UnitSet.GetUnit(DensityAndUnitWeightUnit.PoundForcePerCubicFoot);
            var baseUnit = unitSet.GetUnit(DensityAndUnitWeightUnit.KilogramPerCubicMeter);

            return converter.Convert(selectedUnit, baseUnit, unitWeight);
        }

        private double ConvertYoungModulusToTheCurrentUnit(UnitSystem unitSystem, double youngModulus, MatsModel model)
        {
            var unitSet = model.Units.ConcreteYoungsModulus.UnitSet;
            var converter = unitSet;
            var selectedUnit = model.Units.ConcreteYoungsModulus.SelectedUnit;
            var baseUnit = unitSet.GetUnit(unitSystem == UnitSystem.SIMetric ? ForcePerAreaUnit.MegaPascal : ForcePerAreaUnit.KiloPoundForcePerSquareInch);

            // The direction here is the reverse of the strength conversion: from the base unit
            // (MPa or ksi) to the unit selected for display.
            return converter.Convert(baseUnit, selectedUnit, youngModulus);
        }

        private double ConvertYoungModulusToEnglishUnit(double youngModulus, MatsModel model)
        {
            var unitSet = model.SIMetricUnits.ConcreteYoungsModulus.UnitSet;
            var converter = unitSet;
            var selectedUnit = model.Units.ConcreteYoungsModulus.UnitSet.GetUnit(ForcePerAreaUnit.KiloPoundForcePerSquareInch);
            var baseUnit = unitSet.GetUnit(ForcePerAreaUnit.MegaPascal);

            return converter.Convert(baseUnit, selectedUnit, youngModulus);
        }
        #endregion //Young Modulus calculations

        #endregion //Methods
    }
}
