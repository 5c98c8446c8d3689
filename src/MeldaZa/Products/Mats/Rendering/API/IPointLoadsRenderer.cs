/*
 * Draws and clears point loads; it is disposable, so its owner should dispose it.
 */
using System;

namespace MeldaZa.Products.Mats.Rendering.API
{
    interface IPointLoadsRenderer : IDisposable
    {
        void Render();
        void ClearAll();
    }
}
