/*
 * Declares a settable flag saying whether undo is enabled for an object.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API {
	public interface IUndoable {
		bool UndoEnabled { get; set; }
	}
}
