/*
 * Sets en-US as the culture and UI culture for the calling thread and as the default for threads
 * created afterwards.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    using System.Globalization;
    using System.Threading;

    public static class CultureHelper
    {
        public static void SetDefaultCulture()
        {
            var defaultCultureInfo = CultureInfo.CreateSpecificCulture("en-US");

            Thread.CurrentThread.CurrentCulture = defaultCultureInfo;
            Thread.CurrentThread.CurrentUICulture = defaultCultureInfo;
            // The current-thread assignments above affect only the calling thread; these two set
            // the default for threads that start later.
            CultureInfo.DefaultThreadCurrentCulture = defaultCultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = defaultCultureInfo;
        }
    }
}
