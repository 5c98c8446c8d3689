/*
 * Two plain holders for the export. ElementCollections gathers column and pile text contents
 * together with warning strings. RebarDesignSettings carries run options, bar count and size
 * bounds, material strengths and the output file name. Neither type checks or derives anything, so
 * values are stored exactly as they are set.
 */
namespace CtiExport
{
    /// <summary>
    /// The three lists are created once and exposed without setters, so callers fill and clear them
    /// in place rather than replacing them.
    /// </summary>
    internal sealed class ElementCollections
    {
        #region Properties

        public System.Collections.Generic.List<TextFileContent> Columns => _columns;

        public System.Collections.Generic.List<TextFileContent> Piles => _piles;

        public System.Collections.Generic.List<string> Warnings => _warnings;

        #endregion

        #region Data members

        private readonly System.Collections.Generic.List<TextFileContent> _columns = new System.Collections.Generic.List<TextFileContent>();
        private readonly System.Collections.Generic.List<TextFileContent> _piles = new System.Collections.Generic.List<TextFileContent>();
        private readonly System.Collections.Generic.List<string> _warnings = new System.Collections.Generic.List<string>();

        #endregion
    }

    /// <summary>
    /// Each property passes straight through to its backing field. Any ordering between the minimum
    /// and maximum pairs, or agreement between bar sizes and their indexes, is left to whoever sets
    /// them.
    /// </summary>
    internal sealed class RebarDesignSettings
    {
        #region Properties

        public string FileName { get => _fileName; set => _fileName = value; }

        public double ClearCover { get => _clearCover; set => _clearCover = value; }

        public MeldaZa.CoreAssets.AppManager.Mats.ImportExport.CTI.CtiRunOption ExportType { get => _exportType; set => _exportType = value; }

        public bool AreColumnsChecked { get => _areColumnsChecked; set => _areColumnsChecked = value; }

        public bool ArePilesChecked { get => _arePilesChecked; set => _arePilesChecked = value; }

        public int MinNoOfBars { get => _minNoOfBars; set => _minNoOfBars = value; }

        public int MaxNoOfBars { get => _maxNoOfBars; set => _maxNoOfBars = value; }

        public int MinBarSize { get => _minBarSize; set => _minBarSize = value; }

        public int MaxBarSize { get => _maxBarSize; set => _maxBarSize = value; }

        public int MinBarSizeIndex { get => _minBarSizeIndex; set => _minBarSizeIndex = value; }

        public int MaxBarSizeIndex { get => _maxBarSizeIndex; set => _maxBarSizeIndex = value; }

        public bool IsEliminateDuplicationLoadsChecked { get => _isEliminateDuplicationLoadsChecked; set => _isEliminateDuplicationLoadsChecked = value; }

        public double Fc { get => _fc; set => _fc = value; }

        public double Fy { get => _fy; set => _fy = value; }

        public int BarSetIndex { get => _barSetIndex; set => _barSetIndex = value; }

        #endregion

        #region Data members

        /// <summary>
        /// Until assigned, the fields hold their defaults: a null name, zero numbers and false
        /// flags.
        /// </summary>
        private string _fileName;
        private double _clearCover;
        private MeldaZa.CoreAssets.AppManager.Mats.ImportExport.CTI.CtiRunOption _exportType;
        private bool _areColumnsChecked;
        private bool _arePilesChecked;
        private int _minNoOfBars;
        private int _maxNoOfBars;
        private int _minBarSize;
        private int _maxBarSize;
        private int _minBarSizeIndex;
        private int _maxBarSizeIndex;
        private bool _isEliminateDuplicationLoadsChecked;
        private double _fc;
        private double _fy;
        private int _barSetIndex;

        #endregion
    }
}
