using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// Polygon
	/// </summary>
	[DataContract(Name = "Polygon", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	[KnownType(typeof(Point))]
	[KnownType(typeof(PolygonType))]
	internal sealed class PolygonGeometry
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PolygonGeometry"/> class.
		/// </summary>
		/// <param name="points">The points.</param>
		/// <param name="isOpening">if set to <c>true</c> the area of the polygon
		/// will be subtracted from the total area of the slab.</param>
		/// <param name="polygonType">Type of the polygon.</param>
		public PolygonGeometry(IEnumerable<Point> points, bool isOpening, PolygonType polygonType)
		{
			// The points are copied into a new list, so later changes to the source do not alter
			// the polygon. A null points argument throws from the List constructor, and there is
			// no check on point count or closure.
			Points = new List<Point>(points);
			IsOpening = isOpening;
			PolygonType = polygonType;
		}

		/// <summary>
		/// Gets the points.
		/// </summary>
		/// <value>
		/// The points.
		/// </value>
		[DataMember(Name = "Points", IsRequired = true)]
        public List<Point> Points { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this polygon is an opening from the in input geometry. If
		/// set to <see langword="true"/> the area of this polygon is subtracted from the total area of
		/// the slab in model.
		/// </summary>
		/// <value>
		/// <see langword="true" /> if this instance is opening; otherwise, <see langword="false" />.
		/// </value>
		[DataMember(Name = "IsOpening", IsRequired = true)]
		public bool IsOpening { get; private set; }

		/// <summary>
		/// Gets the type of the polygon.
		/// </summary>
		/// <value>
		/// The type of the polygon.
		/// </value>
		[DataMember(Name = "PolygonType", IsRequired = true)]
		public PolygonType PolygonType { get; private set; }
	}

	/// <summary>
	/// Shape
	/// </summary>
	[DataContract(Name = "Shape", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
    [KnownType(typeof(Point))]
    [KnownType(typeof(PolygonGeometry))]
    internal sealed class Shape
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="Shape"/> class.
        /// </summary>
        /// <param name="polygons">The polygons.</param>
        /// <param name="slabLabel">The slab label.</param>
        /// <param name="slabId">The slab ID.</param>
        /// <param name="slabOrder">The slab order.</param>
        /// <param name="surfaceLoads">The surface loads.</param>
        public Shape(IEnumerable<PolygonGeometry> polygons, string slabLabel, int slabId, int slabOrder, IEnumerable<SurfaceLoadAssignmentPM> surfaceLoads)
        {
            // The polygons are copied the same way, so a null argument throws here. Surface loads,
            // by contrast, accept null and become an empty list.
            Polygons = new List<PolygonGeometry>(polygons);
            SlabLabel = slabLabel;
            SlabId = slabId;
            // SlabOrder is required on read, while SlabId is optional and defaults to 0 when
            // absent.
            SlabOrder = slabOrder;
            SurfaceLoads = new List<SurfaceLoadAssignmentPM>();
            if (surfaceLoads != null)
            {
                SurfaceLoads.AddRange(surfaceLoads);
            }
        }

		/// <summary>
		/// Gets the list of polygons which define the shape in <b>inch-radian</b>.
		/// </summary>
		/// <value>
		/// The polygons.
		/// </value>
		[DataMember(Name = "Polygons", IsRequired = true)]
        public List<PolygonGeometry> Polygons { get; private set; }

		/// <summary>
		/// Gets the slab label.
		/// </summary>
		/// <value>
		/// The slab label.
		/// </value>
		[DataMember(Name = "SlabLabel", IsRequired = true)]
		public string SlabLabel { get; private set; }

		/// <summary>
		/// Gets the slab ID.
		/// </summary>
		/// <value>
		/// The slab ID.
		/// </value>
		[DataMember(Name = "SlabId", IsRequired = false)]
		public int SlabId { get; private set; }

		/// <summary>
		/// Gets the slab order.
		/// When the engine will build the lines in a certian slab shape, it will check if a line is already cataloged due to a previous
		/// slab shape.
		/// This order number specifies the importance of this specific slab shape within the model to avoid possible duplication in slab shapes boundaries.
		/// </summary>
		/// <value>
		/// The slab order.
		/// </value>
		[DataMember(Name = "SlabOrder", IsRequired = true)]
		public int SlabOrder { get; private set; }

		/// <summary>
		/// Gets the surface loads.
		/// </summary>
		/// <value>
		/// The surface loads.
		/// </value>
		[DataMember(Name = "SurfaceLoads", IsRequired = true)]
        public List<SurfaceLoadAssignmentPM> SurfaceLoads { get; private set; }

		/// <summary>
		/// Gets or sets type of the polygon.
		/// </summary>
		/// <value>
		/// The type of the polygon.
		/// </value>
		[DataMember(Name = "PolygonType", IsRequired = false)]
		public PolygonType PolygonType
        {
			// PolygonType is optional on read, and the rectangle and circle members below are
			// optional too. A missing PolygonType deserializes to the enum's default value.
			get;
			set;
        }

		/// <summary>
		/// Gets or sets the bottom left corner point of the rectangular polygons of this shape,
		/// in <b>inch-radian</b>, only to be used if <see cref="PolygonType"/> is 
		/// <see cref="PolygonType.Rectangle"/>.
		/// </summary>
		/// <value>
		/// The rect start point.
		/// </value>
		[DataMember(Name = "RectStartPoint", IsRequired = false)]
		public Point RectStartPoint
        {
			get;
			set;
        }

		/// <summary>
		/// Gets or sets the width of the rectangular polygons of this shape, in <b>in</b>, only to be used
		/// if <see cref="PolygonType"/> is 
		/// <see cref="PolygonType.Rectangle"/>.
		/// </summary>
		/// <value>
		/// The width of the rect.
		/// </value>
		[DataMember(Name = "RectWidth", IsRequired = false)]
		public double? RectWidth
        {
			// RectWidth and RectHeight are nullable so that a shape which is not a rectangle can
			// leave them unset.
			get;
			set;
        }

		/// <summary>
		/// Gets or sets the height of the rectangular polygons of this shape, in <b>in</b>, only to be used
		/// if <see cref="PolygonType"/> is 
		/// <see cref="PolygonType.Rectangle"/>.
		/// </summary>
		/// <value>
		/// The height of the rect.
		/// </value>
		[DataMember(Name = "RectHeight", IsRequired = false)]
		public double? RectHeight
        {
			get;
			set;
        }

		/// <summary>
		/// Gets or sets the center of the circular polygons of this shape,
		/// in <b>inch-radian</b>, only to be used if <see cref="PolygonType"/> is 
		/// <see cref="PolygonType.Circle"/>.
		/// </summary>
		/// <value>
		/// The center.
		/// </value>
		[DataMember(Name = "CircleCenter", IsRequired = false)]
		public Point CircleCenter
        {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the radius of the circular polygons of this shape,
		/// in <b>inch-radian</b>, only to be used if <see cref="PolygonType"/> is 
		/// <see cref="PolygonType.Circle"/>.
		/// </summary>
		/// <value>
		/// The radius.
		/// </value>
		[DataMember(Name = "CircleRadius", IsRequired = false)]
		public double? CircleRadius
        {
			// CircleRadius stays null for shapes that are not circles.
			get;
			set;
        }
    }
}
