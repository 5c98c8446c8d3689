namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// Lets work that needs ready editors wait for their background initializations.
    /// </summary>
    public sealed class EyeshotInitializer
    {
        private EyeshotInitializer()
        {
        }

        public static EyeshotInitializer Instance { get; } = new EyeshotInitializer();

        /// <summary>
        /// Blocks until the pending editor initializations have finished; the stand-in viewport starts
        /// none, so it returns at once.
        /// </summary>
        public void WaitForInitializers()
        {
        }
    }
}
