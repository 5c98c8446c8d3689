/*
 * Draws the calculator's analytical model into the editor on a layer of its own. Render makes sure
 * the layer exists and clears it. When the mesh option is on, it builds paths for the inner lines
 * and outlines, red frames around elements whose aspect ratio exceeds the solver limit, and a
 * filled mesh from CreateMesh, then adds them all to the layer. CreateMesh is static, so it builds
 * a mesh from a model, input model and settings without a renderer instance. Null elements and
 * elements without shape geometry are skipped both for frames and for the mesh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using MeshUtilities;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model;

namespace MeldaZa.Products.Mats.Rendering
{
	internal sealed class AnalyticalModelRenderer : BaseRenderer, IAnalyticalModelRenderer
	{
		private readonly IAnalyticalModelCalculator analyticalModelCalculator;

		public AnalyticalModelRenderer(IProjectContext projectContext, IEditorContext editorContext, IAnalyticalModelCalculator analyticalModelCalculator)
			: base(projectContext, editorContext)
		{
			this.analyticalModelCalculator = analyticalModelCalculator;
		}

		public void Render()
		{
			Initialize();
			// The layer is cleared before the null check, so when no model is available the layer
			// ends up empty and does not keep the previous model's geometry.
			Editor.Entities.RemoveFast((Entity item) => item.LayerName == AnalyticalModelLayer);
			MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing.AnalyticalModel analyticalModel = analyticalModelCalculator.AnalyticalModel;
			if (analyticalModel == null)
			{
				return;
			}
			List<Entity> entities = new List<Entity>();
			// Each entity is lifted along Z and given that same value as VisualOrder: inner lines
			// at MeshLinesZ, outlines at four times MeshOutlineZ, exceeded frames at OpeningsZ and
			// the fill mesh at SolidsBaseZ.
			if (Options.ShowMesh)
			{
				foreach (Polyline innerLine in analyticalModel.InnerLines)
				{
					CustomLinearPath innerLinePath = new CustomLinearPath(innerLine.Points);
					innerLinePath.Translate(0.0, 0.0, RendererConstants.MeshLinesZ);
					innerLinePath.Color = RendererConstants.MeshLineColor;
					innerLinePath.ColorMethod = colorMethodType.byEntity;
					innerLinePath.VisualOrder = RendererConstants.MeshLinesZ;
					entities.Add(innerLinePath);
				}
				foreach (Polyline outline in analyticalModel.Outlines)
				{
					CustomLinearPath outlinePath = new CustomLinearPath(outline.Points);
					outlinePath.Translate(0.0, 0.0, RendererConstants.MeshOutlineZ * 4.0);
					outlinePath.Color = Color.Black;
					outlinePath.ColorMethod = colorMethodType.byEntity;
					outlinePath.VisualOrder = RendererConstants.MeshOutlineZ * 4.0;
					entities.Add(outlinePath);
				}
				Color exceededColor = Color.FromArgb(255, 242, 91, 99);
				foreach (MeshElement element in analyticalModel.Elements)
				{
					// The same tolerance check is used for the pale fill in CreateMesh, so frames
					// and fills mark the same elements.
					if (element != null && element.ShapeGeometry != null && AspectRatioExceeded(element.MaxAspectRatio, Model.SolverParameters.MaxAllowedAspectRatio))
					{
						// The fifth point repeats the top-left joint so the frame closes; each
						// point is cloned before the path is built and translated.
						Point3D[] points = new Point3D[5]
						{
							element.TopLeftJoint.Location3D,
							element.TopRightJoint.Location3D,
							element.BottomRightJoint.Location3D,
							element.BottomLeftJoint.Location3D,
							element.TopLeftJoint.Location3D
						}.Select((Point3D item) => (Point3D)item.Clone()).ToArray();
						CustomLinearPath elementFrame = new CustomLinearPath(points);
						elementFrame.Translate(0.0, 0.0, RendererConstants.OpeningsZ);
						elementFrame.Color = exceededColor;
						elementFrame.LineWeight = 1f;
						elementFrame.LineWeightMethod = colorMethodType.byEntity;
						elementFrame.ColorMethod = colorMethodType.byEntity;
						elementFrame.VisualOrder = RendererConstants.OpeningsZ;
						entities.Add(elementFrame);
					}
				}
				CustomMeshEntity customMeshEntity = CreateMesh(analyticalModel, Model, Settings, markBigAspectRatio: true);
				if (customMeshEntity != null)
				{
					entities.Add(customMeshEntity);
				}
				// Entities are added only in this branch, so with ShowMesh off the layer stays
				// empty.
				AddRange(entities, AnalyticalModelLayer);
			}
			else
			{
				Editor.Entities.RemoveFast((Entity item) => item.LayerName == AnalyticalModelLayer);
			}
		}

		/// <summary>
		/// Builds one mesh with four vertices and two triangles per element. The coordinates come
		/// from the line grid rather than from the joints: the element at column c and row r spans
		/// LinesX[c]..LinesX[c+1] and LinesY[r]..LinesY[r+1]. Neighbouring cells don't share
		/// vertices. Returns null when no element contributed.
		/// </summary>
		internal static CustomMeshEntity CreateMesh(MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing.AnalyticalModel model, MatsModel inputModel, ISettingsManager settings, bool markBigAspectRatio)
		{
			List<Point3D> vertices = new List<Point3D>();
			List<IndexTriangle> triangles = new List<IndexTriangle>();
			LineGrid lines = model.Lines;
			// Reserves four vertices and two triangles per element plus one, so 100 elements
			// reserve 401 and 201.
			vertices.EnsureTotalCapacity(model.NumberOfElements * 4 + 1);
			triangles.EnsureTotalCapacity(model.NumberOfElements * 2 + 1);
			Color slabColor = settings.ObjectsSettings.SlabsColor.Convert();
			Color exceededColor = Color.FromArgb(255, 242, 220, 220);
			foreach (MeshElement element in model.Elements)
			{
				if (element != null && element.ShapeGeometry != null)
				{
					Point3D point3D = new Point3D(lines.LinesX[element.Column], lines.LinesY[element.Row]);
					Point3D point3D2 = new Point3D(lines.LinesX[element.Column], lines.LinesY[element.Row + 1]);
					Point3D point3D3 = new Point3D(lines.LinesX[element.Column + 1], lines.LinesY[element.Row]);
					Point3D point3D4 = new Point3D(lines.LinesX[element.Column + 1], lines.LinesY[element.Row + 1]);
					vertices.Add(point3D);
					vertices.Add(point3D2);
					vertices.Add(point3D3);
					vertices.Add(point3D4);
					// The last four vertices are (x0,y0), (x0,y1), (x1,y0), (x1,y1) at vertexCount-4 to
					// vertexCount-1. The triangles (0,1,2) and (1,3,2) together cover the cell.
					int vertexCount = vertices.Count;
					// With markBigAspectRatio set, elements over the limit get a pale red fill;
					// every other cell uses the slab color from settings.
					Color fillColor = (markBigAspectRatio && AspectRatioExceeded(element.MaxAspectRatio, inputModel.SolverParameters.MaxAllowedAspectRatio)) ? exceededColor : slabColor;
					triangles.Add(new ColorTriangle(vertexCount - 4, vertexCount - 3, vertexCount - 2, fillColor));
					triangles.Add(new ColorTriangle(vertexCount - 3, vertexCount - 1, vertexCount - 2, fillColor));
				}
			}
			// An empty model gives null, and Render adds the mesh only when it is non-null.
			if (vertices.Any() && triangles.Any())
			{
				CustomMeshEntity customMeshEntity = new CustomMeshEntity(vertices, triangles);
				customMeshEntity.ColorMethod = colorMethodType.byEntity;
				customMeshEntity.VisualOrder = RendererConstants.SolidsBaseZ;
				customMeshEntity.EdgeStyle = Mesh.edgeStyleType.FilledOnly;
				customMeshEntity.ShaderType = shaderType.ColorTransparentUnlit;
				customMeshEntity.LineWeight = RendererConstants.LineWeightOne;
				CustomMeshEntity customMeshEntity2 = customMeshEntity;
				customMeshEntity2.Translate(0.0, 0.0, RendererConstants.SolidsBaseZ);
				return customMeshEntity2;
			}
			return null;
		}

		/// <summary>
		/// Returns true only when the current value exceeds the maximum by more than 0.001. With a
		/// maximum of 4, a value of 4.0005 gives false and 4.002 gives true.
		/// </summary>
		private static bool AspectRatioExceeded(double currentValue, double maxValue)
		{
			if (currentValue <= maxValue)
			{
				return false;
			}
			return Math.Abs(currentValue - maxValue) > 0.001;
		}

		/// <summary>
		/// The layer is recreated only when it is missing, so an existing layer keeps its settings.
		/// </summary>
		private void Initialize()
		{
			if (!LayerExists(AnalyticalModelLayer))
			{
				RecreateLayer(AnalyticalModelLayer);
			}
		}
	}
}
