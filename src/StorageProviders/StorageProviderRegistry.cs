using System;
using System.Collections.Generic;
using LegacyProviders;
using StorageContracts;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace StorageProviders
{
    /// <summary>
    /// Defines the <see cref="StorageProviderRegistry" />
    /// </summary>
    internal sealed class StorageProviderRegistry : IStorageProviderRegistry
    {
        private readonly IMatsStorageCallback matsStorageCallback;
        private readonly Dictionary<Version, IVersionHandler> versionIdentifierToProjectProvider;
        private readonly List<IVersionHandler> projectProviders;

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageProviderRegistry" /> class.
        /// </summary>
        /// <param name="matsStorageCallback">The matsStorageCallback<see cref="IMatsStorageCallback" /></param>
        public StorageProviderRegistry(IMatsStorageCallback matsStorageCallback)
        {
            this.matsStorageCallback = matsStorageCallback ?? throw new ArgumentNullException(nameof(matsStorageCallback));
            versionIdentifierToProjectProvider = new Dictionary<Version, IVersionHandler>();
            projectProviders = new List<IVersionHandler>();
            LoadProjectProviders();
        }

        /// <summary>
        /// The GetProviders
        /// </summary>
        /// <returns>The <see cref="IEnumerable{IVersionHandler}" /></returns>
        public IEnumerable<IVersionHandler> GetProviders()
        {
            return projectProviders;
        }

        /// <summary>
        /// The LoadProjectProviders
        /// </summary>
        private void LoadProjectProviders()
        {
            // Only the dictionary is cleared, so calling this again would duplicate handlers in
            // projectProviders.
            versionIdentifierToProjectProvider.Clear();
            AddProjectProvider(new Version100Handler(matsStorageCallback));
        }

        /// <summary>
        /// The AddProjectProvider
        /// </summary>
        /// <param name="projectProvider">The projectProvider<see cref="IVersionHandler" /></param>
        private void AddProjectProvider(IVersionHandler projectProvider)
        {
            // Dictionary.Add throws if two handlers claim the same version.
            versionIdentifierToProjectProvider.Add(projectProvider.SupportedVersion, projectProvider);
            projectProviders.AddRange(new[] {projectProvider});
        }

        /// <summary>
        /// The GetProjectProvider
        /// </summary>
        /// <param name="version">The version<see cref="Version" /></param>
        /// <returns>The <see cref="IVersionHandler" /></returns>
        public IVersionHandler GetProvider(Version version)
        {
            if (version == null) throw new ArgumentNullException(nameof(version));

            // An unknown version returns null rather than throwing.
            var projectProvider = versionIdentifierToProjectProvider.GetValueOrDefault(version);
            return projectProvider;
        }
    }
}
