/*
 * Records a project's name, application version, and creation and modification times, with empty,
 * value and copy constructors.
 */
using System;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    public sealed class ProjectInfo
    {
        /// <summary>
        /// Leaves both strings null and both times at DateTime.MinValue.
        /// </summary>
        public ProjectInfo()
        { }

        /// <summary>
        /// The assignment order differs from the parameter order but has no effect, since the
        /// setters are independent.
        /// </summary>
        public ProjectInfo(string projectName, string applicationVersion, DateTime creationTime, DateTime modificationTime)
        {
            ModificationTime = modificationTime;
            CreationTime = creationTime;
            ApplicationVersion = applicationVersion;
            ProjectName = projectName;
        }

        /// <summary>
        /// Null throws ArgumentNullException; otherwise all four values are copied.
        /// </summary>
        public ProjectInfo(ProjectInfo other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            ProjectName = other.ProjectName;
            ApplicationVersion = other.ApplicationVersion;
            CreationTime = other.CreationTime;
            ModificationTime = other.ModificationTime;
        }

        public string ProjectName { get; set; }

        public string ApplicationVersion { get; set; }

        public DateTime CreationTime { get; set; }

        public DateTime ModificationTime { get; set; }
    }
}
