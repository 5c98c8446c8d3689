/*
 * Lists the two drawing modes, Union and Cut, that geometry tools expose.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure {
	public enum ToolDrawingMode {
		Union,

		Cut
	}
}
