/*
 * Manages a licensing session for one product and version through an ILicensingApi client picked
 * by process bitness. Initialize points the client at a per-product lservrc file and reads server
 * entries from a sibling lshosts file. AcquireLicense tries those entries in file order, falls
 * back to the local "no-net" server, and builds a LicenseInfo from the feature and server data the
 * client returns. A timer ticking every five seconds renews due handles of licenses in _licenses,
 * and Dispose releases those handles and then cleans up the client. Initialize must run before
 * AcquireLicense, because the server list starts empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ao;
using Licensing.Models;
using Licensing.Results;
using Licensing.Utilities;
using Licensing.Win32;
using Licensing.Win64;
using MeldaZa.CoreAssets.Licensing.Internals;

namespace MeldaZa.CoreAssets.Licensing
{
    /// <summary>
    /// Provides access to the licensing system.
    /// </summary>
    public sealed class LicenseProvider : IDisposable
    {
        #region Constants and Fields

        /// <summary>
        /// Passed to SetContactServer for the local case; an lshosts entry equal to it (ordinal,
        /// untrimmed) makes AcquireLicense attach without reading server info.
        /// </summary>
        private const string NO_NET_SERVER = "no-net";

        /// <summary>
        /// Compared with gpc; any other value sends the license down the trial paths in the helpers
        /// below.
        /// </summary>
        private const int NodeLockedFeature = 0;

        /// <summary>
        /// Compared with gqa to choose the standalone rather than network branches.
        /// </summary>
        private const int StandaloneEnforcement = 1;

        /// <summary>
        /// Compared with gqg; only meaningful together with StandaloneEnforcement, where it selects
        /// the commuter type and description.
        /// </summary>
        private const int BorrowedLicense = 2;

        /// <summary>
        /// Compared with gpf; a match marks a license without an end date in GetLicenseType and
        /// GetRefreshTime.
        /// </summary>
        private const int NoExpiration = -1;

        /// <summary>
        /// Compared with grq to set the standalone flag on the built LicenseInfo.
        /// </summary>
        private const int StandaloneMode = 1;

        /// <summary>
        /// Compared with grq to set the network flag; a grq matching neither constant leaves both
        /// flags false.
        /// </summary>
        private const int NetworkMode = 2;

        /// <summary>
        /// Sent as the locking criteria to GetMachineId and GetLockCode, and printed in hex as the
        /// prefix of the locking code, so it yields "4-".
        /// </summary>
        private const int LockingCriteria = 4;

        /// <summary>
        ///     Path to the private license configuration file;
        /// </summary>
        private readonly string _lservrcFile;

        /// <summary>
        /// The feedback object used to provide debug information.
        /// </summary>
        private readonly IFeedback _feedback;

        /// <summary>
        /// Full path of the lshosts file, which holds one server entry per line.
        /// </summary>
        private readonly string _lshostLocation;
        private readonly ILicensingApi _api;

        /// <summary>
        /// Server entries in file order; AcquireLicense tries them in this order and stops at the
        /// first usable license.
        /// </summary>
        private readonly List<string> _licenseParentList = new List<string>();

        /// <summary>
        /// Walked by the timer for renewal and by Dispose for release; only entries with a nonzero
        /// license id are touched.
        /// </summary>
        private readonly List<LicenseInfo> _licenses = new List<LicenseInfo>();

        private readonly string _product;

        private readonly string _version;

        /// <summary>
        /// Created in the constructor, so renewal ticks run on pool threads alongside any caller.
        /// </summary>
        private readonly Timer _timer;

        #endregion Constants and Fields

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseProvider"/> class.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="version">The version.</param>
        /// <param name="feedback">The feedback for this license provider.</param>
        /// <exception cref="System.ArgumentNullException">
        /// product
        /// or
        /// version
        /// or
        /// feedback
        /// </exception>
        public LicenseProvider(string product, string version, IFeedback feedback)
        {
            if (string.IsNullOrWhiteSpace(product))
            {
                throw new ArgumentNullException("product");
            }

            if (string.IsNullOrWhiteSpace(version))
            {
                throw new ArgumentNullException("version");
            }

            _feedback = feedback ?? throw new ArgumentNullException("feedback");

            // Trimmed values feed both the API calls and the folder path, so " Studio " and
            // "Studio" share one folder.
            _product = product.Trim();
            _version = version.Trim();

            // x86 or x64
            _api = Environment.Is64BitProcess ? (ILicensingApi)new SentinelApi64Client(feedback) : new SentinelApi32Client(feedback);

            // Example: CommonApplicationData\MeldaZa\<product>\<version>, with lshosts and
            // lservrc in that folder.
            var fullPathToFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MeldaZa", _product, _version);
            // Both files live in the same per-product, per-version folder.
            _lshostLocation = Path.Combine(fullPathToFile, "lshosts");
            _lservrcFile = Path.Combine(fullPathToFile, "lservrc");

            // The first tick comes five seconds after construction, before Initialize may even
            // have run.
            _timer = new Timer(UpdateTimer, null, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5));
        }

        #endregion Constructors and Destructors

        #region Public Properties

        /// <summary>
        /// Gets all attached licenses.
        /// </summary>
        /// <returns><see cref="IReadOnlyList{T}"/>IReadOnlyList of licenses that were able to be attached.</returns>
        public IReadOnlyList<LicenseInfo> Licenses()
        {
            // Returns the same list object the timer and Dispose use, so later changes to it are
            // visible through the result.
            return _licenses;
        }

        #endregion Public Properties

        #region Public methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // The lservrc path is set before Initialize so the client starts with the per-product
            // file.
            _api.SetFileName(LicenseFileType.Lservrc, _lservrcFile);
            _api.Initialize();

            LoadServerList();
        }

        /// <summary>
        /// Updates the lshosts file.
        /// </summary>
        /// <param name="lshostsPath">The content to write to lshosts.</param>
        public void SaveLicenseFile(string lshostsPath)
        {
            // Content is written only if lshosts already exists; otherwise nothing is created and
            // the reload keeps the list empty.
            if (File.Exists(_lshostLocation))
            {
                File.WriteAllText(_lshostLocation, lshostsPath);
            }

            LoadServerList();
        }

        /// <summary>
        /// Save a license as the standalone license
        /// </summary>
        /// <param name="licenseString">The license string to save as the standalone license</param>
        /// <returns><c>true</c> if sucessful, <c>false</c> otherwise</returns>
        public bool SaveStandaloneLicense(string licenseString)
        {
            // Returns true only for LS_SUCCESS; every other code, including a malformed string,
            // reports false and is only logged.
            var result = _api.AddFeatureToFile(licenseString);

            OnDebug(string.Format("{0} -> {1}", "SaveStandaloneLicense", result));

            return result == LicensingCode.LS_SUCCESS;
        }

        /// <summary>
        /// Gets a new license from the license servers.
        /// </summary>
        public LicenseInfo AcquireLicense()
        {
            // Becomes true once a "no-net" entry has been tried, which stops the trailing fallback
            // from repeating the local attempt.
            var attachedToParent = false;
            foreach (var lshostLocation in _licenseParentList)
            {
                var isNoNet = string.Equals(lshostLocation, NO_NET_SERVER, StringComparison.Ordinal);

                attachedToParent |= isNoNet;

                // The contact server is switched before each attempt because AttachToLicense
                // queries whatever server is current.
                _api.SetContactServer(lshostLocation);

                var license = AttachToLicense(isNoNet);
                // A LicenseInfo with a null feature record counts as a miss, so the loop moves on
                // to the next entry.
                if (license?.GetFeatureRecord() != null)
                {
                    return license;
                }
            }

            // With lshosts listing "a" and "b" but no "no-net", the order is a, b, then the local
            // server; null means all failed.
            if (!attachedToParent)
            {
                _api.SetContactServer(NO_NET_SERVER);

                var license = AttachToLicense(true);
                if (license?.GetFeatureRecord() != null)
                {
                    return license;
                }
            }

            return null;
        }

        /// <summary>
        /// Updates available licensing files.
        /// </summary>
        public void LoadServerList()
        {
            // get rid of old stuff.
            _licenseParentList.Clear();

            // Blank lines and lines whose trimmed text starts with '#' are skipped; kept lines are
            // stored untrimmed, so " no-net" will not match the constant.
            if (File.Exists(_lshostLocation))
            {
                _licenseParentList.AddRange(
                    File.ReadAllLines(_lshostLocation)
                        .Where(p => !string.IsNullOrWhiteSpace(p) && !p.Trim().StartsWith("#")));
            }
        }

        /// <summary>
        /// Gets the locking code of this machine.
        /// </summary>
        /// <returns>The locking code, or a placeholder when it could not be read.</returns>
        public string GetLockingCode()
        {
            // Returned as is when either API call fails.
            var lockingCode = "XX-XXXXX";
            LicenseHandle handle;
            int criteria;
            uint lockValue;

            // Both calls must succeed; the handle from GetMachineId feeds GetLockCode.
            if (_api.GetMachineId(LockingCriteria, out handle, out criteria) == LicensingCode.LS_SUCCESS
                && _api.GetLockCode(handle, LockingCriteria, out lockValue) == LicensingCode.LS_SUCCESS)
            {
                criteria = LockingCriteria;
                // The criteria value is reset to the constant first, so the prefix is always its
                // hex; lockValue 0x1A2B gives "1A2B", padded to "01A2B", so "4-01A2B".
                lockingCode = criteria.ToString("X") + "-" + lockValue.ToString("X").PadLeft(5, '0');
            }

            return lockingCode;
        }

        #endregion Public methods

        #region Private Methods

        /// <summary>
        /// Takes a feature version and converts it to dot notation.
        /// </summary>
        /// <param name="fv">The feature version.</param>
        /// <returns>The version represented as a dotted string.</returns>
        private static string FeatureVersionAsString(FeatureInfoNative fv)
        {
            // Only gpc equal to NodeLockedFeature can yield an owner string; any other value gives
            // an empty one.
            if (fv.gpc != NodeLockedFeature)
            {
                return string.Empty;
            }

            var s = fv.gpv;
            // When "@#" is present it becomes a space and the text after the last '|' is kept, so
            // "A|B@#C" gives "B C"; without '|' the whole string remains.
            if (s.IndexOf("@#", StringComparison.OrdinalIgnoreCase) > -1)
            {
                s = s.Replace("@#", " ");
                var index = s.LastIndexOf('|');
                s = s.Substring(index + 1);
            }
            else
            {
                s = "";
            }

            return s;
        }

        private static string GetLicenseInformation(FeatureInfoNative fv)
        {
            string licenseString;

            // Checked in the same order as GetLicenseType: trial first, then standalone or
            // commuter, then network with gpg seats.
            if (fv.gpc != NodeLockedFeature)
            {
                licenseString = string.Format("{0} day trial license", fv.gpd);
            }
            else if (fv.gqa == StandaloneEnforcement) // standalone
            {
                licenseString = "Standalone license";

                if (fv.gqg == BorrowedLicense)
                {
                    licenseString = "Commuter license";
                }
            }
            else
            {
                licenseString = string.Format("{0} seat network license", fv.gpg);
            }

            return licenseString;
        }

        /// <summary>
        /// Updates the timer method.
        /// </summary>
        /// <param name="state">The state info.</param>
        private void UpdateTimer(object state)
        {
            try
            {
                // Entries with id zero or with no recorded update attempt are skipped.
                foreach (var license in _licenses)
                {
                    if (license.GetLicenseId() == 0)
                    {
                        continue;
                    }

                    var lastProbe = license.GetLastUpdateAttempt();
                    if (!lastProbe.HasValue)
                    {
                        continue;
                    }

                    try
                    {
                        // Falls back to the attempt time, so a license never updated is measured
                        // from its first attempt.
                        var lastHandleUpdate = license.GetLastUpdated() ?? license.GetLastUpdateAttempt();
                        if (!lastHandleUpdate.HasValue)
                        {
                            continue;
                        }

                        // should we update handle
                        if ((DateTime.Now - lastHandleUpdate.Value).TotalSeconds > (0.5 * license.GetFeatureRecord().FeatureInfo().gpx))
                        {
                            // try 5 times
                            for (var i = 0; i < 5; i++)
                            {
                                // The time is stored only on success, so a failed renewal is
                                // retried on the next tick.
                                var result = _api.Update(license.GetLicenseId());
                                if (result == LicensingCode.LS_SUCCESS)
                                {
                                    license.SetLastUpdated(DateTime.Now);
                                }

                                // Debug output
                                OnDebug(string.Format("Updated code {0} - {1} - {2} - {3}", license.GetLicenseId(), license.GetFeatureRecord().FeatureInfo().gpa, DateTime.Now, result));

                                // Only VLS_RESOURCE_LOCK_FAILURE leads to another try, after a
                                // short pause; any other result ends the loop, giving at most five
                                // calls.
                                if (result == LicensingCode.LS_SUCCESS || result != LicensingCode.VLS_RESOURCE_LOCK_FAILURE)
                                {
                                    break;
                                }

                                ThreadPause.Pause();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from one license are swallowed inside the loop, so only errors from
                // walking the list reach here.
                Console.WriteLine(e);
                throw;
            }
        }

        private LicensingCode Checkout(string serverLocation, out uint handle)
        {
            // The handle stays zero if setting the contact server fails and the code returns
            // early.
            handle = 0;
            var code = _api.SetContactServer(serverLocation);
            OnDebug(string.Format("API.SetContactServer - Code:{0}", code));

            if (code != LicensingCode.LS_SUCCESS)
            {
                return code;
            }

            // A session is requested only after the contact server was set successfully.
            code = _api.RequestSession(_product, _version, out handle);
            OnDebug(string.Format("API.Request - Code: {0}", code));
            return code;
        }

        private bool GetServerInfo(out ServerInfo serverInfo)
        {
            // Queries the currently set contact server with null as the first argument; serverInfo
            // is whatever the client returns on failure.
            var code = _api.GetServerInfo(null, out serverInfo);

            OnDebug(string.Format("{0} -> {1}", "GetServerInfo", code));

            return code == LicensingCode.LS_SUCCESS;
        }

        private void OnDebug(string message)
        {
            _feedback.OnDebug(message);
        }

        private bool GetFeatureInformation(out FeatureInfoNative productInfo)
        {
            // Reads feature index 0 for the current product and version on the current contact
            // server.
            var result = _api.GetFeatureInfo(_product, _version, 0, out productInfo);

            OnDebug(string.Format("{0} -> {1}", "GetFeatureInfo", result));

            return result == LicensingCode.LS_SUCCESS;
        }

        private string GetLockCode(FeatureInfoNative productData)
        {
            string lockCode;

            // Trial features use the machine locking code unchanged.
            if (productData.gpc != NodeLockedFeature)
            {
                lockCode = GetLockingCode();
            }
            else
            {
                // The base is the gpv text before the first '|'; without '|' it is gpw for
                // standalone, or the gqq text before '$' otherwise.
                lockCode = productData.gpv;
                var index = lockCode.IndexOf('|');
                if (index > -1)
                {
                    lockCode = lockCode.Substring(0, index);
                }
                else if (productData.gqa == StandaloneEnforcement)
                {
                    lockCode = productData.gpw;
                }
                else
                {
                    var s = productData.gqq;
                    var index1 = s.IndexOf('$');
                    lockCode = s.Substring(0, index1);
                }

                // Appends the machine code from its dash onward, so base "ABC" and "4-01A2B" give
                // "ABC-01A2B"; if the machine code cannot be read the suffix is "-XXXXX".
                var fullLockingCode = GetLockingCode();
                var indexOfLockingCodeDash = fullLockingCode.IndexOf('-');

                lockCode += fullLockingCode.Substring(indexOfLockingCodeDash);
            }

            return lockCode;
        }

        private LicenseType GetLicenseType(FeatureInfoNative productData)
        {
            if (productData.gpc != NodeLockedFeature)
            {
                return LicenseType.Trial;
            }

            // Commuter is checked before the expiry split, so a borrowed standalone license is
            // never StandAlone or StandAloneExpiration.
            if (productData.gqa == StandaloneEnforcement && productData.gqg == BorrowedLicense)
            {
                return LicenseType.Commuter;
            }

            LicenseType licenseType;
            if (productData.gpf == NoExpiration)
            {
                licenseType = productData.gqa == StandaloneEnforcement ? LicenseType.StandAlone : LicenseType.NetworkServer;
            }
            else
            {
                licenseType = productData.gqa == StandaloneEnforcement ? LicenseType.StandAloneExpiration : LicenseType.NetworkExpiration;
            }

            return licenseType;
        }

        private LicenseInfo AttachToLicense(bool isNoNet)
        {
            var result = new LicenseInfo();

            FeatureInfoNative feature;
            // A failed feature query stores null, which marks the whole result as a miss for
            // AcquireLicense.
            result.SetFeatureRecord(GetFeatureInformation(out feature) ? new FeatureInfoResult(feature) : null);

            if (!isNoNet)
            {
                ServerInfo serverInfo;
                // Server info is read even when the feature query failed, before the early return.
                result.SetServerRecord(GetServerInfo(out serverInfo) ? serverInfo : null);

                // Each missing part becomes zero, so no server info gives "0.0.0".
                result.SetVersion(string.Format("{0}.{1}.{2}", serverInfo?.gtc() ?? 0, serverInfo?.gte() ?? 0, serverInfo?.gtf() ?? 0));
            }

            if (result.GetFeatureRecord() == null)
            {
                return result;
            }

            result.SetIsNetwork(feature.grq == NetworkMode);
            result.SetIsStandalone(feature.grq == StandaloneMode);
            result.SetTrialDays(feature.gpd);
            result.SetDescription(GetLicenseInformation(feature));
            result.SetLicenseKey(GetLockCode(feature));
            result.SetOwner(FeatureVersionAsString(feature));
            result.LicenseType = GetLicenseType(feature);
            result.LockingCode = GetLockingCode();
            // Set from gpf first; for trial features it is replaced below by now plus the
            // remaining trial time.
            result.SetExpiresAt(LicenseTime.gic(feature.gpf));

            if (feature.gpc != NodeLockedFeature)
            {
                // Trial duration and expiry share one value, so a remaining time of 3 days expires
                // 3 days after this call.
                var ts = GetRefreshTime(feature);
                result.SetExpiresAt(DateTime.Now + ts);
                result.SetTrialDuration(ts);
            }

            return result;
        }

        /// <summary>
        /// Gets the refresh time.
        /// </summary>
        /// <param name="feature">The feature.</param>
        /// <returns>The timespan time refresh rate.</returns>
        private TimeSpan GetRefreshTime(FeatureInfoNative feature)
        {
            // The trial branch asks the API for remaining time and ignores its return code.
            if (feature.gpc != NodeLockedFeature)
            {
                TimeSpan remainingTime;
                _api.GetTrialUsage(_product, _version, out remainingTime);
                return remainingTime;
            }

            // A gpf equal to NoExpiration gives a negative span of one second.
            if (feature.gpf == NoExpiration)
            {
                return TimeSpan.FromSeconds(-1);
            }

            var rate = LicenseTime.gid(DateTime.UtcNow);
            // Remaining seconds are clamped at zero; gpf 1000 against a current value of 400 gives
            // 600 seconds, and 1000 against 1200 gives zero.
            if (feature.gpf > rate)
            {
                rate = feature.gpf - rate;
            }
            else
            {
                rate = 0;
            }

            return TimeSpan.FromSeconds(rate);
        }

        #endregion Private Methods

        #region Disposing

        /// <summary>
        /// Releases resources.
        /// </summary>
        public void Dispose()
        {
            // Handles with id zero are skipped; the log numbers licenses from one.
            for (var i = 0; i < Licenses().Count; ++i)
            {
                var l = Licenses()[i];

                if (l.GetLicenseId() == 0)
                {
                    continue;
                }

                var code = _api.Release(l.GetLicenseId());
                OnDebug(string.Format("API.Release - Released license {0}, Code:{1}", i + 1, code));
            }

            // Cleanup runs after every release call, whatever codes they returned.
            _api.Cleanup();
        }

        #endregion Disposing
    }
}
