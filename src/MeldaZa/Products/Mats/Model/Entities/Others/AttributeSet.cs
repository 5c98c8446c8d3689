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
                // A combo box whose unit list was reloaded writes null back; the set keeps its units.
                if (value == null)
                {
                    return;
                }

                foreach (var attribute in this.attributes)
                {
                    attribute.SelectedUnit = attribute.UnitSet?.Units.FirstOrDefault(unit => Equals(unit.UnitCode, value?.UnitCode)) ?? value;
                }

                this.SignalAttributeDataChange();
            }
        }

        /// <summary>
        /// The decimals the set's values are shown with, 0 to MaxPrecision.
        /// </summary>
        public IEnumerable<int> Precisions => Enumerable.Range(0, this.MaxPrecision + 1);

        public int Precision
        {
            get => this.attributes.FirstOrDefault()?.Precision ?? 0;
            set
            {
                foreach (var attribute in this.attributes)
                {
                    attribute.Precision = value;
                }

                this.RaisePropertyChanged(nameof(this.Precision));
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
            this.RaisePropertyChanged(nameof(this.Precision));
            this.RaisePropertyChanged(nameof(this.UnitValueFormatter));
        }
    }
}
