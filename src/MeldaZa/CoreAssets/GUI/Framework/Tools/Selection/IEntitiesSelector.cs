using MeldaZa.CoreAssets.Infrastructure.Data;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection {
	/// <summary>
	/// An object responsible for selection of object under mouse cursor and deselection of previously selected objects.
	/// </summary>
	public interface IEntitiesSelector {
		/// <summary>
		/// Selects the given <paramref name="items"/>.
		/// </summary>
		void Select( IEnumerable<object> items );

		/// <summary>
		/// Selects the given <paramref name="item"/>.
		/// </summary>
		void SelectItem( object item );

		/// <summary>
		/// Deselects the given <paramref name="items"/>.
		/// </summary>
		void Deselect( IEnumerable<object> items );

		/// <summary>
		/// Deselects the given <paramref name="item"/>.
		/// </summary>
		void Deselect( object item );

		/// <summary>
		/// Checks whether the given <paramref name="item"/> is supported by <see cref="IEntitiesSelector"/> implementation.
		/// </summary>
		bool IsSupported( object item );
		
		/// <summary>
		/// Does a hit test taking into consideration whether to use a selection rectangle or not and 
		/// methods <paramref name="startPoint"/> and <paramref name="endPoint"/> parameters.
		/// </summary>
		/// <param name="useSelectionRectangle">
		/// If <see langword="false"/> - <paramref name="startPoint"/> and <paramref name="endPoint"/> parameters do not have any meaning
		/// and should be ignored.
		/// </param>
		/// <param name="startPoint">
		/// Start point for the selection rectangle. Is <see langword="null"/> if <paramref name="useSelectionRectangle"/> is <see langword="false"/>.
		/// </param>
		/// <param name="endPoint">
		/// End point for the selection rectangle. Ignored if <paramref name="useSelectionRectangle"/> is <see langword="false"/>.
		/// </param>
		IReadOnlyList<object> PerformHitTest( bool useSelectionRectangle, Point3D? startPoint, Point3D endPoint );

		/// <summary>
		/// Gets all items this <see cref="IEntitiesSelector"/> hit tests against.
		/// </summary>
		[SuppressMessage( "Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate" )]
		IReadOnlyList<object> GetAllItems();

		/// <summary>
		/// Gets or sets a value indicating whether the selector is active and capable of performing object selection.
		/// </summary>
		bool IsActive { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the selector supports snapping when selecting points.
		/// </summary>
		bool SupportsSnapping { get; set; }
	}
}
