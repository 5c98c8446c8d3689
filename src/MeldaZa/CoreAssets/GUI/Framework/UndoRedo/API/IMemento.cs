namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API {
	/// <summary>
	/// A saved state of a memento owner, handed back to it to restore that state.
	/// </summary>
	public interface IMemento {
	}
}
