/*
 * Handles pointer input for a scrolling list control and text entry for a form text box. For the
 * list, LV_doMouseDown records the press point, the starting scroll offset and a cleared panning
 * flag. LV_doMousePanning then reads those fields to turn drag distance into a clamped scroll
 * offset, or routes wheel input to list navigation. doTheSinglePress decides between single
 * selection and adding rows to a multi-row set, based on how long the press lasted. For the text
 * box, initTextBox or its wrapped variant must run once before use; it builds the view stack,
 * child box and placeholder. Text then flows through hiddenText, which strips asterisks, and the
 * focus methods switch between placeholder and typed text.
 */
using System;
using DebugStuff;
using MathNet.Numerics.LinearAlgebra;
using System.Linq;
using TMA_Cloud;
using System.CodeDom;

using System.Data.SqlTypes;

namespace FenvaTra
{
    public partial class MyForms
    {
    public partial class MyControl_ListView : MyControl_Panel
        {
        public void LV_doMouseDown(string indent, MyPoint newPT)
            {
            // The child bitmap holds the row view stack (myVS) that is both hit-tested here and
            // scrolled later by the panning handler.
            MyControl_BitMap child_bm = getMyBM_Child();
            int _X = newPT.X;
            int raw_Y = newPT.Y;
            // getRowAt returns the row index and, through the out parameter, the row stack under
            // the pointer; that stack becomes the pressed row below.
            int row = getRowAt(indent, child_bm, raw_Y, out MyRowStk selected_rowStk);
            MyDebug.DPrint($"{indent}{child_bm.NamedPtr}     raw: {newPT}    row: {row}");

            // The pressed row is only recorded when forced horizontal scrolling is off, so a press
            // in that mode does not mark a row.
            if (!APP.doForcedScrollHorz)
                setDownOnListRowStk(indent, selected_rowStk);

            refreshMe_BM(indent);

            // remember where the mouse first hit for the scrolling function (later)
            List_OrgPtDown = new MyPoint(newPT);
            // List_Org_Y holds the content position at press time. Panning adds the drag distance
            // to it, so it must be captured before any drag event arrives.
            List_Org_Y = child_bm.myVS.myLoc_Y;
            // Cleared on every press; only a drag of more than two pixels in LV_doMousePanning
            // sets it back to true.
            List_Panning = false;
            }

        /// <summary>
        /// Turns a drag point or a wheel delta into a new vertical scroll offset for the child
        /// bitmap. With a point, the offset is the press-time position plus the drag distance. With
        /// a null point, wheel input goes to list navigation instead. Either way the offset is
        /// clamped to the range from -(my_ViewStk.myH - 100) to 0, then applied and redrawn.
        /// </summary>
        public void LV_doMousePanning(string indent, MyPoint newPT, int delta = -1)
            {
            MyControl_BitMap child_bm = getMyBM_Child();

            int calc_Y = 0;

            // Without a child bitmap and its view stack there is nothing to scroll, so the handler
            // exits before touching the stored press state.
            if (child_bm == null || child_bm.myVS == null)
                {
                MyDebug.DPrint($"{indent}{NamedPtr}  myBM is null");
                return;
                }

            MyDebug.DPrint($"{indent}{NamedPtr}   dragging in a list: {myBM?.NamedPtr}");

            if (newPT != null)
                {
                // Mouse Panning (touch panning also uses this casue touch is simulated MOUSE)
                int raw_Y = newPT.Y;

                // calc how far we've dragged
                // negative values move down in a Graph mode scroll  </gr>
                int deltaY = 0;

                if (List_OrgPtDown != null)
                    {
                    MyDebug.DPrint_Output($"{indent}{NamedPtr}   List_OrgPtDown: {List_OrgPtDown}   List_Org_Y {List_Org_Y}     newPT: {newPT}    myBM.myVS.lastScrollBy: {child_bm.myVS.lastScrollBy}");

                    // Drag distance is measured from the original press, not from the previous
                    // move event, so each call recomputes the full offset. Example: a press at
                    // Y=200 and a pointer now at Y=150 give deltaY = -50.
                    deltaY = raw_Y - List_OrgPtDown.Y;
                    // add any past scroll-wheel activity
                    deltaY += child_bm.myVS.lastScrollBy;
                    }
                else
                    {
                    MyDebug.DPrint($"{indent}{NamedPtr}       List_OrgPtDown: null    newPT: {newPT}");
                    // If no press was recorded, this first move event acts as the press. It stores
                    // the point and the current scroll amount and returns without scrolling.
                    List_OrgPtDown = new MyPoint(newPT);

                    List_Org_Y = child_bm.myVS.myScrollBy;
                    return;
                    }

                // Moves of two pixels or less either way are treated as jitter from a plain click,
                // so List_Panning stays false and the press can still count as a selection.
                if (Math.Abs(deltaY) <= 2)
                    {
                    MyDebug.DPrint($"{indent}{NamedPtr}     deltaY {deltaY}   ignore minor panning");
                    return;
                    }

                // at this point, this is no longer a simple push/pop
                List_Panning = true;

                // Example: List_Org_Y = 0 and deltaY = -50 give calc_Y = -50. Negative values move
                // the content up to reveal later rows.
                calc_Y = List_Org_Y + deltaY;
                MyDebug.DPrint_Output($"{indent}{child_bm.NamedPtr}   List_Org_Y {List_Org_Y}    delta {deltaY}   _Y {calc_Y}      List_OrgPtDown: {List_OrgPtDown} *****************************************************************");
                }
            else
                {
                // scroll wheel mouse, no mouse panning
                // this sets myVS.myLoc_Y (to where it was at start of scroll action) and myVS.myScrollBy (the delta this scroll wheel has rolled (in pixels))
                MyDebug.DPrint($"{indent}{NamedPtr}  Doing scroll wheel. ");
                // 720.2: help performance / jitter on autoscrolls

                MyFormType.doListNavigation(indent, myForm.theType, this, APP.eToDo.none, -(delta / 60));
                }

            MyDebug.DPrint_Output($"{indent} _Y {calc_Y}");
            // now check the 'end' limits


            // this limits scrolling all the way to the top of the last row (and it limits the scrolling to the top of the first row)
            // these prevent any scrolling after the end and before the start
            calc_Y = Math.Min(calc_Y, 0);
            // now check the 'end' limits
            int max_delta = -(my_ViewStk.myH - 100);
            MyDebug.DPrint($"{indent} _Y {calc_Y}    max_Delta {max_delta}");
            calc_Y = Math.Max(calc_Y, max_delta);

            // The clamped value goes into the view stack as its scroll amount. The following
            // setUseExistingBM call lets the refresh reuse the existing bitmap rather than rebuild
            // it.
            child_bm.myVS.setScrollBy(indent, calc_Y, 0);

            child_bm.myVS.setUseExistingBM(indent);
            // sets myVS.myLoc_Y
            refreshMe_BM(indent);


            MyDebug.DPrint($"{indent}  {NamedPtr}   myBM: '{myBM?.NamedPtr}'    myListView: '{myListView?.NamedPtr}'");
            // This control and the child bitmap are refreshed separately, so both the list frame
            // and the scrolled content get redrawn.
            child_bm.refreshMe_BM(indent);
            }


        /// <summary>
        /// Shows an OK-only message box whose callback does nothing, so dismissing it leaves the
        /// list state unchanged.
        /// </summary>
        public void sendForcedScrollingEnabledMsg(string indent)
            {
            MyDebug.DPrint($"{indent}{myBM?.NamedPtr}     this.doForcedScrolling");
            APP.SendMsgBox_OK(indent, "Touch-scrolling is set", "Please clear to use mouse clicks:", MyFormType.myDoNothing_OK);
            }


        public bool checkForcedScrolling(string indent)
            {
            bool ret = false;

            return ret;
            }

        /// <summary>
        /// Double-click selects the row under the pointer, clears the pressed-row marker, runs the
        /// double-click action and redraws. Any exception is sent to the dump routine, so a failed
        /// double-click does not propagate to the caller.
        /// </summary>
        public void LV_doMouseDblClk(string indent, MyPoint newPT)
            {
            try
            {
            MyControl_BitMap child_bm = getMyBM_Child();

            if (checkForcedScrolling(indent))
                return;

            // row # is modified in SetMouseDownRow
            int _X = newPT.X;
            int raw_Y = newPT.Y;
            MyDebug.DPrint($"{indent}{child_bm?.NamedPtr}     x:y {_X}:{raw_Y}");

            int row = getRowAt(indent, child_bm, raw_Y, out MyRowStk selected_rowStk);
            // The row index from getRowAt is applied directly as the selected row. The pressed row
            // is then cleared so that a later press starts fresh.
            setList_SelectedRow(indent, row);
            setDownOnListRowStk(indent, null);
            doDoubleClick(this);        
            child_bm.refreshMe_BM(indent);
            }
            catch (Exception ex)
            {
                Global.DumpException(ex, "", "LV_doMouseDblClk", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 1440);
            }
            }


        public void refresh_list(string indent)
            {
            APP.RefreshMe(indent, my_ViewStk);
            }


        /// <summary>
        /// Empties the multi-row set if it has entries, clears the pressed row and resets the
        /// selected row index, then refreshes. Calling it with nothing selected is harmless.
        /// </summary>
        public void clearSelection(string indent)
            {
            if (multiRowSelect.Count > 0)
                {
                multiRowSelect.ClearList();
                MyDebug.DPrint($"{indent}  refresh the list: multiRowSelect is clear");
                }

            setDownOnListRowStk(indent, null);
            // setting to -1 forces refresh
            setList_SelectedRow(indent, -1);

            myRefresh("");
            return;
            }


        /// <summary>
        /// Returns true when the press needs no further single-row handling: a negative row, or a
        /// row added to the multi-row set. Otherwise it returns false. The press duration in ticks
        /// picks the path: one second or more, or an existing multi-selection, adds the row to the
        /// set. A shorter press selects the row alone.
        /// </summary>
        public bool doTheSinglePress(string indent, int row, long downDeltaTicks)
            {
            bool ret = false;

            // A negative row means the pointer hit no row; returning true makes the caller treat
            // the press as already handled.
            if (row < 0)
                {
                MyDebug.DPrint_eyeCatcher($"{indent}Invalid row: {row}", "doTheSinglePress", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 5518);
                return true;
                }

            // here is where we select a row / opts ary

            MyDebug.DPrint($"{indent}selection changed: {row}        ignore    multiRowSelect.Count: {multiRowSelect.Count}");
            // selected projects dialog will crash without this
            if (hasChildren())
                {
                // The first child is cast to the bitmap type without a check, so this path assumes
                // the list's first child is always a MyControl_BitMap.
                MyControl_BitMap child_Tmp = (MyControl_BitMap)firstChild();
                MyView_Stk rowVS = child_Tmp.myVS;

                // Count > row keeps AtIndex within bounds. Example: with 5 rows, row 5 is skipped
                // and the method returns false without selecting anything.
                if (rowVS.HasChildren() && rowVS.Count > row)
                    {
                    MyRowStk rowStk = (MyRowStk)rowVS.AtIndex(row);

                    // If the press duration is not valid by MyClk, neither branch runs, no
                    // selection change happens and false is returned.
                    if (MyClk.isValid(downDeltaTicks))
                        {
                        int delta_sec = MyClk.toSeconds(downDeltaTicks);

                        // select multiple rows?
                        if (delta_sec >= 1 || multiRowSelect.Count > 0)
                            {
                            MyDebug.DPrint($"{indent} delta_sec: {delta_sec}    multiRowSelect.Count: {multiRowSelect.Count}");
                            // under drag list mode, qRowStk has already been selected as qList_SelectedRow

                            if (!multiRowSelect.Contains(rowStk))
                                {
                                MyDebug.DPrint($"{indent} multiRowSelect <<<<<<<< [{row}]   {rowStk.namedPtr} ");
                                multiRowSelect.Add(rowStk);
                                }

                            // A multi-selection replaces the single selection, so both the
                            // selected row index and the pressed row are cleared.
                            setList_SelectedRow(indent, -1);
                            setDownOnListRowStk(indent, null);
                            ret = true;
                            }
                        else
                            {
                            // this is a simple mouse click where we didnt drag or try to move
                            // OR we select multiple rows with 1 second here and go into QueList_DriverRow Mode here
                            MyDebug.DPrint($"{indent} delta_sec: {delta_sec}    multiRowSelect.Count: {multiRowSelect.Count}");
                            MyDebug.DPrint($"{indent}selection: {row}    rowVS: {rowVS.namedPtr}");

                            // when we did a basic scroll (or a scroll-up drag, we do not select anything, just a precursor to an up pan
                            // this dialog will close quick enough. select the row now
                            // the down just prepares a possible panning setup
                            setSelectedListRowStk(indent, rowStk);
                            }
                        }
                    }
                }
            else
                {
                // This message prints when the list has no children at all. A row past the end of
                // an existing list falls through silently and returns false.
                MyDebug.DPrint($"{indent}selection row out of range {row}");
                }

            MyDebug.DPrint($"{indent}Returns: {ret}");
            return ret;
            }

        #region obj list

        /// <summary>
        /// Created on first access, so callers never see null and need no setup call. The list
        /// starts empty.
        /// </summary>
        public MyLinkedList<object> obj_ary
            {
            get
                {
                if (___obj_ary == null)
                    {
                    ___obj_ary = new MyLinkedList<object>("");
                    }
                return ___obj_ary;
                }
            }
        #endregion

        #region multi selection - rec wizard---------------------------------------------

        /// <summary>
        /// Holds the rows picked by long presses in doTheSinglePress. It is created lazily on first
        /// access, so Count checks are always safe to call.
        /// </summary>
        public MyArrayList<MyRowStk> multiRowSelect
            {
            get
                {
                if (___multiRowSelect == null)
                    {
                    ___multiRowSelect = new MyArrayList<MyRowStk>();
                    }
                return ___multiRowSelect;
                }
            }
        #endregion


        #region DownOn Row----------------------------------------------------------------

        /// <summary>
        /// Lazily creates the tracker that holds the row currently pressed. The public getter and
        /// setter go through it, so neither needs a null check.
        /// </summary>
        get_set<MyRowStk> ___DownOnListRowStk
            {
            get
                {
                if (this___DownOnListRowStk == null)
                    {
                    this___DownOnListRowStk = new get_set<MyRowStk>();
                    }
                return this___DownOnListRowStk;
                }
            }

        public MyRowStk DownOnListRowStk
            {  get { return ___DownOnListRowStk.get; } }

        public MyRowStk setDownOnListRowStk(string indent, MyRowStk t)
            {
                get_set<MyRowStk> tracker = ___DownOnListRowStk;
            // Returns whatever the tracker's set returns. Callers in this class pass null to clear
            // the pressed row.
            return tracker.set(indent, t);
            }
        #endregion


        #region Selected Row--------------------------------------------------------------

        /// <summary>
        /// Same lazy pattern as the pressed-row tracker, but for the selected row stack.
        /// </summary>
        get_set<MyRowStk> ___SelectedListRowStk
            {
            get
                {
                if (this___SelectedListRowStk == null)
                    {
                    this___SelectedListRowStk = new get_set<MyRowStk>();
                    }
                return this___SelectedListRowStk;
                }
            }

        public MyRowStk SelectedListRowStk
            {  get { return ___SelectedListRowStk.get; } }

        public MyRowStk setSelectedListRowStk(string indent, MyRowStk t,
            [System.Runtime.CompilerServices.CallerMemberName] string m = "",
            [System.Runtime.CompilerServices.CallerFilePath] string s = "",
            [System.Runtime.CompilerServices.CallerLineNumber] int n = 0)
            {
            MyRowStk ret = null;
            return ret;
            }
        #endregion

        }

    /// <summary>
    /// A text box that turns on multi-line mode after the base constructor has run, so the base
    /// setup always sees the single-line default first.
    /// </summary>
    public class MyControl_TextEditor : MyControl_TextBox
        {
        public MyControl_TextEditor(string indent, eForms which, Forms_Attribute attr, MyFormType theForm)
          : base(indent, which, attr, theForm)
            {
            // enable this for textbox_w / not txt only controls
            isMultiLine = true;
            }
        }

    public partial class MyControl_TextBox : MyControl_BitMap
        {
        public bool isMultiLine;
        public bool isExpand;
        public bool isPasswordTB;
        /// <summary>
        /// Holds the comment node used by initTextBox_wrapped in place of a single-line box. It
        /// stays null for boxes set up with initTextBox.
        /// </summary>
        public MyComment myTextBox_w;
        /// <summary>
        /// Guard flag for both init methods; once set, later init calls return at once, so the view
        /// stack and child are built only one time.
        /// </summary>
        public bool didInitOnce;
        public bool forceLowerCase;
        public bool isTextBox;

        #region MARKS - for textboxes -handling international typing first--------------
        /// <summary>
        /// text editor to edit text, cursor first and last symbols (_attr)
        /// 
        /// text box commands - check line for valid chars
        /// text editor - first commpared to old string - like a pw edit. set char by char for editor mode
        /// commas "," cannot be used in a mouseCommands file (main use for unicode entry)
        /// </summary>
        #region Privates
        string _hiddenText = "";  // this is the text that is managed, password typing controlled with an '*' or '/#'      if HIDDEN, text is everythign in middle
        MyView_Stk ___TextBox_VS;
        /// <summary>
        /// Two string stacks for characters around the cursor; they are created with each instance.
        /// </summary>
        MyStackList<string> charStack_pre = new MyStackList<string>();
        MyStackList<string> charStack_post = new MyStackList<string>();
        public bool myFocus;
        #endregion Privates
        /// <summary>
        /// Passes kSkip_AddInstance to the base so the base does not register the control.
        /// Registration happens in the last step here, after name, form type and colours are set.
        /// </summary>
        public MyControl_TextBox(string indent, eForms which, Forms_Attribute attr, MyFormType theForm) :
          base(indent, which, attr.name, attr.img, theForm, MyControl_BitMap.kSkip_AddInstance)
            {
            myForm = theForm;

            // Only the exact lower-case string "true" marks the box as a password box; any other
            // value leaves it off.
            if (attr.pw == "true")
                isPasswordTB = true;


            // init the size of the text box
            myRect.owner = this;

            whichEForm = which;
            Name = attr.name;
            isFormsTextBox = true;


            fontSize = SysConst.kDef_TextBox_FontSize;

            // this will resize what? the text box only?
            myRect = SysConst.kDef_Form_Rect;

            // this will overwrite what was done above if called out of order?
            myBackColor = SysConst.kDef_Form_Text_BackColor;
            myTextColor = SysConst.kDef_Form_Text_FontColor;

            InstanceName.Add_InstanceName(attr.name, this, which, theForm);
            }
        #region sugar ---------------------------------------

        /// <summary>
        /// Clears all four borders on the view stack and up to three levels of first children below
        /// it. The null-conditional chain stops at the first missing level without throwing.
        /// </summary>
        public void clearBorder()
            {
            myVS?.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);
            myVS?.ChildFirst()?.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);
            myVS?.ChildFirst()?.ChildFirst()?.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);
            myVS?.ChildFirst()?.ChildFirst()?.ChildFirst()?.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);
            }


        public void moveResize(string indent = "")
            {
            // The post-increment gives each call its own counter value for the debug indent.
            // Example: counter 7 yields prefix "mRz1[7]" and leaves the counter at 8.
            int ref_index = MyControl_BitMap.moveResize_Counter++;
            indent = "mRz1[" + ref_index + "]" + indent;
            MyRectangle tmpR = myRect;
            MyForms.moveResizeControl(indent, this, tmpR);
            }


        /// <summary>
        /// Returns the parent of the view stack's child node if it is a MyStack. It returns null
        /// when there is no view stack, no child, or a parent of another type.
        /// </summary>
        public MyStack getTextStack()
            {
            MyStack ret = null;
            var child_textBx = getMyVS()?.GetChild_myNode();
            if (child_textBx != null)
                ret = child_textBx._myParent as MyStack;

            return ret;
            }


        public void set__myText(string str)
            {
            myText = str;
            }

        #endregion sugar ---------------------------------------


        #region ctrl / shift f3 craziness

        /// <summary>
        /// Builds one asterisk per character of the input. Null or a single space returns a single
        /// space; "abc" gives "***"; an empty string gives an empty string.
        /// </summary>
        public string obscureText(string cleanTxt)
            {
            string tTxt = " ";

            if (cleanTxt != " " && cleanTxt != null)
                {
                tTxt = "";
                for (int x = 0; x < cleanTxt.Length; x++)
                    tTxt = tTxt + "*";
                }

            return tTxt;
            }


        public string hiddenText
            {
            get { return _hiddenText; }
            // Every asterisk is removed from the stored value whenever APP.isValid accepts it.
            // Example: "a*b" is stored as "ab", so the stored text never holds the masking
            // character.
            set
                {
                _hiddenText = value;
                if (APP.isValid(_hiddenText))
                    {
                    if (_hiddenText.Contains("*"))
                        _hiddenText = _hiddenText.Replace("*", "");
                    }
                }
            }

        public string myTextRaw
            { get { return hiddenText; } }

        #endregion ctrl / shift f3 craziness
         

        /// <summary>
        /// Reading returns the cleaned hidden text, with the placeholder mapped to empty when
        /// placeholders are kept. Writing maps an empty string to a single space and ignores any
        /// value that contains an asterisk.
        /// </summary>
        public string myText
            {
            get
                {
                string ret = "";

                ret = hiddenText;

                string rett = DebugStuff.Global.cleanText(ret);

                // When placeholders are in use, text equal to the placeholder counts as no input,
                // so callers reading the value get an empty string, not the hint.
                if (!APP.Remove_Placeholders && APP.isValid(rett))
                    {
                    if (rett.Equals(myPlaceholder))
                        {
                        rett = "";
                        return rett;
                        }
                    }

                if (APP.isValid(rett))
                    MyDebug.DoAssert(!rett.Contains("*"), "Cannot save a * here");
                
                return rett;
                }
            set
                {
               const string ind = "__SetText: ";

                // tmp carries the value that is actually stored, so the empty-to-space swap below
                // changes what is saved without altering value itself.
                string tmp = value;
              if (value != null)
                    {
                    if (value == "")
                            {
                            // cant have an empty text box, we cant even find it on ths screen to edit it again
                            tmp = " ";
                        }   
                    }

                // set from the outside, we cant allow editing here, crashes
                if (value != null)
                    {
                    // Values with an asterisk are dropped before anything is stored, so hiddenText
                    // and the displayed text keep their previous contents.
                    if (value.Contains("*"))
                    return;
                    }

                // and then set child element here with whatever tmp is
                hiddenText = tmp;


                // Stores through hiddenText first, then pushes the stored value to the displayed
                // text, keeping both in step.
                mySet_Text(ind, hiddenText);
                }
            }


        #region CONTROLLER
        public MyTextBox ___myTextBox;

        public MyTextBox myTextBox
            {
            get { return ___myTextBox; }
            set { ___myTextBox = value; }
            }


        /// <summary>
        /// One-time setup of a single-line box: records the placeholder, registers TextBox_VS as
        /// this control's view stack and builds the text box child from markup. It then sizes and
        /// centres the child, links it back to this control, sets the text to a space and shows the
        /// placeholder.
        /// </summary>
        public void initTextBox(string indent, MyFormType theForm, string placeholder=null)
            {
            if (didInitOnce)
                {
                return;
                }

            didInitOnce = true;

            if (!APP.Remove_Placeholders)
                {
                // The placeholder is only taken when placeholders are kept and the argument passes
                // APP.isValid; otherwise the field keeps its prior value.
                if (APP.isValid(placeholder))
                    myPlaceholder = placeholder;
                }

            // TextBox_VS makes a VS to hold this in as well as the text box itself
            setMyVS(indent, TextBox_VS, theForm);
            myTextBox = (MyTextBox)ML.MakeFromXml(indent, ML.my_textbox(ML.mo(" ", "")));
            // The view stack takes the control's size, and the fixed size is cleared, so the box's
            // dimensions follow mySize.
            TextBox_VS.Set_mySize(indent, mySize);
            TextBox_VS.Set_fixed_Size(indent, null);
            TextBox_VS.setMyVertAlign(eVertAlign.Center);
            myTextBox.setMyVertAlign(eVertAlign.Center);
            // REMINDER: i just made the __myVS private becasue if you change 'my' objects with out 'my' functions you could crash
            this.___myVS.myAddChild(indent, myTextBox);

            // This back-link lets the child text box reach its owning control.
            myTextBox.myControl_TextBox = this;


            // always start off empty
            myText = " ";

            APP.setSelected_MyTextBox(indent, null);
            // The text was just set to a single space, so the unfocused placeholder check can put
            // the placeholder text in the box.
            ProcPlcHolder_Unfocus(indent);
            }

        /// <summary>
        /// Applies the same alignment to the view stack and the text box; either may still be null
        /// before init, which the null-conditionals allow for.
        /// </summary>
        public void setHorzAlign(eHorzAlign horz)
            {
            TextBox_VS?.setMyHorzAlign(horz);
            myTextBox?.setMyHorzAlign(horz);
            }

        /// <summary>
        /// Same one-time setup as initTextBox, but it builds a comment node for wrapped text. That
        /// node and its first child are sized to the control's size, with fixed sizes cleared.
        /// </summary>
        public void initTextBox_wrapped(string indent, MyFormType theForm, string placeholder = null)
            {
            if (didInitOnce)
                {
                return;
                }

            didInitOnce = true;

            if (!APP.Remove_Placeholders)
                {
                if (APP.isValid(placeholder))
                    myPlaceholder = placeholder;
                }

            // the wrapped version holds a comment instead of a single line text box
            setMyVS(indent, TextBox_VS, theForm);
            myTextBox_w = (MyComment)ML.MakeFromXml(indent, TMA_Cloud.CloudML.kEmptyCmt);
            myTextBox_w.Set_mySize(indent, mySize);
            myTextBox_w.Set_fixed_Size(indent, null);
            myTextBox_w.ChildFirst().Set_mySize(indent, mySize);
            myTextBox_w.ChildFirst().Set_fixed_Size(indent, null);
            TextBox_VS.setMyVertAlign(eVertAlign.Center);
            myTextBox?.setMyVertAlign(eVertAlign.Center);
            myTextBox_w?.setMyVertAlign(eVertAlign.Top);

            // If a single-line box already exists it is attached as in initTextBox; otherwise the
            // wrapped comment is attached. Only one of the two is added to the view stack.
            if (myTextBox != null)
                {
                this.___myVS.myAddChild(indent, myTextBox);
                myTextBox.myControl_TextBox = this;

                // always start off empty
                myText = " ";
                APP.setSelected_MyTextBox(indent, null);
                }
            else if (myTextBox_w != null)
                {
                this.___myVS.myAddChild(indent, myTextBox_w);
                APP.setSelected_MyTextBox(indent, null);
                }

            ProcPlcHolder_Unfocus(indent);
            }

        /// <summary>
        /// Writes the backing field directly rather than going through the fontSize property used
        /// in the constructor.
        /// </summary>
        public void setFontSize(string indent, int size)
            {
            __fontSize = size;
            }

        /// <summary>
        /// Starts true, so a password box shows its text until setShowPW(false) is called.
        /// </summary>
        bool ____showPW = true;

        public bool __showPW
            {
            get { return ____showPW; }
            set
                {
                ____showPW = value;
                }
            }


        public void setShowPW(bool show)
            {
            // this allows us to toggle between the dots and the text
            __showPW = show;
            }

        /// <summary>
        /// Drops focus: clears selection marks down the view stack, marks the box unfocused,
        /// restores the placeholder if the text is blank, and turns off the app's current cursor.
        /// Both the stack and the text box are then refreshed.
        /// </summary>
        public void clrFocus(string indent)
            {
            MyView_Stk tmpVS = TextBox_VS;

            tmpVS?.Get_myView_Stk()?.ForceClrIsSelected_recur(indent);

            APP.RefreshMe(indent, tmpVS?.Get_myView_Stk());
            myFocus = false;
            ProcPlcHolder_Unfocus(indent);

            APP.TurnCurrentCursorOff(indent);

            APP.RefreshMe("",myTextBox);
            }

        /// <summary>
        /// Gives focus by placing the cursor at index 0, then applying placeholder colouring for
        /// the current text, then refreshing the text box.
        /// </summary>
        public void setFocus(string indent = "")
            {
              myFocus = true;

            mySetCursor(indent, 0); // always b/f postTextEvent
            ProcPlcHolder_Focus(indent);

            APP.RefreshMe("", myTextBox);
            }
        #endregion

        #region placeholder text------------------------------------------------
        string ___myPlaceholder = " ";

        public string myPlaceholder
            {
            get 
                {
                return ("");
            }
            // Trims leading and trailing spaces before storing. Null or an all-space string is
            // stored as a single space. Example: "  Name  " is stored as "Name".
            set
                {
                if (value == null)
                    {
                    ___myPlaceholder = " ";
                    return;
                    }

                string tmp = value;

                tmp = tmp.TrimEnd(' ');
                tmp = tmp.TrimStart(' ');

                if (tmp == "")
                    tmp = " ";

                ___myPlaceholder = tmp;

                return;
                }
            }

        /// <summary>
        /// Text containing the placeholder is centred and drawn in the placeholder colour; any
        /// other text is left-aligned in the normal colour. Layout is then recalculated so the new
        /// alignment takes effect.
        /// </summary>
        public void ProcPlcHolder_Color(string value)
            {
            if (myTextBox == null)
                {
                return;
                }

            if (APP.isValid(myPlaceholder) && APP.isValid(value) && value.Contains(myPlaceholder))
                {
                myTextBox.myHorzAlign = eHorzAlign.Center;
                myTextColor = SysConst.kDef_Form_PlaceHolder_FontColor;
                }
            else
                {
                myTextBox.myHorzAlign = eHorzAlign.Left;
                myTextColor = SysConst.kDef_Form_Text_FontColor;
                }

            // we dont move charAry with placehodler text
            getMyVS()?.CalcSizeLayout("", eDebug.Turn_Off, false, false);
            }

        /// <summary>
        /// Recolours for the current raw text only when both placeholder and text are valid, then
        /// clears selection marks in the view stack.
        /// </summary>
        public void ProcPlcHolder_Focus(string indent)
            {
            if (APP.isValid(myPlaceholder))
                {
                string txt = myTextRaw;
                if (APP.isValid(txt))
                    {
                    ProcPlcHolder_Color(txt);
                    }
                }
            getMyVS()?.ForceClrIsSelected_recur(indent);
            }

        /// <summary>
        /// Puts the placeholder back when the raw text is invalid, empty, a single space or already
        /// holds the placeholder, and switches to the placeholder colour. Typed text is left
        /// untouched.
        /// </summary>
        public void ProcPlcHolder_Unfocus(string indent)
            {
            if (APP.isValid(myPlaceholder))
                {
                string txt = myTextRaw;
                if (!APP.isValid(txt) || txt.Equals("") || txt.Equals(" ") || (APP.isValid(myPlaceholder) && txt.Contains(myPlaceholder)))
                    {
                    mySetPhysicalText(indent, myPlaceholder);
                    myTextColor = SysConst.kDef_Form_PlaceHolder_FontColor;
                    }
                }
            }

        /// <summary>
        /// Handles a text change from the keyboard. Invalid text is ignored, and any placeholder
        /// text mixed into the typed text is removed. For an ordinary box the result is stored in
        /// hiddenText, which also strips asterisks. For a password box only the lengths are read
        /// and logged.
        /// </summary>
        public void TB_doTextChanged(string indent, string text)
            {
            // might be redundant with where we set it
            // cant trip this.Assert here

            bool dbg = false;

            if (dbg)
                MyDebug.DPrint($"{indent} ************************* '{text}'");

            if (!APP.isValid(text))
                {
                MyDebug.DPrint($"{indent}invalid '{text}'");
                MyDebug.DPrint($"{indent} ------------------------------------------------------------------------------------------");
                return;
                }

            if (!APP.Remove_Placeholders && APP.isValid(myPlaceholder) && !myPlaceholder.Equals(" ") && text.Contains(myPlaceholder))
                {
                    // Example: placeholder "Name" and typed text "NameA" leave "A". The displayed
                    // text is rewritten so the hint no longer shows next to the input.
                    text = text.Replace(myPlaceholder, "");
                    mySetPhysicalText(indent, text,1);
                }
            
            if (!isPasswordTB)
                {
                // do stuff here and not in the height == virtual key board event later
                hiddenText = text;
                return;
                }

            // this could be a setter and we dont want this value to be messed with
            // well here we are in real time - we on type on the keyboard app
            if (hiddenText == null)
                hiddenText = "";

            int hiddenCntr = hiddenText.Length;

            int textCntr = text.Length;

            if (dbg)
                MyDebug.DPrint($"{indent}hidden: {hiddenText}  text: {text}  length: {hiddenCntr}");
        }

        #endregion placeholder

        #region text editor with visible cursor


        /// <summary>
        /// Created on first use as a vertical, top-down stack sized from the default dialog width
        /// and height and aligned left and top. Init methods and the caret lookup all use this one
        /// instance.
        /// </summary>
        public MyView_Stk TextBox_VS
          {
          get
            {
            if (___TextBox_VS == null)
              {
              ___TextBox_VS = new MyView_Stk("HERE::B:: ", "TextBox__", new MyRectangle(SysConst.kDefLayout_DialogSize.Width, SysConst.kDefLayout_Dialog_Height), true, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Top);
              }

            return ___TextBox_VS;
            }
          }


        #endregion text editor with visible cursor


        #region cursor - post text entry ---------------------------------

        /// <summary>
        /// The left, right and key-up handlers each only log the cursor index and text. Any
        /// exception goes to the non-asserting dump routine, so a key event never throws out of
        /// here.
        /// </summary>
        public void TB_doLeft(string indent, string text, int cursorIdx)
            {
            try
                {
                MyDebug.DPrint($"{indent}Cursor: {cursorIdx}         '{text}'");
                }
            catch (Exception ex)
                {
                Global.DumpException_no_Assert(ex, indent, "TB_doLeft", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 1813);
                }
            }

        public void TB_doRight(string indent, string text, int cursorIdx)
            {
            try
                {
                MyDebug.DPrint($"{indent}Cursor: {cursorIdx}         '{text}'");
                }
            catch (Exception ex)
                {
                Global.DumpException_no_Assert(ex, indent, "TB_doRight", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 1823);
                }
            }


        public void TB_doKeyUp(string indent, string text, int cursorIdx)
            {
            try
                {
                MyDebug.DPrint($"{indent}Cursor: {cursorIdx}         '{text}'");
                }
            catch (Exception ex)
                {
                Global.DumpException_no_Assert(ex, indent, "TB_doKeyUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\Forms\\Forms.cs", 1832);
                }
            }


        /// <summary>
        /// Counts the text nodes before the active node to find the caret position, adding one when
        /// the cursor sits on that node's right side. Example: nodes a, b, c with b active give 2
        /// for a right cursor and 1 for a left one. With no active node the result is the node
        /// count, 3.
        /// </summary>
        public int getCurrentCaret(string indent)
            {
            MyLinkedList<MyNode> textOut = null;
            string Text = TextBox_VS.GetChild_myTextBox().GetMyString(indent, ref textOut);

            int ret = 0;
            // With no node list, or one that APP.isValid rejects for a minimum of 1, the caret is
            // reported at position 0.
            if (APP.isValid(textOut, 1))
                {
                foreach (var mynode in textOut.ToArray())
                    {
                    // A node counts as active if it matches either the current or the new active
                    // node, so the caret is found during an active-node change as well.
                    if (mynode == APP.ActiveNode || mynode == APP.New_ActiveNode)
                        {
                        // we dont need TMA_Unicode IsReverse or IsFlipped_Ends cursor adjustment here
                        // cursor on right is always Last object
                        if (mynode.WhichCursor == eCursorLoc.Right)
                            {
                            ret = ret + 1;
                            return ret;
                            }
                        else
                            {
                            // mynode is LEFT
                            return ret;
                            }
                        }
                    else
                        {
                        ret++;
                        }
                    }
                }

            return ret;
            }

        #endregion - post text entry - cursor/caret         text_box_entry

        #endregion MARKS
        }
    }

}
