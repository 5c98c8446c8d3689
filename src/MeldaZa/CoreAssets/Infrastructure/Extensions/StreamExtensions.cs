/*
 * Small stream helpers: rewinding a stream when it supports seeking, writing text as a UTF-8 line,
 * and wrapping a byte array in a MemoryStream.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Extensions
{
    using System;
    using System.IO;
    using System.Text;
    using MeldaZa.CoreAssets.Infrastructure.Exceptions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using ArgumentNullException = System.ArgumentNullException;

    public static class StreamExtensions
    {
        /// <summary>
        /// Non-seekable streams keep their position, and the call returns false.
        /// </summary>
        public static bool SeekToBegin(this Stream stream)
        {
            ValidationHelper.IsNotNull(stream, nameof(stream), Component.Infrastructure, "{3B6EB6A2-D9EE-44A1-B37B-276FAA6369B2}");

            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.Begin);

                return true;
            }

            return false;
        }

        public static void WriteString(this Stream stream, string content)
        {
            ValidationHelper.IsNotNull(stream, nameof(stream), Component.Infrastructure, "{A57BF399-5927-4B9E-A5BE-ED9A159840EB}");

            // Disposing the writer also closes the stream it was given, so the stream can't be
            // used after this call. A null content writes only the line break.
            using (var sw = new StreamWriter(stream, Encoding.UTF8, 2048))
            {
                sw.WriteLine(content);
                sw.Flush();
            }
        }

        public static MemoryStream ToStream(this byte[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            // The MemoryStream uses the array itself, so writes to the stream change the array,
            // and the stream can't grow past the array's length.
            return new MemoryStream(array);
        }
    }
}
