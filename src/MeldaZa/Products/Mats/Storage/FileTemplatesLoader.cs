/*
 * Finds template project files on disk by unit system and design code and opens them for reading.
 * A name is built from the design code's localized description, then SI or US, then "Template"
 * with the current Mats file extension. It sits under the configured folder and is resolved
 * against the process's current directory.
 */
using App.Factories;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.FileExtensions;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Storage.API;
using System;
using System.IO;
using File = Alphaleonis.Win32.Filesystem.File;
using Path = Alphaleonis.Win32.Filesystem.Path;

namespace MeldaZa.Products.Mats.Storage
{
    public sealed class FileTemplatesLoader : ITemplatesLoader
    {
        public FileTemplatesLoader(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                path = string.Empty;
            }

            this.path = path;
        }

        /// <summary>
        /// Returns an open stream that the caller must dispose, or null. When the requested design
        /// code has no file, the ACI31811 template for the same unit system is tried before giving
        /// up.
        /// </summary>
        public Stream GetTemplate(UnitSystem unitSystem, DesignCodeId designCode)
        {
            var fileName = MyCreateFileName(unitSystem, designCode);
            if (File.Exists(fileName))
            {
                return File.OpenRead(fileName);
            }

            var acifallback = MyCreateFileName(unitSystem, DesignCodeId.ACI31811);
            if (!File.Exists(acifallback))
            {
                return null;
            }

            return File.OpenRead(acifallback);
        }

        public string CreateTemplateInfo(UnitSystem unitSystem, DesignCodeId designCode)
        {
            return MyCreateFileName(unitSystem, designCode);
        }

        private string MyCreateFileName(UnitSystem unitSystem, DesignCodeId designCode)
        {
            var unitDesc = unitSystem == UnitSystem.SIMetric ? "SI" : "US";
            // A design code missing from the dictionary gives a null description, which the
            // interpolation renders as nothing.
            var design = new LocalizationFacadeImpl().AvailableDesignCodes.GetValueOrDefault(designCode);
            var path = Path.Combine(this.path, $"{design} {unitDesc} Template.{MatsFileExtensionsHelper.CurrentMatsExtension}");
            return Path.Combine(Environment.CurrentDirectory, path);
        }

        private readonly string path;
    }
}
