namespace MeldaZa.CoreAssets.GUI.Framework.Core
{
    /// <summary>
    /// Helper class to determine if the application is running in a development version.
    /// </summary>
    public static class DevelopmentHelper
    {
        /// <summary>
        /// Return whether the application is running on the development machine.
        /// </summary>
        /// <returns>True if running on development machine, otherwise false.</returns>
        /// <remarks>This will ALWAYS return false for release or RC ASSEMBLIES.</remarks>
        public static bool ExecutesOnDevelopmentMachine()
        {
            // Always returns false here, so callers always take the non-developer path.
            return false;
        }


        /// <summary>
        /// Tests if is zz machine.
        /// </summary>
        /// <remarks>This will ALWAYS return false for release or RC ASSEMBLIES.</remarks>
        /// <value> <c>true</c> if this instance is ZZ machine; otherwise, <c>false</c>.</value>
        /// <seealso cref="DevelopmentHelper.ExecutesOnDevelopmentMachine"/>
        public static bool IsZZMachine => false;

        /// <summary>
        /// Indicates if this application is being run on a machine where developers actively work.
        /// </summary>
        /// <remarks>This will ALWAYS return false for release or RC ASSEMBLIES.</remarks>
        /// <seealso cref="ExecutesOnDevelopmentMachine"/>
        /// <returns>
        /// True if running on developer machine, otherwise false.
        /// </returns>
        public static bool ExecutesOnDeveloperMachine()
        {
            // Always returns false here, like ExecutesOnDevelopmentMachine.
            return false;
        }
    }
}
