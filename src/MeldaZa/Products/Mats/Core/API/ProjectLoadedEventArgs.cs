using System;
using MeldaZa.Products.Mats.Model;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// A project has been loaded or created and is now the current model.
    /// </summary>
    internal sealed class ProjectLoadedEventArgs : EventArgs
    {
        public ProjectLoadedEventArgs(MatsModel model, bool isNewProject, bool isInternalChange)
        {
            this.Model = model;
            this.IsNewProject = isNewProject;
            this.IsInternalChange = isInternalChange;
        }

        public MatsModel Model { get; }

        public bool IsNewProject { get; }

        public bool IsInternalChange { get; }
    }
}
