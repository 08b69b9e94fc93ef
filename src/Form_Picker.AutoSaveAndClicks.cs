/*
 * Handles autosave and click dispatch for the file picker form. AutoSaveFileAsync_Loc turns the
 * current page into XML and writes it to the local file. For a file outside MyDocs, or a shared
 * one, it also adds the MyFileInfo to PendingCloudFileSave's static list; doTheAutoSave drains
 * that list, rereads each local file and pushes it to the cloud. Click_Handler maps a handler-name
 * string to the matching static method, which either adds an APP to-do, shows a message, forwards
 * to shared header-button helpers, or does nothing.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;
using Thread = System.Threading.Thread;

using System.Numerics;

using DebugStuff;

using TMA_Cloud;


  namespace FenvaTra {

  public partial class MyForms
   {  public partial class Form_Picker : MyFormType
   {

    /// <summary>
    /// Static queue of files whose local copy is still to be pushed to the cloud; it belongs to no
    /// instance, so every caller shares the same list.
    /// </summary>
    public class PendingCloudFileSave
    { public static MyLinkedList<MyFileInfo>  FI_PendingList = new MyLinkedList<MyFileInfo>("");

       /// <summary>
       /// Drops every pending file, so saves queued before this call are not pushed by a later
       /// doTheAutoSave.
       /// </summary>
       public static void clearAutoSave_Pending(string indent)
       {
       FI_PendingList.Clear(indent);
       }

    /// <summary>
    /// Adds fi for the next cloud push unless the list already contains it; because doTheAutoSave
    /// rereads the local file when it runs, two saves of one file before a drain still give one
    /// push, carrying the newer content.
    /// </summary>
    public static void setAutoSave_Pending(string indent, MyFileInfo fi)
    {
    if(APP.Debug_AutoSave) { MyDebug.DPrint_Output( Global.sprintf("{0} {1}  ", indent, fi.ToString())); }
    if(!FI_PendingList.Contains(fi)) { FI_PendingList.Add(fi); }
    }//setAutoSave_Pending()


     /// <summary>
     /// Copies the pending files into an array with ToArrayClear, then reads each one's local XML
     /// and sends it with xCloud.Push_CloudFile. A file whose local text APP.isValid does not
     /// accept is skipped without a message, and a failed push is only logged; neither is put back
     /// on FI_PendingList here.
     /// </summary>
     public static void doTheAutoSave(string indent)
     { int indx;
         if(APP.isValid(FI_PendingList))
            {MyFileInfo[] fia = FI_PendingList.ToArrayClear();

               // The loop walks the local array, not FI_PendingList, so entries added to the list
               // during the loop do not change it.
               for(indx=0; indx<fia.Length; ++indx)
               { MyFileInfo fi = fia[indx]; string xml;

                 if(APP.Debug_AutoSave)
                 { MyDebug.DPrint( Global.sprintf("{0} AutoSave Cloud: {1}  ", indent, fi.FileName));
                   MyDebug.DPrint( Global.sprintf("{0} Save to cloud: {1}  {2}  ", indent, fi.Modified, fi.ToString()));
                 }

           xml = MyFileSystem.GetLocalFile(indent, fi);

           if(APP.isValid(xml))
           {
               if(APP.Debug_AutoSave) { MyDebug.DPrint_Output( Global.sprintf("{0} AutoSave Cloud: {1}  {2}", indent, fi.FileName, xml), MyDebug.kNoTrim); }

               // The pushed content is whatever the local file holds at this moment, not the XML
               // that was current when the file was queued.
               bool good = xCloud.Push_CloudFile(indent, fi, xml, out string msg);

                if(!good)
                { MyDebug.DPrint( Global.sprintf("{0} Unable to Send {1}  ", indent, msg));
                  MyDebug.DPrint( Global.sprintf("{0} Unable to Send {1}  ", indent, fi.FileName));
                }
           }
               }
            }
     }//doTheAutoSave()


    } //class PendingCloudFileSave
  //====================================================================================

    public enum eDoing
    { none,
      eFileOpen,
      eNewDir,
      eNewFileName,
      eNewFile,
      eFolderList
    }

  //===============================================================



    public static void AutoSaveFileAsync_Loc(string indent, MyBase mb)
    { if(!APP.AutoSaveEnabled) return;
    // Saves the page that mb belongs to: guards, builds the XML, writes it locally, remembers it
    // in lastFI and lastFIxml, and queues it for the cloud when needed. Returns without a message
    // when autosave is off or mb is null.
    if(mb == null) return;

     MyPageDiag   pdia = mb.Get_myPageDiag();

     if(pdia == null || pdia == null || pdia.fileInfo == null)
       { MyDebug.DPrint( Global.sprintf("{0}no page or MyFileInfo, nothing to save too", indent));
       return; 
       }

      // Read-only files and the phone read-only mode are never written, locally or to the cloud.
      if(pdia.fileInfo.isReadOnly("") || APP.isPhone_ReadOnly)
        { MyDebug.DPrint( Global.sprintf("{0}no save on read-only file", indent));
        return;
        }

       string xml="";

       MyPageDiag pd = pdia;

       MyFileInfo fi = pd.myFileInfo;

       if(pd == null)
         { MyDebug.DPrint( Global.sprintf("{0}Eqe: nothing to save  {1}", indent, fi.FileName));
           _this_.TurnMsg_On(indent, "No page selected, nothing to save");
         return;
         }

       MyDebug.DPrint_whereFrom(Global.sprintf("{0}saving file: {1}", indent, fi.FileName));

       // The page XML is built for fi's name and then passed through stripSelections; that
       // stripped text is what gets compared, written and remembered below.
       xml = pd.getPageDiagXml(indent, fi.FileName, fi);

xml = MyAttrs.stripSelections(xml);

      pd.setCurrentPageTitle(indent, 1, pd._myPageList.Count);

bool d = APP.__Debug_AllowNoTrim;
APP.__Debug_AllowNoTrim = true;
APP.__Debug_AllowNoTrim = d;

  // Skips the write when the same MyFileInfo object was saved last with identical XML. The test is
  // by reference, so saving A, then B, then A again unchanged writes A twice, because lastFI
  // points at B in between.
  if(ReferenceEquals(fi, lastFI) && xml.Equals(lastFIxml))
    {
     if(APP.Debug_AutoSave)
     { MyDebug.DPrint( Global.sprintf("{0}Skip this Save as same xml: {1}", indent, fi.FileName));
     }

     return;
    }

 if(APP.Debug_AutoSave)
 { MyDebug.DPrint( Global.sprintf("{0}SaveThisXml: {1} {2}", indent, fi.FileName, xml), MyDebug.kNoTrim);
 }


    // The local write happens before lastFI and lastFIxml are updated, so the skip check compares
    // against text that was handed to PutLocalFile.
    MyFileSystem.PutLocalFile(indent, fi, xml);



           lastFI = fi;
           lastFIxml = xml;

       // A MyDocs file that is not shared stays local only; a file outside MyDocs is queued; a
       // shared file is queued and also has the next pending-save time set to now through xCloud.
       if(!fi.isMyDocsFile || fi.isShared)
       {
       if(APP.Debug_AutoSave)
       { MyDebug.DPrint( Global.sprintf("{0}setAutoSave_Pending {1}   user_ids: {2}", indent, fi.FileName, fi.user_ids));
       }
                     
       PendingCloudFileSave.setAutoSave_Pending(indent, fi);

          if(fi.isShared) { xCloud.SetToNow_NextPendingSaveTime(); }
       }
 }//AutoSaveFileAsync_Loc()


    public void ResizeForKeyboard(string indent, MyForms.MyControl_TextBox tb, bool focused)
    {
    }


     /// <summary>
     /// With a keyboard the click does nothing here; otherwise the wait message is turned on first
     /// and the eOpenFile to-do is added after it.
     /// </summary>
     public static void LV_Clk__fsList(string indent)
     {
       if(!APP.hasKeyboard) //if phone, open file on single click
         {

           _this_.TurnMsg_On(indent, "Please Wait", "Opening  ");
         APP.addMyToDo(indent, APP.eToDo.eOpenFile);
         }
     }

     public static void LV_RtClk__fsList(string indent)
     {
     }

     public  static void Label_Click___fileSysLabel(string indent)
     {
     }


    /// <summary>
    /// Empty body: Click_Handler still routes the copy button here after its scrolling check, so
    /// the click is accepted with no effect; the same holds for the restore, empty-trash, trash,
    /// delete, rename and paste handlers.
    /// </summary>
    public static void  BT_Clk__fsCopyBut(string indent)
    {
    }

    public static void  BT_Clk__restoreBut(string indent)
    {
    }


    public static void  BT_Clk__emptyTrashBut(string indent)
    {
    }




    public static void  BT_Clk__trashBut(string indent)
    {
    }


    /// <summary>
    /// Shows a wait message and adds the eFS_OpenFile to-do; the files are not opened inside this
    /// method.
    /// </summary>
    public static void  BT_Clk__fsOpenBut(string indent)
    {  MyDebug.DPrint(Global.sprintf("{0}", indent));
     _this_.TurnMsg_On(indent, "Please wait", "Opening files");
     APP.addMyToDo(indent, APP.eToDo.eFS_OpenFile);
    }

    public static void BT_Clk__fsDeleteBut(string indent)
    {
    }

    public static void BT_Clk__fsRenameBut(string indent)
    {
    }



    public static void fsRenameBut_sync(string indent)
    {
    }//fsRenameBut_sync


     /// <summary>
     /// Counts entries including those nested below them: each entry adds one, and an entry whose
     /// Count is above zero adds its fi_list recursively. Two top-level folders, the first holding
     /// three files, gives 2 + 3 = 5.
     /// </summary>
     public static int numberOnList(string indent, MyLinkedList<TMA_Cloud.MyFileInfo> list)
     {int total_on_list = 0;
     numberOnList_recur(indent, list, ref total_on_list);
     return total_on_list;
     }

     /// <summary>
     /// cnt is passed by reference so every level adds into the same total; a list that APP.isValid
     /// does not accept adds nothing.
     /// </summary>
     private static void numberOnList_recur(string indent, MyLinkedList<TMA_Cloud.MyFileInfo> list, ref int cnt)
     {if(APP.isValid(list))
      {foreach(TMA_Cloud.MyFileInfo i in list.ToArray())
        {++cnt;
        if(i.Count > 0) { numberOnList_recur(indent + "   ", i.fi_list, ref cnt); }
        }
      }
     }


    public static void BT_Clk__fsPasteBut(string indent)
    {
    }


    /// <summary>
    /// Checks the folder selected in the file picker and returns true on every path. No folder
    /// gives the No folder selected box; a folder in the share area gives a four-line refusal; a
    /// read-only folder gives a two-line refusal; otherwise the eFS_PasteFile to-do is added. The
    /// share test comes first, so a read-only shared folder shows the share message.
    /// </summary>
    public static bool onOK_doPaste(string indent)
    {
      string msg1="";
      string msg2="";
      string msg3="";
      string msg4="";

      var _myFilePicker = APP.getFilePicker(indent);

      TMA_Cloud.MyFileInfo current_fi = _myFilePicker.getFileFromPickerList(indent);


 if(current_fi != null)
 {if(current_fi.isInShareFileDir)
    { msg1 = "This folder contains links to other users files";
    msg2 = "with the 'Share' checkbox set and the user has ";
    msg3 = Global.sprintf("set {0} access in the Register Groups page.", MyCntx.Current_Login.UserName);
    msg4 = "Paste not allowed";
    }
  else  if(current_fi == null || current_fi.isReadOnly(""))
    { msg1 = "Paste not allowed";
      if(current_fi == null) { msg2 = "No current folder"; }
      else { msg2 = "in read-only folder"; }
    }

      if(APP.isValid(msg1))
      { APP.SendMsgBox_OK(indent, msg1, msg2, msg3, msg4, MyFormType.myDoNothing_OK);
      }
      else
      { APP.addMyToDo(indent, APP.eToDo.eFS_PasteFile);
      }
 }
 else
 { APP.SendMsgBox_OK(indent, "No folder selected", MyFormType.myDoNothing_OK);
 }

    return true;
    }


    public static void  BT_Clk__fsNewFileBut(string indent)
    {
    APP.addMyToDo(indent, APP.eToDo.eFS_NewFile);
    }



    /// <summary>
    /// True for a null entry or one whose parent is null; any other entry gives false.
    /// </summary>
    public static bool isNullOrRoot(MyFileInfo fi)
    {
    if(fi == null) return true;
    if(fi.parent== null) return true;
    return false;
    }







    public static void BT_Clk__homeBut(string indent)
     { APP.addMyToDo(indent, APP.eToDo.eOpenHomePage, _this_.theType);
     }


    public static void BT_Clk__multiSelectBut(string indent)
    {}



    /// <summary>
    /// Ignores the indent argument and builds its own through MyDebug.GetIndent before passing the
    /// picker's form type on; the contacts handler does the same.
    /// </summary>
    public static void BT_Clk__connectedBut(string indent)
    { doConnectedButton(MyDebug.GetIndent("BT_Clk__connectedBut"), _this_.theType);
    }


    public static void BT_Clk__backBut(string indent)
    {doBackButton(indent, _this_.theType);
    }


    public static void BT_Clk__hamburgerBut(string indent)
    {doHamburgerButton(indent, _this_.theType);
    }

    public static void BT_Clk__contactsBut(string indent)
    {doContactsButton(MyDebug.GetIndent("BT_Clk__contactsBut"), _this_);
    }



    public static void PN_Clk__iconPanel(string indent)
    {doIconButton(); }
    /// <summary>
    /// Clicks on the header, main, button, wait, message and save-as panels clear the list
    /// selections, while the content, list and list-header panel handlers are empty.
    /// </summary>
    public static void PN_Clk__headerPnl(string indent)
    { _this_.clearListSelections(indent);
    }


    public static void PN_Clk__contentPnl(string indent)
    {
    }



      public static void BT_Clk__helpBut(string indent)
      {doHelpButton(indent, _this_.theType);
      }


    public static void PN_Clk__mainPnl(string indent)
    { _this_.clearListSelections(indent);
    }


    public static void PN_Clk__fsListPnl(string indent)
    {
    }


    public static void PN_Clk__buttonPnl(string indent)
    {_this_.clearListSelections(indent);
    }

    public static void PN_Clk__iconWait(string indent)
    {_this_.clearListSelections(indent);
    }

    public static void PN_Clk__waitPnl(string indent)
    {_this_.clearListSelections(indent);
    }

    public static void PN_Clk__msgIcon(string indent)
    {_this_.clearListSelections(indent);
    }

    public static void PN_Clk__msgPnl(string indent)
    {_this_.clearListSelections(indent);
    }

    public static void PN_Clk__saveAsPnl(string indent)
    {_this_.clearListSelections(indent);
    }




    /// <summary>
    /// Moves the file picker up one folder, then refreshes both the form and the header bitmap so
    /// the display shows the new folder.
    /// </summary>
    public static void BT_Clk__dirUpBut(string indent)
    {_myFilePicker.doUpDir(indent);
    _this_.refreshMe(indent);
    _this_._myHeaderPnl.refreshMe_BM(indent);
    }

   /// <summary>
   /// Shows a wait message, adds the eOpenPickerFile to-do and refreshes the form and header, in
   /// that order.
   /// </summary>
   public static void BT_Clk__browseDevBut(string indent)
    {_this_.TurnMsg_On(indent, "Please wait.", "Opening....");
    APP.addMyToDo(indent, APP.eToDo.eOpenPickerFile);

    _this_.refreshMe(indent);
    _this_._myHeaderPnl.refreshMe_BM(indent);
    }

   public static void BT_Clk__recentsBut(string indent)
    {doRecentsButton(indent, eForms.eForm_Picker);
    }



   public static void  TB_Foc__dirPathTB(string indent)
    {
    }
   public static void  TB_Unfoc__dirPathTB(string indent)
    {
    }
   public static void  TB_Chngd__dirPathTB(string indent)
    {
    }






    public static void TB_Chngd__saveAsTB(string indent)
    {
    }


  public static void BT_Clk__name_CB(string indent)
  {
  }


   public static void PN_Clk__listHeaderPnl(string indent)
   {
   }


   /// <summary>
   /// Dispatches an event by the full string name of its handler, such as
   /// Form_Picker_BT_Clk__backBut, and returns whether the name counts as handled.
   /// </summary>
   public override bool Click_Handler(string indent, string method_str)
   {
    var ret = true;

      MyDebug.DPrint(indent+" method_str:  "+method_str+"  ");


 switch(method_str)
   {///*Form_Picker*/
     // Clicking the name label turns DateAscending off and reloads the picker list from its root;
     // with no file picker the case ends early and still returns true.
     case "Form_Picker_LB_Clk__nameLbl"        : DateAscending = false;

                                           MyFilePicker fp;

                                      fp = APP.getFilePicker(indent);
                                      if(fp == null) break;

                                      fp.LoadPickerList_Root(indent);
break;
  case "Form_Picker_BT_Clk__backBut":            BT_Clk__backBut            (indent); break;
  case "Form_Picker_BT_Clk__forwardBut":         doForwardButton(indent); break;
  case "Form_Picker_BT_Clk__hamburgerBut":       BT_Clk__hamburgerBut       (indent); break;
  case "Form_Picker_BT_Clk__contactsBut":        BT_Clk__contactsBut        (indent); break;
  case "Form_Picker_BT_Clk__keyboardBut":        BT_Clk__keyboardBut        (indent); break;
  case "Form_Picker_BT_Clk__homeBut":            BT_Clk__homeBut            (indent); break;
  case "Form_Picker_BT_Clk__cancelBut":          BT_Clk__cancelBut          (indent); break;
  case "Form_Picker_BT_Clk__connectedBut":       BT_Clk__connectedBut       (indent); break;
  // File-action buttons first call _myFsList.checkForcedScrolling; when it returns true the click
  // is dropped, though Click_Handler still returns true.
  case "Form_Picker_BT_Clk__fsCopyBut":          if(_myFsList.checkForcedScrolling(indent)) break; BT_Clk__fsCopyBut          (indent); break;
  case "Form_Picker_BT_Clk__fsDeleteBut":        if(_myFsList.checkForcedScrolling(indent)) break; BT_Clk__fsDeleteBut        (indent); break;
  case "Form_Picker_BT_Clk__fsNewFileBut":         if(_myFsList.checkForcedScrolling(indent)) break; BT_Clk__fsNewFileBut       (indent); break;
  case "Form_Picker_BT_Clk__fsPasteBut":           if(_myFsList.checkForcedScrolling(indent)) break; BT_Clk__fsPasteBut         (indent); break;
  case "Form_Picker_BT_Clk__fsRenameBut":          if(_myFsList.checkForcedScrolling(indent)) break; BT_Clk__fsRenameBut        (indent); break;
  case "Form_Picker_BT_Clk__fsOpenBut":            if(_myFsList.checkForcedScrolling(indent)) break; BT_Clk__fsOpenBut          (indent); break;
  case "Form_Picker_BT_Clk__restoreBut":           if(_myFsList.checkForcedScrolling(indent)) break; BT_Clk__restoreBut          (indent); break;
  case "Form_Picker_BT_Clk__emptyTrashBut":        if(_myFsList.checkForcedScrolling(indent)) break; BT_Clk__emptyTrashBut          (indent); break;
  case "Form_Picker_BT_Clk__trashBut":             if(_myFsList.checkForcedScrolling(indent)) break; BT_Clk__trashBut               (indent); break;
  case "Form_Picker_BT_Clk__newRecentsBut":        if(_myFsList.checkForcedScrolling(indent)) break; BT_Clk__recentsBut      (indent); break;
  case "Form_Picker_BT_Clk__dirUpBut":           BT_Clk__dirUpBut           (indent); break;
  case "Form_Picker_BT_Clk__newBrowseBut":       BT_Clk__browseDevBut       (indent); break;
  case "Form_Picker_BT_Clk__pickerDone":         BT_Clk__pickerDoneBut      (indent); break;

  // Up, down, backspace and enter buttons forward to MyKey with a null argument.
  case "Form_Picker_BT_Clk__upBut":              MyKey.My_KeyUp(null); break;
  case "Form_Picker_BT_Clk__downBut":            MyKey.My_KeyDown(null); break;
  case "Form_Picker_BT_Clk__backspaceBut":       MyKey.MyBackspace(null); break;
  case "Form_Picker_BT_Clk__enterBut":           MyKey.MyEnter(null); break;
  case "Form_Picker_BT_Clk__helpBut":            BT_Clk__helpBut            (indent); break;

  case "Form_Picker_LV_Clk__fsList":      LV_Clk__fsList      (indent); break;
  case "Form_Picker_LV_RtClk__fsList":    LV_RtClk__fsList    (indent); break;

  /*Form_Picker*/ 
  case "Form_Picker_PN_Clk__contentPnl":    PN_Clk__contentPnl    (indent); break;
  case "Form_Picker_PN_Clk__fsListPnl":     PN_Clk__fsListPnl     (indent); break;
  case "Form_Picker_PN_Clk__headerPnl":      PN_Clk__headerPnl    (indent); break;
  case "Form_Picker_PN_Clk__iconPanel":     PN_Clk__iconPanel     (indent); break;
  case "Form_Picker_PN_Clk__listHeaderPnl": PN_Clk__listHeaderPnl (indent); break;
  case "Form_Picker_PN_Clk__mainPnl":       PN_Clk__mainPnl       (indent); break;
  case "Form_Picker_PN_Clk__saveAsPnl":     PN_Clk__saveAsPnl     (indent); break;

  case "Form_Picker_TB_Chngd__dirPathTB":  TB_Chngd__dirPathTB   (indent); break;
  case "Form_Picker_TB_Chngd__saveAsTB":   TB_Chngd__saveAsTB    (indent); break;

  case "Form_Picker_TB_Foc__dirPathTB":    TB_Foc__dirPathTB     (indent); break;
  case "Form_Picker_TB_Unfoc__dirPathTB":  TB_Unfoc__dirPathTB   (indent); break;

  // The video button is handed to Form_Signin's handler; the message inner panel has a case only
  // so that it is accepted with no action.
  case "Form_Picker_BT_Clk__vid1BT":       MyForms.Form_Signin.BT_Clk__vid_1_But (indent); break;
  case "Form_Picker_PN_Clk__msgInnerPnl": break;

  // Unknown names return false unless they are label clicks, panel clicks, or text-box change,
  // focus or unfocus events, which count as handled. For example Form_Picker_PN_Clk__other returns
  // true, while Form_Picker_BT_Clk__other returns false.
  default:

     if(!method_str.Contains("_LB_Clk__") && !method_str.Contains("_PN_Clk__")
     && !method_str.Contains("_TB_Chngd__") && !method_str.Contains("_TB_Foc__")
     && !method_str.Contains("_TB_Unfoc__"))
     {ret = false;}
    break;
  }

    return ret;
    }//Click_Handler()
  }

 }//MyForms
}//FenvaTra
