/*
 * Wraps a temporary file as a reusable read/write stream. The file name is reserved at
 * construction, and the stream opens on first use. Reset truncates it for refilling, and Dispose
 * or the finalizer closes the stream and deletes the file.
 */
using System;
using System.IO;
using System.Threading;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using File = Alphaleonis.Win32.Filesystem.File;
using Path = Alphaleonis.Win32.Filesystem.Path;

namespace ReportHelpers
{
	internal sealed class TempFileBuffer : IDisposable
	{
		private readonly Lazy<FileStream> fileStream;
		private readonly string filePath;

		public TempFileBuffer()
		{
			filePath = Path.GetTempFileName();
			// FileShare.Read lets other readers open the file while this stream holds it for
			// writing.
			fileStream = new Lazy<FileStream>(() => File.Open(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read), LazyThreadSafetyMode.ExecutionAndPublication);
		}

		public Stream Stream
		{
			get
			{
				return fileStream.Value;
			}
		}

		public void Reset()
		{
			Stream.SetLength(0L);
			Stream.SeekToBegin();
		}

		public void Dispose()
		{
			Cleanup();
			GC.SuppressFinalize(this);
		}

		public void CopyTo(Stream destination)
		{
			// The previous position is restored after copying, so a reader already in progress
			// keeps its place.
			long position = Stream.Position;
			Stream.SeekToBegin();
			Stream.CopyTo(destination);
			if (position >= 0L)
			{
				Stream.Seek(position, SeekOrigin.Begin);
			}
		}

		private void Cleanup()
		{
			Stream.Dispose();
			try
			{
				if (File.Exists(filePath))
				{
					File.Delete(filePath);
				}
			}
			catch
			{
			}
		}

		~TempFileBuffer()
		{
			Cleanup();
		}
	}
}
