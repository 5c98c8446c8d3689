/*
 * Stores the state of one grid row with exactly fifty columns in three parallel sets of
 * properties, indexed 0 to 49: display text, a CellValue and a background Brush. The six overrides
 * let index-based code in GridRowBase reach those properties by number, and each property can
 * still be used by its own name. Each getter and setter pair sends the same index to the same
 * property, so a value written with SetValueAt(12, v) is what GetValueAt(12, out x) returns and
 * what Column_12_Value holds. An index outside 0..49 is rejected by returning false, not by
 * throwing.
 */
using System.Windows.Media;

namespace App.Grid
{
    /// <summary>
    /// Sealed, so no subclass can widen the column count. The three regions below must stay
    /// aligned, with one text, one value and one background property for each index from 00 to 49.
    /// </summary>
    internal sealed class FiftyColumnRow : GridRowBase
    {
        #region Columns
        /// <summary>
        /// CellText00 through CellText49 hold the display text for columns 0 to 49, reached by
        /// index through GetTextAt and SetTextAt. The names use two-digit zero-padded numbers, so
        /// column 3 is CellText03, not CellText3. These are plain auto-properties: assigning one
        /// only stores the string, and null is stored as given.
        /// </summary>
        public string CellText00 { get; set; }
        public string CellText01 { get; set; }
        public string CellText02 { get; set; }
        public string CellText03 { get; set; }
        public string CellText04 { get; set; }
        public string CellText05 { get; set; }
        public string CellText06 { get; set; }
        public string CellText07 { get; set; }
        public string CellText08 { get; set; }
        public string CellText09 { get; set; }
        public string CellText10 { get; set; }
        public string CellText11 { get; set; }
        public string CellText12 { get; set; }
        public string CellText13 { get; set; }
        public string CellText14 { get; set; }
        public string CellText15 { get; set; }
        public string CellText16 { get; set; }
        public string CellText17 { get; set; }
        public string CellText18 { get; set; }
        public string CellText19 { get; set; }
        public string CellText20 { get; set; }
        public string CellText21 { get; set; }
        public string CellText22 { get; set; }
        public string CellText23 { get; set; }
        public string CellText24 { get; set; }
        public string CellText25 { get; set; }
        public string CellText26 { get; set; }
        public string CellText27 { get; set; }
        public string CellText28 { get; set; }
        public string CellText29 { get; set; }
        public string CellText30 { get; set; }
        public string CellText31 { get; set; }
        public string CellText32 { get; set; }
        public string CellText33 { get; set; }
        public string CellText34 { get; set; }
        public string CellText35 { get; set; }
        public string CellText36 { get; set; }
        public string CellText37 { get; set; }
        public string CellText38 { get; set; }
        public string CellText39 { get; set; }
        public string CellText40 { get; set; }
        public string CellText41 { get; set; }
        public string CellText42 { get; set; }
        public string CellText43 { get; set; }
        public string CellText44 { get; set; }
        public string CellText45 { get; set; }
        public string CellText46 { get; set; }
        public string CellText47 { get; set; }
        public string CellText48 { get; set; }
        /// <summary>
        /// CellText49 is the last text column; index 50 and above fall to the default branch of the
        /// text switches and return false.
        /// </summary>
        public string CellText49 { get; set; }
        #endregion Columns

        #region Column Tags
        /// <summary>
        /// Column_00_Value to Column_49_Value hold the CellValue for each column, read and written
        /// by index through GetValueAt and SetValueAt. Each is null until assigned, so a getter can
        /// report success while handing back null.
        /// </summary>
        public CellValue Column_00_Value { get; set; }
        public CellValue Column_01_Value { get; set; }
        public CellValue Column_02_Value { get; set; }
        public CellValue Column_03_Value { get; set; }
        public CellValue Column_04_Value { get; set; }
        public CellValue Column_05_Value { get; set; }
        public CellValue Column_06_Value { get; set; }
        public CellValue Column_07_Value { get; set; }
        public CellValue Column_08_Value { get; set; }
        public CellValue Column_09_Value { get; set; }
        public CellValue Column_10_Value { get; set; }
        public CellValue Column_11_Value { get; set; }
        public CellValue Column_12_Value { get; set; }
        public CellValue Column_13_Value { get; set; }
        public CellValue Column_14_Value { get; set; }
        public CellValue Column_15_Value { get; set; }
        public CellValue Column_16_Value { get; set; }
        public CellValue Column_17_Value { get; set; }
        public CellValue Column_18_Value { get; set; }
        public CellValue Column_19_Value { get; set; }
        public CellValue Column_20_Value { get; set; }
        public CellValue Column_21_Value { get; set; }
        public CellValue Column_22_Value { get; set; }
        public CellValue Column_23_Value { get; set; }
        public CellValue Column_24_Value { get; set; }
        public CellValue Column_25_Value { get; set; }
        public CellValue Column_26_Value { get; set; }
        public CellValue Column_27_Value { get; set; }
        public CellValue Column_28_Value { get; set; }
        public CellValue Column_29_Value { get; set; }
        public CellValue Column_30_Value { get; set; }
        public CellValue Column_31_Value { get; set; }
        public CellValue Column_32_Value { get; set; }
        public CellValue Column_33_Value { get; set; }
        public CellValue Column_34_Value { get; set; }
        public CellValue Column_35_Value { get; set; }
        public CellValue Column_36_Value { get; set; }
        public CellValue Column_37_Value { get; set; }
        public CellValue Column_38_Value { get; set; }
        public CellValue Column_39_Value { get; set; }
        public CellValue Column_40_Value { get; set; }
        public CellValue Column_41_Value { get; set; }
        public CellValue Column_42_Value { get; set; }
        public CellValue Column_43_Value { get; set; }
        public CellValue Column_44_Value { get; set; }
        public CellValue Column_45_Value { get; set; }
        public CellValue Column_46_Value { get; set; }
        public CellValue Column_47_Value { get; set; }
        public CellValue Column_48_Value { get; set; }
        /// <summary>
        /// Column_49_Value ends the value set; 49 is the highest index that GetValueAt and
        /// SetValueAt accept.
        /// </summary>
        public CellValue Column_49_Value { get; set; }
        #endregion Column Tags

        #region Column Backgrounds
        /// <summary>
        /// Column_00_Background to Column_49_Background hold one WPF Brush per column, routed by
        /// GetBackgroundAt and SetBackgroundAt. A null entry is stored and returned as null, and
        /// nothing here substitutes a default brush.
        /// </summary>
        public Brush Column_00_Background { get; set; }
        public Brush Column_01_Background { get; set; }
        public Brush Column_02_Background { get; set; }
        public Brush Column_03_Background { get; set; }
        public Brush Column_04_Background { get; set; }
        public Brush Column_05_Background { get; set; }
        public Brush Column_06_Background { get; set; }
        public Brush Column_07_Background { get; set; }
        public Brush Column_08_Background { get; set; }
        public Brush Column_09_Background { get; set; }
        public Brush Column_10_Background { get; set; }
        public Brush Column_11_Background { get; set; }
        public Brush Column_12_Background { get; set; }
        public Brush Column_13_Background { get; set; }
        public Brush Column_14_Background { get; set; }
        public Brush Column_15_Background { get; set; }
        public Brush Column_16_Background { get; set; }
        public Brush Column_17_Background { get; set; }
        public Brush Column_18_Background { get; set; }
        public Brush Column_19_Background { get; set; }
        public Brush Column_20_Background { get; set; }
        public Brush Column_21_Background { get; set; }
        public Brush Column_22_Background { get; set; }
        public Brush Column_23_Background { get; set; }
        public Brush Column_24_Background { get; set; }
        public Brush Column_25_Background { get; set; }
        public Brush Column_26_Background { get; set; }
        public Brush Column_27_Background { get; set; }
        public Brush Column_28_Background { get; set; }
        public Brush Column_29_Background { get; set; }
        public Brush Column_30_Background { get; set; }
        public Brush Column_31_Background { get; set; }
        public Brush Column_32_Background { get; set; }
        public Brush Column_33_Background { get; set; }
        public Brush Column_34_Background { get; set; }
        public Brush Column_35_Background { get; set; }
        public Brush Column_36_Background { get; set; }
        public Brush Column_37_Background { get; set; }
        public Brush Column_38_Background { get; set; }
        public Brush Column_39_Background { get; set; }
        public Brush Column_40_Background { get; set; }
        public Brush Column_41_Background { get; set; }
        public Brush Column_42_Background { get; set; }
        public Brush Column_43_Background { get; set; }
        public Brush Column_44_Background { get; set; }
        public Brush Column_45_Background { get; set; }
        public Brush Column_46_Background { get; set; }
        public Brush Column_47_Background { get; set; }
        public Brush Column_48_Background { get; set; }
        /// <summary>
        /// Adding a column needs a new property in each of the three regions and a matching case in
        /// all six switches below; if one is skipped, that index returns false from some methods
        /// but true from others.
        /// </summary>
        public Brush Column_49_Background { get; set; }
        #endregion Column Backgrounds

        #region Methods
        /// <summary>
        /// Reads the CellValue for a zero-based column index. For 0 to 49 it returns true and sets
        /// sectionValue to the matching Column_NN_Value; for any other index, negative or 50 and
        /// up, it returns false and sets sectionValue to null. For example, columnIndex 7 gives
        /// Column_07_Value and true, while 50 gives null and false. A true result with null means
        /// the column exists but holds no value, so callers must check both the result and the out
        /// value.
        /// </summary>
        protected override bool GetValueAt(int columnIndex, out CellValue sectionValue)
        {
            // Starts as success, so only the default branch needs to change it; each in-range case
            // just assigns and breaks.
            var output = true;

            // Each case maps one index to one named property, because the columns are separate
            // members and not elements of an array.
            switch (columnIndex)
            {
                // Case 0 maps to Column_00_Value, and the pattern continues with one case per
                // index; each case number must match the two-digit suffix of the property it
                // reads.
                case 0: sectionValue = Column_00_Value; break;
                case 1: sectionValue = Column_01_Value; break;
                case 2: sectionValue = Column_02_Value; break;
                case 3: sectionValue = Column_03_Value; break;
                case 4: sectionValue = Column_04_Value; break;
                case 5: sectionValue = Column_05_Value; break;
                case 6: sectionValue = Column_06_Value; break;
                case 7: sectionValue = Column_07_Value; break;
                case 8: sectionValue = Column_08_Value; break;
                case 9: sectionValue = Column_09_Value; break;
                case 10: sectionValue = Column_10_Value; break;
                case 11: sectionValue = Column_11_Value; break;
                case 12: sectionValue = Column_12_Value; break;
                case 13: sectionValue = Column_13_Value; break;
                case 14: sectionValue = Column_14_Value; break;
                case 15: sectionValue = Column_15_Value; break;
                case 16: sectionValue = Column_16_Value; break;
                case 17: sectionValue = Column_17_Value; break;
                case 18: sectionValue = Column_18_Value; break;
                case 19: sectionValue = Column_19_Value; break;
                case 20: sectionValue = Column_20_Value; break;
                case 21: sectionValue = Column_21_Value; break;
                case 22: sectionValue = Column_22_Value; break;
                case 23: sectionValue = Column_23_Value; break;
                case 24: sectionValue = Column_24_Value; break;
                case 25: sectionValue = Column_25_Value; break;
                case 26: sectionValue = Column_26_Value; break;
                case 27: sectionValue = Column_27_Value; break;
                case 28: sectionValue = Column_28_Value; break;
                case 29: sectionValue = Column_29_Value; break;
                case 30: sectionValue = Column_30_Value; break;
                case 31: sectionValue = Column_31_Value; break;
                case 32: sectionValue = Column_32_Value; break;
                case 33: sectionValue = Column_33_Value; break;
                case 34: sectionValue = Column_34_Value; break;
                case 35: sectionValue = Column_35_Value; break;
                case 36: sectionValue = Column_36_Value; break;
                case 37: sectionValue = Column_37_Value; break;
                case 38: sectionValue = Column_38_Value; break;
                case 39: sectionValue = Column_39_Value; break;
                case 40: sectionValue = Column_40_Value; break;
                case 41: sectionValue = Column_41_Value; break;
                case 42: sectionValue = Column_42_Value; break;
                case 43: sectionValue = Column_43_Value; break;
                case 44: sectionValue = Column_44_Value; break;
                case 45: sectionValue = Column_45_Value; break;
                case 46: sectionValue = Column_46_Value; break;
                case 47: sectionValue = Column_47_Value; break;
                case 48: sectionValue = Column_48_Value; break;
                // Case 49 is the last one; there is no case for 50, even though 50 is the number
                // of columns.
                case 49: sectionValue = Column_49_Value; break;

                // Catches every index outside 0..49, including negative numbers and int.MaxValue.
                default:
                    // C# requires an out parameter to be assigned on every path before return, so
                    // the failure path sets null explicitly.
                    sectionValue = null;
                    output = false;
                    break;
            }

            // Single exit: returns true when a case matched and false only when the default branch
            // ran.
            return output;
        }
        /// <summary>
        /// Writes sectionValue into the Column_NN_Value chosen by columnIndex and returns true for
        /// 0 to 49. For any other index it returns false and changes no property, so a failed call
        /// leaves the row as it was. Null is stored as given with no check, which clears that
        /// column's value; a later GetValueAt on that index returns true with null.
        /// </summary>
        protected override bool SetValueAt(int columnIndex, CellValue sectionValue)
        {
            // Uses the same success-by-default pattern as the getters; only the default branch
            // flips it.
            var output = true;

            switch (columnIndex)
            {
                // Each case overwrites one property without comparing it to the old value, so
                // writing the same value again simply stores it again.
                case 0: Column_00_Value = sectionValue; break;
                case 1: Column_01_Value = sectionValue; break;
                case 2: Column_02_Value = sectionValue; break;
                case 3: Column_03_Value = sectionValue; break;
                case 4: Column_04_Value = sectionValue; break;
                case 5: Column_05_Value = sectionValue; break;
                case 6: Column_06_Value = sectionValue; break;
                case 7: Column_07_Value = sectionValue; break;
                case 8: Column_08_Value = sectionValue; break;
                case 9: Column_09_Value = sectionValue; break;
                case 10: Column_10_Value = sectionValue; break;
                case 11: Column_11_Value = sectionValue; break;
                case 12: Column_12_Value = sectionValue; break;
                case 13: Column_13_Value = sectionValue; break;
                case 14: Column_14_Value = sectionValue; break;
                case 15: Column_15_Value = sectionValue; break;
                case 16: Column_16_Value = sectionValue; break;
                case 17: Column_17_Value = sectionValue; break;
                case 18: Column_18_Value = sectionValue; break;
                case 19: Column_19_Value = sectionValue; break;
                case 20: Column_20_Value = sectionValue; break;
                case 21: Column_21_Value = sectionValue; break;
                case 22: Column_22_Value = sectionValue; break;
                case 23: Column_23_Value = sectionValue; break;
                case 24: Column_24_Value = sectionValue; break;
                case 25: Column_25_Value = sectionValue; break;
                case 26: Column_26_Value = sectionValue; break;
                case 27: Column_27_Value = sectionValue; break;
                case 28: Column_28_Value = sectionValue; break;
                case 29: Column_29_Value = sectionValue; break;
                case 30: Column_30_Value = sectionValue; break;
                case 31: Column_31_Value = sectionValue; break;
                case 32: Column_32_Value = sectionValue; break;
                case 33: Column_33_Value = sectionValue; break;
                case 34: Column_34_Value = sectionValue; break;
                case 35: Column_35_Value = sectionValue; break;
                case 36: Column_36_Value = sectionValue; break;
                case 37: Column_37_Value = sectionValue; break;
                case 38: Column_38_Value = sectionValue; break;
                case 39: Column_39_Value = sectionValue; break;
                case 40: Column_40_Value = sectionValue; break;
                case 41: Column_41_Value = sectionValue; break;
                case 42: Column_42_Value = sectionValue; break;
                case 43: Column_43_Value = sectionValue; break;
                case 44: Column_44_Value = sectionValue; break;
                case 45: Column_45_Value = sectionValue; break;
                case 46: Column_46_Value = sectionValue; break;
                case 47: Column_47_Value = sectionValue; break;
                case 48: Column_48_Value = sectionValue; break;
                case 49: Column_49_Value = sectionValue; break;

                // There is no out parameter here, so unlike the getters the default branch only
                // reports failure and assigns nothing.
                default:
                    output = false;
                    break;
            }

            // A bad index is reported only through this false result, and nothing is thrown, so a
            // caller that ignores the return value loses the write without notice.
            return output;
        }
        /// <summary>
        /// Reads the display string for a zero-based column index from CellTextNN. For 0 to 49 it
        /// returns true with the stored string, which may be null if never set; for any other index
        /// it returns false with null. For example, columnIndex 10 gives CellText10, while -1 gives
        /// false and null.
        /// </summary>
        protected override bool GetTextAt(int columnIndex, out string displayText)
        {
            // Defaults to success like GetValueAt, so all three getters give the same result for
            // the same index.
            var output = true;

            switch (columnIndex)
            {
                // Index 0 reads CellText00. The text properties drop the underscore used by the
                // value and background properties, so the names differ but the index mapping is
                // the same.
                case 0: displayText = CellText00; break;
                case 1: displayText = CellText01; break;
                case 2: displayText = CellText02; break;
                case 3: displayText = CellText03; break;
                case 4: displayText = CellText04; break;
                case 5: displayText = CellText05; break;
                case 6: displayText = CellText06; break;
                case 7: displayText = CellText07; break;
                case 8: displayText = CellText08; break;
                case 9: displayText = CellText09; break;
                case 10: displayText = CellText10; break;
                case 11: displayText = CellText11; break;
                case 12: displayText = CellText12; break;
                case 13: displayText = CellText13; break;
                case 14: displayText = CellText14; break;
                case 15: displayText = CellText15; break;
                case 16: displayText = CellText16; break;
                case 17: displayText = CellText17; break;
                case 18: displayText = CellText18; break;
                case 19: displayText = CellText19; break;
                case 20: displayText = CellText20; break;
                case 21: displayText = CellText21; break;
                case 22: displayText = CellText22; break;
                case 23: displayText = CellText23; break;
                case 24: displayText = CellText24; break;
                case 25: displayText = CellText25; break;
                case 26: displayText = CellText26; break;
                case 27: displayText = CellText27; break;
                case 28: displayText = CellText28; break;
                case 29: displayText = CellText29; break;
                case 30: displayText = CellText30; break;
                case 31: displayText = CellText31; break;
                case 32: displayText = CellText32; break;
                case 33: displayText = CellText33; break;
                case 34: displayText = CellText34; break;
                case 35: displayText = CellText35; break;
                case 36: displayText = CellText36; break;
                case 37: displayText = CellText37; break;
                case 38: displayText = CellText38; break;
                case 39: displayText = CellText39; break;
                case 40: displayText = CellText40; break;
                case 41: displayText = CellText41; break;
                case 42: displayText = CellText42; break;
                case 43: displayText = CellText43; break;
                case 44: displayText = CellText44; break;
                case 45: displayText = CellText45; break;
                case 46: displayText = CellText46; break;
                case 47: displayText = CellText47; break;
                case 48: displayText = CellText48; break;
                // 49 is the last text column, the same upper bound as the value and background
                // switches.
                case 49: displayText = CellText49; break;

                default:
                    // Required by the out parameter rule; this null comes with false, which is how
                    // a caller tells it apart from a column whose text is just unset.
                    displayText = null;
                    output = false;
                    break;
            }

            return output;
        }
        /// <summary>
        /// Stores displayText into CellTextNN for columns 0 to 49 and returns true; any other index
        /// returns false and leaves all text unchanged. The string is stored as given, including
        /// null and empty, with no trimming or validation. Only the text changes: the column's
        /// CellValue and background stay as they were, so keeping text and value consistent is up
        /// to the caller.
        /// </summary>
        protected override bool SetTextAt(int columnIndex, string displayText)
        {
            // Success unless the switch falls through to default.
            var output = true;

            switch (columnIndex)
            {
                // Writing column 0 replaces CellText00 only; no other column is touched.
                case 0: CellText00 = displayText; break;
                case 1: CellText01 = displayText; break;
                case 2: CellText02 = displayText; break;
                case 3: CellText03 = displayText; break;
                case 4: CellText04 = displayText; break;
                case 5: CellText05 = displayText; break;
                case 6: CellText06 = displayText; break;
                case 7: CellText07 = displayText; break;
                case 8: CellText08 = displayText; break;
                case 9: CellText09 = displayText; break;
                case 10: CellText10 = displayText; break;
                case 11: CellText11 = displayText; break;
                case 12: CellText12 = displayText; break;
                case 13: CellText13 = displayText; break;
                case 14: CellText14 = displayText; break;
                case 15: CellText15 = displayText; break;
                case 16: CellText16 = displayText; break;
                case 17: CellText17 = displayText; break;
                case 18: CellText18 = displayText; break;
                case 19: CellText19 = displayText; break;
                case 20: CellText20 = displayText; break;
                case 21: CellText21 = displayText; break;
                case 22: CellText22 = displayText; break;
                case 23: CellText23 = displayText; break;
                case 24: CellText24 = displayText; break;
                case 25: CellText25 = displayText; break;
                case 26: CellText26 = displayText; break;
                case 27: CellText27 = displayText; break;
                case 28: CellText28 = displayText; break;
                case 29: CellText29 = displayText; break;
                case 30: CellText30 = displayText; break;
                case 31: CellText31 = displayText; break;
                case 32: CellText32 = displayText; break;
                case 33: CellText33 = displayText; break;
                case 34: CellText34 = displayText; break;
                case 35: CellText35 = displayText; break;
                case 36: CellText36 = displayText; break;
                case 37: CellText37 = displayText; break;
                case 38: CellText38 = displayText; break;
                case 39: CellText39 = displayText; break;
                case 40: CellText40 = displayText; break;
                case 41: CellText41 = displayText; break;
                case 42: CellText42 = displayText; break;
                case 43: CellText43 = displayText; break;
                case 44: CellText44 = displayText; break;
                case 45: CellText45 = displayText; break;
                case 46: CellText46 = displayText; break;
                case 47: CellText47 = displayText; break;
                case 48: CellText48 = displayText; break;
                case 49: CellText49 = displayText; break;

                // An out-of-range index returns false and assigns nothing.
                default:
                    output = false;
                    break;
            }

            // Tells the caller whether the index matched a column.
            return output;
        }
        /// <summary>
        /// Reads the Brush for a zero-based column index from Column_NN_Background. It returns true
        /// for 0 to 49 even when the stored brush is null, and false with null otherwise. For
        /// example, columnIndex 25 gives Column_25_Background and true, while columnIndex 60 gives
        /// null and false.
        /// </summary>
        protected override bool GetBackgroundAt(int columnIndex, out Brush background)
        {
            // Uses the same default-to-true pattern as the other getters.
            var output = true;

            switch (columnIndex)
            {
                // Index 0 maps to Column_00_Background. The same Brush instance is returned, not a
                // copy; if it is not frozen, changing it changes what the row holds.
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
                case 30: background = Column_30_Background; break;
                case 31: background = Column_31_Background; break;
                case 32: background = Column_32_Background; break;
                case 33: background = Column_33_Background; break;
                case 34: background = Column_34_Background; break;
                case 35: background = Column_35_Background; break;
                case 36: background = Column_36_Background; break;
                case 37: background = Column_37_Background; break;
                case 38: background = Column_38_Background; break;
                case 39: background = Column_39_Background; break;
                case 40: background = Column_40_Background; break;
                case 41: background = Column_41_Background; break;
                case 42: background = Column_42_Background; break;
                case 43: background = Column_43_Background; break;
                case 44: background = Column_44_Background; break;
                case 45: background = Column_45_Background; break;
                case 46: background = Column_46_Background; break;
                case 47: background = Column_47_Background; break;
                case 48: background = Column_48_Background; break;
                case 49: background = Column_49_Background; break;

                // Here output is cleared before the out value is set; the order makes no
                // difference, since both happen before the return.
                default:
                    output = false;
                    // Assigning null meets the out parameter rule on the failure path.
                    background = null;
                    break;
            }

            // True for 0..49, false for any other index.
            return output;
        }
        /// <summary>
        /// Stores background into Column_NN_Background for columns 0 to 49 and returns true; other
        /// indexes return false and change nothing. The Brush is stored by reference, so one
        /// instance can be shared by several columns or rows, and null is accepted and stored.
        /// </summary>
        protected override bool SetBackgroundAt(int columnIndex, Brush background)
        {
            // Starts true; only the default branch flips it.
            var output = true;

            switch (columnIndex)
            {
                // Column 0's brush is replaced outright, while the text and value for that column
                // stay as they were.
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
                case 30: Column_30_Background = background; break;
                case 31: Column_31_Background = background; break;
                case 32: Column_32_Background = background; break;
                case 33: Column_33_Background = background; break;
                case 34: Column_34_Background = background; break;
                case 35: Column_35_Background = background; break;
                case 36: Column_36_Background = background; break;
                case 37: Column_37_Background = background; break;
                case 38: Column_38_Background = background; break;
                case 39: Column_39_Background = background; break;
                case 40: Column_40_Background = background; break;
                case 41: Column_41_Background = background; break;
                case 42: Column_42_Background = background; break;
                case 43: Column_43_Background = background; break;
                case 44: Column_44_Background = background; break;
                case 45: Column_45_Background = background; break;
                case 46: Column_46_Background = background; break;
                case 47: Column_47_Background = background; break;
                case 48: Column_48_Background = background; break;
                case 49: Column_49_Background = background; break;

                // For an out-of-range index nothing is stored and false is returned.
                default:
                    output = false;
                    break;
            }

            // As with the other setters, this result is the only sign that the index was rejected.
            return output;
        }
        #endregion Methods
    }
}
