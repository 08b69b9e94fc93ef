/*
 * Builds three on-screen keyboards: symbols, set and equality relations, and trigonometry. Each
 * builder reserves the keyboard's slot in List_Kybrds, creates four rows of equal height, and
 * fills them column by column through addKeyColumn_XML overloads. Each key's content is markup
 * built with the ML helpers, whose names follow MathML elements (mo, msup, mfrac, mroot, msubsup),
 * and EmptyBox marks a slot in a template. After the columns are added, each builder widens some
 * keys through their size multiple, retunes font sizes for whole columns, and appends a navigation
 * key stack. InsertBlankKey is a separate helper that adds one blank key, spanning one or more key
 * widths, to a single row.
 */
using DebugStuff;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace FenvaTra
{
public partial class MyKeyboard : MyView_Stk
{
    /// <summary>
    /// Builds the symbols keyboard, adds it to List_Kybrds, and records its position in
    /// MyKey.KybrdIdx_Sym. Keys are added one column at a time, in order, so the order of the
    /// addKeyColumn_XML calls sets the left-to-right layout.
    /// </summary>
    public static void Init_Symbols(bool debug_this)
    {
        string indent = "Symbols: ";
        // The debug print only logs which keyboard is being built and does not affect the layout.
        if (debug_this)
        {
            MyDebug.DPrint(Global.sprintf("Build {0}", indent));
        }
        MyArrayList<MyXml> children = new MyArrayList<MyXml>();
        string attrs_STK_vert = MyAttrs.attr___my_stk_vert();
        string attrs_matched_w = MyAttrs.attr___my_matched_w();
        string attrs_no_cursor = MyAttrs.attr___my_no_cursor();
        string attrs_matched_h_l = MyAttrs.attr___my_matched_h_l();
        string attrs_matched_h_r = MyAttrs.attr___my_matched_h_r();
        // Every row height below is the standard key height plus the vertical key margin on both
        // sides.
        int box_ht = MyKeyboard.kSz.H;

        // The index is read from List_Kybrds.Count before the Add a few lines down, so it equals
        // the position the keyboard takes in the list. Moving the Add above this line would make
        // the index point one past the keyboard.
        MyKey.KybrdIdx_Sym = List_Kybrds.Count;
        MyKeyboard kybd_symbols = new MyKeyboard(indent, indent, true);
        kybd_symbols.myWhich = List_Kybrds.Count;
        List_Kybrds.Add(kybd_symbols);
        kybd_symbols.matchRowHeights = true;
        // Init_Keyboard creates the first row and AddRow appends three more, giving four rows.
        // Each column below is given four contents, one per row. For example, with a key height of
        // 40 and a margin of 3, each row is 46 high.
        int top_row = kybd_symbols.Init_Keyboard(indent, box_ht + SysConst.kDefLayout_Key_Margin_Y * 2);
        int middle_row = kybd_symbols.AddRow(indent, box_ht + SysConst.kDefLayout_Key_Margin_Y * 2);
        int bottom_row = kybd_symbols.AddRow(indent, box_ht + SysConst.kDefLayout_Key_Margin_Y * 2);
        int last_row = kybd_symbols.AddRow(indent, box_ht + SysConst.kDefLayout_Key_Margin_Y * 2);
        // The cast truncates toward zero. For example, if the default key font size were 40,
        // children_fs would be 26, and the greek_fs used at the end would be 30.
        int children_fs = (int)(SysConst.kDef_Key_FontSize * 0.65f);
        // In this overload a single touch handler comes first and is shared by all four keys,
        // followed by content and font-size pairs. The returned keys are kept in keyCol0 so their
        // font size can be changed once the keyboard is complete.
        MyKey[] keyCol0 = addKeyColumn_XML(
                        indent,
                        kSz,
                        kybd_symbols,
                        act,
                        getXmlForEntity(Entity.Dots_horz),
                        children_fs,
                        getXmlForEntity(Entity.Dots_vert),
                        children_fs,
                        getXmlForEntity(Entity.Dots_45),
                        children_fs,
                        getXmlForEntity(Entity.Dots_135),
                        children_fs
                        );
        addKeyColumn_XML(
                        indent,
                        kSz,
                        kybd_symbols,
                        act,
                        getXmlForEntity(Entity.tilde),
                        children_fs,
                        getXmlForEntity(Entity.excl),
                        children_fs,
                        getXmlForEntity(Entity.div),
                        children_fs,
                        getXmlForEntity(Entity.commat),
                        children_fs
                        );
        addKeyColumn_XML(
                        indent,
                        kSz,
                        kybd_symbols,
                        act,
                        getXmlForEntity(Entity.Hat),
                        children_fs,
                        getXmlForEntity(Entity.times),
                        children_fs,
                        getXmlForEntity(Entity.dollar),
                        children_fs,
                        getXmlForEntity(Entity.plus),
                        children_fs
                        );
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_symbols,
                        act,
                        getXmlForEntity(Entity.equals),
                        children_fs,
                        getXmlForEntity(Entity.num),
                        children_fs,
                        getXmlForEntity(Entity.ast),
                        children_fs,
                        getXmlForEntity(Entity.minus),
                        children_fs
                        );
        // This overload takes content, handler and font size for each key. The three
        // opening-bracket keys each get their own MyTip_KeyPred handler, while the less-than key
        // uses the shared act.
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_symbols,
                        getXmlForEntity(Entity.lpar, attrs_matched_h_l),
                        new MyTouches(MyTip_KeyPred.MyLPar_Clicked),
                        children_fs,
                        getXmlForEntity(Entity.lbrack, attrs_matched_h_l),
                        new MyTouches(MyTip_KeyPred.MyLBrack_Clicked),
                        children_fs,
                        getXmlForEntity(Entity.lbrace, attrs_matched_h_l),
                        new MyTouches(MyTip_KeyPred.MyLBrace_Clicked),
                        children_fs,
                        getXmlForEntity(Entity.lt_),
                        act,
                        children_fs
                        );
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_symbols,
                        act,
                        getXmlForEntity(Entity.rpar, attrs_matched_h_r),
                        children_fs,
                        getXmlForEntity(Entity.rbrack, attrs_matched_h_r),
                        children_fs,
                        getXmlForEntity(Entity.rbrace, attrs_matched_h_r),
                        children_fs,
                        getXmlForEntity(Entity.gt_),
                        children_fs
                        );
        // Per-key handlers again: the solidus key uses act_slash instead of act.
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_symbols,
                        getXmlForEntity(Entity.infin),
                        act,
                        children_fs,
                        getXmlForEntity(Entity.vert, attrs_matched_h_r),
                        act,
                        children_fs,
                        getXmlForEntity(Entity.colon),
                        act,
                        children_fs,
                        getXmlForEntity(Entity.sol),
                        act_slash,
                        children_fs
                        );
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_symbols,
                        act,
                        getXmlForEntity(Entity.PlusMinus),
                        children_fs,
                        getXmlForEntity(Entity.quest),
                        children_fs,
                        getXmlForEntity(Entity.semi),
                        children_fs,
                        getXmlForEntity(Entity.bsol),
                        children_fs
                        );
        // Accent and stacked templates: an empty box with a stretched bar, hat or double arrow
        // above it, and an empty two-level stack wrapped in parentheses.
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_symbols,
                        new MyXml(ML.mover(ML.mo(Entity.EmptyBox),
                                            ML.mo(Entity.horzBar, MyAttrs.attr___my_stretch())
                                            )),
                        act,
                        children_fs,
                        new MyXml(ML.mover(ML.mo(Entity.EmptyBox),
                                            ML.mo(Entity.topHat, MyAttrs.attr___my_stretch())
                                            )),
                        act,
                        children_fs,
                        new MyXml(ML.mover(ML.mo(Entity.EmptyBox),
                                            ML.mo(Entity.LeftRightArrow, MyAttrs.attr___my_stretch()))),
                        act,
                        children_fs,
                        new MyXml(ML.mrow_wrapper(ML.wrap_parens(ML.mstacked(ML.mo(Entity.EmptyBox),
                                                                                                ML.mo(Entity.EmptyBox)))
                                                                                                )),
                        act,
                        children_fs
                        );
        // The power and fraction templates use the wider kSz1p25 size, and the returned keys are
        // kept so their size multiple can be recorded to match.
        MyKey[] keyCol5 =
        addKeyColumn_XML(indent,
                        kSz1p25,
                        kybd_symbols,
                        act,
                        new MyXml(ML.msup(ML.mo(Entity.EmptyBox),
                                            ML.mo(Entity.EmptyBox)
                                            )),
                        children_fs,
                        new MyXml(ML.msup(ML.mo(Entity.EmptyBox),
                                            ML.kMRoot_Sqrt_xml)),
                        children_fs,
                        new MyXml(ML.msup(ML.mo(Entity.EmptyBox),
                                            ML.mfrac(ML.mo(Entity.EmptyBox),
                                                     ML.mo(Entity.EmptyBox)))),
                        children_fs,
                        new MyXml(ML.msup(ML.mo(Entity.EmptyBox),
                                            ML.mo(Entity.lbrace, attrs_matched_h_r) +
                                                ML.mfrac(ML.mo(Entity.EmptyBox),
                                                         ML.mo(Entity.EmptyBox)) +
                                                ML.mo(Entity.rbrace, attrs_matched_h_l))),
                        children_fs
                        );
        // The size multiple is set on every non-null key the call returned, and null entries are
        // skipped. The multiple is set separately from the kSz1p25 passed in the call.
        foreach (MyKey a_key in keyCol5)
        {
            if (a_key != null)
                a_key.myKeySz_multiple = MyKey.eKeySz.e1p25;
        }
        // keyCol5 is reused for the next column. The previous keys stay on the keyboard; only the
        // local reference to that array is replaced.
        keyCol5 =
        addKeyColumn_XML(indent,
                        kSz1p25,
                        kybd_symbols,
                        act,
                        new MyXml(ML.msup(ML.mo(Entity.lpar, attrs_matched_h_r) +
                                            ML.mo(Entity.EmptyBox) +
                                            ML.mo(Entity.rpar, attrs_matched_h_l),
                                            ML.mo("2"))),
                        children_fs,
                        new MyXml(ML.mfrac(ML.mo(Entity.EmptyBox),
                                            ML.mo(Entity.EmptyBox))),
                        children_fs,
                        new MyXml(ML.mrow_wrapper(ML.mo(Entity.lbrack, attrs_matched_h_r) +
                                                    ML.mo(Entity.EmptyBox) +
                                                    ML.mo(Entity.rbrack, attrs_matched_h_l))),
                        children_fs,
                        new MyXml(ML.mrow_wrapper(ML.msub(ML.mo(Entity.EmptyBox),
                                                          ML.mo(Entity.EmptyBox)))),
                        children_fs
                        );
        foreach (MyKey a_key in keyCol5)
        {
            if (a_key != null)
                a_key.myKeySz_multiple = MyKey.eKeySz.e1p25;
        }
        // This column uses the still wider kSz1p5, so its keys get e1p5 below instead of e1p25.
        keyCol5 =
        addKeyColumn_XML(indent,
                        kSz1p5,
                        kybd_symbols,
                        new MyXml(ML.mrow_wrapper(ML.mo(Entity.lpar, attrs_matched_h_r) +
                                                    ML.msup(ML.mo(Entity.EmptyBox), ML.kMRoot_Sqrt_xml) +
                                                    ML.mo(Entity.rpar, attrs_matched_h_l))),
                        act,
                        children_fs,
                        new MyXml(ML.mrow_wrapper(ML.mo(Entity.lpar, attrs_matched_h_r) +
                                                    ML.msup(ML.mn(10), ML.mo(Entity.EmptyBox)) +
                                                    ML.mo(Entity.rpar, attrs_matched_h_l))),
                        act,
                        children_fs,
                        new MyXml(ML.mrow_wrapper(ML.mo(Entity.lpar, attrs_matched_h_r) +
                                                    ML.msup(ML.mo(Entity.e), ML.mo(Entity.EmptyBox)) +
                                                    ML.mo(Entity.rpar, attrs_matched_h_l))),
                        act,
                        children_fs,
                        new MyXml(ML.mrow_wrapper(ML.mo(Entity.vert, attrs_matched_h_r) +
                                                    ML.mo(Entity.EmptyBox) +
                                                    ML.mo(Entity.vert, attrs_matched_h_l))),
                        act,
                        children_fs
                        );
        foreach (MyKey a_key in keyCol5)
        {
            if (a_key != null)
                a_key.myKeySz_multiple = MyKey.eKeySz.e1p5;
        }
        // The two keys in the next column that pair an integral with a root use this smaller size,
        // 0.6 of the default instead of 0.65, to fit their nested layout.
        int greek_children_fs = (int)(SysConst.kDef_Key_FontSize * 0.6f);
        // The root templates: a square root and an nth root of an empty box, then roots whose base
        // is an integral with sub and superscript limits.
        MyKey[] keyCol6 =
        addKeyColumn_XML(indent,
                        kSz1p25,
                        kybd_symbols,
                        act,
                        new MyXml(ML.mroot(ML.mo(Entity.EmptyBox), ML.kMRoot_Sqrt_xml)),
                        children_fs,
                        new MyXml(ML.mroot(ML.mo(Entity.EmptyBox), ML.mo(Entity.EmptyBox))),
                        children_fs,
                        new MyXml(ML.mroot(ML.msubsup(ML.mo(Entity.int_, attrs_no_cursor + attrs_matched_h_r),
                                                        ML.mi("-1"),
                                                        ML.mn(0)),
                                                        ML.kMRoot_Sqrt_xml)),
                        greek_children_fs,
                        new MyXml(ML.mroot(ML.msubsup(ML.mo(Entity.int_, attrs_no_cursor + attrs_matched_h_r),
                                                        ML.mi("-1"),
                                                        ML.mn(0)
                                                        ), ML.mn(4)
                                                        )),
                        greek_children_fs
                        );

        foreach (MyKey a_key in keyCol6)
        {
            if (a_key != null)
                a_key.myKeySz_multiple = MyKey.eKeySz.e1p25;
        }
        // The second wide column holds integral, sum and generic sub-superscript templates. Each
        // of them carries the no-cursor attribute on its base symbol.
        keyCol6 =
        addKeyColumn_XML(indent,
                        kSz1p25,
                        kybd_symbols,
                        new MyXml(ML.msubsup(ML.mo(Entity.int_, attrs_no_cursor + attrs_matched_h_r),
                                                ML.mi("-1"),
                                                ML.mn(0))),
                        act,
                        children_fs,
                        new MyXml(ML.msubsup(ML.mo(Entity.sum, attrs_no_cursor),
                                                        ML.mi("-1"),
                                                        ML.mn(0))),
                        act,
                        children_fs,
                        new MyXml(ML.msubsup(ML.mo(Entity.EmptyBox, attrs_no_cursor),
                                                        ML.mo(Entity.EmptyBox),
                                                        ML.mo(Entity.EmptyBox))),
                        act,
                        children_fs,
                        new MyXml(ML.msubsup(ML.mo(Entity.vert, attrs_no_cursor + attrs_matched_h_l),
                                                        ML.mo(Entity.EmptyBox),
                                                        ML.mo(Entity.EmptyBox))),
                        act,
                        children_fs
                        );
        foreach (MyKey a_key in keyCol6)
        {
            if (a_key != null)
                a_key.myKeySz_multiple = MyKey.eKeySz.e1p25;
        }
        // Only the space-content key here uses act_blank, and every other key in the column uses
        // act.
        keyCol6 =
        addKeyColumn_XML(indent,
                        kSz1p25,
                        kybd_symbols,
                        new MyXml(
                            ML.msup(ML.mi("T"),
                            ML.mo(Entity.lbrace) +
                            ML.mfrac(ML.mo(Entity.EmptyBox),
                                     ML.mo(Entity.EmptyBox)) +
                            ML.mo(Entity.rbrace))),
                        act,
                        children_fs,
                        new MyXml(getStringXmlForEntity(Entity.Space)),
                        act_blank,
                        children_fs,
                        new MyXml(
                            ML.mstacked(ML.mo(Entity.Lim),
                            ML.mrow(ML.mo(Entity.EmptyBox) +
                            ML.mo(Entity.rightarrow) +
                            ML.mo(Entity.EmptyBox),
                            MyAttrs.attr___my_scaler(0.75f)))),
                        act,
                        children_fs,
                        new MyXml(ML.msubsup(
                                    ML.mo(Entity.rbrack, attrs_no_cursor),
                                    ML.mo(Entity.EmptyBox),
                                    ML.mo(Entity.EmptyBox))),
                        act,
                        children_fs
                        );
        foreach (MyKey a_key in keyCol6)
        {
            if (a_key != null)
                a_key.myKeySz_multiple = MyKey.eKeySz.e1p25;
        }
        // The navigation stack is appended after all symbol columns, at size kSz1p15 and the
        // default key font size.
        addNavKeyStack(indent, kSz1p15, kybd_symbols, SysConst.kDef_Key_FontSize);
        int greek_fs = (int)(SysConst.kDef_Key_FontSize * 0.75f);
        // Raises the font of the first column's children, the dot-pattern keys, to greek_fs. The
        // bound on keyCol0.Length prevents indexing past a shorter result.
        for (int row = 0; row < 4; row++)
        {
            if (row < keyCol0.Length)
                keyCol0[row].SetChildren_FontSize(indent, greek_fs);
        }
    }
    /// <summary>
    /// Builds the relation-symbol keyboard, adds it to List_Kybrds, and records its position in
    /// MyKey.KybrdIdx_SetEquality. It uses the same four-row setup as the symbols keyboard.
    /// </summary>
    public static void Init_SetEquality(bool debug_this)
    {
        string indent = "SetEquality: ";
        if (debug_this)
        {
            MyDebug.DPrint(Global.sprintf("Build {0}", indent));
        }
        int box_ht = MyKeyboard.kSz.H;

        MyArrayList<MyXml> children = new MyArrayList<MyXml>();
        string attrs_STK_vert = MyAttrs.attr___my_stk_vert();
        string attrs_matched_w = MyAttrs.attr___my_matched_w();
        string attrs_no_cursor = MyAttrs.attr___my_no_cursor();

        // As with the symbols keyboard, the index is taken before the Add, so it equals the
        // keyboard's position in the list.
        MyKey.KybrdIdx_SetEquality = List_Kybrds.Count;
        MyKeyboard keybd_setEquality = new MyKeyboard(indent, indent, true);
        keybd_setEquality.myWhich = List_Kybrds.Count;
        List_Kybrds.Add(keybd_setEquality);
        keybd_setEquality.matchRowHeights = true;
        int top_row = keybd_setEquality.Init_Keyboard(indent, box_ht + SysConst.kDefLayout_Key_Margin_Y * 2);
        int middle_row = keybd_setEquality.AddRow(indent, box_ht + SysConst.kDefLayout_Key_Margin_Y * 2);
        int bottom_row = keybd_setEquality.AddRow(indent, box_ht + SysConst.kDefLayout_Key_Margin_Y * 2);
        int last_row = keybd_setEquality.AddRow(indent, box_ht + SysConst.kDefLayout_Key_Margin_Y * 2);
        // Four parallel arrays of 11 entries. Entry i of each array becomes one of the four keys
        // in column i, so col_12 to col_14 must be at least as long as col_11, which sets the loop
        // bound.
        var col_11 = new ML.EntityPair[] { Entity.equals, Entity.ne, MyFonts.ge._this_, MyFonts.u__2270._this_, MyFonts.u__2286._this_, MyFonts.u__2289._this_, MyFonts.u__2266._this_, MyFonts.u__2269._this_, Entity.Intersection, Entity.Union, MyFonts.u__2222._this_ };
        var col_12 = new ML.EntityPair[] { MyFonts.u__2243._this_, MyFonts.u__2244._this_, MyFonts.le._this_, MyFonts.u__2271._this_, MyFonts.u__2287._this_, MyFonts.u__2288._this_, MyFonts.u__2267._this_, MyFonts.u__2268._this_, MyFonts.u__226B._this_, MyFonts.u__226A._this_, MyFonts.AngleMeasureR._this_ };
        var col_13 = new ML.EntityPair[] { MyFonts.u__2245._this_, MyFonts.u__2246._this_, Entity.lt_, MyFonts.u__226E._this_, MyFonts.u__2283._this_, MyFonts.u__2284._this_, MyFonts.u__220B._this_, MyFonts.u__2209._this_, MyFonts.u__2203._this_, MyFonts.u__2204._this_, MyFonts.u__2207._this_ };
        var col_14 = new ML.EntityPair[] { MyFonts.Congruent._this_, MyFonts.u__2262._this_, Entity.gt_, MyFonts.u__226F._this_, MyFonts.u__2282._this_, MyFonts.u__2285._this_, MyFonts.u__2208._this_, MyFonts.u__220C._this_, MyFonts.u__2225._this_, MyFonts.u__2226._this_, MyFonts.u__2224._this_ };
        // Despite its name, row is a column index here. Each pass adds one column with a shared
        // act and four keys taken from the same position in the four arrays.
        for (int row = 0; row < col_11.Length; row++)
        {
            addKeyColumn_XML(indent,
                            kSz,
                            keybd_setEquality,
                            act,
                            getXmlForEntity(col_11[row]),
                            getXmlForEntity(col_12[row]),
                            getXmlForEntity(col_13[row]),
                            getXmlForEntity(col_14[row])
                            );
        }
        {
            // rws is the number of entries in the keyboard's first child. The loop assumes the
            // children at indexes 1 to 3 have at least that many entries.
            int rws = keybd_setEquality.ChildFirst().Count;
            // Scales the font to 0.75 for entries from index 2 onward in the keyboard's children
            // at indexes 1 to 3. The first child, and entries 0 and 1 of the others, keep their
            // scale.
            for (int row = 2; row < rws; ++row)
            {
                keybd_setEquality.ChildAt(1).ChildAt(row).SetAttr_FontScaler(indent, 0.75f);
                keybd_setEquality.ChildAt(2).ChildAt(row).SetAttr_FontScaler(indent, 0.75f);
                keybd_setEquality.ChildAt(3).ChildAt(row).SetAttr_FontScaler(indent, 0.75f);
            }
        }
        // For example, if the default key font size were 40, greek_fs would be 60, because the
        // double is cast to int after the multiply.
        int greek_fs =
        (int)(SysConst.kDef_Key_FontSize * 1.5);
        // The order matters here. The whole keyboard is first set to the enlarged size, and then
        // the first child is set back to the default size, so only the remaining children keep the
        // larger font.
        keybd_setEquality.SetChildren_FontSize(indent, greek_fs);
        (keybd_setEquality.ChildFirst() as MyStack).SetChildren_FontSize(indent, SysConst.kDef_Key_FontSize);

        // The navigation stack is added after the font changes, so those calls run before it
        // exists, and its size comes only from the argument passed here.
        addNavKeyStack(indent, kSz1p15, keybd_setEquality, SysConst.kDef_Key_FontSize);
    }
    /// <summary>
    /// Builds the trigonometry keyboard. It has function-name columns that share one handler, a
    /// separator column, angle and constant templates, and then per-column font adjustments. It
    /// also sets APP.CurrentChosenKey to one of its keys.
    /// </summary>
    public static void Init_Trig(bool debug_this)
    {
        // The index is stored before the Add further down, so it still equals the keyboard's
        // position in List_Kybrds.
        MyKey.KybrdIdx_Trig = List_Kybrds.Count;
        string indent = "Trig: ";
        if (debug_this)
        {
            MyDebug.DPrint(Global.sprintf("Build {0}", indent));
        }
        // One MyTouches instance, wrapping TrigFuncKey_Clicked, is shared by all twelve
        // function-name keys.
        MyTouches key_clickedTrig = new MyTouches(MyKey.TrigFuncKey_Clicked);
        MyKeyboard kybd_trig = new MyKeyboard(indent, indent, true);
        kybd_trig.myWhich = List_Kybrds.Count;
        List_Kybrds.Add(kybd_trig);
        kybd_trig.matchRowHeights = true;
        // The rows use the taller kSz1p75 height plus margins, unlike the other two keyboards,
        // which use kSz.H.
        int top_row = kybd_trig.Init_Keyboard(indent, kSz1p75.H + SysConst.kDefLayout_Key_Margin_Y * 2);
        int middle_row = kybd_trig.AddRow(indent, kSz1p75.H + SysConst.kDefLayout_Key_Margin_Y * 2);
        int bottom_row = kybd_trig.AddRow(indent, kSz1p75.H + SysConst.kDefLayout_Key_Margin_Y * 2);
        int last_row = kybd_trig.AddRow(indent, kSz1p75.H + SysConst.kDefLayout_Key_Margin_Y * 2);
        // BuildTrigInsertRow returns the font size that the function-name columns below use for
        // their keys.
        int trig_fs = BuildTrigInsertRow(indent, Entity.Sin, kybd_trig, SysConst.kTrigonometry_FontSize);
        // In this overload the font size comes before the content and handler pairs and applies to
        // all four keys.
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        trig_fs,
                        new MyXml(ML.mo(Entity.Sin)), key_clickedTrig,
                        new MyXml(ML.mo(Entity.Sinh)), key_clickedTrig,
                        new MyXml(ML.mo(Entity.Sec)), key_clickedTrig,
                        new MyXml(ML.mo(Entity.Sech)), key_clickedTrig
                        );
        // The cast needs the keyboard's child at index 1 to hold a MyKey at its index 1. This only
        // runs after the first name column is added, and it throws InvalidCastException if that
        // entry is not a MyKey.
        kybd_trig.lastKey = (MyKey)kybd_trig.ChildAt(1).ChildAt(1);
        // The chosen key is set to the same key that was stored as the keyboard's last key.
        APP.CurrentChosenKey = kybd_trig.lastKey;
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        trig_fs,
                        new MyXml(ML.mo(Entity.Tan)), key_clickedTrig,
                        new MyXml(ML.mo(Entity.Tanh)), key_clickedTrig,
                        new MyXml(ML.mo(Entity.Csc)), key_clickedTrig,
                        new MyXml(ML.mo(Entity.Csch)), key_clickedTrig
                        );
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        trig_fs,
                        new MyXml(ML.mo(Entity.Cot)), key_clickedTrig,
                        new MyXml(ML.mo(Entity.Coth)), key_clickedTrig,
                        new MyXml(ML.mo(Entity.Ln)), key_clickedTrig,
                        new MyXml(ML.mo(Entity.Log)), key_clickedTrig
                        );
        MyColor kModColor = SysConst.kDef_KeyModifier_BackColor;
        // The arguments are row, then column. These calls, together with the block below, colour
        // columns 1 to 3 in all four rows and column 0 in rows 2 and 3.
        kybd_trig.setKeyBackColor(indent, 2, 0, kModColor);
        kybd_trig.setKeyBackColor(indent, 3, 0, kModColor);
        {
            int row = 0;
            kybd_trig.setKeyBackColor(indent, row, 1, kModColor);
            kybd_trig.setKeyBackColor(indent, row, 2, kModColor);
            kybd_trig.setKeyBackColor(indent, row, 3, kModColor);
            ++row;
            kybd_trig.setKeyBackColor(indent, row, 1, kModColor);
            kybd_trig.setKeyBackColor(indent, row, 2, kModColor);
            kybd_trig.setKeyBackColor(indent, row, 3, kModColor);
            ++row;
            kybd_trig.setKeyBackColor(indent, row, 1, kModColor);
            kybd_trig.setKeyBackColor(indent, row, 2, kModColor);
            kybd_trig.setKeyBackColor(indent, row, 3, kModColor);
            ++row;
            kybd_trig.setKeyBackColor(indent, row, 1, kModColor);
            kybd_trig.setKeyBackColor(indent, row, 2, kModColor);
            kybd_trig.setKeyBackColor(indent, row, 3, kModColor);
            ++row;
        }
        // addSeparator_Col may return null, so the result is checked before its keys are given the
        // narrow e0p25 multiple.
        MyKey[] keyCol0 = addSeparator_Col(indent, kybd_trig, kSz);
        if (keyCol0 != null)
        {
            foreach (MyKey a_key in keyCol0)
            {
                if (a_key != null)
                    a_key.myKeySz_multiple = MyKey.eKeySz.e0p25;
            }
        }
        // This overload takes a size for each key. The fourth key, the space key, is given kSz3
        // and its own My_Space_Clicked handler, and it passes no font size.
        var key1 = addKeyColumn_XML(indent,
                        kybd_trig,
                        kSz,
                        new MyXml(ML.mo(Entity.theta)),
                        act,
                        trig_fs,
                        kSz,
                        new MyXml(ML.mo(Entity.alpha)),
                        act,
                        trig_fs,
                        kSz,
                        new MyXml(ML.mo(Entity.beta)),
                        act,
                        trig_fs,
                        kSz3,
                        getXmlForEntity(Entity.Space),
                        new MyTouches(MyKey.My_Space_Clicked)
                        );
        // key1[3] is indexed without a null or length check, so this relies on the call returning
        // the space key at index 3. It records the triple width given by kSz3.
        key1[3].myKeySz_multiple = MyKey.eKeySz.e3;
        // This column has only three keys: a log with an empty base, an arc accent, and pi. key2
        // is kept so the first key's font can be reduced later.
        var key2 =
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        new MyXml(ML.msub(ML.mo(Entity.Log, noCursor_R), ML.mo(Entity.EmptyBox))),
                        act,
                        trig_fs,
                        new MyXml(ML.mover(ML.mo(Entity.EmptyBox), ML.mo(Entity.topArc, MyAttrs.attr___my_stretch()))),
                        act,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.mo(Entity.pi)),
                        act,
                        trig_fs
                        );
        addKeyColumn_XML(indent,
                        kybd_trig,
                        kSz,
                        new MyXml(ML.mover(ML.mo(Entity.EmptyBox), ML.mo(Entity.horzBar, MyAttrs.attr___my_stretch()))),
                        act,
                        SysConst.kTrigonometry_FontSize,
                        kSz,
                        new MyXml(ML.mover(ML.mo(Entity.EmptyBox), ML.mo(Entity.topHat, MyAttrs.attr___my_stretch()))),
                        act,
                        SysConst.kTrigonometry_FontSize,
                        kSz,
                        new MyXml(ML.mover(ML.mo(Entity.EmptyBox), ML.mo(Entity.LeftRightArrow, MyAttrs.attr___my_stretch()))),
                        act,
                        SysConst.kTrigonometry_FontSize
                        );
        // keyCol5 holds the pair and triple templates, the vector arrow, and the solidus, which
        // uses act_slash. Its first three keys get individual font sizes further down.
        MyKey[] keyCol5 =
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.mrow_wrapper(ML.wrap_parens(ML.mo(Entity.EmptyBox) + ML.mo(Entity.comma) + ML.mo(Entity.EmptyBox)))),
                        act,
                        new MyXml(ML.mrow_wrapper(ML.wrap_parens(ML.mo(Entity.EmptyBox) + ML.mo(Entity.comma) + ML.mo(Entity.EmptyBox) + ML.mo(Entity.comma) + ML.mo(Entity.EmptyBox)))),
                        act,
                        new MyXml(ML.mover(ML.mo(Entity.EmptyBox), ML.mo(Entity.RightArrow, MyAttrs.attr___my_stretch()))),
                        act,
                        new MyXml(ML.mo(Entity.sol)),
                        act_slash
                        );
        MyKey[] keyCol6 =
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.mrow(ML.mfrac(ML.mo(Entity.EmptyBox), ML.mo(Entity.EmptyBox)))),
                        act,
                        new MyXml(ML.mrow_wrapper(ML.mo(Entity.vert, MyAttrs.attr___my_matched_h()) + ML.mo(Entity.EmptyBox) + ML.mo(Entity.vert, MyAttrs.attr___my_matched_h()))),
                        act,
                        new MyXml(ML.mrow_wrapper(ML.mo(Entity.lbrack, MyAttrs.attr___my_matched_h()) + ML.mo(Entity.EmptyBox) + ML.mo(Entity.rbrack, MyAttrs.attr___my_matched_h()))),
                        act,
                        new MyXml(ML.mover(ML.mo(Entity.EmptyBox), ML.mo(Entity.AngleMeasureR, MyAttrs.attr___my_stretch()))),
                        act
                        );
        // In this overload the shared handler comes first, then one font size, then the four
        // contents.
        MyKey[] keyCol7 =
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        act,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.mfrac(ML.mroot(ML.mo(Entity._2), ML.kMRoot_Sqrt_xml), ML.mo(Entity._2))),
                        new MyXml(ML.mfrac(ML.mroot(ML.mo(Entity._3), ML.kMRoot_Sqrt_xml), ML.mo(Entity._2))),
                        new MyXml(ML.mfrac(ML.mroot(ML.mo(Entity._2), ML.kMRoot_Sqrt_xml), ML.mo(Entity.EmptyBox))),
                        new MyXml(ML.mfrac(ML.mroot(ML.mo(Entity._3), ML.kMRoot_Sqrt_xml), ML.mo(Entity.EmptyBox)))
                        );
        MyKey[] keyCol8 =
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        act,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.mfrac(ML.mo(Entity.EmptyBox) + ML.mo(Entity.pi), ML.mo(Entity._2))),
                        new MyXml(ML.mfrac(ML.mo(Entity.EmptyBox) + ML.mo(Entity.pi), ML.mo(Entity._3))),
                        new MyXml(ML.mfrac(ML.mo(Entity.EmptyBox) + ML.mo(Entity.pi), ML.mo(Entity._4))),
                        new MyXml(ML.mfrac(ML.mo(Entity.EmptyBox) + ML.mo(Entity.pi), ML.mo(Entity._6)))
                        );
        MyKey[] keyCol9 =
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        new MyXml(ML.mfrac(ML.mo(Entity.pi), ML.mo(Entity._2))),
                        act,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.mfrac(ML.mo(Entity.pi), ML.mo(Entity.EmptyBox))),
                        act,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.mfrac(ML.mo(Entity.EmptyBox), ML.mroot(ML.mo(Entity._2), ML.kMRoot_Sqrt_xml))),
                        act,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.mfrac(ML.mo(Entity._1), ML.mroot(ML.mo(Entity._2), ML.kMRoot_Sqrt_xml))),
                        act,
                        SysConst.kTrigonometry_FontSize
                        );
        MyKey[] keyCol10 =
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        act,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.msup(ML.mo("e", noCursor_R), ML.mo(Entity.EmptyBox), noCursor_L)),
                        new MyXml(ML.msup(ML.mo("e", noCursor_R), ML.mo(Entity.minus) + ML.mo(Entity.EmptyBox), noCursor_L)),
                        new MyXml(ML.msup(ML.mo("e", noCursor_R), ML.mo(Entity.x), noCursor_L)),
                        new MyXml(ML.msup(ML.mo("e", noCursor_R), ML.mo(Entity.minus) + ML.mo(Entity.x), noCursor_L))
                        );

        // Degree keys: an empty-box degree template followed by fixed angles, with each key having
        // its own handler argument.
        MyKey[] keyCol11 =
            addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.mrow_wrapper(ML.mo(Entity.EmptyBox) + ML.mo(Entity.deg))),
                        act,
                        new MyXml(ML.mrow_wrapper(ML.mn(360) + ML.mo(Entity.deg))),
                        act,
                        new MyXml(ML.mrow_wrapper(ML.mn(270) + ML.mo(Entity.deg))),
                        act,
                        new MyXml(ML.mrow_wrapper(ML.mn(180) + ML.mo(Entity.deg))),
                        act
                        );
        MyKey[] keyCol12 =
        addKeyColumn_XML(indent,
                        kSz,
                        kybd_trig,
                        act,
                        SysConst.kTrigonometry_FontSize,
                        new MyXml(ML.mrow_wrapper(ML.mn(90) + ML.mo(Entity.deg))),
                        new MyXml(ML.mrow_wrapper(ML.mn(60) + ML.mo(Entity.deg))),
                        new MyXml(ML.mrow_wrapper(ML.mn(45) + ML.mo(Entity.deg))),
                        new MyXml(ML.mrow_wrapper(ML.mn(30) + ML.mo(Entity.deg)))
                        );
        addNavKeyStack(indent, kSz, kybd_trig, SysConst.kTrigonometry_FontSize);
        // These are all truncated fractions of the trigonometry font size. For example, if that
        // size were 40, trig_fs_rest would be 34, trig_fs_trignometry would be 26, and
        // trig_fs_theta_list would be 18.
        int trig_fs_rest = (int)(SysConst.kTrigonometry_FontSize * 0.85f);
        int trig_fs_trignometry = (int)(SysConst.kTrigonometry_FontSize * 0.65f);
        int trig_fs_theta_list = (int)(SysConst.kTrigonometry_FontSize * 0.45f);
        // These are tuned sizes for the first three template keys of keyCol5. With trig_fs_rest at
        // 34, they come to 25, 17 and 28 after truncation.
        keyCol5[0].SetChildren_FontSize(indent, (int)(trig_fs_rest * 0.75f));
        keyCol5[1].SetChildren_FontSize(indent, (int)(trig_fs_rest * 0.50f));
        keyCol5[2].SetChildren_FontSize(indent, (int)(trig_fs_rest * 0.85f));
        // The guard checks only keyCol5.Length, so keyCol6 to keyCol12 must each hold at least as
        // many entries as keyCol5 within the first four rows, or the indexing throws.
        for (int row = 0; row < 4; row++)
        {
            if (row < keyCol5.Length)
                keyCol6[row].SetChildren_FontSize(indent, trig_fs_trignometry);
            if (row < keyCol5.Length)
                keyCol7[row].SetChildren_FontSize(indent, trig_fs_trignometry);
            if (row < keyCol5.Length)
                keyCol8[row].SetChildren_FontSize(indent, trig_fs_trignometry);
            if (row < keyCol5.Length)
                keyCol9[row].SetChildren_FontSize(indent, trig_fs_trignometry);
            if (row < keyCol5.Length)
                keyCol10[row].SetChildren_FontSize(indent, trig_fs_trignometry);
            if (row < keyCol5.Length)
                keyCol11[row].SetChildren_FontSize(indent, trig_fs_trignometry);
            if (row < keyCol5.Length)
                keyCol12[row].SetChildren_FontSize(indent, trig_fs_trignometry);
        }
        // The log-with-base key gets the same fraction of trig_fs_rest as keyCol5[2], which is 28
        // for a trig_fs_rest of 34.
        key2[0].SetChildren_FontSize(indent, (int)(trig_fs_rest * 0.85f));
        // BuildTrigInsertRow is called a second time after every column has been added, and its
        // returned font size is not used.
        BuildTrigInsertRow(indent, Entity.Sin, kybd_trig, SysConst.kTrigonometry_FontSize);
    }
/// <summary>
/// Adds one blank key to a single row of kbrd. The key shows the space entity and is num_keys
/// standard widths wide, with the gaps between those widths included.
/// </summary>
private static void InsertBlankKey(string indent, MyKeyboard kbrd, int row, int num_keys = 1, MyTouches act = null)
{
int added_width = 0;
MyKey.eKeySz which = MyKey.eKeySz.e1;
// Counts from 1 to 10 map to the matching size multiple. Any other count keeps e1, while the width
// below still uses num_keys, so a count of 0 or less gives a width of zero or below.
switch (num_keys)
{
case 1: which = MyKey.eKeySz.e1; break;
case 2: which = MyKey.eKeySz.e2; break;
case 3: which = MyKey.eKeySz.e3; break;
case 4: which = MyKey.eKeySz.e4; break;
case 5: which = MyKey.eKeySz.e5; break;
case 6: which = MyKey.eKeySz.e6; break;
case 7: which = MyKey.eKeySz.e7; break;
case 8: which = MyKey.eKeySz.e8; break;
case 9: which = MyKey.eKeySz.e9; break;
case 10: which = MyKey.eKeySz.e10; break;
}
// A key spanning several widths also covers the margins between them, taken from the margin width
// of the keyboard's first child. For example, with num_keys 3 and a margin width of 4, added_width
// is 8.
if(num_keys> 1)
{
added_width = (num_keys - 1) *kbrd.ChildFirst().myMargins.W;
}
// The width is the per-key width times num_keys plus the covered margins, and the height is one
// key width. For example, with a key width of 50, three keys give a rectangle 158 wide and 50
// high.
MyRectangle sz = new MyRectangle(0, 0, SysConst.kPeriodicTableKey_W * num_keys+added_width, SysConst.kPeriodicTableKey_W);
// When no handler is given, the key falls back to act_blank, so a null act never reaches the key.
MyKey a_key_insert = new MyKey(indent, getXmlForEntity(Entity.Space), sz, act == null ? act_blank : act,which);
// The key is appended to the given row through AddToRow, so several calls for the same row place
// their keys in call order.
kbrd.AddToRow(indent, row, a_key_insert);
}
    }
    }
