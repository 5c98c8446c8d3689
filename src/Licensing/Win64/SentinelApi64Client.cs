/*
 * Wraps the 64-bit native licensing library lsapiw64.dll behind ILicensingApi. It mirrors the
 * 32-bit client call for call, and the only layout difference is ServerInfoNative64 for server
 * info. Each method forwards to one native entry point, or to a bounded retry loop, and returns
 * its LicensingCode unchanged. Struct results are built as new structs, sized through structSize
 * where needed, filled by reference and converted only on a zero code. Retry loops log every
 * attempt to the injected IFeedback, the one field an instance keeps.
 */
using Licensing.Models;
using Licensing.Results;
using Licensing.Utilities;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MeldaZa.CoreAssets.Licensing.Internals;

namespace Licensing.Win64 {
internal sealed class SentinelApi64Client : ILicensingApi {
#pragma warning disable IDE1006 // Naming Styles
/// <summary>
/// Assigned in the constructor and read only by WriteDebug.
/// </summary>
private readonly IFeedback feedback;

/// <summary>
/// Each import below binds lsapiw64.dll with cdecl, and every string parameter marshals as ANSI,
/// through CharSet.Ansi or AnsiBStr.
/// </summary>
[DllImport("lsapiw64.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLSaddFeatureToFile(
string fileName,
string fid,
string value,
IntPtr setting
);

[DllImport("lsapiw64.dll", CharSet= CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
private static extern LicensingCode VLSsetFileName(
[In][MarshalAs(UnmanagedType.I4)] LicenseFileType licFileType,
[In] string filename,
[In] string fileContents,
[In] UInt32 reserved
);

[DllImport("lsapiw64.dll", CharSet= CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
private static extern LicensingCode VLSgetTrialUsageInfo(
[In] string tid,
string filename,
[In] int setting,
[In]  [Out] ref ao.TrialUsageNative trialUsage
);

[DllImport("lsapiw64.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
[return: MarshalAs(UnmanagedType.I4)]
private static extern LicensingCode LSUpdate(
UInt32 idRelease, 
UInt32 pid, 
IntPtr reserved1, 
IntPtr reserved2,
[In] [Out] 
ref ao.UpdateInfoNative rls
);

[DllImport("lsapiw64.dll", CharSet= CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
[return: MarshalAs(UnmanagedType.I4)]
private static extern LicensingCode VLSinitMachineID(
[In][Out] 
ref ao.LicenseHandle machineId
);

[DllImport("lsapiw64.dll", CharSet=CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
[return: MarshalAs(UnmanagedType.I4)]
private static extern LicensingCode VLSmachineIDtoLockCode       // Gets LockCode from machineId.
(    
[In][Out][MarshalAs(UnmanagedType.Struct)] 
ref ao.LicenseHandle machineId, 
UInt32 pseudoCode, 
out UInt32 lockCode
);

[DllImport("lsapiw64.dll", CharSet= CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
[return: MarshalAs(UnmanagedType.I4)]
private static extern LicensingCode VLSgetMachineIDOld(
[In] UInt32 lockSelector, 
[In][Out] 
ref ao.LicenseHandle machineId,
out int valueOut
);

/// <summary>
/// Takes ServerInfoNative64, the layout this client passes to VLSgetServInfo; GetServerInfo wraps
/// it in the shared ServerInfo type.
/// </summary>
[DllImport("lsapiw64.dll", CharSet= CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
[return: MarshalAs(UnmanagedType.I4)]
private static extern LicensingCode VLSgetServInfo(
string filename, 
ref ServerInfoNative64 servInfo, 
IntPtr param3, 
IntPtr param4
);

[DllImport("lsapiw64.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLSinitialize();

[DllImport("lsapiw64.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLSerrorHandle([MarshalAs(UnmanagedType.I4)]int setting);

[DllImport("lsapiw64.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLScleanup();

[DllImport("lsapiw64.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode LSRelease(UInt32 idRelease, UInt32 pid, IntPtr reserved1);

[DllImport("lsapiw64.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLSsetContactServer([MarshalAs(UnmanagedType.AnsiBStr)]string string1);

[DllImport("lsapiw64.dll", CharSet =CharSet.Ansi , CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLSgetFeatureInfo(
[In][MarshalAs(UnmanagedType.AnsiBStr)]string featureId, 
[In][MarshalAs(UnmanagedType.AnsiBStr)]string path, 
[In]int setting , 
[In][MarshalAs(UnmanagedType.AnsiBStr)]string comment , 
[In][Out]ref ao.FeatureInfoNative pFeatureInfo
);

[DllImport("lsapiw64.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode LSRequest(
IntPtr hWnd, 
[In][MarshalAs(UnmanagedType.AnsiBStr)]string szFeatureId,
[In][MarshalAs(UnmanagedType.AnsiBStr)]string szVersion,
[In][MarshalAs(UnmanagedType.AnsiBStr)]string szOption , 
IntPtr lSpecificInfo,
IntPtr dwPlatformInfo,
IntPtr reserved2,
out UInt32 idRelease);

public SentinelApi64Client(IFeedback feedback) {
this.feedback = feedback;
}

public LicensingCode Initialize() {
// Only the VLSinitialize code is returned; the VLSerrorHandle result is discarded.
VLSerrorHandle(0);
return VLSinitialize();
}

public LicensingCode Release(uint licenseId) {
// UInt32.MaxValue fills the pid slot and the reserved pointer is null, as in Update.
return LSRelease(licenseId, UInt32.MaxValue, IntPtr.Zero);
}

public LicensingCode Cleanup() {
return VLScleanup();
}

public LicensingCode SetContactServer(string contactServer) {
return VLSsetContactServer(contactServer);
}

/// <summary>
/// The caller's comment becomes RequestRelease's szVersion argument.
/// </summary>
public LicensingCode RequestSession(string szFeatureId, string comment, out uint grantedServers) {
return RequestRelease(szFeatureId, comment, out grantedServers);
}

public LicensingCode GetServerInfo(string filename, out ServerInfo servInfo) {
ServerInfoNative64 servInfos;servInfos = new ServerInfoNative64();
var retVal = VLSgetServInfo(filename, ref servInfos , IntPtr.Zero, IntPtr.Zero);
// servInfo is built only when the code is zero; any other code yields null.
servInfo = (uint)retVal == 0 ? new ServerInfo(servInfos) : null;
return retVal;
}

public LicensingCode GetFeatureInfo(string szFeatureId, string szVersion, int option, out ao.FeatureInfoNative pFeatureInfo) {
pFeatureInfo = new ao.FeatureInfoNative();
// The marshaled size of the managed struct is written into structSize before the call.
pFeatureInfo.structSize = Marshal.SizeOf(typeof(ao.FeatureInfoNative));
// The comment argument is always empty, and the struct returns through pFeatureInfo regardless of
// the code.
var retVal = VLSgetFeatureInfo(szFeatureId, szVersion, option, "", ref pFeatureInfo);
return retVal;
}

public LicensingCode GetMachineId(uint lockSelector, out ao.LicenseHandle machineId, out int lockSelectorOut) {
machineId = new ao.LicenseHandle();lockSelectorOut = 0;
this.WriteDebug($"-> RmsApi64.GetMachineId - StructSize: {System.Runtime.InteropServices.Marshal.SizeOf(machineId)}");
// Up to five VLSinitMachineID tries: the loop breaks on zero or on any code other than
// VLS_RESOURCE_LOCK_FAILURE, and sleeps after each lock failure. Five lock failures in a row mean
// five calls and five pauses.
var code = LicensingCode.LS_NO_SUCCESS;for (var i = 0; i < 5; i++) {
code = VLSinitMachineID(ref machineId);
this.WriteDebug($"RmsApi64.VLSinitMachineID({i}) - Code:{code}");if (code == 0) break;
if (code != LicensingCode.VLS_RESOURCE_LOCK_FAILURE) break;
ThreadPause.Pause();}
// Runs regardless of the first loop's outcome and keeps filling the same machineId. The returned
// code comes only from this loop, so a first-phase error is not reported.
for (var i = 0; i < 5; i++) {
code = VLSgetMachineIDOld(lockSelector, ref machineId, out lockSelectorOut);
this.WriteDebug($"RmsApi64.VLSgetMachineIDOld({i}) - Code:{code}, LockSelectorOut: {lockSelectorOut}, Disk ID:{machineId.diskId}, Disk Serial: {machineId.hddSerialNumber}");if (code == 0) break;
if (code != LicensingCode.VLS_RESOURCE_LOCK_FAILURE) break;
ThreadPause.Pause();}
// Unlike the 32-bit client, no exit line is logged before returning.
return code;
}

public LicensingCode GetLockCode(ao.LicenseHandle Lid, uint pseudoCode, out uint LockCode) {
// Same bounded retry on VLS_RESOURCE_LOCK_FAILURE; LockCode starts at zero and keeps the last
// value the native call wrote.
LicensingCode code = LicensingCode.LS_NO_SUCCESS;LockCode = 0;for (int i = 0; i < 5; i++) {
code = VLSmachineIDtoLockCode(ref Lid, pseudoCode, out LockCode);
this.WriteDebug($"RmsApi64.MachineIdToLockCode({i}) - Code:{code}, LockCode: {LockCode}");if (code == 0) break;
if (code != LicensingCode.VLS_RESOURCE_LOCK_FAILURE) break;
ThreadPause.Pause();}
return code;
}

public LicensingCode GetTrialUsage(string tid, string filename, out TimeSpan grace) {
// grace defaults to zero and changes only on a zero result.
grace = TimeSpan.Zero;ao.TrialUsageNative trialUsage;trialUsage = new ao.TrialUsageNative();
trialUsage.structSize = Marshal.SizeOf(typeof(ao.TrialUsageNative));
var retVal = VLSgetTrialUsageInfo(tid, filename, 0, ref trialUsage);
// Success turns trialUsage.grace into days, so 30 becomes a 30-day TimeSpan.
if ((uint)retVal == 0)
grace = TimeSpan.FromDays(trialUsage.grace);
return retVal;
}

public LicensingCode Update(uint licenseId) {
// The update struct is created new, passed by reference and discarded; callers get only the code.
ao.UpdateInfoNative update;update = new ao.UpdateInfoNative();
return LSUpdate(licenseId, uint.MaxValue, IntPtr.Zero, IntPtr.Zero, ref update);
}

public LicensingCode SetFileName(LicenseFileType licFileType, string filename) {
// An empty contents string and a zero reserved value go with the given type and name.
return VLSsetFileName(licFileType, filename, "" , 0);
}

public LicensingCode AddFeatureToFile(string filename) {
// Feature id and value are null, and the final pointer is zero.
return VLSaddFeatureToFile(filename, null , null, IntPtr.Zero);
}

private static LicensingCode RequestRelease(string szFeatureId, string szVersion, out uint idRelease) {
// A fixed label fills the first string slot, then the feature id, then szVersion. The three
// pointers are null, and the granted id returns in idRelease.
return LSRequest(IntPtr.Zero, "SentinelLM User", szFeatureId, szVersion, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out idRelease);
}

/// <summary>
/// Each debug line goes to feedback.OnDebug.
/// </summary>
private void WriteDebug(string line) => this.feedback.OnDebug(line);
}}
