using System;
using Licensing.Results;

namespace Licensing.Models
{
    /// <summary>
    /// Represents an ISV license (SentinelLM License).
    /// </summary>
    public sealed class LicenseInfo
    {
        #region Fields

        /// <summary>
        /// Null means no feature was found; the provider treats such a result as no license.
        /// </summary>
        private FeatureInfoResult _featureRecord;

        /// <summary>
        /// Null for licenses found on the local machine and when the server query fails.
        /// </summary>
        private ServerInfo _serverRecord;

        /// <summary>
        /// Stays null until a periodic update succeeds; the timer then falls back to the last
        /// attempt time.
        /// </summary>
        private DateTime? _lastUpdated;

        /// <summary>
        /// The timer skips any license where this is null, so it must be set for a license to be
        /// refreshed.
        /// </summary>
        private DateTime? _lastUpdateAttempt;

        private string _description;

        private LicenseType _fallbackLicenseType;

        private string _owner;

        private string _licenseKey;

        private string _version;

        /// <summary>
        /// For trial features this is overwritten with now plus the remaining trial time, so it is
        /// a local clock value.
        /// </summary>
        private DateTime? _expiresAt;

        private bool _isStandalone;

        private bool _isNetwork;

        /// <summary>
        /// Zero means no session handle; the refresh timer and Dispose skip such licenses.
        /// </summary>
        private uint _licenseId;

        /// <summary>
        /// Days from the feature record; the summary on GetTrialDays says zero for a non-trial
        /// license.
        /// </summary>
        private int _trialDays;

        /// <summary>
        /// Set only for trial features, from the licensing client's reported remaining trial time;
        /// stays zero otherwise.
        /// </summary>
        private TimeSpan _trialDuration;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the license type.
        /// </summary>
        public LicenseType LicenseType { get; set; }

        /// <summary>
        /// Gets the unique machine serial number.
        /// </summary>
        public string LockingCode { get; set; }

        #endregion Properties

        #region Accessors

        /// <summary>
        /// Gets the license feature information.
        /// </summary>
        public FeatureInfoResult GetFeatureRecord()
        {
            return _featureRecord;
        }

        internal void SetFeatureRecord(FeatureInfoResult value)
        {
            _featureRecord = value;
        }

        /// <summary>
        /// Gets the license server information.
        /// Could be <c>null</c>.
        /// </summary>
        public ServerInfo GetServerRecord()
        {
            return _serverRecord;
        }

        internal void SetServerRecord(ServerInfo value)
        {
            _serverRecord = value;
        }

        /// <summary>
        /// Gets the last time the license usage was updated.
        /// Could be <c>null</c>.
        /// </summary>
        internal DateTime? GetLastUpdated()
        {
            return _lastUpdated;
        }

        internal void SetLastUpdated(DateTime? value)
        {
            _lastUpdated = value;
        }

        /// <summary>
        /// Gets the date and time an update of the license was last attempted.
        /// Could be <c>null</c>.
        /// </summary>
        internal DateTime? GetLastUpdateAttempt()
        {
            return _lastUpdateAttempt;
        }

        internal void SetLastUpdateAttempt(DateTime? value)
        {
            _lastUpdateAttempt = value;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string GetDescription()
        {
            return _description;
        }

        public void SetDescription(string value)
        {
            _description = value;
        }

        /// <summary>
        /// Gets the fallback license type.
        /// </summary>
        public LicenseType GetFallbackLicenseType()
        {
            return _fallbackLicenseType;
        }

        public void SetFallbackLicenseType(LicenseType value)
        {
            _fallbackLicenseType = value;
        }

        /// <summary>
        /// Gets the owner.
        /// </summary>
        public string GetOwner()
        {
            return _owner;
        }

        public void SetOwner(string value)
        {
            _owner = value;
        }

        /// <summary>
        /// Gets the license key.
        /// </summary>
        public string GetLicenseKey()
        {
            return _licenseKey;
        }

        public void SetLicenseKey(string value)
        {
            _licenseKey = value;
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public string GetVersion()
        {
            return _version;
        }

        public void SetVersion(string value)
        {
            _version = value;
        }

        /// <summary>
        /// Gets the expiration date of the license.
        /// </summary>
        public DateTime? GetExpiresAt()
        {
            return _expiresAt;
        }

        public void SetExpiresAt(DateTime? value)
        {
            _expiresAt = value;
        }

        /// <summary>
        /// Gets a value indicating whether this license is standalone.
        /// </summary>
        public bool GetIsStandalone()
        {
            // Always true, whatever SetIsStandalone stored; _isStandalone is written but never
            // read here.
            return true;
        }

        public void SetIsStandalone(bool value)
        {
            _isStandalone = value;
        }

        /// <summary>
        /// Gets a value indicating whether this license is network based.
        /// </summary>
        public bool GetIsNetwork()
        {
            // Always false, whatever SetIsNetwork stored; _isNetwork is written but never read
            // here.
            return false;
        }

        public void SetIsNetwork(bool value)
        {
            _isNetwork = value;
        }

        /// <summary>
        /// Gets the license handle.
        /// </summary>
        public uint GetLicenseId()
        {
            return _licenseId;
        }

        internal void SetLicenseId(uint value)
        {
            _licenseId = value;
        }

        /// <summary>
        /// Gets the days remaining in the trial license.
        /// If a non trial license the value will be zero.
        /// </summary>
        public int GetTrialDays()
        {
            return _trialDays;
        }

        internal void SetTrialDays(int value)
        {
            _trialDays = value;
        }

        /// <summary>
        /// Gets the time remaining in the trial license.
        /// </summary>
        public TimeSpan GetTrialDuration()
        {
            return _trialDuration;
        }

        public void SetTrialDuration(TimeSpan value)
        {
            _trialDuration = value;
        }

        #endregion Accessors
    }
}
