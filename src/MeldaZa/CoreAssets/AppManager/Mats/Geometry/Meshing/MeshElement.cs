/*
 * Holds the data of one mesh cell: its identity, its source shapes and geometry in several forms,
 * bounding box, sizes, grid column and row, center, a small-element flag, four corner joints and
 * corner values for contour drawing. Every property is a plain stored value with no checks or
 * derivation, so the code that builds an element must keep related values such as Width, Height
 * and Area consistent.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Geometry.Data;
using Microsoft.SqlServer.Types;
using devDept.Geometry;

#nullable enable

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing
{
    public sealed class MeshElement
    {
        private int id;
        public int Id { get => id; set => id = value; }

        private MeldaZa.CoreAssets.Geometry.Data.ShapeData shape;
        public ShapeData Shape { get => shape; set => shape = value; }

        private MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities.Shape modelShape;
        /// <summary>
        /// The slab validator treats an element without ModelShape, or without Shape, as having no
        /// shape at that spot.
        /// </summary>
        public Shape? ModelShape { get => modelShape; set => modelShape = value; }

        private NetTopologySuite.Geometries.Geometry elementGeometry;
        internal NetTopologySuite.Geometries.Geometry? ElementGeometry { get => elementGeometry; set => elementGeometry = value; }

        private Microsoft.SqlServer.Types.SqlGeometry sqlGeometry;
        internal SqlGeometry? SqlGeometry { get => sqlGeometry; set => sqlGeometry = value; }

        private ShapeGeometry shapeGeometry;
        public ShapeGeometry ShapeGeometry { get => shapeGeometry; set => shapeGeometry = value; }

        private BoundingBoxDataLight boundingBox;
        public BoundingBoxDataLight BoundingBox { get => boundingBox; set => boundingBox = value; }

        private double width;
        public double Width { get => width; set => width = value; }

        private double maxAspectRatio;
        /// <summary>
        /// Stored as given; nothing in this class computes it from Width and Height.
        /// </summary>
        public double MaxAspectRatio { get => maxAspectRatio; set => maxAspectRatio = value; }

        private double height;
        public double Height { get => height; set => height = value; }

        private double area;
        public double Area { get => area; set => area = value; }

        private int column;
        public int Column { get => column; set => column = value; }

        private Point3D center;
        public Point3D Center { get => center; set => center = value; }

        private int row;
        public int Row { get => row; set => row = value; }

        private bool isSmallElement;
        public bool IsSmallElement { get => isSmallElement; set => isSmallElement = value; }

        private MeshJoint bottomLeftJoint;
        public MeshJoint? BottomLeftJoint { get => bottomLeftJoint; set => bottomLeftJoint = value; }

        private MeshJoint bottomRightJoint;
        public MeshJoint? BottomRightJoint { get => bottomRightJoint; set => bottomRightJoint = value; }

        private MeshJoint topLeftJoint;
        public MeshJoint? TopLeftJoint { get => topLeftJoint; set => topLeftJoint = value; }

        private MeshJoint topRightJoint;
        public MeshJoint? TopRightJoint { get => topRightJoint; set => topRightJoint = value; }

        /// <summary>
        /// Builds a new list on every read, in the order bottom-left, top-left, bottom-right,
        /// top-right, which differs from the declaration order. Unset corners appear as null
        /// entries, and changes to the list do not reach the element.
        /// </summary>
        public List<MeshJoint?> Joints => new List<MeshJoint?> {BottomLeftJoint, TopLeftJoint, BottomRightJoint, TopRightJoint};

        private ContourDrawing.CornerValues nodalValues;
        internal ContourDrawing.CornerValues? NodalValues { get => nodalValues; set => nodalValues = value; }

        private ContourDrawing.CornerValues displacementValues;
        internal ContourDrawing.CornerValues? DisplacementValues { get => displacementValues; set => displacementValues = value; }

        /// <summary>
        /// Internal counterparts of the public corner setters; each simply assigns through the
        /// matching property.
        /// </summary>
        internal void SetBottomLeftJoint(MeshJoint joint) => BottomLeftJoint = joint;
        internal void SetTopLeftJoint(MeshJoint joint) => TopLeftJoint = joint;
        internal void SetBottomRightJoint(MeshJoint joint) => BottomRightJoint = joint;
        internal void SetTopRightJoint(MeshJoint joint) => TopRightJoint = joint;
    }
}
