namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// Checks the program's model limits before objects are added, warning the user when one is hit.
    /// </summary>
    internal interface IMatsLimitsService
    {
        bool CanAddNodes(int count);
    }
}
