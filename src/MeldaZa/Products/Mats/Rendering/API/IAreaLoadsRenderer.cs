/*
 * Draws and clears area loads, invalidates their materials and is disposable.
 */
using System;

namespace MeldaZa.Products.Mats.Rendering.API
{
    interface IAreaLoadsRenderer : IDisposable
    {
        void Render();
        void ClearAll();
        void InvalidateMaterials();
    }
}
