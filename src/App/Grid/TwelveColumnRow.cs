
/*
 * Stores a grid row of twelve columns, each with three separately held slots: a display string, a
 * CellValue and a WPF background Brush. Six protected overrides map a zero-based column index to
 * one slot, using a switch over the values 0 to 11. Each returns true when it handled the index
 * and false otherwise. The getters hand back null on a miss, and the setters change nothing. The
 * three slots of a column are independent: writing one never touches the other two, so callers
 * must keep text and value in step themselves if they need to.
 */
namespace App.Grid
{
    /// <summary>
    /// Sealed row type that fixes the column count at twelve. Any caller working through the
    /// index-based overrides must keep indexes in 0..11; every other index is reported back as
    /// unhandled with false rather than by throwing.
    /// </summary>
    internal sealed class TwelveColumnRow : GridRowBase
    {
        /// <summary>
        /// Backing string for column 0's display text; it starts as null until a setter or
        /// SetText(0, ...) assigns it.
        /// </summary>
        private string text00;
        /// <summary>
        /// Plain get/set of text00. The setter only stores the reference, so it does no validation,
        /// trimming or change notification. GetText(0) and SetText(0) both go through this property
        /// rather than the field.
        /// </summary>
        public string Column_00
        {
            get
            {
                return this.text00;
            }
            set
            {
                this.text00 = value;
            }
        }
        /// <summary>
        /// The text01 through text11 fields and their Column_01 through Column_11 properties repeat
        /// the column 0 pattern. Column N here pairs with case N in GetText and SetText, so
        /// renaming or reordering one side without the other would silently swap columns.
        /// </summary>
        private string text01;
        public string Column_01
        {
            get
            {
                return this.text01;
            }
            set
            {
                this.text01 = value;
            }
        }
        private string text02;
        public string Column_02
        {
            get
            {
                return this.text02;
            }
            set
            {
                this.text02 = value;
            }
        }
        private string text03;
        public string Column_03
        {
            get
            {
                return this.text03;
            }
            set
            {
                this.text03 = value;
            }
        }
        private string text04;
        public string Column_04
        {
            get
            {
                return this.text04;
            }
            set
            {
                this.text04 = value;
            }
        }
        private string text05;
        public string Column_05
        {
            get
            {
                return this.text05;
            }
            set
            {
                this.text05 = value;
            }
        }
        private string text06;
        public string Column_06
        {
            get
            {
                return this.text06;
            }
            set
            {
                this.text06 = value;
            }
        }
        private string text07;
        public string Column_07
        {
            get
            {
                return this.text07;
            }
            set
            {
                this.text07 = value;
            }
        }
        private string text08;
        public string Column_08
        {
            get
            {
                return this.text08;
            }
            set
            {
                this.text08 = value;
            }
        }
        private string text09;
        public string Column_09
        {
            get
            {
                return this.text09;
            }
            set
            {
                this.text09 = value;
            }
        }
        private string text10;
        public string Column_10
        {
            get
            {
                return this.text10;
            }
            set
            {
                this.text10 = value;
            }
        }
        private string text11;
        public string Column_11
        {
            get
            {
                return this.text11;
            }
            set
            {
                this.text11 = value;
            }
        }
        /// <summary>
        /// Backing CellValue for column 0, held apart from text00. A row can therefore carry a
        /// value whose text was never set, or the reverse.
        /// </summary>
        private CellValue value00;
        /// <summary>
        /// Plain get/set of value00, read and written by GetValue(0) and SetValue(0). Because
        /// CellValue is passed by reference here, the row keeps whatever object the caller
        /// assigned. It makes no copy of its own.
        /// </summary>
        public CellValue Column_00_Value
        {
            get
            {
                return this.value00;
            }
            set
            {
                this.value00 = value;
            }
        }
        /// <summary>
        /// value01 through value11 follow the same pattern. Column_N_Value must stay matched to
        /// case N in both GetValue and SetValue.
        /// </summary>
        private CellValue value01;
        public CellValue Column_01_Value
        {
            get
            {
                return this.value01;
            }
            set
            {
                this.value01 = value;
            }
        }
        private CellValue value02;
        public CellValue Column_02_Value
        {
            get
            {
                return this.value02;
            }
            set
            {
                this.value02 = value;
            }
        }
        private CellValue value03;
        public CellValue Column_03_Value
        {
            get
            {
                return this.value03;
            }
            set
            {
                this.value03 = value;
            }
        }
        private CellValue value04;
        public CellValue Column_04_Value
        {
            get
            {
                return this.value04;
            }
            set
            {
                this.value04 = value;
            }
        }
        private CellValue value05;
        public CellValue Column_05_Value
        {
            get
            {
                return this.value05;
            }
            set
            {
                this.value05 = value;
            }
        }
        private CellValue value06;
        public CellValue Column_06_Value
        {
            get
            {
                return this.value06;
            }
            set
            {
                this.value06 = value;
            }
        }
        private CellValue value07;
        public CellValue Column_07_Value
        {
            get
            {
                return this.value07;
            }
            set
            {
                this.value07 = value;
            }
        }
        private CellValue value08;
        public CellValue Column_08_Value
        {
            get
            {
                return this.value08;
            }
            set
            {
                this.value08 = value;
            }
        }
        private CellValue value09;
        public CellValue Column_09_Value
        {
            get
            {
                return this.value09;
            }
            set
            {
                this.value09 = value;
            }
        }
        private CellValue value10;
        public CellValue Column_10_Value
        {
            get
            {
                return this.value10;
            }
            set
            {
                this.value10 = value;
            }
        }
        private CellValue value11;
        public CellValue Column_11_Value
        {
            get
            {
                return this.value11;
            }
            set
            {
                this.value11 = value;
            }
        }
        /// <summary>
        /// Background brush for column 0. It stays null until assigned, and a null is returned
        /// as-is by GetBackground(0) with a result of true.
        /// </summary>
        private System.Windows.Media.Brush background00;
        /// <summary>
        /// Plain get/set of background00. The row stores the Brush reference it is given, so one
        /// brush instance may be shared by several columns or rows.
        /// </summary>
        public System.Windows.Media.Brush Column_00_Background
        {
            get
            {
                return this.background00;
            }
            set
            {
                this.background00 = value;
            }
        }
        /// <summary>
        /// background01 through background11 repeat this pattern, and each Column_N_Background is
        /// reached through case N of GetBackground and SetBackground.
        /// </summary>
        private System.Windows.Media.Brush background01;
        public System.Windows.Media.Brush Column_01_Background
        {
            get
            {
                return this.background01;
            }
            set
            {
                this.background01 = value;
            }
        }
        private System.Windows.Media.Brush background02;
        public System.Windows.Media.Brush Column_02_Background
        {
            get
            {
                return this.background02;
            }
            set
            {
                this.background02 = value;
            }
        }
        private System.Windows.Media.Brush background03;
        public System.Windows.Media.Brush Column_03_Background
        {
            get
            {
                return this.background03;
            }
            set
            {
                this.background03 = value;
            }
        }
        private System.Windows.Media.Brush background04;
        public System.Windows.Media.Brush Column_04_Background
        {
            get
            {
                return this.background04;
            }
            set
            {
                this.background04 = value;
            }
        }
        private System.Windows.Media.Brush background05;
        public System.Windows.Media.Brush Column_05_Background
        {
            get
            {
                return this.background05;
            }
            set
            {
                this.background05 = value;
            }
        }
        private System.Windows.Media.Brush background06;
        public System.Windows.Media.Brush Column_06_Background
        {
            get
            {
                return this.background06;
            }
            set
            {
                this.background06 = value;
            }
        }
        private System.Windows.Media.Brush background07;
        public System.Windows.Media.Brush Column_07_Background
        {
            get
            {
                return this.background07;
            }
            set
            {
                this.background07 = value;
            }
        }
        private System.Windows.Media.Brush background08;
        public System.Windows.Media.Brush Column_08_Background
        {
            get
            {
                return this.background08;
            }
            set
            {
                this.background08 = value;
            }
        }
        private System.Windows.Media.Brush background09;
        public System.Windows.Media.Brush Column_09_Background
        {
            get
            {
                return this.background09;
            }
            set
            {
                this.background09 = value;
            }
        }
        private System.Windows.Media.Brush background10;
        public System.Windows.Media.Brush Column_10_Background
        {
            get
            {
                return this.background10;
            }
            set
            {
                this.background10 = value;
            }
        }
        /// <summary>
        /// Last background slot. Adding a thirteenth column would need a new field and property for
        /// each of the three kinds, plus a new case in all six switch methods below.
        /// </summary>
        private System.Windows.Media.Brush background11;
        public System.Windows.Media.Brush Column_11_Background
        {
            get
            {
                return this.background11;
            }
            set
            {
                this.background11 = value;
            }
        }
        /// <summary>
        /// Index-to-property lookup for CellValues. For column 5 it reads Column_05_Value and
        /// returns true; for column 12 or -1 it falls to default, sets value to null and returns
        /// false.
        /// </summary>
        protected override bool GetValue(int column, out CellValue value)
        {
            // Starts as true so that every case 0..11 reports success without setting it. Only the
            // default branch clears it.
            bool ret = true;
            // A C# switch picks default only when no case label matches. Having default listed
            // first therefore does not make it run ahead of the numbered cases.
            switch (column)
            {
            // An out parameter must be assigned on every path, which is why the miss branch writes
            // null. That null is the same as an unset slot, so callers must test the returned bool
            // to tell a bad index from an empty value.
            default:
                value = null;
                ret = false;
                break;
            case 0:
                value = this.Column_00_Value;
                break;
            case 1:
                value = this.Column_01_Value;
                break;
            case 2:
                value = this.Column_02_Value;
                break;
            case 3:
                value = this.Column_03_Value;
                break;
            case 4:
                value = this.Column_04_Value;
                break;
            case 5:
                value = this.Column_05_Value;
                break;
            case 6:
                value = this.Column_06_Value;
                break;
            case 7:
                value = this.Column_07_Value;
                break;
            case 8:
                value = this.Column_08_Value;
                break;
            case 9:
                value = this.Column_09_Value;
                break;
            case 10:
                value = this.Column_10_Value;
                break;
            case 11:
                value = this.Column_11_Value;
                break;
            }
            // Returns true for 0..11 even when the stored value is null.
            return ret;
        }
        /// <summary>
        /// Writes a CellValue into the slot picked by column and returns true for 0..11. For
        /// example, SetValue(3, v) stores v through Column_03_Value, so a later GetValue(3, out x)
        /// yields that same v.
        /// </summary>
        protected override bool SetValue(int column, CellValue value)
        {
            bool ret = true;
            switch (column)
            {
            // Out-of-range index: the value argument is dropped and no slot changes. The false
            // result is the only signal the write did not happen.
            default:
                ret = false;
                break;
            // Assigns through the property, not the field, so any logic later added to a
            // Column_N_Value setter also runs for index-based writes.
            case 0:
                this.Column_00_Value = value;
                break;
            case 1:
                this.Column_01_Value = value;
                break;
            case 2:
                this.Column_02_Value = value;
                break;
            case 3:
                this.Column_03_Value = value;
                break;
            case 4:
                this.Column_04_Value = value;
                break;
            case 5:
                this.Column_05_Value = value;
                break;
            case 6:
                this.Column_06_Value = value;
                break;
            case 7:
                this.Column_07_Value = value;
                break;
            case 8:
                this.Column_08_Value = value;
                break;
            case 9:
                this.Column_09_Value = value;
                break;
            case 10:
                this.Column_10_Value = value;
                break;
            case 11:
                this.Column_11_Value = value;
                break;
            }
            // Passing null for a valid column stores null and still returns true.
            return ret;
        }
        /// <summary>
        /// Text counterpart of GetValue. It reads the display string of the chosen column. It does
        /// not derive text from the CellValue, so the two may differ.
        /// </summary>
        protected override bool GetText(int column, out string text)
        {
            bool ret = true;
            switch (column)
            {
            // Miss branch: text must be assigned because it is an out parameter. null here cannot
            // be told apart from a column whose text was never set, so callers rely on the
            // returned false.
            default:
                text = null;
                ret = false;
                break;
            // Each case reads the matching Column_N property. For instance, GetText(10, out t)
            // returns Column_10 through case 10.
            case 0:
                text = this.Column_00;
                break;
            case 1:
                text = this.Column_01;
                break;
            case 2:
                text = this.Column_02;
                break;
            case 3:
                text = this.Column_03;
                break;
            case 4:
                text = this.Column_04;
                break;
            case 5:
                text = this.Column_05;
                break;
            case 6:
                text = this.Column_06;
                break;
            case 7:
                text = this.Column_07;
                break;
            case 8:
                text = this.Column_08;
                break;
            case 9:
                text = this.Column_09;
                break;
            case 10:
                text = this.Column_10;
                break;
            case 11:
                text = this.Column_11;
                break;
            }
            return ret;
        }
        /// <summary>
        /// Stores text into the chosen column's string slot and returns true for 0..11. It leaves
        /// that column's CellValue and background as they were.
        /// </summary>
        protected override bool SetText(int column, string text)
        {
            bool ret = true;
            switch (column)
            {
            // Any index outside 0..11 is ignored with false; the text argument is not kept
            // anywhere.
            default:
                ret = false;
                break;
            // Case N writes Column_N. Keeping this mapping identical to GetText's is what lets
            // SetText(7, s) followed by GetText(7) return s.
            case 0:
                this.Column_00 = text;
                break;
            case 1:
                this.Column_01 = text;
                break;
            case 2:
                this.Column_02 = text;
                break;
            case 3:
                this.Column_03 = text;
                break;
            case 4:
                this.Column_04 = text;
                break;
            case 5:
                this.Column_05 = text;
                break;
            case 6:
                this.Column_06 = text;
                break;
            case 7:
                this.Column_07 = text;
                break;
            case 8:
                this.Column_08 = text;
                break;
            case 9:
                this.Column_09 = text;
                break;
            case 10:
                this.Column_10 = text;
                break;
            case 11:
                this.Column_11 = text;
                break;
            }
            return ret;
        }
        /// <summary>
        /// Fetches the Brush for a column. It returns true with whatever is stored, including null,
        /// for 0..11, and false with null for any other index.
        /// </summary>
        protected override bool GetBackground(int column, out System.Windows.Media.Brush background)
        {
            bool ret = true;
            switch (column)
            {
            // The flag is cleared before background is assigned. Order within the branch does not
            // matter as long as both happen, because the compiler requires the out parameter to be
            // set before return.
            default:
                ret = false;
                background = null;
                break;
            case 0:
                // Reads through the public property, so the result is the exact Brush instance
                // last stored for that column.
                background = this.Column_00_Background;
                break;
            case 1:
                background = this.Column_01_Background;
                break;
            case 2:
                background = this.Column_02_Background;
                break;
            case 3:
                background = this.Column_03_Background;
                break;
            case 4:
                background = this.Column_04_Background;
                break;
            case 5:
                background = this.Column_05_Background;
                break;
            case 6:
                background = this.Column_06_Background;
                break;
            case 7:
                background = this.Column_07_Background;
                break;
            case 8:
                background = this.Column_08_Background;
                break;
            case 9:
                background = this.Column_09_Background;
                break;
            case 10:
                background = this.Column_10_Background;
                break;
            case 11:
                background = this.Column_11_Background;
                break;
            }
            return ret;
        }
        /// <summary>
        /// Stores a Brush for the chosen column and returns true for 0..11. For example,
        /// SetBackground(11, b) assigns Column_11_Background. SetBackground(12, b) changes nothing
        /// and returns false.
        /// </summary>
        protected override bool SetBackground(int column, System.Windows.Media.Brush background)
        {
            bool ret = true;
            switch (column)
            {
            // Unmatched index: no field is written and the Brush argument is discarded.
            default:
                ret = false;
                break;
            case 0:
                this.Column_00_Background = background;
                break;
            case 1:
                this.Column_01_Background = background;
                break;
            case 2:
                this.Column_02_Background = background;
                break;
            case 3:
                this.Column_03_Background = background;
                break;
            case 4:
                this.Column_04_Background = background;
                break;
            case 5:
                this.Column_05_Background = background;
                break;
            case 6:
                this.Column_06_Background = background;
                break;
            case 7:
                this.Column_07_Background = background;
                break;
            case 8:
                this.Column_08_Background = background;
                break;
            case 9:
                this.Column_09_Background = background;
                break;
            case 10:
                this.Column_10_Background = background;
                break;
            case 11:
                this.Column_11_Background = background;
                break;
            }
            // true here only means the index was in range and the assignment ran. It says nothing
            // about whether the brush was null.
            return ret;
        }
    }
}
