using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing
{
    /// <summary>
    /// Helpers for the lists the drawing builders fill.
    /// </summary>
    public static class ListHelper
    {
        /// <summary>
        /// Grows the capacity of the list to at least <paramref name="amount"/> items (it never shrinks).
        /// </summary>
        public static void EnsureTotalCapacity<T>(this List<T> list, int amount)
        {
            if (list.Capacity < amount)
            {
                list.Capacity = amount;
            }
        }
    }
}
