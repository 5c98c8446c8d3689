/*
 * Form copy of the selected design-parameters row. It holds label, ratio and four layer values in
 * its own fields, and each setter validates through the base helper with the panel's SelectedItem.
 * UpdateForm copies the selected row in with the validator switched off, then clears errors and
 * switches it back on. ChangeControlsVisibility drives AreControlsEnabled, and DisplayedImagePath
 * gives the view its illustration.
 */
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.Products.Mats.Resources.Images;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API.Core;
using IView = MeldaZa.Products.Mats.Views.API.Core.IView;
using System.Windows.Media;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    [ValidatorSource(typeof(IDesignParametersValidator))]
    internal sealed class DefineDesignParametersPanelFormViewModel :
        DefinitionFormViewModelBase<DefineDesignParametersPanelViewModel>, IDesignParametersDefinitionGridRow
    {
        #region Fields

        /// <summary>
        /// These starting values show until the first UpdateForm with a selection. UpdateForm
        /// overwrites the six data fields but never the enabled flag or the image.
        /// </summary>
        private string label = "Des1";
        private double ratio;
        private double topLayerX;
        private double topLayerY;
        private double bottomLayerX;
        private double bottomLayerY;
        private bool areControlsEnabled = true;
        private ImageSource displayedImagePath =
            MatsImages.DesingParameters_160X100;

        #endregion //Fields

        #region Constructors

        public DefineDesignParametersPanelFormViewModel(
            DefineDesignParametersPanelViewModel viewModel, IView formView)
            : base(viewModel, formView)
        {
        }

        #endregion //Constructors

        #region Properties

        public string Label
        {
            get { return this.label; }
            // Each setter reads ViewModel.SelectedItem at assignment time, so the panel view model
            // must already be set when a value is bound.
            set { this.SetPropertyAndValidateAllProperties(ref this.label, value, ViewModel.SelectedItem); }
        }

        public double Ratio
        {
            get { return this.ratio; }
            set { this.SetPropertyAndValidateAllProperties(ref this.ratio, value, ViewModel.SelectedItem); }
        }

        public double TopLayerX
        {
            get { return this.topLayerX; }
            set { this.SetPropertyAndValidateAllProperties(ref this.topLayerX, value, ViewModel.SelectedItem); }
        }
        public double TopLayerY
        {
            get { return this.topLayerY; }
            set { SetPropertyAndValidateAllProperties(ref this.topLayerY, value, ViewModel.SelectedItem); }
        }

        public double BottomLayerX
        {
            get { return this.bottomLayerX; }
            set { SetPropertyAndValidateAllProperties(ref this.bottomLayerX, value, ViewModel.SelectedItem); }
        }

        public double BottomLayerY
        {
            get { return this.bottomLayerY; }
            set { SetPropertyAndValidateAllProperties(ref this.bottomLayerY, value, ViewModel.SelectedItem); }
        }


        public bool AreControlsEnabled
        {
            get { return this.areControlsEnabled; }
            set
            {
                // The change notification fires only when the value actually differs, so repeated
                // toggles to the same state raise nothing.
                if (this.areControlsEnabled != value)
                {
                    this.areControlsEnabled = value;
                    this.RaisePropertyChanged(() => AreControlsEnabled);
                }
            }
        }

        public ImageSource DisplayedImagePath
        {
            get { return this.displayedImagePath; }
            set
            {
                if (this.displayedImagePath != value)
                {
                    this.displayedImagePath = value;
                    this.RaisePropertyChanged(() => DisplayedImagePath);
                }
            }
        }

        #endregion //Properties

        #region Methods

        public override void UpdateForm()
        {
            // Errors are cleared before the null check. With no selection the form keeps its
            // previous values but shows no stale errors.
            ClearValidationErrors();
            if (this.ViewModel.SelectedItem == null)
                return;            

            // The validator stays off while the six properties are copied, so no setter validates
            // a half-loaded mix of old and new values.
            Validator.Enabled = false;

            Label = ViewModel.SelectedItem.Label;
            Ratio = ViewModel.SelectedItem.Ratio;
            TopLayerX = ViewModel.SelectedItem.TopLayerX;
            TopLayerY = ViewModel.SelectedItem.TopLayerY;
            BottomLayerX = ViewModel.SelectedItem.BottomLayerX;
            BottomLayerY = ViewModel.SelectedItem.BottomLayerY;

            // This second clear drops anything raised during the copy. The validator is re-enabled
            // only afterwards, so later edits are checked against a fully loaded form.
            ClearValidationErrors();
            Validator.Enabled = true;
        }


        public override void ChangeControlsVisibility(bool shouldHideControls)
        {
            // The flag is inverted: true disables the controls. Only the enabled state changes;
            // the controls stay visible.
            AreControlsEnabled = !shouldHideControls;
        }

        #endregion //Methods
    }
}
