// ------- form stuff -----------

using System;
using System.Linq;


using DebugStuff;

namespace FenvaTra
{
    //
    //************************************   MyKeyboard    *******************************************************
    //

    public partial class MyKeyboard : MyView_Stk
    {

        // a keyboard is a stack of rows of keys

        //
        // ----------- build steps ---------------------

        //*********************************   TB Calc   ************************

        public static MyKeyboard do_init_Qwerty_TB(string indent, MyRectangle sz, int keyboard_idx, bool debug_this)
        {
            // Stays null if the keyboard slot read below is empty or the lookup throws, and then
            // null is what the method returns.
            MyKeyboard _kbd = null;

            // Each debug print here runs only when debug_this is true, so a normal build writes
            // nothing.
            if (debug_this == true) MyDebug.DPrint(Global.sprintf("{0}", indent));
            // The whole build sits in one try block. Any exception is handed to
            // Global.DumpException and the method still returns, so the caller may get a keyboard
            // that is only partly filled.
            try
            {
                if (debug_this == true) MyDebug.DPrint(Global.sprintf("{0} get kbrd", indent));

                // Unlike init_qwerty, this does not create a keyboard. It reuses the one already
                // stored at keyboard_idx, so that slot must be filled before the call. A null slot
                // makes the next call throw, which lands in the catch below.
                _kbd = List_Kybrds[keyboard_idx];

                // Row height is the key height plus the key margin above and below. For example, a
                // key 40 high with a margin of 3 gives 40 + 3*2 = 46.
                _kbd.Init_Keyboard(indent, sz.H + SysConst.kDefLayout_Key_Margin_Y * 2);   // serves also as a base for sizing
                // The added rows use the same height as the first. Each column call below fills at
                // most three key positions.
                _kbd.AddRow(indent, sz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
                _kbd.AddRow(indent, sz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
                // Set before any key is added, so every column is built with this flag already on.
                _kbd.matchRowHeights = true;
                //
                indent = "qwerty_tb: ";

                // indent now holds the "qwerty_tb: " prefix, not the caller's text, so this print
                // and every later build call log under that prefix.
                if (debug_this == true) MyDebug.DPrint(Global.sprintf("Build {0}", indent));

                // The first column holds a blank, Symbols and Shift. Symbols and Shift use the _TB
                // variants of their click handlers. The trailing nulls leave the fourth and fifth
                // key slots empty. _q0[1] (Symbols) is shrunk later.
                MyKey[] _q0 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.Space, ""), act_blank,

                                                                 getXmlForEntity(Entity.Symbols, ""), new MyTouches(MyKey.MySymbols_Clicked__TB, null, null),
                 
                                                                 getXmlForEntity(Entity.UpArrowBox, shift_scale), new MyTouches(MyKey.MyShiftUp_Clicked__TB, null, null),

                                                                 null, null, null, null);


                // Letter columns are built left to right, each listing its keys top to bottom.
                // Here that is q, a, z, so the rows read q-w-e..., a-s-d..., z-x-... .
                MyKey[] _q1 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.q, ""), act_no_recents,

                                                           getXmlForEntity(Entity.a, ""), act_no_recents,
                                                           getXmlForEntity(Entity.z, ""), act_no_recents,

                                                           null, null, null, null);


                MyKey[] _q2 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.w, ""), act_no_recents,

                                                           getXmlForEntity(Entity.s, ""), act_no_recents,
                                                           getXmlForEntity(Entity.x, ""), act_no_recents,
                                                
                                                           null, null, null, null);


                // This overload takes a size for each key rather than one for the column. e and d
                // use sz, while the Space key gets kSz3 and its own click handler.
                MyKey[] _q3 = addKeyColumn_XML(indent, _kbd, sz, getXmlForEntity(Entity.e, ""), act_no_recents,
                                                                0, sz, getXmlForEntity(Entity.d, ""), act_no_recents,
                                                                0, kSz3, getXmlForEntity(Entity.Space, ""), new MyTouches(MyKey.My_Space_Clicked, null, null),

                                                                0, null, null, null,
                                                                0, null, null, null, 0);


                // Index 2 is the Space key from the call above. Marking it triple width lets it
                // cover its own column plus the empty third slots of the r and t columns that
                // follow.
                _q3[2].myKeySz_multiple = MyKey.eKeySz.e3;


                // Only two keys here: the third slot is left null. The wide Space key from the e
                // column fills that spot in the bottom row.
                MyKey[] _q4 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.r, ""), act_no_recents,
                                         getXmlForEntity(Entity.f, ""), act_no_recents,
                                                          null, null, null, null, null, null);


                // The t column also stops at two keys for the same reason. After e, r and t, the
                // bottom row carries on at the y column.
                MyKey[] _q5 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.t, ""), act_no_recents,
                                                       getXmlForEntity(Entity.g, ""), act_no_recents,
                                                                null, null, null, null, null, null);


                // Three-key columns start again here. The bottom row continues after the Space key
                // with c, then v, b, n and m in the next columns.
                MyKey[] _q6 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.y, ""), act_no_recents, 
                                                                getXmlForEntity(Entity.h, ""), act_no_recents, 
                                                                getXmlForEntity(Entity.c, ""), act_no_recents,
                                                                        null, null, null, null);


                // u, j, v: the bottom letters are shifted against a standard layout to fit around
                // the wide Space key.
                MyKey[] _q7 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.u, ""), act_no_recents,
                                                       getXmlForEntity(Entity.j, ""), act_no_recents,
                                                       getXmlForEntity(Entity.v, ""), act_no_recents,
                                                       null, null, null, null);


                // The k column puts b on the bottom row.
                MyKey[] _q8 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.i, ""), act_no_recents,
                                                       getXmlForEntity(Entity.k, ""), act_no_recents,
                                                       getXmlForEntity(Entity.b, ""), act_no_recents,
                                                          null, null, null, null);


                // The l column puts n on the bottom row.
                MyKey[] _q9 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.o, ""), act_no_recents,
                                                       getXmlForEntity(Entity.l, ""), act_no_recents,
                                                       getXmlForEntity(Entity.n, ""), act_no_recents,
                                                          null, null, null, null);


                // The middle key is built inline from markup (a single apostrophe) rather than
                // looked up with getXmlForEntity. It uses its own act_apos action.
                MyKey[] _qp = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.p, ""), act_no_recents,
                                                       new MyXml(ML.mrow(ML.mi("'", ""), "")), act_apos,
                                                       getXmlForEntity(Entity.m, ""), act_no_recents,
                                                               null, null, null, null);


                // ----------------------  NavPad  -------------------

                

                MyKey[] _nav_left = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.UnderScr, ""), act_no_recents, 

                                                       getXmlForEntity(Entity.KeyLeft, navStack_scale), new MyTouches(MyKey.My_KeyLeft, null, null), 
                        
                                                       getXmlForEntity(Entity.KeyRight, navStack_scale), new MyTouches(MyKey.My_KeyRight, null, null),

                                                                null, null, null, null);


                // Backspace, close keyboard and Enter. Only the close key passes a second handler
                // (MyButton.Button_Down) into MyTouches. Backspace and Enter are drawn at
                // navStack_scale.
                MyKey[] _nav_rightTop = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.BackSpace, navStack_scale), new MyTouches(MyKey.MyBackspace, null, null),

                                                       getXmlForEntity(Entity.KeyboardOff, ""), new MyTouches(MyKey.MyNavClose, MyButton.Button_Down, null),

                                                       getXmlForEntity(Entity.Enter, navStack_scale), new MyTouches(MyKey.MyEnter, null, null),

                                                                null, null, null, null);


                // -------------------- Number stack -----------------
                
                
                MyKey[] _n_r1 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity._7, ""), act_no_recents,
                                                       getXmlForEntity(Entity._4, ""), act_no_recents,                            
                                                       getXmlForEntity(Entity._1, ""), act_no_recents,
                                                       null, null, null, null);


                // The digit columns read 7-4-1, 8-5-2 and 9-6-3, so across the three rows they
                // form a keypad: 7 8 9 / 4 5 6 / 1 2 3.
                MyKey[] _n_r2 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity._8, ""), act_no_recents,
                                                       getXmlForEntity(Entity._5, ""), act_no_recents,
                        
                                                       getXmlForEntity(Entity._2, ""), act_no_recents,
                                                       null, null, null, null);


                // Third digit column. The next column adds @, period and 0 to the right of the
                // keypad.
                MyKey[] _n_r3 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity._9, ""), act_no_recents,
                                                                      getXmlForEntity(Entity._6, ""), act_no_recents,

                                                                      getXmlForEntity(Entity._3, ""), act_no_recents,
                                                                       null, null, null, null);


                // The @ / period / 0 column. Only its 0 key (index 2) gets the smaller font below.
                MyKey[] _n_r4 = addKeyColumn_XML(indent, sz, _kbd, getXmlForEntity(Entity.commat, ""), act_no_recents,
                                                       getXmlForEntity(Entity.period, ""), act_no_recents,
                                                        getXmlForEntity(Entity._0, ""), act_no_recents,
                                null, null, null, null);


                // commit the default fonts after adding keys to each keyboard

                _kbd.SetChildren_FontSize(indent, SysConst.kDef_Key_FontSize);   // regular

                // The cast truncates. For example, a default size of 18 gives 13.5, which becomes
                // 13. The keyboard-wide size is set first, so the per-key calls after it are the
                // last to set those keys' sizes.
                int _half_fontSize = (int)(SysConst.kDef_Key_FontSize * 0.75f);

                // Index 1 is the Symbols key, which gets the smaller font.
                _q0[1].SetChildren_FontSize(indent, _half_fontSize);

                // Walks the three row positions shared by the nav and number columns. It shrinks
                // Backspace, close and Enter, plus the digits 1 to 9.
                for (int i = 0; i < 3; i++)  // 3 shared rows
                {
                    // Each guard compares against _n_r1's length, so all four columns are treated
                    // as having the same number of keys.
                    if (i < _n_r1.Length) { _nav_rightTop[i].SetChildren_FontSize(indent, _half_fontSize); }
                    if (i < _n_r1.Length) { _n_r1[i].SetChildren_FontSize(indent, _half_fontSize); }
                    if (i < _n_r1.Length) { _n_r2[i].SetChildren_FontSize(indent, _half_fontSize); }
                    if (i < _n_r1.Length) { _n_r3[i].SetChildren_FontSize(indent, _half_fontSize); }
                }

                // Only the 0 key is shrunk. The @ and period keys in this column keep the regular
                // size.
                _n_r4[2].SetChildren_FontSize(indent, _half_fontSize);    // 0

            }
            catch (Exception e)
            {
                // Errors are logged, not rethrown. Whatever _kbd held when the error hit is still
                // returned.
                Global.DumpException(e);
            }

            // This may be null (slot empty) or a keyboard missing any columns after the point of
            // failure.
            return _kbd;
        }


        /// <summary>
        /// Adds one column of blank, inactive keys, one per row, to a keyboard with four or five
        /// rows. Any other row count adds nothing and returns null.
        /// </summary>
        public static MyKey[] addSeparator_Col(string indent, MyKeyboard kbrd, MyRectangle sz)
        {
             MyKey[] retKeys = null;
             // For example, a width of 100 gives separator keys 100/5 = 20 wide, while the height
             // stays sz.H.
             MyRectangle _pSz = new MyRectangle(0, 0, sz.W / 5, sz.H);   // split the width into 5 columns
            // With four rows, four blanks are passed and the fifth slot is null.
            if (kbrd.numRows == 4)
            {
                retKeys = addKeyColumn_XML(indent, _pSz, kbrd, getXmlForEntity(Entity.Space, ""), act_blank,
                                                     getXmlForEntity(Entity.Space, ""), act_blank,
                                                     getXmlForEntity(Entity.Space, ""), act_blank,
                                                     getXmlForEntity(Entity.Space, ""), act_blank,
                                                           null, null);
            }
            else if (kbrd.numRows == 5)
            {
                // With five rows, every slot gets a blank key.
                retKeys = addKeyColumn_XML(indent, _pSz, kbrd, getXmlForEntity(Entity.Space, ""), act_blank,
                                                     getXmlForEntity(Entity.Space, ""), act_blank,
                                                     getXmlForEntity(Entity.Space, ""), act_blank,
                                                     getXmlForEntity(Entity.Space, ""), act_blank,
                                                     getXmlForEntity(Entity.Space, ""), act_blank);

            }
            // Null means no column was added. Callers that index into the result must check for it
            // first.
            return retKeys;
        }
        //**********************************  qwerty  ***************************************************
        // 
        public static MyKeyboard init_qwerty(bool debug_this)
        {
            // Stays null only if an exception is thrown before the constructor assignment below.
            MyKeyboard _kbd = null;

            string indent = "qwerty: ";

            if (debug_this == true) MyDebug.DPrint(Global.sprintf("{0}", indent));
            try
            {
                if (debug_this == true) MyDebug.DPrint(Global.sprintf("{0} get kbrd", indent));

                // The slot in List_Kybrds where this keyboard is stored. It is also written back
                // to the keyboard as myWhich.
                int _kybrdIdx = MyKey.KybrdIdx_qwerty;

                // A single handler object, used for the Shift key in the first column.
                MyTouches _upArrow = new MyTouches(MyKey.MyShiftUp_Clicked, null, null);

                // Builds a new keyboard and stores it in the shared list in one statement,
                // replacing whatever was in that slot. This is what do_init_Qwerty_TB later reads
                // back by index.
                _kbd = List_Kybrds[_kybrdIdx] = new MyKeyboard(indent, "qwerty", false);
                _kbd.myWhich = _kybrdIdx;
                // Sizes come from the class-level kSz rather than a parameter. The row height is
                // again the key height plus the margin on both sides.
                _kbd.Init_Keyboard(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);   // serves also as a base for sizing

                // Three more rows of the same height. The columns below supply up to four keys
                // each: a number row, then the three letter rows.
                _kbd.AddRow(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
                _kbd.AddRow(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
                _kbd.AddRow(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
                _kbd.matchRowHeights = true;

                indent = "qwerty: ";

                // Logged only when debug_this is true.
                if (debug_this == true) MyDebug.DPrint(Global.sprintf("Build {0}", indent));

                // ********   xml from resource   *********

                addKeyColumn_XML(indent, kSz, _kbd, getXmlForEntity(Entity.tilde, ""), act,
                                                    getXmlForEntity(Entity.quest, ""), act_no_recents,
                                                    getXmlForEntity(Entity.times, ""), act,

                 getXmlForEntity(Entity.UpArrowBox, shift_scale), _upArrow,

                                           null, null);

                // Columns are listed top to bottom. The first column (just before this one) gives
                // ~, ?, × and Shift, and ? alone uses act_no_recents. This column puts 1 over q
                // over a, with an inactive blank in the bottom row beside Shift.
                addKeyColumn_XML(indent, kSz, _kbd, getXmlForEntity(Entity._1, ""), act,
                                              getXmlForEntity(Entity.q, ""), act,
                                              getXmlForEntity(Entity.a, ""), act,
                                              getXmlForEntity(Entity.Space, ""), act_blank,
                                                          null, null);

                // The bottom row starts here with z. Across the following columns it reads z x c v
                // b n m.
                addKeyColumn_XML(indent, kSz, _kbd, getXmlForEntity(Entity._2, ""), act,  
                                              getXmlForEntity(Entity.w, ""), act,
                                              getXmlForEntity(Entity.s, ""), act,
                                              getXmlForEntity(Entity.z, ""), act,
                                                         null, null);

                // The 3 / e / d / x column.
                addKeyColumn_XML(indent, kSz, _kbd, getXmlForEntity(Entity._3, ""), act,
                                              getXmlForEntity(Entity.e, ""), act,
                                              getXmlForEntity(Entity.d, ""), act,
                                              getXmlForEntity(Entity.x, ""), act,
                                                         null, null);

                // The 4 / r / f / c column.
                addKeyColumn_XML(indent, kSz, _kbd, getXmlForEntity(Entity._4, ""), act,
                                              getXmlForEntity(Entity.r, ""), act,
                                              getXmlForEntity(Entity.f, ""), act,
                                              getXmlForEntity(Entity.c, ""), act,
                                                         null, null);

                // The 5 / t / g / v column.
                addKeyColumn_XML(indent, kSz, _kbd, getXmlForEntity(Entity._5, ""), act,
                                              getXmlForEntity(Entity.t, ""), act,
                                              getXmlForEntity(Entity.g, ""), act,
                                              getXmlForEntity(Entity.v, ""), act,
                                                         null, null);

                // The 6 / y / h / b column.
                addKeyColumn_XML(indent, kSz, _kbd, getXmlForEntity(Entity._6, ""), act,
                                              getXmlForEntity(Entity.y, ""), act,
                                              getXmlForEntity(Entity.h, ""), act,
                                              getXmlForEntity(Entity.b, ""), act,
                                                            null, null);

                // The 7 / u / j / n column.
                addKeyColumn_XML(indent, kSz, _kbd, getXmlForEntity(Entity._7, ""), act,
                                              getXmlForEntity(Entity.u, ""), act,
                                              getXmlForEntity(Entity.j, ""), act,
                                              getXmlForEntity(Entity.n, ""), act,
                                                         null, null);

                // The 8 / i / k / m column, which ends the run of plain letter columns.
                addKeyColumn_XML(indent, kSz, _kbd, getXmlForEntity(Entity._8, ""), act,
                                              getXmlForEntity(Entity.i, ""), act,
                                              getXmlForEntity(Entity.k, ""), act,
                                              getXmlForEntity(Entity.m, ""), act,
                                                         null, null);


                // ********   xml from resource, missing numPad frac args  *********

                MyKey[] _k9 = addKeyColumn_XML(indent, _kbd, kSz, getXmlForEntity(Entity._9, ""), act,
                                                            0, kSz, getXmlForEntity(Entity.o, ""), act,
                                                            0, kSz, getXmlForEntity(Entity.l, ""), act,
                
                                                        0, kSz3, getXmlForEntity(Entity.Space, ""), new MyTouches(MyKey.My_Space_Clicked, null, null),

                                                        0, null, null, null, 0);


                // Index 3 is the Space key, which was passed its own size kSz3 and click handler.
                // Triple width lets it span the 9 column and the empty fourth slots of the 0 and
                // slash columns.
                _k9[3].myKeySz_multiple = MyKey.eKeySz.e3;    // grab the last key of this column (and change to 3.0) 


                  // Only three keys (0, p, ;). The null fourth slot is left for the wide Space
                  // key.
                  addKeyColumn_XML(indent, kSz, _kbd, getXmlForEntity(Entity._0, ""), act,
                                          getXmlForEntity(Entity.p, ""), act,
                                          getXmlForEntity(Entity.semi, ""), act,
                                               null, null, null, null);


                // A root template and a superscript template, both built from an empty box and
                // ML.kMRoot_Sqrt_xml, plus a slash key with its own handler. The fourth slot is
                // null because Space covers it. Indexes 0 and 1 are shrunk later.
                MyKey[] _slash = addKeyColumn_XML(indent, kSz, _kbd,

                                                new MyXml(ML.mroot(ML.mo(Entity.EmptyBox, ""),ML.kMRoot_Sqrt_xml,"")),   act,
                                                       
                                                new MyXml(ML.msup(ML.mo(Entity.EmptyBox, ""),ML.kMRoot_Sqrt_xml,"")), act,
                
                                             getXmlForEntity(Entity.sol, ""), new MyTouches(MyKey.My_Slash_Clicked, null, null),   
                                                
                                                               null, null, null, null);


                // This overload takes an extra integer before each key. Only the "(" key uses a
                // handler from MyTip_KeyPred rather than the shared act.
                addKeyColumn_XML(indent, kSz, _kbd,  getXmlForEntity(Entity.minus, ""), act,    //  -
                                  0, getXmlForEntity(Entity.lpar, ""), new MyTouches(MyTip_KeyPred.MyLPar_Clicked, null, null),    //  (   
                                  0, getXmlForEntity(Entity.apos, ""), act,     // '
                                  0, getXmlForEntity(Entity.comma, ""), act,     // ,
                                  0, null, null, 0);


                // The plus, right paren, plus-minus and period column, all using act.
                addKeyColumn_XML(indent, kSz, _kbd,  getXmlForEntity(Entity.plus, ""), act,    //  +
                                              getXmlForEntity(Entity.rpar, ""), act,            //  )       
                                              getXmlForEntity(Entity.PlusMinus, ""), act,    //  +- 
                                              getXmlForEntity(Entity.period, ""), act,    //  .
                                            
                                                          null, null);

                // cursor row ---------------------

                MyKey[] _row = addKeyColumn_XML(indent, kSz, _kbd,

                                                getXmlForEntity(Entity.CursorOff, MyAttrs.attr___my_scaler(0.5f,"")), new MyTouches(MyKey.CursorOffMethod, null, null),   // cursor is mv_with cmd pad

                                                new MyXml(ML.mrow(ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), "")), act,
                                                       
                                                getXmlForEntity(Entity.EmptyBox, ""), act,
                
                                             new MyXml(ML.mfrac(ML.mo(Entity.EmptyBox, ""), ML.mo(Entity.EmptyBox, ""),"")), act,

                                                               null, null);


                // commit the default fonts after adding keys to each keyboard

                _kbd.SetChildren_FontSize(indent, SysConst.kDef_Key_FontSize);   // regular

                // Index 0 is the cursor-off key, drawn at half scale. Its nav background colour is
                // set directly after the keyboard-wide font pass.
                _row[0]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;

                // Truncating cast: a default of 20 gives 15.
                int _half_fontSize = (int)(SysConst.kDef_Key_FontSize * 0.75f);

                // Both empty-box templates from the slash column get the smaller font.
                _slash[0].SetChildren_FontSize(indent, _half_fontSize);
                _slash[1].SetChildren_FontSize(indent, _half_fontSize);
                // Index 3 of the cursor column is the fraction template, which gets the smaller
                // font.
                _row[3].SetChildren_FontSize(indent, _half_fontSize);

                // The nav stack is added after the font pass and is given the regular size
                // directly. Named arguments select the plain, non-calculator, non-text-box
                // variant.
                addNavKeyStack_qwerty(indent, kSz, _kbd, SysConst.kDef_Key_FontSize, isCalcEntry: false, isForTB: false);


                // --------------------------------------- Num stack ---------

                MyKey[] trigK = addKeyColumn_XML(indent, kSz1p15, _kbd,

                                                   getXmlForEntity(Entity.ThumbRight, ""), new MyTouches(MyKey.PreviousKeyboard, null, null),

                                                   new MyXml(ML.mrow(ML.mi("Trig", ""), "")),   new MyTouches(MyKey.OpenTrig, null, null),

                                                   new MyXml(ML.mrow(ML.mi("Calc", ""), "")), new MyTouches(MyKey.OpenCalc, null, null),

                                                   new MyXml(ML.mrow(ML.mi("Chem", ""), "")), new MyTouches(MyKey.OpenChem, null, null),

                                                                                                    null, null);

                // All four keys in this column (previous keyboard, Trig, Calc, Chem) are marked at
                // 1.15 times the normal size, matching the kSz1p15 size passed when they were
                // built.
                foreach (MyKey v in trigK) { if (v != null) { v.myKeySz_multiple = MyKey.eKeySz.e1p15; } }   // 1.15 key factor       


                // The Sym, Set and Greek launcher keys. The fourth slot is an inactive blank that
                // holds the bottom-row position.
                MyKey[] symK = addKeyColumn_XML(indent, kSz1p15, _kbd,

                                                   new MyXml(ML.mrow(ML.mi("Sym",""),"")), new MyTouches(MyKey.OpenSym, null, null),

                                                           new MyXml(ML.mrow(ML.mi("Set ",""),"")), new MyTouches(MyKey.OpenSet, null, null),

                                                            new MyXml(ML.mrow(ML.mi("Greek",""),"")), new MyTouches(MyKey.OpenGreek, null, null),

                                                                getXmlForEntity(Entity.Space, ""), act_blank,  // place holder
                                                                                                    
                                                                              null, null);

                // Same 1.15 factor as the Trig column, so both launcher columns line up.
                foreach (MyKey v in symK) { if (v != null) { v.myKeySz_multiple = MyKey.eKeySz.e1p15; } }   // 1.15 key factor       

                // commit
                _half_fontSize = (int)(SysConst.kDef_Key_FontSize * 0.65f);

                // Indexes 0 to 3 are read directly, so the column must have returned four keys.
                // The 0.65 factor set just above is used here: a default of 20 gives 13.
                for (int i = 0; i < 4; i++)  // 4 shared keys
                {
                    trigK[i].SetChildren_FontSize(indent, _half_fontSize);
                }

                for (int i = 0; i < 4; i++)  
                {
                    // This also shrinks the blank placeholder at index 3.
                    symK[i].SetChildren_FontSize(indent, _half_fontSize);
                }

            }
            catch (Exception e)
            {
                Global.DumpException(e);
            }

            return _kbd;
        }
        //****************************  setFirstColumn_Font  **********************************
        // undo a weird implitsit size growth problem
        //

        public static void setFirstColumn_Font(string indent, MyKeyboard kbrd, int rows = 4)
        {
            // Checks at most the first six rows. For each one, it takes that row's first child
            // (the leftmost key) and sets it back to the default font size. That child must be a
            // MyKey, otherwise "as" yields null and the call throws.
            if (kbrd.Count > 0) (kbrd.AtIndex(0).ChildFirst() as MyKey).SetChildren_FontSize(indent, SysConst.kDef_Key_FontSize);
            if (kbrd.Count > 1) (kbrd.AtIndex(1).ChildFirst() as MyKey).SetChildren_FontSize(indent, SysConst.kDef_Key_FontSize);
            if (kbrd.Count > 2) (kbrd.AtIndex(2).ChildFirst() as MyKey).SetChildren_FontSize(indent, SysConst.kDef_Key_FontSize);
            if (kbrd.Count > 3) (kbrd.AtIndex(3).ChildFirst() as MyKey).SetChildren_FontSize(indent, SysConst.kDef_Key_FontSize);
            if (kbrd.Count > 4) (kbrd.AtIndex(4).ChildFirst() as MyKey).SetChildren_FontSize(indent, SysConst.kDef_Key_FontSize);
            // A keyboard with more than six rows keeps whatever font size its later rows already
            // had.
            if (kbrd.Count > 5) (kbrd.AtIndex(5).ChildFirst() as MyKey).SetChildren_FontSize(indent, SysConst.kDef_Key_FontSize);
        }
    }

}
