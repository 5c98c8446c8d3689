/*
 * Represents one grid cell at column X and row Y with its optional GridElement. It also carries
 * mutable state for walking the grid: two visit flags, the shape it is assigned to, and a polygon
 * point list that starts empty.
 */
using System.Collections.Generic;
using DefinitionMapping;
using Materials.Legacy;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy
{
    internal sealed class Cell
    {
        private readonly int _x;
        private readonly int _y;
        private readonly GridElement _element;
        private readonly List<Point> _polygonPoints;

        private CellShape _belongsToShape;
        /// <summary>
        /// Both flags start false and change only when callers set them.
        /// </summary>
        private bool _visited;
        private bool _markedToVisit;

        public int X => _x;
        public int Y => _y;
        public GridElement Element => _element;
        /// <summary>
        /// A missing element is treated the same as a zero thickness.
        /// </summary>
        public bool IsEmpty => Element == null || Element.Thickness == 0;
        public List<Point> PolygonPoints => _polygonPoints;

        public CellShape BelongsToShape
        {
            get => _belongsToShape;
            set => _belongsToShape = value;
        }

        public bool Visited
        {
            get => _visited;
            set => _visited = value;
        }

        public bool MarkedToVisit
        {
            get => _markedToVisit;
            set => _markedToVisit = value;
        }

        public Cell(int x, int y, GridElement element)
        {
            _x = x;
            _y = y;
            _element = element;
            _polygonPoints = new List<Point>();
        }
    }
}
