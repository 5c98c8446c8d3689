namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    using System;
    using DataProviders.SPL.Version_1_0_0.PhysicalModel;
    
    /// <summary>
    /// Represents a grid line in the physical model.
    /// </summary>
    public sealed class GridLine
    {
        /// <summary>
        /// Initializes a new instance of <see cref="GridLine"/>.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="spacing">The spacing.</param>
        /// <param name="label">The label.</param>
        /// <param name="isHorizontal">if set to <c>true</c> [is horizontal].</param>
        public GridLine(double location, double spacing, string label, bool isHorizontal)
        {
            // No argument is validated; any location, spacing and label is stored as given.
            this.Location = location;
            // Spacing is stored independently of Location, so nothing here checks it against the
            // positions of neighbouring lines.
            this.Spacing = spacing;
            this.Label = label;
            this.IsHorizontal = isHorizontal;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="GridLine"/>.
        /// </summary>
        /// <param name="gridLine">The <see cref="MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel.GridLine"/> to copy.</param>
        /// <exception cref="ArgumentNullException"><paramref name="gridLine"/></exception>
        internal GridLine(MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel.GridLine gridLine)
        {
            // Guards the conversion from the data provider type so a null source fails with a
            // named argument exception.
            if (gridLine == null)
            {
                throw new ArgumentNullException(nameof(gridLine));
            }

            // Copy the data
            this.Location = gridLine.Location;
            this.Spacing = gridLine.Spacing;
            this.Label = gridLine.Label;
            this.IsHorizontal = gridLine.IsHorizontal;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="GridLine"/>.
        /// </summary>
        /// <param name="other">The <see cref="GridLine"/> to copy.</param>
        /// <exception cref="ArgumentNullException"><paramref name="other"/></exception>
        public GridLine(GridLine other)
        {
            // Guards the copy constructor so a null source fails with a named argument exception
            // instead of a NullReferenceException.
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // Copy the data
            this.Location = other.Location;
            this.Spacing = other.Spacing;
            this.Label = other.Label;
            this.IsHorizontal = other.IsHorizontal;
        }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        public double Location { get; set; }

        /// <summary>
        /// Gets or sets the spacing.
        /// </summary>
        /// <value>
        /// The spacing.
        /// </value>
        public double Spacing { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is horizontal.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is horizontal; otherwise, <c>false</c>.
        /// </value>
        public bool IsHorizontal { get; set; }
    }
}
