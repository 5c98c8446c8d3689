/*
 * Holds one editable load case row (a case code, a label, a load case type and a self-weight flag)
 * and raises change notifications so bound grids and text stay current. Every constructor and
 * every type change goes through UpdateSelfWeightEnabledState. That method allows self-weight only
 * for the Dead and Others types and clears the inclusion flag for any other type. DisplayValue and
 * DisplayValueWithType are computed from the fields, so the Label, Case and LoadCaseType setters
 * re-raise them by hand.
 */
namespace MeldaZa.Products.Mats.Model.Entities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.Products.Mats.Model.Entities.API;

    using Telerik.Windows.Data;
    using MeldaZa.Products.Mats.Model.Validation.Core;
    using MeldaZa.Products.Mats.Model.Validation.API;
    using ReportFormatting;

    [ValidatorSource(typeof(ILoadCaseValidator), false)]
    public sealed class LoadCaseDefinitionModel : ValidatableDefinitionBase, INotifyPropertyChanged, IDefinition, ILoadCaseDefinitionGridRow
    {
        #region Fields
        private string label;
        private string loadCase;
        private bool isSelfWeightIncluded;
        private LoadCaseType loadCaseType;
        /// <summary>
        /// Derived state, never set from outside: recomputed from the load case type by
        /// UpdateSelfWeightEnabledState and exposed read-only through IsSelfWeightEnabled.
        /// </summary>
        private bool isSelfWeightEnabled;
        #endregion

        #region Constructors
        public LoadCaseDefinitionModel()
            : this(null, null, false, LoadCaseType.Others)
        {
        }

        /// <summary>
        /// Creates a row with only a case code; the label stays null, self-weight is off and the
        /// type is Others, so self-weight starts enabled.
        /// </summary>
        public LoadCaseDefinitionModel(string loadCase)
            : this(loadCase, null, false, LoadCaseType.Others)
        {
            this.loadCase = loadCase;
        }

        public LoadCaseDefinitionModel(string loadCase, string label, bool isSelfWeightIncluded, LoadCaseType loadCaseType)
        {
            // Fields are assigned directly, so no notifications fire for the initial values; only
            // the self-weight pass afterwards goes through setters. A true isSelfWeightIncluded
            // survives only for Dead or Others: Live with true ends with IsSelfWeightIncluded
            // false.
            this.label = label;
            this.loadCase = loadCase;
            this.isSelfWeightIncluded = isSelfWeightIncluded;
            this.loadCaseType = loadCaseType;

            UpdateSelfWeightEnabledState(LoadCaseType);
        }

        /// <exception cref="ArgumentNullException">Will be thrown if <paramref name="loadCaseDefinitionModel"/> is null.</exception>
        internal LoadCaseDefinitionModel(LoadCaseDefinition loadCaseDefinitionModel)
        {
            if (loadCaseDefinitionModel == null)
            {
                throw new ArgumentNullException(nameof(loadCaseDefinitionModel));
            }

            // Copies the four stored values and then applies the same self-weight rule, so a
            // stored row with self-weight on a type other than Dead or Others is loaded with the
            // flag cleared.
            this.label = loadCaseDefinitionModel.Label;
            this.loadCase = loadCaseDefinitionModel.Case;
            this.isSelfWeightIncluded = loadCaseDefinitionModel.IsSelfWeightIncluded;
            this.loadCaseType = loadCaseDefinitionModel.LoadCaseType;

            UpdateSelfWeightEnabledState(this.LoadCaseType);
        }

        #endregion

        #region Properties

        public string Label
        {
            get
            {
                return this.label;
            }

            set
            {
                // SetProperty reports whether the value actually changed; only then are the two
                // computed display strings re-announced, since nothing else notifies bindings of
                // them.
                if (SetProperty(ref this.label, value))
                {
                    this.RaisePropertyChanged(() => this.DisplayValue);
                    this.RaisePropertyChanged(() => this.DisplayValueWithType);
                }
            }
        }

        public string Case
        {
            get
            {
                return this.loadCase;
            }

            set
            {
                if (SetProperty(ref this.loadCase, value))
                {
                    this.RaisePropertyChanged(() => this.DisplayValue);
                    this.RaisePropertyChanged(() => this.DisplayValueWithType);
                }
            }
        }

        public bool IsSelfWeightIncluded
        {
            get
            {
                return this.isSelfWeightIncluded;
            }
            set
            {
                SetProperty(ref this.isSelfWeightIncluded, value);
            }
        }

        public LoadCaseType LoadCaseType
        {
            get
            {
                return this.loadCaseType;
            }

            set
            {
                // Unlike Label and Case, the steps below run whether or not SetProperty saw a
                // change, so assigning the same type still re-applies the self-weight rule and
                // re-raises both display properties.
                SetProperty(ref this.loadCaseType, value);

                UpdateSelfWeightEnabledState(value);

                this.RaisePropertyChanged(nameof(this.LoadCaseTypeDisplayValue));
                this.RaisePropertyChanged(nameof(this.DisplayValueWithType));
            }
        }

        public string LoadCaseTypeDisplayValue
        {
            get
            {
                // Computed on each read from the current type; the LoadCaseType setter raises its
                // change notification.
                return EnumLabels.LoadCaseTypeLabel(this.LoadCaseType);
            }
        }

        #endregion

        #region Methods

        #region Public Methods

        public string DisplayValue
        {
            get
            {
                // Example: Case "C" with Label "Wind roof" gives the case text after SpacedHyphen
                // followed by "Wind roof"; Case "C" with a blank label gives "C"; both blank give
                // an empty string rather than null.
                if (string.IsNullOrWhiteSpace(this.loadCase) && string.IsNullOrWhiteSpace(this.Label))
                    return string.Empty;
                if (string.IsNullOrWhiteSpace(this.Label))
                    return this.loadCase;
                return this.loadCase.SpacedHyphen() + this.Label;
            }
        }

        public string DisplayValueWithType
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.Label))
                    return DisplayValue;
                // With a label, the case code is left out: Label "Roof" gives "Roof - " followed
                // by the type's text from EnumLabels.
                return $"{this.Label} - {EnumLabels.LoadCaseTypeLabel(this.LoadCaseType)}";
            }
        }

        /// <summary>
        /// Suggested case names; each instance builds its own collection, so changing one row's
        /// list does not touch another's.
        /// </summary>
        public RadObservableCollection<string> DefaultLoadCases { get; } = new RadObservableCollection<string>
            {
                "DEAD",
                "LIVE",
                "SNOW",
                "WIND",
                "EQ",
                @"SOIL",
            };
        #endregion
        #endregion

        #region Eventhandling

        #region Overrides
        public bool IsSelfWeightEnabled
        {
            get
            {
                return this.isSelfWeightEnabled;
            }

            private set
            {
                // The early return keeps PropertyChanging and PropertyChanged from firing when the
                // state is unchanged; changing is raised before the field write and changed after
                // it.
                if (this.isSelfWeightEnabled == value)
                {
                    return;
                }

                RaisePropertyChanging();
                this.isSelfWeightEnabled = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Goes through the main constructor, so the copy recomputes its self-weight state from the
        /// type instead of copying IsSelfWeightEnabled.
        /// </summary>
        public override object ModelCopy()
        {
            return new LoadCaseDefinitionModel(this.Case, this.Label, this.IsSelfWeightIncluded, this.loadCaseType);
        }

        /// <summary>
        /// Public entry to the self-weight rule for callers that set IsSelfWeightIncluded directly;
        /// the panel view model calls it after moving the flag onto a new first row.
        /// </summary>
        public void RefreshSelfWeight()
        {
            this.UpdateSelfWeightEnabledState(this.LoadCaseType);
        }

        #endregion

        private void UpdateSelfWeightEnabledState(LoadCaseType value)
        {
            // Dead and Others allow self-weight; any other type disables it and also forces
            // IsSelfWeightIncluded to false through its setter, which notifies if it was true.
            switch (value)
            {
                case LoadCaseType.Dead:
                case LoadCaseType.Others:
                    this.IsSelfWeightEnabled = true;
                    break;
                default:
                    this.IsSelfWeightEnabled = false;
                    this.IsSelfWeightIncluded = false;
                    break;
            }
        }
        #endregion
    }
}
