using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// The recently opened projects, newest first, kept in the user settings.
    /// </summary>
    internal interface IRecentProjectsManager
    {
        RadObservableCollection<RecentDocumentListEntry> RecentProjects { get; }

        void AddNew(string fullPath);

        void Initialize();

        void Clear();
    }
}
