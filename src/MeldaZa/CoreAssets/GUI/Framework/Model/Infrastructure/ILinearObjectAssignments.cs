namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    /// <summary>
    /// What the product assigns to a linear object.
    /// </summary>
    public interface ILinearObjectAssignments
    {
        void CopyFrom(ILinearObjectAssignments assignments);
    }
}
