using System.Diagnostics.CodeAnalysis;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection {
	/// <summary>
	/// See <see cref="IEntitiesSelector"/>. 
	/// NOTE: For use ONLY by legacy Selection tools.
	/// </summary>
	[SuppressMessage( "Microsoft.Design", "CA1040:AvoidEmptyInterfaces" )]
	public interface IShapesLegacySelector : IEntitiesSelector {
		/// <summary>
		/// Gets or sets a value indicating whether partially selected shapes
		/// are also selected.
		/// </summary>
		bool SelectOnlyExistingShapes { get; set; }
	}
}
