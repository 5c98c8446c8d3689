/*
 * Rebuilds the node layer from scratch as circular point clouds. Selected nodes are drawn first
 * with the selection color and size and are then taken out of the list, so the remaining nodes get
 * the normal color. Each group becomes a border cloud at full size, an optional white cloud when
 * the fill is translucent, and a fill cloud two units smaller at an upper Z, all added to the
 * layer in a single batch.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using PointCloud = MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities.CustomPointCloud;
using NodeModel = MeldaZa.Products.Mats.Model.Entities.Others.NodeModel;

namespace MeldaZa.Products.Mats.Rendering
{
	sealed class NodesRenderer : BaseRenderer, INodesRenderer
	{
		public NodesRenderer(IProjectContext projectContext, IEditorContext editorContext)
			: base(projectContext, editorContext)
		{

		}

		public void ClearAll()
		{
			Initialize();
			// Every entity on the nodes layer is removed, so each Render is a full rebuild rather
			// than an update.
			Editor.Entities.RemoveFast(entity => entity.LayerName == NodesLayer);
		}

		public void Render()
		{
			ClearAll();

			// The method returns after clearing, so hidden nodes or a deformed contour leave the
			// layer empty.
			if (!Options.ShowNodes || IsDeformedContourShown)
			{
				return;
			}

			var entities = new List<PointCloud>();
			var nodes = ProjectContext.Model.Nodes.ToList();
			if (EditorContext.Selection.Nodes.SelectedObjects.Any())
			{
				Render(EditorContext.Selection.Nodes.SelectedObjects.ToList(), 
					Settings.SelectionColor, 
					RendererConstants.NodesSelectionColor, 
					Settings.SelectedNodeSize, 
					entities);

				// The selected nodes are removed from the local copy, so they are not drawn again
				// in the normal color.
				nodes.RemoveFast(EditorContext.Selection.Nodes.SelectedObjects.ToList());
			}

			Render(
				nodes, 
				Settings.ObjectsSettings.NodesColor.Convert(), 
				RendererConstants.NodesBorderColor, 
				Settings.NodeSize, 
				entities);

			AddRange(entities, NodesLayer);
		}

		/// <summary>
		/// Worked example: for size 8 the border cloud is 8 and the fill is 6, leaving a rim of the
		/// border color around each fill circle.
		/// </summary>
		private void Render(List<NodeModel> nodes, Color color, Color borderColor, float size, List<PointCloud> sink)
		{
			if (!nodes.Any())
			{
				return;
			}

			var vertices = nodes
				.Select(item => new Point3D(item.Location.X, item.Location.Y, RendererConstants.NodesZ))
				.ToArray();
			var pointCloud = new PointCloud(vertices.Length, size, PointCloud.natureType.CircleWithoutIllumination);
			pointCloud.VisualOrder = RendererConstants.NodesZ;
			pointCloud.Color = borderColor;
			pointCloud.ColorMethod = colorMethodType.byEntity;
			pointCloud.Vertices = vertices;

			sink.Add(pointCloud);

			// A fill color with alpha below 255 gets a white cloud of the same reduced size
			// beneath it, at the lower foreground Z, as a backing for the translucent fill.
			if (color.A != 255)
			{
				vertices = nodes
				.Select(item => new Point3D(item.Location.X, item.Location.Y, RendererConstants.NodesZForegroundLower))
				.ToArray();

				pointCloud = new PointCloud(vertices.Length, size - 2, PointCloud.natureType.CircleWithoutIllumination);
				pointCloud.VisualOrder = RendererConstants.NodesZForegroundLower;
				pointCloud.Color = Color.White;
				pointCloud.ColorMethod = colorMethodType.byEntity;
				pointCloud.Vertices = vertices;

				sink.Add(pointCloud);
			}
			

			vertices = nodes
				.Select(item => new Point3D(item.Location.X, item.Location.Y, RendererConstants.NodesZForegroundUpper))
				.ToArray();


			pointCloud = new PointCloud(vertices.Length, size - 2, PointCloud.natureType.CircleWithoutIllumination)
			{
				VisualOrder = RendererConstants.NodesZForegroundUpper,
				Color = color,
				ColorMethod = colorMethodType.byEntity,
				Vertices = vertices
			};

			sink.Add(pointCloud);
		}

		private void Initialize()
		{
			// The layer is recreated only when it is missing, so an existing layer and its
			// settings are kept.
			if (!LayerExists(NodesLayer))
			{
				RecreateLayer(NodesLayer);
			}
		}
	}
}
