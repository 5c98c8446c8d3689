/*
 * Each call returns a LicensingCode status, and any further result comes back through out
 * parameters. Release and Update take a uint license id, while GetMachineId hands back a
 * LicenseHandle, the type that GetLockCode takes as its first argument.
 */
using System;
using ao;
using Licensing.Models;

namespace MeldaZa.CoreAssets.Licensing.Internals
{
    /// <summary>
    /// The calls into the native licensing client; one implementation for each of the 32-bit
    /// and 64-bit libraries.
    /// </summary>
    internal interface ILicensingApi
    {
        LicensingCode Initialize();

        LicensingCode Release(uint licenseId);

        LicensingCode Cleanup();

        LicensingCode SetContactServer(string contactServer);

        LicensingCode RequestSession(string szFeatureId, string comment, out uint grantedServers);

        LicensingCode GetServerInfo(string filename, out ServerInfo servInfo);

        LicensingCode GetFeatureInfo(string szFeatureId, string szVersion, int option, out FeatureInfoNative pFeatureInfo);

        LicensingCode GetMachineId(uint lockSelector, out LicenseHandle machineId, out int lockSelectorOut);

        LicensingCode GetLockCode(LicenseHandle Lid, uint pseudoCode, out uint LockCode);

        LicensingCode GetTrialUsage(string tid, string filename, out TimeSpan grace);

        LicensingCode Update(uint licenseId);

        LicensingCode SetFileName(LicenseFileType licFileType, string filename);

        LicensingCode AddFeatureToFile(string filename);
    }
}
