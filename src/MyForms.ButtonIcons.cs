/*
 * Static helpers on MyForms that put icons and short text onto buttons, labels and stacks, plus
 * hover tool-tip timing and the routing of cloud-failure messages. Icon names are turned into
 * ML.EntityPair values by getEntityForIcon. The layout helpers build ML markup strings with
 * ML.mrow and ML.mo, turn them into nodes with ML.MakeFromXml, and attach them to a control's view
 * stack or a new MyStack. They then set platform-dependent margins and run a size/layout pass.
 * CheckHoverTime reads the class-level tool-tip flags and the settings form, and it may turn off
 * diagnostics on every form.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Timers;
using System.Threading;
using System.Linq;
using static FenvaTra.ML;
using static FenvaTra.ML;
using Microsoft.VisualBasic.FileIO;
using WinForms = System.Windows.Forms; // Need for OpenFileDialog.
using FileInfo = System.IO.FileInfo;
using Path = System.IO.Path;

namespace FenvaTra
{
#region class FormsStuff

//PUBLIC MARKER - ClassMyForms /////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// ClassMyForms
/// </summary>
public partial class MyForms
{

   // Global methods.

   public static ML.EntityPair getEntityForIcon(string indent, string icon_str)
   {
      // Maps an icon name to its ML.EntityPair by exact, case-sensitive string match, so both
      // spellings are listed where both are used. For example, "Keyboard" and "keyboard" each give
      // Entity.Keyboard, while "KEYBOARD" reaches the default branch. Many names share one entity
      // through fall-through: "ButtonBack", "nav_left" and "nav_left_256" all give
      // Entity.But_Back. A null icon_str matches no case label, so it also reaches the default
      // branch.
      EntityPair ent = null;
      switch (icon_str)
      {
         case "Pencil":             ent = Entity.Pencil; break;
         case "Append":             ent = Entity.Append; break;
         case "ShowTouches":        ent = Entity.ShowTouches; break;
         case "attach_256":         ent = Entity.But_Attach; break;
         case "send_256":           ent = Entity.But_Send; break;
         case "clear_256":          ent = Entity.But_Clear; break;
         // Three names fall through to the same Entity.But_Pdf result.
         case "chat_256":
         case "ButtonPdf":
         case "pdf":                ent = Entity.But_Pdf; break;
         case "ButtonGroup":
         case "group":              ent = Entity.But_Group; break;
         case "editor_256":
         case "ButtonEditor":       ent = Entity.But_Editor; break;
         case "search_256":
         case "ButtonSearch":       ent = Entity.But_Search; break;
         case "ButtonFile":
         case "file_256":           ent = Entity.But_File; break;
         case "ButtonBack":
         case "nav_left":
         case "nav_left_256":       ent = Entity.But_Back; break;
         case "ButtonNext":
         case "nav_right_256":      ent = Entity.But_Next; break;
         case "file_copy_256":
         case "ButtonFileCopy":     ent = Entity.But_FileCopy; break;
         case "file_cut_256":       ent = Entity.But_FileCut; break;
         case "file_paste_256":
         case "ButtonFilePaste":    ent = Entity.But_FilePaste; break;
         case "file_open_256":
         case "ButtonFileOpen":     ent = Entity.But_FileOpen; break;
         case "file_delete_256":
         case "ButtonFileDelete":   ent = Entity.But_FileDelete; break;
         case "dir_delete_256":
         case "ButtonDirDelete":    ent = Entity.But_Dir; break;
         case "file_rename_256":
         case "ButtonFileRename":   ent = Entity.But_FileRename; break;
         case "file_new_256":
         case "ButtonFileNew":      ent = Entity.But_FileNew; break;
         case "file_newDir_256":
         case "ButtonFileNewDir":   ent = Entity.But_FileNewDir; break;
         case "file_export_256":    ent = Entity.But_FileExport; break;
         case "file_import_256":    ent = Entity.But_FileImport; break;
         case "delete":
         case "Delete":             ent = Entity.Delete; break;
         // "Cancel" here and "cancel" further down both give Entity.Cancel.
         case "Cancel":             ent = Entity.Cancel; break;
         case "delete_all":
         case "DeleteAll":          ent = Entity.DeleteAll; break;
         case "extra_menu":
         case "ExtraMenu":          ent = Entity.ExtraMenu; break;
         case "hamburger":
         case "Hamburger":          ent = Entity.Hamburger; break;
         case "sync":               ent = Entity.Sync; break;
         case "EditReq":            ent = Entity.EditReq; break;
         case "escape":
         case "Escape":
         case "ButtonEscape":       ent = Entity.But_Escape; break;
         case "home":
         case "Home":               ent = Entity.Home; break;
         case "save":
         case "Save":               ent = Entity.Save; break;
         case "edit":               ent = Entity.Edit; break;
         case "EditMenu":
         case "edit_menu":          ent = Entity.EditMenu; break;
         case "DupLine":            ent = Entity.DupLine; break;

         // The clipboard pair maps to two different entities: "clipboard" to Entity.Clipboard and
         // "clipboard_2_plus" to Entity.Clipboard2plus.
         case "clipboard":          ent = Entity.Clipboard; break;
         case "clipboard_2_plus":   ent = Entity.Clipboard2plus; break;

         case "mouse":
         case "Mouse":              ent = Entity.Mouse; break;
         case "Del":
         case "del":                ent = Entity.Del; break;
         case "Undo":               ent = Entity.Undo; break;
         case "Redo":               ent = Entity.Redo; break;
         case "pan":
         case "Pan":                ent = Entity.Pan; break;
         case "Scroll":             ent = Entity.Scroll; break;
         case "Scroll_Horz":  
         case "ScrollHorz":         ent = Entity.ScrollHorz; break;
         case "MultiSel":           
         case "multi_sel":          ent = Entity.MultiSel; break;
         case "Waiting":            ent = Entity.Waiting; break;
         case "file_version_history": ent = Entity.FileVersions; break;

         case "Palm":               ent = Entity.Palm; break;

         case "Shift":              
         case "shift":              ent = Entity.Shift; break;
         case "QuitApp":            ent = Entity.QuitApp; break;
         case "Signin":             ent = Entity.Signin; break;
         case "Signout":            ent = Entity.Signout; break;
         case "File":               ent = Entity.File; break;
         case "SaveLg":             ent = Entity.SaveLg; break;
         case "Restore":            ent = Entity.Restore; break;
         case "ReadOnly":           ent = Entity.ReadOnly; break;
         case "Editable":           ent = Entity.Editable; break;
         case "ChatLg":             ent = Entity.ChatLg; break;
         case "Factor":             ent = Entity.Factor; break;
         case "Register":           ent = Entity.Register; break;
         case "Tools":              ent = Entity.Tools; break;
         case "Keyboard":           ent = Entity.Keyboard; break;
         case "keyboard":           ent = Entity.Keyboard; break;
         case "Settings":           ent = Entity.Settings; break;
         case "Window":             ent = Entity.Window; break;
         case "Cascade":            ent = Entity.Cascade; break;
         case "Tile":               ent = Entity.Tile; break;
         case "SideBySide":         ent = Entity.SideBySide; break;
         case "System":             ent = Entity.System; break;
         case "About":              ent = Entity.About; break;
         case "DebugFile":          ent = Entity.DebugFile; break;
         case "Reset":              ent = Entity.Reset; break;
         // "EmptySpc" gives the same Entity.EmptySpace as "EmptySpace" further down.
         case "EmptySpc":           ent = Entity.EmptySpace; break;
         case "PassEdit":           ent = Entity.PassEdit; break;
         case "cancel":             ent = Entity.Cancel; break;
         case "play_editor":        ent = Entity.PlayEditor; break;
         case "msgCld":             ent = Entity.MsgCloud; break;
         case "msgCldDel":          ent = Entity.MsgCloudDel; break;
         case "ZoomIn":
         case "zoom_in":            ent = Entity.ZoomIn; break;
         case "zoom_out":
         case "ZoomOut":            ent = Entity.ZoomOut; break;
         case "zoom_reset":
         case "ZoomReset":          ent = Entity.ZoomReset; break;
         case "User":               ent = Entity.User; break;
         case "Subscription":       ent = Entity.Subscription; break;

         // Notes
         case "Line":               ent = Entity.Line; break;
         case "Circle":             ent = Entity.Circle; break;
         case "UnitCircle":         ent = Entity.UnitCircle; break;
         case "Rectangle":          ent = Entity.Rectangle; break;
         case "Triangle_r":         ent = Entity.Triangle_r; break;
         case "Triangle_eq":        ent = Entity.Triangle_eq; break;
         // The name "Triangle_adj" gives Entity.Tri_adj, whose name differs from the key, so
         // search by the key string when tracing an icon.
         case "Triangle_adj":       ent = Entity.Tri_adj; break;
         case "Angle_adj":          ent = Entity.Angle_adj; break;
         case "Equation":           ent = Entity.Equation; break;
         case "Square":             ent = Entity.Square; break;
         case "FreeDraw":           ent = Entity.FreeDraw; break;
         case "Grid":               ent = Entity.Grid; break;
         case "NumLine":            ent = Entity.NumLine; break;

         case "Plus":               
         case "plus":               ent = Entity.Plus; break;

         case "add":
         case "Add":                ent = Entity.Add; break;
         case "delete_item":        ent = Entity.DeleteItem; break;
         case "reload":
         case "Reload":             ent = Entity.Reload; break;
         case "edit_1":             ent = Entity.Edit1; break;
         case "arrow_left":         ent = Entity.ArrowLeft; break;
         case "arrow_right":        ent = Entity.ArrowRight; break;
         // The arrow-key names in snake case give the same entities as "KeyUp", "KeyDown",
         // "KeyLeft" and "KeyRight" further down.
         case "arrow_key_up":       ent = Entity.KeyUp; break;
         case "arrow_key_down":     ent = Entity.KeyDown; break;
         case "arrow_key_right":    ent = Entity.KeyRight; break;
         case "arrow_key_left":     ent = Entity.KeyLeft; break;

         case "par_add":    ent = Entity.AddParens; break;
         case "par_delete": ent = Entity.DeleteParens; break;

         // "Color_Outline" and "ColorOutline" are two keys for one entity; "color_clear" further
         // down maps there too.
         case "Color_Outline":      ent = Entity.Color_Outline; break;
         case "ColorOutline":       ent = Entity.Color_Outline; break;

         case "InsertRow":          ent = Entity.InsertRow; break;
         case "InsertAbove":        ent = Entity.InsertAbove; break;
         case "InsertBelow":        ent = Entity.InsertBelow; break;
         case "InsertDrawing":      ent = Entity.InsertDrawing; break;

         case "check":              ent = Entity.Check; break;
         case "ButtonSend":         
         case "send":               ent = Entity.But_Send; break;
         case "eye":                ent = Entity.Eye; break;
         case "checkbox":           ent = Entity.Checkbox; break;
         case "checkbox_filled":    ent = Entity.CheckboxFilled; break;
         case "checkbox_empty":     ent = Entity.CheckboxEmpty; break;
         case "Person":             ent = Entity.Person; break;
         case "contacts_256":       ent = Entity.SharePeople; break;
         case "Contacts":           ent = Entity.Contacts; break;

         case "font_c": 
         // Key names and entity names do not line up one-to-one. "Color_Button" gives
         // Entity.Color_Highlight here, while "color_filled" further down gives
         // Entity.Color_Button. Check this table before reusing a name.
         case "Color_Button":
         case "ColorHighlight":     ent = Entity.Color_Highlight; break;
         case "op_menu":            ent = Entity.OpMenu; break;
         case "matrix_menu":
         case "MatrixMenu":         ent = Entity.MatrixMenu; break;
         case "help":               ent = Entity.Help; break;
         // Lowercase "reset" and capitalised "Reset" above both give Entity.Reset.
         case "reset":              ent = Entity.Reset; break;
         case "RowColor_1":         ent = Entity.RowColor_1; break;
         case "RowColor_2":         ent = Entity.RowColor_2; break;
         case "RowColor_3":         ent = Entity.RowColor_3; break;
         case "RowColor_4":         ent = Entity.RowColor_4; break;
         case "RowColor_5":         ent = Entity.RowColor_5; break;
         case "CellColor_1":        ent = Entity.CellColor_1; break;
         case "CellColor_2":        ent = Entity.CellColor_2; break;
         case "CellColor_3":        ent = Entity.CellColor_3; break;
         case "CellColor_4":        ent = Entity.CellColor_4; break;
         case "CellColor_5":        ent = Entity.CellColor_5; break;
         case "FontColor_1":        ent = Entity.FontColor_1; break;
         case "FontColor_2":        ent = Entity.FontColor_2; break;
         case "FontColor_3":        ent = Entity.FontColor_3; break;
         case "FontColor_4":        ent = Entity.FontColor_4; break;

         case "B_icon_circle":      ent = Entity.B_icon_circle; break;
         case "NewPage":            ent = Entity.NewPage; break;
         case "DelPage":            ent = Entity.DelPage; break;

         // "DeleteItem" gives the same entity as "delete_item" above.
         case "DeleteItem":         ent = Entity.DeleteItem; break;
         case "Space":              ent = Entity.Space; break;
         case "EmptySpace":         ent = Entity.EmptySpace; break;
         case "Disconnected":       ent = Entity.Disconnected; break;

         case "CkBxUnCkd":          ent = Entity.ChkBoxUnChecked; break;
         case "Help":               ent = Entity.Help; break;
         case "DirWin":             ent = Entity.DirWin; break;
         case "DirWin_Open":        ent = Entity.DirWin_Open; break;
         case "DirWin_Cld":         ent = Entity.DirWin_Cld; break;
         case "DirWin_CldOpen":     ent = Entity.DirWin_CldOpen; break;
         case "Upload":             ent = Entity.Upload; break;
         case "Trash":              ent = Entity.Trash; break;
         case "enter":              ent = Entity.Enter; break;
         case "backspace":          ent = Entity.BackSpace; break;
         case "cascade":            ent = Entity.Cascade; break;
         case "tile":               ent = Entity.Tile; break;
         case "color_filled":       ent = Entity.Color_Button; break;
         case "Bug":                ent = Entity.Bug; break;
         case "download":           ent = Entity.Download; break;

         // Brackets and Calipers.
         case "bracket_menu":       ent = Entity.BrackDelete; break;
         case "bracket_bot":        
         case "BrackBot":           ent = Entity.BrackBot; break;
         case "bracket_top":        
         case "BrackTop":           ent = Entity.BrackTop; break;
         case "BrackDelete":        ent = Entity.BrackDelete; break;

         case "Ellipse":
         case "ellipse":            ent = Entity.Ellipse; break;
         // "LineNote" and "rectangle_menu" both give Entity.LineNote, not Entity.RectangleMenu.
         case "LineNote":   
         case "rectangle_menu":     ent = Entity.LineNote; break;
         case "LineNote_dashed":    ent = Entity.LineNote_dashed; break;
         // The suffixes map as follows: "_1" gives ArrowStart, "_2" gives Arrows and "_12" gives
         // ArrowEnd. The dashed variants keep their own entities.
         case "LineNote_1":         ent = Entity.LineNote_ArrowStart; break;
         case "LineNote_2":         ent = Entity.LineNote_Arrows; break;
         case "LineNote_12":        ent = Entity.LineNote_ArrowEnd; break;
         case "LineNote_1_dashed":  ent = Entity.LineNote_1_dashed; break;
         case "LineNote_2_dashed":  ent = Entity.LineNote_2_dashed; break;
         case "LineNote_menu":      ent = Entity.LineNote_menu; break;
         case "RectangleNote":      ent = Entity.RectangleNote; break;
         case "RectangleMenu":      ent = Entity.RectangleMenu; break;
         case "color_clear":        ent = Entity.Color_Outline; break;
         case "RowColor_menu":      ent = Entity.RowColor_menu; break;
         case "CellColor_menu":     ent = Entity.CellColor_menu; break;
         case "FontColor_menu":     ent = Entity.FontColor_menu; break;

         case "HideShapes":         ent = Entity.HideShapes; break;
         case "Hide":               ent = Entity.Hide; break;
         case "EllipseLeader":      ent = Entity.EllipseLeader; break; 
         case "RectangleLeader":    ent = Entity.RectangleLeader; break;
         case "BrackTopLeader":     ent = Entity.BrackTopLeader; break; 
         case "BrackBotLeader":     ent = Entity.BrackBotLeader; break;
         case "tool_tip":           ent = Entity.ToolTipTgl; break;
         case "hide_lines":         ent = Entity.HideLines; break;

         case "camera":             ent = Entity.Camera; break;
         // "list" gives Entity.ListReset.
         case "list":               ent = Entity.ListReset; break;

         case "ctrl_r":             ent = Entity.Ctrl_R; break;
         case "restore":            ent = Entity.Restore; break;
         case "trash":              ent = Entity.Trash; break;
         case "empty_trash":        ent = Entity.EmptyTrash; break;
         case "deg":                ent = Entity.Deg_But; break;
         case "rad":                ent = Entity.Rad_But; break;
         case "KeyboardOff":        ent = Entity.KeyboardOff; break;
         case "dir_back":           ent = Entity.DirBack; break;
         case "home_folder":        ent = Entity.HomeFolder; break;
         case "ShiftLock":          ent = Entity.ShiftLock; break;
         case "Lock":               ent = Entity.Lock; break;

         case "Dots_horz":          ent = Entity.Dots_horz; break;
         case "Dots_vert":          ent = Entity.Dots_vert; break;
         case "Dots_45":            ent = Entity.Dots_45; break;
         case "Dots_135":           ent = Entity.Dots_135; break;
         case "FontColor_def":      ent = Entity.FontColor_def; break;

         case "KeyUp":              ent = Entity.KeyUp; break;
         case "KeyDown":            ent = Entity.KeyDown; break;
         case "KeyLeft":            ent = Entity.KeyLeft; break;
         case "KeyRight":           ent = Entity.KeyRight; break;
         case "Playback_Home":      ent = Entity.Playback_Home; break;
         case "Playback_End":       ent = Entity.Playback_End; break;

         case "SharePeople":        ent = Entity.SharePeople; break;

         // "dir_win1_open" is a second key for Entity.DirWin_Open, alongside "DirWin_Open".
         case "dir_win1_open":      ent = Entity.DirWin_Open; break;

         // use open file icon for databook icon.
         case "FileIcon":           ent = Entity.But_FileOpen; break;

         case "row_inc":            ent = Entity.RowInc; break;
         case "row_dec":            ent = Entity.RowDec; break;

         case "HideSections":       ent = Entity.HideSections; break;
         case "HideNotes":          ent = Entity.HideNotes; break;

         case "LineNote_Arc":       ent = Entity.LineNote_Arc; break;


         // Any unmatched name is reported through an assertion that includes the name. If that
         // call returns, ent is still null and null is returned, so callers must handle a null
         // entity.
         default:
            DebugStuff.MyDebug.DoAssert(false, DebugStuff.Global.sprintf("Must handle all icon's here, got: '{0}'", icon_str), //NoLocalize
             "getEntityForIcon", //NoLocalize
             "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 764);
            break;
      }
      return ent;
   }

   public static void setShowPW_icon(string indent, 
    bool showPW, MyControl_Button _myShowPWBut)
   {
      // Chooses the icon for a show-password toggle: true gives Entity.EyeLine and false gives
      // Entity.Eye.
      if (showPW)
      {
         // Both branches go through the null-checked MyControl_Button overload of setButton_icon,
         // so a null button makes this a no-op.
         setButton_icon(indent, _myShowPWBut, Entity.EyeLine);
      }
      else
      {
         setButton_icon(indent, _myShowPWBut, Entity.Eye);
      }
   }

   public static void setButton_icon(string indent, 
    MyControl_Button but, ML.EntityPair ent)
   {
      // Every step is null-conditional, so a null button, a missing view stack or a missing child
      // node makes this statement do nothing instead of throwing. The entity is set before the
      // resize below, so the node already holds the new icon when it is sized.
      but?.myVS?.GetChild_myNode()
       ?.setMyEntity(indent, ent);
      // Sizes the stack's single child to the button's full size; for example, a 48x48 button
      // gives a 48x48 icon node. This statement has its own null checks, so it still runs when the
      // child-node lookup above found nothing.
      but?.myVS?.SetChildSingleNodeSize(indent, 
       new MySize(but.myW,but.myH));
   }

   // Creates an Icon with a Text center-justified, under the Icon.
   public static void setTxt_Icons_vert(string indent, object label_or_button, 
    int _H,
    string str1, ML.EntityPair ent1 = null, 
    string str2 = null, ML.EntityPair ent2 = null, 
    string str3 = null, MySize margins = null)
   {
      // Only a MyControl_Button is laid out below. For any other object every but?. chain does
      // nothing.
      MyControl_Button but = null;
      MyControl_Label label = null;
      if (label_or_button is MyControl_Button)
      {
         but = (label_or_button as MyControl_Button);
      }
      else if (label_or_button is MyControl_Label)
      {
         label = (label_or_button as MyControl_Label);
      }

      // Blanks the button's own text, then clears its stack and makes it top-down. The icon row
      // therefore sits above the text row, and calling this again replaces the rows rather than
      // adding more.
      but?.setMyText("");
      MyView_Stk myVS = but?.getMyVS();
      but?.getMyVS()?.ClearList(indent, false);
      but?.getMyVS()?.SetOrientation(eStkDir.Vert_TopDown);

      // The first row holds only ent1 and gets a fixed height of half of _H. For example, _H = 64
      // gives a 32-pixel icon row; integer division rounds odd values down, so 65 also gives 32.
      string xml = ML.mrow(
       ML.mo(ent1));
      MyBase myBase = ML.MakeFromXml(indent, xml);
      myBase.Set_fixed_Height(indent, _H/2);
      but?.getMyVS()?.myAddChild(indent, myBase);

      // The second row is built from str2 and has no fixed height, so layout decides its height.
      xml = ML.mrow(
       ML.mo(str2));
      myBase = ML.MakeFromXml(indent, xml);
      but?.getMyVS()?.myAddChild(indent, myBase);

      // Defaults are x = 2 and y = 4, and Windows raises y to 10. The iOS test runs last, so it
      // decides y if both platform flags are set.
      int margin_x = 2;
      int margin_y = 4;
      if (APP.isWin)
      {
         margin_y = 10;
      }
      if (APP.isIOS)
      {
         margin_y = 4;
      }
      // Outer margins take both values; inner margins keep the same x with a zero y.
      if ((but != null) && (but.getMyVS() != null))
      {
         but.getMyVS().myMargins = new MySize(margin_x, margin_y);
         but.getMyVS().myInnerMargins = new MySize(margin_x, 0);
      }

      // Layout is recalculated last, after both rows and the margins are in place, so the computed
      // size includes all of them.
      but?.getMyVS()?.CalcSizeLayout(indent, 
       eDebug.Turn_Off, false, false, false, false, false,
       "setTxt_Icons_vert",
       "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs",
       865);
   }

   // Use this one if there is random text and images.
   // Creates an Icon with a Text center-justified, under the Icon.
   public static void setTxt_Icons(string indent, 
    object label_or_button, 
    string str1, ML.EntityPair ent1 = null, 
    string str2 = null, ML.EntityPair ent2 = null, 
    string str3 = null, MySize margins = null)
   {
      // Builds one mrow from up to five pieces in the fixed order str1, ent1, str2, ent2, str3.
      // Strings that fail APP.isValid and null entities are skipped. Example: str1 "Save" with
      // ent1 Entity.Save gives mrow(mo("Save") + mo(Entity.Save)), with the text before the icon
      // in the row.
      string sMLA_str = "";
      if (APP.isValid(str1))
      {
         sMLA_str += ML.mo(str1);
      }
      if (ent1 != null)
      {
         sMLA_str += ML.mo(ent1);
      }

      if (APP.isValid(str2))
      {
         sMLA_str += ML.mo(str2);
      }
      if (ent2 != null)
      {
         sMLA_str += ML.mo(ent2);
      }

      if (APP.isValid(str3))
      {
         sMLA_str += ML.mo(str3);
      }

      // If every piece was skipped, the row wraps an empty string.
      sMLA_str = ML.mrow(sMLA_str);
      MyControl_Button but = null;
      MyControl_Label label = null;
      // The argument may be a button or a label; any other type leaves both null, and the rest of
      // the method then does nothing to it.
      if (label_or_button is MyControl_Button)
      {
         but = (label_or_button as MyControl_Button);
      }
      else if (label_or_button is MyControl_Label)
      {
         label = (label_or_button as MyControl_Label);
      }
      // Clearing first means repeated calls replace the content. The button and the label each get
      // their own MakeFromXml result, so no node is shared between two parents.
      but?.getMyVS()?.ClearList(indent, false);
      label?.getMyVS()?.ClearList(indent, false);
      but?.getMyVS()?.myAddChild(indent, ML.MakeFromXml(indent, sMLA_str));
      label?.getMyVS()?.myAddChild(indent, ML.MakeFromXml(indent, sMLA_str));

      int margin_x = 2;
      int margin_y = 4;
      // A margins argument overrides the defaults, but the platform checks below run after it and
      // replace margin_y. For example, margins (5,8) ends as (5,2) on Windows and (5,4) on iOS;
      // margins.H survives only on other platforms.
      if (margins != null)
      { // defaults from eStkDir.Vert_TopDown
         margin_x = margins.W;
         margin_y = margins.H;
      }
      if (APP.isWin)
      {
         margin_y = 2;
      }
      if (APP.isIOS)
      {
         margin_y = 4;
      }
      if ((but != null) && (but.getMyVS() != null))
      {
         but.getMyVS().myMargins = new MySize(margin_x, margin_y);
         but.getMyVS().myInnerMargins = new MySize(margin_x, 0);
      }
      if ((label != null) && (label.getMyVS() != null))
      {
         label.getMyVS().myMargins = new MySize(margin_x, margin_y);
         label.getMyVS().myInnerMargins = new MySize(margin_x, 0);
      }

      // Each control runs its own layout pass only if it exists and has a view stack.
      but?.getMyVS()?.CalcSizeLayout(indent, 
       eDebug.Turn_Off, false, false, false, false, false,
       "setTxt_Icons",
       "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs",
       926);
      label?.getMyVS()?.CalcSizeLayout(indent,
       eDebug.Turn_Off, false, false, false, false, false,
       "setTxt_Icons",
       "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs",
       927);
   }

   // Use this one if there is random text and images.
   // Makes a stack so that the button style can be changed without messing
   // up. Caller can get the MyStack and add it to the form.
   public static MyStack setTxt_Icons_MyStk(string indent, 
    string str1, ML.EntityPair ent1 = null, 
    string str2 = null, ML.EntityPair ent2 = null, 
    string str3 = null, MySize margins = null)
   {
      // Uses the same markup rules as setTxt_Icons, but places the result in a new horizontal,
      // centred stack built on every call. Nothing existing is cleared, and the caller owns the
      // returned stack.
      MyStack ret_myStack = new MyStack(indent, "icons_entity", null, true,
       eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);
      string sMLA_str = "";
      if (APP.isValid(str1))
      {
         sMLA_str += ML.mo(str1);
      }
      if (ent1 != null)
      {
         sMLA_str += ML.mo(ent1);
      }

      if (APP.isValid(str2))
      {
         sMLA_str += ML.mo(str2);
      }
      if (ent2 != null)
      {
         sMLA_str += ML.mo(ent2);
      }

      if (APP.isValid(str3))
      {
         sMLA_str += ML.mo(str3);
      }
      // As above, an all-empty input still yields an mrow around an empty string.
      sMLA_str = ML.mrow(sMLA_str);
      ret_myStack.myAddChild(indent, ML.MakeFromXml(indent, sMLA_str), false, -1, false);

      int margin_x = 2;
      int margin_y = 4;
      if (margins != null)
      { // defaults from eStkDir.Vert_TopDown
         margin_x = margins.W;
         margin_y = margins.H;
      }
      // On Windows this helper uses y = 6, which differs from the other two layout helpers. iOS is
      // checked last and gives 4.
      if (APP.isWin)
      {
         margin_y = 6;
      }
      if (APP.isIOS)
      {
         margin_y = 4;
      }

      ret_myStack.myMargins = new MySize(margin_x, margin_y);
      ret_myStack.myInnerMargins = new MySize(margin_x, 0);
      // The stack is not yet part of any form, so it is measured through a temporary view stack.
      // The caller therefore receives it with its size already calculated.
      MyView_Stk.calcSizeLoc_withTempVS(indent, ret_myStack);

      return ret_myStack;
   }

   // Currently buttons can only add one icon.
   public static void setButton_icon(string indent, 
    MyDiagButton but, ML.EntityPair ent)
   {
      // Unlike the MyControl_Button overload, this has no null checks and no resize. A null button
      // or a null child node throws NullReferenceException, and the node keeps its previous size.
      but.GetChild_myNode()
       .setMyEntity(indent, ent);
   }

   public static MyStack makeStackforIcon(string indent, ML.EntityPair icon)
   {
      // A null icon gives a null stack, so callers can pass an optional icon straight through.
      if (icon == null)
      {
         return null;
      }

      // The icon is stretched horizontally twice over: by the stretch_h markup attribute and by
      // setIsStretched_h on the field. The MyTextField is returned as the MyStack result.
      MyXml xml = new MyXml(ML.mo(icon, MyForms.stretch_h));
      MyTextField txt = new MyTextField(indent, "form_icon", xml, null, true, null);
      txt.setIsStretched_h();
      return txt;
   }

   public static MyStack makeStackforSpace(string indent)
   {
      // Builds a horizontal, centred stack holding one text field. The Space entity sits inside
      // two nested right-aligned rows and carries the match attribute.
      MyStack ret_stk = new MyStack(indent,
       "Stk_space_", null, true,
       eStkDir.Horz_LeftRight, eHorzAlign.Center);

      MyXml xml = new MyXml(ML.mrow(ML.mrow(ML.mo(Entity.Space, MyForms.match), MyForms.right), MyForms.right));
      MyTextField txt = new MyTextField(indent, "space", xml, null, true, null);
      ret_stk.myAddChild(indent, txt);
      return ret_stk;
   }

   public static MyStack makeStackfromString(string indent, 
    string str, eHorzAlign horz = eHorzAlign.Left)
   {
      MyXml xml = null;
      MyTextField txt = null;
      try
      {
         // There are three layouts. Any horz value other than Right or Center uses the final
         // left-aligned branch.
         if (horz == eHorzAlign.Right)
         {
            if (str == "")
            {
               // Each branch replaces an empty string with one space before building markup.
               str = " "; // Zero lined strings are not allowed
            }
            xml = new MyXml(ML.mrow(ML.mstring(str, MyForms.match), MyForms.right));
            txt = new MyTextField(indent, "txt", xml, null, true, null);
            // The right and left branches use the message margins and zero inner margins. The
            // centre branch sets no margins, so the field keeps its defaults.
            txt.myMargins = new MySize(SysConst.kDef_Mrg_Msg_X, SysConst.kDef_Mrg_Msg_Y);
            txt.myInnerMargins = new MySize(0, 0);
            txt.myHorzAlign = eHorzAlign.Right;
            txt.myVertAlign = eVertAlign.Center;
            // Alignment is set on both the field and its child node, so the text inside lines up
            // the same way as the field. A missing child node is skipped.
            MyNode mc = txt.GetChild_myNode();  // set for child
            if (mc != null)
            {
               mc.myHorzAlign = eHorzAlign.Right;
            };
            // Only the right layout docks its field to the right.
            txt.setDocked_Right();
         }
         else if (horz == eHorzAlign.Center)
         {
            if (str == "")
            {
               str = " "; // Zero lined strings are not allowed
            }
            xml = new MyXml(ML.mrow(ML.mstring(str, MyForms.match), MyForms.center));
            txt = new MyTextField(indent, "txt", xml, null, true, null);
            txt.myHorzAlign = eHorzAlign.Center;
            txt.myVertAlign = eVertAlign.Center;
            MyNode mc = txt.GetChild_myNode();  // set for child
            if (mc != null)
            {
               mc.myHorzAlign = eHorzAlign.Center;
            };
         }
         else
         {
            if (str == "")
            {
               str = " "; // Zero lined strings are not allowed
            }
            // The left layout combines match and left on the string and also left-aligns the row.
            xml = new MyXml(ML.mrow(ML.mstring(str, 
             MyForms.match + MyForms.left), MyForms.left));
            txt = new MyTextField(indent, "txt", xml, null, true, null);
            txt.myMargins = new MySize(SysConst.kDef_Mrg_Msg_X, SysConst.kDef_Mrg_Msg_Y);
            txt.myInnerMargins = new MySize(0, 0);
            txt.myHorzAlign = eHorzAlign.Left;
            txt.myVertAlign = eVertAlign.Center;
            MyNode mc = txt.GetChild_myNode();  // set for child
            if (mc != null)
            {
               mc.myHorzAlign = eHorzAlign.Left;
            };
         }
      }
      catch (Exception ex)
      {
         // Any exception during building is logged together with the markup, and the method
         // returns null. Callers must handle a null result.
         DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0}  xml: '{1}'", indent, xml.ToString()),
          false,
          "makeStackfromString",
          "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 1036);
         DebugStuff.Global.DumpException_no_Assert(ex, indent, 
          "makeStackfromString",
          "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 1037);
         txt = null;
      }
      return txt;
   }

   public static bool CheckHoverTime(string indent, object control,
    MyPoint lastHoverPt, int delta_ms)
   {
      // Returns true while a tool tip is showing, or when the bitmap's hover timer reports that it
      // started one. delta_ms is the elapsed time in milliseconds supplied by the caller.
      bool doingHover = false;
      if (control == null)
      {
         // Output below is printed only when APP.Debug_Hover is set; it does not change the
         // result.
         if (APP.Debug_Hover)
         {
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} control is null", indent),
             false, "CheckHoverTime",
             "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 1050);
         }
         // A null control ends hover handling in the app and returns false.
         APP.Forms_MouseHover_Stop(indent);
         return doingHover;
      }

      // A control that is not a MyControl_BitMap returns false without stopping hover handling.
      if (!(control is MyControl_BitMap))
      {
         if (APP.Debug_Hover)
         {
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  (control is not a MyControl_BitMap)  ",
             indent, Dynamics.NamedPtr(control)),
             false, "CheckHoverTime",
             "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 1056);
         }
         return doingHover;
      }

      MyControl_BitMap myBit = (MyControl_BitMap)control;
      // When tool tips are disabled in the settings form, this returns false before any timing is
      // checked.
      if (MyForms.Form_Settings.isCkd_DisableToolTips)
      {
         return doingHover;
      }

      if (APP.Debug_Hover)
      {
         DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  lastHoverPt {2}     {3}              delta_ms: {4}",
          indent, Dynamics.NamedPtr(control), lastHoverPt.ToString(), myBit.myToolTip, delta_ms),
          false, "CheckHoverTime",
          "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 1067);
      }

      // Reads the class-level flags myToolTipIsOn and leave_myToolTipIsOn. While a tip is on and
      // the leave flag is not set, this branch returns true even when it turns the tip off, so no
      // second tip can start in the same call.
      if (myToolTipIsOn && !leave_myToolTipIsOn)
      {
         if (APP.Debug_Hover)
         {
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  myToolTipsIsOn   delta_ms {2}",
             indent, myBit.NamedPtr, delta_ms),
             false, "CheckHoverTime",
             "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 1073);
         }

         // Once delta_ms exceeds APP.HoverTime_ms, diagnostics are turned off on every form and
         // hover handling is stopped.
         if (delta_ms > APP.HoverTime_ms)
         {
            if (APP.Debug_Hover)
            {
               DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  Tip is on for 2 seconds, turn off    '{2}'",
                indent, myBit.NamedPtr, myBit.myToolTip),
                false, "CheckHoverTime",
                "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 1076);
            }

            TurnDiags_Off_allForms(indent,
             "CheckHoverTime",
             "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 1077);
            APP.Forms_MouseHover_Stop(indent);
         }

         doingHover = true;
         return doingHover;   // Only one local tool tip at a time
      }

      // With no tip on, a new tip is considered only after more than 1000 ms. A delta of 1500 asks
      // the bitmap's timer, while 1000 or 800 returns false.
      if (delta_ms > 1000)
      {
         if (APP.Debug_Hover)
         {
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  lastHoverPt {2}     {3}              delta_ms: {4}",
             indent, Dynamics.NamedPtr(control), lastHoverPt.ToString(), myBit.myToolTip, delta_ms),
             false, "CheckHoverTime",
             "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 1084);
         }

         // The bitmap decides whether a tip is shown for this point and delay.
         if (myBit.BM_doMouseHoverTimer(indent, lastHoverPt, delta_ms))
         {
            doingHover = true;
         }
      }
      else if (APP.Debug_Hover)
      {  
         // delta too small, just ignore
         DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}      delta too small:  {1}",
             indent, myBit.NamedPtr),
             false, "CheckHoverTime",
             "C:\\Users\\dev_user\\TMA\\__nTrunk__\\Shared\\Forms\\FormsLayout.cs", 1090);
      }
      return doingHover;
   }
  
   public static bool SetCloudFailedMessage(string indent,
      string msg1, string msg2 = "", string msg3 = "")
   {
      // Only the topmost form is considered, and only a sign-in or home form receives the
      // messages. For any other form, or no form, the messages are dropped. The method always
      // returns true, so its result says nothing about delivery.
      MyFormType myForm = MyForms.getTopInstance(indent);
      if (myForm != null)
      {
         if (myForm is Form_Signin)
         {
            (myForm as Form_Signin).addMessage(indent, msg1, msg2, msg3);
         }
         if (myForm is Form_Home)
         {
            (myForm as Form_Home).addMessage(indent, msg1, msg2, msg3);
         }
      }
      return true;
   }

            
}  // end MyForms
        
#endregion    // end FormsStuff
}  // end namespace FenvaTra
