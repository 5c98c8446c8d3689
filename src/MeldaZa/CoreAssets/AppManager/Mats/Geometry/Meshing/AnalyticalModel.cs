/*
 * Holds the result of meshing: a flat, row-major array of grid cells indexed as row * Lines.CountX
 * + column, the grid lines they came from, corner joints, two polyline lists and summary size
 * statistics. AnalyticalModelBuilder fills the array, joints and statistics, then calls
 * RebuildElementIndex so GetElementById can find assigned elements. Until that call the id lookup
 * is empty and returns null for every id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing
{
    public sealed class AnalyticalModel
    {
        /// <summary>
        /// Can hold null slots, because the builder never fills the last column and last row of the
        /// index space, so every lookup has to tolerate null.
        /// </summary>
        private readonly MeshElement[] _elements;
        private readonly MeshUtilities.LineGrid _lines;
        /// <summary>
        /// Id lookup built by RebuildElementIndex from assigned elements only.
        /// </summary>
        private readonly Dictionary<int, MeshElement> _elementDictionary = new Dictionary<int, MeshElement>();
        private readonly List<MeshJoint> _joints = new List<MeshJoint>();
        private readonly List<MeshUtilities.Polyline> _innerLines = new List<MeshUtilities.Polyline>();
        private readonly List<MeshUtilities.Polyline> _outlines = new List<MeshUtilities.Polyline>();

        private int _numberOfElements;
        private double? _maxAspectRatio;
        private double? _maxElementSize;
        private double? _minElementSize;

        /// <summary>
        /// Empty model with no elements and an empty grid, so lookups return null.
        /// </summary>
        public AnalyticalModel()
        {
            _elements = new MeshElement[0];
            _lines = new MeshUtilities.LineGrid(0);
        }

        public AnalyticalModel(MeshElement[] elements, MeshUtilities.LineGrid lines)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            if (lines == null)
            {
                throw new ArgumentNullException(nameof(lines));
            }

            _elements = elements;
            _lines = lines;
        }

        /// <summary>
        /// The builder throws AnalyticalModelException as soon as an element id exceeds this cap.
        /// </summary>
        public static int MaxSupportedNumberOfElements => 64500;

        public static int MaxSupportedNumberOfNodes => 65000;

        public MeshElement[] Elements => _elements;

        public MeshUtilities.LineGrid Lines => _lines;

        public List<MeshJoint> Joints => _joints;

        public List<MeshUtilities.Polyline> InnerLines => _innerLines;

        public List<MeshUtilities.Polyline> Outlines => _outlines;

        public int NumberOfElements
        {
            get { return _numberOfElements; }
            set { _numberOfElements = value; }
        }

        public double? MaxAspectRatio
        {
            get { return _maxAspectRatio; }
            set { _maxAspectRatio = value; }
        }

        public double? MaxElementSize
        {
            get { return _maxElementSize; }
            set { _maxElementSize = value; }
        }

        public double? MinElementSize
        {
            get { return _minElementSize; }
            set { _minElementSize = value; }
        }
        /// <summary>
        /// Clears and refills the id lookup from GetOrderedElements. Dictionary.Add throws if two
        /// assigned elements share an Id, so ids must be unique when this runs.
        /// </summary>
        internal void RebuildElementIndex()
        {
            _elementDictionary.Clear();

            foreach (var element in GetOrderedElements())
            {
                _elementDictionary.Add(element.Id, element);
            }
        }

        /// <summary>
        /// Example: with CountX = 4, column 2 and row 1 give index 6. ElementAtOrDefault returns
        /// null for any index outside the array, negative ones included, so positions off the grid
        /// yield null.
        /// </summary>
        public MeshElement GetElementAt(int column, int row)
        {
            return Elements.ElementAtOrDefault(row * Lines.CountX + column);
        }

        public MeshElement GetElementById(int elementId)
        {
            return _elementDictionary.GetValueOrDefault(elementId);
        }

        /// <summary>
        /// Keeps only elements that have both Shape and ModelShape, which the builder sets together
        /// on assignment, and sorts them by ascending Id.
        /// </summary>
        public IEnumerable<MeshElement> GetOrderedElements()
        {
            return Elements.Where(e => e != null && e.Shape != null && e.ModelShape != null).OrderBy(a => a.Id);
        }

        /// <summary>
        /// Scans the joints in order and returns the first whose X and Y both lie within 0.0002 of
        /// the point, or null if none does.
        /// </summary>
        public int? FindJointId(double x, double y)
        {
            return Joints.FirstOrDefault(j => Compare(j.Location.X, x) && Compare(j.Location.Y, y))?.JointId;
        }

        public int? FindJointId(double x, double y, double tolerance)
        {
            return Joints.FirstOrDefault(j => Compare(j.Location.X, x, tolerance) && Compare(j.Location.Y, y, tolerance))?.JointId;
        }

        /// <summary>
        /// A null node gives null rather than throwing.
        /// </summary>
        public int? FindJointIdForNode(Node node)
        {
            return node == null ? null : FindJointId(node.Location.X, node.Location.Y);
        }

        private bool Compare(double x, double y)
        {
            return Math.Abs(x - y) <= 0.0002;
        }

        private bool Compare(double x, double y, double tolerance)
        {
            return Math.Abs(x - y) <= tolerance;
        }
    }
}
