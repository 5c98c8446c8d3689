/*
 * Draws the point loads that nodes carry for one load case as Eyeshot block references. A set of
 * reusable blocks, one per symbol kind, is built and sized from the smart grid box and the user's
 * point-load size option. Each node then gets references to those blocks. Moments are added to the
 * scene at once. A vertical force Pz has two forms, a 3D arrow and a flat circle or cross, kept in
 * separate lists. ProcessVisibility shows one form or the other depending on whether the camera is
 * in its default position. It runs after each Render and again on camera-move end, view fit and
 * mouse moves during a camera move.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering.API;

namespace MeldaZa.Products.Mats.Rendering
{
	internal sealed class PointLoadsRenderer : BaseRenderer, IPointLoadsRenderer
	{
		private const float BaseLineThickness = 2f;

		private const double BaseMainLineLength = 14d;

		/// <summary>
		/// Multiplier on the computed symbol size that gives the shaft length in
		/// CalculateSizeParameters.
		/// </summary>
		public static readonly double BaseMainLineLengthFactor = 4.5;

		private const double BaseArrowHeadWidth = 1.5d;

		private const double BaseArrowHeadHeight = 2d;
		private const double BaseSecondArrowStart = 3d;
		/// <summary>
		/// Load components whose magnitude is at or below this are not drawn, e.g. Pz = 0.00005
		/// gives no symbol.
		/// </summary>
		private const double Epsilon = 0.0001d;
		private readonly IGridRenderer gridRenderer;

		/// <summary>
		/// References to the 3D force arrows, shown only when the camera is away from its default
		/// position.
		/// </summary>
		private readonly List<Entity> zEntities = new List<Entity>();
		/// <summary>
		/// References to the flat 2D force marks, shown only in the default camera position.
		/// </summary>
		private readonly List<Entity> forceSymbols = new List<Entity>();

		private Layer pointLoadLayer;
		private bool isMovingCamera;
		/// <summary>
		/// These two flags record which force set is in the scene, so repeated visibility checks
		/// during a camera drag don't re-add entities.
		/// </summary>
		private bool added2D;
		private bool added3D;
		/// <summary>
		/// Size and colour used for the current blocks; CreateBlocks compares against them to skip
		/// rebuilding.
		/// </summary>
		private SizeParameters lastSizeParameter;
		private Color? lastColor;

		public PointLoadsRenderer(IProjectContext projectContext, IEditorContext editorContext, IGridRenderer gridRenderer) : base(projectContext, editorContext)
		{
			this.gridRenderer = gridRenderer;
			editorContext.Editor.CameraMoveBegin += Editor_CameraMoveBegin;
			editorContext.Editor.CameraMoveEnd += Editor_CameraMoveEnd;
			editorContext.Editor.MouseMove += Editor_MouseMove;
			editorContext.Editor.ViewFitted += Editor_ViewFitted;
		}

		/// <summary>
		/// Empties both force lists and recreates the point-load layer, which drops every entity
		/// previously drawn on it.
		/// </summary>
		public void ClearAll()
		{
			zEntities.Clear();
			forceSymbols.Clear();
			Initialize();
		}

		public void Render()
		{
			// Clearing comes before the early returns, so a disabled option or an empty load case
			// leaves no stale symbols behind.
			ClearAll();
			added3D = added2D = false;
			var currentLoadCase = EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter;
			// If the selected load case no longer exists, it falls back to the first defined case,
			// or null when there are none, and writes that back to the options.
			if (ProjectContext.Model.LoadCaseDefinitions.All(item => item.Case != currentLoadCase))
			{
				var lc = ProjectContext.Model.LoadCaseDefinitions.FirstOrDefault()?.Case;
				EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter = lc;
				currentLoadCase = lc;
			}

			if (!Options.ShowNodes || !Options.ShowLoads || !Options.ShowPointLoads || IsExtrudeOrMeshOrContours || string.IsNullOrWhiteSpace(currentLoadCase))
			{
				return;
			}

			List<NodeModel> nodes = ProjectContext.Model.Nodes.Where(item => item.Assignments.GetPointLoad(currentLoadCase) != null).ToList();
			if (!nodes.Any())
			{
				return;
			}

			// Blocks must exist before references to them are placed; CreateBlocks rebuilds them
			// only when size or colour changed.
			CreateBlocks();
			SizeParameters parameters = CalculateSizeParameters();
			pointLoadLayer.Color = Settings.ObjectsSettings.PointLoadsColor.Convert();
			Render(nodes, parameters, Settings.ObjectsSettings.PointLoadsColor.Convert());
			// No invalidate here; the flags were reset above, so exactly one force set gets added
			// now.
			ProcessVisibility(false);
		}

		public void Dispose()
		{
			EditorContext.Editor.CameraMoveBegin -= Editor_CameraMoveBegin;
			EditorContext.Editor.CameraMoveEnd -= Editor_CameraMoveEnd;
			EditorContext.Editor.MouseMove -= Editor_MouseMove;
			EditorContext.Editor.ViewFitted -= Editor_ViewFitted;
		}

		private void Editor_ViewFitted(object sender, EventArgs e)
		{
			ProcessVisibility();
		}

		private void Editor_MouseMove(object sender, MouseEventArgs e)
		{
			// During a drag, mouse moves are the events that track the changing view, so the force
			// set is swapped live.
			if (isMovingCamera)
			{
				ProcessVisibility();
			}
		}

		private void Editor_CameraMoveBegin(object sender, devDept.Eyeshot.Environment.CameraMoveEventArgs e)
		{
			isMovingCamera = true;
		}

		private void Editor_CameraMoveEnd(object sender, devDept.Eyeshot.Environment.CameraMoveEventArgs e)
		{
			isMovingCamera = false;
			ProcessVisibility();
		}

		private enum RenderType
		{
			NegativeMomentX,
			PositiveMomentX,
			NegativeMomentY,
			PositiveMomentY,
			NegativeForce3D,
			NegativeForce2D,
			PositiveForce3D,
			PositiveForce2D
		}

		/// <summary>
		/// Symbol dimensions in model units; the initial values are the Base constants, but
		/// CalculateSizeParameters replaces every one except thickness.
		/// </summary>
		private sealed class SizeParameters
		{
			public double MainLineLength { get; set; } = BaseMainLineLength;
			public double ArrowHeadWidth { get; set; } = BaseArrowHeadWidth;
			public double ArrowHeadHeight { get; set; } = BaseArrowHeadHeight;
			public double SecondArrowStart { get; set; } = BaseSecondArrowStart;
			public float LineThickness { get; set; } = BaseLineThickness;

			public bool AreEqual(SizeParameters other)
			{
				return MainLineLength == other.MainLineLength && ArrowHeadWidth == ArrowHeadWidth && ArrowHeadHeight == other.ArrowHeadHeight && SecondArrowStart == other.SecondArrowStart && LineThickness == other.LineThickness;
			}
		}

		/// <summary>
		/// Flat force mark at RestraintsZ: a circle of radius 0.75 × arrowhead width for a positive
		/// load, or an X of two diagonals spanning ±width for a negative one.
		/// </summary>
		private void CreateForce2DBlock(SizeParameters parameters, bool isForcePositive)
		{
			Block block = new Block(isForcePositive ? "PositiveForce2D" : "NegativeForce2D");
			Point3D position = new Point3D();
			Color symbolColor = Settings.ObjectsSettings.PointLoadsColor.Convert();
			double width = parameters.ArrowHeadWidth;
			position = (Point3D)position.Clone();
			position.Z = RendererConstants.RestraintsZ;
			if (isForcePositive)
			{
				CustomCircleEntity circle = new CustomCircleEntity(position, 0.75 * width)
				{
					VisualOrder = position.Z
				};

				Apply(circle, parameters, symbolColor);
				block.Entities.Add(circle);
			}
			else
			{
				CustomLineEntity line = new CustomLineEntity(new Point3D(position.X - width, position.Y - width, position.Z), new Point3D(position.X + width, position.Y + width, position.Z))
				{
					VisualOrder = position.Z
				};

				Apply(line, parameters, symbolColor);
				block.Entities.Add(line);
				line = new CustomLineEntity(new Point3D(position.X - width, position.Y + width, position.Z), new Point3D(position.X + width, position.Y - width, position.Z))
				{
					VisualOrder = position.Z
				};

				Apply(line, parameters, symbolColor);
				block.Entities.Add(line);
			}

			Editor.Blocks.AddOrReplace(block);
		}

		private void CreateMomentYBlock(SizeParameters parameters, RenderType renderType)
		{
			// The block name is the enum name, which is the same string RenderAssignment uses for
			// its references.
			Block block = new Block(renderType.ToString());
			Color symbolColor = Settings.ObjectsSettings.PointLoadsColor.Convert();
			Point3D position = new Point3D();
			bool isNegative = renderType == RenderType.NegativeMomentY;
			// A negative moment puts the double head at the far end of the shaft; a positive one
			// puts it at the node. The shaft and heads are then turned 180° about the node, and
			// any Text entity is shifted down by the shaft length instead.
			DrawBaseArrow(block.Entities, parameters, position, symbolColor, isNegative, true);
			block.Entities.ForEach(item =>
			{
				if (item is Text)
				{
					item.Translate(0, -parameters.MainLineLength);
					return;
				}

				item.Vertices.RotateZ(position, 180d);
			});

			Editor.Blocks.AddOrReplace(block);
		}

		private void CreateMomentXBlock(SizeParameters sizeParameters, RenderType renderType)
		{
			Block block = new Block(renderType.ToString());
			Color symbolColor = Settings.ObjectsSettings.PointLoadsColor.Convert();
			Point3D position = new Point3D();
			bool isNegative = renderType == RenderType.NegativeMomentX;
			DrawBaseArrow(block.Entities, sizeParameters, position, symbolColor, isNegative, true);
			block.Entities.ForEach(item =>
			{
				// Each entity is first turned -90° about Z so the symbol lies along X. Non-text
				// vertices then get a further 180° turn, and any Text entity is shifted along X by
				// the shaft length instead.
				item.Rotate(Utility.DegToRad(-90), Vector3D.AxisZ, position);
				if (item is Text)
				{
					item.Translate(-sizeParameters.MainLineLength, 0);
					return;
				}

				item.Vertices.RotateZ(position, 180d);
			});

			Editor.Blocks.AddOrReplace(block);
		}

		private void CreateForce3DBlock(SizeParameters sizeParameters, RenderType renderType)
		{
			Block block = new Block(renderType.ToString());
			Color symbolColor = Settings.ObjectsSettings.PointLoadsColor.Convert();
			Point3D position = new Point3D();
			bool isPositive = renderType == RenderType.PositiveForce3D;
			// Single arrowhead: at the far end for a positive force, at the node for a negative
			// one. The vertices are then rotated about the X axis so the shaft leaves the XY
			// plane; position is the origin, so the surrounding translations do not move it.
			DrawBaseArrow(block.Entities, sizeParameters, position, symbolColor, isPositive, false);
			block.Entities.ForEach(item =>
			{
				item.Vertices.Translate(-position.X, -position.Y);
				item.Vertices.Rotate(Vector3D.AxisX, 90d);
				item.Vertices.Translate(position.X, position.Y);
			});

			Editor.Blocks.AddOrReplace(block);
		}

		private void CreateBlocks()
		{
			SizeParameters parameters = CalculateSizeParameters();
			Color symbolColor = Settings.ObjectsSettings.PointLoadsColor.Convert();
			// Rebuild is skipped only when a previous size exists, it matches the new one, and the
			// colour is unchanged.
			bool isNoChange = lastSizeParameter != null && parameters.AreEqual(lastSizeParameter) && lastColor == symbolColor;
			if (isNoChange)
			{
				return;
			}

			lastColor = symbolColor;
			lastSizeParameter = parameters;
			CreateMomentXBlock(parameters, RenderType.NegativeMomentX);
			CreateMomentXBlock(parameters, RenderType.PositiveMomentX);
			CreateMomentYBlock(parameters, RenderType.NegativeMomentY);
			CreateMomentYBlock(parameters, RenderType.PositiveMomentY);
			CreateForce3DBlock(parameters, RenderType.PositiveForce3D);
			CreateForce3DBlock(parameters, RenderType.NegativeForce3D);
			CreateForce2DBlock(parameters, true);
			CreateForce2DBlock(parameters, false);
		}

		private void ProcessVisibility(bool invalidate = true)
		{
			// Default camera shows the flat marks; any other view shows the 3D arrows. Each branch
			// runs only once until the view switches back.
			if (EditorContext.Editor.IsCameraInDefaultPosition())
			{
				if (!added2D)
				{
					Editor.Entities.RemoveFast(zEntities);
					ReAddRange(forceSymbols, PointLoadsLayer);
					added2D = true;
					added3D = false;
				}
			}
			else if (!added3D)
			{
				Editor.Entities.RemoveFast(forceSymbols);
				ReAddRange(zEntities, PointLoadsLayer);
				added3D = true;
				added2D = false;
			}

			if (invalidate)
			{
				EditorContext.Editor.Invalidate();
			}
		}

		private SizeParameters CalculateSizeParameters()
		{
			// Example: smallestSize 2 and PointLoadSize 50 give scaleFactor 0.5, so the shaft is
			// 4.5, the head width 0.4, the head height 1 and the second head is offset by 0.75.
			double smallestSize = CalculateSymbolSize(gridRenderer.SmartGridBox, 0.045d);
			double scaleFactor = EditorContext.RenderOptions.PointLoadSize / 100d;
			return new SizeParameters
			{
				MainLineLength = smallestSize * scaleFactor * BaseMainLineLengthFactor,
				LineThickness = BaseLineThickness,
				ArrowHeadWidth = smallestSize * scaleFactor * 0.4d,
				ArrowHeadHeight = smallestSize * scaleFactor,
				SecondArrowStart = smallestSize * scaleFactor * 0.75d,
			};
		}

		private void Render(IList<NodeModel> nodes, SizeParameters paramters, Color color)
		{
			// Reads the load case Render() may have just replaced with the fallback.
			string loadCase = EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter;
			HashSet<Entity> toBeAdded = new HashSet<Entity>();
			foreach (NodeModel node in nodes)
			{
				ConcentratedLoadAssignmentModel nodalLoad = node.Assignments.GetPointLoad(loadCase);
				if (nodalLoad != null)
				{
					RenderAssignment(paramters, color, node.Location.Convert(), nodalLoad, toBeAdded);
				}
			}

			// Only moment references reach toBeAdded; the force lists are excluded so those
			// entities are added only through ProcessVisibility.
			toBeAdded.ExceptWith(this.zEntities);
			toBeAdded.ExceptWith(this.forceSymbols);
			AddRange(toBeAdded, PointLoadsLayer);
		}

		private void Initialize()
		{
			pointLoadLayer = RecreateLayer(PointLoadsLayer);
			pointLoadLayer.Color = Settings.ObjectsSettings.PointLoadsColor.Convert();
		}

		/// <summary>
		/// Colour and weight are stored, but both methods are byLayer, so the layer's colour set in
		/// Render and Initialize governs what is drawn.
		/// </summary>
		private void Apply(Entity entity, SizeParameters parameters, Color color)
		{
			entity.Color = color;
			entity.ColorMethod = colorMethodType.byLayer;
			entity.LineWeight = parameters.LineThickness;
			entity.LineWeightMethod = colorMethodType.byLayer;
		}

		private void RenderArrowhead(IList<Entity> entities, SizeParameters parameters, Point3D target, Color color, bool isUp)
		{
			// With isUp the base sits below the tip, so the head points +Y; otherwise it points
			// -Y.
			double height = isUp ? -parameters.ArrowHeadHeight : parameters.ArrowHeadHeight;
			// t1 and t2 run from the two base corners at ±width to the tip. b1 and b2 run from the
			// same corners to a point 30% of the head height back from the tip. For example, tip
			// (0,14) with height 2 and isUp gives corners at y=12 and an inner point at y=13.4.
			CustomLineEntity t1 = new CustomLineEntity(new Point3D(target.X + parameters.ArrowHeadWidth, target.Y + height, target.Z), (Point3D)target.Clone())
			{
				VisualOrder = target.Z
			};

			Apply(t1, parameters, color);
			entities.Add(t1);
			CustomLineEntity t2 = new CustomLineEntity(new Point3D(target.X - parameters.ArrowHeadWidth, target.Y + height, target.Z), (Point3D)target.Clone())
			{
				VisualOrder = target.Z
			};

			Apply(t2, parameters, color);
			entities.Add(t2);
			CustomLineEntity b1 = new CustomLineEntity(new Point3D(target.X + parameters.ArrowHeadWidth, target.Y + height, target.Z), (Point3D)target.Clone() + new Point3D(0, height * 0.3d))
			{
				VisualOrder = target.Z
			};

			Apply(b1, parameters, color);
			entities.Add(b1);
			CustomLineEntity b2 = new CustomLineEntity(new Point3D(target.X - parameters.ArrowHeadWidth, target.Y + height, target.Z), (Point3D)target.Clone() + new Point3D(0, height * 0.3d))
			{
				VisualOrder = target.Z
			};

			Apply(b2, parameters, color);
			entities.Add(b2);
		}

		private void DrawBaseArrow(IList<Entity> entities, SizeParameters parameters, Point3D position, Color color, bool arrowheadAtEnd, bool doubleArrowHead)
		{
			// The shaft runs from the given position along +Y for MainLineLength, at PointLoadsZ.
			CustomLineEntity mainLine = new CustomLineEntity(new Point3D(position.X, position.Y, RendererConstants.PointLoadsZ), new Point3D(position.X, position.Y + parameters.MainLineLength, RendererConstants.PointLoadsZ))
			{
				VisualOrder = RendererConstants.PointLoadsZ
			};
			Apply(mainLine, parameters, color);
			entities.Add(mainLine);
			Point3D arrowHeadTarget = arrowheadAtEnd ? mainLine.EndPoint : mainLine.StartPoint;
			RenderArrowhead(entities, parameters, arrowHeadTarget, color, arrowheadAtEnd);
			if (doubleArrowHead)
			{
				arrowHeadTarget = (Point3D)arrowHeadTarget.Clone();
				// The second head is offset back along the shaft from the first. Example: length
				// 14 and offset 3 with the head at the end put the heads at y=14 and y=11.
				arrowHeadTarget.Y += arrowheadAtEnd ? -parameters.SecondArrowStart : parameters.SecondArrowStart;
				RenderArrowhead(entities, parameters, arrowHeadTarget, color, arrowheadAtEnd);
			}
		}

		private void RenderAssignment(SizeParameters parameters, Color color, Point3D position, ConcentratedLoadAssignmentModel assignment, HashSet<Entity> outEntities)
		{
			List<Entity> t = new List<Entity>();
			// A vertical force adds one reference to each force list rather than to outEntities,
			// so ProcessVisibility decides which of the two is shown.
			if (Math.Abs(assignment.Pz) > Epsilon)
			{
				RenderType type = assignment.Pz < 0 ? RenderType.NegativeForce3D : RenderType.PositiveForce3D;
				var name = type.ToString();
				BlockReference br = new BlockReference(position, name, 0d);
				zEntities.Add(br);
				type = assignment.Pz < 0 ? RenderType.NegativeForce2D : RenderType.PositiveForce2D;
				name = type.ToString();
				br = new BlockReference(position, name, 0d);
				forceSymbols.Add(br);
			}

			// Each moment component above Epsilon adds its own reference, so a node with both Mx
			// and My shows two moment symbols.
			if (Math.Abs(assignment.Mx) > Epsilon)
			{
				RenderType type = assignment.Mx < 0 ? RenderType.NegativeMomentX : RenderType.PositiveMomentX;
				t.Add(new BlockReference(position, type.ToString(), 0d));
			}

			if (Math.Abs(assignment.My) > Epsilon)
			{
				RenderType type = assignment.My < 0 ? RenderType.NegativeMomentY : RenderType.PositiveMomentY;
				t.Add(new BlockReference(position, type.ToString(), 0d));
			}

			outEntities.AddRange(t);
		}
	}
}
