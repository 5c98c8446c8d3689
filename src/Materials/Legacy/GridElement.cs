/*
 * Holds one grid element: single short values plus three fixed-size short arrays of 3, 26 and 26
 * entries, filled from an archive. Deserialize reads the base part, then scalars and arrays in one
 * fixed sequence that mixes them. The arrays come in as raw bytes through a shared 52-byte buffer
 * and are decoded two bytes per entry.
 */
using System;
using System.Collections.Generic;


using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
    /// <summary>
    /// Stores Information about a Grid Element
    /// </summary>
	[ArchiveClassName("MAT_Grid_Element")]
	internal sealed class GridElement : ArchiveObject {
		/// <summary>
		/// The arrays are readonly and sized here, so the getters hand out the same instances.
		/// Through IList they can be changed item by item but not resized, since Add on an array
		/// throws NotSupportedException.
		/// </summary>
		private readonly short[] slaves = new short[3];
		private readonly short[] surfaceLoads = new short[26];
		private readonly short[] nodalLoads = new short[26];
		private short thickness;
		private short concrete;
		private short subgradeSoil;
		private short steel;
		private short spring;
		private short restraint;
		private short designParameter;
		private short pile;
		private short column;
		public short Thickness {
			get {
				return this.thickness;
			}
			set {
				this.thickness = value;
			}
		}
		public short Concrete {
			get {
				return this.concrete;
			}
			set {
				this.concrete = value;
			}
		}
		public short SubgradeSoil {
			get {
				return this.subgradeSoil;
			}
			set {
				this.subgradeSoil = value;
			}
		}
		public short Steel {
			get {
				return this.steel;
			}
			set {
				this.steel = value;
			}
		}
		public short Spring {
			get {
				return this.spring;
			}
			set {
				this.spring = value;
			}
		}
		public IList<short> Slaves {
			get {
				return this.slaves;
			}
		}
		public short Restraint {
			get {
				return this.restraint;
			}
			set {
				this.restraint = value;
			}
		}
		public IList<short> SurfaceLoads {
			get {
				return this.surfaceLoads;
			}
		}
		public IList<short> NodalLoads {
			get {
				return this.nodalLoads;
			}
		}
		public short DesignParameter {
			get {
				return this.designParameter;
			}
			set {
				this.designParameter = value;
			}
		}
		public short Pile {
			get {
				return this.pile;
			}
			set {
				this.pile = value;
			}
		}
		public short Column {
			get {
				return this.column;
			}
			set {
				this.column = value;
			}
		}

        /// <summary>
        /// deserializes a <see cref = "GridElement" />
        /// </summary>
        public override void Deserialize(Archive archive) {
			base.Deserialize(archive);
			this.Pile = archive.ReadShort();
			this.Column = archive.ReadShort();
			this.Concrete = archive.ReadShort();
			this.DesignParameter = archive.ReadShort();
			// 52 bytes is 26 entries of two bytes each. Entry i comes from bytes 2i and 2i+1, so i
			// = 25 reads bytes 50 and 51. BitConverter uses the machine's byte order.
			byte[] buffer = new byte[52];
			archive.Read(buffer, buffer.Length);
            for (int i = 0; i < 26; i++){
		this.nodalLoads[i] = BitConverter.ToInt16(buffer, 2 * i);
			}
			this.Restraint = archive.ReadShort();
			// The same buffer is reused with only 6 bytes read, so just its first three entries
			// are decoded. Bytes 6 to 51 still hold nodal load data and are ignored.
			archive.Read(buffer, 6);
            for (int i2 = 0; i2 < 3; i2++){
		this.slaves[i2] = BitConverter.ToInt16(buffer, 2 * i2);
			}
			this.Spring = archive.ReadShort();
			this.Steel = archive.ReadShort();
			this.SubgradeSoil = archive.ReadShort();
			archive.Read(buffer, buffer.Length);
			for (int j = 0; j < 26; j++) {
				this.surfaceLoads[j] = BitConverter.ToInt16(buffer, 2 * j);
			}
			this.Thickness = archive.ReadShort();
		}
	}
}
