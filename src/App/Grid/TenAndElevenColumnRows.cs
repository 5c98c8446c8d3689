/*
 * Two fixed-width grid rows keep, for each column, a display string, a CellValue and a WPF
 * background brush, each in its own field. Each row exposes those fields as plain properties and
 * also through six index-based overrides of GridRowBase. Each override maps a zero-based column
 * number onto the matching property with a switch. The getter and setter for one kind use the same
 * backing field, so something written by index can be read back by property and the other way
 * round. Column numbers outside the row's range (0 to 9 for the ten-column row, 0 to 10 for the
 * eleven-column row) return false and change nothing. The two classes differ only in the extra
 * column 10.
 */
namespace App.Grid
{
	/// <summary>
	/// Holds ten columns, numbered 0 through 9, for one grid row. A column's text, value and brush
	/// are separate slots, and none is derived from another here. Setting a column's text leaves
	/// its value and background as they were, so a caller that wants them to agree must set each
	/// one.
	/// </summary>
	internal sealed class TenColumnRow : GridRowBase
	{
		/// <summary>
		/// Text slots stay null until SetText or the matching ColumnNNText property stores
		/// something. Nothing in this class fills them from the CellValue slots.
		/// </summary>
		private string column00Text;

		private string column01Text;

		private string column02Text;

		private string column03Text;

		private string column04Text;

		private string column05Text;

		private string column06Text;

		private string column07Text;

		private string column08Text;

		private string column09Text;

		/// <summary>
		/// Value slots start as null. Both the Column_NN_Value properties and GetValue/SetValue
		/// reach them, and the NN in a property's name is the same number as the switch case that
		/// reads or writes it.
		/// </summary>
		private CellValue column00Value;

		private CellValue column01Value;

		private CellValue column02Value;

		private CellValue column03Value;

		private CellValue column04Value;

		private CellValue column05Value;

		private CellValue column06Value;

		private CellValue column07Value;

		private CellValue column08Value;

		private CellValue column09Value;

		/// <summary>
		/// Brush slots start as null and hold whatever reference is assigned. Brush is a reference
		/// type, so a brush assigned to two columns is the same object in both fields.
		/// </summary>
		private System.Windows.Media.Brush column00Background;

		private System.Windows.Media.Brush column01Background;

		private System.Windows.Media.Brush column02Background;

		private System.Windows.Media.Brush column03Background;

		private System.Windows.Media.Brush column04Background;

		private System.Windows.Media.Brush column05Background;

		private System.Windows.Media.Brush column06Background;

		private System.Windows.Media.Brush column07Background;

		private System.Windows.Media.Brush column08Background;

		private System.Windows.Media.Brush column09Background;

		/// <summary>
		/// The properties only read and write the backing field. They check nothing and raise no
		/// event, so null is accepted and is what the index-based getters will then report.
		/// </summary>
		public string Column00Text { get => column00Text; set => column00Text = value; }

		public string Column01Text { get => column01Text; set => column01Text = value; }

		public string Column02Text { get => column02Text; set => column02Text = value; }

		public string Column03Text { get => column03Text; set => column03Text = value; }

		public string Column04Text { get => column04Text; set => column04Text = value; }

		public string Column05Text { get => column05Text; set => column05Text = value; }

		public string Column06Text { get => column06Text; set => column06Text = value; }

		public string Column07Text { get => column07Text; set => column07Text = value; }

		public string Column08Text { get => column08Text; set => column08Text = value; }

		public string Column09Text { get => column09Text; set => column09Text = value; }

		/// <summary>
		/// The value properties put underscores around the column number and the text properties do
		/// not, but both spellings use the same zero-based column index as the switches below.
		/// </summary>
		public CellValue Column_00_Value { get => column00Value; set => column00Value = value; }

		public CellValue Column_01_Value { get => column01Value; set => column01Value = value; }

		public CellValue Column_02_Value { get => column02Value; set => column02Value = value; }

		public CellValue Column_03_Value { get => column03Value; set => column03Value = value; }

		public CellValue Column_04_Value { get => column04Value; set => column04Value = value; }

		public CellValue Column_05_Value { get => column05Value; set => column05Value = value; }

		public CellValue Column_06_Value { get => column06Value; set => column06Value = value; }

		public CellValue Column_07_Value { get => column07Value; set => column07Value = value; }

		public CellValue Column_08_Value { get => column08Value; set => column08Value = value; }

		public CellValue Column_09_Value { get => column09Value; set => column09Value = value; }

		/// <summary>
		/// Background properties use the same underscore spelling as the value properties. They are
		/// the storage that GetBackground and SetBackground read and write.
		/// </summary>
		public System.Windows.Media.Brush Column_00_Background { get => column00Background; set => column00Background = value; }

		public System.Windows.Media.Brush Column_01_Background { get => column01Background; set => column01Background = value; }

		public System.Windows.Media.Brush Column_02_Background { get => column02Background; set => column02Background = value; }

		public System.Windows.Media.Brush Column_03_Background { get => column03Background; set => column03Background = value; }

		public System.Windows.Media.Brush Column_04_Background { get => column04Background; set => column04Background = value; }

		public System.Windows.Media.Brush Column_05_Background { get => column05Background; set => column05Background = value; }

		public System.Windows.Media.Brush Column_06_Background { get => column06Background; set => column06Background = value; }

		public System.Windows.Media.Brush Column_07_Background { get => column07Background; set => column07Background = value; }

		public System.Windows.Media.Brush Column_08_Background { get => column08Background; set => column08Background = value; }

		public System.Windows.Media.Brush Column_09_Background { get => column09Background; set => column09Background = value; }

		/// <summary>
		/// Looks up the CellValue for a zero-based column by switching on the number and reading
		/// the matching property. It returns true whenever the column exists in this row, even if
		/// the stored value is null. For example, a new row asked for column 3 gives true with a
		/// null value.
		/// </summary>
		protected override bool GetValue(
			int column,
			out CellValue value)
		{
			// Starts as true so that each numbered case only has to assign the output, and only
			// the default branch sets it to false.
			bool handled = true;
			switch (column)
			{
				// The default branch is written first, but C# chooses a switch section by its
				// label, not its position. It still runs only for numbers without a case, such as
				// -1 or 10.
				default:
					{
						// An out parameter must be assigned on every path before the method
						// returns, so the unmatched branch sets it to null.
						value = null;
						handled = false;

						break;
					}

				case 0:
					{
						value = this.Column_00_Value;

						break;
					}

				case 1:
					{
						value = this.Column_01_Value;

						break;
					}

				case 2:
					{
						value = this.Column_02_Value;

						break;
					}

				case 3:
					{
						value = this.Column_03_Value;

						break;
					}

				case 4:
					{
						value = this.Column_04_Value;

						break;
					}

				case 5:
					{
						value = this.Column_05_Value;

						break;
					}

				case 6:
					{
						value = this.Column_06_Value;

						break;
					}

				case 7:
					{
						value = this.Column_07_Value;

						break;
					}

				case 8:
					{
						value = this.Column_08_Value;

						break;
					}

				// Case 9 is the last column of this row. Column 10 on a ten-column row goes to
				// default and gives false with null.
				case 9:
					{
						value = this.Column_09_Value;

						break;
					}
			}
			// The result tells the caller whether the column number belongs to this row. It says
			// nothing about whether the stored value is set.
			return handled;
		}

		/// <summary>
		/// Stores a CellValue in the column's slot, overwriting the old one, and returns true for
		/// columns 0 to 9. A null value is stored like any other and clears the slot.
		/// </summary>
		protected override bool SetValue(
			int column,
			CellValue value)
		{
			bool handled = true;
			switch (column)
			{
				// For an unknown column the incoming value is dropped, no field changes, and the
				// method returns false, so a caller can tell the write did not land.
				default:
					{
						handled = false;

						break;
					}

				case 0:
					{
						this.Column_00_Value = value;

						break;
					}

				case 1:
					{
						this.Column_01_Value = value;

						break;
					}

				case 2:
					{
						this.Column_02_Value = value;

						break;
					}

				case 3:
					{
						this.Column_03_Value = value;

						break;
					}

				case 4:
					{
						this.Column_04_Value = value;

						break;
					}

				case 5:
					{
						this.Column_05_Value = value;

						break;
					}

				case 6:
					{
						this.Column_06_Value = value;

						break;
					}

				case 7:
					{
						this.Column_07_Value = value;

						break;
					}

				case 8:
					{
						this.Column_08_Value = value;

						break;
					}

				case 9:
					{
						this.Column_09_Value = value;

						break;
					}
			}
			return handled;
		}

		/// <summary>
		/// Works like GetValue for the text slots. It reads ColumnNNText by index and returns true
		/// for columns 0 to 9 whatever the text is, or false with null text otherwise.
		/// </summary>
		protected override bool GetText(
			int column,
			out string text)
		{
			bool handled = true;
			switch (column)
			{
				default:
					{
						// As in GetValue, the out parameter must be given a value before the
						// method returns, even when the column is not found.
						text = null;
						handled = false;

						break;
					}

				case 0:
					{
						text = this.Column00Text;

						break;
					}

				case 1:
					{
						text = this.Column01Text;

						break;
					}

				case 2:
					{
						text = this.Column02Text;

						break;
					}

				case 3:
					{
						text = this.Column03Text;

						break;
					}

				case 4:
					{
						text = this.Column04Text;

						break;
					}

				case 5:
					{
						text = this.Column05Text;

						break;
					}

				case 6:
					{
						text = this.Column06Text;

						break;
					}

				case 7:
					{
						text = this.Column07Text;

						break;
					}

				case 8:
					{
						text = this.Column08Text;

						break;
					}

				case 9:
					{
						text = this.Column09Text;

						break;
					}
			}
			return handled;
		}

		/// <summary>
		/// Writes the text for one column and leaves that column's CellValue and background alone.
		/// Text and value can therefore disagree until both are set.
		/// </summary>
		protected override bool SetText(
			int column,
			string text)
		{
			bool handled = true;
			switch (column)
			{
				// Out-of-range columns change nothing. For example, SetText(12, "x") on this row
				// returns false and every ColumnNNText keeps its old content.
				default:
					{
						handled = false;

						break;
					}

				case 0:
					{
						this.Column00Text = text;

						break;
					}

				case 1:
					{
						this.Column01Text = text;

						break;
					}

				case 2:
					{
						this.Column02Text = text;

						break;
					}

				case 3:
					{
						this.Column03Text = text;

						break;
					}

				case 4:
					{
						this.Column04Text = text;

						break;
					}

				case 5:
					{
						this.Column05Text = text;

						break;
					}

				case 6:
					{
						this.Column06Text = text;

						break;
					}

				case 7:
					{
						this.Column07Text = text;

						break;
					}

				case 8:
					{
						this.Column08Text = text;

						break;
					}

				case 9:
					{
						this.Column09Text = text;

						break;
					}
			}
			return handled;
		}

		/// <summary>
		/// Returns the brush stored for the column, which is null until one is set. True with a
		/// null brush means the column exists but holds no brush.
		/// </summary>
		protected override bool GetBackground(
			int column,
			out System.Windows.Media.Brush background)
		{
			bool handled = true;
			switch (column)
			{
				default:
					{
						handled = false;
						// Here the flag is cleared before the out parameter is assigned. The order
						// has no effect, because both happen before the single return.
						background = null;
						break;
					}

				case 0:
					{
						background = this.Column_00_Background;

						break;
					}

				case 1:
					{
						background = this.Column_01_Background;

						break;
					}

				case 2:
					{
						background = this.Column_02_Background;

						break;
					}

				case 3:
					{
						background = this.Column_03_Background;

						break;
					}

				case 4:
					{
						background = this.Column_04_Background;

						break;
					}

				case 5:
					{
						background = this.Column_05_Background;

						break;
					}

				case 6:
					{
						background = this.Column_06_Background;

						break;
					}

				case 7:
					{
						background = this.Column_07_Background;

						break;
					}

				case 8:
					{
						background = this.Column_08_Background;

						break;
					}

				case 9:
					{
						background = this.Column_09_Background;

						break;
					}
			}
			return handled;
		}

		/// <summary>
		/// Replaces the column's brush reference, and passing null clears it. Only columns 0 to 9
		/// are accepted.
		/// </summary>
		protected override bool SetBackground(
			int column,
			System.Windows.Media.Brush background)
		{
			bool handled = true;
			switch (column)
			{
				// An unmatched column leaves all ten brush fields as they were and the method
				// returns false.
				default:
					{
						handled = false;

						break;
					}

				case 0:
					{
						this.Column_00_Background = background;

						break;
					}

				case 1:
					{
						this.Column_01_Background = background;

						break;
					}

				case 2:
					{
						this.Column_02_Background = background;

						break;
					}

				case 3:
					{
						this.Column_03_Background = background;

						break;
					}

				case 4:
					{
						this.Column_04_Background = background;

						break;
					}

				case 5:
					{
						this.Column_05_Background = background;

						break;
					}

				case 6:
					{
						this.Column_06_Background = background;

						break;
					}

				case 7:
					{
						this.Column_07_Background = background;

						break;
					}

				case 8:
					{
						this.Column_08_Background = background;

						break;
					}

				case 9:
					{
						this.Column_09_Background = background;

						break;
					}
			}
			return handled;
		}
	}

	/// <summary>
	/// Has the same layout and behavior as the ten-column row with one more column, so valid column
	/// numbers run from 0 through 10. Each class writes out its own switch maps, so a change to one
	/// mapping must be made in both classes.
	/// </summary>
	internal sealed class ElevenColumnRow : GridRowBase
	{
		private string column00Text;

		private string column01Text;

		private string column02Text;

		private string column03Text;

		private string column04Text;

		private string column05Text;

		private string column06Text;

		private string column07Text;

		private string column08Text;

		private string column09Text;

		/// <summary>
		/// Column 10 exists only in this class. Its text, value and brush slots are the fields
		/// added beyond the ten-column layout.
		/// </summary>
		private string column10Text;

		private CellValue column00Value;

		private CellValue column01Value;

		private CellValue column02Value;

		private CellValue column03Value;

		private CellValue column04Value;

		private CellValue column05Value;

		private CellValue column06Value;

		private CellValue column07Value;

		private CellValue column08Value;

		private CellValue column09Value;

		private CellValue column10Value;

		private System.Windows.Media.Brush column00Background;

		private System.Windows.Media.Brush column01Background;

		private System.Windows.Media.Brush column02Background;

		private System.Windows.Media.Brush column03Background;

		private System.Windows.Media.Brush column04Background;

		private System.Windows.Media.Brush column05Background;

		private System.Windows.Media.Brush column06Background;

		private System.Windows.Media.Brush column07Background;

		private System.Windows.Media.Brush column08Background;

		private System.Windows.Media.Brush column09Background;

		private System.Windows.Media.Brush column10Background;

		public string Column00Text { get => column00Text; set => column00Text = value; }

		public string Column01Text { get => column01Text; set => column01Text = value; }

		public string Column02Text { get => column02Text; set => column02Text = value; }

		public string Column03Text { get => column03Text; set => column03Text = value; }

		public string Column04Text { get => column04Text; set => column04Text = value; }

		public string Column05Text { get => column05Text; set => column05Text = value; }

		public string Column06Text { get => column06Text; set => column06Text = value; }

		public string Column07Text { get => column07Text; set => column07Text = value; }

		public string Column08Text { get => column08Text; set => column08Text = value; }

		public string Column09Text { get => column09Text; set => column09Text = value; }

		public string Column10Text { get => column10Text; set => column10Text = value; }

		public CellValue Column_00_Value { get => column00Value; set => column00Value = value; }

		public CellValue Column_01_Value { get => column01Value; set => column01Value = value; }

		public CellValue Column_02_Value { get => column02Value; set => column02Value = value; }

		public CellValue Column_03_Value { get => column03Value; set => column03Value = value; }

		public CellValue Column_04_Value { get => column04Value; set => column04Value = value; }

		public CellValue Column_05_Value { get => column05Value; set => column05Value = value; }

		public CellValue Column_06_Value { get => column06Value; set => column06Value = value; }

		public CellValue Column_07_Value { get => column07Value; set => column07Value = value; }

		public CellValue Column_08_Value { get => column08Value; set => column08Value = value; }

		public CellValue Column_09_Value { get => column09Value; set => column09Value = value; }

		public CellValue Column_10_Value { get => column10Value; set => column10Value = value; }

		public System.Windows.Media.Brush Column_00_Background { get => column00Background; set => column00Background = value; }

		public System.Windows.Media.Brush Column_01_Background { get => column01Background; set => column01Background = value; }

		public System.Windows.Media.Brush Column_02_Background { get => column02Background; set => column02Background = value; }

		public System.Windows.Media.Brush Column_03_Background { get => column03Background; set => column03Background = value; }

		public System.Windows.Media.Brush Column_04_Background { get => column04Background; set => column04Background = value; }

		public System.Windows.Media.Brush Column_05_Background { get => column05Background; set => column05Background = value; }

		public System.Windows.Media.Brush Column_06_Background { get => column06Background; set => column06Background = value; }

		public System.Windows.Media.Brush Column_07_Background { get => column07Background; set => column07Background = value; }

		public System.Windows.Media.Brush Column_08_Background { get => column08Background; set => column08Background = value; }

		public System.Windows.Media.Brush Column_09_Background { get => column09Background; set => column09Background = value; }

		public System.Windows.Media.Brush Column_10_Background { get => column10Background; set => column10Background = value; }

		/// <summary>
		/// Works as in the ten-column row but accepts eleven columns, so column 10 returns
		/// Column_10_Value instead of going to default. Column 11 and negative numbers still give
		/// false and null.
		/// </summary>
		protected override bool GetValue(
			int column,
			out CellValue value)
		{
			bool handled = true;
			switch (column)
			{
				default:
					{
						value = null;
						handled = false;

						break;
					}

				case 0:
					{
						value = this.Column_00_Value;

						break;
					}

				case 1:
					{
						value = this.Column_01_Value;

						break;
					}

				case 2:
					{
						value = this.Column_02_Value;

						break;
					}

				case 3:
					{
						value = this.Column_03_Value;

						break;
					}

				case 4:
					{
						value = this.Column_04_Value;

						break;
					}

				case 5:
					{
						value = this.Column_05_Value;

						break;
					}

				case 6:
					{
						value = this.Column_06_Value;

						break;
					}

				case 7:
					{
						value = this.Column_07_Value;

						break;
					}

				case 8:
					{
						value = this.Column_08_Value;

						break;
					}

				case 9:
					{
						value = this.Column_09_Value;

						break;
					}

				// This case is what makes index 10 valid here. Without it the row would return
				// false for column 10 even though the field exists.
				case 10:
					{
						value = this.Column_10_Value;

						break;
					}
			}
			return handled;
		}

		/// <summary>
		/// Overwrites the value slot for columns 0 to 10 and returns true. Any other number returns
		/// false without touching a field.
		/// </summary>
		protected override bool SetValue(
			int column,
			CellValue value)
		{
			bool handled = true;
			switch (column)
			{
				default:
					{
						handled = false;

						break;
					}

				case 0:
					{
						this.Column_00_Value = value;

						break;
					}

				case 1:
					{
						this.Column_01_Value = value;

						break;
					}

				case 2:
					{
						this.Column_02_Value = value;

						break;
					}

				case 3:
					{
						this.Column_03_Value = value;

						break;
					}

				case 4:
					{
						this.Column_04_Value = value;

						break;
					}

				case 5:
					{
						this.Column_05_Value = value;

						break;
					}

				case 6:
					{
						this.Column_06_Value = value;

						break;
					}

				case 7:
					{
						this.Column_07_Value = value;

						break;
					}

				case 8:
					{
						this.Column_08_Value = value;

						break;
					}

				case 9:
					{
						this.Column_09_Value = value;

						break;
					}

				case 10:
					{
						this.Column_10_Value = value;

						break;
					}
			}
			return handled;
		}

		/// <summary>
		/// Reads the text for columns 0 to 10 by index and returns true even when the stored text
		/// is null. Other numbers give null text and false.
		/// </summary>
		protected override bool GetText(
			int column,
			out string text)
		{
			bool handled = true;
			switch (column)
			{
				default:
					{
						text = null;
						handled = false;

						break;
					}

				case 0:
					{
						text = this.Column00Text;

						break;
					}

				case 1:
					{
						text = this.Column01Text;

						break;
					}

				case 2:
					{
						text = this.Column02Text;

						break;
					}

				case 3:
					{
						text = this.Column03Text;

						break;
					}

				case 4:
					{
						text = this.Column04Text;

						break;
					}

				case 5:
					{
						text = this.Column05Text;

						break;
					}

				case 6:
					{
						text = this.Column06Text;

						break;
					}

				case 7:
					{
						text = this.Column07Text;

						break;
					}

				case 8:
					{
						text = this.Column08Text;

						break;
					}

				case 9:
					{
						text = this.Column09Text;

						break;
					}

				// The extra text column of this class. Column10Text is reachable by index only
				// through this case.
				case 10:
					{
						text = this.Column10Text;

						break;
					}
			}
			return handled;
		}

		/// <summary>
		/// Writes text for columns 0 to 10 and leaves the matching value and brush slots alone. Any
		/// other column is ignored and the method returns false.
		/// </summary>
		protected override bool SetText(
			int column,
			string text)
		{
			bool handled = true;
			switch (column)
			{
				default:
					{
						handled = false;

						break;
					}

				case 0:
					{
						this.Column00Text = text;

						break;
					}

				case 1:
					{
						this.Column01Text = text;

						break;
					}

				case 2:
					{
						this.Column02Text = text;

						break;
					}

				case 3:
					{
						this.Column03Text = text;

						break;
					}

				case 4:
					{
						this.Column04Text = text;

						break;
					}

				case 5:
					{
						this.Column05Text = text;

						break;
					}

				case 6:
					{
						this.Column06Text = text;

						break;
					}

				case 7:
					{
						this.Column07Text = text;

						break;
					}

				case 8:
					{
						this.Column08Text = text;

						break;
					}

				case 9:
					{
						this.Column09Text = text;

						break;
					}

				case 10:
					{
						this.Column10Text = text;

						break;
					}
			}
			return handled;
		}

		/// <summary>
		/// Returns the stored brush reference for columns 0 to 10, null if none has been set. The
		/// unmatched branch must still assign the out parameter before returning false.
		/// </summary>
		protected override bool GetBackground(
			int column,
			out System.Windows.Media.Brush background)
		{
			bool handled = true;
			switch (column)
			{
				default:
					{
						handled = false;
						background = null;
						break;
					}

				case 0:
					{
						background = this.Column_00_Background;

						break;
					}

				case 1:
					{
						background = this.Column_01_Background;

						break;
					}

				case 2:
					{
						background = this.Column_02_Background;

						break;
					}

				case 3:
					{
						background = this.Column_03_Background;

						break;
					}

				case 4:
					{
						background = this.Column_04_Background;

						break;
					}

				case 5:
					{
						background = this.Column_05_Background;

						break;
					}

				case 6:
					{
						background = this.Column_06_Background;

						break;
					}

				case 7:
					{
						background = this.Column_07_Background;

						break;
					}

				case 8:
					{
						background = this.Column_08_Background;

						break;
					}

				case 9:
					{
						background = this.Column_09_Background;

						break;
					}

				// Reads the brush of the eleventh column, which a ten-column row would return
				// false for.
				case 10:
					{
						background = this.Column_10_Background;

						break;
					}
			}
			return handled;
		}

		/// <summary>
		/// Replaces the brush reference for columns 0 to 10, where null clears it. Any other number
		/// changes no field and the method returns false.
		/// </summary>
		protected override bool SetBackground(
			int column,
			System.Windows.Media.Brush background)
		{
			bool handled = true;
			switch (column)
			{
				default:
					{
						handled = false;

						break;
					}

				case 0:
					{
						this.Column_00_Background = background;

						break;
					}

				case 1:
					{
						this.Column_01_Background = background;

						break;
					}

				case 2:
					{
						this.Column_02_Background = background;

						break;
					}

				case 3:
					{
						this.Column_03_Background = background;

						break;
					}

				case 4:
					{
						this.Column_04_Background = background;

						break;
					}

				case 5:
					{
						this.Column_05_Background = background;

						break;
					}

				case 6:
					{
						this.Column_06_Background = background;

						break;
					}

				case 7:
					{
						this.Column_07_Background = background;

						break;
					}

				case 8:
					{
						this.Column_08_Background = background;

						break;
					}

				case 9:
					{
						this.Column_09_Background = background;

						break;
					}

				// Column 10's brush is only written here or through Column_10_Background.
				case 10:
					{
						this.Column_10_Background = background;

						break;
					}
			}
			// True means the brush reached one of the eleven fields, and false means the column
			// number had no slot in this row.
			return handled;
		}
	}
}
