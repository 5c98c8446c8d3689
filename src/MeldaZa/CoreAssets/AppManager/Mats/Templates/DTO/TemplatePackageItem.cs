/*
 * Holds a TemplatesPackage, a default flag and an ordered list of groups. MergeGroups folds
 * another package item's groups into this list, matching them by key and keeping the groups sorted
 * by their TemplatesGroup.Order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.DTO
{
    public sealed class TemplatePackageItem
    {
        private readonly List<TemplatePackageItemGroup> _templateGroups = new List<TemplatePackageItemGroup>();
        private TemplatesPackage _package;
        private bool _isDefault;

        public TemplatesPackage Package
        {
            get { return _package; }
            set { _package = value; }
        }

        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        public List<TemplatePackageItemGroup> Groups
        {
            get { return _templateGroups; }
        }

        /// <summary>
        /// For each incoming group, a keyed match is merged in place. Otherwise the incoming group
        /// object itself is inserted into this list, so both package items then share that group.
        /// </summary>
        internal void MergeGroups(TemplatePackageItem package)
        {
            if (package == null) throw new ArgumentNullException(nameof(package));

            foreach (var group in package.Groups)
            {
                // The match is ordinal and case-sensitive. Groups with a null or blank key never
                // match, so each one is inserted as a new group.
                var g = _templateGroups.FirstOrDefault(
                    current => !string.IsNullOrWhiteSpace(current.Key) && string.Equals(current.Key, group.Key));

                if (g != null)
                    g.MergeFrom(group);
                else
                {
                    // Inserting before the first group with a strictly greater Order keeps the
                    // list ascending. For example, with orders [1, 3], an incoming group of order
                    // 2 goes to index 1. A group with an equal Order lands after the existing one.
                    var str = _templateGroups.FirstOrDefault(
                        current => (current.TemplatesGroup.Order > group.TemplatesGroup.Order));

                    var index = str != null ? _templateGroups.IndexOf(str) : -1;

                    if (index >= 0)
                        _templateGroups.Insert(index, group);
                    else
                        _templateGroups.Add(group);
                }
            }
        }
    }
}
