/*
 * Holds a tooltip's title and description, both set in the constructor and changeable afterwards
 * through plain auto-properties.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.Products.Mats.Core
{
    public sealed class TooltipContent : NotifyPropertyChangedObjectBase
    {
        public TooltipContent(string title, string description)
        {
            Title = title;
            Description = description;
        }

        public string Title { get; set; }

        public string Description { get; set; }
    }
}
