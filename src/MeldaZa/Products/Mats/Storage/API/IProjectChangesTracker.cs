/*
 * Exposes a changes flag, the project file name, and the loaded and imported paths. It raises both
 * PropertyChanging and PropertyChanged, so listeners can see each value before and after it
 * changes.
 */
using System.ComponentModel;

namespace MeldaZa.Products.Mats.Storage.API
{
    interface IProjectChangesTracker : INotifyPropertyChanged, INotifyPropertyChanging
    {
        bool HasChanges { get; }
        string CurrentProjectFileName { get; set; }
        bool IsProjectLoaded { get; }
        string CurrentlyLoadedFilePath { get; set; }
        string CurrentlyImportedFilePath { get; set; }
        void MarkNoChanges();
        void Reset();
        string GetFileNameForSave();
    }
}
