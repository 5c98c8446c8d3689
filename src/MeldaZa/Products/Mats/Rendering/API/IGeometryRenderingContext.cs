/*
 * Maps ShapeModel entries to ShapeGeometry objects, with single and batch update, removal, lookup
 * and invalidation.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Rendering.API
{
    interface IGeometryRenderingContext
    {
        IReadOnlyCollection<ShapeGeometry> Geometries { get; }        
        void Update(ShapeModel shape);        
        void Remove(ShapeModel shape);
        void ClearAll();
        void InvalidateAll();
        /// <summary>
        /// toRemove defaults to null, so a call that passes only updates hands null to the
        /// implementation.
        /// </summary>
        void Update(IEnumerable<ShapeModel> toUpdate, IEnumerable<ShapeModel> toRemove = null);        
        void Remove(IEnumerable<ShapeModel> shapes);
        ShapeGeometry Get(ShapeModel shape);
        void InvalidateEffectiveOrder();
    }
}
