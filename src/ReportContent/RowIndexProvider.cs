/*
 * Supplies break rows for Excel data sheets; for every sheet it returns null rather than an array
 * of row indexes.
 */
using System;
using Reports.TableWriting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.Infrastructure;

namespace ReportContent
{
    internal sealed class RowIndexProvider : IMatsFormattingSettingsContainer
    {
        public RowIndexProvider(MatsReportingModel model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public MatsReportingModel Model { get; }

        public int[] Get(ReportElement excelDataSheet)
        {
            return null;
        }
    }
}
