namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    /// <summary>
    /// Event args for the event that is raized when current grid orientation changes.
    /// </summary>
    public sealed class CurrentGridOrientationChangedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentGridOrientationChangedEventArgs"/> class.
        /// </summary>
        /// <param name="isHorizontalActive">If true horizontal orientation is active, otherwise vertical orientation is active.</param>
        public CurrentGridOrientationChangedEventArgs(bool isHorizontalActive)
        {
            // False means vertical orientation is active. The property stays settable, so handlers
            // can change it after construction.
            this.IsHorizontalActive = isHorizontalActive;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the horizontal grid orientation is active.
        /// </summary>
        /// <value>
        /// <c>true</c> if is horizontal orientation active; otherwise, <c>false</c>.
        /// </value>
        public bool IsHorizontalActive { get; set; }
    }

}
