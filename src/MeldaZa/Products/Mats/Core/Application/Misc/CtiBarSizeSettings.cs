/*
 * Serialisable record that pairs a bar set group with a minimum and a maximum bar size index.
 * CtiExportSettings keeps one such entry per group in its BarSizeSettings list.
 */
using System.Runtime.Serialization;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.Products.Mats.Core.Application.Misc
{
    /// <summary>
    /// Defines import export settings of cti.
    /// </summary>
    [DataContract(Name = "CtiExportSettings", Namespace = "https://settings.example/schemas/xml/settings/mats/201807")]
    internal sealed class CtiBarSizeSettings
    {
        /// <summary>
        /// The indices are stored exactly as given, with no range or order check.
        /// </summary>
        public CtiBarSizeSettings(BarSetGroup barSetGroup, int minBarSizeIndex, int maxBarSizeIndex)
        {
            BarSetGroup = barSetGroup;
            MinBarSizeIndex = minBarSizeIndex;
            MaxBarSizeIndex = maxBarSizeIndex;
        }

        /// <summary>
        /// Leaves the group at its default and both indices at zero. Any stored values replace them
        /// during deserialisation.
        /// </summary>
        public CtiBarSizeSettings()
        {
        }

        [DataMember(Order = 1)]
        public BarSetGroup BarSetGroup { get; set; }

        [DataMember(Order = 2)]
        public int MinBarSizeIndex { get; set; }

        [DataMember(Order = 3)]
        public int MaxBarSizeIndex { get; set; }
    }
}
