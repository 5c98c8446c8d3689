/*
 * Tracks whether the project differs from its last saved state by comparing the undo manager's
 * action count with a snapshot of that count. It also holds the loaded and imported file paths and
 * raises change notifications for them. Every property change on the undo manager recomputes
 * HasChanges. MarkNoChanges and Reset move the snapshot, so one of them has to be called after a
 * save, load or new project for HasChanges to start from false. Setting the loaded path also
 * updates the display file name.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Alphaleonis.Win32.Filesystem;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.FileExtensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Storage.API;

namespace MeldaZa.Products.Mats.Storage
{
    public sealed class ProjectChangesTracker : NotifyPropertyChangedObjectBase, IProjectChangesTracker
    {
        private readonly IUndoManager undoManager;
        private bool hasChanges;
        /// <summary>
        /// Undo action count captured by the last MarkNoChanges, or 0 after Reset; HasChanges is
        /// true whenever the live count differs from it.
        /// </summary>
        private int undoStackSize;
        private string currentProjectFileName;
        private string currentlyLoadedFilePath;
        private string currentlyImportedFilePath;

        public ProjectChangesTracker(IUndoManager undoManager)
        {
            this.undoManager = undoManager ?? throw new ArgumentNullException(nameof(undoManager));
            undoManager.PropertyChanged += UndoManager_PropertyChanged;
        }

        public bool HasChanges
        {
            get => hasChanges;
            private set
            {
                if (hasChanges == value)
                    return;
                RaisePropertyChanging(nameof(HasChanges));
                hasChanges = value;
                RaisePropertyChanged(nameof(HasChanges));
            }
        }

        public string CurrentProjectFileName
        {
            get => currentProjectFileName;
            set
            {
                if (currentProjectFileName == value)
                    return;
                RaisePropertyChanging(nameof(CurrentProjectFileName));
                currentProjectFileName = value;
                RaisePropertyChanged(nameof(CurrentProjectFileName));
            }
        }

        public bool IsProjectLoaded => !string.IsNullOrEmpty(CurrentlyLoadedFilePath);

        public string CurrentlyLoadedFilePath
        {
            get => currentlyLoadedFilePath;
            set
            {
                if (currentlyLoadedFilePath == value)
                    return;
                RaisePropertyChanging(nameof(CurrentlyLoadedFilePath));
                currentlyLoadedFilePath = value;
                // This is set between the Changing and Changed notifications of the path, so a
                // listener handling the path's Changed event already sees the new file name. A
                // null, empty or whitespace path gives the localized untitled name, and Path here
                // comes from Alphaleonis.Win32.Filesystem.
                CurrentProjectFileName = string.IsNullOrWhiteSpace(value) ? Strings.StringUntitled : Path.GetFileName(value);
                RaisePropertyChanged(nameof(CurrentlyLoadedFilePath));
            }
        }

        public string CurrentlyImportedFilePath
        {
            get => currentlyImportedFilePath;
            set
            {
                if (currentlyImportedFilePath == value)
                    return;
                RaisePropertyChanging(nameof(CurrentlyImportedFilePath));
                currentlyImportedFilePath = value;
                RaisePropertyChanged(nameof(CurrentlyImportedFilePath));
            }
        }

        public void MarkNoChanges()
        {
            undoStackSize = undoManager.UndoActions.Count;
            HasChanges = false;
        }

        public void Reset()
        {
            // A snapshot of 0 matches an empty undo stack; if actions are still on the stack, the
            // next undo manager notification reports changes.
            undoStackSize = 0;
            HasChanges = false;
        }

        public string GetFileNameForSave()
        {
            var targetPath = CurrentlyLoadedFilePath;

            if (string.IsNullOrWhiteSpace(targetPath))
            {
                targetPath = CurrentlyImportedFilePath;
            }

            // The loaded path wins over the imported path, and a whitespace-only path counts as
            // absent. For example, with only an imported path data\plan.xyz, the result is plan
            // with the current Mats extension, and the directory is dropped.
            if (!string.IsNullOrWhiteSpace(targetPath))
            {
                targetPath = Path.ChangeExtension(targetPath, MatsFileExtensionsHelper.CurrentMatsExtension);
                return Path.GetFileName(targetPath);
            }

            return "Untitled.matx";
        }

        private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var undoManager = (IUndoManager)sender;
            // Any property change triggers this check, and both directions count. Saved at 3
            // actions, one undo gives 2 and HasChanges becomes true; a redo back to 3 makes it
            // false again.
            HasChanges = undoManager.UndoActions.Count != undoStackSize;
        }
    }
}
