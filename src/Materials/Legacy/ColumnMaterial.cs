/*
 * Holds one column record (a label, a shape and four floats) and fills it from an archive stream.
 * Deserialize runs the base read first and then takes each value in turn. The reads must keep the
 * stored order, because moving one shifts every later value onto the wrong property.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
    /// <summary>
    /// Stores Information about a column
    /// </summary>
	[ArchiveClassName("MAT_Column")]
	internal sealed class ColumnMaterial : ArchiveObject {
		private string label;
		private ColumnShape shape;
		private float dimensionY;
		private float dimensionX;
		private float tributaryWidthX;
		private float tributaryWidthY;
		public string Label {
			get {
				return this.label;
			}
			set {
				this.label = value;
			}
		}
		public ColumnShape Shape {
			get {
				return this.shape;
			}
			set {
				this.shape = value;
			}
		}
		public float DimensionY {
			get {
				return this.dimensionY;
			}
			set {
				this.dimensionY = value;
			}
		}
		public float DimensionX {
			get {
				return this.dimensionX;
			}
			set {
				this.dimensionX = value;
			}
		}
		public float TributaryWidthX {
			get {
				return this.tributaryWidthX;
			}
			set {
				this.tributaryWidthX = value;
			}
		}
		public float TributaryWidthY {
			get {
				return this.tributaryWidthY;
			}
			set {
				this.tributaryWidthY = value;
			}
		}

        /// <summary>
        /// deserializes a <see cref = "ColumnMaterial" />
        /// </summary>
        public override void Deserialize(Archive archive) {
			base.Deserialize(archive);
			this.Label = archive.ReadString();
			// The shape arrives as an int and is cast without a range check, so a number with no
			// matching ColumnShape member is kept as it is.
			int shape = archive.ReadInt();
			this.Shape = (ColumnShape)shape;
			// X comes before Y in the stream, the reverse of the field declarations.
			this.DimensionX = archive.ReadFloat();
			this.DimensionY = archive.ReadFloat();
			this.TributaryWidthX = archive.ReadFloat();
			this.TributaryWidthY = archive.ReadFloat();
        }
    }
}
