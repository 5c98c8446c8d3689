/*
 * Describes a versioned storage entry whose data is read or written as a stream.
 */
using System.IO;

namespace MeldaZa.CoreAssets.Storage
{
	public interface IStorageEntry
	{
		string Path { get; }

		System.Version Version { get; }

		Stream ReadData();

		void WriteData(Stream stream);
	}
}
