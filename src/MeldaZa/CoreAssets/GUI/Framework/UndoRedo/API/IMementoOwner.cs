/*
 * Declares an object that saves its state as a memento and restores it under undo flags.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API {
	public interface IMementoOwner {
		IMemento SaveState();

		void RestoreState(IMemento memento, UndoManagerFlags flags);
	}
}
