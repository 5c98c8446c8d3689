/*
 * Wraps a TemplatesGroup for display. It copies the group's key, visibility and column count at
 * construction and keeps its own list of template items. MergeFrom lets a later group with the
 * same key override these settings and add its items.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.DTO
{
    public sealed class TemplatePackageItemGroup
    {
        private int _displayColumnsCount;
        private readonly string _key;
        private string _name;
        private bool _isVisible;
        private readonly TemplatesPackage _package;
        private readonly TemplatesGroup _templatesGroup;
        private readonly List<TemplateDefinitionItem> _templateItems = new List<TemplateDefinitionItem>();

        /// <summary>
        /// templatesGroup is dereferenced here, so it must not be null. Name is not set and stays
        /// null until assigned.
        /// </summary>
        public TemplatePackageItemGroup(TemplatesPackage package, TemplatesGroup templatesGroup)
        {
            _package = package;
            _templatesGroup = templatesGroup;
            _key = templatesGroup.Key;
            IsVisible = templatesGroup.IsVisible;
            DisplayColumnsCount = templatesGroup.DiplayColumnsCount;
        }

        public string Key
        {
            get { return _key; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        public int DisplayColumnsCount
        {
            get { return _displayColumnsCount; }
            // Values of zero or less are ignored. If the source group's count is not positive, the
            // count keeps its default of 0.
            set { if (value > 0) _displayColumnsCount = value; }
        }

        public TemplatesPackage Package
        {
            get { return _package; }
        }

        public TemplatesGroup TemplatesGroup
        {
            get { return _templatesGroup; }
        }

        public List<TemplateDefinitionItem> TemplateDefinitions
        {
            get { return _templateItems; }
        }

        /// <summary>
        /// Visibility is always taken from the incoming group. Name and column count are replaced
        /// only when the incoming value is non-null or positive.
        /// </summary>
        internal void MergeFrom(TemplatePackageItemGroup group)
        {
            if (group == null)
                return;

            IsVisible = group.IsVisible;
            Name = group.Name ?? Name;
            DisplayColumnsCount = group.DisplayColumnsCount > 0 ? group.DisplayColumnsCount : DisplayColumnsCount;

            // Items are appended and then re-sorted by Order. List.Sort is not stable, so items
            // with equal Order may change their relative position.
            TemplateDefinitions.AddRange(group.TemplateDefinitions);
            TemplateDefinitions.Sort((a, b) => a.Order.CompareTo(b.Order));
        }
    }
}
