// Stand-in for Ookii.Dialogs.Wpf.VistaFolderBrowserDialog: shows the framework's Windows Forms folder dialog.
using System;
using System.Windows;
using System.Windows.Interop;
using Forms = System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    public sealed class VistaFolderBrowserDialog
    {
        public Environment.SpecialFolder RootFolder { get; set; } = Environment.SpecialFolder.Desktop;

        public string SelectedPath { get; set; } = string.Empty;

        /// <summary>True when the user chose a folder, which is then in SelectedPath.</summary>
        public bool? ShowDialog(Window owner)
        {
            using var dialog = new Forms.FolderBrowserDialog { RootFolder = RootFolder, SelectedPath = SelectedPath };
            var ownerWindow = new Forms.NativeWindow();
            if (owner != null)
                ownerWindow.AssignHandle(new WindowInteropHelper(owner).Handle);
            var result = dialog.ShowDialog(ownerWindow);
            ownerWindow.ReleaseHandle();
            if (result != Forms.DialogResult.OK)
                return false;
            SelectedPath = dialog.SelectedPath;
            return true;
        }
    }
}
