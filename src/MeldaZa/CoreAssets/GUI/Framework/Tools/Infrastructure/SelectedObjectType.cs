/*
 * Lists the kinds of model objects a selection tool can select.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure {
	public enum SelectedObjectType {
		Shapes,

		Nodes,

		LinearObjects,

		GridLines
	}
}
