/*
 * Holds a set of display and program settings as short values, one per property, with no reading
 * or writing code of its own. Twenty-four properties carry a BitField attribute with two numbers.
 * The first numbers run from 0 to 31, and each equals the previous pair's first plus second, so
 * together the pairs cover 32 positions with no gap or overlap. ShowNodeNumbersAsCoordinates, the
 * last property, has no such attribute.
 */
namespace Materials.Legacy {
	internal sealed class ViewSettings {
		/// <summary>
		/// The backing fields are declared in the same order as the attribute positions of their
		/// properties.
		/// </summary>
		private short unit;
		private short code;
		private short foundation;
		private short self;
		private short black;
		private short gridPen;
		private short displayElementNumbers;
		private short displayNodeNumbers;
		private short precision;
		private short autoSave;
		private short contour;
		private short contourLimitedByMaxMin;
		private short blackWhiteContours;
		private short legendPosition;
		private short printerResource;
		private short saveCombinations;
		private short dataChanged;
		private short contourType;
		private short showColumn;
		private short showPiles;
		private short showNodeNumberPile;
		private short showNodeNumberLoads;
		private short showNodeNumberRestraint;
		private short showNodeNumberColumn;
		private short showNodeNumbersAsCoordinates;
		/// <summary>
		/// Unit starts the sequence at 0 with a second number of 1, so Code starts at 1.
		/// </summary>
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(0, 1)]
		public short Unit {
			get {
				return this.unit;
			}
			// Setters store any short as given; nothing in this class limits a value to the span
			// its attribute names, such as 1 for Unit.
			set {
				this.unit = value;
			}
		}
		/// <summary>
		/// Code has a second number of 3, which is why the next property, Foundation, starts at 4
		/// rather than 2.
		/// </summary>
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(1, 3)]
		public short Code {
			get {
				return this.code;
			}
			set {
				this.code = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(4, 1)]
		public short Foundation {
			get {
				return this.foundation;
			}
			set {
				this.foundation = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(5, 1)]
		public short Self {
			get {
				return this.self;
			}
			set {
				this.self = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(6, 1)]
		public short Black {
			get {
				return this.black;
			}
			set {
				this.black = value;
			}
		}
		/// <summary>
		/// GridPen also spans 3 positions, starting at 7, so DisplayElementNumbers follows at 10.
		/// </summary>
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(7, 3)]
		public short GridPen {
			get {
				return this.gridPen;
			}
			set {
				this.gridPen = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(10, 1)]
		public short DisplayElementNumbers {
			get {
				return this.displayElementNumbers;
			}
			set {
				this.displayElementNumbers = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(11, 1)]
		public short DisplayNodeNumbers {
			get {
				return this.displayNodeNumbers;
			}
			set {
				this.displayNodeNumbers = value;
			}
		}
		/// <summary>
		/// Precision is one of two properties with a second number of 2, taking positions 12 and
		/// 13; AutoSave follows at 14.
		/// </summary>
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(12, 2)]
		public short Precision {
			get {
				return this.precision;
			}
			set {
				this.precision = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(14, 1)]
		public short AutoSave {
			get {
				return this.autoSave;
			}
			set {
				this.autoSave = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(15, 1)]
		public short Contour {
			get {
				return this.contour;
			}
			set {
				this.contour = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(16, 1)]
		public short ContourLimitedByMaxMin {
			get {
				return this.contourLimitedByMaxMin;
			}
			set {
				this.contourLimitedByMaxMin = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(17, 1)]
		public short BlackWhiteContours {
			get {
				return this.blackWhiteContours;
			}
			set {
				this.blackWhiteContours = value;
			}
		}
		/// <summary>
		/// LegendPosition covers 18 to 20, the third and last span of 3 after Code and GridPen.
		/// </summary>
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(18, 3)]
		public short LegendPosition {
			get {
				return this.legendPosition;
			}
			set {
				this.legendPosition = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(21, 1)]
		public short PrinterResource {
			get {
				return this.printerResource;
			}
			set {
				this.printerResource = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(22, 1)]
		public short SaveCombinations {
			get {
				return this.saveCombinations;
			}
			set {
				this.saveCombinations = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(23, 1)]
		public short DataChanged {
			get {
				return this.dataChanged;
			}
			set {
				this.dataChanged = value;
			}
		}
		/// <summary>
		/// ContourType covers 24 and 25, so ShowColumn starts at 26.
		/// </summary>
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(24, 2)]
		public short ContourType {
			get {
				return this.contourType;
			}
			set {
				this.contourType = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(26, 1)]
		public short ShowColumn {
			get {
				return this.showColumn;
			}
			set {
				this.showColumn = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(27, 1)]
		public short ShowPiles {
			get {
				return this.showPiles;
			}
			set {
				this.showPiles = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(28, 1)]
		public short ShowNodeNumberPile {
			get {
				return this.showNodeNumberPile;
			}
			set {
				this.showNodeNumberPile = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(29, 1)]
		public short ShowNodeNumberLoads {
			get {
				return this.showNodeNumberLoads;
			}
			set {
				this.showNodeNumberLoads = value;
			}
		}
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(30, 1)]
		public short ShowNodeNumberRestraint {
			get {
				return this.showNodeNumberRestraint;
			}
			set {
				this.showNodeNumberRestraint = value;
			}
		}
		/// <summary>
		/// ShowNodeNumberColumn, at 31 with a span of 1, fills the last of the 32 positions.
		/// </summary>
		[MeldaZa.CoreAssets.Infrastructure.IO.BitField(31, 1)]
		public short ShowNodeNumberColumn {
			get {
				return this.showNodeNumberColumn;
			}
			set {
				this.showNodeNumberColumn = value;
			}
		}
		/// <summary>
		/// With all 32 positions taken, this property has no BitField attribute and sits outside
		/// the numbered sequence.
		/// </summary>
		public short ShowNodeNumbersAsCoordinates {
			get {
				return this.showNodeNumbersAsCoordinates;
			}
			set {
				this.showNodeNumbersAsCoordinates = value;
			}
		}
	}
}
