/*
 * Creates, loads and saves input storage, reporting through a storage callback, and is disposable.
 */
using System;

namespace MeldaZa.CoreAssets.Storage.Input
{
	public interface IInputStorageProvider : IDisposable
	{
		IInputStorage CreateStorage(InputStorageMetadata inputStorageMetadata);

		IInputStorage LoadData(IStorageCallback storageCallback);

		void SaveData(IInputStorage inputStorage, IStorageCallback storageCallback);
	}
}
