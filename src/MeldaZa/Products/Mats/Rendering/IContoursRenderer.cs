/*
 * Renders contours into separate 3D and 2D meshes, clears them and is disposable.
 */
using System;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;

namespace MeldaZa.Products.Mats.Rendering
{
    interface IContoursRenderer : IDisposable
    {
        CustomMeshEntity Mesh3D { get; }
        CustomMeshEntity Mesh2D { get; }
        void Render();
        void Clear();
    }
}
