using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    /// <summary>
    /// Represents a slab assignment in the document.
    /// </summary>
    public sealed class Shape
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="Shape"/> assigned to the specified slab
        /// with the specified surface loads.
        /// </summary>
        /// <param name="slabLabel">Label of the slab the shape is assigned to.</param>
        /// <param name="surfaceLoads">Surface loads for the shape.</param>
        /// <remarks>
        /// If <paramref name="surfaceLoads"/> is <c>null</c>, no surface loads are added.
        /// </remarks>
        public Shape(
          string slabLabel, IEnumerable<SurfaceLoadAssignment> surfaceLoads)
          : this()
        {
            // The slab label may be null; nothing here checks that it names an existing slab
            // definition.
            this.SlabLabel = slabLabel;

            // A null surface load sequence leaves the list empty rather than throwing.
            if (surfaceLoads != null)
            {
                this.SurfaceLoads.AddRange(surfaceLoads);
            }
        }


        public Shape(IEnumerable<PolygonGeometry> polygons, string slabLabel, IEnumerable<SurfaceLoadAssignment> surfaceLoads)
          : this(slabLabel, surfaceLoads)
        {
            // Unlike surface loads, polygons must not be null, since AddRange throws on a null
            // sequence.
            this.Polygons.AddRange(polygons);
        }


        /// <summary>
        /// Creates a shape with no slab assignment and no surface loads.
        /// </summary>
        public Shape(IEnumerable<PolygonGeometry> polygons)
          : this(polygons, null, null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Shape"/> class.
        /// </summary>
        public Shape()
        {
            this.SurfaceLoads = new List<SurfaceLoadAssignment>();
            this.Polygons = new List<PolygonGeometry>();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Shape"/> by using deep copy.
        /// </summary>
        /// <param name="other">The <see cref="Shape"/> to copy</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="other"/></exception>
        public Shape(Shape other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // Polygons and surface loads are copied element by element, so editing the copy's
            // collections or polygon points does not affect the source.
            this.Polygons = other.Polygons.Select(a => new PolygonGeometry(a)).ToList();
            this.SlabLabel = other.SlabLabel;
            this.SlabId = other.SlabId;
            this.SlabOrder = other.SlabOrder;
            this.SurfaceLoads = other.SurfaceLoads.Select(a => new SurfaceLoadAssignment(a)).ToList();
            this.PolygonType = other.PolygonType;
            // The rectangle and circle fields are copied as they stand; the copy keeps whichever
            // of them the source had set.
            this.RectStartPoint = other.RectStartPoint;
            this.RectWidth = other.RectWidth;
            this.RectHeight = other.RectHeight;
            this.CircleCenter = other.CircleCenter;
            this.CircleRadius = other.CircleRadius;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the polygons.
        /// </summary>
        /// <value>
        /// The polygons.
        /// </value>
        public List<PolygonGeometry> Polygons { get; }


        /// <summary>
        /// Label for the slab the shape is assigned to.
        /// </summary>
        public string SlabLabel { get; set; }

        /// <summary>
        /// Id for the slab the shape is assigned to.
        /// </summary>
        public int SlabId { get; set; }

        /// <summary>
        /// Order of the slab the shape is assigned to.
        /// </summary>
        public int SlabOrder { get; set; }

        /// <summary>
        /// Surface loads for the shape.
        /// </summary>
        public List<SurfaceLoadAssignment> SurfaceLoads { get; }

        public PolygonType PolygonType { get; set; }

        /// <summary>
        /// Rectangle and circle data are nullable so that a shape can leave the inapplicable set
        /// unset; nothing here ties their presence to PolygonType.
        /// </summary>
        public Point? RectStartPoint { get; set; }

        public double? RectWidth { get; set; }

        public double? RectHeight { get; set; }

        public Point? CircleCenter { get; set; }

        /// <summary>
        /// The radius is not checked for sign or zero.
        /// </summary>
        public double? CircleRadius { get; set; }

        #endregion Properties
    }
}
