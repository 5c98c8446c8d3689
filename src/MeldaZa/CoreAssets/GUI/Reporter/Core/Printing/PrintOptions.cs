using System.Windows;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using ReporterState;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing
{
    /// <summary>Page margins in inches, with the preset they come from.</summary>
    public sealed class PageMarginsSpecification
    {
        public PageMarginType MarginType { get; set; } = PageMarginType.Normal;

        public string DisplayValue { get; set; }

        public double Left { get; set; } = 1;

        public double Top { get; set; } = 1;

        public double Right { get; set; } = 1;

        public double Bottom { get; set; } = 1;

        /// <summary>
        /// A copy, in inches for either unit system (<paramref name="inches"/> names the report's):
        /// the print options panel, the stored settings and the page layout all hold inches.
        /// </summary>
        public PageMarginsSpecification Clone(bool inches) => (PageMarginsSpecification)MemberwiseClone();

        public void CopyFrom(PageMarginsSpecification other)
        {
            MarginType = other.MarginType;
            DisplayValue = other.DisplayValue;
            Left = other.Left;
            Top = other.Top;
            Right = other.Right;
            Bottom = other.Bottom;
        }
    }

    /// <summary>Paper, orientation, margins and fonts a report is laid out with.</summary>
    public sealed class PrintOptions
    {
        public bool UsLetter { get; set; }

        public PaperOrientation Orientation { get; set; }

        public PageMarginsSpecification Margins { get; set; } = new PageMarginsSpecification();

        public ReportFontSizeInfo FontInfo { get; set; } = new ReportFontSizeInfo();

        /// <summary>True when a printer is installed to print on.</summary>
        public bool IsRealPrinterDevice => System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0;

        /// <summary>Name of the length unit the margins are shown in.</summary>
        public string UnitString { get; set; }

        /// <summary>Whether the print dialog offers a page range.</summary>
        private bool pageRangeOptionsVisible = true;

        /// <summary>
        /// Whether the print dialog shows the page range options; kept as a flag, so the options
        /// can be used where WPF is not loaded.
        /// </summary>
        public Visibility PageRangeOptionsVisibility
        {
            get => pageRangeOptionsVisible ? Visibility.Visible : Visibility.Collapsed;
            set => pageRangeOptionsVisible = value == Visibility.Visible;
        }

        /// <summary>Shows the print dialog's messages.</summary>
        public IDialogService DialogService { get; set; }

        /// <summary>Lines per page of the text report; zero keeps the default.</summary>
        public int NumberOfLinesPerPage { get; set; }

        /// <summary>Chooses US letter (true) or A4 paper; returns this instance.</summary>
        public PrintOptions SetPrintUSletters(bool usLetter)
        {
            UsLetter = usLetter;
            return this;
        }

        public PrintOptions Clone()
        {
            var copy = (PrintOptions)MemberwiseClone();
            copy.Margins = Margins.Clone(true);
            return copy;
        }
    }
}
