using System.Runtime.InteropServices;

namespace NativeStructures
{
	/// <summary>
	/// The settings record inside LicenseHandle. No code reads its fields, and the native licence
	/// library that fills it is absent, so it holds none.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct NativeSettings
	{
	}
}
