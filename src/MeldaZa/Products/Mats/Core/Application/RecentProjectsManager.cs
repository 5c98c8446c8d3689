/*
 * Keeps a most-recent-first list of project entries in memory and copies its paths into the
 * settings manager's RecentProjects list. Initialize rebuilds the list from the stored paths.
 * AddNew moves a path to the front, or adds it there, and then writes the whole list back. Clear
 * empties both the list and the stored value. AddNew and Initialize pass their list through Limit,
 * which keeps at most MaxSize entries by trimming from the oldest end.
 */
namespace MeldaZa.Products.Mats.Core.Application
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CoreAssets.GUI.DesktopControls.Data;
    using CoreAssets.GUI.Framework.Collections;
    using Telerik.Windows.Data;

    internal sealed class RecentProjectsManager : 
        NotifyPropertyChangedObjectBase,
        API.IRecentProjectsManager
    {
        /// <summary>
        /// Cap on kept entries; with 101 entries, Limit drops only the last one.
        /// </summary>
        private const int MaxSize = 100;

        private readonly API.ISettingsManager settingsManager;

        public RecentProjectsManager(API.ISettingsManager settingsManager)
        {
            this.settingsManager = settingsManager ?? throw new ArgumentNullException(nameof(settingsManager));
        }

        public RadObservableCollection<API.RecentDocumentListEntry> RecentProjects { get; } = new RadObservableCollection<API.RecentDocumentListEntry>();

        public void AddNew(string fullPath)
        {
            if (string.IsNullOrWhiteSpace(fullPath))
                return;

            // Matching ignores case, so the same path written in different casing appears only
            // once. The matches are copied into a list first so that removing them does not change
            // the sequence being enumerated.
            var existed = RecentProjects.Where(item => string.Equals(item.FullPath, fullPath, StringComparison.OrdinalIgnoreCase)).ToList();
            RecentProjects.RemoveItems(existed);

            var entry = API.RecentDocumentListEntry.Create(fullPath);
            // When Create returns null, earlier entries for this path have still been removed, and
            // the shortened list is saved.
            if (entry != null)
            {
                RecentProjects.Insert(0, entry);
            }

            Limit(this.RecentProjects);
            this.Save();
        }

        public void Initialize()
        {
            this.RecentProjects.Clear();

            var paths = settingsManager.RecentProjects?.ToList();
            if (paths == null)
            {
                return;
            }

            // Paths for which Create returns null are dropped rather than listed.
            var entries = paths.Select(API.RecentDocumentListEntry.Create).Where(item => item != null).ToList();
            if (Limit(entries))
                this.Save();
            this.RecentProjects.AddRange(entries);
        }
        public void Clear()
        {
            this.RecentProjects.Clear();
            settingsManager.RecentProjects = new List<string>();
        }


        private void Save()
        {
            var paths = this.RecentProjects.Select(item => item.FullPath).ToList();
            settingsManager.RecentProjects = paths;
        }

        /// <summary>
        /// Removes items from the tail, which is the oldest end, until the count is within MaxSize.
        /// It returns whether anything was removed, and Initialize uses that flag to decide whether
        /// to save.
        /// </summary>
        private bool Limit(IList<API.RecentDocumentListEntry> entries)
        {
            var anyChange = false;
            while (entries.Count > MaxSize)
            {
                entries.RemoveAt(entries.Count - 1);
                anyChange = true;
            }

            return anyChange;
        }
    }
}
