/*
 * Holds one grid row of thirteen columns, each with three independent pieces of state: a display
 * string, a CellValue and a background Brush, kept in 39 private fields. The protected Try methods
 * let the GridRowBase side reach any cell by a zero-based column index from 0 to 12. Each one goes
 * through a switch to the matching public property rather than to the field. An index outside 0 to
 * 12 makes a Try method return false; the getters then hand back null, and the setters leave the
 * row unchanged. The three kinds of state never update one another, so writing a column's text
 * leaves its CellValue and background as they were.
 */
using System.Windows.Media;

namespace App.Grid
{
    /// <summary>
    /// The column count of thirteen is fixed by the switches in the six Try overrides and by the
    /// field and property sets below. Adding or removing a column means changing all of them
    /// together. If one switch lacks a case, that column is silently reported as out of range
    /// through that path only.
    /// </summary>
    internal sealed class ThirteenColumnRow : GridRowBase
    {
        /// <summary>
        /// The display string for each column, 00 through 12, starts as null until something
        /// assigns it. Nothing here keeps it in step with the matching CellValue field.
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

        private string column10Text;

        private string column11Text;

        private string column12Text;

        /// <summary>
        /// The CellValue for each column starts as null. It is stored and returned by reference
        /// exactly as assigned, with no check or conversion here.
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

        private CellValue column10Value;

        private CellValue column11Value;

        private CellValue column12Value;

        /// <summary>
        /// The background Brush for each column starts as null and is stored exactly as given,
        /// including null. No brush is frozen or cloned here.
        /// </summary>
        private Brush column00Background;

        private Brush column01Background;

        private Brush column02Background;

        private Brush column03Background;

        private Brush column04Background;

        private Brush column05Background;

        private Brush column06Background;

        private Brush column07Background;

        private Brush column08Background;

        private Brush column09Background;

        private Brush column10Background;

        private Brush column11Background;

        private Brush column12Background;

        /// <summary>
        /// A plain get/set pair over column00Text. TryGetCellText and TrySetCellText for index 0
        /// also go through this property rather than the field. So any check or notification added
        /// to a setter here also runs for index-based writes, which keeps both paths consistent.
        /// </summary>
        public string Column_00
        {
            get
            {
                return column00Text;
            }
            set
            {
                column00Text = value;
            }
        }

        public string Column_01
        {
            get
            {
                return column01Text;
            }
            set
            {
                column01Text = value;
            }
        }

        public string Column_02
        {
            get
            {
                return column02Text;
            }
            set
            {
                column02Text = value;
            }
        }

        public string Column_03
        {
            get
            {
                return column03Text;
            }
            set
            {
                column03Text = value;
            }
        }

        public string Column_04
        {
            get
            {
                return column04Text;
            }
            set
            {
                column04Text = value;
            }
        }

        public string Column_05
        {
            get
            {
                return column05Text;
            }
            set
            {
                column05Text = value;
            }
        }

        public string Column_06
        {
            get
            {
                return column06Text;
            }
            set
            {
                column06Text = value;
            }
        }

        public string Column_07
        {
            get
            {
                return column07Text;
            }
            set
            {
                column07Text = value;
            }
        }

        public string Column_08
        {
            get
            {
                return column08Text;
            }
            set
            {
                column08Text = value;
            }
        }

        public string Column_09
        {
            get
            {
                return column09Text;
            }
            set
            {
                column09Text = value;
            }
        }

        public string Column_10
        {
            get
            {
                return column10Text;
            }
            set
            {
                column10Text = value;
            }
        }

        public string Column_11
        {
            get
            {
                return column11Text;
            }
            set
            {
                column11Text = value;
            }
        }

        /// <summary>
        /// Index 12 is the last column. In every Try switch, case 12 maps here and index 13 falls
        /// to the default branch.
        /// </summary>
        public string Column_12
        {
            get
            {
                return column12Text;
            }
            set
            {
                column12Text = value;
            }
        }

        /// <summary>
        /// The CellValue properties follow the same pattern as the text ones, and TryGetCellValue
        /// and TrySetCellValue use them by index. A getter returns whatever reference was last
        /// stored, null included, so callers must not assume a cell value exists.
        /// </summary>
        public CellValue Column_00_Value
        {
            get
            {
                return column00Value;
            }
            set
            {
                column00Value = value;
            }
        }

        public CellValue Column_01_Value
        {
            get
            {
                return column01Value;
            }
            set
            {
                column01Value = value;
            }
        }

        public CellValue Column_02_Value
        {
            get
            {
                return column02Value;
            }
            set
            {
                column02Value = value;
            }
        }

        public CellValue Column_03_Value
        {
            get
            {
                return column03Value;
            }
            set
            {
                column03Value = value;
            }
        }

        public CellValue Column_04_Value
        {
            get
            {
                return column04Value;
            }
            set
            {
                column04Value = value;
            }
        }

        public CellValue Column_05_Value
        {
            get
            {
                return column05Value;
            }
            set
            {
                column05Value = value;
            }
        }

        public CellValue Column_06_Value
        {
            get
            {
                return column06Value;
            }
            set
            {
                column06Value = value;
            }
        }

        public CellValue Column_07_Value
        {
            get
            {
                return column07Value;
            }
            set
            {
                column07Value = value;
            }
        }

        public CellValue Column_08_Value
        {
            get
            {
                return column08Value;
            }
            set
            {
                column08Value = value;
            }
        }

        public CellValue Column_09_Value
        {
            get
            {
                return column09Value;
            }
            set
            {
                column09Value = value;
            }
        }

        public CellValue Column_10_Value
        {
            get
            {
                return column10Value;
            }
            set
            {
                column10Value = value;
            }
        }

        public CellValue Column_11_Value
        {
            get
            {
                return column11Value;
            }
            set
            {
                column11Value = value;
            }
        }

        public CellValue Column_12_Value
        {
            get
            {
                return column12Value;
            }
            set
            {
                column12Value = value;
            }
        }

        /// <summary>
        /// The background properties are the only route the two background Try methods use. A brush
        /// set here with property syntax is the same one TryGetCellBackground returns for that
        /// index.
        /// </summary>
        public Brush Column_00_Background
        {
            get
            {
                return column00Background;
            }
            set
            {
                column00Background = value;
            }
        }

        public Brush Column_01_Background
        {
            get
            {
                return column01Background;
            }
            set
            {
                column01Background = value;
            }
        }

        public Brush Column_02_Background
        {
            get
            {
                return column02Background;
            }
            set
            {
                column02Background = value;
            }
        }

        public Brush Column_03_Background
        {
            get
            {
                return column03Background;
            }
            set
            {
                column03Background = value;
            }
        }

        public Brush Column_04_Background
        {
            get
            {
                return column04Background;
            }
            set
            {
                column04Background = value;
            }
        }

        public Brush Column_05_Background
        {
            get
            {
                return column05Background;
            }
            set
            {
                column05Background = value;
            }
        }

        public Brush Column_06_Background
        {
            get
            {
                return column06Background;
            }
            set
            {
                column06Background = value;
            }
        }

        public Brush Column_07_Background
        {
            get
            {
                return column07Background;
            }
            set
            {
                column07Background = value;
            }
        }

        public Brush Column_08_Background
        {
            get
            {
                return column08Background;
            }
            set
            {
                column08Background = value;
            }
        }

        public Brush Column_09_Background
        {
            get
            {
                return column09Background;
            }
            set
            {
                column09Background = value;
            }
        }

        public Brush Column_10_Background
        {
            get
            {
                return column10Background;
            }
            set
            {
                column10Background = value;
            }
        }

        public Brush Column_11_Background
        {
            get
            {
                return column11Background;
            }
            set
            {
                column11Background = value;
            }
        }

        public Brush Column_12_Background
        {
            get
            {
                return column12Background;
            }
            set
            {
                column12Background = value;
            }
        }

        /// <summary>
        /// Maps a column index to its CellValue. It returns true for 0 to 12, even when the stored
        /// value is null, so a true result says only that the column exists. For example, index 4
        /// returns Column_04_Value with true, while index 13 or -1 returns null with false.
        /// </summary>
        protected override bool TryGetCellValue(int index, out CellValue value)
        {
            // The flag starts true, and only the default branch clears it, so each valid case need
            // only assign the out parameter.
            bool result = true;
            switch (index)
            {
                // Any index other than 0 to 12 lands here, negative numbers included. The compiler
                // requires the out parameter to be assigned on every path, so null is given.
                default:
                    value = null;
                    result = false;
                    break;
                // Cases map one-to-one: index n reads the Column_n_Value property, with n written
                // as two digits.
                case 0:
                    value = Column_00_Value;
                    break;
                case 1:
                    value = Column_01_Value;
                    break;
                case 2:
                    value = Column_02_Value;
                    break;
                case 3:
                    value = Column_03_Value;
                    break;
                case 4:
                    value = Column_04_Value;
                    break;
                case 5:
                    value = Column_05_Value;
                    break;
                case 6:
                    value = Column_06_Value;
                    break;
                case 7:
                    value = Column_07_Value;
                    break;
                case 8:
                    value = Column_08_Value;
                    break;
                case 9:
                    value = Column_09_Value;
                    break;
                case 10:
                    value = Column_10_Value;
                    break;
                case 11:
                    value = Column_11_Value;
                    break;
                case 12:
                    value = Column_12_Value;
                    break;
            }
            // A false result and a null value both come from an unknown index, while true with
            // null means a valid column holding no value.
            return result;
        }

        /// <summary>
        /// Writes a CellValue into the column at the given index through its property. It returns
        /// false and stores nothing when the index is outside 0 to 12. A null value is accepted and
        /// overwrites whatever was there. Setting index 2 leaves Column_02 text and
        /// Column_02_Background unchanged.
        /// </summary>
        protected override bool TrySetCellValue(int index, CellValue value)
        {
            bool result = true;
            switch (index)
            {
                // An out-of-range write is dropped without an exception. Callers that need to know
                // it failed must check the returned flag.
                default:
                    result = false;
                    break;
                // As in the getter, index n goes to the Column_n_Value property, so a reordered
                // case here would write to a different column than TryGetCellValue reads back.
                case 0:
                    Column_00_Value = value;
                    break;
                case 1:
                    Column_01_Value = value;
                    break;
                case 2:
                    Column_02_Value = value;
                    break;
                case 3:
                    Column_03_Value = value;
                    break;
                case 4:
                    Column_04_Value = value;
                    break;
                case 5:
                    Column_05_Value = value;
                    break;
                case 6:
                    Column_06_Value = value;
                    break;
                case 7:
                    Column_07_Value = value;
                    break;
                case 8:
                    Column_08_Value = value;
                    break;
                case 9:
                    Column_09_Value = value;
                    break;
                case 10:
                    Column_10_Value = value;
                    break;
                case 11:
                    Column_11_Value = value;
                    break;
                case 12:
                    Column_12_Value = value;
                    break;
            }
            // True means a valid index was given and the property setter ran.
            return result;
        }

        /// <summary>
        /// Reads the display string for a column. It has the same index range and result rules as
        /// TryGetCellValue: true for 0 to 12 even when the text is null, and false with null text
        /// otherwise.
        /// </summary>
        protected override bool TryGetCellText(int index, out string text)
        {
            bool result = true;
            switch (index)
            {
                // For an unknown index the out string is null rather than empty, so callers can
                // tell it from a valid column holding an empty string only by the result flag.
                default:
                    text = null;
                    result = false;
                    break;
                // Index 0 reads Column_00, the first column. The other cases step up one column
                // each through index 12.
                case 0:
                    text = Column_00;
                    break;
                case 1:
                    text = Column_01;
                    break;
                case 2:
                    text = Column_02;
                    break;
                case 3:
                    text = Column_03;
                    break;
                case 4:
                    text = Column_04;
                    break;
                case 5:
                    text = Column_05;
                    break;
                case 6:
                    text = Column_06;
                    break;
                case 7:
                    text = Column_07;
                    break;
                case 8:
                    text = Column_08;
                    break;
                case 9:
                    text = Column_09;
                    break;
                case 10:
                    text = Column_10;
                    break;
                case 11:
                    text = Column_11;
                    break;
                case 12:
                    text = Column_12;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Stores a display string for a column through its property. It accepts null or empty text
        /// as given and returns false only for an index outside 0 to 12. The column's CellValue is
        /// not touched, so text and value can disagree after this call.
        /// </summary>
        protected override bool TrySetCellText(int index, string text)
        {
            bool result = true;
            switch (index)
            {
                // An out-of-range index leaves all thirteen text fields unchanged.
                default:
                    result = false;
                    break;
                case 0:
                    Column_00 = text;
                    break;
                case 1:
                    Column_01 = text;
                    break;
                case 2:
                    Column_02 = text;
                    break;
                case 3:
                    Column_03 = text;
                    break;
                case 4:
                    Column_04 = text;
                    break;
                case 5:
                    Column_05 = text;
                    break;
                case 6:
                    Column_06 = text;
                    break;
                case 7:
                    Column_07 = text;
                    break;
                case 8:
                    Column_08 = text;
                    break;
                case 9:
                    Column_09 = text;
                    break;
                case 10:
                    Column_10 = text;
                    break;
                case 11:
                    Column_11 = text;
                    break;
                case 12:
                    Column_12 = text;
                    break;
            }
            // The flag reflects only whether the index matched a column, not whether the text
            // changed; writing the same string again still returns true.
            return result;
        }

        /// <summary>
        /// Returns the background brush for a column. Like the other getters, it reports true for
        /// any index from 0 to 12 even when no brush has been set and the result is null.
        /// </summary>
        protected override bool TryGetCellBackground(int index, out Brush background)
        {
            bool result = true;
            switch (index)
            {
                // The flag is cleared before the out parameter is assigned. The order has no
                // effect, since both happen before the method returns.
                default:
                    result = false;
                    background = null;
                    break;
                // Index n reads Column_n_Background. For example, index 10 returns whatever brush
                // was last given to Column_10_Background, either directly or through
                // TrySetCellBackground.
                case 0:
                    background = Column_00_Background;
                    break;
                case 1:
                    background = Column_01_Background;
                    break;
                case 2:
                    background = Column_02_Background;
                    break;
                case 3:
                    background = Column_03_Background;
                    break;
                case 4:
                    background = Column_04_Background;
                    break;
                case 5:
                    background = Column_05_Background;
                    break;
                case 6:
                    background = Column_06_Background;
                    break;
                case 7:
                    background = Column_07_Background;
                    break;
                case 8:
                    background = Column_08_Background;
                    break;
                case 9:
                    background = Column_09_Background;
                    break;
                case 10:
                    background = Column_10_Background;
                    break;
                case 11:
                    background = Column_11_Background;
                    break;
                case 12:
                    background = Column_12_Background;
                    break;
            }
            // Callers that draw a default fill must handle both a false result and a true result
            // with a null brush.
            return result;
        }

        /// <summary>
        /// Stores a background brush for one column through its property. It returns false and
        /// changes nothing for an index outside 0 to 12. Passing null clears the stored brush for
        /// that column, and the text and CellValue of the same column stay as they were.
        /// </summary>
        protected override bool TrySetCellBackground(int index, Brush background)
        {
            bool result = true;
            switch (index)
            {
                // The unknown-index case is the only one that returns false, and it leaves every
                // background field as it was.
                default:
                    result = false;
                    break;
                case 0:
                    Column_00_Background = background;
                    break;
                case 1:
                    Column_01_Background = background;
                    break;
                case 2:
                    Column_02_Background = background;
                    break;
                case 3:
                    Column_03_Background = background;
                    break;
                case 4:
                    Column_04_Background = background;
                    break;
                case 5:
                    Column_05_Background = background;
                    break;
                case 6:
                    Column_06_Background = background;
                    break;
                case 7:
                    Column_07_Background = background;
                    break;
                case 8:
                    Column_08_Background = background;
                    break;
                case 9:
                    Column_09_Background = background;
                    break;
                case 10:
                    Column_10_Background = background;
                    break;
                case 11:
                    Column_11_Background = background;
                    break;
                case 12:
                    Column_12_Background = background;
                    break;
            }
            // True here means the property setter for a matching column ran with the given brush.
            return result;
        }
    }
}
