/*
 * Moves blocks of short, ushort and float values between a solver stream and arrays as raw bytes.
 * Each call gets a byte buffer from GetBuffer, and Buffer.BlockCopy moves the bytes between that
 * buffer and the array. Count and offset are in elements, so each byte length and array byte
 * offset is the element size times them.
 */
using System;
using System.IO;

namespace Io;

internal static partial class SolverStreamExtensions {
    /// <summary>
    /// Reads count little-endian values into data from index offset; false when the stream ends
    /// first.
    /// </summary>
    public static bool ReadArray(this Stream s, short[] data, int count, int offset) {
        var b = GetBuffer(count * ShortSize);
        if (s.Read(b, 0, count * ShortSize) != count * ShortSize) return false;
        // The array is written only after the full byte length has arrived, so on a false return
        // data is left unchanged.
        Buffer.BlockCopy(b, 0, data, offset * ShortSize, count * ShortSize);
        return true;
    }

    public static bool ReadArray(this Stream s, ushort[] data, int count, int offset) {
        var b = GetBuffer(count * ShortSize);
        if (s.Read(b, 0, count * ShortSize) != count * ShortSize) return false;
        Buffer.BlockCopy(b, 0, data, offset * ShortSize, count * ShortSize);
        return true;
    }

    public static bool ReadArray(this Stream s, float[] data, int count, int offset) {
        var b = GetBuffer(count * FloatSize);
        if (s.Read(b, 0, count * FloatSize) != count * FloatSize) return false;
        Buffer.BlockCopy(b, 0, data, offset * FloatSize, count * FloatSize);
        return true;
    }

    public static void WriteArray(this Stream s, float[] data, int count, int offset) {
        var b = GetBuffer(count * FloatSize);
        // Elements offset to offset + count - 1 are staged in the buffer and sent in one Write
        // call.
        Buffer.BlockCopy(data, offset * FloatSize, b, 0, count * FloatSize);
        s.Write(b, 0, count * FloatSize);
    }
}
