using System;
using System.Collections.ObjectModel;
using Drafting;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;

namespace MeldaZa.Products.Mats.Model.Entities
{
    /// <summary>
    ///     Represents a pile Definition.
    /// </summary>
    [ValidatorSource(typeof(IPileValidator), false)]
    public sealed class PileDefinitionModel : ValidatableDefinitionBase, IPileDefinitionGridRow, IDefinitionWithLabel
    {
        #region Fields

        private string label;
        private double springConstant;
        private bool isSpringAutoCalculated;
        private PileType type;
        private double dimensionA;
        private double dimensionB;
        private double dimensionC;
        private double dimensionD;
        private PileMaterialType pileMaterial;
        private SoilDefinitionModel soil;
        private double length;
        private double youngModulus;
        private double embedment;
        /// <summary>
        /// Combo item lists are static and created on first use, so every instance and view shares
        /// one collection.
        /// </summary>
        private static ObservableCollection<ComboItem<PileType>> pileTypes;
        private static ObservableCollection<ComboItem<PileMaterialType>> pileMaterialTypes;

        #region UIOnlyProperties

        /// <summary>
        /// These enabled flags are derived from Type by UpdateDimensionsStatus and are not part of
        /// the pile geometry.
        /// </summary>
        private bool isDimensionBEnabled;
        private bool isDimensionCEnabled;
        private bool isDimensionDEnabled;
        #endregion

        #endregion
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of Pile Definition
        /// </summary>
        public PileDefinitionModel() : this(null, new PileGeometry(), default(double), PileMaterialType.Concrete, default(SoilDefinitionModel), default(double), true, false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of Pile Definition
        /// </summary>
        /// <param name="label">The pile  label</param>
        /// <param name="pileGeometry">The pile geometry</param>
        /// <param name="springConstant">Spring Constant</param>
        /// <param name="material">The pile material</param>
        /// <param name="soil">The pile soil</param>
        /// <param name="youngModulus">The pile young</param>
        public PileDefinitionModel(string label, PileGeometry pileGeometry, double springConstant, PileMaterialType material, SoilDefinitionModel soil, double youngModulus)
        : this(label, pileGeometry, springConstant, material, soil, youngModulus, true, false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of PileDefinition
        /// </summary>
        /// <param name="label">The pile  label</param>
        /// <param name="pileGeometry">The pile geometry</param>
        /// <param name="springConstant">Spring Constant</param>
        /// <param name="material">The pile material</param>
        /// <param name="soil">The pile soil</param>
        /// <param name="youngModulus">The pile young</param>
        /// <param name="isSpringAutoCalculated">Value Indicating if spring constant is auto-calculated</param>
        /// <param name="isDefault">if value set to <c>true</c> then default pile definition.</param>
        public PileDefinitionModel(string label, PileGeometry pileGeometry, double springConstant, PileMaterialType material, SoilDefinitionModel soil, double youngModulus, bool isSpringAutoCalculated, bool isDefault)
        {
            // Geometry is required because the type and every dimension are read from it.
            if (pileGeometry == null)
            {
                throw new ArgumentNullException(nameof(pileGeometry));
            }

            this.label = label;
            type = pileGeometry.PileType;
            dimensionA = pileGeometry.DimensionA;
            dimensionB = pileGeometry.DimensionB;
            dimensionC = pileGeometry.DimensionC;
            dimensionD = pileGeometry.DimensionD;
            length = pileGeometry.Length;
            embedment = pileGeometry.Embedment;
            this.springConstant = springConstant;
            pileMaterial = material;
            this.soil = soil;
            this.youngModulus = youngModulus;
            IsDefault = isDefault;
            this.isSpringAutoCalculated = isSpringAutoCalculated;
            UpdateDimensionsStatus();
        }

        /// <summary>
        /// Copy constructor: the geometry comes from the source's PileGeometry, which is a new
        /// snapshot of its current type and dimensions.
        /// </summary>
        public PileDefinitionModel(PileDefinitionModel pileDefinitionModel)
        {
            PileGeometry pileGeometry = pileDefinitionModel.PileGeometry;
            if (pileGeometry == null)
            {
                throw new ArgumentNullException(nameof(pileGeometry));
            }

            label = pileDefinitionModel.Label;
            type = pileGeometry.PileType;
            dimensionA = pileGeometry.DimensionA;
            dimensionB = pileGeometry.DimensionB;
            dimensionC = pileGeometry.DimensionC;
            dimensionD = pileGeometry.DimensionD;
            length = pileGeometry.Length;
            embedment = pileGeometry.Embedment;
            springConstant = pileDefinitionModel.SpringConstant;
            pileMaterial = pileDefinitionModel.PileMaterial;
            soil = pileDefinitionModel.Soil;
            youngModulus = pileDefinitionModel.YoungModulus;
            IsDefault = pileDefinitionModel.IsDefault;
            isSpringAutoCalculated = pileDefinitionModel.IsSpringAutoCalculated;
            UpdateDimensionsStatus();
        }

        #endregion

        /// <summary>
        ///     Initializes a new instance of a round Pile Definition
        /// </summary>
        public PileDefinitionModel(double dimensionA, double length, double embedment, double youngModulus)
        {
            // Only DimensionA is set; the other dimensions keep 0, the label is null, and
            // auto-calculation is off.
            type = PileType.Round;
            this.dimensionA = dimensionA;
            this.length = length;
            this.youngModulus = youngModulus;
            this.embedment = embedment;
            UpdateDimensionsStatus();
        }

        #region Properties

        /// <summary>
        ///     Gets or sets the label.
        /// </summary>
        /// <value>
        ///     The label.
        /// </value>
        public string Label
        {
            get { return label; }
            set { SetProperty(ref label, value); }
        }

        /// <summary>
        ///     Gets or sets the Pile type.
        /// </summary>
        /// <value>
        ///     The Pile type.
        /// </value>
        public PileType Type
        {
            get { return type; }
            set
            {
                // Dimensions are adjusted and enabled flags refreshed only when the type really
                // changes, so setting the same type keeps the user's values.
                if (SetProperty(ref type, value, nameof(Type)))
                {
                    MyUpdateDimensions();
                    UpdateDimensionsStatus();

                    // Raised so bindings and item-changed handlers that depend on the type
                    // re-evaluate the auto-calculation state.
                    RaisePropertyChanged(() => IsSpringAutoCalculated);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the Pile double dimensions.
        /// </summary>
        /// <value>
        ///     The Pile double dimensions.
        /// </value>
        public double DimensionA
        {
            get { return dimensionA; }
            set { SetProperty(ref dimensionA, value); }
        }

        public double DimensionB
        {
            get { return dimensionB; }
            set { SetProperty(ref dimensionB, value); }
        }

        public double DimensionC
        {
            get { return dimensionC; }
            set { SetProperty(ref dimensionC, value); }
        }

        public double DimensionD
        {
            get { return dimensionD; }
            set { SetProperty(ref dimensionD, value); }
        }

        public double Length
        {
            get { return length; }
            set { SetProperty(ref length, value); }
        }

        public double Embedment
        {
            get { return embedment; }
            set { SetProperty(ref embedment, value); }
        }

        /// <summary>
        ///     Gets or sets the spring constant.
        /// </summary>
        /// <value>
        ///     The spring constant.
        /// </value>
        public double SpringConstant
        {
            get { return springConstant; }
            set { SetProperty(ref springConstant, value); }
        }

        /// <summary>
        ///     Gets or sets the Pile material.
        /// </summary>
        /// <value>
        ///     The Pile material.
        /// </value>
        public PileMaterialType PileMaterial
        {
            get { return pileMaterial; }
            set { SetProperty(ref pileMaterial, value); }
        }

        /// <summary>
        ///     Gets or sets the Pile soil.
        /// </summary>
        /// <value>
        ///     The Pile  soil.
        /// </value>
        public SoilDefinitionModel Soil
        {
            get { return soil; }
            set
            {
                // Clearing the soil turns auto-calculation off, because the spring constant cannot
                // be calculated without soil; setting the same value does nothing.
                if (SetProperty(ref soil, value) && soil == null)
                {
                    IsSpringAutoCalculated = false;
                }
            }
        }

        /// <summary>
        ///     Value indicating if Pile spring constant is auto-calculated.
        /// </summary>
        /// <value>
        ///     The value indicating if spring constant is auto-calculated.
        /// </value>
        public bool IsSpringAutoCalculated
        {
            get { return isSpringAutoCalculated; }
            set { SetProperty(ref isSpringAutoCalculated, value); }
        }
        /// <summary>
        ///     Gets or sets the Pile young modulus.
        /// </summary>
        /// <value>
        ///     The Pile  young modulus.
        /// </value>
        public double YoungModulus
        {
            get { return youngModulus; }
            set { SetProperty(ref youngModulus, value); }
        }

        /// <summary>
        ///     Gets the geometry of pile.
        /// </summary>
        public PileGeometry PileGeometry
        {
            // Every read builds a new PileGeometry, so changing the returned object does not
            // change this pile.
            get { return new PileGeometry(Type, Length, Embedment, DimensionA, DimensionB, DimensionC, DimensionD); }
        }

        #region UIOnlyProperties

        #region Pile Form Properties

        /// <summary>
        /// Gets or sets a value indicating whether the dimension b combo box is enabled or not.
        /// </summary>
        public bool IsDimensionBEnabled
        {
            get
            {
                return isDimensionBEnabled;
            }
            set
            {
                SetProperty(ref isDimensionBEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the dimension c combo box is enabled or not.
        /// </summary>
        public bool IsDimensionCEnabled
        {
            get
            {
                return isDimensionCEnabled;
            }
            set
            {
                SetProperty(ref isDimensionCEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the dimension d combo box is enabled or not.
        /// </summary>
        public bool IsDimensionDEnabled
        {
            get
            {
                return isDimensionDEnabled;
            }
            set
            {
                SetProperty(ref isDimensionDEnabled, value);
            }
        }
        #endregion

        public static ObservableCollection<ComboItem<PileType>> PileTypes
        {
            get
            {
                return pileTypes ?? (pileTypes = new ObservableCollection<ComboItem<PileType>>
                {
                    new ComboItem<PileType>(PileType.Round, Strings.StringRound),
                    new ComboItem<PileType>(PileType.Rectangular, Strings.StringRectangle),
                    new ComboItem<PileType>(PileType.Square, Strings.StringSquare),
                    new ComboItem<PileType>(PileType.HType1, Strings.StringHType1),
                    new ComboItem<PileType>(PileType.HType2, Strings.StringHType2)
                });
            }
        }

        public static ObservableCollection<ComboItem<PileMaterialType>> PileMaterialTypes
        {
            get
            {
                return pileMaterialTypes ?? (pileMaterialTypes = new ObservableCollection<ComboItem<PileMaterialType>>
                {
                    new ComboItem<PileMaterialType>(PileMaterialType.Concrete, Strings.StringConcrete),
                    new ComboItem<PileMaterialType>(PileMaterialType.Steel, Strings.StringSteel),
                    new ComboItem<PileMaterialType>(PileMaterialType.Precast, Strings.StringPrecast),
                });
            }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        ///     Returns a copy of the current Pile definition
        /// </summary>
        /// <returns>Copy of Pile definition</returns>
        public override object ModelCopy()
        {
            // The copy keeps the soil reference, not a copy of it, and always has IsDefault false.
            var copy = new PileDefinitionModel(Label, PileGeometry, SpringConstant, PileMaterial, Soil, YoungModulus, isSpringAutoCalculated, false);

            return copy;
        }

        /// <summary>
        /// Indicates whether the pile is equal to the other pile
        /// </summary>
        /// <param name="pile">The other pile to compare with.</param>
        /// <returns>True if both piles are equal, otherwise false</returns>
        public bool IsEqual(PileDefinitionModel pile)
        {
            if (pile == null)
            {
                return false;
            }

            if (this.Type != pile.Type)
            {
                return false;
            }

            // Comparison is by type: Round and Square compare only DimensionA, Rectangular adds B,
            // and both H types compare A to D, so unused dimensions never cause a mismatch.
            if (!IsEqual(pile.DimensionA, DimensionA))
            {
                return false;
            }

            if (Type != PileType.Square && Type != PileType.Round)
            {
                if (!IsEqual(pile.DimensionB, DimensionB))
                {
                    return false;
                }
            }

            if (Type == PileType.HType1 || Type == PileType.HType2)
            {
                if (!IsEqual(pile.DimensionC, DimensionC))
                {
                    return false;
                }
                if (!IsEqual(pile.DimensionD, DimensionD))
                {
                    return false;
                }
            }

            if (!IsEqual(pile.Length, Length))
            {
                return false;
            }

            if (!IsEqual(pile.SpringConstant, SpringConstant))
            {
                return false;
            }

            if (!IsEqual(pile.Embedment, Embedment))
            {
                return false;
            }

            if (!IsEqual(pile.YoungModulus, YoungModulus))
            {
                return false;
            }

            // Soil is compared by reference, so two soil objects with the same values count as
            // different.
            if (this.Soil != pile.Soil)
            {
                return false;
            }

            if (this.IsSpringAutoCalculated != pile.IsSpringAutoCalculated)
            {
                return false;
            }

            if (this.PileMaterial != pile.PileMaterial)
            {
                return false;
            }
            return true;
        }

        private static bool IsEqual(double a, double b)
        {
            // Tolerance 1E-07: for example 2.00000005 and 2.0 are equal, but 2.0000002 and 2.0 are
            // not.
            return Math.Abs(a - b) < 1E-07;
        }

        /// <summary>
        /// Unused dimensions are set to 1 when the type changes: Square and Round reset B, C and D;
        /// Rectangular resets C and D. H types keep all four values.
        /// </summary>
        private void MyUpdateDimensions()
        {
            // Because each setter raises a change event, OnItemChanged in the panel receives
            // DimensionB, C and D changes and may recalculate the spring constant.
            if (Type == PileType.Square || Type == PileType.Round)
            {
                DimensionB = 1;
                DimensionC = 1;
                DimensionD = 1;
            }
            if (type == PileType.Rectangular)
            {
                DimensionC = 1;
                DimensionD = 1;
            }
        }

        /// <summary>
        /// Enables only the dimensions the current type uses, matching the fields compared in
        /// IsEqual.
        /// </summary>
        private void UpdateDimensionsStatus()
        {
            if (Type == PileType.Square || Type == PileType.Round)
            {
                IsDimensionBEnabled = false;
                IsDimensionCEnabled = false;
                IsDimensionDEnabled = false;
            }
            if (Type == PileType.Rectangular)
            {
                IsDimensionBEnabled = true;
                IsDimensionCEnabled = false;
                IsDimensionDEnabled = false;
            }
            if (Type == PileType.HType1 || Type == PileType.HType2)
            {
                IsDimensionBEnabled = true;
                IsDimensionCEnabled = true;
                IsDimensionDEnabled = true;
            }
        }

        #endregion
    }
}
