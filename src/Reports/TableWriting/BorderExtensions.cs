/*
 * Sets the width of an Aspose.Words border; zero or a negative width turns the border off by
 * setting its line style to none and leaves the width unchanged.
 */
using Aspose.Words;

using System;

namespace Reports.TableWriting
{
    internal static class BorderExtensions
    {
        public static void SetBorderWidth(this Border border, double w)
        {
            if (border == null)
            {
                throw new ArgumentNullException(nameof(border));
            }

            if (w > 0)
            {
                border.LineWidth = w;
            }
            else
            {
                border.LineStyle = LineStyle.None;
            }
        }
    }
}
