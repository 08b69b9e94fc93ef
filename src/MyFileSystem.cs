/*
 * Works out the local folders and physical file names where per-user documents, versions and
 * directories are stored, and moves document content between those files and the in-memory file
 * tree rooted at myRootFileInfo. Path properties build on each other: the user's documents path
 * comes from the Personal folder base plus the app folder plus the login name, and app-data paths
 * come from ApplicationData plus the same kind of per-user folder. phys_makeFileName and
 * phys_extractFileInfo form a pair: the first encodes a prefix, the file's Guid and its name into
 * a physical file name, and the second decodes that name and checks it against the attributes
 * stored in the file. The reset dialogs and the file-drop handler act only through callbacks and
 * queued to-do items, so their effects happen after they return.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


using TMA_Cloud;
using DebugStuff;
using System;
using System.Text;
using static DebugStuff.MyDebug;

namespace FenvaTra {
    /// <summary>Handles marshaling of user's list of Documents </summary>
    public static partial class MyFileSystem {
        private const int CCaesarCipherKey = 23;

        /// <summary>
        /// Refuses with a message when there is no valid login name. Otherwise it shows an
        /// OK/Cancel dialog whose OK callback does the reset. The choice arrives through the
        /// callbacks, so the returned value is false on every path and does not report what the
        /// user picked.
        /// </summary>
        public static bool ResetUserSetup( string indent )
        {
            bool ret = false;
            if (!APP.isValid( MyCntx.Current_Login.UserName )) {
                MyForms.OpenMsgBox_OKBut( indent, "No valid user", null );
                return ret;
            }

            var msgList = new MyArrayList<string>();
            msgList.Add( "Clear application data for:" );
            msgList.Add( MyCntx.Current_Login.UserName );
            msgList.Add( "All local data will be lost." );
            msgList.Add( "Cloud data will remain." );
            MyForms.OpenMsgBox_OKCancelBut( indent, msgList.ToArray(),
                //ok
                ( string s ) =>
                {
                    onOk_ResetUser( indent );
                    return true;
                },
                //cancel
                ( string s ) =>
                {
                    onCancel( indent );
                    return true;
                }
                );
            return ret;
        }
        /// <summary>
        /// Same dialog pattern as ResetUserSetup, but it asks no login check because the OK path
        /// wipes data for every user. The return value is false on every path.
        /// </summary>
        public static bool ResetFactorySetup( string indent )
        {
            bool ret = false;
            var msgList = new MyArrayList<string>();
            msgList.Add( "Clear application data for all users?" );
            msgList.Add( "All local data will be lost." );
            msgList.Add( "App will close and need a re-start" );
            MyForms.OpenMsgBox_OKCancelBut( indent, msgList.ToArray(),
                //ok
                ( string s ) =>
                {
                    onOk_ResetToFactory( indent );
                    return true;
                },
            //cancel
                ( string s ) =>
                {
                    onCancel( indent );
                    return true;
                }
                );
            return ret;
        }
        /// <summary>
        /// Clears the in-memory file tree before deleting the user's files on disk, then queues the
        /// sign-in form to open so a user can log in again.
        /// </summary>
        private static void onOk_ResetUser( string indent )
        { // Reset_User_Info
            MyDebug.DPrint( Global.sprintf( "{0}Got OK ", indent ) );

            myRootFileInfo.getList.Clear( indent );
            DeleteUserData( indent );

            APP.addMyToDo( indent, APP.eToDo.eOpenForm, MyForms.eForms.eForm_Signin );
        }
        private static void onOk_ResetToFactory( string indent )
        { // Reset_Factory_Info
            MyDebug.DPrint( Global.sprintf( "{0}Got OK ", indent ) );

            // Blanks the remembered user name and password with a single space and saves the
            // context before any data is deleted.
            MyCntx.theContext.Last_UserName = " ";
            MyCntx.theContext.Password = " ";
            MyCntx.SaveOrCreate_Context( indent );

            // On the non-Drd build the tree and all app data are cleared and a new process is
            // started from the running assembly's file. The Drd build only quits.
            if (!APP.isDrd) {
                myRootFileInfo.getList.Clear( indent );
                DeleteAllAppData( indent );

                string appPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                MyDebug.DPrint( Global.sprintf( "{0}appPath: {1} ", indent, appPath ) );

                var startInfo = new System.Diagnostics.ProcessStartInfo( appPath );
                if (startInfo != null) {
                    MyDebug.DPrint( Global.sprintf( "{0}got startInfo: {1} ", indent, startInfo.FileName ) );
                }
                startInfo.WorkingDirectory = System.IO.Path.GetDirectoryName( appPath );
                System.Diagnostics.Process.Start( appPath );
            } // !APP.isDrd
            if (APP.isDrd) {
                APP.m_Quit( null );
            }
        }
        private static void onCancel( string indent )
        {
            MyDebug.DPrint( Global.sprintf( "{0}Canceled ", indent ) );
        }
        /// <summary>
        /// Takes its indent from MyDebug instead of a parameter, then clears the tree and deletes
        /// all app data like the factory reset, without the context changes or the restart.
        /// </summary>
        private static void onOk()
        {
            var indent = MyDebug.GetIndent();
            MyDebug.DPrint( Global.sprintf( "OK" ) );
            myRootFileInfo.getList.Clear( indent );
            DeleteAllAppData( indent );
        }

        private static string kDirEmptyName { get { return "tmaDirectory.txt"; } }
        //
        // directory where TMA will write directories and saved files
        // this is created in Personal Documents folder + TMA_DirName
        //
        public static string TMA_DirName { get { return "CalriZa"; } }
        //
        // Under Documents ... subdirectory where TMA will save files
        //
        public static string TMA_MyDocs_DirName { get { return "CalriZa"; } }
        public static string kVersions_dirName { get { return "Versions"; } }
        public static string kVersions_PostScript { get { return "__Ver.tma"; } }
        // defines the Library sub-dir in TMA's  My Docs folder
        public static string kTMA_Lib { get { return "TMA_Lib"; } } // under TMA_Docs
        public static string kTMA_Demo { get { return "TMA_Demo"; } } // under TMA_Docs

        /// <summary>
        /// Gives the per-user documents folder: kTMA_MyDocs_Path combined with the current login
        /// name. The PDF, screenshot and demo folders below are subfolders of it.
        /// </summary>
        public static string kTMA_MyDocs_Path_User
        {
            get
            {
                return System.IO.Path.Combine( kTMA_MyDocs_Path, MyCntx.Current_Login.UserName );
            }
        }
        public static string kTMA_MyDocs_Path__PDFs
        {
            get
            {
                return System.IO.Path.Combine( kTMA_MyDocs_Path_User, "PDFs" );
            }
        }
        public static string kTMA_MyDocs_Path__Pngs
        {
            get
            {
                return System.IO.Path.Combine( kTMA_MyDocs_Path_User, "ScreenShots" );
            }
        }

        public static string kTMA_MyDocs_Path__TMA_Demo
        {
            get
            {
                return System.IO.Path.Combine( kTMA_MyDocs_Path_User, kTMA_Demo );
            }
        }
        /// <summary>
        /// Gives ".txt" only when APP.isCrm. Every other build gets an empty extension, so demo
        /// names such as kDemoFile_0 become "Algebra.tma.txt" under isCrm and "Algebra.tma"
        /// otherwise.
        /// </summary>
        public static string kExtension
        {
            get
            {
                return APP.isCrm ? ".txt" : (APP.isDrd ? "" : "");
            }
        }
        public static string kPre
        {
            get
            {
                return APP.isDrd ? "" : "";
            }
        }
        public static string kDemoFile_0 { get { return kPre + "Algebra.tma" + kExtension; } }
        public static string kDemoFile_1 { get { return kPre + "Algebra2.tma" + kExtension; } }
        public static string kDemoFile_2 { get { return kPre + "Pythagorean.tma" + kExtension; } }
        public static string kDemoFile_3 { get { return kPre + "Conversion.tma" + kExtension; } }
        public static string kDemoFile_4 { get { return kPre + "Chemistry.tma" + kExtension; } }
        public static string kDemoFile_5 { get { return kPre + "Calculus.tma" + kExtension; } }
        public static string kDemoFile_6 { get { return kPre + "Physics.tma" + kExtension; } }

        /// <summary>
        /// Each kDemoFile_xml_N returns the CloudML content constant that goes with the file name
        /// in kDemoFile_N of the same index.
        /// </summary>
        public static string kDemoFile_xml_0 { get { return CloudML.kAlgebra; } }
        public static string kDemoFile_xml_1 { get { return CloudML.kAlgebra2; } }
        public static string kDemoFile_xml_2 { get { return CloudML.kPythagorean; } }
        public static string kDemoFile_xml_3 { get { return CloudML.kConversion; } }
        public static string kDemoFile_xml_4 { get { return CloudML.kChemistry; } }
        public static string kDemoFile_xml_5 { get { return CloudML.kCalculus; } }
        public static string kDemoFile_xml_6 { get { return CloudML.kPhysics; } }

        //
        // You select files and directories for your eqE documents
        // from the file picker and where you save files.  
        // On the iPad the local directory is "On My iPad - CalriZa" . . . . .
        // This is the rrelative path to get to MyDocs
        //
        public static string kTMA_OnMy_Device
        {
            get
            {
                // On Drd the relative location is the Download folder followed by the documents
                // folder name, joined with SysConst's separator. Other builds return a device
                // label chosen by APP.isPhone.
                if (APP.isDrd) {
                    return "Download" + SysConst.kSeparatorStr + TMA_MyDocs_DirName;
                }
                return APP.isPhone ? "On My iPhone" : "On My iPad";
            }
        }
        public static string kTMA_MyDocs_Path
        {
            get
            {
                string ret = "";

                // Path.Combine: under Mono the Personal folder is the home folder itself, with no
                // "Documents" segment, so kTMA_MyDocs_base has no trailing separator there.
                ret = System.IO.Path.Combine( kTMA_MyDocs_base, TMA_MyDocs_DirName );
                return ret;
            }
        }
        public static string kTMA_MyDocs_base
        {
            get
            {
                string ret = System.Environment.GetFolderPath( System.Environment.SpecialFolder.Personal );
                ret = ret.Replace( $"{SysConst.kSeparatorStr}Documents", $"{SysConst.kSeparatorStr}" );
                ret = ret.Replace( $"{SysConst.kSeparatorStr}OneDrive", "" );
                return ret;
            }
        }


        /// <summary>
        /// Names longer than 12 characters keep their first 5 characters plus "...". For example,
        /// "MyLongFolderName" (16 chars) becomes "MyLon...", while a 12-character name is returned
        /// unchanged. Null or invalid names are returned as given.
        /// </summary>
        public static string ShortenDirNameForDisplay( string dir_name )
        {
            string ret = dir_name;
            if (APP.isValid( dir_name ) &&
                (dir_name.Length > 12)) {
                ret = dir_name.Remove( 5 );
                ret += "...";
            }
            return ret;
        } // ShortenDirNameForDisplay


        /// <summary>
        /// Builds a display path from "...", the shortened parent folder name and the file name.
        /// For example, ".../work/Documents/report.tma" gives fn "report.tma" and a_dir "Documents"
        /// (9 chars, not shortened). The parts are joined with the system separator, giving
        /// "...\Documents\report.tma" on Windows. Null input returns null.
        /// </summary>
        public static string getLast_2_PartsOfPath( string path_name )
        {
            string a_dir = "";
            string fn = "";
            if (path_name == null) return null;

            fn = getFileNamePartOfPath( path_name );
            path_name = getPathPartOfFullPathName( path_name );

            a_dir = ShortenDirNameForDisplay( getFileNamePartOfPath( path_name ) );
            path_name = getPathPartOfFullPathName( path_name );
            string[] s = new string[] { "...", a_dir, fn };
            return System.IO.Path.Combine( s );
        } // getLast_2_PartsOfPath
        /// <summary>
        /// Same steps as getLast_2_PartsOfPath, stepping up one more folder, so the grandparent and
        /// parent names, each shortened to at most 8 characters, come before the file name.
        /// </summary>
        public static string getLast_3_PartsOfPath( string path_name )
        {
            string a_dir = "";
            string b_dir = "";
            string fn = "";
            if (path_name == null) return null;

            fn = getFileNamePartOfPath( path_name );
            path_name = getPathPartOfFullPathName( path_name );

            b_dir = ShortenDirNameForDisplay( getFileNamePartOfPath( path_name ) );
            path_name = getPathPartOfFullPathName( path_name );

            a_dir = ShortenDirNameForDisplay( getFileNamePartOfPath( path_name ) );
            path_name = getPathPartOfFullPathName( path_name );
            string[] s = new string[] { "...", a_dir, b_dir, fn };
            return System.IO.Path.Combine( s );
        } // getLast_3_PartsOfPath

        public static string getFileNamePartOfPath( string path_name )
        {
            return System.IO.Path.GetFileName( path_name );
        }

        /// <summary>
        /// Cuts at the last SysConst separator or system separator, whichever comes later. For
        /// example, "C:\x\y.tma" gives "C:\x". A string with no separator is returned whole, and an
        /// invalid string gives "".
        /// </summary>
        public static string getPathPartOfFullPathName( string path_name )
        {
            string ret = path_name;
            if (!APP.isValid( ret )) {
                return "";
            }

            // A path built by Path.Combine has the system's separator instead.
            int ndx = path_name.LastIndexOfAny( new[] { SysConst.kSeparator, System.IO.Path.DirectorySeparatorChar } );
            if (ndx >= 0) {
                ret = path_name.Remove( ndx );
            }
            return ret;
        }

        /// <summary>
        /// Removes every occurrence of the base string, not only a leading one. Null input gives
        /// null through the ?. operator.
        /// </summary>
        public static string kTMA_MyDocs_remove_Base( string path_name )
        {
            string ret;
            string b = kTMA_MyDocs_base;
            ret = path_name?.Replace( b, "" );
            return ret;
        }
        /// <summary>
        /// Replaces the literal segment shown with "Downloads" in the Personal folder path. A
        /// Personal path without that exact backslash segment comes back unchanged.
        /// </summary>
        public static string getDownloadsDir
        {
            get
            {
                string ret = System.Environment.GetFolderPath( System.Environment.SpecialFolder.Personal );
                ret = ret.Replace( @"OneDrive\Documents", @"Downloads" );
                return ret;
            }
        }
        public static string kTMA_DebugTrace_Dir_Path
        {
            get
            {
                return System.Environment.GetFolderPath( System.Environment.SpecialFolder.CommonDocuments );
            }
        }
        public static string kTMA_CloudFiles_Dir_Path
        {
            get
            {
                return System.IO.Path.Combine( System.Environment.GetFolderPath( System.Environment.SpecialFolder.ApplicationData ), TMA_DirName );
            }
        }

        public static string kTMA_CloudFiles_ScreenShot_Path
        {
            get
            {
                return System.IO.Path.Combine( kTMA_CloudFiles_Dir_Path, "ScreenShot" );
            }
        }
        /// <summary>
        /// A sibling of kTMA_CloudFiles_Dir_Path whose folder name has "1" appended.
        /// </summary>
        public static string kTMA_Dir_Path1
        {
            get
            {
                return System.IO.Path.Combine( System.Environment.GetFolderPath( System.Environment.SpecialFolder.ApplicationData ), TMA_DirName + "1" );
            }
        }
        public static string kTempPath
        {
            get
            {
                return System.IO.Path.Combine( kTMA_CloudFiles_Dir_Path, "temp.bmp" );
            }
        }
        /// <summary>
        /// Shifts each UTF-16 code unit by shiftOrUnshift modulo 65536. Adding 65536 before the
        /// modulo keeps negative shifts positive: 'A' (65) with -3 gives (65-3+65536)%65536 = 62. A
        /// later call with +3 restores 65. The shift must be nonzero and strictly between -65536
        /// and 65536, and null input throws ArgumentException.
        /// </summary>
        public static string CaesarCipher( string inputString, int shiftOrUnshift )
        {
            DoAssert( true, "invalid integers" );
            if (null == inputString) {
                throw new System.ArgumentException( "Must not be null.", "inputString" );
            }

            if (0 == shiftOrUnshift) {
                throw new System.ArgumentException( "Must not be zero.", "shiftOrUnshift" );
            }

            if ((shiftOrUnshift <= -256 * 256) || (256 * 256 <= shiftOrUnshift)) {
                throw new System.ArgumentException( "Out of range.", "shiftOrUnshift" );
            }

            char[] buffer = new char[inputString.Length];

            for (int i = 0; i < inputString.Length; i++) {
                buffer[i] = System.Convert.ToChar( (System.Convert.ToInt32( inputString[i] ) + shiftOrUnshift + 256 * 256) % (256 * 256) );
            }

            return new string( buffer );
        }

        /// <summary>
        /// Returns kDirEmptyName inside the current user's app-data folder.
        /// </summary>
        private static string myFS_TMA_DirFullPath()
        {
            var ret = System.IO.Path.Combine( getAppData_UsersDir( MyCntx.Current_Login.UserName ), kDirEmptyName );
            return ret;
        }

        public static string getAppData_UsersDir()
        {
            return getAppData_UsersDir( MyCntx.Current_Login.UserName );
        }

        /// <summary>
        /// Strips the documents base from the user's documents path. What remains is
        /// TMA_MyDocs_DirName followed by the login name.
        /// </summary>
        public static string getMyDocs_topName()
        {
            string ret = kTMA_MyDocs_remove_Base( kTMA_MyDocs_Path_User );
            return ret;
        }

        public static string getAppData_UsersDir( string user )
        {
            return System.IO.Path.Combine( MyFileSystem.kTMA_CloudFiles_Dir_Path, user );
        }
        /// <summary>
        /// Gives the Versions folder inside the user's app-data folder.
        /// </summary>
        public static string getAppData_Users_Versions_Dir( string user )
        {
            return System.IO.Path.Combine( System.IO.Path.Combine( MyFileSystem.kTMA_CloudFiles_Dir_Path, user ), kVersions_dirName );
        }
        public static string kPhysRootDirName
        {
            get
            {
                return "tma_root_dir";
            }
        }
        public static string kPhysFilePrefix
        {
            get
            {
                return "tma_file___";
            }
        }
        public static string kPhysDirPrefix
        {
            get
            {
                return "tma_dir____";
            }
        }
        public static string kPhysFileVersionPrefix
        {
            get
            {
                return "tma_version____";
            }
        }

        /// <summary>
        /// A Guid's default string form is 36 characters, so this is 36. A new Guid is generated on
        /// every read.
        /// </summary>
        static int kGuidLength { get { return Guid.NewGuid().ToString().Length; } }

        private static string kEmptyContent
        {
            get
            {
                return "intentially empty content";
            }
        }

        /// <summary> Global function to create the full path filename for a file of an FileInfo  
        /// </summary>
        public static string phys_makeFileName( MyFileInfo fi )
        {
            // The checks below run in order. No valid login gives "". A MyDocs file returns its
            // own PathName unchanged. A directory with an empty parent ID is the root and maps to
            // tma_root_dir in the user's app-data folder.
            string nm = fi.FileName;
            Guid ID = fi.FileID;
            Guid p_ID = fi.parent_DirID;

            if (!APP.isValid( MyCntx.Current_Login.UserName )) {
                return "";
            }

            if (fi.isMyDocsFile) {
                return fi.PathName;
            }

            if (fi.isDirectory && (fi.parent_DirID == Guid.Empty)) {
                string ret = System.IO.Path.Combine( getAppData_UsersDir( MyCntx.Current_Login.UserName ), kPhysRootDirName );
                return ret;
            }

            // Every other entry becomes userDir + separator + prefix + FileID + "_" + FileName,
            // for example ".../tma_file___<36-char guid>_Algebra.tma". The prefix tells apart
            // directories, versions and plain files. phys_extractFileInfo parses this exact layout
            // back.
            var ret_build = new StringBuilder();
            string prefix;
            if (fi.isDirectory) {
                prefix = kPhysDirPrefix;
            }
            else if (fi.isVersion) {
                prefix = kPhysFileVersionPrefix;
            }
            else {
                prefix = kPhysFilePrefix;
            }
            ret_build.AppendFormat( "{0}{1}{2}{3}_{4}", getAppData_UsersDir( MyCntx.Current_Login.UserName ), SysConst.kSeparatorStr, prefix, fi.FileID, nm );

            return ret_build.ToString();
        } // make FileName


        public static MyFileInfo phys_extractFileInfo( string indent,
                                                        string nameOnFile,
                                                        string fileContents_xml,
                                                        out bool bad_xml )
        {
            // bad_xml starts false so that early returns for empty content report no XML problem.
            // An empty file is answered with null.
            bad_xml = false;
            MyFileInfo ret_fi = null;
            if (!APP.isValid( fileContents_xml )) {
                MyDebug.DPrint( Global.sprintf( "{0} file contents is empty, return null for MyFileInfo", indent ) );
                // it is not an error to hahve en empty file
                return ret_fi;
            }
            try {
                FS_Attribute fi_new = xCloud.decodeFileAttributes( indent, fileContents_xml, out bad_xml );
                if (fi_new == null) {
                    return null;
                }

                ret_fi = new MyFileInfo();

                // Only the four physical prefixes are accepted, and any other name yields null.
                // Directory names start from createInfoForDir so that the directory flag is set.
                // The placeholder name "new-dir" is overwritten from the attributes below.
                if (nameOnFile.StartsWith( kPhysDirPrefix ) ||
                            nameOnFile.StartsWith( kPhysRootDirName )) {
                    ret_fi = MyFileInfo.createInfoForDir( "new-dir" );
                }
                else if (nameOnFile.StartsWith( kPhysFilePrefix ) ||
                            nameOnFile.StartsWith( kPhysFileVersionPrefix )) {
                    ret_fi = new MyFileInfo();
                }
                else {
                    return null;
                }
                // The root directory name shares the directory branch and uses kPhysDirPrefix's
                // length. The root's name is not parsed below, so that length is not applied to
                // it.
                int prefix_len = 0;
                if (nameOnFile.StartsWith( kPhysDirPrefix ) ||
                                nameOnFile.StartsWith( kPhysRootDirName )) {
                    prefix_len = kPhysDirPrefix.Length;
                }
                else if (nameOnFile.StartsWith( kPhysFilePrefix )) {
                    prefix_len = kPhysFilePrefix.Length;
                }
                else if (nameOnFile.StartsWith( kPhysFileVersionPrefix )) {
                    prefix_len = kPhysFileVersionPrefix.Length;
                }
                else {
                    return null;
                }

                ret_fi.FileID = fi_new.fileID;
                ret_fi.parent_DirID = fi_new.dirID;
                ret_fi.FileType = fi_new.type;
                ret_fi.Modified = fi_new.modified;
                ret_fi.FileName = fi_new.name;
                ret_fi.isDeleted = fi_new.deleted;
                ret_fi.isCorrupted = fi_new.corrupted;
                ret_fi.isDebug = fi_new.debug;
                // Every entry read back is owned by the current login. The nickname is copied only
                // for the entry whose stored name equals the login name.
                ret_fi.Owner = MyCntx.Current_Login.UserName;
                if (fi_new.name.Equals( MyCntx.Current_Login.UserName )) {
                    ret_fi.Nickname = MyCntx.Current_Login.NickName;
                }

                // Reverses phys_makeFileName. For "tma_file___" (11 chars), the Guid is chars
                // 11..46 and the name starts at 11+36+1 = 48, after the "_". A mismatch with the
                // decoded attributes is logged and asserted but the info is still returned. A
                // malformed Guid throws and is caught below, which gives null.
                if (nameOnFile != kPhysRootDirName) {
                    string idStr = nameOnFile.Remove( 0, prefix_len );

                    idStr = idStr.Remove( kGuidLength );
                    var name_attr = nameOnFile.Remove( 0, prefix_len + kGuidLength + 1 );
                    if (ret_fi.FileName != name_attr) {
                        MyDebug.DPrint( Global.sprintf( "{0} name on file should match name in contents. {1}  vs.  {2} ", indent, ret_fi.FileName, name_attr ) );
                        DoAssert( ret_fi.FileName == name_attr, "name on file should match name in contents" );

                    }
                    Guid pID = new Guid( idStr );
                    if (ret_fi.FileID != pID) {
                        MyDebug.DPrint( Global.sprintf( "{0} ID's don't match for {1}   {2} vs. {3}", indent, ret_fi.FileName, ret_fi.FileID, pID ) );
                        DoAssert( false, "ID on file should match name in contents" );
                    }

                } // parse FileName if not root dir
            } // try
            catch (Exception ex) {
                MyDebug.DPrint( Global.sprintf( "{0} exception message: {1}", indent, ex.Message ) );
                ret_fi = null;
            } // catch
            return ret_fi;
        } // phys_extractFileInfo


        public static bool myFS_verify_GUID_OnList( string indent, Guid fileID )
        {
            return myFS_verify_GUID_OnList( indent, fileID, MyFileSystem.myRootFileInfo.getList );
        }

        /// <summary>
        /// Depth-first search of the tree for a FileID, descending into each directory's own list
        /// and indenting debug output by three spaces per level. The list is copied to an array
        /// before iterating. Guid.Empty is never searched for and returns false.
        /// </summary>
        static bool myFS_verify_GUID_OnList( string indent,
                                            Guid fileID,
                                            MyLinkedList<MyFileInfo> list )
        {
            bool ret_found = false;

            if (fileID == Guid.Empty) {
                return false;
            }

            if ((list != null && list.Count > 0)) {
                MyFileInfo[] list_array = list.ToArray();
                foreach (MyFileInfo fi in list_array) {
                    if (fileID == fi.FileID) {
                        return true;
                    }
                    MyDebug.DPrint( Global.sprintf( "{0}  {1}", indent, fi.FileName ) );
                    if (fi.isDirectory) {
                        if (myFS_verify_GUID_OnList( indent + "   ", fileID, fi.getList )) {
                            return true;
                        }
                    }

                } // foreach
            } // if
            return ret_found;
        } // myFS_verify_GUID_OnList
        public static bool myFS_verify_FI_OnList( string indent, MyFileInfo fi )
        {
            return myFS_verify_FI_OnList( indent, fi, MyFileSystem.myRootFileInfo.getList );
        }

        /// <summary>
        /// Same depth-first walk as the Guid version, but matches with MyFileInfo.Equals against
        /// the given object. Null input returns false.
        /// </summary>
        static bool myFS_verify_FI_OnList( string indent,
                                            MyFileInfo fi,
                                            MyLinkedList<MyFileInfo> list )
        {
            bool ret_found = false;

            if (fi == null) {
                return false;
            }

            if ((list != null && list.Count > 0)) {
                MyFileInfo[] list_array = list.ToArray();
                foreach (MyFileInfo fi_tmp in list_array) {
                    if (fi.Equals( fi_tmp )) {
                        return true;
                    }
                    string msg = Global.sprintf( "{0}  {1}", indent, fi_tmp.FileName );
                    MyDebug.DPrint( msg );
                    if (fi_tmp.isDirectory) {
                        if (myFS_verify_FI_OnList( indent + "   ", fi, fi_tmp.getList )) {
                            return true;
                        }
                    }

                } // foreach
            } // if
            return ret_found;
        } // myFS_verify_FI_OnList

        public static MyFileInfo getFileInfoForPath( string indent, string path )
        {
            MyFileInfo ret_fi = MyFileInfo.getFileInfoForDir( indent, path, null );
            return ret_fi;
        }

        /// <summary> Write the passed file to disk.  Does not inform SkyDrive
        /// </summary>
        public static void phys_WriteFile( string indent,
                                            MyFileInfo fi,
                                            string xml )
        {
            // The XML is wrapped together with the attributes built from fi, which is the
            // attribute block phys_extractFileInfo decodes when the file is read back.
            var attributes = new FS_Attribute( fi );
            string compressed_content = CloudML.file( xml, attributes.MakeAttrs() );

            string full_name = MyFileSystem.phys_makeFileName( fi );
            try {
                // A MyDocs directory becomes a real folder at its own path, and no content is
                // written for it. Every other entry is written as a compressed file, and a false
                // result from that write is turned into an IOException.
                if (fi.isDirectory && fi.isMyDocsFile) {
                    System.IO.Directory.CreateDirectory( full_name );
                }
                else {
                    if (!xCloud.writeCompressedFile( indent, full_name, compressed_content, fi, false ))
                        throw new System.IO.IOException( full_name );
                }
            }
            catch (Exception ex) {
                MyDebug.DPrint( Global.sprintf( "{0}write failed: {1} ", indent, ex.Message ) );
                MyDebug.DPrint( Global.sprintf( "{0}write failed: {1} ", indent, ex.StackTrace ), MyDebug.kNoTrim );
                throw;
            }
        } // phys_WriteFile

        /// <summary> See comment for os_fileSystem.file_exists()
        /// </summary>
        ///
        public static bool MyFileExists( string indent, string full_path )
        {
            // Paths that contain the picker's virtual path are reported as existing without any
            // disk check.
            if (full_path.Contains( MyFilePicker.kAndroidVirtualPath )) { // it is not a 'path' form OS Xamarin API - I'm not sure we even checked the file exists?
                return true;
            }

            // Removes a leading "/content:" so that the remainder can be listed as an ordinary
            // directory path.
            if (full_path.StartsWith( "/content:" )) { // android 11 adds this
                full_path = full_path.Replace( "/content:", "" );
            }

            // Lists the parent folder. A missing folder makes Directory.GetFiles throw, and that
            // exception reaches the caller. The first check needs the listed full path to match
            // the given string exactly.
            string[] fileList = System.IO.Directory.GetFiles( getPathPartOfFullPathName( full_path ) );
            if (fileList.Contains( full_path )) { // we see the exact filename given us i listing
                return true;
            }

            // Falls back to comparing file names only, treating ".tma.txt" as ".tma". For example,
            // "Algebra.tma.txt" on disk matches a request for "Algebra.tma".
            foreach (string fn in fileList) {
                string tmp1 = getFileNamePartOfPath( full_path );
                string tmp2 = getFileNamePartOfPath( fn );
                if (tmp1.Replace( ".tma.txt", ".tma" ) == tmp2.Replace( ".tma.txt", ".tma" )) {
                    return true;
                    // software bug - android adds '.txt' to name from swift on icloud app
                }
            }

            MyDebug.DPrint_Output( Global.sprintf( "{0} Does not exist: ", indent ) );
            return false;
        } // file_exists

        /// <summary> Remove the passed file from disk.  Does not inform iCloud, 
        /// use xCloud for interface to cloud
        /// </summary>
        public static void phys_DeleteFile( string indent,
                                             MyFileInfo fi,
                                             bool mark_del_only = false )
        {
            var attributes = new FS_Attribute( fi );

            // The physical name is built the same way as for writing, so the same entry maps to
            // the same file.
            string full_name = phys_makeFileName( fi );
            for (int i = 0; i < 20; i++) {
                MyDebug.DPrint( Global.sprintf( "{0}Delete: {1}", indent, full_name ) );
            }
            // With mark_del_only set, nothing is removed from disk and only the log lines are
            // produced.
            if (!mark_del_only) {
                xCloud.deleteCompressedFile( indent, full_name );
            }
        } // phys_deleteFile

        //
        // Events
        //
        /// <summary> Given a list of filenames that may or may not be correct,
        /// startup configures the Picker Object to look in the right place and open those files.
        /// we found that shortly after startup, we could count on the iCloud API, but not before.
        /// This is why all the complication, caching and checking is done.
        /// Sequence: picker won't process until all is True . .. . . 
        /// * we are connected to the icloud, along with saved context  before ready to startup events
        /// * the file list is valid and there are some files to process
        /// * the Context has been loaded  <- sets Xamarin settings and recent files list
        /// * we are connected to iCloud API
        /// * have verified the existence of the matching files on either Xamarin or iCloud directories
        /// </summary>
        /// <param name="indent">debug print offset</param>
        /// <param name="fileList">list of files to open on startup</param>

        public static void myFS_DoFileDrop( string indent, MyArrayList<string> fileList )
        {
            // When not connected, the list is handed to the sign-in form as a pending open and
            // nothing else is done here.
            if (!APP.isConnected()) {
                MyForms.Form_Signin.setPendingOpen( indent, fileList );
                return;
            }

            if (APP.isValid( fileList, 1 )) {
                // Without a top documents directory the file names cannot be resolved, so sign-in
                // is started instead.
                if (MyForms.Form_Picker.top_MyDocs_Directory == null) {
                    APP.m_Signin( null );
                    return;
                }

                int i = 0;
                foreach (string fn in fileList) {
                    MyDebug.DPrint( Global.sprintf( "{0} fileList[{1}]: {2}", indent, i, fn ) );
                    i++;
                }
                // The top directory is set from the first file's folder only. The files after it
                // are then looked up by name in that same directory.
                var a_dir = getPathPartOfFullPathName( fileList.First() );
                if (!APP.isValid( a_dir )) {
                    APP.SendMsgBox_OK( indent, "Invalid directory path." );
                    return;
                }
                MyFilePicker.getMyPicker().setup__top_MyDocs_Directory( indent, a_dir );


                // we have list of path to files in the fileList variable
                // we could be starting up and drag some files to dockLand launch on Mac.
                // since all this stuff has to start before some fenvaTra things are resolved, 
                // we are caching them and will do deferred opens

                var fileIDs = new MyArrayList<MyFileInfo>();
                // Every file must exist and be found on the top directory before anything is
                // queued. One failure shows a message and drops the whole list, which is why
                // opening happens in a second loop.
                foreach (string ff in fileList) {
                    if (!MyFileExists( indent, ff )) {

                        APP.SendMsgBox_OK( indent, "File not found.", "This is a Software bug", "please send a bug report." );
                        return;
                    }
                    if (MyForms.Form_Picker.top_MyDocs_Directory.isOnList( indent, getFileNamePartOfPath( ff ), out MyFileInfo fi )) {
                        fileIDs.Add( fi );
                    }
                    else {
                        APP.SendMsgBox_OK( indent, "File not found on top directory.", "This is a Software bug", "please send a bug report." );
                        return;
                    }
                } // foreach fileName find ID...
                if (fileIDs.Count > 0) {
                    // Each found file is queued as an open-file to-do, so the opens run later, in
                    // list order.
                    foreach (MyFileInfo fi in fileIDs) {
                        APP.addMyToDo( indent, APP.eToDo.eFS_OpenThisFile, null, fi );
                    }
                }
            }
        } // onFileDrop

        /// <summary> Creates the directory in the cloud and as a local file,
        /// and adds it to the base directory's list.
        /// </summary>
        /// <returns>the new directory, or null</returns>
        public static MyFileInfo myFS_DoCreate_Dir( string indent, MyFileInfo base_dir_fi, string dir_name, DateTime create_time, out MyForms.MyErrorMsgs err_msg,
                                                                            bool initial_fs_stuff = false )
        {
            MyDebug.DPrint_whereFrom( Global.sprintf( "{0} dir_name: '{1}'   initial_FS: {2}", indent, dir_name, initial_fs_stuff ) );
            var fakeList = MyFileSystem.GetLocalDirLists( indent, false );

            MyFileInfo new_fi = null;
            err_msg = null;

            // A null base directory returns null with err_msg still null. A duplicate name sets
            // err_msg and returns null, because new_fi has not been created yet.
            if (base_dir_fi == null) {
                MyDebug.DPrint( Global.sprintf( "{0} base dir is null", indent ) );
                return null;
            }

            if (myFS_DirExists( indent, dir_name, base_dir_fi.getList ) != null) {
                err_msg = new MyForms.MyErrorMsgs( "Folder already exists", kTMA_MyDocs_remove_Base( dir_name ), "", "" );
                return new_fi;
            }

            // The new directory takes owner, owner ID and group from the base directory and gets a
            // fresh Guid. It is added to the base list before the cloud call, so the entry stays
            // in the list even if that call fails.
            string user = base_dir_fi.Owner;
            new_fi = MyFileInfo.createInfoForDir( user, base_dir_fi.Owner_id, base_dir_fi.myGroup, Guid.NewGuid(), dir_name, base_dir_fi, eFileLoc.local, false );
            new_fi.Modified = create_time;

            base_dir_fi.AddSortByString( indent, new_fi );  // sort list so that new file shows at end

            bool ret_ic = xCloud.CreateCloudFileOrDir( indent, new_fi, out err_msg );
            if (!ret_ic) {
                // if it started with local, didn't push to cloud the newly created dir can't be removed.
                return null;
            }

            // The local copy is written with empty content only after the cloud creation
            // succeeded.
            PutLocalFile( indent, new_fi, "", default );

            return new_fi;
        } // myFS_DoCreate_Dir


        public static MyFileInfo myFS_DoCreate_File( string indent,
                                                    MyFileInfo fi,
                                                    DateTime create_time,
                                                    string contents )
        {
            // The entry must already have a valid PathName, otherwise null is returned and nothing
            // is written. On success EditedBy is set to the current login before the content is
            // written, and the same object is returned.
            string file_name = fi.PathName;
            if (!APP.isValid( file_name )) {
                return null;
            }
            MyDebug.DPrint( Global.sprintf( "{0} path-filename {1} ", indent, file_name ) );

            fi.EditedBy = MyCntx.Current_Login.UserName;
            PutLocalFile( indent, fi, contents, default );
            return fi;
        }

        public static MyFileInfo myFS_DoCreate_Folder_forPicker( string indent,
                                                                string full_path_dir,
                                                                DateTime create_time )
        {
            if (!APP.isValid( full_path_dir )) {
                return null;
            }

            MyDebug.DPrint( Global.sprintf( "{0} path-filename {1} ", indent, full_path_dir ) );

            // Builds a MyDocs entry from the full path and marks it as a directory before it is
            // written with empty content.
            MyFileInfo fi = MyFileInfo.make_myDocs_FileInfo( indent, null, full_path_dir, false );
            fi.isDirectory = true;
            PutLocalFile( indent, fi, "", default );

            return fi;
        } // myFS_DoCreate_Folder_forPicker
    } // MyFileSystem

}
