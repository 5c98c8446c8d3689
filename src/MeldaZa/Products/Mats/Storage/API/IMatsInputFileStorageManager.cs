/*
 * Handles opening, loading, saving, save-as, new-project creation and application exit, plus a
 * LoadingProject event. Each operation returns a nullable bool, so it can report three outcomes:
 * true, false or null.
 */
using System;
using System.ComponentModel;

namespace MeldaZa.Products.Mats.Storage.API
{
    interface IMatsInputFileStorageManager : INotifyPropertyChanged
    {
        event EventHandler LoadingProject;
        bool? LoadProject(string path, bool checkForExistingChanges);
        bool? ExecuteOpenProject(string initialDirectory = null);
        bool? SaveProject();
        bool? SaveAsProject();
        bool? CreateNewProject();
        bool? HandleApplicationExit();
    }
}
