using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;

using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
	/// <summary>
	/// Extension methods for snapping providers.
	/// </summary>
	public static class SnappingProviderExtensions
	{
		#region Constants

		/// <summary>
		/// Base snap distance, used as is when no model scale is given.
		/// </summary>
		private const double ConstDefaultSnapDistance = 10.0;

		#endregion

		#region Public Methods
        
		/// <summary>
		/// Adjusts distances in snapping provider according to model scale.
		/// </summary>
		/// <param name="snappingProvider">Snapping provider.</param>
		/// <param name="projectContext">Active project context.</param>
		/// <param name="modelScale">Model scale.</param>
		public static void AdjustSnappingParametersToModel(
			this ISnappingProvider snappingProvider,
			IProjectContext projectContext,
			double? modelScale)
		{
			ValidationHelper.IsNotNull(projectContext, "projectContext", Component.GUI, "{135355F1-0DC6-41B9-B244-8755266564CC}");
			ValidationHelper.IsNotNull(snappingProvider, "snappingProvider", Component.GUI, "{3271FF0A-B709-406E-AFBD-DD4CFFA0A823}");

			double localDefaultSnapDistance = ConstDefaultSnapDistance;
			// A null scale falls back to the unscaled default.
			if (!modelScale.HasValue)
			{
				snappingProvider.MaxDistance = localDefaultSnapDistance;
				return;
			}

			// Scales linearly, e.g. scale 0.5 gives 5.0 and scale 2 gives 20.0. A zero or negative
			// scale is not checked and gives a zero or negative distance.
			snappingProvider.MaxDistance = modelScale.Value * localDefaultSnapDistance;
		}
		#endregion
	}
}
