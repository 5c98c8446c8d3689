/*
 * Builds the editor's picture of the structural model by driving one child renderer per kind of
 * object: grid, slabs, contours, columns, piles, restraints, point and area loads, nodes,
 * analytical model, dimensions and extruded view. The constructor creates every child, and all of
 * them share the project and editor contexts. Each public redraw method re-renders a subset of
 * children, calls AddFakeEntityIfEmpty and, in most cases, invalidates the editor. Every redraw,
 * invalidate, zoom and focus method returns at once while the project reports that the model is
 * being changed. The grid's SmartGridBox is computed lazily before the children that were given
 * the grid renderer are drawn.
 */
using devDept.Eyeshot;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Rendering.API;
using System;
using System.Linq;
using System.Windows.Input;
using System.Drawing;
using MeldaZa.Products.Mats.Model;
using BoundingBoxData = MeldaZa.CoreAssets.Geometry.Data.BoundingBoxData;
using EyeshotHelper = MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.EyeshotHelper;

namespace MeldaZa.Products.Mats.Rendering
{
	internal sealed class ModelRenderer : BaseRenderer, IDisposable, IModelRenderer
	{
		/// <summary>
		/// Grid is built first because the point-load, area-load, restraint, dynamic-dimension and
		/// contour renderers each receive it.
		/// </summary>
		public ModelRenderer(
			IProjectContext projectContext, 
			IEditorContext editorContext, 
			IModelRenderingContext modelRenderingContext,
			IAnalyticalModelCalculator analyticalModelCalculator, 
			ISolverResultsService solverResults) 
			: base(projectContext, editorContext)
		{
			Grid = new GridRenderer(ProjectContext, EditorContext);
			ColumnsRenderer = new ColumnsRenderer(ProjectContext, EditorContext);
			NodesRenderer = new NodesRenderer(projectContext, editorContext);
			PointLoadsRenderer = new PointLoadsRenderer(projectContext, editorContext, Grid);
			AreaLoadsRenderer = new AreaLoadsRenderer(projectContext, editorContext, Grid, modelRenderingContext);
			SlabsRenderer = new SlabsRenderer(projectContext, editorContext);
			PilesRenderer = new PilesRenderer(ProjectContext, editorContext);
			ExtrudedModelRenderer = new ExtrudedModelRenderer(ProjectContext, editorContext);
			RestraintsRenderer = new RestraintsRenderer(ProjectContext, editorContext, Grid);
			AnalyticalModelRenderer = new AnalyticalModelRenderer(ProjectContext, EditorContext, analyticalModelCalculator);
			DynamicDimensionsRenderer = new DynamicDimensionsRenderer(ProjectContext, editorContext, Grid);
			ContoursRenderer = new ContoursRenderer(ProjectContext, editorContext, solverResults, Grid);
		}

		public IGridRenderer Grid { get; }
		public IColumnsRenderer ColumnsRenderer { get; }
		public INodesRenderer NodesRenderer { get; }
		public IPointLoadsRenderer PointLoadsRenderer { get; }
		public IAreaLoadsRenderer AreaLoadsRenderer { get; }
		public ISlabsRenderer SlabsRenderer { get; }
		public IPilesRenderer PilesRenderer { get; }
		public IExtrudedModelRenderer ExtrudedModelRenderer { get; }
		public IRestraintsRenderer RestraintsRenderer { get; }
		public IAnalyticalModelRenderer AnalyticalModelRenderer { get; }
		public IDynamicDimensionsRenderer DynamicDimensionsRenderer { get; }
		public IContoursRenderer ContoursRenderer { get; }

		/// <summary>
		/// Zooms to the workspace only when some corner of the model box (or of the grid box, for
		/// an empty model), widened for grid labels and dimensions, falls outside the editor area;
		/// otherwise the camera is left unchanged.
		/// </summary>
		public void FitModelIfNeeded()
		{
			var gridBoundingBox = Grid.SmartGridBox;
			var model = ProjectContext.Model;
			// An empty model has no bounding box of its own, so a copy of the grid box is used
			// instead: the grid renderer's own box must not be widened below.
			var boundingBox = MatsModelHelper.HasAnyObjects(model)
				? model.ModelBoundingBox.GetBoundingBox()
				: gridBoundingBox.Clone();

			TryExtendBoundingBoxByGridLabelsAndDimensions(boundingBox);

			// The corners can be listed in any order, because a single corner outside the allowed
			// area is enough to force a fit.
			var worldPoints = new[] { boundingBox.BottomLeft, boundingBox.TopRight, boundingBox.BottomRight, boundingBox.TopLeft }
				.Select(item => MatsModelHelper.Convert(item, 0))
				.ToList();
			var screenPoints = Editor.WorldToScreen(worldPoints);
			var fitMargin = Editor.Zoom.FitMargin * 2;
			var editorSize = Editor.Size;
			var requiresFit = false;

			foreach (var point in screenPoints)
			{
				// Worked example: with an 800 x 600 editor and a FitMargin of 20, X must lie in
				// 0..760 and Y in 0..560, so a corner at (770, 300) forces a fit; the near edges
				// are checked against 0 with no margin.
				if (point.X < 0 || point.Y < 0 || point.X > editorSize.Width - fitMargin || point.Y > editorSize.Height - fitMargin)
				{
					requiresFit = true;
					break;
				}
			}

			if (!requiresFit)
			{
				return;
			}

			Editor.ZoomToWorkspace();
		}

		public void ZoomFitExt()
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			Editor.ZoomFitExt(false);
		}

		public void ClearSelection()
		{
			EditorContext.Selection.ClearAll();
		}

		public void ClearLabelTextureCache()
		{
			Editor.EmptyTextureCache();
		}

		/// <summary>
		/// Clears the selection unless keepSelection is set, then rebuilds every child layer in a
		/// fixed order and finishes with camera, plane and bounding-box updates, an optional zoom
		/// and a repaint.
		/// </summary>
		public void RedrawAll(bool redrawSilently = false, bool keepSelection = false)
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			if (!keepSelection)
			{
				ClearSelection();
			}

			// The grid box must exist before any child that was handed Grid in the constructor
			// renders.
			EnsureGridParameters();

			EditorContext.ViewportOptions.AlreadyRendered = true;

			RedrawGridImpl();
			RedrawSlabsImpl();
			ContoursRenderer.Render();
			RedrawColumnsImpl();
			RedrawPilesImpl();
			RedrawRestraintsImpl();
			RedrawPointLoadsImpl();
			RedrawNodesImpl();
			RedrawAreaLoadsImpl();
			AnalyticalModelRenderer.Render();
			ExtrudedModelRenderer.Render();

			// A model with no grid lines, shapes or nodes has nothing to frame, so the camera is
			// reset instead.
			if (!ProjectContext.Model.GridLines.Any()
				&& !ProjectContext.Model.Shapes.Any()
				&& !ProjectContext.Model.Nodes.Any())
			{
				Editor.ResetCameraParameters();
			}

			// The selection survived this redraw, so the pile and column selection state is
			// reapplied to the freshly rendered entities.
			if (keepSelection)
			{
				PilesRenderer.InvalidateSelection();
				ColumnsRenderer.InvalidateSelection();
			}

			SlabsRenderer.InvalidateSlabMaterial();

			// This runs after every layer has been filled, so AddFakeEntityIfEmpty sees the final
			// entity set.
			TryAddFakeEntity();

			// Near and far planes and the entity bounding box are refreshed after all entities
			// exist, so the ZoomFitExt below works on the final extent.
			Editor.AdjustNearAndFarPlanes();
			Editor.Entities.UpdateBoundingBox();

			if (!redrawSilently)
			{
				ZoomFitExt();
			}

			Invalidate();
		}

		private void TryAddFakeEntity()
		{
			Editor.AddFakeEntityIfEmpty();
		}

		public void RedrawGrid()
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			RedrawGridImpl();
			TryAddFakeEntity();

			Invalidate();
		}

		/// <summary>
		/// Nodes are re-rendered after the columns.
		/// </summary>
		public void RedrawColumns(bool invalidateSelection)
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			EnsureGridParameters();
			RedrawColumnsImpl();
			RedrawNodesImpl();

			if (invalidateSelection)
			{
				ColumnsRenderer.InvalidateSelection();
			}

			TryAddFakeEntity();

			Invalidate();
		}

		/// <summary>
		/// Nodes are re-rendered after the piles, the same way RedrawColumns does it.
		/// </summary>
		public void RedrawPiles(bool invalidateSelection)
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			EnsureGridParameters();
			RedrawPilesImpl();
			RedrawNodesImpl();

			if (invalidateSelection)
			{
				PilesRenderer.InvalidateSelection();
			}

			TryAddFakeEntity();

			Invalidate();
		}

		public void Invalidate()
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			Editor.Invalidate();
		}

		public void InvalidateLight()
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			Editor.Invalidate();
		}

		public void RedrawNodesAndAssignments()
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			EnsureGridParameters();
			RedrawNodesImpl();
			RedrawPilesImpl();
			RedrawColumnsImpl();
			RedrawPointLoadsImpl();
			RedrawAreaLoadsImpl();
			RedrawRestraintsImpl();
			ExtrudedModelRenderer.Render();
			TryAddFakeEntity();

			Invalidate();
		}

		public void RedrawSlabs()
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			EnsureGridParameters();
			RedrawSlabsImpl();
			SlabsRenderer.InvalidateSlabMaterial();

			TryAddFakeEntity();

			Invalidate();
		}

		public void RedrawExtruded()
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			EnsureGridParameters();
			ExtrudedModelRenderer.Render();

			TryAddFakeEntity();

			Invalidate();
		}

		/// <summary>
		/// Area loads and the extruded view are rebuilt along with the slabs, and the slab material
		/// is refreshed after the slabs are drawn.
		/// </summary>
		public void RedrawSlabsAndDependencies()
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			EnsureGridParameters();
			RedrawSlabsImpl();
			RedrawAreaLoadsImpl();
			ExtrudedModelRenderer.Render();
			SlabsRenderer.InvalidateSlabMaterial();

			TryAddFakeEntity();

			Invalidate();
		}

		/// <summary>
		/// Rebuilds the grid together with the loads and restraints that were given Grid. Unlike
		/// the other redraw methods it ends without calling Invalidate.
		/// </summary>
		public void RedrawGridAndDependencies()
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			EnsureGridParameters();

			RedrawGridImpl();
			RedrawPointLoadsImpl();
			RedrawAreaLoadsImpl();
			RedrawRestraintsImpl();

			TryAddFakeEntity();
		}

		public void Focus()
		{
			if (ShouldReturnWhenModelIsBeingChanged())
			{
				return;
			}

			Editor.SetFocus(null);
		}

		public void Dispose()
		{
			PointLoadsRenderer.Dispose();
			AreaLoadsRenderer.Dispose();
			RestraintsRenderer.Dispose();
			ContoursRenderer.Dispose();
			ExtrudedModelRenderer.Dispose();
		}

		/// <summary>
		/// The box is computed only when it is null; a box that already exists is reused as it is.
		/// </summary>
		private void EnsureGridParameters()
		{
			if (Grid.SmartGridBox == null)
			{
				Grid.CalculateBoundingBox();
			}
		}

		/// <summary>
		/// Widens every side of the box by twice the symbol size plus the larger edge extension.
		/// For example, a symbol size of 0.5 with extensions of 2 and 3 gives 1.0 + 3 = 4.0 on each
		/// side.
		/// </summary>
		private void TryExtendBoundingBoxByGridLabelsAndDimensions(BoundingBoxData boundingBox)
		{
			if (!Options.ShowGridLabels && !Options.ShowGridDimensions)
			{
				return;
			}

			var smartGridBox = Grid.SmartGridBox;
			var symbolSize = CalculateSymbolSize(smartGridBox, 0.045) * 2 +
				Math.Max(Model.ModelInfo.EdgeExtensionVertical, Model.ModelInfo.EdgeExtensionHorizontal);
			boundingBox.ExtendBy(symbolSize, symbolSize, symbolSize, symbolSize);
		}

		/// <summary>
		/// Guard used by every redraw, invalidate, zoom and focus method. RedrawAll also passes
		/// through it again inside ZoomFitExt and Invalidate.
		/// </summary>
		private bool ShouldReturnWhenModelIsBeingChanged()
		{
			return ProjectContext.IsModelBeingChanged();
		}

		private void RedrawPilesImpl()
		{
			PilesRenderer.Render();
		}

		private void RedrawNodesImpl()
		{
			NodesRenderer.Render();
		}

		private void RedrawPointLoadsImpl()
		{
			PointLoadsRenderer.Render();
		}

		private void RedrawAreaLoadsImpl()
		{
			AreaLoadsRenderer.Render();
		}

		private void RedrawGridImpl()
		{
			Grid.Render();
		}

		private void RedrawColumnsImpl()
		{
			ColumnsRenderer.Render();
		}

		private void RedrawSlabsImpl()
		{
			SlabsRenderer.Render();
		}

		private void RedrawRestraintsImpl()
		{
			RestraintsRenderer.Render();
		}
	}
}
