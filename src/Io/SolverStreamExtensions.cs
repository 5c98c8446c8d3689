/*
 * Extension methods that read and write binary solver data on streams: fixed-width integers,
 * floats, marshalled structs and seeks, plus a count of load combinations by kind. Writers
 * allocate a fresh byte array per call through BitConverter, so byte order is the machine's.
 * Readers reuse one static buffer per value type that every caller shares, so each value must be
 * converted before the next read of that type. The typed ReadArray overloads allocate the target
 * array and delegate to another overload.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;

namespace Io;

internal static partial class SolverStreamExtensions {
    public const int IntSize = 4;
    public const int FloatSize = 4;
    public const int ShortSize = 2;
    public const int MaxRows = 512;
    public const int MaxColumns = 512;

    private static readonly byte[] intBuffer = new byte[IntSize];
    private static readonly byte[] ushortBuffer = new byte[ShortSize];
    private static readonly byte[] shortBuffer = new byte[ShortSize];
    private static readonly byte[] floatBuffer = new byte[FloatSize];
    /// <summary>
    /// Scratch buffer handed out by GetBuffer; it starts at 4096 bytes and is replaced only by a
    /// larger one.
    /// </summary>
    private static byte[] buff = new byte[0x1000];


    /// <summary>
    /// Any type other than Service counts the ultimate definitions, and a count above 32767 wraps
    /// when cast to short.
    /// </summary>
    public static short CountLoadCombinations(this MainStorageModel x, CombinationType loadComboType) {
        return (short)(loadComboType == CombinationType.Service
            ? x.ServiceLoadCombinationDefinitions.Count
            : x.UltimateLoadCombinationDefinitions.Count);
    }


    public static void WriteUShort(this Stream s, ushort v) {
        var buf = BitConverter.GetBytes(v);
        s.Write(buf, 0, buf.Length);
    }

    public static void WriteShort(this Stream s, short v) {
        var buf = BitConverter.GetBytes(v);
        s.Write(buf, 0, buf.Length);
    }

    public static void WriteInt(this Stream s, int v) {
        var buf = BitConverter.GetBytes(v);
        s.Write(buf, 0, buf.Length);
    }


    public static ushort ReadUShort(this Stream s) {
        s.Read(ushortBuffer, 0, ShortSize);
        return BitConverter.ToUInt16(ushortBuffer, 0);
    }

    public static short ReadShort(this Stream s) {
        s.Read(shortBuffer, 0, ShortSize);
        return BitConverter.ToInt16(shortBuffer, 0);
    }

    public static float ReadFloat(this Stream s) {
        s.Read(floatBuffer, 0, FloatSize);
        return BitConverter.ToSingle(floatBuffer, 0);
    }

    public static int ReadInt(this Stream s) {
        s.Read(intBuffer, 0, IntSize);
        return BitConverter.ToInt32(intBuffer, 0);
    }


    /// <summary>
    /// Returns the shared buffer and grows it only when too small, so earlier contents may remain.
    /// Example: with 4096 bytes, size 5000 allocates 5000; a later size 100 returns that same
    /// 5000-byte array.
    /// </summary>
    private static byte[] GetBuffer(long size) {
        if (buff.Length < size) buff = new byte[size];
        return buff;
    }

    /// <summary>
    /// Allocates a zeroed array of size elements and passes it with size and start 0 to another
    /// ReadArray overload, returning that overload's result.
    /// </summary>
    public static bool ReadArray(this Stream s, int size, out short[] data) {
        data = new short[size];
        return ReadArray(s, data, size, 0);
    }

    public static bool ReadArray(this Stream s, int size, out ushort[] data) {
        data = new ushort[size];
        return ReadArray(s, data, size, 0);
    }

    public static bool ReadArray(this Stream s, int size, out float[] data) {
        data = new float[size];
        return ReadArray(s, data, size, 0);
    }

    /// <summary>
    /// Reads Marshal.SizeOf(T) minus minusLen bytes into a pinned buffer and marshals it into T,
    /// leaving the trailing minusLen bytes zero. Example: a 12-byte struct with minusLen 4 reads 8
    /// bytes. A short read returns false with outStruct left as default.
    /// </summary>
    public static bool ReadStruct<T>(this Stream s, out T outStruct, int minusLen = 0) where T : struct {
        outStruct = new T();

        var size = Marshal.SizeOf(typeof(T));
        var buffer = new byte[size];

        if (s.Read(buffer, 0, size - minusLen) != size - minusLen)
            return false;
        var handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        outStruct = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
        handle.Free();
        return true;
    }

    /// <summary>
    /// Returns true whenever Seek does not throw, which lets it chain with the bool-returning
    /// reads.
    /// </summary>
    public static bool SeekTo(this Stream s, long offset, SeekOrigin origin = SeekOrigin.Begin) {
        s.Seek(offset, origin);
        return true;
    }
}
