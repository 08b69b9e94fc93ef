/*
 * Static helpers on the partial xCloud class that exchange XML with a cloud service. Most send a
 * CloudCmd through DoCloudCmd on the user client, or on the admin client for user lookups, and
 * then take the InnerXml of the reply's root element through ML.fixXml. System files are found by
 * fetching the system file list with GetCloudSystemFileList and matching entries by exact name,
 * then reading them with GetCloudFile or writing them with PutCloudFile. The file-list fetches
 * feed MyFileInfo.ParseUserFileSys, which fills a directory entry's child list for the picker.
 * Results come back as a bool plus out values, and failures also show up as debug prints and, for
 * failed commands, a message box.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using DebugStuff;
using FenvaTra;
using static FenvaTra.MyForms;
using static DebugStuff.Global;


using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.Filters;
using static DebugStuff.Global;

namespace TMA_Cloud {
  // Public class
  public partial class xCloud  {

    /// <summary>
    /// Overwrites a named system file. It fetches the system file list, finds the entry whose
    /// FileName equals system_filename, stamps it and sends data_xml with PutCloudFile. The result
    /// is true once a non-empty list arrives, so a name that matches no entry ends the loop with
    /// nothing sent and still returns true.
    /// </summary>
    public static bool
    WriteCloudSystemFile (string indent, string system_filename, string data_xml, DateTime modified, out string err_msg) {
      // Set to true locally to turn on the trace prints in this method.
      bool dbug = false;
      err_msg = "";
      bool retVal = false;
      if (dbug) MyDebug.DPrint_whereFrom (sprintf ("{0}{1}", indent, system_filename)); // whereFrom
      // ok, this will over-write an existing file
      if (isConnected_User (null)) {
        MyLinkedList<MyFileInfo> SystemFileList = new MyLinkedList<MyFileInfo> ("");
        // A failed fetch and an empty list both take the "Write failed" branch below.
        if (GetCloudSystemFileList (indent, SystemFileList, out _) && SystemFileList.Count > 0) {
          foreach (MyFileInfo fi in SystemFileList) {
            if (dbug) MyDebug.DPrint (sprintf ("{0}fi.FileName: {1}   system_filename: {2}", indent, fi.FileName, system_filename)); // whereFrom
            // string.Equals here is ordinal and case-sensitive, so "Ctx.xml" does not match
            // "ctx.xml".
            if (fi.FileName.Equals (system_filename)) {
              // The system flag and the caller's timestamp are set on the same MyFileInfo that is
              // passed to PutCloudFile.
              fi.isSystem = true;
              fi.Modified = modified;
              if (dbug) MyDebug.DPrint (sprintf ("{0}Found CloudContext file: {1}", indent, system_filename)); // whereFrom
              if (PutCloudFile (indent, fi, data_xml, out string err_msg2)) {
                // Stops after the first successful write, so any later entries with the same name
                // are not visited.
                break;
              }
              else {
                // The upload's own error text is handed to the caller, and the method returns at
                // once.
                err_msg = err_msg2;
                return false;
              }
            }
          }
          retVal = true;
        }
        else {
          MyDebug.DPrint (sprintf ("{0}GetCloudSystemFileList count = 0: {1}", indent, system_filename));
          retVal = false;
          err_msg = "Write failed: " + system_filename;
        }
      }
      else { // not inet
        // With no user connection no request is sent at all.
        MyDebug.DPrint (sprintf ("{0}not connected: {1}", indent, system_filename)); // whereFrom
        retVal = false;
        err_msg = "Not connected";
      }
      return retVal;
    } // WriteCloudSystemFile ()


    /// <summary>
    /// Returns the contents of the named system file, or "" when there is no connection, the list
    /// is empty, no entry matches, the read fails or an exception is caught. The loop does not
    /// break, so if two entries share the name, the one read last is returned.
    /// </summary>
    public static string
    ReadCloudSystemFile (string indent, string system_filename, out DateTime modified, out string err_msg) {
      err_msg = "";
      string systemData_Read = "";
      // Starts as DateTime.MinValue and is not assigned from the file in this method.
      modified = DateTime.MinValue;
      // ok, it opens a file, else nothing.
      try {
        if (isConnected_User (null)) {
          MyLinkedList<MyFileInfo> SystemFileList = new MyLinkedList<MyFileInfo> ("");
          if (GetCloudSystemFileList (indent, SystemFileList, out _) && SystemFileList.Count > 0) {
            foreach (MyFileInfo fi in SystemFileList) {
              MyDebug.DPrint (sprintf ("{0}fi.FileName {1}   vs.   {2}  system_filename", indent, fi.FileName, system_filename)); // whereFrom
              if (fi.FileName.Equals (system_filename)) {
                MyDebug.DPrint (sprintf ("{0}Found CloudContext file: {1}", indent, system_filename)); // whereFrom
                string edX = GetCloudFile (indent, fi, out FS_Attribute attribs, out string msg);
                // A failed read returns "" even if an earlier matching entry was already read.
                if (!APP.isValid (edX)) {
                  err_msg = "GetCloudFile failed";
                  return "";
                }
                systemData_Read = edX;
              }
            }
          }
          else {
            MyDebug.DPrint (sprintf ("{0}GetCloudSystemFileList count = 0: {1}", indent, system_filename));
          }
        }
        else {
          MyDebug.DPrint (sprintf ("{0}not connected: {1}", indent, system_filename)); // whereFrom
        }
      }
      catch (Exception ex) {
        Global.DumpException_no_Assert (ex);
      }
      return systemData_Read;
    } // ReadCloudSystemFile ()


    // this one also returns the file's "content"
    public static FS_Attribute
    decodeFileAttributes (string indent, string file_xml, out string file_contents) {
      // Stays null on every early return, so null means no attributes were decoded.
      FS_Attribute myAttribs = null;
      file_contents = "";
      // Empty input returns null with file_contents left as "".
      if (!APP.isValid (file_xml)) {
        MyDebug.DPrint_eyeCatcher (sprintf ("{0} file_xml is invalid ", indent));
        return null;
      }

      // The root element of the parsed document, or null when the text does not parse.
      XmlElement xE = CloudML.Get_XmlDocElement (indent, file_xml);
      if (xE == null) {
        MyDebug.DPrint (sprintf ("{0}must have valid xml here  A          msg: '{1}'", indent, file_xml)); // whereFrom
        // Unparseable text also trips a debug assertion in this overload, unlike the overload
        // without contents.
        MyDebug.DoAssert (false, sprintf ("{0}must have valid xml here B           msg: '{1}'", indent, file_xml));
        return myAttribs;
      }
      // Only a root named exactly "file" is decoded; any other root returns null without
      // asserting.
      if (xE.LocalName != "file") {
        MyDebug.DPrint (sprintf ("{0}must have <file> element here            msg: '{1}'", indent, file_xml)); // whereFrom
        return myAttribs;
      }


      myAttribs = FS_Attribute.GetAttribs (indent, xE, null);
      file_contents = ML.fixXml (xE.InnerXml);
      return myAttribs;
    } // decodeFileAttributes ()

    // this one does not read in the file's "content"
    public static FS_Attribute decodeFileAttributes (string indent, string file_xml, out bool bad_xml) {
      bad_xml = false;
      FS_Attribute myAttribs = null;
      if (!APP.isValid (file_xml)) {
        bad_xml = true;
        return null;
      }

      XmlElement xE = CloudML.Get_XmlDocElement (indent, file_xml);
      if (xE == null) {
        MyDebug.DPrint (sprintf ("{0} invalid xml here: '{1}'", indent, file_xml), MyDebug.kNoTrim); // whereFrom
        bad_xml = true;
        return null;
      }
      if (xE.LocalName != "file") {
        MyDebug.DPrint (sprintf ("{0}must have <file> element here            msg: '{1}'", indent, file_xml)); // whereFrom
        // bad_xml stays false on this path even though nothing was decoded.
        return myAttribs;
      }


      myAttribs = FS_Attribute.GetAttribs (indent, xE, null);
      return myAttribs;
    } // decodeFileAttributes ()

    /// <summary>
    /// Sends an equation wrapped in a cdata element to the cloud and collects the solution strings
    /// from a &lt;list&gt; element that must be the reply root's first child.
    /// connect_attempt_failed is true only when there is no user connection; a failed command still
    /// leaves it false.
    /// </summary>
    public static bool
    Get_EqSolution (string indent, string equation // <cdata> tags
                          , out MyLinkedList<string> sols, out string err_msg, out bool connect_attempt_failed) {
      sols = null; err_msg = "";
      bool retVal = false;
      if (APP.Modes.Connected_User) { 
        connect_attempt_failed = false;
        CloudCmd cld = new CloudCmd (eCloudCmd.Get_EqSolution, "Get_EqSolution");
        // The equation is wrapped in a cdata element before it is sent.
        cld.content_xml = CloudML.cdata (equation);
        CmdReply rply = new CmdReply (false, "");
        MyClient my_client = xCloud.myClient_User;
        rply = DoCloudCmd (indent, my_client, cld, 3); // ability to retrieve cloud files does not rely on being logged in
        if (rply.reply && APP.isValid (rply.msg)) { // not parsing a user file sys here
          XmlElement xE = CloudML.Get_XmlDocElement (indent, rply.msg);
          MyDebug.DPrint (sprintf ("{0} xE.LocalName {1}", indent, xE.LocalName));
          // Only a <list> in the first child position counts; a reply with another first child
          // returns false with sols left null.
          if ((xE.FirstChild != null) && (xE.FirstChild.LocalName == "list")) {
            MyLinkedList<string> sols0 = CloudML.ParseListOfStrings (indent, xE.FirstChild.OuterXml);
            // An empty or invalid parsed list still returns true, with sols left null.
            if (APP.isValid (sols0)) {
              sols = new MyLinkedList<string>("");
              foreach (string sol in sols0) {
                // Each parsed solution has its outer cdata element stripped before it is added to
                // the list.
                string fixed_sol = CloudML.StripElementOuter (indent, sol, "cdata"); // keep this one in the parsed solution list

                sols.Add (fixed_sol);
                MyDebug.DPrint_Output (sprintf ("{0} sol_fixed: {1}", indent, fixed_sol));
              }
            }
            retVal = true;
          }
        }
        else {
          // Shown for a failed command or an empty reply.
          APP.SendMsgBox_OK (indent, "Http cmd Failed", MyFormType.myDoNothing_OK);
        }
      }
      else {
        MyDebug.DPrint (sprintf ("{0}Not connected", indent)); // whereFrom
        connect_attempt_failed = true;
      }
      return retVal;
    }

    /// <summary>
    /// Shortcut for the caller's own file list: no user name and no group.
    /// </summary>
    public static bool
    GetCloud_FileList_xml (string indent, out string xmlFS, out bool cloud_only, out string err_msg) {
       return GetCloud_FileList_xml(indent, "", null, out xmlFS, out cloud_only, out err_msg);
    }
   
    /// <summary>
    /// Fetches a file-system listing as XML. A group sets the command's group name and id, and for
    /// a group owned by someone other than the current login, the owner's name goes into
    /// content_xml; any group makes cloud_only true. A user name is also sent as content_xml,
    /// replacing a group owner's name if both are given, and the kTMA_Name user also sets the group
    /// field to that name.
    /// </summary>
    public static bool
    GetCloud_FileList_xml (string indent, string user_name, CloudML.MyGroup group, out string xmlFS, out bool cloud_only, out string err_msg) {
      err_msg = "";
      bool retVal = false;
      xmlFS = "";
      cloud_only = false;
      if (APP.Modes.Connected_User) { // ability to retrieve cloud files does not rely on being logged in
        CloudCmd cld = new CloudCmd (eCloudCmd.FileList, "GetCloud_FileList_xml");
        if (group != null) { 
          cld.group = group.dirName;
          cld.group_id = group.id;
          if (!group.owner.Equals (MyCntx.Current_Login.UserName)) {
            cld.content_xml = CloudML.name (group.owner);
          }
          cloud_only = true;
        }

        if (APP.isValid (user_name)) {
          // Debug check only; in a release run the user name simply overwrites the owner name
          // written just above.
          MyDebug.DoAssert (!APP.isValid (cld.content_xml), "can't have both user and a group set (for now: fixme)");
          cld.content_xml = CloudML.name (user_name);
          if (user_name.Equals (kTMA_Name)) {
            cld.group = kTMA_Name;
          }
        }
        long clk = APP.getFreeRunClkCurrent ();
        CmdReply rply = DoCloudCmd (indent, myClient_User, cld, 3); 
        if (rply.reply && APP.isValid (rply.msg)) {
          // The reply must begin with "<cloud " including the space, so a bare "<cloud>" root
          // takes the "Not a cloud cmd" branch and returns false without a message box.
          if (rply.msg.StartsWith ("<cloud ")) {
            XmlElement xE = CloudML.Get_XmlDocElement (indent, rply.msg);
            if (xE.LocalName == "cloud") {
              xmlFS = ML.fixXml (xE.InnerXml);
            }
            retVal = true;
          }
          else {
            MyDebug.DPrint (sprintf ("{0}Not a cloud cmd, got: {1}", indent, rply.msg), MyDebug.kNoTrim); // r not a "cloud cmd"
          }
          ;
        }
        else {
          APP.SendMsgBox_OK (indent, "Http cmd Failed", MyFormType.myDoNothing_OK);
        }
      }
      else {
        MyDebug.DPrint (sprintf ("{0}Not connected", indent)); // whereFrom
      }
      return retVal;
    } // GetCloud_FileList_xml ()

    /// <summary>
    /// Fetches the deleted-files listing. A reply that does not contain the
    /// FS_Attribute.str_modified text returns false silently, with no message box.
    /// </summary>
    public static bool
    Get_FileListDeleted_xml (string indent, out string xmlFS, out string err_msg) {
      err_msg = "";
      bool retVal = false;
      xmlFS = "";
      if (APP.Modes.Connected_User) { // ability to retrieve cloud files does not rely on being logged in
        CloudCmd cld = new CloudCmd (eCloudCmd.FileListDeleted, "Get_FileListDeleted_xml");
        long clk = APP.getFreeRunClkCurrent ();
        CmdReply rply = DoCloudCmd (indent, myClient_User, cld, 3); // ability to retrieve cloud files does not rely on being logged in
        if (rply.reply && APP.isValid (rply.msg)) {
          if (rply.msg.Contains (FS_Attribute.str_modified)) {
            XmlElement xE = CloudML.Get_XmlDocElement (indent, rply.msg);
            if (xE.LocalName == "cloud") {
              xmlFS = ML.fixXml (xE.InnerXml);
            }
            retVal = true;
          }
          ;
        }
        else {
          APP.SendMsgBox_OK (indent, "Http cmd Failed", MyFormType.myDoNothing_OK);
        }
      }
      else {
        MyDebug.DPrint (sprintf ("{0}Not connected", indent)); // whereFrom
      }
      return retVal;
    } // Get_FileListDeleted_xml ()

    /// <summary>
    /// Fetches the recycled-files listing; unlike the deleted and shared listings, any non-empty
    /// reply counts as success, and xmlFS is filled only when the root is &lt;cloud&gt;.
    /// </summary>
    public static bool
    Get_FileListRecycled_xml (string indent, out string xmlFS, out string err_msg) {
      err_msg = "";
      bool retVal = false;
      xmlFS = "";
      if (APP.Modes.Connected_User) { // ability to retrieve cloud files does not rely on being logged in
        CloudCmd cld = new CloudCmd (eCloudCmd.FileListRecycled, "Get_FileListRecycled_xml");
        long clk = APP.getFreeRunClkCurrent ();
        CmdReply rply = DoCloudCmd (indent, myClient_User, cld, 3); // ability to retrieve cloud files does not rely on being logged in
        if (rply.reply && APP.isValid (rply.msg)) {
          XmlElement xE = CloudML.Get_XmlDocElement (indent, rply.msg);
          if (xE.LocalName == "cloud") {
            xmlFS = ML.fixXml (xE.InnerXml);
          }
          retVal = true;
        }
        else {
          APP.SendMsgBox_OK (indent, "Http cmd Failed", MyFormType.myDoNothing_OK);
        }
      }
      else {
        MyDebug.DPrint (sprintf ("{0}Not connected", indent)); // whereFrom
      }
      return retVal;
    } // Get_FileListRecycled_xml ()

    /// <summary>
    /// Fetches the shared-files listing. Here the str_modified check only decides whether xmlFS is
    /// filled, and any non-empty reply returns true, so success can come with an empty xmlFS.
    /// </summary>
    public static bool
    GetShareFileList_xml (string indent, out string xmlFS, out string err_msg) {
      err_msg = "";
      bool retVal = false;
      xmlFS = "";
      if (APP.Modes.Connected_User) { // ability to retrieve cloud files does not rely on being logged in
        CloudCmd cld = new CloudCmd (eCloudCmd.ShareFileList, "GetShareFileList_xml");
        long clk = APP.getFreeRunClkCurrent ();
        CmdReply rply = DoCloudCmd (indent, myClient_User, cld, 3); // ability to retrieve cloud files does not rely on being logged in
        if (rply.reply && APP.isValid (rply.msg)) {
          if (rply.msg.Contains (FS_Attribute.str_modified)) {
            XmlElement xE = CloudML.Get_XmlDocElement (indent, rply.msg);
            if (xE.LocalName == "cloud") {
              xmlFS = ML.fixXml (xE.InnerXml);
            }
          }
          retVal = true;
        }
        else {
          APP.SendMsgBox_OK (indent, "Http cmd Failed", MyFormType.myDoNothing_OK);
        }
      }
      else {
        MyDebug.DPrint (sprintf ("{0}Not connected", indent)); // whereFrom
      }
      return retVal;
    } // GetShareFileList_xml ()



    /// <summary>
    /// Loads a group's files into dir's child list as cloud_only entries, with keep_recentAccessed
    /// passed as true. group must not be null because it is printed before anything else.
    /// </summary>
    public static bool
    Get_GroupsImOn_files (string indent, MyFileInfo dir, CloudML.MyGroup group, MyFilePicker.eSortOrder topLevelNum) {
      bool retVal = false;
      MyDebug.DPrint (sprintf ("{0}group: '{1}'", indent, group.ToString ()));
      if (GetCloud_FileList_xml (indent, "", group, out string xmlFS, out bool cloud_only, out string msg)) { // get all the user's groups
        bool keep_recentAccessed = true;
        MyFileInfo.ParseUserFileSys (indent + "cld_only: ", eFileLoc.cloud_only, xmlFS, dir, group, keep_recentAccessed, topLevelNum);
        MyFileSystem.DumpNestedFileList (indent + "cld_only: ", dir.getList);
        retVal = true;
      }
      return retVal;
    } // Get_GroupsImOn_files ()

    public static bool
    Get_TMA_Lib_files (string indent, MyFileInfo dir, MyFilePicker.eSortOrder topLevelNum) {
      bool retVal = false;

      MyDebug.DPrint (sprintf ("{0}here: ", indent));
      return retVal;
    } // Get_TMA_Lib_files ()

    /// <summary>
    /// Same fetch as Get_GroupsImOn_files, but the entries are parsed as cloud_my and
    /// keep_recentAccessed is passed as false.
    /// </summary>
    public static bool
    GetGroupFilesList (string indent, MyFileInfo dir, CloudML.MyGroup group, MyFilePicker.eSortOrder topLevelNum) {
      bool retVal = false;
      MyDebug.DPrint (sprintf ("{0}group: '{1}'", indent, group.ToString ()));
      if (GetCloud_FileList_xml (indent, "", group, out string xmlFS, out bool cloud_only, out string msg)) {
        MyFileInfo.ParseUserFileSys (indent + "cld_my: ", eFileLoc.cloud_my, xmlFS, dir, group, false, topLevelNum);
        MyFileSystem.DumpNestedFileList (indent + "cld_my: ", dir.getList);
        retVal = true;
      }
      return retVal;
    } // GetGroupFilesList ()




    /// <summary>
    /// Rebuilds dir's children from the shared-files listing, parsing them with no group as
    /// cloud_my entries.
    /// </summary>
    public static bool
    GetShareFilesList (string indent, MyFileInfo dir, MyFilePicker.eSortOrder topLevelNum) {
      bool retVal = false;
      MyDebug.DPrint (sprintf ("{0}", indent));
      // The list is cleared before the fetch, so a failed fetch leaves dir empty rather than
      // stale.
      dir.getList.Clear (indent);
      if (GetShareFileList_xml (indent, out string xmlFS, out string msg)) {
        MyFileInfo.ParseUserFileSys (indent + "share: ", eFileLoc.cloud_my, xmlFS, dir, null, false, topLevelNum);
        // Shared entries are then stripped of their my-docs flag at every depth.
        turnOff_tempFile_recur (indent, dir.getList);
        MyFileSystem.DumpNestedFileList (indent + "share: ", dir.getList);
        retVal = true;
      }
      else {
        MyDebug.DPrint (sprintf ("{0} returns false with xmlFS: '{1}'", indent, xmlFS));
      }
      return retVal;
    } // GetShareFilesList ()

    /// <summary>
    /// Walks the tree depth-first and clears the my-docs flag on each entry before descending into
    /// its children. A null list is a no-op, and each level adds four spaces to the trace indent,
    /// so a grandchild prints with eight extra spaces.
    /// </summary>
    public static void
    turnOff_tempFile_recur (string indent, MyLinkedList<MyFileInfo> files) {
      if (files != null) {
        for (int idx = 0; idx < files.Count; idx++) {
          MyFileInfo trueMyDocFile = files.AtIndex (idx);

          trueMyDocFile.clr_isMyDocsFile ();

          MyDebug.DPrint (sprintf (indent + trueMyDocFile.ToString_noFileName ()));
          turnOff_tempFile_recur (indent + "    ", trueMyDocFile.getList);
        }
      }
    }

    /// <summary>
    /// Fills file_list with the system files reported by the cloud. No connection check is made
    /// here; both system file callers check isConnected_User first.
    /// </summary>
    public static bool
    GetCloudSystemFileList (string indent, MyLinkedList<MyFileInfo> file_list, out string err_msg) {
      bool dbug = false;
      bool retVal = false;
      err_msg = "";
      if (dbug) MyDebug.DPrint (sprintf ("{0}", indent));
      CloudCmd cld = new CloudCmd (eCloudCmd.SystemFileList, "GetCloudSystemFileList");
      long clk = APP.getFreeRunClkCurrent ();
      CmdReply rply = DoCloudCmd (indent, myClient_User, cld, 3); // ability to retrieve cloud files does not rely on being logged in
      if (rply.reply && APP.isValid (rply.msg)) {
        XmlElement xE = CloudML.Get_XmlDocElement (indent, rply.msg);
        // A root with no children means there are no system files; this returns false without a
        // message box, and both callers then treat it as an empty list.
        if ((xE == null) || !xE.HasChildNodes) {
          MyDebug.DPrint (sprintf ("{0}must have one child here            msg: '{1}'", indent, rply.msg)); // whereFrom
          // no report read if there are no files of this type
        }
        else {
          string reply_msg = ML.fixXml (xE.InnerXml);  // ie: <file>'s and their child attributes
          if (dbug) MyDebug.DPrint (sprintf ("{0} {1} msg:   '{2}'", indent, MyClk.SinceLast (ref clk), reply_msg)); // whereFrom

          // file_list must be non-null because ParseSystemFiles puts the parsed entries into it.
          DebugStuff.MyDebug.DoAssert (file_list != null, "must have a FileStuff list: AAAA");
          MyFileInfo.ParseSystemFiles (indent, reply_msg, file_list);
          retVal = true;
        }
      }
      else {
        // Only a failed command or an empty reply shows this box.
        APP.SendMsgBox_OK (indent, "Http System", "cmd Failed", MyFormType.myDoNothing_OK);
      }
      return retVal;
    } // GetCloudSystemFileList ()

    /// <summary>
    /// Asks the cloud about a user on a short-lived admin connection: it connects, runs GetUserInfo
    /// on the admin client, then disconnects. It returns true only if user info came back, shows a
    /// message box when the connection cannot be made, and clears the selected button either way.
    /// </summary>
    public static bool
    DoesUserExist (string indent, string user) {
      bool retVal = false;
      if (forceConnection_Admin (indent, null)) {
        if (GetUserInfo (indent, out _, out _, user, xCloud.myClient_Admin)) {
          retVal = true;
        }
        DiscFromCloud_Admin (indent);
      }
      else {
        MyForms.OpenMsgBox_OKBut (indent, new string[] { "Cloud unreachable:  ", "'" + user + "'" }, MyForms.getTopInstance (""));
      }
      APP.setSelected_Button (indent, null);
      return retVal;
    } // DoesUserExist ()

    /// <summary>
    /// Requests user info and returns the InnerXml of the reply's root. forUser is sent as the
    /// command's name only when valid, and a null client falls back to myClient_User. A reply root
    /// with no child nodes counts as failure, and err_msg is always left as "".
    /// </summary>
    public static bool
    GetUserInfo (string indent, out string info_xml, out string err_msg, string forUser = "", MyClient my_client = null) {
      err_msg = "";
      info_xml = "";
      bool retVal = false;
      MyDebug.DPrint_Output (sprintf ("{0}   eCloudCmd.GetUserInfo: {1}  '{2}'", indent, eCloudCmd.GetUserInfo.ToString (), forUser));
      CloudCmd cld = new CloudCmd (eCloudCmd.GetUserInfo, "GetUserInfo");
      if (APP.isValid (forUser)) {
        cld.name = forUser; // if teacher, fill it in
      }
      if (my_client == null) {
        my_client = myClient_User;
      }
      long clk = APP.getFreeRunClkCurrent ();
      CmdReply rply = DoCloudCmd (indent, my_client, cld, 3); // ability to retrieve cloud files does not rely on being logged in
      if (rply.reply && APP.isValid (rply.msg)) {
        XmlElement xE = CloudML.Get_XmlDocElement (indent, rply.msg);
        if ((xE == null) || !xE.HasChildNodes) {
          MyDebug.DPrint (sprintf ("{0}must have one child here            msg: '{1}'", indent, rply.msg)); // whereFrom
          retVal = false;
        }
        else {
          info_xml = ML.fixXml (xE.InnerXml);
          MyDebug.DPrint (sprintf ("{0} {1} msg:   '{2}'", indent, MyClk.SinceLast (ref clk), info_xml)); // whereFrom
          retVal = true;
        }
      }
      else {
        MyDebug.DPrint (sprintf ("{0} {1} cmd failed   '{2}'", indent, MyClk.SinceLast (ref clk), info_xml)); // whereFrom
        retVal = false;
      }
      return retVal;
    } // GetUserInfo ()

    /// <summary>
    /// Identical to GetUserInfo except that a null client falls back to myClient_Admin; the command
    /// label is the only other difference. The admin client must be connected for the request to
    /// succeed; DoesUserExist opens that connection with forceConnection_Admin and closes it
    /// afterwards.
    /// </summary>
    public static bool
    GetUserInfo_via_Admin (string indent, out string info_xml, out string err_msg, string forUser = "", MyClient my_client = null) {
      err_msg = "";
      info_xml = "";
      bool retVal = false;
      MyDebug.DPrint_Output (sprintf ("{0}   eCloudCmd.GetUserInfo: {1}  '{2}'", indent, eCloudCmd.GetUserInfo.ToString (), forUser));
      CloudCmd cld = new CloudCmd (eCloudCmd.GetUserInfo, "GetUserInfo_via_Admin");
      if (APP.isValid (forUser)) {
        cld.name = forUser; // if teacher, fill it in
      }
      if (my_client == null) {
        my_client = myClient_Admin;
      }
      long clk = APP.getFreeRunClkCurrent ();
      CmdReply rply = DoCloudCmd (indent, my_client, cld, 3); // ability to retrieve cloud files does not rely on being logged in
      if (rply.reply && APP.isValid (rply.msg)) {
        XmlElement xE = CloudML.Get_XmlDocElement (indent, rply.msg);
        if ((xE == null) || !xE.HasChildNodes) {
          MyDebug.DPrint (sprintf ("{0}must have one child here            msg: '{1}'", indent, rply.msg)); // whereFrom
          retVal = false;
        }
        else {
          info_xml = ML.fixXml (xE.InnerXml);
          MyDebug.DPrint (sprintf ("{0} {1} msg:   '{2}'", indent, MyClk.SinceLast (ref clk), info_xml)); // whereFrom
          retVal = true;
        }
      }
      else {
        MyDebug.DPrint (sprintf ("{0} {1} cmd failed   '{2}'", indent, MyClk.SinceLast (ref clk), info_xml)); // whereFrom
        retVal = false;
      }
      return retVal;
    } // GetUserInfo_via_Admin ()

  } // class
} // namespace
