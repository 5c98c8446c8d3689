/*
 * Declares the DXF import contracts. A converter lists layers and parses input into a structure
 * model, using settings that hold layer mappings and a side count. A callback receives warnings
 * during loading, and geometry helpers cover segment intersection, shape union, hole removal and
 * text describing polygon errors.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.DataExchange.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using ValidationCodes;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataExchange
{
	internal interface ConverterBase
	{
		List<Layer> GetLayers();
		StructureModel Parse(DxfConverterSettings settings);
	}

	public interface DxfConverterSettings
	{
		List<LayerMapping> LayerMappings
		{
			get;
		}

		int NumberOfSides
		{
			get;
			set;
		}
	}

	public interface DxfLoadCallback
	{
		void LogWarning(string message);
	}

	public interface DxfImportSettings
	{
		Point? Intersection(Point firstStart, Point firstEnd, Point secondStart, Point secondEnd);
		List<Shape> Union(List<Shape> shapes, PolygonGeometry polygon);
		List<Shape> Union(List<Shape> shapes, List<PolygonGeometry> polygons);
		List<Shape> GetPolygonWithoutHoles(List<Shape> shapes, List<PolygonGeometry> polygons);
		string GetPolygonCreatingError(IList<Point3D> points);
	}
}
