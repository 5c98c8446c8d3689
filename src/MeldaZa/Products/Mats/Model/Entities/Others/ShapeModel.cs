using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// Shape geometry together with its slab assignments. Rectangle and circle parameters are kept
    /// next to the polygons, and only the fields that match the construction are filled; the rest
    /// stay null. The debugger view shows something like "ID: S3, SLAB: ..., ORDER: 1".
    /// </summary>
    [DebuggerDisplay("ID: {Assignments.DisplaySlabId}, SLAB: {Assignments.SlabLabel}, ORDER: {Assignments.SlabOrder}")]
    public sealed class ShapeModel : ShapeData
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ShapeModel()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="determineRelationships"></param>
        public ShapeModel(ShapeOrientation determineRelationships)
            : base(determineRelationships)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="polygon">The polygon describing the shape.</param>
        /// <param name="startPoint">The start point (top left corner) of the rectangle.</param>
        /// <param name="width">The width of the rectangle.</param>
        /// <param name="height">The height of the rectangle.</param>
        public ShapeModel(PolygonData polygon, Point startPoint, double width, double height)
            : base(polygon)
        {
            // Only the rectangle fields are set here, so CircleCenter and CircleRadius stay null.
            PolygonType = PolygonType.Rectangle;
            RectStartPoint = startPoint;
            RectWidth = width;
            RectHeight = height;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="polygon">The polygon describing the shape.</param>
        /// <param name="center">The center point of the circle.</param>
        /// <param name="radius">The radius.</param>
        public ShapeModel(PolygonData polygon, Point center, double radius)
            : base(polygon)
        {
            // Only the circle fields are set here, so the rectangle fields stay null.
            PolygonType = PolygonType.Circle;
            CircleCenter = center;
            CircleRadius = radius;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="polygon">The polygon describing the shape.</param>
        public ShapeModel(PolygonData polygon)
            : base(polygon)
        {
            PolygonType = PolygonType.Polygon;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="polygon">The polygon describing the shape.</param>
        /// <param name="type">The type.</param>
        public ShapeModel(PolygonData polygon, PolygonType type)
            : base(polygon)
        {
            // Only the type is set here, so the rectangle and circle fields stay null even when
            // the type is Rectangle or Circle.
            PolygonType = type;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="polygon">The polygon describing the shape.</param>
        /// <param name="determineRelationships">The determineRelationships function.</param>
        public ShapeModel(PolygonData polygon, ShapeOrientation determineRelationships)
            : base(polygon, determineRelationships)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="polygons">The polygons describing a shape.</param>
        public ShapeModel(IEnumerable<PolygonData> polygons)
            : base(polygons)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="polygons">The polygons describing a shape.</param>
        /// <param name="determineRelationships">The determineRelationships function.</param>
        public ShapeModel(IEnumerable<PolygonData> polygons, ShapeOrientation determineRelationships)
            : base(polygons, determineRelationships)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="polygons">The polygons describing a shape.</param>
        /// <param name="determineRelationships">The determineRelationships function.</param>
        /// <param name="startPoint">The start point (top left corner) of the rectangle.</param>
        /// <param name="width">The width of the rectangle.</param>
        /// <param name="height">The height of the rectangle.</param>
        public ShapeModel(IEnumerable<PolygonData> polygons, ShapeOrientation determineRelationships,
            Point startPoint, double width, double height)
            : base(polygons, determineRelationships)
        {
            PolygonType = PolygonType.Rectangle;
            RectStartPoint = startPoint;
            RectWidth = width;
            RectHeight = height;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="polygons">The polygons describing a shape.</param>
        /// <param name="determineRelationships">The determineRelationships function.</param>
        /// <param name="center">The center point of the circle.</param>
        /// <param name="radius">The radius.</param>
        public ShapeModel(IEnumerable<PolygonData> polygons, ShapeOrientation determineRelationships,
            Point center, double radius)
            : base(polygons, determineRelationships)
        {
            PolygonType = PolygonType.Circle;
            CircleCenter = center;
            CircleRadius = radius;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="shape">The shape geometry.</param>
        public ShapeModel(ShapeData shape) : base(shape)
        {

        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="shape">The shape geometry.</param>
        /// <param name="determineRelationships">The determineRelationships function.</param>
        public ShapeModel(ShapeData shape, ShapeOrientation determineRelationships)
            : base(shape, determineRelationships)
        {

        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the assignments.
        /// </summary>
        /// <value>
        /// The assignments.
        /// </value>
        public ShapeAssignmentsModel Assignments { get; } = new ShapeAssignmentsModel();

        /// <summary>
        /// Gets the type of the polygon.
        /// </summary>
        /// <value>
        /// The type of the polygon.
        /// </value>
        public PolygonType PolygonType
        {
            // Set only by the constructors, by Clone and by SetToPolygon. Constructors that take
            // no type leave it at the enum default.
            get;
            private set;
        }

        /// <summary>
        /// Gets the rect start point.
        /// </summary>
        /// <value>
        /// The rect start point.
        /// </value>
        public Point? RectStartPoint
        {
            // Filled only by the rectangle constructors or by Clone. SetToPolygon clears it again.
            get;
            private set;
        }

        /// <summary>
        /// Gets the rect width.
        /// </summary>
        /// <value>
        /// The rect width.
        /// </value>
        public double? RectWidth
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the rect height.
        /// </summary>
        /// <value>
        /// The rect height.
        /// </value>
        public double? RectHeight
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the circle center.
        /// </summary>
        /// <value>
        /// The circle center.
        /// </value>
        public Point? CircleCenter
        {
            // Besides the circle constructors and Clone, UpdateCircleCenter can change it, and
            // null is allowed there.
            get;
            private set;
        }

        /// <summary>
        /// Gets the circle radius.
        /// </summary>
        /// <value>
        /// The circle radius.
        /// </value>
        public double? CircleRadius
        {
            get;
            private set;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public ShapeModel Clone()
        {
            // The private setters can be used in this initializer because it runs inside the
            // class.
            var shape = new ShapeModel
            {
                CircleCenter = CircleCenter,
                CircleRadius = CircleRadius,
                PolygonType = this.PolygonType,
                RectHeight = RectHeight,
                RectStartPoint = RectStartPoint,
                RectWidth = RectWidth
            };
            // Assignments is get-only and created for each instance, so its contents are copied
            // into the clone's own object instead of sharing it.
            shape.Assignments.CopyFrom(Assignments);
            // Polygons are rebuilt from their points and type, so the clone holds new PolygonData
            // instances rather than this shape's ones.
            shape.SetPolygons(Polygons.Select(item => new PolygonData(item.Points3D, item.PolygonType, false)).ToList());
            return shape;
        }

        /// <summary>
        /// Updates the circle center.
        /// </summary>
        /// <param name="circleCenter">The circle center.</param>
        public void UpdateCircleCenter(Point? circleCenter)
        {
            // Only the center changes. PolygonType and the radius stay as they are.
            CircleCenter = circleCenter;
        }

        /// <summary>
        /// Updates the circle radius.
        /// </summary>
        /// <param name="circleRadius">The circle radius.</param>
        public void UpdateCircleRadius(double circleRadius)
        {
            CircleRadius = circleRadius;
        }

        /// <summary>
        /// Set shape type to polygon.
        /// </summary>
        public void SetToPolygon()
        {
            // The rectangle and circle parameters are dropped too, so a Polygon shape keeps no
            // values from its earlier primitive.
            PolygonType = PolygonType.Polygon;
            CircleRadius = RectWidth = RectHeight = null;
            CircleCenter = RectStartPoint = null;
        }
        #endregion
    }
}
