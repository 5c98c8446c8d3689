/*
 * Holds one grid row of 201 cells, numbered 0 through 200, and keeps three separate pieces of
 * state for each cell: a display string, a CellValue and a WPF Brush for the background. Each
 * piece lives in its own private field behind a public get/set property, so code can reach a cell
 * either by property name or by integer column index through the six protected overrides at the
 * end. Those overrides use a switch to map an index onto the matching property. They return true
 * for 0 to 200 and false for any other index, and a failed set leaves all state unchanged. The
 * three groups never update one another.
 */
using System.Windows.Media;


namespace App.Grid
{
    /// <summary>
    /// The class is sealed and the index-based overrides are protected, so only GridRowBase code or
    /// this class can call them by column number. Outside code can use the public properties
    /// directly. No field has an initializer and no constructor is declared here, so anything not
    /// assigned elsewhere keeps its default: null for strings and brushes, default(CellValue) for
    /// values. The TryGet methods still return true for those columns. A true result therefore
    /// means the index was in range, not that the cell was ever filled.
    /// </summary>
    internal sealed class TwoHundredOneColumnRow : GridRowBase
    {
        /// <summary>
        /// First of 201 display-string slots, one per column from 0 to 200. Nothing in this class
        /// replaces a null with an empty string or checks what is stored. Readers of the text
        /// properties, or of TryGetCellText, must be ready for null in any column that was never
        /// written.
        /// </summary>
        private string _column00Text;
        private string _column01Text;
        private string _column02Text;
        private string _column03Text;
        private string _column04Text;
        private string _column05Text;
        private string _column06Text;
        private string _column07Text;
        private string _column08Text;
        /// <summary>
        /// Indices below 100 use two digits in every name. Column 9 is _column09Text, Column09Text
        /// and case 9 in the text switches. A name built from the bare number, such as Column9Text,
        /// does not exist on this class.
        /// </summary>
        private string _column09Text;
        private string _column10Text;
        private string _column11Text;
        private string _column12Text;
        private string _column13Text;
        private string _column14Text;
        private string _column15Text;
        private string _column16Text;
        private string _column17Text;
        private string _column18Text;
        private string _column19Text;
        private string _column20Text;
        private string _column21Text;
        private string _column22Text;
        private string _column23Text;
        private string _column24Text;
        private string _column25Text;
        private string _column26Text;
        private string _column27Text;
        private string _column28Text;
        private string _column29Text;
        private string _column30Text;
        private string _column31Text;
        private string _column32Text;
        private string _column33Text;
        private string _column34Text;
        private string _column35Text;
        private string _column36Text;
        private string _column37Text;
        private string _column38Text;
        private string _column39Text;
        private string _column40Text;
        private string _column41Text;
        private string _column42Text;
        private string _column43Text;
        private string _column44Text;
        private string _column45Text;
        private string _column46Text;
        private string _column47Text;
        private string _column48Text;
        private string _column49Text;
        private string _column50Text;
        private string _column51Text;
        private string _column52Text;
        private string _column53Text;
        private string _column54Text;
        private string _column55Text;
        private string _column56Text;
        private string _column57Text;
        private string _column58Text;
        private string _column59Text;
        private string _column60Text;
        private string _column61Text;
        private string _column62Text;
        private string _column63Text;
        private string _column64Text;
        private string _column65Text;
        private string _column66Text;
        private string _column67Text;
        private string _column68Text;
        private string _column69Text;
        private string _column70Text;
        private string _column71Text;
        private string _column72Text;
        private string _column73Text;
        private string _column74Text;
        private string _column75Text;
        private string _column76Text;
        private string _column77Text;
        private string _column78Text;
        private string _column79Text;
        private string _column80Text;
        private string _column81Text;
        private string _column82Text;
        private string _column83Text;
        private string _column84Text;
        private string _column85Text;
        private string _column86Text;
        private string _column87Text;
        private string _column88Text;
        private string _column89Text;
        private string _column90Text;
        private string _column91Text;
        private string _column92Text;
        private string _column93Text;
        private string _column94Text;
        private string _column95Text;
        private string _column96Text;
        private string _column97Text;
        private string _column98Text;
        /// <summary>
        /// _column99Text is the last two-digit text name. In ordinal string order the three-digit
        /// names interleave with the two-digit ones: "_column100Text" sorts before "_column10Text"
        /// because '0' is less than 'T'. Any listing of members by name will not follow column
        /// order.
        /// </summary>
        private string _column99Text;
        /// <summary>
        /// From index 100 on, the names carry three digits. Column 100 maps to _column100Text,
        /// Column100Text and case 100, and the same width holds up to 200.
        /// </summary>
        private string _column100Text;
        private string _column101Text;
        private string _column102Text;
        private string _column103Text;
        private string _column104Text;
        private string _column105Text;
        private string _column106Text;
        private string _column107Text;
        private string _column108Text;
        private string _column109Text;
        private string _column110Text;
        private string _column111Text;
        private string _column112Text;
        private string _column113Text;
        private string _column114Text;
        private string _column115Text;
        private string _column116Text;
        private string _column117Text;
        private string _column118Text;
        private string _column119Text;
        private string _column120Text;
        private string _column121Text;
        private string _column122Text;
        private string _column123Text;
        private string _column124Text;
        private string _column125Text;
        private string _column126Text;
        private string _column127Text;
        private string _column128Text;
        private string _column129Text;
        private string _column130Text;
        private string _column131Text;
        private string _column132Text;
        private string _column133Text;
        private string _column134Text;
        private string _column135Text;
        private string _column136Text;
        private string _column137Text;
        private string _column138Text;
        private string _column139Text;
        private string _column140Text;
        private string _column141Text;
        private string _column142Text;
        private string _column143Text;
        private string _column144Text;
        private string _column145Text;
        private string _column146Text;
        private string _column147Text;
        private string _column148Text;
        private string _column149Text;
        private string _column150Text;
        private string _column151Text;
        private string _column152Text;
        private string _column153Text;
        private string _column154Text;
        private string _column155Text;
        private string _column156Text;
        private string _column157Text;
        private string _column158Text;
        private string _column159Text;
        private string _column160Text;
        private string _column161Text;
        private string _column162Text;
        private string _column163Text;
        private string _column164Text;
        private string _column165Text;
        private string _column166Text;
        private string _column167Text;
        private string _column168Text;
        private string _column169Text;
        private string _column170Text;
        private string _column171Text;
        private string _column172Text;
        private string _column173Text;
        private string _column174Text;
        private string _column175Text;
        private string _column176Text;
        private string _column177Text;
        private string _column178Text;
        private string _column179Text;
        private string _column180Text;
        private string _column181Text;
        private string _column182Text;
        private string _column183Text;
        private string _column184Text;
        private string _column185Text;
        private string _column186Text;
        private string _column187Text;
        private string _column188Text;
        private string _column189Text;
        private string _column190Text;
        private string _column191Text;
        private string _column192Text;
        private string _column193Text;
        private string _column194Text;
        private string _column195Text;
        private string _column196Text;
        private string _column197Text;
        private string _column198Text;
        private string _column199Text;
        /// <summary>
        /// Column 200 is the highest text slot. Counting column 0, that gives 201 slots, which is
        /// why the switches stop at case 200. An index of 201 falls through to their default
        /// branches and returns false.
        /// </summary>
        private string _column200Text;

        /// <summary>
        /// First of 201 CellValue slots. They are independent of the text and brush fields. Storing
        /// a value here, or through Column_NN_Value or TrySetCellValue, leaves the matching text
        /// and background as they were. No member of this class derives one from another.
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
        private CellValue _column09Value;
        private CellValue _column10Value;
        private CellValue _column11Value;
        private CellValue _column12Value;
        private CellValue _column13Value;
        private CellValue _column14Value;
        private CellValue _column15Value;
        private CellValue _column16Value;
        private CellValue _column17Value;
        private CellValue _column18Value;
        private CellValue _column19Value;
        private CellValue _column20Value;
        private CellValue _column21Value;
        private CellValue _column22Value;
        private CellValue _column23Value;
        private CellValue _column24Value;
        private CellValue _column25Value;
        private CellValue _column26Value;
        private CellValue _column27Value;
        private CellValue _column28Value;
        private CellValue _column29Value;
        private CellValue _column30Value;
        private CellValue _column31Value;
        private CellValue _column32Value;
        private CellValue _column33Value;
        private CellValue _column34Value;
        private CellValue _column35Value;
        private CellValue _column36Value;
        private CellValue _column37Value;
        private CellValue _column38Value;
        private CellValue _column39Value;
        private CellValue _column40Value;
        private CellValue _column41Value;
        private CellValue _column42Value;
        private CellValue _column43Value;
        private CellValue _column44Value;
        private CellValue _column45Value;
        private CellValue _column46Value;
        private CellValue _column47Value;
        private CellValue _column48Value;
        /// <summary>
        /// Worked example: TrySetCellValue(49, v) assigns Column_49_Value, which stores v in this
        /// field. A later TryGetCellValue(49, out x) reads the same property back and returns true
        /// with x equal to v.
        /// </summary>
        private CellValue _column49Value;
        private CellValue _column50Value;
        private CellValue _column51Value;
        private CellValue _column52Value;
        private CellValue _column53Value;
        private CellValue _column54Value;
        private CellValue _column55Value;
        private CellValue _column56Value;
        private CellValue _column57Value;
        private CellValue _column58Value;
        private CellValue _column59Value;
        private CellValue _column60Value;
        private CellValue _column61Value;
        private CellValue _column62Value;
        private CellValue _column63Value;
        private CellValue _column64Value;
        private CellValue _column65Value;
        private CellValue _column66Value;
        private CellValue _column67Value;
        private CellValue _column68Value;
        private CellValue _column69Value;
        private CellValue _column70Value;
        private CellValue _column71Value;
        private CellValue _column72Value;
        private CellValue _column73Value;
        private CellValue _column74Value;
        private CellValue _column75Value;
        private CellValue _column76Value;
        private CellValue _column77Value;
        private CellValue _column78Value;
        private CellValue _column79Value;
        private CellValue _column80Value;
        private CellValue _column81Value;
        private CellValue _column82Value;
        private CellValue _column83Value;
        private CellValue _column84Value;
        private CellValue _column85Value;
        private CellValue _column86Value;
        private CellValue _column87Value;
        private CellValue _column88Value;
        private CellValue _column89Value;
        private CellValue _column90Value;
        private CellValue _column91Value;
        private CellValue _column92Value;
        private CellValue _column93Value;
        private CellValue _column94Value;
        private CellValue _column95Value;
        private CellValue _column96Value;
        private CellValue _column97Value;
        private CellValue _column98Value;
        /// <summary>
        /// _column99Value is the last two-digit value slot. The next slot is _column100Value, whose
        /// property is Column_100_Value with a three-digit index between the underscores.
        /// </summary>
        private CellValue _column99Value;
        private CellValue _column100Value;
        private CellValue _column101Value;
        private CellValue _column102Value;
        private CellValue _column103Value;
        private CellValue _column104Value;
        private CellValue _column105Value;
        private CellValue _column106Value;
        private CellValue _column107Value;
        private CellValue _column108Value;
        private CellValue _column109Value;
        private CellValue _column110Value;
        private CellValue _column111Value;
        private CellValue _column112Value;
        private CellValue _column113Value;
        private CellValue _column114Value;
        private CellValue _column115Value;
        private CellValue _column116Value;
        private CellValue _column117Value;
        private CellValue _column118Value;
        private CellValue _column119Value;
        private CellValue _column120Value;
        private CellValue _column121Value;
        private CellValue _column122Value;
        private CellValue _column123Value;
        private CellValue _column124Value;
        private CellValue _column125Value;
        private CellValue _column126Value;
        private CellValue _column127Value;
        private CellValue _column128Value;
        private CellValue _column129Value;
        private CellValue _column130Value;
        private CellValue _column131Value;
        private CellValue _column132Value;
        private CellValue _column133Value;
        private CellValue _column134Value;
        private CellValue _column135Value;
        private CellValue _column136Value;
        private CellValue _column137Value;
        private CellValue _column138Value;
        private CellValue _column139Value;
        private CellValue _column140Value;
        private CellValue _column141Value;
        private CellValue _column142Value;
        private CellValue _column143Value;
        private CellValue _column144Value;
        private CellValue _column145Value;
        private CellValue _column146Value;
        private CellValue _column147Value;
        private CellValue _column148Value;
        private CellValue _column149Value;
        private CellValue _column150Value;
        private CellValue _column151Value;
        private CellValue _column152Value;
        private CellValue _column153Value;
        private CellValue _column154Value;
        private CellValue _column155Value;
        private CellValue _column156Value;
        private CellValue _column157Value;
        private CellValue _column158Value;
        private CellValue _column159Value;
        private CellValue _column160Value;
        private CellValue _column161Value;
        private CellValue _column162Value;
        private CellValue _column163Value;
        private CellValue _column164Value;
        private CellValue _column165Value;
        private CellValue _column166Value;
        private CellValue _column167Value;
        private CellValue _column168Value;
        private CellValue _column169Value;
        private CellValue _column170Value;
        private CellValue _column171Value;
        private CellValue _column172Value;
        private CellValue _column173Value;
        private CellValue _column174Value;
        private CellValue _column175Value;
        private CellValue _column176Value;
        private CellValue _column177Value;
        private CellValue _column178Value;
        private CellValue _column179Value;
        private CellValue _column180Value;
        private CellValue _column181Value;
        private CellValue _column182Value;
        private CellValue _column183Value;
        private CellValue _column184Value;
        private CellValue _column185Value;
        private CellValue _column186Value;
        private CellValue _column187Value;
        private CellValue _column188Value;
        private CellValue _column189Value;
        private CellValue _column190Value;
        private CellValue _column191Value;
        private CellValue _column192Value;
        private CellValue _column193Value;
        private CellValue _column194Value;
        private CellValue _column195Value;
        private CellValue _column196Value;
        private CellValue _column197Value;
        private CellValue _column198Value;
        private CellValue _column199Value;
        /// <summary>
        /// _column200Value is the final value slot. A write to column 201 reaches no field at all:
        /// TrySetCellValue returns false and every value in the row stays as before.
        /// </summary>
        private CellValue _column200Value;

        /// <summary>
        /// First of 201 background Brush references. Assignment stores the caller's Brush object
        /// itself, not a copy. If one brush is handed to several columns, all of them hold the same
        /// object, and any later change to that object is visible through each of those columns.
        /// </summary>
        private Brush _column00Background;
        private Brush _column01Background;
        private Brush _column02Background;
        private Brush _column03Background;
        private Brush _column04Background;
        private Brush _column05Background;
        private Brush _column06Background;
        private Brush _column07Background;
        private Brush _column08Background;
        private Brush _column09Background;
        private Brush _column10Background;
        private Brush _column11Background;
        private Brush _column12Background;
        private Brush _column13Background;
        private Brush _column14Background;
        private Brush _column15Background;
        private Brush _column16Background;
        private Brush _column17Background;
        private Brush _column18Background;
        private Brush _column19Background;
        private Brush _column20Background;
        private Brush _column21Background;
        private Brush _column22Background;
        private Brush _column23Background;
        private Brush _column24Background;
        private Brush _column25Background;
        private Brush _column26Background;
        private Brush _column27Background;
        private Brush _column28Background;
        private Brush _column29Background;
        private Brush _column30Background;
        private Brush _column31Background;
        private Brush _column32Background;
        private Brush _column33Background;
        private Brush _column34Background;
        private Brush _column35Background;
        private Brush _column36Background;
        private Brush _column37Background;
        private Brush _column38Background;
        private Brush _column39Background;
        private Brush _column40Background;
        private Brush _column41Background;
        private Brush _column42Background;
        private Brush _column43Background;
        private Brush _column44Background;
        private Brush _column45Background;
        private Brush _column46Background;
        private Brush _column47Background;
        private Brush _column48Background;
        /// <summary>
        /// Example: TrySetCellBackground(49, b) followed by TryGetCellBackground(49, out x) gives x
        /// as the very same Brush instance b. Reference equality holds because nothing in between
        /// wraps or clones the brush.
        /// </summary>
        private Brush _column49Background;
        private Brush _column50Background;
        private Brush _column51Background;
        private Brush _column52Background;
        private Brush _column53Background;
        private Brush _column54Background;
        private Brush _column55Background;
        private Brush _column56Background;
        private Brush _column57Background;
        private Brush _column58Background;
        private Brush _column59Background;
        private Brush _column60Background;
        private Brush _column61Background;
        private Brush _column62Background;
        private Brush _column63Background;
        private Brush _column64Background;
        private Brush _column65Background;
        private Brush _column66Background;
        private Brush _column67Background;
        private Brush _column68Background;
        private Brush _column69Background;
        private Brush _column70Background;
        private Brush _column71Background;
        private Brush _column72Background;
        private Brush _column73Background;
        private Brush _column74Background;
        private Brush _column75Background;
        private Brush _column76Background;
        private Brush _column77Background;
        private Brush _column78Background;
        private Brush _column79Background;
        private Brush _column80Background;
        private Brush _column81Background;
        private Brush _column82Background;
        private Brush _column83Background;
        private Brush _column84Background;
        private Brush _column85Background;
        private Brush _column86Background;
        private Brush _column87Background;
        private Brush _column88Background;
        private Brush _column89Background;
        private Brush _column90Background;
        private Brush _column91Background;
        private Brush _column92Background;
        private Brush _column93Background;
        private Brush _column94Background;
        private Brush _column95Background;
        private Brush _column96Background;
        private Brush _column97Background;
        private Brush _column98Background;
        private Brush _column99Background;
        /// <summary>
        /// Three-digit background names start here. Index 100 maps to _column100Background and
        /// Column_100_Background.
        /// </summary>
        private Brush _column100Background;
        private Brush _column101Background;
        private Brush _column102Background;
        private Brush _column103Background;
        private Brush _column104Background;
        private Brush _column105Background;
        private Brush _column106Background;
        private Brush _column107Background;
        private Brush _column108Background;
        private Brush _column109Background;
        private Brush _column110Background;
        private Brush _column111Background;
        private Brush _column112Background;
        private Brush _column113Background;
        private Brush _column114Background;
        private Brush _column115Background;
        private Brush _column116Background;
        private Brush _column117Background;
        private Brush _column118Background;
        private Brush _column119Background;
        private Brush _column120Background;
        private Brush _column121Background;
        private Brush _column122Background;
        private Brush _column123Background;
        private Brush _column124Background;
        private Brush _column125Background;
        private Brush _column126Background;
        private Brush _column127Background;
        private Brush _column128Background;
        private Brush _column129Background;
        private Brush _column130Background;
        private Brush _column131Background;
        private Brush _column132Background;
        private Brush _column133Background;
        private Brush _column134Background;
        private Brush _column135Background;
        private Brush _column136Background;
        private Brush _column137Background;
        private Brush _column138Background;
        private Brush _column139Background;
        private Brush _column140Background;
        private Brush _column141Background;
        private Brush _column142Background;
        private Brush _column143Background;
        private Brush _column144Background;
        private Brush _column145Background;
        private Brush _column146Background;
        private Brush _column147Background;
        private Brush _column148Background;
        private Brush _column149Background;
        private Brush _column150Background;
        private Brush _column151Background;
        private Brush _column152Background;
        private Brush _column153Background;
        private Brush _column154Background;
        private Brush _column155Background;
        private Brush _column156Background;
        private Brush _column157Background;
        private Brush _column158Background;
        private Brush _column159Background;
        private Brush _column160Background;
        private Brush _column161Background;
        private Brush _column162Background;
        private Brush _column163Background;
        private Brush _column164Background;
        private Brush _column165Background;
        private Brush _column166Background;
        private Brush _column167Background;
        private Brush _column168Background;
        private Brush _column169Background;
        private Brush _column170Background;
        private Brush _column171Background;
        private Brush _column172Background;
        private Brush _column173Background;
        private Brush _column174Background;
        private Brush _column175Background;
        private Brush _column176Background;
        private Brush _column177Background;
        private Brush _column178Background;
        private Brush _column179Background;
        private Brush _column180Background;
        private Brush _column181Background;
        private Brush _column182Background;
        private Brush _column183Background;
        private Brush _column184Background;
        private Brush _column185Background;
        private Brush _column186Background;
        private Brush _column187Background;
        private Brush _column188Background;
        private Brush _column189Background;
        private Brush _column190Background;
        private Brush _column191Background;
        private Brush _column192Background;
        private Brush _column193Background;
        private Brush _column194Background;
        private Brush _column195Background;
        private Brush _column196Background;
        private Brush _column197Background;
        private Brush _column198Background;
        private Brush _column199Background;
        /// <summary>
        /// _column200Background closes the third group. A row therefore carries 603 per-cell fields
        /// in all: 201 strings, 201 CellValue slots and 201 Brush references, each group indexed 0
        /// to 200.
        /// </summary>
        private Brush _column200Background;

        #region Casade


        /// <summary>
        /// Plain pass-through to _column00Text with no null check, trimming or change notification.
        /// TryGetCellText(0, ...) and TrySetCellText(0, ...) go through this property, not the
        /// field. Any logic later added to this getter or setter would also run for indexed access
        /// to column 0.
        /// </summary>
        public string Column00Text
        {
            // Returns whatever was last stored, including null, or null if column 0's text was
            // never assigned.
            get { return _column00Text; }
            // Overwrites unconditionally, even when the new string equals the old one. No other
            // column or group is touched.
            set { _column00Text = value; }
        }
        /// <summary>
        /// Text for column 1. Setting it leaves Column_01_Value and Column_01_Background unchanged,
        /// because the three groups share only the index number, not storage.
        /// </summary>
        public string Column01Text
        {
            get { return _column01Text; }
            set { _column01Text = value; }
        }
        public string Column02Text
        {
            get { return _column02Text; }
            set { _column02Text = value; }
        }
        public string Column03Text
        {
            get { return _column03Text; }
            set { _column03Text = value; }
        }
        public string Column04Text
        {
            get { return _column04Text; }
            set { _column04Text = value; }
        }
        public string Column05Text
        {
            get { return _column05Text; }
            set { _column05Text = value; }
        }
        public string Column06Text
        {
            get { return _column06Text; }
            set { _column06Text = value; }
        }
        public string Column07Text
        {
            get { return _column07Text; }
            set { _column07Text = value; }
        }
        public string Column08Text
        {
            get { return _column08Text; }
            set { _column08Text = value; }
        }
        public string Column09Text
        {
            get { return _column09Text; }
            set { _column09Text = value; }
        }
        /// <summary>
        /// Column 10 text. TrySetCellText(10, s) lands here through the property, so a direct
        /// assignment to Column10Text and an indexed write have the same effect on _column10Text.
        /// </summary>
        public string Column10Text
        {
            get { return _column10Text; }
            set { _column10Text = value; }
        }
        public string Column11Text
        {
            get { return _column11Text; }
            set { _column11Text = value; }
        }
        public string Column12Text
        {
            get { return _column12Text; }
            set { _column12Text = value; }
        }
        public string Column13Text
        {
            get { return _column13Text; }
            set { _column13Text = value; }
        }
        public string Column14Text
        {
            get { return _column14Text; }
            set { _column14Text = value; }
        }
        public string Column15Text
        {
            get { return _column15Text; }
            set { _column15Text = value; }
        }
        public string Column16Text
        {
            get { return _column16Text; }
            set { _column16Text = value; }
        }
        public string Column17Text
        {
            get { return _column17Text; }
            set { _column17Text = value; }
        }
        public string Column18Text
        {
            get { return _column18Text; }
            set { _column18Text = value; }
        }
        public string Column19Text
        {
            get { return _column19Text; }
            set { _column19Text = value; }
        }
        public string Column20Text
        {
            get { return _column20Text; }
            set { _column20Text = value; }
        }
        public string Column21Text
        {
            get { return _column21Text; }
            set { _column21Text = value; }
        }
        public string Column22Text
        {
            get { return _column22Text; }
            set { _column22Text = value; }
        }
        public string Column23Text
        {
            get { return _column23Text; }
            set { _column23Text = value; }
        }
        public string Column24Text
        {
            get { return _column24Text; }
            set { _column24Text = value; }
        }
        public string Column25Text
        {
            get { return _column25Text; }
            set { _column25Text = value; }
        }
        public string Column26Text
        {
            get { return _column26Text; }
            set { _column26Text = value; }
        }
        public string Column27Text
        {
            get { return _column27Text; }
            set { _column27Text = value; }
        }
        public string Column28Text
        {
            get { return _column28Text; }
            set { _column28Text = value; }
        }
        public string Column29Text
        {
            get { return _column29Text; }
            set { _column29Text = value; }
        }
        public string Column30Text
        {
            get { return _column30Text; }
            set { _column30Text = value; }
        }
        public string Column31Text
        {
            get { return _column31Text; }
            set { _column31Text = value; }
        }
        public string Column32Text
        {
            get { return _column32Text; }
            set { _column32Text = value; }
        }
        public string Column33Text
        {
            get { return _column33Text; }
            set { _column33Text = value; }
        }
        public string Column34Text
        {
            get { return _column34Text; }
            set { _column34Text = value; }
        }
        public string Column35Text
        {
            get { return _column35Text; }
            set { _column35Text = value; }
        }
        public string Column36Text
        {
            get { return _column36Text; }
            set { _column36Text = value; }
        }
        public string Column37Text
        {
            get { return _column37Text; }
            set { _column37Text = value; }
        }
        public string Column38Text
        {
            get { return _column38Text; }
            set { _column38Text = value; }
        }
        public string Column39Text
        {
            get { return _column39Text; }
            set { _column39Text = value; }
        }
        public string Column40Text
        {
            get { return _column40Text; }
            set { _column40Text = value; }
        }
        public string Column41Text
        {
            get { return _column41Text; }
            set { _column41Text = value; }
        }
        public string Column42Text
        {
            get { return _column42Text; }
            set { _column42Text = value; }
        }
        public string Column43Text
        {
            get { return _column43Text; }
            set { _column43Text = value; }
        }
        public string Column44Text
        {
            get { return _column44Text; }
            set { _column44Text = value; }
        }
        public string Column45Text
        {
            get { return _column45Text; }
            set { _column45Text = value; }
        }
        public string Column46Text
        {
            get { return _column46Text; }
            set { _column46Text = value; }
        }
        public string Column47Text
        {
            get { return _column47Text; }
            set { _column47Text = value; }
        }
        public string Column48Text
        {
            get { return _column48Text; }
            set { _column48Text = value; }
        }
        public string Column49Text
        {
            get { return _column49Text; }
            set { _column49Text = value; }
        }
        public string Column50Text
        {
            get { return _column50Text; }
            set { _column50Text = value; }
        }
        public string Column51Text
        {
            get { return _column51Text; }
            set { _column51Text = value; }
        }
        public string Column52Text
        {
            get { return _column52Text; }
            set { _column52Text = value; }
        }
        public string Column53Text
        {
            get { return _column53Text; }
            set { _column53Text = value; }
        }
        public string Column54Text
        {
            get { return _column54Text; }
            set { _column54Text = value; }
        }
        public string Column55Text
        {
            get { return _column55Text; }
            set { _column55Text = value; }
        }
        public string Column56Text
        {
            get { return _column56Text; }
            set { _column56Text = value; }
        }
        public string Column57Text
        {
            get { return _column57Text; }
            set { _column57Text = value; }
        }
        public string Column58Text
        {
            get { return _column58Text; }
            set { _column58Text = value; }
        }
        public string Column59Text
        {
            get { return _column59Text; }
            set { _column59Text = value; }
        }
        public string Column60Text
        {
            get { return _column60Text; }
            set { _column60Text = value; }
        }
        public string Column61Text
        {
            get { return _column61Text; }
            set { _column61Text = value; }
        }
        public string Column62Text
        {
            get { return _column62Text; }
            set { _column62Text = value; }
        }
        public string Column63Text
        {
            get { return _column63Text; }
            set { _column63Text = value; }
        }
        public string Column64Text
        {
            get { return _column64Text; }
            set { _column64Text = value; }
        }
        public string Column65Text
        {
            get { return _column65Text; }
            set { _column65Text = value; }
        }
        public string Column66Text
        {
            get { return _column66Text; }
            set { _column66Text = value; }
        }
        public string Column67Text
        {
            get { return _column67Text; }
            set { _column67Text = value; }
        }
        public string Column68Text
        {
            get { return _column68Text; }
            set { _column68Text = value; }
        }
        public string Column69Text
        {
            get { return _column69Text; }
            set { _column69Text = value; }
        }
        public string Column70Text
        {
            get { return _column70Text; }
            set { _column70Text = value; }
        }
        public string Column71Text
        {
            get { return _column71Text; }
            set { _column71Text = value; }
        }
        public string Column72Text
        {
            get { return _column72Text; }
            set { _column72Text = value; }
        }
        public string Column73Text
        {
            get { return _column73Text; }
            set { _column73Text = value; }
        }
        public string Column74Text
        {
            get { return _column74Text; }
            set { _column74Text = value; }
        }
        public string Column75Text
        {
            get { return _column75Text; }
            set { _column75Text = value; }
        }
        public string Column76Text
        {
            get { return _column76Text; }
            set { _column76Text = value; }
        }
        public string Column77Text
        {
            get { return _column77Text; }
            set { _column77Text = value; }
        }
        public string Column78Text
        {
            get { return _column78Text; }
            set { _column78Text = value; }
        }
        public string Column79Text
        {
            get { return _column79Text; }
            set { _column79Text = value; }
        }
        public string Column80Text
        {
            get { return _column80Text; }
            set { _column80Text = value; }
        }
        public string Column81Text
        {
            get { return _column81Text; }
            set { _column81Text = value; }
        }
        public string Column82Text
        {
            get { return _column82Text; }
            set { _column82Text = value; }
        }
        public string Column83Text
        {
            get { return _column83Text; }
            set { _column83Text = value; }
        }
        public string Column84Text
        {
            get { return _column84Text; }
            set { _column84Text = value; }
        }
        public string Column85Text
        {
            get { return _column85Text; }
            set { _column85Text = value; }
        }
        public string Column86Text
        {
            get { return _column86Text; }
            set { _column86Text = value; }
        }
        public string Column87Text
        {
            get { return _column87Text; }
            set { _column87Text = value; }
        }
        public string Column88Text
        {
            get { return _column88Text; }
            set { _column88Text = value; }
        }
        public string Column89Text
        {
            get { return _column89Text; }
            set { _column89Text = value; }
        }
        public string Column90Text
        {
            get { return _column90Text; }
            set { _column90Text = value; }
        }
        public string Column91Text
        {
            get { return _column91Text; }
            set { _column91Text = value; }
        }
        public string Column92Text
        {
            get { return _column92Text; }
            set { _column92Text = value; }
        }
        public string Column93Text
        {
            get { return _column93Text; }
            set { _column93Text = value; }
        }
        public string Column94Text
        {
            get { return _column94Text; }
            set { _column94Text = value; }
        }
        public string Column95Text
        {
            get { return _column95Text; }
            set { _column95Text = value; }
        }
        public string Column96Text
        {
            get { return _column96Text; }
            set { _column96Text = value; }
        }
        public string Column97Text
        {
            get { return _column97Text; }
            set { _column97Text = value; }
        }
        public string Column98Text
        {
            get { return _column98Text; }
            set { _column98Text = value; }
        }
        /// <summary>
        /// Last two-digit text property. Text names have no underscores (Column99Text), while the
        /// value and background names do (Column_99_Value, Column_99_Background). Code that builds
        /// a member name from an index needs a different pattern for each group.
        /// </summary>
        public string Column99Text
        {
            get { return _column99Text; }
            set { _column99Text = value; }
        }
        /// <summary>
        /// First three-digit text property. Index 100 is written without padding to a wider width,
        /// and the names from here to Column200Text all have exactly three digits.
        /// </summary>
        public string Column100Text
        {
            get { return _column100Text; }
            set { _column100Text = value; }
        }
        public string Column101Text
        {
            get { return _column101Text; }
            set { _column101Text = value; }
        }
        public string Column102Text
        {
            get { return _column102Text; }
            set { _column102Text = value; }
        }
        public string Column103Text
        {
            get { return _column103Text; }
            set { _column103Text = value; }
        }
        public string Column104Text
        {
            get { return _column104Text; }
            set { _column104Text = value; }
        }
        public string Column105Text
        {
            get { return _column105Text; }
            set { _column105Text = value; }
        }
        public string Column106Text
        {
            get { return _column106Text; }
            set { _column106Text = value; }
        }
        public string Column107Text
        {
            get { return _column107Text; }
            set { _column107Text = value; }
        }
        public string Column108Text
        {
            get { return _column108Text; }
            set { _column108Text = value; }
        }
        public string Column109Text
        {
            get { return _column109Text; }
            set { _column109Text = value; }
        }
        public string Column110Text
        {
            get { return _column110Text; }
            set { _column110Text = value; }
        }
        public string Column111Text
        {
            get { return _column111Text; }
            set { _column111Text = value; }
        }
        public string Column112Text
        {
            get { return _column112Text; }
            set { _column112Text = value; }
        }
        public string Column113Text
        {
            get { return _column113Text; }
            set { _column113Text = value; }
        }
        public string Column114Text
        {
            get { return _column114Text; }
            set { _column114Text = value; }
        }
        public string Column115Text
        {
            get { return _column115Text; }
            set { _column115Text = value; }
        }
        public string Column116Text
        {
            get { return _column116Text; }
            set { _column116Text = value; }
        }
        public string Column117Text
        {
            get { return _column117Text; }
            set { _column117Text = value; }
        }
        public string Column118Text
        {
            get { return _column118Text; }
            set { _column118Text = value; }
        }
        public string Column119Text
        {
            get { return _column119Text; }
            set { _column119Text = value; }
        }
        public string Column120Text
        {
            get { return _column120Text; }
            set { _column120Text = value; }
        }
        public string Column121Text
        {
            get { return _column121Text; }
            set { _column121Text = value; }
        }
        public string Column122Text
        {
            get { return _column122Text; }
            set { _column122Text = value; }
        }
        public string Column123Text
        {
            get { return _column123Text; }
            set { _column123Text = value; }
        }
        public string Column124Text
        {
            get { return _column124Text; }
            set { _column124Text = value; }
        }
        public string Column125Text
        {
            get { return _column125Text; }
            set { _column125Text = value; }
        }
        public string Column126Text
        {
            get { return _column126Text; }
            set { _column126Text = value; }
        }
        public string Column127Text
        {
            get { return _column127Text; }
            set { _column127Text = value; }
        }
        public string Column128Text
        {
            get { return _column128Text; }
            set { _column128Text = value; }
        }
        public string Column129Text
        {
            get { return _column129Text; }
            set { _column129Text = value; }
        }
        public string Column130Text
        {
            get { return _column130Text; }
            set { _column130Text = value; }
        }
        public string Column131Text
        {
            get { return _column131Text; }
            set { _column131Text = value; }
        }
        public string Column132Text
        {
            get { return _column132Text; }
            set { _column132Text = value; }
        }
        public string Column133Text
        {
            get { return _column133Text; }
            set { _column133Text = value; }
        }
        public string Column134Text
        {
            get { return _column134Text; }
            set { _column134Text = value; }
        }
        public string Column135Text
        {
            get { return _column135Text; }
            set { _column135Text = value; }
        }
        public string Column136Text
        {
            get { return _column136Text; }
            set { _column136Text = value; }
        }
        public string Column137Text
        {
            get { return _column137Text; }
            set { _column137Text = value; }
        }
        public string Column138Text
        {
            get { return _column138Text; }
            set { _column138Text = value; }
        }
        public string Column139Text
        {
            get { return _column139Text; }
            set { _column139Text = value; }
        }
        public string Column140Text
        {
            get { return _column140Text; }
            set { _column140Text = value; }
        }
        public string Column141Text
        {
            get { return _column141Text; }
            set { _column141Text = value; }
        }
        public string Column142Text
        {
            get { return _column142Text; }
            set { _column142Text = value; }
        }
        public string Column143Text
        {
            get { return _column143Text; }
            set { _column143Text = value; }
        }
        public string Column144Text
        {
            get { return _column144Text; }
            set { _column144Text = value; }
        }
        public string Column145Text
        {
            get { return _column145Text; }
            set { _column145Text = value; }
        }
        public string Column146Text
        {
            get { return _column146Text; }
            set { _column146Text = value; }
        }
        public string Column147Text
        {
            get { return _column147Text; }
            set { _column147Text = value; }
        }
        public string Column148Text
        {
            get { return _column148Text; }
            set { _column148Text = value; }
        }
        public string Column149Text
        {
            get { return _column149Text; }
            set { _column149Text = value; }
        }
        /// <summary>
        /// Worked mapping for a three-digit column: index 150 reads and writes _column150Text
        /// through this property, via case 150 in both TryGetCellText and TrySetCellText.
        /// </summary>
        public string Column150Text
        {
            get { return _column150Text; }
            set { _column150Text = value; }
        }
        public string Column151Text
        {
            get { return _column151Text; }
            set { _column151Text = value; }
        }
        public string Column152Text
        {
            get { return _column152Text; }
            set { _column152Text = value; }
        }
        public string Column153Text
        {
            get { return _column153Text; }
            set { _column153Text = value; }
        }
        public string Column154Text
        {
            get { return _column154Text; }
            set { _column154Text = value; }
        }
        public string Column155Text
        {
            get { return _column155Text; }
            set { _column155Text = value; }
        }
        public string Column156Text
        {
            get { return _column156Text; }
            set { _column156Text = value; }
        }
        public string Column157Text
        {
            get { return _column157Text; }
            set { _column157Text = value; }
        }
        public string Column158Text
        {
            get { return _column158Text; }
            set { _column158Text = value; }
        }
        public string Column159Text
        {
            get { return _column159Text; }
            set { _column159Text = value; }
        }
        public string Column160Text
        {
            get { return _column160Text; }
            set { _column160Text = value; }
        }
        public string Column161Text
        {
            get { return _column161Text; }
            set { _column161Text = value; }
        }
        public string Column162Text
        {
            get { return _column162Text; }
            set { _column162Text = value; }
        }
        public string Column163Text
        {
            get { return _column163Text; }
            set { _column163Text = value; }
        }
        public string Column164Text
        {
            get { return _column164Text; }
            set { _column164Text = value; }
        }
        public string Column165Text
        {
            get { return _column165Text; }
            set { _column165Text = value; }
        }
        public string Column166Text
        {
            get { return _column166Text; }
            set { _column166Text = value; }
        }
        public string Column167Text
        {
            get { return _column167Text; }
            set { _column167Text = value; }
        }
        public string Column168Text
        {
            get { return _column168Text; }
            set { _column168Text = value; }
        }
        public string Column169Text
        {
            get { return _column169Text; }
            set { _column169Text = value; }
        }
        public string Column170Text
        {
            get { return _column170Text; }
            set { _column170Text = value; }
        }
        public string Column171Text
        {
            get { return _column171Text; }
            set { _column171Text = value; }
        }
        public string Column172Text
        {
            get { return _column172Text; }
            set { _column172Text = value; }
        }
        public string Column173Text
        {
            get { return _column173Text; }
            set { _column173Text = value; }
        }
        public string Column174Text
        {
            get { return _column174Text; }
            set { _column174Text = value; }
        }
        public string Column175Text
        {
            get { return _column175Text; }
            set { _column175Text = value; }
        }
        public string Column176Text
        {
            get { return _column176Text; }
            set { _column176Text = value; }
        }
        public string Column177Text
        {
            get { return _column177Text; }
            set { _column177Text = value; }
        }
        public string Column178Text
        {
            get { return _column178Text; }
            set { _column178Text = value; }
        }
        public string Column179Text
        {
            get { return _column179Text; }
            set { _column179Text = value; }
        }
        public string Column180Text
        {
            get { return _column180Text; }
            set { _column180Text = value; }
        }
        public string Column181Text
        {
            get { return _column181Text; }
            set { _column181Text = value; }
        }
        public string Column182Text
        {
            get { return _column182Text; }
            set { _column182Text = value; }
        }
        public string Column183Text
        {
            get { return _column183Text; }
            set { _column183Text = value; }
        }
        public string Column184Text
        {
            get { return _column184Text; }
            set { _column184Text = value; }
        }
        public string Column185Text
        {
            get { return _column185Text; }
            set { _column185Text = value; }
        }
        public string Column186Text
        {
            get { return _column186Text; }
            set { _column186Text = value; }
        }
        public string Column187Text
        {
            get { return _column187Text; }
            set { _column187Text = value; }
        }
        public string Column188Text
        {
            get { return _column188Text; }
            set { _column188Text = value; }
        }
        public string Column189Text
        {
            get { return _column189Text; }
            set { _column189Text = value; }
        }
        public string Column190Text
        {
            get { return _column190Text; }
            set { _column190Text = value; }
        }
        public string Column191Text
        {
            get { return _column191Text; }
            set { _column191Text = value; }
        }
        public string Column192Text
        {
            get { return _column192Text; }
            set { _column192Text = value; }
        }
        public string Column193Text
        {
            get { return _column193Text; }
            set { _column193Text = value; }
        }
        public string Column194Text
        {
            get { return _column194Text; }
            set { _column194Text = value; }
        }
        public string Column195Text
        {
            get { return _column195Text; }
            set { _column195Text = value; }
        }
        public string Column196Text
        {
            get { return _column196Text; }
            set { _column196Text = value; }
        }
        public string Column197Text
        {
            get { return _column197Text; }
            set { _column197Text = value; }
        }
        public string Column198Text
        {
            get { return _column198Text; }
            set { _column198Text = value; }
        }
        public string Column199Text
        {
            get { return _column199Text; }
            set { _column199Text = value; }
        }
        /// <summary>
        /// Highest text property. No Column201Text exists, and the text switches have no case above
        /// 200.
        /// </summary>
        public string Column200Text
        {
            get { return _column200Text; }
            set { _column200Text = value; }
        }
        #endregion Casade
        #region Content


        /// <summary>
        /// Value-group names put underscores around the index, so column 0 is Column_00_Value here
        /// but Column00Text in the text group. Like the text properties, this is a bare read and
        /// write of the backing field, and TryGetCellValue(0, ...) goes through it.
        /// </summary>
        public CellValue Column_00_Value
        {
          get { return _column00Value; }
          set { _column00Value = value; }
        }

        /// <summary>
        /// Column 1 value. Assigning null is accepted and stored as is. TryGetCellValue(1, ...)
        /// will then return true with null, the same out value that an out-of-range index produces
        /// alongside false.
        /// </summary>
        public CellValue Column_01_Value
        {
          get { return _column01Value; }
          set { _column01Value = value; }
        }

        public CellValue Column_02_Value
        {
          get { return _column02Value; }
          set { _column02Value = value; }
        }

        public CellValue Column_03_Value
        {
          get { return _column03Value; }
          set { _column03Value = value; }
        }

        public CellValue Column_04_Value
        {
          get { return _column04Value; }
          set { _column04Value = value; }
        }

        public CellValue Column_05_Value
        {
          get { return _column05Value; }
          set { _column05Value = value; }
        }

        public CellValue Column_06_Value
        {
          get { return _column06Value; }
          set { _column06Value = value; }
        }

        public CellValue Column_07_Value
        {
          get { return _column07Value; }
          set { _column07Value = value; }
        }

        public CellValue Column_08_Value
        {
          get { return _column08Value; }
          set { _column08Value = value; }
        }

        public CellValue Column_09_Value
        {
          get { return _column09Value; }
          set { _column09Value = value; }
        }

        /// <summary>
        /// Column 10 value, reached by index through case 10 of TryGetCellValue and
        /// TrySetCellValue. Both go through this property rather than the field.
        /// </summary>
        public CellValue Column_10_Value
        {
          get { return _column10Value; }
          set { _column10Value = value; }
        }

        public CellValue Column_11_Value
        {
          get { return _column11Value; }
          set { _column11Value = value; }
        }

        public CellValue Column_12_Value
        {
          get { return _column12Value; }
          set { _column12Value = value; }
        }

        public CellValue Column_13_Value
        {
          get { return _column13Value; }
          set { _column13Value = value; }
        }

        public CellValue Column_14_Value
        {
          get { return _column14Value; }
          set { _column14Value = value; }
        }

        public CellValue Column_15_Value
        {
          get { return _column15Value; }
          set { _column15Value = value; }
        }

        public CellValue Column_16_Value
        {
          get { return _column16Value; }
          set { _column16Value = value; }
        }

        public CellValue Column_17_Value
        {
          get { return _column17Value; }
          set { _column17Value = value; }
        }

        public CellValue Column_18_Value
        {
          get { return _column18Value; }
          set { _column18Value = value; }
        }

        public CellValue Column_19_Value
        {
          get { return _column19Value; }
          set { _column19Value = value; }
        }

        public CellValue Column_20_Value
        {
          get { return _column20Value; }
          set { _column20Value = value; }
        }

        public CellValue Column_21_Value
        {
          get { return _column21Value; }
          set { _column21Value = value; }
        }

        public CellValue Column_22_Value
        {
          get { return _column22Value; }
          set { _column22Value = value; }
        }

        public CellValue Column_23_Value
        {
          get { return _column23Value; }
          set { _column23Value = value; }
        }

        public CellValue Column_24_Value
        {
          get { return _column24Value; }
          set { _column24Value = value; }
        }

        public CellValue Column_25_Value
        {
          get { return _column25Value; }
          set { _column25Value = value; }
        }

        public CellValue Column_26_Value
        {
          get { return _column26Value; }
          set { _column26Value = value; }
        }

        public CellValue Column_27_Value
        {
          get { return _column27Value; }
          set { _column27Value = value; }
        }

        public CellValue Column_28_Value
        {
          get { return _column28Value; }
          set { _column28Value = value; }
        }

        public CellValue Column_29_Value
        {
          get { return _column29Value; }
          set { _column29Value = value; }
        }

        public CellValue Column_30_Value
        {
          get { return _column30Value; }
          set { _column30Value = value; }
        }

        public CellValue Column_31_Value
        {
          get { return _column31Value; }
          set { _column31Value = value; }
        }

        public CellValue Column_32_Value
        {
          get { return _column32Value; }
          set { _column32Value = value; }
        }

        public CellValue Column_33_Value
        {
          get { return _column33Value; }
          set { _column33Value = value; }
        }

        public CellValue Column_34_Value
        {
          get { return _column34Value; }
          set { _column34Value = value; }
        }

        public CellValue Column_35_Value
        {
          get { return _column35Value; }
          set { _column35Value = value; }
        }

        public CellValue Column_36_Value
        {
          get { return _column36Value; }
          set { _column36Value = value; }
        }

        public CellValue Column_37_Value
        {
          get { return _column37Value; }
          set { _column37Value = value; }
        }

        public CellValue Column_38_Value
        {
          get { return _column38Value; }
          set { _column38Value = value; }
        }

        public CellValue Column_39_Value
        {
          get { return _column39Value; }
          set { _column39Value = value; }
        }

        public CellValue Column_40_Value
        {
          get { return _column40Value; }
          set { _column40Value = value; }
        }

        public CellValue Column_41_Value
        {
          get { return _column41Value; }
          set { _column41Value = value; }
        }

        public CellValue Column_42_Value
        {
          get { return _column42Value; }
          set { _column42Value = value; }
        }

        public CellValue Column_43_Value
        {
          get { return _column43Value; }
          set { _column43Value = value; }
        }

        public CellValue Column_44_Value
        {
          get { return _column44Value; }
          set { _column44Value = value; }
        }

        public CellValue Column_45_Value
        {
          get { return _column45Value; }
          set { _column45Value = value; }
        }

        public CellValue Column_46_Value
        {
          get { return _column46Value; }
          set { _column46Value = value; }
        }

        public CellValue Column_47_Value
        {
          get { return _column47Value; }
          set { _column47Value = value; }
        }

        public CellValue Column_48_Value
        {
          get { return _column48Value; }
          set { _column48Value = value; }
        }

        public CellValue Column_49_Value
        {
          get { return _column49Value; }
          set { _column49Value = value; }
        }

        public CellValue Column_50_Value
        {
          get { return _column50Value; }
          set { _column50Value = value; }
        }

        public CellValue Column_51_Value
        {
          get { return _column51Value; }
          set { _column51Value = value; }
        }

        public CellValue Column_52_Value
        {
          get { return _column52Value; }
          set { _column52Value = value; }
        }

        public CellValue Column_53_Value
        {
          get { return _column53Value; }
          set { _column53Value = value; }
        }

        public CellValue Column_54_Value
        {
          get { return _column54Value; }
          set { _column54Value = value; }
        }

        public CellValue Column_55_Value
        {
          get { return _column55Value; }
          set { _column55Value = value; }
        }

        public CellValue Column_56_Value
        {
          get { return _column56Value; }
          set { _column56Value = value; }
        }

        public CellValue Column_57_Value
        {
          get { return _column57Value; }
          set { _column57Value = value; }
        }

        public CellValue Column_58_Value
        {
          get { return _column58Value; }
          set { _column58Value = value; }
        }

        public CellValue Column_59_Value
        {
          get { return _column59Value; }
          set { _column59Value = value; }
        }

        public CellValue Column_60_Value
        {
          get { return _column60Value; }
          set { _column60Value = value; }
        }

        public CellValue Column_61_Value
        {
          get { return _column61Value; }
          set { _column61Value = value; }
        }

        public CellValue Column_62_Value
        {
          get { return _column62Value; }
          set { _column62Value = value; }
        }

        public CellValue Column_63_Value
        {
          get { return _column63Value; }
          set { _column63Value = value; }
        }

        public CellValue Column_64_Value
        {
          get { return _column64Value; }
          set { _column64Value = value; }
        }

        public CellValue Column_65_Value
        {
          get { return _column65Value; }
          set { _column65Value = value; }
        }

        public CellValue Column_66_Value
        {
          get { return _column66Value; }
          set { _column66Value = value; }
        }

        public CellValue Column_67_Value
        {
          get { return _column67Value; }
          set { _column67Value = value; }
        }

        public CellValue Column_68_Value
        {
          get { return _column68Value; }
          set { _column68Value = value; }
        }

        public CellValue Column_69_Value
        {
          get { return _column69Value; }
          set { _column69Value = value; }
        }

        public CellValue Column_70_Value
        {
          get { return _column70Value; }
          set { _column70Value = value; }
        }

        public CellValue Column_71_Value
        {
          get { return _column71Value; }
          set { _column71Value = value; }
        }

        public CellValue Column_72_Value
        {
          get { return _column72Value; }
          set { _column72Value = value; }
        }

        public CellValue Column_73_Value
        {
          get { return _column73Value; }
          set { _column73Value = value; }
        }

        public CellValue Column_74_Value
        {
          get { return _column74Value; }
          set { _column74Value = value; }
        }

        public CellValue Column_75_Value
        {
          get { return _column75Value; }
          set { _column75Value = value; }
        }

        public CellValue Column_76_Value
        {
          get { return _column76Value; }
          set { _column76Value = value; }
        }

        public CellValue Column_77_Value
        {
          get { return _column77Value; }
          set { _column77Value = value; }
        }

        public CellValue Column_78_Value
        {
          get { return _column78Value; }
          set { _column78Value = value; }
        }

        public CellValue Column_79_Value
        {
          get { return _column79Value; }
          set { _column79Value = value; }
        }

        public CellValue Column_80_Value
        {
          get { return _column80Value; }
          set { _column80Value = value; }
        }

        public CellValue Column_81_Value
        {
          get { return _column81Value; }
          set { _column81Value = value; }
        }

        public CellValue Column_82_Value
        {
          get { return _column82Value; }
          set { _column82Value = value; }
        }

        public CellValue Column_83_Value
        {
          get { return _column83Value; }
          set { _column83Value = value; }
        }

        public CellValue Column_84_Value
        {
          get { return _column84Value; }
          set { _column84Value = value; }
        }

        public CellValue Column_85_Value
        {
          get { return _column85Value; }
          set { _column85Value = value; }
        }

        public CellValue Column_86_Value
        {
          get { return _column86Value; }
          set { _column86Value = value; }
        }

        public CellValue Column_87_Value
        {
          get { return _column87Value; }
          set { _column87Value = value; }
        }

        public CellValue Column_88_Value
        {
          get { return _column88Value; }
          set { _column88Value = value; }
        }

        public CellValue Column_89_Value
        {
          get { return _column89Value; }
          set { _column89Value = value; }
        }

        public CellValue Column_90_Value
        {
          get { return _column90Value; }
          set { _column90Value = value; }
        }

        public CellValue Column_91_Value
        {
          get { return _column91Value; }
          set { _column91Value = value; }
        }

        public CellValue Column_92_Value
        {
          get { return _column92Value; }
          set { _column92Value = value; }
        }

        public CellValue Column_93_Value
        {
          get { return _column93Value; }
          set { _column93Value = value; }
        }

        public CellValue Column_94_Value
        {
          get { return _column94Value; }
          set { _column94Value = value; }
        }

        public CellValue Column_95_Value
        {
          get { return _column95Value; }
          set { _column95Value = value; }
        }

        public CellValue Column_96_Value
        {
          get { return _column96Value; }
          set { _column96Value = value; }
        }

        public CellValue Column_97_Value
        {
          get { return _column97Value; }
          set { _column97Value = value; }
        }

        public CellValue Column_98_Value
        {
          get { return _column98Value; }
          set { _column98Value = value; }
        }

        /// <summary>
        /// Last two-digit value property. The next one is Column_100_Value, so a name built with a
        /// fixed two-digit width stops matching at index 100.
        /// </summary>
        public CellValue Column_99_Value
        {
          get { return _column99Value; }
          set { _column99Value = value; }
        }

        /// <summary>
        /// First three-digit value property. Column 100 maps to _column100Value with no other side
        /// effect on the row.
        /// </summary>
        public CellValue Column_100_Value
        {
          get { return _column100Value; }
          set { _column100Value = value; }
        }

        public CellValue Column_101_Value
        {
          get { return _column101Value; }
          set { _column101Value = value; }
        }

        public CellValue Column_102_Value
        {
          get { return _column102Value; }
          set { _column102Value = value; }
        }

        public CellValue Column_103_Value
        {
          get { return _column103Value; }
          set { _column103Value = value; }
        }

        public CellValue Column_104_Value
        {
          get { return _column104Value; }
          set { _column104Value = value; }
        }

        public CellValue Column_105_Value
        {
          get { return _column105Value; }
          set { _column105Value = value; }
        }

        public CellValue Column_106_Value
        {
          get { return _column106Value; }
          set { _column106Value = value; }
        }

        public CellValue Column_107_Value
        {
          get { return _column107Value; }
          set { _column107Value = value; }
        }

        public CellValue Column_108_Value
        {
          get { return _column108Value; }
          set { _column108Value = value; }
        }

        public CellValue Column_109_Value
        {
          get { return _column109Value; }
          set { _column109Value = value; }
        }

        public CellValue Column_110_Value
        {
          get { return _column110Value; }
          set { _column110Value = value; }
        }

        public CellValue Column_111_Value
        {
          get { return _column111Value; }
          set { _column111Value = value; }
        }

        public CellValue Column_112_Value
        {
          get { return _column112Value; }
          set { _column112Value = value; }
        }

        public CellValue Column_113_Value
        {
          get { return _column113Value; }
          set { _column113Value = value; }
        }

        public CellValue Column_114_Value
        {
          get { return _column114Value; }
          set { _column114Value = value; }
        }

        public CellValue Column_115_Value
        {
          get { return _column115Value; }
          set { _column115Value = value; }
        }

        public CellValue Column_116_Value
        {
          get { return _column116Value; }
          set { _column116Value = value; }
        }

        public CellValue Column_117_Value
        {
          get { return _column117Value; }
          set { _column117Value = value; }
        }

        public CellValue Column_118_Value
        {
          get { return _column118Value; }
          set { _column118Value = value; }
        }

        public CellValue Column_119_Value
        {
          get { return _column119Value; }
          set { _column119Value = value; }
        }

        public CellValue Column_120_Value
        {
          get { return _column120Value; }
          set { _column120Value = value; }
        }

        public CellValue Column_121_Value
        {
          get { return _column121Value; }
          set { _column121Value = value; }
        }

        public CellValue Column_122_Value
        {
          get { return _column122Value; }
          set { _column122Value = value; }
        }

        public CellValue Column_123_Value
        {
          get { return _column123Value; }
          set { _column123Value = value; }
        }

        public CellValue Column_124_Value
        {
          get { return _column124Value; }
          set { _column124Value = value; }
        }

        public CellValue Column_125_Value
        {
          get { return _column125Value; }
          set { _column125Value = value; }
        }

        public CellValue Column_126_Value
        {
          get { return _column126Value; }
          set { _column126Value = value; }
        }

        public CellValue Column_127_Value
        {
          get { return _column127Value; }
          set { _column127Value = value; }
        }

        public CellValue Column_128_Value
        {
          get { return _column128Value; }
          set { _column128Value = value; }
        }

        public CellValue Column_129_Value
        {
          get { return _column129Value; }
          set { _column129Value = value; }
        }

        public CellValue Column_130_Value
        {
          get { return _column130Value; }
          set { _column130Value = value; }
        }

        public CellValue Column_131_Value
        {
          get { return _column131Value; }
          set { _column131Value = value; }
        }

        public CellValue Column_132_Value
        {
          get { return _column132Value; }
          set { _column132Value = value; }
        }

        public CellValue Column_133_Value
        {
          get { return _column133Value; }
          set { _column133Value = value; }
        }

        public CellValue Column_134_Value
        {
          get { return _column134Value; }
          set { _column134Value = value; }
        }

        public CellValue Column_135_Value
        {
          get { return _column135Value; }
          set { _column135Value = value; }
        }

        public CellValue Column_136_Value
        {
          get { return _column136Value; }
          set { _column136Value = value; }
        }

        public CellValue Column_137_Value
        {
          get { return _column137Value; }
          set { _column137Value = value; }
        }

        public CellValue Column_138_Value
        {
          get { return _column138Value; }
          set { _column138Value = value; }
        }

        public CellValue Column_139_Value
        {
          get { return _column139Value; }
          set { _column139Value = value; }
        }

        public CellValue Column_140_Value
        {
          get { return _column140Value; }
          set { _column140Value = value; }
        }

        public CellValue Column_141_Value
        {
          get { return _column141Value; }
          set { _column141Value = value; }
        }

        public CellValue Column_142_Value
        {
          get { return _column142Value; }
          set { _column142Value = value; }
        }

        public CellValue Column_143_Value
        {
          get { return _column143Value; }
          set { _column143Value = value; }
        }

        public CellValue Column_144_Value
        {
          get { return _column144Value; }
          set { _column144Value = value; }
        }

        public CellValue Column_145_Value
        {
          get { return _column145Value; }
          set { _column145Value = value; }
        }

        public CellValue Column_146_Value
        {
          get { return _column146Value; }
          set { _column146Value = value; }
        }

        public CellValue Column_147_Value
        {
          get { return _column147Value; }
          set { _column147Value = value; }
        }

        public CellValue Column_148_Value
        {
          get { return _column148Value; }
          set { _column148Value = value; }
        }

        public CellValue Column_149_Value
        {
          get { return _column149Value; }
          set { _column149Value = value; }
        }

        /// <summary>
        /// Worked mapping: TrySetCellValue(150, v) runs case 150, which assigns this property,
        /// which stores v in _column150Value. The call returns true.
        /// </summary>
        public CellValue Column_150_Value
        {
          get { return _column150Value; }
          set { _column150Value = value; }
        }

        public CellValue Column_151_Value
        {
          get { return _column151Value; }
          set { _column151Value = value; }
        }

        public CellValue Column_152_Value
        {
          get { return _column152Value; }
          set { _column152Value = value; }
        }

        public CellValue Column_153_Value
        {
          get { return _column153Value; }
          set { _column153Value = value; }
        }

        public CellValue Column_154_Value
        {
          get { return _column154Value; }
          set { _column154Value = value; }
        }

        public CellValue Column_155_Value
        {
          get { return _column155Value; }
          set { _column155Value = value; }
        }

        public CellValue Column_156_Value
        {
          get { return _column156Value; }
          set { _column156Value = value; }
        }

        public CellValue Column_157_Value
        {
          get { return _column157Value; }
          set { _column157Value = value; }
        }

        public CellValue Column_158_Value
        {
          get { return _column158Value; }
          set { _column158Value = value; }
        }

        public CellValue Column_159_Value
        {
          get { return _column159Value; }
          set { _column159Value = value; }
        }

        public CellValue Column_160_Value
        {
          get { return _column160Value; }
          set { _column160Value = value; }
        }

        public CellValue Column_161_Value
        {
          get { return _column161Value; }
          set { _column161Value = value; }
        }

        public CellValue Column_162_Value
        {
          get { return _column162Value; }
          set { _column162Value = value; }
        }

        public CellValue Column_163_Value
        {
          get { return _column163Value; }
          set { _column163Value = value; }
        }

        public CellValue Column_164_Value
        {
          get { return _column164Value; }
          set { _column164Value = value; }
        }

        public CellValue Column_165_Value
        {
          get { return _column165Value; }
          set { _column165Value = value; }
        }

        public CellValue Column_166_Value
        {
          get { return _column166Value; }
          set { _column166Value = value; }
        }

        public CellValue Column_167_Value
        {
          get { return _column167Value; }
          set { _column167Value = value; }
        }

        public CellValue Column_168_Value
        {
          get { return _column168Value; }
          set { _column168Value = value; }
        }

        public CellValue Column_169_Value
        {
          get { return _column169Value; }
          set { _column169Value = value; }
        }

        public CellValue Column_170_Value
        {
          get { return _column170Value; }
          set { _column170Value = value; }
        }

        public CellValue Column_171_Value
        {
          get { return _column171Value; }
          set { _column171Value = value; }
        }

        public CellValue Column_172_Value
        {
          get { return _column172Value; }
          set { _column172Value = value; }
        }

        public CellValue Column_173_Value
        {
          get { return _column173Value; }
          set { _column173Value = value; }
        }

        public CellValue Column_174_Value
        {
          get { return _column174Value; }
          set { _column174Value = value; }
        }

        public CellValue Column_175_Value
        {
          get { return _column175Value; }
          set { _column175Value = value; }
        }

        public CellValue Column_176_Value
        {
          get { return _column176Value; }
          set { _column176Value = value; }
        }

        public CellValue Column_177_Value
        {
          get { return _column177Value; }
          set { _column177Value = value; }
        }

        public CellValue Column_178_Value
        {
          get { return _column178Value; }
          set { _column178Value = value; }
        }

        public CellValue Column_179_Value
        {
          get { return _column179Value; }
          set { _column179Value = value; }
        }

        public CellValue Column_180_Value
        {
          get { return _column180Value; }
          set { _column180Value = value; }
        }

        public CellValue Column_181_Value
        {
          get { return _column181Value; }
          set { _column181Value = value; }
        }

        public CellValue Column_182_Value
        {
          get { return _column182Value; }
          set { _column182Value = value; }
        }

        public CellValue Column_183_Value
        {
          get { return _column183Value; }
          set { _column183Value = value; }
        }

        public CellValue Column_184_Value
        {
          get { return _column184Value; }
          set { _column184Value = value; }
        }

        public CellValue Column_185_Value
        {
          get { return _column185Value; }
          set { _column185Value = value; }
        }

        public CellValue Column_186_Value
        {
          get { return _column186Value; }
          set { _column186Value = value; }
        }

        public CellValue Column_187_Value
        {
          get { return _column187Value; }
          set { _column187Value = value; }
        }

        public CellValue Column_188_Value
        {
          get { return _column188Value; }
          set { _column188Value = value; }
        }

        public CellValue Column_189_Value
        {
          get { return _column189Value; }
          set { _column189Value = value; }
        }

        public CellValue Column_190_Value
        {
          get { return _column190Value; }
          set { _column190Value = value; }
        }

        public CellValue Column_191_Value
        {
          get { return _column191Value; }
          set { _column191Value = value; }
        }

        public CellValue Column_192_Value
        {
          get { return _column192Value; }
          set { _column192Value = value; }
        }

        public CellValue Column_193_Value
        {
          get { return _column193Value; }
          set { _column193Value = value; }
        }

        public CellValue Column_194_Value
        {
          get { return _column194Value; }
          set { _column194Value = value; }
        }

        public CellValue Column_195_Value
        {
          get { return _column195Value; }
          set { _column195Value = value; }
        }

        public CellValue Column_196_Value
        {
          get { return _column196Value; }
          set { _column196Value = value; }
        }

        public CellValue Column_197_Value
        {
          get { return _column197Value; }
          set { _column197Value = value; }
        }

        public CellValue Column_198_Value
        {
          get { return _column198Value; }
          set { _column198Value = value; }
        }

        public CellValue Column_199_Value
        {
          get { return _column199Value; }
          set { _column199Value = value; }
        }

        /// <summary>
        /// Highest value property. The value switches end with case 200, and their default branches
        /// handle every larger or negative index.
        /// </summary>
        public CellValue Column_200_Value
        {
          get { return _column200Value; }
          set { _column200Value = value; }
        }

        #endregion Content
        #region Background


        /// <summary>
        /// Background for column 0. The getter and setter move only a Brush reference, so whatever
        /// the caller did to the brush before passing it in, such as freezing it or not, carries
        /// over unchanged.
        /// </summary>
        public Brush Column_00_Background
        {
            get { return _column00Background; }
            set { _column00Background = value; }
        }
        /// <summary>
        /// Column 1 background. Setting null stores null, and TryGetCellBackground(1, ...) then
        /// returns true with a null brush. A missing background for an in-range column is reported
        /// as success with null, not as failure.
        /// </summary>
        public Brush Column_01_Background
        {
            get { return _column01Background; }
            set { _column01Background = value; }
        }
        public Brush Column_02_Background
        {
            get { return _column02Background; }
            set { _column02Background = value; }
        }
        public Brush Column_03_Background
        {
            get { return _column03Background; }
            set { _column03Background = value; }
        }
        public Brush Column_04_Background
        {
            get { return _column04Background; }
            set { _column04Background = value; }
        }
        public Brush Column_05_Background
        {
            get { return _column05Background; }
            set { _column05Background = value; }
        }
        public Brush Column_06_Background
        {
            get { return _column06Background; }
            set { _column06Background = value; }
        }
        public Brush Column_07_Background
        {
            get { return _column07Background; }
            set { _column07Background = value; }
        }
        public Brush Column_08_Background
        {
            get { return _column08Background; }
            set { _column08Background = value; }
        }
        public Brush Column_09_Background
        {
            get { return _column09Background; }
            set { _column09Background = value; }
        }
        /// <summary>
        /// Column 10 background, reached by index through case 10 of both background switches.
        /// Those cases read and write this property, not the field.
        /// </summary>
        public Brush Column_10_Background
        {
            get { return _column10Background; }
            set { _column10Background = value; }
        }
        public Brush Column_11_Background
        {
            get { return _column11Background; }
            set { _column11Background = value; }
        }
        public Brush Column_12_Background
        {
            get { return _column12Background; }
            set { _column12Background = value; }
        }
        public Brush Column_13_Background
        {
            get { return _column13Background; }
            set { _column13Background = value; }
        }
        public Brush Column_14_Background
        {
            get { return _column14Background; }
            set { _column14Background = value; }
        }
        public Brush Column_15_Background
        {
            get { return _column15Background; }
            set { _column15Background = value; }
        }
        public Brush Column_16_Background
        {
            get { return _column16Background; }
            set { _column16Background = value; }
        }
        public Brush Column_17_Background
        {
            get { return _column17Background; }
            set { _column17Background = value; }
        }
        public Brush Column_18_Background
        {
            get { return _column18Background; }
            set { _column18Background = value; }
        }
        public Brush Column_19_Background
        {
            get { return _column19Background; }
            set { _column19Background = value; }
        }
        public Brush Column_20_Background
        {
            get { return _column20Background; }
            set { _column20Background = value; }
        }
        public Brush Column_21_Background
        {
            get { return _column21Background; }
            set { _column21Background = value; }
        }
        public Brush Column_22_Background
        {
            get { return _column22Background; }
            set { _column22Background = value; }
        }
        public Brush Column_23_Background
        {
            get { return _column23Background; }
            set { _column23Background = value; }
        }
        public Brush Column_24_Background
        {
            get { return _column24Background; }
            set { _column24Background = value; }
        }
        public Brush Column_25_Background
        {
            get { return _column25Background; }
            set { _column25Background = value; }
        }
        public Brush Column_26_Background
        {
            get { return _column26Background; }
            set { _column26Background = value; }
        }
        public Brush Column_27_Background
        {
            get { return _column27Background; }
            set { _column27Background = value; }
        }
        public Brush Column_28_Background
        {
            get { return _column28Background; }
            set { _column28Background = value; }
        }
        public Brush Column_29_Background
        {
            get { return _column29Background; }
            set { _column29Background = value; }
        }
        public Brush Column_30_Background
        {
            get { return _column30Background; }
            set { _column30Background = value; }
        }
        public Brush Column_31_Background
        {
            get { return _column31Background; }
            set { _column31Background = value; }
        }
        public Brush Column_32_Background
        {
            get { return _column32Background; }
            set { _column32Background = value; }
        }
        public Brush Column_33_Background
        {
            get { return _column33Background; }
            set { _column33Background = value; }
        }
        public Brush Column_34_Background
        {
            get { return _column34Background; }
            set { _column34Background = value; }
        }
        public Brush Column_35_Background
        {
            get { return _column35Background; }
            set { _column35Background = value; }
        }
        public Brush Column_36_Background
        {
            get { return _column36Background; }
            set { _column36Background = value; }
        }
        public Brush Column_37_Background
        {
            get { return _column37Background; }
            set { _column37Background = value; }
        }
        public Brush Column_38_Background
        {
            get { return _column38Background; }
            set { _column38Background = value; }
        }
        public Brush Column_39_Background
        {
            get { return _column39Background; }
            set { _column39Background = value; }
        }
        public Brush Column_40_Background
        {
            get { return _column40Background; }
            set { _column40Background = value; }
        }
        public Brush Column_41_Background
        {
            get { return _column41Background; }
            set { _column41Background = value; }
        }
        public Brush Column_42_Background
        {
            get { return _column42Background; }
            set { _column42Background = value; }
        }
        public Brush Column_43_Background
        {
            get { return _column43Background; }
            set { _column43Background = value; }
        }
        public Brush Column_44_Background
        {
            get { return _column44Background; }
            set { _column44Background = value; }
        }
        public Brush Column_45_Background
        {
            get { return _column45Background; }
            set { _column45Background = value; }
        }
        public Brush Column_46_Background
        {
            get { return _column46Background; }
            set { _column46Background = value; }
        }
        public Brush Column_47_Background
        {
            get { return _column47Background; }
            set { _column47Background = value; }
        }
        public Brush Column_48_Background
        {
            get { return _column48Background; }
            set { _column48Background = value; }
        }
        public Brush Column_49_Background
        {
            get { return _column49Background; }
            set { _column49Background = value; }
        }
        public Brush Column_50_Background
        {
            get { return _column50Background; }
            set { _column50Background = value; }
        }
        public Brush Column_51_Background
        {
            get { return _column51Background; }
            set { _column51Background = value; }
        }
        public Brush Column_52_Background
        {
            get { return _column52Background; }
            set { _column52Background = value; }
        }
        public Brush Column_53_Background
        {
            get { return _column53Background; }
            set { _column53Background = value; }
        }
        public Brush Column_54_Background
        {
            get { return _column54Background; }
            set { _column54Background = value; }
        }
        public Brush Column_55_Background
        {
            get { return _column55Background; }
            set { _column55Background = value; }
        }
        public Brush Column_56_Background
        {
            get { return _column56Background; }
            set { _column56Background = value; }
        }
        public Brush Column_57_Background
        {
            get { return _column57Background; }
            set { _column57Background = value; }
        }
        public Brush Column_58_Background
        {
            get { return _column58Background; }
            set { _column58Background = value; }
        }
        public Brush Column_59_Background
        {
            get { return _column59Background; }
            set { _column59Background = value; }
        }
        public Brush Column_60_Background
        {
            get { return _column60Background; }
            set { _column60Background = value; }
        }
        public Brush Column_61_Background
        {
            get { return _column61Background; }
            set { _column61Background = value; }
        }
        public Brush Column_62_Background
        {
            get { return _column62Background; }
            set { _column62Background = value; }
        }
        public Brush Column_63_Background
        {
            get { return _column63Background; }
            set { _column63Background = value; }
        }
        public Brush Column_64_Background
        {
            get { return _column64Background; }
            set { _column64Background = value; }
        }
        public Brush Column_65_Background
        {
            get { return _column65Background; }
            set { _column65Background = value; }
        }
        public Brush Column_66_Background
        {
            get { return _column66Background; }
            set { _column66Background = value; }
        }
        public Brush Column_67_Background
        {
            get { return _column67Background; }
            set { _column67Background = value; }
        }
        public Brush Column_68_Background
        {
            get { return _column68Background; }
            set { _column68Background = value; }
        }
        public Brush Column_69_Background
        {
            get { return _column69Background; }
            set { _column69Background = value; }
        }
        public Brush Column_70_Background
        {
            get { return _column70Background; }
            set { _column70Background = value; }
        }
        public Brush Column_71_Background
        {
            get { return _column71Background; }
            set { _column71Background = value; }
        }
        public Brush Column_72_Background
        {
            get { return _column72Background; }
            set { _column72Background = value; }
        }
        public Brush Column_73_Background
        {
            get { return _column73Background; }
            set { _column73Background = value; }
        }
        public Brush Column_74_Background
        {
            get { return _column74Background; }
            set { _column74Background = value; }
        }
        public Brush Column_75_Background
        {
            get { return _column75Background; }
            set { _column75Background = value; }
        }
        public Brush Column_76_Background
        {
            get { return _column76Background; }
            set { _column76Background = value; }
        }
        public Brush Column_77_Background
        {
            get { return _column77Background; }
            set { _column77Background = value; }
        }
        public Brush Column_78_Background
        {
            get { return _column78Background; }
            set { _column78Background = value; }
        }
        public Brush Column_79_Background
        {
            get { return _column79Background; }
            set { _column79Background = value; }
        }
        public Brush Column_80_Background
        {
            get { return _column80Background; }
            set { _column80Background = value; }
        }
        public Brush Column_81_Background
        {
            get { return _column81Background; }
            set { _column81Background = value; }
        }
        public Brush Column_82_Background
        {
            get { return _column82Background; }
            set { _column82Background = value; }
        }
        public Brush Column_83_Background
        {
            get { return _column83Background; }
            set { _column83Background = value; }
        }
        public Brush Column_84_Background
        {
            get { return _column84Background; }
            set { _column84Background = value; }
        }
        public Brush Column_85_Background
        {
            get { return _column85Background; }
            set { _column85Background = value; }
        }
        public Brush Column_86_Background
        {
            get { return _column86Background; }
            set { _column86Background = value; }
        }
        public Brush Column_87_Background
        {
            get { return _column87Background; }
            set { _column87Background = value; }
        }
        public Brush Column_88_Background
        {
            get { return _column88Background; }
            set { _column88Background = value; }
        }
        public Brush Column_89_Background
        {
            get { return _column89Background; }
            set { _column89Background = value; }
        }
        public Brush Column_90_Background
        {
            get { return _column90Background; }
            set { _column90Background = value; }
        }
        public Brush Column_91_Background
        {
            get { return _column91Background; }
            set { _column91Background = value; }
        }
        public Brush Column_92_Background
        {
            get { return _column92Background; }
            set { _column92Background = value; }
        }
        public Brush Column_93_Background
        {
            get { return _column93Background; }
            set { _column93Background = value; }
        }
        public Brush Column_94_Background
        {
            get { return _column94Background; }
            set { _column94Background = value; }
        }
        public Brush Column_95_Background
        {
            get { return _column95Background; }
            set { _column95Background = value; }
        }
        public Brush Column_96_Background
        {
            get { return _column96Background; }
            set { _column96Background = value; }
        }
        public Brush Column_97_Background
        {
            get { return _column97Background; }
            set { _column97Background = value; }
        }
        public Brush Column_98_Background
        {
            get { return _column98Background; }
            set { _column98Background = value; }
        }
        /// <summary>
        /// Last two-digit background property. Beyond it the names widen to three digits, matching
        /// the value group's Column_NNN_ pattern.
        /// </summary>
        public Brush Column_99_Background
        {
            get { return _column99Background; }
            set { _column99Background = value; }
        }
        /// <summary>
        /// First three-digit background property, backed by _column100Background.
        /// </summary>
        public Brush Column_100_Background
        {
            get { return _column100Background; }
            set { _column100Background = value; }
        }
        public Brush Column_101_Background
        {
            get { return _column101Background; }
            set { _column101Background = value; }
        }
        public Brush Column_102_Background
        {
            get { return _column102Background; }
            set { _column102Background = value; }
        }
        public Brush Column_103_Background
        {
            get { return _column103Background; }
            set { _column103Background = value; }
        }
        public Brush Column_104_Background
        {
            get { return _column104Background; }
            set { _column104Background = value; }
        }
        public Brush Column_105_Background
        {
            get { return _column105Background; }
            set { _column105Background = value; }
        }
        public Brush Column_106_Background
        {
            get { return _column106Background; }
            set { _column106Background = value; }
        }
        public Brush Column_107_Background
        {
            get { return _column107Background; }
            set { _column107Background = value; }
        }
        public Brush Column_108_Background
        {
            get { return _column108Background; }
            set { _column108Background = value; }
        }
        public Brush Column_109_Background
        {
            get { return _column109Background; }
            set { _column109Background = value; }
        }
        public Brush Column_110_Background
        {
            get { return _column110Background; }
            set { _column110Background = value; }
        }
        public Brush Column_111_Background
        {
            get { return _column111Background; }
            set { _column111Background = value; }
        }
        public Brush Column_112_Background
        {
            get { return _column112Background; }
            set { _column112Background = value; }
        }
        public Brush Column_113_Background
        {
            get { return _column113Background; }
            set { _column113Background = value; }
        }
        public Brush Column_114_Background
        {
            get { return _column114Background; }
            set { _column114Background = value; }
        }
        public Brush Column_115_Background
        {
            get { return _column115Background; }
            set { _column115Background = value; }
        }
        public Brush Column_116_Background
        {
            get { return _column116Background; }
            set { _column116Background = value; }
        }
        public Brush Column_117_Background
        {
            get { return _column117Background; }
            set { _column117Background = value; }
        }
        public Brush Column_118_Background
        {
            get { return _column118Background; }
            set { _column118Background = value; }
        }
        public Brush Column_119_Background
        {
            get { return _column119Background; }
            set { _column119Background = value; }
        }
        public Brush Column_120_Background
        {
            get { return _column120Background; }
            set { _column120Background = value; }
        }
        public Brush Column_121_Background
        {
            get { return _column121Background; }
            set { _column121Background = value; }
        }
        public Brush Column_122_Background
        {
            get { return _column122Background; }
            set { _column122Background = value; }
        }
        public Brush Column_123_Background
        {
            get { return _column123Background; }
            set { _column123Background = value; }
        }
        public Brush Column_124_Background
        {
            get { return _column124Background; }
            set { _column124Background = value; }
        }
        public Brush Column_125_Background
        {
            get { return _column125Background; }
            set { _column125Background = value; }
        }
        public Brush Column_126_Background
        {
            get { return _column126Background; }
            set { _column126Background = value; }
        }
        public Brush Column_127_Background
        {
            get { return _column127Background; }
            set { _column127Background = value; }
        }
        public Brush Column_128_Background
        {
            get { return _column128Background; }
            set { _column128Background = value; }
        }
        public Brush Column_129_Background
        {
            get { return _column129Background; }
            set { _column129Background = value; }
        }
        public Brush Column_130_Background
        {
            get { return _column130Background; }
            set { _column130Background = value; }
        }
        public Brush Column_131_Background
        {
            get { return _column131Background; }
            set { _column131Background = value; }
        }
        public Brush Column_132_Background
        {
            get { return _column132Background; }
            set { _column132Background = value; }
        }
        public Brush Column_133_Background
        {
            get { return _column133Background; }
            set { _column133Background = value; }
        }
        public Brush Column_134_Background
        {
            get { return _column134Background; }
            set { _column134Background = value; }
        }
        public Brush Column_135_Background
        {
            get { return _column135Background; }
            set { _column135Background = value; }
        }
        public Brush Column_136_Background
        {
            get { return _column136Background; }
            set { _column136Background = value; }
        }
        public Brush Column_137_Background
        {
            get { return _column137Background; }
            set { _column137Background = value; }
        }
        public Brush Column_138_Background
        {
            get { return _column138Background; }
            set { _column138Background = value; }
        }
        public Brush Column_139_Background
        {
            get { return _column139Background; }
            set { _column139Background = value; }
        }
        public Brush Column_140_Background
        {
            get { return _column140Background; }
            set { _column140Background = value; }
        }
        public Brush Column_141_Background
        {
            get { return _column141Background; }
            set { _column141Background = value; }
        }
        public Brush Column_142_Background
        {
            get { return _column142Background; }
            set { _column142Background = value; }
        }
        public Brush Column_143_Background
        {
            get { return _column143Background; }
            set { _column143Background = value; }
        }
        public Brush Column_144_Background
        {
            get { return _column144Background; }
            set { _column144Background = value; }
        }
        public Brush Column_145_Background
        {
            get { return _column145Background; }
            set { _column145Background = value; }
        }
        public Brush Column_146_Background
        {
            get { return _column146Background; }
            set { _column146Background = value; }
        }
        public Brush Column_147_Background
        {
            get { return _column147Background; }
            set { _column147Background = value; }
        }
        public Brush Column_148_Background
        {
            get { return _column148Background; }
            set { _column148Background = value; }
        }
        public Brush Column_149_Background
        {
            get { return _column149Background; }
            set { _column149Background = value; }
        }
        /// <summary>
        /// Worked mapping: index 150 reaches this property through case 150 of TryGetCellBackground
        /// and TrySetCellBackground.
        /// </summary>
        public Brush Column_150_Background
        {
            get { return _column150Background; }
            set { _column150Background = value; }
        }
        public Brush Column_151_Background
        {
            get { return _column151Background; }
            set { _column151Background = value; }
        }
        public Brush Column_152_Background
        {
            get { return _column152Background; }
            set { _column152Background = value; }
        }
        public Brush Column_153_Background
        {
            get { return _column153Background; }
            set { _column153Background = value; }
        }
        public Brush Column_154_Background
        {
            get { return _column154Background; }
            set { _column154Background = value; }
        }
        public Brush Column_155_Background
        {
            get { return _column155Background; }
            set { _column155Background = value; }
        }
        public Brush Column_156_Background
        {
            get { return _column156Background; }
            set { _column156Background = value; }
        }
        public Brush Column_157_Background
        {
            get { return _column157Background; }
            set { _column157Background = value; }
        }
        public Brush Column_158_Background
        {
            get { return _column158Background; }
            set { _column158Background = value; }
        }
        public Brush Column_159_Background
        {
            get { return _column159Background; }
            set { _column159Background = value; }
        }
        public Brush Column_160_Background
        {
            get { return _column160Background; }
            set { _column160Background = value; }
        }
        public Brush Column_161_Background
        {
            get { return _column161Background; }
            set { _column161Background = value; }
        }
        public Brush Column_162_Background
        {
            get { return _column162Background; }
            set { _column162Background = value; }
        }
        public Brush Column_163_Background
        {
            get { return _column163Background; }
            set { _column163Background = value; }
        }
        public Brush Column_164_Background
        {
            get { return _column164Background; }
            set { _column164Background = value; }
        }
        public Brush Column_165_Background
        {
            get { return _column165Background; }
            set { _column165Background = value; }
        }
        public Brush Column_166_Background
        {
            get { return _column166Background; }
            set { _column166Background = value; }
        }
        public Brush Column_167_Background
        {
            get { return _column167Background; }
            set { _column167Background = value; }
        }
        public Brush Column_168_Background
        {
            get { return _column168Background; }
            set { _column168Background = value; }
        }
        public Brush Column_169_Background
        {
            get { return _column169Background; }
            set { _column169Background = value; }
        }
        public Brush Column_170_Background
        {
            get { return _column170Background; }
            set { _column170Background = value; }
        }
        public Brush Column_171_Background
        {
            get { return _column171Background; }
            set { _column171Background = value; }
        }
        public Brush Column_172_Background
        {
            get { return _column172Background; }
            set { _column172Background = value; }
        }
        public Brush Column_173_Background
        {
            get { return _column173Background; }
            set { _column173Background = value; }
        }
        public Brush Column_174_Background
        {
            get { return _column174Background; }
            set { _column174Background = value; }
        }
        public Brush Column_175_Background
        {
            get { return _column175Background; }
            set { _column175Background = value; }
        }
        public Brush Column_176_Background
        {
            get { return _column176Background; }
            set { _column176Background = value; }
        }
        public Brush Column_177_Background
        {
            get { return _column177Background; }
            set { _column177Background = value; }
        }
        public Brush Column_178_Background
        {
            get { return _column178Background; }
            set { _column178Background = value; }
        }
        public Brush Column_179_Background
        {
            get { return _column179Background; }
            set { _column179Background = value; }
        }
        public Brush Column_180_Background
        {
            get { return _column180Background; }
            set { _column180Background = value; }
        }
        public Brush Column_181_Background
        {
            get { return _column181Background; }
            set { _column181Background = value; }
        }
        public Brush Column_182_Background
        {
            get { return _column182Background; }
            set { _column182Background = value; }
        }
        public Brush Column_183_Background
        {
            get { return _column183Background; }
            set { _column183Background = value; }
        }
        public Brush Column_184_Background
        {
            get { return _column184Background; }
            set { _column184Background = value; }
        }
        public Brush Column_185_Background
        {
            get { return _column185Background; }
            set { _column185Background = value; }
        }
        public Brush Column_186_Background
        {
            get { return _column186Background; }
            set { _column186Background = value; }
        }
        public Brush Column_187_Background
        {
            get { return _column187Background; }
            set { _column187Background = value; }
        }
        public Brush Column_188_Background
        {
            get { return _column188Background; }
            set { _column188Background = value; }
        }
        public Brush Column_189_Background
        {
            get { return _column189Background; }
            set { _column189Background = value; }
        }
        public Brush Column_190_Background
        {
            get { return _column190Background; }
            set { _column190Background = value; }
        }
        public Brush Column_191_Background
        {
            get { return _column191Background; }
            set { _column191Background = value; }
        }
        public Brush Column_192_Background
        {
            get { return _column192Background; }
            set { _column192Background = value; }
        }
        public Brush Column_193_Background
        {
            get { return _column193Background; }
            set { _column193Background = value; }
        }
        public Brush Column_194_Background
        {
            get { return _column194Background; }
            set { _column194Background = value; }
        }
        public Brush Column_195_Background
        {
            get { return _column195Background; }
            set { _column195Background = value; }
        }
        public Brush Column_196_Background
        {
            get { return _column196Background; }
            set { _column196Background = value; }
        }
        public Brush Column_197_Background
        {
            get { return _column197Background; }
            set { _column197Background = value; }
        }
        public Brush Column_198_Background
        {
            get { return _column198Background; }
            set { _column198Background = value; }
        }
        public Brush Column_199_Background
        {
            get { return _column199Background; }
            set { _column199Background = value; }
        }
        /// <summary>
        /// Highest background property. Together with column 0 it bounds the 201 brushes a row can
        /// hold.
        /// </summary>
        public Brush Column_200_Background
        {
            get { return _column200Background; }
            set { _column200Background = value; }
        }
        #endregion Background

        /// <summary>
        /// Turns a column index into that column's CellValue. For 0 to 200 it reads the matching
        /// Column_NN_Value property and returns true, whether or not the cell was ever set. Any
        /// other index sets the out value to null and returns false. Example: column 57 yields
        /// Column_57_Value and true. Column 201 or -1 yields null and false.
        /// </summary>
        protected override bool TryGetCellValue(int column, out CellValue value)
        {
            // One constant case per column. Adding a column means adding a field, a property and a
            // case here and in TrySetCellValue. Without the case, the new property works by name
            // but its index falls into the default branch.
            switch (column)
            {
                // Each case assigns the out parameter and returns at once. C# does not allow
                // falling through to the next case, so each index touches exactly one property.
                case 0: value = Column_00_Value; return true;
                case 1: value = Column_01_Value; return true;
                case 2: value = Column_02_Value; return true;
                case 3: value = Column_03_Value; return true;
                case 4: value = Column_04_Value; return true;
                case 5: value = Column_05_Value; return true;
                case 6: value = Column_06_Value; return true;
                case 7: value = Column_07_Value; return true;
                case 8: value = Column_08_Value; return true;
                case 9: value = Column_09_Value; return true;
                case 10: value = Column_10_Value; return true;
                case 11: value = Column_11_Value; return true;
                case 12: value = Column_12_Value; return true;
                case 13: value = Column_13_Value; return true;
                case 14: value = Column_14_Value; return true;
                case 15: value = Column_15_Value; return true;
                case 16: value = Column_16_Value; return true;
                case 17: value = Column_17_Value; return true;
                case 18: value = Column_18_Value; return true;
                case 19: value = Column_19_Value; return true;
                case 20: value = Column_20_Value; return true;
                case 21: value = Column_21_Value; return true;
                case 22: value = Column_22_Value; return true;
                case 23: value = Column_23_Value; return true;
                case 24: value = Column_24_Value; return true;
                case 25: value = Column_25_Value; return true;
                case 26: value = Column_26_Value; return true;
                case 27: value = Column_27_Value; return true;
                case 28: value = Column_28_Value; return true;
                case 29: value = Column_29_Value; return true;
                case 30: value = Column_30_Value; return true;
                case 31: value = Column_31_Value; return true;
                case 32: value = Column_32_Value; return true;
                case 33: value = Column_33_Value; return true;
                case 34: value = Column_34_Value; return true;
                case 35: value = Column_35_Value; return true;
                case 36: value = Column_36_Value; return true;
                case 37: value = Column_37_Value; return true;
                case 38: value = Column_38_Value; return true;
                case 39: value = Column_39_Value; return true;
                case 40: value = Column_40_Value; return true;
                case 41: value = Column_41_Value; return true;
                case 42: value = Column_42_Value; return true;
                case 43: value = Column_43_Value; return true;
                case 44: value = Column_44_Value; return true;
                case 45: value = Column_45_Value; return true;
                case 46: value = Column_46_Value; return true;
                case 47: value = Column_47_Value; return true;
                case 48: value = Column_48_Value; return true;
                case 49: value = Column_49_Value; return true;
                case 50: value = Column_50_Value; return true;
                case 51: value = Column_51_Value; return true;
                case 52: value = Column_52_Value; return true;
                case 53: value = Column_53_Value; return true;
                case 54: value = Column_54_Value; return true;
                case 55: value = Column_55_Value; return true;
                case 56: value = Column_56_Value; return true;
                // Example of a mid-range lookup: index 57 reads Column_57_Value, which returns
                // _column57Value.
                case 57: value = Column_57_Value; return true;
                case 58: value = Column_58_Value; return true;
                case 59: value = Column_59_Value; return true;
                case 60: value = Column_60_Value; return true;
                case 61: value = Column_61_Value; return true;
                case 62: value = Column_62_Value; return true;
                case 63: value = Column_63_Value; return true;
                case 64: value = Column_64_Value; return true;
                case 65: value = Column_65_Value; return true;
                case 66: value = Column_66_Value; return true;
                case 67: value = Column_67_Value; return true;
                case 68: value = Column_68_Value; return true;
                case 69: value = Column_69_Value; return true;
                case 70: value = Column_70_Value; return true;
                case 71: value = Column_71_Value; return true;
                case 72: value = Column_72_Value; return true;
                case 73: value = Column_73_Value; return true;
                case 74: value = Column_74_Value; return true;
                case 75: value = Column_75_Value; return true;
                case 76: value = Column_76_Value; return true;
                case 77: value = Column_77_Value; return true;
                case 78: value = Column_78_Value; return true;
                case 79: value = Column_79_Value; return true;
                case 80: value = Column_80_Value; return true;
                case 81: value = Column_81_Value; return true;
                case 82: value = Column_82_Value; return true;
                case 83: value = Column_83_Value; return true;
                case 84: value = Column_84_Value; return true;
                case 85: value = Column_85_Value; return true;
                case 86: value = Column_86_Value; return true;
                case 87: value = Column_87_Value; return true;
                case 88: value = Column_88_Value; return true;
                case 89: value = Column_89_Value; return true;
                case 90: value = Column_90_Value; return true;
                case 91: value = Column_91_Value; return true;
                case 92: value = Column_92_Value; return true;
                case 93: value = Column_93_Value; return true;
                case 94: value = Column_94_Value; return true;
                case 95: value = Column_95_Value; return true;
                case 96: value = Column_96_Value; return true;
                case 97: value = Column_97_Value; return true;
                case 98: value = Column_98_Value; return true;
                // Last case using the two-digit property name.
                case 99: value = Column_99_Value; return true;
                // Index 100 switches to the three-digit name Column_100_Value. The case labels
                // themselves are plain integers throughout.
                case 100: value = Column_100_Value; return true;
                case 101: value = Column_101_Value; return true;
                case 102: value = Column_102_Value; return true;
                case 103: value = Column_103_Value; return true;
                case 104: value = Column_104_Value; return true;
                case 105: value = Column_105_Value; return true;
                case 106: value = Column_106_Value; return true;
                case 107: value = Column_107_Value; return true;
                case 108: value = Column_108_Value; return true;
                case 109: value = Column_109_Value; return true;
                case 110: value = Column_110_Value; return true;
                case 111: value = Column_111_Value; return true;
                case 112: value = Column_112_Value; return true;
                case 113: value = Column_113_Value; return true;
                case 114: value = Column_114_Value; return true;
                case 115: value = Column_115_Value; return true;
                case 116: value = Column_116_Value; return true;
                case 117: value = Column_117_Value; return true;
                case 118: value = Column_118_Value; return true;
                case 119: value = Column_119_Value; return true;
                case 120: value = Column_120_Value; return true;
                case 121: value = Column_121_Value; return true;
                case 122: value = Column_122_Value; return true;
                case 123: value = Column_123_Value; return true;
                case 124: value = Column_124_Value; return true;
                case 125: value = Column_125_Value; return true;
                case 126: value = Column_126_Value; return true;
                case 127: value = Column_127_Value; return true;
                case 128: value = Column_128_Value; return true;
                case 129: value = Column_129_Value; return true;
                case 130: value = Column_130_Value; return true;
                case 131: value = Column_131_Value; return true;
                case 132: value = Column_132_Value; return true;
                case 133: value = Column_133_Value; return true;
                case 134: value = Column_134_Value; return true;
                case 135: value = Column_135_Value; return true;
                case 136: value = Column_136_Value; return true;
                case 137: value = Column_137_Value; return true;
                case 138: value = Column_138_Value; return true;
                case 139: value = Column_139_Value; return true;
                case 140: value = Column_140_Value; return true;
                case 141: value = Column_141_Value; return true;
                case 142: value = Column_142_Value; return true;
                case 143: value = Column_143_Value; return true;
                case 144: value = Column_144_Value; return true;
                case 145: value = Column_145_Value; return true;
                case 146: value = Column_146_Value; return true;
                case 147: value = Column_147_Value; return true;
                case 148: value = Column_148_Value; return true;
                case 149: value = Column_149_Value; return true;
                case 150: value = Column_150_Value; return true;
                case 151: value = Column_151_Value; return true;
                case 152: value = Column_152_Value; return true;
                case 153: value = Column_153_Value; return true;
                case 154: value = Column_154_Value; return true;
                case 155: value = Column_155_Value; return true;
                case 156: value = Column_156_Value; return true;
                case 157: value = Column_157_Value; return true;
                case 158: value = Column_158_Value; return true;
                case 159: value = Column_159_Value; return true;
                case 160: value = Column_160_Value; return true;
                case 161: value = Column_161_Value; return true;
                case 162: value = Column_162_Value; return true;
                case 163: value = Column_163_Value; return true;
                case 164: value = Column_164_Value; return true;
                case 165: value = Column_165_Value; return true;
                case 166: value = Column_166_Value; return true;
                case 167: value = Column_167_Value; return true;
                case 168: value = Column_168_Value; return true;
                case 169: value = Column_169_Value; return true;
                case 170: value = Column_170_Value; return true;
                case 171: value = Column_171_Value; return true;
                case 172: value = Column_172_Value; return true;
                case 173: value = Column_173_Value; return true;
                case 174: value = Column_174_Value; return true;
                case 175: value = Column_175_Value; return true;
                case 176: value = Column_176_Value; return true;
                case 177: value = Column_177_Value; return true;
                case 178: value = Column_178_Value; return true;
                case 179: value = Column_179_Value; return true;
                case 180: value = Column_180_Value; return true;
                case 181: value = Column_181_Value; return true;
                case 182: value = Column_182_Value; return true;
                case 183: value = Column_183_Value; return true;
                case 184: value = Column_184_Value; return true;
                case 185: value = Column_185_Value; return true;
                case 186: value = Column_186_Value; return true;
                case 187: value = Column_187_Value; return true;
                case 188: value = Column_188_Value; return true;
                case 189: value = Column_189_Value; return true;
                case 190: value = Column_190_Value; return true;
                case 191: value = Column_191_Value; return true;
                case 192: value = Column_192_Value; return true;
                case 193: value = Column_193_Value; return true;
                case 194: value = Column_194_Value; return true;
                case 195: value = Column_195_Value; return true;
                case 196: value = Column_196_Value; return true;
                case 197: value = Column_197_Value; return true;
                case 198: value = Column_198_Value; return true;
                case 199: value = Column_199_Value; return true;
                // Upper bound of the valid range. A caller looping with column < 201, or column <=
                // 200, visits every case exactly once.
                case 200: value = Column_200_Value; return true;
                // An out parameter must be assigned on every path, so the miss branch sets null
                // before returning false. Callers should check the return value rather than the
                // null, since an in-range column holding null yields the same out value with true.
                default: value = null; return false;
            }
        }

        /// <summary>
        /// Stores a CellValue into the column's property for 0 to 200 and returns true. The value
        /// is written as given, including null, with no comparison to what was there. Any other
        /// index returns false and writes nothing, so a caller that ignores the result loses the
        /// value without any other sign.
        /// </summary>
        protected override bool TrySetCellValue(int column, CellValue value)
        {
            // The switch cases line up one for one with those in TryGetCellValue. Keeping both
            // lists identical means any index that can be written can also be read back.
            switch (column)
            {
                // Assignment goes through Column_00_Value, not _column00Value, matching how the
                // getter reads it.
                case 0: Column_00_Value = value; return true;
                case 1: Column_01_Value = value; return true;
                case 2: Column_02_Value = value; return true;
                case 3: Column_03_Value = value; return true;
                case 4: Column_04_Value = value; return true;
                case 5: Column_05_Value = value; return true;
                case 6: Column_06_Value = value; return true;
                case 7: Column_07_Value = value; return true;
                case 8: Column_08_Value = value; return true;
                case 9: Column_09_Value = value; return true;
                case 10: Column_10_Value = value; return true;
                case 11: Column_11_Value = value; return true;
                case 12: Column_12_Value = value; return true;
                case 13: Column_13_Value = value; return true;
                case 14: Column_14_Value = value; return true;
                case 15: Column_15_Value = value; return true;
                case 16: Column_16_Value = value; return true;
                case 17: Column_17_Value = value; return true;
                case 18: Column_18_Value = value; return true;
                case 19: Column_19_Value = value; return true;
                case 20: Column_20_Value = value; return true;
                case 21: Column_21_Value = value; return true;
                case 22: Column_22_Value = value; return true;
                case 23: Column_23_Value = value; return true;
                case 24: Column_24_Value = value; return true;
                case 25: Column_25_Value = value; return true;
                case 26: Column_26_Value = value; return true;
                case 27: Column_27_Value = value; return true;
                case 28: Column_28_Value = value; return true;
                case 29: Column_29_Value = value; return true;
                case 30: Column_30_Value = value; return true;
                case 31: Column_31_Value = value; return true;
                case 32: Column_32_Value = value; return true;
                case 33: Column_33_Value = value; return true;
                case 34: Column_34_Value = value; return true;
                case 35: Column_35_Value = value; return true;
                case 36: Column_36_Value = value; return true;
                case 37: Column_37_Value = value; return true;
                case 38: Column_38_Value = value; return true;
                case 39: Column_39_Value = value; return true;
                case 40: Column_40_Value = value; return true;
                case 41: Column_41_Value = value; return true;
                case 42: Column_42_Value = value; return true;
                case 43: Column_43_Value = value; return true;
                case 44: Column_44_Value = value; return true;
                case 45: Column_45_Value = value; return true;
                case 46: Column_46_Value = value; return true;
                case 47: Column_47_Value = value; return true;
                case 48: Column_48_Value = value; return true;
                // Example: TrySetCellValue(49, v) stores v via Column_49_Value, and the call
                // returns true.
                case 49: Column_49_Value = value; return true;
                case 50: Column_50_Value = value; return true;
                case 51: Column_51_Value = value; return true;
                case 52: Column_52_Value = value; return true;
                case 53: Column_53_Value = value; return true;
                case 54: Column_54_Value = value; return true;
                case 55: Column_55_Value = value; return true;
                case 56: Column_56_Value = value; return true;
                case 57: Column_57_Value = value; return true;
                case 58: Column_58_Value = value; return true;
                case 59: Column_59_Value = value; return true;
                case 60: Column_60_Value = value; return true;
                case 61: Column_61_Value = value; return true;
                case 62: Column_62_Value = value; return true;
                case 63: Column_63_Value = value; return true;
                case 64: Column_64_Value = value; return true;
                case 65: Column_65_Value = value; return true;
                case 66: Column_66_Value = value; return true;
                case 67: Column_67_Value = value; return true;
                case 68: Column_68_Value = value; return true;
                case 69: Column_69_Value = value; return true;
                case 70: Column_70_Value = value; return true;
                case 71: Column_71_Value = value; return true;
                case 72: Column_72_Value = value; return true;
                case 73: Column_73_Value = value; return true;
                case 74: Column_74_Value = value; return true;
                case 75: Column_75_Value = value; return true;
                case 76: Column_76_Value = value; return true;
                case 77: Column_77_Value = value; return true;
                case 78: Column_78_Value = value; return true;
                case 79: Column_79_Value = value; return true;
                case 80: Column_80_Value = value; return true;
                case 81: Column_81_Value = value; return true;
                case 82: Column_82_Value = value; return true;
                case 83: Column_83_Value = value; return true;
                case 84: Column_84_Value = value; return true;
                case 85: Column_85_Value = value; return true;
                case 86: Column_86_Value = value; return true;
                case 87: Column_87_Value = value; return true;
                case 88: Column_88_Value = value; return true;
                case 89: Column_89_Value = value; return true;
                case 90: Column_90_Value = value; return true;
                case 91: Column_91_Value = value; return true;
                case 92: Column_92_Value = value; return true;
                case 93: Column_93_Value = value; return true;
                case 94: Column_94_Value = value; return true;
                case 95: Column_95_Value = value; return true;
                case 96: Column_96_Value = value; return true;
                case 97: Column_97_Value = value; return true;
                case 98: Column_98_Value = value; return true;
                // Last two-digit value setter case.
                case 99: Column_99_Value = value; return true;
                // First three-digit value setter case, writing Column_100_Value.
                case 100: Column_100_Value = value; return true;
                case 101: Column_101_Value = value; return true;
                case 102: Column_102_Value = value; return true;
                case 103: Column_103_Value = value; return true;
                case 104: Column_104_Value = value; return true;
                case 105: Column_105_Value = value; return true;
                case 106: Column_106_Value = value; return true;
                case 107: Column_107_Value = value; return true;
                case 108: Column_108_Value = value; return true;
                case 109: Column_109_Value = value; return true;
                case 110: Column_110_Value = value; return true;
                case 111: Column_111_Value = value; return true;
                case 112: Column_112_Value = value; return true;
                case 113: Column_113_Value = value; return true;
                case 114: Column_114_Value = value; return true;
                case 115: Column_115_Value = value; return true;
                case 116: Column_116_Value = value; return true;
                case 117: Column_117_Value = value; return true;
                case 118: Column_118_Value = value; return true;
                case 119: Column_119_Value = value; return true;
                case 120: Column_120_Value = value; return true;
                case 121: Column_121_Value = value; return true;
                case 122: Column_122_Value = value; return true;
                case 123: Column_123_Value = value; return true;
                case 124: Column_124_Value = value; return true;
                case 125: Column_125_Value = value; return true;
                case 126: Column_126_Value = value; return true;
                case 127: Column_127_Value = value; return true;
                case 128: Column_128_Value = value; return true;
                case 129: Column_129_Value = value; return true;
                case 130: Column_130_Value = value; return true;
                case 131: Column_131_Value = value; return true;
                case 132: Column_132_Value = value; return true;
                case 133: Column_133_Value = value; return true;
                case 134: Column_134_Value = value; return true;
                case 135: Column_135_Value = value; return true;
                case 136: Column_136_Value = value; return true;
                case 137: Column_137_Value = value; return true;
                case 138: Column_138_Value = value; return true;
                case 139: Column_139_Value = value; return true;
                case 140: Column_140_Value = value; return true;
                case 141: Column_141_Value = value; return true;
                case 142: Column_142_Value = value; return true;
                case 143: Column_143_Value = value; return true;
                case 144: Column_144_Value = value; return true;
                case 145: Column_145_Value = value; return true;
                case 146: Column_146_Value = value; return true;
                case 147: Column_147_Value = value; return true;
                case 148: Column_148_Value = value; return true;
                case 149: Column_149_Value = value; return true;
                case 150: Column_150_Value = value; return true;
                case 151: Column_151_Value = value; return true;
                case 152: Column_152_Value = value; return true;
                case 153: Column_153_Value = value; return true;
                case 154: Column_154_Value = value; return true;
                case 155: Column_155_Value = value; return true;
                case 156: Column_156_Value = value; return true;
                case 157: Column_157_Value = value; return true;
                case 158: Column_158_Value = value; return true;
                case 159: Column_159_Value = value; return true;
                case 160: Column_160_Value = value; return true;
                case 161: Column_161_Value = value; return true;
                case 162: Column_162_Value = value; return true;
                case 163: Column_163_Value = value; return true;
                case 164: Column_164_Value = value; return true;
                case 165: Column_165_Value = value; return true;
                case 166: Column_166_Value = value; return true;
                case 167: Column_167_Value = value; return true;
                case 168: Column_168_Value = value; return true;
                case 169: Column_169_Value = value; return true;
                case 170: Column_170_Value = value; return true;
                case 171: Column_171_Value = value; return true;
                case 172: Column_172_Value = value; return true;
                case 173: Column_173_Value = value; return true;
                case 174: Column_174_Value = value; return true;
                case 175: Column_175_Value = value; return true;
                case 176: Column_176_Value = value; return true;
                case 177: Column_177_Value = value; return true;
                case 178: Column_178_Value = value; return true;
                case 179: Column_179_Value = value; return true;
                case 180: Column_180_Value = value; return true;
                case 181: Column_181_Value = value; return true;
                case 182: Column_182_Value = value; return true;
                case 183: Column_183_Value = value; return true;
                case 184: Column_184_Value = value; return true;
                case 185: Column_185_Value = value; return true;
                case 186: Column_186_Value = value; return true;
                case 187: Column_187_Value = value; return true;
                case 188: Column_188_Value = value; return true;
                case 189: Column_189_Value = value; return true;
                case 190: Column_190_Value = value; return true;
                case 191: Column_191_Value = value; return true;
                case 192: Column_192_Value = value; return true;
                case 193: Column_193_Value = value; return true;
                case 194: Column_194_Value = value; return true;
                case 195: Column_195_Value = value; return true;
                case 196: Column_196_Value = value; return true;
                case 197: Column_197_Value = value; return true;
                case 198: Column_198_Value = value; return true;
                case 199: Column_199_Value = value; return true;
                // Highest writable value column.
                case 200: Column_200_Value = value; return true;
                // With no out parameter to fill, the miss branch just returns false. No field in
                // any of the three groups changes.
                default: return false;
            }
        }

        /// <summary>
        /// Text counterpart of TryGetCellValue. Columns 0 to 200 read ColumnNNText and return true,
        /// even when that text is still null. Other indices set text to null and return false.
        /// Example: column 10 returns Column10Text and true, while column 300 returns null and
        /// false.
        /// </summary>
        protected override bool TryGetCellText(int column, out string text)
        {
            // Cases mirror TrySetCellText exactly. A new text column needs matching cases in both
            // switches as well as its field and property.
            switch (column)
            {
                // Reads through the property Column00Text. This text switch uses the
                // underscore-free names, unlike the value and background switches.
                case 0: text = Column00Text; return true;
                case 1: text = Column01Text; return true;
                case 2: text = Column02Text; return true;
                case 3: text = Column03Text; return true;
                case 4: text = Column04Text; return true;
                case 5: text = Column05Text; return true;
                case 6: text = Column06Text; return true;
                case 7: text = Column07Text; return true;
                case 8: text = Column08Text; return true;
                case 9: text = Column09Text; return true;
                // Example: index 10 reads Column10Text, backed by _column10Text.
                case 10: text = Column10Text; return true;
                case 11: text = Column11Text; return true;
                case 12: text = Column12Text; return true;
                case 13: text = Column13Text; return true;
                case 14: text = Column14Text; return true;
                case 15: text = Column15Text; return true;
                case 16: text = Column16Text; return true;
                case 17: text = Column17Text; return true;
                case 18: text = Column18Text; return true;
                case 19: text = Column19Text; return true;
                case 20: text = Column20Text; return true;
                case 21: text = Column21Text; return true;
                case 22: text = Column22Text; return true;
                case 23: text = Column23Text; return true;
                case 24: text = Column24Text; return true;
                case 25: text = Column25Text; return true;
                case 26: text = Column26Text; return true;
                case 27: text = Column27Text; return true;
                case 28: text = Column28Text; return true;
                case 29: text = Column29Text; return true;
                case 30: text = Column30Text; return true;
                case 31: text = Column31Text; return true;
                case 32: text = Column32Text; return true;
                case 33: text = Column33Text; return true;
                case 34: text = Column34Text; return true;
                case 35: text = Column35Text; return true;
                case 36: text = Column36Text; return true;
                case 37: text = Column37Text; return true;
                case 38: text = Column38Text; return true;
                case 39: text = Column39Text; return true;
                case 40: text = Column40Text; return true;
                case 41: text = Column41Text; return true;
                case 42: text = Column42Text; return true;
                case 43: text = Column43Text; return true;
                case 44: text = Column44Text; return true;
                case 45: text = Column45Text; return true;
                case 46: text = Column46Text; return true;
                case 47: text = Column47Text; return true;
                case 48: text = Column48Text; return true;
                case 49: text = Column49Text; return true;
                case 50: text = Column50Text; return true;
                case 51: text = Column51Text; return true;
                case 52: text = Column52Text; return true;
                case 53: text = Column53Text; return true;
                case 54: text = Column54Text; return true;
                case 55: text = Column55Text; return true;
                case 56: text = Column56Text; return true;
                case 57: text = Column57Text; return true;
                case 58: text = Column58Text; return true;
                case 59: text = Column59Text; return true;
                case 60: text = Column60Text; return true;
                case 61: text = Column61Text; return true;
                case 62: text = Column62Text; return true;
                case 63: text = Column63Text; return true;
                case 64: text = Column64Text; return true;
                case 65: text = Column65Text; return true;
                case 66: text = Column66Text; return true;
                case 67: text = Column67Text; return true;
                case 68: text = Column68Text; return true;
                case 69: text = Column69Text; return true;
                case 70: text = Column70Text; return true;
                case 71: text = Column71Text; return true;
                case 72: text = Column72Text; return true;
                case 73: text = Column73Text; return true;
                case 74: text = Column74Text; return true;
                case 75: text = Column75Text; return true;
                case 76: text = Column76Text; return true;
                case 77: text = Column77Text; return true;
                case 78: text = Column78Text; return true;
                case 79: text = Column79Text; return true;
                case 80: text = Column80Text; return true;
                case 81: text = Column81Text; return true;
                case 82: text = Column82Text; return true;
                case 83: text = Column83Text; return true;
                case 84: text = Column84Text; return true;
                case 85: text = Column85Text; return true;
                case 86: text = Column86Text; return true;
                case 87: text = Column87Text; return true;
                case 88: text = Column88Text; return true;
                case 89: text = Column89Text; return true;
                case 90: text = Column90Text; return true;
                case 91: text = Column91Text; return true;
                case 92: text = Column92Text; return true;
                case 93: text = Column93Text; return true;
                case 94: text = Column94Text; return true;
                case 95: text = Column95Text; return true;
                case 96: text = Column96Text; return true;
                case 97: text = Column97Text; return true;
                case 98: text = Column98Text; return true;
                // Last two-digit text case.
                case 99: text = Column99Text; return true;
                // Index 100 reads Column100Text.
                case 100: text = Column100Text; return true;
                case 101: text = Column101Text; return true;
                case 102: text = Column102Text; return true;
                case 103: text = Column103Text; return true;
                case 104: text = Column104Text; return true;
                case 105: text = Column105Text; return true;
                case 106: text = Column106Text; return true;
                case 107: text = Column107Text; return true;
                case 108: text = Column108Text; return true;
                case 109: text = Column109Text; return true;
                case 110: text = Column110Text; return true;
                case 111: text = Column111Text; return true;
                case 112: text = Column112Text; return true;
                case 113: text = Column113Text; return true;
                case 114: text = Column114Text; return true;
                case 115: text = Column115Text; return true;
                case 116: text = Column116Text; return true;
                case 117: text = Column117Text; return true;
                case 118: text = Column118Text; return true;
                case 119: text = Column119Text; return true;
                case 120: text = Column120Text; return true;
                case 121: text = Column121Text; return true;
                case 122: text = Column122Text; return true;
                case 123: text = Column123Text; return true;
                case 124: text = Column124Text; return true;
                case 125: text = Column125Text; return true;
                case 126: text = Column126Text; return true;
                case 127: text = Column127Text; return true;
                case 128: text = Column128Text; return true;
                case 129: text = Column129Text; return true;
                case 130: text = Column130Text; return true;
                case 131: text = Column131Text; return true;
                case 132: text = Column132Text; return true;
                case 133: text = Column133Text; return true;
                case 134: text = Column134Text; return true;
                case 135: text = Column135Text; return true;
                case 136: text = Column136Text; return true;
                case 137: text = Column137Text; return true;
                case 138: text = Column138Text; return true;
                case 139: text = Column139Text; return true;
                case 140: text = Column140Text; return true;
                case 141: text = Column141Text; return true;
                case 142: text = Column142Text; return true;
                case 143: text = Column143Text; return true;
                case 144: text = Column144Text; return true;
                case 145: text = Column145Text; return true;
                case 146: text = Column146Text; return true;
                case 147: text = Column147Text; return true;
                case 148: text = Column148Text; return true;
                case 149: text = Column149Text; return true;
                case 150: text = Column150Text; return true;
                case 151: text = Column151Text; return true;
                case 152: text = Column152Text; return true;
                case 153: text = Column153Text; return true;
                case 154: text = Column154Text; return true;
                case 155: text = Column155Text; return true;
                case 156: text = Column156Text; return true;
                case 157: text = Column157Text; return true;
                case 158: text = Column158Text; return true;
                case 159: text = Column159Text; return true;
                case 160: text = Column160Text; return true;
                case 161: text = Column161Text; return true;
                case 162: text = Column162Text; return true;
                case 163: text = Column163Text; return true;
                case 164: text = Column164Text; return true;
                case 165: text = Column165Text; return true;
                case 166: text = Column166Text; return true;
                case 167: text = Column167Text; return true;
                case 168: text = Column168Text; return true;
                case 169: text = Column169Text; return true;
                case 170: text = Column170Text; return true;
                case 171: text = Column171Text; return true;
                case 172: text = Column172Text; return true;
                case 173: text = Column173Text; return true;
                case 174: text = Column174Text; return true;
                case 175: text = Column175Text; return true;
                case 176: text = Column176Text; return true;
                case 177: text = Column177Text; return true;
                case 178: text = Column178Text; return true;
                case 179: text = Column179Text; return true;
                case 180: text = Column180Text; return true;
                case 181: text = Column181Text; return true;
                case 182: text = Column182Text; return true;
                case 183: text = Column183Text; return true;
                case 184: text = Column184Text; return true;
                case 185: text = Column185Text; return true;
                case 186: text = Column186Text; return true;
                case 187: text = Column187Text; return true;
                case 188: text = Column188Text; return true;
                case 189: text = Column189Text; return true;
                case 190: text = Column190Text; return true;
                case 191: text = Column191Text; return true;
                case 192: text = Column192Text; return true;
                case 193: text = Column193Text; return true;
                case 194: text = Column194Text; return true;
                case 195: text = Column195Text; return true;
                case 196: text = Column196Text; return true;
                case 197: text = Column197Text; return true;
                case 198: text = Column198Text; return true;
                case 199: text = Column199Text; return true;
                // Highest readable text column.
                case 200: text = Column200Text; return true;
                // The miss branch assigns null to satisfy the out rule, then returns false. An
                // in-range but unset column gives null with true, so only the return value tells
                // the two apart.
                default: text = null; return false;
            }
        }

        /// <summary>
        /// Writes a string into column 0 to 200 through the text property and returns true. Null
        /// and empty strings are stored exactly as passed. Indices outside the range return false
        /// and leave the row unchanged. The CellValue and Brush of the same column are not touched.
        /// </summary>
        protected override bool TrySetCellText(int column, string text)
        {
            // Each case here has a twin in TryGetCellText. Removing or renumbering one side breaks
            // the round trip for that index.
            switch (column)
            {
                // Assigns through Column00Text, so the indexed write and a direct property set
                // behave the same.
                case 0: Column00Text = text; return true;
                case 1: Column01Text = text; return true;
                case 2: Column02Text = text; return true;
                case 3: Column03Text = text; return true;
                case 4: Column04Text = text; return true;
                case 5: Column05Text = text; return true;
                case 6: Column06Text = text; return true;
                case 7: Column07Text = text; return true;
                case 8: Column08Text = text; return true;
                case 9: Column09Text = text; return true;
                // Example: TrySetCellText(10, "x") sets Column10Text, so _column10Text becomes "x"
                // and the call returns true.
                case 10: Column10Text = text; return true;
                case 11: Column11Text = text; return true;
                case 12: Column12Text = text; return true;
                case 13: Column13Text = text; return true;
                case 14: Column14Text = text; return true;
                case 15: Column15Text = text; return true;
                case 16: Column16Text = text; return true;
                case 17: Column17Text = text; return true;
                case 18: Column18Text = text; return true;
                case 19: Column19Text = text; return true;
                case 20: Column20Text = text; return true;
                case 21: Column21Text = text; return true;
                case 22: Column22Text = text; return true;
                case 23: Column23Text = text; return true;
                case 24: Column24Text = text; return true;
                case 25: Column25Text = text; return true;
                case 26: Column26Text = text; return true;
                case 27: Column27Text = text; return true;
                case 28: Column28Text = text; return true;
                case 29: Column29Text = text; return true;
                case 30: Column30Text = text; return true;
                case 31: Column31Text = text; return true;
                case 32: Column32Text = text; return true;
                case 33: Column33Text = text; return true;
                case 34: Column34Text = text; return true;
                case 35: Column35Text = text; return true;
                case 36: Column36Text = text; return true;
                case 37: Column37Text = text; return true;
                case 38: Column38Text = text; return true;
                case 39: Column39Text = text; return true;
                case 40: Column40Text = text; return true;
                case 41: Column41Text = text; return true;
                case 42: Column42Text = text; return true;
                case 43: Column43Text = text; return true;
                case 44: Column44Text = text; return true;
                case 45: Column45Text = text; return true;
                case 46: Column46Text = text; return true;
                case 47: Column47Text = text; return true;
                case 48: Column48Text = text; return true;
                case 49: Column49Text = text; return true;
                case 50: Column50Text = text; return true;
                case 51: Column51Text = text; return true;
                case 52: Column52Text = text; return true;
                case 53: Column53Text = text; return true;
                case 54: Column54Text = text; return true;
                case 55: Column55Text = text; return true;
                case 56: Column56Text = text; return true;
                case 57: Column57Text = text; return true;
                case 58: Column58Text = text; return true;
                case 59: Column59Text = text; return true;
                case 60: Column60Text = text; return true;
                case 61: Column61Text = text; return true;
                case 62: Column62Text = text; return true;
                case 63: Column63Text = text; return true;
                case 64: Column64Text = text; return true;
                case 65: Column65Text = text; return true;
                case 66: Column66Text = text; return true;
                case 67: Column67Text = text; return true;
                case 68: Column68Text = text; return true;
                case 69: Column69Text = text; return true;
                case 70: Column70Text = text; return true;
                case 71: Column71Text = text; return true;
                case 72: Column72Text = text; return true;
                case 73: Column73Text = text; return true;
                case 74: Column74Text = text; return true;
                case 75: Column75Text = text; return true;
                case 76: Column76Text = text; return true;
                case 77: Column77Text = text; return true;
                case 78: Column78Text = text; return true;
                case 79: Column79Text = text; return true;
                case 80: Column80Text = text; return true;
                case 81: Column81Text = text; return true;
                case 82: Column82Text = text; return true;
                case 83: Column83Text = text; return true;
                case 84: Column84Text = text; return true;
                case 85: Column85Text = text; return true;
                case 86: Column86Text = text; return true;
                case 87: Column87Text = text; return true;
                case 88: Column88Text = text; return true;
                case 89: Column89Text = text; return true;
                case 90: Column90Text = text; return true;
                case 91: Column91Text = text; return true;
                case 92: Column92Text = text; return true;
                case 93: Column93Text = text; return true;
                case 94: Column94Text = text; return true;
                case 95: Column95Text = text; return true;
                case 96: Column96Text = text; return true;
                case 97: Column97Text = text; return true;
                case 98: Column98Text = text; return true;
                // Last two-digit text setter case.
                case 99: Column99Text = text; return true;
                // First three-digit text setter case, writing Column100Text.
                case 100: Column100Text = text; return true;
                case 101: Column101Text = text; return true;
                case 102: Column102Text = text; return true;
                case 103: Column103Text = text; return true;
                case 104: Column104Text = text; return true;
                case 105: Column105Text = text; return true;
                case 106: Column106Text = text; return true;
                case 107: Column107Text = text; return true;
                case 108: Column108Text = text; return true;
                case 109: Column109Text = text; return true;
                case 110: Column110Text = text; return true;
                case 111: Column111Text = text; return true;
                case 112: Column112Text = text; return true;
                case 113: Column113Text = text; return true;
                case 114: Column114Text = text; return true;
                case 115: Column115Text = text; return true;
                case 116: Column116Text = text; return true;
                case 117: Column117Text = text; return true;
                case 118: Column118Text = text; return true;
                case 119: Column119Text = text; return true;
                case 120: Column120Text = text; return true;
                case 121: Column121Text = text; return true;
                case 122: Column122Text = text; return true;
                case 123: Column123Text = text; return true;
                case 124: Column124Text = text; return true;
                case 125: Column125Text = text; return true;
                case 126: Column126Text = text; return true;
                case 127: Column127Text = text; return true;
                case 128: Column128Text = text; return true;
                case 129: Column129Text = text; return true;
                case 130: Column130Text = text; return true;
                case 131: Column131Text = text; return true;
                case 132: Column132Text = text; return true;
                case 133: Column133Text = text; return true;
                case 134: Column134Text = text; return true;
                case 135: Column135Text = text; return true;
                case 136: Column136Text = text; return true;
                case 137: Column137Text = text; return true;
                case 138: Column138Text = text; return true;
                case 139: Column139Text = text; return true;
                case 140: Column140Text = text; return true;
                case 141: Column141Text = text; return true;
                case 142: Column142Text = text; return true;
                case 143: Column143Text = text; return true;
                case 144: Column144Text = text; return true;
                case 145: Column145Text = text; return true;
                case 146: Column146Text = text; return true;
                case 147: Column147Text = text; return true;
                case 148: Column148Text = text; return true;
                case 149: Column149Text = text; return true;
                case 150: Column150Text = text; return true;
                case 151: Column151Text = text; return true;
                case 152: Column152Text = text; return true;
                case 153: Column153Text = text; return true;
                case 154: Column154Text = text; return true;
                case 155: Column155Text = text; return true;
                case 156: Column156Text = text; return true;
                case 157: Column157Text = text; return true;
                case 158: Column158Text = text; return true;
                case 159: Column159Text = text; return true;
                case 160: Column160Text = text; return true;
                case 161: Column161Text = text; return true;
                case 162: Column162Text = text; return true;
                case 163: Column163Text = text; return true;
                case 164: Column164Text = text; return true;
                case 165: Column165Text = text; return true;
                case 166: Column166Text = text; return true;
                case 167: Column167Text = text; return true;
                case 168: Column168Text = text; return true;
                case 169: Column169Text = text; return true;
                case 170: Column170Text = text; return true;
                case 171: Column171Text = text; return true;
                case 172: Column172Text = text; return true;
                case 173: Column173Text = text; return true;
                case 174: Column174Text = text; return true;
                case 175: Column175Text = text; return true;
                case 176: Column176Text = text; return true;
                case 177: Column177Text = text; return true;
                case 178: Column178Text = text; return true;
                case 179: Column179Text = text; return true;
                case 180: Column180Text = text; return true;
                case 181: Column181Text = text; return true;
                case 182: Column182Text = text; return true;
                case 183: Column183Text = text; return true;
                case 184: Column184Text = text; return true;
                case 185: Column185Text = text; return true;
                case 186: Column186Text = text; return true;
                case 187: Column187Text = text; return true;
                case 188: Column188Text = text; return true;
                case 189: Column189Text = text; return true;
                case 190: Column190Text = text; return true;
                case 191: Column191Text = text; return true;
                case 192: Column192Text = text; return true;
                case 193: Column193Text = text; return true;
                case 194: Column194Text = text; return true;
                case 195: Column195Text = text; return true;
                case 196: Column196Text = text; return true;
                case 197: Column197Text = text; return true;
                case 198: Column198Text = text; return true;
                case 199: Column199Text = text; return true;
                // Highest writable text column.
                case 200: Column200Text = text; return true;
                // An out-of-range write returns false. The passed string is dropped, and no other
                // field is written in its place.
                default: return false;
            }
        }

        /// <summary>
        /// Background counterpart of TryGetCellValue. Columns 0 to 200 return the stored Brush
        /// reference, possibly null, along with true. Other indices set background to null and
        /// return false. The returned Brush is the same object held by the row, not a copy.
        /// </summary>
        protected override bool TryGetCellBackground(int column, out Brush background)
        {
            // Cases correspond one to one with TrySetCellBackground.
            switch (column)
            {
                // Reads through Column_00_Background rather than the field.
                case 0: background = Column_00_Background; return true;
                case 1: background = Column_01_Background; return true;
                case 2: background = Column_02_Background; return true;
                case 3: background = Column_03_Background; return true;
                case 4: background = Column_04_Background; return true;
                case 5: background = Column_05_Background; return true;
                case 6: background = Column_06_Background; return true;
                case 7: background = Column_07_Background; return true;
                case 8: background = Column_08_Background; return true;
                case 9: background = Column_09_Background; return true;
                case 10: background = Column_10_Background; return true;
                case 11: background = Column_11_Background; return true;
                case 12: background = Column_12_Background; return true;
                case 13: background = Column_13_Background; return true;
                case 14: background = Column_14_Background; return true;
                case 15: background = Column_15_Background; return true;
                case 16: background = Column_16_Background; return true;
                case 17: background = Column_17_Background; return true;
                case 18: background = Column_18_Background; return true;
                case 19: background = Column_19_Background; return true;
                case 20: background = Column_20_Background; return true;
                case 21: background = Column_21_Background; return true;
                case 22: background = Column_22_Background; return true;
                case 23: background = Column_23_Background; return true;
                case 24: background = Column_24_Background; return true;
                case 25: background = Column_25_Background; return true;
                case 26: background = Column_26_Background; return true;
                case 27: background = Column_27_Background; return true;
                case 28: background = Column_28_Background; return true;
                case 29: background = Column_29_Background; return true;
                case 30: background = Column_30_Background; return true;
                case 31: background = Column_31_Background; return true;
                case 32: background = Column_32_Background; return true;
                case 33: background = Column_33_Background; return true;
                case 34: background = Column_34_Background; return true;
                case 35: background = Column_35_Background; return true;
                case 36: background = Column_36_Background; return true;
                case 37: background = Column_37_Background; return true;
                case 38: background = Column_38_Background; return true;
                case 39: background = Column_39_Background; return true;
                case 40: background = Column_40_Background; return true;
                case 41: background = Column_41_Background; return true;
                case 42: background = Column_42_Background; return true;
                case 43: background = Column_43_Background; return true;
                case 44: background = Column_44_Background; return true;
                case 45: background = Column_45_Background; return true;
                case 46: background = Column_46_Background; return true;
                case 47: background = Column_47_Background; return true;
                case 48: background = Column_48_Background; return true;
                case 49: background = Column_49_Background; return true;
                case 50: background = Column_50_Background; return true;
                case 51: background = Column_51_Background; return true;
                case 52: background = Column_52_Background; return true;
                case 53: background = Column_53_Background; return true;
                case 54: background = Column_54_Background; return true;
                case 55: background = Column_55_Background; return true;
                case 56: background = Column_56_Background; return true;
                case 57: background = Column_57_Background; return true;
                case 58: background = Column_58_Background; return true;
                case 59: background = Column_59_Background; return true;
                case 60: background = Column_60_Background; return true;
                case 61: background = Column_61_Background; return true;
                case 62: background = Column_62_Background; return true;
                case 63: background = Column_63_Background; return true;
                case 64: background = Column_64_Background; return true;
                case 65: background = Column_65_Background; return true;
                case 66: background = Column_66_Background; return true;
                case 67: background = Column_67_Background; return true;
                case 68: background = Column_68_Background; return true;
                case 69: background = Column_69_Background; return true;
                case 70: background = Column_70_Background; return true;
                case 71: background = Column_71_Background; return true;
                case 72: background = Column_72_Background; return true;
                case 73: background = Column_73_Background; return true;
                case 74: background = Column_74_Background; return true;
                case 75: background = Column_75_Background; return true;
                case 76: background = Column_76_Background; return true;
                case 77: background = Column_77_Background; return true;
                case 78: background = Column_78_Background; return true;
                case 79: background = Column_79_Background; return true;
                case 80: background = Column_80_Background; return true;
                case 81: background = Column_81_Background; return true;
                case 82: background = Column_82_Background; return true;
                case 83: background = Column_83_Background; return true;
                case 84: background = Column_84_Background; return true;
                case 85: background = Column_85_Background; return true;
                case 86: background = Column_86_Background; return true;
                case 87: background = Column_87_Background; return true;
                case 88: background = Column_88_Background; return true;
                case 89: background = Column_89_Background; return true;
                case 90: background = Column_90_Background; return true;
                case 91: background = Column_91_Background; return true;
                case 92: background = Column_92_Background; return true;
                case 93: background = Column_93_Background; return true;
                case 94: background = Column_94_Background; return true;
                case 95: background = Column_95_Background; return true;
                case 96: background = Column_96_Background; return true;
                case 97: background = Column_97_Background; return true;
                case 98: background = Column_98_Background; return true;
                // Last two-digit background case.
                case 99: background = Column_99_Background; return true;
                // Index 100 reads Column_100_Background.
                case 100: background = Column_100_Background; return true;
                case 101: background = Column_101_Background; return true;
                case 102: background = Column_102_Background; return true;
                case 103: background = Column_103_Background; return true;
                case 104: background = Column_104_Background; return true;
                case 105: background = Column_105_Background; return true;
                case 106: background = Column_106_Background; return true;
                case 107: background = Column_107_Background; return true;
                case 108: background = Column_108_Background; return true;
                case 109: background = Column_109_Background; return true;
                case 110: background = Column_110_Background; return true;
                case 111: background = Column_111_Background; return true;
                case 112: background = Column_112_Background; return true;
                case 113: background = Column_113_Background; return true;
                case 114: background = Column_114_Background; return true;
                case 115: background = Column_115_Background; return true;
                case 116: background = Column_116_Background; return true;
                case 117: background = Column_117_Background; return true;
                case 118: background = Column_118_Background; return true;
                case 119: background = Column_119_Background; return true;
                case 120: background = Column_120_Background; return true;
                case 121: background = Column_121_Background; return true;
                case 122: background = Column_122_Background; return true;
                case 123: background = Column_123_Background; return true;
                case 124: background = Column_124_Background; return true;
                case 125: background = Column_125_Background; return true;
                case 126: background = Column_126_Background; return true;
                case 127: background = Column_127_Background; return true;
                case 128: background = Column_128_Background; return true;
                case 129: background = Column_129_Background; return true;
                case 130: background = Column_130_Background; return true;
                case 131: background = Column_131_Background; return true;
                case 132: background = Column_132_Background; return true;
                case 133: background = Column_133_Background; return true;
                case 134: background = Column_134_Background; return true;
                case 135: background = Column_135_Background; return true;
                case 136: background = Column_136_Background; return true;
                case 137: background = Column_137_Background; return true;
                case 138: background = Column_138_Background; return true;
                case 139: background = Column_139_Background; return true;
                case 140: background = Column_140_Background; return true;
                case 141: background = Column_141_Background; return true;
                case 142: background = Column_142_Background; return true;
                case 143: background = Column_143_Background; return true;
                case 144: background = Column_144_Background; return true;
                case 145: background = Column_145_Background; return true;
                case 146: background = Column_146_Background; return true;
                case 147: background = Column_147_Background; return true;
                case 148: background = Column_148_Background; return true;
                case 149: background = Column_149_Background; return true;
                case 150: background = Column_150_Background; return true;
                case 151: background = Column_151_Background; return true;
                case 152: background = Column_152_Background; return true;
                case 153: background = Column_153_Background; return true;
                case 154: background = Column_154_Background; return true;
                case 155: background = Column_155_Background; return true;
                case 156: background = Column_156_Background; return true;
                case 157: background = Column_157_Background; return true;
                case 158: background = Column_158_Background; return true;
                case 159: background = Column_159_Background; return true;
                case 160: background = Column_160_Background; return true;
                case 161: background = Column_161_Background; return true;
                case 162: background = Column_162_Background; return true;
                case 163: background = Column_163_Background; return true;
                case 164: background = Column_164_Background; return true;
                case 165: background = Column_165_Background; return true;
                case 166: background = Column_166_Background; return true;
                case 167: background = Column_167_Background; return true;
                case 168: background = Column_168_Background; return true;
                case 169: background = Column_169_Background; return true;
                case 170: background = Column_170_Background; return true;
                case 171: background = Column_171_Background; return true;
                case 172: background = Column_172_Background; return true;
                case 173: background = Column_173_Background; return true;
                case 174: background = Column_174_Background; return true;
                case 175: background = Column_175_Background; return true;
                case 176: background = Column_176_Background; return true;
                case 177: background = Column_177_Background; return true;
                case 178: background = Column_178_Background; return true;
                case 179: background = Column_179_Background; return true;
                case 180: background = Column_180_Background; return true;
                case 181: background = Column_181_Background; return true;
                case 182: background = Column_182_Background; return true;
                case 183: background = Column_183_Background; return true;
                case 184: background = Column_184_Background; return true;
                case 185: background = Column_185_Background; return true;
                case 186: background = Column_186_Background; return true;
                case 187: background = Column_187_Background; return true;
                case 188: background = Column_188_Background; return true;
                case 189: background = Column_189_Background; return true;
                case 190: background = Column_190_Background; return true;
                case 191: background = Column_191_Background; return true;
                case 192: background = Column_192_Background; return true;
                case 193: background = Column_193_Background; return true;
                case 194: background = Column_194_Background; return true;
                case 195: background = Column_195_Background; return true;
                case 196: background = Column_196_Background; return true;
                case 197: background = Column_197_Background; return true;
                case 198: background = Column_198_Background; return true;
                case 199: background = Column_199_Background; return true;
                // Highest readable background column.
                case 200: background = Column_200_Background; return true;
                // Null on a miss satisfies the out rule. A column with no brush set gives null
                // together with true, so the return value is the only signal of an invalid index.
                default: background = null; return false;
            }
        }

        /// <summary>
        /// Stores a Brush reference into the column's background property for 0 to 200 and returns
        /// true. The same brush object may be stored in many columns and is shared, not copied.
        /// Indices outside the range return false and leave every background unchanged. Reads and
        /// writes are plain field accesses with no locking.
        /// </summary>
        protected override bool TrySetCellBackground(int column, Brush background)
        {
            // Matching set of cases to TryGetCellBackground. A column added without both cases is
            // reachable only by property name.
            switch (column)
            {
                // Writes through Column_00_Background, keeping indexed and named access on the
                // same path.
                case 0: Column_00_Background = background; return true;
                case 1: Column_01_Background = background; return true;
                case 2: Column_02_Background = background; return true;
                case 3: Column_03_Background = background; return true;
                case 4: Column_04_Background = background; return true;
                case 5: Column_05_Background = background; return true;
                case 6: Column_06_Background = background; return true;
                case 7: Column_07_Background = background; return true;
                case 8: Column_08_Background = background; return true;
                case 9: Column_09_Background = background; return true;
                case 10: Column_10_Background = background; return true;
                case 11: Column_11_Background = background; return true;
                case 12: Column_12_Background = background; return true;
                case 13: Column_13_Background = background; return true;
                case 14: Column_14_Background = background; return true;
                case 15: Column_15_Background = background; return true;
                case 16: Column_16_Background = background; return true;
                case 17: Column_17_Background = background; return true;
                case 18: Column_18_Background = background; return true;
                case 19: Column_19_Background = background; return true;
                case 20: Column_20_Background = background; return true;
                case 21: Column_21_Background = background; return true;
                case 22: Column_22_Background = background; return true;
                case 23: Column_23_Background = background; return true;
                case 24: Column_24_Background = background; return true;
                case 25: Column_25_Background = background; return true;
                case 26: Column_26_Background = background; return true;
                case 27: Column_27_Background = background; return true;
                case 28: Column_28_Background = background; return true;
                case 29: Column_29_Background = background; return true;
                case 30: Column_30_Background = background; return true;
                case 31: Column_31_Background = background; return true;
                case 32: Column_32_Background = background; return true;
                case 33: Column_33_Background = background; return true;
                case 34: Column_34_Background = background; return true;
                case 35: Column_35_Background = background; return true;
                case 36: Column_36_Background = background; return true;
                case 37: Column_37_Background = background; return true;
                case 38: Column_38_Background = background; return true;
                case 39: Column_39_Background = background; return true;
                case 40: Column_40_Background = background; return true;
                case 41: Column_41_Background = background; return true;
                case 42: Column_42_Background = background; return true;
                case 43: Column_43_Background = background; return true;
                case 44: Column_44_Background = background; return true;
                case 45: Column_45_Background = background; return true;
                case 46: Column_46_Background = background; return true;
                case 47: Column_47_Background = background; return true;
                case 48: Column_48_Background = background; return true;
                // Example: TrySetCellBackground(49, b) assigns Column_49_Background, so
                // _column49Background holds b and the call returns true.
                case 49: Column_49_Background = background; return true;
                case 50: Column_50_Background = background; return true;
                case 51: Column_51_Background = background; return true;
                case 52: Column_52_Background = background; return true;
                case 53: Column_53_Background = background; return true;
                case 54: Column_54_Background = background; return true;
                case 55: Column_55_Background = background; return true;
                case 56: Column_56_Background = background; return true;
                case 57: Column_57_Background = background; return true;
                case 58: Column_58_Background = background; return true;
                case 59: Column_59_Background = background; return true;
                case 60: Column_60_Background = background; return true;
                case 61: Column_61_Background = background; return true;
                case 62: Column_62_Background = background; return true;
                case 63: Column_63_Background = background; return true;
                case 64: Column_64_Background = background; return true;
                case 65: Column_65_Background = background; return true;
                case 66: Column_66_Background = background; return true;
                case 67: Column_67_Background = background; return true;
                case 68: Column_68_Background = background; return true;
                case 69: Column_69_Background = background; return true;
                case 70: Column_70_Background = background; return true;
                case 71: Column_71_Background = background; return true;
                case 72: Column_72_Background = background; return true;
                case 73: Column_73_Background = background; return true;
                case 74: Column_74_Background = background; return true;
                case 75: Column_75_Background = background; return true;
                case 76: Column_76_Background = background; return true;
                case 77: Column_77_Background = background; return true;
                case 78: Column_78_Background = background; return true;
                case 79: Column_79_Background = background; return true;
                case 80: Column_80_Background = background; return true;
                case 81: Column_81_Background = background; return true;
                case 82: Column_82_Background = background; return true;
                case 83: Column_83_Background = background; return true;
                case 84: Column_84_Background = background; return true;
                case 85: Column_85_Background = background; return true;
                case 86: Column_86_Background = background; return true;
                case 87: Column_87_Background = background; return true;
                case 88: Column_88_Background = background; return true;
                case 89: Column_89_Background = background; return true;
                case 90: Column_90_Background = background; return true;
                case 91: Column_91_Background = background; return true;
                case 92: Column_92_Background = background; return true;
                case 93: Column_93_Background = background; return true;
                case 94: Column_94_Background = background; return true;
                case 95: Column_95_Background = background; return true;
                case 96: Column_96_Background = background; return true;
                case 97: Column_97_Background = background; return true;
                case 98: Column_98_Background = background; return true;
                // Last two-digit background setter case.
                case 99: Column_99_Background = background; return true;
                // First three-digit background setter case, writing Column_100_Background.
                case 100: Column_100_Background = background; return true;
                case 101: Column_101_Background = background; return true;
                case 102: Column_102_Background = background; return true;
                case 103: Column_103_Background = background; return true;
                case 104: Column_104_Background = background; return true;
                case 105: Column_105_Background = background; return true;
                case 106: Column_106_Background = background; return true;
                case 107: Column_107_Background = background; return true;
                case 108: Column_108_Background = background; return true;
                case 109: Column_109_Background = background; return true;
                case 110: Column_110_Background = background; return true;
                case 111: Column_111_Background = background; return true;
                case 112: Column_112_Background = background; return true;
                case 113: Column_113_Background = background; return true;
                case 114: Column_114_Background = background; return true;
                case 115: Column_115_Background = background; return true;
                case 116: Column_116_Background = background; return true;
                case 117: Column_117_Background = background; return true;
                case 118: Column_118_Background = background; return true;
                case 119: Column_119_Background = background; return true;
                case 120: Column_120_Background = background; return true;
                case 121: Column_121_Background = background; return true;
                case 122: Column_122_Background = background; return true;
                case 123: Column_123_Background = background; return true;
                case 124: Column_124_Background = background; return true;
                case 125: Column_125_Background = background; return true;
                case 126: Column_126_Background = background; return true;
                case 127: Column_127_Background = background; return true;
                case 128: Column_128_Background = background; return true;
                case 129: Column_129_Background = background; return true;
                case 130: Column_130_Background = background; return true;
                case 131: Column_131_Background = background; return true;
                case 132: Column_132_Background = background; return true;
                case 133: Column_133_Background = background; return true;
                case 134: Column_134_Background = background; return true;
                case 135: Column_135_Background = background; return true;
                case 136: Column_136_Background = background; return true;
                case 137: Column_137_Background = background; return true;
                case 138: Column_138_Background = background; return true;
                case 139: Column_139_Background = background; return true;
                case 140: Column_140_Background = background; return true;
                case 141: Column_141_Background = background; return true;
                case 142: Column_142_Background = background; return true;
                case 143: Column_143_Background = background; return true;
                case 144: Column_144_Background = background; return true;
                case 145: Column_145_Background = background; return true;
                case 146: Column_146_Background = background; return true;
                case 147: Column_147_Background = background; return true;
                case 148: Column_148_Background = background; return true;
                case 149: Column_149_Background = background; return true;
                case 150: Column_150_Background = background; return true;
                case 151: Column_151_Background = background; return true;
                case 152: Column_152_Background = background; return true;
                case 153: Column_153_Background = background; return true;
                case 154: Column_154_Background = background; return true;
                case 155: Column_155_Background = background; return true;
                case 156: Column_156_Background = background; return true;
                case 157: Column_157_Background = background; return true;
                case 158: Column_158_Background = background; return true;
                case 159: Column_159_Background = background; return true;
                case 160: Column_160_Background = background; return true;
                case 161: Column_161_Background = background; return true;
                case 162: Column_162_Background = background; return true;
                case 163: Column_163_Background = background; return true;
                case 164: Column_164_Background = background; return true;
                case 165: Column_165_Background = background; return true;
                case 166: Column_166_Background = background; return true;
                case 167: Column_167_Background = background; return true;
                case 168: Column_168_Background = background; return true;
                case 169: Column_169_Background = background; return true;
                case 170: Column_170_Background = background; return true;
                case 171: Column_171_Background = background; return true;
                case 172: Column_172_Background = background; return true;
                case 173: Column_173_Background = background; return true;
                case 174: Column_174_Background = background; return true;
                case 175: Column_175_Background = background; return true;
                case 176: Column_176_Background = background; return true;
                case 177: Column_177_Background = background; return true;
                case 178: Column_178_Background = background; return true;
                case 179: Column_179_Background = background; return true;
                case 180: Column_180_Background = background; return true;
                case 181: Column_181_Background = background; return true;
                case 182: Column_182_Background = background; return true;
                case 183: Column_183_Background = background; return true;
                case 184: Column_184_Background = background; return true;
                case 185: Column_185_Background = background; return true;
                case 186: Column_186_Background = background; return true;
                case 187: Column_187_Background = background; return true;
                case 188: Column_188_Background = background; return true;
                case 189: Column_189_Background = background; return true;
                case 190: Column_190_Background = background; return true;
                case 191: Column_191_Background = background; return true;
                case 192: Column_192_Background = background; return true;
                case 193: Column_193_Background = background; return true;
                case 194: Column_194_Background = background; return true;
                case 195: Column_195_Background = background; return true;
                case 196: Column_196_Background = background; return true;
                case 197: Column_197_Background = background; return true;
                case 198: Column_198_Background = background; return true;
                case 199: Column_199_Background = background; return true;
                // Highest writable background column.
                case 200: Column_200_Background = background; return true;
                // An out-of-range background write returns false and stores nothing, so the brush
                // passed in is not held by this row.
                default: return false;
            }
        }
    }
}
