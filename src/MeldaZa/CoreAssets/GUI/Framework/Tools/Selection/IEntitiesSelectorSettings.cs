namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection { 
	/// <summary>
	/// Zero would make any mouse movement start a selection rectangle.
	/// </summary>
	public interface IEntitiesSelectorSettings {
		/// <summary>
		/// Gets or sets a value indicating the threshold of a mouse movement in Model Editor control 
		/// after which the selection will be considered a selection rectangle and not simple object selection.
		/// </summary>
		double SelectionMouseMoveThreshold { get; set; }
	}
}
