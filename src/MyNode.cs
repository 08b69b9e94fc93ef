/*
 * Defines a node that shows one character, entity, icon or image and can be built either from a
 * glyph string or from an XML element. Construction resolves the glyph to an entity pair, falling
 * back to the space entity when none is found. From that entity it derives the drawn text in
 * myUChar and a debug name, then sets the font size, which runs the size calculation. Sizing
 * scales either the entity's own bitmap size or the measured string size by a product of scaler
 * fields and the font size ratio. Touch handlers try the node's own action first, then its text
 * field's action, then plain selection for editable content.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ML = TMA_Cloud.CloudML;
using System.Numerics;
using System.Windows.Input;
using MathNet.Numerics.Distributions;
using System.Windows;
using static FenvaTra.FontDef;
using System.Xml;
using Graphics = System.Drawing.Graphics;
using Brushes = System.Drawing.Brushes;
using Timer = System.Windows.Forms.Timer;
using DashStyle = System.Drawing.Drawing2D.DashStyle;

using static FenvaTra.APP;
using static FenvaTra.MyBase;
using static FenvaTra.MyNode;

using static DebugStuff.Global;
using static DebugStuff.MyDebug;
using DebugStuff;

namespace FenvaTra
{
    /// <summary>
    /// A leaf element holding one glyph; its size comes from doMySizeCalc and its identity from
    /// myEntity or myUChar.
    /// </summary>
    public class MyNode : MyBase
    {
        public bool isIconButton = false;

        public eCursorLoc CursorLoc;

        /// <summary>
        /// InitNode sets this to true for every node.
        /// </summary>
        public bool myIsActionable = false;         // Selectable

        private MyColor __myFontColor;

        // --------------------------------------------
        // Properties
        // --------------------------------------------
        public string myUChar;                  // local copy

        /// <summary>
        /// Written only through setMyEntity and read through myEntity.
        /// </summary>
        private ML.EntityPair ___myEntity;

        /// <summary>
        /// Returns the width that keeps the current aspect ratio for height h; e.g. a 40x20 node
        /// asked for h=30 gives ratio 1.5 and returns 60.
        /// </summary>
        public int keepAspectRatio_w(int h)
        {
            int ret = myWidth;

            // When either dimension is exactly 1 no ratio is taken and the current width is
            // returned unchanged.
            if (myWidth != 1 && myHeight != 1)
            {
                float _myRatio = (float)h / (float)myHeight;
                // The int cast truncates, so 59.9 becomes 59.
                ret = (int)((float)_myRatio * (float)myWidth);
            }

            return ret;
        }

        /// <summary>
        /// Mirror of keepAspectRatio_w: e.g. a 40x20 node asked for w=20 gives ratio 0.5 and
        /// returns 10.
        /// </summary>
        public int keepAspectRatio_h(int w)
        {
            int ret = myHeight;

            if (myWidth != 1 && myHeight != 1)
            {
                float _myRatio = (float)w / (float)myWidth;
                ret = (int)((float)_myRatio * (float)myHeight);
            }

            return ret;
        }

        /// <summary>
        /// Shared by all nodes; each constructor takes the current value and post-increments, so
        /// the first node gets 0.
        /// </summary>
        private static int instanceCnt = 0;

        /// <summary>
        /// A value of 1 leaves getMyScaler unchanged; it is read and written through _myZoomScaler.
        /// </summary>
        private float ___myFontSizeModifier = 1.0f;
        /// <summary>
        /// InitNode replaces this with a FontDef bound to the node.
        /// </summary>
        private FontDef ___myFontDef = new FontDef(SysConst.kDef_Node_FontSize, eFontType.Default);

        // ---------------------------------------------------------
        //
        // ---------------------------------------------------------
        public MyNode(string indent, string glyph, MyRectangle rect, bool read_only, MyTouches act = null) :
            base(indent, glyph, rect, read_only, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center)
        {
            // Each node gets a distinct instance number before any other setup.
            LB_myInstanceNumber = instanceCnt++;

            // Local flag so this overload can share InitNode; whether the glyph needed fixing is
            // discarded.
            bool fixedXml = false;
            doNotAlign = true;

            InitNode(indent, glyph, rect, read_only, act, ref fixedXml);
        }

        /// <summary>
        /// Same as the first constructor but reports through fixedXml whether the glyph was not
        /// found as an entity.
        /// </summary>
        public MyNode(string indent, string glyph, MyRectangle rect, bool read_only, MyTouches act, ref bool fixedXml) :
            base(indent, glyph, rect, read_only, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center)
        {
            LB_myInstanceNumber = instanceCnt++;
            doNotAlign = true;

            InitNode(indent, glyph, rect, read_only, act, ref fixedXml);
        }

        /// <summary>
        /// Order matters: the entity and myUChar must be set before setMyNodeFontSize, because that
        /// call only sizes the node when myUChar is non-null.
        /// </summary>
        public void InitNode(string indent, string glyph, MyRectangle rect, bool read_only, MyTouches act, ref bool fixedXml)
        {
            // myType may be null here; the null-conditional call then skips marking the class bit.
            myType?.SetBit(bClassType.myNode);
            // ----------------------------

            doNotAlign = true;

            // set node font size here !!!
            _myFontDef = new FontDef(SysConst.kDef_Node_FontSize, eFontType.Default, this);

            isNodeOrStkSelectable = true;
            myIsActionable = true;
            // act may be null; the touch handlers then fall through to the text field or selection
            // paths.
            ButtonClick_Action = act;

            // Only the out values are used here; the returned code is ignored.
            getUCode(glyph, out var me, out var notEntity);

            // fixedXml is only ever set to true, so a true value passed in by the caller is kept.
            if (notEntity)
            {
                fixedXml = notEntity;
            }

            setMyEntity(indent, me);

            if (me != null)
            {
                // Prefer the Unicode code; fall back to the entity's string when the code is not
                // valid.
                myUChar = me.getUCode();
                 if (!myUChar.isValid())
                 {
                     myUChar = me.getStr();
                 }
            }
            else
            {
                // No entity matched the glyph, so it is logged and replaced by Entity.Space,
                // giving the node an entity and a myUChar from here on.
                MyDebug.DPrint_whereFrom(indent + " " + namedPtr
                    + "  NO ENTITY for '" + glyph + "'",
                    MyDebug.kDeepStack);

                MyDebug.DPrint_eyeCatcher(indent + " " + namedPtr
                    + "  NO ENTITY for '" + glyph + "'       replace with Entity.Space");

                me = Entity.Space;
                setMyEntity(indent, me);
                myUChar = me.getUCode();
                if (!myUChar.isValid())
                {
                    myUChar = me.getStr();
                }
            }

            // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
            // Create LB_NamedPtr
            //
            string fragment = "no-entity";

            // Second lookup by glyph in case the entity is still missing.
            if (me == null)
            {
                me = ML.getEntityPair(glyph);
            }

            if (me != null)
            {
                // The entity text becomes the name fragment; e.g. a fragment "minus;" yields
                // LB_NamedPtr "Node_minus" after the trailing semicolon is trimmed.
                fragment = ML.unfixAmpEntity(me.getEntity());

                // An empty fragment falls back to the raw glyph so the name is still distinct.
                if (fragment == "")
                {
                    fragment = glyph;     // kludge - need the entity char for non-printable chars
                }
                fragment = fragment.TrimEnd(new char[] {';'});
            }

            // Reference comparison against the two minus entities; only they get the reduced
            // margin.
            if (me == Entity.minus || me == Entity.Minus)
            {
                // Minus signs get half the extra horizontal margin
                ExtraMargin_X = SysConst.kSupExtraMargin_X/2;
            }

            LB_NamedPtr = "Node_" + fragment;

            // Because myUChar is already set, this also runs doMySizeCalc.
            setMyNodeFontSize(indent, SysConst.kDef_Node_FontSize);   // this only affects the bitmap font - not derived sizes

            ML.EntityPair ent = getMyEntity();

            if (me != null)
            {
                bool x = me.getUCode() == "'";    // this is a quote
            }

        }

        /// <summary>
        /// Two entity nodes match only if they hold the same entity object; otherwise, including
        /// when only one side has an entity, the myUChar strings are compared. Non-nodes never
        /// match.
        /// </summary>
        public bool Equals(object obj)
        {
            bool ret = false;

            if (obj is MyNode node_obj)
            {
                // First, and most importantly, check if the objects are "Entity" objects
                if (isEntity(null) && node_obj.isEntity(null))
                {
                    ret = myEntity == node_obj.myEntity;
                }
                else
                {
                    ret = myUChar == node_obj.myUChar;
                }
            }
            return ret;
        }

        // check to see if Entity is an Icon  
        public bool isEntityIcon()
        {
            // True only when the node has an entity flagged as an icon.
            bool ret = false;

            if (isEntity(null) && myEntity.getIsIcon())
            {
                ret = true;
            }

            return ret;
        }

        public bool isEntityFont()
        {
            // First checks the entity's font flag, then falls back to looking up myUChar by entity
            // name or by Unicode code, so a node without an entity can still count as a font
            // glyph.
            bool ret = false;
            if(isEntity(null) && myEntity.getIsFont())
            {
                ret = true;
            }

            if (!ret)       // may not be an entity
            { if(ML.getEntityPair_Name(myUChar) != null || ML.getEntityPair_UCode(myUChar) != null) 
                {
                    ret = true;
                }
             }
            return ret;
        }

        // true if this node has an entity and, when one is passed, it has the same Unicode code
        public bool isEntity(ML.EntityPair ent = null)
        {
            if (myEntity == null)
            {
                return false;
            }

            if (ent != null)
            {
                if (myEntity.getUCode() == ent.getUCode())
                {
                    return true;
                }
            }
            else
            {
                if (myEntity != null)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Adds a fixed spacer after the base class dump; this class contributes no extra fields.
        /// </summary>
        public string DumpExtraStuff()
        {
            string ret = "";

            return base.DumpExtraStuff() + "           " + ret;
        }

        // *********************************
        //  XML Functions
        // *********************************
        public string GetXml(string indent)
        {
            string ret = "";

            // Serialises from myUChar and the element text saved by FromXml_Node, then passes the
            // result through ML.fixXml.
            ret = ML.CreateXml(myUChar, _myXmlElement, "");

            ret = ML.fixXml(ret);

            return ret;
        }

        /// <summary>
        /// Resolves a glyph to its Unicode code. A null or empty glyph returns " " with entity null
        /// and notEntity false. Otherwise it first looks the glyph up as an entity; if that fails
        /// notEntity becomes true and it retries as a Unicode code. With no match either way the
        /// glyph itself is returned.
        /// </summary>
        public static string getUCode(string g, out ML.EntityPair entity, out bool notEntity)
        {
            notEntity = false;
            entity = null;
            string ret = g;

            if (g == null || g == "")
            {
                return " ";
            }

            entity = ML.getUCodeFor_Entity(g);
            if (entity == null)
            {
                notEntity = true;
                entity = ML.getEntityPair_UCode(g);
            }

            if (entity != null)
            {
                return entity.getUCode();
            }

            return ret;
        }

        /// <summary>
        /// Builds an element string for the entity with ML.mo and parses it through the XML path,
        /// so attributes go through the same handling.
        /// </summary>
        public static MyNode FromEntity_Node(ML.EntityPair ent, string attribs = "")
        {
            return FromXml_Node("", new MyXml(ML.mo(ent, attribs)));
        }

        /// <summary>
        /// Convenience overload: editable, no action, and the fixedXml and cursor results are
        /// discarded.
        /// </summary>
        public static MyNode FromXml_Node(string indent, MyXml xml)
        {
            bool fixedXml = false;
            MyBase cursor = null;
            return FromXml_Node(indent, xml, false, null, ref fixedXml, ref cursor, false);
        }

        public static MyNode FromXml_Node(string indent, MyXml xml, bool read_only, MyTouches act)
        {
            bool fixedXml = false;
            MyBase cursor = null;
            return FromXml_Node(indent, xml, read_only, act, ref fixedXml, ref cursor, false);
        }

        /// <summary>
        /// Main XML factory: reads attributes, builds the node from the element's inner text, marks
        /// a cursor if requested, then applies the attributes.
        /// </summary>
        public static MyNode FromXml_Node(string indent, MyXml xml, bool read_only, 
                                          MyTouches act, ref bool fixedXml, ref MyBase cursor, bool for_undo_redo = false)
        {
            MyNode ret = null;

            XmlElement document = ML.Get_XmlDocElement(indent, xml);
            MyAttrs myAttr = MyAttrs.GetAttribs(indent, document);

            var mySeq = myAttr.sequence;
            bool hasSeq = mySeq.isValid();

            // Defaults for the new node; the attributes applied at the end may change them.
            int fontSize = SysConst.kDef_Node_FontSize;
            MyColor fontColor = MySettings.Node_FontColor;
            MyColor backColor = MySettings.Node_BackColor;

            DoAssert(document != null, "MUST have valid document here");
            DoAssert(ML.isNodeElement(document.LocalName), "MUST only call this with a   mo, mi, mn or mtext  element: " + document.LocalName);

            string glyph = document.InnerText;
            // An empty element becomes a single space, matching getUCode's result for empty input.
            if (glyph.Equals(""))
            {
                glyph = " ";
            }

            string myXml = xml.xmlElement;
            FontDef fontDef = new FontDef(fontSize, eFontType.Node_Default);

            ret = new MyNode(indent, glyph, null, read_only, act, ref fixedXml);
            // The attribute set is attached to the new node before applyAttrs runs.
            myAttr.owner = ret;      // update owner

            // The three cursor flags are checked in order left, right, box; each sets cursor to
            // this node and calls setCursor, so with several flags box is applied last.
            if (myAttr.cursor_lt)
            {
                cursor = ret;
                cursor.setCursor(indent, eCursorLoc.Left);
                DPrint($"{indent}my_cursor:     Have a cursor_lt: {cursor.namedPtr} ");
            }

            if (myAttr.cursor_rt)
            {
                cursor = ret;
                cursor.setCursor(indent, eCursorLoc.Right);
                DPrint($"{indent}my_cursor:     Have a cursor_rt: {cursor.namedPtr} ");
            }

            if (myAttr.cursor_box)
            {
                cursor = ret;
                cursor.setCursor(indent, eCursorLoc.Box);
                DPrint($"{indent}my_cursor:     Have a cursor_box: {cursor.namedPtr} ");
            }

            // Replaces the FontDef made in InitNode with a Node_Default one at the default node
            // size, owned by the new node.
            ret._myFontDef = new FontDef(fontDef.fontSize, eFontType.Node_Default, ret);
            ret._myFontDef._myBase = ret;

            ret.myVertAlign = eVertAlign.Center;
            // The source element text is kept so GetXml can rebuild the node.
            ret._myXmlElement = myXml;      // needed for copy and paste

            ret.applyAttrs(indent, myAttr);
            // Set after applyAttrs so the attributes are applied with Node_Default before the type
            // is changed.
            ret._myFontDef.fontType = eFontType.NoChange;

            return ret;
        }

        /// <summary>
        /// Multiplied into getMyScaler; a value of 1 means no zoom effect.
        /// </summary>
        public float _myZoomScaler
        {
            set
            {
                ___myFontSizeModifier = value;
            }
            get
            {
                return ___myFontSizeModifier;
            }
        }

        // - - - - - - - - - - - - - - - -
        // Touch & Mouse Handlers
        // - - - - - - - - - - - - - - - -
        static MyPoint OnDownPt = new MyPoint(0, 0);
        /// <summary>
        /// Priority: the node's onDown action, then the text field's onDown action, then editable
        /// content keeps the keyboard; anything else turns menus and keyboard off.
        /// </summary>
        public eKeyBehavior MyNode_Down(string indent, MyPoint pt)
        {
            DPrint($"{indent}{Dynamics.NamedPtr_rect(this)}      {pt.ToString()}    {myType.ToString()}");

            // The false argument is passed to the lookup; tf may be null and every use below
            // checks it.
            MyBase tf = Get_myTextField(false);

            if (ButtonClick_Action != null && ButtonClick_Action.onDown != null)
            {
                DPrint($"{indent}{namedPtr}    Do ButtonClick_Action Down");
                return ButtonClick_Action.onDown(this);
            }
            else if (tf != null && tf.ButtonClick_Action != null && tf.ButtonClick_Action.onDown != null)
            {
                DPrint($"{indent}{namedPtr}    Do ButtonClick_Action");
                return tf.ButtonClick_Action.onDown(this);
            }
            else if (isEditable || tf?.isSelectable == true)
            {
                DPrint($"{indent}{LB_NamedPtr}    myIsEditable");

                return eKeyBehavior.LeaveKeyboard_On;
            }
            return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }

        /// <summary>
        /// Same priority as MyNode_Down but for the release: node action, text field action, then
        /// selection of editable content.
        /// </summary>
        public eKeyBehavior MyNode_Tapped(string indent, MyPoint pt, bool shifted)
        {
            bool full_debug = APP.Debug_EqEditTouches;

            _myHyperLink.isValid();

            if (full_debug)
            {
                DPrint_whereFrom($"{indent}{Dynamics.NamedPtr_rect(this)}      {myType.ToString()}");
            }

            MyBase tf = Get_myTextField(false);

            // Used here only for debug output.
            MyBase diag = MyBase.Get_Parent_ClassType<MyBase>(this);

            if (ButtonClick_Action != null)
            {
                if (diag != null)
                {
                    if (full_debug)
                    {
                        DPrint($"{indent}{Dynamics.NamedPtr(this)}    Do ButtonClick_Action for diag: {Dynamics.NamedPtr(diag)}");
                    }
                    else
                    if (full_debug)
                    {
                        DPrint($"{indent}{Dynamics.NamedPtr(this)}    Do ButtonClick_Action for tf: {Dynamics.NamedPtr(tf)}");
                    }
                }

                // A tap on a dialog button that is not visible is ignored before any action runs.
                MyDiagButton myBtn = Get_myDiagButton(false);
                if (myBtn != null)
                {
                    if (!myBtn.Get_MyIsVisible())
                    {
                        DPrint($"{indent}Clicked NOT-visible button {myBtn?.namedPtr}");
                        return eKeyBehavior.DoNothing;
                    }
                }

                // Blinking is paused while the action runs and resumed only when the action keeps
                // the keyboard on.
                setPauseCursorBlink(indent, true);
                var ret = eKeyBehavior.DoNothing;

                if (ButtonClick_Action.onUp != null)
                {
                    ret = ButtonClick_Action.onUp(this);      // onClick Can change keyboard
                    // The action's result is processed here, before the selection below.
                    ProcessKeyBehaviorRet(indent, ret);

                    if(ret == eKeyBehavior.LeaveKeyboard_On)
                        setPauseCursorBlink(indent, false);

                    // After its action an editable node that is not part of a key is also selected
                    // and redrawn.
                    if (isEditable)
                    {
                        if (Get_myKey(false) == null)
                        {
                            if (full_debug)
                            {
                                DPrint($"{indent}{LB_NamedPtr}    myIsEditable");
                            }
                            SelectField(indent, this, tf);
                            RefreshMe(indent, this);
                        }
                    }
                }

                return ret;
            }
            else if (tf != null && tf.ButtonClick_Action != null)
            {
                if (diag != null)
                {
                    if (full_debug)
                    {
                        DPrint($"{indent}{Dynamics.NamedPtr(this)}    Do ButtonClick_Action for diag: {Dynamics.NamedPtr(diag)}");
                    }
                    else
                    if (full_debug)
                    {
                        DPrint($"{indent}{Dynamics.NamedPtr(this)}    Do ButtonClick_Action for tf: {Dynamics.NamedPtr(tf)}");
                    }
                }

                setPauseCursorBlink(indent, true);
                // The text field's onUp is optional. Without it the tap does nothing.
                var ret = eKeyBehavior.DoNothing;
                if (tf.ButtonClick_Action.onUp != null)
                    ret = tf.ButtonClick_Action.onUp(this);      // onClick Can change keyboard

                if (ret == eKeyBehavior.LeaveKeyboard_On)
                {
                    setPauseCursorBlink(indent, false);
                }
                return ret;
            }
            else if (isEditable || tf?.isSelectable == true)
            {
                if (full_debug)
                {
                    DPrint($"{indent}{LB_NamedPtr}    myIsEditable");
                }

                // Inside a text box the box's control handles the touch; otherwise selection
                // happens here.
                MyTextBox my = Get_myTextBox(false);

                if (my != null)
                {
                    my.myControl_TextBox?.HandleTouch(indent, this);
                }
                else if (shifted)
                {
                    // A shift-tap on an opening or closing fence selects the whole fenced parent;
                    // any other shift-tap selects only this node.
                    if (isAFenceNode(indent))
                    {
                        _myParent.DoSetSelected_Recur(indent, eSelectType.selected, true);
                    }
                    else
                    {
                        DoSetSelected(indent, eSelectType.selected, true);
                    }
                }
                else
                {
                    SelectField(indent, this, tf);
                }
                RefreshMe(indent, this);

                // Editable taps always keep the keyboard on.
                return eKeyBehavior.LeaveKeyboard_On;
            }
            return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }

        public string NamedPtr_rect()
        {
            return LB_NamedPtr + "   " + myRect_RO.ToString();
        }

        // returns true when both are nodes of the same type showing the same character
        public override bool isEqualTo(string indent, MyBase nd)
        {
            // Different runtime types never match, so a subclass and a plain MyNode differ even
            // with the same character; nd must be non-null because GetType is called on it.
            Type type1 = GetType();
            if (type1 != nd.GetType())
            {
                return false;     // not the same
            }

            // The cast holds because the types were just found equal.
            MyNode myNd = (MyNode)nd;

            if (myUChar.Equals(myNd.myUChar))
            {
                return true;
            }

            return false;
        }

        public void Default_MouseClick_Action(int x, int y)
        {
            DPrint($"{LB_NamedPtr} should implement own MouseClick for this node    x:y {x}:{y}");
        }

        public FontDef _myFontDef
        {
            set
            {
                // Each replacement is logged with a stack trace when either font debug flag is on.
                if (APP.Debug_ShowFontSize || Debug_FontDefs)
                {
                    DebugStuff.MyDebug.DPrint_whereFrom(
                        $"{namedPtr}  new FontDef:   {(value == null ? "-null-" : value.ToString())}",
                        DebugStuff.MyDebug.kDeepStack);
                }

                ___myFontDef = value;
            }
            get
            {
                return ___myFontDef;
            }
        }

        public MyColor _myFontColor
        {
            set
            {
                __myFontColor = value;
            }
            get
            {
                return __myFontColor;
            }
        }

        public string _myHyperLink {
            get
            {
                // Without attributes the link reads as empty and writes are dropped.
                if (_myAttr == null)
                {
                    return "";
                }
                return _myAttr.hyperlink;
            }

            set
            {
                if (_myAttr != null)
                    _myAttr.hyperlink = value;
            }
        }

        public void setMyEntity(string indent, ML.EntityPair ent)
        {
            ___myEntity = ent;
        }

        public ML.EntityPair getMyEntity()
        {
            return myEntity;
        }

        // MyNode.myEntity gets MyNode private member variable
        public ML.EntityPair myEntity
        {
            get
            {
                return ___myEntity;
            }
        }

        //______________________________________________________________
        //
        //	015_Selection
        //______________________________________________________________
        public bool isAFenceNode(string indent)
        {
            bool ret = false;

            // True only when this node is the first or last item of a fenced parent's list; e.g.
            // in a list of 5, positions 0 and 4 match.
            if (_myParent != null && _myParent.isFenced && List_Im_On != null)
            {
                int ix = List_Im_On.IndexOf(this);
                if (ix == 0 || ix == List_Im_On.Count - 1)
                {
                    ret = true;
                    DPrint($"{indent}{namedPtr}     part of a fenced MyBase   {_myParent.NamedPtr()}");
                }
            }

            return ret;
        }

        public float getMyScaler()
        {
            // Only the first of the sub/sup, units and bunits scalers that differs from 1 is
            // applied; e.g. sub/sup 0.7 and units 0.5 gives 0.7.
            float ret = 1.0f;

            if (APP.isNotEqual_1f(_mySubSupScaler))
            {
                ret *= _mySubSupScaler;
            }
            else if (APP.isNotEqual_1f(_myUnitsScaler))
            {
                ret *= _myUnitsScaler;
            }
            else if (APP.isNotEqual_1f(_myBUnitsScaler))
            {
                ret *= _myBUnitsScaler;
            }

            // The remaining scalers always multiply; _myAttr must be set here.
            ret *= _myAttr.scaler * _myZoomScaler * _myOverUnderScaler * _myFunctionScaler *
                   _myFracScaler * _myAtomicScaler;

            if (isNode_Frac && Get_mySub(false) == null && Get_mySup(false) == null)
            {
                var ss = Get_mySubSup(false);
            }

            if (_myFontDef != null)
            {
                // Relates the node font size to the bitmap font size; a font size half of
                // kDef_Bitmap_FontSize halves the result.
                ret *= ((float)_myFontDef.fontSize / (float)SysConst.kDef_Bitmap_FontSize);
            }

            return ret;
        }

        public void doMySizeCalc(string indent, bool skipOrgSize = false)
        {
            // Icon, image and font entities take their size from the entity itself; all other
            // nodes measure myUChar.
            if (isEntity())
            {
                if (myEntity.getIsIcon() || myEntity.getIsImage() || myEntity.getIsFont())
                {
                    if (APP.Debug_ShowFontSize)
                    {
                        DPrint($"{indent}{namedPtr}     icon: '{myEntity.getEntity()}'   {_myFontDef}      {_myAttr.ToStringSmall()}      getMyScaler() {getMyScaler()}");
                        DPrint($"{indent}{namedPtr}     icon: '{myEntity.getEntity()}'   _myZoomScaler {_myZoomScaler}");
                        DPrint($"{indent}{namedPtr}     icon: '{myEntity.getEntity()}'   this._myFontDef.fontSize {_myFontDef.fontSize}");
                    }

                    int w, h;
                    myEntity.getMySize(indent, out w, out h);

                    // The unscaled entity size is recorded against the bitmap font size before
                    // scaling.
                    setOriginalSize(indent, new MySize(w, h), SysConst.kDef_Bitmap_FontSize); // _myOriginalSize  should be UNSCALED

                    float fontSizeScaler = (float)getMyScaler();

                    if (APP.Debug_ShowFontSize)
                    {
                        DPrint($"{indent}{namedPtr}     icon: '{myEntity.getEntity()}'   ent size: {w}:{h}   fontSizeScaler : {fontSizeScaler}");
                    }

                    // The int casts truncate; e.g. w=3 with a scaler of 0.25 becomes 0, and the
                    // check below turns that into 2.
                    w = (int)(w * fontSizeScaler);
                    h = (int)(h * fontSizeScaler);

                    if (w == 0)
                    {
                        w = 2;
                    }

                    if (h == 0)
                    {
                        h = 2;
                    }

                    // final int's
                    MySize size = new MySize(w, h);            // default size

                    setMySize_MinChk(indent, size);   // set myWidth and myHeight, met minimum size values

                    return;
                }
            }

            // With no text there is nothing to measure and the size is left as it was.
            if (myUChar == null)
            {
                return;
            }

            // Measures myUChar with the node's FontDef, then scales both dimensions by
            // getMyScaler.
            MyRectangle r = FontMgr.GetString_Size(indent, myUChar, _myFontDef);
            float myScaler = getMyScaler();

            var re = r.ToSize();

            var my_size = new MySize(r.Width * myScaler, r.Height * myScaler);

            if (APP.Debug_ShowFontSize)
            {
                DPrint(indent + namedPtr + "     MyUChar: '"
                    + myUChar
                    + "' '" + getUcode_str(myUChar)
                    +    "'       " + re.ToString() + "      " + my_size.ToString()
                           + "    getMyScaler() " + getMyScaler() + "   _myFontSizeModifier: " + _myZoomScaler);
            }

            setMySize_MinChk(indent, my_size);
            // The original size is taken from the size just set, after the minimum check, unless
            // the caller skips it.
            if(!skipOrgSize)
                setOriginalSize(indent, mySize_RO, SysConst.kDef_Bitmap_FontSize);
        }

        /// <summary>
        /// Changes the size on the current FontDef, which must be non-null, and recomputes the node
        /// size only when myUChar is set.
        /// </summary>
        public void setMyNodeFontSize(string indent, int value)
        {
            if (APP.Debug_ShowFontSize)
            {
                DPrint(indent + namedPtr + "   fontSize: " + value + "     MyUChar: " + getUcode_str(myUChar) + "   SysConst.kDef_Node_FontSize " + SysConst.kDef_Node_FontSize);
            }

            _myFontDef.fontSize = value;

            if (myUChar != null)
            {
                doMySizeCalc(indent);
            }
        }

    }
}
