/*
 * Holds the reporter's chosen output format and whether Word, PDF and Excel may each be chosen. It
 * starts with PDF selected and all three enabled. Every setter goes through one helper that raises
 * a change notification only when the value actually differs, so bindings hear only of real
 * changes.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Data
{
    /// <summary>The report format shown in the reporter and which formats can be chosen.</summary>
    public sealed class ReportOptions : NotifyPropertyChangedObjectBase
    {
        private ReportFileFormat selectedFileFormat = ReportFileFormat.Pdf;
        private bool isWordFormatEnabled = true;
        private bool isPdfFormatEnabled = true;
        private bool isExcelFormatEnabled = true;

        public ReportFileFormat SelectedFileFormat
        {
            get => selectedFileFormat;
            set => Set(ref selectedFileFormat, value, nameof(SelectedFileFormat));
        }

        public bool IsWordFormatEnabled
        {
            get => isWordFormatEnabled;
            set => Set(ref isWordFormatEnabled, value, nameof(IsWordFormatEnabled));
        }

        public bool IsPdfFormatEnabled
        {
            get => isPdfFormatEnabled;
            set => Set(ref isPdfFormatEnabled, value, nameof(IsPdfFormatEnabled));
        }

        public bool IsExcelFormatEnabled
        {
            get => isExcelFormatEnabled;
            set => Set(ref isExcelFormatEnabled, value, nameof(IsExcelFormatEnabled));
        }

        private void Set<T>(ref T field, T value, string name)
        {
            // object.Equals compares enums and bools by value, so setting the current value again
            // raises nothing.
            if (!Equals(field, value))
            {
                field = value;
                RaisePropertyChanged(name);
            }
        }
    }
}
