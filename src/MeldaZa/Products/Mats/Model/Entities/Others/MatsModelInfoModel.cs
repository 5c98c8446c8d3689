/*
 * Wraps the project settings read from a storage ModelInfo record as properties that report each
 * change through the undo base class. The settings are the workspace bounds, unit system, design
 * code, description, date, label ordering, circle segment count and edge extensions. The internal
 * constructor copies every field straight from a ModelInfo, so building an instance raises
 * nothing. Each setter compares the new value with its field and, only on a difference, calls
 * RaiseUndoablePropertyChanging, stores the value, then calls RaiseUndoablePropertyChanged. Two
 * read-only flags are derived from DesignCode, and Clone copies the instance by a round trip
 * through the storage form.
 */
using System;

using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Storage;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// Represents <see cref="ModelInfo"/> wrapper with undo-redo support and thin-view for UI functionality.
    /// </summary>
    [MatsUndoManager]
    public sealed class MatsModelInfoModel : MementoUndoableEx
    {
        #region Fields

        /// <summary>
        /// The four workspace bounds are stored and set independently, and no setter checks one
        /// against another, so a left bound greater than the right bound is accepted as given.
        /// </summary>
        private double leftWorkspaceBound;

        private double rightWorkspaceBound;

        private double topWorkspaceBound;

        private double bottomWorkspaceBound;

        /// <summary>
        /// IsCodeAci and IsPrecastAvailable both read this field, so every change to it also
        /// changes what those flags return.
        /// </summary>
        private DesignCodeId designCode;

        private UnitSystem unitSystem;

        private string projectDesscription;

        private DateTime userDateTime;

        private LabelOrderAndType verticalLabelOrderAndType;

        private LabelOrderAndType horizontalLabelOrderAndType;

        /// <summary>
        /// Kept exactly as given, because no setter limits its range; zero or a negative count is
        /// stored unchanged.
        /// </summary>
        private int numberOfSegmentsInCircle;

        /// <summary>
        /// The edge extensions are doubles with no sign check, so a negative value is stored as
        /// given.
        /// </summary>
        private double edgeExtensionVertical;

        private double edgeExtensionHorizontal;
        #endregion Fields
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MatsModelInfoModel"/> class.
        /// </summary>
        public MatsModelInfoModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatsModelInfoModel"/> class from <see cref="ModelInfo"/>.
        /// </summary>
        /// <param name="modelInfo"><see cref="ModelInfo"/> instance.</param>
        internal MatsModelInfoModel(ModelInfo modelInfo)
        {
            // The null check runs before any field is read, so a missing record fails with
            // ArgumentNullException naming the parameter rather than with a NullReferenceException
            // on the first read.
            if (modelInfo == null)
            {
                throw new ArgumentNullException("modelInfo");
            }

            // Fields are assigned directly instead of through the properties, so no undoable
            // change calls are made while the instance is built from stored data.
            this.leftWorkspaceBound = modelInfo.LeftWorkspaceBound;
            this.rightWorkspaceBound = modelInfo.RightWorkspaceBound;
            this.topWorkspaceBound = modelInfo.TopWorkspaceBound;
            this.bottomWorkspaceBound = modelInfo.BottomWorkspaceBound;
            this.unitSystem = modelInfo.UnitSystem;
            this.designCode = modelInfo.DesignCode;
            this.projectDesscription = modelInfo.ProjectDescription;
            this.userDateTime = modelInfo.UserDateTime;
            this.verticalLabelOrderAndType = modelInfo.VerticalLabelOrderAndType;
            this.horizontalLabelOrderAndType = modelInfo.HorizontalLabelOrderAndType;
            this.numberOfSegmentsInCircle = modelInfo.NumberOfSegmentsInCircle;
            this.edgeExtensionVertical = modelInfo.EdgeExtensionVertical;
            this.edgeExtensionHorizontal = modelInfo.EdgeExtensionHorizontal;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        ///  Gets or sets project workspace top bound.
        /// </summary>
        public double TopWorkspaceBound
        {
            get
            {
                return this.topWorkspaceBound;
            }

            set
            {
                // The comparison is exact: a value that differs only in its last bit counts as a
                // change. NaN never equals itself, so assigning NaN raises both calls on every
                // assignment, even when the field already holds NaN. The other double setters
                // compare the same way.
                if (this.topWorkspaceBound != value)
                {
                    double oldValue = this.topWorkspaceBound;

                    // Changing is raised before the field is written and Changed after it, both
                    // with the same old and new pair. A listener reading the property sees the old
                    // value during the first call and the new one during the second, and every
                    // other setter keeps this order.
                    this.RaiseUndoablePropertyChanging(oldValue, value, "TopWorkspaceBound");
                    this.topWorkspaceBound = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "TopWorkspaceBound");
                }
            }
        }

        /// <summary>
        ///  Gets or sets project workspace bottom bound.
        /// </summary>
        public double BottomWorkspaceBound
        {
            get
            {
                return this.bottomWorkspaceBound;
            }

            set
            {
                if (this.bottomWorkspaceBound != value)
                {
                    double oldValue = this.bottomWorkspaceBound;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "BottomWorkspaceBound");
                    this.bottomWorkspaceBound = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "BottomWorkspaceBound");
                }
            }
        }

        /// <summary>
        ///  Gets or sets project workspace right bound.
        /// </summary>
        public double RightWorkspaceBound
        {
            get
            {
                return this.rightWorkspaceBound;
            }

            set
            {
                if (this.rightWorkspaceBound != value)
                {
                    double oldValue = this.rightWorkspaceBound;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "RightWorkspaceBound");
                    this.rightWorkspaceBound = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "RightWorkspaceBound");
                }
            }
        }

        /// <summary>
        ///  Gets or sets project workspace left bound.
        /// </summary>
        public double LeftWorkspaceBound
        {
            get
            {
                return this.leftWorkspaceBound;
            }

            set
            {
                if (this.leftWorkspaceBound != value)
                {
                    double oldValue = this.leftWorkspaceBound;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "LeftWorkspaceBound");
                    this.leftWorkspaceBound = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "LeftWorkspaceBound");
                }
            }
        }

        /// <summary>
        ///  Gets or sets project's unit system.
        /// </summary>
        public UnitSystem UnitSystem
        {
            get
            {
                return this.unitSystem;
            }

            set
            {
                if (this.unitSystem != value)
                {
                    UnitSystem oldValue = this.unitSystem;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "UnitSystem");
                    this.unitSystem = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "UnitSystem");
                }
            }
        }

        /// <summary>
        ///  Gets or sets project's design code.
        /// </summary>
        public DesignCodeId DesignCode
        {
            get
            {
                return this.designCode;
            }

            set
            {
                // Assigning the code the model already holds skips both undoable calls and the
                // IsPrecastAvailable notification.
                if (this.designCode != value)
                {
                    DesignCodeId oldValue = this.designCode;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "DesignCode");
                    this.designCode = value;

                    // IsPrecastAvailable property depends on DesignCode property
                    this.RaisePropertyChanged("IsPrecastAvailable");
                    // IsPrecastAvailable has no setter of its own, so its notification is raised
                    // here, after the field holds the new code and before the undoable Changed
                    // call.
                    this.RaiseUndoablePropertyChanged(oldValue, value, "DesignCode");
                }
            }
        }

        /// <summary>
        ///  Gets or sets user project description.
        /// </summary>
        public string ProjectDesscription
        {
            get
            {
                return this.projectDesscription;
            }

            set
            {
                // Strings compare by value, so an equal string from another source raises nothing.
                // Null and empty count as different, so changing null to "" raises both calls.
                if (this.projectDesscription != value)
                {
                    string oldValue = this.projectDesscription;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "ProjectDesscription");
                    this.projectDesscription = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "ProjectDesscription");
                }
            }
        }

        /// <summary>
        ///  Gets or sets date and time associated with project.
        /// </summary>
        public DateTime UserDateTime
        {
            get
            {
                return this.userDateTime;
            }

            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind is treated as unchanged and the field keeps its old Kind.
                if (this.userDateTime != value)
                {
                    DateTime oldValue = this.userDateTime;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "UserDateTime");
                    this.userDateTime = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "UserDateTime");
                }
            }
        }

        /// <summary>
        ///  Gets or sets Vertical Label Order and Type
        /// </summary>
        public LabelOrderAndType VerticalLabelOrderAndType
        {
            get
            {
                return this.verticalLabelOrderAndType;
            }

            set
            {
                if (this.verticalLabelOrderAndType != value)
                {
                    LabelOrderAndType oldValue = this.verticalLabelOrderAndType;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "VerticalLabelOrderAndType");
                    this.verticalLabelOrderAndType = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "VerticalLabelOrderAndType");
                }
            }
        }

        /// <summary>
        ///  Gets or sets Horizontal Label Order and Type
        /// </summary>
        public LabelOrderAndType HorizontalLabelOrderAndType
        {
            get
            {
                return this.horizontalLabelOrderAndType;
            }

            set
            {
                if (this.horizontalLabelOrderAndType != value)
                {
                    LabelOrderAndType oldValue = this.horizontalLabelOrderAndType;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "HorizontalLabelOrderAndType");
                    this.horizontalLabelOrderAndType = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "HorizontalLabelOrderAndType");
                }
            }
        }

        /// <summary>
        ///  Gets a value indicating whether current <see cref="DesignCodeId"/> is ACI.
        /// </summary>
        public bool IsCodeAci
        {
            get
            {
                // DesignCodeId.Default counts as ACI alongside the four ACI318 values listed, so a
                // project left on the default code reports true. Any other code, including
                // CSAA23304 and CSAA23314, returns false.
                return this.DesignCode == DesignCodeId.Default || this.DesignCode == DesignCodeId.ACI31805
                    || this.DesignCode == DesignCodeId.ACI31808 || this.DesignCode == DesignCodeId.ACI31811
                    || this.DesignCode == DesignCodeId.ACI31814;
            }
        }

        /// <summary>
        ///  Gets or sets Number of Segments in the Pile or Column Circle
        /// </summary>
        public int NumberOfSegmentsInCircle
        {
            get
            {
                return this.numberOfSegmentsInCircle;
            }

            set
            {
                if (this.numberOfSegmentsInCircle != value)
                {
                    int oldValue = this.numberOfSegmentsInCircle;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "NumberOfSegmentsInCircle");
                    this.numberOfSegmentsInCircle = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "NumberOfSegmentsInCircle");
                }
            }
        }

        /// <summary>
        ///  Gets or sets Vertical Edge Extension
        /// </summary>
        public double EdgeExtensionVertical
        {
            get
            {
                return this.edgeExtensionVertical;
            }

            set
            {
                if (this.edgeExtensionVertical != value)
                {
                    double oldValue = this.edgeExtensionVertical;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "EdgeExtensionVertical");
                    this.edgeExtensionVertical = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "EdgeExtensionVertical");
                }
            }
        }

        /// <summary>
        ///  Gets or sets Horizontal Edge Extension
        /// </summary>
        public double EdgeExtensionHorizontal
        {
            get
            {
                return this.edgeExtensionHorizontal;
            }

            set
            {
                if (this.edgeExtensionHorizontal != value)
                {
                    double oldValue = this.edgeExtensionHorizontal;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "EdgeExtensionHorizontal");
                    this.edgeExtensionHorizontal = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "EdgeExtensionHorizontal");
                }
            }
        }

        /// <summary>
        ///  Gets a value indicating whether precast design is available.
        /// </summary>
        public bool IsPrecastAvailable
        {
            get
            {
                // Only CSAA23304 and CSAA23314 give true; Default and the ACI values give false.
                // Because the two lists share no value, this flag and IsCodeAci are never both
                // true for one design code.
                return this.DesignCode == DesignCodeId.CSAA23304 || this.DesignCode == DesignCodeId.CSAA23314;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Converts this instance into its storage ModelInfo form with StorageConversionHelper and
        /// builds a new instance from that through the internal constructor. The copy holds
        /// whatever the conversion writes, and no undoable change is raised while it is made.
        /// </summary>
        internal MatsModelInfoModel Clone()
        {
            return new MatsModelInfoModel(StorageConversionHelper.Convert(this));
        }
        #endregion
    }
}
