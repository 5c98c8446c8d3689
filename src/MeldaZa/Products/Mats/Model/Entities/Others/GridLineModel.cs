/*
 * Holds one grid line's four values; the constructor and ModelCopy set the fields directly, while
 * Location, Spacing and Label change through SetPropertyAndValidateAllProperties and IsHorizontal
 * through plain SetProperty. The ValidatorSource attribute names IGridLineValidator as this
 * class's validator type.
 */
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// One structural grid line: its position across its direction, the spacing from the previous
    /// line of the same direction, and its label.
    /// </summary>
    [ValidatorSource(typeof(IGridLineValidator))]
    public sealed class GridLineModel : ValidatableDefinitionBase
    {
        private double location;
        private double spacing;
        private bool isHorizontal;
        private string label;

        public GridLineModel(double location, double spacing, bool isHorizontal, string label)
        {
            this.location = location;
            this.spacing = spacing;
            this.isHorizontal = isHorizontal;
            this.label = label;
        }

        public double Location
        {
            get => this.location;
            set => this.SetPropertyAndValidateAllProperties(ref this.location, value);
        }

        public double Spacing
        {
            get => this.spacing;
            set => this.SetPropertyAndValidateAllProperties(ref this.spacing, value);
        }

        public bool IsHorizontal
        {
            get => this.isHorizontal;
            // Unlike the other three setters, a change of direction does not go through the
            // validate-all path.
            set => this.SetProperty(ref this.isHorizontal, value);
        }

        public string Label
        {
            get => this.label;
            set => this.SetPropertyAndValidateAllProperties(ref this.label, value);
        }

        /// <summary>
        /// Built through the constructor, so the copy is made without setter calls or their
        /// validation.
        /// </summary>
        public override object ModelCopy() => new GridLineModel(this.Location, this.Spacing, this.IsHorizontal, this.Label);
    }
}
