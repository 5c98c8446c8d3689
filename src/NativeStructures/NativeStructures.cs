/*
 * Declares two structures laid out to match native memory for licensing data. Fields are
 * sequential with one-byte packing, so no padding sits between them, and field order and sizes fix
 * the binary layout on both sides.
 */
using System.Runtime.InteropServices;

namespace NativeStructures
{
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct LicenseHandle
	{
		public uint Version;
		/// <summary>
		/// ByValTStr with SizeConst reserves a fixed inline buffer whose count includes the
		/// terminating null, so Title keeps at most 63 characters and longer strings are cut.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string Title;
		public uint Revision;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string Description;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string Owner;
		public uint Flags;
		public uint Options;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string Comment;
		public uint EntryCount;
		public uint Offset;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
		public string Code;
		public NativeSettings Settings;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string Label;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1025)]
		public string Payload;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 37)]
		public string Signature;
		public uint Checksum;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct TrialUsageNative
	{
		public int Id;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		public string Key;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		public string Value;
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
		public int Index;
		public int Length;
	}
}
