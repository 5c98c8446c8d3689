using System;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using System.Runtime.Serialization;
using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    /// <summary>
    /// Type and IsDefault have private setters, so they can change only by building a new instance, as
    /// Clone does.
    /// </summary>
    [DataContract(Namespace = "https://mats.example/schemas/xml/mats/model/common/201807")]
    public sealed class ColumnDefinition : ILabeledDefinition
    {
        public ColumnDefinition(string label, ColumnType type, double xDimension, double yDimension, bool isDefault)
        {
            Label = label;
            Type = type;
            XDimension = xDimension;
            YDimension = yDimension;
            IsDefault = isDefault;
        }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public ColumnType Type { get; private set; }

        [DataMember]
        public double XDimension { get; set; }

        [DataMember]
        public double YDimension { get; set; }

        [DataMember]
        public bool IsDefault { get; private set; }

        /// <summary>
        /// Rebuilds through the constructor, because Type and IsDefault have private setters and
        /// cannot be set from outside after construction.
        /// </summary>
        public ColumnDefinition Clone() => new ColumnDefinition(Label, Type, XDimension, YDimension, IsDefault);

        /// <summary>
        /// Default prefix for generated column labels.
        /// </summary>
        public static string LabelPrefix { get; } = "Col";
    }
}
