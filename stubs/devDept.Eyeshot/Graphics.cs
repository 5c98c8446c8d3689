// Plain stand-in for devDept.Graphics, Eyeshot's renderer: the render context takes every draw call and paints nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using devDept.Geometry;

namespace devDept.Graphics
{
    [Flags]
    public enum blendStateType
    {
        SolidBlend = 0,
        Transparent = 1,
        Interpolation = 2,
        AlphaBlendBin = 4,
        BlendDisableText = 8,
        BlendBlackAndWhite_InvertedBackColor = 16,
        blendStateNoDepthMask = 32,
        blendFactorSrc_THREE = 64,
        blendFactorDst_SEVEN = 128,
        blendEquation_ZERO = 256,
    }

    [Flags]
    public enum stateType
    {
        none = 0,
        turnDepthTestOn = 1,
        turnDepthMaskOn = 2,
        enableBlending = 4,
        switchLightingOff = 8,
    }

    public enum shaderType { NoLights, Basic, ColorTransparentUnlit, PhongVertexColors }

    /// <summary>The renderer's drawing surface. No graphics device is attached, so each call only records the state it sets.</summary>
    public abstract class RenderContextBase : IDisposable
    {
        /// <summary>
        /// Fixed at false in this stub whatever device is in use, whereas in Eyeshot it reports
        /// whether the context renders through Direct3D.
        /// </summary>
        public bool IsDirect3D => false;

        public Color CurrentColor { get; private set; }

        public float CurrentLineWidth { get; private set; } = 1;

        public float CurrentPointSize { get; private set; } = 1;

        public void ClearColor(Color color) => CurrentColor = color;

        public void SetColorWireframe(Color color, bool transparent = true) => CurrentColor = color;

        public void SetColorMaterial(Color color) => CurrentColor = color;

        public void SetLineSize(float size, bool checkSize = true, bool adjustForRasterization = true) => CurrentLineWidth = size;

        public void SetPointSize(float size, bool checkSize = true, bool adjustForRasterization = true) => CurrentPointSize = size;

        /// <summary>
        /// Blend and depth states are dropped here, while Eyeshot's context applies them to the
        /// graphics device; no member of this stub keeps them.
        /// </summary>
        public void SetState(blendStateType state) { }

        public void SetState(stateType state) { }

        public void PushBlendState() { }

        public void PopBlendState() { }

        public void SetShader(shaderType shader) { }

        public void PushShader() { }

        public void PopShader() { }

        public void EnableXOR(bool enable) { }

        public void EnableLineStipple(bool enable) { }

        public void SetLineStipple(int factor, ushort pattern, object camera) { }

        public void DrawLine(Point3D p1, Point3D p2) { }

        public void DrawLines(IList<Point3D> points) { }

        public void DrawLines(Point3D[] points) { }

        public void DrawLineLoop(IList<Point3D> points) { }

        public void DrawLineStrip(IList<Point3D> points) { }

        public void DrawPoints(IList<Point3D> points) { }

        public void DrawBufferedPoint(Point3D point) { }

        public void DrawTriangles(IList<Point3D> points, Vector3D normal) { }

        public void DrawTriangles(IList<Point3D> points) { }

        public void DrawQuad(RectangleF rect) { }

        public void DrawQuad(Point3D p1, Point3D p2, Point3D p3, Point3D p4) { }

        public virtual void Dispose() { }
    }

    /// <summary>The context the viewport stand-in hands to overlays and entities.</summary>
    public sealed class NullRenderContext : RenderContextBase { }
}
