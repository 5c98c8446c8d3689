using System;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    /// <summary>
    /// What the product assigns to a shape.
    /// </summary>
    public interface IShapeAssignments : IEquatable<IShapeAssignments>
    {
        void CopyFrom(IShapeAssignments shapeAssignments);
    }
}
