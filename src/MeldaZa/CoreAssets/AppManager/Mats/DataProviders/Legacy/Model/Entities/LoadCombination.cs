/*
 * Holds one load combination read from an archive: 26 float factors, then a label, a kind, a save
 * byte and an int of flags, in that stream order.
 */
using Materials.Legacy;
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy.Model.Entities {
	[ArchiveClassName("MAT_Combo")]
	internal sealed class LoadCombination : ArchiveObject {
		private CombinationKind loadCombinationLevel;
		private string label;
		private readonly float[] factor;
		private byte save;
		private int flags;
		public LoadCombination() {
			this.factor = new float[26];
		}
		public CombinationKind LoadCombinationLevel {
			get {
				return this.loadCombinationLevel;
			}
			set {
				this.loadCombinationLevel = value;
			}
		}
		public string Label {
			get {
				return this.label;
			}
			set {
				this.label = value;
			}
		}
		/// <summary>
		/// Factor returns the array itself, so callers can change entries but cannot replace or
		/// resize it.
		/// </summary>
		public float[] Factor {
			get {
				return this.factor;
			}
		}
		public byte Save {
			get {
				return this.save;
			}
			set {
				this.save = value;
			}
		}
		public int Flags {
			get {
				return this.flags;
			}
			set {
				this.flags = value;
			}
		}

        public override void Deserialize(Archive archive) {
            base.Deserialize(archive);
            for (int i = 0; i < 26; i++){
				this.Factor[i] = archive.ReadFloat();
			}
			this.Label = archive.ReadString();
            // The kind is read as an int and cast without a range check, so an undefined number is
            // kept as it is.
            int level = archive.ReadInt();
            this.LoadCombinationLevel = (CombinationKind)level;
            this.Save = archive.ReadByte();
            this.Flags = archive.ReadInt();
        }
    }
}
