using System.Collections.Generic;
using System.Drawing;

namespace MeldaZa.Products.Mats.Rendering
{
    /// <summary>
    /// One font object per name and size, shared by the renderers that draw labels every frame.
    /// </summary>
    internal static class FontsCache
    {
        private static readonly Dictionary<(string, float), Font> Fonts = new Dictionary<(string, float), Font>();

        public static Font GetOrCreate(string name, float size)
        {
            lock (Fonts)
            {
                if (!Fonts.TryGetValue((name, size), out var font))
                {
                    font = new Font(name, size);
                    Fonts[(name, size)] = font;
                }

                return font;
            }
        }
    }
}
