/*
 * Wraps the cloud server operations for groups, files and directories. Each method builds a
 * CloudCmd of one eCloudCmd kind and fills its group fields or content_xml. The content is usually
 * a file element made from an FS_Attribute copied out of a MyFileInfo. The command goes to
 * myClient_User through DoCloudCmd, DoCloudCmd_inner or MyTcpClient.my_SendCmdGetReply, and the
 * method then reads the CmdReply's reply flag and msg text. Failures come back as out strings,
 * MyErrorMsgs wrappers or OK message boxes. Some methods chain: SetShareFile may create and upload
 * a file before sharing it, and CreateCloudFileOrDir may fall back to Undelete_Cloud.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DebugStuff;
using FenvaTra;
using static FenvaTra.MyForms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using static DebugStuff.Global;
using static FenvaTra.APP;
using static FenvaTra.MyCntx;


namespace TMA_Cloud
{
	using static CloudML;

	public partial class xCloud
	{

    /// <summary>
    /// Asks the server for the contacts of a group and parses the reply into a fresh list. If the
    /// group fails isValid, the list comes back empty, err is "" and nothing is sent.
    /// </summary>
    public static MyLinkedList<MyGroupContact> GetUsersInGroup(string indent, MyGroup group, out string err)
    {
      err = "";
      MyLinkedList<MyGroupContact> user_list = new MyLinkedList<MyGroupContact>(""); 
      // The list starts empty, so every failure path still returns a usable, non-null list.
      CloudCmd cmd = new CloudCmd(eCloudCmd.Get_GroupUsers, "GetUsersInGroup", 2651);
      if (isValid(group))
        {
        cmd.group = group.dirName;
        cmd.group_id = group.id;
        // The group owner's name is the only content; the group itself travels in the group and
        // group_id fields.
        cmd.content_xml = name(group.owner);
        var content_xml = DoCloudCmd_inner(indent, myClient_User, cmd, out err);
        // A null reply and an empty reply are both treated as an empty group. That case is
        // reported by a message box, not through err.
        if (null != content_xml && "" != content_xml)
          {
          // ParseGroupContacts appends into user_list, which is why the list is created before the
          // call.
          MyGroupContact.ParseGroupContacts(indent, content_xml, user_list);
          if (isValid(user_list, 1))
            {
            foreach (MyGroupContact gc in user_list)
              {
              MyDebug.DPrint(sprintf("{0} Contact User: '{1}'        {2}",
                                   indent, gc._user_name, gc._nickname));
              }
            }
          }
        else
          {
          SendMsgBox_OK(indent, "Group: "+ group + " is empty:", MyFormType.myDoNothing_OK);
          }
        }
      return user_list;
      }


    /// <summary>
    /// Fetches the groups returned by Get_Groups and parses them with parseGroupId_List. forUser is
    /// only checked by isValid and echoed into err; it is never placed in the command.
    /// </summary>
    public static MyLinkedList<MyGroup> Get_MyGroups_List(string indent, string forUser, out string err)
      {
      MyLinkedList<MyGroup> groups = new MyLinkedList<MyGroup>("");
      CloudCmd cmd = new CloudCmd(eCloudCmd.Get_Groups, "Get_MyGroups_List", 2684);
      if (isValid(forUser))
        {
        // err is assigned here only when forUser is valid; otherwise the else branch below sets
        // it.
        var content_xml = DoCloudCmd_inner(indent, myClient_User, cmd, out err);
        if (null != content_xml && "" != content_xml)
          {
          // This replaces the empty starter list with whatever the parser returns.
          groups = parseGroupId_List(indent, content_xml);
          if (isValid(groups))
            {
            foreach (MyGroup fi in groups)
              {
              MyDebug.DPrint(sprintf("{0} Group: '{1}'        {2}", indent, fi.owner, fi.__dirName));
              }
            }
          }
        else
          {
          // An empty reply leaves groups as the empty list created above, and err holds whatever
          // DoCloudCmd_inner set.
          MyDebug.DPrint(sprintf("{0} empty list", indent));
          }
        }
      else
        err = "Invalid User: " + forUser;
      return groups;
      }


    // Get Groups List For User
    public static MyLinkedList<MyGroup> Get_GroupsImIn_List(string indent, string forUser, out string err)
      {
      MyLinkedList<MyGroup> groups = new MyLinkedList<MyGroup>("");
      // Follows the same flow as Get_MyGroups_List but sends Get_GroupsImIn and does not log each
      // group.
      CloudCmd cmd = new CloudCmd(eCloudCmd.Get_GroupsImIn, "Get_GroupsImIn_List", 2717);
      if (isValid(forUser))
        {
        var content_xml = DoCloudCmd_inner(indent, myClient_User, cmd, out err);
        if (null != content_xml && "" != content_xml)
          {
          groups = parseGroupId_List(indent, content_xml);
          }
        else
          {
          MyDebug.DPrint(sprintf("{0} empty list", indent));
          }
        }
      else
        err = "Invalid User: " + forUser;
      return groups;
      }


    // create a cloud file - file_xml can be "" in which case it is a create dir only or a file of zero size
    public static bool CreateCloudFileOrDir(string indent, MyFileInfo fi, out MyErrorMsgs msgs)
      {
      // msgs stays null on success. On failure it wraps the single error string from the overload
      // below.
      msgs = null;
      // Files that are MyDocs files trip this assertion before anything is sent.
      MyDebug.DoAssert(!fi.isMyDocsFile, "Never put MyDoc files to cloud");
      string err;
      bool ret = CreateCloudFileOrDir(indent, fi, out err) ;
      if (!ret)
        {
        msgs = new MyErrorMsgs(err);
        }
      return ret;
      }


    // create a cloud file - file_xml can be "" in which case it is a create dir only or a file of zero size
    public static bool CreateCloudFileOrDir(string indent, MyFileInfo fi, out string err_msg)
      {
      // Registers a new file or directory entry on the server from fi's attributes. It returns
      // true on success, or when a failed file create is rescued by Undelete_Cloud.
      bool ret = false;
      err_msg="";
      MyDebug.DPrint_whereFrom(sprintf("{0}Here:    fi: {1}", indent, fi.ToString()));
      string name = fi.FileName;
      // The FS_Attribute built from fi is then overwritten field by field with owner, location,
      // type, parent directory id, group and name.
      FS_Attribute fs_attrs = new FS_Attribute(fi);
      MyDebug.DoAssert(fi.Owner != "", "must have a valid owner here");
      fs_attrs.owner = fi.Owner;
      fs_attrs.loc = fi.FileLoc;
      fs_attrs.type = fi.FileType;
      fs_attrs.dirID = fi.parent_DirID;
      fs_attrs.myGroup = fi.myGroup;
      fs_attrs.name = name;
      CloudCmd cmd=null;
      // Directories send DirNew and files send FileNew; the payload is the same for both.
      if(fi.isDirectory)  
        cmd = new CloudCmd(eCloudCmd.DirNew, "CreateCloudFileOrDir", 2788);
      else
        cmd = new CloudCmd(eCloudCmd.FileNew, "CreateCloudFileOrDir", 2790);
      // Group fields are filled only for group files; otherwise they keep the CloudCmd defaults.
      if (fi.myGroup != null)
        {
        cmd.group = fi.myGroup.dirName;
        cmd.group_id = fi.myGroup.id;
        }
      // The file element has an empty body, so only the entry and its attributes are created; any
      // content is uploaded later by PutCloudFile.
      cmd.content_xml = file("", fs_attrs.MakeAttrs());
      // The built command is parsed locally first. If it is not well-formed XML, the method
      // returns false without contacting the server.
      if(CloudML.Get_XmlDocElement(indent, cmd.MakeCommand()) == null)
        {
        err_msg = "Bad Xml programming error.";
        return(false);
        }

      long clk=APP.getFreeRunClkCurrent();
      CmdReply reply = DoCloudCmd(indent, myClient_User, cmd, 3, true);

      if (reply.reply && isValid(reply.msg))
        {
				  MyDebug.DPrint(sprintf("{0} {1} msg:   '{2}'", indent, MyClk.SinceLast(ref clk), reply.msg));
          // A file create whose reply contains my_cmd="Resp_Fail" is retried as an undelete, and
          // the undelete result becomes the return value. A directory create with that same reply
          // still counts as success.
          if (!fi.isDirectory && reply.msg.Contains("my_cmd=\"Resp_Fail\""))
            {
            string share_err;
            ret = Undelete_Cloud(indent, fi, out share_err);
            MyDebug.DPrint(sprintf("{0} returns: {1}", indent, ret));
            if (!ret)
              {
              err_msg = share_err;
              }
            }
          else
          ret = true;
          }
        else if (isValid(reply.msg))
          {
          err_msg = " " + reply.msg + "  " + name;
          }
        else if (isConnected_User(null))
          {
          err_msg = " CreateCloudFile Failed: " + name;
          }
      return (ret);
      }


    /// <summary>
    /// Renames a file on the server by sending the Rename command with fi's current attributes and
    /// id.
    /// </summary>
    public static bool RenameCloudFile(string indent, MyFileInfo fi, out string err_msg)
      {
      MyDebug.DoAssert(!fi.isMyDocsFile, "Never put MyDoc files to cloud");
      err_msg = "";
      bool ret=false;
      // Without a connection the method returns false and err_msg stays "".
      if (notConnected(indent, "Must be connected to use this feature")) return ret;
      MyDebug.DPrint(sprintf("{0}Here:    fi: {1}", indent, fi.ToString()));
      string name = fi.FileName;
      FS_Attribute fs_attrs = new FS_Attribute(fi);
      fs_attrs.owner = fi.Owner;
      fs_attrs.loc = fi.FileLoc;
      fs_attrs.type = fi.FileType;
      fs_attrs.fileID = fi.FileID;
      fs_attrs.name = fi.FileName;
      CloudCmd cmd = new CloudCmd(eCloudCmd.Rename, "RenameCloudFile", 2867);
      // Unlike the create path, the file name is passed as the element body here, alongside the
      // attributes.
      cmd.content_xml = file(name, fs_attrs.MakeAttrs());

      long clk=APP.getFreeRunClkCurrent();
      CmdReply reply = DoCloudCmd(indent, myClient_User, cmd, 3, true);

      if (reply.reply && isValid(reply.msg))
        {
				  MyDebug.DPrint(sprintf("{0} {1} msg:   '{2}'", indent, MyClk.SinceLast(ref clk), reply.msg));
          ret = true;
          }
      else
        {
        // On failure the user sees a message box with the elapsed time, and the caller gets a
        // fixed error text.
        SendMsgBox_OK(indent, "RenameCloudFile Failed:", name, MyClk.SinceLast(ref clk), MyFormType.myDoNothing_OK);
        err_msg = "RenameCloudFile Failed:";
        }
      return(ret);
      }


    /// <summary>
    /// Requests edit permission on a shared file for the logged-in user.
    /// </summary>
    public static bool PermReq_ofShareFile(string indent, MyFileInfo fi, out string xml)
      {
      return PermReq_ofShareFile(indent, fi, out xml, MyCntx.Current_Login.UserName);
      }

    /// <summary>
    /// Sends the same request, but for the file's owner instead of the current user.
    /// </summary>
    public static bool PermReqOff_ofShareFile(string indent, MyFileInfo fi, out string xml)
      {
      return PermReq_ofShareFile(indent, fi, out xml, fi.Owner);
      }


    /// <summary>
    /// Sends EditRequest for user and checks the server's reply to see whether user now holds edit
    /// rights. On success, xml receives the file element's inner XML and fi.EditedBy is set to
    /// user.
    /// </summary>
    private static bool PermReq_ofShareFile(string indent, MyFileInfo fi, out string xml, string user)
    {
      xml = "";
      bool ret=false;
      if (notConnected(indent, "PermRequest Failed:", fi.FileName,"Not Connected")) return ret;
      MyDebug.DPrint(sprintf("{0}Here:    fi: {1}", indent, fi.ToString()));
      string name = fi.FileName;
      FS_Attribute fs_attrs = new FS_Attribute(fi);
      fs_attrs.owner = fi.Owner;
      fs_attrs.loc = fi.FileLoc;
      fs_attrs.type = fi.FileType;
      fs_attrs.fileID = fi.FileID;
      fs_attrs.name = fi.FileName;
      fs_attrs.pathName = fi.PathName;
      // MyDocs files are flagged as temporary files in the attributes, which is the only place
      // their MyDocs status reaches the server.
      fs_attrs.isTempFile = fi.isMyDocsFile;

      CloudCmd cmd = new CloudCmd(eCloudCmd.EditRequest, "PermReq_ofShareFile", 2931);
      cmd.content_xml = file(name, fs_attrs.MakeAttrs());
      
      // Need to specify who I am pulling for
      cmd.misc = user;

      long clk=APP.getFreeRunClkCurrent();
      CmdReply reply = DoCloudCmd(indent, myClient_User, cmd, 3, true);

      if (reply.reply && isValid(reply.msg))
        {
        string msg = reply.msg;
				MyDebug.DPrint(sprintf("{0} {1} msg:   '{2}'", indent, MyClk.SinceLast(ref clk), msg));
          // ret becomes true as soon as a reply arrives, so a reply with no file element still
          // returns true with xml "".
          ret = true;
          // A reply that does not parse as XML trips the assertion and returns true, with xml
          // still empty.
          XmlElement contents = CloudML.Get_XmlDocElement(indent, msg);
          if (contents == null)
            {
            string xtra = MyDebug.DPrint(sprintf("{0}must something here         msg: '{1}'", indent, msg));
            MyDebug.DoAssert(false, xtra);
            return (ret);
            }
          if (contents.HasChildNodes)
            {
            // Every child named file is processed in turn. xml ends up holding the last one, and a
            // single file element naming someone else is enough to return false.
            foreach (XmlNode node in contents)
              {
              if (node.LocalName.Equals("file"))
                {
                xml = node.InnerXml;
                ret = true;
                FS_Attribute fs;
                string err_msg;
                // decodeFileAttributes reads the edited_by value that the check below compares
                // against user.
                fs = decodeFileAttributes(indent, node.OuterXml, out err_msg);
                MyDebug.DoAssert(fs != null, "Must have FS attributes here");
                // Edit rights are held only if the server names the requested user as editor;
                // otherwise the method returns false and fi.EditedBy is left unchanged.
                if (!user.Equals(fs.edited_by))
                  {
                  MyDebug.DPrint_eyeCatcher(sprintf("{0} Didn't get permission: {1} has it", indent, fs.edited_by));
                  return false;
                  }
                // only do it once - Set it here !
                fi.EditedBy = user; 

                }
              }
            }

          }
      else
        {
        // On a failed request the user is told by a message box; the method returns false and xml
        // stays "".
        SendMsgBox_OK(indent, "Edit Request Failed:", fi.FileName, MyFormType.myDoNothing_OK);
          }
      return(ret);
      }


    // set a cloud file - file_xml can be "" in which case it is a create dir only or a file of zero size
    public static bool SetShareFile(string indent, MyFileInfo fi, string file_xml)
      {
      // Sends SetShareFile with fi's attributes and its isShared flag. A MyDocs file that has no
      // cloud id yet is first created on the cloud and uploaded.
      bool ret = false;
      if (notConnected(indent, "SetShareFile Failed:", fi.FileName, "Not Connected")) return ret;
      MyDebug.DPrint_Output(sprintf("{0}Here: {1}   fi: {2}", indent, fi.isShared, fi.ToString()));

      // If share file and cloud temp doesn't exist then create a new one and put it to cloud with a FileNew command as normal
      if (fi.isMyDocsFile && fi.FileID == System.Guid.Empty)
        {
        MyDebug.DPrint(sprintf("{0}Need to add a temporary file to DB so set a new FileID ", indent));
        // fi itself gets the new id, so the caller's object keeps it and later calls reuse it
        // instead of creating the file again.
        fi.FileID = Guid.NewGuid();
        string err;

        // The share command below is sent whatever these two calls return; their errors are not
        // passed on.
        bool good = CreateCloudFileOrDir(indent, fi, out err);
        if (good && isValid(file_xml))
          {
          // The content is uploaded only when file_xml is valid, so an empty string creates just
          // the entry.
          good = PutCloudFile(indent, fi, file_xml, out err);
          }
        }
        
      string name = fi.FileName;
      FS_Attribute fs_attrs = new FS_Attribute(fi);
      fs_attrs.owner = fi.Owner;
      fs_attrs.loc = fi.FileLoc;
      fs_attrs.type = fi.FileType;
      fs_attrs.fileID = fi.FileID;
      fs_attrs.name = fi.FileName;
      fs_attrs.pathName = fi.PathName;
      fs_attrs.isTempFile = fi.isMyDocsFile;
      // getDirPathStr gives the directory path sent with the share. PutCloudFile and
      // Push_CloudFile use the same call for shared files.
      fs_attrs.dirPathStr = fi.getDirPathStr();

      CloudCmd cmd = new CloudCmd(eCloudCmd.SetShareFile, "SetShareFile", 3024);
      // The payload is a file element with no body, followed by a boolean element that carries
      // fi.isShared.
      cmd.content_xml =      file("", fs_attrs.MakeAttrs()) + CloudML.bool_(fi.isShared);

      long clk=APP.getFreeRunClkCurrent();
      CmdReply reply = DoCloudCmd(indent, myClient_User, cmd, 3, true);

      if (reply.reply && isValid(reply.msg))
        {
        string msg = reply.msg;
				MyDebug.DPrint(sprintf("{0} {1} msg:   '{2}'", indent, MyClk.SinceLast(ref clk), msg));
          // The reply must parse as XML. If it does not, the assertion fires and the method
          // returns false.
          XmlElement contents = CloudML.Get_XmlDocElement(indent, msg);
          if (contents == null)
            {
            string xtra = MyDebug.DPrint(sprintf("{0}must something here         msg: '{1}'", indent, msg));
            MyDebug.DoAssert(false, xtra);
            return (ret);
            }
          ret = true;
        }
      else
        {
        SendMsgBox_OK(indent, "SetShareFile Failed:", fi.FileName,  MyFormType.myDoNothing_OK);
        ret = false;
        }
      return(ret);
      }


    /// <summary>
    /// Sends SetHelpFlag. fi.isHelpFlag travels inside the attributes, and the appended boolean is
    /// fi.isShared.
    /// </summary>
    public static bool SetHelpFlag(string indent, MyFileInfo fi)
      {
      bool ret = false;
      if (notConnected(indent, "SetHelpFlag Failed:", fi.FileName, "Not Connected")) return ret;
      MyDebug.DPrint(sprintf("{0}Here:    fi: {1}", indent, fi.ToString()));
      string name = fi.FileName;
      FS_Attribute fs_attrs = new FS_Attribute(fi);
      fs_attrs.owner = fi.Owner;
      fs_attrs.fileID = fi.FileID;
      fs_attrs.name = fi.FileName;
      fs_attrs.helpFlag = fi.isHelpFlag;
      fs_attrs.dirPathStr = fi.dirPathStr;
      fs_attrs.pathName = fi.PathName;
      fs_attrs.isTempFile = fi.isMyDocsFile;
      CloudCmd cmd = new CloudCmd(eCloudCmd.SetHelpFlag, "SetHelpFlag", 3075);
      cmd.content_xml = file("", fs_attrs.MakeAttrs())   +   CloudML.bool_(fi.isShared);

      long clk=APP.getFreeRunClkCurrent();
      CmdReply reply = DoCloudCmd(indent, myClient_User, cmd, 3, true);

      if (reply.reply && isValid(reply.msg))
        {    
        ret = true;
        }
      else
        {
        // The failure box includes the reply's eErr text. Nothing is returned to the caller except
        // false.
        SendMsgBox_OK(indent, "SetHelpFlag Failed:", fi.FileName, reply.eErr.ToString(), MyFormType.myDoNothing_OK);
        ret = false;
        }
      return(ret);
      }


    /// <summary>
    /// Sends one queued audio item to the server as base64 text inside CDATA.
    /// </summary>
    public static bool VoicePush(string indent, MyFileInfo fi)
      {
      bool ret = false;
      if (notConnected(indent, "VoicePush Failed:", fi.FileName, "Not Connected")) return ret;
      MyDebug.DPrint(sprintf("{0}Here:    fi: {1}", indent, fi.ToString()));
      string name = fi.FileName;
      FS_Attribute fs_attrs = new FS_Attribute(fi);
      fs_attrs.owner = fi.Owner;
      fs_attrs.fileID = fi.FileID;
      fs_attrs.name = fi.FileName;
      fs_attrs.helpFlag = fi.isHelpFlag;
      fs_attrs.dirPathStr = fi.dirPathStr;
      fs_attrs.pathName = fi.PathName;
      fs_attrs.isTempFile = fi.isMyDocsFile;
      CloudCmd cmd = new CloudCmd(eCloudCmd.VoicePush, "VoicePush", 3114);
      // One item is taken off MyFilePicker.ListenQueue before sending. It is consumed even if the
      // send fails.
      string xfer = System.Convert.ToBase64String(MyFilePicker.ListenQueue.Dequeue());
      // Only the audio is sent; the FS_Attribute filled above is not part of the payload.
      cmd.content_xml = cdata(xfer); 

      long clk=APP.getFreeRunClkCurrent();
      CmdReply reply = DoCloudCmd(indent, myClient_User, cmd, 3, true);

      if (reply.reply && isValid(reply.msg))
        {    
        ret = true;
        }
      else
        {
        SendMsgBox_OK(indent, "VoicePush Failed:", fi.FileName, reply.eErr.ToString(), MyFormType.myDoNothing_OK);
        ret = false;
        }
      return(ret);
      }


    // set user can/not edit a group
    public static bool SetCanEditGroup(string indent, MyGroup group, MyGroupContact group_contact, out string reply_eErr)
      {
      // reply_eErr is cleared here and not assigned anywhere else in this method.
      reply_eErr="";
      bool ret = false;
      // The logged-in user goes into cmd.name as the one making the change. The contact being
      // changed goes into the content.
      string name = MyCntx.Current_Login.UserName;
      if (notConnected(indent, "SetCanEditGroup Failed:", name, "Not Connected")) return ret;
      MyDebug.DPrint(sprintf("{0}Here:    group: {1}", indent, group.ToString()));
      CloudCmd cmd = new CloudCmd(eCloudCmd.Set_CanEditGrp, "SetCanEditGroup", 3153);
      cmd.group = group.dirName;
      cmd.group_id = group.id;
      cmd.name = name;
      // The content is the contact's user name followed by the requested can-edit flag.
      cmd.content_xml =      CloudML.name(group_contact._user_name);
      cmd.content_xml += CloudML.bool_(group_contact._can_edit);

      long clk=APP.getFreeRunClkCurrent();
      CmdReply reply = DoCloudCmd(indent, myClient_User, cmd, 3, true);

      if (reply.reply && isValid(reply.msg))
        {
        string msg = reply.msg;
				MyDebug.DPrint(sprintf("{0} {1} msg:   '{2}'", indent, MyClk.SinceLast(ref clk), msg));
          XmlElement contents = CloudML.Get_XmlDocElement(indent, msg);
          // A reply that does not parse as XML trips the assertion and returns false.
          if (contents == null)
            {
            string xtra = MyDebug.DPrint(sprintf("{0}must something here         msg: '{1}'", indent, msg));
            MyDebug.DoAssert(false, xtra);
            return (ret);
            }
          ret = true;
        }
      else
        {
        SendMsgBox_OK(indent, "SetCanEditGroup Failed:", group_contact._user_name, MyFormType.myDoNothing_OK);
          ret = false;
        }
      return(ret);
      }



    // put a cloud file - file_xml can be "" in which case it is a create dir only or a file of zero size
    // use_existing_modified == true is for case where user syncs multiple cloud with MyDoc with editing and there is losal file that is same as ml file
    public static bool PutCloudFile(string indent, MyFileInfo fi, string xml, out MyErrorMsgs msgs, bool use_existing_modified = false)
      {
      // msgs stays null on success. Otherwise it wraps the error string from the string overload.
      msgs  = null;
      string err;
      bool ret = PutCloudFile(indent, fi, xml, out err, use_existing_modified);
      if (!ret)
        {
        msgs = new MyErrorMsgs(err);
        }
      return ret;

      }


    // update a cloud file only need xml and FileID 
    public static bool Push_CloudFile(string indent, MyFileInfo fi, string xml, out string err_msg)
      {
      // Uploads new content for an existing cloud file by sending FilePush_xml straight through
      // MyTcpClient. It always stamps the modified time with the current UTC time.
      err_msg="";
      string sharePath = "";
      // Only shared files send their directory path; for all others dirPathStr is "".
      if (fi.isShared)
        {
        sharePath = fi.getDirPathStr();
        }
      long clk=APP.getFreeRunClkCurrent();
      // The connection check is silent: no message box, only the "Not connected" error text and
      // false.
      if (!CloudCnct.Cloud_Connected)
        {
        MyDebug.DPrint(sprintf("{0}Not connected", indent));
        err_msg = "Not connected";
        return(false);
        }
      CloudCmd cmd = new CloudCmd(eCloudCmd.FilePush_xml, "Push_CloudFile", 3218);
      MyDebug.DoAssert(fi.FileID != System.Guid.Empty, "All cloud files must have valid FileID");
      FS_Attribute fs_attrs = new FS_Attribute(fi);
      string name = fi.FileName;
      fs_attrs.dirPathStr = sharePath;
      fs_attrs.notify = eNotify.mod;
      // Everything up to the last colon is dropped from the name. "x:y:doc.xml" becomes "doc.xml",
      // and a name with no colon stays whole, since LastIndexOf returns -1 and Remove(0, 0)
      // removes nothing.
      fs_attrs.name = name.Remove(0, name.LastIndexOf(":") + 1); 
      fs_attrs.modified = DateTime.UtcNow;
      cmd.content_xml = CloudML.file(xml, fs_attrs.MakeAttrs());
      if (APP.Debug_LiveShare)
      {
        MyDebug.DPrint(sprintf("{0}Debug_LiveShare:  Here xml: {1}", indent, xml), MyDebug.kNoTrim);
      }


      string cmdStr = cmd.MakeCommand();
      if (APP.isValid(cmdStr))
        {
        // The reply text is not parsed; only its presence and its reply flag are checked.
        CmdReply reply = MyTcpClient.my_SendCmdGetReply(indent, myClient_User, cmdStr, cmd.cmd, null, true);
        if (null == reply || !reply.reply)
          {
          err_msg = (null == reply) ? "File Push failed: No reply" : reply.eErr;
          }
        }
      else
        {
				err_msg = "File Push failed: Bad Command";
        return false;
        }
      // True is returned once a valid command was sent, even when the reply failed, so callers
      // must check err_msg for "No reply" or the server's eErr.
      return(true);
      }

    // put a cloud file - file_xml can be "" in which case it is a create dir only or a file of zero size
    // use_existing_modified == true is for case where user syncs multiple cloud with MyDoc with editing and there is losal file that is same as ml file
    public static bool PutCloudFile(string indent, MyFileInfo fi, string xml, out string err_msg, bool use_existing_modified = false)
      {
      // Uploads a file's content with FilePut_xml, or with SystemFilePut_xml for system files.
      // Unlike Push_CloudFile, it returns the reply's success.
      err_msg="";
      // reply starts as a successful placeholder. It is always replaced before the return below,
      // because an invalid command returns early.
      CmdReply reply = new CmdReply(true,"");
      string sharePath = "";
      if (fi.isShared)
        {
        sharePath = fi.getDirPathStr();
        }

      long clk=APP.getFreeRunClkCurrent();
      if (!CloudCnct.Cloud_Connected)
        {
        MyDebug.DPrint(sprintf("{0}Not connected", indent));
        err_msg = "Not connected";
        return(false);
        }
      eCloudCmd cmd_cmd = eCloudCmd.FilePut_xml;
      // System files use a separate put command; the payload is the same for both.
      if(fi.isSystem)  cmd_cmd = eCloudCmd.SystemFilePut_xml;

      CloudCmd cmd = new CloudCmd(cmd_cmd, "PutCloudFile", 3284);
      MyDebug.DoAssert(fi.FileID != System.Guid.Empty, "All cloud files must have valid FileID");
      FS_Attribute fs_attrs = new FS_Attribute(fi);
      string name = fi.FileName;
      fs_attrs.dirPathStr = sharePath;
      fs_attrs.notify = eNotify.mod;
      // The colon trimming is the same as in Push_CloudFile: "a:b.xml" is sent as "b.xml".
      fs_attrs.name = name.Remove(0, name.LastIndexOf(":") + 1); 
      // With use_existing_modified set, the modified time stays as FS_Attribute(fi) produced it.
      // This lets a synced local copy keep its timestamp instead of getting the current time.
      if (!use_existing_modified)
        {
        fs_attrs.modified = DateTime.UtcNow;
        }
      cmd.content_xml = file(xml, fs_attrs.MakeAttrs());

      MyDebug.DPrint_whereFrom(sprintf("{0}Here          fs_attrs: {1}", indent, fs_attrs.ToString()));

      string cmdstr = cmd.MakeCommand();
      if (APP.isValid(cmdstr))
        {
        reply = MyTcpClient.my_SendCmdGetReply(indent, myClient_User, cmdstr, cmd.cmd, null, true);
        if (null == reply || !reply.reply)
          {
          err_msg = (null == reply) ? "File Put failed: No reply" : reply.eErr;
          }
        }
      else
        {
				err_msg = "File Put failed: Bad Command";
        return false;
        }
      // Success needs a non-null reply whose reply flag is true; err_msg carries the reason
      // otherwise.
      return(null != reply && reply.reply);
      }

    // update a cloud directory
    public static bool PutCloudDir(string indent, MyFileInfo fi)
      {
      // Sends Update_Dir with the directory's attributes and trimmed name. Unlike the file puts,
      // it adds no notify, modified or shared path.
      CmdReply reply = new CmdReply(true,"");
      MyDebug.DPrint(sprintf("{0}Here: ", indent));
      long clk=APP.getFreeRunClkCurrent();
      // When disconnected the method only logs and returns false; no error text is given.
      if (!CloudCnct.Cloud_Connected)
        {
        MyDebug.DPrint(sprintf("{0}Not connected", indent));
        return(false);
        }
      CloudCmd cmd = new CloudCmd(eCloudCmd.Update_Dir, "PutCloudDir", 3351);
      FS_Attribute fs_attrs = new FS_Attribute(fi);
      string name = fi.FileName;
      fs_attrs.name = name.Remove(0, name.LastIndexOf(":") + 1); 
      cmd.content_xml = file("", fs_attrs.MakeAttrs());

      // need to send 
      reply = MyTcpClient.my_SendCmdGetReply(indent, myClient_User, cmd.MakeCommand(), cmd.cmd);
      // The result is the reply flag alone; any text the server sends back is not examined.
      return(reply.reply);
      }

		}
	}
