namespace MeldaZa.Products.Mats.Core.Application
{
    /// <summary>
    ///     Exposes static methods for the Commandline application
    /// </summary>
    public static class CommandlineApp
    {
        /// <summary>
        ///     Starts the Commandline execution with the given arguments
        /// </summary>
        public static void Run(string[] args)
        {
            // Public wrapper, and all startup work happens in CommandlineStartupHandler.
            CommandlineStartupHandler.Run(args);
        }
    }
}
