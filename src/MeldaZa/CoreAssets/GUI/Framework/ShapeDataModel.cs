using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// A shape of the model with what the product assigns to it. Before its geometry changes, the
    /// state of the undo manager's owner is recorded, so the change can be undone.
    /// </summary>
    public class ShapeDataModel : ShapeData
    {
        public ShapeDataModel(IUndoManager undoManager, PolygonData polygon, IAssignmentsFactory assignmentsFactory)
            : base(polygon)
        {
            UndoManager = undoManager;
            Assignments = assignmentsFactory?.CreateShapeAssignments(undoManager, this);
        }

        public ShapeDataModel(IUndoManager undoManager, IEnumerable<PolygonData> polygons, IAssignmentsFactory assignmentsFactory)
            : base(polygons)
        {
            UndoManager = undoManager;
            Assignments = assignmentsFactory?.CreateShapeAssignments(undoManager, this);
        }

        public ShapeDataModel(IUndoManager undoManager, ShapeData shape, IAssignmentsFactory assignmentsFactory)
            : base(shape)
        {
            UndoManager = undoManager;
            Assignments = assignmentsFactory?.CreateShapeAssignments(undoManager, this);
        }

        /// <summary>
        /// Raised after the polygons of the shape changed.
        /// </summary>
        public event EventHandler GeometryChanged;

        public IUndoManager UndoManager { get; }

        public IShapeAssignments Assignments { get; private set; }

        /// <summary>
        /// True when the point is a vertex of one of the polygons.
        /// </summary>
        public bool ContainsPoint(Point point) => Polygons.Any(polygon => polygon.Points2D.Any(vertex => PointsConverter.AreEqual(vertex, point)));

        /// <summary>
        /// The vertices of all the polygons, each once.
        /// </summary>
        public IEnumerable<Point> GetNodePositions() => Polygons.SelectMany(polygon => polygon.Points2D).Distinct();

        /// <summary>
        /// The points of the shape the cursor snaps to: its vertices.
        /// </summary>
        public IEnumerable<Point> GetKeyPointsFromGeometry() => GetNodePositions();

        public void CopyGeometryFrom(ShapeData shape) => Reconstruct(Copy(shape));

        public void CopyGeometryTo(ShapeData shape)
        {
            if (shape is ShapeDataModel model)
            {
                model.CopyGeometryFrom(this);
            }
            else
            {
                shape.SetPolygons(Copy(this));
            }
        }

        /// <summary>
        /// Replaces the polygons of the shape.
        /// </summary>
        public void Reconstruct(IList<PolygonData> polygons)
        {
            var owner = UndoManager?.Owner;
            if (owner != null && UndoManager.CanPushMementoActions)
            {
                UndoManager.PushAction(new MementoAction(owner, owner.SaveState()));
            }

            SetPolygons(polygons);
            GeometryChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Replaces one polygon of the shape.
        /// </summary>
        public void SetPolygon(int index, PolygonData polygon, bool recordUndo = true)
        {
            var polygons = Polygons.ToList();
            polygons[index] = polygon;
            if (recordUndo)
            {
                Reconstruct(polygons);
            }
            else
            {
                SetPolygons(polygons);
                GeometryChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void CopyAssignmentsFrom(ShapeDataModel shape)
        {
            if (Assignments != null && shape?.Assignments != null)
            {
                Assignments.CopyFrom(shape.Assignments);
            }
        }

        public void UnsubscribeAllEvents() => GeometryChanged = null;

        private static IList<PolygonData> Copy(ShapeData shape) =>
            shape.Polygons.Select(polygon => new PolygonData(polygon.Points3D, polygon.PolygonType) { IsOpening = polygon.IsOpening }).ToList();
    }
}
