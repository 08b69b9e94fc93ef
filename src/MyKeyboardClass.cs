/*
 * Builds on-screen keyboards: a periodic-table keyboard of element keys, a Greek-letter keyboard,
 * reusable symbol and digit rows, and a row of unit-conversion keys for a chosen element. Each
 * Init_ method creates a MyKeyboard, stores List_Kybrds.Count as its index before appending it,
 * then adds rows and keys. Element keys carry their perElement in myObject. The chemistry builder
 * later reads it back to colour keys, and BuildPeriodicOnesEq reads it from the clicked key. The
 * static current_PE persists between BuildPeriodicOnesEq calls and decides whether its fractions
 * are shown inverted. Both periodic layouts are built only when new_layout is set.
 */
using System;
using System.Linq;
using DebugStuff;
using Math = System.Math;
using MathNet.Numerics.LinearAlgebra;
using FenvaTra;

namespace FenvaTra
{
    public partial class MyKeyboard : MyView_Stk
    {
        /// <summary>
        /// Makes one element key and adds it to the given row. On a phone the key shows the element
        /// name with the rounded atomic weight above it; otherwise the atomic number is shown as
        /// well. The key gets a fixed square size and keeps pe in myObject, which is how the
        /// colouring pass and the conversion builder recognise element keys.
        /// </summary>
        private static MyKey InsertKey (string indent, MyKeyboard kbrd, int row, perElement pe)
        {
            // Rounds to two places before the float cast, so 12.0107 becomes 12.01; 4.0026 rounds
            // to 4, which ToString prints as "4" with no decimals.
            float          atomic = (float)Math.Round(pe.atomicWt, 2);
            string         elementXml;

            if (APP.isPhone)
                elementXml = ML.mover (UnitsXml_str (pe.name, 1), ML.mstring (atomic.ToString ()));
            else
                elementXml = ML.munderover (UnitsXml_str (pe.name, 1), ML.mstring (pe.number.ToString ()), ML.mstring (atomic.ToString ()));    

            MyTouches      act                    = new MyTouches (MyKey.periodicKey_Clicked);
            MyKey          key                    = AddKeyToKeyboard (indent, row, new MyXml (elementXml), periodicKeySz, kbrd, act);
            key.Set_fixed_Size (indent, new MySize (SysConst.kPeriodicTableKey_W, SysConst.kPeriodicTableKey_W));
            key.myObject                          = pe;
            return key;
        }
#region ===============================       BUILD KEYBOARDS  (PERIODIC...)
        // Build the Chemistry keyboard

        public static MyKeyboard Init_Chemistry (bool debug_this, perElement[] peAry, int first_element)
        {
            // The same string serves as the debug prefix and is passed twice to the constructor.
            string         indent                 = "Chemistry: ";
            if (debug_this)
                MyDebug.DPrint (Global.sprintf ("Build {0}", indent));
            MyKeyboard     kbrd2                  = new MyKeyboard (indent, indent, true);
            // myWhich is read before Add, so it equals the index this keyboard gets in
            // List_Kybrds.
            kbrd2.myWhich                         = List_Kybrds.Count;
            List_Kybrds.Add (kbrd2);
            kbrd2.matchRowHeights                 = true;
            // The first row's height is one key width plus a top and bottom margin; the rows added
            // below use only one margin.
            int            numRows                = kbrd2.Init_Keyboard (indent, SysConst.kPeriodicTableKey_W + SysConst.kDefLayout_Key_Margin_Y * 2);
            MyTouches      act                    = new MyTouches (MyKey.periodicKey_Clicked);
            MyKey          lastKey                = null;
            MyRectangle    blankSz                = new MyRectangle (0, 0, SysConst.kPeriodicTableKey_W, SysConst.kPeriodicTableKey_W);           
            if (new_layout)
            {
                // This row receives the first elements. When first_element is 55, no period-start
                // number comes before 57, so this row serves as period 6.
                numRows                           = kbrd2.AddRow (indent, SysConst.kPeriodicTableKey_W + SysConst.kDefLayout_Key_Margin_Y);
                int            mainRow            = numRows;
                foreach (perElement pe in peAry)
                {
                    // Elements below first_element are skipped, so a caller can build only the
                    // lower part of the table.
                    if (pe.number >= first_element)
                    {
                        // When building from hydrogen, the table stops before element 55, covering
                        // elements 1 to 54.
                        if (pe.number == 55 && first_element == 1)
                            break;

                        // Elements 11, 19, 37 and 87 begin periods 3, 4, 5 and 7, so each opens a
                        // new row before its key is added.
                        if (pe.number == 11 || pe.number == 19 || pe.number == 37 || pe.number == 87) {
                            numRows                   = kbrd2.AddRow (indent, SysConst.kPeriodicTableKey_W + SysConst.kDefLayout_Key_Margin_Y);
                        }
                        // Elements 57 and 89 begin the lanthanide and actinide series. The current
                        // period row is saved in mainRow, a separate series row is opened, and a
                        // one-key blank indents it.
                        if (pe.number == 57 || pe.number == 89) {
                            mainRow                   = numRows;
                            numRows                   = kbrd2.AddRow (indent, SysConst.kPeriodicTableKey_W + SysConst.kDefLayout_Key_Margin_Y);
                            InsertBlankKey (indent, kbrd2, numRows, 1);
                        }
                        // Keys go to numRows, which points at the series row from 57 to 71 and
                        // from 89 to 103, and at the period row otherwise.
                        MyKey  key                = InsertKey (indent, kbrd2, numRows, pe);
                        // Two blanks after 71 and 103 pad the end of the series row.
                        // Later elements go back to the main period row.
                        if (pe.number == 71 || pe.number == 103) {
                            InsertBlankKey (indent, kbrd2, numRows, 2);
                            numRows               = mainRow;
                        }
                        // Elements 4 and 58 are recorded as lastKey. When both are built, 58 is
                        // seen later and wins.
                        if (pe.number == 4 || pe.number == 58)
                            lastKey               = key;
                        // Eight blanks follow hydrogen, so helium comes after a nine-key gap in
                        // the first row.
                        if (pe.number == 1)
                            InsertBlankKey (indent, kbrd2, numRows, 8);
                        // Ten blanks follow magnesium, so elements 13 to 18 come after that gap in
                        // period 3.
                        if (pe.number == 12)
                            InsertBlankKey (indent, kbrd2, numRows, 10);

                        // After 56 and 88 a blank key takes the place of the series that was moved
                        // to its own row. Element 72 or 104 then continues in the period row after
                        // it.
                        if (pe.number == 56 || pe.number == 88)
                        {
                            string   str          =   ML.mstring (" ");
                            MyKey    key2         =   new MyKey (indent, new MyXml (str), blankSz, act_blank, MyKey.eKeySz.e1);
                            kbrd2.AddToRow (indent, numRows, key2);
                        }
                    }
                }
            }

            // First pass over all rows: every child is cast to MyKey. Element keys take pe.color
            // and all other keys, including blanks, take the modifier background colour.
            int    kbrd2Count           =           kbrd2.Count;
            for (int i = 0; i < kbrd2Count; i ++)
            {
                int   childCount   =   kbrd2.ChildAt (i).Count;
                for (int j = 0; j < childCount; j ++)
                {
                    MyColor       keyBackColor   =   SysConst.kDef_KeyModifier_BackColor;
                    if (((kbrd2.ChildAt (i).ChildAt (j)) as MyKey).myObject is perElement)
                    {
                        perElement    pe         =   (perElement) (((kbrd2.ChildAt (i).ChildAt (j)) as MyKey).myObject);
                        keyBackColor             =   pe.color;
                    }
                    kbrd2.setKeyBackColor (indent, i, j, keyBackColor);
                }
            }

            // Second pass only prints the size of each element key when debug_this is set; it
            // changes nothing.
            for (int i = 0; i < kbrd2Count; i ++)
            {
                int    childCount        =           kbrd2.ChildAt (i).Count;
                for (int j = 0; j < childCount; j ++)
                {
                    if (((kbrd2.ChildAt (i).ChildAt (j)) as MyKey).myObject is perElement)
                    {
                        MyKey     key1              =           (MyKey) (        kbrd2.ChildAt (i).ChildAt (j)     );
                        if (debug_this)
                            MyDebug.DPrint (Global.sprintf ("{0}{1} size:  {2}", indent,  key1.namedPtr, key1.mySize_RO.ToString ()));
                    }
                }
            }
            // lastKey is stored even when it stays null, for example when first_element is above
            // 58.
            kbrd2.lastKey = lastKey;
            if (debug_this)
                MyDebug.DPrint (Global.sprintf ("{0} SetChildren_FontSize:     {1}", indent, SysConst.kPeriodicTableKey_FontSize));
            // The font size is applied to every child after all keys exist, so blank keys get it
            // too.
            kbrd2.SetChildren_FontSize (indent, SysConst.kPeriodicTableKey_FontSize);
            if (debug_this)
                MyDebug.DPrint (Global.sprintf ("Build {0} rows: {1}        kbrd.Count: {2}", indent, numRows, kbrd2.Count));
            return   kbrd2;
        }
#endregion
 ///=============================================================================================
        public static void InsertSymbolRow_5 (string indent, MyKeyboard kbrd, int row, MyRectangle sz)
        {
            // Five keys on one row: minus, plus, an empty box in parentheses, a slash that uses
            // its own act_slash handler, and equals. All share sz and single-width sizing.
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.minus ), sz, act_no_recents, MyKey.eKeySz.e1));    
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.plus  ), sz, act_no_recents, MyKey.eKeySz.e1));            
            kbrd.AddToRow (indent, row, new MyKey (indent, new MyXml (ML.mrow (ML.wrap_parens (ML.mo(Entity.EmptyBox, "")))), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.sol   ), sz, act_slash, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.equals), sz, act_no_recents, MyKey.eKeySz.e1));
        }


        public static void InsertSymbolRow_8 (string indent, MyKeyboard kbrd, int row, MyRectangle sz)
        {
            // Eight single-width keys. A blank-action space comes first, then slash, the
            // arithmetic signs, the boxed parentheses and a pair of brackets.
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.Space  ), sz, act_blank, MyKey.eKeySz.e1));           
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.sol    ), sz, act_slash, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.minus  ), sz, act_no_recents, MyKey.eKeySz.e1));    
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.plus   ), sz, act_no_recents, MyKey.eKeySz.e1));            
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.equals ), sz, act_no_recents, MyKey.eKeySz.e1)); 
            kbrd.AddToRow (indent, row, new MyKey (indent, new MyXml (ML.mrow (ML.wrap_parens (ML.mo(Entity.EmptyBox, "")))), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.lbrack ), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity.rbrack ), sz, act_no_recents, MyKey.eKeySz.e1));
        }
        public static void InsertNumberRow (string indent, MyKeyboard kbrd, int row, MyRectangle sz)
        {
            // Digits run 1 to 9 and then 0, all with the same size and act_no_recents handler.
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity._1), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity._2), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity._3), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity._4), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity._5), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity._6), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity._7), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity._8), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity._9), sz, act_no_recents, MyKey.eKeySz.e1));
            kbrd.AddToRow (indent, row, new MyKey (indent, getXmlForEntity(Entity._0), sz, act_no_recents, MyKey.eKeySz.e1));
        }

        public  static   void  BuildPeriodicOnesEq (string indent, MyKey the_key, MyKeyboard kbrd)
        {
            // A null key returns before any shared state is touched.
            if (the_key == null)
                return;
            // The key's myObject must hold a perElement, or the cast below throws.
            APP.CurrentChosenKey                  = the_key;
            perElement          pe                = (perElement) the_key.myObject;
            // Row 0 is emptied and rebuilt on every call, so repeated clicks replace the keys
            // rather than adding more.
            kbrd.ChildAt(0).ClearList(indent, false);

            // Wider keys span the gaps they cover. With a key width of 40 and a margin of 4, a
            // double key is 84 and a triple key is 128.
            int minWidth                          = kbrd.ChildFirst ().myMargins.W;
            MyRectangle   rect                    = new MyRectangle(new MySize (periodicKeySz.W, periodicKeySz.H));
            MyRectangle   rectDbl                 = new MyRectangle(new MySize (periodicKeySz.W * 2 + minWidth, periodicKeySz.H));
            MyRectangle   rectTriple              = new MyRectangle(new MySize (periodicKeySz.W * 3 + minWidth * 2, periodicKeySz.H));
            MyKey.eKeySz  ekeySz                  = MyKey.eKeySz.e1;
            MyKey.eKeySz  ekeySzDbl               = MyKey.eKeySz.e2;
            MyKey.eKeySz  ekeySzTrip              = MyKey.eKeySz.e3;

            string        annotation_0            = "";

            // Clicking the same element twice flips the fraction keys
            bool          flip                    = false;
            // Clicking the same element object again sets flip and clears current_PE, so a third
            // click shows the normal forms again. Clicking a different element always starts
            // unflipped.
            if (ReferenceEquals (current_PE, pe))
            {
                flip                              = true;
                current_PE                        = null;
                APP.touchAnnotate_Add (indent, "Clicking Element again flips the fraction key.");
            }
            else
                current_PE                        = pe;

            // "1 mol" with the element name as a subscript; this is the shared numerator or
            // denominator of the fractions below.
            string        one_Mol                 = ML.mn(1, "") + ML.msub (ML.mo (Entity.Mol), UnitsXml_str (pe.name, 1));
            float         atomic                  = (float)Math.Round(pe.atomicWt, 2);
            string        atomicMass              = ML.mn (atomic, "");
            string        eqStr_str;
            // fract1struct is 1 mol over the rounded atomic weight in grams; fract2struct is the
            // same fraction inverted for the flipped state.
            string        fract1struct            = ML.mfrac (one_Mol, atomicMass + ML.msub (ML.mo ("g"), UnitsXml_str (pe.name, 1)));
            string        fract2struct            = ML.mfrac (atomicMass + ML.msub (ML.mo ("g"), UnitsXml_str (pe.name, 1)), one_Mol);
            // Avogadro's number, 6.022 × 10^23 atoms, is assembled digit by digit. fract3struct
            // puts 1 mol over it and fract4struct inverts that.
            string        fract3struct            = ML.mfrac (one_Mol,ML.mn (6, "") + ML.mo (Entity.period) + ML.mn (0, "") + ML.mn (2, "") + ML.mn (2, "") + ML.wrap_parens (ML.msup (ML.mstring ("10"), ML.mstring ("23"))) + ML.msub (ML.mo (Entity.Atom), UnitsXml_str (pe.name, 1)));
            string        fract4struct            = ML.mfrac (ML.mn (6, "") + ML.mo (Entity.period) + ML.mn (0, "") + ML.mn (2, "") + ML.mn (2, "") + ML.wrap_parens (ML.msup (ML.mstring ("10"), ML.mstring ("23"))) + ML.msub (ML.mo (Entity.Atom), UnitsXml_str (pe.name, 1)),one_Mol);
            string        atomStruct_0, atomStruct_1, molStruct_0, molStruct_2, gramsStruct_0, gramsStruct_1, gramsStruct_2;
            string        molStruct_1;
            int           fontSizePeriodic        = SysConst.kPeriodicOnesEq_FontSize;
            float         scalerPeriodic          = 1;
            if (!flip)
                eqStr_str                         = fract1struct;
            else
                eqStr_str                         = fract2struct;
            atomStruct_0                          = ML.mrow_wrapper (ML.wrap_parens (eqStr_str));
            if (!flip)
                eqStr_str                         = fract3struct;
            else
                eqStr_str                         = fract4struct;
            molStruct_0                           = ML.mrow_wrapper(ML.wrap_parens(eqStr_str));

            atomStruct_1                          = ML.mrow_wrapper (ML.msub (ML.mo (Entity.Atom), UnitsXml_str (pe.name, 1)));
            molStruct_1                           = ML.mrow_wrapper (ML.msub (ML.mo (Entity.Mol), UnitsXml_str (pe.name, 1)));
            string        eqStr_str_2             = ML.mn (1, "") + ML.msub (ML.mo (Entity.Mol), UnitsXml_str (pe.name, 1));
            // 22.4 L is the molar volume of a gas used in the mole-to-volume fraction below; flip
            // decides which side it is on.
            string        gramStruct              = ML.mn (22, "") + ML.mo (Entity.period) + ML.mn (4, "") + ML.mo("L");
            if (!flip)
                eqStr_str_2                       = ML.mrow_wrapper (ML.wrap_parens (ML.mfrac (eqStr_str_2, gramStruct)));
            else
                eqStr_str_2                       = ML.mrow_wrapper (ML.wrap_parens (ML.mfrac (gramStruct, eqStr_str_2)));
            molStruct_2                           = ML.mo (Entity.Mol);

            // Periodic_Keys is replaced on each call. It tracks only keys made through AddEqKey,
            // not the blank, navigation or digit keys added afterwards.
            Periodic_Keys                         = new MyArrayList<MyKey> ();
            MyKey         key                     = null;
            int           row                     = 0;

            // The local function reads row each time it runs, so later changes to row decide where
            // keys go. Each key is added to the row before its colours are set up and is then
            // tracked.
            MyKey AddEqKey (string xml, MyRectangle keyRect, MyKey.eKeySz keySz)
            {
                MyKey     eqKey                   = new MyKey (indent, new MyXml (xml), keyRect, act, keySz);
                kbrd.AddToRow (indent, row, eqKey);
                SetupInsertEqColors (indent, eqKey, fontSizePeriodic);
                Periodic_Keys.Add (eqKey);
                return eqKey;
            }

            // The first half has six keys with widths of 2, 1, 1, 3, 2 and 1 key units. Smaller
            // font scalers are used on the wider fraction keys.
            if (new_layout)
            {
                row                               = 0;
                MyDebug.DPrint (Global.sprintf ("{0} Adding first half of periodic row 0: ", indent));
                key = AddEqKey (atomStruct_0, rectDbl, ekeySzDbl);                 // 1 mol/g
                key.SetAttr_FontScaler (indent, 0.8f * scalerPeriodic);
                key = AddEqKey (atomStruct_1, rect, ekeySz);                       // Atom
                key.SetAttr_FontScaler (indent, 0.9f * scalerPeriodic);
                key = AddEqKey (molStruct_1, rect, ekeySz);                        // mol
                key.SetAttr_FontScaler (indent, scalerPeriodic);
                key = AddEqKey (molStruct_0, rectTriple, ekeySzTrip);              // mol/Atom
                key.SetAttr_FontScaler (indent, 0.7f * scalerPeriodic);
                key = AddEqKey (eqStr_str_2, rectDbl, ekeySzDbl);                  // (1 mol/22.4 L)
                key.SetAttr_FontScaler (indent, 0.8f * scalerPeriodic);
                key = AddEqKey (molStruct_2, rect, ekeySz);                        // mol
            }

            string   big_Atom_unit               =   BigUnitXml_str (pe.name);
            string   big_Atom_unit_on_open_Box   =   ML.msub (BigUnitXml_str (pe.name), ML.mo (Entity.EmptyBox));
            string   small_Mol_underneath        =   ML.msub (ML.mo (Entity.Mol), UnitsXml_str (pe.name, 1));
            float    atomic_wt                   =   (float)Math.Round(pe.atomicWt, 2);
            // Unflipped, the weight key shows the atomic weight; flipped, it shows 1 over the
            // weight, both rounded to two places.
            if (!flip)
                gramsStruct_1                     =   ML.mrow_wrapper (ML.mn (atomic_wt, annotation_0));
            else
            {
                string   numb_one     =   ML.mn (1, annotation_0);
                string   numb_atomic  =   ML.mn (atomic_wt, annotation_0);
                gramsStruct_1                     =   ML.mrow_wrapper (ML.wrap_parens (ML.mfrac (numb_one, numb_atomic)));
            }
            // An element symbol followed by an empty box, in parentheses, with another empty box
            // as subscript.
            gramsStruct_0                         = ML.msub (ML.wrap_parens (BigUnitXml_str (pe.name) + ML.mo (Entity.EmptyBox)), ML.mo (Entity.EmptyBox), annotation_0);
            gramsStruct_2                         = ML.msub (ML.mo ("g"), UnitsXml_str (pe.name, 1));

            if (new_layout)
            {
                // The second half is appended to the same row 0, after the six conversion keys.
                row                               = 0;
                MyDebug.DPrint (Global.sprintf ("{0} Adding second half of periodic row 0: ", indent));
                key = AddEqKey (big_Atom_unit, rect, ekeySz);                      // element
                key = AddEqKey (big_Atom_unit_on_open_Box, rect, ekeySz);          // element over box
                key = AddEqKey (small_Mol_underneath, rect, ekeySz);               // mol
                key.SetAttr_FontScaler (indent, scalerPeriodic);
                key = AddEqKey (gramsStruct_1, rect, ekeySz);                      // atomic weight
                key.SetAttr_FontScaler (indent, 0.8f * scalerPeriodic);
                key = AddEqKey (gramsStruct_0, rectDbl, ekeySzDbl);                // (element box)
                key = AddEqKey (gramsStruct_2, rect, ekeySz);                      // g

                // A blank space key, then the cursor-off and backspace navigation keys with the
                // navigation background. They use their own touch handlers instead of act.
                key = new MyKey (indent, new MyXml (ML.mo (Entity.Space)), rect, act_blank, MyKey.eKeySz.e1);
                kbrd.AddToRow (indent, row, key);

                key = new MyKey (indent, new MyXml (ML.mrow (ML.mo (Entity.CursorOff, MyAttrs.attr___my_scaler (0.5f)))), rect, new MyTouches (MyKey.CursorOffMethod), MyKey.eKeySz.e1);
                kbrd.AddToRow (indent, row, key);
                key._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;

                key = new MyKey (indent, new MyXml (ML.mrow (ML.mo (Entity.BackSpace, navStack_scale))), rect, new MyTouches (MyKey.MyBackspace), MyKey.eKeySz.e1);
                kbrd.AddToRow (indent, row, key);
                key._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;

                // Digit keys 0 and 1 use act and the periodic font size but are not tracked in
                // Periodic_Keys. In total row 0 spans 22 key units.
                key = new MyKey (indent, new MyXml (ML.mo (Entity._0)), rect, act, MyKey.eKeySz.e1);
                kbrd.AddToRow (indent, row, key);
                key.SetChildren_FontSize (indent, fontSizePeriodic);

                key = new MyKey (indent, new MyXml (ML.mo (Entity._1)), rect, act, MyKey.eKeySz.e1);
                kbrd.AddToRow (indent, row, key);
                key.SetChildren_FontSize (indent, fontSizePeriodic);
            }
        }
        
        /// <summary>
        /// Adds one key per markup entry to the row. It returns the first key added, or null when
        /// xmlAry is empty.
        /// </summary>
        public static MyKey LoadXmlKeys (string indent, int row, MyXml[] xmlAry, MyRectangle rect, MyKeyboard kbrd, MyTouches act)
        {
            MyKey    newKey = null;
            foreach (MyXml xml in xmlAry)
            {
                MyKey     key     =   AddKeyToKeyboard_XML (indent, row, xml, rect, kbrd, act, 0);
                if (newKey == null)
                    newKey        =   key;
            }
            return  newKey;
        }

        public static void Init_Greek(bool debug_this)
        {
            // The Greek keyboard's index is stored in MyKey.KybrdIdx_Greek as well as in myWhich.
            // Both are read before Add, so they hold the same value.
            string         indent                 =   "Greek: ";
            if (debug_this)
                MyDebug.DPrint (Global.sprintf ("Build {0}", indent));            
            MyKey.KybrdIdx_Greek                  =   List_Kybrds.Count;
            MyKeyboard     kbrd                   =   new MyKeyboard (indent, indent, true);
            kbrd.myWhich                          =   List_Kybrds.Count;
            List_Kybrds.Add (kbrd);

            // Four rows in total: the one from Init_Keyboard plus three more, each one key high
            // plus a top and bottom margin.
            int            numRows                =   kbrd.Init_Keyboard (indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
            int            row1                   =   kbrd.AddRow (indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
            int            row2                   =   kbrd.AddRow (indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
            int            row3                   =   kbrd.AddRow (indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);

            // Each call passes four letter markups, ending with null, with the shared act handler.
            addKeyColumn_XML  (indent, kSz, kbrd, act, getXmlForEntity(Entity.delta), getXmlForEntity(Entity.Delta), getXmlForEntity(Entity.epsi), getXmlForEntity(Entity.epsiv), null);
            addKeyColumn_XML  (indent, kSz, kbrd, act, getXmlForEntity(Entity.alpha), getXmlForEntity(Entity.theta), getXmlForEntity(Entity.Theta), getXmlForEntity(Entity.beta), null);
            addKeyColumn_XML  (indent, kSz, kbrd, act, getXmlForEntity(Entity.xi), getXmlForEntity(Entity.Xi), getXmlForEntity(Entity.zeta), getXmlForEntity(Entity.oacute), null);
            addKeyColumn_XML  (indent, kSz, kbrd, act, getXmlForEntity(Entity.Oacute), getXmlForEntity(Entity.eta), getXmlForEntity(Entity.pi), getXmlForEntity(Entity.Pi), null);
            addKeyColumn_XML  (indent, kSz, kbrd, act, getXmlForEntity(Entity.iota), getXmlForEntity(Entity.rho), getXmlForEntity(Entity.rhov), getXmlForEntity(Entity.kappa), null);
            addKeyColumn_XML  (indent, kSz, kbrd, act, getXmlForEntity(Entity.sigma), getXmlForEntity(Entity.Sigma), getXmlForEntity(Entity.chi), getXmlForEntity(Entity.tau), null);
            addKeyColumn_XML  (indent, kSz, kbrd, act, getXmlForEntity(Entity.thetav), getXmlForEntity(Entity.mu), getXmlForEntity(Entity.upsi), getXmlForEntity(Entity.Upsi), null);
            addKeyColumn_XML  (indent, kSz, kbrd, act, getXmlForEntity(Entity.nu), getXmlForEntity(Entity.gamma), getXmlForEntity(Entity.Gamma), getXmlForEntity(Entity.varsigma), null);
            addKeyColumn_XML  (indent, kSz, kbrd, act, getXmlForEntity(Entity.lambda), getXmlForEntity(Entity.Lambda), getXmlForEntity(Entity.varphi), getXmlForEntity(Entity.phi), null);
            addKeyColumn_XML  (indent, kSz, kbrd, act, getXmlForEntity(Entity.Phi), getXmlForEntity(Entity.vartheta), getXmlForEntity(Entity.psi), getXmlForEntity(Entity.Psi), null);
            // This overload takes a separate handler after each markup. It fills the last group
            // with omega, capital omega, minus and plus.
            addKeyColumn_XML  (indent, kSz, kbrd, getXmlForEntity(Entity.omega), act, 
		    		    getXmlForEntity(Entity.Omega), act, getXmlForEntity(Entity.minus), act, getXmlForEntity(Entity.plus), act, null, null);
            // The cast truncates, so a default size of 20 gives 17. The size is applied after all
            // letter keys are added and before the navigation stack.
            int            fontSize_keyboard      = (int)(SysConst.kDef_Key_FontSize * 0.85f);
            kbrd.SetChildren_FontSize (indent, fontSize_keyboard);
            addNavKeyStack (indent, kSz, kbrd, SysConst.kDef_Key_FontSize, false, false);
        }
    }
}
