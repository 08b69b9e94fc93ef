/*
 * Builds the navigation key columns of an on-screen keyboard, offers a family of overloads that
 * add one column of up to five keys, composes markup for units and unit-conversion equations, and
 * registers elements 1 to 54 for a periodic table. addNavKeyStack picks a layout from kbrd.numRows
 * and builds its columns through addKeyColumn_XML. Every overload of addKeyColumn_XML passes its
 * rows to a core version, which calls AddKeyToKeyboard_XML once per non-null row with that row's
 * number, 0 to 4. addNavKeyStack then adjusts font size, background colour and size multiple on
 * the keys in the returned arrays by index. Chem_AddElements feeds per-element data through
 * Chem_AddElement into perElement together with PeriodicTableList, and Chem_AddElement2 does the
 * same with PeriodicTableList2.
 */
using DebugStuff;
using MathNet.Numerics.LinearAlgebra.Factorization;
using System;
using System.CodeDom;
using System.Drawing.Printing;
using System.IO;
using System.Media;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;
using static FenvaTra.MyAttrs;
using static FenvaTra.MyButton;
using static FenvaTra.MyKey;
using static FenvaTra.MyView_Stk;
using static FenvaTra.SysConst;
using static FenvaTra.ML;
using static System.Convert;
using static System.Double;
using static System.Environment;
using static System.IO.File;
using static System.IO.Path;
using static System.Math;
using StringFormat = System.Drawing.StringFormat;
using Path = System.IO.Path;
//
namespace FenvaTra
{
    //========================================================
    public partial class MyKeyboard : MyView_Stk               //  ABSTRACT MATH KBRD == key layout
    {

        //--------------------------------------------------------------------------------------------------
        public static void
            addNavKeyStack(string indent, MyRectangle sz, MyKeyboard kbrd, int fontSize,
                           bool need_more_button = false, bool need_less_button = false)
        {
            // The layout depends on numRows: 4 gives the basic-math nav stack and 5 gives the
            // qwerty nav stack. Any other value skips both branches, so the keyboard gets no keys
            // from this call.
            int numRows = kbrd.numRows;
            // One MyTouches bound to MyNavClose serves as the handler of the keyboard-off key.
            // Only one branch runs per call, so only one key receives it.
            MyTouches keyboard_touches_math = new MyTouches(MyKey.MyNavClose);

            //
            // 2022-11-03 make nav-stack buttons bigger than math buttons
            //
            eKeySz _multiple = eKeySz.e1;
            // Both width and height must equal kSz1p15 exactly for the keys to get the 1.15
            // multiple, and any other size keeps e1. The multiple is applied only to the col0 and
            // col1 keys of the basic-math branch and to the col0_ keys of the qwerty branch. The
            // digit columns, the fraction column and the qwerty col1 never receive it.
            if ((sz.W == kSz1p15.W) && (sz.H == kSz1p15.H)) // make buttons bigger if in NAV stack
            {
                _multiple = eKeySz.e1p15;
            }

            MyDebug.DPrint(sprintf("{0}{1}       KB FontSize: {2}      sz: {3}", indent, kbrd.namedPtr, fontSize, sz.ToString()));
            // Each addKeyColumn_XML call below passes four rows, so index k of a returned array is
            // the key built from the k-th xml/touch pair, and index 4 is null. The index-based
            // font and colour settings further down rely on this row order.
            if (numRows == 4) // BasicMath keyboard
            {
                // ------------------------------------------------------------------------------------------
                MyKey[] col0 = addKeyColumn_XML(indent, sz, kbrd, // bkgnd is attribute of MyKey now
                                         getXmlForEntity(Entity.CursorOff, attr___my_scaler(0.5f)),
                                         new MyTouches(MyKey.CursorOffMethod), // CursorOffMethod 
                                         getXmlForEntity(Entity.ThumbLeft, navStack_scale),
                                         new MyTouches(MyKey.Qwerty_Keyboard), // "Qwerty_Keyboard"
                                         getXmlForEntity(Entity.plus), act,
                                         getXmlForEntity(Entity.minus), act);
                // The null check is needed because index 4 of every four-row column is null.
                foreach (var col0_key in col0)
                {
                    if (col0_key != null)
                        col0_key.myKeySz_multiple = _multiple;
                }
                // ------------------------------------------------------------------------------------------
                MyKey[] col1 = addKeyColumn_XML(indent, sz, kbrd,
                                         getXmlForEntity(Entity.BackSpace, navStack_scale),
                                         new MyTouches(MyKey.MyBackspace, MyButton.Button_Down), // backspace on button down
                                         getXmlForEntity(Entity.Playback_Delete, navStack_scale),
                                         new MyTouches(MyKey.MyDel, MyButton.Button_Down),
                                         getXmlForEntity(Entity.KeyboardOff, navStack_scale),
                                         keyboard_touches_math,
                                         getXmlForEntity(Entity.Enter, navStack_scale),
                                         new MyTouches(MyKey.MyEnter, MyButton.Button_Down));
                // In this branch the backspace, delete and enter keys use MyButton.Button_Down
                // touches, and the keyboard-off key uses the shared keyboard_touches_math.
                foreach (var col1_key in col1)
                {
                    if (col1_key != null)
                        col1_key.myKeySz_multiple = _multiple;
                }
                // ------------------------------------------------------------------------------------------
                MyKey[] col3 = addKeyColumn_XML(indent, kSz1p75, kbrd,
                                         new MyXml(ML.mrow(ML.wrap_parens(ML.mfrac(ML.mo(Entity.EmptyBox), ML.mo(Entity.EmptyBox))))),
                                         act,

                                         new MyXml(ML.mrow(ML.wrap_parens(ML.mfrac(ML.mo(Entity._1), ML.mo(Entity.EmptyBox))))),
                                         act,

                                         new MyXml(ML.mrow(ML.mfrac(ML.wrap_parens(ML.mo(Entity.EmptyBox)), ML.wrap_parens(ML.mo(Entity.EmptyBox))))),
                                         act,

                                         new MyXml(ML.mrow(ML.mfrac(ML.mo(Entity._1), ML.wrap_parens(ML.mo(Entity.EmptyBox))))),
                                         act);
                // The fraction-template column is built with kSz1p75 rather than the sz argument,
                // and its multiple is forced to e1p75 whatever _multiple is. The four templates
                // are a parenthesised box-over-box fraction, a parenthesised 1-over-box fraction,
                // a fraction whose numerator and denominator are each parenthesised boxes, and 1
                // over a parenthesised box.
                foreach (var col3_key in col3)
                {
                    if (col3_key != null)
                        col3_key.myKeySz_multiple = eKeySz.e1p75;
                }

                // ------------------------------------------------------------------------------------------
                MyKey[] attr0 = addKeyColumn_XML(indent, kSz, kbrd,
                             getXmlForEntity(Entity._7), act,
                             getXmlForEntity(Entity._4), act,
                             getXmlForEntity(Entity._1), act,
                             getXmlForEntity(Entity._0), act
                             );
                // ------------------------------------------------------------------------------------------
                MyKey[] attr1 = addKeyColumn_XML(indent, kSz, kbrd,
                             getXmlForEntity(Entity._8), act,
                             getXmlForEntity(Entity._5), act,
                             getXmlForEntity(Entity._2), act,
                             getXmlForEntity(Entity.period), act
                             );
                // ------------------------------------------------------------------------------------------
                MyKey[] attr2 = addKeyColumn_XML(indent, kSz, kbrd,
                             getXmlForEntity(Entity._9), act,
                             getXmlForEntity(Entity._6), act,
                             getXmlForEntity(Entity._3), act,
                             new MyXml(ML.mrow(ML.wrap_parens(ML.mo(Entity.EmptyBox)))), act
                             );
                // col0[0] is the cursor-off key and col0[1] is the qwerty-switch key, matching
                // their row order in the call above. Both get 85% of fontSize and the nav
                // background colour rather than the default key colour.
                col0[0].SetChildren_FontSize(indent, (int)(fontSize * 0.85f));                     // ClickOn/ClickOff
                col0[0]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;                      // notice separate color 

                col0[1].SetChildren_FontSize(indent, (int)(fontSize * 0.85f));                     // Qwerty_Boards
                col0[1]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;                      // notice separate color 

                // col1 indices follow its rows: 0 is backspace, 1 is delete, 2 is keyboard-off and
                // 3 is enter.
                col1[0].SetChildren_FontSize(indent, fontSize);                                     // BKSP
                col1[0]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;                      // notice separate color 

                col1[1].SetChildren_FontSize(indent, fontSize);                                     // DEL
                col1[1]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;                      // notice separate color 

                col1[2].SetChildren_FontSize(indent, fontSize);                                     // OFF
                col1[2]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;                      // notice separate color 

                col1[3].SetChildren_FontSize(indent, (int)(fontSize * 0.85f));                     // ENTER
                col1[3]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;                      // notice separate color 

                // With fontSize 30, the int casts truncate as follows: font_0 = (int)22.5 = 22,
                // font = (int)25.5 = 25, font_f = (int)19.49… = 19, and the period key gets
                // (int)37.5 = 37.
                int font_0 = (int)(fontSize * 0.75f);
                // This call comes after the per-key col1 sizes above, so it is the last size given
                // to all four col1 keys.
                for (int i = 0; i < 4; i++) col1[i].SetChildren_FontSize(indent, font_0);
                int font = (int)(fontSize * 0.85f);
                int font_f = (int)(fontSize * 0.65f);

                // The loop stops at 4 because these columns were filled with four rows; index 4 of
                // each array is null.
                for (int i = 0; i < 4; i++) // set font-size of all keys
                {
                    attr0[i].SetChildren_FontSize(indent, font);
                    attr1[i].SetChildren_FontSize(indent, font);
                    attr2[i].SetChildren_FontSize(indent, font);
                    col3[i].SetChildren_FontSize(indent, font_f);
                }
                // attr1[3] is the period key. It is resized after the loop, so it ends at 125%
                // while the digits stay at 85%. col0[2] is the plus key.
                attr1[3].SetChildren_FontSize(indent, (int)(fontSize * 1.25f));
                col0[2].SetChildren_FontSize(indent, font_f);
            }
            else if (numRows == 5) // Qwerty Keyboard
            {
                // In the qwerty branch, the extra column with the page-switch button is added only
                // when the caller asks for it.
                if (need_more_button || need_less_button)
                {
                    var bt = new MyRectangle(0, 0, kPeriodicTableKey_W, kPeriodicTableKey_W);
                    string str;
                    MyTouches myTouch;
                    // If both flags are true, need_more_button wins and the button shows the
                    // "55-103" label with Chem2_Clicked.
                    if (need_more_button)
                    {
                        // The label is an ML string scaled to 0.75. Chem_AddElements in this file
                        // registers atomic numbers 1 to 54 into PeriodicTableList.
                        str = ML.mstring("55-103", attr___my_scaler(0.75f));
                        myTouch = new MyTouches(MyKey.Chem2_Clicked);
                    }
                    else
                    {
                        str = ML.mstring("1-54", attr___my_scaler(0.75f));
                        myTouch = new MyTouches(MyKey.Chem1_Clicked);
                    }

                    // This gives five rows: rows 0, 2 and 3 are Space placeholders with act_blank,
                    // row 1 is the qwerty switch, and row 4 is the page-switch button.
                    var col0_ = addKeyColumn_XML(indent, sz, kbrd, // bkgnd is attribute of MyKey now
                                             getXmlForEntity(Entity.Space),
                                             act_blank,
                                             getXmlForEntity(Entity.ThumbLeft, navStack_scale),
                                             new MyTouches(MyKey.Qwerty_Keyboard),
                                             getXmlForEntity(Entity.Space),
                                             act_blank,
                                             getXmlForEntity(Entity.Space),
                                             act_blank,
                                             new MyXml(str),
                                             myTouch);
                    foreach (var col0_key in col0_)
                    {
                        if (col0_key != null)
                            col0_key.myKeySz_multiple = _multiple;
                    }
                    // Row 4 (the page switch) is scaled to 0.7. Rows 0 and 1 get 65% of fontSize,
                    // which balances the Space placeholder against the arrow key.
                    col0_[4].SetChildren_AttrScaler(indent, 0.7f);
                    col0_[0].SetChildren_FontSize(indent, (int)(fontSize * 0.65f)); // complicated dance to fit space button and arrow
                    col0_[1].SetChildren_FontSize(indent, (int)(fontSize * 0.65f)); // without making arrow too small or space too big
                }
                // For each child of the keyboard, its last child is cast to MyKey, given the full
                // fontSize and the nav background, and has its second background cleared. This
                // pass runs before col1 exists, so it reaches only the children added so far,
                // including col0_ when that column was built.
                foreach (var item_ in kbrd.ChildList()) // this info on the child key needs to be known in Key
                {
                    (item_.ChildLast() as MyKey).SetChildren_FontSize(indent, fontSize);
                    item_.ChildLast()._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;                      // notice separate color 
                    item_.ChildLast()._myBackgroundColor_2 = null; // UNSELECTED
                }                                                                                 // FIT_BUTTON HERE (backspace, delete, kbd-off, enter)

                // col1 has five rows, and row 3 is a blank Space placeholder. Unlike the
                // basic-math branch, its touches are built without MyButton.Button_Down.
                var col1 = addKeyColumn_XML(indent, sz, kbrd,
                                         getXmlForEntity(Entity.BackSpace),
                                         new MyTouches(MyKey.MyBackspace),
                                         getXmlForEntity(Entity.Playback_Delete),
                                         new MyTouches(MyKey.MyDel),
                                         getXmlForEntity(Entity.KeyboardOff),
                                         keyboard_touches_math,
                                         getXmlForEntity(Entity.Space), act_blank,
                                         getXmlForEntity(Entity.Enter, navStack_scale),
                                         new MyTouches(MyKey.MyEnter)
                                         );
                // This second pass now includes col1 as well. Children seen in the first pass get
                // the same settings applied again.
                foreach (var item_ in kbrd.ChildList()) // this info on the child key needs to be known in Key
                {
                    (item_.ChildLast() as MyKey).SetChildren_FontSize(indent, fontSize);
                    item_.ChildLast()._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;                      // notice separate color 
                    item_.ChildLast()._myBackgroundColor_2 = null; // UNSELECTED
                }

                // This runs after the pass above, so the five col1 keys end at 75% of fontSize;
                // for example, fontSize 30 gives 22.
                int font = (int)(fontSize * 0.75f);
                for (int i = 0; i < 5; i++) col1[i].SetChildren_FontSize(indent, font);
            }
        }
        //--------------------------------------------------------------------------------------------------
        public static MyKey[]
        addKeyColumn_XML(string indent, MyRectangle sz, MyKeyboard kbrd,
                         MyTouches act, int fontSize = 0, // THIS IS A WEIRD ORDER ... NORMALLY XML>ACT>FONT
                         MyXml xml_row_0 = null, MyXml xml_row_1 = null, MyXml xml_row_2 = null, MyXml xml_row_3 = null, MyXml xml_row_4 = null)
        {
            // One act and one fontSize are shared by all five rows. fontSize 0 means the core
            // version skips SetChildren_FontSize.
            return addKeyColumn_XML(indent, sz, kbrd,
                                    xml_row_0, act, fontSize,
                                    xml_row_1, act, fontSize,
                                    xml_row_2, act, fontSize,
                                    xml_row_3, act, fontSize,
                                    xml_row_4, act, fontSize);
        }
        //
        public static MyKey[]
        addKeyColumn_XML(string indent, MyRectangle sz, MyKeyboard kbrd, int fontSize,
                         MyXml xml_row_0, MyTouches act_0,
                         MyXml xml_row_1 = null, MyTouches act_1 = null,
                         MyXml xml_row_2 = null, MyTouches act_2 = null,
                         MyXml xml_row_3 = null, MyTouches act_3 = null,
                         MyXml xml_row_4 = null, MyTouches act_4 = null)
        {
            // Each row has its own touch handler, and all rows share one fontSize. Rows whose xml
            // is left null are skipped by the core version.
            return addKeyColumn_XML(indent, sz, kbrd,
                                    xml_row_0, act_0, fontSize,
                                    xml_row_1, act_1, fontSize,
                                    xml_row_2, act_2, fontSize,
                                    xml_row_3, act_3, fontSize,
                                    xml_row_4, act_4, fontSize);
        }
        //
        public static MyKey[]
        addKeyColumn_XML(string indent, MyRectangle sz, MyKeyboard kbrd,
                         MyTouches act,
                         MyXml xml_row_0 = null, MyXml xml_row_1 = null, MyXml xml_row_2 = null, MyXml xml_row_3 = null, MyXml xml_row_4 = null)
        {
            // One act is shared by all five rows, and every font size is 0, so no row is resized.
            return addKeyColumn_XML(indent, sz, kbrd,
                                    xml_row_0, act, 0,
                                    xml_row_1, act, 0,
                                    xml_row_2, act, 0,
                                    xml_row_3, act, 0,
                                    xml_row_4, act, 0);
        }
        //
        public static MyKey[]
        addKeyColumn_XML(string indent, MyRectangle sz, MyKeyboard kbrd,
                         MyTouches act, MyXml xml_row_0 = null, int fontSize_0 = 0,
                         MyXml xml_row_1 = null, int fontSize_1 = 0,
                         MyXml xml_row_2 = null, int fontSize_2 = 0,
                         MyXml xml_row_3 = null, int fontSize_3 = 0,
                         MyXml xml_row_4 = null, int fontSize_4 = 0)
        {
            // One act is shared by all rows, and each row has its own font size; 0 leaves that
            // row's size alone.
            return addKeyColumn_XML(indent, sz, kbrd,
                                    xml_row_0, act, fontSize_0,
                                    xml_row_1, act, fontSize_1,
                                    xml_row_2, act, fontSize_2,
                                    xml_row_3, act, fontSize_3,
                                    xml_row_4, act, fontSize_4);

        }
        //
        public static MyKey[]
        addKeyColumn_XML(string indent, MyRectangle sz, MyKeyboard kbrd,
                         MyXml xml_row_0, MyTouches act_0,
                     MyXml xml_row_1, MyTouches act_1,
                         MyXml xml_row_2 = null, MyTouches act_2 = null,
                         MyXml xml_row_3 = null, MyTouches act_3 = null,
                         MyXml xml_row_4 = null, MyTouches act_4 = null)
        {
            // Each row has its own touch handler, rows 0 and 1 are required, and every font size
            // is 0.
            return addKeyColumn_XML(indent, sz, kbrd,
                                    xml_row_0, act_0, 0,
                                    xml_row_1, act_1, 0,
                                    xml_row_2, act_2, 0,
                                    xml_row_3, act_3, 0,
                                    xml_row_4, act_4, 0);
        }
        //
        public static MyKey[]
        addKeyColumn_XML(string indent, MyRectangle sz, MyKeyboard kbrd,
                         MyXml xml_row_0 = null, MyTouches act_0 = null, int fontSize_0 = 0,
                         MyXml xml_row_1 = null, MyTouches act_1 = null, int fontSize_1 = 0,
                         MyXml xml_row_2 = null, MyTouches act_2 = null, int fontSize_2 = 0,
                         MyXml xml_row_3 = null, MyTouches act_3 = null, int fontSize_3 = 0,
                         MyXml xml_row_4 = null, MyTouches act_4 = null, int fontSize_4 = 0)
        {
            // This is the core version that all the overloads above delegate to. It uses one key
            // size sz for every row.
            MyXml xml;
            MyKey key_0 = null;
            MyKey key_1 = null;
            MyKey key_2 = null;
            MyKey key_3 = null;
            MyKey key_4 = null;
            //
            xml = xml_row_0;
            // A null xml means the row is skipped: no key is added and that slot of the result
            // stays null.
            if (xml != null)
            {
                // The row number 0–4 is passed as is, so a column whose row 0 is null still builds
                // its row-1 key with row number 1.
                key_0 = AddKeyToKeyboard_XML(indent, 0, xml, sz, kbrd, act_0);
                // A size of 0 leaves whatever font size AddKeyToKeyboard_XML gave the key.
                if (fontSize_0 != 0)
                    key_0.SetChildren_FontSize(indent, fontSize_0);
            }
            //
            xml = xml_row_1;
            if (xml != null)
            {
                key_1 = AddKeyToKeyboard_XML(indent, 1, xml, sz, kbrd, act_1);
                if (fontSize_1 != 0)
                    key_1.SetChildren_FontSize(indent, fontSize_1);
            }
            //
            xml = xml_row_2;
            if (xml != null)
            {
                key_2 = AddKeyToKeyboard_XML(indent, 2, xml, sz, kbrd, act_2);
                if (fontSize_2 != 0)
                    key_2.SetChildren_FontSize(indent, fontSize_2);
            }
            //
            xml = xml_row_3;
            if (xml != null)
            {
                key_3 = AddKeyToKeyboard_XML(indent, 3, xml, sz, kbrd, act_3);
                if (fontSize_3 != 0)
                    key_3.SetChildren_FontSize(indent, fontSize_3);
            }
            //
            xml = xml_row_4;
            if (xml != null)
            {
                key_4 = AddKeyToKeyboard_XML(indent, 4, xml, sz, kbrd, act_4);
                if (fontSize_4 != 0)
                    key_4.SetChildren_FontSize(indent, fontSize_4);
            }
            //
            var key_array = new MyKey[5] { key_0, key_1, key_2, key_3, key_4 };
            // The array always has five entries, where index k is the key for row k, or null if
            // that row's xml was null.
            return key_array;
        }
        //
        // version of AddKeyColumn where I can specify DIFFERENT size for each key!
        //
        public static MyKey[]
        addKeyColumn_XML(string indent, MyKeyboard kbrd,
                         MyRectangle sz0, MyXml xml_row_0 = null, MyTouches act_0 = null, int fontSize_0 = 0,
                         MyRectangle sz1 = null, MyXml xml_row_1 = null, MyTouches act_1 = null, int fontSize_1 = 0,
                         MyRectangle sz2 = null, MyXml xml_row_2 = null, MyTouches act_2 = null, int fontSize_2 = 0,
                         MyRectangle sz3 = null, MyXml xml_row_3 = null, MyTouches act_3 = null, int fontSize_3 = 0,
                         MyRectangle sz4 = null, MyXml xml_row_4 = null, MyTouches act_4 = null, int fontSize_4 = 0)
        {
            // This variant takes a separate rectangle for each row (sz0 to sz4) instead of one
            // shared sz. Rows are otherwise handled as in the core version: a null xml means no
            // key is added for that row.
            MyXml xml;
            //
            MyKey key = null;
            MyKey key_0 = null;
            MyKey key_1 = null;
            MyKey key_2 = null;
            MyKey key_3 = null;
            MyKey key_4 = null;
            xml = xml_row_0;
            if (xml != null)
            {
                // Row 0 uses sz0, row 1 uses sz1, and so on. The size always travels with its own
                // row's xml, touch and font size.
                key = AddKeyToKeyboard_XML(indent, 0, xml, sz0, kbrd, act_0);
                if (fontSize_0 != 0)
                    key.SetChildren_FontSize(indent, fontSize_0);
            }
            key_0 = key;
            //
            xml = xml_row_1;
            if (xml != null)
            {
                key = AddKeyToKeyboard_XML(indent, 1, xml, sz1, kbrd, act_1);
                if (fontSize_1 != 0)
                    key.SetChildren_FontSize(indent, fontSize_1);
            }
            key_1 = key;
            //
            xml = xml_row_2;
            if (xml != null)
            {
                key = AddKeyToKeyboard_XML(indent, 2, xml, sz2, kbrd, act_2);
                if (fontSize_2 != 0)
                    key.SetChildren_FontSize(indent, fontSize_2);
            }
            key_2 = key;
            //
            xml = xml_row_3;
            if (xml != null)
            {
                key = AddKeyToKeyboard_XML(indent, 3, xml, sz3, kbrd, act_3);
                if (fontSize_3 != 0)
                    key.SetChildren_FontSize(indent, fontSize_3);
            }
            key_3 = key;
            //
            xml = xml_row_4;
            if (xml != null)
            {
                key = AddKeyToKeyboard_XML(indent, 4, xml, sz4, kbrd, act_4);
                if (fontSize_4 != 0)
                    key.SetChildren_FontSize(indent, fontSize_4);
            }
            key_4 = key;
            //
            var key_array = new MyKey[5] { key_0, key_1, key_2, key_3, key_4 };
            return key_array;
        }
        //======================================================
        static private string
        UnitsXml_str(string units, float power = 1, string attribs = "")
        {
            // This is the string form of UnitsXml, for callers that concatenate markup text.
            return UnitsXml(units, power, attribs).ToString();
        }
        //
        static private MyXml
        UnitsXml(string units, float power = 1, string attribs = "")
        {
            MyXml _xml;
            string no_cursor = "";
            // power picks the form. 0 gives the unit with an empty-box superscript for the user to
            // fill, any value other than 1 gives a numeric superscript, and 1 gives the bare unit.
            // For example, units "m" with power 2 becomes msup(mi("m"), mn(2)).
            if (power == 0)
            {
                // no_cursor is empty, so only the caller's attribs reach the mi element.
                _xml = new MyXml(ML.msup(ML.mi(units, no_cursor + attribs), ML.mo(Entity.EmptyBox)));
            }
            else if (power != 1)
            {
                _xml = new MyXml(ML.msup(ML.mi(units, no_cursor + attribs), ML.mn(power)));
            }
            else
            {
                _xml = new MyXml(ML.mrow(ML.mi(units, no_cursor + attribs)));
            }
            return _xml;
        }
        //
        static private string
        BigUnitXml_str(string units, string attribs = "")
        {
            // The no-cursor attribute from MyAttrs is placed before the caller's attribs, and the
            // unit is then wrapped by ML.big_units.
            string myAttr___no_cursor = MyAttrs.attr___my_no_cursor();
            return ML.big_units(ML.mi(units, myAttr___no_cursor + attribs));
        }

        //---------------
        static private string
        OnesEquation(int numer_num, MyXml numer_units, int denom_num, MyXml denom_units)
        {
            // This builds a "number units = number units" row; for example, 1 with km and 1000
            // with m gives a row "1 km = 1000 m". Each side is its own mrow with the center
            // attribute.
            string _A = ML.mrow(ML.mn(numer_num) + numer_units.ToString(), center);
            string _B = ML.mrow(ML.mn(denom_num) + denom_units.ToString(), center);
            string _ = ML.mrow(_A + ML.mo(Entity.equals) + _B);
            return _;
        }
        static private string
        OnesEquation(int numer_num, MyXml numer_units, float denom_num, MyXml denom_units)
        {
            // The float denominator is formatted with float.ToString(), which follows the current
            // culture, so the decimal separator can differ between machines.
            string _A = ML.mrow(ML.mn(numer_num.ToString()) + numer_units.ToString(), center);
            string _B = ML.mrow(ML.mn(denom_num.ToString()) + denom_units.ToString(), center);
            string _ = ML.mrow(_A + ML.mo(Entity.equals) + _B);
            return _;
        }
        static private string
        OnesEquation(float numer_num, MyXml numer_units, float denom_num, MyXml denom_units)
        {
            // Unlike the two overloads above, the sides here are built without the center
            // attribute, and both numbers pass through float.ToString().
            string _A = ML.mrow(ML.mn(numer_num.ToString()) + numer_units.ToString());
            string _B = ML.mrow(ML.mn(denom_num.ToString()) + denom_units.ToString());
            string _ = ML.mrow(_A + ML.mo(Entity.equals) + _B);
            return _;
        }
        static public string
        makeOnesEquationFrac(string numer_num_xml, string numer_units_xml, string denom_num_xml, string denom_units_xml)
        {
            // The inputs are already-built markup strings, and each side is the number markup
            // followed by the units markup. For example, "1"+"km" over "1000"+"m" becomes (1km /
            // 1000m). The parentheses are separate mo operators placed around the mfrac.
            string _A = numer_num_xml + numer_units_xml;
            string _B = denom_num_xml + denom_units_xml;
            string _C = ML.mo(Entity.lpar) + ML.mfrac(_A, _B) + ML.mo(Entity.rpar);
            return _C;
        }
        //---------------
        static public void
        Chem_AddElement(int num, string name, int NA, float atomicMass, float IsoComp, float atomicWt, MyColor color)
        {
            // The name is trimmed of trailing spaces, so the padded symbol "H " becomes "H".
            // perElement receives num, the trimmed name, atomicMass, atomicWt, color and
            // PeriodicTableList. The new object is not kept in a local beyond this line.
            var e = new perElement(num, name.TrimEnd(' '), atomicMass, atomicWt, color, PeriodicTableList);
        }
        static public void
        Chem_AddElement2(int num, string name, int NA, float atomicMass, float IsoComp, float atomicWt, MyColor color)
        {
            // This is the same as Chem_AddElement, but it hands the element to PeriodicTableList2
            // instead of PeriodicTableList.
            var e = new perElement(num, name.TrimEnd(' '), atomicMass, atomicWt, color, PeriodicTableList2);
        }

        //--------

        static private MyColor kColor_1 { get { return MyColor.ToColor("", 255, 171, 145, 255); } }
        /// <summary>
        /// Like kColor_1 above, each of these getters builds a new MyColor on every access.
        /// Chem_AddElements chooses one per element group: kColor_2 for He, Ne, Ar, Kr and Xe;
        /// kColor_3 for Li, Na, K and Rb; kColor_9 for F, Cl, Br and I; and kColor_22 for Ti–Zn and
        /// Zr–Cd.
        /// </summary>
        static private MyColor kColor_2 { get { return MyColor.ToColor("", 255, 255, 255, 255); } }
        static private MyColor kColor_3 { get { return MyColor.ToColor("", 255, 224, 177, 255); } }
        static private MyColor kColor_4 { get { return MyColor.ToColor("", 255, 204, 128, 255); } }
        static private MyColor kColor_21 { get { return MyColor.ToColor("", 231, 237, 156, 255); } }
        static private MyColor kColor_22 { get { return MyColor.ToColor("", 208, 196, 232, 255); } }
        static private MyColor kColor_13 { get { return MyColor.ToColor("", 255, 205, 212, 255); } }
        static private MyColor kColor_9 { get { return MyColor.ToColor("", 166, 214, 168, 255); } }
        static private MyColor kColor_57 { get { return MyColor.ToColor("", 179, 229, 250, 255); } }

        /// <summary>
        /// Elements are registered by atomic number from 1 to 54, each added once. The calls go Li,
        /// Be, H, He and then ascend from B to Xe. The arguments follow the header columns: num is
        /// Z, NA is an isotope's mass number, atomicMass is that isotope's mass, IsoComp is its
        /// abundance as a fraction, and atomicWt is the element's atomic weight.
        /// </summary>
        static public void Chem_AddElements()
        {
            // https://convertonline.org/unit/?unit=g-mol&cat=MolarMass&value2=H
            // Z  NA ZAtom   % Percent in    AMU Atomic  weight
            // (per sum(Ratios) )
            Chem_AddElement(3, "Li", 6, 6.015120f, 0.0759f, 6.938f, kColor_3);
            Chem_AddElement(4, "Be", 9, 9.012180f, 1.0000f, 9.0121f, kColor_4);
            // H and He are added after Li and Be, so list order here is call order, not
            // atomic-number order.
            Chem_AddElement(1, "H ", 1, 1.007820f, 0.9999f, 1.00784f, kColor_1);
            // He is given its mass-3 isotope with abundance 0.0000, while its atomic weight of
            // 4.0026 is passed separately. Only atomicMass and atomicWt reach perElement.
            Chem_AddElement(2, "He", 3, 3.016020f, 0.0000f, 4.0026f, kColor_2);
            //
            Chem_AddElement(5, "B ", 10, 10.012930f, 0.1990f, 10.806f, kColor_1);
            // Carbon's isotope mass is exactly 12.000000. With the name "C " trimmed to "C", this
            // gives num 6, atomicMass 12.0f and atomicWt 12.0096f.
            Chem_AddElement(6, "C ", 12, 12.000000f, 0.9893f, 12.0096f, kColor_1);
            Chem_AddElement(7, "N ", 14, 14.003070f, 0.9963f, 14.0064f, kColor_1);
            Chem_AddElement(8, "O ", 16, 15.994910f, 0.9975f, 15.9990f, kColor_1);
            //
            Chem_AddElement(9, "F ", 19, 18.998400f, 1.0000f, 18.9984f, kColor_9);
            Chem_AddElement(10, "Ne", 20, 19.992440f, 0.9048f, 20.1797f, kColor_2);
            //
            Chem_AddElement(11, "Na", 23, 22.989760f, 1.0000f, 22.9897f, kColor_3);
            Chem_AddElement(12, "Mg", 24, 23.985040f, 0.7899f, 24.3040f, kColor_4);
            //
            Chem_AddElement(13, "Al", 27, 26.981530f, 1.0000f, 26.9815f, kColor_13);
            Chem_AddElement(14, "Si", 28, 27.976920f, 0.9222f, 28.0840f, kColor_1);
            Chem_AddElement(15, "P ", 31, 30.973760f, 1.0000f, 30.9737f, kColor_1);
            Chem_AddElement(16, "S ", 32, 31.972070f, 0.9499f, 32.0590f, kColor_1);
            //
            Chem_AddElement(17, "Cl", 35, 34.968850f, 0.7576f, 35.4460f, kColor_9);
            Chem_AddElement(18, "Ar", 36, 35.967540f, 0.0033f, 39.9480f, kColor_2);
            //
            Chem_AddElement(19, "K ", 39, 38.963700f, 0.9325f, 39.0983f, kColor_3);
            Chem_AddElement(20, "Ca", 40, 39.962590f, 0.9694f, 40.0780f, kColor_4);
            //
            Chem_AddElement(21, "Sc", 45, 44.955900f, 1.0000f, 44.9559f, kColor_21);
            Chem_AddElement(22, "Ti", 46, 45.952620f, 0.0825f, 47.8670f, kColor_22);
            Chem_AddElement(23, "V ", 50, 49.947150f, 0.0025f, 50.9415f, kColor_22);
            Chem_AddElement(24, "Cr", 50, 49.946040f, 0.0434f, 51.9961f, kColor_22);
            Chem_AddElement(25, "Mn", 55, 54.938040f, 1.0000f, 54.9380f, kColor_22);
            Chem_AddElement(26, "Fe", 54, 53.939600f, 0.0584f, 55.8450f, kColor_22);
            Chem_AddElement(27, "Co", 59, 58.933190f, 1.0000f, 58.9331f, kColor_22);
            Chem_AddElement(28, "Ni", 58, 57.935340f, 0.6807f, 58.6934f, kColor_22);
            Chem_AddElement(29, "Cu", 63, 62.929590f, 0.6915f, 63.5460f, kColor_22);
            Chem_AddElement(30, "Zn", 64, 63.929140f, 0.4917f, 65.3800f, kColor_22);
            //
            Chem_AddElement(31, "Ga", 69, 68.925570f, 0.6010f, 69.7230f, kColor_13);
            Chem_AddElement(32, "Ge", 70, 69.924240f, 0.2057f, 72.6300f, kColor_13);
            Chem_AddElement(33, "As", 75, 74.921590f, 1.0000f, 74.9215f, kColor_1);
            Chem_AddElement(34, "Se", 74, 73.922470f, 0.0089f, 78.9710f, kColor_1);
            Chem_AddElement(35, "Br", 79, 78.918330f, 0.5069f, 79.9010f, kColor_9);
            Chem_AddElement(36, "Kr", 78, 77.920360f, 0.0035f, 83.7980f, kColor_2);
            //
            Chem_AddElement(37, "Rb", 85, 84.911780f, 0.7217f, 85.4678f, kColor_3);
            Chem_AddElement(38, "Sr", 84, 83.913410f, 0.0056f, 87.6200f, kColor_4);
            //
            Chem_AddElement(39, "Y ", 89, 88.905840f, 1.0000f, 88.9058f, kColor_21);
            Chem_AddElement(40, "Zr", 90, 89.904690f, 0.5145f, 91.2240f, kColor_22);
            Chem_AddElement(41, "Nb", 93, 92.906370f, 1.0000f, 92.9063f, kColor_22);
            Chem_AddElement(42, "Mo", 92, 91.906800f, 0.1453f, 95.9500f, kColor_22);
            // Tc has abundance 0.0000 and the whole-number atomic weight 98f, unlike the
            // four-decimal weights of the other elements.
            Chem_AddElement(43, "Tc", 97, 96.906360f, 0.0000f, 98f, kColor_22);
            Chem_AddElement(44, "Ru", 96, 95.907590f, 0.0554f, 101.0700f, kColor_22);
            Chem_AddElement(45, "Rh", 103, 102.905490f, 1.0000f, 102.9050f, kColor_22);
            Chem_AddElement(46, "Pd", 102, 101.905600f, 0.0102f, 106.4200f, kColor_22);
            Chem_AddElement(47, "Ag", 107, 106.905090f, 0.5183f, 107.868f, kColor_22);
            Chem_AddElement(48, "Cd", 106, 105.906450f, 0.0125f, 112.4140f, kColor_22);
            //
            Chem_AddElement(49, "In", 113, 112.904060f, 0.0429f, 114.8180f, kColor_13);
            Chem_AddElement(50, "Sn", 112, 111.904820f, 0.0097f, 118.7100f, kColor_13);
            Chem_AddElement(51, "Sb", 121, 120.903810f, 0.5721f, 121.7600f, kColor_13);
            Chem_AddElement(52, "Te", 120, 119.904050f, 0.0009f, 127.6000f, kColor_1);
            Chem_AddElement(53, "I ", 127, 126.904470f, 1.0000f, 126.904f, kColor_9);
            // Xe is atomic number 54 and the last element registered, which matches the "1-54"
            // page label used for Chem1_Clicked.
            Chem_AddElement(54, "Xe", 124, 123.905890f, 0.0009f, 131.2930f, kColor_2);
        }
    }
}
