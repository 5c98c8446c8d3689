namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Whether a command runs its work before returning or in the background.
    /// </summary>
    public enum CommandExecutionMode
    {
        Sync,
        Async
    }
}
