using MeldaZa.CoreAssets.Geometry.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure {
	public interface IToolsConfiguration {
		/// <summary>
		/// Gets a value indicating whether a polygon that is used when cutting shape's intersections is left
		/// or removed automatically after the operation is performed.
		/// </summary>
		bool LeaveCuttingPolygon { get; }

		bool RequireUserConfirmationForRemovalOfShapesWhenRemovingNodes { get; }

		/// <summary>
		/// When true, precise-input initial and relative points snap with the mode below instead of
		/// the default.
		/// </summary>
		bool UseCustomSnappingModeForPreciseInputInitialAndRelativePointsSelection { get; }

		SnappingModes CustomSnappingModeForPreciseInputInitialAndRelativePointsSelection { get; }
	}
}
