using System;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace GeometryUtilities
{
    internal static class SizeFitting
    {
        /// <summary>
        ///     Scales the size proportionally so that it fills the bounds, unless it already fits
        ///     exactly along one dimension.
        /// </summary>
        public static Size Fit(Size bounds, Size size)
        {
            // A size that matches one bound exactly and is smaller on the other is returned
            // unchanged; otherwise the smaller scale ratio keeps the aspect ratio, e.g. bounds
            // 100x50 and size 200x50 give factor 0.5 and 100x25.
            if ((size.Width > bounds.Width) || (size.Height > bounds.Height) || ((size.Width < bounds.Width) && (size.Height < bounds.Height)))
            {
                // A zero width or height divides to infinity or NaN.
                var m = Math.Min(bounds.Width/size.Width, bounds.Height/size.Height);
                return new Size(size.Width*m, size.Height*m);
            }
            return size;
        }

        public static Size FitWithin(Size bounds, Size size)
        {
            // Only shrinks; a size already within bounds is never enlarged.
            if (((size.Height <= bounds.Height) && (size.Width <= bounds.Width)))
            {
                return size;
            }
            return Fit(bounds, size);
        }
    }
}
