using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy.Model.Entities {
    /// <summary>
    /// Stores Information about a Grid Line
    /// </summary>
	[ArchiveClassName("MAT_Grid_Line")]
	internal sealed class GridLine : ArchiveObject {
		private float coordinate;
		public float Coordinate {
			get {
				return this.coordinate;
			}
			set {
				this.coordinate = value;
			}
		}

        /// <summary>
        /// deserializes a <see cref = "GridLine" />
        /// </summary>
        public override void Deserialize(Archive archive) {
			// A grid line record holds only one float after the base data.
			base.Deserialize(archive);
			this.Coordinate = archive.ReadFloat();
        }
    }
}
