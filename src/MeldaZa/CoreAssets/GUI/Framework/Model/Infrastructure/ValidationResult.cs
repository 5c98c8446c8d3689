namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    /// <summary>
    /// Outcome of a model validation.
    /// </summary>
    public enum ValidationResult
    {
        Ok
    }
}
