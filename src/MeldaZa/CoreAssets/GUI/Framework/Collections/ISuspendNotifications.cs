namespace MeldaZa.CoreAssets.GUI.Framework.Collections
{
    /// <summary>
    /// An object whose change notifications can be held back and resumed.
    /// </summary>
    public interface ISuspendNotifications
    {
        void SuspendNotifications();

        void ResumeNotifications();
    }
}
