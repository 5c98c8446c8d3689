/*
 * Diagonal grid line insertion tool; it is disposable and has no other members.
 */
using System;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Grid.InsertDiagonalGridLine
{
    public interface IInsertDiagonalGridLineTool : IDisposable
    {
    }
}
