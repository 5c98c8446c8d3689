/*
 * Holds one design parameter record: a label, top and bottom X, Y and skew values, and a minimum
 * reinforcement value, all floats except the label. Deserialize reads the base part, then the
 * eight values one after another from the archive. The stream order starts with the bottom values,
 * puts the label fourth and ends with the top values, unlike the property order.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
    /// <summary>
    /// Stores Information about a Design Parameter
    /// </summary>
	[ArchiveClassName("MAT_DesPar")]
	internal sealed class DesignParameters : ArchiveObject {
		private string label;
		private float topX;
		private float topY;
		private float topSkew;
		private float bottomX;
		private float bottomY;
		private float bottomSkew;
		private float minimumReinforcement;
		public string Label {
			get {
				return this.label;
			}
			set {
				this.label = value;
			}
		}
		public float TopX {
			get {
				return this.topX;
			}
			set {
				this.topX = value;
			}
		}
		public float TopY {
			get {
				return this.topY;
			}
			set {
				this.topY = value;
			}
		}
		public float TopSkew {
			get {
				return this.topSkew;
			}
			set {
				this.topSkew = value;
			}
		}
		public float BottomX {
			get {
				return this.bottomX;
			}
			set {
				this.bottomX = value;
			}
		}
		public float BottomY {
			get {
				return this.bottomY;
			}
			set {
				this.bottomY = value;
			}
		}
		public float BottomSkew {
			get {
				return this.bottomSkew;
			}
			set {
				this.bottomSkew = value;
			}
		}
		public float MinimumReinforcement {
			get {
				return this.minimumReinforcement;
			}
			set {
				this.minimumReinforcement = value;
			}
		}
        /// <summary>
        /// deserializes a <see cref = "DesignParameters" />
        /// </summary>
        public override void Deserialize(Archive archive) {
			base.Deserialize(archive);
			// Each read takes the next value, so swapping two of the float reads moves data
			// between fields without raising any error, since both sides are floats.
			this.BottomSkew = archive.ReadFloat();
			this.BottomX = archive.ReadFloat();
			this.BottomY = archive.ReadFloat();
			this.Label = archive.ReadString();
			this.MinimumReinforcement = archive.ReadFloat();
			this.TopSkew = archive.ReadFloat();
			this.TopX = archive.ReadFloat();
			this.TopY = archive.ReadFloat();
        }
    }
}
