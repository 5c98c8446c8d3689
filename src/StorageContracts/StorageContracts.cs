/*
 * Declares the storage contracts. A handler reads and writes the main model for one supported file
 * version, and a registry finds handlers by version or lists all of them. A provider writes and
 * reads through an input storage provider with a callback and has a default input file version.
 */
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.Storage.Input;

namespace StorageContracts
{
	internal interface IVersionHandler
	{
		Version SupportedVersion
		{
			get;
		}

		void WriteModel(IInputStorage storage, MainStorageModel model);
		MainStorageModel ReadModel(IInputStorage storage);
	}

	internal interface IStorageProviderRegistry
	{
		IVersionHandler GetProvider(Version version);
		IEnumerable<IVersionHandler> GetProviders();
	}

	internal interface StorageProviderBase
	{
		Version DefaultInputFileVersion
		{
			get;
		}

		WriteResult Write(IInputStorageProvider provider, IMatsStorageCallback callback, MainStorageModel model, WriteOptions options);
		ReadResult Read(IInputStorageProvider provider, IMatsStorageCallback callback);
	}
}
