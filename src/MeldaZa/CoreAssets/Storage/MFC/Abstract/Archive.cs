using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace MeldaZa.CoreAssets.Storage.MFC.Abstract
{
    /// <summary>
    /// Reads a file written by an MFC CArchive: little-endian values, length-prefixed strings
    /// and objects preceded by their run-time class (a new class tag with schema and name, or a
    /// reference to a class read before).
    /// </summary>
    [CLSCompliant(false)]
    public sealed class Archive
    {
        private const ushort NullTag = 0;
        private const ushort NewClassTag = 0xFFFF;
        private const ushort ClassTag = 0x8000;
        private const ushort BigObjectTag = 0x7FFF;
        private const uint BigClassTag = 0x80000000;

        private static readonly Encoding AnsiEncoding = Encoding.GetEncoding("iso-8859-1");

        private readonly BinaryReader reader;

        /// <summary>
        /// The classes and objects in the order they were first met; index 0 stands for null, as
        /// in the file.
        /// </summary>
        private readonly List<object> loaded = new List<object> { null };

        public Archive(Stream stream)
        {
            reader = new BinaryReader(stream, AnsiEncoding);
        }

        /// <summary>
        /// The schema number stored with the class of the object being read.
        /// </summary>
        public int CurrentSchemaVersion { get; private set; }

        /// <summary>
        /// Reads the class header of the next object and fills <paramref name="archiveObject"/>
        /// from the data after it. A class name given by the object's
        /// <see cref="ArchiveClassNameAttribute"/> must match the name in the file.
        /// </summary>
        public void ReadObject(IArchiveObject archiveObject)
        {
            uint objectTag;
            var tag = reader.ReadUInt16();
            if (tag == BigObjectTag)
            {
                objectTag = reader.ReadUInt32();
            }
            else
            {
                objectTag = ((uint)(tag & ClassTag) << 16) | (uint)(tag & ~ClassTag);
            }

            if (tag == NullTag)
            {
                return;
            }

            ArchiveClass archiveClass;
            if (tag == NewClassTag)
            {
                var schema = reader.ReadUInt16();
                var nameLength = reader.ReadUInt16();
                var name = AnsiEncoding.GetString(reader.ReadBytes(nameLength));
                archiveClass = new ArchiveClass(name, schema);
                loaded.Add(archiveClass);
            }
            else if ((objectTag & BigClassTag) != 0)
            {
                archiveClass = MyGetLoaded((int)(objectTag & ~BigClassTag)) as ArchiveClass;
                if (archiveClass == null)
                {
                    throw new InvalidDataException("The archive refers to a class that was not read before.");
                }
            }
            else
            {
                throw new InvalidDataException("The archive refers to an object that was already read.");
            }

            var expectedName = archiveObject.GetType().GetCustomAttribute<ArchiveClassNameAttribute>()?.Name;
            if (!string.IsNullOrEmpty(expectedName) && expectedName != archiveClass.Name)
            {
                throw new InvalidDataException("The archive holds a " + archiveClass.Name + " where a " + expectedName + " was expected.");
            }

            loaded.Add(archiveObject);
            var outerSchema = CurrentSchemaVersion;
            CurrentSchemaVersion = archiveClass.Schema;
            archiveObject.Deserialize(this);
            CurrentSchemaVersion = outerSchema;
        }

        /// <summary>
        /// Reads an element count: a WORD, or 0xFFFF followed by a DWORD.
        /// </summary>
        public int ReadCount()
        {
            var count = reader.ReadUInt16();
            return count != 0xFFFF ? count : (int)reader.ReadUInt32();
        }

        /// <summary>
        /// Reads a CString: a length of one, two or four bytes (0xFF and 0xFFFF mark the longer
        /// forms, 0xFFFE marks UTF-16 text) and then the characters.
        /// </summary>
        public string ReadString()
        {
            var unicode = false;
            long length = reader.ReadByte();
            if (length == 0xFF)
            {
                length = reader.ReadUInt16();
                if (length == 0xFFFE)
                {
                    unicode = true;
                    length = reader.ReadByte();
                    if (length == 0xFF)
                    {
                        length = reader.ReadUInt16();
                    }
                }

                if (length == 0xFFFF)
                {
                    length = reader.ReadUInt32();
                }
            }

            var bytes = reader.ReadBytes((int)(unicode ? length * 2 : length));
            return unicode ? Encoding.Unicode.GetString(bytes) : AnsiEncoding.GetString(bytes);
        }

        public byte ReadByte()
        {
            return reader.ReadByte();
        }

        public short ReadShort()
        {
            return reader.ReadInt16();
        }

        public int ReadInt()
        {
            return reader.ReadInt32();
        }

        public uint ReadUnsignedInteger()
        {
            return reader.ReadUInt32();
        }

        public float ReadFloat()
        {
            return reader.ReadSingle();
        }

        /// <summary>
        /// Reads a COleDateTime: its status as a LONG and the OLE automation date as a double.
        /// </summary>
        public DateTime ReadOleDateTime()
        {
            reader.ReadInt32();
            return DateTime.FromOADate(reader.ReadDouble());
        }

        /// <summary>
        /// Reads <paramref name="count"/> raw bytes into the start of <paramref name="buffer"/>.
        /// </summary>
        public void Read(byte[] buffer, int count)
        {
            if (reader.Read(buffer, 0, count) != count)
            {
                throw new EndOfStreamException();
            }
        }

        private object MyGetLoaded(int index)
        {
            return index > 0 && index < loaded.Count ? loaded[index] : null;
        }

        private sealed class ArchiveClass
        {
            public ArchiveClass(string name, int schema)
            {
                Name = name;
                Schema = schema;
            }

            public string Name { get; }

            public int Schema { get; }
        }
    }
}
