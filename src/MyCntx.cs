/*
 * Keeps the application's saved context in one shared Context object: sign-in details, window
 * position and size, and per-user list XML for history, notices and keyboards. Two compressed XML
 * files hold it. The shared sign-in file at kSignin_ContextFileName is written by buildXml_global
 * and read by Get_LastSignin. A per-user context file under the user's app-data folder is written
 * by buildXml_user and read by RestoreContext_Local and RestoreCntx_LastLogin. List helpers parse
 * a stored XML string, change the parsed list, then serialize it back into Context; most of them
 * then save the per-user file. OwnerOrLogin_Name supplies the user name that every per-user path
 * is built from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DebugStuff;
using Timers = System.Timers;
using TMA_Cloud;

namespace FenvaTra
{
    public static class MyCntx
    {
        /// <summary>
        /// Every reader and writer in this class goes through this getter. If the backing field is
        /// ever set to null, the getter makes a fresh, empty Context rather than returning null, so
        /// callers never need a null check.
        /// </summary>
        public  static Context theContext
        {
            get
            {
                if (___theContext == null) ___theContext = new Context();
                return ___theContext;
            }
        }
        /// <summary>
        /// Created eagerly, so the lazy branch in the getter only runs if something clears this
        /// field.
        /// </summary>
        private static Context ___theContext = new Context();

        // ------------- Xml element Write ------------------------

        private const string Ele__Context              = "Context";
        /// <summary>
        /// Element names shared by the XML writers and the switch cases in the readers. Renaming
        /// one changes the file format, and files saved under the old name would then no longer
        /// match any case when read.
        /// </summary>
        private const string Ele__Version              = "Version";
        private const string Ele__Ver_Rev              = "Ver_Rev";
        private const string Ele__Ver_CldRv            = "Ver_CldRv";
        private const string Ele__Ver_Bld              = "Ver_Bld";

        /// <summary>
        /// Window and keyboard values are written by buildXml_global into the shared sign-in file
        /// and read back by Get_LastSignin. They are not part of the per-user file.
        /// </summary>
        private const string Ele__Window_X               = "Window_X";
        private const string Ele__Window_Y               = "Window_Y";
        private const string Ele__Window_Width           = "Window_Width";
        private const string Ele__Window_Height          = "Window_Height";
        private const string Ele__Window_Maximized       = "Window_Maximized";
        private const string Ele__Keyboard_Height        = "Keyboard_Height";
        private const string Ele__NoKeyboard             = "NoKeyboard";
        private const string Ele__EditorPhoneMsgShown    = "EditorPhoneMsgShown";
        private const string Ele__SubjectList            = "List_Subject";
        private const string Ele__HistoryList            = "List_History";
        private const string Ele__KeyboardsList          = "List_Keyboards";
        private const string Ele__NoticeList             = "List_Notice";
        private const string Ele__ContactsList           = "List_Contacts";

        /// <summary>
        /// Sign-in fields in the shared sign-in file. Get_LastSignin hands these values back to its
        /// caller as out parameters.
        /// </summary>
        private const string Ele__AppOwner              = "AppOwner";
        private const string Ele__Last_Password          = "Password";
        private const string Ele__Last_ClassName         = "ClassName";
        private const string Ele__Last_UserName          = "Last_UserName";
        private const string Ele__Last_FileInfo          = "Last_FileInfo";

        /// <summary>
        /// Each helper wraps its argument as the content of one named element through
        /// CloudML.CreateXml, so the builders below can join elements with plain string
        /// concatenation.
        /// </summary>
        private static string AppOwner             (           string           inner) => CloudML.CreateXml   (inner, Ele__AppOwner)    ;
        private static string Last_Password        (           string           inner) => CloudML.CreateXml   (inner, Ele__Last_Password    ) ;
        private static string Last_ClassName       (           string           inner) => CloudML.CreateXml   (inner, Ele__Last_ClassName   ) ;
        private static string Last_UserName        (           string           inner) => CloudML.CreateXml   (inner, Ele__Last_UserName    ) ;
        private static string Last_FileInfo        (           string           inner) => CloudML.CreateXml   (inner, Ele__Last_FileInfo    ) ;

        private static string myContext       (       string inner) => CloudML.CreateXml   (inner, Ele__Context) ;
        private static string Version          (           string inner) => CloudML.CreateXml   (inner, Ele__Version       ) ;
        private static string Ver_Rev          (           string inner) => CloudML.CreateXml   (inner, Ele__Ver_Rev       ) ;
        private static string Ver_CldRv          (           string inner) => CloudML.CreateXml   (inner, Ele__Ver_CldRv       ) ;
        private static string Ver_Bld          (           string inner) => CloudML.CreateXml   (inner, Ele__Ver_Bld       ) ;
        /// <summary>
        /// Takes an int and stores its decimal text form.
        /// </summary>
        private static string Keyboard_Height  (            int    inner) => CloudML.CreateXml   (inner.ToString(), Ele__Keyboard_Height  ) ;
        private static string SubjectList_xml  (           string inner) => CloudML.CreateXml   (inner, Ele__SubjectList   ) ;
        private static string History_xml      (           string inner) => CloudML.CreateXml   (inner, Ele__HistoryList   ) ;
        private static string Keyboards_xml    (           string inner) => CloudML.CreateXml   (inner, Ele__KeyboardsList ) ;
        private static string Notice_xml       (           string inner) => CloudML.CreateXml   (inner, Ele__NoticeList    ) ;
        private static string ContactsList_xml (           string inner) => CloudML.CreateXml   (inner, Ele__ContactsList ) ;

        public  static MyArrayList<CloudML.AccountStatus> List = new MyArrayList<CloudML.AccountStatus>();

        public  static bool doOnce          = true;
        /// <summary>
        /// Set to false the first time RestoreCntx_LastLogin reads a non-empty user context. It is
        /// not set back to true in this class.
        /// </summary>
        private static bool settings_doOnce = true;

        // -------------------------------------------------------
        // -------------------------------------------------------
        public static bool isSignedIn() => OwnerOrLogin_Name != null && OwnerOrLogin_Name != "";

        /// <summary>
        /// Because the theContext getter never returns null, the result depends only on whether
        /// AppOwner passes APP.isValid.
        /// </summary>
        public static bool hasAppName()
        {
            bool ret = false;
            Context tmp = MyCntx.theContext;
            if (tmp != null && APP.isValid(tmp.AppOwner))
            {
                ret = true;
            }
            return ret;
        }
        // -------------------------------------------------------

        public static void SetAppOwner(string indent, string app_owner)
        {
            char[] invalids = Path.GetInvalidFileNameChars();
            string app = String.Join("_", app_owner.Split(invalids, StringSplitOptions.RemoveEmptyEntries)).TrimEnd('.');

            // Only the first valid owner is kept. Once AppOwner is valid, later calls just log the
            // existing value and change nothing. The value stored is app_owner exactly as passed
            // in.
            if (!APP.isValid(theContext.AppOwner))
            {
                theContext.AppOwner = app_owner;
                MyDebug.DPrint_whereFrom(Global.sprintf(@"{0}setting {1}", indent, app_owner));
            }
            else MyDebug.DPrint_whereFrom(Global.sprintf("{0}theContext.AppOwner already set to {1}", indent, theContext.AppOwner));
        }

        // -------------------------------------------------------
        // -------------------------------------------------------
        public class Current_Login
        {
            /// <summary>
            /// Current_Login holds the state of the signed-in session in static fields. The setters
            /// log only when the value changes, but they always assign it.
            /// </summary>
            public  static string NickName
            {
                get { return ___NickName; }
                set
                {
                    if (___NickName != value)
                    {
                        MyDebug.DPrint_whereFrom(Global.sprintf("setting NickName: {0}", value));
                    }
                    ___NickName = value;
                }
            }
            public static string ___NickName = "";

            public static string ClassName
            {
                get { return ___Class; }
                set
                {
                    if (___Class != value)
                    {
                        MyDebug.DPrint_whereFrom(Global.sprintf("setting Class: {0}", value));
                    }
                    ___Class = value;
                }
            }
            public static string ___Class = "";

            public  static string UserName
            {
                get { return ___UserName; }
                set
                {
                    // The user icon and its colours are rebuilt only when the name actually
                    // changes. NickName is read at that moment, so set NickName before UserName if
                    // the icon should reflect the new nickname.
                    if (___UserName != value)
                    {
                        MyDebug.DPrint_whereFrom(Global.sprintf("setting UserName: {0}", value));
                        
                        MyColor fontColor;
                        MyColor backColor;
                        Icon = MyForms.getIcon(value, NickName, out backColor, out fontColor, false);
                        userIcon_backColor = backColor;
                        userIcon_fontColor = fontColor;
                    }
                    ___UserName = value;
                }
            }
            public static string ___UserName    = "";

            // ----------------------------------------------------------

            public static string Project    = "";
            public static string AcctStatus;

            public static eUserType Type = eUserType.none;
            // ---------------
        
            public static MyColor userIcon_backColor = null;

            public static MyColor userIcon_fontColor = null;

            public static string picture_str = null;

            private static object __picture   = null;
            /// <summary>
            /// Values are stored as given. The debug assertion fires if a string is assigned;
            /// string data goes in picture_str instead.
            /// </summary>
            public static object picture
            {
                get { return __picture; }
                set
                {
                    __picture = value;
                    MyDebug.DoAssert(!(__picture is string), Global.sprintf("can't be a string: '{0}'", value));
                }
            }

            // --------------
            public static ML.EntityPair Icon = null;

            // ----------------------------------------------------------

            public static void Clear(string indent)
            {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}Clearing local context: ", indent));
                // Writes the backing field directly, bypassing the UserName setter, so no icon is
                // rebuilt here. Icon and both colours are then reset to null by hand.
                ___UserName     = "";
                NickName    = "";
                ClassName   = "";
                userIcon_backColor = null;
                userIcon_fontColor = null;
                picture_str = null;
                picture     = null;
                Project     = null;
                Type        = eUserType.none;
                Icon        = null;
            }
        }

        /// <summary>
        /// True only when the resolved owner-or-login name equals one fixed account name, so the
        /// answer follows the same fallback chain as OwnerOrLogin_Name.
        /// </summary>
        public static bool isAdminUser
        {
            get { return OwnerOrLogin_Name == "elrevio"; }
        }

        /// <summary>
        /// Resolves the active name in priority order. While a user is connected, it returns the
        /// current login's UserName. Otherwise it returns the saved Last_UserName if that is a
        /// valid user name, and failing that, AppOwner. For example, with no connection,
        /// Last_UserName "" and AppOwner "x", it returns "x". For this reason isSignedIn can be
        /// true without any connected user.
        /// </summary>
        public static string OwnerOrLogin_Name
        {
            get
            {
                if (APP.Modes.Connected_User)
                {
                    return MyCntx.Current_Login.UserName;
                }
                else
                if (APP.isValidUserName(theContext.Last_UserName))
                {
                    return theContext.Last_UserName;
                }
                else
                {
                    return theContext.AppOwner;
                }
            }
        }


        // =======================
        //
        // ========================
        public static void DumpContext(string indent)
        {
        }


        /// <summary>
        /// Builds the per-user context file. Only Version, the history list and the notice list are
        /// written inside Context, then wrapped in a file element whose attributes carry the
        /// modified time and the context file name.
        /// </summary>
        public static string buildXml_user(string indent, DateTime mod)
        {
            string xml = "";

            // The version sub-fields (Ver_Rev, Ver_CldRv, Ver_Bld) that RestoreCntx_LastLogin can
            // read are not written here. Only Version goes out.
            xml = myContext(Version(theContext.Version) + History_xml(theContext.History_xml) + Notice_xml(theContext.Notice_xml));

            FS_Attribute fsa = new FS_Attribute();
            fsa.modified = mod;
            fsa.name = xCloud.kCloudFile_Name__Cntx;
            string fsa_xml = fsa.MakeAttrs();
            string ret = CloudML.file(xml, fsa_xml); 


            return ret;
        }

        /// <summary>
        /// Builds the shared sign-in file: owner, last user, last file info, password and class,
        /// plus window geometry and flags. Booleans and ints are stored with ToString, and the
        /// readers convert them back with MyConvert.
        /// </summary>
        public static string buildXml_global(string indent, DateTime mod)
        {
            string xml = "";

            xml = myContext( AppOwner          (theContext.AppOwner)    
                            +Last_UserName     (theContext.Last_UserName)
                            +Last_FileInfo     (theContext.Last_FileXml)
                            +Last_Password     (theContext.Last_Password)
                            +Last_ClassName    (theContext.Last_ClassName)
                            +CloudML.CreateXml (theContext.Window_X.ToString()                   , Ele__Window_X)
                            +CloudML.CreateXml (theContext.Window_Y.ToString()                   , Ele__Window_Y)
                            +CloudML.CreateXml (theContext.Window_Width.ToString()               , Ele__Window_Width)
                            +CloudML.CreateXml (theContext.Window_Height.ToString()              , Ele__Window_Height)
                            +CloudML.CreateXml (theContext.Window_Maximized.ToString()           , Ele__Window_Maximized)
                            +CloudML.CreateXml (theContext.NoKeyboard.ToString()                 , Ele__NoKeyboard)
                            +CloudML.CreateXml (theContext.EditorPhoneMsgShown.ToString()        , Ele__EditorPhoneMsgShown)
                            );
             
            // Same file wrapper as the per-user file, but named with the sign-in file name, so the
            // two files can be told apart by their attributes.
            FS_Attribute fsa = new FS_Attribute();
            fsa.modified = mod;
            fsa.name = xCloud.kLocalSigninFile_Name__Cntx;
            string fsa_xml = fsa.MakeAttrs();
            string ret = CloudML.file(xml, fsa_xml); 


            return ret;
        }

        /// <summary>
        /// This single path is shared by every user, unlike the per-user context files that
        /// getAppData_UsersDir(user) places in separate folders.
        /// </summary>
        public static string kSignin_ContextFileName { get => Path.Combine(MyFileSystem.kTMA_CloudFiles_Dir_Path , xCloud.kLocalSigninFile_Name__Cntx); }

        /// <summary>
        /// Reads the shared sign-in file, loads its fields into theContext, and returns the last
        /// user, password, class and file info. The result is true only when the parsed user name
        /// passes APP.isValid. The out values stay "" when the file can't be read or parsed.
        /// </summary>
        public static bool Get_LastSignin(string indent, 
                                            out string  lastUser, 
                                            out string lastPW, 
                                            out string  lastClass, 
                                            out string  lastFileInfo)

        {
            bool ret = false;

            // Out parameters are set before any early return, so callers always get empty strings
            // rather than unassigned values.
            lastUser     =  ""; 
            lastPW       =  ""; 
            lastFileInfo =  "";
            lastClass    =  "";

            string dir_path =  kSignin_ContextFileName;

            // -------------
            MyDebug.DPrint_whereFrom(Global.sprintf("{0}Context file: {1}", indent,  dir_path));
            // A path containing "emulated" is skipped entirely and the method returns false
            // without reading.
            if (dir_path.Contains("emulated")) return ret;


            try
            {
                string content;
                if ( xCloud.readCompressedFile(indent,  dir_path, out content))
                {
                    const bool no_indent = true;
                    MyDebug.DPrint( Global.sprintf("{0}Context file read: {1}", indent,  dir_path ), no_indent);

                    // =================
                    FS_Attribute fsa;
                    string inner;
                    // The decoded attributes and inner text are not used below. Parsing starts
                    // again from the whole content string.
                    fsa = xCloud.decodeFileAttributes(indent, content, out inner);

                    // ---------------

                    string pw      = "";
                    string _class  = "";
                    string _user   = "";

                    string _fileinfo   = "";

                    try
                    {
                        // The root may be the file wrapper, in which case its first child is taken
                        // as Context. Any other root name except Context drops the element, so
                        // nothing is loaded.
                        XmlElement context = CloudML.Get_XmlDocElement(indent, content);
                        if (context != null && context.HasChildNodes)
                        {
                            if  ( context.LocalName.Equals("file"))
                            {
                                context = (XmlElement) context.FirstChild;
                            }
                            else
                            if (!context.LocalName.Equals(Ele__Context))
                            {
                                context = null;
                            }
                        }

                        if (context != null)
                        if (context.HasChildNodes)
                        foreach (XmlNode N in context)
                        {
                            switch (N.LocalName)
                            {
                                // Each matching element overwrites the in-memory value
                                // unconditionally. Last_FileInfo keeps its InnerXml because it
                                // holds a nested file element built by SaveLastFileIO.
                                case Ele__Last_Password:    pw=N.InnerText  ; theContext.Last_Password    = pw    ; break;
                                case Ele__Last_ClassName:   _class=N.InnerText; theContext.Last_ClassName   = _class; break;
                                case Ele__Last_UserName:    _user=N.InnerText;  theContext.Last_UserName    = _user ; break;
                                case Ele__Last_FileInfo:    _fileinfo=N.InnerXml; theContext.Last_FileXml = _fileinfo ; break;

                                // A missing or non-numeric value becomes 0 through
                                // MyConvert.ToInt32's default argument.
                                case Ele__Window_X:              theContext.Window_X            = MyConvert.ToInt32 (N.InnerText, 0); break;
                                case Ele__Window_Y:              theContext.Window_Y            = MyConvert.ToInt32 (N.InnerText, 0); break;
                                case Ele__Window_Width:          theContext.Window_Width        = MyConvert.ToInt32 (N.InnerText, 0); break;
                                case Ele__Window_Height:         theContext.Window_Height       = MyConvert.ToInt32 (N.InnerText, 0); break;
                                case Ele__Window_Maximized:      theContext.Window_Maximized    = MyConvert.ToBool (N.InnerText); break;
                                case Ele__NoKeyboard:            theContext.NoKeyboard          = MyConvert.ToBool (N.InnerText)    ; break;
                                case Ele__EditorPhoneMsgShown:   theContext.EditorPhoneMsgShown = MyConvert.ToInt32 (N.InnerText, 0); break;
                            }
                        }
                        // The out values are copied only after the loop finishes without an
                        // exception. If parsing throws, the caller still sees empty strings even
                        // though some theContext fields may already be set.
                        lastUser = _user; lastPW = pw; lastClass = _class; lastFileInfo = _fileinfo;

                        if (APP.isValid(lastUser)) ret = true; 

                    }
                    catch (Exception e)
                    {
                        MyDebug.DPrint( Global.sprintf("{0} failed: {1}", indent,  dir_path), false);
                        MyDebug.DPrint_whereFrom( Global.sprintf("{0} failed: {1}", indent,  e.Message));
                        MyDebug.DPrint( Global.sprintf("{0} failed: {1}", indent,  e.StackTrace), MyDebug.kNoTrim);
                        ret = false;
                    }

                    // -----------------


                }
            }
            catch (Exception e)
            {
                MyDebug.DPrint( Global.sprintf("{0}Context file not read: {1}", indent,  dir_path), false);
                MyDebug.DPrint( Global.sprintf("{0}Context file not read: {1}", indent,  e.Message), false);
            }

            return ret;
        }

        /// <summary>
        /// Writes the shared sign-in file from the current theContext, stamped with the current UTC
        /// time. Any exception is logged and swallowed, so callers such as SaveSizeLoc go on even
        /// if saving fails.
        /// </summary>
        public static void SaveOrCreate_LastCntx(string indent)
        {
            string dir_path =  kSignin_ContextFileName;

            try
            {
                DumpContext(indent);

                String xml = "";
                // The write happens only if the application data folder exists or can be created.
                // Otherwise a message is logged and nothing is written.
                if ( MyFileSystem.VerifyOrCreate_TMA_Dir(indent, out _))
                {
                    xml =  buildXml_global(indent, DateTime.UtcNow);
                    MyFileInfo dirties = null;
                    xCloud.writeCompressedFile(indent, dir_path, xml, dirties); 
                }
                else
                {
                    MyDebug.DPrint( Global.sprintf("{0}App Data directory for CalriZa doesn't exist and cannot be made: {1}", indent,  dir_path), false);

                }
            }
            catch (Exception e)
            {
                MyDebug.DPrint( Global.sprintf("{0}Context file not saved: {1}", indent,  dir_path), false);
                MyDebug.DPrint( Global.sprintf("{0}Context file not saved: {1}", indent,  e.Message), false);
                Global.DumpException_no_Assert(e);

            }
        }

        /// <summary>
        /// Loads sign-in fields and history for the given user from that user's context file. A
        /// sign-in field is taken from the file only if it is not already valid in memory, so
        /// values loaded earlier from the shared sign-in file take precedence. Returns true only
        /// when the file was read and parsed without an exception, after which settings are
        /// re-synchronised.
        /// </summary>
        public static bool RestoreContext_Local(string indent, string user)
        {
            bool ret = false;

            // ---------
            string app_data_dir;
            app_data_dir   = MyFileSystem.getAppData_UsersDir(user) ;
            string context = Path.Combine(app_data_dir, xCloud.kCloudFile_Name__Cntx);

            MyDebug.DPrint_whereFrom(Global.sprintf("{0}Context file: {1}", indent,  context));
            if (context.Contains("emulated")) return ret;

            try
            {
                bool bret = false;
                string content;
                // If the file can't be read, bret stays false and the method returns false without
                // touching the settings form.
                if ( xCloud.readCompressedFile(indent, context, out content))
                {
                    MyDebug.DPrint( Global.sprintf("{0}Context file: '{1}'", indent,  content), false);

                    // This local hides the static doOnce field. It becomes true only after the
                    // parse loop finishes without an exception.
                    bool doOnce = false;
                    try
                    {
                        XmlElement elements = CloudML.Get_XmlDocElement(indent, content);
                        if (elements != null && elements.HasChildNodes)
                        {
                            // Root handling matches Get_LastSignin: a file wrapper is unwrapped to
                            // its first child, and any other root except Context is dropped.
                            if  ( elements.LocalName.Equals("file"))
                            {
                                elements = (XmlElement) elements.FirstChild;
                            }
                            else
                            if (!elements.LocalName.Equals(Ele__Context))
                            {
                                elements = null;
                            }
                        }
                        foreach (XmlNode element in elements)
                        {
                            switch (element.LocalName)
                            {
                                // Each case breaks early when the current value already passes
                                // APP.isValid, so a field is filled from the file only when it is
                                // empty or invalid.
                                case Ele__Last_Password  :  if (APP.isValid(theContext.Last_Password  )) break;   theContext.Last_Password    = element.InnerText;  break;
                                case Ele__Last_ClassName :  if (APP.isValid(theContext.Last_ClassName )) break;   theContext.Last_ClassName   = element.InnerText;  break;
                                case Ele__Last_UserName  :  if (APP.isValid(theContext.Last_UserName  )) break;   theContext.Last_UserName    = element.InnerText;  break;
                                case Ele__Last_FileInfo  :  if (APP.isValid(theContext.Last_FileXml   )) break;   theContext.Last_FileXml     = element.InnerText;  break;

                                // History is always replaced, after ML.fixXml is applied to the
                                // element's inner XML.
                                case Ele__HistoryList       :   theContext.History_xml      = ML.fixXml(element.InnerXml); break;
                             }
                        }
                        doOnce = true;
                    }
                    catch (Exception e)
                    {
                        MyDebug.DPrint( Global.sprintf("{0} failed: {1}", indent,  content), false);
                        MyDebug.DPrint_whereFrom( Global.sprintf("{0} failed: {1}", indent,  e.Message));
                        MyDebug.DPrint( Global.sprintf("{0} failed: {1}", indent,  e.StackTrace), MyDebug.kNoTrim);
                        ret = false;
                    }

                    // Settings are restored only after a successful parse, so a broken file leaves
                    // the settings form as it was.
                    if (doOnce)
                    {
                        MyForms.Form_Settings.restoreSettings_Sync (indent);
                        bret = true;
                    }

                    DumpContext(indent);
                }
                ret = bret;
            }
            catch (Exception e)
            {
                MyDebug.DPrint( Global.sprintf("{0}Context file not read: {1}", indent,  context), false);
                MyDebug.DPrint( Global.sprintf("{0}Context file not read: {1}", indent,  e.Message), false);
                MyDebug.DPrint( Global.sprintf("{0}Context file not read: {1}", indent,  e.StackTrace), MyDebug.kNoTrim);
                ret = false;
            }

            return ret; 
        }

        /// <summary>
        /// Reloads Version fields and history from a user's context file. The user is the argument
        /// if valid, otherwise OwnerOrLogin_Name. If neither yields a valid name, nothing is read
        /// and the result is false. A file whose decoded body equals xCloud.kEmptyFileMsg counts as
        /// success at once.
        /// </summary>
        public static bool RestoreCntx_LastLogin(string indent, string user = "")
        {
            bool ret = false;

            bool enable  = true;

            // -------------
            string prev = user;
            if (!APP.isValid(prev))
            {
                prev = OwnerOrLogin_Name;
            }
            // -------------
            theContext.History_xml  = "";
            // History and settings XML are cleared before reading, so a failed or missing read
            // leaves them empty instead of keeping another user's lists.
            theContext.Settings_xml = "";
            // --------------
            if (APP.isValid(prev))
            {
                string app_data_dir;
                app_data_dir   = MyFileSystem.getAppData_UsersDir(prev);
                string context = Path.Combine(app_data_dir, xCloud.kCloudFile_Name__Cntx);

                // -------------

                MyDebug.DPrint_whereFrom(Global.sprintf("{0}Context file: {1}", indent,  context));
                // As in the other readers, a path containing "emulated" returns false before any
                // read.
                if (context.Contains("emulated")) return ret;

                try
                {
                    DateTime dt1 = DateTime.MinValue;
                    DateTime dt2 = DateTime.MinValue;

                    string user_list_curr = "";
                    string user_list_prev = "";

                    DateTime dtUsrList = DateTime.MinValue;

                    string content=null;
                    if ( xCloud.readCompressedFile(indent, context, out content))
                    {
                        if (enable)
                        {
                            MyDebug.DPrint( Global.sprintf("{0}Context file: '{1}'", indent,  content), false);
                        }

                        // -------------

                        if (APP.isValid ( content))
                        {
                            // decodeFileAttributes splits off the file wrapper. The inner XML goes
                            // into user_list_curr, and the modified time into dt1 when attributes
                            // were found.
                            FS_Attribute fsa = xCloud.decodeFileAttributes(indent, content, out user_list_curr);
                            if (fsa != null)
                            {
                                dt1= fsa.modified;
                            }
                        }
                    }
                    // If the file was missing or unreadable, user_list_curr is still "", which
                    // makes doOnce false below and the method return false.
                    user_list_prev = user_list_curr;
                    // -------------
                    if (user_list_prev.Equals(xCloud.kEmptyFileMsg))
                    {
                        return true;
                    }

                    // ---------
                    bool doOnce = true;
                    if (user_list_prev == "")
                    {
                        MyDebug.DPrint( Global.sprintf("{0}invalid xml: '{1}'", indent,  dtUsrList), false);
                        doOnce = false;
                    }
                    else
                    {
                        try
                        {
                            // The same unwrap rule as the other readers is applied to the decoded
                            // inner XML.
                            XmlElement elements = CloudML.Get_XmlDocElement(indent, user_list_curr);
                            if (elements != null && elements.HasChildNodes)
                            {
                                if  ( elements.LocalName.Equals("file"))
                                {
                                    elements = (XmlElement) elements.FirstChild;
                                }
                                else
                                if (!elements.LocalName.Equals(Ele__Context))
                                {
                                    elements = null;
                                }
                            }

                            if (elements != null)
                            foreach (XmlNode element in elements)
                            {
                                switch (element.LocalName)
                                {
                                    // Version fields and history are overwritten as found.
                                    // Elements with other names are ignored.
                                    case Ele__Version        :     theContext.Version      = element.InnerText; break;
                                    case Ele__Ver_Rev        :     theContext.Ver_Rev      = element.InnerText; break;
                                    case Ele__Ver_CldRv      :     theContext.Ver_CldRv    = element.InnerText; break;
                                    case Ele__Ver_Bld        :     theContext.Ver_Bld      = element.InnerText; break;

                                    case Ele__HistoryList       :   theContext.History_xml     = ML.fixXml(element.InnerXml); break;

                                }
                            }

                        }
                        catch (Exception e)
                        {
                            MyDebug.DPrint( Global.sprintf("{0} failed: {1}", indent,  content), false);
                            MyDebug.DPrint_whereFrom( Global.sprintf("{0} failed: {1}", indent,  e.Message));
                            MyDebug.DPrint( Global.sprintf("{0} failed: {1}", indent,  e.StackTrace), MyDebug.kNoTrim);
                            ret = false;
                        }
                    }


                    // -----------
                    if (!doOnce)
                    {
                        if (!APP.isValid(prev))
                        {

                            MyDebug.DPrint( Global.sprintf("{0}problems with stored xml, see if first time setup is needed", indent), false);
                            MyDebug.DPrint_whereFrom(Global.sprintf("{0}call doFirstTimeSetupMsg"                    , indent));
                            MyDebug.DoAssert(false, "should always have a valid system user or app name here");
                        }
                    }
                    else
                    {
                        // The result follows doOnce, which is false only when the decoded body was
                        // empty.
                        if(settings_doOnce)
                        {
                            settings_doOnce=false;
                        }
                    }
                    // -------------
                    ret = doOnce;
                }
                catch (Exception e)
                {
                    MyDebug.DPrint( Global.sprintf("{0}Context file not read: {1}", indent,  context), false);
                    MyDebug.DPrint( Global.sprintf("{0}Context file not read: {1}", indent,  e.Message), false);
                    MyDebug.DPrint( Global.sprintf("{0}Context file not read: {1}", indent,  e.StackTrace), MyDebug.kNoTrim);

                    ret = false;
                }
            }
            else       // thouhgt this was an error condition-- not the case
            {
                // Reached when neither the argument nor OwnerOrLogin_Name gives a valid name. This
                // is only logged and the method returns false.
                MyDebug.DPrint_eyeCatcher( Global.sprintf("{0}Context file not read. Don't have user or app-name:", indent) );
            }

            return ret; 
        }

        /// <summary>
        /// Records the last opened file as a file element (the file name plus its attributes from
        /// FS_Attribute) in Last_FileXml, then saves the shared sign-in file immediately.
        /// </summary>
        public static void SaveLastFileIO(string indent, MyFileInfo fi)
        {
            string save_xml = "";
            FS_Attribute attribs = new FS_Attribute(fi);
            save_xml = CloudML.file(fi.FileName, attribs.MakeAttrs() );
            theContext.Last_FileXml = save_xml;
            SaveOrCreate_LastCntx(indent);
        }


        /// <summary>
        /// Stores window geometry and saves the shared sign-in file. Position and size are kept
        /// only for a normal (not maximized) window, so maximizing leaves the last normal bounds
        /// available for restoring.
        /// </summary>
        public  static void SaveSizeLoc(string indent, MyPoint _pt, MySize _size, bool _maxed) 
        {
            MyDebug.DPrint( Global.sprintf("{0}SaveSizeLoc: {1}    maximized: {2}", indent,  _size.ToString(), _maxed) );
             if (!_maxed) 
             {
                theContext.Window_X = _pt.X;
                theContext.Window_Y = _pt.Y;

                int w = _size.W;
                int h = _size.H;
                // A portrait shape is forced to landscape by widening it. For example, 600 by 800
                // is stored as 810 by 800.
                if (w < h)
                {
                    MyDebug.DPrint( Global.sprintf("{0}window attempting to save into a 'portrait' shape: {1}:{2} adjust it", indent,  w, h));
                    w = h + 10;
                }
                theContext.Window_Width  = w;
                theContext.Window_Height = h;
             }
            // The maximized flag is always stored, whether or not the bounds were updated.
            theContext.Window_Maximized = _maxed;

            SaveOrCreate_LastCntx(indent);
        }

        /// <summary>
        /// Returns the stored values without validation. Fields never loaded or set come back as 0,
        /// giving a zero size at the origin. The return value is the maximized flag.
        /// </summary>
        public  static bool get_SavedSizeLoc(string indent, out MyPoint pt, out MySize size)
        {
            bool _maxed= false;

            pt   = new MyPoint(theContext.Window_X, theContext.Window_Y);
            size = new MySize(theContext.Window_Width, theContext.Window_Height);
            _maxed = theContext.Window_Maximized;


            MyDebug.DPrint( Global.sprintf("{0}get SaveSizeLoc: {1}    maximized: {2}", indent,  size.ToString(), _maxed) );
            return _maxed;
        }

        /// <summary>
        /// Writes the per-user context file and an account-status file into that user's app-data
        /// folder. If isSignedIn is false, it shows a message box and writes nothing. The modified
        /// stamp is the mod argument, or the current UTC time when mod is left at its default.
        /// </summary>
        public static void SaveOrCreate_Context(string indent, DateTime mod = default(DateTime), string user = "")
        {
            if (!isSignedIn())
            { 
                MyDebug.DPrint_eyeCatcher( Global.sprintf("{0}Not signed in: {1}   vs.   {2}", indent,  user, OwnerOrLogin_Name));
                APP.SendMsgBox_OK(indent, "Not signed in too: ", user);
                return; 
            }

            // The user argument wins when valid, otherwise OwnerOrLogin_Name. If neither is valid,
            // the method returns quietly, which happens when closing before a user was entered.
            string myuser = user;
            if (!APP.isValid(myuser))  myuser = OwnerOrLogin_Name;

            if (!APP.isValid(myuser))
            {
                MyDebug.DPrint_eyeCatcher( Global.sprintf("{0} must have valid name here, likely closing w/o a user entered", indent));
                return;
            }


            // Both paths are built from the same resolved user, so the two files always land in
            // the same folder.
            string dir_path      = Path.Combine(
                                     MyFileSystem.getAppData_UsersDir(myuser), 
                                     xCloud.kCloudFile_Name__Cntx);

            string acct_dir_path = Path.Combine(
                                     MyFileSystem.getAppData_UsersDir(myuser), 
                                     xCloud.kLocalFile_Name__AcctStat);

            MyDebug.DPrint( Global.sprintf("{0}Context file: {1}", indent,  dir_path));

            try
            {

                String xml = "";
                // The folder check covers both writes. If it fails, a message box is shown and
                // neither file is written.
                if ( MyFileSystem.VerifyOrCreate_TMA_Dir(indent, out _))
                {
                    DateTime _date;
                    if (mod != default(DateTime))  _date = mod;
                    else _date = DateTime.UtcNow;
                    xml =  buildXml_user(indent, _date);
                    MyDebug.DPrint( Global.sprintf("{0}Context: {1}   {2}", indent,  _date.ToLocalTime(), xml));
                    // The debug assertion checks that buildXml_user produced a file-wrapped
                    // document, which is what readers unwrap through decodeFileAttributes.
                    MyDebug.DoAssert( xml.StartsWith("<file"), "all files must start with the 'file' element");

                    MyFileInfo dirties = null;
                    xCloud.writeCompressedFile(indent, dir_path, xml, dirties); 
                    string acct_xml = CloudML.file(@"Fixme: add account info");
                    MyDebug.DPrint( Global.sprintf("{0}AcctStatus: {1}   ", indent,  acct_xml));
                    // The account-status file is written after the context file, inside the same
                    // try block. An exception from the first write skips the second.
                    xCloud.writeCompressedFile(indent, acct_dir_path, acct_xml, dirties); 
                    MyDebug.DPrint( Global.sprintf("Context file saved: {0}", dir_path));
                }
                else
                {
                    MyDebug.DPrint( Global.sprintf("Context file NOT saved, likely  OwnerOrLogin_Name isn't set: {0}", OwnerOrLogin_Name)); 
                    APP.SendMsgBox_OK(indent, "App directories do not exist");
                }
            }
            catch (Exception e)
            {
                MyDebug.DPrint( Global.sprintf("Context file not saved: {0}", dir_path));
                MyDebug.DPrint( Global.sprintf("Context file not saved: {0}", e.Message));
            }
        }

        /// <summary>
        /// Round-trips the per-user file: reloads version and history from disk through
        /// RestoreCntx_LastLogin, then writes the per-user XML back. Nothing is written if the user
        /// is not signed in or the reload returns false.
        /// </summary>
        public static void SyncContext(string indent) 
        {
            if (isSignedIn())
            {
                if (RestoreCntx_LastLogin(indent))
                {
                    DumpContext(indent);

                    // default(DateTime) is passed as the modified time, so unlike
                    // SaveOrCreate_Context no current time is substituted.
                    string       _xml =  buildXml_user(indent, default(DateTime));
                    // The folder comes from getAppData_UsersDir called without a user argument.
                    string dir_path =  Path.Combine(MyFileSystem.getAppData_UsersDir(), xCloud.kCloudFile_Name__Cntx);

                    if (APP.isValid(_xml))
                    {
                        MyFileInfo dirties = null;
                        xCloud.writeCompressedFile(indent, dir_path, _xml, dirties); 
                    }
                }
                else
                {
                    MyDebug.DPrint_eyeCatcher( Global.sprintf("{0}RestoreContext_User failed", indent) );
                }
            }
            else
            { 
                MyDebug.DPrint_eyeCatcher( Global.sprintf("{0}SyncContext: not signed in", indent) );
            }
        }


        // -------------------------------------------------------
        // -------------------------------------------------------

        public class CheckBox_List
        {
            public bool isChecked;

            // ------------------
            public static string str_checked { get => "my_checked"; }
            /// <summary>
            /// CheckBox_List reads a checked flag from an element attribute named by str_checked
            /// and exposes the element's first child for the caller to parse.
            /// </summary>
            public static string Ele___checkbox = "checkbox";

            public string createElement(string inner, string element, string  attribs) => CloudML.CreateXml(inner, element, attribs);

            /// <summary>
            /// Returns null for a null node or when re-parsing throws. Otherwise it returns a
            /// CheckBox_List, with xE_inner set to the first child when one exists.
            /// </summary>
            public static MyCntx.CheckBox_List GetAttribs(string indent, XmlNode N, out XmlNode xE_inner)
            {
                MyCntx.CheckBox_List cb = null;
                xE_inner = null;

                if (N == null) return cb;


                try
                {
                    // The node is re-parsed from its OuterXml into a new document, so xE_inner
                    // belongs to that copy and edits to it do not reach the original node.
                    XmlElement Ex = CloudML.Get_XmlDocElement(indent, N.OuterXml);
                    if (Ex != null)
                    {
                        cb = new MyCntx.CheckBox_List();
                        // A missing attribute gives GetAttribute's empty string, which is passed
                        // to MyConvert.ToBool.
                        cb.isChecked = MyConvert.ToBool(Ex.GetAttribute(str_checked));

                        if (Ex.HasChildNodes)
                        {
                            xE_inner = Ex.FirstChild;
                        }
                    }
                }

                catch (Exception e)
                {
                    Global.DumpException_no_Assert(e);
                    return null;
                }
                return cb;
            }
        }

        // -------------------------------------------------------
        // -------------------------------------------------------
        public static string GetXmlStringFromList(string indent, MyLinkedList<MyNoticeEntry> list)
        {
            // Serializes notices: each entry's XML is wrapped in an obj element, and the run is
            // wrapped in the notice-list element. If the list fails APP.isValid(list,1), the
            // result is "".
            string ret = "";
            if (APP.isValid(list,1))
            { 
                foreach (MyNoticeEntry entry in list)
                    ret = ret + ML.obj(entry.ToXml(""));
                ret = ML.CreateXml(ret, Ele__NoticeList);
            }
            return ret;
        }

        /// <summary>
        /// Removes the history entry at idx, re-serializes the list into History_xml, saves the
        /// per-user file, and refreshes the home form's history display, in that order, so the
        /// display reads the already updated XML.
        /// </summary>
        public static void removeFromHistoryList(string indent, int idx)
        {
            MyLinkedList<string> list = getHistoryList_fromXml(indent);
            if (APP.isValid(list))
            {
                list.Remove(idx);
                theContext.History_xml = CloudML.GetXmlStringFromList(indent, list);
                SaveOrCreate_Context(indent);
                MyForms.Form_Home._this_.UpdateHistoryList(indent);
            }
        }

        /// <summary>
        /// Same flow as removeFromHistoryList, but for notices and without a UI refresh.
        /// </summary>
        public static void removeFromNoticeList(string indent, int idx)
        {
            MyLinkedList<MyNoticeEntry> list = getNoticeList_fromXml(indent);
            if (APP.isValid(list,1))
            {
                list.Remove(idx);
                theContext.Notice_xml = GetXmlStringFromList(indent, list);
                SaveOrCreate_Context(indent);
            }
        }

        /// <summary>
        /// Changes memory only. Nothing is saved until the next SaveOrCreate_Context.
        /// </summary>
        public static void clearHistory(string indent)
        {
            theContext.History_xml=null;
        }

        /// <summary>
        /// Adds a path to the front of the history, so the most recent path comes first. Earlier
        /// copies of the same path are removed first. For example, with [a, b, c], adding b gives
        /// [b, a, c]. Then it saves the per-user file and refreshes the home form.
        /// </summary>
        public static void addEntryToHistory(string indent, string pathname)
        {
            MyLinkedList<string> list = getHistoryList_fromXml(indent);
            // Only files with a path on this device (my-docs files) are kept; a cloud file has none.
            if (!APP.isValid(pathname)) return;
            // Only spaces are trimmed, so paths differing by spaces at the ends count as
            // duplicates, while tabs or other whitespace do not.
            pathname = pathname.Trim(new char[]{' '});

            if (APP.isValid(list))
            {
                // The loop runs over an array copy, so removing matches from the list while
                // looping does not disturb the enumeration.
                string[] al = list.ToArray();
                if (!APP.isValid(pathname)) return;

                foreach (string entry in al)
                {
                    if (entry == pathname)
                    { 
                        list.Remove(entry);
                    }
                }
            }
            list.AddFirst(pathname);
            theContext.History_xml = CloudML.GetXmlStringFromList(indent, list);
        
            SaveOrCreate_Context(indent);
            MyForms.Form_Home._this_.UpdateHistoryList(indent);
        }


        /// <summary>
        /// Appends a notice and rebuilds Notice_xml from all entries, wrapped as obj items inside a
        /// list element inside the notice-list element. The change stays in memory until the next
        /// save.
        /// </summary>
        public static void addEntryToNotice(string indent, MyNoticeEntry entry)
        {
            MyLinkedList<MyNoticeEntry> list = getNoticeList_fromXml(indent);
            list.Add(entry);

            if (list != null && list.Count > 0)
            {
                string str_new = ""; 
                foreach(MyNoticeEntry M in list)
                    str_new = str_new + CloudML.obj(M.ToXml(""));
                str_new = CloudML.list(str_new);
                theContext.Notice_xml = CloudML.CreateXml(str_new, Ele__NoticeList);
            }
            else
            {
                theContext.Notice_xml = "" ;
            }
        }

        public static void addEntryToSettings(string indent, string keyboardName)
        {
            MyLinkedList<string> list = getKeyboardsList_fromXml(indent);

            // Appends with no duplicate check, so adding a name twice stores it twice. Only
            // Settings_xml in memory changes.
            list.Add(keyboardName);
            if (APP.isValid(list)) 
            {
                string str = ""; 
                foreach(string M in list) str = str + CloudML.obj(M);
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}Keyboards_xml loading: {1}", indent, keyboardName));
                theContext.Settings_xml =                       CloudML.list(str) ;
            }
            else  theContext.Settings_xml = "" ;
         }

        
        // ---------
        // -------------------------------------------------------
        #region Service Methods

        // Service Methods
        public static MyLinkedList<string> getHistoryList_fromXml(string indent)
        {
            // Parses History_xml as a list of strings each time, so every caller gets its own list
            // and must write it back to keep changes.
            MyLinkedList<string> list = CloudML.ParseListOfXmlStrings(indent, theContext.History_xml);

            // ---------------
            return list;
        }

        public static void clrKeyboardsList(string indent)
        {
            theContext.Settings_xml="";
        }
        // ---------

        // Service Methods
        public static MyLinkedList<string> getKeyboardsList_fromXml(string indent)
        {
            // Keyboard names live in Settings_xml, not in a keyboards-specific field.
            MyLinkedList<string> list = CloudML.ParseListOfXmlStrings(indent, theContext.Settings_xml);
            return list;
        }

        // Service Methods
        public static MyLinkedList<MyNoticeEntry> getNoticeList_fromXml(string indent)
        {
            MyDebug.DPrint( Global.sprintf("{0}", indent));
            // ParseFromXml returns an empty list for empty or unparseable XML, but null when the
            // root is not a list element, so callers must allow both.
            MyLinkedList<MyNoticeEntry> list = MyNoticeEntry.ParseFromXml(indent, theContext.Notice_xml);
            if (list != null)
            {
                MyDebug.DPrint( Global.sprintf("{0}cnt: {1}", indent,  list.Count));
            }
            return list;
        }

        #endregion Service Methods
        // -------------------------------------------------------
        // -------------------------------------------------------

        public class MyNoticeEntry
        {
            /// <summary>
            /// MyNoticeEntry holds one notice. Element names here are local to a single notice
            /// entry, and each entry is stored inside an obj element of the notice list.
            /// </summary>
            private const string Ele__notice       = "notice";
            private const string Ele__author       = "author";
            private const string Ele__msg          = "msg";
            private const string Ele__toDirLink    = "to_dirlink";
            private const string Ele__fromDirLink  = "from_dirlink";
            private const string Ele__fileLink     = "filelink";
            private const string Ele__linkAction   = "link_action";
            private const string Ele__time         = "time";

            public string author;
            public string msg;
            public string fromDirLink ;
            public string toDirLink ;
            public string fileLink ;
            public string linkAction ;
            public DateTime dateTime;

            public MyNoticeEntry()
            {
            }
            /// <summary>
            /// All link fields default to "", which ToXml then leaves out of the output.
            /// </summary>
            public MyNoticeEntry(string _who, string text, DateTime dt, string from_dir_link="", string to_dir_link="", string file_link="", string link_action="")
            {
                author = _who;
                msg = text;
                dateTime = dt;
                toDirLink=to_dir_link;
                fromDirLink=from_dir_link;
                fileLink = file_link;
                linkAction = link_action;
            }


            /// <summary>
            /// Only text fields that pass APP.isValid are written, so empty fields produce no
            /// element. The time is always written, as raw DateTime ticks. The indent argument is
            /// not used.
            /// </summary>
            public string ToXml(string indent="")
            {
                string ret="";
                if (APP.isValid(author))        ret += ML.CreateXml(author      , Ele__author);;
                if (APP.isValid(msg))           ret += ML.CreateXml(msg         , Ele__msg); 
                if (APP.isValid(toDirLink))     ret += ML.CreateXml(toDirLink   , Ele__toDirLink); 
                if (APP.isValid(fromDirLink))   ret += ML.CreateXml(fromDirLink , Ele__fromDirLink); 
                if (APP.isValid(fileLink))      ret += ML.CreateXml(fileLink    , Ele__fileLink); 
                if (APP.isValid(linkAction))    ret += ML.CreateXml(linkAction  , Ele__linkAction); 

                DateTime dt=dateTime;
                // Ticks keep the exact instant but not the DateTimeKind. Reading back through new
                // DateTime(ticks) gives Kind Unspecified.
                ret += ML.CreateXml(dateTime.Ticks.ToString(), Ele__time); 


                return ML.CreateXml(ret, Ele__notice); 
            }

            /// <summary>
            /// Builds an entry from one notice element. It returns null when the XML can't be
            /// parsed or the root is not a notice element. Unknown child elements are ignored.
            /// </summary>
            private static MyNoticeEntry parseEntry(string indent, string xml)
            {
                XmlElement N = CloudML.Get_XmlDocElement(indent, new MyXml(xml));
                if (N == null) return null;

                if (N.LocalName != Ele__notice)
                {
                    MyDebug.DPrint( Global.sprintf("expected '{0}' here, got: '{1}'", Ele__notice, N.LocalName), false);
                    return null;
                }
                MyNoticeEntry list = new MyNoticeEntry();
                foreach(XmlNode element in N.ChildNodes)
                {
                    MyDebug.DPrint( Global.sprintf("{0} {1}", indent,  element.LocalName), false);
                    switch (element.LocalName)
                    {
                        case Ele__author :           list.author           = element.InnerText;  break;
                        case Ele__msg    :           list.msg              = element.InnerText;  break;
                        case Ele__fileLink    :      list.fileLink         = element.InnerText;  break;
                        case Ele__toDirLink    :     list.toDirLink        = element.InnerText;  break;
                        case Ele__fromDirLink    :   list.fromDirLink      = element.InnerText;  break;
                        case Ele__linkAction    :    list.linkAction        = element.InnerText;  break;
                        case Ele__time      :
                            // A non-numeric time makes Convert.ToInt64 throw, which escapes from
                            // this method and from ParseFromXml.
                            long ticks = Convert.ToInt64(element.InnerText);
                            list.dateTime         = new DateTime(ticks); break;
                    }
                }
                return list;
            }
            /// <summary>
            /// Expects a list root whose obj children each hold one notice. An obj whose content
            /// does not parse is skipped, while other entries are kept.
            /// </summary>
            public static MyLinkedList<MyNoticeEntry> ParseFromXml(string indent, string xml)
            {
                MyLinkedList<MyNoticeEntry> list = new MyLinkedList<MyNoticeEntry>("");
                // An empty or invalid string gives an empty list rather than null.
                if (!APP.isValid(xml)) return list;

                XmlElement N = CloudML.Get_XmlDocElement(indent, new MyXml(xml));
                if (N == null) return list;

                // A wrong root gives null, unlike the empty-list results above.
                if (N.LocalName != "list")
                {
                    MyDebug.DPrint( Global.sprintf("expected '{0}' here, got: '{1}'", "list", N.LocalName), false);
                    return null;
                }
                foreach(XmlNode element in N.ChildNodes)
                {
                    MyDebug.DPrint( Global.sprintf("{0} {1}", indent,  element.LocalName), false);
                    if (element.LocalName == "obj")
                    {
                        MyNoticeEntry no_tice = parseEntry(indent, ML.fixXml(element.InnerXml));
                        if (no_tice != null)
                        list.Add(no_tice);
                    }
                }
                return list;
            }
            /// <summary>
            /// ToLocalTime treats an Unspecified DateTime as UTC, so a time read back from ticks is
            /// shifted by the local offset when shown.
            /// </summary>
            public string ToString()
            {
                string ret = Global.sprintf("from: {0}   {1}  '{2}'     '{3}'", author, dateTime.ToLocalTime(), msg, fileLink);
                return ret;
            }
        }

        /// <summary>
        /// Context is a plain data holder with public fields. Which fields are saved depends on the
        /// builder: buildXml_global writes the sign-in and window fields, and buildXml_user writes
        /// Version, history and notices.
        /// </summary>
        public class Context
        {
              public  string AppOwner            ;

              public  string Password            ;
              public  string ClassName           ;
              public  string Last_Password       ;
              public  string Last_ClassName      ;
              public  string Last_FileXml        ;

              /// <summary>
              /// Every assignment to Last_UserName is logged with a caller trace, even when the
              /// value is unchanged.
              /// </summary>
              private string ___Last_UserName     ;
              public  string Last_UserName
              {
                get => ___Last_UserName;
                set
                {
                    MyDebug.DPrint_whereFrom(Global.sprintf("Setting: {0}", value));
                    ___Last_UserName = value;
                }
              }

              public  string Version         ;
              public  string Ver_Rev;
              public  string Ver_CldRv  ;
              public  string Ver_Bld         ;

              /// <summary>
              /// Screen coordinates and size in pixels. They start at 0 until Get_LastSignin loads
              /// them or SaveSizeLoc sets them.
              /// </summary>
              public  int    Window_X        ;
              public  int    Window_Y        ;
              public  int    Window_Width    ;
              public  int    Window_Height   ;
              public  bool   Window_Maximized;

              public  int    Keyboard_Height ;
              public  bool   NoKeyboard      ;
              public  int    EditorPhoneMsgShown ;

              public  string SubjectList_xml ;
              private string __History_xml    ;
              public string History_xml
              {
                get => __History_xml;
                set
                {
                    __History_xml = value;
                }
              }
              public  string Settings_xml    ;
              public  string Notice_xml      ;
        }
    }
}
