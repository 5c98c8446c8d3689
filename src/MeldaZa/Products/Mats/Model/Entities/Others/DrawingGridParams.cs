namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// The extent of the drawing grid the editor shows, centred on the origin.
    /// </summary>
    public sealed class DrawingGridParams
    {
        public double Size { get; set; }
    }
}
