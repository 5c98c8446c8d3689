using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Ribbon
{
    /// <summary>
    /// A titled group of ribbon buttons.
    /// </summary>
    public class RibbonGroup
    {
        public RibbonGroup(string header)
        {
            Header = header;
        }

        public string Header { get; }

        public IList<RibbonButton> Buttons { get; } = new List<RibbonButton>();
    }
}
