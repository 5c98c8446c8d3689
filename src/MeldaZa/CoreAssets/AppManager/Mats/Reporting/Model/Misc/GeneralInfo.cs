/*
 * Plain settable data on product, file name, licensee, license and trial state, with no behaviour
 * of its own.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model.Misc
{
    public sealed class GeneralInfo
    {
        public string ProductAndVersion { get; set; }

        public string FileName { get; set; }

        public string LicenseeName { get; set; }

        public string LicenseId { get; set; }

        public bool IsTrial { get; set; }

        public string LockingCode { get; set; }
    }
}
