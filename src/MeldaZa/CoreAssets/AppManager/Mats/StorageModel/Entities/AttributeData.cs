/*
 * Pairs a unit name with a precision as a data-contract record. Both members are serialized, and
 * the debugger shows them as name:precision.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    [DataContract]
    [DebuggerDisplay("{UnitName}:{Precision}")]
    public sealed class AttributeData
    {
        public AttributeData(string unitName, int precision)
        {
            UnitName = unitName;
            Precision = precision;
        }

        /// <summary>
        /// A null argument throws NullReferenceException on the first read.
        /// </summary>
        public AttributeData(AttributeData attribute)
        {
            UnitName = attribute.UnitName;
            Precision = attribute.Precision;
        }

        [DataMember]
        public string UnitName { get; set; }

        [DataMember]
        public int Precision { get; set; }
    }
}
