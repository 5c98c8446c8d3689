/*
 * Options view of the circle drawing tool; it adds no members.
 */
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.DrawCircle
{
    public interface IDrawCircleOptionsView : IToolOptionsView
    {
    }
}
