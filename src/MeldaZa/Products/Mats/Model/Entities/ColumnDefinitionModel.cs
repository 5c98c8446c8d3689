using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Localizer;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using System.Xml.Serialization;

namespace MeldaZa.Products.Mats.Model.Entities
{
	/// <summary>
	/// Represents a column definition model.
	/// </summary>
	/// <seealso cref="MeldaZa.Products.Mats.Model.Validation.Core.ValidatableDefinitionBase" />
	/// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
	/// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.IDefinition" />
	/// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.IColumnDefinitionGridRow" />
	/// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.IColumnGeometry" />
	/// <seealso cref="MeldaZa.Products.Mats.Model.Entities.API.IDefinitionWithLabel" />
	[ValidatorSource(typeof(IColumnValidator))]
    public sealed class ColumnDefinitionModel : ValidatableDefinitionBase, INotifyPropertyChanged,
        IDefinition, IColumnDefinitionGridRow, IColumnGeometry, IDefinitionWithLabel
    {
        #region Fields

        /// <summary>
        /// Backing fields are written directly by the constructors, so construction raises no
        /// change notifications and runs no validation.
        /// </summary>
        private string label;
        private ColumnType type;
        private double xDimension;
        private double yDimension;
        private bool isYDimensionEnabled;
        private bool isXDimensionEnabled;
        /// <summary>
        /// Shared by every instance and built lazily on first read of ColumnTypes, so all combo
        /// boxes bind to the same list.
        /// </summary>
        private static ObservableCollection<ComboItem<ColumnType>> columnTypes;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnDefinitionModel"/> class.
        /// </summary>
        public ColumnDefinitionModel()
            : this(null, ColumnType.Rectangle, 0, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnDefinitionModel"/> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="yDimension">The diameter.</param>
        public ColumnDefinitionModel(string label, double yDimension)
        {
            // This constructor does not call MyUpdateDimensionsStatus, so both enabled flags stay
            // false, which matches what that method sets for a round column.
            this.label = label;
            // A round column is described by YDimension alone; XDimension keeps its default of 0
            // here.
            this.type = ColumnType.Round;
            this.yDimension = yDimension;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnDefinitionModel"/> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="xDimension">The x dimension.</param>
        /// <param name="yDimension">The y dimension.</param>
        public ColumnDefinitionModel(string label, double xDimension, double yDimension)
        {
            this.label = label;
            this.type = ColumnType.Rectangle;
            this.xDimension = xDimension;
            this.yDimension = yDimension;
            // Runs after type is assigned because the enabled flags are derived from the type.
            MyUpdateDimensionsStatus();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnDefinitionModel"/> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="type">The type.</param>
        /// <param name="xDimension">The x dimension.</param>
        /// <param name="yDimension">The y dimension.</param>
        public ColumnDefinitionModel(string label, ColumnType type, double xDimension, double yDimension)
        {
            this.label = label;
            this.type = type;
            this.xDimension = xDimension;
            this.yDimension = yDimension;
            MyUpdateDimensionsStatus();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnDefinitionModel"/> class.
        /// </summary>
        /// <param name="columnDefinitionModel">The column definition model.</param>
        public ColumnDefinitionModel(ColumnDefinitionModel columnDefinitionModel)
        {
            // Copies values through the public getters into the fields, so the copy raises no
            // notifications; IsDefault is not carried over.
            this.label = columnDefinitionModel.Label;
            this.type = columnDefinitionModel.Type;
            this.xDimension = columnDefinitionModel.XDimension;
            this.yDimension = columnDefinitionModel.YDimension;
            MyUpdateDimensionsStatus();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnDefinitionModel"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="xDimension">The x dimension.</param>
        /// <param name="yDimension">The y dimension.</param>
        public ColumnDefinitionModel(ColumnType type, double xDimension, double yDimension)
        {
            // The label is left null here.
            this.type = type;
            this.xDimension = xDimension;
            this.yDimension = yDimension;
            MyUpdateDimensionsStatus();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnDefinitionModel"/> class.
        /// </summary>
        /// <param name="columnDefinition">The column definition.</param>
        /// <exception cref="System.ArgumentNullException">columnDefinition</exception>
        internal ColumnDefinitionModel(ColumnDefinition columnDefinition)
        {
            // Guards the storage-to-model conversion; a null source throws instead of producing an
            // empty definition.
            if (columnDefinition == null)
            {
                throw new ArgumentNullException(nameof(columnDefinition));
            }

            this.label = columnDefinition.Label;
            this.type = columnDefinition.Type;
            this.xDimension = columnDefinition.XDimension;
            this.yDimension = columnDefinition.YDimension;
            // Only Rectangle and Round change the flags; any other type keeps them at their
            // defaults of false.
            MyUpdateDimensionsStatus();
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public ColumnType Type
        {
            get { return type; }
            set
            {
                // The follow-up steps run only when the type actually changed and the setter
                // reported the change.
                if (SetPropertyAndValidateAllProperties(ref type, value))
                {
                    if (type == ColumnType.Round)
                    {
                        // Switching to Round pins XDimension to 1, so a round column never keeps
                        // its old rectangular width; switching back to Rectangle keeps that 1
                        // until the user edits it.
                        XDimension = 1;
                    }

                    // Raised even when XDimension was not assigned, so bindings and validation on
                    // XDimension refresh after any type change. The enabled flags are
                    // recomputed from the new type.
                    RaisePropertyChanged(() => XDimension);
                    MyUpdateDimensionsStatus();
                }
            }
        }

        /// <summary>
        /// Gets or sets the x dimension.
        /// </summary>
        /// <value>
        /// The x dimension.
        /// </value>
        public double XDimension
        {
            get { return this.xDimension; }
            set { this.SetPropertyAndValidateAllProperties(ref this.xDimension, value); }
        }


        /// <summary>
        /// Gets or sets the y dimension.
        /// </summary>
        /// <value>
        /// The y dimension.
        /// </value>
        public double YDimension
        {
            get { return this.yDimension; }
            set { this.SetPropertyAndValidateAllProperties(ref this.yDimension, value); }
        }    


        /// <summary>
        /// Gets the X dimension enabled.
        /// </summary>
        /// <value>
        /// The X dimension enabled.
        /// </value>
        public bool IsXDimensionEnabled
        {
            get { return isXDimensionEnabled; }
            set
            {
                // Changing and changed events fire only on a real change, so repeated assignments
                // from MyUpdateDimensionsStatus stay silent.
                if (isXDimensionEnabled != value)
                {
                    RaisePropertyChanging("IsXDimensionEnabled");
                    isXDimensionEnabled = value;
                    RaisePropertyChanged("IsXDimensionEnabled");
                }
            }
        }

        /// <summary>
        /// Gets the Y dimension enabled.
        /// </summary>
        /// <value>
        /// The Y dimension enabled.
        /// </value>
        public bool IsYDimensionEnabled
        {
            get { return isYDimensionEnabled; }
            set
            {
                if (isYDimensionEnabled != value)
                {
                    RaisePropertyChanging("IsYDimensionEnabled");
                    isYDimensionEnabled = value;
                    RaisePropertyChanged("IsYDimensionEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label
        {
            get { return label; }
            set { this.SetPropertyAndValidateAllProperties(ref label, value); }
        }

        /// <summary>
        /// Gets the column types.
        /// </summary>
        /// <value>
        /// The column types.
        /// </value>
        public static ObservableCollection<ComboItem<ColumnType>> ColumnTypes
        {
            get
            {
                // Lazy creation without locking; it assumes first access happens on the UI thread.
                if (columnTypes == null)
                {
                    columnTypes = new ObservableCollection<ComboItem<ColumnType>>();
                    // Order here is the order shown in the combo box, with Rectangle first.
                    columnTypes.Add(new ComboItem<ColumnType>(ColumnType.Rectangle, Strings.StringRectangle));
                    columnTypes.Add(new ComboItem<ColumnType>(ColumnType.Round, Strings.StringRound));
                }
                return columnTypes;
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <returns> Instance of same type and with copied properties (!not the same object reference!)</returns>
        public override object ModelCopy()
        {
            // Builds through the four-argument constructor, so the copy's enabled flags are
            // recomputed from the type instead of copied.
            return new ColumnDefinitionModel(Label, Type, XDimension, YDimension);
        }

        /// <summary>
        /// Determines whether the specified column definition model is equal to the current object.
        /// </summary>
        /// <param name="other">The column definition model.</param>
        /// <returns>
        ///   <c>true</c> if [is equal] [the specified column definition model]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEqual(ColumnDefinitionModel other)
        {
            // Label is not compared: two columns with different labels but the same shape and size
            // count as equal.
            if (other == null)
                return false;

            if (this.Type != other.Type)
                return false;

            // Dimensions are compared with a tolerance so values that went through unit conversion
            // or rounding still match.
            if (!IsEqual(other.XDimension, XDimension))
                return false;

            if (!IsEqual(other.YDimension, YDimension))
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether the specified values are equal.
        /// </summary>
        /// <param name="a">The a.</param>
        /// <param name="b">The b.</param>
        /// <returns>
        ///   <c>true</c> if the specified values are equal; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsEqual(double a, double b)
        {
            // Absolute tolerance of 1e-7; for example 0.30000000001 and 0.3 are equal, 0.3 and
            // 0.3000002 are not. It does not scale with the size of the values.
            return Math.Abs(a - b) < 0.0000001;
        }

        /// <summary>
        /// My update dimensions status.
        /// </summary>
        private void MyUpdateDimensionsStatus()
        {
            // Two independent checks rather than if/else; a type that is neither leaves the flags
            // unchanged.
            if (this.type == ColumnType.Rectangle)
            {
                IsXDimensionEnabled = true;
                IsYDimensionEnabled = true;
            }

            if (this.type == ColumnType.Round)
            {
                IsXDimensionEnabled = false;
                IsYDimensionEnabled = false;

            }
        }

        #endregion //Methods
    }
}
