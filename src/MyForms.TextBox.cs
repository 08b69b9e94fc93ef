using System;
using System.Linq;
using System.Windows;
using DebugStuff;
using MathNet.Numerics.Interpolation;
using static DebugStuff.MyDebug;
using static DebugStuff.Global;

namespace FenvaTra
{
	public partial class MyForms
    {
        public partial class MyControl_TextBox : MyForms.MyControl_BitMap
        {
         /// <summary>
         ///  use this when the txt and the caret are both void as the starting point.
         /// </summary>

            public void mySetCursor(string indent, int newCaret = -1, bool force_end_cursor = false)
            {
                // GetMyString fills nodes through the ref argument and returns the displayed
                // string; nodes_count is read straight away, before the validity check further
                // down.
                MyLinkedList<MyNode> nodes = null;

                String        txt = TextBox_VS.GetChild_myTextBox().GetMyString(indent, ref nodes);
                int nodes_count = nodes.Count;

                // When a real placeholder (not a single space) is the whole displayed text, the
                // text is treated as empty, so the clamp below forces the caret to 0 and the
                // search below starts at index 0.
                if (APP.isValid(myPlaceholder) && !myPlaceholder.Equals(" ") && txt.Equals(myPlaceholder))
                { txt = ""; nodes_count = 0; } // looks like we have no meaningful text to set the cursor with.

                int txt_Length = txt.Length;

                // Clamps the caret into 0..txt.Length. For example, the default -1 becomes 0, and
                // 12 on a 5-character text becomes 5.
                if (newCaret > txt.Length)  { newCaret = txt.Length;  }
                if (newCaret < 0)           { newCaret = 0;           }

                if (APP.Debug_Cursor)
                {
                 DPrint_whereFrom(sprintf("{0}{1}       set cursor: {2}        txt len: {3}    txt: '{4}'   nodes_count: {5}", indent, this.NamedPtr, newCaret, txt_Length, txt, nodes_count), false); 
                }

                // Without valid nodes there is nothing to attach a cursor to. The string is
                // fetched again and the method returns without marking any node.
                if (!APP.isValid(nodes, 1))
                {
                 if (APP.Debug_Cursor)    {    DPrint(sprintf("{0}{1}       invalid nodes", indent, this.NamedPtr)); }

                 txt = this.TextBox_VS.GetChild_myTextBox().GetMyString(indent, ref nodes); return;
                }
                else
                {
                 // A caret at or past the last node puts the cursor on the right side of the last
                 // node. For example, with 5 nodes and caret 5, node 4 gets eCursorLoc.Right.
                 if (newCaret >= nodes_count && nodes_count > 0)
                 {
                  if (APP.Debug_Cursor)    {    DPrint(sprintf("{0}{1}   newCaret: {2}   nodes.Count: {3}", indent, this.NamedPtr, newCaret, nodes_count));  }

                  MyNode              node = nodes.Last();

                  node.WhichCursor = eCursorLoc.Right;

                  // The selected text box is only switched when the target node belongs to a
                  // different text box from the one currently selected.
                  MyTextBox tb = node.Get_myTextBox(); if (tb != APP.Selected_MyTextBox) { APP.setSelected_MyTextBox(indent, tb); } // do this only when we cross botdes

                  APP.Set_NewActiveNode("", node);
                 }
                 else
                 {
                  // Steps through the node array with MyForEach until its idx equals the caret.
                  // For example, caret 2 marks the node at idx 2, on its left side, or on its
                  // right side when force_end_cursor is set.
                  MyForEach<MyBase>    reversed_nodes = new MyForEach<MyBase>(nodes.ToArray(), false);
                  while (reversed_nodes.inRange)
                  {
                   if (reversed_nodes.idx == newCaret)
                   {
                    if (APP.Debug_Cursor)    {    DPrint(sprintf("{0}{1}   newCaret: {2}   nodes.Count: {3}", indent, this.NamedPtr, newCaret, nodes.Count));  }

                    if (force_end_cursor)
                    {
                     reversed_nodes.current.WhichCursor = eCursorLoc.Right;
                    }
                    else
                    {
                     reversed_nodes.current.WhichCursor = eCursorLoc.Left;
                    }
    
                    MyTextBox tb = reversed_nodes.current.Get_myTextBox(); if (tb != APP.Selected_MyTextBox) { APP.setSelected_MyTextBox(indent, tb); } // do this only when we cross botdes
                    
                    APP.Set_NewActiveNode("", reversed_nodes.current);

                    // Stops at the first match. If no idx matches, the loop ends and no node is
                    // made active.
                    return;
                   }

                   reversed_nodes.next();
                  }
                 }
                }

                // if we get here then we didn't find our cursor
            }

            /// <summary>
            /// A null txt reuses hiddenText. A caret of -1 (the default) is passed on unchanged, so
            /// mySetPhysicalText skips mySetCursor and no cursor is placed.
            /// </summary>
            public int mySet_Text(string indent, string txt = null, int caret = -1, bool doing_backspace = false)
            {
                if (APP.Debug_Cursor)
                {
                 DPrint(sprintf("{0}text: '{1}'   caret: {2}  ", indent, txt, caret));
                }

            /// The mySetText method is for updating the existing text in the TextBox.
            /// It sets the text and updates the physical representation of the text
            ///      !!!!  with the cursor at the void location. eg no visible cursor
            /// To set the cursor to a specific position, use userClickedAtWhichText then mySetCursor method after this method.
                if (txt == null) { txt = this.hiddenText; }
                // Always false on this path, so mySetPhysicalText never forces a right-side cursor
                // when called from here.
                bool force_end_cursor = false;

                // Empty input becomes a single space. Any other text loses its leading spaces, so
                // "  abc" is stored as "abc".
                if (txt == null || txt == "") { txt = " "; }
                if (txt != " ") { txt = txt.TrimStart(' '); }

                // hiddenText keeps the plain text before any obscuring. getSelectionEnd measures
                // this copy, not the displayed one.
                this.hiddenText = txt;

                if (APP.isValid(txt))
                {
                 // Password boxes display obscured text unless __showPW is set. Only the displayed
                 // copy is obscured.
                 if (this.isPasswordTB && !this.__showPW)  { txt = this.obscureText(txt);  }
                }
                else
                {
                 txt = " ";  
                }

                this.mySetPhysicalText(indent, txt, caret, force_end_cursor);
              
                // Returns the length of the displayed text, which can be the obscured form.
                return txt.Length; /// is total text with placeholder, if it exists, for caret positioning.
            }


            /// <summary>
            /// Rebuilds the visible content of whichever inner box exists (myTextBox first, else
            /// myTextBox_w). It then lays out TextBox_VS, adjusts the caret for a showing
            /// placeholder, optionally places the cursor, and queues a refresh.
            /// </summary>
            public int mySetPhysicalText(string indent, string txt = " ", int caret = 0, bool force_end_cursor = false)
            {
                if (APP.Debug_Cursor)
                {
                 DPrint_whereFrom(sprintf("{0}{1}       set text: '{2}'   caret: {3}  ", indent, this.NamedPtr, txt, caret), kDeepStack);
                }

                if (this.myTextBox != null)
                {
                 // Clears the old content so that the stack added below becomes the only child.
                 this.myTextBox.ClearList(indent, false);

                // Wraps the text in an mo inside an mrow and builds a MyStack from that markup.
                MyStack mathMSTK = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mo(txt), ""));

                 this.myTextBox.myMargins = new MySize(10, 0);

                 mathMSTK.isMultiLine = myTextBox.isMultiLine;

                this.myTextBox.myAddChild(indent, mathMSTK, false); // since we are not ADDING but RESETTING, 

                // The inner box takes the outer view stack's rectangle. Passing null to
                // Set_fixed_Size below drops any fixed size, so layout can size it.
                this.myTextBox.myRect = this.TextBox_VS.myRect;

                this.myTextBox.Set_fixed_Size(indent, null);

                // Single-box content is centred vertically; the myTextBox_w branch below aligns to
                // the top instead.
                this.myTextBox.setMyVertAlign(eVertAlign.Center);

                myTextBox._myBackgroundColor = SysConst.kDef_Form_Text_BackColor;

                this.TextBox_VS.setMyVertAlign(eVertAlign.Center);
                this.TextBox_VS.Set_fixed_Size(indent, null);

                // After the fixed sizes are cleared, the outer stack matches its sibling's width
                // and height.
                TextBox_VS.setMatchedSib_Width();
                TextBox_VS.setMatchedSib_Height();
                }
                else if (this.myTextBox_w != null)
                {
                 this.myTextBox_w.ClearList(indent, false);

                 MyStack mathMSTK = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mo(txt), ""));

                 // Same rebuild as the myTextBox branch, but without the 10-pixel margins or the
                 // copied isMultiLine flag.
                 this.myTextBox_w.myAddChild(indent, mathMSTK, false); // since we are not ADDING but RESETTING, 

                 this.myTextBox_w.myRect = this.TextBox_VS.myRect;

                 this.myTextBox_w.Set_fixed_Size(indent, null);

                 this.myTextBox_w.setMyVertAlign(eVertAlign.Top);

                 myTextBox_w._myBackgroundColor = SysConst.kDef_Form_Text_BackColor;

                 this.TextBox_VS.setMyVertAlign(eVertAlign.Top);
                 this.TextBox_VS.Set_fixed_Size(indent, null);

                 TextBox_VS.setMatchedSib_Width();
                 TextBox_VS.setMatchedSib_Height();
                }

                // Layout runs after whichever branch ran. If both inner boxes are null, the text
                // is not rebuilt and only the layout is recalculated.
                TextBox_VS.CalcSizeLayout(indent);

              /// the 3 lines are only needed if text selectable.
                if (APP.isValid(myPlaceholder) && ! myPlaceholder.Equals(" ") && txt.Contains(myPlaceholder) && caret >= 0)
                {          
                 // Reached when a real placeholder (not a single space) appears in the displayed
                 // text and a caret was requested. The caret then moves to 0.
                 if (APP.Debug_Cursor)
                 {
                  DPrint(sprintf("{0}caret: set to zero  '{2}'", indent, caret, txt));
                 }

                 caret = 0; /// set to zero when placeholder is showing, catch beginning highlighted text also
                }

                // Called with the displayed text once the caret has been adjusted.
                ProcPlcHolder_Color(txt);

                // Only a caret of zero or more places a cursor. This method defaults to 0, while
                // mySet_Text passes -1 by default.
                if (caret >= 0)
                {
                 if (APP.Debug_Cursor)
                 {
                  DPrint(sprintf("{0}caret: {1}  '{2}'", indent, caret, txt));
                 }
                 // mySetCursor reads the string and nodes again through
                 // TextBox_VS.GetChild_myTextBox(), so it sees the stack just added and laid out
                 // above.
                 this.mySetCursor(indent, caret, force_end_cursor);
                }

                // Queues an eRefreshMB task for TextBox_VS rather than drawing here.
                APP.addMyToDo(indent, APP.eToDo.eRefreshMB, this.TextBox_VS);

                return txt.Length; /// is total text with placeholder, if it exists, for caret positioning.
            }


            /// <summary>
            /// Removes every occurrence of the placeholder and reports caret 0 when one was found,
            /// otherwise caret -1. For example, placeholder "Name" with txt "Name" gives "" and
            /// caret 0. Unlike the other placeholder checks here, this one does not exclude a
            /// single-space placeholder.
            /// </summary>
            public string HandlePlaceholder(string indent, string txt, out int caret)
            {
                caret = -1;

                if (APP.isValid(myPlaceholder) && txt.Contains(myPlaceholder))
                {
                    txt = txt.Replace(myPlaceholder, "");
                    if (APP.Debug_Cursor)
                    {
                        DPrint(sprintf("{0}caret: set to zero  '{2}'", indent, caret, txt));
                    }
                    caret = 0; /// set to zero when placeholder is showing, catch beginning highlighted text also
                }
                return txt;
            }
            public void HandleTouch(string indent, MyNode node = null)
            {
                // Unlike mySetCursor, the list starts non-null; GetMyString receives it by ref.
                // The null-conditional calls give a null string when either the view stack or its
                // child is missing.
                MyLinkedList<MyNode> nodes = new MyLinkedList<MyNode>("");
                string _txt = this.TextBox_VS?.GetChild_myTextBox()?.GetMyString(indent, ref nodes);

                if (APP.isValid(_txt))
                {
                    // With no node given, the caret is set to the node count, which mySetCursor
                    // turns into a right-side cursor on the last node. For example, with 4 nodes
                    // the caret is 4. A given node uses its index, and a negative index leaves the
                    // cursor unset.
                    int caret = nodes.Count; if (node != null) { caret = nodes.IndexOf(node); }

                    if (APP.isValid(myPlaceholder) && _txt.Contains(myPlaceholder) && caret >= 0)
                    { caret = 0; }

                    // A showing placeholder has already moved any non-negative caret to 0, so the
                    // cursor lands on the first node.
                    if (caret >= 0) { mySetCursor(indent, caret); }
                } 
            }

            // Method to get the end of the selection
            public int getSelectionEnd()
            {
                // Returns the end position of the selected text
                int txtLen = this.hiddenText.Length;
                // The end is the full length of hiddenText, and getSelectionStart returns 0, so
                // together they span the whole unobscured text.
                return txtLen;
            }
            // Method to get the start of the selection
            public int getSelectionStart()
            {
                    // Returns the start position of the selected text
                    return 0;
            }
        }
        public partial class MyControl_BitMap : MyView
        {
            public int misc_int = 0;
            public object misc_object = null;
            public object misc_object_1;

            /// <summary>
            /// Backing field for pic. It is cleared when no picture and no login icon exist.
            /// </summary>
            private   Object __pic = null;
         /// <summary>
         /// Starting text colour; the myTextColor setter replaces it and pushes the new value into
         /// the view stack.
         /// </summary>
         MyColor ___myTextColor = new MyColor(SysConst.kDef_red_color);

            /// <summary>
            /// Backing field for isFormsButton. When set, setMyVS copies myButton's font size into
            /// the stack, and moveResize may skip resizing an image child.
            /// </summary>
            public bool __isFormsButton = false;

            public bool isPanel = false;
            public bool isMainPnl = false;
            public bool isMenuButton = false;
            public bool isListView = false;
            public bool isFormsLabel = false;
            public bool isPenOnlyButton = false;
            public bool isFormsTextBox = false;
            public bool isExecuteOnDown = false;
            public bool isEditorPage = false;
            /// <summary>
            /// Set by setBorder_All. When true, setMyVS gives each newly installed stack an All/Mid
            /// border.
            /// </summary>
            public bool hasBorder = false;
            /// <summary>
            /// The expand flags make setMyVS stretch the control to the panel's width or height,
            /// starting at 0.
            /// </summary>
            public bool isExpand_h = false;
            public bool isExpand_w = false;
            public bool isTT_GrayedOut = false;
            public bool readContents = false;

            public MyForms.MyControl_Panel __myPanel  = null;

            /// <summary>
            /// setMyVS reads myButton or myLabel when the matching flag is set, so the flag needs
            /// the control present.
            /// </summary>
            public MyForms.MyControl_Button myButton = null;
            public MyForms.MyControl_Label myLabel = null;
            public MyForms.MyControl_ListView myListView = null;

            public int __fontSize = 16;

            /// <summary>
            /// The single view stack that the border, colour, font and layout members work on. It
            /// is replaced only through setMyVS.
            /// </summary>
            public MyView_Stk ___myVS = null;

            /// <summary>
            /// Shared by all instances and incremented on every moveResize call, to tag the debug
            /// indent.
            /// </summary>
            public static int moveResize_Counter = 0;

            private MyColor ___myBackColor_2;

            public static bool            kAddInstance    { get { return true; } }
            public static bool            kSkip_AddInstance    { get { return false; } }

     public static MyPoint Pt_at_scrollWheelEvent;

            public object pic
            {
                get { return this.__pic; }
                // A null value builds a round login icon, or clears __pic and returns early when
                // there is no icon. Any other value is wrapped as a round MySystemImage. Both are
                // sized myW by myH and installed through setMyVS, which carries the old stack's
                // styling over.
                set
                {
                    string indent = "set-pic: ";

                    MyView_Stk theVS = null;

                    if (value == null)
                    {
                        ML.EntityPair icon = MyCntx.Current_Login.Icon; if (icon == null) { __pic = null; return; }

                        MyStack mgMSTK = MyForms.makeStackforIcon(indent, icon);
                        mgMSTK.SetChildSingleNodeSize(indent, new MySize(myW, myH));

                        mgMSTK.isRound = true;

                        theVS = MyForms.makeViewStack(indent);

                     theVS.Set_fixed_Size(indent, new MySize(myW, myH));

                        theVS.myAddChild(indent, mgMSTK, false);
                  }
                  else
                  {
                        theVS =new MyView_Stk(indent, "form1_icon", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);
                        theVS.Set_fixed_Size(indent, new MySize(myW, myH));

                        MySystemImage theSysImg = new MySystemImage(indent, "pic_icon", value);
                        theSysImg.Set_fixed_Size(indent, new MySize(myW, myH));
                        theSysImg.isRound = true;
                        theVS.myAddChild(indent, theSysImg, false);
                    }

                    this.__pic = value;

                    this.setMyVS(indent, theVS, myForm);

                }
            }

            #region ============ properties

            public MyColor myTextColor
            {
                get
                {
                    return ___myTextColor;
                }
                set
                {
                    ___myTextColor = value;

                    // Without a view stack the colour is only stored; otherwise it is applied to
                    // every nested child.
                    if (myVS != null)  {  myVS.setFontColor_recurse("", value); }
                }
            }

            public void setMyToolTips(string[] tips) { this.myToolTips = tips; }
            /// <summary>
            /// Writes into the existing array, so myToolTips must be non-null with at least four
            /// slots. The array overload replaces the array itself.
            /// </summary>
            public void setMyToolTips(string row1 = "", string row2 = "", string row3 = "", string row4 = "")
            {
                this.myToolTips[0] = row1;
                this.myToolTips[1] = row2;
                this.myToolTips[2] = row3;
                this.myToolTips[3] = row4;
            }

            public string myToolTip
            {
                get
                {
                    if (this.myToolTips != null) { return this.myToolTips[0]; }
                    return "";
                }
                set
                {
                    // The setter needs myToolTips non-null with at least two slots, because slot 1
                    // is printed as well.
                    this.myToolTips[0] = value; DPrint_whereFrom(sprintf("myToolTips[0] --- [1]:    {0}  ----  {1}  ", this.myToolTips[0], this.myToolTips[1]), false);
                }
            }

            public int fontSize
            {
                get { return this.__fontSize; }
                // The value is always stored. The children's font size and layout are only updated
                // when a view stack exists.
                set
                {
                    this.__fontSize = value;

                    this.myVS?.SetChildren_FontSize("setting fontSize: ", value);
                    this.myVS?.CalcSizeLayout("setting fontSize: ");
                }
            }

            #endregion
            #region  ======= proc hover touch logic

            public static object   lastHoverControl = null;
            public static bool     HoverTouchTimer_Triggered = false;

            private MyColor ___myBackColor;
            public void refreshMeTracking(string indent, string refTaskName)
            {
                if (!APP.Debug_Refresh) { return; }
                // The counter wraps at 1000, so 999 becomes 0.
                ++refreshCnt; refreshCnt %= 1000;
                if (myVS != null)
                {
                 DPrint_whereFrom(sprintf("{0} RefreshMeTracking:  {1} =========================================== ", indent, this.NamedPtr), kDeepStack);
                }
                else
                {
                 DPrint_whereFrom(sprintf("{0} RefreshMeTracking:  {1}  myVS is null =========================================== ", indent, this.NamedPtr), kDeepStack);
                }
            }
            public void touchMe(string indent)
            {

            }

            #endregion
            #region ========= MoveResize

            /// <summary>
            /// Repositions the control to its own myRect, then, unless noRecalc is set or the
            /// control is a list view, re-fixes the view stack to that size and lays it out again.
            /// </summary>
            public void moveResize(string indent = "", bool noRecalc = false, bool debug_this = false)
            {
                const string yo = "mRz";

                debug_this = debug_this || APP.Debug_ShowSize_Forms;

                // Prefixes the indent with a running tag. For example, counter 7 gives "mRz[7]"
                // followed by the caller's indent.
                indent = yo + "[" + (moveResize_Counter++).ToString() + "]" + indent;

                if (debug_this)
                {DPrint_whereFrom(sprintf("{0} {1}    moveResize Enter =======>", indent, this.NamedPtr_rect), kDeepStack);}

              /// when 2 finger rotate, after first step, myVS is null;
                var newRect = this.myRect;

                MyForms.moveResizeControl(indent, this, newRect);

                if (debug_this)
                {
                 DPrint(sprintf("{0} {1}    {2}", indent, newRect, this.NamedPtr_rect));
                }

                if (this.myVS != null)
                {
                 if (debug_this)
                 {
                  DPrint(sprintf("{0} myVS BM: {1}    ", indent, this.myVS.myControl_BitMap?.NamedPtr_rect));
                 }
                
                 if (debug_this)
                 {
                  DPrint(sprintf("{0} myVS:    {1}    ", indent, this.myVS.namedPtr_rect));
                 }

                 if (!noRecalc && !this.isListView)
                 {
                  // Clears the children's temporary fixed sizes before the stack is pinned to the
                  // new rectangle size.
                  this.myVS.ClrChildren_fixedTemp(indent);
                  this.myVS.Set_fixed_Size(indent, new MySize(newRect.ToSize()));

                  // A first-child MySystemImage is resized too, unless this is a forms button
                  // whose stack now has a nonzero fixed size. For example, a button at 100x30
                  // keeps its image size, while a button with width 0 resizes it.
                  if (!isFormsButton || this.myVS._fixed_Size == null || this.myVS._fixed_Size.W == 0 || this.myVS._fixed_Size.H == 0)
                  {
                   if (this.myVS.ChildFirst() is MySystemImage)  
                   { this.myVS.ChildFirst().Set_fixed_Size(indent, new MySize(newRect.ToSize())); }
                  }

                  this.myVS.CalcSizeLayout_NoThreadChk(indent);
                 }
                }
            }
            public bool isFormsButton  { get { return  __isFormsButton; } set { __isFormsButton = value; } }

            #endregion
            #region ============ borders

            public void printVS_Null_msg()
            {
                var msg4Assert = MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} failed attempt to set border with VS==Null", NamedPtr));
                DoAssert(false, msg4Assert);
            }
            /// <summary>
            /// Each setter ORs a side flag with the line type, Mid by default. When there is no
            /// view stack, printVS_Null_msg raises an assertion instead.
            /// </summary>
            public void setBorder_Top(eBorderType type = eBorderType.Mid) { ___myVS?.setBorderType(eBorderType.Top | type); if (___myVS == null) printVS_Null_msg(); }
            public void setBorder_Bottom(eBorderType type = eBorderType.Mid) { ___myVS?.setBorderType(eBorderType.Bottom | type); if (___myVS == null) printVS_Null_msg(); }
            public void setBorder_TopBot(eBorderType type = eBorderType.Mid) { ___myVS?.setBorderType(eBorderType.TopBottom | type); if (___myVS == null) printVS_Null_msg(); }
            public void setBorder_Left(eBorderType type = eBorderType.Mid) { ___myVS?.setBorderType(eBorderType.Left | type); if (___myVS == null) printVS_Null_msg(); }
            public void setBorder_Right(eBorderType type = eBorderType.Mid) { ___myVS?.setBorderType(eBorderType.Right | type);if (___myVS == null) printVS_Null_msg(); }
            public void setBorder_All(eBorderType type = eBorderType.Mid) { ___myVS?.setBorderType(eBorderType.All | type); this.hasBorder = true; if (___myVS == null) printVS_Null_msg(); }

            /// <summary>
            /// hasBorder is not cleared here, so a later setMyVS re-applies All/Mid borders.
            /// </summary>
            public void clrBorder() { ___myVS?.setBorderType(eBorderType.none); if (___myVS == null) printVS_Null_msg(); }


            /// <summary>
            /// Marks the control as active with all four sides plus Mid; clrActive removes every
            /// border.
            /// </summary>
            public void setActive() { ___myVS?.setBorderType(eBorderType.Top | eBorderType.Bottom | eBorderType.Left | eBorderType.Right | eBorderType.Mid); if (___myVS == null) printVS_Null_msg(); }
            public void clrActive() { ___myVS?.setBorderType(eBorderType.none); if (___myVS == null) printVS_Null_msg(); }

            #endregion
            #region =========================== VS

            public MyView_Stk getMyVS() { return ___myVS; }
            public MyView_Stk             myVS { get { return  ___myVS; } }

            /// <summary>
            /// Before the swap, alignment, both background colours, border settings, scroll offset
            /// and scale factor are copied from the old stack to the new one. A null theVS just
            /// detaches the current stack.
            /// </summary>
            public void setMyVS(string indent, MyView_Stk theVS, MyForms.MyFormType theForm, eDebug debug_this = eDebug.Turn_Off, bool skipCalc = false)
            {
                if (debug_this == eDebug.Turn_Off) { DPrint_whereFrom(sprintf("{0}{1}    {2} ", indent, Dynamics.NamedPtr(theVS), theForm?.Name), false); }

                if (theVS != null)
                {
                 if (___myVS != null)
                 {
                  theVS.myHorzAlign = ___myVS.myHorzAlign; theVS.myVertAlign = ___myVS.myVertAlign;

                  theVS._myBackgroundColor = ___myVS._myBackgroundColor;

                  theVS._myBackgroundColor_2 = ___myVS._myBackgroundColor_2;

                  theVS._myBorderColor = ___myVS._myBorderColor; theVS._myBorderLineWidth = ___myVS._myBorderLineWidth;
                  theVS.setBorderType(___myVS._myBorderType);
                 }

                 if (debug_this == eDebug.Turn_Off)
                 {  DPrint(sprintf("{0}set color in new vs: {1}  to {2}   from old vs   {3} ", indent, Dynamics.NamedPtr(theVS), theVS._myBackgroundColor == null? "null": theVS._myBackgroundColor.ToString(), Dynamics.NamedPtr(___myVS))); }

                 if (___myVS != null) { theVS.setScrollBy(indent, ___myVS.myScrollBy); theVS.myViewScaleFactor = ___myVS.myViewScaleFactor; }
                }

                this.___myVS = theVS; if (___myVS == null) { return; }

                ___myVS._myForm = theForm;
                // Back-links the stack to its form and to this control; the expand step below
                // relies on this link to reach myRect.
                ___myVS.myControl_BitMap = this;

                if (this.isFormsButton) { ___myVS.SetChildren_FontSize(indent, this.myButton.fontSize); }
                if (this.isFormsLabel) { ___myVS.SetChildren_FontSize(indent, this.myLabel.fontSize); }
                // Re-applies the all-sides border that setBorder_All recorded.
                if (this.hasBorder) { ___myVS.setBorderType(eBorderType.All, eBorderType.Mid); }
                if (!skipCalc) { ___myVS.CalcSizeLayout_NoThreadChk(indent, debug_this); }
                if (isExpand_w | isExpand_h)
                {
                    // Only the expanded axis changes. For example, on a 300-wide panel, a control
                    // at x 20 with width 100 and isExpand_w becomes x 0 with width 300.
                    int x = myX, y = myY, w = myW, h = myH;
                    if (isExpand_w)
                    { x = 0; w = myPanel.myW; }
                    if (isExpand_h)
                    { y = 0; h = myPanel.myH; }
                    ___myVS.myControl_BitMap.myRect = new MyRectangle(x, y, w, h);
                }
            }

            #endregion
        }
    }
}
