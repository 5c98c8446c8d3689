using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// The number that tells viewports apart in their titles.
    /// </summary>
    internal static class ViewportBaseCounter
    {
        /// <summary>
        /// " [n]" with the viewport's automatic identifier, appended to viewport titles.
        /// </summary>
        public static string GetDisplayId(this IViewport viewport) => viewport == null ? null : " [" + viewport.AutoIdentifier + "]";
    }
}
