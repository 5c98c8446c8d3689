/*
 * Edits one pile definition: each property setter passes its value through validation, and only
 * accepted values reach the stored fields and the edited model. CopyFrom seeds three models:
 * OriginalDefinition keeps the caller's instance, CurrentDefinition is a copy that takes only
 * accepted values, and dirtyDefinition is a copy that takes every attempted value. The shared
 * SetValue writes the dirty copy, runs the pile validator and the project's definition-count
 * limit, then commits, notifies and refreshes the dimension visibility. Changing Type also swaps
 * the preview image and which dimension inputs are shown. Binding validation errors from the view
 * are forwarded to the error handling until Dispose or UnsubscribeAllEvents detaches the handler.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using MeldaZa.Products.Mats.Resources.Images;
using MeldaZa.Products.Mats.Views.API.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Vanara.Extensions.Reflection;

namespace MeldaZa.Products.Mats.Editor.Piles
{
    [ValidatorSource(typeof(IPileValidator), true)]
    internal sealed class PileDefinitionEditionViewModel : NotifyPropertyChangedObjectWithValidation, IDisposable, IPileDefinitionData, IPileCoreData
    {
        private readonly IView view;
        private readonly IProjectContext project;
        /// <summary>
        /// Supplies the maximum number of pile definitions that ValidateDefinitionsCount enforces.
        /// </summary>
        private readonly MatsLimits limits = new MatsLimits();

        /// <summary>
        /// Shows the rectangular picture until CopyFrom or a Type change picks the image for the
        /// actual type.
        /// </summary>
        private ImageSource definitionImage = MatsImages.PileRectangle_100X100;
        private string label;
        private double dimensionA;

        private PileType type;

        private bool isSpringAutoCalculated;
        private double dimensionB;
        private double dimensionC;
        private double dimensionD;
        private double length;
        private double embedment;
        private double springConstant;
        private PileMaterialType pileMaterial;
        private SoilDefinitionModel soil;
        private double youngModulus;
        private Visibility dimensionBControlVisibility;
        private Visibility dimensionCAndDControlsVisibility;
        /// <summary>
        /// Holds the candidate definition, including values that failed validation, so the
        /// validator always checks a complete model; CurrentDefinition only receives accepted
        /// values.
        /// </summary>
        private PileDefinitionModel dirtyDefinition;

        public ObservableCollection<ComboItem<string>> SoilDefinitions { get; } = new ObservableCollection<ComboItem<string>>();

        private PileDefinitionEditionViewModel(IView view, IProjectContext project)
        {
            // The view is required because the constructor subscribes to it at once; project is
            // not checked here, but ValidateDefinitionsCount reads its model on every
            // accepted-by-validator change.
            this.view = view ?? throw new ArgumentNullException(nameof(view));
            this.project = project;

            view.BindingValidationOccurred += View_BindingValidationOccurred;
        }

        /// <summary>
        /// Does not call CopyFrom, so the three definition models stay unset until CopyFrom runs;
        /// SetValue writes to dirtyDefinition and needs that first.
        /// </summary>
        public PileDefinitionEditionViewModel(IProjectContext project, IView view, bool isTemporary) : this(view, project)
        {
            IsTemporary = isTemporary;
        }

        public PileDefinitionEditionViewModel(IView view, IProjectContext project,
            PileDefinitionModel definition, bool isTemporary) : this(view, project)
        {
            IsTemporary = isTemporary;
            CopyFrom(definition);
        }

        /// <summary>
        /// Raised from SetValue only for values that were committed while no property of this view
        /// model holds an error.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> DefinitionValueChanged;

        public ImageSource DefinitionImage
        {
            get => definitionImage;
            // Uses SetProperty directly, so the image never goes through validation or the
            // definition models.
            set => SetProperty(ref definitionImage, value);
        }

        public string Label
        {
            get => label;
            set => SetValue(ref label, value);
        }

        public bool IsSpringAutoCalculated
        {
            get => isSpringAutoCalculated;
            set => SetValue(ref isSpringAutoCalculated, value);
        }

        public PileType Type
        {
            get => type;
            set
            {
                // If validation rejects the value, the field keeps the old type.
                SetValue(ref type, value);
                // The image follows the requested value, while UpdateVisibility reads the stored
                // Type, so after a rejection the two can show different types.
                UpdateDisplayedPileImage(value);
                UpdateVisibility();
            }
        }

        public double DimensionA
        {
            get => dimensionA;
            set => SetValue(ref dimensionA, value);
        }

        public double DimensionB
        {
            get => dimensionB;
            set => SetValue(ref dimensionB, value);
        }

        public double DimensionC
        {
            get => dimensionC;
            set => SetValue(ref dimensionC, value);
        }

        public double DimensionD
        {
            get => dimensionD;
            set => SetValue(ref dimensionD, value);
        }

        public double Length
        {
            get => length;
            set => SetValue(ref length, value);
        }

        public double Embedment
        {
            get => embedment;
            set => SetValue(ref embedment, value);
        }

        public double SpringConstant
        {
            get => springConstant;
            set => SetValue(ref springConstant, value);
        }

        public PileMaterialType PileMaterial
        {
            get => pileMaterial;
            set => SetValue(ref pileMaterial, value);
        }

        public SoilDefinitionModel Soil
        {
            get => soil;
            set => SetValue(ref soil, value);
        }

        public double YoungModulus
        {
            get => youngModulus;
            set => SetValue(ref youngModulus, value);
        }

        public Visibility DimensionBControlVisibility
        {
            get => dimensionBControlVisibility;
            // Visibility flags are view state only and bypass SetValue, so they never reach the
            // models or the validator.
            set => SetProperty(ref dimensionBControlVisibility, value);
        }

        public Visibility DimensionCAndDControlsVisibility
        {
            get => dimensionCAndDControlsVisibility;
            set => SetProperty(ref dimensionCAndDControlsVisibility, value);
        }

        public PileDefinitionModel CurrentDefinition { get; private set; }

        public PileDefinitionModel OriginalDefinition { get; private set; }

        public bool IsTemporary { get; private set; }

        public void SetIsTemporary(bool value) => IsTemporary = value;

        public override void UnsubscribeAllEvents()
        {
            base.UnsubscribeAllEvents();

            // UnsubscribeAllEvents also removes base-class subscriptions, whereas Dispose detaches
            // only this view handler.
            if (view != null)
                view.BindingValidationOccurred -= View_BindingValidationOccurred;
        }

        public void CopyFrom(PileDefinitionModel definition)
        {
            // Only OriginalDefinition shares the caller's instance; edits go to the two copies
            // made through ModelCopy.
            OriginalDefinition = definition;
            CurrentDefinition = (PileDefinitionModel)definition.ModelCopy();
            dirtyDefinition = (PileDefinitionModel)definition.ModelCopy();

            // Fields are written directly rather than through the setters, so loading a definition
            // skips validation, the count check and DefinitionValueChanged.
            label = definition.Label;
            isSpringAutoCalculated = definition.IsSpringAutoCalculated;
            type = definition.Type;
            dimensionA = definition.DimensionA;
            dimensionB = definition.DimensionB;
            dimensionC = definition.DimensionC;
            dimensionD = definition.DimensionD;
            length = definition.Length;
            embedment = definition.Embedment;
            springConstant = definition.SpringConstant;
            youngModulus = definition.YoungModulus;
            pileMaterial = definition.PileMaterial;
            soil = definition.Soil;

            UpdateVisibility();
            UpdateDisplayedPileImage(definition.Type);

            // Drops errors left over from the previously loaded definition.
            ClearErrors();

            // A null property name tells WPF bindings that every property changed, refreshing all
            // fields assigned above in one notification.
            RaisePropertyChanged(null);
        }

        /// <summary>
        /// Returns null for any pile type other than the five handled cases.
        /// </summary>
        public static ImageSource GetPileImage(PileType pileType)
        {
            ImageSource image = null;

            switch (pileType)
            {
                case PileType.Round:
                    image = MatsImages.PileRound_100X100;
                    break;
                case PileType.Square:
                    image = MatsImages.PileSquare_100X100;
                    break;
                case PileType.Rectangular:
                    image = MatsImages.PileRectangle_100X100;
                    break;
                case PileType.HType1:
                    image = MatsImages.PileHType1_100X100;
                    break;
                case PileType.HType2:
                    image = MatsImages.PileHType2_100X100;
                    break;
            }

            return image;
        }

        protected void OnDefinitionValueChanged(string propertyName)
        {
            DefinitionValueChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Dispose()
        {
            view.BindingValidationOccurred -= View_BindingValidationOccurred;
        }

        private void View_BindingValidationOccurred(object sender, ValidationErrorEventArgs e)
        {
            HandleBindingValidationError(e);
        }

        private void UpdateDisplayedPileImage(PileType pileType)
        {
            DefinitionImage = GetPileImage(pileType);
        }

        /// <summary>
        /// Round and Square show only dimension A, Rectangular adds B, and both H types show B, C
        /// and D; any other type leaves both flags as they were.
        /// </summary>
        private void UpdateVisibility()
        {
            if (Type == PileType.Round)
            {
                DimensionBControlVisibility = Visibility.Collapsed;
                DimensionCAndDControlsVisibility = Visibility.Collapsed;
            }
            else if (Type == PileType.Square)
            {
                DimensionBControlVisibility = Visibility.Collapsed;
                DimensionCAndDControlsVisibility = Visibility.Collapsed;
            }
            else if (Type == PileType.Rectangular)
            {
                DimensionBControlVisibility = Visibility.Visible;
                DimensionCAndDControlsVisibility = Visibility.Collapsed;
            }
            else if (Type == PileType.HType1)
            {
                DimensionBControlVisibility = Visibility.Visible;
                DimensionCAndDControlsVisibility = Visibility.Visible;
            }
            else if (Type == PileType.HType2)
            {
                DimensionBControlVisibility = Visibility.Visible;
                DimensionCAndDControlsVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Fails only when the candidate matches no existing definition and the project already
        /// holds the limit; for example with a limit of 10 and 10 definitions, a candidate equal to
        /// one of them passes, while a new one adds the error.
        /// </summary>
        private bool ValidateDefinitionsCount(string propertyName)
        {
            // The lambda captures this local, not the field.
            var current = dirtyDefinition;
            if (!project.Model.PileDefinitions.Any(item => item.IsEqual(current)) &&
                project.Model.PileDefinitions.Count >= limits.PileDefinitions)
            {
                AddError(propertyName, Strings.StringNoOfPileDefinitionsShouldBeLessOrEqualToX.FormatText(limits.PileDefinitions));
                return false;
            }

            RemoveError(propertyName);
            return true;
        }

        /// <summary>
        /// Validates the candidate and, when it passes, commits the value to CurrentDefinition and
        /// the backing field, clears the property's error and notifies listeners.
        /// </summary>
        private void SetValue<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // The dirty copy is updated before validation and keeps the value even when rejected,
            // so later validations of other properties see it.
            dirtyDefinition.SetPropertyValue(propertyName, value);

            IPileValidator validator = (IPileValidator)ValidatorProvider.GetValidator(GetType());
            IDictionary<string, IList<string>> errors = validator.Validate(dirtyDefinition, propertyName);
            // Only the first message for the property is shown.
            if (errors.TryGetValue(propertyName, out IList<string> value2))
            {
                AddError(propertyName, value2[0]);
            }
            else
            {
                // On a count failure the method returns with the error set, leaving the field,
                // CurrentDefinition and bindings unchanged.
                if (!this.ValidateDefinitionsCount(propertyName))
                    return;

                CurrentDefinition.SetPropertyValue(propertyName, value);
                storage = value;
                RemoveError(propertyName);
                RaisePropertyChanged(propertyName);

                UpdateVisibility();

                // HasErrors covers every property, so a valid change is not announced while
                // another property still has an error.
                if (!HasErrors)
                    OnDefinitionValueChanged(propertyName);
            }
        }
    }
}
