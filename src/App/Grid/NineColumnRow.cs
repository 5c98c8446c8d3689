/*
 * Stores one grid row of nine columns, with three slots per column: a display string, a CellValue
 * and a System.Windows.Media.Brush background. Each slot can be reached two ways. One is a named
 * property such as Text03 or Column_03_Value. The other is the six overridden index-based members
 * of GridRowBase, which switch on a column number from 0 to 8 to pick that same property. Both
 * routes end at the same private field, so a write through one is seen by the other. Every slot
 * starts as null, and an index outside 0 to 8 makes the index-based members return false instead
 * of throwing.
 */
using System;
using Telerik.Windows.Controls;

namespace App.Grid
{
    /// <summary>
    /// The column count is fixed at nine by hand. Adding a column needs three new fields, three new
    /// properties and a new case in each of the six switch statements below. A column left out of
    /// any switch makes that member return false for its index.
    /// </summary>
    internal sealed class NineColumnRow : GridRowBase
    {
        #region Fields
        /// <summary>
        /// Text slots for columns 0 to 8. The two-digit suffix is the index that GetText and
        /// SetText use to reach them, so _column05 is column 5.
        /// </summary>
        private String _column00;
        private String _column01;
        private String _column02;
        private String _column03;
        private String _column04;
        private String _column05;
        private String _column06;
        private String _column07;
        private String _column08;
        /// <summary>
        /// Value slots, read by GetValue and written by SetValue. Each stays null until a value is
        /// stored.
        /// </summary>
        private CellValue _column00Value;
        private CellValue _column01Value;
        private CellValue _column02Value;
        private CellValue _column03Value;
        private CellValue _column04Value;
        private CellValue _column05Value;
        private CellValue _column06Value;
        private CellValue _column07Value;
        private CellValue _column08Value;
        /// <summary>
        /// Background slots, one per column. Each stays null until SetBackground or the matching
        /// property assigns a brush.
        /// </summary>
        private System.Windows.Media.Brush _column00Background;
        private System.Windows.Media.Brush _column01Background;
        private System.Windows.Media.Brush _column02Background;
        private System.Windows.Media.Brush _column03Background;
        private System.Windows.Media.Brush _column04Background;
        private System.Windows.Media.Brush _column05Background;
        private System.Windows.Media.Brush _column06Background;
        private System.Windows.Media.Brush _column07Background;
        private System.Windows.Media.Brush _column08Background;
        #endregion
        /// <summary>
        /// A plain pass-through with no validation. GetText(0) and SetText(0) go through this
        /// property, so null or any string is stored unchanged and seen by both paths.
        /// </summary>
        public String Text00
        {
            get
            {
                return this._column00;
            }

            set
            {
                this._column00 = value;
            }
        }
        public String Text01
        {
            get
            {
                return this._column01;
            }

            set
            {
                this._column01 = value;
            }
        }
        public String Text02
        {
            get
            {
                return this._column02;
            }

            set
            {
                this._column02 = value;
            }
        }
        public String Text03
        {
            get
            {
                return this._column03;
            }

            set
            {
                this._column03 = value;
            }
        }
        public String Text04
        {
            get
            {
                return this._column04;
            }

            set
            {
                this._column04 = value;
            }
        }
        public String Text05
        {
            get
            {
                return this._column05;
            }

            set
            {
                this._column05 = value;
            }
        }
        public String Text06
        {
            get
            {
                return this._column06;
            }

            set
            {
                this._column06 = value;
            }
        }
        public String Text07
        {
            get
            {
                return this._column07;
            }

            set
            {
                this._column07 = value;
            }
        }
        public String Text08
        {
            get
            {
                return this._column08;
            }

            set
            {
                this._column08 = value;
            }
        }
        /// <summary>
        /// Backs index 0 of GetValue and SetValue, so assigning null here has the same effect as
        /// SetValue(0, null).
        /// </summary>
        public CellValue Column_00_Value
        {
            get
            {
                return this._column00Value;
            }

            set
            {
                this._column00Value = value;
            }
        }
        public CellValue Column_01_Value
        {
            get
            {
                return this._column01Value;
            }

            set
            {
                this._column01Value = value;
            }
        }
        public CellValue Column_02_Value
        {
            get
            {
                return this._column02Value;
            }

            set
            {
                this._column02Value = value;
            }
        }
        public CellValue Column_03_Value
        {
            get
            {
                return this._column03Value;
            }

            set
            {
                this._column03Value = value;
            }
        }
        public CellValue Column_04_Value
        {
            get
            {
                return this._column04Value;
            }

            set
            {
                this._column04Value = value;
            }
        }
        public CellValue Column_05_Value
        {
            get
            {
                return this._column05Value;
            }

            set
            {
                this._column05Value = value;
            }
        }
        public CellValue Column_06_Value
        {
            get
            {
                return this._column06Value;
            }

            set
            {
                this._column06Value = value;
            }
        }
        public CellValue Column_07_Value
        {
            get
            {
                return this._column07Value;
            }

            set
            {
                this._column07Value = value;
            }
        }
        public CellValue Column_08_Value
        {
            get
            {
                return this._column08Value;
            }

            set
            {
                this._column08Value = value;
            }
        }
        /// <summary>
        /// Backs index 0 of GetBackground and SetBackground, so a brush assigned here is what
        /// GetBackground(0) hands back.
        /// </summary>
        public System.Windows.Media.Brush Column_00_Background
        {
            get
            {
                return this._column00Background;
            }

            set
            {
                this._column00Background = value;
            }
        }
        public System.Windows.Media.Brush Column_01_Background
        {
            get
            {
                return this._column01Background;
            }

            set
            {
                this._column01Background = value;
            }
        }
        public System.Windows.Media.Brush Column_02_Background
        {
            get
            {
                return this._column02Background;
            }

            set
            {
                this._column02Background = value;
            }
        }
        public System.Windows.Media.Brush Column_03_Background
        {
            get
            {
                return this._column03Background;
            }

            set
            {
                this._column03Background = value;
            }
        }
        public System.Windows.Media.Brush Column_04_Background
        {
            get
            {
                return this._column04Background;
            }

            set
            {
                this._column04Background = value;
            }
        }
        public System.Windows.Media.Brush Column_05_Background
        {
            get
            {
                return this._column05Background;
            }

            set
            {
                this._column05Background = value;
            }
        }
        public System.Windows.Media.Brush Column_06_Background
        {
            get
            {
                return this._column06Background;
            }

            set
            {
                this._column06Background = value;
            }
        }
        public System.Windows.Media.Brush Column_07_Background
        {
            get
            {
                return this._column07Background;
            }

            set
            {
                this._column07Background = value;
            }
        }
        public System.Windows.Media.Brush Column_08_Background
        {
            get
            {
                return this._column08Background;
            }

            set
            {
                this._column08Background = value;
            }
        }
        /// <summary>
        /// Returns the cell value for the column index. Any index outside 0 to 8, negatives included,
        /// gives false with value set to null. A true result can still carry null when the column was
        /// never set, so only the return value tells the two cases apart.
        /// </summary>
        protected override bool GetValue(int column, out CellValue value)
        {
            // The index maps straight to the property with the same digits. For example, column 4
            // yields Column_04_Value and returns true even if that property is still null.
            switch (column) {
            case 0:
                value = this.Column_00_Value;
                return true;
            case 1:
                value = this.Column_01_Value;
                return true;
            case 2:
                value = this.Column_02_Value;
                return true;
            case 3:
                value = this.Column_03_Value;
                return true;
            case 4:
                value = this.Column_04_Value;
                return true;
            case 5:
                value = this.Column_05_Value;
                return true;
            case 6:
                value = this.Column_06_Value;
                return true;
            case 7:
                value = this.Column_07_Value;
                return true;
            case 8:
                value = this.Column_08_Value;
                return true;
            // value is an out parameter, so it must be assigned on this path too before returning
            // false.
            default:
                value = null;
                return false;
            }
        }
        /// <summary>
        /// Stores value in that column and returns true. An index outside 0 to 8 changes
        /// nothing and returns false. A null value is stored as is, clearing the column's value.
        /// </summary>
        protected override bool SetValue(int column, CellValue value)
        {
            // Every case ends in return, so no case falls through, and each index from 0 to 8
            // writes exactly one value slot.
            switch (column) {
            case 0:
                this.Column_00_Value = value;
                return true;
            case 1:
                this.Column_01_Value = value;
                return true;
            case 2:
                this.Column_02_Value = value;
                return true;
            case 3:
                this.Column_03_Value = value;
                return true;
            case 4:
                this.Column_04_Value = value;
                return true;
            case 5:
                this.Column_05_Value = value;
                return true;
            case 6:
                this.Column_06_Value = value;
                return true;
            case 7:
                this.Column_07_Value = value;
                return true;
            case 8:
                this.Column_08_Value = value;
                return true;
            default:
                return false;
            }
        }
        /// <summary>
        /// Reads the display text for a column index. For 0 to 8 it returns true with the stored
        /// string, which is null if that column's text was never set. For any other index, such as
        /// 9 or -1, it returns false and text is null. Callers should therefore test the result
        /// rather than the string.
        /// </summary>
        protected override bool GetText(int column, out string text)
        {
            switch (column) {
            case 0:
                text = this.Text00;
                return true;
            case 1:
                text = this.Text01;
                return true;
            case 2:
                text = this.Text02;
                return true;
            case 3:
                text = this.Text03;
                return true;
            case 4:
                text = this.Text04;
                return true;
            case 5:
                text = this.Text05;
                return true;
            case 6:
                text = this.Text06;
                return true;
            case 7:
                text = this.Text07;
                return true;
            case 8:
                text = this.Text08;
                return true;
            default:
                // The out parameter needs a value on every path, so an out-of-range index reports
                // null along with false.
                text = null;
                return false;
            }
        }
        /// <summary>
        /// Writes the display text for a column index and returns true for 0 to 8, storing a null
        /// text as is. Any other index returns false and leaves all nine text slots untouched, so a
        /// caller that ignores the result will not notice the write was dropped.
        /// </summary>
        protected override bool SetText(int column, string text)
        {
            switch (column) {
            case 0:
                this.Text00 = text;
                return true;
            case 1:
                this.Text01 = text;
                return true;
            case 2:
                this.Text02 = text;
                return true;
            case 3:
                this.Text03 = text;
                return true;
            case 4:
                this.Text04 = text;
                return true;
            case 5:
                this.Text05 = text;
                return true;
            case 6:
                this.Text06 = text;
                return true;
            case 7:
                this.Text07 = text;
                return true;
            case 8:
                this.Text08 = text;
                return true;
            default:
                return false;
            }
        }
        /// <summary>
        /// Reads a column's background brush by index. A true result with a null brush means the
        /// column is in range but no brush was assigned. A false result means the index is outside
        /// 0 to 8, and background is null then as well.
        /// </summary>
        protected override bool GetBackground(int column, out System.Windows.Media.Brush background)
        {
            switch (column) {
            case 0:
                background = this.Column_00_Background;
                return true;
            case 1:
                background = this.Column_01_Background;
                return true;
            case 2:
                background = this.Column_02_Background;
                return true;
            case 3:
                background = this.Column_03_Background;
                return true;
            case 4:
                background = this.Column_04_Background;
                return true;
            case 5:
                background = this.Column_05_Background;
                return true;
            case 6:
                background = this.Column_06_Background;
                return true;
            case 7:
                background = this.Column_07_Background;
                return true;
            case 8:
                background = this.Column_08_Background;
                return true;
            default:
                // Assigned only because the out parameter needs a value; the false result is what
                // marks the index as invalid.
                background = null;
                return false;
            }
        }
        /// <summary>
        /// Stores a brush for a column index and returns true for 0 to 8, replacing any earlier
        /// brush; passing null clears it. Other indices return false without changing any
        /// background.
        /// </summary>
        protected override bool SetBackground(int column, System.Windows.Media.Brush background)
        {
            // As in the other switches, each index from 0 to 8 has exactly one case that writes
            // one slot and returns, so a brush for column 2 can never land in another column.
            switch (column) {
            case 0:
                this.Column_00_Background = background;
                return true;
            case 1:
                this.Column_01_Background = background;
                return true;
            case 2:
                this.Column_02_Background = background;
                return true;
            case 3:
                this.Column_03_Background = background;
                return true;
            case 4:
                this.Column_04_Background = background;
                return true;
            case 5:
                this.Column_05_Background = background;
                return true;
            case 6:
                this.Column_06_Background = background;
                return true;
            case 7:
                this.Column_07_Background = background;
                return true;
            case 8:
                this.Column_08_Background = background;
                return true;
            default:
                return false;
            }
        }
    }
}
