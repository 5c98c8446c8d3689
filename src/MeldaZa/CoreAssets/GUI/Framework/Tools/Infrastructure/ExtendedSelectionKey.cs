using System;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure {
	/// <summary>
	/// Used as combination of flags.
	/// </summary>
	[Flags]
	public enum ExtendedSelectionKey {
		Disabled = 0,
		LeftShift = 1,
		RightShift = 2,
		LeftControl = 4,
		RightControl = 8,
		/// <summary>
		/// Each member is one bit, so keys combine with OR; 16 is unused.
		/// </summary>
		LeftAlt = 32,
		RightAlt = 64
	}
}
