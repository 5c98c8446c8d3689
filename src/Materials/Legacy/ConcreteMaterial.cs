/*
 * Holds one concrete record (a label, four floats and a byte) and fills it from an archive stream.
 * Deserialize reads the base part first, then each value in a fixed order that differs from the
 * property order, with the label placed between two float pairs. The calls must stay in this
 * sequence or every later value lands on the wrong property.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Concrete")]
	internal sealed class ConcreteMaterial : ArchiveObject {
		private string label;
		private float youngModulus;
		private float compressiveStrength;
		private float poissonRatio;
		private float unitWeight;
		private byte isPrecast;
		public string Label {
			get {
				return this.label;
			}
			set {
				this.label = value;
			}
		}
		public float YoungModulus {
			get {
				return this.youngModulus;
			}
			set {
				this.youngModulus = value;
			}
		}
		public float CompressiveStrength {
			get {
				return this.compressiveStrength;
			}
			set {
				this.compressiveStrength = value;
			}
		}
		public float PoissonRatio {
			get {
				return this.poissonRatio;
			}
			set {
				this.poissonRatio = value;
			}
		}
		public float UnitWeight {
			get {
				return this.unitWeight;
			}
			set {
				this.unitWeight = value;
			}
		}
		public byte IsPrecast {
			get {
				return this.isPrecast;
			}
			set {
				this.isPrecast = value;
			}
		}
        /// <summary>
        /// deserializes a <see cref = "ConcreteMaterial" />
        /// </summary>
        public override void Deserialize(Archive archive) {
			base.Deserialize(archive);
			this.YoungModulus = archive.ReadFloat();
			this.CompressiveStrength = archive.ReadFloat();
			this.Label = archive.ReadString();
			this.PoissonRatio = archive.ReadFloat();
			this.UnitWeight = archive.ReadFloat();
			// IsPrecast is kept as the raw byte read, with no conversion to bool.
			this.IsPrecast = archive.ReadByte();
        }
    }
}
