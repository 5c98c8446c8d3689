/*
 * Extension methods that set an ITableWriter's width, alignment and auto-fit mode.
 * SetPreferredWidth takes points and also enforces left alignment, while the percent methods only
 * set PreferredWidth and leave alignment as it is. Content fit aligns the table left and window
 * fit centers it.
 */
using Aspose.Words.Tables;


using System;

namespace Reports.TableWriting
{
    internal static class TableLayout
    {
        public static void SetPreferredWidth(this ITableWriter writer, float tableWidthPoints)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.EnforceTableAlignment = true;
            writer.TableAlignment = TableAlignment.Left;
            writer.PreferredWidth = tableWidthPoints;
        }

        public static void SetContentAutoFit(this ITableWriter writer)
        {
            writer.AutoSizeMode = AutoSizeMode.Content;
            writer.TableAlignment = TableAlignment.Left;
        }

        public static void SetWindowAutoFit(this ITableWriter writer)
        {
            writer.AutoSizeMode = AutoSizeMode.Window;
            writer.TableAlignment = TableAlignment.Center;
        }

        /// <summary>
        /// Sets the preferred width in percent of the page; values over 100 are for the text
        /// report's wide tables and give the full width on a page.
        /// </summary>
        public static void SetPreferredWidthPercent(this ITableWriter writer, float percent)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            // Stores the percent in the same PreferredWidth property that the point-based method
            // sets.
            writer.PreferredWidth = percent;
        }

        /// <summary>
        /// FitToWidth, SetTableWidth and ApplyWidth all pass their value unchanged to
        /// SetPreferredWidthPercent.
        /// </summary>
        public static void FitToWidth(this ITableWriter writer, float percent) => SetPreferredWidthPercent(writer, percent);

        public static void SetTableWidth(this ITableWriter writer, float percent) => SetPreferredWidthPercent(writer, percent);

        public static void ApplyWidth(this ITableWriter writer, float percent) => SetPreferredWidthPercent(writer, percent);
    }
}
