using System.Diagnostics.CodeAnalysis;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers {
	/// <summary>
	/// Provides constants used from multiple classes in Model Editor tools.
	/// </summary>
	public static class VisualizationConstants {
		#region Constants for visualization

		/// <summary>
		/// As the model workspace is planar, visuals in it should be offset in OZ axis not 
		/// to intersect other visual objects. The greater the offset, the greater is visual overlapping probability.
		/// Also, visuals with greater offset are always shown in front in cases where there is overlapping.
		/// </summary>
		public const double DefaultShapeOffset = 0.01;
		/// <summary>
		/// Edges sit one OffsetStep above fills and nodes one more (0.01, 0.012, 0.014), so nodes
		/// draw on top.
		/// </summary>
		public const double DefaultShapeEdgeOffset = 0.012;
		public const double DefaultShapeNodeOffset = 0.014;

		public const double ShapeAssignmentVisualsZOffset = 0.012;
		/// <summary>
		/// Selection layers keep the same 0.002 spacing, from 0.0171 to 0.0211, above every base
		/// shape visual.
		/// </summary>
		public const double SelectionVisualsZOffset = 0.0171;
		public const double SelectionVisualsEdgeZOffset = 0.0191;
		public const double SelectionVisualsNodeZOffset = 0.0211;

		public const double GridLineAnnotationVisualZOffset = 0.016;
		public const double GridLineAnnotationSelectionVisualZOffset = 0.09;

		public const double LinearObjectsVisualsZOffset = 0.02;
		[SuppressMessage( "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rebars" )]
		public const double CustomRebarsAreaZOffset = 0.022;

		public const double CustomFreeNodesZOffset = 0.024;
		/// <summary>
		/// Equal to CustomFreeNodesZOffset, so both draw at the same depth.
		/// </summary>
		public const double CustomFreeNodesZOffsetPlus = 0.024;
		public const double SelectionPointsVisualsZOffset = 0.027999999999999997;
		public const double AdditionalFiguresZOffset = 0.03;
		/// <summary>
		/// Tool visuals at 0.032 and 0.034 lie above model and selection layers, below snapping
		/// points, grid annotation selection and markers.
		/// </summary>
		public const double ToolVisualsZOffset = 0.032;
		public const double ToolVisualsZOffsetPlus = 0.034;

		public const double AddDefinitionRowEditDelayInSeconds = 0.05;

		public const double OffsetStep = 0.002;

		public const int MaxNumberOfCharactersForPathDisplay = 35;

		public const int CoordinateNumberOfDecimalPlaces = 3;

		public const int DefaultWorkspaceWidthAndHeight = 100;

		public const double DefaultAnnotationRadius = 2.55;

		public const double DefaultOrthogonalFencesSegmentLength = 2.25;

		public const double SnappingPointOffset = 0.035;

		public const double CrossSignMarkerOffset = 0.020999999999999998;

		public const double VisualObjectMarkerOffset = 0.1;

		public const double ArrowMarkerOffset = 0.1;

		public const double BasicMakerOffset = 0.1;
		#endregion
	}
}
