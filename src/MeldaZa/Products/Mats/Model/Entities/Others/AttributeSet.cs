using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.CoreAssets.Units.UnitSets;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// Quantities that share one unit: selecting a unit here selects it for all of them.
    /// </summary>
    public sealed class AttributeSet : NotifyPropertyChangedObjectBase
    {
        private readonly List<AttributeData> attributes = new List<AttributeData>();

        /// <summary>
        /// The largest number of decimals offered for the set's unit.
        /// </summary>
        public int MaxPrecision { get; set; } = 6;

        public IUnitSet UnitSet => this.attributes.FirstOrDefault()?.UnitSet;

        public IUnitValueFormatter UnitValueFormatter => this.attributes.FirstOrDefault()?.UnitValueFormatter;

        public IUnit SelectedUnit
        {
            get => this.attributes.FirstOrDefault()?.SelectedUnit;
            set
            {
                foreach (var attribute in this.attributes)
                {
                    attribute.SelectedUnit = attribute.UnitSet?.Units.FirstOrDefault(unit => Equals(unit.UnitCode, value?.UnitCode)) ?? value;
                }

                this.SignalAttributeDataChange();
            }
        }

        public void AddAttributes(params AttributeData[] attributeData) => this.attributes.AddRange(attributeData);

        /// <summary>
        /// Tells listeners that the attributes were reloaded.
        /// </summary>
        public void SignalAttributeDataChange()
        {
            this.RaisePropertyChanged(nameof(this.UnitSet));
            this.RaisePropertyChanged(nameof(this.SelectedUnit));
            this.RaisePropertyChanged(nameof(this.UnitValueFormatter));
        }
    }
}
