/*
 * Combinable undo manager flags; Default equals EnableRedo, so its value is 1.
 */
using System;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API {
	[Flags]
	public enum UndoManagerFlags {
		None = 0,
		EnableRedo = 1,
		ImmediateUndo = 2,
		ExecutingRedoAction = 4,
		Default = EnableRedo
	}
}
