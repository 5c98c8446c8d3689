/*
 * Bundles the shapes a geometry operation started from with the shapes it produced, as two
 * sequences fixed at construction and only readable afterwards. Each of the three constructors
 * rejects null arguments through ValidationHelper before storing anything.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Entities
{
    public sealed class GeometryOperationResult
    {
        #region Public Properties

        public IEnumerable<ShapeDataModel> SourceShapes { get; private set; }

        public IEnumerable<ShapeDataModel> ResultShapes { get; private set; }

        #endregion Public Properties

        /// <summary>
        /// Keeps both sequences as passed in, so later changes the caller makes to them show
        /// through here.
        /// </summary>
        public GeometryOperationResult(IEnumerable<ShapeDataModel> sourceShapes, IEnumerable<ShapeDataModel> resultShapes)
        {
            ValidationHelper.IsNotNull(sourceShapes, "sourceShapes", Component.GUIFramework, "{044BD708-CFE3-4243-8C0D-D504BDB1ECCD}");
            ValidationHelper.IsNotNull(resultShapes, "resultShapes", Component.GUIFramework, "{8AC11E3B-4FC0-4206-9203-E4C789B1AF97}");

            SourceShapes = sourceShapes;
            ResultShapes = resultShapes;
        }

        public GeometryOperationResult(ShapeDataModel sourceShape, IEnumerable<ShapeDataModel> resultShapes)
        {
            ValidationHelper.IsNotNull(sourceShape, "sourceShape", Component.GUIFramework, "{E83AA9DC-9997-4C39-897D-507ACEC6EF1C}");
            ValidationHelper.IsNotNull(resultShapes, "resultShapes", Component.GUIFramework, "{614A5720-D8E3-4E95-B2E3-B7E79C4A1FF9}");

            // A single source shape is wrapped in a one-element list so SourceShapes has the same
            // form as with the other constructors.
            SourceShapes = new List<ShapeDataModel> { sourceShape };
            ResultShapes = resultShapes;
        }

        public GeometryOperationResult(IEnumerable<ShapeDataModel> resultShapes)
        {
            ValidationHelper.IsNotNull(resultShapes, "resultShape", Component.GUIFramework, "{F38EEEEB-A06E-4F48-8E68-16ADF5021ED0}");

            // With no source, SourceShapes is an empty list rather than null; the results are
            // copied into a new list, so later changes to the caller's sequence are not seen,
            // unlike with the other constructors.
            SourceShapes = new List<ShapeDataModel>();
            ResultShapes = new List<ShapeDataModel>(resultShapes);
        }
    }
}
