/*
 * Read lists the folder's XML files, keeps those whose text mentions a TemplatesPackage root, and
 * deserializes them. MyRead then turns each package into an item whose groups hold the templates
 * parsed from the referenced files. Every file read and parse goes through MyTry, which turns the
 * listed I/O and parse exceptions into a logged null. Finally the packages are sorted and merged
 * into the first one, whose group list is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.DTO;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.Logger;
using OctagonalTemplates;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates
{
    /// <summary>
    /// Reads the template packages of a folder. Every *.xml file whose root is
    /// a TemplatesPackage is a package; its groups list templates by a path relative to the
    /// folder. Packages are merged in their Order, groups with the same Key joining the first
    /// one's. A package or template that cannot be read is logged and skipped.
    /// </summary>
    public sealed class TemplatePackageReader
    {
        /// <summary>
        /// The logger may be null; in that case MyTry drops the warning but still skips the file.
        /// </summary>
        private readonly ILogger logger;
        private readonly IFileSystemService fileSystemService;

        public TemplatePackageReader(ILogger logger, IFileSystemService fileSystemService)
        {
            this.logger = logger;
            this.fileSystemService = fileSystemService;
        }

        public IList<TemplatePackageItemGroup> Read(string folder, string languageCode)
        {
            var packages = new List<TemplatePackageItem>();
            // A missing folder gives an empty list rather than an exception.
            if (!fileSystemService.DirectoryExists(folder))
            {
                return new List<TemplatePackageItemGroup>();
            }

            // Sorting the paths case-insensitively fixes their order, so packages with equal Order
            // keep this order after the stable OrderBy below; for example, A.xml comes before
            // b.xml.
            foreach (var file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                var text = MyTry(() => MyReadText(file), file);
                // This text check skips a file without "<TemplatesPackage" silently. A read or
                // deserialization failure has already been logged by MyTry and gives null.
                var package = text != null && text.Contains("<TemplatesPackage") ? MyTry(() => TemplateSerializer.DeserializeTemplatesPackage(text), file) : null;
                if (package != null)
                {
                    packages.Add(MyRead(package, folder, languageCode));
                }
            }

            packages = packages.OrderBy(p => p.Package.Order).ToList();
            var result = packages.FirstOrDefault();
            if (result == null)
            {
                return new List<TemplatePackageItemGroup>();
            }

            // The lowest-Order package becomes the merge target and is flagged as default, and the
            // others are merged into it in ascending Order.
            result.IsDefault = true;
            foreach (var package in packages.Skip(1))
            {
                result.MergeGroups(package);
            }

            return result.Groups;
        }

        private TemplatePackageItem MyRead(TemplatesPackage package, string folder, string languageCode)
        {
            var item = new TemplatePackageItem { Package = package };
            // Groups, and the templates within each group, are taken in ascending Order.
            foreach (var group in package.Groups.OrderBy(g => g.Order))
            {
                var itemGroup = new TemplatePackageItemGroup(package, group) { Name = group.Name.FindMessage(languageCode) };
                foreach (var reference in group.Templates.OrderBy(t => t.Order))
                {
                    // A rooted reference path replaces the folder in Path.Combine, and a null path
                    // falls back to the folder path itself.
                    var path = Path.Combine(folder, reference.Path ?? string.Empty);
                    var definition = MyTry(() => TemplateSerializer.ParseTemplate(MyReadText(path)), path);
                    if (definition != null)
                    {
                        // The reference's localized name is used first; the template header's name
                        // is used only when FindMessage gives null.
                        itemGroup.TemplateDefinitions.Add(new TemplateDefinitionItem
                        {
                            Definition = definition,
                            Name = reference.Name.FindMessage(languageCode) ?? definition.Header.Name.FindMessage(languageCode),
                            Order = reference.Order
                        });
                    }
                }

                // The group is added even when none of its templates could be read.
                item.Groups.Add(itemGroup);
            }

            return item;
        }

        /// <summary>
        /// Disposing the StreamReader also closes the stream from the service. The encoding comes
        /// from a byte order mark, or UTF-8 when there is none.
        /// </summary>
        private string MyReadText(string path)
        {
            using (var reader = new StreamReader(fileSystemService.OpenRead(path)))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Only IOException, InvalidOperationException and UnauthorizedAccessException are caught
        /// and turned into null; any other exception propagates out of Read.
        /// </summary>
        private T MyTry<T>(Func<T> read, string path) where T : class
        {
            try
            {
                return read();
            }
            catch (Exception exception) when (exception is IOException || exception is InvalidOperationException || exception is UnauthorizedAccessException)
            {
                logger?.Log(LoggingLevel.Warning, () => "Template file skipped: " + path, exception);
                return null;
            }
        }
    }
}
