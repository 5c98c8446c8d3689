/*
 * Extends editing tool data with a custom-node-on-edge switch and how many nodes are inserted in a
 * row.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.InsertNodeOnEdge {
	public interface IInsertNodeOnEdgeTool : IEditionToolData {
		bool InsertCustomNodesOnShapeEdge { get; set; }

		int NumberOfNodesToInsertInARow { get; set; }
	}
}
