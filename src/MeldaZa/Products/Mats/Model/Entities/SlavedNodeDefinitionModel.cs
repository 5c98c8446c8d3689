/*
 * Holds a slaved-node definition made of a label and the single DegreeOfFreedom it slaves. It
 * offers a shared list of the selectable degrees of freedom for a combo box. Instances come from
 * values, which default to DZ, or from a stored SlavedNodeDefinition. IsEqual compares the label
 * and the slave. ModelCopy rebuilds an instance from those two values only.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using System;
using System.Collections.ObjectModel;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.Products.Mats.Model.Entities
{
    [ValidatorSource(typeof(ISlavedNodeValidator))]
    public sealed class SlavedNodeDefinitionModel : ValidatableDefinitionBase, ISlavedNodeDefinitionGridRow
    {
        #region Constructor

        /// <summary>
        /// Required by serializer
        /// </summary>
        public SlavedNodeDefinitionModel()
            : this(null, DegreeOfFreedom.DZ)
        {
        }

        public SlavedNodeDefinitionModel(string label, DegreeOfFreedom slave)
        {
            this.label = label;
            this.slave = slave;
        }

        /// <summary>
        /// Unlike the value constructor, this one also takes IsDefault from storage. A null
        /// argument throws before any field is set.
        /// </summary>
        public SlavedNodeDefinitionModel(SlavedNodeDefinition slavedNodeDefinition)
        {
            if (slavedNodeDefinition == null) throw new ArgumentNullException(nameof(slavedNodeDefinition));

            this.label = slavedNodeDefinition.Label;
            this.slave = slavedNodeDefinition.Slave;
            this.IsDefault = slavedNodeDefinition.IsDefault;
        }

        #endregion Constructor

        #region Properties

        string label;

        public string Label
        {
            get => label;
            set => this.SetProperty(ref label, value);
        }

        DegreeOfFreedom slave;

        public DegreeOfFreedom Slave
        {
            get => slave;
            set => this.SetProperty(ref slave, value);
        }

        /// <summary>
        /// One static list is shared by every instance and every combo that binds to it.
        /// </summary>
        static ObservableCollection<ComboItem<DegreeOfFreedom>> degreesOfFreedom;

        public static ObservableCollection<ComboItem<DegreeOfFreedom>> DegreesOfFreedom
        {
            get
            {
                // The list is built on the first read and the same instance is returned on every
                // later read. Items appear in the order they are added: DZ, RX, RY.
                if (degreesOfFreedom == null)
                {
                    degreesOfFreedom = new ObservableCollection<ComboItem<DegreeOfFreedom>>();
                    degreesOfFreedom.Add(new ComboItem<DegreeOfFreedom>(DegreeOfFreedom.DZ, "DZ"));
                    degreesOfFreedom.Add(new ComboItem<DegreeOfFreedom>(DegreeOfFreedom.RX, "RX"));
                    degreesOfFreedom.Add(new ComboItem<DegreeOfFreedom>(DegreeOfFreedom.RY, "RY"));
                }

                return degreesOfFreedom;
            }
        }

        #endregion Properties

        #region Methods

        public bool IsEqual(SlavedNodeDefinitionModel other)
        {
            if (other == null) return false;

            // The label comparison is ordinal, so it is case-sensitive. "Node" and "node" differ,
            // while two null labels count as equal.
            return string.Equals(this.label, other.label, StringComparison.Ordinal) && this.Slave == other.Slave;
        }

        public override object ModelCopy()
        {
            // IsDefault and IsAssigned are not copied, so the copy starts with their defaults.
            return new SlavedNodeDefinitionModel(Label, Slave);
        }

        #endregion Methods
    }
}
