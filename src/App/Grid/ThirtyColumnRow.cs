/*
 * Holds the text, value and background brush for each of 30 grid columns, numbered 00 to 29, in
 * one row object. Each column has a private field and a public property that only reads or writes
 * that field. Six overridden methods map an integer column index onto those properties: a getter
 * and a setter each for value, text and background. Every index method reports success with its
 * bool result: true for 0 through 29, false for anything else, with no exception thrown. The three
 * parts of a column are stored independently, so setting one never changes the other two.
 */
namespace App.Grid
{
    #region ThirtyColumnRow

    /// <summary>
    /// Sealed row type that fills in the index-based hooks of GridRowBase with 30 fixed, named
    /// slots per kind of data. Column N's text, value and brush live in cellTextNN, cellValueNN and
    /// cellBackgroundNN, and the index methods reach them through the matching properties. To
    /// change the column count, the fields, the properties and the cases in all six switches must
    /// change together. If one case is left out, its index falls to the default branch and reports
    /// failure even though the property exists.
    /// </summary>
    internal sealed class ThirtyColumnRow : GridRowBase
    {

        #region Property dichiarate

        /// <summary>
        /// Text slots, one per column. The two-digit suffix is the column index that TryGetCellText
        /// and TrySetCellText use, so cellText07 is index 7. All start as null until something
        /// assigns them.
        /// </summary>
        private string cellText00;
        private string cellText01;
        private string cellText02;
        private string cellText03;
        private string cellText04;
        private string cellText05;
        private string cellText06;
        private string cellText07;
        private string cellText08;
        private string cellText09;
        private string cellText10;
        private string cellText11;
        private string cellText12;
        private string cellText13;
        private string cellText14;
        private string cellText15;
        private string cellText16;
        private string cellText17;
        private string cellText18;
        private string cellText19;
        private string cellText20;
        private string cellText21;
        private string cellText22;
        private string cellText23;
        private string cellText24;
        private string cellText25;
        private string cellText26;
        private string cellText27;
        private string cellText28;
        private string cellText29;
        /// <summary>
        /// Value slots, one per column, indexed the same way: cellValue29 is index 29. A fresh row
        /// holds null in every slot, and TryGetCellValue still returns true for those columns.
        /// </summary>
        private CellValue cellValue00;
        private CellValue cellValue01;
        private CellValue cellValue02;
        private CellValue cellValue03;
        private CellValue cellValue04;
        private CellValue cellValue05;
        private CellValue cellValue06;
        private CellValue cellValue07;
        private CellValue cellValue08;
        private CellValue cellValue09;
        private CellValue cellValue10;
        private CellValue cellValue11;
        private CellValue cellValue12;
        private CellValue cellValue13;
        private CellValue cellValue14;
        private CellValue cellValue15;
        private CellValue cellValue16;
        private CellValue cellValue17;
        private CellValue cellValue18;
        private CellValue cellValue19;
        private CellValue cellValue20;
        private CellValue cellValue21;
        private CellValue cellValue22;
        private CellValue cellValue23;
        private CellValue cellValue24;
        private CellValue cellValue25;
        private CellValue cellValue26;
        private CellValue cellValue27;
        private CellValue cellValue28;
        private CellValue cellValue29;
        /// <summary>
        /// Background brush slots, one per column. The row keeps the reference it is given, so a
        /// single Brush object assigned to several columns is the same instance in each of them.
        /// Unset columns hold null.
        /// </summary>
        private System.Windows.Media.Brush cellBackground00;
        private System.Windows.Media.Brush cellBackground01;
        private System.Windows.Media.Brush cellBackground02;
        private System.Windows.Media.Brush cellBackground03;
        private System.Windows.Media.Brush cellBackground04;
        private System.Windows.Media.Brush cellBackground05;
        private System.Windows.Media.Brush cellBackground06;
        private System.Windows.Media.Brush cellBackground07;
        private System.Windows.Media.Brush cellBackground08;
        private System.Windows.Media.Brush cellBackground09;
        private System.Windows.Media.Brush cellBackground10;
        private System.Windows.Media.Brush cellBackground11;
        private System.Windows.Media.Brush cellBackground12;
        private System.Windows.Media.Brush cellBackground13;
        private System.Windows.Media.Brush cellBackground14;
        private System.Windows.Media.Brush cellBackground15;
        private System.Windows.Media.Brush cellBackground16;
        private System.Windows.Media.Brush cellBackground17;
        private System.Windows.Media.Brush cellBackground18;
        private System.Windows.Media.Brush cellBackground19;
        private System.Windows.Media.Brush cellBackground20;
        private System.Windows.Media.Brush cellBackground21;
        private System.Windows.Media.Brush cellBackground22;
        private System.Windows.Media.Brush cellBackground23;
        private System.Windows.Media.Brush cellBackground24;
        private System.Windows.Media.Brush cellBackground25;
        private System.Windows.Media.Brush cellBackground26;
        private System.Windows.Media.Brush cellBackground27;
        private System.Windows.Media.Brush cellBackground28;
        private System.Windows.Media.Brush cellBackground29;

        #endregion

        #region Property esterne

        /// <summary>
        /// Text of column 0. This accessor and the 29 like it only store and return the field, with
        /// no validation and no notification. Null is accepted and clears the cell text.
        /// </summary>
        public string CellText00
        {
            get { return cellText00; }
            set { cellText00 = value; }
        }

        public string CellText01
        {
            get { return cellText01; }
            set { cellText01 = value; }
        }

        public string CellText02
        {
            get { return cellText02; }
            set { cellText02 = value; }
        }

        public string CellText03
        {
            get { return cellText03; }
            set { cellText03 = value; }
        }

        public string CellText04
        {
            get { return cellText04; }
            set { cellText04 = value; }
        }

        public string CellText05
        {
            get { return cellText05; }
            set { cellText05 = value; }
        }

        public string CellText06
        {
            get { return cellText06; }
            set { cellText06 = value; }
        }

        public string CellText07
        {
            get { return cellText07; }
            set { cellText07 = value; }
        }

        public string CellText08
        {
            get { return cellText08; }
            set { cellText08 = value; }
        }

        public string CellText09
        {
            get { return cellText09; }
            set { cellText09 = value; }
        }

        /// <summary>
        /// Column 10 text, which TryGetCellText and TrySetCellText reach with index 10.
        /// </summary>
        public string CellText10
        {
            get { return cellText10; }
            set { cellText10 = value; }
        }

        public string CellText11
        {
            get { return cellText11; }
            set { cellText11 = value; }
        }

        public string CellText12
        {
            get { return cellText12; }
            set { cellText12 = value; }
        }

        public string CellText13
        {
            get { return cellText13; }
            set { cellText13 = value; }
        }

        public string CellText14
        {
            get { return cellText14; }
            set { cellText14 = value; }
        }

        public string CellText15
        {
            get { return cellText15; }
            set { cellText15 = value; }
        }

        public string CellText16
        {
            get { return cellText16; }
            set { cellText16 = value; }
        }

        public string CellText17
        {
            get { return cellText17; }
            set { cellText17 = value; }
        }

        public string CellText18
        {
            get { return cellText18; }
            set { cellText18 = value; }
        }

        public string CellText19
        {
            get { return cellText19; }
            set { cellText19 = value; }
        }

        public string CellText20
        {
            get { return cellText20; }
            set { cellText20 = value; }
        }

        public string CellText21
        {
            get { return cellText21; }
            set { cellText21 = value; }
        }

        public string CellText22
        {
            get { return cellText22; }
            set { cellText22 = value; }
        }

        public string CellText23
        {
            get { return cellText23; }
            set { cellText23 = value; }
        }

        public string CellText24
        {
            get { return cellText24; }
            set { cellText24 = value; }
        }

        public string CellText25
        {
            get { return cellText25; }
            set { cellText25 = value; }
        }

        public string CellText26
        {
            get { return cellText26; }
            set { cellText26 = value; }
        }

        public string CellText27
        {
            get { return cellText27; }
            set { cellText27 = value; }
        }

        public string CellText28
        {
            get { return cellText28; }
            set { cellText28 = value; }
        }

        /// <summary>
        /// Last text column. Index 29 is the highest index any of the six switches accepts.
        /// </summary>
        public string CellText29
        {
            get { return cellText29; }
            set { cellText29 = value; }
        }

        /// <summary>
        /// Value of column 0. This accessor and the 29 like it keep whatever CellValue they are
        /// given, including null, and nothing else changes when they are set.
        /// </summary>
        public CellValue Column_00_Value
        {
            get { return cellValue00; }
            set { cellValue00 = value; }
        }

        public CellValue Column_01_Value
        {
            get { return cellValue01; }
            set { cellValue01 = value; }
        }

        public CellValue Column_02_Value
        {
            get { return cellValue02; }
            set { cellValue02 = value; }
        }

        public CellValue Column_03_Value
        {
            get { return cellValue03; }
            set { cellValue03 = value; }
        }

        public CellValue Column_04_Value
        {
            get { return cellValue04; }
            set { cellValue04 = value; }
        }

        public CellValue Column_05_Value
        {
            get { return cellValue05; }
            set { cellValue05 = value; }
        }

        public CellValue Column_06_Value
        {
            get { return cellValue06; }
            set { cellValue06 = value; }
        }

        public CellValue Column_07_Value
        {
            get { return cellValue07; }
            set { cellValue07 = value; }
        }

        public CellValue Column_08_Value
        {
            get { return cellValue08; }
            set { cellValue08 = value; }
        }

        public CellValue Column_09_Value
        {
            get { return cellValue09; }
            set { cellValue09 = value; }
        }

        /// <summary>
        /// Column 10 value, which the index methods reach with index 10. Setting it directly or
        /// through TrySetCellValue(10, v) has the same effect.
        /// </summary>
        public CellValue Column_10_Value
        {
            get { return cellValue10; }
            set { cellValue10 = value; }
        }

        public CellValue Column_11_Value
        {
            get { return cellValue11; }
            set { cellValue11 = value; }
        }

        public CellValue Column_12_Value
        {
            get { return cellValue12; }
            set { cellValue12 = value; }
        }

        public CellValue Column_13_Value
        {
            get { return cellValue13; }
            set { cellValue13 = value; }
        }

        public CellValue Column_14_Value
        {
            get { return cellValue14; }
            set { cellValue14 = value; }
        }

        public CellValue Column_15_Value
        {
            get { return cellValue15; }
            set { cellValue15 = value; }
        }

        public CellValue Column_16_Value
        {
            get { return cellValue16; }
            set { cellValue16 = value; }
        }

        public CellValue Column_17_Value
        {
            get { return cellValue17; }
            set { cellValue17 = value; }
        }

        public CellValue Column_18_Value
        {
            get { return cellValue18; }
            set { cellValue18 = value; }
        }

        public CellValue Column_19_Value
        {
            get { return cellValue19; }
            set { cellValue19 = value; }
        }

        public CellValue Column_20_Value
        {
            get { return cellValue20; }
            set { cellValue20 = value; }
        }

        public CellValue Column_21_Value
        {
            get { return cellValue21; }
            set { cellValue21 = value; }
        }

        public CellValue Column_22_Value
        {
            get { return cellValue22; }
            set { cellValue22 = value; }
        }

        public CellValue Column_23_Value
        {
            get { return cellValue23; }
            set { cellValue23 = value; }
        }

        public CellValue Column_24_Value
        {
            get { return cellValue24; }
            set { cellValue24 = value; }
        }

        public CellValue Column_25_Value
        {
            get { return cellValue25; }
            set { cellValue25 = value; }
        }

        public CellValue Column_26_Value
        {
            get { return cellValue26; }
            set { cellValue26 = value; }
        }

        public CellValue Column_27_Value
        {
            get { return cellValue27; }
            set { cellValue27 = value; }
        }

        public CellValue Column_28_Value
        {
            get { return cellValue28; }
            set { cellValue28 = value; }
        }

        /// <summary>
        /// Last value column, reached with index 29. Index 30 and above fall to the default branch
        /// instead.
        /// </summary>
        public CellValue Column_29_Value
        {
            get { return cellValue29; }
            set { cellValue29 = value; }
        }

        /// <summary>
        /// Background of column 0. As with the other brush accessors, the getter returns the stored
        /// reference as it is, and null means no brush has been set.
        /// </summary>
        public System.Windows.Media.Brush Column_00_Background
        {
            get { return cellBackground00; }
            set { cellBackground00 = value; }
        }

        public System.Windows.Media.Brush Column_01_Background
        {
            get { return cellBackground01; }
            set { cellBackground01 = value; }
        }

        public System.Windows.Media.Brush Column_02_Background
        {
            get { return cellBackground02; }
            set { cellBackground02 = value; }
        }

        public System.Windows.Media.Brush Column_03_Background
        {
            get { return cellBackground03; }
            set { cellBackground03 = value; }
        }

        public System.Windows.Media.Brush Column_04_Background
        {
            get { return cellBackground04; }
            set { cellBackground04 = value; }
        }

        public System.Windows.Media.Brush Column_05_Background
        {
            get { return cellBackground05; }
            set { cellBackground05 = value; }
        }

        public System.Windows.Media.Brush Column_06_Background
        {
            get { return cellBackground06; }
            set { cellBackground06 = value; }
        }

        public System.Windows.Media.Brush Column_07_Background
        {
            get { return cellBackground07; }
            set { cellBackground07 = value; }
        }

        public System.Windows.Media.Brush Column_08_Background
        {
            get { return cellBackground08; }
            set { cellBackground08 = value; }
        }

        public System.Windows.Media.Brush Column_09_Background
        {
            get { return cellBackground09; }
            set { cellBackground09 = value; }
        }

        /// <summary>
        /// Column 10 background, reached with index 10 in TryGetCellBackground and
        /// TrySetCellBackground.
        /// </summary>
        public System.Windows.Media.Brush Column_10_Background
        {
            get { return cellBackground10; }
            set { cellBackground10 = value; }
        }

        public System.Windows.Media.Brush Column_11_Background
        {
            get { return cellBackground11; }
            set { cellBackground11 = value; }
        }

        public System.Windows.Media.Brush Column_12_Background
        {
            get { return cellBackground12; }
            set { cellBackground12 = value; }
        }

        public System.Windows.Media.Brush Column_13_Background
        {
            get { return cellBackground13; }
            set { cellBackground13 = value; }
        }

        public System.Windows.Media.Brush Column_14_Background
        {
            get { return cellBackground14; }
            set { cellBackground14 = value; }
        }

        public System.Windows.Media.Brush Column_15_Background
        {
            get { return cellBackground15; }
            set { cellBackground15 = value; }
        }

        public System.Windows.Media.Brush Column_16_Background
        {
            get { return cellBackground16; }
            set { cellBackground16 = value; }
        }

        public System.Windows.Media.Brush Column_17_Background
        {
            get { return cellBackground17; }
            set { cellBackground17 = value; }
        }

        public System.Windows.Media.Brush Column_18_Background
        {
            get { return cellBackground18; }
            set { cellBackground18 = value; }
        }

        public System.Windows.Media.Brush Column_19_Background
        {
            get { return cellBackground19; }
            set { cellBackground19 = value; }
        }

        public System.Windows.Media.Brush Column_20_Background
        {
            get { return cellBackground20; }
            set { cellBackground20 = value; }
        }

        public System.Windows.Media.Brush Column_21_Background
        {
            get { return cellBackground21; }
            set { cellBackground21 = value; }
        }

        public System.Windows.Media.Brush Column_22_Background
        {
            get { return cellBackground22; }
            set { cellBackground22 = value; }
        }

        public System.Windows.Media.Brush Column_23_Background
        {
            get { return cellBackground23; }
            set { cellBackground23 = value; }
        }

        public System.Windows.Media.Brush Column_24_Background
        {
            get { return cellBackground24; }
            set { cellBackground24 = value; }
        }

        public System.Windows.Media.Brush Column_25_Background
        {
            get { return cellBackground25; }
            set { cellBackground25 = value; }
        }

        public System.Windows.Media.Brush Column_26_Background
        {
            get { return cellBackground26; }
            set { cellBackground26 = value; }
        }

        public System.Windows.Media.Brush Column_27_Background
        {
            get { return cellBackground27; }
            set { cellBackground27 = value; }
        }

        public System.Windows.Media.Brush Column_28_Background
        {
            get { return cellBackground28; }
            set { cellBackground28 = value; }
        }

        /// <summary>
        /// Last background column, index 29.
        /// </summary>
        public System.Windows.Media.Brush Column_29_Background
        {
            get { return cellBackground29; }
            set { cellBackground29 = value; }
        }

        #endregion

        #region Metodi esterni

        /// <summary>
        /// Reads the value of the column at index. Out-of-range indexes return false and set value
        /// to null. In range, it returns true even when the stored value is null, so true only
        /// means the index was valid. Example: index 3 gives Column_03_Value and true. Index -1
        /// gives null and false.
        /// </summary>
        protected override bool TryGetCellValue(int index, out CellValue value)
        {

            // Starts as success, and only the default branch changes it. Each case only has to
            // assign the out parameter.
            bool result = true;

            // The switch is the only place an integer becomes a column. Cases run 0 to 29 without
            // gaps, and each reads through the property rather than the field.
            switch (index)
            {

                // Every case must assign value, because C# requires an out parameter to be set on
                // every path before the method returns.
                case 0: value = Column_00_Value; break;
                case 1: value = Column_01_Value; break;
                case 2: value = Column_02_Value; break;
                case 3: value = Column_03_Value; break;
                case 4: value = Column_04_Value; break;
                case 5: value = Column_05_Value; break;
                case 6: value = Column_06_Value; break;
                case 7: value = Column_07_Value; break;
                case 8: value = Column_08_Value; break;
                case 9: value = Column_09_Value; break;
                case 10: value = Column_10_Value; break;
                case 11: value = Column_11_Value; break;
                case 12: value = Column_12_Value; break;
                case 13: value = Column_13_Value; break;
                case 14: value = Column_14_Value; break;
                case 15: value = Column_15_Value; break;
                case 16: value = Column_16_Value; break;
                case 17: value = Column_17_Value; break;
                case 18: value = Column_18_Value; break;
                case 19: value = Column_19_Value; break;
                case 20: value = Column_20_Value; break;
                case 21: value = Column_21_Value; break;
                case 22: value = Column_22_Value; break;
                case 23: value = Column_23_Value; break;
                case 24: value = Column_24_Value; break;
                case 25: value = Column_25_Value; break;
                case 26: value = Column_26_Value; break;
                case 27: value = Column_27_Value; break;
                case 28: value = Column_28_Value; break;
                // Index 29 is the upper bound. Index 30 matches no case and goes to default.
                case 29: value = Column_29_Value; break;

                // Catches every index outside 0 to 29, including negative ones and int.MinValue or
                // int.MaxValue. No range check happens before the switch.
                default:

                    // Null satisfies the out assignment rule, and false tells the caller the index
                    // was not a column.
                    value = null; result = false; break;

            }

            // The same flag drives every branch: true after any case 0 to 29, false only from
            // default.
            return result;

        }

        /// <summary>
        /// Stores value into the column at index and reports whether the index was valid. For 0 to
        /// 29 it overwrites the stored value, null included, and returns true. For any other index
        /// it returns false and changes nothing. Example: TrySetCellValue(12, v) sets
        /// Column_12_Value to v and returns true. TrySetCellValue(30, v) leaves every column as it
        /// was and returns false.
        /// </summary>
        protected override bool TrySetCellValue(int index, CellValue value)
        {

            // Assumed true. Only the default branch turns it false, so each valid case needs
            // nothing but its assignment.
            bool result = true;

            switch (index)
            {

                // Writes go through the property, the same path code that uses Column_00_Value
                // directly takes.
                case 0: Column_00_Value = value; break;
                case 1: Column_01_Value = value; break;
                case 2: Column_02_Value = value; break;
                case 3: Column_03_Value = value; break;
                case 4: Column_04_Value = value; break;
                case 5: Column_05_Value = value; break;
                case 6: Column_06_Value = value; break;
                case 7: Column_07_Value = value; break;
                case 8: Column_08_Value = value; break;
                case 9: Column_09_Value = value; break;
                case 10: Column_10_Value = value; break;
                case 11: Column_11_Value = value; break;
                case 12: Column_12_Value = value; break;
                case 13: Column_13_Value = value; break;
                case 14: Column_14_Value = value; break;
                case 15: Column_15_Value = value; break;
                case 16: Column_16_Value = value; break;
                case 17: Column_17_Value = value; break;
                case 18: Column_18_Value = value; break;
                case 19: Column_19_Value = value; break;
                case 20: Column_20_Value = value; break;
                case 21: Column_21_Value = value; break;
                case 22: Column_22_Value = value; break;
                case 23: Column_23_Value = value; break;
                case 24: Column_24_Value = value; break;
                case 25: Column_25_Value = value; break;
                case 26: Column_26_Value = value; break;
                case 27: Column_27_Value = value; break;
                case 28: Column_28_Value = value; break;
                // Last valid write target. Adding a column means adding a matching case here and
                // in TryGetCellValue.
                case 29: Column_29_Value = value; break;

                // Out-of-range indexes land here, negative values included.
                default:

                    // Only the flag changes, so a failed set never touches any stored value.
                    result = false; break;
            }

            // False only when no column was written.
            return result;
        }

        /// <summary>
        /// Reads the display text of the column at index. It follows the same pattern as
        /// TryGetCellValue: true and the stored string, possibly null, for 0 to 29; false and null
        /// otherwise. Example: index 25 returns CellText25 and true.
        /// </summary>
        protected override bool TryGetCellText(int index, out string text)
        {

            // Starts true and is cleared only in default. The method has no separate range check.
            bool result = true;
            switch (index)
            {

                // Index 0 maps to CellText00. The case number and the property suffix match for
                // every arm down to 29.
                case 0: text = CellText00; break;
                case 1: text = CellText01; break;
                case 2: text = CellText02; break;
                case 3: text = CellText03; break;
                case 4: text = CellText04; break;
                case 5: text = CellText05; break;
                case 6: text = CellText06; break;
                case 7: text = CellText07; break;
                case 8: text = CellText08; break;
                case 9: text = CellText09; break;
                case 10: text = CellText10; break;
                case 11: text = CellText11; break;
                case 12: text = CellText12; break;
                case 13: text = CellText13; break;
                case 14: text = CellText14; break;
                case 15: text = CellText15; break;
                case 16: text = CellText16; break;
                case 17: text = CellText17; break;
                case 18: text = CellText18; break;
                case 19: text = CellText19; break;
                case 20: text = CellText20; break;
                case 21: text = CellText21; break;
                case 22: text = CellText22; break;
                case 23: text = CellText23; break;
                case 24: text = CellText24; break;
                case 25: text = CellText25; break;
                case 26: text = CellText26; break;
                case 27: text = CellText27; break;
                case 28: text = CellText28; break;
                case 29: text = CellText29; break;

                // Reached for any index with no matching case, which here is anything below 0 or
                // above 29.
                default:

                    // Assigns null to meet the out rule and marks the lookup as failed.
                    text = null; result = false; break;

            }

            // A true result can still come with null text when that column was never set, so
            // callers must check both.
            return result;

        }

        /// <summary>
        /// Writes text into the column at index. Null is stored like any other string. An
        /// out-of-range index leaves every text slot unchanged and returns false. Example:
        /// TrySetCellText(5, "x") sets CellText05 and returns true.
        /// </summary>
        protected override bool TrySetCellText(int index, string text)
        {

            // Success unless the switch reaches default.
            bool result = true;
            switch (index)
            {

                // Each arm assigns through the public property, so direct and indexed writes stay
                // the same path.
                case 0: CellText00 = text; break;
                case 1: CellText01 = text; break;
                case 2: CellText02 = text; break;
                case 3: CellText03 = text; break;
                case 4: CellText04 = text; break;
                case 5: CellText05 = text; break;
                case 6: CellText06 = text; break;
                case 7: CellText07 = text; break;
                case 8: CellText08 = text; break;
                case 9: CellText09 = text; break;
                case 10: CellText10 = text; break;
                case 11: CellText11 = text; break;
                case 12: CellText12 = text; break;
                case 13: CellText13 = text; break;
                case 14: CellText14 = text; break;
                case 15: CellText15 = text; break;
                case 16: CellText16 = text; break;
                case 17: CellText17 = text; break;
                case 18: CellText18 = text; break;
                case 19: CellText19 = text; break;
                case 20: CellText20 = text; break;
                case 21: CellText21 = text; break;
                case 22: CellText22 = text; break;
                case 23: CellText23 = text; break;
                case 24: CellText24 = text; break;
                case 25: CellText25 = text; break;
                case 26: CellText26 = text; break;
                case 27: CellText27 = text; break;
                case 28: CellText28 = text; break;
                case 29: CellText29 = text; break;

                // Catches indexes outside 0 to 29. Without this branch, result would stay true for
                // an index that wrote nothing.
                default:

                    // Signals failure without touching any cellText field.
                    result = false; break;
            }

            // The caller learns from this flag alone whether the write happened.
            return result;

        }

        /// <summary>
        /// Returns the background brush of the column at index through the out parameter. For 0 to
        /// 29 it yields the stored reference and true, even when that reference is null. Other
        /// indexes yield null and false. Example: index 18 returns Column_18_Background.
        /// </summary>
        protected override bool TryGetCellBackground(int index, out System.Windows.Media.Brush background)
        {

            // True by default. Only the default branch clears it, in the same shape as the other
            // five index methods.
            bool result = true;
            switch (index)
            {

                // Index 0 reads Column_00_Background, and each later case follows the same
                // index-to-suffix rule.
                case 0: background = Column_00_Background; break;
                case 1: background = Column_01_Background; break;
                case 2: background = Column_02_Background; break;
                case 3: background = Column_03_Background; break;
                case 4: background = Column_04_Background; break;
                case 5: background = Column_05_Background; break;
                case 6: background = Column_06_Background; break;
                case 7: background = Column_07_Background; break;
                case 8: background = Column_08_Background; break;
                case 9: background = Column_09_Background; break;
                case 10: background = Column_10_Background; break;
                case 11: background = Column_11_Background; break;
                case 12: background = Column_12_Background; break;
                case 13: background = Column_13_Background; break;
                case 14: background = Column_14_Background; break;
                case 15: background = Column_15_Background; break;
                case 16: background = Column_16_Background; break;
                case 17: background = Column_17_Background; break;
                case 18: background = Column_18_Background; break;
                case 19: background = Column_19_Background; break;
                case 20: background = Column_20_Background; break;
                case 21: background = Column_21_Background; break;
                case 22: background = Column_22_Background; break;
                case 23: background = Column_23_Background; break;
                case 24: background = Column_24_Background; break;
                case 25: background = Column_25_Background; break;
                case 26: background = Column_26_Background; break;
                case 27: background = Column_27_Background; break;
                case 28: background = Column_28_Background; break;
                case 29: background = Column_29_Background; break;

                // Any index outside the 30 defined columns ends here.
                default:

                    // Sets the flag and the out parameter in the reverse order from the other
                    // getters. Both happen before break, so the outcome is the same.
                    result = false; background = null; break;

            }

            // False means the index was not a column, not that the brush is missing. A valid
            // column with no brush returns true and null.
            return result;

        }

        /// <summary>
        /// Assigns a brush to the column at index and returns true for 0 to 29. Passing null clears
        /// that column's brush. For any other index it stores nothing and returns false. Example:
        /// TrySetCellBackground(29, b) sets Column_29_Background to b, while index 30 changes
        /// nothing.
        /// </summary>
        protected override bool TrySetCellBackground(int index, System.Windows.Media.Brush background)
        {

            // Stays true for every matched case. It becomes false only when the index fits no
            // column.
            bool result = true;

            switch (index)
            {

                // Stores the reference it is given. Later changes made to that same brush object
                // show up wherever it is assigned.
                case 0: Column_00_Background = background; break;
                case 1: Column_01_Background = background; break;
                case 2: Column_02_Background = background; break;
                case 3: Column_03_Background = background; break;
                case 4: Column_04_Background = background; break;
                case 5: Column_05_Background = background; break;
                case 6: Column_06_Background = background; break;
                case 7: Column_07_Background = background; break;
                case 8: Column_08_Background = background; break;
                case 9: Column_09_Background = background; break;
                case 10: Column_10_Background = background; break;
                case 11: Column_11_Background = background; break;
                case 12: Column_12_Background = background; break;
                case 13: Column_13_Background = background; break;
                case 14: Column_14_Background = background; break;
                case 15: Column_15_Background = background; break;
                case 16: Column_16_Background = background; break;
                case 17: Column_17_Background = background; break;
                case 18: Column_18_Background = background; break;
                case 19: Column_19_Background = background; break;
                case 20: Column_20_Background = background; break;
                case 21: Column_21_Background = background; break;
                case 22: Column_22_Background = background; break;
                case 23: Column_23_Background = background; break;
                case 24: Column_24_Background = background; break;
                case 25: Column_25_Background = background; break;
                case 26: Column_26_Background = background; break;
                case 27: Column_27_Background = background; break;
                case 28: Column_28_Background = background; break;
                case 29: Column_29_Background = background; break;

                // Handles every index outside 0 to 29, negatives included.
                default:

                    // Only the result changes, so all stored brushes are left as they were.
                    result = false; break;

            }

            // The return value is the only sign of whether a brush was stored.
            return result;

        }

        #endregion

    }

    #endregion

}
