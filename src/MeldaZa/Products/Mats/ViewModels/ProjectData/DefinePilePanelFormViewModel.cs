/*
 * Backs the pile definition form for the item selected in the owning DefinePilePanelViewModel.
 * Each data property stores into its own field and then validates all properties against that
 * selected item. The layout properties (dimension visibility, picture, enabled state) only call
 * SetProperty. UpdateForm copies the selected item into the form with the validator switched off,
 * switches it back on and can then validate. Changing Type rearranges which dimension fields and
 * picture are shown, then resets the dimensions that type does not use to 1.0.
 */
using System.Windows;
using System.Windows.Media;
using MeldaZa.CoreAssets.AppManager.Mats;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using MeldaZa.Products.Mats.Resources.Images;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    [ValidatorSource(typeof(IPileValidator), false)]
    internal sealed class DefinePilePanelFormViewModel : DefinitionFormViewModelBase<DefinePilePanelViewModel>,
        IDefinePilePanelFormViewModel, IPileDefinitionGridRow
    {
        /// <summary>
        /// Field initializers have already run when the constructor body starts. The layout call
        /// therefore sees the defaults, and it leaves them unchanged when no item is selected yet.
        /// </summary>
        public DefinePilePanelFormViewModel(DefinePilePanelViewModel viewModel, IView view)
            : base(viewModel, view)
        {
            // The command lets the view trigger the same layout refresh that the Type setter
            // performs.
            this.ChangeLayoutOnPileTypeChangedCommand = new DelegateCommand(this.ChangeLayoutOnPileTypeChanged);

            this.ChangeLayoutOnPileTypeChanged(null);
        }

        /// <summary>
        /// These values are shown until UpdateForm loads a selected item.
        /// </summary>
        private string label = "Pile1";

        private double springConstant = 1.0;

        private bool isSpringAutoCalculated = true;

        /// <summary>
        /// Starts at the enum's default value until a selected item is loaded.
        /// </summary>
        private PileType type;

        private double dimensionA = 1.0;

        private double dimensionB = 1.0;

        private double dimensionC = 1.0;

        private double dimensionD = 1.0;

        private PileMaterialType pileMaterial;

        private SoilDefinitionModel soil;

        private double length = 1.0;

        private double youngModulus = 1.0;

        private double embedment = 1.0;

        /// <summary>
        /// Both visibilities start Hidden, which in WPF keeps the controls' layout space reserved.
        /// This matches the initial round-pile picture.
        /// </summary>
        private Visibility dimensionBControlVisibility = Visibility.Hidden;

        private Visibility dimensionCAndDControlsVisibility = Visibility.Hidden;

        private bool areControlsEnabled = true;

        private ImageSource displayedImagePath = MatsImages.PileRound_100X100;

        public string Label
        {
            get => this.label;
            set => this.SetPropertyAndValidateAllProperties(ref this.label, value, this.ViewModel.SelectedItem);
        }

        public double SpringConstant
        {
            get => this.springConstant;
            set => this.SetPropertyAndValidateAllProperties(ref this.springConstant, value, this.ViewModel.SelectedItem);
        }

        public bool IsSpringAutoCalculated
        {
            get => this.isSpringAutoCalculated;
            set => this.SetPropertyAndValidateAllProperties(ref this.isSpringAutoCalculated, value, this.ViewModel.SelectedItem);
        }

        public PileType Type
        {
            get => this.type;
            // The order matters. The new type is stored and validated first, then the layout is
            // refreshed, and then the unused dimensions are reset, which runs each dimension
            // setter's validation again.
            set
            {
                this.SetPropertyAndValidateAllProperties(ref this.type, value, this.ViewModel.SelectedItem);
                this.ChangeLayoutOnPileTypeChanged(null);
                this.MyUpdateDimensions();
            }
        }

        public double DimensionA
        {
            get => this.dimensionA;
            set => this.SetPropertyAndValidateAllProperties(ref this.dimensionA, value, this.ViewModel.SelectedItem);
        }

        public double DimensionB
        {
            get => this.dimensionB;
            set => this.SetPropertyAndValidateAllProperties(ref this.dimensionB, value, this.ViewModel.SelectedItem);
        }

        public double DimensionC
        {
            get => this.dimensionC;
            set => this.SetPropertyAndValidateAllProperties(ref this.dimensionC, value, this.ViewModel.SelectedItem);
        }

        public double DimensionD
        {
            get => this.dimensionD;
            set => this.SetPropertyAndValidateAllProperties(ref this.dimensionD, value, this.ViewModel.SelectedItem);
        }

        public PileMaterialType PileMaterial
        {
            get => this.pileMaterial;
            set => this.SetPropertyAndValidateAllProperties(ref this.pileMaterial, value, this.ViewModel.SelectedItem);
        }

        public SoilDefinitionModel Soil
        {
            get => this.soil;
            set => this.SetPropertyAndValidateAllProperties(ref this.soil, value, this.ViewModel.SelectedItem);
        }

        public double Length
        {
            get => this.length;
            set => this.SetPropertyAndValidateAllProperties(ref this.length, value, this.ViewModel.SelectedItem);
        }

        public double YoungModulus
        {
            get => this.youngModulus;
            set => this.SetPropertyAndValidateAllProperties(ref this.youngModulus, value, this.ViewModel.SelectedItem);
        }

        public double Embedment
        {
            get => this.embedment;
            set => this.SetPropertyAndValidateAllProperties(ref this.embedment, value, this.ViewModel.SelectedItem);
        }

        public Visibility DimensionBControlVisibility
        {
            get => this.dimensionBControlVisibility;
            set
            {
                this.SetProperty(ref this.dimensionBControlVisibility, value);
            }
        }

        public Visibility DimensionCAndDControlsVisibility
        {
            get => this.dimensionCAndDControlsVisibility;
            set
            {
                this.SetProperty(ref this.dimensionCAndDControlsVisibility, value);
            }
        }

        /// <inheritdoc />
        public bool AreControlsEnabled
        {
            get => this.areControlsEnabled;
            set => this.SetProperty(ref this.areControlsEnabled, value);
        }

        public ImageSource DisplayedImagePath
        {
            get => this.displayedImagePath;
            set
            {
                this.SetProperty(ref this.displayedImagePath, value);
            }
        }

        public DelegateCommand ChangeLayoutOnPileTypeChangedCommand { get; set; }

        /// <summary>
        /// Errors are cleared before the null check, so an empty selection leaves a clean form. The
        /// validator is turned off during the copy, so that validating everything on each setter
        /// does not judge a half-copied state.
        /// </summary>
        public void UpdateForm(bool validate)
        {
            this.ClearValidationErrors();

            if (this.ViewModel.SelectedItem == null)
            {
                return;
            }

            this.Validator.Enabled = false;

            this.Label = this.ViewModel.SelectedItem.Label;
            this.SpringConstant = this.ViewModel.SelectedItem.SpringConstant;
            this.IsSpringAutoCalculated = this.ViewModel.SelectedItem.IsSpringAutoCalculated;

            // Only the dimensions the stored type uses are copied. Round and Square copy A,
            // Rectangular copies A and B, and any other type, such as the H types, copies all
            // four.
            switch (this.ViewModel.SelectedItem.Type)
            {
                case PileType.Round:
                case PileType.Square:
                    this.DimensionA = this.ViewModel.SelectedItem.DimensionA;
                    break;
                case PileType.Rectangular:
                    this.DimensionA = this.ViewModel.SelectedItem.DimensionA;
                    this.DimensionB = this.ViewModel.SelectedItem.DimensionB;
                    break;
                default:
                    this.DimensionA = this.ViewModel.SelectedItem.DimensionA;
                    this.DimensionB = this.ViewModel.SelectedItem.DimensionB;
                    this.DimensionC = this.ViewModel.SelectedItem.DimensionC;
                    this.DimensionD = this.ViewModel.SelectedItem.DimensionD;
                    break;
            }

            // Type is set after the dimensions, and its setter resets the unused ones. For a
            // Rectangular item, C and D become 1.0, while H-type items keep all four copied
            // values.
            this.Type = this.ViewModel.SelectedItem.Type;
            this.PileMaterial = this.ViewModel.SelectedItem.PileMaterial;
            this.Soil = this.ViewModel.SelectedItem.Soil;
            this.Length = this.ViewModel.SelectedItem.Length;
            this.YoungModulus = this.ViewModel.SelectedItem.YoungModulus;
            this.Embedment = this.ViewModel.SelectedItem.Embedment;

            // A second clear removes anything recorded while the values were being copied, before
            // validation is switched back on.
            this.ClearValidationErrors();
            this.Validator.Enabled = true;

            // Only SpringConstant is validated explicitly here, and RefreshErrors then updates the
            // displayed errors.
            if (validate)
            {
                this.ValidateProperties(nameof(this.SpringConstant));
                this.RefreshErrors();
            }
        }

        /// <summary>
        /// The parameterless form always validates after loading.
        /// </summary>
        public override void UpdateForm()
        {
            this.UpdateForm(validate: true);
        }

        /// <summary>
        /// Controls are disabled rather than hidden. Passing true sets AreControlsEnabled to false.
        /// </summary>
        public override void ChangeControlsVisibility(bool shouldHideControls)
        {
            this.AreControlsEnabled = !shouldHideControls;
        }

        #region private methods

        /// <summary>
        /// Example: switching to Rectangular resets C and D to 1.0 and keeps A and B. Switching to
        /// Round or Square resets B, C and D. H types keep all four.
        /// </summary>
        private void MyUpdateDimensions()
        {
            if (this.Type == PileType.Square || this.Type == PileType.Round)
            {
                this.DimensionB = 1.0;
                this.DimensionC = 1.0;
                this.DimensionD = 1.0;
            }

            if (this.Type == PileType.Rectangular)
            {
                this.DimensionC = 1.0;
                this.DimensionD = 1.0;
            }
        }

        /// <summary>
        /// Takes an object parameter so it can back the DelegateCommand. The parameter value is
        /// ignored.
        /// </summary>
        private void ChangeLayoutOnPileTypeChanged(object parameter)
        {
            if (this.ViewModel.SelectedItem == null)
            {
                return;
            }

            // Round and Square show only A, Rectangular adds B, and both H types show all four
            // with their own picture. A value with no case leaves the previous layout in place.
            switch (this.ViewModel.SelectedItem.Type)
            {
                case PileType.Round:
                    this.DimensionBControlVisibility = Visibility.Hidden;
                    this.DimensionCAndDControlsVisibility = Visibility.Hidden;
                    this.DisplayedImagePath = MatsImages.PileRound_100X100;
                    break;
                case PileType.Square:
                    this.DimensionBControlVisibility = Visibility.Hidden;
                    this.DimensionCAndDControlsVisibility = Visibility.Hidden;
                    this.DisplayedImagePath = MatsImages.PileSquare_100X100;
                    break;
                case PileType.Rectangular:
                    this.DimensionBControlVisibility = Visibility.Visible;
                    this.DimensionCAndDControlsVisibility = Visibility.Hidden;
                    this.DisplayedImagePath = MatsImages.PileRectangle_100X100;
                    break;
                case PileType.HType1:
                    this.DimensionBControlVisibility = Visibility.Visible;
                    this.DimensionCAndDControlsVisibility = Visibility.Visible;
                    this.DisplayedImagePath = MatsImages.PileHType1_100X100;
                    break;
                case PileType.HType2:
                    this.DimensionBControlVisibility = Visibility.Visible;
                    this.DimensionCAndDControlsVisibility = Visibility.Visible;
                    this.DisplayedImagePath = MatsImages.PileHType2_100X100;
                    break;
            }
        }
        #endregion
    }
}
