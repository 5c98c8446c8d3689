namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Facts about the running application.
    /// </summary>
    public interface IApplicationInfoProvider
    {
        string ApplicationName { get; }
    }
}
