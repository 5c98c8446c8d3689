/*
 * Declares a point marker that is configured with a model editor control and a drawing results
 * factory, then marks or clears points with a set color and an on/off switch.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Infrastructure.Data;
using System.Windows.Media;

namespace MeldaZa.CoreAssets.GUI.Framework.Services {
	public interface IVisualObjectMarkerService {
		void Configure(IModelEditorControl newModelEditorControl, IDrawingResultsFactory newDrawingResultsFactory);

		/// <summary>
		/// Both values are nullable here; the overload below takes a point alone.
		/// </summary>
		void Mark(Point3D? point3D, double? radius);

		void Mark(Point3D point3D);

		void Clear();

		Color MarkerColor { get; set; }

		bool Enabled { get; set; }
	}

	/// <summary>
	/// Clients expose a single request to mark their current item.
	/// </summary>
	public interface IVisualObjectMarkerServiceClient {
		void MarkCurrentItem();
	}
}
