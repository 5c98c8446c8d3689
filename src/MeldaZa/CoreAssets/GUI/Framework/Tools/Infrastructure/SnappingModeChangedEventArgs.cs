using System;
using MeldaZa.CoreAssets.Geometry.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure {
	/// <summary>
	///     Event args for event related to SnappingMode change.
	/// </summary>
	public sealed class SnappingModeChangedEventArgs : EventArgs {
		/// <summary>
		///     Initializes a new instance of the <see cref="SnappingModeChangedEventArgs" /> class.
		/// </summary>
		/// <param name="newSnappingMode">
		///     The new snapping mode.
		/// </param>
		public SnappingModeChangedEventArgs(SnappingModes newSnappingMode) {
			// The setter is private, so handlers cannot change the mode other subscribers see.
			NewSnappingMode = newSnappingMode;
		}

		/// <summary>
		///     Gets new snapping mode.
		/// </summary>
		public SnappingModes NewSnappingMode { get; private set; }
	}
}
