using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.CoreAssets.Units.UnitSets;
using MeldaZa.CoreAssets.Units.Validation;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// The unit a model quantity is shown in: the units it may take, the selected one with its
    /// precision, and the value limits of its definition.
    /// </summary>
    public sealed class AttributeData : NotifyPropertyChangedObjectBase
    {
        private DefinitionAttribute definition = DefinitionAttribute.Empty;
        private IUnit selectedUnit;
        private int precision;

        public IUnitSet UnitSet { get; private set; }

        public IUnit SelectedUnit
        {
            get => this.selectedUnit;
            set
            {
                if (this.SetProperty(ref this.selectedUnit, value))
                {
                    this.ApplyPrecision();
                    this.RaisePropertyChanged(nameof(this.UnitValueFormatter));
                }
            }
        }

        public int Precision
        {
            get => this.precision;
            set
            {
                if (this.SetProperty(ref this.precision, value))
                {
                    this.ApplyPrecision();
                }
            }
        }

        public bool IsEmpty => this.definition.IsEmpty;

        public IUnitValueFormatter UnitValueFormatter => this.SelectedUnit?.UnitValueFormatter;

        /// <summary>
        /// Takes the unit set, default unit and limits of a unit system's definition.
        /// </summary>
        public void LoadFrom(DefinitionAttribute definitionAttribute)
        {
            this.definition = definitionAttribute ?? DefinitionAttribute.Empty;
            this.UnitSet = this.definition.UnitSet;
            this.Precision = this.definition.DefaultUnit?.UnitValueFormatter?.Precision ?? 0;
            this.SelectedUnit = this.definition.DefaultUnit;
        }

        /// <summary>
        /// Selects the unit and precision a project was saved with; the unit set must be loaded first, and a
        /// unit the set does not hold (an empty attribute's) leaves the attribute as it is.
        /// </summary>
        public void LoadFrom(CoreAssets.AppManager.Mats.StorageModel.Entities.AttributeData attributeData)
        {
            var unit = this.UnitSet?.Units.FirstOrDefault(item => item.UnitSymbol.Name == attributeData?.UnitName);
            if (unit == null)
            {
                return;
            }

            this.SelectedUnit = unit;
            this.Precision = attributeData.Precision;
        }

        public ValidationResult Validate(double value)
        {
            return this.SelectedUnit == null ? ValidationResult.Success : this.definition.Validate(this.SelectedUnit, this.UnitValueFormatter, value);
        }

        private void ApplyPrecision()
        {
            if (this.UnitValueFormatter != null)
            {
                this.UnitValueFormatter.Precision = this.precision;
            }
        }
    }
}
