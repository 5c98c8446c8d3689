/*
 * Wraps one restraint definition, a label and a restraint type, for editing with change
 * notifications, built either from plain values or from a stored RestraintDefinition.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using System;
using System.ComponentModel;

namespace MeldaZa.Products.Mats.Model.Entities
{
    public sealed class RestraintDefinitionModel : DefinitionBase, INotifyPropertyChanged, IDefinition, IRestraintDefinitionGridRow
    {
        private string label;
        private RestraintType restraintType;

        /// <summary>
        /// Defaults to no label and the DZ restraint type.
        /// </summary>
        public RestraintDefinitionModel()
            :this(null, RestraintType.DZ)
        {
        }

        public RestraintDefinitionModel(string label, RestraintType type)
        {
            this.label = label;
            this.restraintType = type;
        }

        public RestraintDefinitionModel(RestraintDefinition restraintDefinition)
        {
            if (restraintDefinition == null)
            {
                throw new ArgumentNullException(nameof(restraintDefinition));
            }

            this.label = restraintDefinition.Label;
            this.restraintType = restraintDefinition.RestraintType;
            // IsDefault is copied with the other values, so a stored default definition keeps its
            // default mark in the model.
            this.IsDefault = restraintDefinition.IsDefault;
        }

        public string Label
        {
            get { return label; }
            // Label goes through the base SetProperty helper, while RestraintType raises Changing
            // and Changed by hand.
            set { SetProperty(ref label, value, nameof(Label)); }
        }

        public RestraintType RestraintType
        {
            get
            {
                return restraintType;
            }
            set
            {
                // An equal value is ignored, so selecting the same type again raises no
                // notification.
                if (restraintType != value)
                {
                    RaisePropertyChanging(nameof(RestraintType));
                    restraintType = value;
                    RaisePropertyChanged(nameof(RestraintType));
                }
            }
        }
    }
}
