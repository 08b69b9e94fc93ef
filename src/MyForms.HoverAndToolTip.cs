/*
 * Finds which form or control lies under the pointer, sends hover handling to it, and builds and
 * clears tooltip content and state for toolbar buttons. doControlMouseHover first compares the new
 * point with Forms_Pt to decide whether an open tooltip should close. Otherwise it looks up the
 * target through GetControlAtPt and calls that control's BM_doMouseHover. GetControlAtPt_recur
 * descends from a form through Controls, converting the point into each container's own
 * coordinates; ptRel_ToControl_recur goes the other way, subtracting each parent panel's offset.
 * Tooltip on/off state and the last handled hover time live in lazily created static get_set
 * wrappers, and myToolTip_turnOff resets the tooltip flags and the APP hover tracking fields
 * together.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Management.Instrumentation;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;

using DebugStuff;
using FenvaTra;
using TMA_Cloud;

using static DebugStuff.Global;

namespace FenvaTra
{
    public partial class MyForms
    {
        //====================================

        // GetControlAtPt:
        //====================================
        private static bool GetControlAtPt_recur( string indent,
                                                  object control,
                                                  MyPoint pt,             // pt is relative to  pt zero at the current control.myRect()
                                                  ref object ret)
        {
            // NOTE NOTE this get both forms and all controls the forms contains.
            if( control == null)
            {   MyDebug.DPrint( sprintf( "{0} (control == null)   {1}", indent, pt.ToString()));
                // A null entry ends this branch of the search without touching ret, so any match
                // the caller already recorded survives.
                return false;
            }

            // Recursive hit test: each branch checks pt against the candidate's myRect and records
            // a hit in ret. For forms and panels it also sets ctrl and new_pt so the loop at the
            // end searches their children. A child that matches overwrites ret, so the deepest hit
            // wins; a panel stays in ret when none of its children contain the point, even though
            // the call then returns false. Label, Button, TextBox, TextEditor and BitMap return
            // true on a visible hit, which stops the sibling loop in every caller.
            MyRectangle myRect = new MyRectangle();
            Control ctrl = null;            
            MyPoint new_pt = new MyPoint();

            if( control is MyFormType)
            {   MyFormType fm = (MyFormType)control;
                myRect = fm.myRect;

                if( debug_ControlAtPt)
                {   MyDebug.DPrint( sprintf( "{0}check: {1} in {2}      for {3}", indent, pt.ToString(), myRect.ToString(), fm.NamedPtr));
                }

                // A form that doesn't contain pt ends the search at once and its children are
                // never visited, whereas a panel that misses just falls through to the final
                // return false.
                if( myRect != null && myRect.Is_In( pt))
                {
                    // Only the vertical offset is removed for forms: for a form whose myRect Y is
                    // 30, pt (40, 100) becomes (40, 70) for its children, while X stays in the
                    // incoming base.
                    ret = fm;
                    ctrl = fm;
                    // we intentionally use this control not parent's pt base
                    new_pt = new MyPoint( pt.X, pt.Y - myRect.Y);
                    if( debug_ControlAtPt)
                    {
                        MyDebug.DPrint( sprintf( "{0}ret: {1} ", indent, fm?.NamedPtr));
                    }
                }
                else
                {   return false;
                }
            }
            else if( control is MyControl_Panel)
            {
                MyControl_Panel cp = (MyControl_Panel)control;
                myRect = cp.myRect;
                // myRect is relative to Parent ctrl, we want this relative to current control's pt base;
                // call is going to check the myControls within.

                if( debug_ControlAtPt)
                {
                    MyDebug.DPrint( sprintf( "{0}check: {1} in {2}      for {3}", indent, pt.ToString(), myRect.ToString(), cp.NamedPtr));
                }

                // Panels also require isVisible, so a hidden panel and everything inside it are
                // skipped, because ctrl stays null and no child search runs.
                if( myRect != null && myRect.Is_In( pt) && cp.isVisible())
                {
                    ret = cp;
                    ctrl = cp;
                    // The children's myRect values are relative to this panel, so both offsets are
                    // removed: for a panel at (20, 30), pt (50, 80) becomes (30, 50) in the child
                    // loop.
                    new_pt = new MyPoint( pt.X - myRect.X, pt.Y - myRect.Y);
                    if( debug_ControlAtPt)
                    {
                        MyDebug.DPrint( sprintf( "{0}ret: {1} ", indent, cp?.NamedPtr));
                    }
                }
            }
            else if( control is MyControl_ListView)
            {
                MyControl_ListView cd = (MyControl_ListView)control;
                myRect = cd.myRect;
                if( debug_ControlAtPt)
                {
                    MyDebug.DPrint( sprintf( "{0}check: {1} in {2}      for {3}", indent, pt.ToString(), myRect.ToString(), cd.NamedPtr));
                }

                // ctrl stays null in this branch, so after a hit the list view's own Controls are
                // not searched and the call ends at the final return false with ret set.
                if( myRect.Is_In( pt) && cd.isVisible())
                {
                    ret = cd;
                    if( debug_ControlAtPt)
                    {
                        MyDebug.DPrint( sprintf( "{0}ret: {1} ", indent, cd?.NamedPtr));
                    }
                }
            }
            else if( control is MyControl_Label)
            {
                MyControl_Label cp = (MyControl_Label)control;
                if( debug_ControlAtPt)
                {
                    MyDebug.DPrint( sprintf( "{0}check: {1} in {2}      for {3}", indent, pt.ToString(), myRect.ToString(), cp.NamedPtr));
                }

                myRect = cp.myRect;
                if( myRect.Is_In( pt) && cp.isVisible())
                {
                    ret = cp;
                    if( debug_ControlAtPt)
                    {
                        MyDebug.DPrint( sprintf( "{0}ret: {1} ", indent, cp?.NamedPtr));
                    }
                    return true;
                }
            }
            else if( control is MyControl_Button)
            {
                MyControl_Button cp = (MyControl_Button)control;

                myRect = cp.myRect;
                if( debug_ControlAtPt)
                {
                    MyDebug.DPrint( sprintf( "{0}check: {1} in {2}      for {3}", indent, pt.ToString(), myRect.ToString(), cp.NamedPtr));
                }
                
                if( myRect.Is_In( pt) && cp.isVisible())
                {
                    ret = cp;
                    if( debug_ControlAtPt)
                    {
                        MyDebug.DPrint( sprintf( "{0}ret: {1} ", indent, cp?.NamedPtr));
                    }
                    return true;
                }
            }
            else if( control is MyControl_TextBox)
            {
                MyControl_TextBox cp = (MyControl_TextBox)control;
                myRect = cp.myRect;
                if( debug_ControlAtPt)
                {
                    MyDebug.DPrint( sprintf( "{0}check: {1} in {2}      for {3}", indent, pt.ToString(), myRect.ToString(), cp.NamedPtr));
                }

                if( myRect.Is_In( pt) && cp.isVisible())
                {
                    ret = cp;
                    if( debug_ControlAtPt)
                    {
                        MyDebug.DPrint( sprintf( "{0}ret: {1} ", indent, cp?.NamedPtr));
                    }
                    return true;
                }
            }
            else if( control is MyControl_TextEditor)
            {   MyControl_TextEditor cp = (MyControl_TextEditor)control;
                myRect = cp.myRect;

                if( debug_ControlAtPt)
                {
                    MyDebug.DPrint( sprintf( "{0}check: {1} in {2}      for {3}", indent, pt.ToString(), myRect.ToString(), cp.NamedPtr));
                }

                if( myRect.Is_In( pt) && cp.isVisible())
                {
                    ret = cp;
                    if( debug_ControlAtPt)
                    {
                        MyDebug.DPrint( sprintf( "{0}ret: {1} ", indent, cp?.NamedPtr));
                    }
                    return true;
                }
            }
            else if( control is MyControl_BitMap)
            {   MyControl_BitMap cp = (MyControl_BitMap)control;
                myRect = cp.myRect;

                if( debug_ControlAtPt)
                {
                    MyDebug.DPrint( sprintf( "{0}check: {1} in {2}      for {3}", indent, pt.ToString(), myRect.ToString(), cp.NamedPtr));
                }

                if( myRect.Is_In( pt) && cp.isVisible())
                {
                    ret = cp;
                    if( debug_ControlAtPt)
                    {
                        MyDebug.DPrint( sprintf( "{0}ret: {1} ", indent, cp?.NamedPtr));
                    }
                    return true;
                }
            }
            else
            {   // control not found, but continue searching in next level

                if( debug_ControlAtPt)
                {
                    MyDebug.DPrint( sprintf( "{0}not found: ", indent));
                }
            }

            // search for controls
            if( ctrl != null)
            {
                // Children are tried in Controls order, and the first one that returns true ends
                // the search, so where children overlap, the earlier one in the collection takes
                // the hit.
                foreach( object oc in ctrl.Controls)
                {
                    // The indent grows by four spaces per level, so the debug trace shows the
                    // depth of each check in the control tree.
                    if( GetControlAtPt_recur( indent + "    ", oc, new_pt, ref ret))
                        return true;
                }
            }
            return false;
        }       // GetControlAtPt_recur:

        // ptRelativeToControl:
        //====================================
        public static MyPoint ptRelativeToControl( string indent, object control, MyPoint pt)
        {   return ptRel_ToControl_recur( indent, control, pt);
        }
        /// <summary>
        /// Converts a point into the coordinates of control by walking up the myPanel chain and
        /// subtracting each parent panel's myX and myY in turn; the control's own position is not
        /// subtracted. For example, pt (100, 50) with a parent panel at (20, 10) inside another
        /// panel at (5, 5) becomes (80, 40) and then (75, 35). The walk stops at the first object
        /// that isn't one of the listed control types or whose myPanel is null, and a null control
        /// returns the point unchanged.
        /// </summary>
        static MyPoint ptRel_ToControl_recur( string indent, object control, MyPoint newPt)
        {
            if( control == null)
                return newPt;
            MyControl_Panel parentPnl = null;

            if( control is MyControl_Panel)
            {
                parentPnl = ((MyControl_Panel)(control)).myPanel;
            }
            else if( control is MyControl_ListView)
            {
                parentPnl = ((MyControl_ListView)(control)).myPanel;
            }
            else if( control is MyControl_Label)
            {
                parentPnl = ((MyControl_Label)(control)).myPanel;
            }
            else if( control is MyControl_Button)
            {
                parentPnl = ((MyControl_Button)(control)).myPanel;
            }
            else if( control is MyControl_TextBox)
            {
                parentPnl = ((MyControl_TextBox)(control)).myPanel;
            }
            else if( control is MyControl_TextEditor)
            {
                parentPnl = ((MyControl_TextEditor)(control)).myPanel;
            }
            else if( control is MyControl_BitMap)
            {
                parentPnl = ((MyControl_BitMap)(control)).myPanel;
            }

            if( parentPnl != null)
            {
                if( APP.Debug_Hover)
                {
                    MyDebug.DPrint( sprintf( "{0} {1}     {2}", indent, newPt.ToString(), parentPnl.NamedPtr_rect));
                }
                // The subtraction happens before the recursive call, so offsets are removed from
                // the innermost panel outward, and the result of the last level is returned
                // unchanged up the chain.
                newPt = new MyPoint( newPt.X - parentPnl.myX, newPt.Y - parentPnl.myY);
                newPt = ptRel_ToControl_recur( indent, parentPnl, newPt);
            }

            return newPt;
        }

        /// <summary>
        /// Created on first access, so the static wrapper exists before any get or set reaches it.
        /// APP.Debug_Hover is read only at that moment and passed to the constructor; later changes
        /// to it do not recreate the wrapper.
        /// </summary>
        static get_set<long> ___lastHoverTimeHandled
        {   get
            {   if( this___lastHoverTimeHandled == null)
                {   this___lastHoverTimeHandled = new get_set<long>( APP.Debug_Hover);
                }
                return this___lastHoverTimeHandled;
            }
        }
        public static long lastHoverTimeHandled
        {   get { return ___lastHoverTimeHandled.get; }
        }

        /// <summary>
        /// Stores t through the wrapper, which also receives the indent, and returns whatever the
        /// wrapper's set returns.
        /// </summary>
        public static long setlastHoverTimeHandled( string indent, long t)
        {   
            long ret = ___lastHoverTimeHandled.set( indent, t);
            return ret;
        }

        //====================================
        public static MyRectangle getRectFrom_Pts( MyPoint pt0, MyPoint pt1)
        {   MyRectangle rect = MyRectangle.getRectFor2Pts( pt0, pt1);
            // Callers take absolute values of Width and Height, so only the size of the move
            // between the two points matters, not its direction.
            return rect;
        }


        /// <summary>
        /// Created lazily in the same way as the hover time wrapper, with the Debug_Hover value
        /// current at first access.
        /// </summary>
        static get_set<bool> ___myToolTipIsOn
        {   get
            {   if( this___myToolTipIsOn == null)
                {   this___myToolTipIsOn = new get_set<bool>( APP.Debug_Hover);
                }
                return this___myToolTipIsOn;
            }
        }
        public static bool myToolTipIsOn
        {   get { return ___myToolTipIsOn.get; }
        }

        /// <summary>
        /// Besides the flag, ToolTipOn_At is stamped with MyClk.CurrentRunTime when the tooltip
        /// turns on and reset to 0 when it turns off, so the two change together whenever this
        /// setter is used.
        /// </summary>
        public static bool setmyToolTipIsOn( string indent, bool t)
        {   
            bool ret = ___myToolTipIsOn.set( indent, t);

            if( t)
                ToolTipOn_At = MyClk.CurrentRunTime();
            else
                ToolTipOn_At = 0;
            return ret;
        }

        //==================================
        //====================================
        public static void doControlMouseHover( string indent, Object top, MyPoint pt)
        {
            // While a tooltip is shown, the move is measured from Forms_Pt, which this path
            // doesn't update, so it is the distance from where hover was last handled. If
            // kHeaderButton_H were 20, a move of 25 across and 20 down (sum 45 > 40) would close
            // the tooltip. The method returns either way, so no new hit test runs until the
            // tooltip is off.
            if( myToolTipIsOn)
            {   MyRectangle rect = getRectFrom_Pts( Forms_Pt, pt);
                if( Math.Abs( rect.Width) + Math.Abs( rect.Height) > SysConst.kHeaderButton_H*2)
                {   MyDebug.DPrint( sprintf( "{0} turn off as we've moved: {1}", indent, rect.ToString()));
                    myToolTip_turnOff( indent);
                }

                if( APP.Debug_Hover)
                {
                    MyDebug.DPrint( sprintf( "{0}  myToolTipIsOn    pt: {1}     ", indent, pt.ToString()));
                }
                return;
            }

            MyRectangle Rect = getRectFrom_Pts( Forms_Pt, pt);
            // Forms_Pt is updated before the lookup, so the next call measures movement from this
            // point.
            Forms_Pt = pt;
            
            if( myToolTipIsOn)
            {
                if( Math.Abs( Rect.Width) + Math.Abs( Rect.Height) <= 4) 
                {   MyDebug.DPrint( sprintf( "{0} Ignore minor hover delta: {1}", indent, Rect.ToString()));
                    return;
                }
            }

            // Only the four types tested below receive BM_doMouseHover. Any other object returned
            // here gets no hover call, and the method simply ends.
            object control = GetControlAtPt( indent, top, pt);

            if( control != null)
            {
                if( control is MyControl_Panel)
                {
                    ((MyControl_Panel)control).BM_doMouseHover( indent, pt);
                    return;
                }
                if( control is MyControl_BitMap)
                {
                    ((MyControl_BitMap)control).BM_doMouseHover( indent, pt);
                    return;
                }
                if( control is MyControl_Label)
                {
                    ((MyControl_Label)control).BM_doMouseHover( indent, pt);
                    return;
                }
                if( control is MyControl_ListView)
                {
                    ((MyControl_ListView)control).BM_doMouseHover( indent, pt);
                    return;
                }
            }
            else
            {   
                MyDebug.DPrint( sprintf( "{0}not in control: {1}", indent, control.NamedPtr()));
            }   
        }   // doControlMouseHover:

        //====================================
        //====================================
        public static void get_ShareFileDir_tc( string indent, MyButtonTip.ToolTip_Contents tc)
        {
            // Fills the rows of the LiveShare folder tooltip. Rows 1 and 3 have their string part
            // nulled, so those rows carry only a text-and-icon stack, while row 4 has only
            // strings. stack_2 embeds the current login's UserName, and no other field of tc is
            // touched.
            tc.strs_1 = null;
            tc.stack_1 = setTxt_Icons_MyStk( indent, "  [", Entity.DirWin_ShCldOpen, " LiveShare ]", null);

            tc.strs_2 = createToolTips( "These files belong to users that have user", "", "", "", "", "", "", "");

            tc.stack_2 = setTxt_Icons_MyStk( indent, "  " + MyCntx.Current_Login.UserName + " in the Contacts Page [ ", Entity.Contacts_lg, " ]");

            tc.strs_3 = null;
            tc.stack_3 = setTxt_Icons_MyStk( indent, "  LiveShare list, and also have [", Entity.ShareFile_lg, " ] set ");

            tc.strs_4 = createToolTips( "on the right side of a File's Header-bar.");
        }

        //====================================
        //====================================
        public static MyButtonTip.ToolTip_Contents onToolTip_state( string indent, MyControl_Button button, 
                                                                    MyColor color = null, string[] tips = null,
                                                                    bool getTips = false)        
        {
            // Builds tooltip contents and the disabled state for a toolbar button by matching it
            // by reference against the known static buttons of each form. All text fields are
            // reset first, so only what the matching branch sets is used. With getTips false, most
            // branches build no text, and only the disabled flag and color can change. Debug_local
            // is a fixed false switch for the trace prints.
            bool Debug_local = false;
            
            MyButtonTip.ToolTip_Contents tc = new MyButtonTip.ToolTip_Contents( indent, button);
            tc.strs = null;
            tc.strs_1 = null;
            tc.stack_1 = null;
            tc.strs_2 = null;
            tc.stack_2 = null;
            tc.strs_3 = null;
            tc.stack_3 = null;
            tc.strs_4 = null;

            if( button == Form_Picker._myFsOpenBut)
            {
                MyFileInfo curDir = MyFilePicker.getMyPicker().getCurrentDir( indent);

                // The offline flag only matters when no user is connected: working offline keeps
                // this button's disabled tip away unless the picker is at the top level or in the
                // trash directory.
                if( ( !xCloud.isConnected_User( null) && !Form_Signin.workingOffline)
                ||  MyFilePicker.isAtTopLevel( indent) || MyFilePicker.isTrashDir)
                {
                    if( Debug_local)
                    {   MyDebug.DPrint( sprintf( "{0} disabled here B1.      {1}", indent, button.NamedPtr));
                    }
                    // This branch only supplies the "Disabled" tip text when getTips is set;
                    // tc.disabled and tc.color are not assigned here.
                    if( getTips)
                    {
                        tc.strs = createToolTips( button.myToolTip, "Disabled: ", "No modifications or editing ", "", "", "", "", "");
                    }
                }
            }
            else if( button == Form_Picker._myFsNewFileBut
            ||       button == Form_Picker._myFsNewDirBut
            ||       button == Form_Picker._myFsCopyBut
            ||       button == Form_Picker._myFsPasteBut
            ||       button == Form_Picker._myFsDeleteBut
            ||       button == Form_Picker._myFsRenameBut
            )
            {
            }
            else if( button == Form_Editor._myHomeBut
                ||   button == Form_Profile._myHomeBut
                ||   button == Form_Register._myHomeBut
                ||   button == Form_Settings._myHomeBut
                ||   button == Form_Signin._myHomeBut
                ||   button == Form_Picker._myHomeBut
                ||   button == Form_Editor._myContactsBut
                ||   button == Form_Picker._myContactsBut
                )
            {
                // Home and Contacts buttons are disabled whenever xCloud reports no connected
                // user, whether or not tips are requested, and are drawn in the disabled font
                // color. Form_Signin.workingOffline is not consulted in this branch.
                MyFileInfo dir = MyFilePicker.getMyPicker().getCurrentDir( indent);

                if( !xCloud.isConnected_User(null))
                {
                    if( getTips)
                    {
                        // The tip names the offline user from Form_Signin.user_workingOffLine
                        // after the button's own myToolTip text.
                        tc.strs = createToolTips( button.myToolTip, "Disabled: ", MyForms.Form_Signin.user_workingOffLine + " is offline.", "", "", "", "", "");
                    }
                    if( Debug_local)
                    {
                        MyDebug.DPrint( sprintf( "{0} checking for dir:      {1}", indent, dir.ToString()));
                    }

                    if( Debug_local)
                    {   
                        MyDebug.DPrint( sprintf( "{0} disabled here H.1      {1}", indent, button.NamedPtr));
                    }

                    tc.disabled = true;
                    tc.color = SysConst.kDef_Button_Disabled_FontColor;
                }
            }
            else if( button == Form_Register._myRldBut)
            {
                if( getTips)
                {   tc.strs = createToolTips( "Reload the current ", "list from the cloud", "","", "", "","", "");
                }
            }
            else if( button == Form_Register._mySyncUsersBut)
            {
                if( getTips)
                {   tc.strs_1 = createToolTips( "This button will combine both lists together. ", "Typically used by teachers to provide distribution of", "", "", "", "", "", "");
                }
                if( getTips)
                {   tc.stack_1 = setTxt_Icons_MyStk( indent, "  homework and test files via:  [ ", Entity.DirWin_Cld, " " + MyCntx.Current_Login.NickName + ":Files ]");
                }
                if( getTips)
                {   tc.stack_2 = setTxt_Icons_MyStk( indent, "  At the same time, the [", Entity.ShareFile_lg, " LiveShare ] list");
                }
                if( getTips)
                {   tc.strs_3 = createToolTips( "provides access to the teachers shared files for teaching purposes.", "", "", "", "", "", "", "");
                }
            }
            else if( button == Form_Register._myFilesBut)
            {
                // Each line checks getTips on its own, so with getTips false none of these rows is
                // built. The text rows and icon stacks are set in pairs, and the stacks name the
                // current login's NickName.
                if( getTips)      tc.strs_1 = createToolTips( "Setting this will manage the list of users ", "", "", "", "", "", "", "");
                if( getTips)      tc.stack_1 = setTxt_Icons_MyStk( indent, "  with access to our [ ", Entity.kDir_Ent, " " + MyCntx.Current_Login.NickName + ":Files ] "); 
                if( getTips)      tc.strs_2 = createToolTips( "These users can then access these files ", "", "", "", "", "", "", "");
                if( getTips)      tc.stack_2 = setTxt_Icons_MyStk( indent, "  via the  [ ", Entity.DirWin_Cld_lg, " " + MyCntx.Current_Login.NickName + ":Files ] folder");
                if( getTips)      tc.strs_3 = createToolTips( "at the Top level the TMA File Manager.", "To give a user Edit privilege to", "", "", "", "", "", "");
                if( getTips)      tc.stack_3 = setTxt_Icons_MyStk( indent, " [ ", Entity.DirWin_Cld_lg, " " + MyCntx.Current_Login.NickName + ":Files ] set the [ ", Entity.CheckboxFilled_lg, " En ] checkbox.");
            }
            else if( button == Form_Register._myShareFilesBut)
            {
                if( getTips)      tc.strs_1 = createToolTips( "Setting this will manage the list of users", "", "", "", "", "", "", "");
                if( getTips)      tc.stack_1 = setTxt_Icons_MyStk( indent, "   with access to our local files with [", Entity.ShareFile_lg, " ] set.");

                if( getTips)      tc.strs_2 = createToolTips( "These users can then access these files ", "", "", "", "", "", "", "");
                if( getTips)      tc.stack_2 = setTxt_Icons_MyStk( indent, "  via the [", Entity.ShareFile_lg, " LiveShare ]  folder.");
                if( getTips)      tc.strs_3 = createToolTips( "of their TMA File Manager.", "", "", "", "", "", "", "");
            }
            else if( button == Form_Register._myUser_DelAllBut)
            {
                // The tip describes whichever list the register form currently shows: the
                // LiveShare list when current_group_is_sharefile is set, otherwise the user's
                // Files list.
                if( MyForms.Form_Register.current_group_is_sharefile)
                {
                    if( getTips)      tc.stack_1 = setTxt_Icons_MyStk( indent, "  Clear the full [", Entity.ShareFile_lg, " LiveShare ] list.");
                    if( getTips)      tc.strs_2 = null;
                    if( getTips)      tc.stack_2 = setTxt_Icons_MyStk( indent, "  These users can access our files with [", Entity.ShareFile_lg, " ] set.");
                    if( getTips)      tc.strs_3 = createToolTips( "This is typically done when starting new classes.", "New student's user names can be entered into the list.", "from an external copy/paste to our text box.", "", "", "", "", "");
                }
                else
                {
                    if( getTips)      tc.strs = null;
                    if( getTips)      tc.strs_1 = null;
                    if( getTips)      tc.stack_1 = setTxt_Icons_MyStk( indent, "  Clear the full [ ", Entity.kDir_Ent, " " + MyCntx.Current_Login.NickName + ":Files ] user list.");
                    if( getTips)      tc.strs_2 = createToolTips( "As we are connected, files will", "be saved to the cloud. ", "", "", "", "", "", "");
                    if( getTips)      tc.strs_3 = createToolTips( "This is typically done when starting new classes.", "New student's user names can be entered into the list.", "from an external copy/paste to our text box.", "", "", "", "", "");
                }
            }
            else if( button == Form_Register._myUser_SaveBut)
            {
                if( getTips)      tc.strs = createToolTips( "Save both lists  (" + kCmdCtrl + "-S)", "", "", "", "", "", "", "");
            }
            else if( button == Form_Register._myPasteClipboard)
            {
                if( getTips)      tc.strs = createToolTips( "Paste (" + kCmdCtrl + "-V) user names from an external copy.", "Example: Word or Excel spreadsheet. ", "Note that all these accounts will be created, but will", "require later verification on first login. ", "", "", "", "");
            }
            else if( button == Form_Register._myEnableUserBut)
            {
                if( getTips)      tc.strs = createToolTips( "Setting this flag will set the users to be added as Enabled.", "These users will be editors of ", "", "", "", "", "", "");
                if( getTips)      tc.strs_1 = null;
                if( getTips)      tc.stack_1 = setTxt_Icons_MyStk( indent, "  [ ", Entity.kDir_Ent, " " + MyCntx.Current_Login.NickName + ":Files ]");
                if( getTips)      tc.strs_2 = createToolTips( "Note that all these accounts will be created, but will", "require later verification on first login. ", "", "", "", "", "", "");
            }
            else if( button == Form_Editor._myUndoBut        
               || button == Form_Editor._myRedoBut
               || button == Form_Editor._myDegBut 
               || button == Form_Editor._myDelBut
               || button == Form_Editor._myPasteBut
               || button == Form_Editor._myGroupBut
               || button == Form_Editor._myDuplicateBut
               || button == Form_Editor._myReplRedLineBut
               || button == Form_Editor._mySelectShapeBut
               || button == Form_Editor._myShapesBut
               || button == Form_Editor._myClearColorsBut 
               || button == Form_Editor._myRowColorsBut
               || button == Form_Editor._myCellColorsBut 
               || button == Form_Editor._myFontColorsBut 
               || button == Form_Editor._myOpMenuBut)
            {
                // Editor buttons get a completely new tc from Form_Editor, discarding the reset
                // object built above; the tips fallback below still applies to the returned
                // object.
                tc = Form_Editor.getContentsEditButtons( indent, button, getTips);
            }

            // When APP.isValid rejects what the branch left in tc.strs, the caller's tips replace
            // it. Because tips defaults to null, a button with no branch text and no tips may end
            // up with a null main tip.
            if( !APP.isValid( tc.strs))
            {   tc.strs = tips;
            }

            if( tc.disabled && APP.Debug_Paint)
            {
                MyDebug.DPrint( sprintf( "{0}{1} is disabled", indent, button.NamedPtr));
            }

            return tc;
        }   // onToolTip_state:        

        //==================================
        //====================================
        public static bool myToolTip_turnOff( string indent)
        {   bool ret = false;
            // Only when a form has an open tooltip dialog does this close it and clear the on
            // flag, which also zeroes ToolTipOn_At. It then drops the tooltip point and the
            // mouse-down-hold flag and returns true.
            if( APP.Form_WithOpenTTDiag != null)
            {   if( APP.Debug_Timers || APP.Debug_Hover)
                {   MyDebug.DPrint_whereFrom( sprintf( "{0}  {1} ", indent, APP.Forms_LastTip));
                }
                APP.Form_WithOpenTTDiag = null;
                // Form_WithOpenTTDiag is already null when doToolTip_Off runs, so that call does
                // not find the dialog still recorded on APP.
                doToolTip_Off( indent);
                setmyToolTipIsOn( indent, false);
                APP.Forms_MouseHover_TT_Pt = null;
                APP.MouseDownHold_ToolTip = false;
                ret = true;
            }
            // The hover tracking fields are reset on both paths, so even with no tooltip open, the
            // next hover starts from zero ticks, no control, no tooltip point and no touch hold.
            APP.setForms_Hover_atTicks( indent, 0);
            APP.setForms_Hover_Control( indent, null);
            APP.setMouseTT_atPt( indent, null);
            APP.Form_WithOpenTTDiag = null;
            APP.DD__setTouchHoldDownAt( indent, 0);
            return ret;
        }   // myToolTip_turnOff:
    }
}
