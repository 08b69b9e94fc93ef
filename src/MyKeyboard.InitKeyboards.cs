/*
 * Builds on-screen keyboards into the shared static List_Kybrds. Each keyboard is a set of rows
 * filled with key columns from addKeyColumn_XML, which pairs per-entity XML with touch handlers
 * and returns the column's keys as an array. init_QWERTY creates a keyboard, appends it and
 * records its index in MyKey.KybrdIdx_QWERTY, while do_init_QWERTY_TB lays out a keyboard already
 * held in the list at a given index. The Init_Keyboards entry points each run one group of
 * builders with APP.DoingKeyboardCalc set to true, and send any exception to Global.DumpException.
 * SetupInsertEqColors restyles a single key with the insert colour scheme.
 */
using DebugStuff;
using System;
using System.Windows.Forms;
using System.Linq;
using System.Windows;

namespace FenvaTra
{
    // <summary>Summary description for MyKeyBoard</summary>
    public partial class MyKeyboard : MyView_Stk  // Volume 5 page 97 - 120 (for details on MyView_Stk
    {
        #region Init_Keyboards

        /// <summary>
        /// Lays out the keyboard already stored at List_Kybrds[keyboard_idx], so that slot must
        /// exist before the call; an index out of range throws inside the try and is only dumped.
        /// Row height is sz.H plus the vertical key margin on both sides. The incoming indent is
        /// printed once and then replaced by fixed labels.
        /// </summary>
        public static void do_init_QWERTY_TB(string indent, MyRectangle sz, int keyboard_idx, bool debug_this)
        {
            MyKeyboard kbd = null;

            if (debug_this)
            {
                MyDebug.DPrint($"{indent}");
            }

            try
            {
                indent = "QWERTY: ";
                if (debug_this)
                {
                    MyDebug.DPrint($"Build {indent}");
                }

                // The keyboard object is fetched from the list, not created, so no entry is added
                // and any stored index that points to this slot stays valid.
                kbd = List_Kybrds[keyboard_idx];

                // Init_Keyboard and the two AddRow calls all take the same height, and the columns
                // below hold at most three keys each.
                kbd.Init_Keyboard(indent, sz.H + SysConst.kDefLayout_Key_Margin_Y * 2);

                kbd.AddRow(indent, sz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
                kbd.AddRow(indent, sz.H + SysConst.kDefLayout_Key_Margin_Y * 2);

                indent = "qwerty: ";
                if (debug_this)
                {
                    MyDebug.DPrint($"Build {indent}");
                }
                // Spaces

                var symKeys = addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.Space, ""), act_blank,
                    getXmlForEntity(Entity.Symbols, ""),
                    new MyTouches(MyKey.MySymbols_Clicked__TB, null, null),
                    getXmlForEntity(Entity.DownArrowBox, shift_scale),
                    new MyTouches(MyKey.MyShiftDown_Clicked__TB, null, null));

                // 1 column of 3 x 1

                addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.Q), act_no_recents,
                    getXmlForEntity(Entity.A), act_no_recents,
                    getXmlForEntity(Entity.Z), act_no_recents);

                addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.W), act_no_recents,
                    getXmlForEntity(Entity.S), act_no_recents,
                    getXmlForEntity(Entity.X), act_no_recents);

                // 2 columns (I need the keys to wrap. DoubleGrp == wrap!)

                var twoK = addKeyColumn_XML(indent, kbd, sz,
                    getXmlForEntity(Entity.E), act_no_recents, 0, sz,
                    getXmlForEntity(Entity.D), act_no_recents, 0, kSz3,
                    getXmlForEntity(Entity.Space), new MyTouches(MyKey.My_Space_Clicked, null, null), 0);
                // Index 2 is the Space, the third key of this column. It was given kSz3 in the
                // sized overload, which takes a size per key, and here it is also flagged as
                // triple size.
                twoK[2].myKeySz_multiple = MyKey.eKeySz.e3;

                // 1 column of 3 x 1

                addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.R), act_no_recents,
                    getXmlForEntity(Entity.F), act_no_recents);

                // The R-F and T-G columns hold only two keys, so C and V sit at the bottom of the
                // Y and U columns instead.
                addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.T), act_no_recents,
                    getXmlForEntity(Entity.G), act_no_recents);

                addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.Y), act_no_recents,
                    getXmlForEntity(Entity.H), act_no_recents,
                    getXmlForEntity(Entity.C), act_no_recents);

                addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.U), act_no_recents,
                    getXmlForEntity(Entity.J), act_no_recents,
                    getXmlForEntity(Entity.V), act_no_recents);

                addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.I), act_no_recents,
                    getXmlForEntity(Entity.K), act_no_recents,
                    getXmlForEntity(Entity.B), act_no_recents);

                addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.O), act_no_recents,
                    getXmlForEntity(Entity.L), act_no_recents,
                    getXmlForEntity(Entity.N), act_no_recents);

                // 2 columns

                addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.P), act_no_recents,
                    getXmlForEntity(Entity.Space), act_blank,
                    getXmlForEntity(Entity.M), act_no_recents);

                // 1 column with 2 x 1

                addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.UnderScr), act_no_recents,
                    getXmlForEntity(Entity.KeyLeft, navStack_scale),
                    new MyTouches(MyKey.My_KeyLeft, null, null),
                    getXmlForEntity(Entity.KeyRight, navStack_scale),
                    new MyTouches(MyKey.My_KeyRight, null, null));

                // 1 colimn 2 x 1

                var twoK7 = addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.BackSpace, navStack_scale),
                    new MyTouches(MyKey.MyBackspace, null, null),
                    getXmlForEntity(Entity.KeyboardOff),
                    new MyTouches(MyKey.MyNavClose, MyButton.Button_Down, null),
                    getXmlForEntity(Entity.Enter, navStack_scale),
                    new MyTouches(MyKey.MyEnter, null, null));

                // Numeric pad columns list keys top to bottom, giving 7-4-1, 8-5-2 and 9-6-3, then
                // a last column of Entity.commat, Entity.period and Entity._0.
                var col7 = addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity._7), act_no_recents,
                    getXmlForEntity(Entity._4), act_no_recents,
                    getXmlForEntity(Entity._1), act_no_recents);

                var col8 = addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity._8), act_no_recents,
                    getXmlForEntity(Entity._5), act_no_recents,
                    getXmlForEntity(Entity._2), act_no_recents);

                var col9 = addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity._9), act_no_recents,
                    getXmlForEntity(Entity._6), act_no_recents,
                    getXmlForEntity(Entity._3), act_no_recents);

                var col0 = addKeyColumn_XML(indent, sz, kbd,
                    getXmlForEntity(Entity.commat), act_no_recents,
                    getXmlForEntity(Entity.period), act_no_recents,
                    getXmlForEntity(Entity._0), act_no_recents);

                // Special size

                int fontSize = (int)(SysConst.kDef_Key_FontSize * 0.75f);
                // symKeys[1] is the Symbols key in the first column. It and the number and
                // navigation keys get three quarters of the default key font size, truncated by
                // the int cast: a default of 22 gives 16.5, stored as 16.
                symKeys[1].SetChildren_FontSize(indent, fontSize);
                // The loop walks the three positions of each three-key column, and every access is
                // guarded by col7.Length.
                for (int i = 0; i < 3; i++)
                {
                    if (i < col7.Length) twoK7[i].SetChildren_FontSize(indent, fontSize);
                    if (i < col7.Length) col7[i].SetChildren_FontSize(indent, fontSize);
                    if (i < col7.Length) col8[i].SetChildren_FontSize(indent, fontSize);
                    if (i < col7.Length) col9[i].SetChildren_FontSize(indent, fontSize);
                }
                // Only the bottom key of the last column, Entity._0, is shrunk; the two keys above
                // it keep their size.
                col0[2].SetChildren_FontSize(indent, fontSize);
            }
            // Volm5_p123
            catch (Exception ex) { Global.DumpException(ex); }
        }

        /// <summary>
        /// Creates a fresh QWERTY keyboard, appends it to List_Kybrds and fills it with four-key
        /// columns: a symbol on top handled by act_no_recents, then letter keys handled by
        /// act_QWERTY. Each call appends another keyboard and overwrites MyKey.KybrdIdx_QWERTY with
        /// the newest index.
        /// </summary>
        public static void init_QWERTY(bool debug_this)
        {
            MyKeyboard kbd = null;

            var indent = "qwerty: ";
            if (debug_this)
            {
                MyDebug.DPrint($"{indent}");
            }

            try
            {
                indent = "QWERTY: ";
                if (debug_this)
                {
                    MyDebug.DPrint($"Build {indent}");
                }

                // Count is read before Add, so both KybrdIdx_QWERTY and myWhich equal the index
                // the new keyboard takes. With two keyboards already listed, both become 2.
                MyKey.KybrdIdx_QWERTY = List_Kybrds.Count;
                kbd = new MyKeyboard(indent, "QWERTY", true);
                kbd.myWhich = List_Kybrds.Count;
                List_Kybrds.Add(kbd);

                kbd.Init_Keyboard(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);

                // Three AddRow calls follow Init_Keyboard, one more than in do_init_QWERTY_TB,
                // since the columns here hold four keys.
                kbd.AddRow(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
                kbd.AddRow(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
                kbd.AddRow(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);  // 8

                indent = "qwerty: ";
                if (debug_this)
                {
                    MyDebug.DPrint($"Build {indent}    {kbd.namedPtr}");
                }
                // Spaces
                var tabKey = addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.excl), act_no_recents,

                    getXmlForEntity(Entity.TabKey, navStack_scale),
                    new MyTouches(MyKey.MyTab_Clicked, null, null),

                    getXmlForEntity(Entity.PlusMinus), act_no_recents,

                    getXmlForEntity(Entity.DownArrowBox, shift_scale),
                    new MyTouches(MyKey.MyShiftDown_Clicked, null, null));

                // 1 column of 3 x 1

                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.commat), act_no_recents,
                    getXmlForEntity(Entity.Q), act_QWERTY,
                    getXmlForEntity(Entity.A), act_QWERTY,
                    getXmlForEntity(Entity.vert, matched_h_r), act_no_recents);

                // Columns read top to bottom, so the second, third and fourth keys of the letter
                // columns form the Q-W-E, A-S-D and Z-X rows beneath the symbol row.
                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.num), act_no_recents,
                    getXmlForEntity(Entity.W), act_QWERTY,
                    getXmlForEntity(Entity.S), act_QWERTY,
                    getXmlForEntity(Entity.Z), act_QWERTY);

                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.dollar), act_no_recents,
                    getXmlForEntity(Entity.E), act_QWERTY,
                    getXmlForEntity(Entity.D), act_QWERTY,
                    getXmlForEntity(Entity.X), act_QWERTY);

                // 2 columns (I need the keys to wrap. DoubleGrp == wrap!)

                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.percnt), act_no_recents,
                    getXmlForEntity(Entity.R), act_QWERTY,
                    getXmlForEntity(Entity.F), act_QWERTY,
                    getXmlForEntity(Entity.C), act_QWERTY);

                // 1 column of 3 x 1

                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.Hat), act_no_recents,
                    getXmlForEntity(Entity.T), act_QWERTY,
                    getXmlForEntity(Entity.G), act_QWERTY,
                    getXmlForEntity(Entity.V), act_QWERTY);

                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.amp), act_no_recents,
                    getXmlForEntity(Entity.Y), act_QWERTY,
                    getXmlForEntity(Entity.H), act_QWERTY,
                    getXmlForEntity(Entity.B), act_QWERTY);

                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.star), act_no_recents,
                    getXmlForEntity(Entity.U), act_QWERTY,
                    getXmlForEntity(Entity.J), act_QWERTY,
                    getXmlForEntity(Entity.N), act_QWERTY);

                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.UnderScr), act_no_recents,
                    getXmlForEntity(Entity.I), act_QWERTY,
                    getXmlForEntity(Entity.K), act_QWERTY,
                    getXmlForEntity(Entity.M), act_QWERTY);

                // 2 columns

                var sk52 = addKeyColumn_XML(indent, kbd, kSz,
                    getXmlForEntity(Entity.lbrack),
                        new MyTouches(MyTip_KeyPred.MyLBrack_Clicked, null, null), 0, kSz,

                    getXmlForEntity(Entity.O), act_QWERTY, 0, kSz,
                    getXmlForEntity(Entity.L), act_QWERTY, 0, kSz3,
                    getXmlForEntity(Entity.Space), act_no_recents, 0);
                // sk52 has four keys. Index 3 is the Space, which was given kSz3 in the call above
                // and is flagged as triple size here.
                sk52[3].myKeySz_multiple = MyKey.eKeySz.e3;

                // This column has three keys, one fewer than the columns beside it.
                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.rbrack), act_no_recents,
                    getXmlForEntity(Entity.P), act_QWERTY,
                    getXmlForEntity(Entity.colon), act_no_recents);

                // 1 column with 2 x 1

                var sk61 = addKeyColumn_XML(indent, kSz, kbd,
                    new MyXml(ML.mroot(ML.mo(Entity.EmptyBox), ML.kMRoot_Sqrt_xml)), act_no_recents,
                    new MyXml(ML.msup(ML.mo(Entity.EmptyBox), ML.kMRoot_Sqrt_xml)), act_no_recents,
                    getXmlForEntity(Entity.Space), act_no_recents);

                // A blank key with act_blank takes the top slot, so the brace key sits second like
                // the letters; the lbrace key uses its own MyTip_KeyPred handler.
                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.Space), act_blank,
                    getXmlForEntity(Entity.lbrace),
                        new MyTouches(MyTip_KeyPred.MyLBrace_Clicked, null, null),

                    getXmlForEntity(Entity.quot), act_no_recents,
                    getXmlForEntity(Entity.lt_), act_no_recents);

                // Same shape as the column before: a blank top slot, then the closing brace,
                // question mark and greater-than keys.
                addKeyColumn_XML(indent, kSz, kbd,
                    getXmlForEntity(Entity.Space), act_blank,
                    getXmlForEntity(Entity.rbrace), act_no_recents,
                    getXmlForEntity(Entity.quest), act_no_recents,
                    getXmlForEntity(Entity.gt_), act_no_recents);

                // 1 column 2 x 1

                
                kbd.SetChildren_FontSize(indent, (int)(SysConst.kDef_Key_FontSize * 0.85f));

                // The nav key stack is added after the keyboard-wide 0.85 font size call just
                // above and is passed the full default font size. Its false argument differs from
                // the true passed for the first chemistry keyboard.
                addNavKeyStack(indent, kSz, kbd, SysConst.kDef_Key_FontSize, false);

                // Both reduced sizes truncate: a default of 20 gives 17 at 0.85 and 15 at 0.75.
                int fontSize1 = (int)(SysConst.kDef_Key_FontSize * 0.85f);
                int fontSize2 = (int)(SysConst.kDef_Key_FontSize * 0.75f);
                // Special size
                for (int i = 0; i < 4; i++)
                {
                    // tabKey holds the four keys of the first column, and the guard stops at its
                    // length if fewer came back.
                    if (i < tabKey.Length) tabKey[i].SetChildren_FontSize(indent, fontSize1);
                }
                // sk61[0] and sk61[1] are the root and superscript template keys, built from MyXml
                // around an EmptyBox. Both get the smaller size, while the Space below them keeps
                // its size.
                sk61[0].SetChildren_FontSize(indent, fontSize2);
                sk61[1].SetChildren_FontSize(indent, fontSize2);
            }
            // Volm5_p123
            catch (Exception ex) { Global.DumpException(ex); }
        }

        /// <summary>
        /// Builds the QWERTY group through Init_Qwerty_all with APP.DoingKeyboardCalc set to true
        /// around the call. debug_this is a local constant false, so none of the DPrint calls run
        /// unless it is edited.
        /// </summary>
        public static void Init_Keyboards(string indent)
        {
            bool debug_this = false;
            if (debug_this) { MyDebug.DPrint($"{indent} start"); }

            try
            {
                APP.DoingKeyboardCalc = true;

                if (debug_this) { MyDebug.DPrint($"{indent} Init_Qwerty      "); }
                Init_Qwerty_all(debug_this);   // 1 + 1

                // Variables

                APP.DoingKeyboardCalc = false;
            }
            // Volm5_p123
            catch (Exception ex) { Global.DumpException(ex); }

            if (debug_this) { MyDebug.DPrint($"{indent} end"); }
        }

        /// <summary>
        /// Follows the same pattern as Init_Keyboards for another group: symbols first, then trig,
        /// each inside the DoingKeyboardCalc window.
        /// </summary>
        public static void Init_Keyboards0(string indent)
        {
            bool debug_this = false;
            if (debug_this) { MyDebug.DPrint($"{indent} start"); }
            
            try
            {
                APP.DoingKeyboardCalc = true;

                if (debug_this) { MyDebug.DPrint($"{indent} Init_Symbols     "); }
                Init_Symbols(debug_this);    // 2 + 2

                if (debug_this) { MyDebug.DPrint($"{indent} Init_Trig        "); }
                Init_Trig(debug_this);       // 1 + 1

                // Variables

                APP.DoingKeyboardCalc = false;
            }
            // Volm5_p123
            catch (Exception ex) { Global.DumpException(ex); }

            if (debug_this) { MyDebug.DPrint($"{indent} end"); }
        }

        /// <summary>
        /// Same pattern again, building only the set and equality group.
        /// </summary>
        public static void Init_Keyboards1(string indent)
        {
            bool debug_this = false;
            if (debug_this) { MyDebug.DPrint($"{indent} start"); }

            try
            {
                APP.DoingKeyboardCalc = true;

                if (debug_this) { MyDebug.DPrint($"{indent} Init_SetEquality "); }
                Init_SetEquality(debug_this);    // 3 + 3

                // Variables

                APP.DoingKeyboardCalc = false;
            }
            // Volm5_p123
            catch (Exception ex) { Global.DumpException(ex); }

            if (debug_this) { MyDebug.DPrint($"{indent} end"); }
        }

        /// <summary>
        /// Same pattern again, building only the calculus group.
        /// </summary>
        public static void Init_Keyboards2(string indent)
        {
            bool debug_this = false;
            if (debug_this) { MyDebug.DPrint($"{indent} start"); }

            try
            {
                APP.DoingKeyboardCalc = true;

                if (debug_this) { MyDebug.DPrint($"{indent} Init_Calculus    "); }
                Init_Calculus(debug_this);    // 4 + 4

                // Variables

                APP.DoingKeyboardCalc = false;
            }
            // Volm5_p123
            catch (Exception ex) { Global.DumpException(ex); }

            if (debug_this) { MyDebug.DPrint($"{indent} end"); }
        }

        public static void Init_Keyboards3(string indent)
        {
            bool debug_this = false;
            if (debug_this) { MyDebug.DPrint($"{indent} start"); }

            try
            {
                APP.DoingKeyboardCalc = true;

                // doLoadOnce guards the filling of the element lists, so when Init_Keyboards3 runs
                // again it rebuilds the chemistry keyboards without adding the elements a second
                // time.
                if (doLoadOnce)
                {
                    Chem_AddElements();
                    Chem_AddElements2();
                    doLoadOnce = false;
                }

                // Each chemistry index is the list count read just before its Init_Chemistry call,
                // the same pattern init_QWERTY uses before it appends its keyboard.
                MyKey.KybrdIdx_Chem = List_Kybrds.Count;
                if (debug_this) { MyDebug.DPrint($"{indent} Init_Chemistry   "); }
                // The keyboard returned by Init_Chemistry then receives, in this order, a nav key
                // stack at the full periodic key font size, a number stack at 0.85 of that size,
                // and BuildPeriodicOnesEq starting from its lastKey.
                var kbrd = Init_Chemistry(debug_this, PeriodicTableList.ToArray(), 1);    // 9 + 9
                addNavKeyStack(indent, periodicKeySz, kbrd, (int)(SysConst.kPeriodicTableKey_FontSize * 1f), true);
                addNumKeyStack(indent, periodicKeySz, kbrd, (int)(SysConst.kPeriodicTableKey_FontSize * 0.85f));
                BuildPeriodicOnesEq(indent, kbrd.lastKey, kbrd);

                MyKey.KybrdIdx_Chem2 = List_Kybrds.Count;
                if (debug_this) { MyDebug.DPrint($"{indent} Init_Chemistry   "); }
                // The second table is built from PeriodicTableList2 and passes 55 where the first
                // passed 1. Its nav stack call passes false followed by true, where the first
                // passed a single true.
                kbrd = Init_Chemistry(debug_this, PeriodicTableList2.ToArray(), 55);
                addNavKeyStack(indent, periodicKeySz, kbrd, (int)(SysConst.kPeriodicTableKey_FontSize * 1f), false, true);
                addNumKeyStack(indent, periodicKeySz, kbrd, (int)(SysConst.kPeriodicTableKey_FontSize * 0.85f));
                BuildPeriodicOnesEq(indent, kbrd.lastKey, kbrd);

                if (debug_this) { MyDebug.DPrint($"{indent} Init_Greek       "); }
                // Greek is built after both chemistry keyboards and still inside the
                // DoingKeyboardCalc window.
                Init_Greek(debug_this);       // Simple

                // Variables

                APP.DoingKeyboardCalc = false;
            }
            // Volm5_p123
            catch (Exception ex) { Global.DumpException(ex); }

            if (debug_this) { MyDebug.DPrint($"{indent} end"); }
        }

        #endregion

        #region periodic stuff

        /// <summary>
        /// Restyles one key with the insert colour scheme. A fontSize of 0, the default, leaves the
        /// font size as it is, and any other value is applied to the key's children first. The
        /// background comes from SysConst.kDef_KeyInsert_BackColor, the second background colour is
        /// cleared to null, and the children's text and lines are set to black.
        /// </summary>
        public static void SetupInsertEqColors(string indent, MyKey key, int fontSize = 0)
        {
            if (fontSize != 0) key.SetChildren_FontSize(indent, fontSize);
            key.Set_myBackgroundColor(indent, SysConst.kDef_KeyInsert_BackColor);
            key._myBackgroundColor_2 = null;
            key.SetChildren_FontColor(indent, MyColors.Black); 
            key.SetChildren_LineColor_Black(indent);
        }

        #endregion
    }
}
