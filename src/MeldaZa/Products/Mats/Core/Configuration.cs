/*
 * Supplies fixed settings for the product: a per-user logs folder under the roaming application
 * data directory, and the XML namespace for its settings.
 */
using Alphaleonis.Win32.Filesystem;
using System;

namespace MeldaZa.Products.Mats.Core
{
    internal static class Configuration
    {
        public static string LogsPath
        {
            get
            {
                // The path is rebuilt on every read, so it follows the current user's folder.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"MeldaZa\spMats\");
            }
        }

        public const string XmlNamespace = "https://meldaza.org/schemas/xml/settings/mats/201807";
    }
}
