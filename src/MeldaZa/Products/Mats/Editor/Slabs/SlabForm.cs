/*
 * Backs the slab properties form, holding an editable copy of one slab definition's values and
 * pushing a fresh SlabDefinitionModel into ViewModel.TempSlab whenever a validated change leaves
 * the form error-free. Each editable setter goes through the overridden
 * SetPropertyAndValidateAllProperties, which also caps how many distinct slab definitions the
 * project may hold. UpdateForm reloads the fields from ViewModel.SelectedItem with validation
 * disabled and changingSelectedItem raised, so that reload produces no TempSlab write.
 */
using FluentValidation;
using JetBrains.Annotations;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API.Core;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MeldaZa.Products.Mats.Editor.Slabs {
    [ValidatorSource(typeof(ISlabValidator), true)]
    internal sealed class SlabForm : DefinitionFormViewModelBase<SlabPropertiesEditorViewModel>, INotifyPropertyChanged, IDefinition, ISlabDefinitionGridRow {
        /// <summary>
        /// Assigns the backing fields directly rather than through the properties, so building the
        /// form neither validates nor writes TempSlab.
        /// </summary>
        public SlabForm(SlabPropertiesEditorViewModel viewModel, IView view, SlabDefinitionModel slabDefinition) : base(viewModel, view) {
            label = slabDefinition.Label;
            thickness = slabDefinition.Thickness;
            offset = slabDefinition.Offset;
            soil = slabDefinition.Soil;
            concrete = slabDefinition.Concrete;
            reinforcement = slabDefinition.Reinforcement;
            designParameters = slabDefinition.DesignParameters;
        }

        /// <summary>
        /// Uses plain SetProperty, so a label change is neither validated against the definition
        /// limit nor copied into TempSlab.
        /// </summary>
        public string Label {
            get => label;
            set => this.SetProperty(ref label, value);
        }

        public double Thickness {
            get => thickness;
            set {
                // The same pattern repeats in every setter below: TempSlab gets a new copy only if
                // the value changed and passed validation, no property of the form has errors, and
                // UpdateForm is not copying in a selection.
                if(this.SetPropertyAndValidateAllProperties(ref thickness, value) && !HasErrors && !changingSelectedItem) {
                    ViewModel.TempSlab = (SlabDefinitionModel)ModelCopy();
                }
            }
        }

        public double Offset {
            get => offset;
            set {
                if(this.SetPropertyAndValidateAllProperties(ref offset, value) && !HasErrors && !changingSelectedItem) {
                    ViewModel.TempSlab = (SlabDefinitionModel)ModelCopy();
                }
            }
        }

        public SoilDefinitionModel Soil {
            get => soil;
            set {
                if(this.SetPropertyAndValidateAllProperties(ref soil, value) && !HasErrors && !changingSelectedItem) {
                    ViewModel.TempSlab = (SlabDefinitionModel)ModelCopy();
                }
            }
        }

        public ConcreteDefinitionModel Concrete {
            get => concrete;
            set {
                if(this.SetPropertyAndValidateAllProperties(ref concrete, value) && !HasErrors && !changingSelectedItem) {
                    ViewModel.TempSlab = (SlabDefinitionModel)ModelCopy();
                }
            }
        }

        public ReinforcementDefinitionModel Reinforcement {
            get => reinforcement;
            set {
                if(this.SetPropertyAndValidateAllProperties(ref reinforcement, value) && !HasErrors && !changingSelectedItem) {
                    ViewModel.TempSlab = (SlabDefinitionModel)ModelCopy();
                }
            }
        }

        public DesignParametersDefinitionModel DesignParameters {
            get => designParameters;
            set {
                if(this.SetPropertyAndValidateAllProperties(ref designParameters, value) && !HasErrors && !changingSelectedItem) {
                    ViewModel.TempSlab = (SlabDefinitionModel)ModelCopy();
                }
            }
        }

        /// <summary>
        /// Returns true only when the value changed, this property has no validation errors, and
        /// the definition-count limit holds.
        /// </summary>
        protected override bool SetPropertyAndValidateAllProperties<T>(ref T storage, T value, [CallerMemberName] string propertyName = null) {
            if(this.SetPropertyAndValidateAllPropertiesImpl(ref storage, value, propertyName)) {
                if(GetErrors(propertyName).Any()) {
                    return false;
                }

                var currentSlab = (SlabDefinitionModel)ModelCopy();

                // The limit is only enforced for values that match no stored definition: with N
                // definitions stored and a limit of N, editing to values equal to an existing
                // definition passes, while new values get the error and make the setter return
                // false.
                if(!ViewModel.Project.Model.SlabDefinitions.Any(item => item.CompareProperties(currentSlab)) &&
                    ViewModel.Project.Model.SlabDefinitions.Count >= limits.SlabDefinitions) {
                    Validator.AddError(propertyName, Strings.StringNoOfSlabDefinitionsShouldBeLessOrEqualToX.FormatText(limits.SlabDefinitions));
                } else {
                    Validator.ClearPropertyErrors(propertyName);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the selected slab's values into the form; with nothing selected it only clears the
        /// errors.
        /// </summary>
        public override void UpdateForm() {
            ClearValidationErrors();

            if(ViewModel.SelectedItem == null) {
                return;
            }
            // Validation is off and the flag is up while assigning, so the setters skip TempSlab;
            // the flag is lowered only after validation is re-enabled.
            Validator.Enabled = false;
            changingSelectedItem = true;
            Thickness = ViewModel.SelectedItem.Thickness;
            Offset = ViewModel.SelectedItem.Offset;
            Concrete = ViewModel.SelectedItem.Concrete;
            DesignParameters = ViewModel.SelectedItem.DesignParameters;
            Reinforcement = ViewModel.SelectedItem.Reinforcement;
            Soil = ViewModel.SelectedItem.Soil;
            // Drops any errors left over from the assignments so the loaded selection starts
            // clean.
            ClearValidationErrors();
            Validator.Enabled = true;
            changingSelectedItem = false;
        }

        /// <summary>
        /// The copy carries every value of the form, the offset included.
        /// </summary>
        public override object ModelCopy() => new SlabDefinitionModel(label, thickness, soil, concrete, reinforcement, designParameters) { Offset = offset };

        private readonly MatsLimits limits = new MatsLimits();
        private string label;
        private double thickness;
        private double offset;
        private SoilDefinitionModel soil;
        private ConcreteDefinitionModel concrete;
        private ReinforcementDefinitionModel reinforcement;
        private DesignParametersDefinitionModel designParameters;
        /// <summary>
        /// True only inside UpdateForm; the setters read it to avoid writing TempSlab while the
        /// form is being filled from the selection.
        /// </summary>
        private bool changingSelectedItem;

        public override void ChangeControlsVisibility(bool shouldHideControls)
    {
      // The editor forms keep their controls: they edit the selected objects, not a list.
    }
    }
}
