/*
 * Draws and clears restraints; it is disposable like the point-load renderer.
 */
using System;

namespace MeldaZa.Products.Mats.Rendering.API
{
    interface IRestraintsRenderer : IDisposable
    {
        void Render();
        void ClearAll();
    }
}
