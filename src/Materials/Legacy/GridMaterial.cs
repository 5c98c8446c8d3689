/*
 * Groups a grid's elements with its X and Y grid lines and reads all three from one archive
 * stream.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Grid")]
	internal sealed class GridMaterial : ArchiveObject {
		private readonly GridElementArray elements;
		private readonly GridLineArray xGridLines;
		private readonly GridLineArray yGridLines;
		/// <summary>
		/// Creating the three arrays here keeps the readonly fields non-null, so Deserialize can
		/// fill them in place.
		/// </summary>
		public GridMaterial() {
			this.elements = new GridElementArray();
			this.xGridLines = new GridLineArray();
			this.yGridLines = new GridLineArray();
		}
		public GridElementArray Elements {
			get {
				return this.elements;
			}
		}
		public GridLineArray XGridLines {
			get {
				return this.xGridLines;
			}
		}
		public GridLineArray YGridLines {
			get {
				return this.yGridLines;
			}
		}

        /// <summary>
        /// deserializes a <see cref = "GridMaterial" />
        /// </summary>
        public override void Deserialize(Archive archive) {
			base.Deserialize(archive);
			// Elements, then X lines, then Y lines are read back to back, so this order must match
			// the stream.
			this.Elements.Deserialize(archive);
			this.XGridLines.Deserialize(archive);
			this.YGridLines.Deserialize(archive);
        }
    }
}
