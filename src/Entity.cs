/*
 * Builds a static catalogue of ML.EntityPair values and a shared lookup list over them. Most
 * entries are read-only properties. Each calls ML.EntityPair.makeEntityPair with its own private
 * static slot passed by ref, a name string starting with '&', a short code string, and one or two
 * icons with optional colours. The Fonts region at the end instead forwards each name to a member
 * of MyFonts. init_Entity runs once, guarded by initOnce, and appends entries to the shared
 * ML.theEntities list. getEntity then searches that list in insertion order. initIcoForPerformance
 * reads a fixed set of getters in one pass. Three public integer tables sit at the top as plain
 * static data.
 */
namespace FenvaTra
{
    /// <summary>
    /// Static class, so every field, table and slot here is shared by all callers for as long as
    /// the type stays loaded, and nothing can be instantiated or overridden.
    /// </summary>
    public static class Entity
    {
        /// <summary>
        /// One-shot guard for init_Entity. It starts true and is cleared before any entry is added,
        /// so only the first call fills ML.theEntities. Because it is public and writable, setting
        /// it back to true makes the next init_Entity call append the same kinds of entries again.
        /// getEntity would keep returning the earlier copies, since it stops at the first match.
        /// </summary>
        public static bool initOnce = true;

        /// <summary>
        /// Two-element array: lines_plus___new[0] is 10 and lines_plus___new[1] is 3. As a public
        /// static array its elements can be overwritten by any caller, and the change is seen
        /// everywhere, because there is only one instance.
        /// </summary>
        public static int    [] lines_plus___new = new int[]{ 10, 3 };
        /// <summary>
        /// Three-dimensional table of shape [3,2,2], read as [group, pair, value]. For example
        /// lines_plus___new2[1,1,0] is the first value of the second pair in the second group, 9.
        /// lines_plus___new2[2,0,1] is 5. GetLength(0) is 3; GetLength(1) and GetLength(2) are both
        /// 2.
        /// </summary>
        public static int[,,] lines_plus___new2 = new int[,,]   { {{ 10, 3}, { 5, 8 }},
                                                                  {{ 13, 8},{ 9, 18 }},
                                                                  {{ 53, 5},{ 59, 58 }} };

        /// <summary>
        /// Rectangular int[,] of 396 rows by 3 columns. C# demands the same count in every inner
        /// brace, so a row of two or four values will not compile. The third column never
        /// decreases, running from 43 to 208 with one, two or three rows per value, so a reader
        /// wanting every row for one value must scan for all rows carrying it rather than index by
        /// it. For example lines_plus_new[0,0] is 115, lines_plus_new[0,2] is 43 and row 1 is
        /// {110,142,44}.
        /// </summary>
        public static int[,] lines_plus_new = new int[,]{{  115,137, 43},
                                                    {  110, 142, 44},
                                                    {  105, 147, 45},
                                                    {  101, 150, 46},
                                                    {   99, 153, 47},
                                                    {   96, 156, 48},
                                                    {   94, 158, 49},
                                                    {   91, 160, 50},
                                                    {   89, 123, 51},{  128, 162, 51},
                                                    {   87, 114, 52},{  138, 164, 52},
                                                    {   85, 107, 53},{  144, 167, 53},
                                                    {   83, 104, 54},{  147, 168, 54},
                                                    {   82, 102, 55},{  149, 169, 55},
                                                    {   80,  98, 56},{  153, 171, 56},
                                                    {   79,  96, 57},{  155, 173, 57},
                                                    {   78,  94, 58},{  157, 173, 58},
                                                    {   76,  92, 59},{  160, 175, 59},
                                                    {   75,  90, 60},{  161, 176, 60},
                                                    {   74,  88, 61},{  163, 178, 61},
                                                    {   72,  86, 62},{  165, 179, 62},
                                                    {   72,  85, 63},{  166, 180, 63},
                                                    {   70,  83, 64},{  168, 181, 64},
                                                    {   69,  82, 65},{  169, 182, 65},
                                                    {   68,  81, 66},{  171, 183, 66},
                                                    {   67,  79, 67},{  172, 184, 67},
                                                    {   66,  78, 68},{  174, 185, 68},
                                                    {   65,  77, 69},{  174, 186, 69},
                                                    {   64,  75, 70},{  176, 187, 70},
                                                    {   64,  74, 71},{  177, 188, 71},
                                                    {   63,  74, 72},{  178, 189, 72},
                                                    {   61,  72, 73},{  179, 190, 73},
                                                    {   61,  71, 74},{  180, 190, 74},
                                                    {   60,  70, 75},{  181, 192, 75},
                                                    {   59,  70, 76},{  182, 192, 76},
                                                    {   59,  69, 77},{  182, 192, 77},
                                                    {   58,  68, 78},{  184, 194, 78},
                                                    {   57,  67, 79},{  184, 194, 79},
                                                    {   57,  66, 80},{  185, 195, 80},
                                                    {   56,  65, 81},{  186, 195, 81},
                                                    {   55,  65, 82},{  186, 196, 82},
                                                    {   55,  64, 83},{  187, 197, 83},
                                                    {   54,  63, 84},{  188, 197, 84},

                                                    {   53,  63, 85},{  120, 130, 85},{  188, 198,  85},
                                                    {   53,  62, 86},{  120, 130, 86},{  189, 198,  86},
                                                    {   53,  62, 87},{  120, 130, 87},{  190, 199,  87},
                                                    {   52,  61, 88},{  120, 130, 88},{  190, 199,  88},
                                                    {   51,  60, 89},{  120, 130, 89},{  191, 200,  89},
                                                    {   51,  60, 90},{  120, 130, 90},{  192, 200,  90},
                                                    {   50,  60, 91},{  120, 130, 91},{  192, 201,  91},
                                                    {   50,  59, 92},{  120, 130, 92},{  193, 201,  92},
                                                    {   50,  58, 93},{  120, 130, 93},{  193, 202,  93},
                                                    {   49,  58, 94},{  120, 130, 94},{  193, 202,  94},
                                                    {   49,  57, 95},{  120, 130, 95},{  194, 203,  95},
                                                    {   48,  57, 96},{  120, 130, 96},{  194, 203,  96},
                                                    {   48,  57, 97},{  120, 130, 97},{  195, 203,  97},
                                                    {   47,  56, 98},{  120, 130, 98},{  195, 204,  98},
                                                    {   47,  56, 99},{  120, 130, 99},{  196, 204,  99},
                                                    {   47,  55,100},{  120, 130,100},{  196, 204, 100},
                                                    {   47,  55,101},{  120, 130,101},{  196, 205, 101},
                                                    {   47,  55,102},{  120, 130,102},{  196, 205, 102},
                                                    {   46,  54,103},{  120, 130,103},{  197, 205, 103},
                                                    {   46,  54,104},{  120, 130,104},{  197, 206, 104},
                                                    {   46,  54,105},{  120, 130,105},{  198, 206, 105},
                                                    {   45,  53,106},{  120, 130,106},{  198, 206, 106},
                                                    {   45,  53,107},{  120, 130,107},{  198, 206, 107},
                                                    {   45,  53,108},{  120, 130,108},{  198, 206, 108},
                                                    {   44,  53,109},{  120, 130,109},{  198, 207, 109},
                                                    {   44,  52,110},{  120, 130,110},{  199, 207, 110},
                                                    {   44,  52,111},{  120, 130,111},{  199, 207, 111},
                                                    {   44,  52,112},{  120, 130,112},{  199, 207, 112},
                                                    {   44,  52,113},{  120, 130,113},{  199, 207, 113},
                                                    {   44,  52,114},{  120, 130,114},{  200, 208, 114},
                                                    {   44,  52,115},{  120, 130,115},{  200, 208, 115},
                                                    {   44,  52,116},{  120, 130,116},{  200, 208, 116},
                                                    {   44,  52,117},{  120, 130,117},{  200, 208, 117},
                                                    {   43,  51,118},{  120, 130,118},{  200, 208, 118},
                                                    {   43,  51,119},{  120, 130,119},{  200, 208, 119},
                                                    {   43,  51,120},{  85, 165,120},{  200, 208, 120},
                                                    {   43,  51,121},{  85, 165,121},{  200, 208, 121},
                                                    {   43,  51,122},{  85, 165,122},{  200, 208, 122},
                                                    {   43,  51,123},{  85, 165,123},{  200, 208, 123},
                                                    {   43,  51,124},{  85, 165,124},{  201, 208, 124},
                                                    {   43,  51,125},{  85, 165,125},{  201, 208, 125},
                                                    {   43,  51,126},{  85, 165,126},{  201, 208, 126},
                                                    {   43,  51,127},{  85, 165,127},{  200, 208, 127},
                                                    {   43,  51,128},{  85, 165,128},{  200, 208, 128},
                                                    {   43,  51,129},{  85, 165,129},{  200, 208, 129},
                                                    {   43,  51,130},{  85, 165,130},{  200, 208, 130},
                                                    {   43,  51,131},{  120, 130,131},{  200, 208, 131},
                                                    {   43,  51,132},{  120, 130,132},{  200, 208, 132},
                                                    {   43,  51,133},{  120, 130,133},{  200, 208, 133},
                                                    {   44,  52,134},{  120, 130,134},{  200, 208, 134},
                                                    {   44,  52,135},{  120, 130,135},{  200, 208, 135},
                                                    {   44,  52,136},{  120, 130,136},{  200, 208, 136},
                                                    {   44,  52,137},{  120, 130,137},{  199, 207, 137},
                                                    {   44,  52,138},{  120, 130,138},{  199, 207, 138},
                                                    {   44,  52,139},{  120, 130,139},{  199, 207, 139},
                                                    {   44,  52,140},{  120, 130,140},{  199, 207, 140},
                                                    {   44,  53,141},{  120, 130,141},{  199, 207, 141},
                                                    {   45,  53,142},{  120, 130,142},{  198, 206, 142},
                                                    {   45,  53,143},{  120, 130,143},{  198, 206, 143},
                                                    {   45,  53,144},{  120, 130,144},{  198, 206, 144},
                                                    {   45,  54,145},{  120, 130,145},{  198, 206, 145},
                                                    {   46,  54,146},{  120, 130,146},{  197, 206, 146},
                                                    {   46,  54,147},{  120, 130,147},{  197, 205, 147},
                                                    {   46,  54,148},{  120, 130,148},{  197, 205, 148},
                                                    {   47,  55,149},{  120, 130,149},{  196, 205, 149},
                                                    {   47,  55,150},{  120, 130,150},{  196, 205, 150},
                                                    {   47,  55,151},{  120, 130,151},{  196, 204, 151},
                                                    {   47,  56,152},{  120, 130,152},{  196, 204, 152},
                                                    {   48,  56,153},{  120, 130,153},{  195, 203, 153},
                                                    {   48,  57,154},{  120, 130,154},{  195, 203, 154},
                                                    {   49,  57,155},{  120, 130,155},{  194, 203, 155},
                                                    {   49,  57,156},{  120, 130,156},{  194, 202, 156},
                                                    {   50,  58,157},{  120, 130,157},{  193, 202, 157},
                                                    {   50,  59,158},{  120, 130,158},{  193, 201, 158},
                                                    {   50,  59,159},{  120, 130,159},{  192, 201, 159},
                                                    {   51,  60,160},{  120, 130,160},{  192, 200, 160},
                                                    {   51,  60,161},{  120, 130,161},{  191, 200, 161},
                                                    {   52,  60,162},{  120, 130,162},{  191, 200, 162},
                                                    {   52,  61,163},{  120, 130,163},{  190, 199, 163},
                                                    {   53,  62,164},{  120, 130,164},{  190, 199, 164},
                                                    {   53,  62,165},{  120, 130,165},{  189, 198, 165},
                                                    {   54,  63,166},{  188, 197, 166},
                                                    {   54,  64,167},{  187, 197, 167},
                                                    {   55,  65,168},{  187, 196, 168},
                                                    {   55,  65,169},{  186, 196, 169},
                                                    {   56,  66,170},{  185, 195, 170},
                                                    {   57,  67,171},{  185, 195, 171},
                                                    {   58,  68,172},{  184, 194, 172},
                                                    {   58,  68,173},{  183, 193, 173},
                                                    {   59,  69,174},{  182, 192, 174},
                                                    {   60,  70,175},{  182, 192, 175},
                                                    {   60,  71,176},{  181, 191, 176},
                                                    {   61,  72,177},{  179, 190, 177},
                                                    {   62,  73,178},{  179, 189, 178},
                                                    {   63,  74,179},{  177, 188, 179},
                                                    {   64,  75,180},{  176, 187, 180},
                                                    {   64,  76,181},{  175, 187, 181},
                                                    {   66,  77,182},{  174, 186, 182},
                                                    {   66,  79,183},{  173, 185, 183},
                                                    {   67,  79,184},{  172, 184, 184},
                                                    {   69,  81,185},{  170, 183, 185},
                                                    {   69,  82,186},{  169, 182, 186},
                                                    {   70,  84,187},{  168, 181, 187},
                                                    {   72,  86,188},{  165, 179, 188},
                                                    {   73,  87,189},{  164, 178, 189},
                                                    {   74,  89,190},{  162, 177, 190},
                                                    {   75,  91,191},{  160, 176, 191},
                                                    {   77,  93,192},{  159, 175, 192},
                                                    {   78,  95,193},{  156, 173, 193},
                                                    {   80,  97,194},{  154, 172, 194},
                                                    {   81,  99,195},{  152, 170, 195},
                                                    {   83, 103,196},{  148, 169, 196},
                                                    {   84, 106,197},{  145, 167, 197},
                                                    {   86, 112,198},{  140, 165, 198},
                                                    {   88, 117,199},{  134, 163, 199},
                                                    {   90, 162,200},
                                                    {   92, 159,201},
                                                    {   94, 157,202},
                                                    {   97, 155,203},
                                                    {  100, 151,204},
                                                    {  103, 148,205},
                                                    {  106, 145,206},
                                                    {  112, 139,207},
                                                    {  118, 133,208} };

        /// <summary>
        /// Private slot for Pct_0, handed to makeEntityPair by ref. The property itself never
        /// assigns it, so whatever it holds between reads is what the callee leaves here. Like
        /// every slot of this reference type, it starts null.
        /// </summary>
        static              ML.EntityPair _Pct_0;
        public static ML.EntityPair Pct_0 { get { return ML.EntityPair.makeEntityPair( ref _Pct_0, "&Pct_0", "\u2b180"
                                  , MyIcons.myIco_percent_outline,   MyColors.Green,
                                    MyIcons.myIco_percent_outline,   MyColors.Black ); } }

        /// <summary>
        /// Each property in this catalogue gets its own slot like this one. Two properties sharing
        /// one slot would both read whatever makeEntityPair last stored through that ref.
        /// </summary>
        static              ML.EntityPair _Pct_25;
        /// <summary>
        /// Same shape as Pct_0. Only the first icon changes, to myIco_percent_20, while the second
        /// pair stays the outline with Black. The five Pct entries therefore differ in their first
        /// icon, name and code.
        /// </summary>
        public static ML.EntityPair Pct_25 { get { return ML.EntityPair.makeEntityPair( ref _Pct_25, "&Pct_25", "\u2b181"
                                  , MyIcons.myIco_percent_20,        MyColors.Green,
                                    MyIcons.myIco_percent_outline,   MyColors.Black ); } }

        static              ML.EntityPair _Pct_50;
        /// <summary>
        /// Pairs myIco_percent_50 with Green; the code's final literal character steps by one from
        /// Pct_0's, giving 0 through 4 across the run.
        /// </summary>
        public static ML.EntityPair Pct_50 { get { return ML.EntityPair.makeEntityPair( ref _Pct_50, "&Pct_50", "\u2b182"
                                  , MyIcons.myIco_percent_50,        MyColors.Green,
                                    MyIcons.myIco_percent_outline,   MyColors.Black ); } }

        static              ML.EntityPair _Pct_75;
        /// <summary>
        /// The icon suffix need not match the property suffix: Pct_75 uses myIco_percent_80, just
        /// as Pct_25 uses myIco_percent_20.
        /// </summary>
        public static ML.EntityPair Pct_75 { get { return ML.EntityPair.makeEntityPair( ref _Pct_75, "&Pct_75", "\u2b183"
                                  , MyIcons.myIco_percent_80,        MyColors.Green,
                                    MyIcons.myIco_percent_outline,   MyColors.Black ); } }

        static              ML.EntityPair _Pct_100;
        /// <summary>
        /// Ends the percentage run; its first icon is myIco_percent_100 and its second pair is
        /// unchanged from the other four.
        /// </summary>
        public static ML.EntityPair Pct_100 { get { return ML.EntityPair.makeEntityPair( ref _Pct_100, "&Pct_100", "\u2b184"
                                  , MyIcons.myIco_percent_100,       MyColors.Green,
                                    MyIcons.myIco_percent_outline,   MyColors.Black ); } }

        /// <summary>
        /// Slot for Working; the three worker entries below each have their own slot even though
        /// they share an icon family.
        /// </summary>
        static              ML.EntityPair _Working;
        /// <summary>
        /// Shortest form: name, code and a single icon, with no colour argument, so the overload
        /// chosen is the one ending in an icon.
        /// </summary>
        public static ML.EntityPair Working { get { return ML.EntityPair.makeEntityPair( ref _Working, "&Working", "\u2b196"
                                  , MyIcons.myIco_worker_working ); } }
        static              ML.EntityPair _Relaxing;
        /// <summary>
        /// Same four-argument form as Working; the code's final literal character is the next one
        /// along.
        /// </summary>
        public static ML.EntityPair Relaxing { get { return ML.EntityPair.makeEntityPair( ref _Relaxing, "&Relaxing", "\u2b197"
                                  , MyIcons.myIco_worker_relaxing ); } }
        static              ML.EntityPair _Sleeping;
        /// <summary>
        /// Adds Gray after the icon, using the one-icon-one-colour form, unlike Working and
        /// Relaxing, which pass no colour at all.
        /// </summary>
        public static ML.EntityPair Sleeping { get { return ML.EntityPair.makeEntityPair( ref _Sleeping, "&Sleeping", "\u2b198",
                                    MyIcons.myIco_worker_sleeping ,MyColors.Gray); } }

        static              ML.EntityPair _Download;
        /// <summary>
        /// Its code string is identical to Info's, so the code alone does not tell these two
        /// entries apart; the name strings do.
        /// </summary>
        public static ML.EntityPair Download { get { return ML.EntityPair.makeEntityPair( ref _Download, "&Download", "\u2b199"
                                  , MyIcons.myIco_download ); } }

        static              ML.EntityPair _Info;
        /// <summary>
        /// Two icon-and-colour pairs like the Pct entries: myIco_info with Green, then
        /// myIco_info_border with Black.
        /// </summary>
        public static ML.EntityPair Info { get { return ML.EntityPair.makeEntityPair( ref _Info, "&Info", "\u2b199"
                                  , MyIcons.myIco_info,          MyColors.Green,
                                    MyIcons.myIco_info_border,   MyColors.Black ); } }

        static              ML.EntityPair _Bug;
        public static ML.EntityPair Bug { get { return ML.EntityPair.makeEntityPair( ref _Bug, "&Bug", "\u2b19A"
                                  , MyIcons.myIco_bug ); } }

        static              ML.EntityPair _Append;
        /// <summary>
        /// Single-icon form; Append has no colour and no second icon.
        /// </summary>
        public static ML.EntityPair Append { get { return ML.EntityPair.makeEntityPair( ref _Append, "&Append", "\u2b19B"
                                  , MyIcons.myIco_append ); } }

        static              ML.EntityPair _Del;
        /// <summary>
        /// Del and Delete are separate entries with different icons and codes; only Delete adds
        /// Red.
        /// </summary>
        public static ML.EntityPair Del { get { return ML.EntityPair.makeEntityPair( ref _Del, "&Del", "\u2b19C"
                                  , MyIcons.myIco_del ); } }

        static              ML.EntityPair _ExtraMenu;
        /// <summary>
        /// Single-icon entry whose code follows Del's by one literal character.
        /// </summary>
        public static ML.EntityPair ExtraMenu { get { return ML.EntityPair.makeEntityPair( ref _ExtraMenu, "&ExtraMenu", "\u2b19D"
                                  , MyIcons.myIco_extra_menu ); } }

        static              ML.EntityPair _Signout;
        /// <summary>
        /// Uses myIco_signin_out, while Signin further down uses myIco_signin, so the two entries
        /// do not share an icon.
        /// </summary>
        public static ML.EntityPair Signout { get { return ML.EntityPair.makeEntityPair( ref _Signout, "&Signout", "\u2b19E"
                                  , MyIcons.myIco_signin_out ); } }

        static              ML.EntityPair _ShowTouches;
        /// <summary>
        /// Shares its code string with Save; the name strings and icons differ.
        /// </summary>
        public static ML.EntityPair ShowTouches { get { return ML.EntityPair.makeEntityPair( ref _ShowTouches, "&ShowTouches", "\u2b19F"
                                  , MyIcons.myIco_show_touches ); } }

        static              ML.EntityPair _Save;
        /// <summary>
        /// Same code as ShowTouches. SaveLg further down reuses this icon with its own code and
        /// slot.
        /// </summary>
        public static ML.EntityPair Save { get { return ML.EntityPair.makeEntityPair( ref _Save, "&Save", "\u2b19F"
                                  , MyIcons.myIco_save ); } }

        static              ML.EntityPair _Create;
        /// <summary>
        /// Single-icon entry; nothing else in the catalogue passes myIco_create.
        /// </summary>
        public static ML.EntityPair Create { get { return ML.EntityPair.makeEntityPair( ref _Create, "&Create", "\u2b1a0"
                                  , MyIcons.myIco_create ); } }

        static              ML.EntityPair _Home;
        /// <summary>
        /// Shares its code with HomeFolder; the two are told apart by name and icon.
        /// </summary>
        public static ML.EntityPair Home { get { return ML.EntityPair.makeEntityPair( ref _Home, "&Home", "\u2b1a1"
                                  , MyIcons.myIco_home ); } }

        static              ML.EntityPair _HomeFolder;
        /// <summary>
        /// Uses myIco_home_folder1, not myIco_home, so it does not duplicate Home's icon.
        /// </summary>
        public static ML.EntityPair HomeFolder { get { return ML.EntityPair.makeEntityPair( ref _HomeFolder, "&HomeFolder", "\u2b1a1"
                                  , MyIcons.myIco_home_folder1 ); } }

        static              ML.EntityPair _Disconnected;
        /// <summary>
        /// Six-argument form: two icons then one colour, here myIco_cloud, myIco_disconnect and
        /// Red. Compare the seven-argument form, where each icon carries its own colour.
        /// </summary>
        public static ML.EntityPair Disconnected { get { return ML.EntityPair.makeEntityPair( ref _Disconnected, "&Disconnected", "\u2b1a2"
                                  , MyIcons.myIco_cloud,    MyIcons.myIco_disconnect,  MyColors.Red ); } }

        static              ML.EntityPair _DupLine;
        /// <summary>
        /// Shares a code with DupLine_Mac; only the icon and name separate the two variants.
        /// </summary>
        public static ML.EntityPair DupLine { get { return ML.EntityPair.makeEntityPair( ref _DupLine, "&DupLine", "\u2b1a3"
                                  , MyIcons.myIco_dupline ); } }

        static              ML.EntityPair _DupLine_Mac;
        /// <summary>
        /// The _Mac variant uses myIco_dupline_mac; nothing in this class chooses between the two.
        /// </summary>
        public static ML.EntityPair DupLine_Mac { get { return ML.EntityPair.makeEntityPair( ref _DupLine_Mac, "&DupLine_Mac", "\u2b1a3"
                                  , MyIcons.myIco_dupline_mac ); } }

        static              ML.EntityPair _Undo;
        /// <summary>
        /// Undo and Redo take consecutive codes and single icons.
        /// </summary>
        public static ML.EntityPair Undo { get { return ML.EntityPair.makeEntityPair( ref _Undo, "&Undo", "\u2b1a4"
                                  , MyIcons.myIco_undo ); } }

        static              ML.EntityPair _Redo;
        /// <summary>
        /// Follows Undo's pattern with myIco_redo; neither passes a colour.
        /// </summary>
        public static ML.EntityPair Redo { get { return ML.EntityPair.makeEntityPair( ref _Redo, "&Redo", "\u2b1a5"
                                  , MyIcons.myIco_redo ); } }

        static              ML.EntityPair _Delete;
        /// <summary>
        /// One icon plus Red: the five-argument form with a colour in place of a second icon. Read
        /// ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Delete { get { return ML.EntityPair.makeEntityPair( ref _Delete, "&Delete", "\u2b1a6"
                                  , MyIcons.myIco_delete, MyColors.Red ); } }

        static              ML.EntityPair _DeleteAll;
        /// <summary>
        /// Shares its code with Delete. It uses the six-argument form, with an outline and a filled
        /// delete-all icon, then Red.
        /// </summary>
        public static ML.EntityPair DeleteAll{ get { return ML.EntityPair.makeEntityPair( ref _DeleteAll, "&DeleteAll", "\u2b1a6"
                                  , MyIcons.myIco_delete_all, MyIcons.myIco_delete_all_filled, MyColors.Red ); } }

        static              ML.EntityPair _BackSpace;
        /// <summary>
        /// Single-icon entry with no colour; the next code in the file skips one step, to
        /// NewPage's.
        /// </summary>
        public static ML.EntityPair BackSpace { get { return ML.EntityPair.makeEntityPair( ref _BackSpace, "&BackSpace", "\u2b1a7"
                                  , MyIcons.myIco_backspace ); } }

        static              ML.EntityPair _NewPage;
        /// <summary>
        /// Shares its code with CopyPage.
        /// </summary>
        public static ML.EntityPair NewPage { get { return ML.EntityPair.makeEntityPair( ref _NewPage, "&NewPage", "\u2b1a9"
                                  , MyIcons.myIco_newpage ); } }

        static              ML.EntityPair _CopyPage;
        /// <summary>
        /// Same code as NewPage, with the copy-page icon.
        /// </summary>
        public static ML.EntityPair CopyPage { get { return ML.EntityPair.makeEntityPair( ref _CopyPage, "&CopyPage", "\u2b1a9"
                                  , MyIcons.myIco_copy_page ); } }

        static              ML.EntityPair _DelPage;
        /// <summary>
        /// Six-argument form: two page icons with Red, the same shape as DeleteAll.
        /// </summary>
        public static ML.EntityPair DelPage { get { return ML.EntityPair.makeEntityPair( ref _DelPage, "&DelPage", "\u2b1aA"
                                  , MyIcons.myIco_delpage, MyIcons.myIco_delpage2, MyColors.Red ); } }

        static              ML.EntityPair _SendBack;
        /// <summary>
        /// Shares its code with NavLeft, so the code alone does not identify this entry.
        /// </summary>
        public static ML.EntityPair SendBack { get { return ML.EntityPair.makeEntityPair( ref _SendBack, "&SendBack", "\u2b1aB"
                                  , MyIcons.myIco_send_back ); } }

        static              ML.EntityPair _NavLeft;
        /// <summary>
        /// Same code as SendBack; NavRight takes the next one.
        /// </summary>
        public static ML.EntityPair NavLeft { get { return ML.EntityPair.makeEntityPair( ref _NavLeft, "&NavLeft", "\u2b1aB"
                                  , MyIcons.myIco_nav_left ); } }

        static              ML.EntityPair _NavRight;
        /// <summary>
        /// Single-icon entry; its 256 counterpart is But_Next further down.
        /// </summary>
        public static ML.EntityPair NavRight { get { return ML.EntityPair.makeEntityPair( ref _NavRight, "&NavRight", "\u2b1aC"
                                  , MyIcons.myIco_nav_right ); } }

        static              ML.EntityPair _Minimize;
        /// <summary>
        /// Minimize, Maximize and Restore take consecutive codes, each with a single icon.
        /// </summary>
        public static ML.EntityPair Minimize { get { return ML.EntityPair.makeEntityPair( ref _Minimize, "&Minimize", "\u2b1aD"
                                  , MyIcons.myIco_minimize ); } }

        static              ML.EntityPair _Maximize;
        /// <summary>
        /// Single-icon entry between Minimize and Restore.
        /// </summary>
        public static ML.EntityPair Maximize { get { return ML.EntityPair.makeEntityPair( ref _Maximize, "&Maximize", "\u2b1aE"
                                  , MyIcons.myIco_maximize ); } }

        static              ML.EntityPair _Restore;
        /// <summary>
        /// Last of the three window-state entries before Close.
        /// </summary>
        public static ML.EntityPair Restore { get { return ML.EntityPair.makeEntityPair( ref _Restore, "&Restore", "\u2b1aF"
                                  , MyIcons.myIco_restore ); } }

        static              ML.EntityPair _Close;
        /// <summary>
        /// Single-icon entry; CloseSm is its small-icon sibling with its own code.
        /// </summary>
        public static ML.EntityPair Close { get { return ML.EntityPair.makeEntityPair( ref _Close, "&Close", "\u2b1b0"
                                  , MyIcons.myIco_close ); } }

        static              ML.EntityPair _CloseSm;
        /// <summary>
        /// Uses myIco_close_sm with the code after Close's.
        /// </summary>
        public static ML.EntityPair CloseSm { get { return ML.EntityPair.makeEntityPair( ref _CloseSm, "&CloseSm", "\u2b1b1"
                                  , MyIcons.myIco_close_sm ); } }

        static              ML.EntityPair _Edit;
        /// <summary>
        /// One of two entries that pass a string, "Edit Menu", after the icon instead of a colour,
        /// so C# overload resolution picks a makeEntityPair overload taking a string there.
        /// Hamburger is the other.
        /// </summary>
        public static ML.EntityPair Edit { get { return ML.EntityPair.makeEntityPair( ref _Edit, "&Edit", "\u2b1b2", MyIcons.myIco_edit, "Edit Menu"); } }

        static              ML.EntityPair _ScrollUp;
        /// <summary>
        /// ScrollUp, ScrollDown and ScrollDrag take three consecutive codes.
        /// </summary>
        public static ML.EntityPair ScrollUp { get { return ML.EntityPair.makeEntityPair( ref _ScrollUp, "&ScrollUp", "\u2b1b3"
                                  , MyIcons.myIco_scrollup ); } }
        static              ML.EntityPair _ScrollDown;
        /// <summary>
        /// Single-icon entry between ScrollUp and ScrollDrag.
        /// </summary>
        public static ML.EntityPair ScrollDown { get { return ML.EntityPair.makeEntityPair( ref _ScrollDown, "&ScrollDown", "\u2b1b4"
                                  , MyIcons.myIco_scrolldown ); } }
        static              ML.EntityPair _ScrollDrag;
        /// <summary>
        /// Single-icon entry ending the scroll run.
        /// </summary>
        public static ML.EntityPair ScrollDrag { get { return ML.EntityPair.makeEntityPair( ref _ScrollDrag, "&ScrollDrag", "\u2b1b5"
                                  , MyIcons.myIco_scrolldrag ); } }

        static              ML.EntityPair _EditReq;
        /// <summary>
        /// Shares its code with EditReq_lg; the _lg entry swaps in the large icon.
        /// </summary>
        public static ML.EntityPair EditReq { get { return ML.EntityPair.makeEntityPair( ref _EditReq, "&EditReq", "\u2b1b6"
                                  , MyIcons.myIco_edit_request ); } }

        static              ML.EntityPair _EditReq_lg;
        /// <summary>
        /// Same code as EditReq with myIco_edit_request_lg; EditOff_lg below also starts with that
        /// icon.
        /// </summary>
        public static ML.EntityPair EditReq_lg { get { return ML.EntityPair.makeEntityPair( ref _EditReq_lg, "&EditReq_lg", "\u2b1b6"
                                  , MyIcons.myIco_edit_request_lg ); } }

        static              ML.EntityPair _EditOff;
        /// <summary>
        /// Six-argument form: edit-off icon, delete icon, Red. Its code is shared by nine entries,
        /// from here through HideLines_off.
        /// </summary>
        public static ML.EntityPair EditOff { get { return ML.EntityPair.makeEntityPair( ref _EditOff, "&EditOff", "\u2b1b7"
                                  , MyIcons.myIco_edit_off, MyIcons.myIco_delete, MyColors.Red ); } }

        static              ML.EntityPair _EditOff_lg;
        /// <summary>
        /// Starts from myIco_edit_request_lg rather than an edit-off icon, adding myIco_delete_lg
        /// and Red. Same code as EditOff.
        /// </summary>
        public static ML.EntityPair EditOff_lg { get { return ML.EntityPair.makeEntityPair( ref _EditOff_lg, "&EditOff_lg", "\u2b1b7"
                                  , MyIcons.myIco_edit_request_lg, MyIcons.myIco_delete_lg, MyColors.Red ); } }

        static              ML.EntityPair _Camera;
        /// <summary>
        /// Same code as the EditOff group, with one camera icon and no colour.
        /// </summary>
        public static ML.EntityPair Camera { get { return ML.EntityPair.makeEntityPair( ref _Camera, "&Camera", "\u2b1b7"
                                  , MyIcons.myIco_camera ); } }

        static              ML.EntityPair _ListReset;
        /// <summary>
        /// Pairs myIco_list with myIco_file_delete_1 and Red. That second icon is also used by
        /// But_FileDelete.
        /// </summary>
        public static ML.EntityPair ListReset { get { return ML.EntityPair.makeEntityPair( ref _ListReset, "&ListReset", "\u2b1b7"
                                  , MyIcons.myIco_list, MyIcons.myIco_file_delete_1, MyColors.Red ); } }

        static              ML.EntityPair _ToolTipTgl;
        /// <summary>
        /// Single-icon tooltip entry; ToolTipTgl_off adds a cross and Red on top of the same first
        /// icon.
        /// </summary>
        public static ML.EntityPair ToolTipTgl   { get { return ML.EntityPair.makeEntityPair( ref _ToolTipTgl  , "&ToolTipTgl", "\u2b1b7"
                                  , MyIcons.myIco_tool_tip ); } }

        static              ML.EntityPair _ToolTipTgl_l;
        /// <summary>
        /// Backed by _ToolTipTgl_l and using myIco_tool_tip_l. It still shares the group's code.
        /// </summary>
        public static ML.EntityPair ToolTipTgl_L { get { return ML.EntityPair.makeEntityPair( ref _ToolTipTgl_l, "&ToolTipTgl_;", "\u2b1b7"
                                  , MyIcons.myIco_tool_tip_l ); } }

        static              ML.EntityPair _ToolTipTgl_off;
        /// <summary>
        /// Six-argument form built from ToolTipTgl's icon plus myIco_delete_cross and Red.
        /// </summary>
        public static ML.EntityPair ToolTipTgl_off{ get { return ML.EntityPair.makeEntityPair( ref _ToolTipTgl_off, "&ToolTipTgl_off", "\u2b1b7"
                                  , MyIcons.myIco_tool_tip, MyIcons.myIco_delete_cross, MyColors.Red ); } }

        static              ML.EntityPair _HideLines;
        /// <summary>
        /// Single icon; HideLines_off reuses it with a cross and Red.
        /// </summary>
        public static ML.EntityPair HideLines    { get { return ML.EntityPair.makeEntityPair( ref _HideLines, "&HideLines", "\u2b1b7"
                                  , MyIcons.myIco_hide_lines ); } }

        static              ML.EntityPair _HideLines_off;
        /// <summary>
        /// Same pattern as ToolTipTgl_off: base icon, myIco_delete_cross, Red. It is the last of
        /// the nine entries sharing this code.
        /// </summary>
        public static ML.EntityPair HideLines_off{ get { return ML.EntityPair.makeEntityPair( ref _HideLines_off, "&HideLines_off", "\u2b1b7"
                                  , MyIcons.myIco_hide_lines, MyIcons.myIco_delete_cross, MyColors.Red ); } }

        static              ML.EntityPair _DrawLine;
        /// <summary>
        /// Single-icon entry; its code is the next after the shared EditOff group code.
        /// </summary>
        public static ML.EntityPair DrawLine { get { return ML.EntityPair.makeEntityPair( ref _DrawLine, "&DrawLine", "\u2b1b8"
                                  , MyIcons.myIco_drawline ); } }

        static              ML.EntityPair _AddMsg;
        /// <summary>
        /// Single-icon entry with the next code.
        /// </summary>
        public static ML.EntityPair AddMsg { get { return ML.EntityPair.makeEntityPair( ref _AddMsg, "&AddMsg", "\u2b1b9"
                                  , MyIcons.myIco_addmsg ); } }

        static              ML.EntityPair _Clear;
        /// <summary>
        /// Single icon. But_Clear further down is a separate entry using the 256 icon.
        /// </summary>
        public static ML.EntityPair Clear { get { return ML.EntityPair.makeEntityPair( ref _Clear, "&Clear", "\u2b1bA"
                                  , MyIcons.myIco_clear ); } }

        static              ML.EntityPair _Distributive;
        /// <summary>
        /// The name argument, "&amp;Dist", is independent of the property name. Only the argument
        /// reaches makeEntityPair.
        /// </summary>
        public static ML.EntityPair Distributive { get { return ML.EntityPair.makeEntityPair( ref _Distributive, "&Dist", "\u2b1bB"
                                  , MyIcons.myIco_distributive ); } }

        static              ML.EntityPair _EmptySpace;
        /// <summary>
        /// Named "&amp;EmptySpc" in the call. It appears twice in initIcoForPerformance's array, so
        /// it is read twice there.
        /// </summary>
        public static ML.EntityPair EmptySpace   { get { return ML.EntityPair.makeEntityPair( ref _EmptySpace, "&EmptySpc", "\u2b1bC"
                                  , MyIcons.myIco_empty ); } }

        static              ML.EntityPair _QuitApp;
        /// <summary>
        /// Uses myIco_close_app, distinct from Close and CloseSm.
        /// </summary>
        public static ML.EntityPair QuitApp      { get { return ML.EntityPair.makeEntityPair( ref _QuitApp, "&QuitApp", "\u2b1bD"
                                  , MyIcons.myIco_close_app ); } }

        static              ML.EntityPair _Keyboard;
        /// <summary>
        /// Single-icon entry; KeyboardBack and KeyboardOff use keyboard-off icons instead.
        /// </summary>
        public static ML.EntityPair Keyboard     { get { return ML.EntityPair.makeEntityPair( ref _Keyboard, "&Keyboard", "\u2b1bE"
                                  , MyIcons.myIco_keyboard ); } }

        static              ML.EntityPair _KeyboardBack;
        /// <summary>
        /// Same code and same icon as ThumbClose; only the name string and slot differ.
        /// </summary>
        public static ML.EntityPair KeyboardBack { get { return ML.EntityPair.makeEntityPair( ref _KeyboardBack, "&KeyboardBack", "\u2c002"
                                  , MyIcons.myIco_keyboard_off_sm ); } }

        static              ML.EntityPair _File;
        /// <summary>
        /// Inside Entity a bare File resolves to this property before any type of that name, so
        /// code in this class needing System.IO.File must qualify it.
        /// </summary>
        public static ML.EntityPair File         { get { return ML.EntityPair.makeEntityPair( ref _File, "&File", "\u2b1bF"
                                  , MyIcons.myIco_file ); } }

        static              ML.EntityPair _Cloud;
        /// <summary>
        /// The same myIco_cloud icon is also the first icon of Disconnected.
        /// </summary>
        public static ML.EntityPair Cloud        { get { return ML.EntityPair.makeEntityPair( ref _Cloud, "&Cloud", "\u2b1c0"
                                  , MyIcons.myIco_cloud ); } }

        static              ML.EntityPair _Window;
        /// <summary>
        /// Window, Cascade, Tile and SideBySide take four consecutive codes.
        /// </summary>
        public static ML.EntityPair Window       { get { return ML.EntityPair.makeEntityPair( ref _Window, "&Window", "\u2b1c1"
                                  , MyIcons.myIco_window ); } }

        static              ML.EntityPair _Cascade;
        /// <summary>
        /// Single-icon entry in the window-layout run.
        /// </summary>
        public static ML.EntityPair Cascade      { get { return ML.EntityPair.makeEntityPair( ref _Cascade, "&Cascade", "\u2b1c2"
                                  , MyIcons.myIco_cascade ); } }

        static              ML.EntityPair _Tile;
        /// <summary>
        /// Single-icon entry; the run continues to SideBySide.
        /// </summary>
        public static ML.EntityPair Tile         { get { return ML.EntityPair.makeEntityPair( ref _Tile, "&Tile", "\u2b1c3"
                                  , MyIcons.myIco_tile ); } }

        static              ML.EntityPair _SideBySide;
        /// <summary>
        /// Last of the window-layout run.
        /// </summary>
        public static ML.EntityPair SideBySide   { get { return ML.EntityPair.makeEntityPair( ref _SideBySide, "&SideBySide", "\u2b1c4"
                                  , MyIcons.myIco_side_by_side ); } }

        static              ML.EntityPair _SharePeople;
        /// <summary>
        /// Shares its code with Contacts and Contacts_lg.
        /// </summary>
        public static ML.EntityPair SharePeople   { get { return ML.EntityPair.makeEntityPair( ref _SharePeople, "&SharePeople", "\u2b1c5"
                                  , MyIcons.myIco_share_peaple ); } }

        static              ML.EntityPair _Contacts;
        /// <summary>
        /// Same code as SharePeople, with the 256 contacts icon.
        /// </summary>
        public static ML.EntityPair Contacts     { get { return ML.EntityPair.makeEntityPair( ref _Contacts, "&Contacts", "\u2b1c5"
                                  , MyIcons.myIco_contacts_256 ); } }

        static              ML.EntityPair _Contacts_lg;
        /// <summary>
        /// Large contacts icon on the same shared code.
        /// </summary>
        public static ML.EntityPair Contacts_lg  { get { return ML.EntityPair.makeEntityPair( ref _Contacts_lg, "&Contacts_lg", "\u2b1c5"
                                  , MyIcons.myIco_contacts_256_lg ); } }

        static              ML.EntityPair _SaveLg;
        /// <summary>
        /// Reuses myIco_save, the same icon as Save, under its own code and slot.
        /// </summary>
        public static ML.EntityPair SaveLg       { get { return ML.EntityPair.makeEntityPair( ref _SaveLg, "&SaveLg", "\u2b1c6"
                                  , MyIcons.myIco_save ); } }

        static              ML.EntityPair _ChatLg;
        /// <summary>
        /// Single-icon entry with the code after SaveLg's.
        /// </summary>
        public static ML.EntityPair ChatLg       { get { return ML.EntityPair.makeEntityPair( ref _ChatLg, "&ChatLg", "\u2b1c7"
                                  , MyIcons.myIco_chat ); } }

        static              ML.EntityPair _Signin;
        /// <summary>
        /// Uses myIco_signin; Signout uses a different icon.
        /// </summary>
        public static ML.EntityPair Signin       { get { return ML.EntityPair.makeEntityPair( ref _Signin, "&Signin", "\u2b1c8"
                                  , MyIcons.myIco_signin ); } }

        static              ML.EntityPair _Settings;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Settings     { get { return ML.EntityPair.makeEntityPair( ref _Settings, "&Settings", "\u2b1c9"
                                  , MyIcons.myIco_settings ); } }

        static              ML.EntityPair _System;
        /// <summary>
        /// Inside Entity the simple name System resolves to this property before the System
        /// namespace, so code in this class that needs the namespace must write global::System.
        /// </summary>
        public static ML.EntityPair System       { get { return ML.EntityPair.makeEntityPair( ref _System, "&System", "\u2b1cA"
                                  , MyIcons.myIco_system ); } }

        static              ML.EntityPair _Factor;
        /// <summary>
        /// Single-icon entry; the codes skip ahead here from Factor to Register.
        /// </summary>
        public static ML.EntityPair Factor       { get { return ML.EntityPair.makeEntityPair( ref _Factor, "&Factor", "\u2b1cC"
                                  , MyIcons.myIco_factor ); } }

        static              ML.EntityPair _Register;
        /// <summary>
        /// Register and AddUsers both pass myIco_register and differ only in name and code.
        /// </summary>
        public static ML.EntityPair Register     { get { return ML.EntityPair.makeEntityPair( ref _Register, "&Register", "\u2b1cF"
                                  , MyIcons.myIco_register ); } }

        static              ML.EntityPair _AddUsers;
        /// <summary>
        /// Same icon as Register, with the next code.
        /// </summary>
        public static ML.EntityPair AddUsers     { get { return ML.EntityPair.makeEntityPair( ref _AddUsers, "&AddUsers", "\u2b1d0"
                                  , MyIcons.myIco_register ); } }

        static              ML.EntityPair _About;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair About       { get { return ML.EntityPair.makeEntityPair( ref _About, "&About", "\u2b1d1"
                                  , MyIcons.myIco_about ); } }

        static              ML.EntityPair _DebugFile;
        /// <summary>
        /// Single-icon entry with the next code.
        /// </summary>
        public static ML.EntityPair DebugFile   { get { return ML.EntityPair.makeEntityPair( ref _DebugFile, "&DebugFile", "\u2b1d2"
                                  , MyIcons.myIco_debug_file ); } }

        static              ML.EntityPair _Reset;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Reset       { get { return ML.EntityPair.makeEntityPair( ref _Reset, "&Reset", "\u2b1d3"
                                  , MyIcons.myIco_reset ); } }

        static              ML.EntityPair _ReadOnly;
        /// <summary>
        /// Six-argument form: two read-only icons and Red.
        /// </summary>
        public static ML.EntityPair ReadOnly    { get { return ML.EntityPair.makeEntityPair( ref _ReadOnly, "&ReadOnly", "\u2b1d4"
                                  , MyIcons.myIco_read_only, MyIcons.myIco_read_only2, MyColors.Red); } }

        static              ML.EntityPair _Editable;
        /// <summary>
        /// Single-icon entry paired in code order with ReadOnly.
        /// </summary>
        public static ML.EntityPair Editable    { get { return ML.EntityPair.makeEntityPair( ref _Editable, "&Editable", "\u2b1d5"
                                  , MyIcons.myIco_editable ); } }

        static              ML.EntityPair _Hamburger;
        /// <summary>
        /// The second entry passing a string, "Menu", after the icon rather than a colour.
        /// </summary>
        public static ML.EntityPair Hamburger   { get { return ML.EntityPair.makeEntityPair( ref _Hamburger, "&Hamburger", "\u2b1d6"
                                  , MyIcons.myIco_hamburger, "Menu" ); } }

        static              ML.EntityPair _Shift;
        /// <summary>
        /// Shift, ShiftLock and Lock share one code. UnShift further down reuses this icon under
        /// its own code.
        /// </summary>
        public static ML.EntityPair Shift       { get { return ML.EntityPair.makeEntityPair( ref _Shift, "&Shift", "\u2b1d7"
                                  , MyIcons.myIco_shift  ); } }

        static              ML.EntityPair _ShiftLock;
        /// <summary>
        /// Same icon and same code as Shift; only the name string and slot separate them.
        /// </summary>
        public static ML.EntityPair ShiftLock   { get { return ML.EntityPair.makeEntityPair( ref _ShiftLock, "&ShiftLock", "\u2b1d7"
                                  , MyIcons.myIco_shift ); } }

        static              ML.EntityPair _Lock;
        /// <summary>
        /// Shares the Shift code but uses myIco_lock.
        /// </summary>
        public static ML.EntityPair Lock      { get { return ML.EntityPair.makeEntityPair( ref _Lock, "&Lock", "\u2b1d7"
                                  , MyIcons.myIco_lock ); } }

        static              ML.EntityPair _Enter;
        /// <summary>
        /// Single-icon entry, read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Enter       { get { return ML.EntityPair.makeEntityPair( ref _Enter, "&Enter", "\u2b1d8"
                                  , MyIcons.myIco_enter ); } }

        static              ML.EntityPair _Symbols;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Symbols     { get { return ML.EntityPair.makeEntityPair( ref _Symbols, "&Symbols", "\u2b1d9"
                                  , MyIcons.myIco_symbols ); } }

        static              ML.EntityPair _KeyboardOff;
        /// <summary>
        /// Shares its code with DirBack.
        /// </summary>
        public static ML.EntityPair KeyboardOff { get { return ML.EntityPair.makeEntityPair( ref _KeyboardOff, "&KeyboardOff", "\u2b1dA"
                                  , MyIcons.myIco_keyboard_off ); } }

        static              ML.EntityPair _DirBack;
        /// <summary>
        /// Same code as KeyboardOff, with the directory-back icon.
        /// </summary>
        public static ML.EntityPair DirBack     { get { return ML.EntityPair.makeEntityPair( ref _DirBack, "&DirBack", "\u2b1dA"
                                  , MyIcons.myIco_dir_back ); } }

        static              ML.EntityPair _Flip;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Flip        { get { return ML.EntityPair.makeEntityPair( ref _Flip, "&Flip", "\u2b1dB"
                                  , MyIcons.myIco_flip ); } }

        static              ML.EntityPair _Trash;
        /// <summary>
        /// Shares its code with EmptyTrash. Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Trash       { get { return ML.EntityPair.makeEntityPair( ref _Trash, "&Trash", "\u2b1dC"
                                  , MyIcons.myIco_trash ); } }

        static              ML.EntityPair _EmptyTrash;
        /// <summary>
        /// Same code as Trash with myIco_empty_trash.
        /// </summary>
        public static ML.EntityPair EmptyTrash  { get { return ML.EntityPair.makeEntityPair( ref _EmptyTrash, "&EmptyTrash", "\u2b1dC"
                                  , MyIcons.myIco_empty_trash ); } }

        static              ML.EntityPair _EquationSum;
        /// <summary>
        /// Six-argument form: two equation-sum icons and Red.
        /// </summary>
        public static ML.EntityPair EquationSum { get { return ML.EntityPair.makeEntityPair( ref _EquationSum, "&EquationSum", "\u2b1dD"
                                  , MyIcons.myIco_equation_sum, MyIcons.myIco_equation_sum2, MyColors.Red ); } }

        static              ML.EntityPair _ResizeLeft;
        /// <summary>
        /// ResizeLeft and ResizeRight take consecutive codes.
        /// </summary>
        public static ML.EntityPair ResizeLeft  { get { return ML.EntityPair.makeEntityPair( ref _ResizeLeft, "&ResizeLeft", "\u2b1dE"
                                  , MyIcons.myIco_resize_left ); } }

        static              ML.EntityPair _ResizeRight;
        /// <summary>
        /// Single-icon entry ending the pair.
        /// </summary>
        public static ML.EntityPair ResizeRight { get { return ML.EntityPair.makeEntityPair( ref _ResizeRight, "&ResizeRight", "\u2b1dF"
                                  , MyIcons.myIco_resize_right ); } }

        static              ML.EntityPair _But_Attach;
        /// <summary>
        /// The But_ properties pass names beginning "&amp;Button", so the property prefix and the
        /// name string prefix differ. But_FileCut is the exception.
        /// </summary>
        public static ML.EntityPair But_Attach { get { return ML.EntityPair.makeEntityPair( ref _But_Attach, "&ButtonAttach", "\u2b1e0"
                                  , MyIcons.myIco_attach_256 ); } }

        static              ML.EntityPair _But_Send;
        /// <summary>
        /// Single 256 icon; no colour.
        /// </summary>
        public static ML.EntityPair But_Send { get { return ML.EntityPair.makeEntityPair( ref _But_Send, "&ButtonSend", "\u2b1e1"
                                  , MyIcons.myIco_send_256 ); } }

        static              ML.EntityPair _But_Clear;
        /// <summary>
        /// Separate from Clear: different slot, name, code and icon.
        /// </summary>
        public static ML.EntityPair But_Clear { get { return ML.EntityPair.makeEntityPair( ref _But_Clear, "&ButtonClear", "\u2b1e2"
                                  , MyIcons.myIco_clear_256 ); } }

        static              ML.EntityPair _But_Pdf;
        /// <summary>
        /// Six-argument form: plain and red PDF icons, then Red.
        /// </summary>
        public static ML.EntityPair But_Pdf { get { return ML.EntityPair.makeEntityPair( ref _But_Pdf, "&ButtonPdf", "\u2b1e3"
                                  , MyIcons.myIco_pdf, MyIcons.myIco_pdf_red,  MyColors.Red ); } }

        static              ML.EntityPair _But_Search;
        /// <summary>
        /// Single-icon entry with the 256 search icon.
        /// </summary>
        public static ML.EntityPair But_Search { get { return ML.EntityPair.makeEntityPair( ref _But_Search, "&ButtonSearch", "\u2b1e4"
                                  , MyIcons.myIco_search_256 ); } }

        static              ML.EntityPair _But_File;
        /// <summary>
        /// Uses the 256 file icon, not myIco_file as File does.
        /// </summary>
        public static ML.EntityPair But_File { get { return ML.EntityPair.makeEntityPair( ref _But_File, "&ButtonFile", "\u2b1e5"
                                  , MyIcons.myIco_file_256 ); } }

        static              ML.EntityPair _But_Back;
        /// <summary>
        /// Reuses the 256 nav-left icon; NavLeft itself uses the small one.
        /// </summary>
        public static ML.EntityPair But_Back { get { return ML.EntityPair.makeEntityPair( ref _But_Back, "&ButtonBack", "\u2b1e6"
                                  , MyIcons.myIco_nav_left_256 ); } }

        static              ML.EntityPair _But_Next;
        /// <summary>
        /// Counterpart of But_Back with the 256 nav-right icon.
        /// </summary>
        public static ML.EntityPair But_Next { get { return ML.EntityPair.makeEntityPair( ref _But_Next, "&ButtonNext", "\u2b1e7"
                                  , MyIcons.myIco_nav_right_256 ); } }

        static              ML.EntityPair _But_EmptyBox;
        /// <summary>
        /// Empty and filled box entries take consecutive codes, each with a single icon.
        /// </summary>
        public static ML.EntityPair But_EmptyBox { get { return ML.EntityPair.makeEntityPair( ref _But_EmptyBox, "&ButtonEmptyBox", "\u2b1e8"
                                  , MyIcons.myIco_box_empty ); } }

        static              ML.EntityPair _But_FilledBox;
        /// <summary>
        /// Filled variant with the next code.
        /// </summary>
        public static ML.EntityPair But_FilledBox { get { return ML.EntityPair.makeEntityPair( ref _But_FilledBox, "&ButtonFilledBox", "\u2b1e9"
                                  , MyIcons.myIco_box_filled ); } }

        static              ML.EntityPair _But_FilePaste;
        /// <summary>
        /// Single-icon file-paste entry.
        /// </summary>
        public static ML.EntityPair But_FilePaste { get { return ML.EntityPair.makeEntityPair( ref _But_FilePaste, "&ButtonFilePaste", "\u2b1eA"
                                  , MyIcons.myIco_file_paste_256 ); } }
        static              ML.EntityPair _But_FileOpen;
        /// <summary>
        /// Single-icon entry with the next code.
        /// </summary>
        public static ML.EntityPair But_FileOpen { get { return ML.EntityPair.makeEntityPair( ref _But_FileOpen, "&ButtonFileOpen", "\u2b1eB"
                                  , MyIcons.myIco_file_open_256 ); } }

        static              ML.EntityPair _But_FileDelete;
        /// <summary>
        /// Six-argument form; the getter body breaks across lines, which changes nothing.
        /// </summary>
        public static ML.EntityPair But_FileDelete { get
            { return ML.EntityPair.makeEntityPair( ref _But_FileDelete, "&ButtonFileDelete", "\u2b1eC"
                                  , MyIcons.myIco_file_delete_256, MyIcons.myIco_file_delete_1, MyColors.Red ); } }

        static              ML.EntityPair _But_Dir;
        /// <summary>
        /// Uses myIco_dir_delete_256 as its only icon.
        /// </summary>
        public static ML.EntityPair But_Dir { get
            { return ML.EntityPair.makeEntityPair( ref _But_Dir, "&ButtonDir", "\u2b1eD"
                                  , MyIcons.myIco_dir_delete_256 ); } }

        static              ML.EntityPair _But_FileRename;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair But_FileRename { get { return ML.EntityPair.makeEntityPair( ref _But_FileRename, "&ButtonFileRename", "\u2b1eE"
                                  , MyIcons.myIco_file_rename_256 ); } }
        static              ML.EntityPair _But_FileNew;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair But_FileNew { get { return ML.EntityPair.makeEntityPair( ref _But_FileNew, "&ButtonFileNew", "\u2b1eF"
                                  , MyIcons.myIco_file_new_256 ); } }

        static              ML.EntityPair _But_FileNewDir;
        /// <summary>
        /// Shares its code with But_FileExport and But_FileImport.
        /// </summary>
        public static ML.EntityPair But_FileNewDir { get { return ML.EntityPair.makeEntityPair( ref _But_FileNewDir, "&ButtonFileNewDir", "\u2b1f0"
                                  , MyIcons.myIco_file_newDir_256 ); } }

        static              ML.EntityPair _But_FileExport;
        /// <summary>
        /// Same code as But_FileNewDir.
        /// </summary>
        public static ML.EntityPair But_FileExport { get { return ML.EntityPair.makeEntityPair( ref _But_FileExport, "&ButtonFileExport", "\u2b1f0"
                                  , MyIcons.myIco_file_export_256 ); } }

        static              ML.EntityPair _But_FileImport;
        /// <summary>
        /// Third entry on that shared code.
        /// </summary>
        public static ML.EntityPair But_FileImport { get { return ML.EntityPair.makeEntityPair( ref _But_FileImport, "&ButtonFileImport", "\u2b1f0"
                                  , MyIcons.myIco_file_import_256 ); } }

        static              ML.EntityPair _But_FileCopy;
        /// <summary>
        /// Single-icon entry with the next code.
        /// </summary>
        public static ML.EntityPair But_FileCopy { get { return ML.EntityPair.makeEntityPair( ref _But_FileCopy, "&ButtonFileCopy", "\u2b1f1"
                                  , MyIcons.myIco_file_copy_256 ); } }

        static              ML.EntityPair _But_Escape;
        /// <summary>
        /// Single-icon entry using myIco_escape.
        /// </summary>
        public static ML.EntityPair But_Escape  { get { return ML.EntityPair.makeEntityPair( ref _But_Escape, "&ButtonEscape", "\u2b1f2"
                                  , MyIcons.myIco_escape ); } }

        static              ML.EntityPair _But_Editor;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair But_Editor  { get { return ML.EntityPair.makeEntityPair( ref _But_Editor, "&ButtonEditor", "\u2b1f3"
                                  , MyIcons.myIco_editor_256 ); } }

        static              ML.EntityPair _TabKey;
        /// <summary>
        /// Single-icon entry written across lines like But_FileDelete.
        /// </summary>
        public static ML.EntityPair TabKey      { get
            { return ML.EntityPair.makeEntityPair( ref _TabKey, "&TabKey", "\u2b1f4"
                                  , MyIcons.myIco_tab ); } }
        static              ML.EntityPair _User;
        /// <summary>
        /// Single-icon entry with the code after TabKey's.
        /// </summary>
        public static ML.EntityPair User      { get
            { return ML.EntityPair.makeEntityPair( ref _User, "&User", "\u2b1f5"
                                  , MyIcons.myIco_user ); } }

        static              ML.EntityPair _NavLeftKybrd;
        /// <summary>
        /// The same icon is reused by ThumbLeft under a different code.
        /// </summary>
        public static ML.EntityPair NavLeftKybrd { get { return ML.EntityPair.makeEntityPair( ref _NavLeftKybrd, "&NavLeftKybrd", "\u2b1f6"
                                  , MyIcons.myIco_nav_left_kybrd_256 ); } }

        static              ML.EntityPair _NavRightKybrd;
        /// <summary>
        /// The same icon is reused by ThumbRight.
        /// </summary>
        public static ML.EntityPair NavRightKybrd{ get { return ML.EntityPair.makeEntityPair( ref _NavRightKybrd, "&NavRightKybrd", "\u2b1f7"
                                  , MyIcons.myIco_nav_right_kybrd_256 ); } }

        static              ML.EntityPair _RowInc;
        /// <summary>
        /// RowInc, RowDec and PassEdit share one code.
        /// </summary>
        public static ML.EntityPair RowInc       { get { return ML.EntityPair.makeEntityPair( ref _RowInc, "&RowInc", "\u2b1fE"
                                  , MyIcons.myIco_row_inc ); } }
        static              ML.EntityPair _RowDec;
        /// <summary>
        /// Same code as RowInc with myIco_row_dec.
        /// </summary>
        public static ML.EntityPair RowDec       { get { return ML.EntityPair.makeEntityPair( ref _RowDec, "&RowDec", "\u2b1fE"
                                  , MyIcons.myIco_row_dec ); } }

        static              ML.EntityPair _PassEdit;
        /// <summary>
        /// Third entry on the shared code.
        /// </summary>
        public static ML.EntityPair PassEdit     { get { return ML.EntityPair.makeEntityPair( ref _PassEdit, "&PassEdit", "\u2b1fE"
                                  , MyIcons.myIco_pass_edit ); } }

        static              ML.EntityPair _Cancel;
        /// <summary>
        /// Single-icon entry, read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Cancel       { get { return ML.EntityPair.makeEntityPair( ref _Cancel, "&Cancel", "\u2b1fF"
                                  , MyIcons.myIco_cancel ); } }

        static              ML.EntityPair _DeleteItem;
        /// <summary>
        /// One icon plus Red. Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair DeleteItem   { get { return ML.EntityPair.makeEntityPair( ref _DeleteItem, "&DeleteItem", "\u2ba00"
                                  , MyIcons.myIco_delete_item_1, MyColors.Red ); } }

        static              ML.EntityPair _Check_X;
        /// <summary>
        /// Same icon as DeleteItem with Black, so only the colour argument and code differ.
        /// </summary>
        public static ML.EntityPair Check_X      { get { return ML.EntityPair.makeEntityPair( ref _Check_X, "&Check_X", "\u2ba02"
                                  , MyIcons.myIco_delete_item_1, MyColors.Black ); } }

        static              ML.EntityPair _Eraser;
        /// <summary>
        /// The name argument is "&amp;Erase", shorter than the property name.
        /// </summary>
        public static ML.EntityPair Eraser       { get { return ML.EntityPair.makeEntityPair( ref _Eraser, "&Erase", "\u2ba03"
                                  , MyIcons.myIco_eraser ); } }

        static              ML.EntityPair _NotEraser;
        /// <summary>
        /// Six-argument form: eraser icon, delete-item icon, Red.
        /// </summary>
        public static ML.EntityPair NotEraser    { get { return ML.EntityPair.makeEntityPair( ref _NotEraser, "&NotErase", "\u2ba04"
                                  , MyIcons.myIco_eraser, MyIcons.myIco_delete_item_1, MyColors.Red ); } }

        static              ML.EntityPair _Pencil;
        /// <summary>
        /// Single-icon entry; NotPencil overlays it the way NotEraser overlays Eraser.
        /// </summary>
        public static ML.EntityPair Pencil       { get { return ML.EntityPair.makeEntityPair( ref _Pencil, "&Pencil", "\u2ba05"
                                  , MyIcons.myIco_pencil ); } }

        static              ML.EntityPair _NotPencil;
        /// <summary>
        /// Six-argument form built on myIco_pencil.
        /// </summary>
        public static ML.EntityPair NotPencil    { get { return ML.EntityPair.makeEntityPair( ref _NotPencil, "&NotPencil", "\u2ba06"
                                  , MyIcons.myIco_pencil, MyIcons.myIco_delete_item_1, MyColors.Red ); } }

        static              ML.EntityPair _Pencil_1;
        /// <summary>
        /// Passes null in the colour slot of the six-argument form. myIco_pencil_0 is the second
        /// icon of all four Pencil_n entries.
        /// </summary>
        public static ML.EntityPair Pencil_1     { get { return ML.EntityPair.makeEntityPair( ref _Pencil_1, "&Pencil_1", "\u2ba07"
                                  , MyIcons.myIco_pencil_1, MyIcons.myIco_pencil_0, null ); } }

        static              ML.EntityPair _Pencil_2;
        /// <summary>
        /// Same shape as Pencil_1 with myIco_pencil_2 and the next code.
        /// </summary>
        public static ML.EntityPair Pencil_2     { get { return ML.EntityPair.makeEntityPair( ref _Pencil_2, "&Pencil_2", "\u2ba08"
                                  , MyIcons.myIco_pencil_2, MyIcons.myIco_pencil_0, null ); } }

        static              ML.EntityPair _Pencil_3;
        /// <summary>
        /// Same shape with myIco_pencil_3.
        /// </summary>
        public static ML.EntityPair Pencil_3     { get { return ML.EntityPair.makeEntityPair( ref _Pencil_3, "&Pencil_3", "\u2ba09"
                                  , MyIcons.myIco_pencil_3, MyIcons.myIco_pencil_0, null ); } }

        static              ML.EntityPair _Pencil_4;
        /// <summary>
        /// Its code ends in a lowercase a as a literal character; a string with uppercase A there
        /// would differ.
        /// </summary>
        public static ML.EntityPair Pencil_4     { get { return ML.EntityPair.makeEntityPair( ref _Pencil_4, "&Pencil_4", "\u2ba0a"
                                  , MyIcons.myIco_pencil_4, MyIcons.myIco_pencil_0, null ); } }

        static              ML.EntityPair _Shape_1;
        /// <summary>
        /// The Shape entries pass names with a lowercase s, "&amp;shape_1", so an exact comparison
        /// against "&amp;Shape_1" will not match.
        /// </summary>
        public static ML.EntityPair Shape_1      { get { return ML.EntityPair.makeEntityPair( ref _Shape_1, "&shape_1", "\u2ba0b"
                                  , MyIcons.myIco_shape_1 ); } }

        static              ML.EntityPair _Shape_2;
        /// <summary>
        /// Single-icon entry continuing the shape run.
        /// </summary>
        public static ML.EntityPair Shape_2      { get { return ML.EntityPair.makeEntityPair( ref _Shape_2, "&shape_2", "\u2ba0c"
                                  , MyIcons.myIco_shape_2 ); } }

        static              ML.EntityPair _Shape_3;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Shape_3      { get { return ML.EntityPair.makeEntityPair( ref _Shape_3, "&shape_3", "\u2ba0d"
                                  , MyIcons.myIco_shape_3 ); } }

        static              ML.EntityPair _Shape_4;
        /// <summary>
        /// Last of the four shape entries.
        /// </summary>
        public static ML.EntityPair Shape_4      { get { return ML.EntityPair.makeEntityPair( ref _Shape_4, "&shape_4", "\u2ba0e"
                                  , MyIcons.myIco_shape_4 ); } }

        static              ML.EntityPair _SinWave_1;
        /// <summary>
        /// Same shape as Pencil_n: a wave icon, the shared myIco_sin_wave, and null for the colour.
        /// </summary>
        public static ML.EntityPair SinWave_1    { get { return ML.EntityPair.makeEntityPair( ref _SinWave_1, "&SinWave_1", "\u2bb00"
                                  , MyIcons.myIco_sin_wave_1, MyIcons.myIco_sin_wave, null ); } }

        static              ML.EntityPair _SinWave_2;
        /// <summary>
        /// Second wave entry; only the first icon and code change.
        /// </summary>
        public static ML.EntityPair SinWave_2    { get { return ML.EntityPair.makeEntityPair( ref _SinWave_2, "&SinWave_2", "\u2bb01"
                                  , MyIcons.myIco_sin_wave_2, MyIcons.myIco_sin_wave, null ); } }

        static              ML.EntityPair _SinWave_3;
        /// <summary>
        /// Third wave entry.
        /// </summary>
        public static ML.EntityPair SinWave_3    { get { return ML.EntityPair.makeEntityPair( ref _SinWave_3, "&SinWave_3", "\u2bb02"
                                  , MyIcons.myIco_sin_wave_3, MyIcons.myIco_sin_wave, null ); } }

        static              ML.EntityPair _SinWave_4;
        /// <summary>
        /// Fourth wave entry.
        /// </summary>
        public static ML.EntityPair SinWave_4    { get { return ML.EntityPair.makeEntityPair( ref _SinWave_4, "&SinWave_4", "\u2bb03"
                                  , MyIcons.myIco_sin_wave_4, MyIcons.myIco_sin_wave, null ); } }

        static              ML.EntityPair _ResizeVert;
        /// <summary>
        /// Vertical and horizontal resize entries take consecutive codes.
        /// </summary>
        public static ML.EntityPair ResizeVert     { get { return ML.EntityPair.makeEntityPair( ref _ResizeVert, "&ResizeVert", "\u2bb04"
                                  , MyIcons.myIco_resize_vert ); } }

        static              ML.EntityPair _ResizeHorz;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair ResizeHorz     { get { return ML.EntityPair.makeEntityPair( ref _ResizeHorz, "&ResizeHorz", "\u2bb05"
                                  , MyIcons.myIco_resize_horz ); } }

        static              ML.EntityPair _AutoResizeVert;
        /// <summary>
        /// Uses myIco_auto_resize with the next code.
        /// </summary>
        public static ML.EntityPair AutoResizeVert     { get { return ML.EntityPair.makeEntityPair( ref _AutoResizeVert, "&AutoResizeVert", "\u2bb06"
                                  , MyIcons.myIco_auto_resize ); } }

        static              ML.EntityPair _ThumbLeft;
        /// <summary>
        /// Same icon as NavLeftKybrd under a separate code and slot.
        /// </summary>
        public static ML.EntityPair ThumbLeft    { get { return ML.EntityPair.makeEntityPair( ref _ThumbLeft, "&ThumbLeft", "\u2c000"
                                  , MyIcons.myIco_nav_left_kybrd_256 ); } }

        static              ML.EntityPair _ThumbRight;
        /// <summary>
        /// Same icon as NavRightKybrd.
        /// </summary>
        public static ML.EntityPair ThumbRight   { get { return ML.EntityPair.makeEntityPair( ref _ThumbRight, "&ThumbRight", "\u2c001"
                                  , MyIcons.myIco_nav_right_kybrd_256 ); } }

        static              ML.EntityPair _ThumbClose;
        /// <summary>
        /// Same code and icon as KeyboardBack.
        /// </summary>
        public static ML.EntityPair ThumbClose     { get { return ML.EntityPair.makeEntityPair( ref _ThumbClose, "&ThumbClose", "\u2c002"
                                  , MyIcons.myIco_keyboard_off_sm ); } }

        static              ML.EntityPair _InsertBefore;
        /// <summary>
        /// InsertBefore, InsertAfter and InsertLast take consecutive codes.
        /// </summary>
        public static ML.EntityPair InsertBefore   { get { return ML.EntityPair.makeEntityPair( ref _InsertBefore, "&InsertBefore", "\u2c003"
                                  , MyIcons.myIco_insert_before ); } }

        static              ML.EntityPair _InsertAfter;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair InsertAfter    { get { return ML.EntityPair.makeEntityPair( ref _InsertAfter, "&InsertAfter", "\u2c004"
                                  , MyIcons.myIco_insert_after ); } }

        static              ML.EntityPair _InsertLast;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair InsertLast     { get { return ML.EntityPair.makeEntityPair( ref _InsertLast, "&InsertLast", "\u2c005"
                                  , MyIcons.myIco_insert_last ); } }

        static              ML.EntityPair _AddBrackets;
        /// <summary>
        /// Starts a run of codes in a new block. Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair AddBrackets    { get { return ML.EntityPair.makeEntityPair( ref _AddBrackets, "&AddBrackets", "\u2d000"
                                  , MyIcons.myIco_bracket_add ); } }

        static              ML.EntityPair _AddBraces;
        /// <summary>
        /// Single-icon entry, read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair AddBraces      { get { return ML.EntityPair.makeEntityPair( ref _AddBraces, "&AddBraces", "\u2d001"
                                  , MyIcons.myIco_brace_add ); } }

        static              ML.EntityPair _AddBars;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair AddBars        { get { return ML.EntityPair.makeEntityPair( ref _AddBars, "&AddBars", "\u2d002"
                                  , MyIcons.myIco_bar_add ); } }

        static              ML.EntityPair _Matrix_2x1;
        /// <summary>
        /// The matrix entries take consecutive codes, each with one icon.
        /// </summary>
        public static ML.EntityPair Matrix_2x1   { get { return ML.EntityPair.makeEntityPair( ref _Matrix_2x1, "&Matrix_2x1", "\u2d003"
                                  , MyIcons.myIco_matrix_2x1 ); } }

        static              ML.EntityPair _Matrix_3x1;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Matrix_3x1   { get { return ML.EntityPair.makeEntityPair( ref _Matrix_3x1, "&Matrix_3x1", "\u2d004"
                                  , MyIcons.myIco_matrix_3x1 ); } }

        static              ML.EntityPair _Matrix_2x2;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Matrix_2x2   { get { return ML.EntityPair.makeEntityPair( ref _Matrix_2x2, "&Matrix_2x2", "\u2d005"
                                  , MyIcons.myIco_matrix_2x2 ); } }

        static              ML.EntityPair _Matrix_3x3;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Matrix_3x3   { get { return ML.EntityPair.makeEntityPair( ref _Matrix_3x3, "&Matrix_3x3", "\u2d006"
                                  , MyIcons.myIco_matrix_3x3 ); } }

        static              ML.EntityPair _Matrix_4x4;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Matrix_4x4   { get { return ML.EntityPair.makeEntityPair( ref _Matrix_4x4, "&Matrix_4x4", "\u2d007"
                                  , MyIcons.myIco_matrix_4x4 ); } }
        static              ML.EntityPair _Matrix_RxC;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Matrix_RxC   { get { return ML.EntityPair.makeEntityPair( ref _Matrix_RxC, "&Matrix_RxC", "\u2d008"
                                  , MyIcons.myIco_matrix_RxC ); } }
        static              ML.EntityPair _Matrix_ID;
        /// <summary>
        /// Uses myIco_matrix_identy, last of the matrix run.
        /// </summary>
        public static ML.EntityPair Matrix_ID    { get { return ML.EntityPair.makeEntityPair( ref _Matrix_ID, "&Matrix_ID", "\u2d009"
                                  , MyIcons.myIco_matrix_identy ); } }

        static              ML.EntityPair _Dots_horz;
        /// <summary>
        /// The four dots entries take consecutive codes.
        /// </summary>
        public static ML.EntityPair Dots_horz    { get { return ML.EntityPair.makeEntityPair( ref _Dots_horz, "&Dots_horz", "\u2d00a"
                                  , MyIcons.myIco_dot_dot_dot ); } }

        static              ML.EntityPair _Dots_vert;
        /// <summary>
        /// Vertical-dots icon.
        /// </summary>
        public static ML.EntityPair Dots_vert    { get { return ML.EntityPair.makeEntityPair( ref _Dots_vert, "&Dots_vert", "\u2d00b"
                                  , MyIcons.myIco_dot_dot_dot_vert ); } }

        static              ML.EntityPair _Dots_45;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Dots_45      { get { return ML.EntityPair.makeEntityPair( ref _Dots_45, "&Dots_45", "\u2d00c"
                                  , MyIcons.myIco_dot_dot_dot_45 ); } }

        static              ML.EntityPair _Dots_135;
        /// <summary>
        /// Single-icon entry ending the dots run.
        /// </summary>
        public static ML.EntityPair Dots_135     { get { return ML.EntityPair.makeEntityPair( ref _Dots_135, "&Dots_135", "\u2d00d"
                                  , MyIcons.myIco_dot_dot_dot_135 ); } }

        static              ML.EntityPair _ShareFile_lg;
        /// <summary>
        /// Its colour comes from SysConst.kDef_SharedEditorGB_BackColor, not MyColors. Changing
        /// that constant also changes DirWin_ShCld, DirWin_ShCldOpen and the other entries that
        /// pass it.
        /// </summary>
        public static ML.EntityPair ShareFile_lg { get { return ML.EntityPair.makeEntityPair( ref _ShareFile_lg, "&ShareFile_lg", "\u2d014"
                                  , MyIcons.myIco_share_lg, MyIcons.myIco_share_lg_filled,  SysConst.kDef_SharedEditorGB_BackColor ); } }

        static              ML.EntityPair _DirWin_Cld_lg;
        /// <summary>
        /// Shares its code with ShareFile_lg and DirWin_Cld. It takes its colour from
        /// SysConst.kDef_ReadOnly_Color.
        /// </summary>
        public static ML.EntityPair DirWin_Cld_lg{ get { return ML.EntityPair.makeEntityPair( ref _DirWin_Cld_lg, "&DirWin_Cld_lg", "\u2d014"
                                  , MyIcons.myIco_dir_win_cld_closed_lg, MyIcons.myIco_dir_win_cld_closed_lg_filled, SysConst.kDef_ReadOnly_Color ); } }

        static              ML.EntityPair _DirWin_ShCld_lg;
        /// <summary>
        /// Same icons as DirWin_Cld_lg, but with the shared-editor colour; its code matches
        /// DirWin_ShCld's.
        /// </summary>
        public static ML.EntityPair DirWin_ShCld_lg{ get { return ML.EntityPair.makeEntityPair( ref _DirWin_ShCld_lg, "&DirWin_ShCld_lg", "\u2d016"
                                  , MyIcons.myIco_dir_win_cld_closed_lg, MyIcons.myIco_dir_win_cld_closed_lg_filled, SysConst.kDef_SharedEditorGB_BackColor ); } }

        static              ML.EntityPair _DirMac;
        /// <summary>
        /// Plain and coloured folder icons with SysConst.kDef_MacFolder_color; DirWin passes the
        /// same icons with the Win colour.
        /// </summary>
        public static ML.EntityPair DirMac        { get { return ML.EntityPair.makeEntityPair( ref _DirMac, "&DirMac", "\u2d010"
                                  , MyIcons.myIco_dir_win1, MyIcons.myIco_dir_win1_color, SysConst.kDef_MacFolder_color ); } }

        /// <summary>
        /// Has no slot of its own; each read returns whichever of the two getters the platform
        /// flags pick. When APP.isMAC and APP.isIOS are both false, the condition is true and
        /// DirWin_Open is returned. If either flag is true, say isMAC, then !isMAC is false and
        /// DirMac_Open is returned.
        /// </summary>
        public static ML.EntityPair kDir_Ent     { get { return (!APP.isMAC && !APP.isIOS) ? DirWin_Open : DirMac_Open; } }

        static              ML.EntityPair _DirMac_Open;
        /// <summary>
        /// Open-folder icons with the Mac colour; one of the two results of kDir_Ent.
        /// </summary>
        public static ML.EntityPair DirMac_Open     { get { return ML.EntityPair.makeEntityPair( ref _DirMac_Open, "&DirMac_Open", "\u2d011"
                                  , MyIcons.myIco_dir_win1_open, MyIcons.myIco_dir_win1_open_color, SysConst.kDef_MacFolder_color ); } }

        static              ML.EntityPair _DirWin;
        /// <summary>
        /// Same icons as DirMac, but coloured with SysConst.kDef_WinFolder_color.
        /// </summary>
        public static ML.EntityPair DirWin        { get { return ML.EntityPair.makeEntityPair( ref _DirWin, "&DirWin", "\u2d012"
                                  , MyIcons.myIco_dir_win1, MyIcons.myIco_dir_win1_color, SysConst.kDef_WinFolder_color ); } }

        static              ML.EntityPair _DirWin_Open;
        /// <summary>
        /// Open-folder icons with the Win colour; the result of kDir_Ent when neither platform flag
        /// is set.
        /// </summary>
        public static ML.EntityPair DirWin_Open     { get { return ML.EntityPair.makeEntityPair( ref _DirWin_Open, "&DirWin_Open", "\u2d013"
                                  , MyIcons.myIco_dir_win1_open, MyIcons.myIco_dir_win1_open_color, SysConst.kDef_WinFolder_color ); } }

        static              ML.EntityPair _DirWin_Cld;
        /// <summary>
        /// Closed cloud-folder icons with the read-only colour, on the same code as ShareFile_lg.
        /// </summary>
        public static ML.EntityPair DirWin_Cld      { get { return ML.EntityPair.makeEntityPair( ref _DirWin_Cld, "&DirWin_Cld", "\u2d014"
                                  , MyIcons.myIco_dir_win_cld_closed, MyIcons.myIco_dir_win_cld_closed_color, SysConst.kDef_ReadOnly_Color ); } }

        static              ML.EntityPair _DirWin_CldOpen;
        /// <summary>
        /// Open cloud-folder icons with the read-only colour.
        /// </summary>
        public static ML.EntityPair DirWin_CldOpen { get { return ML.EntityPair.makeEntityPair( ref _DirWin_CldOpen, "&DirWin_CldOpen", "\u2d015"
                                  , MyIcons.myIco_dir_win_cld, MyIcons.myIco_dir_win_cld_color, SysConst.kDef_ReadOnly_Color ); } }

        static              ML.EntityPair _DirWin_ShCld;
        /// <summary>
        /// Same icons as DirWin_Cld, with the shared-editor colour instead of read-only.
        /// </summary>
        public static ML.EntityPair DirWin_ShCld     { get { return ML.EntityPair.makeEntityPair( ref _DirWin_ShCld, "&DirWin_ShCld", "\u2d016"
                                  , MyIcons.myIco_dir_win_cld_closed, MyIcons.myIco_dir_win_cld_closed_color, SysConst.kDef_SharedEditorGB_BackColor ); } }

        static              ML.EntityPair _DirWin_ShCldOpen;
        /// <summary>
        /// Same icons as DirWin_CldOpen, with the shared-editor colour.
        /// </summary>
        public static ML.EntityPair DirWin_ShCldOpen { get { return ML.EntityPair.makeEntityPair( ref _DirWin_ShCldOpen, "&DirWin_ShCldOpen", "\u2d017"
                                  , MyIcons.myIco_dir_win_cld, MyIcons.myIco_dir_win_cld_color, SysConst.kDef_SharedEditorGB_BackColor ); } }

        static              ML.EntityPair _DirWin_ShCldOpen_lg;
        /// <summary>
        /// Large open icon, but its second icon is the same myIco_dir_win_cld_color that
        /// DirWin_ShCldOpen uses; both share one code.
        /// </summary>
        public static ML.EntityPair DirWin_ShCldOpen_lg { get { return ML.EntityPair.makeEntityPair( ref _DirWin_ShCldOpen_lg, "&DirWin_ShCldOpen_lg", "\u2d017"
                                  , MyIcons.myIco_dir_win_cld_lg, MyIcons.myIco_dir_win_cld_color, SysConst.kDef_SharedEditorGB_BackColor ); } }

        static              ML.EntityPair _But_FileCut;
        /// <summary>
        /// Unlike the other But_ entries, its name string keeps the "&amp;But_" prefix.
        /// </summary>
        public static ML.EntityPair But_FileCut { get { return ML.EntityPair.makeEntityPair( ref _But_FileCut, "&But_FileCut", "\u2d018"
                                  , MyIcons.myIco_file_cut_256, MyIcons.myIco_file_cut_1, MyColors.Red ); } }

        static              ML.EntityPair _FileIconCld;
        /// <summary>
        /// Plain and filled file icons with the read-only colour.
        /// </summary>
        public static ML.EntityPair FileIconCld { get { return ML.EntityPair.makeEntityPair( ref _FileIconCld, "&FileIconCld", "\u2d019"
                                  , MyIcons.myIco_file_2, MyIcons.myIco_file_2_filed, SysConst.kDef_ReadOnly_Color ); } }

        static              ML.EntityPair _FileIconCld_Edit;
        /// <summary>
        /// Same icons as FileIconCld; only the colour constant, the slot and the property differ.
        /// </summary>
        public static ML.EntityPair FileIconCld_Edit { get { return ML.EntityPair.makeEntityPair( ref _FileIconCld_Edit, "&FileIconCld", "\u2d019"
                                  , MyIcons.myIco_file_2, MyIcons.myIco_file_2_filed, SysConst.kDef_SharedEditorGB_BackColor ); } }

        static              ML.EntityPair _FileIcon;
        /// <summary>
        /// Same icons again with MyColors.GhostWhite; it shares its code with Sync.
        /// </summary>
        public static ML.EntityPair FileIcon { get { return ML.EntityPair.makeEntityPair( ref _FileIcon, "&FileIcon", "\u2d01a"
                                  ,MyIcons.myIco_file_2, MyIcons.myIco_file_2_filed, MyColors.GhostWhite ); } }

        static              ML.EntityPair _Sync;
        /// <summary>
        /// Single-icon entry on FileIcon's code.
        /// </summary>
        public static ML.EntityPair Sync { get { return ML.EntityPair.makeEntityPair( ref _Sync, "&Sync", "\u2d01a"
                                  , MyIcons.myIco_sync  ); } }

        static              ML.EntityPair _Calculator;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Calculator{ get  { return ML.EntityPair.makeEntityPair( ref _Calculator, "&Calculator", "\u2d01b"
                                  , MyIcons.myIco_calculator ); } }

        static              ML.EntityPair _Exponential;
        /// <summary>
        /// Backed by _Exponential. The property and its slot are linked only through this ref
        /// argument, so renaming either needs no other change.
        /// </summary>
        public static ML.EntityPair Scientific { get  { return ML.EntityPair.makeEntityPair( ref _Exponential, "&Exponential  ", "\u2d01c"
                                  , MyIcons.myIco_expontial ); } }

        static              ML.EntityPair _SigFigs_plus;
        /// <summary>
        /// SigFigs_plus and SigFigs_minus take consecutive codes.
        /// </summary>
        public static ML.EntityPair SigFigs_plus{ get  { return ML.EntityPair.makeEntityPair( ref _SigFigs_plus, "&SigFigs_plus ", "\u2d01d"
                                  , MyIcons.myIco_sigs_plus ); } }

        static              ML.EntityPair _SigFigs_minus;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair SigFigs_minus { get  { return ML.EntityPair.makeEntityPair( ref _SigFigs_minus, "&SigFigs_minus", "\u2d01e"
                                  , MyIcons.myIco_sigs_minus ); } }

        static              ML.EntityPair _LineDashed;
        /// <summary>
        /// The line-style entries take codes in a lower block.
        /// </summary>
        public static ML.EntityPair LineDashed { get { return ML.EntityPair.makeEntityPair( ref _LineDashed, "&LineDashed", "\u2b100"
                                  , MyIcons.myIco_dashed ); } }

        static              ML.EntityPair _LineDotted;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair LineDotted { get { return ML.EntityPair.makeEntityPair( ref _LineDotted, "&LineDotted", "\u2b101"
                                  , MyIcons.myIco_dotted ); } }

        static              ML.EntityPair _LineNotDashed;
        /// <summary>
        /// Single-icon entry ending the line-style run.
        /// </summary>
        public static ML.EntityPair LineNotDashed { get { return ML.EntityPair.makeEntityPair( ref _LineNotDashed, "&LineNotDashed", "\u2b102"
                                  , MyIcons.myIco_not_dashed ); } }

        static              ML.EntityPair _But_Group;
        /// <summary>
        /// Uses the "&amp;Button" prefix like most But_ entries.
        /// </summary>
        public static ML.EntityPair But_Group { get { return ML.EntityPair.makeEntityPair( ref _But_Group, "&ButtonGroup", "\u2b104"
                                  , MyIcons.myIco_group ); } }

        static              ML.EntityPair _ZoomIn;
        /// <summary>
        /// Read ahead by initIcoForPerformance, as is ZoomOut.
        /// </summary>
        public static ML.EntityPair ZoomIn     { get { return ML.EntityPair.makeEntityPair( ref _ZoomIn, "&ZoomIn", "\u2b105"
                                  , MyIcons.myIco_zoom_in ); } }

        static              ML.EntityPair _ZoomOut;
        /// <summary>
        /// Shares its code with ZoomReset.
        /// </summary>
        public static ML.EntityPair ZoomOut    { get { return ML.EntityPair.makeEntityPair( ref _ZoomOut, "&ZoomOut", "\u2b106"
                                  , MyIcons.myIco_zoom_out ); } }

        static              ML.EntityPair _ZoomReset;
        /// <summary>
        /// Same code as ZoomOut, with the reset icon.
        /// </summary>
        public static ML.EntityPair ZoomReset  { get { return ML.EntityPair.makeEntityPair( ref _ZoomReset, "&ZoomReset", "\u2b106"
                                  , MyIcons.myIco_zoom_reset ); } }

        static              ML.EntityPair _MacMin;
        /// <summary>
        /// Uses myIco_mac_max, the same icon as MacMax, with Yellow; only the colour argument, name
        /// and code distinguish the two.
        /// </summary>
        public static ML.EntityPair MacMin         { get { return ML.EntityPair.makeEntityPair( ref _MacMin, "&MacMin", "\u2b107"
                                  , MyIcons.myIco_mac_max, MyColors.Yellow ); } }

        static              ML.EntityPair _MacMax;
        /// <summary>
        /// myIco_mac_max again, this time with Green.
        /// </summary>
        public static ML.EntityPair MacMax         { get { return ML.EntityPair.makeEntityPair( ref _MacMax, "&MacMax", "\u2b108"
                                  , MyIcons.myIco_mac_max, MyColors.Green ); } }

        static              ML.EntityPair _MacClose;
        /// <summary>
        /// One icon with Red.
        /// </summary>
        public static ML.EntityPair MacClose       { get { return ML.EntityPair.makeEntityPair( ref _MacClose, "&MacClose", "\u2b109"
                                  , MyIcons.myIco_mac_close, MyColors.Red ); } }

        static              ML.EntityPair _Arc;
        /// <summary>
        /// Arc, ArcCircle and Apostrophe share one code. Arc is read ahead by
        /// initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Arc            { get { return ML.EntityPair.makeEntityPair( ref _Arc, "&Arc", "\u2b10a"
                                  , MyIcons.myIco_arc ); } }

        static              ML.EntityPair _ArcCircle;
        /// <summary>
        /// Same code as Arc.
        /// </summary>
        public static ML.EntityPair ArcCircle      { get { return ML.EntityPair.makeEntityPair( ref _ArcCircle, "&ArcCircle", "\u2b10a"
                                  , MyIcons.myIco_arc_circle ); } }

        static              ML.EntityPair _Apostrophe;
        /// <summary>
        /// Third entry on Arc's code.
        /// </summary>
        public static ML.EntityPair Apostrophe     { get { return ML.EntityPair.makeEntityPair( ref _Apostrophe, "&Apostrophe", "\u2b10a"
                                  , MyIcons.myIco_apostrophe ); } }

        static              ML.EntityPair _GridLabels;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair GridLabels     { get { return ML.EntityPair.makeEntityPair( ref _GridLabels, "&GridLabels", "\u2b10b"
                                  , MyIcons.myIco_labels ); } }

        static              ML.EntityPair _HashSizeUp;
        /// <summary>
        /// HashSizeUp and HashSizeDown take consecutive codes.
        /// </summary>
        public static ML.EntityPair HashSizeUp     { get { return ML.EntityPair.makeEntityPair( ref _HashSizeUp, "&HashSizeUp", "\u2b10c"
                                  , MyIcons.myIco_hash_size_up ); } }

        static              ML.EntityPair _HashSizeDown;
        /// <summary>
        /// Uses myIco_hash_size_dn.
        /// </summary>
        public static ML.EntityPair HashSizeDown   { get { return ML.EntityPair.makeEntityPair( ref _HashSizeDown, "&HashSizeDown", "\u2b10d"
                                  , MyIcons.myIco_hash_size_dn ); } }

        static              ML.EntityPair _EditMenu;
        /// <summary>
        /// Single-icon entry in a separate code block.
        /// </summary>
        public static ML.EntityPair EditMenu { get { return ML.EntityPair.makeEntityPair( ref _EditMenu, "&EditMenu", "\u2b204"
                                  , MyIcons.myIco_edit_menu ); } }

        static              ML.EntityPair _Tools;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Tools { get { return ML.EntityPair.makeEntityPair( ref _Tools, "&Tools", "\u2b205"
                                  , MyIcons.myIco_tools ); } }

            /// <summary>
            /// The slots from here on are indented further, but indentation has no effect.
            /// </summary>
            static              ML.EntityPair _Triangle_r;
        /// <summary>
        /// One-line form, read ahead by initIcoForPerformance like the other shapes that follow.
        /// </summary>
        public static ML.EntityPair Triangle_r{ get { return ML.EntityPair.makeEntityPair( ref _Triangle_r, "&Triangle_r", "\u2b206", MyIcons.myIco_triangle_r); } }

            static              ML.EntityPair _Triangle_eq;
        /// <summary>
        /// Single-icon entry, read ahead.
        /// </summary>
        public static ML.EntityPair Triangle_eq{ get { return ML.EntityPair.makeEntityPair( ref _Triangle_eq, "&Triangle_eq", "\u2b207", MyIcons.myIco_triangle_eq); } }

            static              ML.EntityPair _Tri_adj;
        /// <summary>
        /// Uses myIco_triangle_adj, read ahead.
        /// </summary>
        public static ML.EntityPair Tri_adj    { get { return ML.EntityPair.makeEntityPair( ref _Tri_adj, "&Tri_adj", "\u2b208", MyIcons.myIco_triangle_adj); } }

            static              ML.EntityPair _Line;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Line       { get { return ML.EntityPair.makeEntityPair( ref _Line, "&Line", "\u2b209", MyIcons.myIco_line); } }

            static              ML.EntityPair _Circle;
        /// <summary>
        /// Shares its code with UnitCircle. Read ahead.
        /// </summary>
        public static ML.EntityPair Circle     { get { return ML.EntityPair.makeEntityPair( ref _Circle, "&Circle", "\u2b20A", MyIcons.myIco_circle); } }

            static              ML.EntityPair _UnitCircle;
        /// <summary>
        /// Same code as Circle, with the unit-circle icon.
        /// </summary>
        public static ML.EntityPair UnitCircle { get { return ML.EntityPair.makeEntityPair( ref _UnitCircle, "&UnitCircle", "\u2b20A", MyIcons.myIco_unit_circle); } }

            static              ML.EntityPair _Rectangle;
        /// <summary>
        /// Inside Entity a bare Rectangle means this property, so any type of the same name must be
        /// qualified in this class.
        /// </summary>
        public static ML.EntityPair Rectangle  { get { return ML.EntityPair.makeEntityPair( ref _Rectangle, "&Rectangle", "\u2b20B", MyIcons.myIco_rectangle); } }
            static              ML.EntityPair _Square;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Square     { get { return ML.EntityPair.makeEntityPair( ref _Square, "&Square", "\u2b20C", MyIcons.myIco_square); } }

            static              ML.EntityPair _FreeDraw;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair FreeDraw   { get { return ML.EntityPair.makeEntityPair( ref _FreeDraw, "&FreeDraw", "\u2b20D", MyIcons.myIco_free_draw); } }

            static              ML.EntityPair _Point;
        /// <summary>
        /// A bare Point inside Entity refers to this property, which shadows any type called Point
        /// here.
        /// </summary>
        public static ML.EntityPair Point      { get { return ML.EntityPair.makeEntityPair( ref _Point, "&Point", "\u2b20E", MyIcons.myIco_point); } }

            static              ML.EntityPair _Angle_adj;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Angle_adj  { get { return ML.EntityPair.makeEntityPair( ref _Angle_adj, "&Angle_adj", "\u2b20F", MyIcons.myIco_angle_adj); } }

            static              ML.EntityPair _Mouse;
        /// <summary>
        /// The five mouse entries from Mouse to MouseBR take consecutive codes.
        /// </summary>
        public static ML.EntityPair Mouse      { get { return ML.EntityPair.makeEntityPair( ref _Mouse, "&Mouse", "\u2b210"
                                  , MyIcons.myIco_mouse ); } }

            static              ML.EntityPair _MouseTL;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair MouseTL    { get { return ML.EntityPair.makeEntityPair( ref _MouseTL, "&MouseTL", "\u2b211"
                                  , MyIcons.myIco_mouseTL ); } }

            static              ML.EntityPair _MouseTR;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair MouseTR    { get { return ML.EntityPair.makeEntityPair( ref _MouseTR, "&MouseTR", "\u2b212"
                                  , MyIcons.myIco_mouseTR ); } }

            static              ML.EntityPair _MouseBL;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair MouseBL    { get { return ML.EntityPair.makeEntityPair( ref _MouseBL, "&MouseBL", "\u2b213"
                                  , MyIcons.myIco_mouseBL ); } }

            static              ML.EntityPair _MouseBR;
        /// <summary>
        /// Shares its code with MouseLeft.
        /// </summary>
        public static ML.EntityPair MouseBR    { get { return ML.EntityPair.makeEntityPair( ref _MouseBR, "&MouseBR", "\u2b214"
                                  , MyIcons.myIco_mouseBR ); } }

            static              ML.EntityPair _MouseLeft;
        /// <summary>
        /// Same code as MouseBR, with the mouse-left icon.
        /// </summary>
        public static ML.EntityPair MouseLeft  { get { return ML.EntityPair.makeEntityPair( ref _MouseLeft, "&MouseLeft", "\u2b214"
                                  , MyIcons.myIco_mouse_left ); } }

            static              ML.EntityPair _MultiSel;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair MultiSel   { get { return ML.EntityPair.makeEntityPair( ref _MultiSel, "&MultiSel", "\u2b215"
                                  , MyIcons.myIco_multi_sel ); } }

            static              ML.EntityPair _AddParens;
        /// <summary>
        /// Shares its code with ParenMinus. It is the first entry in initIcoForPerformance's array.
        /// </summary>
        public static ML.EntityPair AddParens  { get { return ML.EntityPair.makeEntityPair( ref _AddParens, "&AddParens", "\u2b116"
                                  , MyIcons.myIco_par_add ); } }
            static              ML.EntityPair _ParenMinus;
        /// <summary>
        /// Same code as AddParens with myIco_par_minus_add.
        /// </summary>
        public static ML.EntityPair ParenMinus { get { return ML.EntityPair.makeEntityPair( ref _ParenMinus, "&ParenMinus", "\u2b116"
                                  , MyIcons.myIco_par_minus_add ); } }

            static              ML.EntityPair _DeleteParens;
        /// <summary>
        /// Six-argument form: myIco_par_add, myIco_par_delete, Red. Read ahead.
        /// </summary>
        public static ML.EntityPair DeleteParens { get { return ML.EntityPair.makeEntityPair( ref _DeleteParens, "&DeleteParens", "\u2b117"
                                  , MyIcons.myIco_par_add, MyIcons.myIco_par_delete, MyColors.Red ); } }

            static              ML.EntityPair _Upload;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Upload     { get { return ML.EntityPair.makeEntityPair( ref _Upload, "&Upload", "\u2b118"
                                  , MyIcons.myIco_upload ); } }

            static              ML.EntityPair _Eye;
        /// <summary>
        /// Single-icon entry; EyeLine, EyeLt and EyeRt use other icons.
        /// </summary>
        public static ML.EntityPair Eye        { get { return ML.EntityPair.makeEntityPair( ref _Eye, "&Eye", "\u2b119"
                                  , MyIcons.myIco_eye ); } }

            static              ML.EntityPair _Person;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Person     { get { return ML.EntityPair.makeEntityPair( ref _Person, "&Person", "\u2b11A"
                                  , MyIcons.myIco_person ); } }

            static              ML.EntityPair _Poly_Hex;
        /// <summary>
        /// Read ahead by initIcoForPerformance, as are Poly_Pent and Poly_Oct.
        /// </summary>
        public static ML.EntityPair Poly_Hex   { get { return ML.EntityPair.makeEntityPair( ref _Poly_Hex, "&Poly_Hex ", "\u2b11B"
                                  , MyIcons.myIco_shape_hex ); } }

            static              ML.EntityPair _Poly_Pent;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Poly_Pent  { get { return ML.EntityPair.makeEntityPair( ref _Poly_Pent, "&Poly_Pent", "\u2b11C"
                                  , MyIcons.myIco_shape_pent ); } }

            static              ML.EntityPair _Poly_Oct;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Poly_Oct   { get { return ML.EntityPair.makeEntityPair( ref _Poly_Oct, "&Poly_Oct ", "\u2b11D"
                                  , MyIcons.myIco_shape_oct ); } }

            static              ML.EntityPair _Rect_Adj;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Rect_Adj   { get { return ML.EntityPair.makeEntityPair( ref _Rect_Adj, "&Rect_Adj", "\u2b11E"
                                  , MyIcons.myIco_rect_adj ); } }

            static              ML.EntityPair _Check;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Check      { get { return ML.EntityPair.makeEntityPair( ref _Check, "&Check", "\u2b11F"
                                  , MyIcons.myIco_check ); } }

            static              ML.EntityPair _EyeLine;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair EyeLine    { get { return ML.EntityPair.makeEntityPair( ref _EyeLine, "&EyeLine", "\u2b120"
                                  , MyIcons.myIco_eye_line ); } }

            static              ML.EntityPair _Checkbox;
        /// <summary>
        /// Shares its code with Checkbox_rnd.
        /// </summary>
        public static ML.EntityPair Checkbox   { get { return ML.EntityPair.makeEntityPair( ref _Checkbox, "&Checkbox", "\u2b121"
                                  , MyIcons.myIco_checkbox ); } }

            static              ML.EntityPair _CheckboxEmpty;
        /// <summary>
        /// Shares its code with CheckboxEmpty_rnd.
        /// </summary>
        public static ML.EntityPair CheckboxEmpty { get { return ML.EntityPair.makeEntityPair( ref _CheckboxEmpty, "&CheckboxEmpty", "\u2b122"
                                  , MyIcons.myIco_checkbox_empty ); } }

            static              ML.EntityPair _CheckboxFilled;
        /// <summary>
        /// Six-argument form: checkbox and filled checkbox with Green. CheckboxFilled_lg and
        /// CheckboxFilled_rnd share this code.
        /// </summary>
        public static ML.EntityPair CheckboxFilled{ get { return ML.EntityPair.makeEntityPair( ref _CheckboxFilled, "&CheckboxFilled", "\u2b123"
                                  , MyIcons.myIco_checkbox,MyIcons.myIco_checkbox_filled, MyColors.Green ); } }

            static              ML.EntityPair _CheckboxFilled_lg;
        /// <summary>
        /// Large icons with Green on the same code.
        /// </summary>
        public static ML.EntityPair CheckboxFilled_lg { get { return ML.EntityPair.makeEntityPair( ref _CheckboxFilled_lg, "&CheckboxFilled_lg", "\u2b123"
                                  , MyIcons.myIco_checkbox_lg,MyIcons.myIco_checkbox_lg_filled, MyColors.Green ); } }

            static              ML.EntityPair _Checkbox_rnd;
        /// <summary>
        /// Same code as Checkbox.
        /// </summary>
        public static ML.EntityPair Checkbox_rnd   { get { return ML.EntityPair.makeEntityPair( ref _Checkbox_rnd, "&Checkbox_rnd", "\u2b121"
                                  , MyIcons.myIco_checkbox_rnd ); } }

            static              ML.EntityPair _CheckboxEmpty_rnd;
        /// <summary>
        /// Same code as CheckboxEmpty.
        /// </summary>
        public static ML.EntityPair CheckboxEmpty_rnd{ get { return ML.EntityPair.makeEntityPair( ref _CheckboxEmpty_rnd, "&CheckboxEmpty_rnd", "\u2b122"
                                  , MyIcons.myIco_checkbox_empty_rnd ); } }

            static              ML.EntityPair _CheckboxFilled_rnd;
        /// <summary>
        /// Starts from the empty round icon, adds the filled round icon and uses Blue rather than
        /// Green.
        /// </summary>
        public static ML.EntityPair CheckboxFilled_rnd { get { return ML.EntityPair.makeEntityPair( ref _CheckboxFilled_rnd, "&CheckboxFilled_rnd", "\u2b123"
                                  , MyIcons.myIco_checkbox_empty_rnd, MyIcons.myIco_checkbox_filled_rnd, MyColors.Blue ); } }

            static              ML.EntityPair _ShareFileNot;
        /// <summary>
        /// Six-argument form: share icon, delete icon, Red.
        /// </summary>
        public static ML.EntityPair ShareFileNot{ get { return ML.EntityPair.makeEntityPair( ref _ShareFileNot, "&ShareFileNot", "\u2b124"
                                  , MyIcons.myIco_share, MyIcons.myIco_delete, MyColors.Red ); } }

            static              ML.EntityPair _ShareFile;
        /// <summary>
        /// Shares its code with ShareFile_filled.
        /// </summary>
        public static ML.EntityPair ShareFile  { get { return ML.EntityPair.makeEntityPair( ref _ShareFile, "&ShareFile", "\u2b125"
                                  , MyIcons.myIco_share ); } }

            static              ML.EntityPair _ShareFile_filled;
        /// <summary>
        /// Same base icon as ShareFile, plus a filled icon and Green.
        /// </summary>
        public static ML.EntityPair ShareFile_filled { get { return ML.EntityPair.makeEntityPair( ref _ShareFile_filled, "&ShareFile_filled", "\u2b125"
                                  , MyIcons.myIco_share, MyIcons.myIco_share_filled, MyColors.Green ); } }

            static              ML.EntityPair _FracOver;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair FracOver     { get { return ML.EntityPair.makeEntityPair( ref _FracOver, "&FracOver", "\u2b12A"
                                  , MyIcons.myIco_frac_over_box ); } }
            static              ML.EntityPair _FracOnes;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair FracOnes     { get { return ML.EntityPair.makeEntityPair( ref _FracOnes, "&FracOnes", "\u2b12B"
                                  , MyIcons.myIco_frac_ones ); } }

            static              ML.EntityPair _Pan;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Pan        { get { return ML.EntityPair.makeEntityPair( ref _Pan, "&Pan", "\u2b12C"
                                  , MyIcons.myIco_pan ); } }

            static              ML.EntityPair _NotListening;
        /// <summary>
        /// Call icon with the delete overlay and Red. Six entries share this code, from here
        /// through Palm_Flagged.
        /// </summary>
        public static ML.EntityPair NotListening { get { return ML.EntityPair.makeEntityPair( ref _NotListening, "&NotListening", "\u2b12D"
                                  , MyIcons.myIco_call, MyIcons.myIco_delete, MyColors.Red ); } }
            static              ML.EntityPair _Listening;
        /// <summary>
        /// Same icon as NotListening's base, without overlay or colour.
        /// </summary>
        public static ML.EntityPair Listening    { get { return ML.EntityPair.makeEntityPair( ref _Listening, "&Listening", "\u2b12D"
                                  , MyIcons.myIco_call ); } }
            static              ML.EntityPair _MicOff;
        /// <summary>
        /// Unmute icon with the delete overlay and Red.
        /// </summary>
        public static ML.EntityPair MicOff     { get { return ML.EntityPair.makeEntityPair( ref _MicOff, "&MicOff", "\u2b12D"
                                  , MyIcons.myIco_unmute, MyIcons.myIco_delete, MyColors.Red ); } }
            static              ML.EntityPair _MicOn;
        /// <summary>
        /// Plain unmute icon on the shared code.
        /// </summary>
        public static ML.EntityPair MicOn { get { return ML.EntityPair.makeEntityPair( ref _MicOn, "&MicOn", "\u2b12D"
                                  , MyIcons.myIco_unmute ); } }

            static              ML.EntityPair _Palm;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Palm       { get { return ML.EntityPair.makeEntityPair( ref _Palm, "&Palm", "\u2b12D"
                                  , MyIcons.myIco_palm ); } }
            static              ML.EntityPair _Palm_Flagged;
        /// <summary>
        /// Palm icon plus filled palm, coloured by SysConst.kHelpFlag_BackColor.
        /// </summary>
        public static ML.EntityPair Palm_Flagged { get { return ML.EntityPair.makeEntityPair( ref _Palm_Flagged, "&Palm_Flagged", "\u2b12D"
                                  , MyIcons.myIco_palm, MyIcons.myIco_palm_filled, SysConst.kHelpFlag_BackColor ); } }

            static              ML.EntityPair _Scroll;
        /// <summary>
        /// Scroll and ScrollHorz take consecutive codes.
        /// </summary>
        public static ML.EntityPair Scroll     { get { return ML.EntityPair.makeEntityPair( ref _Scroll, "&Scroll", "\u2b12E"
                                  , MyIcons.myIco_scroll ); } }
            static              ML.EntityPair _ScrollHorz;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair ScrollHorz { get { return ML.EntityPair.makeEntityPair( ref _ScrollHorz, "&ScrollHorz", "\u2b12F"
                                  , MyIcons.myIco_scroll_horz ); } }

            static              ML.EntityPair _AddParensMatrix;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair AddParensMatrix{ get { return ML.EntityPair.makeEntityPair( ref _AddParensMatrix, "&AddParensMatrix", "\u2b130"
                                  , MyIcons.myIco_par_add_matrix ); } }

            static              ML.EntityPair _Grid_noLbl;
        /// <summary>
        /// Read ahead by initIcoForPerformance, as is NumLine_noLbl.
        /// </summary>
        public static ML.EntityPair Grid_noLbl   { get { return ML.EntityPair.makeEntityPair( ref _Grid_noLbl, "&Grid_noLbl", "\u2b131"
                                  , MyIcons.myIco_grid_no_lbl ); } }

            static              ML.EntityPair _NumLine_noLbl;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair NumLine_noLbl { get { return ML.EntityPair.makeEntityPair( ref _NumLine_noLbl, "&NumLine_noLbl", "\u2b132"
                                  , MyIcons.myIco_number_line_no_lbl ); } }

            static              ML.EntityPair _MinorGrid;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair MinorGrid  { get { return ML.EntityPair.makeEntityPair( ref _MinorGrid, "&MinorGrid", "\u2b133"
                                  , MyIcons.myIco_minor_grid ); } }

            static              ML.EntityPair _MajorGrid;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair MajorGrid  { get { return ML.EntityPair.makeEntityPair( ref _MajorGrid, "&MajorGrid", "\u2b134"
                                  , MyIcons.myIco_major_grid ); } }

            static              ML.EntityPair _Axis_X;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Axis_X     { get { return ML.EntityPair.makeEntityPair( ref _Axis_X, "&Axis_X", "\u2b135"
                                  , MyIcons.myIco_axis_x ); } }

            static              ML.EntityPair _Axis_Y;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Axis_Y     { get { return ML.EntityPair.makeEntityPair( ref _Axis_Y, "&Axis_Y", "\u2b136"
                                  , MyIcons.myIco_axis_y ); } }

            static              ML.EntityPair _Waiting;
        /// <summary>
        /// Single-icon entry in its own code block.
        /// </summary>
        public static ML.EntityPair Waiting    { get { return ML.EntityPair.makeEntityPair( ref _Waiting, "&Waiting", "\u2b200"
                                  , MyIcons.myIco_waiting ); } }

            static              ML.EntityPair _ReplaceSel;
        /// <summary>
        /// Shares its code with ReplaceSel_RL. Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair ReplaceSel { get { return ML.EntityPair.makeEntityPair( ref _ReplaceSel, "&ReplaceSel", "\u2b300"
                                  , MyIcons.myIco_mod_selection ); } }
            static              ML.EntityPair _ReplaceSel_RL;
        /// <summary>
        /// Same icon as ReplaceSel plus delete and Red.
        /// </summary>
        public static ML.EntityPair ReplaceSel_RL{ get { return ML.EntityPair.makeEntityPair( ref _ReplaceSel_RL, "&ReplaceSel_RL", "\u2b300"
                                  , MyIcons.myIco_mod_selection, MyIcons.myIco_delete, MyColors.Red ); } }

            static              ML.EntityPair _Squared_w_Pars;
        /// <summary>
        /// The property is Squared_w_Par and the slot is _Squared_w_Pars; the ref argument is what
        /// ties them together.
        /// </summary>
        public static ML.EntityPair Squared_w_Par   { get { return ML.EntityPair.makeEntityPair( ref _Squared_w_Pars, "&Squared_w_Parrens", "\u2b301"
                                  , MyIcons.myIco_squared_w_parrens ); } }

            static              ML.EntityPair _FileVersions;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair FileVersions   { get { return ML.EntityPair.makeEntityPair( ref _FileVersions, "&FileVersions", "\u2b302"
                                  , MyIcons.myIco_file_version_history ); } }

            static              ML.EntityPair _Reload;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Reload     { get { return ML.EntityPair.makeEntityPair( ref _Reload, "&Reload", "\u2b303"
                                  , MyIcons.myIco_reload ); } }

            static              ML.EntityPair _Edit1;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Edit1      { get { return ML.EntityPair.makeEntityPair( ref _Edit1, "&Edit1", "\u2b304"
                                  , MyIcons.myIco_edit_1 ); } }

            static              ML.EntityPair _Edit1_clkd;
        /// <summary>
        /// Same icon as Edit1 with LightGrey, so the two differ only in colour, name and code.
        /// </summary>
        public static ML.EntityPair Edit1_clkd { get { return ML.EntityPair.makeEntityPair( ref _Edit1_clkd, "&Edit1_clkd", "\u2b305"
                                  , MyIcons.myIco_edit_1, MyColors.LightGrey ); } }

            static              ML.EntityPair _ArrowUpDown;
        /// <summary>
        /// Shares its code with ArrowLeft.
        /// </summary>
        public static ML.EntityPair ArrowUpDown{ get { return ML.EntityPair.makeEntityPair( ref _ArrowUpDown, "&ArrowUpDown", "\u2b306"
                                  , MyIcons.myIco_arrow_key_up_down ); } }
            static              ML.EntityPair _ArrowLeft;
        /// <summary>
        /// Same code as ArrowUpDown.
        /// </summary>
        public static ML.EntityPair ArrowLeft  { get { return ML.EntityPair.makeEntityPair( ref _ArrowLeft, "&ArrowLeft", "\u2b306"
                                  , MyIcons.myIco_arrow_left ); } }
            static              ML.EntityPair _ArrowRight;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair ArrowRight { get { return ML.EntityPair.makeEntityPair( ref _ArrowRight, "&ArrowRight", "\u2b307"
                                  , MyIcons.myIco_arrow_right ); } }

            static              ML.EntityPair _CircleFilled;
        /// <summary>
        /// Single-icon entry. The same icon is also the first icon of B_icon_circle.
        /// </summary>
        public static ML.EntityPair CircleFilled{ get { return ML.EntityPair.makeEntityPair( ref _CircleFilled, "&CircleFilled", "\u2b308"
                                  , MyIcons.myIco_circle_filled ); } }

            static              ML.EntityPair _UnShift;
        /// <summary>
        /// The third entry passing myIco_shift, after Shift and ShiftLock, each with its own code
        /// or slot.
        /// </summary>
        public static ML.EntityPair UnShift    { get { return ML.EntityPair.makeEntityPair( ref _UnShift, "&UnShift", "\u2b309"
                                  , MyIcons.myIco_shift ); } }

            static              ML.EntityPair _Grid;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Grid       { get { return ML.EntityPair.makeEntityPair( ref _Grid, "&Grid", "\u2b30A"
                                  , MyIcons.myIco_grid ); } }
            static              ML.EntityPair _NumLine;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair NumLine    { get { return ML.EntityPair.makeEntityPair( ref _NumLine, "&NumLine", "\u2b30B"
                                  , MyIcons.myIco_number_line ); } }

            static              ML.EntityPair _Add;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Add        { get { return ML.EntityPair.makeEntityPair( ref _Add, "&Add", "\u2b30C"
                                  , MyIcons.myIco_add ); } }

            static              ML.EntityPair _AddSm;
        /// <summary>
        /// Shares its code with Plus.
        /// </summary>
        public static ML.EntityPair AddSm      { get { return ML.EntityPair.makeEntityPair( ref _AddSm, "&AddSm", "\u2b30D"
                                  , MyIcons.myIco_add_sm ); } }

            static              ML.EntityPair _Brush;
        /// <summary>
        /// Shares its code with DelFraction.
        /// </summary>
        public static ML.EntityPair Brush      { get { return ML.EntityPair.makeEntityPair( ref _Brush, "&Brush", "\u2b311"
                                  , MyIcons.myIco_brush ); } }

            static              ML.EntityPair _Thick_1;
        /// <summary>
        /// Thick_1 through Thick_5 take consecutive codes. Those codes coincide with Minus, Divide,
        /// Multiply, Cursor and Replace.
        /// </summary>
        public static ML.EntityPair Thick_1    { get { return ML.EntityPair.makeEntityPair( ref _Thick_1, "&Thick_1", "\u2b312"
                                  , MyIcons.myIco_thick_1 ); } }

            static              ML.EntityPair _Thick_2;
        /// <summary>
        /// Same code as Divide.
        /// </summary>
        public static ML.EntityPair Thick_2    { get { return ML.EntityPair.makeEntityPair( ref _Thick_2, "&Thick_2", "\u2b313"
                                  , MyIcons.myIco_thick_2 ); } }

            static              ML.EntityPair _Thick_3;
        /// <summary>
        /// Same code as Multiply.
        /// </summary>
        public static ML.EntityPair Thick_3    { get { return ML.EntityPair.makeEntityPair( ref _Thick_3, "&Thick_3", "\u2b314"
                                  , MyIcons.myIco_thick_3 ); } }

            static              ML.EntityPair _Thick_4;
        /// <summary>
        /// Same code as Cursor and CursorOff.
        /// </summary>
        public static ML.EntityPair Thick_4    { get { return ML.EntityPair.makeEntityPair( ref _Thick_4, "&Thick_4", "\u2b315"
                                  , MyIcons.myIco_thick_4 ); } }

            static              ML.EntityPair _Thick_5;
        /// <summary>
        /// Same code as Replace.
        /// </summary>
        public static ML.EntityPair Thick_5    { get { return ML.EntityPair.makeEntityPair( ref _Thick_5, "&Thick_5", "\u2b316"
                                  , MyIcons.myIco_thick_5 ); } }

            static              ML.EntityPair _Color_Black;
        /// <summary>
        /// The seven Color_ entries pass the same color-picker icon; only the colour and code
        /// differ. This one shares its code with Insert and ColorSelection.
        /// </summary>
        public static ML.EntityPair Color_Black       { get { return ML.EntityPair.makeEntityPair( ref _Color_Black, "&Color_Black", "\u2b318"
                                  , MyIcons.myIco_color_picker, MyColors.Black ); } }

            static              ML.EntityPair _Color_DarkBlue;
        /// <summary>
        /// Same code as the Cmt/Drw/Equ group.
        /// </summary>
        public static ML.EntityPair Color_DarkBlue    { get { return ML.EntityPair.makeEntityPair( ref _Color_DarkBlue, "&Color_DarkBlue", "\u2b319"
                                  , MyIcons.myIco_color_picker, MyColors.DarkBlue ); } }

            static              ML.EntityPair _Color_DarkGreen;
        /// <summary>
        /// Same code as InsertRow.
        /// </summary>
        public static ML.EntityPair Color_DarkGreen   { get { return ML.EntityPair.makeEntityPair( ref _Color_DarkGreen, "&Color_DarkGreen", "\u2b31A"
                                  , MyIcons.myIco_color_picker, MyColors.DarkGreen ); } }

            static              ML.EntityPair _Color_Red;
        /// <summary>
        /// Same code as InsertAbove.
        /// </summary>
        public static ML.EntityPair Color_Red         { get { return ML.EntityPair.makeEntityPair( ref _Color_Red, "&Color_Red", "\u2b31B"
                                  , MyIcons.myIco_color_picker, MyColors.Red ); } }

            static              ML.EntityPair _Color_Yellow;
        /// <summary>
        /// Same code as InsertBelow.
        /// </summary>
        public static ML.EntityPair Color_Yellow      { get { return ML.EntityPair.makeEntityPair( ref _Color_Yellow, "&Color_Yellow", "\u2b31C"
                                  , MyIcons.myIco_color_picker, MyColors.Yellow ); } }

            static              ML.EntityPair _Color_Orange;
        /// <summary>
        /// Same code as Color_Button.
        /// </summary>
        public static ML.EntityPair Color_Orange      { get { return ML.EntityPair.makeEntityPair( ref _Color_Orange, "&Color_Orange", "\u2b31D"
                                  , MyIcons.myIco_color_picker, MyColors.Orange ); } }

            static              ML.EntityPair _Color_Purple;
        /// <summary>
        /// Same code as Color_Highlight.
        /// </summary>
        public static ML.EntityPair Color_Purple      { get { return ML.EntityPair.makeEntityPair( ref _Color_Purple, "&Color_Purple", "\u2b31E"
                                  , MyIcons.myIco_color_picker, MyColors.Purple ); } }

            static              ML.EntityPair _Plus;
        /// <summary>
        /// Stores the result in a local before returning it, which gives the same result as the
        /// direct-return getters. Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Plus       { get { ML.EntityPair ep = ML.EntityPair.makeEntityPair( ref _Plus, "&Plus", "\u2b30D", MyIcons.myIco_plus); return ep; } }

            static              ML.EntityPair _HideShapes;
        /// <summary>
        /// Single-icon entry. Its code is shared by every entry from here through Sqrt.
        /// </summary>
        public static ML.EntityPair HideShapes { get { return ML.EntityPair.makeEntityPair( ref _HideShapes, "&HideShapes", "\u2b30E"
                                  , MyIcons.myIco_bracket_hide ); } }

            static              ML.EntityPair _LineNote;
        /// <summary>
        /// Single-icon entry on the shared code.
        /// </summary>
        public static ML.EntityPair LineNote   { get { return ML.EntityPair.makeEntityPair( ref _LineNote, "&LineNote", "\u2b30E"
                                  , MyIcons.myIco_line_note ); } }
            static              ML.EntityPair _LineNote_1;
        /// <summary>
        /// The property is LineNote_ArrowStart, but the slot and name string say LineNote_1.
        /// </summary>
        public static ML.EntityPair LineNote_ArrowStart{ get { return ML.EntityPair.makeEntityPair( ref _LineNote_1, "&LineNote_1", "\u2b30E"
                                  , MyIcons.myIco_line_note_1 ); } }
            static              ML.EntityPair _LineNote_2;
        /// <summary>
        /// The property is LineNote_Arrows, backed by _LineNote_2.
        /// </summary>
        public static ML.EntityPair LineNote_Arrows    { get { return ML.EntityPair.makeEntityPair( ref _LineNote_2, "&LineNote_2", "\u2b30E"
                                  , MyIcons.myIco_line_note_2 ); } }
            static              ML.EntityPair _LineNote_dashed;
        /// <summary>
        /// Single-icon entry on the shared code.
        /// </summary>
        public static ML.EntityPair LineNote_dashed{ get { return ML.EntityPair.makeEntityPair( ref _LineNote_dashed, "&LineNote_dashed", "\u2b30E"
                                  , MyIcons.myIco_line_note_dashed ); } }
            static              ML.EntityPair _LineNote_1_dashed;
        /// <summary>
        /// Single-icon entry on the shared code.
        /// </summary>
        public static ML.EntityPair LineNote_1_dashed  { get { return ML.EntityPair.makeEntityPair( ref _LineNote_1_dashed, "&LineNote_1_dashed", "\u2b30E"
                                  , MyIcons.myIco_line_note_1_dashed ); } }
            static              ML.EntityPair _LineNote_2_dashed;
        /// <summary>
        /// Single-icon entry on the shared code.
        /// </summary>
        public static ML.EntityPair LineNote_2_dashed  { get { return ML.EntityPair.makeEntityPair( ref _LineNote_2_dashed, "&LineNote_2_dashed", "\u2b30E"
                                  , MyIcons.myIco_line_note_2_dashed ); } }
            static              ML.EntityPair _LineNote_12;
        /// <summary>
        /// The property is LineNote_ArrowEnd, backed by _LineNote_12; written as a one-line form.
        /// </summary>
        public static ML.EntityPair LineNote_ArrowEnd  { get { return ML.EntityPair.makeEntityPair( ref _LineNote_12, "&LineNote_12", "\u2b30E", MyIcons.myIco_line_note_12); } }
            static              ML.EntityPair _LineNote_Arc;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair LineNote_Arc       { get { return ML.EntityPair.makeEntityPair( ref _LineNote_Arc, "&LineNote_Arc", "\u2b30E"
                                  , MyIcons.myIco_line_note_arc ); } }
            static              ML.EntityPair _LineNote_menu;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair LineNote_menu    { get { return ML.EntityPair.makeEntityPair( ref _LineNote_menu, "&LineNote_menu", "\u2b30E"
                                  , MyIcons.myIco_line_note_menu ); } }
            static              ML.EntityPair _RectangleNote;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair RectangleNote  { get { return ML.EntityPair.makeEntityPair( ref _RectangleNote, "&RectangleNote", "\u2b30E"
                                  , MyIcons.myIco_rectangle_note ); } }
            static              ML.EntityPair _RectangleMenu;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair RectangleMenu  { get { return ML.EntityPair.makeEntityPair( ref _RectangleMenu, "&RectangleMenu", "\u2b30E"
                                  , MyIcons.myIco_rectangle_menu ); } }
            static              ML.EntityPair _BrackDelete;
        /// <summary>
        /// Bottom-bracket icon plus delete and Red, the only overlaid entry on this shared code.
        /// </summary>
        public static ML.EntityPair BrackDelete    { get { return ML.EntityPair.makeEntityPair( ref _BrackDelete, "&BrackDelete", "\u2b30E"
                                  , MyIcons.myIco_bracket_bot, MyIcons.myIco_delete, MyColors.Red ); } }
            static              ML.EntityPair _HideSections;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair HideSections   { get { return ML.EntityPair.makeEntityPair( ref _HideSections, "&HideSections", "\u2b30E"
                                  , MyIcons.myIco_hide_sec ); } }
            static              ML.EntityPair _HideNotes;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair HideNotes    { get { return ML.EntityPair.makeEntityPair( ref _HideNotes, "&HideNotes", "\u2b30E"
                                  , MyIcons.myIco_hide_notes ); } }
            static              ML.EntityPair _Hide;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Hide       { get { return ML.EntityPair.makeEntityPair( ref _Hide, "&Hide", "\u2b30E"
                                  , MyIcons.myIco_hide ); } }

            static              ML.EntityPair _BrackTop;
        /// <summary>
        /// BrackTop, BrackBot and their Leader variants each pass one icon.
        /// </summary>
        public static ML.EntityPair BrackTop   { get { return ML.EntityPair.makeEntityPair( ref _BrackTop, "&BrackTop", "\u2b30E"
                                  , MyIcons.myIco_bracket_top ); } }

            static              ML.EntityPair _BrackBot;
        /// <summary>
        /// The same icon is the base of BrackDelete.
        /// </summary>
        public static ML.EntityPair BrackBot   { get { return ML.EntityPair.makeEntityPair( ref _BrackBot, "&BrackBot", "\u2b30E"
                                  , MyIcons.myIco_bracket_bot ); } }

            static              ML.EntityPair _BrackTopLeader;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair BrackTopLeader { get { return ML.EntityPair.makeEntityPair( ref _BrackTopLeader, "&BrackTopLeader", "\u2b30E"
                                  , MyIcons.myIco_bracket_top_leader ); } }

            static              ML.EntityPair _BrackBotLeader;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair BrackBotLeader { get { return ML.EntityPair.makeEntityPair( ref _BrackBotLeader, "&BrackBotLeader", "\u2b30E"
                                  , MyIcons.myIco_bracket_bot_leader ); } }

            static              ML.EntityPair _Ellipse;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Ellipse { get { return ML.EntityPair.makeEntityPair( ref _Ellipse, "&Ellipse", "\u2b30E"
                                  , MyIcons.myIco_ellipse ); } }
            static              ML.EntityPair _Ellipse_1;
        /// <summary>
        /// Backed by _Ellipse_1 but passes myIco_ellipse_empty.
        /// </summary>
        public static ML.EntityPair Ellipse_1 { get { return ML.EntityPair.makeEntityPair( ref _Ellipse_1, "&Ellipse_1", "\u2b30E"
                                  , MyIcons.myIco_ellipse_empty ); } }

            static              ML.EntityPair _EllipseLeader;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair EllipseLeader { get { return ML.EntityPair.makeEntityPair( ref _EllipseLeader, "&EllipseLeader", "\u2b30E"
                                  , MyIcons.myIco_ellipse_leader ); } }

            static              ML.EntityPair _RectangleLeader;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair RectangleLeader { get { return ML.EntityPair.makeEntityPair( ref _RectangleLeader, "&RectangleLeader", "\u2b30E"
                                  , MyIcons.myIco_rectangle_leader ); } }

            static              ML.EntityPair _Sqrt;
        /// <summary>
        /// Last entry on the shared code. Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Sqrt       { get { return ML.EntityPair.makeEntityPair( ref _Sqrt, "&Sqrt", "\u2b30E"
                                  , MyIcons.myIco_sqrt ); } }

            static              ML.EntityPair _Squared;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Squared    { get { return ML.EntityPair.makeEntityPair( ref _Squared, "&Squared", "\u2b30F"
                                  , MyIcons.myIco_squared ); } }
            static              ML.EntityPair _DelSqrt;
        /// <summary>
        /// Sqrt's icon plus myIco_sqrt_del and Red. Read ahead.
        /// </summary>
        public static ML.EntityPair DelSqrt    { get { return ML.EntityPair.makeEntityPair( ref _DelSqrt, "&DelSqrt", "\u2b310"
                                  , MyIcons.myIco_sqrt, MyIcons.myIco_sqrt_del, MyColors.Red ); } }

            static              ML.EntityPair _DelFraction;
        /// <summary>
        /// Fraction icon plus delete icon and Red. Read ahead.
        /// </summary>
        public static ML.EntityPair DelFraction{ get { return ML.EntityPair.makeEntityPair( ref _DelFraction, "&DelFraction", "\u2b311"
                                  , MyIcons.myIco_fraction, MyIcons.myIco_fraction_delete, MyColors.Red ); } }

            static              ML.EntityPair _Minus;
        /// <summary>
        /// Same code as Thick_1. Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Minus      { get { return ML.EntityPair.makeEntityPair( ref _Minus, "&Minus", "\u2b312"
                                  , MyIcons.myIco_minus ); } }
            static              ML.EntityPair _Divide;
        /// <summary>
        /// Same code as Thick_2. Read ahead.
        /// </summary>
        public static ML.EntityPair Divide     { get { return ML.EntityPair.makeEntityPair( ref _Divide, "&Divide", "\u2b313"
                                  , MyIcons.myIco_divide ); } }

            static              ML.EntityPair _Multiply;
        /// <summary>
        /// Same code as Thick_3.
        /// </summary>
        public static ML.EntityPair Multiply   { get { return ML.EntityPair.makeEntityPair( ref _Multiply, "&Multiply", "\u2b314"
                                  , MyIcons.myIco_multiply ); } }

            static              ML.EntityPair _Cursor;
        /// <summary>
        /// Shares its code with Thick_4 and CursorOff. Read ahead.
        /// </summary>
        public static ML.EntityPair Cursor     { get { return ML.EntityPair.makeEntityPair( ref _Cursor, "&Cursor", "\u2b315"
                                  , MyIcons.myIco_cursor ); } }

            static              ML.EntityPair _CursorOff;
        /// <summary>
        /// Cursor-off icon plus delete and Red, on Cursor's code.
        /// </summary>
        public static ML.EntityPair CursorOff  { get { return ML.EntityPair.makeEntityPair( ref _CursorOff, "&CursorOff", "\u2b315"
                                  , MyIcons.myIco_cursor_off, MyIcons.myIco_delete, MyColors.Red ); } }

            static              ML.EntityPair _Replace;
        /// <summary>
        /// Same code as Thick_5.
        /// </summary>
        public static ML.EntityPair Replace    { get { return ML.EntityPair.makeEntityPair( ref _Replace, "&Replace", "\u2b316"
                                  , MyIcons.myIco_replace ); } }

            static              ML.EntityPair _Move;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Move       { get { return ML.EntityPair.makeEntityPair( ref _Move, "&Move", "\u2b317"
                                  , MyIcons.myIco_move ); } }

            static              ML.EntityPair _Insert;
        /// <summary>
        /// Shares its code with Color_Black and ColorSelection. Read ahead.
        /// </summary>
        public static ML.EntityPair Insert     { get { return ML.EntityPair.makeEntityPair( ref _Insert, "&Insert", "\u2b318"
                                  , MyIcons.myIco_insert ); } }

            static              ML.EntityPair _ColorSelection;
        /// <summary>
        /// Reuses myIco_mod_selection, the same icon as ReplaceSel, under Insert's code.
        /// </summary>
        public static ML.EntityPair ColorSelection { get { return ML.EntityPair.makeEntityPair( ref _ColorSelection, "&ColorSelection", "\u2b318"
                                  , MyIcons.myIco_mod_selection ); } }

            static              ML.EntityPair _Cmt;
        /// <summary>
        /// Cmt, Drw, Equ, their Above variants, Image, Protractor and InsertDrawing all share this
        /// code.
        /// </summary>
        public static ML.EntityPair Cmt        { get { return ML.EntityPair.makeEntityPair( ref _Cmt, "&Cmt", "\u2b319"
                                  , MyIcons.myIco_cmt ); } }
            static              ML.EntityPair _Drw;
        /// <summary>
        /// Single-icon entry on the shared code.
        /// </summary>
        public static ML.EntityPair Drw        { get { return ML.EntityPair.makeEntityPair( ref _Drw, "&Drw", "\u2b319"
                                  , MyIcons.myIco_drw ); } }
            static              ML.EntityPair _Equ;
        /// <summary>
        /// Passes myIco_Eq, with an uppercase E in the icon name.
        /// </summary>
        public static ML.EntityPair Equ        { get { return ML.EntityPair.makeEntityPair( ref _Equ, "&Equ", "\u2b319"
                                  , MyIcons.myIco_Eq ); } }
            static              ML.EntityPair _CmtAbove;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair CmtAbove        { get { return ML.EntityPair.makeEntityPair( ref _CmtAbove, "&CmtAbove", "\u2b319"
                                  , MyIcons.myIco_cmt_above ); } }
            static              ML.EntityPair _DrwAbove;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair DrwAbove        { get { return ML.EntityPair.makeEntityPair( ref _DrwAbove, "&DrwAbove", "\u2b319"
                                  , MyIcons.myIco_drw_above ); } }
            static              ML.EntityPair _EquAbove;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair EquAbove        { get { return ML.EntityPair.makeEntityPair( ref _EquAbove, "&EquAbove", "\u2b319"
                                  , MyIcons.myIco_Eq_above ); } }
            static              ML.EntityPair _Image;
        /// <summary>
        /// A bare Image inside Entity resolves to this property, shadowing any type of that name in
        /// this class.
        /// </summary>
        public static ML.EntityPair Image        { get { return ML.EntityPair.makeEntityPair( ref _Image, "&Image", "\u2b319"
                                  , MyIcons.myIco_image ); } }
            static              ML.EntityPair _Protractor;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Protractor   { get { return ML.EntityPair.makeEntityPair( ref _Protractor, "&Protractor", "\u2b319"
                                  , MyIcons.myIco_protractor ); } }
            static              ML.EntityPair _InsertDrawing;
        /// <summary>
        /// Listed twice in initIcoForPerformance's array, so it is read twice there.
        /// </summary>
        public static ML.EntityPair InsertDrawing   { get { return ML.EntityPair.makeEntityPair( ref _InsertDrawing, "&InsertDrawing", "\u2b319"
                                  , MyIcons.myIco_insert_drawing ); } }

            static              ML.EntityPair _InsertRow;
        /// <summary>
        /// Same code as Color_DarkGreen.
        /// </summary>
        public static ML.EntityPair InsertRow  { get { return ML.EntityPair.makeEntityPair( ref _InsertRow, "&InsertRow", "\u2b31A"
                                  , MyIcons.myIco_insert_row ); } }
            static              ML.EntityPair _InsertAbove;
        /// <summary>
        /// Listed three times in initIcoForPerformance's array.
        /// </summary>
        public static ML.EntityPair InsertAbove{ get { return ML.EntityPair.makeEntityPair( ref _InsertAbove, "&InsertAbove", "\u2b31B"
                                  , MyIcons.myIco_insert_row_above ); } }
            static              ML.EntityPair _InsertBelow;
        /// <summary>
        /// Listed twice in initIcoForPerformance's array.
        /// </summary>
        public static ML.EntityPair InsertBelow{ get { return ML.EntityPair.makeEntityPair( ref _InsertBelow, "&InsertBelow", "\u2b31C"
                                  , MyIcons.myIco_insert_row_below ); } }

            static              ML.EntityPair _Color_Button;
        /// <summary>
        /// Filled colour icon with Green, on Color_Orange's code.
        /// </summary>
        public static ML.EntityPair Color_Button { get { return ML.EntityPair.makeEntityPair( ref _Color_Button, "&Color_Button", "\u2b31D"
                                  , MyIcons.myIco_color_filled, MyColors.Green ); } }

            static              ML.EntityPair _ColorHighlight;
        /// <summary>
        /// Seven-argument form: the font-back icon with SysConst.kDef_BackColor_Highlight, then
        /// myIco_font_c with Black.
        /// </summary>
        public static ML.EntityPair Color_Highlight { get { return ML.EntityPair.makeEntityPair( ref _ColorHighlight, "&ColorHighlight", "\u2b31E"
                                  , MyIcons.myIco_font_back,       SysConst.kDef_BackColor_Highlight, MyIcons.myIco_font_c, MyColors.Black ); } }

            static              ML.EntityPair _Color_Outline;
        /// <summary>
        /// Filled icon with SysConst.kDef_SingleEq_BackColor, then the clear icon with Black.
        /// </summary>
        public static ML.EntityPair Color_Outline { get { return ML.EntityPair.makeEntityPair( ref _Color_Outline, "&Color_Outline", "\u2b31F"
                                  , MyIcons.myIco_color_filled, SysConst.kDef_SingleEq_BackColor, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _BetaSign;
        /// <summary>
        /// One icon with DarkRed.
        /// </summary>
        public static ML.EntityPair BetaSign { get { return ML.EntityPair.makeEntityPair( ref _BetaSign, "&BetaSign", "\u2b320"
                                  , MyIcons.myIco_beta, MyColors.DarkRed ); } }

            static              ML.EntityPair _RowColor_menu;
        /// <summary>
        /// Same colour constant and code as RowColor_1; only the second icon differs,
        /// myIco_color_clear_menu instead of myIco_color_clear.
        /// </summary>
        public static ML.EntityPair RowColor_menu{ get { return ML.EntityPair.makeEntityPair( ref _RowColor_menu, "&RowColor_menu", "\u2b324"
                                  , MyIcons.myIco_color_filled,  SysConst.kDef_BackColor_1, MyIcons.myIco_color_clear_menu, MyColors.Black ); } }

            static              ML.EntityPair _RowColor_1;
        /// <summary>
        /// RowColor_1 to RowColor_5 differ only in the SysConst background constant, from
        /// kDef_BackColor_1 to kDef_BackColor_5, and in code.
        /// </summary>
        public static ML.EntityPair RowColor_1 { get { return ML.EntityPair.makeEntityPair( ref _RowColor_1, "&RowColor_1", "\u2b324"
                                  , MyIcons.myIco_color_filled, SysConst.kDef_BackColor_1, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _RowColor_2;
        /// <summary>
        /// Uses kDef_BackColor_2.
        /// </summary>
        public static ML.EntityPair RowColor_2 { get { return ML.EntityPair.makeEntityPair( ref _RowColor_2, "&RowColor_2", "\u2b325"
                                  , MyIcons.myIco_color_filled, SysConst.kDef_BackColor_2, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _RowColor_3;
        /// <summary>
        /// Uses kDef_BackColor_3.
        /// </summary>
        public static ML.EntityPair RowColor_3 { get { return ML.EntityPair.makeEntityPair( ref _RowColor_3, "&RowColor_3", "\u2b326"
                                  , MyIcons.myIco_color_filled, SysConst.kDef_BackColor_3, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _RowColor_4;
        /// <summary>
        /// Uses kDef_BackColor_4.
        /// </summary>
        public static ML.EntityPair RowColor_4 { get { return ML.EntityPair.makeEntityPair( ref _RowColor_4, "&RowColor_4", "\u2b327"
                                  , MyIcons.myIco_color_filled, SysConst.kDef_BackColor_4, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _RowColor_5;
        /// <summary>
        /// Uses kDef_BackColor_5.
        /// </summary>
        public static ML.EntityPair RowColor_5 { get { return ML.EntityPair.makeEntityPair( ref _RowColor_5, "&RowColor_5", "\u2b328"
                                  , MyIcons.myIco_color_filled, SysConst.kDef_BackColor_5, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _CellColor_menu;
        /// <summary>
        /// Cell counterpart of RowColor_menu: the cell icon with kDef_BackColor_1 and the menu
        /// clear icon.
        /// </summary>
        public static ML.EntityPair CellColor_menu { get { return ML.EntityPair.makeEntityPair( ref _CellColor_menu, "&CellColor_menu", "\u2b329"
                                  , MyIcons.myIco_color_filled_cell, SysConst.kDef_BackColor_1, MyIcons.myIco_color_clear_menu, MyColors.Black ); } }

            static              ML.EntityPair _CellColor_1;
        /// <summary>
        /// Cell counterpart of RowColor_1, on the same code as CellColor_menu.
        /// </summary>
        public static ML.EntityPair CellColor_1 { get { return ML.EntityPair.makeEntityPair( ref _CellColor_1, "&CellColor_1", "\u2b329"
                                  , MyIcons.myIco_color_filled_cell, SysConst.kDef_BackColor_1, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _CellColor_2;
        /// <summary>
        /// Uses kDef_BackColor_2; its code ends in a lowercase literal a.
        /// </summary>
        public static ML.EntityPair CellColor_2 { get { return ML.EntityPair.makeEntityPair( ref _CellColor_2, "&CellColor_2", "\u2b32a"
                                  , MyIcons.myIco_color_filled_cell, SysConst.kDef_BackColor_2, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _CellColor_3;
        /// <summary>
        /// Uses kDef_BackColor_3.
        /// </summary>
        public static ML.EntityPair CellColor_3 { get { return ML.EntityPair.makeEntityPair( ref _CellColor_3, "&CellColor_3", "\u2b32b"
                                  , MyIcons.myIco_color_filled_cell, SysConst.kDef_BackColor_3, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _CellColor_4;
        /// <summary>
        /// Uses kDef_BackColor_4.
        /// </summary>
        public static ML.EntityPair CellColor_4 { get { return ML.EntityPair.makeEntityPair( ref _CellColor_4, "&CellColor_4", "\u2b32c"
                                  , MyIcons.myIco_color_filled_cell, SysConst.kDef_BackColor_4, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _CellColor_5;
        /// <summary>
        /// Uses kDef_BackColor_5.
        /// </summary>
        public static ML.EntityPair CellColor_5 { get { return ML.EntityPair.makeEntityPair( ref _CellColor_5, "&CellColor_5", "\u2b32d"
                                  , MyIcons.myIco_color_filled_cell, SysConst.kDef_BackColor_5, MyIcons.myIco_color_clear, MyColors.Black ); } }

            static              ML.EntityPair _FontColor_menu;
        /// <summary>
        /// Seven-argument form: the font menu icon with kDef_FontColor_1, then myIco_side_menu with
        /// Black.
        /// </summary>
        public static ML.EntityPair FontColor_menu { get { return ML.EntityPair.makeEntityPair( ref _FontColor_menu, "&FontColor_menu", "\u2b32e"
                                  , MyIcons.myIco_font_c1_menu, SysConst.kDef_FontColor_1, MyIcons.myIco_side_menu, MyColors.Black ); } }

            static              ML.EntityPair _FontColor_1;
        /// <summary>
        /// One-icon-one-colour form; FontColor_1 to FontColor_4 pass the same icon with
        /// kDef_FontColor_1 through kDef_FontColor_4.
        /// </summary>
        public static ML.EntityPair FontColor_1 { get { return ML.EntityPair.makeEntityPair( ref _FontColor_1, "&FontColor_1", "\u2b32e"
                                  , MyIcons.myIco_font_c1, SysConst.kDef_FontColor_1 ); } }

            static              ML.EntityPair _FontColor_2;
        /// <summary>
        /// Uses kDef_FontColor_2.
        /// </summary>
        public static ML.EntityPair FontColor_2 { get { return ML.EntityPair.makeEntityPair( ref _FontColor_2, "&FontColor_2", "\u2b32f"
                                  , MyIcons.myIco_font_c1, SysConst.kDef_FontColor_2 ); } }

            static              ML.EntityPair _FontColor_3;
        /// <summary>
        /// Uses kDef_FontColor_3.
        /// </summary>
        public static ML.EntityPair FontColor_3 { get { return ML.EntityPair.makeEntityPair( ref _FontColor_3, "&FontColor_3", "\u2b330"
                                  , MyIcons.myIco_font_c1, SysConst.kDef_FontColor_3 ); } }

            static              ML.EntityPair _FontColor_4;
        /// <summary>
        /// Uses kDef_FontColor_4 and shares its code with FontColor_def.
        /// </summary>
        public static ML.EntityPair FontColor_4 { get { return ML.EntityPair.makeEntityPair( ref _FontColor_4, "&FontColor_4", "\u2b331"
                                  , MyIcons.myIco_font_c1, SysConst.kDef_FontColor_4 ); } }

            static              ML.EntityPair _FontColor_def;
        /// <summary>
        /// Same icon as the FontColor_n entries, with MyColors.Black rather than a SysConst
        /// constant.
        /// </summary>
        public static ML.EntityPair FontColor_def { get { return ML.EntityPair.makeEntityPair( ref _FontColor_def, "&FontColor_def", "\u2b331",
                                    MyIcons.myIco_font_c1, MyColors.Black ); } }

            static              ML.EntityPair _Deg_But;
        /// <summary>
        /// Deg_But, Rad_But, Ctrl_C, Ctrl_R and Cmd_R share one code.
        /// </summary>
        public static ML.EntityPair Deg_But    { get { return ML.EntityPair.makeEntityPair( ref _Deg_But, "&Deg_But", "\u2b3fe"
                                  , MyIcons.myIco_deg_but ); } }

            static              ML.EntityPair _Rad_But;
        /// <summary>
        /// Single-icon entry on the shared code.
        /// </summary>
        public static ML.EntityPair Rad_But    { get { return ML.EntityPair.makeEntityPair( ref _Rad_But, "&Rad_But", "\u2b3fe"
                                  , MyIcons.myIco_rad_but ); } }

            static              ML.EntityPair _Ctrl_C;
        /// <summary>
        /// Single-icon entry on the shared code.
        /// </summary>
        public static ML.EntityPair Ctrl_C     { get { return ML.EntityPair.makeEntityPair( ref _Ctrl_C, "&Ctrl_C", "\u2b3fe"
                                  , MyIcons.myIco_ctrl_c ); } }

            static              ML.EntityPair _Ctrl_R;
        /// <summary>
        /// Single-icon entry on the shared code.
        /// </summary>
        public static ML.EntityPair Ctrl_R     { get { return ML.EntityPair.makeEntityPair( ref _Ctrl_R, "&Ctrl_R", "\u2b3fe"
                                  , MyIcons.myIco_ctrl_r ); } }

            static              ML.EntityPair _Cmd_R;
        /// <summary>
        /// Single-icon entry on the shared code.
        /// </summary>
        public static ML.EntityPair Cmd_R      { get { return ML.EntityPair.makeEntityPair( ref _Cmd_R, "&Cmd_R", "\u2b3fe"
                                  , MyIcons.myIco_cmd_r ); } }

            static              ML.EntityPair _Ctrl_V;
        /// <summary>
        /// Takes the next code after the shared one.
        /// </summary>
        public static ML.EntityPair Ctrl_V     { get { return ML.EntityPair.makeEntityPair( ref _Ctrl_V, "&Ctrl_V", "\u2b3ff"
                                  , MyIcons.myIco_ctrl_v ); } }

            static              ML.EntityPair _OpMenu;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair OpMenu     { get { return ML.EntityPair.makeEntityPair( ref _OpMenu, "&OpMenu", "\u2b400"
                                  , MyIcons.myIco_op_menu ); } }
            static              ML.EntityPair _Help;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Help       { get { return ML.EntityPair.makeEntityPair( ref _Help, "&Help", "\u2b401"
                                  , MyIcons.myIco_help ); } }
            static              ML.EntityPair _HelpOff;
        /// <summary>
        /// Help's icon plus delete and Red.
        /// </summary>
        public static ML.EntityPair HelpOff    { get { return ML.EntityPair.makeEntityPair( ref _HelpOff, "&HelpOff", "\u2b402"
                                  , MyIcons.myIco_help, MyIcons.myIco_delete, MyColors.Red ); } }
            static              ML.EntityPair _KeyUp;
        /// <summary>
        /// The four arrow-key entries take consecutive codes.
        /// </summary>
        public static ML.EntityPair KeyUp      { get { return ML.EntityPair.makeEntityPair( ref _KeyUp, "&KeyUp", "\u2b405"
                                  , MyIcons.myIco_arrow_key_up ); } }
            static              ML.EntityPair _KeyDown;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair KeyDown    { get { return ML.EntityPair.makeEntityPair( ref _KeyDown, "&KeyDown", "\u2b406"
                                  , MyIcons.myIco_arrow_key_down ); } }
            static              ML.EntityPair _KeyRight;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair KeyRight   { get { return ML.EntityPair.makeEntityPair( ref _KeyRight, "&KeyRight", "\u2b407"
                                  , MyIcons.myIco_arrow_key_right ); } }
            static              ML.EntityPair _KeyLeft;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair KeyLeft    { get { return ML.EntityPair.makeEntityPair( ref _KeyLeft, "&KeyLeft", "\u2b408"
                                  , MyIcons.myIco_arrow_key_left ); } }

            static              ML.EntityPair _Swap;
        /// <summary>
        /// Shares its code with the three Justify entries. Read ahead.
        /// </summary>
        public static ML.EntityPair Swap       { get { return ML.EntityPair.makeEntityPair( ref _Swap, "&Swap", "\u2b409"
                                  , MyIcons.myIco_swap ); } }

            static              ML.EntityPair _JustifyLeft;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair JustifyLeft{ get { return ML.EntityPair.makeEntityPair( ref _JustifyLeft, "&JustifyLeft", "\u2b409"
                                  , MyIcons.myIco_justify_left ); } }
            static              ML.EntityPair _JustifyRight;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair JustifyRight{ get { return ML.EntityPair.makeEntityPair( ref _JustifyRight, "&JustifyRight", "\u2b409"
                                  , MyIcons.myIco_justify_right ); } }
            static              ML.EntityPair _JustifyCenter;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair JustifyCenter{ get { return ML.EntityPair.makeEntityPair( ref _JustifyCenter, "&JustifyCenter", "\u2b409"
                                  , MyIcons.myIco_justify_center ); } }

            static              ML.EntityPair _EyeLt;
        /// <summary>
        /// EyeLt and EyeRt take consecutive codes.
        /// </summary>
        public static ML.EntityPair EyeLt      { get { return ML.EntityPair.makeEntityPair( ref _EyeLt, "&EyeLt", "\u2b40A"
                                  , MyIcons.myIco_eye_lt ); } }

            static              ML.EntityPair _EyeRt;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair EyeRt      { get { return ML.EntityPair.makeEntityPair( ref _EyeRt, "&EyeRt", "\u2b40B"
                                  , MyIcons.myIco_eye_rt ); } }

            static              ML.EntityPair _MatrixMenu;
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair MatrixMenu { get { return ML.EntityPair.makeEntityPair( ref _MatrixMenu, "&MatrixMenu", "\u2b40C"
                                  , MyIcons.myIco_matrix_menu ); } }

            static              ML.EntityPair _PlayEditor;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair PlayEditor { get { return ML.EntityPair.makeEntityPair( ref _PlayEditor, "&PlayEditor", "\u2b40D"
                                  , MyIcons.myIco_play_editor ); } }
            static              ML.EntityPair _MsgCloud;
      /// <summary>
      /// Single-icon entry; MsgCloudDel overlays the same icon.
      /// </summary>
      public static ML.EntityPair MsgCloud     { get { return ML.EntityPair.makeEntityPair( ref _MsgCloud, "&MsgCloud", "\u2b40E"
                                  , MyIcons.myIco_msgCld ); } }

            static              ML.EntityPair _MsgCloudDel;
      /// <summary>
      /// Message-cloud icon plus delete and Red.
      /// </summary>
      public static ML.EntityPair MsgCloudDel  { get { return ML.EntityPair.makeEntityPair( ref _MsgCloudDel, "&MsgCloudDel", "\u2b40F"
                                  , MyIcons.myIco_msgCld, MyIcons.myIco_delete, MyColors.Red ); } }

            static              ML.EntityPair _Hyp;
        /// <summary>
        /// Hyp, Adj, Opp, Obt and Acu take consecutive codes.
        /// </summary>
        public static ML.EntityPair Hyp        { get { return ML.EntityPair.makeEntityPair( ref _Hyp, "&Hyp", "\u2b420"
                                  , MyIcons.myIco_hyp ); } }
            static              ML.EntityPair _Adj;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Adj        { get { return ML.EntityPair.makeEntityPair( ref _Adj, "&Adj", "\u2b421"
                                  , MyIcons.myIco_adj ); } }
            static              ML.EntityPair _Opp;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Opp        { get { return ML.EntityPair.makeEntityPair( ref _Opp, "&Opp", "\u2b422"
                                  , MyIcons.myIco_opp ); } }
            static              ML.EntityPair _Obt;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Obt        { get { return ML.EntityPair.makeEntityPair( ref _Obt, "&Obt", "\u2b423"
                                  , MyIcons.myIco_obt ); } }
            static              ML.EntityPair _Acu;
        /// <summary>
        /// Single-icon entry ending the run.
        /// </summary>
        public static ML.EntityPair Acu        { get { return ML.EntityPair.makeEntityPair( ref _Acu, "&Acu", "\u2b424"
                                  , MyIcons.myIco_obt ); } }

            static              ML.EntityPair _B_icon_circle;
        /// <summary>
        /// Seven-argument form: a filled circle with Blue, then myIco_B with Red.
        /// </summary>
        public static ML.EntityPair B_icon_circle { get { return ML.EntityPair.makeEntityPair( ref _B_icon_circle, "&B_icon_circle", "\u2b4fb"
                                  , MyIcons.myIco_circle_filled, MyColors.Blue, MyIcons.myIco_B, MyColors.Red ); } }

            static              ML.EntityPair _Equation;
        /// <summary>
        /// Equation and the three Eq_ entries are all read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair Equation   { get { return ML.EntityPair.makeEntityPair( ref _Equation, "&Equation", "\u2b4fc"
                                  , MyIcons.myIco_equation ); } }
            static              ML.EntityPair _Eq_deg;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Eq_deg     { get { return ML.EntityPair.makeEntityPair( ref _Eq_deg, "&Eq_deg", "\u2b4fd"
                                  , MyIcons.myIco_eq_deg ); } }
            static              ML.EntityPair _Eq_rad;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Eq_rad     { get { return ML.EntityPair.makeEntityPair( ref _Eq_rad, "&Eq_rad", "\u2b4fe"
                                  , MyIcons.myIco_eq_rad ); } }
            static              ML.EntityPair _Eq_pts;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Eq_pts     { get { return ML.EntityPair.makeEntityPair( ref _Eq_pts, "&Eq_pts", "\u2b4ff"
                                  , MyIcons.myIco_eq_pts ); } }

            static              ML.EntityPair _A_icon;
        /// <summary>
        /// A_icon through Z_icon take 26 consecutive codes, each with the matching letter icon.
        /// </summary>
        public static ML.EntityPair A_icon     { get { return ML.EntityPair.makeEntityPair( ref _A_icon, "&A_icon", "\u2b500"
                                  , MyIcons.myIco_A ); } }

            static              ML.EntityPair _B_icon;
        /// <summary>
        /// Second letter entry.
        /// </summary>
        public static ML.EntityPair B_icon     { get { return ML.EntityPair.makeEntityPair( ref _B_icon, "&B_icon", "\u2b501"
                                  , MyIcons.myIco_B ); } }

            static              ML.EntityPair _C_icon;
        /// <summary>
        /// Third letter entry.
        /// </summary>
        public static ML.EntityPair C_icon     { get { return ML.EntityPair.makeEntityPair( ref _C_icon, "&C_icon", "\u2b502"
                                  , MyIcons.myIco_C ); } }

            static              ML.EntityPair _D_icon;
        /// <summary>
        /// Fourth letter entry.
        /// </summary>
        public static ML.EntityPair D_icon     { get { return ML.EntityPair.makeEntityPair( ref _D_icon, "&D_icon", "\u2b503"
                                  , MyIcons.myIco_D ); } }

            static              ML.EntityPair _E_icon;
        /// <summary>
        /// Fifth letter entry.
        /// </summary>
        public static ML.EntityPair E_icon     { get { return ML.EntityPair.makeEntityPair( ref _E_icon, "&E_icon", "\u2b504"
                                  , MyIcons.myIco_E ); } }

            static              ML.EntityPair _F_icon;
        /// <summary>
        /// Sixth letter entry.
        /// </summary>
        public static ML.EntityPair F_icon     { get { return ML.EntityPair.makeEntityPair( ref _F_icon, "&F_icon", "\u2b505"
                                  , MyIcons.myIco_F ); } }

            static              ML.EntityPair _G_icon;
        /// <summary>
        /// Seventh letter entry.
        /// </summary>
        public static ML.EntityPair G_icon     { get { return ML.EntityPair.makeEntityPair( ref _G_icon, "&G_icon", "\u2b506"
                                  , MyIcons.myIco_G ); } }

            static              ML.EntityPair _H_icon;
        /// <summary>
        /// Eighth letter entry.
        /// </summary>
        public static ML.EntityPair H_icon     { get { return ML.EntityPair.makeEntityPair( ref _H_icon, "&H_icon", "\u2b507"
                                  , MyIcons.myIco_H ); } }

            static              ML.EntityPair _I_icon;
        /// <summary>
        /// Ninth letter entry.
        /// </summary>
        public static ML.EntityPair I_icon     { get { return ML.EntityPair.makeEntityPair( ref _I_icon, "&I_icon", "\u2b508"
                                  , MyIcons.myIco_I ); } }

            static              ML.EntityPair _J_icon;
        /// <summary>
        /// Tenth letter entry.
        /// </summary>
        public static ML.EntityPair J_icon     { get { return ML.EntityPair.makeEntityPair( ref _J_icon, "&J_icon", "\u2b509"
                                  , MyIcons.myIco_J ); } }

            static              ML.EntityPair _K_icon;
        /// <summary>
        /// Its code ends in an uppercase literal A.
        /// </summary>
        public static ML.EntityPair K_icon     { get { return ML.EntityPair.makeEntityPair( ref _K_icon, "&K_icon", "\u2b50A"
                                  , MyIcons.myIco_K ); } }

            static              ML.EntityPair _L_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair L_icon     { get { return ML.EntityPair.makeEntityPair( ref _L_icon, "&L_icon", "\u2b50B"
                                  , MyIcons.myIco_L ); } }

            static              ML.EntityPair _M_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair M_icon     { get { return ML.EntityPair.makeEntityPair( ref _M_icon, "&M_icon", "\u2b50C"
                                  , MyIcons.myIco_M ); } }

            static              ML.EntityPair _N_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair N_icon     { get { return ML.EntityPair.makeEntityPair( ref _N_icon, "&N_icon", "\u2b50D"
                                  , MyIcons.myIco_N ); } }

            static              ML.EntityPair _O_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair O_icon     { get { return ML.EntityPair.makeEntityPair( ref _O_icon, "&O_icon", "\u2b50E"
                                  , MyIcons.myIco_O ); } }

            static              ML.EntityPair _P_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair P_icon     { get { return ML.EntityPair.makeEntityPair( ref _P_icon, "&P_icon", "\u2b50F"
                                  , MyIcons.myIco_P ); } }

            static              ML.EntityPair _Q_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair Q_icon     { get { return ML.EntityPair.makeEntityPair( ref _Q_icon, "&Q_icon", "\u2b510"
                                  , MyIcons.myIco_Q ); } }

            static              ML.EntityPair _R_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair R_icon     { get { return ML.EntityPair.makeEntityPair( ref _R_icon, "&R_icon", "\u2b511"
                                  , MyIcons.myIco_R ); } }

            static              ML.EntityPair _S_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair S_icon     { get { return ML.EntityPair.makeEntityPair( ref _S_icon, "&S_icon", "\u2b512"
                                  , MyIcons.myIco_S ); } }

            static              ML.EntityPair _T_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair T_icon     { get { return ML.EntityPair.makeEntityPair( ref _T_icon, "&T_icon", "\u2b513"
                                  , MyIcons.myIco_T ); } }

            static              ML.EntityPair _U_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair U_icon     { get { return ML.EntityPair.makeEntityPair( ref _U_icon, "&U_icon", "\u2b514"
                                  , MyIcons.myIco_U ); } }

            static              ML.EntityPair _V_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair V_icon     { get { return ML.EntityPair.makeEntityPair( ref _V_icon, "&V_icon", "\u2b515"
                                  , MyIcons.myIco_V ); } }

            static              ML.EntityPair _W_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair W_icon     { get { return ML.EntityPair.makeEntityPair( ref _W_icon, "&W_icon", "\u2b516"
                                  , MyIcons.myIco_W ); } }

            static              ML.EntityPair _X_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair X_icon     { get { return ML.EntityPair.makeEntityPair( ref _X_icon, "&X_icon", "\u2b517"
                                  , MyIcons.myIco_X ); } }

            static              ML.EntityPair _Y_icon;
        /// <summary>
        /// Single-icon letter entry.
        /// </summary>
        public static ML.EntityPair Y_icon     { get { return ML.EntityPair.makeEntityPair( ref _Y_icon, "&Y_icon", "\u2b518"
                                  , MyIcons.myIco_Y ); } }

            static              ML.EntityPair _Z_icon;
        /// <summary>
        /// Last letter entry; the next code goes to Clipboard.
        /// </summary>
        public static ML.EntityPair Z_icon     { get { return ML.EntityPair.makeEntityPair( ref _Z_icon, "&Z_icon", "\u2b519"
                                  , MyIcons.myIco_Z ); } }

            static              ML.EntityPair _Clipboard;
        /// <summary>
        /// The three clipboard entries, ToPaste and MultiSelIcon take consecutive codes.
        /// </summary>
        public static ML.EntityPair Clipboard  { get { return ML.EntityPair.makeEntityPair( ref _Clipboard, "&Clipboard", "\u2b51a"
                                  , MyIcons.myIco_clipboard ); } }

            static              ML.EntityPair _Clipboard2plus;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Clipboard2plus  { get { return ML.EntityPair.makeEntityPair( ref _Clipboard2plus, "&Clipboard2plus", "\u2b51b"
                                  , MyIcons.myIco_clipboard_2_plus ); } }

            static              ML.EntityPair _ClipboardShapes;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair ClipboardShapes  { get { return ML.EntityPair.makeEntityPair( ref _ClipboardShapes, "&ClipboardShapes", "\u2b51c"
                                  , MyIcons.myIco_clipboard_shapes ); } }

            static              ML.EntityPair _ToPaste;
        /// <summary>
        /// Uses myIco_paste_row2.
        /// </summary>
        public static ML.EntityPair ToPaste  { get { return ML.EntityPair.makeEntityPair( ref _ToPaste, "&ToPaste", "\u2b51d"
                                  , MyIcons.myIco_paste_row2 ); } }

            static              ML.EntityPair _MultiSelIcon;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair MultiSelIcon  { get { return ML.EntityPair.makeEntityPair( ref _MultiSelIcon, "&MultiSelIcon", "\u2b51e"
                                  , MyIcons.myIco_multi_sel_icon ); } }

            static              ML.EntityPair _Playback_Home;
        /// <summary>
        /// The eight Playback entries take eight consecutive codes.
        /// </summary>
        public static ML.EntityPair Playback_Home  { get { return ML.EntityPair.makeEntityPair( ref _Playback_Home, "&Playback_Home", "\u2b600"
                                  , MyIcons.myIco_playback_home ); } }

            static              ML.EntityPair _Playback_Back;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Playback_Back  { get { return ML.EntityPair.makeEntityPair( ref _Playback_Back, "&Playback_Back", "\u2b601"
                                  , MyIcons.myIco_playback_back ); } }

            static              ML.EntityPair _Playback_Rewind;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Playback_Rewind  { get { return ML.EntityPair.makeEntityPair( ref _Playback_Rewind, "&Playback_Rewind", "\u2b602"
                                  , MyIcons.myIco_playback_rewind ); } }

            static              ML.EntityPair _Playback_Pause;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Playback_Pause  { get { return ML.EntityPair.makeEntityPair( ref _Playback_Pause, "&Playback_Pause", "\u2b603"
                                  , MyIcons.myIco_playback_pause ); } }

            static              ML.EntityPair _Playback_Play;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Playback_Play  { get { return ML.EntityPair.makeEntityPair( ref _Playback_Play, "&Playback_Play", "\u2b604"
                                  , MyIcons.myIco_playback_play ); } }

            static              ML.EntityPair _Playback_Forward;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Playback_Forward  { get { return ML.EntityPair.makeEntityPair( ref _Playback_Forward, "&Playback_Forward", "\u2b605"
                                  , MyIcons.myIco_playback_forward ); } }

            static              ML.EntityPair _Playback_End;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Playback_End  { get { return ML.EntityPair.makeEntityPair( ref _Playback_End, "&Playback_End", "\u2b606"
                                  , MyIcons.myIco_playback_end ); } }

            static              ML.EntityPair _Playback_Delete;
        /// <summary>
        /// Single-icon entry ending the playback run.
        /// </summary>
        public static ML.EntityPair Playback_Delete  { get { return ML.EntityPair.makeEntityPair( ref _Playback_Delete, "&Playback_Delete", "\u2b607"
                                  , MyIcons.myIco_playback_delete ); } }

            static              ML.EntityPair _Subscription;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair Subscription  { get { return ML.EntityPair.makeEntityPair( ref _Subscription, "&Subscription", "\u2b608"
                                  , MyIcons.myIco_subscription ); } }

            static              ML.EntityPair _CursorMsg1;
        /// <summary>
        /// CursorMsg1 and CursorMsg2 take consecutive codes.
        /// </summary>
        public static ML.EntityPair CursorMsg1           { get { return ML.EntityPair.makeEntityPair( ref _CursorMsg1, "&CursorMsg1", "\u2b609"
                                  , MyIcons.myIco_cursor_msg1 ); } }
            static              ML.EntityPair _CursorMsg2;
        /// <summary>
        /// Single-icon entry.
        /// </summary>
        public static ML.EntityPair CursorMsg2           { get { return ML.EntityPair.makeEntityPair( ref _CursorMsg2, "&CursorMsg2", "\u2b60a"
                                  , MyIcons.myIco_cursor_msg2 ); } }

            static              ML.EntityPair _CancelEsc;
        /// <summary>
        /// Last makeEntityPair entry in the class.
        /// </summary>
        public static ML.EntityPair CancelEsc           { get { return ML.EntityPair.makeEntityPair( ref _CancelEsc, "&CancelEsc", "\u2b60b"
                                  , MyIcons.myIco_cancel_esc ); } }

        /// <summary>
        /// Fills the shared ML.theEntities list once per run. Entries are appended in a fixed
        /// order, and getEntity returns the first match, so anything added earlier wins over a
        /// later entry with the same string. The indent argument is not read.
        /// </summary>
        public static void init_Entity( string indent )
        {
            // Every later call skips the body while initOnce stays false.
            if( initOnce )
            {
                // Cleared before any work, so a call that reaches init_Entity again from inside
                // the body does nothing.
                initOnce = false;

                // Assigning new MyFonts.amp() to an ML.EntityPair variable needs MyFonts.amp to be
                // assignable to that type. It is appended before anything else, so it is found
                // first.
                ML.EntityPair ep = new MyFonts.amp();
                // First entry appended by this method.
                ML.theEntities.Add( ep );
                string ent = ep.getEntity();
                // A freshly constructed MyFonts.Space, not the MyFonts.Space._this_ that the Space
                // property reads. Code comparing by reference should not assume the two match.
                ep = new MyFonts.Space();
                // Second entry appended.
                ML.theEntities.Add( ep );
                ent = ep.getEntity();

                // Third entry, still ahead of everything loadEntityList adds.
                ML.theEntities.Add( new MyFonts.apos() );

                // Receives the live list, so whatever it appends lands after amp, Space and apos
                // and before NewLine and the rest.
                MyFonts.MyEnts.loadEntityList( ML.theEntities );

                // The remaining five are appended after the bulk load, so they come last in search
                // order.
                ML.theEntities.Add( new MyFonts.NewLine() );
                // Appended after NewLine.
                ML.theEntities.Add( new MyFonts.Tab() );
                // The same MyFonts type that the sqrt_empty and script_empty properties read from.
                ML.theEntities.Add( new MyFonts.SpaceRadical() );
                // The times property reads MyFonts.times1._this_; this line adds a new instance
                // instead.
                ML.theEntities.Add( new MyFonts.times1() );
                // Last entry appended; the menuright_mac property reads the matching MyFonts
                // member.
                ML.theEntities.Add( new MyFonts.menuright_mac() );
            }
        }

        /// <summary>
        /// Linear search through ML.theEntities in insertion order, returning the first entry whose
        /// getStr() equals c. It returns null when nothing matches, including when init_Entity has
        /// not yet added anything. Cost grows with list length. With strings, == compares values
        /// ordinally, so case and trailing spaces count.
        /// </summary>
        public static ML.EntityPair getEntity( string c )
        {
            // foreach over a List throws if the list is changed during the loop, so appending to
            // ML.theEntities while a search runs on the same thread is not possible.
            foreach( ML.EntityPair ep in ML.theEntities )
                if( ep.getStr() == c )
                    return ep;
            // A null result means no match; callers must check it before use.
            return null;
        }

        /// <summary>
        /// Constant passed as the source-file argument to both DPrint calls in
        /// initIcoForPerformance.
        /// </summary>
        const string kDebugSrcFile = "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\aProj\\MathML\\MyML.cs";

        /// <summary>
        /// Reads a fixed list of getters in one pass, bracketed by two debug prints that carry
        /// indent. The array is local and dropped at return, so the method's only lasting effect is
        /// whatever those getter calls leave behind. Space and fracsl in the list are Fonts-region
        /// properties, which read MyFonts members rather than calling makeEntityPair. Entries
        /// listed more than once are simply read again.
        /// </summary>
        public static void initIcoForPerformance( string indent )
        {
            // The literal integers passed here and in the matching end call are handed to DPrint
            // unchanged.
            DebugStuff.MyDebug.DPrint( DebugStuff.Global.sprintf( "{0} start ================================", new object[]{ indent } ),
                                       false, "initIcoForPerformance", kDebugSrcFile, 4311, false );

            // touching each getter creates and caches its icon pair up front
            ML.EntityPair[] preloaded = { AddParens, AddBrackets, AddBraces, DeleteParens, Divide, FracOver, FracOnes,
                                          EmptySpace, Minus, Plus, Move, DelSqrt, DelFraction, Sqrt, Squared, Space,
                                          Insert, ReplaceSel, Delete, DeleteAll, Enter,
                                          InsertAbove, InsertAbove, InsertBelow, InsertBelow, InsertDrawing, InsertAbove,
                                          Trash, Cancel, Help, Cursor, Swap, JustifyLeft, JustifyRight, JustifyCenter,
                                          MatrixMenu, Point, Circle, Arc, Rectangle, Square, Tri_adj, Rect_Adj, EmptySpace,
                                          Triangle_r, Triangle_eq, Line, Poly_Hex, Poly_Pent, Angle_adj, Poly_Oct, FreeDraw,
                                          Grid_noLbl, NumLine_noLbl, Grid, NumLine,
                                          Equation, Eq_deg, Eq_rad, Eq_pts, fracsl, ZoomIn, ZoomOut, InsertDrawing, DeleteItem };

            // Runs only after every element of the array has been evaluated left to right, so the
            // two debug lines bracket the whole pass.
            DebugStuff.MyDebug.DPrint( DebugStuff.Global.sprintf( "{0} end ================================", new object[]{ indent } ),
                                       false, "initIcoForPerformance", kDebugSrcFile, 4381, false );
        }

        #region Fonts

        // THere is no need to declare a variable and initialize it to the same string!
        public static ML.EntityPair Sin           { get {    return MyFonts.Sin._this_;           } }
        /// <summary>
        /// The Fonts-region getters keep no slot in Entity; each read goes straight to the MyFonts
        /// member.
        /// </summary>
        public static ML.EntityPair Sinh          { get {    return MyFonts.Sinh._this_;          } }
        /// <summary>
        /// Forwards to MyFonts.Cos.
        /// </summary>
        public static ML.EntityPair Cos           { get {    return MyFonts.Cos._this_;           } }
        /// <summary>
        /// Forwards to MyFonts.Cosh.
        /// </summary>
        public static ML.EntityPair Cosh          { get {    return MyFonts.Cosh._this_;          } }
        /// <summary>
        /// Forwards to MyFonts.Tan.
        /// </summary>
        public static ML.EntityPair Tan           { get {    return MyFonts.Tan._this_;           } }
        /// <summary>
        /// Forwards to MyFonts.Tanh.
        /// </summary>
        public static ML.EntityPair Tanh          { get {    return MyFonts.Tanh._this_;          } }
        /// <summary>
        /// Forwards to MyFonts.Sec.
        /// </summary>
        public static ML.EntityPair  Sec          { get {    return MyFonts.Sec._this_;           } }
        /// <summary>
        /// Forwards to MyFonts.Sech.
        /// </summary>
        public static ML.EntityPair  Sech         { get {    return MyFonts.Sech._this_;          } }
        /// <summary>
        /// Forwards to MyFonts.Cot.
        /// </summary>
        public static ML.EntityPair  Cot          { get {    return MyFonts.Cot._this_;           } }
        /// <summary>
        /// Forwards to MyFonts.Coth.
        /// </summary>
        public static ML.EntityPair  Coth         { get {    return MyFonts.Coth._this_;          } }
        /// <summary>
        /// Forwards to MyFonts.Csc.
        /// </summary>
        public static ML.EntityPair  Csc          { get {    return MyFonts.Csc._this_;           } }
        /// <summary>
        /// Forwards to MyFonts.Csch.
        /// </summary>
        public static ML.EntityPair  Csch         { get {    return MyFonts.Csch._this_;          } }
        public static ML.EntityPair  Ln           { get {    return MyFonts.Ln._this_;            } }
        public static ML.EntityPair  Lim          { get {    return MyFonts.Lim._this_;           } }
        public static ML.EntityPair  Log          { get {    return MyFonts.Log._this_;           } }
        public static ML.EntityPair  Rt           { get {    return MyFonts.Rt._this_;            } }
        public static ML.EntityPair  Rad          { get {    return MyFonts.Rad._this_;           } }
        public static ML.EntityPair  Deg          { get {    return MyFonts.Deg._this_;           } }
        public static ML.EntityPair  Mol          { get {    return MyFonts.Mol._this_;           } }
        public static ML.EntityPair  Atom         { get {    return MyFonts.Atom._this_;          } }
        public static ML.EntityPair  PlusMinus    { get {    return MyFonts.PlusMinus._this_;     } }
        /// <summary>
        /// The name differs from its target: it reads MyFonts.DoubleLeftArrow, the same member as
        /// the DoubleLeftArrow property.
        /// </summary>
        public static ML.EntityPair  kybrdArrowLeft { get { return MyFonts.DoubleLeftArrow._this_;  } }
        /// <summary>
        /// Reads MyFonts.DoubleRightarrow, the same member as the DoubleRightarrow property.
        /// </summary>
        public static ML.EntityPair  kybrdArrowRight { get { return MyFonts.DoubleRightarrow._this_;  } }
        /// <summary>
        /// Reads MyFonts.CkBxUnCkd; the property name and the MyFonts name differ.
        /// </summary>
        public static ML.EntityPair  ChkBoxUnChecked { get { return MyFonts.CkBxUnCkd._this_;        } }
        /// <summary>
        /// Reads MyFonts.CkBxCkd.
        /// </summary>
        public static ML.EntityPair  ChkBoxChecked   { get { return MyFonts.CkBxCkd._this_;          } }

        /// <summary>
        /// The trailing underscore keeps the property name apart from the MyFonts member it reads.
        /// </summary>
        public static ML.EntityPair  lt_              { get { return MyFonts.lt._this_;                 } }
        public static ML.EntityPair  gt_              { get { return MyFonts.gt._this_;                 } }

        /// <summary>
        /// This reads MyFonts.Space._this_, while init_Entity registers a new MyFonts.Space(). The
        /// code shown does not say they are the same object. Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair  Space            { get { return MyFonts.Space._this_;              } }
        /// <summary>
        /// init_Entity also appends a new MyFonts.NewLine to the shared list.
        /// </summary>
        public static ML.EntityPair  NewLine          { get { return MyFonts.NewLine._this_;            } }
        /// <summary>
        /// init_Entity also appends a new MyFonts.Tab.
        /// </summary>
        public static ML.EntityPair  Tab              { get { return MyFonts.Tab._this_;                } }
        /// <summary>
        /// sqrt_empty and script_empty read the same MyFonts.SpaceRadical member.
        /// </summary>
        public static ML.EntityPair  sqrt_empty       { get {    return MyFonts.SpaceRadical._this_;    } }
        /// <summary>
        /// Same member as sqrt_empty.
        /// </summary>
        public static ML.EntityPair  script_empty     { get { return MyFonts.SpaceRadical._this_;       } }
        public static ML.EntityPair  EmptyBox         { get { return MyFonts.EmptyBox._this_;           } }
        /// <summary>
        /// From here through z, each getter forwards to the MyFonts member of the same name.
        /// </summary>
        public static ML.EntityPair  A                { get { return MyFonts.A._this_;                  } }
        public static ML.EntityPair  B                { get { return MyFonts.B._this_;                  } }
        public static ML.EntityPair  C                { get { return MyFonts.C._this_;                  } }
        public static ML.EntityPair  D                { get { return MyFonts.D._this_;                  } }
        public static ML.EntityPair  E                { get { return MyFonts.E._this_;                  } }
        public static ML.EntityPair  F                { get { return MyFonts.F._this_;                  } }
        public static ML.EntityPair  G                { get { return MyFonts.G._this_;                  } }
        public static ML.EntityPair  H                { get { return MyFonts.H._this_;                  } }
        public static ML.EntityPair  I                { get { return MyFonts.I._this_;                  } }
        public static ML.EntityPair  J                { get { return MyFonts.J._this_;                  } }
        public static ML.EntityPair  K                { get { return MyFonts.K._this_;                  } }
        public static ML.EntityPair  L                { get { return MyFonts.L._this_;                  } }
        public static ML.EntityPair  M                { get { return MyFonts.M._this_;                  } }
        public static ML.EntityPair  N                { get { return MyFonts.N._this_;                  } }
        public static ML.EntityPair  O                { get { return MyFonts.O._this_;                  } }
        public static ML.EntityPair  P                { get { return MyFonts.P._this_;                  } }
        public static ML.EntityPair  Q                { get { return MyFonts.Q._this_;                  } }
        public static ML.EntityPair  R                { get { return MyFonts.R._this_;                  } }
        public static ML.EntityPair  S                { get { return MyFonts.S._this_;                  } }
        public static ML.EntityPair  T                { get { return MyFonts.T._this_;                  } }
        public static ML.EntityPair  U                { get { return MyFonts.U._this_;                  } }
        public static ML.EntityPair  V                { get { return MyFonts.V._this_;                  } }
        public static ML.EntityPair  W                { get { return MyFonts.W._this_;                  } }
        public static ML.EntityPair  X                { get { return MyFonts.X._this_;                  } }
        public static ML.EntityPair  Y                { get { return MyFonts.Y._this_;                  } }
        public static ML.EntityPair  Z                { get { return MyFonts.Z._this_;                  } }
        /// <summary>
        /// The lowercase run mirrors the uppercase one above, one MyFonts member per name.
        /// </summary>
        public static ML.EntityPair  a                { get { return MyFonts.a._this_;                  } }
        public static ML.EntityPair  b                { get { return MyFonts.b._this_;                  } }
        public static ML.EntityPair  c                { get { return MyFonts.c._this_;                  } }
        public static ML.EntityPair  d                { get { return MyFonts.d._this_;                  } }
        public static ML.EntityPair  e                { get { return MyFonts.e._this_;                  } }
        public static ML.EntityPair  f                { get { return MyFonts.f._this_;                  } }
        public static ML.EntityPair  g                { get { return MyFonts.g._this_;                  } }
        public static ML.EntityPair  h                { get { return MyFonts.h._this_;                  } }
        public static ML.EntityPair  i                { get { return MyFonts.i._this_;                  } }
        public static ML.EntityPair  j                { get { return MyFonts.j._this_;                  } }
        public static ML.EntityPair  k                { get { return MyFonts.k._this_;                  } }
        public static ML.EntityPair  l                { get { return MyFonts.l._this_;                  } }
        public static ML.EntityPair  m                { get { return MyFonts.m._this_;                  } }
        public static ML.EntityPair  n                { get { return MyFonts.n._this_;                  } }
        public static ML.EntityPair  o                { get { return MyFonts.o._this_;                  } }
        public static ML.EntityPair  p                { get { return MyFonts.p._this_;                  } }
        public static ML.EntityPair  q                { get { return MyFonts.q._this_;                  } }
        public static ML.EntityPair  r                { get { return MyFonts.r._this_;                  } }
        public static ML.EntityPair  s                { get { return MyFonts.s._this_;                  } }
        public static ML.EntityPair  t                { get { return MyFonts.t._this_;                  } }
        public static ML.EntityPair  u                { get { return MyFonts.u._this_;                  } }
        public static ML.EntityPair  v                { get { return MyFonts.v._this_;                  } }
        public static ML.EntityPair  w                { get { return MyFonts.w._this_;                  } }
        public static ML.EntityPair  x                { get { return MyFonts.x._this_;                  } }
        public static ML.EntityPair  y                { get { return MyFonts.y._this_;                  } }
        public static ML.EntityPair  z                { get { return MyFonts.z._this_;                  } }
        /// <summary>
        /// Reads MyFonts.tilde; the capitalised Tilde further down reads a different member,
        /// MyFonts.Tilde.
        /// </summary>
        public static ML.EntityPair  tilde            { get { return MyFonts.tilde._this_;              } }
        /// <summary>
        /// Digit names start with an underscore because a C# identifier cannot begin with a digit;
        /// _0 to _9 read the matching MyFonts members.
        /// </summary>
        public static ML.EntityPair _0                { get { return MyFonts._0._this_;                 } }
        public static ML.EntityPair _1                { get { return MyFonts._1._this_;                 } }
        public static ML.EntityPair _2                { get { return MyFonts._2._this_;                 } }
        public static ML.EntityPair _3                { get { return MyFonts._3._this_;                 } }
        public static ML.EntityPair _4                { get { return MyFonts._4._this_;                 } }
        public static ML.EntityPair _5                { get { return MyFonts._5._this_;                 } }
        public static ML.EntityPair _6                { get { return MyFonts._6._this_;                 } }
        public static ML.EntityPair _7                { get { return MyFonts._7._this_;                 } }
        public static ML.EntityPair _8                { get { return MyFonts._8._this_;                 } }
        public static ML.EntityPair _9                { get { return MyFonts._9._this_;                 } }
        /// <summary>
        /// From here the names follow the MyFonts member names, except where a getter reads another
        /// member, as noted.
        /// </summary>
        public static ML.EntityPair  excl             { get { return MyFonts.excl._this_;               } }
        public static ML.EntityPair  quot             { get { return MyFonts.quot._this_;               } }
        public static ML.EntityPair  num              { get { return MyFonts.num._this_;                } }
        public static ML.EntityPair  dollar           { get { return MyFonts.dollar._this_;             } }
        public static ML.EntityPair  percnt           { get { return MyFonts.percnt._this_;             } }
        public static ML.EntityPair  euro             { get { return MyFonts.euro._this_;               } }
        /// <summary>
        /// init_Entity appends a new MyFonts.amp first of all, whereas this property reads
        /// MyFonts.amp._this_.
        /// </summary>
        public static ML.EntityPair  amp              { get { return MyFonts.amp._this_;                } }
        /// <summary>
        /// init_Entity appends a new MyFonts.apos as its third entry.
        /// </summary>
        public static ML.EntityPair  apos             { get { return MyFonts.apos._this_;               } }
        public static ML.EntityPair  lpar             { get { return MyFonts.lpar._this_;               } }
        public static ML.EntityPair  rpar             { get { return MyFonts.rpar._this_;               } }
        /// <summary>
        /// ast and star read the same member.
        /// </summary>
        public static ML.EntityPair  ast              { get { return MyFonts.ast._this_;                } }
        /// <summary>
        /// Alias for ast.
        /// </summary>
        public static ML.EntityPair  star             { get { return MyFonts.ast._this_;                } }
        public static ML.EntityPair  plus             { get { return MyFonts.plus._this_;               } }
        public static ML.EntityPair  comma            { get { return MyFonts.comma._this_;              } }
        public static ML.EntityPair  period           { get { return MyFonts.period._this_;             } }
        public static ML.EntityPair  sol              { get { return MyFonts.sol._this_;                } }
        public static ML.EntityPair  colon            { get { return MyFonts.colon._this_;              } }
        public static ML.EntityPair  semi             { get { return MyFonts.semi._this_;               } }
        /// <summary>
        /// equals and bne read the same member, MyFonts.equals.
        /// </summary>
        public static ML.EntityPair  equals           { get { return MyFonts.equals._this_;             } }
        /// <summary>
        /// Reads MyFonts.equals, like the equals property.
        /// </summary>
        public static ML.EntityPair  bne              { get { return MyFonts.equals._this_;             } }
        public static ML.EntityPair  quest            { get { return MyFonts.quest._this_;              } }
        public static ML.EntityPair  commat           { get { return MyFonts.commat._this_;             } }
        public static ML.EntityPair  lbrack           { get { return MyFonts.lbrack._this_;             } }
        /// <summary>
        /// Read ahead by initIcoForPerformance.
        /// </summary>
        public static ML.EntityPair  fracsl           { get { return MyFonts.fracsl._this_;             } }
        /// <summary>
        /// The property is bsol but the member read is MyFonts.bslash.
        /// </summary>
        public static ML.EntityPair  bsol             { get { return MyFonts.bslash._this_;             } }
        public static ML.EntityPair  rbrack           { get { return MyFonts.rbrack._this_;             } }
        public static ML.EntityPair Hat               { get { return MyFonts.Hat._this_;                } }
        /// <summary>
        /// The property is UnderScr but it reads MyFonts.under.
        /// </summary>
        public static ML.EntityPair UnderScr          { get { return MyFonts.under._this_;              } }
        /// <summary>
        /// lcub and lbrace both read MyFonts.lbrace.
        /// </summary>
        public static ML.EntityPair lcub              { get { return MyFonts.lbrace._this_;             } }
        /// <summary>
        /// Same member as lcub.
        /// </summary>
        public static ML.EntityPair lbrace            { get { return MyFonts.lbrace._this_;             } }
        public static ML.EntityPair vert              { get { return MyFonts.vert._this_;               } }
        /// <summary>
        /// rcub and rbrace both read MyFonts.rbrace.
        /// </summary>
        public static ML.EntityPair rcub              { get { return MyFonts.rbrace._this_;             } }
        /// <summary>
        /// Same member as rcub.
        /// </summary>
        public static ML.EntityPair rbrace            { get { return MyFonts.rbrace._this_;             } }
        /// <summary>
        /// Reads MyFonts.u__2318 under the name command_mac.
        /// </summary>
        public static ML.EntityPair command_mac       { get { return MyFonts.u__2318._this_;             } }
        public static ML.EntityPair pound             { get { return MyFonts.pound._this_;              } }
        public static ML.EntityPair yen               { get { return MyFonts.yen._this_;                } }
        public static ML.EntityPair Atilde            { get { return MyFonts.Atilde._this_;             } }
        public static ML.EntityPair Auml              { get { return MyFonts.Auml._this_;               } }
        public static ML.EntityPair Aring             { get { return MyFonts.Aring._this_;              } }
        public static ML.EntityPair AElig             { get { return MyFonts.AElig._this_;              } }
        public static ML.EntityPair Ccedil            { get { return MyFonts.Ccedil._this_;             } }
        public static ML.EntityPair Egrave            { get { return MyFonts.Egrave._this_;             } }
        public static ML.EntityPair Eacute            { get { return MyFonts.Eacute._this_;             } }
        public static ML.EntityPair Ecirc             { get { return MyFonts.Ecirc._this_;              } }
        public static ML.EntityPair Euml              { get { return MyFonts.Euml._this_;               } }
        public static ML.EntityPair Igrave            { get { return MyFonts.Igrave._this_;             } }
        public static ML.EntityPair Iacute            { get { return MyFonts.Iacute._this_;             } }
        public static ML.EntityPair Icirc             { get { return MyFonts.Icirc._this_;              } }
        public static ML.EntityPair Iuml              { get { return MyFonts.Iuml._this_;               } }
        public static ML.EntityPair ETH               { get { return MyFonts.ETH._this_;                } }
        public static ML.EntityPair Ntilde            { get { return MyFonts.Ntilde._this_;             } }
        public static ML.EntityPair Ograve            { get { return MyFonts.Ograve._this_;             } }
        public static ML.EntityPair Oacute            { get { return MyFonts.Oacute._this_;             } }
        public static ML.EntityPair Ocirc             { get { return MyFonts.Ocirc._this_;              } }
        public static ML.EntityPair Otilde            { get { return MyFonts.Otilde._this_;             } }
        public static ML.EntityPair Ouml              { get { return MyFonts.Ouml._this_;               } }
        /// <summary>
        /// Reads MyFonts.times1, the same type that init_Entity instantiates and appends.
        /// </summary>
        public static ML.EntityPair times             { get { return MyFonts.times1._this_;             } }
        public static ML.EntityPair atilde            { get { return MyFonts.atilde._this_;             } }
        public static ML.EntityPair auml              { get { return MyFonts.auml._this_;               } }
        public static ML.EntityPair aring             { get { return MyFonts.aring._this_;              } }
        public static ML.EntityPair aelig             { get { return MyFonts.aelig._this_;              } }
        public static ML.EntityPair ccedil            { get { return MyFonts.ccedil._this_;             } }
        public static ML.EntityPair egrave            { get { return MyFonts.egrave._this_;             } }
        public static ML.EntityPair eacute            { get { return MyFonts.eacute._this_;             } }
        public static ML.EntityPair ecirc             { get { return MyFonts.ecirc._this_;              } }
        public static ML.EntityPair euml              { get { return MyFonts.euml._this_;               } }
        public static ML.EntityPair igrave            { get { return MyFonts.igrave._this_;             } }
        public static ML.EntityPair iacute            { get { return MyFonts.iacute._this_;             } }
        public static ML.EntityPair icirc             { get { return MyFonts.icirc._this_;              } }
        public static ML.EntityPair iuml              { get { return MyFonts.iuml._this_;               } }
        public static ML.EntityPair oacute            { get { return MyFonts.oacute._this_;             } }
        public static ML.EntityPair ocirc             { get { return MyFonts.ocirc._this_;              } }
        public static ML.EntityPair otilde            { get { return MyFonts.otilde._this_;             } }
        public static ML.EntityPair ouml              { get { return MyFonts.ouml._this_;               } }
        /// <summary>
        /// divide and div read the same member.
        /// </summary>
        public static ML.EntityPair divide            { get { return MyFonts.divide._this_;             } }
        /// <summary>
        /// Alias for divide.
        /// </summary>
        public static ML.EntityPair div               { get { return MyFonts.divide._this_;             } }
        public static ML.EntityPair oslash            { get { return MyFonts.oslash._this_;             } }

        public static ML.EntityPair ugrave            { get { return MyFonts.ugrave._this_;             } }
        public static ML.EntityPair uacute            { get { return MyFonts.uacute._this_;             } }
        public static ML.EntityPair ucirc             { get { return MyFonts.ucirc._this_;              } }
        public static ML.EntityPair uuml              { get { return MyFonts.uuml._this_;               } }
        public static ML.EntityPair yacute            { get { return MyFonts.yacute._this_;             } }
        public static ML.EntityPair thorn             { get { return MyFonts.thorn._this_;              } }
        public static ML.EntityPair yuml              { get { return MyFonts.yuml._this_;               } }
        public static ML.EntityPair DiacriticalTilde  { get { return MyFonts.DiacriticalTilde._this_;   } }
        public static ML.EntityPair Gamma             { get { return MyFonts.Gamma._this_;              } }
        public static ML.EntityPair Delta             { get { return MyFonts.Delta._this_;              } }
        public static ML.EntityPair Theta             { get { return MyFonts.Theta._this_;              } }
        public static ML.EntityPair Lambda            { get { return MyFonts.Lambda._this_;             } }
        public static ML.EntityPair Xi                { get { return MyFonts.Xi._this_;                 } }
        public static ML.EntityPair Pi                { get { return MyFonts.Pi._this_;                 } }
        /// <summary>
        /// Pi and pi are distinct properties reading distinct members, since C# names are
        /// case-sensitive.
        /// </summary>
        public static ML.EntityPair pi                { get { return MyFonts.pi._this_;                 } }
        public static ML.EntityPair Sigma             { get { return MyFonts.Sigma._this_;              } }
        public static ML.EntityPair Phi               { get { return MyFonts.Phi._this_;                } }
        public static ML.EntityPair Psi               { get { return MyFonts.Psi._this_;                } }
        public static ML.EntityPair Omega             { get { return MyFonts.Omega._this_;              } }
        public static ML.EntityPair alpha             { get { return MyFonts.alpha._this_;              } }
        public static ML.EntityPair beta              { get { return MyFonts.beta._this_;               } }
        public static ML.EntityPair gamma             { get { return MyFonts.gamma._this_;              } }
        public static ML.EntityPair delta             { get { return MyFonts.delta._this_;              } }
        /// <summary>
        /// epsiv, epsi and bepsi each read their own member.
        /// </summary>
        public static ML.EntityPair epsiv             { get { return MyFonts.epsiv._this_;              } }
        public static ML.EntityPair zeta              { get { return MyFonts.zeta._this_;               } }
        public static ML.EntityPair eta               { get { return MyFonts.eta._this_;                } }
        public static ML.EntityPair theta             { get { return MyFonts.theta._this_;              } }
        public static ML.EntityPair iota              { get { return MyFonts.iota._this_;               } }
        public static ML.EntityPair kappa             { get { return MyFonts.kappa._this_;              } }
        public static ML.EntityPair lambda            { get { return MyFonts.lambda._this_;             } }
        public static ML.EntityPair mu                { get { return MyFonts.mu._this_;                 } }
        public static ML.EntityPair nu                { get { return MyFonts.nu._this_;                 } }
        public static ML.EntityPair xi                { get { return MyFonts.xi._this_;                 } }
        public static ML.EntityPair varsigma          { get { return MyFonts.varsigma._this_;           } }
        public static ML.EntityPair upsi              { get { return MyFonts.upsi._this_;               } }
        public static ML.EntityPair varphi            { get { return MyFonts.varphi._this_;             } }
        public static ML.EntityPair vartheta          { get { return MyFonts.vartheta._this_;           } }
        /// <summary>
        /// straightphi and phi read the same member.
        /// </summary>
        public static ML.EntityPair straightphi       { get { return MyFonts.straightphi._this_;        } }
        /// <summary>
        /// varpi and piv read the same member.
        /// </summary>
        public static ML.EntityPair varpi             { get { return MyFonts.varpi._this_;              } }
        public static ML.EntityPair rho               { get { return MyFonts.rho._this_;                } }
        public static ML.EntityPair sigma             { get { return MyFonts.sigma._this_;              } }
        public static ML.EntityPair tau               { get { return MyFonts.tau._this_;                } }
        public static ML.EntityPair chi               { get { return MyFonts.chi._this_;                } }
        public static ML.EntityPair psi               { get { return MyFonts.psi._this_;                } }
        public static ML.EntityPair omega             { get { return MyFonts.omega._this_;              } }
        /// <summary>
        /// Alias: reads MyFonts.vartheta, the same member as vartheta.
        /// </summary>
        public static ML.EntityPair thetav            { get { return MyFonts.vartheta._this_;           } }
        public static ML.EntityPair Upsi              { get { return MyFonts.Upsi._this_;               } }
        /// <summary>
        /// Alias: reads MyFonts.straightphi.
        /// </summary>
        public static ML.EntityPair phi               { get { return MyFonts.straightphi._this_;        } }
        /// <summary>
        /// Alias: reads MyFonts.varpi.
        /// </summary>
        public static ML.EntityPair piv               { get { return MyFonts.varpi._this_;              } }
        public static ML.EntityPair Gammad            { get { return MyFonts.Gammad._this_;             } }
        public static ML.EntityPair gammad            { get { return MyFonts.gammad._this_;             } }
        public static ML.EntityPair kappav            { get { return MyFonts.kappav._this_;             } }
        public static ML.EntityPair rhov              { get { return MyFonts.rhov._this_;               } }
        public static ML.EntityPair epsi              { get { return MyFonts.epsi._this_;               } }
        public static ML.EntityPair bepsi             { get { return MyFonts.bepsi._this_;              } }
        /// <summary>
        /// Four property names, ShortLeftArrow through slarr, read MyFonts.ShortLeftArrow.
        /// </summary>
        public static ML.EntityPair ShortLeftArrow    { get { return MyFonts.ShortLeftArrow._this_;     } }
        /// <summary>
        /// Alias for ShortLeftArrow.
        /// </summary>
        public static ML.EntityPair LeftArrow         { get { return MyFonts.ShortLeftArrow._this_;     } }
        /// <summary>
        /// Alias for ShortLeftArrow.
        /// </summary>
        public static ML.EntityPair leftarrow         { get { return MyFonts.ShortLeftArrow._this_;     } }
        /// <summary>
        /// Alias for ShortLeftArrow.
        /// </summary>
        public static ML.EntityPair slarr             { get { return MyFonts.ShortLeftArrow._this_;     } }
        /// <summary>
        /// Four names read MyFonts.uarr: uarr, UpArrow, uparrow and ShortUpArrow.
        /// </summary>
        public static ML.EntityPair uarr              { get { return MyFonts.uarr._this_;               } }
        /// <summary>
        /// Alias for uarr.
        /// </summary>
        public static ML.EntityPair UpArrow           { get { return MyFonts.uarr._this_;               } }
        /// <summary>
        /// Alias for uarr.
        /// </summary>
        public static ML.EntityPair uparrow           { get { return MyFonts.uarr._this_;               } }
        /// <summary>
        /// Alias for uarr.
        /// </summary>
        public static ML.EntityPair ShortUpArrow      { get { return MyFonts.uarr._this_;               } }
        public static ML.EntityPair AngleLeft         { get { return MyFonts.AngleLeft._this_;          } }
        public static ML.EntityPair AcuteAngle        { get { return MyFonts.AcuteAngle._this_;         } }
        public static ML.EntityPair AcuteAngleBar     { get { return MyFonts.AcuteAngleBar._this_;      } }
        public static ML.EntityPair RightAngleSq      { get { return MyFonts.RightAngleSq._this_;       } }
        public static ML.EntityPair AngleMeasureR     { get { return MyFonts.AngleMeasureR._this_;      } }
        public static ML.EntityPair AngleMeasureL     { get { return MyFonts.AngleMeasureL._this_;      } }
        public static ML.EntityPair ArrowTriLeft      { get { return MyFonts.ArrowTriLeft._this_;       } }
        public static ML.EntityPair ArrowTriUp        { get { return MyFonts.ArrowTriUp._this_;         } }
        public static ML.EntityPair ArrowTriRight     { get { return MyFonts.ArrowTriRight._this_;      } }
        public static ML.EntityPair ArrowTriDown      { get { return MyFonts.ArrowTriDown._this_;       } }
        public static ML.EntityPair ArrowTriLeft_low  { get { return MyFonts.ArrowTriLeft_low._this_;   } }
        public static ML.EntityPair ArrowTriRight_low { get { return MyFonts.ArrowTriRight_low._this_;  } }
        public static ML.EntityPair vertBar           { get { return MyFonts.vertBar._this_;            } }
        public static ML.EntityPair horzBar           { get { return MyFonts.horzBar._this_;            } }
        public static ML.EntityPair topArc            { get { return MyFonts.topArc._this_;             } }
        public static ML.EntityPair topHat            { get { return MyFonts.topHat._this_;             } }
        /// <summary>
        /// topPar reads MyFonts.topArc, the same member as topArc, while botPar reads its own
        /// botPar member.
        /// </summary>
        public static ML.EntityPair topPar            { get { return MyFonts.topArc._this_;             } }
        public static ML.EntityPair topBrace          { get { return MyFonts.topBrace._this_;           } }
        public static ML.EntityPair topBrack          { get { return MyFonts.topBrack._this_;           } }
        public static ML.EntityPair botPar            { get { return MyFonts.botPar._this_;             } }
        public static ML.EntityPair botBrace          { get { return MyFonts.botBrace._this_;           } }
        public static ML.EntityPair botBrack          { get { return MyFonts.botBrack._this_;           } }
        /// <summary>
        /// Five names read MyFonts.rarr, from rarr through srarr.
        /// </summary>
        public static ML.EntityPair rarr              { get { return MyFonts.rarr._this_;               } }
        /// <summary>
        /// Alias for rarr.
        /// </summary>
        public static ML.EntityPair ShortRightArrow   { get { return MyFonts.rarr._this_;               } }
        /// <summary>
        /// Alias for rarr.
        /// </summary>
        public static ML.EntityPair RightArrow        { get { return MyFonts.rarr._this_;               } }
        /// <summary>
        /// Alias for rarr.
        /// </summary>
        public static ML.EntityPair rightarrow        { get { return MyFonts.rarr._this_;               } }
        /// <summary>
        /// Alias for rarr.
        /// </summary>
        public static ML.EntityPair srarr             { get { return MyFonts.rarr._this_;               } }
        /// <summary>
        /// Four names read MyFonts.darr.
        /// </summary>
        public static ML.EntityPair darr              { get { return MyFonts.darr._this_;               } }
        /// <summary>
        /// Alias for darr.
        /// </summary>
        public static ML.EntityPair DownArrow         { get { return MyFonts.darr._this_;               } }
        /// <summary>
        /// Alias for darr.
        /// </summary>
        public static ML.EntityPair downarrow         { get { return MyFonts.darr._this_;               } }
        /// <summary>
        /// Alias for darr.
        /// </summary>
        public static ML.EntityPair ShortDownArrow    { get { return MyFonts.darr._this_;               } }
        /// <summary>
        /// Three names read MyFonts.harr.
        /// </summary>
        public static ML.EntityPair harr              { get { return MyFonts.harr._this_;               } }
        /// <summary>
        /// Alias for harr.
        /// </summary>
        public static ML.EntityPair LeftRightArrow    { get { return MyFonts.harr._this_;               } }
        /// <summary>
        /// Alias for harr.
        /// </summary>
        public static ML.EntityPair leftrightarrow    { get { return MyFonts.harr._this_;               } }
        /// <summary>
        /// Three names read MyFonts.varr.
        /// </summary>
        public static ML.EntityPair varr              { get { return MyFonts.varr._this_;               } }
        /// <summary>
        /// Alias for varr.
        /// </summary>
        public static ML.EntityPair UpDownArrow       { get { return MyFonts.varr._this_;               } }
        /// <summary>
        /// Alias for varr.
        /// </summary>
        public static ML.EntityPair updownarrow       { get { return MyFonts.varr._this_;               } }
        /// <summary>
        /// Three names read MyFonts.nwarr.
        /// </summary>
        public static ML.EntityPair nwarr             { get { return MyFonts.nwarr._this_;              } }
        /// <summary>
        /// Alias for nwarr.
        /// </summary>
        public static ML.EntityPair nwarrow           { get { return MyFonts.nwarr._this_;              } }
        /// <summary>
        /// Alias for nwarr.
        /// </summary>
        public static ML.EntityPair UpperLeftArrow    { get { return MyFonts.nwarr._this_;              } }
        /// <summary>
        /// Three names read MyFonts.nearr.
        /// </summary>
        public static ML.EntityPair nearr             { get { return MyFonts.nearr._this_;              } }
        /// <summary>
        /// Alias for nearr.
        /// </summary>
        public static ML.EntityPair nearrow           { get { return MyFonts.nearr._this_;              } }
        /// <summary>
        /// Alias for nearr.
        /// </summary>
        public static ML.EntityPair UpperRightArrow   { get { return MyFonts.nearr._this_;              } }
        /// <summary>
        /// Three names read MyFonts.searr.
        /// </summary>
        public static ML.EntityPair searr             { get { return MyFonts.searr._this_;              } }
        /// <summary>
        /// Alias for searr.
        /// </summary>
        public static ML.EntityPair LowerRightArrow   { get { return MyFonts.searr._this_;              } }
        /// <summary>
        /// Alias for searr.
        /// </summary>
        public static ML.EntityPair searrow           { get { return MyFonts.searr._this_;              } }
        /// <summary>
        /// Three names read MyFonts.swarr.
        /// </summary>
        public static ML.EntityPair swarr             { get { return MyFonts.swarr._this_;              } }
        /// <summary>
        /// Alias for swarr.
        /// </summary>
        public static ML.EntityPair LowerLeftArrow    { get { return MyFonts.swarr._this_;              } }
        /// <summary>
        /// Alias for swarr.
        /// </summary>
        public static ML.EntityPair swarrow           { get { return MyFonts.swarr._this_;              } }
        public static ML.EntityPair nlarr             { get { return MyFonts.nlarr._this_;              } }
        public static ML.EntityPair nrarr             { get { return MyFonts.nrarr._this_;              } }
        /// <summary>
        /// Larr and twoheadleftarrow read the same member.
        /// </summary>
        public static ML.EntityPair Larr              { get { return MyFonts.Larr._this_;               } }
        /// <summary>
        /// Alias for Larr.
        /// </summary>
        public static ML.EntityPair twoheadleftarrow  { get { return MyFonts.Larr._this_;               } }
        public static ML.EntityPair Uarr              { get { return MyFonts.Uarr._this_;               } }
        public static ML.EntityPair Rarr              { get { return MyFonts.Rarr._this_;               } }
        public static ML.EntityPair DoubleLeftArrow   { get { return MyFonts.DoubleLeftArrow._this_;    } }
        /// <summary>
        /// The property is DoubleUparrow but it reads MyFonts.Uparrow.
        /// </summary>
        public static ML.EntityPair DoubleUparrow     { get { return MyFonts.Uparrow._this_;            } }
        public static ML.EntityPair DoubleRightarrow  { get { return MyFonts.DoubleRightarrow._this_;   } }
        /// <summary>
        /// The property is DoubleDownarrow but it reads MyFonts.Downarrow.
        /// </summary>
        public static ML.EntityPair DoubleDownarrow   { get { return MyFonts.Downarrow._this_;          } }
        public static ML.EntityPair DoubleLeftRightArrow { get { return MyFonts.DoubleLeftRightArrow._this_; } }
        public static ML.EntityPair DoubleUpDownArrow { get { return MyFonts.DoubleUpDownArrow._this_;  } }
        /// <summary>
        /// sum and Sum read the same MyFonts.sum member.
        /// </summary>
        public static ML.EntityPair sum               { get { return MyFonts.sum._this_;                } }
        /// <summary>
        /// Alias for sum.
        /// </summary>
        public static ML.EntityPair Sum               { get { return MyFonts.sum._this_;                } }
        /// <summary>
        /// minus and hyphen read different members.
        /// </summary>
        public static ML.EntityPair minus             { get { return MyFonts.minus._this_;              } }
        public static ML.EntityPair hyphen            { get { return MyFonts.hyphen._this_;             } }
        public static ML.EntityPair infin             { get { return MyFonts.infin._this_;              } }
        public static ML.EntityPair VerticalBar       { get { return MyFonts.VerticalBar._this_;        } }
        /// <summary>
        /// The trailing underscore is needed because int is a C# keyword. It reads MyFonts._int,
        /// while Int reads a different member, MyFonts._int_.
        /// </summary>
        public static ML.EntityPair int_              { get { return MyFonts._int._this_;               } }
        /// <summary>
        /// Reads MyFonts._int_, not the _int member behind int_.
        /// </summary>
        public static ML.EntityPair Int               { get { return MyFonts._int_._this_;              } }
        public static ML.EntityPair iiint             { get { return MyFonts.iiint._this_;              } }
        public static ML.EntityPair conint            { get { return MyFonts.conint._this_;             } }
        public static ML.EntityPair Conint            { get { return MyFonts.Conint._this_;             } }
        public static ML.EntityPair Cconint           { get { return MyFonts.Cconint._this_;            } }
        public static ML.EntityPair cwint             { get { return MyFonts.cwint._this_;              } }
        public static ML.EntityPair ClockwiseContourIntegral { get { return MyFonts.ClockwiseContourIntegral._this_; } }
        public static ML.EntityPair awconint          { get { return MyFonts.awconint._this_;           } }
        public static ML.EntityPair Colon             { get { return MyFonts.Colon._this_;              } }
        public static ML.EntityPair Tilde             { get { return MyFonts.Tilde._this_;              } }
        public static ML.EntityPair approx            { get { return MyFonts.approx._this_;             } }
        public static ML.EntityPair ne                { get { return MyFonts.ne._this_;                 } }
        public static ML.EntityPair intcal            { get { return MyFonts.intcal._this_;             } }
        /// <summary>
        /// The property is XOR but it reads MyFonts.Xor.
        /// </summary>
        public static ML.EntityPair XOR               { get { return MyFonts.Xor._this_;                } }
        public static ML.EntityPair barvee            { get { return MyFonts.barvee._this_;             } }
        public static ML.EntityPair Wedge             { get { return MyFonts.Wedge._this_;              } }
        public static ML.EntityPair Vee               { get { return MyFonts.Vee._this_;                } }
        public static ML.EntityPair Intersection      { get { return MyFonts.Intersection._this_;       } }
        public static ML.EntityPair Union             { get { return MyFonts.Union._this_;              } }
        public static ML.EntityPair Diamond           { get { return MyFonts.Diamond._this_;            } }
        /// <summary>
        /// InvisibleTimes and entityPair both read MyFonts.Dot.
        /// </summary>
        public static ML.EntityPair InvisibleTimes    { get { return MyFonts.Dot._this_;                } }
        /// <summary>
        /// Reads MyFonts.Dot, the same member as InvisibleTimes.
        /// </summary>
        public static ML.EntityPair entityPair             { get { return MyFonts.Dot._this_;                } }
        public static ML.EntityPair InvisibleComma    { get { return MyFonts.InvisibleComma._this_;     } }
        /// <summary>
        /// menuright and menuright_mac read different members.
        /// </summary>
        public static ML.EntityPair menuright         { get { return MyFonts.menuright._this_;          } }
        /// <summary>
        /// init_Entity appends a new MyFonts.menuright_mac as its final entry.
        /// </summary>
        public static ML.EntityPair menuright_mac      { get { return MyFonts.menuright_mac._this_;       } }

        /// <summary>
        /// The eight arrow-bar and arrow-box getters each read their own member.
        /// </summary>
        public static ML.EntityPair LeftArrowBar      { get { return MyFonts.LeftArrowBar._this_;       } }
        public static ML.EntityPair RightArrowBar     { get { return MyFonts.RightArrowBar._this_;       } }
        public static ML.EntityPair UpArrowBar        { get { return MyFonts.UpArrowBar._this_;         } }
        public static ML.EntityPair DownArrowBar      { get { return MyFonts.DownArrowBar._this_;       } }
        public static ML.EntityPair LeftArrowBox      { get { return MyFonts.LeftArrowBox._this_;       } }
        public static ML.EntityPair RightArrowBox     { get { return MyFonts.RightArrowBox._this_;      } }
        public static ML.EntityPair UpArrowBox        { get { return MyFonts.UpArrowBox._this_;         } }
        public static ML.EntityPair DownArrowBox      { get { return MyFonts.DownArrowBox._this_;       } }
        /// <summary>
        /// Single forwarding getter to MyFonts.qint.
        /// </summary>
        public static ML.EntityPair qint              { get { return MyFonts.qint._this_;               } }
        /// <summary>
        /// Lowercase deg reads MyFonts.deg, a different member from the capitalised Deg near the
        /// top of the region.
        /// </summary>
        public static ML.EntityPair deg               { get { return MyFonts.deg._this_;                } }
        #endregion Fonts
    }
}
