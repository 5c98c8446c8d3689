/*
 * Exposes storage metadata, whether it can be read and written, and its entries, and creates new
 * versioned entries by file path.
 */
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.Storage.Input
{
	public interface IInputStorage
	{
		bool CanRead { get; }

		bool CanWrite { get; }

		InputStorageMetadata Metadata { get; set; }

		IEnumerable<IStorageEntry> Entries { get; }

		IStorageEntry CreateEntry(string filePath, System.Version version);
	}
}
