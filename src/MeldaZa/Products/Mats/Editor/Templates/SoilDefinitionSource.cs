namespace MeldaZa.Products.Mats.Editor.Templates
{
    /// <summary>
    /// Which soil definition a template takes its soil parameters from.
    /// </summary>
    public enum SoilDefinitionSource
    {
        Soil,
        SoilAtPileBase
    }
}
