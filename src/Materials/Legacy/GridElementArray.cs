/*
 * Collection of GridElement records that also carries the grid's column and row counts.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("")]
	internal sealed class GridElementArray : ArchiveObjectArray<GridElement> {
		private int numberOfColumns;
		private int numberOfRows;
		public int NumberOfColumns {
			get {
				return this.numberOfColumns;
			}
			set {
				this.numberOfColumns = value;
			}
		}
		public int NumberOfRows {
			get {
				return this.numberOfRows;
			}
			set {
				this.numberOfRows = value;
			}
		}

        /// <summary>
        /// deserializes a <see cref = "GridElementArray" />
        /// </summary>
        public override void Deserialize(Archive archive) {
			base.Deserialize(archive);
			// The two counts follow the base read, columns first and then rows. They are stored as
			// read and not checked against anything here.
			this.NumberOfColumns = archive.ReadInt();
			this.NumberOfRows = archive.ReadInt();
        }
    }
}
