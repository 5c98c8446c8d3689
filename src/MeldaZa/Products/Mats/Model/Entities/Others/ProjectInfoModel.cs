/*
 * Holds a project's name, application version, creation time and modification time as properties
 * whose setters report changes through the undo base class. The internal constructor copies the
 * four values from a ProjectInfo record straight into the fields, so nothing is raised while
 * loading. Each setter calls RaiseUndoablePropertyChanging, writes the field, then calls
 * RaiseUndoablePropertyChanged, and only when the new value differs from the stored one.
 */
using System;

using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// Represents the model with basic information about the project.
    /// </summary>
    [MatsUndoManager]
    public sealed class ProjectInfoModel : MementoUndoableEx
    {
        #region Fields

        private string projectName;

        private string applicationVersion;

        /// <summary>
        /// An instance built with the parameterless constructor starts with null strings and
        /// default DateTime values.
        /// </summary>
        private DateTime creationTime;

        private DateTime modificationTime;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectInfoModel"/> class.
        /// </summary>
        public ProjectInfoModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectInfoModel"/> class from other <see cref="ProjectInfo"/>.
        /// </summary>
        internal ProjectInfoModel(ProjectInfo projectInfo)
        {
            // No null check comes before these reads, so passing a null record throws
            // NullReferenceException on this line.
            this.applicationVersion = projectInfo.ApplicationVersion;
            this.projectName = projectInfo.ProjectName;
            this.creationTime = projectInfo.CreationTime;
            this.modificationTime = projectInfo.ModificationTime;
        }

        #region Properties

        /// <summary>
        /// Gets or sets name of the project.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return this.projectName;
            }

            set
            {
                // Strings compare by value, but null and empty count as different, so changing a
                // name from null to empty still raises both calls.
                if (this.projectName != value)
                {
                    string oldValue = this.projectName;

                    // Changing fires before the write and Changed after it, both carrying the same
                    // old and new values.
                    this.RaiseUndoablePropertyChanging(oldValue, value, "ProjectName");
                    this.projectName = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "ProjectName");
                }
            }
        }

        /// <summary>
        /// Gets or sets application version.
        /// </summary>
        public string ApplicationVersion
        {
            get
            {
                return this.applicationVersion;
            }

            set
            {
                if (this.applicationVersion != value)
                {
                    string oldValue = this.applicationVersion;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "ApplicationVersion");
                    this.applicationVersion = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "ApplicationVersion");
                }
            }
        }

        /// <summary>
        /// Gets or sets date of project last save.
        /// </summary>
        public DateTime ModificationTime
        {
            get
            {
                return this.modificationTime;
            }

            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind is treated as unchanged and the field keeps its old Kind.
                if (this.modificationTime != value)
                {
                    DateTime oldValue = this.modificationTime;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "ModificationTime");
                    this.modificationTime = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "ModificationTime");
                }
            }
        }

        /// <summary>
        ///  Gets or sets date of project creation.
        /// </summary>
        public DateTime CreationTime
        {
            get
            {
                return this.creationTime;
            }

            set
            {
                // Nothing ties CreationTime to ModificationTime, so either one can be set earlier
                // than the other.
                if (this.creationTime != value)
                {
                    DateTime oldValue = this.creationTime;

                    this.RaiseUndoablePropertyChanging(oldValue, value, "CreationTime");
                    this.creationTime = value;
                    this.RaiseUndoablePropertyChanged(oldValue, value, "CreationTime");
                }
            }
        }
        #endregion Properties
    }
}
