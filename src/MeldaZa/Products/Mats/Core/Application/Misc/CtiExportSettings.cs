/*
 * Stored export settings with built-in defaults. Init runs both in the constructor and before
 * deserialisation, because the data-contract serialiser does not call constructors. This way,
 * members missing from stored data keep their defaults, while stored members overwrite them.
 */
namespace MeldaZa.Products.Mats.Core.Application.Misc
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using MeldaZa.CoreAssets.AppManager.Mats.Core;
    using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.CTI;
    using MeldaZa.CoreAssets.AppManager.Mats.Projects;
    using MeldaZa.CoreAssets.Units;

    using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

    [DataContract(Name = "CtiExportSettings", Namespace = "https://settings.example/schemas/xml/settings/mats/201807")]
    internal sealed class CtiExportSettings
    {
        public CtiExportSettings()
        {
            Init();
        }

        /// <summary>
        /// The initializer's empty list is replaced by Init's four defaults, and a stored list
        /// replaces those in turn.
        /// </summary>
        [DataMember(Order = 50)]
        public List<CtiBarSizeSettings> BarSizeSettings { get; set; } = new List<CtiBarSizeSettings>();

        /// <summary>
        /// ClearCover, ExportType, Fc, Fy, LastUnit and DesignCode are not set by Init, so they
        /// stay at their type defaults unless stored data supplies them.
        /// </summary>
        [DataMember(Order = 1)]
        public double ClearCover { get; set; }

        [DataMember(Order = 2)]
        public CtiRunOption ExportType { get; set; }

        [DataMember(Order = 3)]
        public bool AreColumnsChecked { get; set; }

        [DataMember(Order = 4)]
        public bool ArePilesChecked { get; set; }

        [DataMember(Order = 5)]
        public int MinNoOfBars { get; set; }

        [DataMember(Order = 6)]
        public int MaxNoOfBars { get; set; }

        [DataMember(Order = 9)]
        public bool IsEliminateDuplicationLoadsChecked { get; set; }

        [DataMember(Order = 10)]
        public BarSetGroup SelectedBarSetGroup { get; set; }

        [DataMember(Order = 11)]
        public double Fc { get; set; }

        [DataMember(Order = 12)]
        public double Fy { get; set; }

        [DataMember(Order = 13)]
        public UnitSystem LastUnit { get; set; }

        [DataMember(Order = 14)]
        public DesignCodeId DesignCode { get; set; }

        /// <summary>
        /// Init resets this to false, and nothing in this class sets it to true.
        /// </summary>
        [DataMember(Order = 40)]
        public bool IsDataInitialized { get; set; }

        /// <summary>
        /// Builds a new instance on every access, so callers can change the result without
        /// affecting anyone else.
        /// </summary>
        public static CtiExportSettings Default
        {
            get
            {
                return new CtiExportSettings();
            }
        }

        /// <summary>
        /// Runs before stored members are read, so stored values take priority over Init's
        /// defaults.
        /// </summary>
        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            Init();
        }

        private void Init()
        {
            AreColumnsChecked = true;
            ArePilesChecked = true;
            MinNoOfBars = 8;
            MaxNoOfBars = 20;
            SelectedBarSetGroup = BarSetGroup.ASTM615;
            IsEliminateDuplicationLoadsChecked = true;
            IsDataInitialized = false;

            // One default size range per bar set group. For example, ASTM615 allows indices 3
            // through 7.
            BarSizeSettings = new List<CtiBarSizeSettings>
            {
                new CtiBarSizeSettings(BarSetGroup.ASTM615, 3, 7),
                new CtiBarSizeSettings(BarSetGroup.CSAG3018, 2, 4),
                new CtiBarSizeSettings(BarSetGroup.PREN10080, 0, 1),
                new CtiBarSizeSettings(BarSetGroup.ASTM615M, 0, 1),
            };
        }
    }

}
