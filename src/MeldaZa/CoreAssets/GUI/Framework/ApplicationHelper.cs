/*
 * Finds the folder that holds the program's entry assembly.
 */
using System;
using System.IO;
using System.Reflection;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    public static class ApplicationHelper
    {
        /// <summary>
        /// The folder of the running program's file.
        /// </summary>
        public static string GetApplicationFileDirectoryPath()
        {
            // When there is no entry assembly or its location is empty, the app domain's base
            // directory is used instead.
            var location = Assembly.GetEntryAssembly()?.Location;
            return string.IsNullOrEmpty(location) ? AppDomain.CurrentDomain.BaseDirectory : Path.GetDirectoryName(location);
        }
    }
}
