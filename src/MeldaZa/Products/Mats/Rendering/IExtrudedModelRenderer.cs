/*
 * Renders the extruded model; it is disposable and has no clear call.
 */
using System;

namespace MeldaZa.Products.Mats.Rendering
{
    interface IExtrudedModelRenderer : IDisposable
    {
        void Render();
    }
}
