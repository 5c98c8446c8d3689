using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using System.Collections.Generic;
using System.ComponentModel;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection {
	/// <summary>
	/// Represents common functionality for object selection tools.
	/// </summary>
	public interface ISelectionToolBase : IEditionToolData {
		/// <summary>
		/// Gets all objects (<see cref="ShapeDataModel"/>, 
		/// <see cref="NodeModel"/>, <see cref="LinearObject"/>, <see cref="GridLine"/>)
		/// currently selected in the Model Editor.
		/// NOTE: if <see cref="ClearSelection"/> occurs, the same instance of IEnumerable(object) previously returned will be cleared.
		/// </summary>
		IEnumerable<object> SelectedObjects { get; }

		/// <summary>
		/// Clears the selection.
		/// </summary>
		void ClearSelection();

		/// <summary>
		/// Selects all selectable entities and points.
		/// </summary>
		void SelectAll();

		/// <summary>
		/// Selects the given <paramref name="item"/>, if it is supported by internal logic.
		/// </summary>
		/// <param name="item">
		/// Object to be selection.
		/// </param>
		/// <param name="performSorting">
		/// Determines whether to sort the selection items after the operation is performed.
		/// It has meaning if the operation results in addition of a new selection item.
		/// </param>
		bool SelectObject( object item, bool performSorting );

		/// <summary>
		/// Deselects the given <paramref name="item"/>, if it is supported by internal logic.
		/// </summary>
		/// <param name="item">
		/// Object to be deselected.
		/// </param>
		bool DeselectObject( object item );
	}
}
