/*
 * Stores one grid row of fourteen cells, where each cell has three separate slots: a display
 * string, a CellValue and a WPF Brush for its background. Typed Column_NN, Column_NN_Value and
 * Column_NN_Background properties expose every slot by name. Six GridRowBase overrides let
 * base-class code reach those same slots by a zero-based column number from 0 to 13. Each override
 * maps the number to the matching property through a switch. An out-of-range number makes the
 * getters return false with a null result and the setters return false without changing anything.
 * The three slots of a cell never update one another, so a caller that changes a cell's text must
 * set its value or background separately if those should follow.
 */
using System.Windows.Media;


namespace App.Grid
{
    /// <summary>
    /// The column count of fourteen is fixed by the cases 0 to 13 in each of the six Try methods
    /// below. Adding or removing a column means changing a field, a property and a case in each of
    /// those methods together, or index access and named access will disagree.
    /// </summary>
    internal sealed class FourteenColumnRow : GridRowBase
    {
        /// <summary>
        /// Text slots, one per column, numbered the same as the switch cases. Each starts as null,
        /// and Column_NN and TryGetCellText return null until text is set.
        /// </summary>
        private string text00;
        private string text01;
        private string text02;
        private string text03;
        private string text04;
        private string text05;
        private string text06;
        private string text07;
        private string text08;
        private string text09;
        private string text10;
        private string text11;
        private string text12;
        private string text13;
        /// <summary>
        /// Value slots for columns 0 to 13, held apart from the text slots. The default branch of
        /// TryGetCellValue assigns null to a CellValue, so each slot starts as null until it is
        /// set.
        /// </summary>
        private CellValue value00;
        private CellValue value01;
        private CellValue value02;
        private CellValue value03;
        private CellValue value04;
        private CellValue value05;
        private CellValue value06;
        private CellValue value07;
        private CellValue value08;
        private CellValue value09;
        private CellValue value10;
        private CellValue value11;
        private CellValue value12;
        private CellValue value13;
        /// <summary>
        /// Background slots for columns 0 to 13, starting as null. Each stores whatever Brush
        /// reference it is given, so one Brush instance passed to several cells or rows is held by
        /// all of them.
        /// </summary>
        private System.Windows.Media.Brush background00;
        private System.Windows.Media.Brush background01;
        private System.Windows.Media.Brush background02;
        private System.Windows.Media.Brush background03;
        private System.Windows.Media.Brush background04;
        private System.Windows.Media.Brush background05;
        private System.Windows.Media.Brush background06;
        private System.Windows.Media.Brush background07;
        private System.Windows.Media.Brush background08;
        private System.Windows.Media.Brush background09;
        private System.Windows.Media.Brush background10;
        private System.Windows.Media.Brush background11;

        private System.Windows.Media.Brush background12;

        /// <summary>
        /// Last of the fourteen background slots, read and written through Column_13_Background and
        /// case 13 of the background methods.
        /// </summary>
        private System.Windows.Media.Brush background13;


        /// <summary>
        /// The digits in each property name match the column number used by the Try methods, so
        /// Column_00 is column 0. The accessors only read and assign the field, with no checks and
        /// nothing else raised.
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
       
        /// <summary>
        /// Setting the text of a column leaves Column_03_Value and Column_03_Background as they
        /// were.
        /// </summary>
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

        /// <summary>
        /// Accepts null or empty text as given, because no check runs before the assignment.
        /// </summary>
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

        public string Column_12
        {
            get
            {
                return this.text12;
            }
            set
            {
                this.text12 = value;
            }
        }

        /// <summary>
        /// Highest text column, reached by index 13, which is the last valid number for
        /// TryGetCellText and TrySetCellText.
        /// </summary>
        public string Column_13
        {
            get
            {
                return this.text13;
            }
            set
            {
                this.text13 = value;
            }
        }


        /// <summary>
        /// Value properties hold a CellValue for each column apart from its text. Code that reads
        /// Column_00 gets no information from this slot, and the reverse also holds.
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

        /// <summary>
        /// Assigning null clears the column's value, and TryGetCellValue(5) still returns true
        /// afterwards with a null result.
        /// </summary>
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

        public CellValue Column_12_Value
        {
            get
            {
                return this.value12;
            }
            set
            {
                this.value12 = value;
            }
        }

        /// <summary>
        /// Highest value column. TryGetCellValue and TrySetCellValue fail for index 14 and above.
        /// </summary>
        public CellValue Column_13_Value
        {
            get
            {
                return this.value13;
            }
            set
            {
                this.value13 = value;
            }
        }

        /// <summary>
        /// Background properties hold the Brush for each column. The setter keeps the reference
        /// without copying or freezing it, so later changes to that Brush object show up through
        /// this property.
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

        /// <summary>
        /// Same pass-through pattern as the other columns. Column 7 is reached by case 7 in both
        /// background methods.
        /// </summary>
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

        public System.Windows.Media.Brush Column_12_Background
        {
            get
            {
                return this.background12;
            }
            set
            {
                this.background12 = value;
            }
        }

        /// <summary>
        /// Highest background column, matching case 13 in TryGetCellBackground and
        /// TrySetCellBackground.
        /// </summary>
        public System.Windows.Media.Brush Column_13_Background
        {
            get
            {
                return this.background13;
            }
            set
            {
                this.background13 = value;
            }
        }

        /// <summary>
        /// Maps a column number to its value slot by reading the matching Column_NN_Value property.
        /// For example, num 4 reaches case 4, sets outValue to value04 and returns true. A true
        /// result only means the column exists, because the slot itself may still be null.
        /// </summary>
        protected override bool TryGetCellValue(int num, out CellValue outValue)
        {
            // Starts as true so that each matched case needs only to assign outValue. Only the
            // default branch changes the result to false.
            bool result = true;
            // Any int reaches this switch, including negatives. Only 0 to 13 match a case, so -1
            // and 14 both go to default.
            switch (num)
            {
                case 0:
                    outValue = this.Column_00_Value;
                    break;
                case 1:
                    outValue = this.Column_01_Value;
                    break;
                case 2:
                    outValue = this.Column_02_Value;
                    break;
                case 3:
                    outValue = this.Column_03_Value;
                    break;
                case 4:
                    outValue = this.Column_04_Value;
                    break;
                case 5:
                    outValue = this.Column_05_Value;
                    break;
                case 6:
                    outValue = this.Column_06_Value;
                    break;
                case 7:
                    outValue = this.Column_07_Value;
                    break;
                case 8:
                    outValue = this.Column_08_Value;
                    break;
                case 9:
                    outValue = this.Column_09_Value;
                    break;
                case 10:
                    outValue = this.Column_10_Value;
                    break;
                case 11:
                    outValue = this.Column_11_Value;
                    break;
                case 12:
                    outValue = this.Column_12_Value;
                    break;
                case 13:
                    outValue = this.Column_13_Value;
                    break;
                // The C# rules require an out parameter to be assigned on every path, so the
                // default branch sets it to null before reporting failure.
                default:
                    outValue = null;
                    result = false;
                    break;
            }
            // Callers must check this flag. A null outValue alone cannot tell a missing column
            // from an empty value slot.
            return result;
        }

        /// <summary>
        /// Stores value in the slot for column num through the matching Column_NN_Value setter, and
        /// null is stored like any other value. For num 20 no case matches and false is returned,
        /// and no field changes and no exception is thrown.
        /// </summary>
        protected override bool TrySetCellValue(int num, CellValue value)
        {
            // Stays true for every index from 0 to 13, whatever value is passed.
            bool result = true;
            switch (num)
            {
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
                case 12:
                    this.Column_12_Value = value;
                    break;
                case 13:
                    this.Column_13_Value = value;
                    break;
                // Out-of-range index: nothing is written, so the row keeps its previous values.
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Reads a column's display string by number through the Column_NN getters.
        /// TryGetCellText(3, out s) reaches case 3, sets s to text03 and returns true, and it
        /// returns true with s as null if text03 was never set.
        /// </summary>
        protected override bool TryGetCellText(int num, out string outValue)
        {
            bool result = true;
            // Same index range as the value methods: 0 to 13 succeed and every other number falls
            // to default.
            switch (num)
            {
                case 0:
                    outValue = this.Column_00;
                    break;
                case 1:
                    outValue = this.Column_01;
                    break;
                case 2:
                    outValue = this.Column_02;
                    break;
                case 3:
                    outValue = this.Column_03;
                    break;
                case 4:
                    outValue = this.Column_04;
                    break;
                case 5:
                    outValue = this.Column_05;
                    break;
                case 6:
                    outValue = this.Column_06;
                    break;
                case 7:
                    outValue = this.Column_07;
                    break;
                case 8:
                    outValue = this.Column_08;
                    break;
                case 9:
                    outValue = this.Column_09;
                    break;
                case 10:
                    outValue = this.Column_10;
                    break;
                case 11:
                    outValue = this.Column_11;
                    break;
                case 12:
                    outValue = this.Column_12;
                    break;
                case 13:
                    outValue = this.Column_13;
                    break;
                // An unknown column yields null text and false, assigned before the method returns
                // to satisfy the out parameter.
                default:
                    outValue = null;
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Writes a display string by column number through the Column_NN setters. It changes only
        /// the text slot, so the column's CellValue and Brush keep their current contents.
        /// </summary>
        protected override bool TrySetCellText(int num, string value)
        {
            // Set to false only in default, so success depends on the index alone and never on the
            // string passed.
            bool result = true;
            switch (num)
            {
                case 0:
                    this.Column_00 = value;
                    break;
                case 1:
                    this.Column_01 = value;
                    break;
                case 2:
                    this.Column_02 = value;
                    break;
                case 3:
                    this.Column_03 = value;
                    break;
                case 4:
                    this.Column_04 = value;
                    break;
                case 5:
                    this.Column_05 = value;
                    break;
                case 6:
                    this.Column_06 = value;
                    break;
                case 7:
                    this.Column_07 = value;
                    break;
                case 8:
                    this.Column_08 = value;
                    break;
                case 9:
                    this.Column_09 = value;
                    break;
                case 10:
                    this.Column_10 = value;
                    break;
                case 11:
                    this.Column_11 = value;
                    break;
                case 12:
                    this.Column_12 = value;
                    break;
                case 13:
                    this.Column_13 = value;
                    break;
                // Index outside 0 to 13: the text is dropped and false tells the caller nothing
                // was stored.
                default:
                    result = false;
                    break;
            }
            return result;
        }


        /// <summary>
        /// Returns the Brush for column num through the Column_NN_Background getters.
        /// TryGetCellBackground(13, out b) gives background13 and true, while 14 gives null and
        /// false.
        /// </summary>
        protected override bool TryGetCellBackground(int num, out System.Windows.Media.Brush outValue)
        {
            bool result = true;
            // Indexes 0 to 13 map one to one onto the fourteen background properties.
            switch (num)
            {
                case 0:
                    outValue = this.Column_00_Background;
                    break;
                case 1:
                    outValue = this.Column_01_Background;
                    break;
                case 2:
                    outValue = this.Column_02_Background;
                    break;
                case 3:
                    outValue = this.Column_03_Background;
                    break;
                case 4:
                    outValue = this.Column_04_Background;
                    break;
                case 5:
                    outValue = this.Column_05_Background;
                    break;
                case 6:
                    outValue = this.Column_06_Background;
                    break;
                case 7:
                    outValue = this.Column_07_Background;
                    break;
                case 8:
                    outValue = this.Column_08_Background;
                    break;
                case 9:
                    outValue = this.Column_09_Background;
                    break;
                case 10:
                    outValue = this.Column_10_Background;
                    break;
                case 11:
                    outValue = this.Column_11_Background;
                    break;
                case 12:
                    outValue = this.Column_12_Background;
                    break;
                case 13:
                    outValue = this.Column_13_Background;
                    break;
                // Out-of-range index: null Brush and false, with outValue assigned as the out
                // parameter requires.
                default:
                    outValue = null;
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Assigns a Brush to column num through the Column_NN_Background setters, keeping the same
        /// reference that was passed in. Passing null clears that column's background slot and
        /// still returns true for a valid index.
        /// </summary>
        protected override bool TrySetCellBackground(int num, System.Windows.Media.Brush value)
        {
            // Remains true for each of the fourteen valid indexes.
            bool result = true;
            switch (num)
            {
                case 0:
                    this.Column_00_Background = value;
                    break;
                case 1:
                    this.Column_01_Background = value;
                    break;
                case 2:
                    this.Column_02_Background = value;
                    break;
                case 3:
                    this.Column_03_Background = value;
                    break;
                case 4:
                    this.Column_04_Background = value;
                    break;
                case 5:
                    this.Column_05_Background = value;
                    break;
                case 6:
                    this.Column_06_Background = value;
                    break;
                case 7:
                    this.Column_07_Background = value;
                    break;
                case 8:
                    this.Column_08_Background = value;
                    break;
                case 9:
                    this.Column_09_Background = value;
                    break;
                case 10:
                    this.Column_10_Background = value;
                    break;
                case 11:
                    this.Column_11_Background = value;
                    break;
                case 12:
                    this.Column_12_Background = value;
                    break;
                case 13:
                    this.Column_13_Background = value;
                    break;
                // Unknown column: no background field is touched and false is returned.
                default:
                    result = false;
                    break;
            }
            // Reports whether num named one of the fourteen columns. It says nothing about the
            // Brush that was passed.
            return result;
        }
    }
}
