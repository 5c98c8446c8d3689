/*
 * Mutable holder for the outcome of a model validation check: its result plus optional
 * description, instructions and a load flag.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    public sealed class ModelValidationResult
    {
        #region Public Properties
        public ValidationResult Result { get; set; }

        public string Description { get; set; }

        public string Instructions { get; set; }

        public bool CanModelBeLoaded { get; set; }

        #endregion Public Properties
    }
}
