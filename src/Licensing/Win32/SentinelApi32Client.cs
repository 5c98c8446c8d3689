/*
 * Wraps the 32-bit native licensing library lsapiw32.dll behind ILicensingApi. Each interface
 * method makes one P/Invoke call, or runs a short retry loop, and returns the native LicensingCode
 * as it is. Methods that read native structs create a new struct, set structSize where it has one,
 * and pass it by reference. They turn it into a managed value only when the code is zero.
 * Machine-ID and lock-code lookups retry on VLS_RESOURCE_LOCK_FAILURE, pausing through ThreadPause
 * between tries. They send every attempt to the IFeedback sink, which is the only instance state.
 */
using Licensing.Models;
using Licensing.Results;
using Licensing.Utilities;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MeldaZa.CoreAssets.Licensing.Internals;

namespace Licensing.Win32 {
internal sealed class SentinelApi32Client : ILicensingApi {
#pragma warning disable IDE1006 // Naming Styles
/// <summary>
/// Set once by the constructor; GetMachineId and GetLockCode write each native attempt to it
/// through WriteDebug.
/// </summary>
private readonly IFeedback feedback;

/// <summary>
/// Every import here loads lsapiw32.dll with the cdecl convention, and every string argument is
/// marshaled as ANSI, through CharSet.Ansi or an AnsiBStr attribute.
/// </summary>
[DllImport("lsapiw32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLSaddFeatureToFile(
string fileName,
string fid,
string value,
IntPtr setting
);

[DllImport("lsapiw32.dll", CharSet= CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
private static extern LicensingCode VLSsetFileName(
[In][MarshalAs(UnmanagedType.I4)] LicenseFileType licFileType,
[In] string filename,
[In] string fileContents,
[In] UInt32 reserved
);

[DllImport("lsapiw32.dll", CharSet= CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
private static extern LicensingCode VLSgetTrialUsageInfo(
[In] string tid,
string filename,
[In] int setting,
[In]  [Out] ref ao.TrialUsageNative trialUsage
);

[DllImport("lsapiw32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
[return: MarshalAs(UnmanagedType.I4)]
private static extern LicensingCode LSUpdate(
UInt32 idRelease, 
UInt32 pid, 
IntPtr reserved1, 
IntPtr reserved2,
[In] [Out] 
ref ao.UpdateInfoNative rls
);

[DllImport("lsapiw32.dll", CharSet= CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
[return: MarshalAs(UnmanagedType.I4)]
private static extern LicensingCode VLSinitMachineID(
[In][Out] 
ref ao.LicenseHandle machineId
);

[DllImport("lsapiw32.dll", CharSet=CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
[return: MarshalAs(UnmanagedType.I4)]
private static extern LicensingCode VLSmachineIDtoLockCode       // Gets LockCode from machineId.
(    
[In][Out][MarshalAs(UnmanagedType.Struct)] 
ref ao.LicenseHandle machineId, 
UInt32 pseudoCode, 
out UInt32 lockCode
);

/// <summary>
/// The extra int written to valueOut is what GetMachineId hands back as lockSelectorOut.
/// </summary>
[DllImport("lsapiw32.dll", CharSet= CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
[return: MarshalAs(UnmanagedType.I4)]
private static extern LicensingCode VLSgetMachineIDOld(
[In] UInt32 lockSelector, 
[In][Out] 
ref ao.LicenseHandle machineId,
out int valueOut
);

/// <summary>
/// Uses the 32-bit ServerInfoNative layout; the 64-bit client binds the same entry point to
/// ServerInfoNative64.
/// </summary>
[DllImport("lsapiw32.dll", CharSet= CharSet.Ansi, CallingConvention = CallingConvention.Cdecl) ]
[return: MarshalAs(UnmanagedType.I4)]
private static extern LicensingCode VLSgetServInfo(
string filename, 
ref ServerInfoNative servInfo, 
IntPtr param3, 
IntPtr param4
);

[DllImport("lsapiw32.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLSinitialize();

[DllImport("lsapiw32.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLSerrorHandle([MarshalAs(UnmanagedType.I4)]int setting);

[DllImport("lsapiw32.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLScleanup();

[DllImport("lsapiw32.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode LSRelease(UInt32 idRelease, UInt32 pid, IntPtr reserved1);

[DllImport("lsapiw32.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLSsetContactServer([MarshalAs(UnmanagedType.AnsiBStr)]string string1);

[DllImport("lsapiw32.dll", CharSet =CharSet.Ansi , CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode VLSgetFeatureInfo(
[In][MarshalAs(UnmanagedType.AnsiBStr)]string featureId, 
[In][MarshalAs(UnmanagedType.AnsiBStr)]string path, 
[In]int setting , 
[In][MarshalAs(UnmanagedType.AnsiBStr)]string comment , 
[In][Out]ref ao.FeatureInfoNative pFeatureInfo
);

[DllImport("lsapiw32.dll", CallingConvention = CallingConvention.Cdecl)]
private static extern LicensingCode LSRequest(
IntPtr hWnd, 
[In][MarshalAs(UnmanagedType.AnsiBStr)]string szFeatureId,
[In][MarshalAs(UnmanagedType.AnsiBStr)]string szVersion,
[In][MarshalAs(UnmanagedType.AnsiBStr)]string szOption , 
IntPtr lSpecificInfo,
IntPtr dwPlatformInfo,
IntPtr reserved2,
out UInt32 idRelease);

public SentinelApi32Client(IFeedback feedback) {
this.feedback = feedback;
}

public LicensingCode Initialize() {
// The VLSerrorHandle result is dropped; only the VLSinitialize code reaches the caller.
VLSerrorHandle(0);
return VLSinitialize();
}

public LicensingCode Release(uint licenseId) {
// The pid slot is always UInt32.MaxValue and the reserved pointer null; Update passes the same pid
// value.
return LSRelease(licenseId, UInt32.MaxValue, IntPtr.Zero);
}

public LicensingCode Cleanup() {
return VLScleanup();
}

public LicensingCode SetContactServer(string contactServer) {
return VLSsetContactServer(contactServer);
}

/// <summary>
/// The comment argument lands in RequestRelease's szVersion parameter, and the granted id comes
/// back through grantedServers.
/// </summary>
public LicensingCode RequestSession(string szFeatureId , string comment,out uint grantedServers) {
return RequestRelease(szFeatureId, comment , out grantedServers);
}

public LicensingCode GetServerInfo(string filename, out ServerInfo servInfo) {
ServerInfoNative servInfos;servInfos = new ServerInfoNative();
var retVal = VLSgetServInfo(filename, ref servInfos , IntPtr.Zero, IntPtr.Zero);
// Zero counts as success: only then is the native struct wrapped in a ServerInfo, and any other
// code leaves servInfo null, so callers must check the code before using it.
servInfo = (uint)retVal == 0 ? new ServerInfo(servInfos) : null;
return retVal;
}

public LicensingCode GetFeatureInfo(string szFeatureId, string szVersion, int option, out ao.FeatureInfoNative pFeatureInfo) {
pFeatureInfo = new ao.FeatureInfoNative();
// structSize is set to the marshaled size of the managed struct before the call; every other field
// starts at its default.
pFeatureInfo.structSize = Marshal.SizeOf(typeof(ao.FeatureInfoNative));
// The comment is always an empty string, and pFeatureInfo is handed back whatever the code, so
// callers should check the code first.
return VLSgetFeatureInfo(szFeatureId, szVersion, option, "", ref pFeatureInfo);
}

public LicensingCode GetMachineId(uint lockSelector, out ao.LicenseHandle machineId, out int lockSelectorOut) {
machineId = new ao.LicenseHandle();lockSelectorOut = 0;
this.WriteDebug($"-> RmsApi32.GetMachineId - StructSize: {System.Runtime.InteropServices.Marshal.SizeOf(machineId)}");
// First phase: up to five VLSinitMachineID calls. The loop stops at once on zero or on any code
// other than VLS_RESOURCE_LOCK_FAILURE, and pauses after each lock failure, the fifth included.
// Example: lock failure, lock failure, then zero gives three calls and two pauses.
var code = LicensingCode.LS_NO_SUCCESS;for (var i = 0; i < 5; i++) {
code = VLSinitMachineID(ref machineId);
this.WriteDebug($"RmsApi32.VLSinitMachineID({i}) - Code:{code}");if (code == 0) break;
if (code != LicensingCode.VLS_RESOURCE_LOCK_FAILURE) break;
ThreadPause.Pause();}
// The second phase runs whatever the first returned and reuses machineId by reference under the
// same retry rule. Its code overwrites the first, so the method reports only the
// VLSgetMachineIDOld result.
for (var i = 0; i < 5; i++) {
code = VLSgetMachineIDOld(lockSelector, ref machineId, out lockSelectorOut);
this.WriteDebug($"RmsApi32.VLSgetMachineIDOld({i}) - Code:{code}, LockSelectorOut: {lockSelectorOut}, Disk ID:{machineId.diskId}, Disk Serial: {machineId.hddSerialNumber}");if (code == 0) break;
if (code != LicensingCode.VLS_RESOURCE_LOCK_FAILURE) break;
ThreadPause.Pause();}
this.WriteDebug("<- RmsApi32.GetMachineId");
return code;
}

public LicensingCode GetLockCode(ao.LicenseHandle Lid, uint pseudoCode, out uint LockCode) {
// Same retry rule as GetMachineId: up to five calls, stopping on zero or on any code but
// VLS_RESOURCE_LOCK_FAILURE; LockCode holds whatever the last call wrote, or zero if none ran.
LicensingCode code = LicensingCode.LS_NO_SUCCESS;LockCode = 0;for (int i = 0; i < 5; i++) {
code = VLSmachineIDtoLockCode(ref Lid, pseudoCode, out LockCode);
this.WriteDebug($"RmsApi64.MachineIdToLockCode({i}) - Code:{code}, LockCode: {LockCode}");if (code == 0) break;
if (code != LicensingCode.VLS_RESOURCE_LOCK_FAILURE) break;
ThreadPause.Pause();}
return code;
}

public LicensingCode GetTrialUsage(string tid, string filename, out TimeSpan grace) {
// grace stays TimeSpan.Zero unless the native call returns zero.
grace = TimeSpan.Zero;ao.TrialUsageNative trialUsage;trialUsage = new ao.TrialUsageNative();
trialUsage.structSize = Marshal.SizeOf(typeof(ao.TrialUsageNative));
var retVal = VLSgetTrialUsageInfo(tid, filename, 0, ref trialUsage);
// On success grace is read as a count of days: a value of 14 gives TimeSpan.FromDays(14), a
// fourteen-day span.
if ((uint)retVal == 0)
grace = TimeSpan.FromDays(trialUsage.grace);
return retVal;
}

public LicensingCode Update(uint licenseId) {
// A new update struct goes in by reference and is dropped afterwards; only the code is returned.
ao.UpdateInfoNative update;update = new ao.UpdateInfoNative();
return LSUpdate(licenseId, uint.MaxValue, IntPtr.Zero, IntPtr.Zero, ref update);
}

public LicensingCode SetFileName(LicenseFileType licFileType, string filename) {
// File contents go as an empty string and the reserved argument as zero, so only the type and the
// name carry data.
return VLSsetFileName(licFileType, filename, "" , 0);
}

public LicensingCode AddFeatureToFile(string filename) {
// Only the file name is given; the feature id and value go as null and the last pointer as zero.
return VLSaddFeatureToFile(filename, null , null, IntPtr.Zero);
}

private static LicensingCode RequestRelease(string szFeatureId, string szVersion, out uint idRelease) {
// LSRequest's three string slots get, in order, a fixed label, the feature id and szVersion, which
// is the comment from RequestSession. Every pointer argument is null, and the granted id comes
// back in idRelease.
return LSRequest(IntPtr.Zero, "SentinelLM User", szFeatureId, szVersion, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out idRelease);
}

/// <summary>
/// Routes every log line to feedback.OnDebug.
/// </summary>
private void WriteDebug(string line) => this.feedback.OnDebug(line);
}}
