namespace MeldaZa.Products.Mats.Editor.API
{
    /// <summary>
    /// Per-viewport state kept across scope switches: whether the model was already drawn in it.
    /// </summary>
    public sealed class ViewportOptions
    {
        public bool AlreadyRendered { get; set; }

        /// <summary>
        /// Starts over, e.g. when a scope that changes the display becomes active.
        /// </summary>
        public void Reset(bool alreadyRendered) => this.AlreadyRendered = alreadyRendered;

        public void CopyFrom(ViewportOptions other) => this.AlreadyRendered = other?.AlreadyRendered ?? false;
    }
}
