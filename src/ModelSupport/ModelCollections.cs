/*
 * Groups the slab, shape, grid line and node lists of one model with its mesh settings.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace ModelSupport
{
	public sealed class ModelCollections
	{
		/// <summary>
		/// Lists are created once and the getters return those same instances, so callers change
		/// the contents in place.
		/// </summary>
		private readonly List<SlabDefinition> slabs = new List<SlabDefinition>();
		private readonly List<Shape> shapes = new List<Shape>();
		private readonly List<GridLine> gridLines = new List<GridLine>();
		private readonly List<Node> nodes = new List<Node>();
		private readonly MeshSettings properties = new MeshSettings();
		public List<SlabDefinition> Slabs => slabs;

		public List<Shape> Shapes => shapes;

		public List<GridLine> GridLines => gridLines;

		public List<Node> Nodes => nodes;

		public MeshSettings Properties => properties;
	}
}
