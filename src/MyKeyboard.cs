/*
 * Builds on-screen keyboards as rows of MyKey buttons, each made from markup for a character or a
 * named entity. Static size properties turn the SysConst key width and margin constants into key
 * rectangles, and static helpers turn characters or entity pairs into keys and append or insert
 * them into a keyboard's rows. The init_* methods register each new keyboard in the shared
 * List_Kybrds list, store its index in a static MyKey field, and then fill it. do_init_Symbols_TB
 * lays out the symbols and number keyboard one column at a time and then adjusts font sizes. The
 * stored indices only stay valid if keyboards are added in the order Init_Qwerty_all uses.
 */
using System;
using System.Drawing;
using DebugStuff;
using System.Security.Policy;

namespace FenvaTra
{
   public partial class MyKeyboard : MyView_Stk
   {
        public bool BeenCalced;

        public   static MyRectangle OnesEqSize;
        public static MyArrayList<MyKey> Periodic_Keys;
        static perElement current_PE;

        public bool first_time;       
        public bool SetupDone;
        /// <summary>
        /// Position of this keyboard in List_Kybrds. Each init_* method sets it to the list Count
        /// read just before the Add, so List_Kybrds[myWhich] returns this keyboard.
        /// </summary>
        public int myWhich;
        public bool matchRowHeights;
        public bool isFlipped;
        MyKey ___lastKey;
        public int alignColumns;

        public static bool test()
        {
            return true;  
        }

        /// <summary>
        /// Wraps the static backing field __CurKybrd_Index, so one value is shared by every
        /// keyboard instance.
        /// </summary>
        public static int CurKybrd_Index { get { return __CurKybrd_Index; } set { __CurKybrd_Index = value; } }


        /// <summary>
        /// Adds up the child heights, puts one inner margin between each pair of neighbours, and
        /// adds an outer margin at top and bottom. Example: three children of height 40, inner
        /// margin 5 and outer margin 10 give 40 + (40+5) + (40+5) + 20 = 150. With no children the
        /// result is 2 × the outer margin. The indent argument is not read.
        /// </summary>
        public int getRowHeights(string indent)
        {
            int rv = 0;
            int prevH = 0;
            MyBase[] children = this.ChildListToArray();
            foreach (MyBase mg in children)
            {
                rv += mg.myH + prevH;
                // prevH is set only after the first child has been added, so no gap goes in front
                // of the first child.
                prevH = myInnerMargins.Height;
            }
            // The outer margin is doubled to cover both the top and the bottom edge.
            rv += myMargins.Height * 2;

            return rv;
        }


        // Size of One key (not padded)
        public static MyRectangle kSz
        {
            get
            {
                int x = 0, y = 0;
                int dxm = SysConst.kDefLayout_Key_Margin_X;

                // The width constant is passed for both width and height, so the base key is
                // square at the origin.
                return new MyRectangle(x, y, 0 + SysConst.kDefLayout_Key_Width, SysConst.kDefLayout_Key_Width, SysConst.kDefLayout_Key_Radius, 0);
            }
        }


        public static MyRectangle kSzp25
        {
            get
            {
                int x = 0, y = 0;
                int dx = SysConst.kDefLayout_Key_Margin_X;


                // Quarter-width key, truncated by the int cast, with no margin added: a width of
                // 80 gives 20, and the height stays that of kSz.
                return new MyRectangle(x, y, 0 + ((int)(kSz.Width * .25f)), kSz.Height, SysConst.kDefLayout_Key_Radius, 0);

            }
        }


        ////   Size of One other sized keys
        public static MyRectangle kSz1p15
        {
            get
            {
                // Width is one horizontal margin plus 1.15 key widths, truncated to int. The other
                // fractional sizes below follow the same pattern and add only a single margin,
                // however large the multiple is.
                return new MyRectangle(0, 0, SysConst.kDefLayout_Key_Margin_X + ((int)(kSz.Width* (float)(1.15f))), kSz.Height, SysConst.kDefLayout_Key_Radius, 0);
            }
        }

        ////   Size of One other sized keys
        public static MyRectangle kSz1p5
        {
            get
            {
                // Example: key width 80 and margin 4 give 4 + 120 = 124.
                return new MyRectangle(0, 0, SysConst.kDefLayout_Key_Margin_X + ((int)(kSz.Width * 1.5f)), kSz.Height, SysConst.kDefLayout_Key_Radius, 0);
            }
        }

        public static MyRectangle kSz1p25
        {
            get
            {
                // Example: key width 80 and margin 4 give 4 + 100 = 104.
                return new MyRectangle(0, 0, SysConst.kDefLayout_Key_Margin_X + ((int)(kSz.Width * 1.25f)), kSz.Height, SysConst.kDefLayout_Key_Radius, 0);
            }
        }

         
        public static MyRectangle kSz1p75
        {
            get
            {
                // Example: key width 80 and margin 4 give 4 + 140 = 144.
                return new MyRectangle(0, 0, SysConst.kDefLayout_Key_Margin_X + ((int)(kSz.Width * 1.75f)), kSz.Height, SysConst.kDefLayout_Key_Radius, 0);
            }
        }

        public static MyRectangle kSz2
        {
            get  
            {
                // Two key widths plus the single gap between them, so a double key lines up with
                // two single keys next to each other.
                return new MyRectangle(0, 0, SysConst.kDefLayout_Key_Margin_X + kSz.Width * 2, kSz.Height, SysConst.kDefLayout_Key_Radius, 0); 
            }
        }
        public static MyRectangle kSz3
        {
            // Three widths plus the two gaps between them.
            get { return new MyRectangle(0, 0, SysConst.kDefLayout_Key_Margin_X * 2 + kSz.Width * 3, kSz.Height, SysConst.kDefLayout_Key_Radius, 0); }
        }

        public static MyRectangle kSz4
        {
            // Four widths plus the three gaps between them.
            get { return new MyRectangle(0, 0, SysConst.kDefLayout_Key_Margin_X * 3 + kSz.Width * 4, kSz.Height, SysConst.kDefLayout_Key_Radius, 0); }
        }


        /// <summary>
        /// Ten widths plus nine gaps. This is the same result as Sz(kSz, 10).
        /// </summary>
        public static MyRectangle kSz10 { get { return new MyRectangle(0, 0, (SysConst.kDefLayout_Key_Margin_X * (10 - 1)) + (kSz.Width * 10), kSz.Height, SysConst.kDefLayout_Key_Radius, 0); } }

        /// <summary>
        /// General form of the fixed sizes above: x widths of sz plus (x - 1) margins. It takes its
        /// height from sz but always uses the default radius. Example: sz width 80, margin 4 and x
        /// = 3 give 8 + 240 = 248. With x = 1 the result is just sz's width.
        /// </summary>
        public static MyRectangle Sz(MyRectangle sz, int x) { return new MyRectangle(0, 0, (SysConst.kDefLayout_Key_Margin_X * (x - 1)) + (sz.Width * x), sz.Height, SysConst.kDefLayout_Key_Radius, 0); }

        public static MyRectangle periodicKeySz
        {
            get
            {
                int x = 0, y = 0;
                int dxm = SysConst.kDefLayout_Key_Margin_X;

                int x1 = 0 + SysConst.kPeriodicTableKey_W;

                // A square of side kPeriodicTableKey_W. It uses the four-argument constructor, so
                // no radius is passed, unlike the key sizes above.
                return new MyRectangle((double)x, (double)y, (double)x1, (double)x1);
            }
        }


        /// <summary>
        /// Wraps the entity's text in an "mo" element and adds it through AddKeyToKeyboard with the
        /// duplicate check skipped, so a repeated entity becomes a second key.
        /// </summary>
        public static MyKey AddKeys_FromEntity(string indent, int row, ML.EntityPair entity, MyRectangle kSz, MyKeyboard kbrd, MyTouches act, eDocked docked = eDocked.none)
        {
            MyXml xml0 = new MyXml(entity.getEntity(), "mo");
            return AddKeyToKeyboard(indent, row, xml0, kSz, kbrd, act, true, docked);

        }
        
        public static string getStringXmlForEntity(ML.EntityPair entity, string scale_attr = "")
        {
            // Passes scale_attr on to ML.mo. With the default empty string, the call gets no extra
            // scale text.
            string mo_xml = ML.mo(entity.getEntity(), scale_attr);

            return mo_xml;
        }
        public static MyXml getXmlForEntity(ML.EntityPair entity, string scale_attr = "")
        {
            return new MyXml(getStringXmlForEntity(entity, scale_attr));
        }
        /// <summary>
        /// Adds one key per char of row_str, in order, all to the same row. An empty string adds
        /// nothing. Each str[i] is a UTF-16 code unit, so a character outside the Basic
        /// Multilingual Plane is looked up as two separate units.
        /// </summary>
        public static void AddKeys_FromChars(string indent, int row, string row_str, MyRectangle kSz, MyKeyboard kbrd, MyTouches act, eDocked docked = eDocked.none)
        {
            string str = row_str;
            for (int i = 0; i < str.Length; i++)
            {
                Char ch = str[i];
                // This code string is only used in the debug messages below.
                string getUCode = DebugStuff.Global.getUcode_str(ch.ToString());

                ML.EntityPair entity;
                string ret_mo = null;

                // First lookup: an entity pair found directly for the character.
                if ((entity = ML.getEntityPair_UCode(ch.ToString())) != null)
                {
                    AddKeys_FromEntity(indent, row, entity, kSz, kbrd, act, docked);
                }
                else
                {
                    MyDebug.DPrint(Global.sprintf("{0}call getUCode: '{1}'", indent, getUCode));

                    ML.EntityPair entity2 = null;
                    bool bEntityFound;
                    // Only entity2 is used from this lookup. The returned code and the flag
                    // are not read.
                    ret_mo = MyNode.getUCode("@@" + ch.ToString() + ";", out entity2, out bEntityFound);

                    // Second lookup succeeded: the entity found from the "@@" + char + ";" form is
                    // used.
                    if (entity2 != null)
                    {
                        AddKeys_FromEntity(indent, row, entity2, kSz, kbrd, act, docked);
                    }
                    else
                    {
                        // Last resort: the raw character is wrapped in whatever element name
                        // ML.GetMLElementFor picks for it, so no character is skipped.
                        MyXml key_xml = new MyXml(ch.ToString(), ML.GetMLElementFor(ch));
                        MyDebug.DPrint(Global.sprintf("{0}call AddKeyToKeyboard: '{1}'", indent, getUCode));
                        AddKeyToKeyboard(indent, row, key_xml, kSz, kbrd, act, true, docked);
                    }

                }
            }
        }

        /// <summary>
        /// Adds a button to a Keyboard that contains xml 
        /// similar to these forms:
        /// <mo my_action="my_delete" font_size="150%">⌫</mo>
        /// <mo my_action="my_enter" font_size="150%">⤶</mo>
        /// </summary>
        /// <param name="row">which row to add the button into</param>
        /// <param name="xml"></param>
        public static MyKey AddKeyToKeyboard(string indent, int row, MyXml xml, MyRectangle sz, MyKeyboard kybrd, MyTouches act, bool skipDuplicateCheck = true, eDocked docked = eDocked.none)
        {
            // Every key is created with the single-size multiple e1, whatever width sz has.
            // Callers change myKeySz_multiple afterwards for wider keys.
            MyKey myKey = new MyKey(indent, xml, sz, act, MyKey.eKeySz.e1);
            if (myKey != null)
            {
                // The eDocked value picks at most one side, and eDocked.none leaves the key
                // undocked.
                if (docked == eDocked.kDockedRight) myKey.setDocked_Right();
                if (docked == eDocked.kDockedLeft) myKey.setDocked_Left();

                // With the default true, the key is always appended. With false, a key the
                // keyboard already Contains is dropped and null is returned, so callers must
                // handle a null result.
                if (skipDuplicateCheck)
                {
                    kybrd.AddToRow(indent, row, myKey);
                }
                else if (!kybrd.Contains(indent + "-------   ", myKey))
                    kybrd.AddToRow(indent, row, myKey);
                else
                    myKey = null;
            }
            return myKey;
        }
        /// <summary>
        /// Adds a button to a Keyboard that contains xml 
        /// similar to these forms:
        /// <mo my_action="my_delete" font_size="150%">⌫</mo>
        /// <mo my_action="my_enter" font_size="150%">⤶</mo>
        /// </summary>
        /// <param name="row">which row to add the button into</param>
        /// <param name="xml"></param>
        public static MyKey AddKeyToKeyboard_Conversion(string indent, int row, MyXml xml, MyRectangle sz, MyKeyboard kybrd, MyTouches act, int fontSize = 0)
        {
            // A fontSize of 0 means the conversion default. The font is applied to the key's
            // children before the key is added to the row.
            if (fontSize == 0) fontSize = SysConst.kConversion_FontSize;
            // Unlike AddKeyToKeyboard, this variant has no docking and no duplicate check, and it
            // always appends.
            MyKey myKey = new MyKey(indent, xml, sz, act, MyKey.eKeySz.e1);
            myKey.SetChildren_FontSize(indent, fontSize);
            kybrd.AddToRow(indent, row, myKey);
            return myKey;
        }
        public static MyKey AddKeyToKeyboard_XML(string indent, int row, MyXml xml, MyRectangle sz, MyKeyboard kybrd, MyTouches act, int fontSize = 0)
        {
            // Same as the conversion variant, but a fontSize of 0 falls back to the general key
            // font size.
            if (fontSize == 0) fontSize = SysConst.kDef_Key_FontSize;
            MyKey myKey = new MyKey(indent, xml, sz, act, MyKey.eKeySz.e1);
            myKey.SetChildren_FontSize(indent, fontSize);
            kybrd.AddToRow(indent, row, myKey);


            return myKey;
        }

        public static MyKey InsertKeyToKeyboard_XML(string indent, int row, MyXml xml, MyRectangle sz, MyKeyboard kybrd, MyTouches act)
        {

            MyKey myKey = new MyKey(indent, xml, sz, act, MyKey.eKeySz.e1);
            // Inserts instead of appending, passing 0 to InsertToRow. Unlike the _XML variant, it
            // sets no font size.
            kybrd.InsertToRow(indent, row, myKey, 0);
            return myKey;
        }


        public static void RefreshPred(string indent)
        {
            // Needs MyKey.KybrdIdx_Predictive to already hold a valid index into List_Kybrds.
            APP.RefreshMe(indent, MyKeyboard.List_Kybrds[MyKey.KybrdIdx_Predictive], false);
        }

        public static int MaxKB_Width
        {
            get
            {
                // When the editor form exists, the width is its main panel minus the side button
                // panel and a further 50. Example: a panel of 1200 and side panel of 100 give
                // 1050. Otherwise the main window width is used.
                if (MyForms.Form_Editor._this_ != null)
                {
                    // use Editor base
                    ___MaxKB_Width = MyForms.Form_Editor._this_._myMainPnl.myW - (MyForms.Form_Editor._mySideButPnl.myW+50);
                    MyDebug.DPrint(Global.sprintf("    MyForms.Form_Editor: {0} ", MyForms.Form_Editor._this_._myMainPnl.myW));
                }
                else
                {
                    //use MainWindow.
                    MyDebug.DPrint(Global.sprintf("    MyMainWindow.MyWidth: {0} ", MyMainWindow.MyWidth));

                    ___MaxKB_Width = MyMainWindow.MyWidth;

                }
                // The static ___MaxKB_Width is rewritten on every read, so it always holds the
                // last value computed.
                return ___MaxKB_Width;
            }
        }

        #region QWERTY




        static string noCursor { get { return MyAttrs.attr___my_no_cursor("");  } }
        static string noCursor_L { get { return MyAttrs.attr___my_no_cursor_lt(true, "");  } }
        static string noCursor_R { get { return MyAttrs.attr___my_no_cursor_rt(true, ""); } }





        public static void Init_Qwerty_all(bool debug_this)
        {
           string indent = "qwerty: ";
           // The argument is overwritten here, so the debug prints in this method never run
           // whatever the caller passes.
           debug_this = false;
           if (debug_this)
               MyDebug.DPrint(Global.sprintf("{0}", indent));

           try
           {


                //main qwerty keyboard
                MyKey.KybrdIdx_qwerty = List_Kybrds.Count;
                // The main qwerty keyboard is registered before the text-builder keyboards. Its
                // index is taken from Count before the Add, so it depends on how many keyboards
                // List_Kybrds already holds.
                MyKeyboard kybrd_Qwerty = new MyKeyboard(indent, "qwerty", true);
                kybrd_Qwerty.myWhich = MyKey.KybrdIdx_qwerty;
                List_Kybrds.Add(kybrd_Qwerty);

                //Qwerty TB keyboard
                init_Qwerty_TB(indent, debug_this);

                //Number TB keyboard
                init_Symbols_TB(indent, debug_this);

                //QWERTY TB keyboard
                init_QWERTY_TB(indent, debug_this);



                //QWERTY number keyboard
                init_qwerty(debug_this);
                // The TB keyboards above take the next indices in call order: qwerty_TB, then
                // symbols_TB, then QWERTY_TB. Reordering these calls changes every stored index.
                init_QWERTY(debug_this);
               
                //Pieces are displayed on Text Builder
                if (debug_this)  MyDebug.DPrint(Global.sprintf("{0}    KybrdIdx_qwerty_TB      : {1}   {2}", indent, MyKey.KybrdIdx_qwerty_TB, List_Kybrds[MyKey.KybrdIdx_qwerty_TB].namedPtr));
                if (debug_this)  MyDebug.DPrint(Global.sprintf("{0}    KybrdIdx_symbols_TB     : {1}   {2}", indent, MyKey.KybrdIdx_symbols_TB, List_Kybrds[MyKey.KybrdIdx_symbols_TB].namedPtr));
                if (debug_this)  MyDebug.DPrint(Global.sprintf("{0}    KybrdIdx_QWERTY_TB      : {1}   {2}", indent, MyKey.KybrdIdx_QWERTY_TB, List_Kybrds[MyKey.KybrdIdx_QWERTY_TB].namedPtr));

                
           }
           catch (Exception ex)
           {
               // Any exception is logged and swallowed. Keyboards added before the failure stay in
               // List_Kybrds, and the later ones in the sequence are not created.
               Global.DumpException(ex);
           }
           
        }


        public static MyKeyboard init_Qwerty_TB(string indent, bool debug_this)
        {
            // Count is read before Add, so the stored index is exactly the new keyboard's position
            // in the list.
            int ndx_qwerty_TB = List_Kybrds.Count;
            MyKey.KybrdIdx_qwerty_TB = ndx_qwerty_TB;
            MyKeyboard kybrd_Qwerty_TB = new MyKeyboard(indent, "qwerty_tb", false);
            kybrd_Qwerty_TB.myWhich = ndx_qwerty_TB;
            List_Kybrds.Add(kybrd_Qwerty_TB);


            // Fills the keyboard using the base square key size kSz. do_init_Qwerty_TB finds the
            // keyboard again through the index it is given.
            do_init_Qwerty_TB(indent, kSz, ndx_qwerty_TB, debug_this);
            return kybrd_Qwerty_TB;
        }
        public static MyKeyboard init_Symbols_TB(string indent, bool debug_this)
        {
            // Same register-then-fill order as init_Qwerty_TB. The index is stored in
            // MyKey.KybrdIdx_symbols_TB.
            int ndx_symbols_TB = List_Kybrds.Count;
            MyKey.KybrdIdx_symbols_TB = ndx_symbols_TB;
            MyKeyboard kybrd_symbols_TB = new MyKeyboard(indent, "symbols_tb", false);
            kybrd_symbols_TB.myWhich = ndx_symbols_TB;
            List_Kybrds.Add(kybrd_symbols_TB);


            // Fills the keyboard through do_init_Symbols_TB, which looks it up again by this
            // index.
            do_init_Symbols_TB(indent, kSz, ndx_symbols_TB, debug_this);
            return kybrd_symbols_TB;
        }


        public static MyKeyboard init_QWERTY_TB(string indent, bool debug_this)
        {
            // Same register-then-fill order. The index is stored in MyKey.KybrdIdx_QWERTY_TB.
            int ndx_QWERTY_TB = List_Kybrds.Count;
            MyKey.KybrdIdx_QWERTY_TB = ndx_QWERTY_TB;
            MyKeyboard kybrd_QWERTY_TB = new MyKeyboard(indent, "QWERTY_tb", false);
            kybrd_QWERTY_TB.myWhich = ndx_QWERTY_TB;
            List_Kybrds.Add(kybrd_QWERTY_TB);


            do_init_QWERTY_TB(indent, kSz, ndx_QWERTY_TB, debug_this);
            return kybrd_QWERTY_TB;
        }


        public static MyKeyboard do_init_Symbols_TB(string indent, MyRectangle sz, int keyboard_idx, bool debug_this)
        {
            // Stays null if the lookup below throws, so the caller can get null back.
            MyKeyboard kybrd = null;
            if (debug_this)
                MyDebug.DPrint(Global.sprintf("{0}", indent));
            try
            {

                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0} get kbrd", indent));


                // keyboard_idx must already refer to a keyboard in List_Kybrds. The init_*
                // wrappers make sure of this by adding the keyboard first.
                kybrd = List_Kybrds[keyboard_idx];

                // Init_Keyboard and both AddRow calls get the same height: one key height plus a
                // vertical margin above and below. Example: key height 60 and margin 5 give 70.
                kybrd.Init_Keyboard(indent, sz.H + SysConst.kDefLayout_Key_Margin_Y * 2);



                // Build keyboard
                int row;
                kybrd.AddRow(indent, sz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
                kybrd.AddRow(indent, sz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
                // Sets the flag on this keyboard for later use. Nothing in this method reads it.
                kybrd.matchRowHeights = true;

                if (debug_this) MyDebug.DPrint(Global.sprintf("Build {0}", indent));
                // This overload takes a size, an action and an int for each key. The returned
                // array holds the keys in the order they are given, top to bottom. The shift keys
                // use shift_scale and their own handlers instead of the shared act.
                MyKey[] keyCol_3_underscr = addKeyColumn_XML(indent, kybrd, sz,
                        getXmlForEntity(Entity.UnderScr), act, 0,
                        sz,
                        getXmlForEntity(Entity.UpArrowBox, shift_scale),
                        new MyTouches(MyKey.MyShiftUp_Clicked__TB), 0,
                        sz,
                        getXmlForEntity(Entity.DownArrowBox, shift_scale),
                        new MyTouches(MyKey.MyShiftDown_Clicked__TB)
                        , 0
                        );


                // The third key, Space, uses the double width kSz2, unlike the single-width keys
                // above it.
                MyKey[] keyCol_3_bkspc__star = addKeyColumn_XML(indent, kybrd, sz,
                                      getXmlForEntity(Entity.num),
                                      act, 0,
                                      sz,
                                      getXmlForEntity(Entity.star),
                                      act, 0,
                                      kSz2,
                                      getXmlForEntity(Entity.Space),
                                      new MyTouches(MyKey.My_Space_Clicked), 0);
                // Index 2 is the Space key. Its size multiple is raised to e2 to match the kSz2
                // rectangle, because AddKeyToKeyboard-style construction always starts keys at e1.
                keyCol_3_bkspc__star[2].myKeySz_multiple = MyKey.eKeySz.e2;



                // This overload uses one size for the whole column. This column gives only two
                // keys, and it sits right after the column whose third key is double width.
                addKeyColumn_XML(indent, sz, kybrd,
                                       getXmlForEntity(Entity.dollar),
                                       act,
                                       getXmlForEntity(Entity.quot),
                                       act);



                // From here on, each column's third key is a navigation or control key scaled with
                // navStack_scale, each with its own handler.
                addKeyColumn_XML(indent, sz, kybrd,
                                      getXmlForEntity(Entity.minus),
                                      act,
                                      getXmlForEntity(Entity.colon),
                                      act,
                                      getXmlForEntity(Entity.KeyUp, navStack_scale),
                                      new MyTouches(MyKey.My_KeyUp));



                addKeyColumn_XML(indent, sz, kybrd,
                                      getXmlForEntity(Entity.plus),
                                      act,
                                      getXmlForEntity(Entity.semi),
                                      act,
                                      getXmlForEntity(Entity.KeyDown, navStack_scale),
                                      new MyTouches(MyKey.My_KeyDown));
                // The left parenthesis uses the MyLPar_Clicked handler instead of the shared act.
                addKeyColumn_XML(indent, sz, kybrd,
                                                getXmlForEntity(Entity.lpar),
                                                new MyTouches(MyTip_KeyPred.MyLPar_Clicked),
                                                getXmlForEntity(Entity.excl),
                                                act,
                                                getXmlForEntity(Entity.KeyLeft, navStack_scale),
                                                new MyTouches(MyKey.My_KeyLeft));

                addKeyColumn_XML(indent, sz, kybrd,
                                                getXmlForEntity(Entity.rpar),
                                                act,
                                                getXmlForEntity(Entity.quest),
                                                act,
                                                getXmlForEntity(Entity.KeyRight, navStack_scale),
                                                new MyTouches(MyKey.My_KeyRight));



                // The slash key uses act_slash instead of the shared act.
                addKeyColumn_XML(indent, sz, kybrd,
                                                getXmlForEntity(Entity.sol),
                                                act_slash,
                                                getXmlForEntity(Entity.commat),
                                                act,
                                                getXmlForEntity(Entity.KeyboardOff, navStack_scale),
                                                new MyTouches(MyKey.My_OFF_Clicked));

                // This column gives backslash, then Backspace and Enter, each with its own
                // handler.
                addKeyColumn_XML(indent, sz, kybrd,
                                                getXmlForEntity(Entity.bsol),
                                                act,
                                                getXmlForEntity(Entity.BackSpace, navStack_scale),
                                                new MyTouches(MyKey.MyBackspace),
                                                getXmlForEntity(Entity.Enter, navStack_scale),
                                                new MyTouches(MyKey.MyEnter));




                // The digit block is laid out column by column: 7-4-1, then 8-5-2, then 9-6-3.
                // This gives a keypad with 7 8 9 in the top row.
                MyKey[] keyCol_3__2_1 = addKeyColumn_XML(indent, sz, kybrd,
                                       getXmlForEntity(Entity._7),
                                       act,
                                       getXmlForEntity(Entity._4),
                                       act,
                                       getXmlForEntity(Entity._1),
                                       act);



                MyKey[] kbd_key_8_5_dot_row_4__3_2 = addKeyColumn_XML(indent, sz, kybrd,
                                                            getXmlForEntity(Entity._8),
                                                            act,
                                                            getXmlForEntity(Entity._5),
                                                            act,
                                                            getXmlForEntity(Entity._2),
                                                            act);


                MyKey[] kbd_key_9_6__3_bkspc = addKeyColumn_XML(indent, sz, kybrd,
                                                getXmlForEntity(Entity._9),
                                                act,
                                                getXmlForEntity(Entity._6),
                                                act,
                                                getXmlForEntity(Entity._3),
                                                act);

                // The last column puts the at sign and the period above 0.
                MyKey[] kbd_key_dollar_start_period_star__0 = addKeyColumn_XML(indent, sz, kybrd,
                                                                    getXmlForEntity(Entity.commat),
                                                                    act,
                                                                    getXmlForEntity(Entity.period),
                                                                    act,
                                                                    getXmlForEntity(Entity._0),
                                                                    act);




                // Sets the default font on every key first, so the per-key calls below only change
                // the exceptions.
                kybrd.SetChildren_FontSize(indent, SysConst.kDef_Key_FontSize);


                setFirstColumn_Font(indent, kybrd, 3);
                // The digit font is 75% of the default, truncated. Example: 40 gives 30.
                int fnt = (int)(SysConst.kDef_Key_FontSize * .75f);
                // Shrinks each of the three keys in the three digit columns to fnt.
                for (int cc = 0; cc < 3; cc++)
                {
                    if (cc < keyCol_3__2_1.Length) keyCol_3__2_1[cc].SetChildren_FontSize(indent, fnt);
                    if (cc < keyCol_3__2_1.Length) kbd_key_8_5_dot_row_4__3_2[cc].SetChildren_FontSize(indent, fnt);
                    if (cc < keyCol_3__2_1.Length) kbd_key_9_6__3_bkspc[cc].SetChildren_FontSize(indent, fnt);
                }
                // Only index 2, the 0 key, is shrunk. The at sign and the period above it keep the
                // default font.
                kbd_key_dollar_start_period_star__0[2].SetChildren_FontSize(indent, fnt);
                // This runs after the per-key overrides, so anything it sets takes precedence over
                // the sizes set above.
                setFirstColumn_Font(indent, kybrd, 4);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. The returned keyboard may be only partly
                // built, or null if the lookup failed.
                Global.DumpException(ex);
            }


            return kybrd;
        }




        #endregion
    }
}
