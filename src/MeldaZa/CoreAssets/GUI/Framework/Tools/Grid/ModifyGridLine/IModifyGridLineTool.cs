/*
 * Grid line modification tool; it is disposable and has no other members.
 */
using System;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Grid.ModifyGridLine
{
    public interface IModifyGridLineTool : IDisposable
    {
    }
}
