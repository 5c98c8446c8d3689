using System;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    public static class DesktopSizeHelper
    {
        /// <summary>
        /// The largest size with the aspect ratio of <paramref name="size"/> that fits in <paramref name="area"/>.
        /// </summary>
        public static Size Fit(Size area, Size size)
        {
            if (size.Width <= 0 || size.Height <= 0)
            {
                return new Size(0, 0);
            }

            var scale = Math.Min(area.Width / size.Width, area.Height / size.Height);
            return new Size(size.Width * scale, size.Height * scale);
        }
    }
}
