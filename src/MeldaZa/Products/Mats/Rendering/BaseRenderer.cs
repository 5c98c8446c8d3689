/*
 * Base for renderers that place entities into the MatsEditor viewport. It names the layers the
 * renderers share and requires both a project context and an editor context. It offers helpers
 * that add entities without duplicates, rebuild layers, and reuse materials by name or colour. It
 * also sizes symbols from the model extent and picks Z depths so that solids, openings and piles
 * stack in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Rendering
{
	internal abstract class BaseRenderer
	{
		#region Properties

		/// <summary>
		/// Layer, style and pattern names are plain strings used as keys into Editor.Layers and
		/// related collections, so renderers that share a name share the layer.
		/// </summary>
		public static string GridLayer => "GridLayer";
		public static string GridLabelAndDimensionStyle => "GridLabelAndDimensionStyle";
		public static string DimensionsLayer => "DimensionsLayer";
		public static string GridLabelsLayer => "GridLabelsLayer";
		public static string GridLinePattern => "GridLinePattern";
		public static string ColumnsLayer => "ColumnsLayer";
		public static string ColumnsTextLayer => "ColumnsTextLayer";
		public static string SlabsLayer => "SlabsLayer";
		public static string SlabsTextLayer => "SlabsTextLayer";

		public static string PointLoadsLayer => "PointLoads";
		public static string AreaLoadsLayer => "AreaLoads";
		public static string NodesLayer => "Nodes";
		public static string PilesLayer => "PilesLayer";
		public static string ExtrudeLayer => "ExtrudeLayer";
		public static string RestraintsLayer => "RestraintsLayer";
		public static string AnalyticalModelLayer => "AnalyticalModelLayer";
		public static string DynamicDimensionsLayer => "DynamicDimensionsLayer";
		public static string ContoursLayer => "ContoursLayer";
		public static string TotalDimensionsLayer => "TotalDimensionsLayer";

		protected IProjectContext ProjectContext { get; }
		protected IEditorContext EditorContext { get; }
		protected MatsEditor Editor => (MatsEditor)EditorContext.Editor;
		protected MatsModel Model => ProjectContext.Model;
		protected MatsRenderOptions Options => EditorContext.RenderOptions;
		protected ViewportOptions ViewportOptions => EditorContext.ViewportOptions;
		protected ISettingsManager Settings => EditorContext.Settings;
		protected bool IsExtrudeOrMeshOrContours => Options.Extrude || Options.ShowMesh || Options.ShowContours;
		protected bool IsDeformedContourShown => Options.ShowContours && Options.ContoursShowDeformed;

		#endregion

		protected BaseRenderer(IProjectContext projectContext, IEditorContext editorContext)
		{
			// Both contexts are required; a null one throws ArgumentNullException at construction
			// instead of failing later inside a property.
			ProjectContext = projectContext ?? throw new ArgumentNullException(nameof(projectContext));
			EditorContext = editorContext ?? throw new ArgumentNullException(nameof(editorContext));
		}

		/// <summary>
		/// Copies the input into a hash set and strips every entity already in Editor.Entities, so
		/// re-rendering does not add the same entity twice. Null or empty input does nothing. The
		/// work grows with the editor's total entity count.
		/// </summary>
		public void AddRange<TEntity>(ISet<TEntity> entities, string layer) where TEntity : Entity
		{
			if (entities != null && entities.Any())
			{
				var addElements = entities.OfType<Entity>().ToHashSet();

				// Nur neue Entities sollen hinzugefügt werden.
				foreach (var entity in Editor.Entities)
					addElements.Remove(entity);

				Editor.Entities.AddRange(addElements, layer);
			}
		}

		public void ReAddRange<TEntity>(IList<TEntity> entities, string layer) where TEntity : Entity
		{
			// The entities are removed even when the layer does not exist, so a missing layer
			// leaves them out of the editor entirely.
			Editor.Entities.RemoveFast(entities);
			if (entities.Any() && LayerExists(layer))
				Editor.Entities.AddRange(entities, layer);
		}

		/// <summary>
		/// Add Range of Entities to Layer (exclude existing entities).
		/// </summary>
		public void AddRange<TEntity>(IList<TEntity> entities, string layer) where TEntity : Entity
		{
			// Same filtering as the ISet overload: only entities not yet in Editor.Entities reach
			// the layer.
			if (entities != null && entities.Any())
			{
				var addElements = entities.OfType<Entity>().ToHashSet();

				// Nur neue Entities sollen hinzugefügt werden.
				foreach (var entity in Editor.Entities)
					addElements.Remove(entity);

				Editor.Entities.AddRange(addElements, layer);
			}
		}

		/// <summary>
		/// Replaces the cache contents with newSelected and reports whether anything was or is
		/// selected. For example, an empty cache with an empty new selection returns false, while
		/// clearing a non-empty cache returns true. A null newSelected just clears the cache.
		/// </summary>
		protected bool Select<T>(List<T> selectionCache, IEnumerable<T> newSelected)
		{
			var selectedItems = newSelected as IList<T> ?? newSelected?.ToList();
			var result = selectionCache.Any();

			selectionCache.Clear();

			if (selectedItems != null)
				selectionCache.AddRange(selectedItems);

			return result || selectionCache.Any();
		}

		public bool LayerExists(string layerName)
		{
			return Editor.Layers.Contains(layerName);
		}

		/// <summary>
		/// Recreate layer from scratch.
		/// </summary>
		protected Layer RecreateLayer(string layerName)
		{
			// Removing before adding means the returned layer starts from defaults; earlier
			// settings of that layer are not kept.
			if (Editor.Layers.Contains(layerName))
				Editor.Layers.Remove(layerName);

			Editor.Layers.Add(layerName);
			return Editor.Layers[layerName];
		}

		protected internal static Color RemoveTransparency(Color color)
		{
			return Color.FromArgb(255, color.R, color.G, color.B);
		}

		/// <summary>
		/// An existing material keeps its instance and only its diffuse colour is changed, so
		/// entities that already reference the name pick up the new colour.
		/// </summary>
		protected Material CreateOrUpdateMaterial(string name, Color color)
		{
			if (!Editor.Materials.Contains(name))
			{
				var material = new Material(name, color);
				Editor.Materials.AddOrReplace(material);
				return material;
			}

			var materialExisting = Editor.Materials[name];

			if (materialExisting.Diffuse != color)
				materialExisting.Diffuse = color;

			return materialExisting;
		}

		/// <summary>
		/// Materials created by GetOrCreateMaterial, keyed by their generated name, so repeat
		/// requests skip the editor lookup.
		/// </summary>
		private readonly Dictionary<string, Material> colorMaterials = new Dictionary<string, Material>();

		/// <summary>
		/// Material factory.
		/// </summary>
		protected string GetOrCreateMaterial(Color color)
		{
			// The name encodes all four channels; for example, opaque red gives
			// ColorMaterial_255_255_0_0. Colours that differ only in alpha therefore get separate
			// materials.
			var name = $"ColorMaterial_{color.A}_{color.R}_{color.G}_{color.B}";

			if (colorMaterials.TryGetValue(name, out _))
				return name;

			// A material with this name already in the editor is reused as it is, without being
			// added to the local cache.
			if (Editor.Materials.TryGetValue(name, out _))
				return name;

			// The same colour is passed for all three colour arguments.
			var material = new Material(name, color, color, color, 1.0f);
			Editor.Materials.AddOrReplace(material);
			colorMaterials[name] = material;

			return name;
		}

		protected BoundingBoxData GetWorkspaceBoundingBox(BoundingBoxData gridBox)
		{
			var model = ProjectContext.Model;
			// Without model objects the grid box is united with itself, so the result is just the
			// grid box.
			var modelBoundingBox = MatsModelHelper.HasAnyObjects(model)
				? model.ModelBoundingBox.GetBoundingBox()
				: gridBox;

			return MeldaZa.Products.Mats.Core.Application.Misc.BoundingBoxHelper.BoundingBoxUnion(gridBox, modelBoundingBox);
		}

		protected double CalculateSymbolSize(BoundingBoxData gridBox, double multiplier = 0.045)
		{
			return CalculateSymbolSize(ProjectContext, gridBox, multiplier);
		}

		#region internal static methods

		/// <summary>
		/// dimension comes from the grid box and model in model units, and value is the same length
		/// in feet. With model units in feet and dimension 100: value is 100, the factor is 1, and
		/// the size is 0.045 × 100^0.75 ≈ 1.42 ft. With metres and dimension 30.48: value is 100
		/// ft, the factor is 0.3048, and the size is ≈ 0.43 m. The size grows more slowly than the
		/// model extent, and a zero dimension keeps the factor at 1.
		/// </summary>
		internal static double CalculateSymbolSize(IProjectContext project, BoundingBoxData gridBox, double multiplier = 0.045)
		{
			var dimension = RenderingHelper.CalculateDimension(gridBox, project.Model);
			var value = ConvertLabelSizeParameters(project, dimension);
			var conversionFactor = dimension != 0 ? dimension / value : 1;
			var symbolSize = multiplier * Math.Pow(value, 0.75) * conversionFactor;
			return symbolSize;
		}

		#endregion

		/// <summary>
		/// Returns the Z depth for a shape. Shapes with known geometry stack by EffectiveOrder.
		/// Without geometry, auto-mesh shapes use their index, openings share GetOpeningDepth, and
		/// any other shape is placed above every solid and at least at OpeningsZ, offset by its own
		/// index.
		/// </summary>
		protected double GetDepth(ShapeModel slab, int slabIndex)
		{
			var geometry = EditorContext.ModelContext.Geometry.Get(slab);
			if (geometry != null)
			{
				if (slab.Assignments.Type == ShapeType.Opening)
				{
					return GetOpeningDepth(slabIndex);
				}
				else
				{
					return (geometry.EffectiveOrder + 1) * RendererConstants.SolidsBaseZ;
				}
			}

			if (slab.Assignments.Type == ShapeType.AutoMesh)
				return RendererConstants.SolidsBaseZ * (slabIndex + 1);

			if (slab.Assignments.Type == ShapeType.Opening)
			{
				return GetOpeningDepth(slabIndex);
			}

			var solidCount = EditorContext.ProjectContext.Model.Shapes.Count(item => item.Assignments.Type == ShapeType.Solid);
			var minSolidDepth = Math.Max(RendererConstants.SolidsBaseZ * (solidCount + 1), RendererConstants.OpeningsZ);
			return minSolidDepth + RendererConstants.SolidsBaseZ * (slabIndex + 1);
		}

		#region private

		/// <summary>
		/// Converts from the model's selected structure dimension unit to feet; the foot unit is
		/// taken from the US customary unit set.
		/// </summary>
		private static double ConvertLabelSizeParameters(IProjectContext project, double currentValue)
		{
			var generalUnitConverter = project.Model.Units.StructureDimensionAttributeSet.UnitSet;
			var newUnit = project.Model.USCustomaryUnits.StructureDimensionAttributeSet.UnitSet.GetUnit(LengthUnit.Foot);
			return generalUnitConverter.Convert(project.Model.Units.StructureDimensionAttributeSet.SelectedUnit, newUnit, currentValue);
		}

		private double GetOpeningDepth(int slabIndex)
		{
			var geometries = EditorContext.ModelContext.Geometry.Geometries;
			// With no geometries the order counts as 1. Otherwise it is one above the highest
			// EffectiveOrder, so openings start above every solid layer.
			var maxEffectiveOrder = geometries.Any() ? geometries.Max(item => item.EffectiveOrder) + 1 : 1;
			var minSolidDepth = Math.Max(RendererConstants.SolidsBaseZ * maxEffectiveOrder, RendererConstants.OpeningsZ);

			// Treats shapes after the solids as openings: slabIndex 5 with 4 solids gives
			// openingIndex 1, one SolidsBaseZ above the base.
			var openingIndex = slabIndex - ProjectContext.Model.Shapes.Count(item => item.Assignments.Type == ShapeType.Solid);
			// Capped just below PilesZ so openings never reach the piles' depth.
			return Math.Min(minSolidDepth + RendererConstants.SolidsBaseZ * openingIndex,
				RendererConstants.PilesZ - 0.0001);
		}

		#endregion
	}
}
