/*
 * Extends editing tool data with how many custom nodes are inserted in a row.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.InsertCustomNode {
	public interface IInsertCustomNodeTool : IEditionToolData {
		int NumberOfNodesToInsertInARow { get; set; }
	}
}
