/*
 * Two fixed-width grid row classes store a text string, a CellValue and a background brush for
 * each column, each in its own field behind a public property. The six protected overrides of
 * GridRowBase turn an integer column index into the matching property through a switch. Every
 * getter and setter returns true when the index names a column of that row and false otherwise,
 * and an out-of-range read yields null. SevenColumnRow answers indexes 0 to 6 and EightColumnRow
 * answers 0 to 7. The two classes share no state.
 */
using System.Windows;


namespace App.Grid
{
	#region Structures

	/// <summary>
	/// Holds the data for columns 0 to 6 only. Each column has three independent slots (text,
	/// value, brush), and setting one never touches the other two, so text and value can disagree
	/// unless the caller keeps them in step.
	/// </summary>
	internal sealed class SevenColumnRow : GridRowBase
	{
		/// <summary>
		/// Backing fields for CellText0 to CellText6. They stay null until a setter or SetText
		/// assigns them.
		/// </summary>
		private string text0;

		private string text1;

		private string text2;

		private string text3;

		private string text4;

		private string text5;

		private string text6;

		/// <summary>
		/// Backing fields for the value properties. An unset column reads back as null, yet
		/// GetValue still returns true for it, so a null result alone does not show that the index
		/// was invalid.
		/// </summary>
		private CellValue value0;

		private CellValue value1;

		private CellValue value2;

		private CellValue value3;

		private CellValue value4;

		private CellValue value5;

		private CellValue value6;

		/// <summary>
		/// Per-column brushes, null until assigned. GetBackground passes a null brush through with
		/// a true result.
		/// </summary>
		private System.Windows.Media.Brush background0;

		private System.Windows.Media.Brush background1;

		private System.Windows.Media.Brush background2;

		private System.Windows.Media.Brush background3;

		private System.Windows.Media.Brush background4;

		private System.Windows.Media.Brush background5;

		private System.Windows.Media.Brush background6;

		/// <summary>
		/// The text properties only pass values through. The setters assign without validation and
		/// raise no change notification, so a bound view will not refresh from these alone.
		/// </summary>
		public string CellText0
		{
			get
			{
				return text0;
			}
			set
			{
				text0 = value;
			}
		}

		public string CellText1
		{
			get
			{
				return text1;
			}
			set
			{
				text1 = value;
			}
		}

		public string CellText2
		{
			get
			{
				return text2;
			}
			set
			{
				text2 = value;
			}
		}

		public string CellText3
		{
			get
			{
				return text3;
			}
			set
			{
				text3 = value;
			}
		}

		public string CellText4
		{
			get
			{
				return text4;
			}
			set
			{
				text4 = value;
			}
		}

		public string CellText5
		{
			get
			{
				return text5;
			}
			set
			{
				text5 = value;
			}
		}

		public string CellText6
		{
			get
			{
				return text6;
			}
			set
			{
				text6 = value;
			}
		}

		/// <summary>
		/// The two-digit suffix in each value property name matches the case label that selects it
		/// in GetValue and SetValue. For example, Column_04_Value is case 4.
		/// </summary>
		public CellValue Column_00_Value
		{
			get
			{
				return value0;
			}
			set
			{
				value0 = value;
			}
		}

		public CellValue Column_01_Value
		{
			get
			{
				return value1;
			}
			set
			{
				value1 = value;
			}
		}

		public CellValue Column_02_Value
		{
			get
			{
				return value2;
			}
			set
			{
				value2 = value;
			}
		}

		public CellValue Column_03_Value
		{
			get
			{
				return value3;
			}
			set
			{
				value3 = value;
			}
		}

		public CellValue Column_04_Value
		{
			get
			{
				return value4;
			}
			set
			{
				value4 = value;
			}
		}

		public CellValue Column_05_Value
		{
			get
			{
				return value5;
			}
			set
			{
				value5 = value;
			}
		}

		public CellValue Column_06_Value
		{
			get
			{
				return value6;
			}
			set
			{
				value6 = value;
			}
		}

		/// <summary>
		/// The background properties follow the same index-to-suffix pattern as the value
		/// properties and store the brush reference as given.
		/// </summary>
		public System.Windows.Media.Brush Column_00_Background
		{
			get
			{
				return background0;
			}
			set
			{
				background0 = value;
			}
		}

		public System.Windows.Media.Brush Column_01_Background
		{
			get
			{
				return background1;
			}
			set
			{
				background1 = value;
			}
		}

		public System.Windows.Media.Brush Column_02_Background
		{
			get
			{
				return background2;
			}
			set
			{
				background2 = value;
			}
		}

		public System.Windows.Media.Brush Column_03_Background
		{
			get
			{
				return background3;
			}
			set
			{
				background3 = value;
			}
		}

		public System.Windows.Media.Brush Column_04_Background
		{
			get
			{
				return background4;
			}
			set
			{
				background4 = value;
			}
		}

		public System.Windows.Media.Brush Column_05_Background
		{
			get
			{
				return background5;
			}
			set
			{
				background5 = value;
			}
		}

		public System.Windows.Media.Brush Column_06_Background
		{
			get
			{
				return background6;
			}
			set
			{
				background6 = value;
			}
		}

		/// <summary>
		/// Reads the value slot for a column index. Column 3 yields Column_03_Value and true.
		/// Column 7 or -1 falls to default, which yields null and false.
		/// </summary>
		protected override bool GetValue(int column, out CellValue cellValue)
		{
			// found starts true and only the default branch clears it, so each listed case reports
			// success without setting it again.
			bool found = true;
			switch (column)
			{
			// Listing default first does not change matching, because C# picks a case by its
			// label, not its position.
			default:
				cellValue = null;
				found = false;
				break;
			case 0:
				cellValue = Column_00_Value;
				break;
			case 1:
				cellValue = Column_01_Value;
				break;
			case 2:
				cellValue = Column_02_Value;
				break;
			case 3:
				cellValue = Column_03_Value;
				break;
			case 4:
				cellValue = Column_04_Value;
				break;
			case 5:
				cellValue = Column_05_Value;
				break;
			case 6:
				cellValue = Column_06_Value;
				break;
			}
			return found;
		}

		/// <summary>
		/// Writes the value slot for an index. An out-of-range index changes nothing and returns
		/// false. A null cellValue is stored as given, which clears that column's value.
		/// </summary>
		protected override bool SetValue(int column, CellValue cellValue)
		{
			bool found = true;
			switch (column)
			{
			default:
				found = false;
				break;
			case 0:
				Column_00_Value = cellValue;
				break;
			case 1:
				Column_01_Value = cellValue;
				break;
			case 2:
				Column_02_Value = cellValue;
				break;
			case 3:
				Column_03_Value = cellValue;
				break;
			case 4:
				Column_04_Value = cellValue;
				break;
			case 5:
				Column_05_Value = cellValue;
				break;
			case 6:
				Column_06_Value = cellValue;
				break;
			}
			return found;
		}

		/// <summary>
		/// Mirrors GetValue for the text slots. Index 6 returns CellText6 and true, and index 7
		/// returns null and false.
		/// </summary>
		protected override bool GetText(int column, out string text)
		{
			bool found = true;
			switch (column)
			{
			default:
				text = null;
				found = false;
				break;
			case 0:
				text = CellText0;
				break;
			case 1:
				text = CellText1;
				break;
			case 2:
				text = CellText2;
				break;
			case 3:
				text = CellText3;
				break;
			case 4:
				text = CellText4;
				break;
			case 5:
				text = CellText5;
				break;
			case 6:
				text = CellText6;
				break;
			}
			return found;
		}

		/// <summary>
		/// Writes the text slot. Indexes outside 0 to 6 are ignored, and false tells the caller so.
		/// </summary>
		protected override bool SetText(int column, string text)
		{
			bool found = true;
			switch (column)
			{
			default:
				found = false;
				break;
			case 0:
				CellText0 = text;
				break;
			case 1:
				CellText1 = text;
				break;
			case 2:
				CellText2 = text;
				break;
			case 3:
				CellText3 = text;
				break;
			case 4:
				CellText4 = text;
				break;
			case 5:
				CellText5 = text;
				break;
			case 6:
				CellText6 = text;
				break;
			}
			return found;
		}

		/// <summary>
		/// An out parameter must be assigned on every path, which is why the default branch sets
		/// brush to null before returning false.
		/// </summary>
		protected override bool GetBackground(int column, out System.Windows.Media.Brush brush)
		{
			bool found = true;
			switch (column)
			{
			default:
				found = false;
				brush = null;
				break;
			case 0:
				brush = Column_00_Background;
				break;
			case 1:
				brush = Column_01_Background;
				break;
			case 2:
				brush = Column_02_Background;
				break;
			case 3:
				brush = Column_03_Background;
				break;
			case 4:
				brush = Column_04_Background;
				break;
			case 5:
				brush = Column_05_Background;
				break;
			case 6:
				brush = Column_06_Background;
				break;
			}
			return found;
		}

		/// <summary>
		/// Stores a brush for a column and returns false without side effects when the index is not
		/// 0 to 6.
		/// </summary>
		protected override bool SetBackground(int column, System.Windows.Media.Brush brush)
		{
			bool found = true;
			switch (column)
			{
			default:
				found = false;
				break;
			case 0:
				Column_00_Background = brush;
				break;
			case 1:
				Column_01_Background = brush;
				break;
			case 2:
				Column_02_Background = brush;
				break;
			case 3:
				Column_03_Background = brush;
				break;
			case 4:
				Column_04_Background = brush;
				break;
			case 5:
				Column_05_Background = brush;
				break;
			case 6:
				Column_06_Background = brush;
				break;
			}
			return found;
		}
	}

	/// <summary>
	/// Same layout as SevenColumnRow with an eighth column. Each column needs a field, a property
	/// and a case in all six overrides, so adding or removing a column means editing all of them
	/// together, or one accessor will report false for an index the others accept.
	/// </summary>
	internal sealed class EightColumnRow : GridRowBase
	{
		private string text0;

		private string text1;

		private string text2;

		private string text3;

		private string text4;

		private string text5;

		private string text6;

		/// <summary>
		/// The extra text slot, reachable through index 7 in GetText and SetText.
		/// </summary>
		private string text7;

		private CellValue value0;

		private CellValue value1;

		private CellValue value2;

		private CellValue value3;

		private CellValue value4;

		private CellValue value5;

		private CellValue value6;

		/// <summary>
		/// The extra value slot behind Column_07_Value. Like the others, it reads null with a true
		/// result until it is set.
		/// </summary>
		private CellValue value7;

		private System.Windows.Media.Brush background0;

		private System.Windows.Media.Brush background1;

		private System.Windows.Media.Brush background2;

		private System.Windows.Media.Brush background3;

		private System.Windows.Media.Brush background4;

		private System.Windows.Media.Brush background5;

		private System.Windows.Media.Brush background6;

		/// <summary>
		/// The extra brush slot for index 7.
		/// </summary>
		private System.Windows.Media.Brush background7;

		public string CellText0
		{
			get
			{
				return text0;
			}
			set
			{
				text0 = value;
			}
		}

		public string CellText1
		{
			get
			{
				return text1;
			}
			set
			{
				text1 = value;
			}
		}

		public string CellText2
		{
			get
			{
				return text2;
			}
			set
			{
				text2 = value;
			}
		}

		public string CellText3
		{
			get
			{
				return text3;
			}
			set
			{
				text3 = value;
			}
		}

		public string CellText4
		{
			get
			{
				return text4;
			}
			set
			{
				text4 = value;
			}
		}

		public string CellText5
		{
			get
			{
				return text5;
			}
			set
			{
				text5 = value;
			}
		}

		public string CellText6
		{
			get
			{
				return text6;
			}
			set
			{
				text6 = value;
			}
		}

		public string CellText7
		{
			get
			{
				return text7;
			}
			set
			{
				text7 = value;
			}
		}

		public CellValue Column_00_Value
		{
			get
			{
				return value0;
			}
			set
			{
				value0 = value;
			}
		}

		public CellValue Column_01_Value
		{
			get
			{
				return value1;
			}
			set
			{
				value1 = value;
			}
		}

		public CellValue Column_02_Value
		{
			get
			{
				return value2;
			}
			set
			{
				value2 = value;
			}
		}

		public CellValue Column_03_Value
		{
			get
			{
				return value3;
			}
			set
			{
				value3 = value;
			}
		}

		public CellValue Column_04_Value
		{
			get
			{
				return value4;
			}
			set
			{
				value4 = value;
			}
		}

		public CellValue Column_05_Value
		{
			get
			{
				return value5;
			}
			set
			{
				value5 = value;
			}
		}

		public CellValue Column_06_Value
		{
			get
			{
				return value6;
			}
			set
			{
				value6 = value;
			}
		}

		public CellValue Column_07_Value
		{
			get
			{
				return value7;
			}
			set
			{
				value7 = value;
			}
		}

		public System.Windows.Media.Brush Column_00_Background
		{
			get
			{
				return background0;
			}
			set
			{
				background0 = value;
			}
		}

		public System.Windows.Media.Brush Column_01_Background
		{
			get
			{
				return background1;
			}
			set
			{
				background1 = value;
			}
		}

		public System.Windows.Media.Brush Column_02_Background
		{
			get
			{
				return background2;
			}
			set
			{
				background2 = value;
			}
		}

		public System.Windows.Media.Brush Column_03_Background
		{
			get
			{
				return background3;
			}
			set
			{
				background3 = value;
			}
		}

		public System.Windows.Media.Brush Column_04_Background
		{
			get
			{
				return background4;
			}
			set
			{
				background4 = value;
			}
		}

		public System.Windows.Media.Brush Column_05_Background
		{
			get
			{
				return background5;
			}
			set
			{
				background5 = value;
			}
		}

		public System.Windows.Media.Brush Column_06_Background
		{
			get
			{
				return background6;
			}
			set
			{
				background6 = value;
			}
		}

		public System.Windows.Media.Brush Column_07_Background
		{
			get
			{
				return background7;
			}
			set
			{
				background7 = value;
			}
		}

		/// <summary>
		/// Reads a value by index. Column 7 yields Column_07_Value and true. Column 8 falls to
		/// default, which yields null and false.
		/// </summary>
		protected override bool GetValue(int column, out CellValue cellValue)
		{
			bool found = true;
			// found is cleared only in default, so each of the eight cases returns true.
			switch (column)
			{
			default:
				cellValue = null;
				found = false;
				break;
			case 0:
				cellValue = Column_00_Value;
				break;
			case 1:
				cellValue = Column_01_Value;
				break;
			case 2:
				cellValue = Column_02_Value;
				break;
			case 3:
				cellValue = Column_03_Value;
				break;
			case 4:
				cellValue = Column_04_Value;
				break;
			case 5:
				cellValue = Column_05_Value;
				break;
			case 6:
				cellValue = Column_06_Value;
				break;
			case 7:
				cellValue = Column_07_Value;
				break;
			}
			return found;
		}

		/// <summary>
		/// Writes a value for indexes 0 to 7. Any other index leaves all fields untouched and
		/// returns false.
		/// </summary>
		protected override bool SetValue(int column, CellValue cellValue)
		{
			bool found = true;
			switch (column)
			{
			default:
				found = false;
				break;
			case 0:
				Column_00_Value = cellValue;
				break;
			case 1:
				Column_01_Value = cellValue;
				break;
			case 2:
				Column_02_Value = cellValue;
				break;
			case 3:
				Column_03_Value = cellValue;
				break;
			case 4:
				Column_04_Value = cellValue;
				break;
			case 5:
				Column_05_Value = cellValue;
				break;
			case 6:
				Column_06_Value = cellValue;
				break;
			case 7:
				Column_07_Value = cellValue;
				break;
			}
			return found;
		}

		/// <summary>
		/// Reads text by index with the same true/false contract as GetValue. A true result can
		/// still carry null text for a column that was never set.
		/// </summary>
		protected override bool GetText(int column, out string text)
		{
			bool found = true;
			switch (column)
			{
			default:
				text = null;
				found = false;
				break;
			case 0:
				text = CellText0;
				break;
			case 1:
				text = CellText1;
				break;
			case 2:
				text = CellText2;
				break;
			case 3:
				text = CellText3;
				break;
			case 4:
				text = CellText4;
				break;
			case 5:
				text = CellText5;
				break;
			case 6:
				text = CellText6;
				break;
			case 7:
				text = CellText7;
				break;
			}
			return found;
		}

		/// <summary>
		/// Writes text for indexes 0 to 7. A null text clears that column's text without affecting
		/// its value or brush.
		/// </summary>
		protected override bool SetText(int column, string text)
		{
			bool found = true;
			switch (column)
			{
			default:
				found = false;
				break;
			case 0:
				CellText0 = text;
				break;
			case 1:
				CellText1 = text;
				break;
			case 2:
				CellText2 = text;
				break;
			case 3:
				CellText3 = text;
				break;
			case 4:
				CellText4 = text;
				break;
			case 5:
				CellText5 = text;
				break;
			case 6:
				CellText6 = text;
				break;
			case 7:
				CellText7 = text;
				break;
			}
			return found;
		}

		/// <summary>
		/// Default must assign brush before returning because it is an out parameter. Index 8
		/// therefore gives null and false.
		/// </summary>
		protected override bool GetBackground(int column, out System.Windows.Media.Brush brush)
		{
			bool found = true;
			switch (column)
			{
			default:
				found = false;
				brush = null;
				break;
			case 0:
				brush = Column_00_Background;
				break;
			case 1:
				brush = Column_01_Background;
				break;
			case 2:
				brush = Column_02_Background;
				break;
			case 3:
				brush = Column_03_Background;
				break;
			case 4:
				brush = Column_04_Background;
				break;
			case 5:
				brush = Column_05_Background;
				break;
			case 6:
				brush = Column_06_Background;
				break;
			case 7:
				brush = Column_07_Background;
				break;
			}
			return found;
		}

		/// <summary>
		/// Stores a brush for indexes 0 to 7 and reports false for any other index.
		/// </summary>
		protected override bool SetBackground(int column, System.Windows.Media.Brush brush)
		{
			bool found = true;
			switch (column)
			{
			default:
				found = false;
				break;
			case 0:
				Column_00_Background = brush;
				break;
			case 1:
				Column_01_Background = brush;
				break;
			case 2:
				Column_02_Background = brush;
				break;
			case 3:
				Column_03_Background = brush;
				break;
			case 4:
				Column_04_Background = brush;
				break;
			case 5:
				Column_05_Background = brush;
				break;
			case 6:
				Column_06_Background = brush;
				break;
			case 7:
				Column_07_Background = brush;
				break;
			}
			return found;
		}
	}
	#endregion
}
