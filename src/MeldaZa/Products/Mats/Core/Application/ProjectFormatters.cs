/*
 * Holds the number formatters shared by the project's views. The percent formatter is fixed at
 * three digits; the displacement formatter's digit count is chosen by Initialize from the model's
 * unit system and displacement unit.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.Products.Mats.Model;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal sealed class ProjectFormatters : NotifyPropertyChangedObjectBase
    {
        private IUnitValueFormatter displacementFormatter;

        public ProjectFormatters()
        {
            this.PercentFormatter = new FixedZeroCuttingFloatingPointUnitValueFormatter(3);

            this.DisplacementFormatter = new FixedZeroCuttingFloatingPointUnitValueFormatter(3);
        }

        public IUnitValueFormatter PercentFormatter { get; }

        public IUnitValueFormatter DisplacementFormatter
        {
            get => displacementFormatter;
            set
            {
                // Initialize always builds a new formatter, and this reference comparison sees it
                // as different, so both notifications fire on every Initialize call.
                if (displacementFormatter != value)
                {
                    RaisePropertyChanging(nameof(DisplacementFormatter));
                    displacementFormatter = value;
                    RaisePropertyChanged(nameof(DisplacementFormatter));
                }
            }
        }

        public void Initialize(MatsModel model)
        {
            if (model.ModelInfo.UnitSystem == UnitSystem.SIMetric)
            {
                // In SI metric, centimeter displacements get two digits and every other unit gets
                // none. For example, a model set to millimeters gets a zero-digit formatter.
                var decimalPointDigits = (LengthUnit)model.Units.DisplacementTranslation.SelectedUnit.UnitCode == LengthUnit.Centimeter ? 2 : 0;
                this.DisplacementFormatter = new FixedZeroCuttingFloatingPointUnitValueFormatter(decimalPointDigits);
            }
            else
            {
                // Any unit system other than SI metric uses three digits, the same as the
                // constructor.
                this.DisplacementFormatter = new FixedZeroCuttingFloatingPointUnitValueFormatter(3);
            }
        }
    }
}
