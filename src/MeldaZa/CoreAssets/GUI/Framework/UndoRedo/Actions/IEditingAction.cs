/*
 * Declares an undoable editing action with a sequence number, redo, and undo guided by flags.
 */
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions {
	public interface IEditingAction {
		long Sequence { get; }

		void Redo();

		void Undo( UndoManagerFlags flags );
	}
}
