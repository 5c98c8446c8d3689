/*
 * Stores one grid row as one hundred fixed column slots. Each slot has three separate parts:
 * display text, a CellValue and a WPF background Brush, and each part sits in its own field behind
 * a public get/set property. The six protected overrides use a switch to turn an integer column
 * index into the matching property, so code that works by index and code that works by property
 * name reach the same storage. Indexes 0 to 99 select a slot and make the Try method return true.
 * Any other index makes it return false, and the getters then output null. Nothing here links the
 * three parts of a slot or needs a call order, and every slot starts null.
 */
namespace App.Grid
{
    /// <summary>
    /// Sealed, so these six overrides are the final index-to-slot mapping for this row type. In
    /// every switch, case N must keep pointing at the properties numbered N, or indexed access and
    /// named access would reach different columns.
    /// </summary>
    internal sealed class GridRow : GridRowBase
    {
        /// <summary>
        /// Backing store for the hundred text slots, columnText00 to columnText99. Each is null
        /// until its property setter or TrySetText writes it.
        /// </summary>
        private string columnText00;

        private string columnText01;

        private string columnText02;

        private string columnText03;

        private string columnText04;

        private string columnText05;

        private string columnText06;

        private string columnText07;

        private string columnText08;

        private string columnText09;

        private string columnText10;

        private string columnText11;

        private string columnText12;

        private string columnText13;

        private string columnText14;

        private string columnText15;

        private string columnText16;

        private string columnText17;

        private string columnText18;

        private string columnText19;

        private string columnText20;

        private string columnText21;

        private string columnText22;

        private string columnText23;

        private string columnText24;

        private string columnText25;

        private string columnText26;

        private string columnText27;

        private string columnText28;

        private string columnText29;

        private string columnText30;

        private string columnText31;

        private string columnText32;

        private string columnText33;

        private string columnText34;

        private string columnText35;

        private string columnText36;

        private string columnText37;

        private string columnText38;

        private string columnText39;

        private string columnText40;

        private string columnText41;

        private string columnText42;

        private string columnText43;

        private string columnText44;

        private string columnText45;

        private string columnText46;

        private string columnText47;

        private string columnText48;

        private string columnText49;

        private string columnText50;

        private string columnText51;

        private string columnText52;

        private string columnText53;

        private string columnText54;

        private string columnText55;

        private string columnText56;

        private string columnText57;

        private string columnText58;

        private string columnText59;

        private string columnText60;

        private string columnText61;

        private string columnText62;

        private string columnText63;

        private string columnText64;

        private string columnText65;

        private string columnText66;

        private string columnText67;

        private string columnText68;

        private string columnText69;

        private string columnText70;

        private string columnText71;

        private string columnText72;

        private string columnText73;

        private string columnText74;

        private string columnText75;

        private string columnText76;

        private string columnText77;

        private string columnText78;

        private string columnText79;

        private string columnText80;

        private string columnText81;

        private string columnText82;

        private string columnText83;

        private string columnText84;

        private string columnText85;

        private string columnText86;

        private string columnText87;

        private string columnText88;

        private string columnText89;

        private string columnText90;

        private string columnText91;

        private string columnText92;

        private string columnText93;

        private string columnText94;

        private string columnText95;

        private string columnText96;

        private string columnText97;

        private string columnText98;

        private string columnText99;

        /// <summary>
        /// Backing store for the hundred CellValue slots. Because TryGetCellValue can assign null
        /// to a CellValue, the type is a reference type, so each field starts null.
        /// </summary>
        private CellValue columnValue00;

        private CellValue columnValue01;

        private CellValue columnValue02;

        private CellValue columnValue03;

        private CellValue columnValue04;

        private CellValue columnValue05;

        private CellValue columnValue06;

        private CellValue columnValue07;

        private CellValue columnValue08;

        private CellValue columnValue09;

        private CellValue columnValue10;

        private CellValue columnValue11;

        private CellValue columnValue12;

        private CellValue columnValue13;

        private CellValue columnValue14;

        private CellValue columnValue15;

        private CellValue columnValue16;

        private CellValue columnValue17;

        private CellValue columnValue18;

        private CellValue columnValue19;

        private CellValue columnValue20;

        private CellValue columnValue21;

        private CellValue columnValue22;

        private CellValue columnValue23;

        private CellValue columnValue24;

        private CellValue columnValue25;

        private CellValue columnValue26;

        private CellValue columnValue27;

        private CellValue columnValue28;

        private CellValue columnValue29;

        private CellValue columnValue30;

        private CellValue columnValue31;

        private CellValue columnValue32;

        private CellValue columnValue33;

        private CellValue columnValue34;

        private CellValue columnValue35;

        private CellValue columnValue36;

        private CellValue columnValue37;

        private CellValue columnValue38;

        private CellValue columnValue39;

        private CellValue columnValue40;

        private CellValue columnValue41;

        private CellValue columnValue42;

        private CellValue columnValue43;

        private CellValue columnValue44;

        private CellValue columnValue45;

        private CellValue columnValue46;

        private CellValue columnValue47;

        private CellValue columnValue48;

        private CellValue columnValue49;

        private CellValue columnValue50;

        private CellValue columnValue51;

        private CellValue columnValue52;

        private CellValue columnValue53;

        private CellValue columnValue54;

        private CellValue columnValue55;

        private CellValue columnValue56;

        private CellValue columnValue57;

        private CellValue columnValue58;

        private CellValue columnValue59;

        private CellValue columnValue60;

        private CellValue columnValue61;

        private CellValue columnValue62;

        private CellValue columnValue63;

        private CellValue columnValue64;

        private CellValue columnValue65;

        private CellValue columnValue66;

        private CellValue columnValue67;

        private CellValue columnValue68;

        private CellValue columnValue69;

        private CellValue columnValue70;

        private CellValue columnValue71;

        private CellValue columnValue72;

        private CellValue columnValue73;

        private CellValue columnValue74;

        private CellValue columnValue75;

        private CellValue columnValue76;

        private CellValue columnValue77;

        private CellValue columnValue78;

        private CellValue columnValue79;

        private CellValue columnValue80;

        private CellValue columnValue81;

        private CellValue columnValue82;

        private CellValue columnValue83;

        private CellValue columnValue84;

        private CellValue columnValue85;

        private CellValue columnValue86;

        private CellValue columnValue87;

        private CellValue columnValue88;

        private CellValue columnValue89;

        private CellValue columnValue90;

        private CellValue columnValue91;

        private CellValue columnValue92;

        private CellValue columnValue93;

        private CellValue columnValue94;

        private CellValue columnValue95;

        private CellValue columnValue96;

        private CellValue columnValue97;

        private CellValue columnValue98;

        private CellValue columnValue99;

        /// <summary>
        /// Backing store for the hundred background brushes. Each stays null until
        /// Column_NN_Background or TrySetBrush assigns a brush.
        /// </summary>
        private System.Windows.Media.Brush columnBackground00;

        private System.Windows.Media.Brush columnBackground01;

        private System.Windows.Media.Brush columnBackground02;

        private System.Windows.Media.Brush columnBackground03;

        private System.Windows.Media.Brush columnBackground04;

        private System.Windows.Media.Brush columnBackground05;

        private System.Windows.Media.Brush columnBackground06;

        private System.Windows.Media.Brush columnBackground07;

        private System.Windows.Media.Brush columnBackground08;

        private System.Windows.Media.Brush columnBackground09;

        private System.Windows.Media.Brush columnBackground10;

        private System.Windows.Media.Brush columnBackground11;

        private System.Windows.Media.Brush columnBackground12;

        private System.Windows.Media.Brush columnBackground13;

        private System.Windows.Media.Brush columnBackground14;

        private System.Windows.Media.Brush columnBackground15;

        private System.Windows.Media.Brush columnBackground16;

        private System.Windows.Media.Brush columnBackground17;

        private System.Windows.Media.Brush columnBackground18;

        private System.Windows.Media.Brush columnBackground19;

        private System.Windows.Media.Brush columnBackground20;

        private System.Windows.Media.Brush columnBackground21;

        private System.Windows.Media.Brush columnBackground22;

        private System.Windows.Media.Brush columnBackground23;

        private System.Windows.Media.Brush columnBackground24;

        private System.Windows.Media.Brush columnBackground25;

        private System.Windows.Media.Brush columnBackground26;

        private System.Windows.Media.Brush columnBackground27;

        private System.Windows.Media.Brush columnBackground28;

        private System.Windows.Media.Brush columnBackground29;

        private System.Windows.Media.Brush columnBackground30;

        private System.Windows.Media.Brush columnBackground31;

        private System.Windows.Media.Brush columnBackground32;

        private System.Windows.Media.Brush columnBackground33;

        private System.Windows.Media.Brush columnBackground34;

        private System.Windows.Media.Brush columnBackground35;

        private System.Windows.Media.Brush columnBackground36;

        private System.Windows.Media.Brush columnBackground37;

        private System.Windows.Media.Brush columnBackground38;

        private System.Windows.Media.Brush columnBackground39;

        private System.Windows.Media.Brush columnBackground40;

        private System.Windows.Media.Brush columnBackground41;

        private System.Windows.Media.Brush columnBackground42;

        private System.Windows.Media.Brush columnBackground43;

        private System.Windows.Media.Brush columnBackground44;

        private System.Windows.Media.Brush columnBackground45;

        private System.Windows.Media.Brush columnBackground46;

        private System.Windows.Media.Brush columnBackground47;

        private System.Windows.Media.Brush columnBackground48;

        private System.Windows.Media.Brush columnBackground49;

        private System.Windows.Media.Brush columnBackground50;

        private System.Windows.Media.Brush columnBackground51;

        private System.Windows.Media.Brush columnBackground52;

        private System.Windows.Media.Brush columnBackground53;

        private System.Windows.Media.Brush columnBackground54;

        private System.Windows.Media.Brush columnBackground55;

        private System.Windows.Media.Brush columnBackground56;

        private System.Windows.Media.Brush columnBackground57;

        private System.Windows.Media.Brush columnBackground58;

        private System.Windows.Media.Brush columnBackground59;

        private System.Windows.Media.Brush columnBackground60;

        private System.Windows.Media.Brush columnBackground61;

        private System.Windows.Media.Brush columnBackground62;

        private System.Windows.Media.Brush columnBackground63;

        private System.Windows.Media.Brush columnBackground64;

        private System.Windows.Media.Brush columnBackground65;

        private System.Windows.Media.Brush columnBackground66;

        private System.Windows.Media.Brush columnBackground67;

        private System.Windows.Media.Brush columnBackground68;

        private System.Windows.Media.Brush columnBackground69;

        private System.Windows.Media.Brush columnBackground70;

        private System.Windows.Media.Brush columnBackground71;

        private System.Windows.Media.Brush columnBackground72;

        private System.Windows.Media.Brush columnBackground73;

        private System.Windows.Media.Brush columnBackground74;

        private System.Windows.Media.Brush columnBackground75;

        private System.Windows.Media.Brush columnBackground76;

        private System.Windows.Media.Brush columnBackground77;

        private System.Windows.Media.Brush columnBackground78;

        private System.Windows.Media.Brush columnBackground79;

        private System.Windows.Media.Brush columnBackground80;

        private System.Windows.Media.Brush columnBackground81;

        private System.Windows.Media.Brush columnBackground82;

        private System.Windows.Media.Brush columnBackground83;

        private System.Windows.Media.Brush columnBackground84;

        private System.Windows.Media.Brush columnBackground85;

        private System.Windows.Media.Brush columnBackground86;

        private System.Windows.Media.Brush columnBackground87;

        private System.Windows.Media.Brush columnBackground88;

        private System.Windows.Media.Brush columnBackground89;

        private System.Windows.Media.Brush columnBackground90;

        private System.Windows.Media.Brush columnBackground91;

        private System.Windows.Media.Brush columnBackground92;

        private System.Windows.Media.Brush columnBackground93;

        private System.Windows.Media.Brush columnBackground94;

        private System.Windows.Media.Brush columnBackground95;

        private System.Windows.Media.Brush columnBackground96;

        private System.Windows.Media.Brush columnBackground97;

        private System.Windows.Media.Brush columnBackground98;

        private System.Windows.Media.Brush columnBackground99;

        /// <summary>
        /// Text of column 0, read by TryGetText and written by TrySetText when index is 0. The
        /// setter only assigns the field, so writing it runs no other code in this class and leaves
        /// column 0's value and background unchanged.
        /// </summary>
        public string ColumnText00
        {
            get
            {
                return columnText00;
            }
            set
            {
                columnText00 = value;
            }
        }

        /// <summary>
        /// Text of column 1, read by TryGetText and written by TrySetText when index is 1; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText01
        {
            get
            {
                return columnText01;
            }
            set
            {
                columnText01 = value;
            }
        }

        /// <summary>
        /// Text of column 2, read by TryGetText and written by TrySetText when index is 2; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText02
        {
            get
            {
                return columnText02;
            }
            set
            {
                columnText02 = value;
            }
        }

        /// <summary>
        /// Text of column 3, read by TryGetText and written by TrySetText when index is 3; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText03
        {
            get
            {
                return columnText03;
            }
            set
            {
                columnText03 = value;
            }
        }

        /// <summary>
        /// Text of column 4, read by TryGetText and written by TrySetText when index is 4; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText04
        {
            get
            {
                return columnText04;
            }
            set
            {
                columnText04 = value;
            }
        }

        /// <summary>
        /// Text of column 5, read by TryGetText and written by TrySetText when index is 5; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText05
        {
            get
            {
                return columnText05;
            }
            set
            {
                columnText05 = value;
            }
        }

        /// <summary>
        /// Text of column 6, read by TryGetText and written by TrySetText when index is 6; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText06
        {
            get
            {
                return columnText06;
            }
            set
            {
                columnText06 = value;
            }
        }

        /// <summary>
        /// Text of column 7, read by TryGetText and written by TrySetText when index is 7; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText07
        {
            get
            {
                return columnText07;
            }
            set
            {
                columnText07 = value;
            }
        }

        /// <summary>
        /// Text of column 8, read by TryGetText and written by TrySetText when index is 8; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText08
        {
            get
            {
                return columnText08;
            }
            set
            {
                columnText08 = value;
            }
        }

        /// <summary>
        /// Text of column 9, read by TryGetText and written by TrySetText when index is 9; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText09
        {
            get
            {
                return columnText09;
            }
            set
            {
                columnText09 = value;
            }
        }

        /// <summary>
        /// Text of column 10, read by TryGetText and written by TrySetText when index is 10; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText10
        {
            get
            {
                return columnText10;
            }
            set
            {
                columnText10 = value;
            }
        }

        /// <summary>
        /// Text of column 11, read by TryGetText and written by TrySetText when index is 11; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText11
        {
            get
            {
                return columnText11;
            }
            set
            {
                columnText11 = value;
            }
        }

        /// <summary>
        /// Text of column 12, read by TryGetText and written by TrySetText when index is 12; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText12
        {
            get
            {
                return columnText12;
            }
            set
            {
                columnText12 = value;
            }
        }

        /// <summary>
        /// Text of column 13, read by TryGetText and written by TrySetText when index is 13; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText13
        {
            get
            {
                return columnText13;
            }
            set
            {
                columnText13 = value;
            }
        }

        /// <summary>
        /// Text of column 14, read by TryGetText and written by TrySetText when index is 14; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText14
        {
            get
            {
                return columnText14;
            }
            set
            {
                columnText14 = value;
            }
        }

        /// <summary>
        /// Text of column 15, read by TryGetText and written by TrySetText when index is 15; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText15
        {
            get
            {
                return columnText15;
            }
            set
            {
                columnText15 = value;
            }
        }

        /// <summary>
        /// Text of column 16, read by TryGetText and written by TrySetText when index is 16; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText16
        {
            get
            {
                return columnText16;
            }
            set
            {
                columnText16 = value;
            }
        }

        /// <summary>
        /// Text of column 17, read by TryGetText and written by TrySetText when index is 17; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText17
        {
            get
            {
                return columnText17;
            }
            set
            {
                columnText17 = value;
            }
        }

        /// <summary>
        /// Text of column 18, read by TryGetText and written by TrySetText when index is 18; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText18
        {
            get
            {
                return columnText18;
            }
            set
            {
                columnText18 = value;
            }
        }

        /// <summary>
        /// Text of column 19, read by TryGetText and written by TrySetText when index is 19; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText19
        {
            get
            {
                return columnText19;
            }
            set
            {
                columnText19 = value;
            }
        }

        /// <summary>
        /// Text of column 20, read by TryGetText and written by TrySetText when index is 20; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText20
        {
            get
            {
                return columnText20;
            }
            set
            {
                columnText20 = value;
            }
        }

        /// <summary>
        /// Text of column 21, read by TryGetText and written by TrySetText when index is 21; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText21
        {
            get
            {
                return columnText21;
            }
            set
            {
                columnText21 = value;
            }
        }

        /// <summary>
        /// Text of column 22, read by TryGetText and written by TrySetText when index is 22; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText22
        {
            get
            {
                return columnText22;
            }
            set
            {
                columnText22 = value;
            }
        }

        /// <summary>
        /// Text of column 23, read by TryGetText and written by TrySetText when index is 23; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText23
        {
            get
            {
                return columnText23;
            }
            set
            {
                columnText23 = value;
            }
        }

        /// <summary>
        /// Text of column 24, read by TryGetText and written by TrySetText when index is 24; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText24
        {
            get
            {
                return columnText24;
            }
            set
            {
                columnText24 = value;
            }
        }

        /// <summary>
        /// Text of column 25, read by TryGetText and written by TrySetText when index is 25; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText25
        {
            get
            {
                return columnText25;
            }
            set
            {
                columnText25 = value;
            }
        }

        /// <summary>
        /// Text of column 26, read by TryGetText and written by TrySetText when index is 26; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText26
        {
            get
            {
                return columnText26;
            }
            set
            {
                columnText26 = value;
            }
        }

        /// <summary>
        /// Text of column 27, read by TryGetText and written by TrySetText when index is 27; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText27
        {
            get
            {
                return columnText27;
            }
            set
            {
                columnText27 = value;
            }
        }

        /// <summary>
        /// Text of column 28, read by TryGetText and written by TrySetText when index is 28; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText28
        {
            get
            {
                return columnText28;
            }
            set
            {
                columnText28 = value;
            }
        }

        /// <summary>
        /// Text of column 29, read by TryGetText and written by TrySetText when index is 29; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText29
        {
            get
            {
                return columnText29;
            }
            set
            {
                columnText29 = value;
            }
        }

        /// <summary>
        /// Text of column 30, read by TryGetText and written by TrySetText when index is 30; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText30
        {
            get
            {
                return columnText30;
            }
            set
            {
                columnText30 = value;
            }
        }

        /// <summary>
        /// Text of column 31, read by TryGetText and written by TrySetText when index is 31; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText31
        {
            get
            {
                return columnText31;
            }
            set
            {
                columnText31 = value;
            }
        }

        /// <summary>
        /// Text of column 32, read by TryGetText and written by TrySetText when index is 32; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText32
        {
            get
            {
                return columnText32;
            }
            set
            {
                columnText32 = value;
            }
        }

        /// <summary>
        /// Text of column 33, read by TryGetText and written by TrySetText when index is 33; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText33
        {
            get
            {
                return columnText33;
            }
            set
            {
                columnText33 = value;
            }
        }

        /// <summary>
        /// Text of column 34, read by TryGetText and written by TrySetText when index is 34; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText34
        {
            get
            {
                return columnText34;
            }
            set
            {
                columnText34 = value;
            }
        }

        /// <summary>
        /// Text of column 35, read by TryGetText and written by TrySetText when index is 35; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText35
        {
            get
            {
                return columnText35;
            }
            set
            {
                columnText35 = value;
            }
        }

        /// <summary>
        /// Text of column 36, read by TryGetText and written by TrySetText when index is 36; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText36
        {
            get
            {
                return columnText36;
            }
            set
            {
                columnText36 = value;
            }
        }

        /// <summary>
        /// Text of column 37, read by TryGetText and written by TrySetText when index is 37; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText37
        {
            get
            {
                return columnText37;
            }
            set
            {
                columnText37 = value;
            }
        }

        /// <summary>
        /// Text of column 38, read by TryGetText and written by TrySetText when index is 38; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText38
        {
            get
            {
                return columnText38;
            }
            set
            {
                columnText38 = value;
            }
        }

        /// <summary>
        /// Text of column 39, read by TryGetText and written by TrySetText when index is 39; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText39
        {
            get
            {
                return columnText39;
            }
            set
            {
                columnText39 = value;
            }
        }

        /// <summary>
        /// Text of column 40, read by TryGetText and written by TrySetText when index is 40; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText40
        {
            get
            {
                return columnText40;
            }
            set
            {
                columnText40 = value;
            }
        }

        /// <summary>
        /// Text of column 41, read by TryGetText and written by TrySetText when index is 41; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText41
        {
            get
            {
                return columnText41;
            }
            set
            {
                columnText41 = value;
            }
        }

        /// <summary>
        /// Text of column 42, read by TryGetText and written by TrySetText when index is 42; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText42
        {
            get
            {
                return columnText42;
            }
            set
            {
                columnText42 = value;
            }
        }

        /// <summary>
        /// Text of column 43, read by TryGetText and written by TrySetText when index is 43; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText43
        {
            get
            {
                return columnText43;
            }
            set
            {
                columnText43 = value;
            }
        }

        /// <summary>
        /// Text of column 44, read by TryGetText and written by TrySetText when index is 44; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText44
        {
            get
            {
                return columnText44;
            }
            set
            {
                columnText44 = value;
            }
        }

        /// <summary>
        /// Text of column 45, read by TryGetText and written by TrySetText when index is 45; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText45
        {
            get
            {
                return columnText45;
            }
            set
            {
                columnText45 = value;
            }
        }

        /// <summary>
        /// Text of column 46, read by TryGetText and written by TrySetText when index is 46; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText46
        {
            get
            {
                return columnText46;
            }
            set
            {
                columnText46 = value;
            }
        }

        /// <summary>
        /// Text of column 47, read by TryGetText and written by TrySetText when index is 47; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText47
        {
            get
            {
                return columnText47;
            }
            set
            {
                columnText47 = value;
            }
        }

        /// <summary>
        /// Text of column 48, read by TryGetText and written by TrySetText when index is 48; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText48
        {
            get
            {
                return columnText48;
            }
            set
            {
                columnText48 = value;
            }
        }

        /// <summary>
        /// Text of column 49, read by TryGetText and written by TrySetText when index is 49; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText49
        {
            get
            {
                return columnText49;
            }
            set
            {
                columnText49 = value;
            }
        }

        /// <summary>
        /// Text of column 50, read by TryGetText and written by TrySetText when index is 50; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText50
        {
            get
            {
                return columnText50;
            }
            set
            {
                columnText50 = value;
            }
        }

        /// <summary>
        /// Text of column 51, read by TryGetText and written by TrySetText when index is 51; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText51
        {
            get
            {
                return columnText51;
            }
            set
            {
                columnText51 = value;
            }
        }

        /// <summary>
        /// Text of column 52, read by TryGetText and written by TrySetText when index is 52; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText52
        {
            get
            {
                return columnText52;
            }
            set
            {
                columnText52 = value;
            }
        }

        /// <summary>
        /// Text of column 53, read by TryGetText and written by TrySetText when index is 53; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText53
        {
            get
            {
                return columnText53;
            }
            set
            {
                columnText53 = value;
            }
        }

        /// <summary>
        /// Text of column 54, read by TryGetText and written by TrySetText when index is 54; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText54
        {
            get
            {
                return columnText54;
            }
            set
            {
                columnText54 = value;
            }
        }

        /// <summary>
        /// Text of column 55, read by TryGetText and written by TrySetText when index is 55; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText55
        {
            get
            {
                return columnText55;
            }
            set
            {
                columnText55 = value;
            }
        }

        /// <summary>
        /// Text of column 56, read by TryGetText and written by TrySetText when index is 56; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText56
        {
            get
            {
                return columnText56;
            }
            set
            {
                columnText56 = value;
            }
        }

        /// <summary>
        /// Text of column 57, read by TryGetText and written by TrySetText when index is 57; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText57
        {
            get
            {
                return columnText57;
            }
            set
            {
                columnText57 = value;
            }
        }

        /// <summary>
        /// Text of column 58, read by TryGetText and written by TrySetText when index is 58; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText58
        {
            get
            {
                return columnText58;
            }
            set
            {
                columnText58 = value;
            }
        }

        /// <summary>
        /// Text of column 59, read by TryGetText and written by TrySetText when index is 59; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText59
        {
            get
            {
                return columnText59;
            }
            set
            {
                columnText59 = value;
            }
        }

        /// <summary>
        /// Text of column 60, read by TryGetText and written by TrySetText when index is 60; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText60
        {
            get
            {
                return columnText60;
            }
            set
            {
                columnText60 = value;
            }
        }

        /// <summary>
        /// Text of column 61, read by TryGetText and written by TrySetText when index is 61; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText61
        {
            get
            {
                return columnText61;
            }
            set
            {
                columnText61 = value;
            }
        }

        /// <summary>
        /// Text of column 62, read by TryGetText and written by TrySetText when index is 62; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText62
        {
            get
            {
                return columnText62;
            }
            set
            {
                columnText62 = value;
            }
        }

        /// <summary>
        /// Text of column 63, read by TryGetText and written by TrySetText when index is 63; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText63
        {
            get
            {
                return columnText63;
            }
            set
            {
                columnText63 = value;
            }
        }

        /// <summary>
        /// Text of column 64, read by TryGetText and written by TrySetText when index is 64; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText64
        {
            get
            {
                return columnText64;
            }
            set
            {
                columnText64 = value;
            }
        }

        /// <summary>
        /// Text of column 65, read by TryGetText and written by TrySetText when index is 65; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText65
        {
            get
            {
                return columnText65;
            }
            set
            {
                columnText65 = value;
            }
        }

        /// <summary>
        /// Text of column 66, read by TryGetText and written by TrySetText when index is 66; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText66
        {
            get
            {
                return columnText66;
            }
            set
            {
                columnText66 = value;
            }
        }

        /// <summary>
        /// Text of column 67, read by TryGetText and written by TrySetText when index is 67; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText67
        {
            get
            {
                return columnText67;
            }
            set
            {
                columnText67 = value;
            }
        }

        /// <summary>
        /// Text of column 68, read by TryGetText and written by TrySetText when index is 68; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText68
        {
            get
            {
                return columnText68;
            }
            set
            {
                columnText68 = value;
            }
        }

        /// <summary>
        /// Text of column 69, read by TryGetText and written by TrySetText when index is 69; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText69
        {
            get
            {
                return columnText69;
            }
            set
            {
                columnText69 = value;
            }
        }

        /// <summary>
        /// Text of column 70, read by TryGetText and written by TrySetText when index is 70; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText70
        {
            get
            {
                return columnText70;
            }
            set
            {
                columnText70 = value;
            }
        }

        /// <summary>
        /// Text of column 71, read by TryGetText and written by TrySetText when index is 71; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText71
        {
            get
            {
                return columnText71;
            }
            set
            {
                columnText71 = value;
            }
        }

        /// <summary>
        /// Text of column 72, read by TryGetText and written by TrySetText when index is 72; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText72
        {
            get
            {
                return columnText72;
            }
            set
            {
                columnText72 = value;
            }
        }

        /// <summary>
        /// Text of column 73, read by TryGetText and written by TrySetText when index is 73; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText73
        {
            get
            {
                return columnText73;
            }
            set
            {
                columnText73 = value;
            }
        }

        /// <summary>
        /// Text of column 74, read by TryGetText and written by TrySetText when index is 74; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText74
        {
            get
            {
                return columnText74;
            }
            set
            {
                columnText74 = value;
            }
        }

        /// <summary>
        /// Text of column 75, read by TryGetText and written by TrySetText when index is 75; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText75
        {
            get
            {
                return columnText75;
            }
            set
            {
                columnText75 = value;
            }
        }

        /// <summary>
        /// Text of column 76, read by TryGetText and written by TrySetText when index is 76; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText76
        {
            get
            {
                return columnText76;
            }
            set
            {
                columnText76 = value;
            }
        }

        /// <summary>
        /// Text of column 77, read by TryGetText and written by TrySetText when index is 77; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText77
        {
            get
            {
                return columnText77;
            }
            set
            {
                columnText77 = value;
            }
        }

        /// <summary>
        /// Text of column 78, read by TryGetText and written by TrySetText when index is 78; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText78
        {
            get
            {
                return columnText78;
            }
            set
            {
                columnText78 = value;
            }
        }

        /// <summary>
        /// Text of column 79, read by TryGetText and written by TrySetText when index is 79; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText79
        {
            get
            {
                return columnText79;
            }
            set
            {
                columnText79 = value;
            }
        }

        /// <summary>
        /// Text of column 80, read by TryGetText and written by TrySetText when index is 80; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText80
        {
            get
            {
                return columnText80;
            }
            set
            {
                columnText80 = value;
            }
        }

        /// <summary>
        /// Text of column 81, read by TryGetText and written by TrySetText when index is 81; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText81
        {
            get
            {
                return columnText81;
            }
            set
            {
                columnText81 = value;
            }
        }

        /// <summary>
        /// Text of column 82, read by TryGetText and written by TrySetText when index is 82; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText82
        {
            get
            {
                return columnText82;
            }
            set
            {
                columnText82 = value;
            }
        }

        /// <summary>
        /// Text of column 83, read by TryGetText and written by TrySetText when index is 83; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText83
        {
            get
            {
                return columnText83;
            }
            set
            {
                columnText83 = value;
            }
        }

        /// <summary>
        /// Text of column 84, read by TryGetText and written by TrySetText when index is 84; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText84
        {
            get
            {
                return columnText84;
            }
            set
            {
                columnText84 = value;
            }
        }

        /// <summary>
        /// Text of column 85, read by TryGetText and written by TrySetText when index is 85; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText85
        {
            get
            {
                return columnText85;
            }
            set
            {
                columnText85 = value;
            }
        }

        /// <summary>
        /// Text of column 86, read by TryGetText and written by TrySetText when index is 86; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText86
        {
            get
            {
                return columnText86;
            }
            set
            {
                columnText86 = value;
            }
        }

        /// <summary>
        /// Text of column 87, read by TryGetText and written by TrySetText when index is 87; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText87
        {
            get
            {
                return columnText87;
            }
            set
            {
                columnText87 = value;
            }
        }

        /// <summary>
        /// Text of column 88, read by TryGetText and written by TrySetText when index is 88; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText88
        {
            get
            {
                return columnText88;
            }
            set
            {
                columnText88 = value;
            }
        }

        /// <summary>
        /// Text of column 89, read by TryGetText and written by TrySetText when index is 89; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText89
        {
            get
            {
                return columnText89;
            }
            set
            {
                columnText89 = value;
            }
        }

        /// <summary>
        /// Text of column 90, read by TryGetText and written by TrySetText when index is 90; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText90
        {
            get
            {
                return columnText90;
            }
            set
            {
                columnText90 = value;
            }
        }

        /// <summary>
        /// Text of column 91, read by TryGetText and written by TrySetText when index is 91; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText91
        {
            get
            {
                return columnText91;
            }
            set
            {
                columnText91 = value;
            }
        }

        /// <summary>
        /// Text of column 92, read by TryGetText and written by TrySetText when index is 92; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText92
        {
            get
            {
                return columnText92;
            }
            set
            {
                columnText92 = value;
            }
        }

        /// <summary>
        /// Text of column 93, read by TryGetText and written by TrySetText when index is 93; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText93
        {
            get
            {
                return columnText93;
            }
            set
            {
                columnText93 = value;
            }
        }

        /// <summary>
        /// Text of column 94, read by TryGetText and written by TrySetText when index is 94; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText94
        {
            get
            {
                return columnText94;
            }
            set
            {
                columnText94 = value;
            }
        }

        /// <summary>
        /// Text of column 95, read by TryGetText and written by TrySetText when index is 95; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText95
        {
            get
            {
                return columnText95;
            }
            set
            {
                columnText95 = value;
            }
        }

        /// <summary>
        /// Text of column 96, read by TryGetText and written by TrySetText when index is 96; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText96
        {
            get
            {
                return columnText96;
            }
            set
            {
                columnText96 = value;
            }
        }

        /// <summary>
        /// Text of column 97, read by TryGetText and written by TrySetText when index is 97; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText97
        {
            get
            {
                return columnText97;
            }
            set
            {
                columnText97 = value;
            }
        }

        /// <summary>
        /// Text of column 98, read by TryGetText and written by TrySetText when index is 98; null
        /// until a string is assigned.
        /// </summary>
        public string ColumnText98
        {
            get
            {
                return columnText98;
            }
            set
            {
                columnText98 = value;
            }
        }

        /// <summary>
        /// Text of column 99, the last text slot, read by TryGetText and written by TrySetText when
        /// index is 99; index 100 reaches no text slot.
        /// </summary>
        public string ColumnText99
        {
            get
            {
                return columnText99;
            }
            set
            {
                columnText99 = value;
            }
        }

        /// <summary>
        /// CellValue of column 0, the slot TryGetCellValue and TrySetCellValue use for index 0. It
        /// starts null, accepts null, and its setter only assigns the field, so writing it leaves
        /// column 0's text and background unchanged.
        /// </summary>
        public CellValue Column_00_Value
        {
            get
            {
                return columnValue00;
            }
            set
            {
                columnValue00 = value;
            }
        }

        /// <summary>
        /// CellValue of column 1, the slot TryGetCellValue and TrySetCellValue use for index 1;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_01_Value
        {
            get
            {
                return columnValue01;
            }
            set
            {
                columnValue01 = value;
            }
        }

        /// <summary>
        /// CellValue of column 2, the slot TryGetCellValue and TrySetCellValue use for index 2;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_02_Value
        {
            get
            {
                return columnValue02;
            }
            set
            {
                columnValue02 = value;
            }
        }

        /// <summary>
        /// CellValue of column 3, the slot TryGetCellValue and TrySetCellValue use for index 3;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_03_Value
        {
            get
            {
                return columnValue03;
            }
            set
            {
                columnValue03 = value;
            }
        }

        /// <summary>
        /// CellValue of column 4, the slot TryGetCellValue and TrySetCellValue use for index 4;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_04_Value
        {
            get
            {
                return columnValue04;
            }
            set
            {
                columnValue04 = value;
            }
        }

        /// <summary>
        /// CellValue of column 5, the slot TryGetCellValue and TrySetCellValue use for index 5;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_05_Value
        {
            get
            {
                return columnValue05;
            }
            set
            {
                columnValue05 = value;
            }
        }

        /// <summary>
        /// CellValue of column 6, the slot TryGetCellValue and TrySetCellValue use for index 6;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_06_Value
        {
            get
            {
                return columnValue06;
            }
            set
            {
                columnValue06 = value;
            }
        }

        /// <summary>
        /// CellValue of column 7, the slot TryGetCellValue and TrySetCellValue use for index 7;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_07_Value
        {
            get
            {
                return columnValue07;
            }
            set
            {
                columnValue07 = value;
            }
        }

        /// <summary>
        /// CellValue of column 8, the slot TryGetCellValue and TrySetCellValue use for index 8;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_08_Value
        {
            get
            {
                return columnValue08;
            }
            set
            {
                columnValue08 = value;
            }
        }

        /// <summary>
        /// CellValue of column 9, the slot TryGetCellValue and TrySetCellValue use for index 9;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_09_Value
        {
            get
            {
                return columnValue09;
            }
            set
            {
                columnValue09 = value;
            }
        }

        /// <summary>
        /// CellValue of column 10, the slot TryGetCellValue and TrySetCellValue use for index 10;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_10_Value
        {
            get
            {
                return columnValue10;
            }
            set
            {
                columnValue10 = value;
            }
        }

        /// <summary>
        /// CellValue of column 11, the slot TryGetCellValue and TrySetCellValue use for index 11;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_11_Value
        {
            get
            {
                return columnValue11;
            }
            set
            {
                columnValue11 = value;
            }
        }

        /// <summary>
        /// CellValue of column 12, the slot TryGetCellValue and TrySetCellValue use for index 12;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_12_Value
        {
            get
            {
                return columnValue12;
            }
            set
            {
                columnValue12 = value;
            }
        }

        /// <summary>
        /// CellValue of column 13, the slot TryGetCellValue and TrySetCellValue use for index 13;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_13_Value
        {
            get
            {
                return columnValue13;
            }
            set
            {
                columnValue13 = value;
            }
        }

        /// <summary>
        /// CellValue of column 14, the slot TryGetCellValue and TrySetCellValue use for index 14;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_14_Value
        {
            get
            {
                return columnValue14;
            }
            set
            {
                columnValue14 = value;
            }
        }

        /// <summary>
        /// CellValue of column 15, the slot TryGetCellValue and TrySetCellValue use for index 15;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_15_Value
        {
            get
            {
                return columnValue15;
            }
            set
            {
                columnValue15 = value;
            }
        }

        /// <summary>
        /// CellValue of column 16, the slot TryGetCellValue and TrySetCellValue use for index 16;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_16_Value
        {
            get
            {
                return columnValue16;
            }
            set
            {
                columnValue16 = value;
            }
        }

        /// <summary>
        /// CellValue of column 17, the slot TryGetCellValue and TrySetCellValue use for index 17;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_17_Value
        {
            get
            {
                return columnValue17;
            }
            set
            {
                columnValue17 = value;
            }
        }

        /// <summary>
        /// CellValue of column 18, the slot TryGetCellValue and TrySetCellValue use for index 18;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_18_Value
        {
            get
            {
                return columnValue18;
            }
            set
            {
                columnValue18 = value;
            }
        }

        /// <summary>
        /// CellValue of column 19, the slot TryGetCellValue and TrySetCellValue use for index 19;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_19_Value
        {
            get
            {
                return columnValue19;
            }
            set
            {
                columnValue19 = value;
            }
        }

        /// <summary>
        /// CellValue of column 20, the slot TryGetCellValue and TrySetCellValue use for index 20;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_20_Value
        {
            get
            {
                return columnValue20;
            }
            set
            {
                columnValue20 = value;
            }
        }

        /// <summary>
        /// CellValue of column 21, the slot TryGetCellValue and TrySetCellValue use for index 21;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_21_Value
        {
            get
            {
                return columnValue21;
            }
            set
            {
                columnValue21 = value;
            }
        }

        /// <summary>
        /// CellValue of column 22, the slot TryGetCellValue and TrySetCellValue use for index 22;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_22_Value
        {
            get
            {
                return columnValue22;
            }
            set
            {
                columnValue22 = value;
            }
        }

        /// <summary>
        /// CellValue of column 23, the slot TryGetCellValue and TrySetCellValue use for index 23;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_23_Value
        {
            get
            {
                return columnValue23;
            }
            set
            {
                columnValue23 = value;
            }
        }

        /// <summary>
        /// CellValue of column 24, the slot TryGetCellValue and TrySetCellValue use for index 24;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_24_Value
        {
            get
            {
                return columnValue24;
            }
            set
            {
                columnValue24 = value;
            }
        }

        /// <summary>
        /// CellValue of column 25, the slot TryGetCellValue and TrySetCellValue use for index 25;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_25_Value
        {
            get
            {
                return columnValue25;
            }
            set
            {
                columnValue25 = value;
            }
        }

        /// <summary>
        /// CellValue of column 26, the slot TryGetCellValue and TrySetCellValue use for index 26;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_26_Value
        {
            get
            {
                return columnValue26;
            }
            set
            {
                columnValue26 = value;
            }
        }

        /// <summary>
        /// CellValue of column 27, the slot TryGetCellValue and TrySetCellValue use for index 27;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_27_Value
        {
            get
            {
                return columnValue27;
            }
            set
            {
                columnValue27 = value;
            }
        }

        /// <summary>
        /// CellValue of column 28, the slot TryGetCellValue and TrySetCellValue use for index 28;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_28_Value
        {
            get
            {
                return columnValue28;
            }
            set
            {
                columnValue28 = value;
            }
        }

        /// <summary>
        /// CellValue of column 29, the slot TryGetCellValue and TrySetCellValue use for index 29;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_29_Value
        {
            get
            {
                return columnValue29;
            }
            set
            {
                columnValue29 = value;
            }
        }

        /// <summary>
        /// CellValue of column 30, the slot TryGetCellValue and TrySetCellValue use for index 30;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_30_Value
        {
            get
            {
                return columnValue30;
            }
            set
            {
                columnValue30 = value;
            }
        }

        /// <summary>
        /// CellValue of column 31, the slot TryGetCellValue and TrySetCellValue use for index 31;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_31_Value
        {
            get
            {
                return columnValue31;
            }
            set
            {
                columnValue31 = value;
            }
        }

        /// <summary>
        /// CellValue of column 32, the slot TryGetCellValue and TrySetCellValue use for index 32;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_32_Value
        {
            get
            {
                return columnValue32;
            }
            set
            {
                columnValue32 = value;
            }
        }

        /// <summary>
        /// CellValue of column 33, the slot TryGetCellValue and TrySetCellValue use for index 33;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_33_Value
        {
            get
            {
                return columnValue33;
            }
            set
            {
                columnValue33 = value;
            }
        }

        /// <summary>
        /// CellValue of column 34, the slot TryGetCellValue and TrySetCellValue use for index 34;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_34_Value
        {
            get
            {
                return columnValue34;
            }
            set
            {
                columnValue34 = value;
            }
        }

        /// <summary>
        /// CellValue of column 35, the slot TryGetCellValue and TrySetCellValue use for index 35;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_35_Value
        {
            get
            {
                return columnValue35;
            }
            set
            {
                columnValue35 = value;
            }
        }

        /// <summary>
        /// CellValue of column 36, the slot TryGetCellValue and TrySetCellValue use for index 36;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_36_Value
        {
            get
            {
                return columnValue36;
            }
            set
            {
                columnValue36 = value;
            }
        }

        /// <summary>
        /// CellValue of column 37, the slot TryGetCellValue and TrySetCellValue use for index 37;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_37_Value
        {
            get
            {
                return columnValue37;
            }
            set
            {
                columnValue37 = value;
            }
        }

        /// <summary>
        /// CellValue of column 38, the slot TryGetCellValue and TrySetCellValue use for index 38;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_38_Value
        {
            get
            {
                return columnValue38;
            }
            set
            {
                columnValue38 = value;
            }
        }

        /// <summary>
        /// CellValue of column 39, the slot TryGetCellValue and TrySetCellValue use for index 39;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_39_Value
        {
            get
            {
                return columnValue39;
            }
            set
            {
                columnValue39 = value;
            }
        }

        /// <summary>
        /// CellValue of column 40, the slot TryGetCellValue and TrySetCellValue use for index 40;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_40_Value
        {
            get
            {
                return columnValue40;
            }
            set
            {
                columnValue40 = value;
            }
        }

        /// <summary>
        /// CellValue of column 41, the slot TryGetCellValue and TrySetCellValue use for index 41;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_41_Value
        {
            get
            {
                return columnValue41;
            }
            set
            {
                columnValue41 = value;
            }
        }

        /// <summary>
        /// CellValue of column 42, the slot TryGetCellValue and TrySetCellValue use for index 42;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_42_Value
        {
            get
            {
                return columnValue42;
            }
            set
            {
                columnValue42 = value;
            }
        }

        /// <summary>
        /// CellValue of column 43, the slot TryGetCellValue and TrySetCellValue use for index 43;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_43_Value
        {
            get
            {
                return columnValue43;
            }
            set
            {
                columnValue43 = value;
            }
        }

        /// <summary>
        /// CellValue of column 44, the slot TryGetCellValue and TrySetCellValue use for index 44;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_44_Value
        {
            get
            {
                return columnValue44;
            }
            set
            {
                columnValue44 = value;
            }
        }

        /// <summary>
        /// CellValue of column 45, the slot TryGetCellValue and TrySetCellValue use for index 45;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_45_Value
        {
            get
            {
                return columnValue45;
            }
            set
            {
                columnValue45 = value;
            }
        }

        /// <summary>
        /// CellValue of column 46, the slot TryGetCellValue and TrySetCellValue use for index 46;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_46_Value
        {
            get
            {
                return columnValue46;
            }
            set
            {
                columnValue46 = value;
            }
        }

        /// <summary>
        /// CellValue of column 47, the slot TryGetCellValue and TrySetCellValue use for index 47;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_47_Value
        {
            get
            {
                return columnValue47;
            }
            set
            {
                columnValue47 = value;
            }
        }

        /// <summary>
        /// CellValue of column 48, the slot TryGetCellValue and TrySetCellValue use for index 48;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_48_Value
        {
            get
            {
                return columnValue48;
            }
            set
            {
                columnValue48 = value;
            }
        }

        /// <summary>
        /// CellValue of column 49, the slot TryGetCellValue and TrySetCellValue use for index 49;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_49_Value
        {
            get
            {
                return columnValue49;
            }
            set
            {
                columnValue49 = value;
            }
        }

        /// <summary>
        /// CellValue of column 50, the slot TryGetCellValue and TrySetCellValue use for index 50;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_50_Value
        {
            get
            {
                return columnValue50;
            }
            set
            {
                columnValue50 = value;
            }
        }

        /// <summary>
        /// CellValue of column 51, the slot TryGetCellValue and TrySetCellValue use for index 51;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_51_Value
        {
            get
            {
                return columnValue51;
            }
            set
            {
                columnValue51 = value;
            }
        }

        /// <summary>
        /// CellValue of column 52, the slot TryGetCellValue and TrySetCellValue use for index 52;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_52_Value
        {
            get
            {
                return columnValue52;
            }
            set
            {
                columnValue52 = value;
            }
        }

        /// <summary>
        /// CellValue of column 53, the slot TryGetCellValue and TrySetCellValue use for index 53;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_53_Value
        {
            get
            {
                return columnValue53;
            }
            set
            {
                columnValue53 = value;
            }
        }

        /// <summary>
        /// CellValue of column 54, the slot TryGetCellValue and TrySetCellValue use for index 54;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_54_Value
        {
            get
            {
                return columnValue54;
            }
            set
            {
                columnValue54 = value;
            }
        }

        /// <summary>
        /// CellValue of column 55, the slot TryGetCellValue and TrySetCellValue use for index 55;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_55_Value
        {
            get
            {
                return columnValue55;
            }
            set
            {
                columnValue55 = value;
            }
        }

        /// <summary>
        /// CellValue of column 56, the slot TryGetCellValue and TrySetCellValue use for index 56;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_56_Value
        {
            get
            {
                return columnValue56;
            }
            set
            {
                columnValue56 = value;
            }
        }

        /// <summary>
        /// CellValue of column 57, the slot TryGetCellValue and TrySetCellValue use for index 57;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_57_Value
        {
            get
            {
                return columnValue57;
            }
            set
            {
                columnValue57 = value;
            }
        }

        /// <summary>
        /// CellValue of column 58, the slot TryGetCellValue and TrySetCellValue use for index 58;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_58_Value
        {
            get
            {
                return columnValue58;
            }
            set
            {
                columnValue58 = value;
            }
        }

        /// <summary>
        /// CellValue of column 59, the slot TryGetCellValue and TrySetCellValue use for index 59;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_59_Value
        {
            get
            {
                return columnValue59;
            }
            set
            {
                columnValue59 = value;
            }
        }

        /// <summary>
        /// CellValue of column 60, the slot TryGetCellValue and TrySetCellValue use for index 60;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_60_Value
        {
            get
            {
                return columnValue60;
            }
            set
            {
                columnValue60 = value;
            }
        }

        /// <summary>
        /// CellValue of column 61, the slot TryGetCellValue and TrySetCellValue use for index 61;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_61_Value
        {
            get
            {
                return columnValue61;
            }
            set
            {
                columnValue61 = value;
            }
        }

        /// <summary>
        /// CellValue of column 62, the slot TryGetCellValue and TrySetCellValue use for index 62;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_62_Value
        {
            get
            {
                return columnValue62;
            }
            set
            {
                columnValue62 = value;
            }
        }

        /// <summary>
        /// CellValue of column 63, the slot TryGetCellValue and TrySetCellValue use for index 63;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_63_Value
        {
            get
            {
                return columnValue63;
            }
            set
            {
                columnValue63 = value;
            }
        }

        /// <summary>
        /// CellValue of column 64, the slot TryGetCellValue and TrySetCellValue use for index 64;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_64_Value
        {
            get
            {
                return columnValue64;
            }
            set
            {
                columnValue64 = value;
            }
        }

        /// <summary>
        /// CellValue of column 65, the slot TryGetCellValue and TrySetCellValue use for index 65;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_65_Value
        {
            get
            {
                return columnValue65;
            }
            set
            {
                columnValue65 = value;
            }
        }

        /// <summary>
        /// CellValue of column 66, the slot TryGetCellValue and TrySetCellValue use for index 66;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_66_Value
        {
            get
            {
                return columnValue66;
            }
            set
            {
                columnValue66 = value;
            }
        }

        /// <summary>
        /// CellValue of column 67, the slot TryGetCellValue and TrySetCellValue use for index 67;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_67_Value
        {
            get
            {
                return columnValue67;
            }
            set
            {
                columnValue67 = value;
            }
        }

        /// <summary>
        /// CellValue of column 68, the slot TryGetCellValue and TrySetCellValue use for index 68;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_68_Value
        {
            get
            {
                return columnValue68;
            }
            set
            {
                columnValue68 = value;
            }
        }

        /// <summary>
        /// CellValue of column 69, the slot TryGetCellValue and TrySetCellValue use for index 69;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_69_Value
        {
            get
            {
                return columnValue69;
            }
            set
            {
                columnValue69 = value;
            }
        }

        /// <summary>
        /// CellValue of column 70, the slot TryGetCellValue and TrySetCellValue use for index 70;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_70_Value
        {
            get
            {
                return columnValue70;
            }
            set
            {
                columnValue70 = value;
            }
        }

        /// <summary>
        /// CellValue of column 71, the slot TryGetCellValue and TrySetCellValue use for index 71;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_71_Value
        {
            get
            {
                return columnValue71;
            }
            set
            {
                columnValue71 = value;
            }
        }

        /// <summary>
        /// CellValue of column 72, the slot TryGetCellValue and TrySetCellValue use for index 72;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_72_Value
        {
            get
            {
                return columnValue72;
            }
            set
            {
                columnValue72 = value;
            }
        }

        /// <summary>
        /// CellValue of column 73, the slot TryGetCellValue and TrySetCellValue use for index 73;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_73_Value
        {
            get
            {
                return columnValue73;
            }
            set
            {
                columnValue73 = value;
            }
        }

        /// <summary>
        /// CellValue of column 74, the slot TryGetCellValue and TrySetCellValue use for index 74;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_74_Value
        {
            get
            {
                return columnValue74;
            }
            set
            {
                columnValue74 = value;
            }
        }

        /// <summary>
        /// CellValue of column 75, the slot TryGetCellValue and TrySetCellValue use for index 75;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_75_Value
        {
            get
            {
                return columnValue75;
            }
            set
            {
                columnValue75 = value;
            }
        }

        /// <summary>
        /// CellValue of column 76, the slot TryGetCellValue and TrySetCellValue use for index 76;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_76_Value
        {
            get
            {
                return columnValue76;
            }
            set
            {
                columnValue76 = value;
            }
        }

        /// <summary>
        /// CellValue of column 77, the slot TryGetCellValue and TrySetCellValue use for index 77;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_77_Value
        {
            get
            {
                return columnValue77;
            }
            set
            {
                columnValue77 = value;
            }
        }

        /// <summary>
        /// CellValue of column 78, the slot TryGetCellValue and TrySetCellValue use for index 78;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_78_Value
        {
            get
            {
                return columnValue78;
            }
            set
            {
                columnValue78 = value;
            }
        }

        /// <summary>
        /// CellValue of column 79, the slot TryGetCellValue and TrySetCellValue use for index 79;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_79_Value
        {
            get
            {
                return columnValue79;
            }
            set
            {
                columnValue79 = value;
            }
        }

        /// <summary>
        /// CellValue of column 80, the slot TryGetCellValue and TrySetCellValue use for index 80;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_80_Value
        {
            get
            {
                return columnValue80;
            }
            set
            {
                columnValue80 = value;
            }
        }

        /// <summary>
        /// CellValue of column 81, the slot TryGetCellValue and TrySetCellValue use for index 81;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_81_Value
        {
            get
            {
                return columnValue81;
            }
            set
            {
                columnValue81 = value;
            }
        }

        /// <summary>
        /// CellValue of column 82, the slot TryGetCellValue and TrySetCellValue use for index 82;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_82_Value
        {
            get
            {
                return columnValue82;
            }
            set
            {
                columnValue82 = value;
            }
        }

        /// <summary>
        /// CellValue of column 83, the slot TryGetCellValue and TrySetCellValue use for index 83;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_83_Value
        {
            get
            {
                return columnValue83;
            }
            set
            {
                columnValue83 = value;
            }
        }

        /// <summary>
        /// CellValue of column 84, the slot TryGetCellValue and TrySetCellValue use for index 84;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_84_Value
        {
            get
            {
                return columnValue84;
            }
            set
            {
                columnValue84 = value;
            }
        }

        /// <summary>
        /// CellValue of column 85, the slot TryGetCellValue and TrySetCellValue use for index 85;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_85_Value
        {
            get
            {
                return columnValue85;
            }
            set
            {
                columnValue85 = value;
            }
        }

        /// <summary>
        /// CellValue of column 86, the slot TryGetCellValue and TrySetCellValue use for index 86;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_86_Value
        {
            get
            {
                return columnValue86;
            }
            set
            {
                columnValue86 = value;
            }
        }

        /// <summary>
        /// CellValue of column 87, the slot TryGetCellValue and TrySetCellValue use for index 87;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_87_Value
        {
            get
            {
                return columnValue87;
            }
            set
            {
                columnValue87 = value;
            }
        }

        /// <summary>
        /// CellValue of column 88, the slot TryGetCellValue and TrySetCellValue use for index 88;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_88_Value
        {
            get
            {
                return columnValue88;
            }
            set
            {
                columnValue88 = value;
            }
        }

        /// <summary>
        /// CellValue of column 89, the slot TryGetCellValue and TrySetCellValue use for index 89;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_89_Value
        {
            get
            {
                return columnValue89;
            }
            set
            {
                columnValue89 = value;
            }
        }

        /// <summary>
        /// CellValue of column 90, the slot TryGetCellValue and TrySetCellValue use for index 90;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_90_Value
        {
            get
            {
                return columnValue90;
            }
            set
            {
                columnValue90 = value;
            }
        }

        /// <summary>
        /// CellValue of column 91, the slot TryGetCellValue and TrySetCellValue use for index 91;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_91_Value
        {
            get
            {
                return columnValue91;
            }
            set
            {
                columnValue91 = value;
            }
        }

        /// <summary>
        /// CellValue of column 92, the slot TryGetCellValue and TrySetCellValue use for index 92;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_92_Value
        {
            get
            {
                return columnValue92;
            }
            set
            {
                columnValue92 = value;
            }
        }

        /// <summary>
        /// CellValue of column 93, the slot TryGetCellValue and TrySetCellValue use for index 93;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_93_Value
        {
            get
            {
                return columnValue93;
            }
            set
            {
                columnValue93 = value;
            }
        }

        /// <summary>
        /// CellValue of column 94, the slot TryGetCellValue and TrySetCellValue use for index 94;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_94_Value
        {
            get
            {
                return columnValue94;
            }
            set
            {
                columnValue94 = value;
            }
        }

        /// <summary>
        /// CellValue of column 95, the slot TryGetCellValue and TrySetCellValue use for index 95;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_95_Value
        {
            get
            {
                return columnValue95;
            }
            set
            {
                columnValue95 = value;
            }
        }

        /// <summary>
        /// CellValue of column 96, the slot TryGetCellValue and TrySetCellValue use for index 96;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_96_Value
        {
            get
            {
                return columnValue96;
            }
            set
            {
                columnValue96 = value;
            }
        }

        /// <summary>
        /// CellValue of column 97, the slot TryGetCellValue and TrySetCellValue use for index 97;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_97_Value
        {
            get
            {
                return columnValue97;
            }
            set
            {
                columnValue97 = value;
            }
        }

        /// <summary>
        /// CellValue of column 98, the slot TryGetCellValue and TrySetCellValue use for index 98;
        /// starts null and accepts null.
        /// </summary>
        public CellValue Column_98_Value
        {
            get
            {
                return columnValue98;
            }
            set
            {
                columnValue98 = value;
            }
        }

        /// <summary>
        /// CellValue of column 99, the last value slot, used by TryGetCellValue and TrySetCellValue
        /// for index 99; index 100 reaches no value slot.
        /// </summary>
        public CellValue Column_99_Value
        {
            get
            {
                return columnValue99;
            }
            set
            {
                columnValue99 = value;
            }
        }

        /// <summary>
        /// Background brush of column 0, used by TryGetBrush and TrySetBrush for index 0. It is
        /// null until assigned, and its setter keeps whatever reference it is given, null included,
        /// without touching column 0's text or value.
        /// </summary>
        public System.Windows.Media.Brush Column_00_Background
        {
            get
            {
                return columnBackground00;
            }
            set
            {
                columnBackground00 = value;
            }
        }

        /// <summary>
        /// Background brush of column 1, used by TryGetBrush and TrySetBrush for index 1; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_01_Background
        {
            get
            {
                return columnBackground01;
            }
            set
            {
                columnBackground01 = value;
            }
        }

        /// <summary>
        /// Background brush of column 2, used by TryGetBrush and TrySetBrush for index 2; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_02_Background
        {
            get
            {
                return columnBackground02;
            }
            set
            {
                columnBackground02 = value;
            }
        }

        /// <summary>
        /// Background brush of column 3, used by TryGetBrush and TrySetBrush for index 3; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_03_Background
        {
            get
            {
                return columnBackground03;
            }
            set
            {
                columnBackground03 = value;
            }
        }

        /// <summary>
        /// Background brush of column 4, used by TryGetBrush and TrySetBrush for index 4; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_04_Background
        {
            get
            {
                return columnBackground04;
            }
            set
            {
                columnBackground04 = value;
            }
        }

        /// <summary>
        /// Background brush of column 5, used by TryGetBrush and TrySetBrush for index 5; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_05_Background
        {
            get
            {
                return columnBackground05;
            }
            set
            {
                columnBackground05 = value;
            }
        }

        /// <summary>
        /// Background brush of column 6, used by TryGetBrush and TrySetBrush for index 6; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_06_Background
        {
            get
            {
                return columnBackground06;
            }
            set
            {
                columnBackground06 = value;
            }
        }

        /// <summary>
        /// Background brush of column 7, used by TryGetBrush and TrySetBrush for index 7; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_07_Background
        {
            get
            {
                return columnBackground07;
            }
            set
            {
                columnBackground07 = value;
            }
        }

        /// <summary>
        /// Background brush of column 8, used by TryGetBrush and TrySetBrush for index 8; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_08_Background
        {
            get
            {
                return columnBackground08;
            }
            set
            {
                columnBackground08 = value;
            }
        }

        /// <summary>
        /// Background brush of column 9, used by TryGetBrush and TrySetBrush for index 9; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_09_Background
        {
            get
            {
                return columnBackground09;
            }
            set
            {
                columnBackground09 = value;
            }
        }

        /// <summary>
        /// Background brush of column 10, used by TryGetBrush and TrySetBrush for index 10; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_10_Background
        {
            get
            {
                return columnBackground10;
            }
            set
            {
                columnBackground10 = value;
            }
        }

        /// <summary>
        /// Background brush of column 11, used by TryGetBrush and TrySetBrush for index 11; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_11_Background
        {
            get
            {
                return columnBackground11;
            }
            set
            {
                columnBackground11 = value;
            }
        }

        /// <summary>
        /// Background brush of column 12, used by TryGetBrush and TrySetBrush for index 12; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_12_Background
        {
            get
            {
                return columnBackground12;
            }
            set
            {
                columnBackground12 = value;
            }
        }

        /// <summary>
        /// Background brush of column 13, used by TryGetBrush and TrySetBrush for index 13; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_13_Background
        {
            get
            {
                return columnBackground13;
            }
            set
            {
                columnBackground13 = value;
            }
        }

        /// <summary>
        /// Background brush of column 14, used by TryGetBrush and TrySetBrush for index 14; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_14_Background
        {
            get
            {
                return columnBackground14;
            }
            set
            {
                columnBackground14 = value;
            }
        }

        /// <summary>
        /// Background brush of column 15, used by TryGetBrush and TrySetBrush for index 15; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_15_Background
        {
            get
            {
                return columnBackground15;
            }
            set
            {
                columnBackground15 = value;
            }
        }

        /// <summary>
        /// Background brush of column 16, used by TryGetBrush and TrySetBrush for index 16; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_16_Background
        {
            get
            {
                return columnBackground16;
            }
            set
            {
                columnBackground16 = value;
            }
        }

        /// <summary>
        /// Background brush of column 17, used by TryGetBrush and TrySetBrush for index 17; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_17_Background
        {
            get
            {
                return columnBackground17;
            }
            set
            {
                columnBackground17 = value;
            }
        }

        /// <summary>
        /// Background brush of column 18, used by TryGetBrush and TrySetBrush for index 18; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_18_Background
        {
            get
            {
                return columnBackground18;
            }
            set
            {
                columnBackground18 = value;
            }
        }

        /// <summary>
        /// Background brush of column 19, used by TryGetBrush and TrySetBrush for index 19; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_19_Background
        {
            get
            {
                return columnBackground19;
            }
            set
            {
                columnBackground19 = value;
            }
        }

        /// <summary>
        /// Background brush of column 20, used by TryGetBrush and TrySetBrush for index 20; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_20_Background
        {
            get
            {
                return columnBackground20;
            }
            set
            {
                columnBackground20 = value;
            }
        }

        /// <summary>
        /// Background brush of column 21, used by TryGetBrush and TrySetBrush for index 21; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_21_Background
        {
            get
            {
                return columnBackground21;
            }
            set
            {
                columnBackground21 = value;
            }
        }

        /// <summary>
        /// Background brush of column 22, used by TryGetBrush and TrySetBrush for index 22; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_22_Background
        {
            get
            {
                return columnBackground22;
            }
            set
            {
                columnBackground22 = value;
            }
        }

        /// <summary>
        /// Background brush of column 23, used by TryGetBrush and TrySetBrush for index 23; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_23_Background
        {
            get
            {
                return columnBackground23;
            }
            set
            {
                columnBackground23 = value;
            }
        }

        /// <summary>
        /// Background brush of column 24, used by TryGetBrush and TrySetBrush for index 24; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_24_Background
        {
            get
            {
                return columnBackground24;
            }
            set
            {
                columnBackground24 = value;
            }
        }

        /// <summary>
        /// Background brush of column 25, used by TryGetBrush and TrySetBrush for index 25; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_25_Background
        {
            get
            {
                return columnBackground25;
            }
            set
            {
                columnBackground25 = value;
            }
        }

        /// <summary>
        /// Background brush of column 26, used by TryGetBrush and TrySetBrush for index 26; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_26_Background
        {
            get
            {
                return columnBackground26;
            }
            set
            {
                columnBackground26 = value;
            }
        }

        /// <summary>
        /// Background brush of column 27, used by TryGetBrush and TrySetBrush for index 27; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_27_Background
        {
            get
            {
                return columnBackground27;
            }
            set
            {
                columnBackground27 = value;
            }
        }

        /// <summary>
        /// Background brush of column 28, used by TryGetBrush and TrySetBrush for index 28; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_28_Background
        {
            get
            {
                return columnBackground28;
            }
            set
            {
                columnBackground28 = value;
            }
        }

        /// <summary>
        /// Background brush of column 29, used by TryGetBrush and TrySetBrush for index 29; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_29_Background
        {
            get
            {
                return columnBackground29;
            }
            set
            {
                columnBackground29 = value;
            }
        }

        /// <summary>
        /// Background brush of column 30, used by TryGetBrush and TrySetBrush for index 30; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_30_Background
        {
            get
            {
                return columnBackground30;
            }
            set
            {
                columnBackground30 = value;
            }
        }

        /// <summary>
        /// Background brush of column 31, used by TryGetBrush and TrySetBrush for index 31; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_31_Background
        {
            get
            {
                return columnBackground31;
            }
            set
            {
                columnBackground31 = value;
            }
        }

        /// <summary>
        /// Background brush of column 32, used by TryGetBrush and TrySetBrush for index 32; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_32_Background
        {
            get
            {
                return columnBackground32;
            }
            set
            {
                columnBackground32 = value;
            }
        }

        /// <summary>
        /// Background brush of column 33, used by TryGetBrush and TrySetBrush for index 33; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_33_Background
        {
            get
            {
                return columnBackground33;
            }
            set
            {
                columnBackground33 = value;
            }
        }

        /// <summary>
        /// Background brush of column 34, used by TryGetBrush and TrySetBrush for index 34; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_34_Background
        {
            get
            {
                return columnBackground34;
            }
            set
            {
                columnBackground34 = value;
            }
        }

        /// <summary>
        /// Background brush of column 35, used by TryGetBrush and TrySetBrush for index 35; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_35_Background
        {
            get
            {
                return columnBackground35;
            }
            set
            {
                columnBackground35 = value;
            }
        }

        /// <summary>
        /// Background brush of column 36, used by TryGetBrush and TrySetBrush for index 36; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_36_Background
        {
            get
            {
                return columnBackground36;
            }
            set
            {
                columnBackground36 = value;
            }
        }

        /// <summary>
        /// Background brush of column 37, used by TryGetBrush and TrySetBrush for index 37; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_37_Background
        {
            get
            {
                return columnBackground37;
            }
            set
            {
                columnBackground37 = value;
            }
        }

        /// <summary>
        /// Background brush of column 38, used by TryGetBrush and TrySetBrush for index 38; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_38_Background
        {
            get
            {
                return columnBackground38;
            }
            set
            {
                columnBackground38 = value;
            }
        }

        /// <summary>
        /// Background brush of column 39, used by TryGetBrush and TrySetBrush for index 39; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_39_Background
        {
            get
            {
                return columnBackground39;
            }
            set
            {
                columnBackground39 = value;
            }
        }

        /// <summary>
        /// Background brush of column 40, used by TryGetBrush and TrySetBrush for index 40; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_40_Background
        {
            get
            {
                return columnBackground40;
            }
            set
            {
                columnBackground40 = value;
            }
        }

        /// <summary>
        /// Background brush of column 41, used by TryGetBrush and TrySetBrush for index 41; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_41_Background
        {
            get
            {
                return columnBackground41;
            }
            set
            {
                columnBackground41 = value;
            }
        }

        /// <summary>
        /// Background brush of column 42, used by TryGetBrush and TrySetBrush for index 42; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_42_Background
        {
            get
            {
                return columnBackground42;
            }
            set
            {
                columnBackground42 = value;
            }
        }

        /// <summary>
        /// Background brush of column 43, used by TryGetBrush and TrySetBrush for index 43; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_43_Background
        {
            get
            {
                return columnBackground43;
            }
            set
            {
                columnBackground43 = value;
            }
        }

        /// <summary>
        /// Background brush of column 44, used by TryGetBrush and TrySetBrush for index 44; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_44_Background
        {
            get
            {
                return columnBackground44;
            }
            set
            {
                columnBackground44 = value;
            }
        }

        /// <summary>
        /// Background brush of column 45, used by TryGetBrush and TrySetBrush for index 45; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_45_Background
        {
            get
            {
                return columnBackground45;
            }
            set
            {
                columnBackground45 = value;
            }
        }

        /// <summary>
        /// Background brush of column 46, used by TryGetBrush and TrySetBrush for index 46; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_46_Background
        {
            get
            {
                return columnBackground46;
            }
            set
            {
                columnBackground46 = value;
            }
        }

        /// <summary>
        /// Background brush of column 47, used by TryGetBrush and TrySetBrush for index 47; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_47_Background
        {
            get
            {
                return columnBackground47;
            }
            set
            {
                columnBackground47 = value;
            }
        }

        /// <summary>
        /// Background brush of column 48, used by TryGetBrush and TrySetBrush for index 48; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_48_Background
        {
            get
            {
                return columnBackground48;
            }
            set
            {
                columnBackground48 = value;
            }
        }

        /// <summary>
        /// Background brush of column 49, used by TryGetBrush and TrySetBrush for index 49; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_49_Background
        {
            get
            {
                return columnBackground49;
            }
            set
            {
                columnBackground49 = value;
            }
        }

        /// <summary>
        /// Background brush of column 50, used by TryGetBrush and TrySetBrush for index 50; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_50_Background
        {
            get
            {
                return columnBackground50;
            }
            set
            {
                columnBackground50 = value;
            }
        }

        /// <summary>
        /// Background brush of column 51, used by TryGetBrush and TrySetBrush for index 51; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_51_Background
        {
            get
            {
                return columnBackground51;
            }
            set
            {
                columnBackground51 = value;
            }
        }

        /// <summary>
        /// Background brush of column 52, used by TryGetBrush and TrySetBrush for index 52; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_52_Background
        {
            get
            {
                return columnBackground52;
            }
            set
            {
                columnBackground52 = value;
            }
        }

        /// <summary>
        /// Background brush of column 53, used by TryGetBrush and TrySetBrush for index 53; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_53_Background
        {
            get
            {
                return columnBackground53;
            }
            set
            {
                columnBackground53 = value;
            }
        }

        /// <summary>
        /// Background brush of column 54, used by TryGetBrush and TrySetBrush for index 54; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_54_Background
        {
            get
            {
                return columnBackground54;
            }
            set
            {
                columnBackground54 = value;
            }
        }

        /// <summary>
        /// Background brush of column 55, used by TryGetBrush and TrySetBrush for index 55; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_55_Background
        {
            get
            {
                return columnBackground55;
            }
            set
            {
                columnBackground55 = value;
            }
        }

        /// <summary>
        /// Background brush of column 56, used by TryGetBrush and TrySetBrush for index 56; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_56_Background
        {
            get
            {
                return columnBackground56;
            }
            set
            {
                columnBackground56 = value;
            }
        }

        /// <summary>
        /// Background brush of column 57, used by TryGetBrush and TrySetBrush for index 57; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_57_Background
        {
            get
            {
                return columnBackground57;
            }
            set
            {
                columnBackground57 = value;
            }
        }

        /// <summary>
        /// Background brush of column 58, used by TryGetBrush and TrySetBrush for index 58; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_58_Background
        {
            get
            {
                return columnBackground58;
            }
            set
            {
                columnBackground58 = value;
            }
        }

        /// <summary>
        /// Background brush of column 59, used by TryGetBrush and TrySetBrush for index 59; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_59_Background
        {
            get
            {
                return columnBackground59;
            }
            set
            {
                columnBackground59 = value;
            }
        }

        /// <summary>
        /// Background brush of column 60, used by TryGetBrush and TrySetBrush for index 60; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_60_Background
        {
            get
            {
                return columnBackground60;
            }
            set
            {
                columnBackground60 = value;
            }
        }

        /// <summary>
        /// Background brush of column 61, used by TryGetBrush and TrySetBrush for index 61; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_61_Background
        {
            get
            {
                return columnBackground61;
            }
            set
            {
                columnBackground61 = value;
            }
        }

        /// <summary>
        /// Background brush of column 62, used by TryGetBrush and TrySetBrush for index 62; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_62_Background
        {
            get
            {
                return columnBackground62;
            }
            set
            {
                columnBackground62 = value;
            }
        }

        /// <summary>
        /// Background brush of column 63, used by TryGetBrush and TrySetBrush for index 63; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_63_Background
        {
            get
            {
                return columnBackground63;
            }
            set
            {
                columnBackground63 = value;
            }
        }

        /// <summary>
        /// Background brush of column 64, used by TryGetBrush and TrySetBrush for index 64; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_64_Background
        {
            get
            {
                return columnBackground64;
            }
            set
            {
                columnBackground64 = value;
            }
        }

        /// <summary>
        /// Background brush of column 65, used by TryGetBrush and TrySetBrush for index 65; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_65_Background
        {
            get
            {
                return columnBackground65;
            }
            set
            {
                columnBackground65 = value;
            }
        }

        /// <summary>
        /// Background brush of column 66, used by TryGetBrush and TrySetBrush for index 66; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_66_Background
        {
            get
            {
                return columnBackground66;
            }
            set
            {
                columnBackground66 = value;
            }
        }

        /// <summary>
        /// Background brush of column 67, used by TryGetBrush and TrySetBrush for index 67; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_67_Background
        {
            get
            {
                return columnBackground67;
            }
            set
            {
                columnBackground67 = value;
            }
        }

        /// <summary>
        /// Background brush of column 68, used by TryGetBrush and TrySetBrush for index 68; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_68_Background
        {
            get
            {
                return columnBackground68;
            }
            set
            {
                columnBackground68 = value;
            }
        }

        /// <summary>
        /// Background brush of column 69, used by TryGetBrush and TrySetBrush for index 69; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_69_Background
        {
            get
            {
                return columnBackground69;
            }
            set
            {
                columnBackground69 = value;
            }
        }

        /// <summary>
        /// Background brush of column 70, used by TryGetBrush and TrySetBrush for index 70; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_70_Background
        {
            get
            {
                return columnBackground70;
            }
            set
            {
                columnBackground70 = value;
            }
        }

        /// <summary>
        /// Background brush of column 71, used by TryGetBrush and TrySetBrush for index 71; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_71_Background
        {
            get
            {
                return columnBackground71;
            }
            set
            {
                columnBackground71 = value;
            }
        }

        /// <summary>
        /// Background brush of column 72, used by TryGetBrush and TrySetBrush for index 72; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_72_Background
        {
            get
            {
                return columnBackground72;
            }
            set
            {
                columnBackground72 = value;
            }
        }

        /// <summary>
        /// Background brush of column 73, used by TryGetBrush and TrySetBrush for index 73; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_73_Background
        {
            get
            {
                return columnBackground73;
            }
            set
            {
                columnBackground73 = value;
            }
        }

        /// <summary>
        /// Background brush of column 74, used by TryGetBrush and TrySetBrush for index 74; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_74_Background
        {
            get
            {
                return columnBackground74;
            }
            set
            {
                columnBackground74 = value;
            }
        }

        /// <summary>
        /// Background brush of column 75, used by TryGetBrush and TrySetBrush for index 75; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_75_Background
        {
            get
            {
                return columnBackground75;
            }
            set
            {
                columnBackground75 = value;
            }
        }

        /// <summary>
        /// Background brush of column 76, used by TryGetBrush and TrySetBrush for index 76; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_76_Background
        {
            get
            {
                return columnBackground76;
            }
            set
            {
                columnBackground76 = value;
            }
        }

        /// <summary>
        /// Background brush of column 77, used by TryGetBrush and TrySetBrush for index 77; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_77_Background
        {
            get
            {
                return columnBackground77;
            }
            set
            {
                columnBackground77 = value;
            }
        }

        /// <summary>
        /// Background brush of column 78, used by TryGetBrush and TrySetBrush for index 78; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_78_Background
        {
            get
            {
                return columnBackground78;
            }
            set
            {
                columnBackground78 = value;
            }
        }

        /// <summary>
        /// Background brush of column 79, used by TryGetBrush and TrySetBrush for index 79; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_79_Background
        {
            get
            {
                return columnBackground79;
            }
            set
            {
                columnBackground79 = value;
            }
        }

        /// <summary>
        /// Background brush of column 80, used by TryGetBrush and TrySetBrush for index 80; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_80_Background
        {
            get
            {
                return columnBackground80;
            }
            set
            {
                columnBackground80 = value;
            }
        }

        /// <summary>
        /// Background brush of column 81, used by TryGetBrush and TrySetBrush for index 81; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_81_Background
        {
            get
            {
                return columnBackground81;
            }
            set
            {
                columnBackground81 = value;
            }
        }

        /// <summary>
        /// Background brush of column 82, used by TryGetBrush and TrySetBrush for index 82; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_82_Background
        {
            get
            {
                return columnBackground82;
            }
            set
            {
                columnBackground82 = value;
            }
        }

        /// <summary>
        /// Background brush of column 83, used by TryGetBrush and TrySetBrush for index 83; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_83_Background
        {
            get
            {
                return columnBackground83;
            }
            set
            {
                columnBackground83 = value;
            }
        }

        /// <summary>
        /// Background brush of column 84, used by TryGetBrush and TrySetBrush for index 84; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_84_Background
        {
            get
            {
                return columnBackground84;
            }
            set
            {
                columnBackground84 = value;
            }
        }

        /// <summary>
        /// Background brush of column 85, used by TryGetBrush and TrySetBrush for index 85; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_85_Background
        {
            get
            {
                return columnBackground85;
            }
            set
            {
                columnBackground85 = value;
            }
        }

        /// <summary>
        /// Background brush of column 86, used by TryGetBrush and TrySetBrush for index 86; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_86_Background
        {
            get
            {
                return columnBackground86;
            }
            set
            {
                columnBackground86 = value;
            }
        }

        /// <summary>
        /// Background brush of column 87, used by TryGetBrush and TrySetBrush for index 87; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_87_Background
        {
            get
            {
                return columnBackground87;
            }
            set
            {
                columnBackground87 = value;
            }
        }

        /// <summary>
        /// Background brush of column 88, used by TryGetBrush and TrySetBrush for index 88; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_88_Background
        {
            get
            {
                return columnBackground88;
            }
            set
            {
                columnBackground88 = value;
            }
        }

        /// <summary>
        /// Background brush of column 89, used by TryGetBrush and TrySetBrush for index 89; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_89_Background
        {
            get
            {
                return columnBackground89;
            }
            set
            {
                columnBackground89 = value;
            }
        }

        /// <summary>
        /// Background brush of column 90, used by TryGetBrush and TrySetBrush for index 90; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_90_Background
        {
            get
            {
                return columnBackground90;
            }
            set
            {
                columnBackground90 = value;
            }
        }

        /// <summary>
        /// Background brush of column 91, used by TryGetBrush and TrySetBrush for index 91; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_91_Background
        {
            get
            {
                return columnBackground91;
            }
            set
            {
                columnBackground91 = value;
            }
        }

        /// <summary>
        /// Background brush of column 92, used by TryGetBrush and TrySetBrush for index 92; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_92_Background
        {
            get
            {
                return columnBackground92;
            }
            set
            {
                columnBackground92 = value;
            }
        }

        /// <summary>
        /// Background brush of column 93, used by TryGetBrush and TrySetBrush for index 93; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_93_Background
        {
            get
            {
                return columnBackground93;
            }
            set
            {
                columnBackground93 = value;
            }
        }

        /// <summary>
        /// Background brush of column 94, used by TryGetBrush and TrySetBrush for index 94; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_94_Background
        {
            get
            {
                return columnBackground94;
            }
            set
            {
                columnBackground94 = value;
            }
        }

        /// <summary>
        /// Background brush of column 95, used by TryGetBrush and TrySetBrush for index 95; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_95_Background
        {
            get
            {
                return columnBackground95;
            }
            set
            {
                columnBackground95 = value;
            }
        }

        /// <summary>
        /// Background brush of column 96, used by TryGetBrush and TrySetBrush for index 96; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_96_Background
        {
            get
            {
                return columnBackground96;
            }
            set
            {
                columnBackground96 = value;
            }
        }

        /// <summary>
        /// Background brush of column 97, used by TryGetBrush and TrySetBrush for index 97; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_97_Background
        {
            get
            {
                return columnBackground97;
            }
            set
            {
                columnBackground97 = value;
            }
        }

        /// <summary>
        /// Background brush of column 98, used by TryGetBrush and TrySetBrush for index 98; null
        /// until assigned, and null may be set.
        /// </summary>
        public System.Windows.Media.Brush Column_98_Background
        {
            get
            {
                return columnBackground98;
            }
            set
            {
                columnBackground98 = value;
            }
        }

        /// <summary>
        /// Background brush of column 99, the last background slot, used by TryGetBrush and
        /// TrySetBrush for index 99; index 100 reaches no brush slot.
        /// </summary>
        public System.Windows.Media.Brush Column_99_Background
        {
            get
            {
                return columnBackground99;
            }
            set
            {
                columnBackground99 = value;
            }
        }

        /// <summary>
        /// Reads the value slot chosen by index through its property, so the result matches what
        /// Column_NN_Value returns. For example, index 7 sets value to Column_07_Value and returns
        /// true even if that slot is still null, so true means the index exists, not that a value
        /// is stored. Index 100 or -1 falls to default, which yields null and returns false.
        /// </summary>
        protected override bool TryGetCellValue(int index, out CellValue value)
        {
            // Starts as true, and only the default branch clears it, so each listed case from 0 to
            // 99 reports success.
            bool found = true;
            // Every case assigns the out parameter before breaking. C# requires an out parameter
            // to be assigned on every path, which is why the default branch writes null as well.
            switch (index)
            {
                // Written first but taken only when no case label matches, because in C# the
                // position of default inside a switch does not change which branch runs.
                default:
                    value = null;
                    found = false;
                    break;
                // Lowest valid index. Columns are numbered from zero, so index 0 is the first
                // column and there is no column for -1.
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
                case 13:
                    value = Column_13_Value;
                    break;
                case 14:
                    value = Column_14_Value;
                    break;
                case 15:
                    value = Column_15_Value;
                    break;
                case 16:
                    value = Column_16_Value;
                    break;
                case 17:
                    value = Column_17_Value;
                    break;
                case 18:
                    value = Column_18_Value;
                    break;
                case 19:
                    value = Column_19_Value;
                    break;
                case 20:
                    value = Column_20_Value;
                    break;
                case 21:
                    value = Column_21_Value;
                    break;
                case 22:
                    value = Column_22_Value;
                    break;
                case 23:
                    value = Column_23_Value;
                    break;
                case 24:
                    value = Column_24_Value;
                    break;
                case 25:
                    value = Column_25_Value;
                    break;
                case 26:
                    value = Column_26_Value;
                    break;
                case 27:
                    value = Column_27_Value;
                    break;
                case 28:
                    value = Column_28_Value;
                    break;
                case 29:
                    value = Column_29_Value;
                    break;
                case 30:
                    value = Column_30_Value;
                    break;
                case 31:
                    value = Column_31_Value;
                    break;
                case 32:
                    value = Column_32_Value;
                    break;
                case 33:
                    value = Column_33_Value;
                    break;
                case 34:
                    value = Column_34_Value;
                    break;
                case 35:
                    value = Column_35_Value;
                    break;
                case 36:
                    value = Column_36_Value;
                    break;
                case 37:
                    value = Column_37_Value;
                    break;
                case 38:
                    value = Column_38_Value;
                    break;
                case 39:
                    value = Column_39_Value;
                    break;
                case 40:
                    value = Column_40_Value;
                    break;
                case 41:
                    value = Column_41_Value;
                    break;
                case 42:
                    value = Column_42_Value;
                    break;
                case 43:
                    value = Column_43_Value;
                    break;
                case 44:
                    value = Column_44_Value;
                    break;
                case 45:
                    value = Column_45_Value;
                    break;
                case 46:
                    value = Column_46_Value;
                    break;
                case 47:
                    value = Column_47_Value;
                    break;
                case 48:
                    value = Column_48_Value;
                    break;
                case 49:
                    value = Column_49_Value;
                    break;
                case 50:
                    value = Column_50_Value;
                    break;
                case 51:
                    value = Column_51_Value;
                    break;
                case 52:
                    value = Column_52_Value;
                    break;
                case 53:
                    value = Column_53_Value;
                    break;
                case 54:
                    value = Column_54_Value;
                    break;
                case 55:
                    value = Column_55_Value;
                    break;
                case 56:
                    value = Column_56_Value;
                    break;
                case 57:
                    value = Column_57_Value;
                    break;
                case 58:
                    value = Column_58_Value;
                    break;
                case 59:
                    value = Column_59_Value;
                    break;
                case 60:
                    value = Column_60_Value;
                    break;
                case 61:
                    value = Column_61_Value;
                    break;
                case 62:
                    value = Column_62_Value;
                    break;
                case 63:
                    value = Column_63_Value;
                    break;
                case 64:
                    value = Column_64_Value;
                    break;
                case 65:
                    value = Column_65_Value;
                    break;
                case 66:
                    value = Column_66_Value;
                    break;
                case 67:
                    value = Column_67_Value;
                    break;
                case 68:
                    value = Column_68_Value;
                    break;
                case 69:
                    value = Column_69_Value;
                    break;
                case 70:
                    value = Column_70_Value;
                    break;
                case 71:
                    value = Column_71_Value;
                    break;
                case 72:
                    value = Column_72_Value;
                    break;
                case 73:
                    value = Column_73_Value;
                    break;
                case 74:
                    value = Column_74_Value;
                    break;
                case 75:
                    value = Column_75_Value;
                    break;
                case 76:
                    value = Column_76_Value;
                    break;
                case 77:
                    value = Column_77_Value;
                    break;
                case 78:
                    value = Column_78_Value;
                    break;
                case 79:
                    value = Column_79_Value;
                    break;
                case 80:
                    value = Column_80_Value;
                    break;
                case 81:
                    value = Column_81_Value;
                    break;
                case 82:
                    value = Column_82_Value;
                    break;
                case 83:
                    value = Column_83_Value;
                    break;
                case 84:
                    value = Column_84_Value;
                    break;
                case 85:
                    value = Column_85_Value;
                    break;
                case 86:
                    value = Column_86_Value;
                    break;
                case 87:
                    value = Column_87_Value;
                    break;
                case 88:
                    value = Column_88_Value;
                    break;
                case 89:
                    value = Column_89_Value;
                    break;
                case 90:
                    value = Column_90_Value;
                    break;
                case 91:
                    value = Column_91_Value;
                    break;
                case 92:
                    value = Column_92_Value;
                    break;
                case 93:
                    value = Column_93_Value;
                    break;
                case 94:
                    value = Column_94_Value;
                    break;
                case 95:
                    value = Column_95_Value;
                    break;
                case 96:
                    value = Column_96_Value;
                    break;
                case 97:
                    value = Column_97_Value;
                    break;
                case 98:
                    value = Column_98_Value;
                    break;
                // Highest valid index. Index 99 is the hundredth column, so index 100 goes to
                // default.
                case 99:
                    value = Column_99_Value;
                    break;
            }

            // False here means index was outside 0 to 99. The out value is then null and does not
            // stand for a stored cell.
            return found;
        }

        /// <summary>
        /// Writes value into the slot chosen by index through its property setter and returns true.
        /// For an index outside 0 to 99 nothing is written and it returns false, so a caller can
        /// detect a column past the hundredth. Passing null is accepted and empties the slot. For
        /// example, index 42 stores the given CellValue in Column_42_Value, and a later
        /// TryGetCellValue with 42 returns that same reference.
        /// </summary>
        protected override bool TrySetCellValue(int index, CellValue value)
        {
            // Cleared only in the default branch, so a true result means exactly one value slot
            // was overwritten.
            bool found = true;
            switch (index)
            {
                // Reached for negative indexes and for 100 and above; the row is left unchanged.
                default:
                    found = false;
                    break;
                // First value slot. Writing here replaces whatever Column_00_Value held, with no
                // check of the old value.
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
                case 13:
                    Column_13_Value = value;
                    break;
                case 14:
                    Column_14_Value = value;
                    break;
                case 15:
                    Column_15_Value = value;
                    break;
                case 16:
                    Column_16_Value = value;
                    break;
                case 17:
                    Column_17_Value = value;
                    break;
                case 18:
                    Column_18_Value = value;
                    break;
                case 19:
                    Column_19_Value = value;
                    break;
                case 20:
                    Column_20_Value = value;
                    break;
                case 21:
                    Column_21_Value = value;
                    break;
                case 22:
                    Column_22_Value = value;
                    break;
                case 23:
                    Column_23_Value = value;
                    break;
                case 24:
                    Column_24_Value = value;
                    break;
                case 25:
                    Column_25_Value = value;
                    break;
                case 26:
                    Column_26_Value = value;
                    break;
                case 27:
                    Column_27_Value = value;
                    break;
                case 28:
                    Column_28_Value = value;
                    break;
                case 29:
                    Column_29_Value = value;
                    break;
                case 30:
                    Column_30_Value = value;
                    break;
                case 31:
                    Column_31_Value = value;
                    break;
                case 32:
                    Column_32_Value = value;
                    break;
                case 33:
                    Column_33_Value = value;
                    break;
                case 34:
                    Column_34_Value = value;
                    break;
                case 35:
                    Column_35_Value = value;
                    break;
                case 36:
                    Column_36_Value = value;
                    break;
                case 37:
                    Column_37_Value = value;
                    break;
                case 38:
                    Column_38_Value = value;
                    break;
                case 39:
                    Column_39_Value = value;
                    break;
                case 40:
                    Column_40_Value = value;
                    break;
                case 41:
                    Column_41_Value = value;
                    break;
                case 42:
                    Column_42_Value = value;
                    break;
                case 43:
                    Column_43_Value = value;
                    break;
                case 44:
                    Column_44_Value = value;
                    break;
                case 45:
                    Column_45_Value = value;
                    break;
                case 46:
                    Column_46_Value = value;
                    break;
                case 47:
                    Column_47_Value = value;
                    break;
                case 48:
                    Column_48_Value = value;
                    break;
                case 49:
                    Column_49_Value = value;
                    break;
                case 50:
                    Column_50_Value = value;
                    break;
                case 51:
                    Column_51_Value = value;
                    break;
                case 52:
                    Column_52_Value = value;
                    break;
                case 53:
                    Column_53_Value = value;
                    break;
                case 54:
                    Column_54_Value = value;
                    break;
                case 55:
                    Column_55_Value = value;
                    break;
                case 56:
                    Column_56_Value = value;
                    break;
                case 57:
                    Column_57_Value = value;
                    break;
                case 58:
                    Column_58_Value = value;
                    break;
                case 59:
                    Column_59_Value = value;
                    break;
                case 60:
                    Column_60_Value = value;
                    break;
                case 61:
                    Column_61_Value = value;
                    break;
                case 62:
                    Column_62_Value = value;
                    break;
                case 63:
                    Column_63_Value = value;
                    break;
                case 64:
                    Column_64_Value = value;
                    break;
                case 65:
                    Column_65_Value = value;
                    break;
                case 66:
                    Column_66_Value = value;
                    break;
                case 67:
                    Column_67_Value = value;
                    break;
                case 68:
                    Column_68_Value = value;
                    break;
                case 69:
                    Column_69_Value = value;
                    break;
                case 70:
                    Column_70_Value = value;
                    break;
                case 71:
                    Column_71_Value = value;
                    break;
                case 72:
                    Column_72_Value = value;
                    break;
                case 73:
                    Column_73_Value = value;
                    break;
                case 74:
                    Column_74_Value = value;
                    break;
                case 75:
                    Column_75_Value = value;
                    break;
                case 76:
                    Column_76_Value = value;
                    break;
                case 77:
                    Column_77_Value = value;
                    break;
                case 78:
                    Column_78_Value = value;
                    break;
                case 79:
                    Column_79_Value = value;
                    break;
                case 80:
                    Column_80_Value = value;
                    break;
                case 81:
                    Column_81_Value = value;
                    break;
                case 82:
                    Column_82_Value = value;
                    break;
                case 83:
                    Column_83_Value = value;
                    break;
                case 84:
                    Column_84_Value = value;
                    break;
                case 85:
                    Column_85_Value = value;
                    break;
                case 86:
                    Column_86_Value = value;
                    break;
                case 87:
                    Column_87_Value = value;
                    break;
                case 88:
                    Column_88_Value = value;
                    break;
                case 89:
                    Column_89_Value = value;
                    break;
                case 90:
                    Column_90_Value = value;
                    break;
                case 91:
                    Column_91_Value = value;
                    break;
                case 92:
                    Column_92_Value = value;
                    break;
                case 93:
                    Column_93_Value = value;
                    break;
                case 94:
                    Column_94_Value = value;
                    break;
                case 95:
                    Column_95_Value = value;
                    break;
                case 96:
                    Column_96_Value = value;
                    break;
                case 97:
                    Column_97_Value = value;
                    break;
                case 98:
                    Column_98_Value = value;
                    break;
                case 99:
                    Column_99_Value = value;
                    break;
            }

            // True means the assignment happened, even if value was null or equal to what the slot
            // already held.
            return found;
        }

        /// <summary>
        /// Works like TryGetCellValue but over the text slots. An index from 0 to 99 passes out the
        /// reference held by ColumnTextNN and returns true, even when that text is null; any other
        /// index gives null and false. For example, after TrySetText(3, "a"), TryGetText(3, out t)
        /// sets t to "a" and returns true.
        /// </summary>
        protected override bool TryGetText(int index, out string text)
        {
            // Only the default branch turns this false, so every index from 0 to 99 counts as
            // found.
            bool found = true;
            switch (index)
            {
                // Text must be written because it is an out parameter. A null here looks the same
                // as a slot that holds null, so only the return value tells the two apart.
                default:
                    text = null;
                    found = false;
                    break;
                // Column 0 goes through the ColumnText00 getter, so any logic added to that getter
                // would also apply to indexed reads.
                case 0:
                    text = ColumnText00;
                    break;
                case 1:
                    text = ColumnText01;
                    break;
                case 2:
                    text = ColumnText02;
                    break;
                case 3:
                    text = ColumnText03;
                    break;
                case 4:
                    text = ColumnText04;
                    break;
                case 5:
                    text = ColumnText05;
                    break;
                case 6:
                    text = ColumnText06;
                    break;
                case 7:
                    text = ColumnText07;
                    break;
                case 8:
                    text = ColumnText08;
                    break;
                case 9:
                    text = ColumnText09;
                    break;
                case 10:
                    text = ColumnText10;
                    break;
                case 11:
                    text = ColumnText11;
                    break;
                case 12:
                    text = ColumnText12;
                    break;
                case 13:
                    text = ColumnText13;
                    break;
                case 14:
                    text = ColumnText14;
                    break;
                case 15:
                    text = ColumnText15;
                    break;
                case 16:
                    text = ColumnText16;
                    break;
                case 17:
                    text = ColumnText17;
                    break;
                case 18:
                    text = ColumnText18;
                    break;
                case 19:
                    text = ColumnText19;
                    break;
                case 20:
                    text = ColumnText20;
                    break;
                case 21:
                    text = ColumnText21;
                    break;
                case 22:
                    text = ColumnText22;
                    break;
                case 23:
                    text = ColumnText23;
                    break;
                case 24:
                    text = ColumnText24;
                    break;
                case 25:
                    text = ColumnText25;
                    break;
                case 26:
                    text = ColumnText26;
                    break;
                case 27:
                    text = ColumnText27;
                    break;
                case 28:
                    text = ColumnText28;
                    break;
                case 29:
                    text = ColumnText29;
                    break;
                case 30:
                    text = ColumnText30;
                    break;
                case 31:
                    text = ColumnText31;
                    break;
                case 32:
                    text = ColumnText32;
                    break;
                case 33:
                    text = ColumnText33;
                    break;
                case 34:
                    text = ColumnText34;
                    break;
                case 35:
                    text = ColumnText35;
                    break;
                case 36:
                    text = ColumnText36;
                    break;
                case 37:
                    text = ColumnText37;
                    break;
                case 38:
                    text = ColumnText38;
                    break;
                case 39:
                    text = ColumnText39;
                    break;
                case 40:
                    text = ColumnText40;
                    break;
                case 41:
                    text = ColumnText41;
                    break;
                case 42:
                    text = ColumnText42;
                    break;
                case 43:
                    text = ColumnText43;
                    break;
                case 44:
                    text = ColumnText44;
                    break;
                case 45:
                    text = ColumnText45;
                    break;
                case 46:
                    text = ColumnText46;
                    break;
                case 47:
                    text = ColumnText47;
                    break;
                case 48:
                    text = ColumnText48;
                    break;
                case 49:
                    text = ColumnText49;
                    break;
                case 50:
                    text = ColumnText50;
                    break;
                case 51:
                    text = ColumnText51;
                    break;
                case 52:
                    text = ColumnText52;
                    break;
                case 53:
                    text = ColumnText53;
                    break;
                case 54:
                    text = ColumnText54;
                    break;
                case 55:
                    text = ColumnText55;
                    break;
                case 56:
                    text = ColumnText56;
                    break;
                case 57:
                    text = ColumnText57;
                    break;
                case 58:
                    text = ColumnText58;
                    break;
                case 59:
                    text = ColumnText59;
                    break;
                case 60:
                    text = ColumnText60;
                    break;
                case 61:
                    text = ColumnText61;
                    break;
                case 62:
                    text = ColumnText62;
                    break;
                case 63:
                    text = ColumnText63;
                    break;
                case 64:
                    text = ColumnText64;
                    break;
                case 65:
                    text = ColumnText65;
                    break;
                case 66:
                    text = ColumnText66;
                    break;
                case 67:
                    text = ColumnText67;
                    break;
                case 68:
                    text = ColumnText68;
                    break;
                case 69:
                    text = ColumnText69;
                    break;
                case 70:
                    text = ColumnText70;
                    break;
                case 71:
                    text = ColumnText71;
                    break;
                case 72:
                    text = ColumnText72;
                    break;
                case 73:
                    text = ColumnText73;
                    break;
                case 74:
                    text = ColumnText74;
                    break;
                case 75:
                    text = ColumnText75;
                    break;
                case 76:
                    text = ColumnText76;
                    break;
                case 77:
                    text = ColumnText77;
                    break;
                case 78:
                    text = ColumnText78;
                    break;
                case 79:
                    text = ColumnText79;
                    break;
                case 80:
                    text = ColumnText80;
                    break;
                case 81:
                    text = ColumnText81;
                    break;
                case 82:
                    text = ColumnText82;
                    break;
                case 83:
                    text = ColumnText83;
                    break;
                case 84:
                    text = ColumnText84;
                    break;
                case 85:
                    text = ColumnText85;
                    break;
                case 86:
                    text = ColumnText86;
                    break;
                case 87:
                    text = ColumnText87;
                    break;
                case 88:
                    text = ColumnText88;
                    break;
                case 89:
                    text = ColumnText89;
                    break;
                case 90:
                    text = ColumnText90;
                    break;
                case 91:
                    text = ColumnText91;
                    break;
                case 92:
                    text = ColumnText92;
                    break;
                case 93:
                    text = ColumnText93;
                    break;
                case 94:
                    text = ColumnText94;
                    break;
                case 95:
                    text = ColumnText95;
                    break;
                case 96:
                    text = ColumnText96;
                    break;
                case 97:
                    text = ColumnText97;
                    break;
                case 98:
                    text = ColumnText98;
                    break;
                case 99:
                    text = ColumnText99;
                    break;
            }

            // Callers that need to tell an unknown column from an empty one must test this result,
            // not text.
            return found;
        }

        /// <summary>
        /// Stores text in the slot for index through the ColumnTextNN setter. Null and empty
        /// strings are stored as given, with no length or content check. An index outside 0 to 99
        /// changes nothing and returns false; for example, index 100 returns false and leaves all
        /// hundred text slots as they were.
        /// </summary>
        protected override bool TrySetText(int index, string text)
        {
            // Set to false only by default, so a true result means one text slot was replaced.
            bool found = true;
            switch (index)
            {
                // Negative indexes and indexes from 100 upward land here and write nothing.
                default:
                    found = false;
                    break;
                // Writes through the ColumnText00 setter rather than the field, so indexed writes
                // and named writes take the same path.
                case 0:
                    ColumnText00 = text;
                    break;
                case 1:
                    ColumnText01 = text;
                    break;
                case 2:
                    ColumnText02 = text;
                    break;
                case 3:
                    ColumnText03 = text;
                    break;
                case 4:
                    ColumnText04 = text;
                    break;
                case 5:
                    ColumnText05 = text;
                    break;
                case 6:
                    ColumnText06 = text;
                    break;
                case 7:
                    ColumnText07 = text;
                    break;
                case 8:
                    ColumnText08 = text;
                    break;
                case 9:
                    ColumnText09 = text;
                    break;
                case 10:
                    ColumnText10 = text;
                    break;
                case 11:
                    ColumnText11 = text;
                    break;
                case 12:
                    ColumnText12 = text;
                    break;
                case 13:
                    ColumnText13 = text;
                    break;
                case 14:
                    ColumnText14 = text;
                    break;
                case 15:
                    ColumnText15 = text;
                    break;
                case 16:
                    ColumnText16 = text;
                    break;
                case 17:
                    ColumnText17 = text;
                    break;
                case 18:
                    ColumnText18 = text;
                    break;
                case 19:
                    ColumnText19 = text;
                    break;
                case 20:
                    ColumnText20 = text;
                    break;
                case 21:
                    ColumnText21 = text;
                    break;
                case 22:
                    ColumnText22 = text;
                    break;
                case 23:
                    ColumnText23 = text;
                    break;
                case 24:
                    ColumnText24 = text;
                    break;
                case 25:
                    ColumnText25 = text;
                    break;
                case 26:
                    ColumnText26 = text;
                    break;
                case 27:
                    ColumnText27 = text;
                    break;
                case 28:
                    ColumnText28 = text;
                    break;
                case 29:
                    ColumnText29 = text;
                    break;
                case 30:
                    ColumnText30 = text;
                    break;
                case 31:
                    ColumnText31 = text;
                    break;
                case 32:
                    ColumnText32 = text;
                    break;
                case 33:
                    ColumnText33 = text;
                    break;
                case 34:
                    ColumnText34 = text;
                    break;
                case 35:
                    ColumnText35 = text;
                    break;
                case 36:
                    ColumnText36 = text;
                    break;
                case 37:
                    ColumnText37 = text;
                    break;
                case 38:
                    ColumnText38 = text;
                    break;
                case 39:
                    ColumnText39 = text;
                    break;
                case 40:
                    ColumnText40 = text;
                    break;
                case 41:
                    ColumnText41 = text;
                    break;
                case 42:
                    ColumnText42 = text;
                    break;
                case 43:
                    ColumnText43 = text;
                    break;
                case 44:
                    ColumnText44 = text;
                    break;
                case 45:
                    ColumnText45 = text;
                    break;
                case 46:
                    ColumnText46 = text;
                    break;
                case 47:
                    ColumnText47 = text;
                    break;
                case 48:
                    ColumnText48 = text;
                    break;
                case 49:
                    ColumnText49 = text;
                    break;
                case 50:
                    ColumnText50 = text;
                    break;
                case 51:
                    ColumnText51 = text;
                    break;
                case 52:
                    ColumnText52 = text;
                    break;
                case 53:
                    ColumnText53 = text;
                    break;
                case 54:
                    ColumnText54 = text;
                    break;
                case 55:
                    ColumnText55 = text;
                    break;
                case 56:
                    ColumnText56 = text;
                    break;
                case 57:
                    ColumnText57 = text;
                    break;
                case 58:
                    ColumnText58 = text;
                    break;
                case 59:
                    ColumnText59 = text;
                    break;
                case 60:
                    ColumnText60 = text;
                    break;
                case 61:
                    ColumnText61 = text;
                    break;
                case 62:
                    ColumnText62 = text;
                    break;
                case 63:
                    ColumnText63 = text;
                    break;
                case 64:
                    ColumnText64 = text;
                    break;
                case 65:
                    ColumnText65 = text;
                    break;
                case 66:
                    ColumnText66 = text;
                    break;
                case 67:
                    ColumnText67 = text;
                    break;
                case 68:
                    ColumnText68 = text;
                    break;
                case 69:
                    ColumnText69 = text;
                    break;
                case 70:
                    ColumnText70 = text;
                    break;
                case 71:
                    ColumnText71 = text;
                    break;
                case 72:
                    ColumnText72 = text;
                    break;
                case 73:
                    ColumnText73 = text;
                    break;
                case 74:
                    ColumnText74 = text;
                    break;
                case 75:
                    ColumnText75 = text;
                    break;
                case 76:
                    ColumnText76 = text;
                    break;
                case 77:
                    ColumnText77 = text;
                    break;
                case 78:
                    ColumnText78 = text;
                    break;
                case 79:
                    ColumnText79 = text;
                    break;
                case 80:
                    ColumnText80 = text;
                    break;
                case 81:
                    ColumnText81 = text;
                    break;
                case 82:
                    ColumnText82 = text;
                    break;
                case 83:
                    ColumnText83 = text;
                    break;
                case 84:
                    ColumnText84 = text;
                    break;
                case 85:
                    ColumnText85 = text;
                    break;
                case 86:
                    ColumnText86 = text;
                    break;
                case 87:
                    ColumnText87 = text;
                    break;
                case 88:
                    ColumnText88 = text;
                    break;
                case 89:
                    ColumnText89 = text;
                    break;
                case 90:
                    ColumnText90 = text;
                    break;
                case 91:
                    ColumnText91 = text;
                    break;
                case 92:
                    ColumnText92 = text;
                    break;
                case 93:
                    ColumnText93 = text;
                    break;
                case 94:
                    ColumnText94 = text;
                    break;
                case 95:
                    ColumnText95 = text;
                    break;
                case 96:
                    ColumnText96 = text;
                    break;
                case 97:
                    ColumnText97 = text;
                    break;
                case 98:
                    ColumnText98 = text;
                    break;
                case 99:
                    ColumnText99 = text;
                    break;
            }

            // Returns whether index named an existing text slot, not whether the text changed.
            return found;
        }

        /// <summary>
        /// Returns the background brush for index from Column_NN_Background. Within 0 to 99 the
        /// result is true even if no brush has been set, in which case brush is null. Outside that
        /// range brush is null and the result is false, so a null brush alone cannot tell the two
        /// cases apart.
        /// </summary>
        protected override bool TryGetBrush(int index, out System.Windows.Media.Brush brush)
        {
            // Only the default branch clears this, so all hundred listed indexes report a slot.
            bool found = true;
            switch (index)
            {
                // Here found is cleared before brush is assigned, the reverse of the other
                // getters. The order has no effect because both run before the break.
                default:
                    found = false;
                    brush = null;
                    break;
                // Column 0's brush comes from its property getter, the same one used by named
                // access.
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
                case 8:
                    brush = Column_08_Background;
                    break;
                case 9:
                    brush = Column_09_Background;
                    break;
                case 10:
                    brush = Column_10_Background;
                    break;
                case 11:
                    brush = Column_11_Background;
                    break;
                case 12:
                    brush = Column_12_Background;
                    break;
                case 13:
                    brush = Column_13_Background;
                    break;
                case 14:
                    brush = Column_14_Background;
                    break;
                case 15:
                    brush = Column_15_Background;
                    break;
                case 16:
                    brush = Column_16_Background;
                    break;
                case 17:
                    brush = Column_17_Background;
                    break;
                case 18:
                    brush = Column_18_Background;
                    break;
                case 19:
                    brush = Column_19_Background;
                    break;
                case 20:
                    brush = Column_20_Background;
                    break;
                case 21:
                    brush = Column_21_Background;
                    break;
                case 22:
                    brush = Column_22_Background;
                    break;
                case 23:
                    brush = Column_23_Background;
                    break;
                case 24:
                    brush = Column_24_Background;
                    break;
                case 25:
                    brush = Column_25_Background;
                    break;
                case 26:
                    brush = Column_26_Background;
                    break;
                case 27:
                    brush = Column_27_Background;
                    break;
                case 28:
                    brush = Column_28_Background;
                    break;
                case 29:
                    brush = Column_29_Background;
                    break;
                case 30:
                    brush = Column_30_Background;
                    break;
                case 31:
                    brush = Column_31_Background;
                    break;
                case 32:
                    brush = Column_32_Background;
                    break;
                case 33:
                    brush = Column_33_Background;
                    break;
                case 34:
                    brush = Column_34_Background;
                    break;
                case 35:
                    brush = Column_35_Background;
                    break;
                case 36:
                    brush = Column_36_Background;
                    break;
                case 37:
                    brush = Column_37_Background;
                    break;
                case 38:
                    brush = Column_38_Background;
                    break;
                case 39:
                    brush = Column_39_Background;
                    break;
                case 40:
                    brush = Column_40_Background;
                    break;
                case 41:
                    brush = Column_41_Background;
                    break;
                case 42:
                    brush = Column_42_Background;
                    break;
                case 43:
                    brush = Column_43_Background;
                    break;
                case 44:
                    brush = Column_44_Background;
                    break;
                case 45:
                    brush = Column_45_Background;
                    break;
                case 46:
                    brush = Column_46_Background;
                    break;
                case 47:
                    brush = Column_47_Background;
                    break;
                case 48:
                    brush = Column_48_Background;
                    break;
                case 49:
                    brush = Column_49_Background;
                    break;
                case 50:
                    brush = Column_50_Background;
                    break;
                case 51:
                    brush = Column_51_Background;
                    break;
                case 52:
                    brush = Column_52_Background;
                    break;
                case 53:
                    brush = Column_53_Background;
                    break;
                case 54:
                    brush = Column_54_Background;
                    break;
                case 55:
                    brush = Column_55_Background;
                    break;
                case 56:
                    brush = Column_56_Background;
                    break;
                case 57:
                    brush = Column_57_Background;
                    break;
                case 58:
                    brush = Column_58_Background;
                    break;
                case 59:
                    brush = Column_59_Background;
                    break;
                case 60:
                    brush = Column_60_Background;
                    break;
                case 61:
                    brush = Column_61_Background;
                    break;
                case 62:
                    brush = Column_62_Background;
                    break;
                case 63:
                    brush = Column_63_Background;
                    break;
                case 64:
                    brush = Column_64_Background;
                    break;
                case 65:
                    brush = Column_65_Background;
                    break;
                case 66:
                    brush = Column_66_Background;
                    break;
                case 67:
                    brush = Column_67_Background;
                    break;
                case 68:
                    brush = Column_68_Background;
                    break;
                case 69:
                    brush = Column_69_Background;
                    break;
                case 70:
                    brush = Column_70_Background;
                    break;
                case 71:
                    brush = Column_71_Background;
                    break;
                case 72:
                    brush = Column_72_Background;
                    break;
                case 73:
                    brush = Column_73_Background;
                    break;
                case 74:
                    brush = Column_74_Background;
                    break;
                case 75:
                    brush = Column_75_Background;
                    break;
                case 76:
                    brush = Column_76_Background;
                    break;
                case 77:
                    brush = Column_77_Background;
                    break;
                case 78:
                    brush = Column_78_Background;
                    break;
                case 79:
                    brush = Column_79_Background;
                    break;
                case 80:
                    brush = Column_80_Background;
                    break;
                case 81:
                    brush = Column_81_Background;
                    break;
                case 82:
                    brush = Column_82_Background;
                    break;
                case 83:
                    brush = Column_83_Background;
                    break;
                case 84:
                    brush = Column_84_Background;
                    break;
                case 85:
                    brush = Column_85_Background;
                    break;
                case 86:
                    brush = Column_86_Background;
                    break;
                case 87:
                    brush = Column_87_Background;
                    break;
                case 88:
                    brush = Column_88_Background;
                    break;
                case 89:
                    brush = Column_89_Background;
                    break;
                case 90:
                    brush = Column_90_Background;
                    break;
                case 91:
                    brush = Column_91_Background;
                    break;
                case 92:
                    brush = Column_92_Background;
                    break;
                case 93:
                    brush = Column_93_Background;
                    break;
                case 94:
                    brush = Column_94_Background;
                    break;
                case 95:
                    brush = Column_95_Background;
                    break;
                case 96:
                    brush = Column_96_Background;
                    break;
                case 97:
                    brush = Column_97_Background;
                    break;
                case 98:
                    brush = Column_98_Background;
                    break;
                case 99:
                    brush = Column_99_Background;
                    break;
            }

            // A caller should test this result before using brush; true only says index 0 to 99
            // was given.
            return found;
        }

        /// <summary>
        /// Assigns brush to the background slot for index. Null is accepted and leaves that slot
        /// without a brush. For example, TrySetBrush(99, b) stores b in Column_99_Background and
        /// returns true, while TrySetBrush(100, b) stores nothing and returns false.
        /// </summary>
        protected override bool TrySetBrush(int index, System.Windows.Media.Brush brush)
        {
            // Turned false only in default, so true means exactly one background slot was
            // assigned.
            bool found = true;
            switch (index)
            {
                // Out-of-range indexes reach here, and no brush is changed.
                default:
                    found = false;
                    break;
                // Column 0's background is written through its property setter, so indexed and
                // named writes share one path.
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
                case 8:
                    Column_08_Background = brush;
                    break;
                case 9:
                    Column_09_Background = brush;
                    break;
                case 10:
                    Column_10_Background = brush;
                    break;
                case 11:
                    Column_11_Background = brush;
                    break;
                case 12:
                    Column_12_Background = brush;
                    break;
                case 13:
                    Column_13_Background = brush;
                    break;
                case 14:
                    Column_14_Background = brush;
                    break;
                case 15:
                    Column_15_Background = brush;
                    break;
                case 16:
                    Column_16_Background = brush;
                    break;
                case 17:
                    Column_17_Background = brush;
                    break;
                case 18:
                    Column_18_Background = brush;
                    break;
                case 19:
                    Column_19_Background = brush;
                    break;
                case 20:
                    Column_20_Background = brush;
                    break;
                case 21:
                    Column_21_Background = brush;
                    break;
                case 22:
                    Column_22_Background = brush;
                    break;
                case 23:
                    Column_23_Background = brush;
                    break;
                case 24:
                    Column_24_Background = brush;
                    break;
                case 25:
                    Column_25_Background = brush;
                    break;
                case 26:
                    Column_26_Background = brush;
                    break;
                case 27:
                    Column_27_Background = brush;
                    break;
                case 28:
                    Column_28_Background = brush;
                    break;
                case 29:
                    Column_29_Background = brush;
                    break;
                case 30:
                    Column_30_Background = brush;
                    break;
                case 31:
                    Column_31_Background = brush;
                    break;
                case 32:
                    Column_32_Background = brush;
                    break;
                case 33:
                    Column_33_Background = brush;
                    break;
                case 34:
                    Column_34_Background = brush;
                    break;
                case 35:
                    Column_35_Background = brush;
                    break;
                case 36:
                    Column_36_Background = brush;
                    break;
                case 37:
                    Column_37_Background = brush;
                    break;
                case 38:
                    Column_38_Background = brush;
                    break;
                case 39:
                    Column_39_Background = brush;
                    break;
                case 40:
                    Column_40_Background = brush;
                    break;
                case 41:
                    Column_41_Background = brush;
                    break;
                case 42:
                    Column_42_Background = brush;
                    break;
                case 43:
                    Column_43_Background = brush;
                    break;
                case 44:
                    Column_44_Background = brush;
                    break;
                case 45:
                    Column_45_Background = brush;
                    break;
                case 46:
                    Column_46_Background = brush;
                    break;
                case 47:
                    Column_47_Background = brush;
                    break;
                case 48:
                    Column_48_Background = brush;
                    break;
                case 49:
                    Column_49_Background = brush;
                    break;
                case 50:
                    Column_50_Background = brush;
                    break;
                case 51:
                    Column_51_Background = brush;
                    break;
                case 52:
                    Column_52_Background = brush;
                    break;
                case 53:
                    Column_53_Background = brush;
                    break;
                case 54:
                    Column_54_Background = brush;
                    break;
                case 55:
                    Column_55_Background = brush;
                    break;
                case 56:
                    Column_56_Background = brush;
                    break;
                case 57:
                    Column_57_Background = brush;
                    break;
                case 58:
                    Column_58_Background = brush;
                    break;
                case 59:
                    Column_59_Background = brush;
                    break;
                case 60:
                    Column_60_Background = brush;
                    break;
                case 61:
                    Column_61_Background = brush;
                    break;
                case 62:
                    Column_62_Background = brush;
                    break;
                case 63:
                    Column_63_Background = brush;
                    break;
                case 64:
                    Column_64_Background = brush;
                    break;
                case 65:
                    Column_65_Background = brush;
                    break;
                case 66:
                    Column_66_Background = brush;
                    break;
                case 67:
                    Column_67_Background = brush;
                    break;
                case 68:
                    Column_68_Background = brush;
                    break;
                case 69:
                    Column_69_Background = brush;
                    break;
                case 70:
                    Column_70_Background = brush;
                    break;
                case 71:
                    Column_71_Background = brush;
                    break;
                case 72:
                    Column_72_Background = brush;
                    break;
                case 73:
                    Column_73_Background = brush;
                    break;
                case 74:
                    Column_74_Background = brush;
                    break;
                case 75:
                    Column_75_Background = brush;
                    break;
                case 76:
                    Column_76_Background = brush;
                    break;
                case 77:
                    Column_77_Background = brush;
                    break;
                case 78:
                    Column_78_Background = brush;
                    break;
                case 79:
                    Column_79_Background = brush;
                    break;
                case 80:
                    Column_80_Background = brush;
                    break;
                case 81:
                    Column_81_Background = brush;
                    break;
                case 82:
                    Column_82_Background = brush;
                    break;
                case 83:
                    Column_83_Background = brush;
                    break;
                case 84:
                    Column_84_Background = brush;
                    break;
                case 85:
                    Column_85_Background = brush;
                    break;
                case 86:
                    Column_86_Background = brush;
                    break;
                case 87:
                    Column_87_Background = brush;
                    break;
                case 88:
                    Column_88_Background = brush;
                    break;
                case 89:
                    Column_89_Background = brush;
                    break;
                case 90:
                    Column_90_Background = brush;
                    break;
                case 91:
                    Column_91_Background = brush;
                    break;
                case 92:
                    Column_92_Background = brush;
                    break;
                case 93:
                    Column_93_Background = brush;
                    break;
                case 94:
                    Column_94_Background = brush;
                    break;
                case 95:
                    Column_95_Background = brush;
                    break;
                case 96:
                    Column_96_Background = brush;
                    break;
                case 97:
                    Column_97_Background = brush;
                    break;
                case 98:
                    Column_98_Background = brush;
                    break;
                case 99:
                    Column_99_Background = brush;
                    break;
            }

            // Reports only whether index was in range; it says nothing about whether the brush
            // differs from the one stored before.
            return found;
        }

        /// <summary>
        /// Does no setup of its own, so a new row has all three hundred slots null. The base
        /// class's parameterless constructor still runs first, and callers fill the slots afterward
        /// through the properties or the TrySet methods.
        /// </summary>
        public GridRow()
        {
        }
    }
}
