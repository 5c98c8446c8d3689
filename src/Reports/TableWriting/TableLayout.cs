using Aspose.Words.Tables;

using l;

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

            // Enforcing alignment makes the preferred width sit against the left margin.
            writer.EnforceTableAlignment = true;
            writer.TableAlignment = TableAlignment.Left;
            writer.PreferredWidth = tableWidthPoints;
        }

        public static void SetContentAutoFit(this ITableWriter writer)
        {
            // Content fit is left-aligned and window fit is centred. Neither checks for a null
            // writer.
            writer.AutoSizeMode = AutoSizeMode.Content;
            writer.TableAlignment = TableAlignment.Left;
        }

        public static void SetWindowAutoFit(this ITableWriter writer)
        {
            writer.AutoSizeMode = AutoSizeMode.Window;
            writer.TableAlignment = TableAlignment.Center;
        }
    }
}
