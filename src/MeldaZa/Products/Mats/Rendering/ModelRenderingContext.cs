/*
 * Wraps the geometry rendering context for the model and rejects a null context at construction.
 */
using System;
using MeldaZa.Products.Mats.Rendering.API;

namespace MeldaZa.Products.Mats.Rendering
{
    internal sealed class ModelRenderingContext : IModelRenderingContext
    {
        public ModelRenderingContext(IGeometryRenderingContext geometry)
        {
            Geometry = geometry ?? throw new ArgumentNullException(nameof(geometry));
        }

        public IGeometryRenderingContext Geometry { get; }
    }
}
