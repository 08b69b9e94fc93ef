/*
 * Builds the calculus on-screen keyboard and supplies helpers that fill or rework the rows of a
 * keyboard. Init_Calculus creates the keyboard, registers it in List_Kybrds and gives it its rows.
 * BuildIntegralRow then puts two columns of integral keys at the front of every row, and
 * addKeyColumn_XML appends the calculus, arrow and navigation columns. After that, font sizes are
 * overridden column by column and each row's width is fixed. The other helpers (units, trig,
 * number and qwerty navigation stacks) follow the same pattern: remove the first columns of each
 * row with removeFirstColsOfRows, then insert new keys at column 0 with InsertToRow.
 */
using System;
using DebugStuff;

namespace FenvaTra {
   public partial class MyKeyboard : MyView_Stk {

      /// <summary>
      /// Builds the calculus keyboard once and selects a default key at the end. Any exception is
      /// caught and dumped, not rethrown. The keyboard is added to List_Kybrds before the build
      /// steps run, so a failure part-way through leaves a partly built keyboard registered.
      /// </summary>
      static public void Init_Calculus(bool debug_this) {
         string indent = "Calculus: ";
         if (debug_this) {
            MyDebug.FP_DPrint("{0}", indent);
         }
         try {
            if (debug_this) {
               MyDebug.FP_DPrint("Build {0}", indent);
            }
            // Count is read before the Add on the next lines, so it equals the index the new
            // keyboard will have; myWhich gets the same value.
            MyKey.KybrdIdx_Calc = List_Kybrds.Count;
            MyKeyboard kb = new MyKeyboard(indent, indent, true);
            kb.myWhich = List_Kybrds.Count;
            List_Kybrds.Add(kb);

            kb.matchRowHeights = true;
            // Every row is given the same height, one key plus a margin above and below: a key
            // height of 40 with a margin of 2 gives 44. matchRowHeights is set first so this
            // sizing applies from the start.
            kb.Init_Keyboard(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
            kb.AddRow(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
            kb.AddRow(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);
            kb.AddRow(indent, kSz.H + SysConst.kDefLayout_Key_Margin_Y * 2);

            ML.EntityPair ent = Entity.int_;
            // Runs before any column is appended, so the two integral columns end up in front of
            // everything added below.
            BuildIntegralRow(indent, ent, kb);
            // The arrow columns use keys three quarters as wide as a normal key, with integer
            // division: a width of 50 gives 150 / 4 = 37.
            MyRectangle kBtmRowSz = new MyRectangle(0, 0, kSz.W * 3 / 4, kSz.H);
            // Only the first two keys of the next column (integral and sum) use this handler; the
            // limit and function-call keys use the shared act handler.
            MyTouches expTouches = new MyTouches(MyKey.CalcEntityKey_Clicked, null, null);

            int scale = (int)(SysConst.kDef_Key_FontSize * 0.65F);
            string attrs = MyAttrs.attr___my_stk_vert(true, "");
            // Each addKeyColumn_XML call places one key per row in order and returns those keys
            // indexed by row. The font loops below rely on that row order.
            MyKey[] expSumIntMult = addKeyColumn_XML(indent, kSz1p5, kb, getXmlForEntity(Entity.int_, MyAttrs.attr___my_matched_h_r(true, "")), expTouches, getXmlForEntity(Entity.sum, ""), expTouches, new MyXml(ML.mstacked(ML.mo(Entity.Lim, ""), ML.mrow(ML.mo(Entity.EmptyBox, "") + ML.mo(Entity.rightarrow, "") + ML.mo(Entity.EmptyBox, ""), MyAttrs.attr___my_scaler(.75F, "")), "")), act, new MyXml(ML.mrow_wrapper(ML.mo(Entity.EmptyBox, "") + ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), "")), act);
            MyColor mc = SysConst.kDef_KeyModifier_BackColor;
            // Gives two keys the modifier background colour so they stand apart from plain insert
            // keys.
            kb.setKeyBackColor(indent, 0, 3, mc);
            kb.setKeyBackColor(indent, 1, 3, mc);

            // The prime mark is a plain mi string. It is concatenated into the derivative keys
            // next to the function letter.
            string prime = ML.mi("\'", "");
            MyKey[] defF = addKeyColumn_XML(indent, kSz, kb, new MyXml(ML.mrow_wrapper(ML.mo("f", "") + ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), "")), act, new MyXml(ML.mrow_wrapper(ML.mo("g", "") + ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), "")), act, new MyXml(ML.mrow_wrapper(ML.mo("u", "") + ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), "")), act, new MyXml(ML.mrow_wrapper(ML.mo("v", "") + ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), "")), act);
            MyKey[] nprimeF = addKeyColumn_XML(indent, kSz, kb, new MyXml(ML.mrow_wrapper(ML.mo("f", "") + prime + ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), "")), act, new MyXml(ML.mrow_wrapper(ML.mo("g", "") + prime + ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), "")), act, new MyXml(ML.mrow_wrapper(ML.mo("u", "") + prime + ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), "")), act, new MyXml(ML.mrow_wrapper(ML.mo("v", "") + prime + ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), "")), act);

            MyKey[] dxEtc = addKeyColumn_XML(indent, kSz, kb, new MyXml(ML.mrow_wrapper(ML.mo("d", "") + ML.mo("x", ""), "")), act, getXmlForEntity(Entity.infin, ""), act, getXmlForEntity(Entity.alpha, ""), act, getXmlForEntity(Entity.beta, ""), act);
            MyKey[] dOverdxEtc = addKeyColumn_XML(indent, kSz, kb, new MyXml(ML.mfrac(ML.mo("d", ""), ML.mo("d", "") + ML.mo("x", ""), "")), act, new MyXml(ML.mfrac(ML.mo("d", ""), ML.mo("d", "") + ML.mo("y", ""), "")), act, new MyXml(ML.mfrac(ML.mo("d", ""), ML.mo("d", "") + ML.mo("t", ""), "")), act, new MyXml(ML.mfrac(ML.mo("d", ""), ML.mo("d", "") + ML.mo(Entity.EmptyBox, ""), "")), act);

            MyKey[] fpipow = addKeyColumn_XML(indent, kSz, kb, SysConst.kTrigonometry_FontSize, new MyXml(ML.mrow_wrapper(ML.mo(Entity.EmptyBox, "") + prime, "")), act, getXmlForEntity(Entity.pi, ""), act, new MyXml(ML.msubsup(ML.mo(Entity.vert, noCursor + MyAttrs.attr___my_matched_h_r(true, "")), ML.mo(Entity.EmptyBox, ""), ML.mo(Entity.EmptyBox, ""), "")), act, new MyXml(ML.mrow(ML.mfrac(ML.mo(Entity.EmptyBox, ""), ML.mo(Entity.EmptyBox, ""), ""), "")), act);

            //-- separators --//
            MyKey[] separator_Col = addSeparator_Col(indent, kb, kSzp25);
            // The separator column is handled defensively: a null array or a null key is skipped,
            // and each key that exists is tagged as quarter-size.
            if (separator_Col != null) {
               foreach (MyKey akey in separator_Col)
                  if (akey != null)
                     akey.myKeySz_multiple = MyKey.eKeySz.e0p25;
            }
            // This overload takes the touch handler before the XMLs and ends with a null. All
            // seven arrow columns share act and the reduced bottom-row size.
            addKeyColumn_XML(indent, kBtmRowSz, kb, act, getXmlForEntity(Entity.leftarrow, ""), getXmlForEntity(Entity.rightarrow, ""), getXmlForEntity(Entity.UpArrow, ""), getXmlForEntity(Entity.DownArrow, ""), null);
            addKeyColumn_XML(indent, kBtmRowSz, kb, act, getXmlForEntity(Entity.DoubleLeftArrow, ""), getXmlForEntity(Entity.DoubleRightarrow, ""), getXmlForEntity(Entity.DoubleUparrow, ""), getXmlForEntity(Entity.DoubleDownarrow, ""), null);
            addKeyColumn_XML(indent, kBtmRowSz, kb, act, getXmlForEntity(Entity.DoubleLeftRightArrow, ""), getXmlForEntity(Entity.DoubleUpDownArrow, ""), getXmlForEntity(Entity.UpDownArrow, ""), getXmlForEntity(Entity.leftrightarrow, ""), null);
            addKeyColumn_XML(indent, kBtmRowSz, kb, act, getXmlForEntity(Entity.LeftArrowBar, ""), getXmlForEntity(Entity.RightArrowBar, ""), getXmlForEntity(Entity.UpArrowBar, ""), getXmlForEntity(Entity.DownArrowBar, ""), null);
            addKeyColumn_XML(indent, kBtmRowSz, kb, act, getXmlForEntity(Entity.LeftArrowBox, ""), getXmlForEntity(Entity.RightArrowBox, ""), getXmlForEntity(Entity.UpArrowBox, ""), getXmlForEntity(Entity.DownArrowBox, ""), null);
            addKeyColumn_XML(indent, kBtmRowSz, kb, act, getXmlForEntity(Entity.nwarrow, ""), getXmlForEntity(Entity.nearrow, ""), getXmlForEntity(Entity.swarrow, ""), getXmlForEntity(Entity.searrow, ""), null);
            addKeyColumn_XML(indent, kBtmRowSz, kb, act, getXmlForEntity(Entity.ArrowTriLeft, ""), getXmlForEntity(Entity.ArrowTriRight, ""), getXmlForEntity(Entity.ArrowTriUp, ""), getXmlForEntity(Entity.ArrowTriDown, ""), null);

            // Sets one font size for every key first. The per-column sizes below must come after
            // this call, or it would overwrite them.
            kb.SetChildren_FontSize(indent, SysConst.kCalculus_FontSize);
            // Calculus columns get 0.7 of the default key font, truncated: a default of 20 gives
            // 14.
            scale = (int)(SysConst.kDef_Key_FontSize * 0.7F);
            // The counter indexes rows, not columns. Each array holds one key per row, so it must
            // have at least numRows entries.
            for (int col = 0; col < kb.numRows; col++) {
               expSumIntMult[col].SetChildren_FontSize(indent, scale);
               defF[col].SetChildren_FontSize(indent, scale);
               nprimeF[col].SetChildren_FontSize(indent, scale);
            }
            // All four keys of this column get the reduced size. Without this they keep the
            // keyboard-wide calculus font size set above.
            fpipow[0].SetChildren_FontSize(indent, scale);
            fpipow[1].SetChildren_FontSize(indent, scale);
            fpipow[2].SetChildren_FontSize(indent, scale);
            fpipow[3].SetChildren_FontSize(indent, scale);

            // Fixes each row's width to the sum of its children's widths plus the row's horizontal
            // margin once per child: three keys of width 40 with a margin width of 4 give 132.
            // Only the keys present at this point are counted; the navigation stack added further
            // down is not part of the sum.
            for (int row = 0; row < kb.numRows; row++) {
               int w = 0;
               MyBase sr = kb.ChildAt(row);
               MyForEach<MyBase> mfe = new MyForEach<MyBase>(sr.ChildListToArray());
               while (mfe.inRange) {
                  w += mfe.current.myW + sr.myMargins.Width;
                  mfe.next();
               }
               sr.Set_fixed_Width(indent, w);
               MyDebug.FP_DPrint("{0} Set row fixed width[{1}]:  {2}   {3}",
                  indent, row, w, sr.namedPtr);
            }

            // Uses the 0.7 scale that is still in effect from the loop above.
            for (int row = 0; row < kb.numRows; row++)
               dOverdxEtc[row].SetChildren_FontSize(indent, scale);

            // Drops to 0.65 for this column. Entry 1 (infinity) is skipped and keeps the
            // keyboard-wide calculus size.
            scale = (int)(SysConst.kDef_Key_FontSize * 0.65F);
            dxEtc[0].SetChildren_FontSize(indent, scale);
            dxEtc[2].SetChildren_FontSize(indent, scale);
            dxEtc[3].SetChildren_FontSize(indent, scale);
            addNavKeyStack(indent, kSz, kb, SysConst.kTrigonometry_FontSize);

            // Row 1, child 2 is the third key of the second row, which comes after the two
            // integral columns inserted at the front. Passing it to CalcEntityKey_Clicked gives it
            // the same handling as a real click, so the keyboard opens with a selection.
            kb.lastKey = (MyKey)kb.ChildAt(1).ChildAt(2);
            MyKey.CalcEntityKey_Clicked(kb.lastKey);
         } catch (Exception exc) {
            exc.DumpException("");
         }
      }

      /// <summary>
      /// Puts eight integral-style keys at the front of the first four rows. Each call to
      /// InsertToRow uses column 0, so the second batch of four wide keys pushes the first batch of
      /// normal keys to column 1.
      /// </summary>
      public static void BuildIntegralRow(string indent, ML.EntityPair entity, MyKeyboard kbrd) {
         if (kbrd == null)
            return;
         string vert_space = MyAttrs.attr___my_margin_y(2, "");
         string hor_space = "";

         // Clears up to two leading keys from every row before inserting. Rows with fewer than two
         // keys are left as they are.
         removeFirstColsOfRows(indent, kbrd, kbrd.Count, 2);
         if (kbrd == null)
            return;

         string mXml;
         string row2_Xml;
         string row3_Xml, int_Xml, evalIntegralXml;
         string row5_Xml;
         string row_Xml;
         string lim_Xml;
         int row;
         // Integral keys use 0.7 of the trigonometry font size: a size of 20 gives 14.
         int scale = (int)(SysConst.kTrigonometry_FontSize * 0.7F);

         MyKey akey;

         mXml = ML.mo(entity, MyAttrs.attr___my_matched_h_r(true, ""));
         mXml = ML.mrow_wrapper(mXml, "");
         // Integral with lower limit 0 and upper limit infinity as sub/superscripts. row3_Xml is
         // the same with empty boxes to fill in; noCursor marks the integral sign itself.
         row2_Xml = ML.msubsup(ML.mo(entity, noCursor + MyAttrs.attr___my_matched_h_r(true, "")), ML.mn(0, ""), ML.mo(Entity.infin, ""), vert_space);
         row2_Xml = ML.mrow_wrapper(row2_Xml, "");
         row3_Xml = ML.msubsup(ML.mo(entity, noCursor + MyAttrs.attr___my_matched_h_r(true, "")), ML.mo(Entity.EmptyBox, noCursor), ML.mo(Entity.EmptyBox, noCursor), vert_space);
         row3_Xml = ML.mrow_wrapper(row3_Xml, "");

         // munderover places the limits under and over the sign. The default and empty-box
         // versions come in the same pairs as the sub/superscript forms above.
         lim_Xml = ML.munderover(ML.mo(entity, noCursor + MyAttrs.attr___my_matched_h_r(true, "")), ML.mn(0, hor_space), ML.mo(Entity.infin, hor_space), vert_space);
         lim_Xml = ML.mrow_wrapper(lim_Xml, "");

         row5_Xml = ML.munderover(ML.mo(entity, noCursor + MyAttrs.attr___my_matched_h_r(true, "")), ML.mo(Entity.EmptyBox, hor_space), ML.mo(Entity.EmptyBox, hor_space), vert_space);
         row5_Xml = ML.mrow_wrapper(row5_Xml, "");

         // An empty box in parentheses followed by dx, with no integral sign, as a bracketed
         // integrand.
         evalIntegralXml = ML.mo(Entity.lpar, "");
         evalIntegralXml += ML.mo(Entity.EmptyBox, noCursor);
         evalIntegralXml += ML.mo(Entity.rpar, "");
         evalIntegralXml += ML.mo("d", "") + ML.mo("x", "");
         evalIntegralXml = ML.mrow_wrapper(evalIntegralXml, "");

         int_Xml = ML.mo(Entity.int_, MyAttrs.attr___my_matched_h_r(true, ""));
         int_Xml += ML.wrap_parens(ML.mo(Entity.EmptyBox, ""));
         int_Xml += ML.mo("d", "");
         int_Xml += ML.mo("x", "");
         int_Xml = ML.mrow_wrapper(int_Xml, "");

         row_Xml = ML.mo(Entity.int_, MyAttrs.attr___my_matched_h_r(true, ""));
         row_Xml += ML.mo(Entity.EmptyBox, "");
         row_Xml += ML.mo("d", "");
         row_Xml += ML.mo("x", "");
         row_Xml = ML.mrow_wrapper(row_Xml, "");

         // The first batch goes into rows 0 to 3 at column 0, using normal-size keys.
         row = 0;

         akey = new MyKey(indent, new MyXml(mXml), kSz, act, MyKey.eKeySz.e1);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, scale);

         akey = new MyKey(indent, new MyXml(row2_Xml), kSz, act, MyKey.eKeySz.e1);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, scale);

         akey = new MyKey(indent, new MyXml(row3_Xml), kSz, act, MyKey.eKeySz.e1);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, scale);

         akey = new MyKey(indent, new MyXml(lim_Xml), kSz, act, MyKey.eKeySz.e1);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, scale);

         // Row is reset so the wide batch also targets rows 0 to 3. Each key lands in front of the
         // key inserted in the same row above.
         row = 0;

         akey = new MyKey(indent, new MyXml(row5_Xml), kSz1p5, act, MyKey.eKeySz.e1p5);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, scale);
         // The size tag is set again after SetupInsertEqColors, so the key carries the 1.5 tag
         // whatever that call did.
         akey.myKeySz_multiple = MyKey.eKeySz.e1p5;

         akey = new MyKey(indent, new MyXml(evalIntegralXml), kSz1p5, act, MyKey.eKeySz.e1p5);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, scale);
         akey.myKeySz_multiple = MyKey.eKeySz.e1p5;

         akey = new MyKey(indent, new MyXml(int_Xml), kSz1p5, act, MyKey.eKeySz.e1p5);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, scale);
         akey.myKeySz_multiple = MyKey.eKeySz.e1p5;

         akey = new MyKey(indent, new MyXml(row_Xml), kSz1p5, act, MyKey.eKeySz.e1p5);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, scale);
         akey.myKeySz_multiple = MyKey.eKeySz.e1p5;

         MyColor mc = SysConst.kDef_KeyModifier_BackColor;
         // Gives two keys the modifier background, in the same way as Init_Calculus does.
         kbrd.setKeyBackColor(indent, 0, 2, mc);
         kbrd.setKeyBackColor(indent, 1, 2, mc);
      }

      /// <summary>
      /// Replaces the first key of rows 0 to 3 with unit keys produced by UnitsXml for the given
      /// set. Variants 1, 2 and 3 go to rows 0 to 2 and variant 0 goes to row 3. It assumes the
      /// keyboard has at least four rows, since InsertToRow is called for each of them.
      /// </summary>
      public static void BuildUnitsInsertRow(string indent, string which, MyKeyboard kbrd) {
         removeFirstColsOfRows(indent, kbrd, 4, 1);
         MyXml x1 = UnitsXml(which, 1);
         MyXml x2 = UnitsXml(which, 2);
         MyXml x3 = UnitsXml(which, 3);
         MyXml x0 = UnitsXml(which, 0);

         MyKey akey;
         int row = 0;
         akey = new MyKey(indent, x1, kSz, act, MyKey.eKeySz.e1);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, SysConst.kDef_Key_FontSize);

         akey = new MyKey(indent, x2, kSz, act, MyKey.eKeySz.e1);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, SysConst.kDef_Key_FontSize);

         akey = new MyKey(indent, x3, kSz, act, MyKey.eKeySz.e1);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, SysConst.kDef_Key_FontSize);

         akey = new MyKey(indent, x0, kSz, act, MyKey.eKeySz.e1);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, SysConst.kDef_Key_FontSize);
      }

      /// <summary>
      /// Each property builds a fresh attribute string on every read. Callers append the result to
      /// other attribute text.
      /// </summary>
      static string navStack_scale {
         get { return MyAttrs.attr___my_scaler(SysConst.kNavStk_FontScaler, ""); }
      }
      static string arrow_scale {
         get { return MyAttrs.attr___my_scaler(.4F, ""); }
      }

      static string shift_scale {
         get { return MyAttrs.attr___my_scaler(1.5F, ""); }
      }

      static string matched_h_l {
         get { return MyAttrs.attr___my_matched_h_l(true, ""); }
      }
      static string matched_h_r {
         get { return MyAttrs.attr___my_matched_h_r(true, ""); }
      }

      /// <summary>
      /// Removes the leading cols keys from each of the first rows rows. Nothing happens if the
      /// keyboard is null or has fewer rows than requested. A row with fewer than cols keys is
      /// skipped whole, not partly trimmed. ChildAt(0) is removed repeatedly because each removal
      /// shifts the rest left: rows = 4 and cols = 2 turn a five-key row into a three-key row and
      /// leave a one-key row unchanged. Each row child is cast to MyStack, so a child of another
      /// type throws.
      /// </summary>
      public static void removeFirstColsOfRows(string indent, MyKeyboard kbrd, int rows, int cols) {
         if (kbrd == null || kbrd.Count < rows)
            return;
         for (int row = 0; row < rows; row++) {
            MyStack stk = (MyStack)kbrd.ChildAt(row);
            if (stk.Count >= cols) {
               for (int col = 0; col < cols; col++)
                  stk.ChildAt(0).RemoveMe(indent, false);
            }
         }
      }

      /// <summary>
      /// Click handler for trig insert keys; it returns DoNothing in every case.
      /// </summary>
      public static eKeyBehavior InsertTrigFunction(object o) {
         string indent = MyDebug.GetIndent("InsertTrigFunction");
         MyKey myK = ((MyBase)o).Get_myKey(false);
         string s = myK.getXml(indent);
         // Builds the node the key would insert. If that comes back null, nothing further is done.
         MyBase node = MyTip_KeyPred.MyKey_Clicked_base(indent, myK);
         if (node != null) {
            // With an active node, the insertion is queued as a button-character to-do item.
            if (APP.ActiveNode != null) {
               APP.addMyToDo(indent, APP.eToDo.eButton_Char, node, "InsertTrigFunction");
            } else {
               // With no active node, the node's XML is offered through the operation menu on the
               // topmost page. Only if the menu opens is the drag state moved to NeedTarget with
               // the menu as draggable.
               string xml = node.getXml("");
               APP.DD__OpMenu_setReason(indent, null, APP.getTopmostMyPage(), new MyPoint(), xml);
               if (APP.DD__OpMenu_Open(indent, null, false, false)) {
                  APP.DD__setState(indent, APP.eDD__State.NeedTarget, null);
                  APP.DD__setStateDraggable(indent, APP.eDD__StateDraggable.op_menu);
               }
            }
            MyDebug.FP_DPrint("{0}Done", indent);
         }
         return eKeyBehavior.DoNothing;
      }

      /// <summary>
      /// Replaces the first key of every row. Rows 0 and 1 get the function and its inverse, each
      /// with an empty-box argument in parentheses. Rows 2 and 3 get cos and cosh keys with their
      /// own click handler. It returns the key font size used, 0.75 of fontSize: 24 gives 18.
      /// </summary>
      public static int BuildTrigInsertRow(string indent, ML.EntityPair ent, MyKeyboard kbrd, int fontSize) {
         int scale = (int)(fontSize * 0.75F);
         string fenced = MyAttrs.attr___my_fenced(true, "");
         string hor_space = MyAttrs.attr___my_margin_x(1, "");
         string vert_space = MyAttrs.attr___my_margin_y(2, "");
         string func_Xml = "";
         string inverse_Xml = "";
         string cos_Xml = "";
         string cosh_Xml = "";
         string minusOne = ML.mi("-", "") + ML.mn("1", "");

         // Every row loses its first key, so the four inserts below assume exactly the rows they
         // fill exist.
         removeFirstColsOfRows(indent, kbrd, kbrd.numRows, 1);
         func_Xml = ML.mrow_wrapper(ML.mo(ent, "") + ML.mo(Entity.lpar, "") + ML.mo(Entity.EmptyBox, "") + ML.mo(Entity.rpar, ""), "");
         // Inverse form: the function name with a superscript of a minus sign followed by 1, then
         // the parenthesised argument.
         inverse_Xml = ML.mrow_wrapper(ML.msup_nc(ML.mo(ent, ""), minusOne, "") + ML.mo(Entity.lpar, "") + ML.mo(Entity.EmptyBox, "") + ML.mo(Entity.rpar, ""), "");
         cos_Xml = ML.mo(Entity.Cos, "");
         cosh_Xml = ML.mo(Entity.Cosh, "");

         MyKey akey;
         int row = 0;
         MyTouches whatTouches = act;

         akey = new MyKey(indent, new MyXml(func_Xml), kSz2, whatTouches, MyKey.eKeySz.e1);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, scale);
         // The key is built with size e1 and then re-tagged e2, matching the double-width kSz2
         // rectangle.
         akey.myKeySz_multiple = MyKey.eKeySz.e2;

         akey = new MyKey(indent, new MyXml(inverse_Xml), kSz2, whatTouches, MyKey.eKeySz.e1);
         kbrd.InsertToRow(indent, row++, akey, 0);
         SetupInsertEqColors(indent, akey, scale);
         akey.myKeySz_multiple = MyKey.eKeySz.e2;

         // The last two keys switch to TrigFuncKey_Clicked, whereas the first two use the shared
         // act handler.
         whatTouches = new MyTouches(MyKey.TrigFuncKey_Clicked, null, null);
         // These keys are stored in the static fields trigKey_1 and trigKey_2, so other code can
         // reach them after the row is built. They are coloured directly instead of through
         // SetupInsertEqColors.
         trigKey_1 = new MyKey(indent, new MyXml(cos_Xml), kSz2, whatTouches, MyKey.eKeySz.e1);
         trigKey_1.myKeySz_multiple = MyKey.eKeySz.e2;
         trigKey_2 = new MyKey(indent, new MyXml(cosh_Xml), kSz2, whatTouches, MyKey.eKeySz.e1);
         trigKey_2.myKeySz_multiple = MyKey.eKeySz.e2;
         trigKey_1.SetChildren_FontSize(indent, scale);
         trigKey_2.SetChildren_FontSize(indent, scale);
         MyColor mc = SysConst.kDef_KeyModifier_BackColor;
         trigKey_1._myBackgroundColor = mc;
         trigKey_2._myBackgroundColor = mc;
         kbrd.InsertToRow(indent, row++, trigKey_1, 0);
         kbrd.InsertToRow(indent, row++, trigKey_2, 0);
         return scale;
      }

      /// <summary>
      /// Adds up to six keys to row row_at, in order a to f. Every slot whose XML is null is
      /// skipped, along with its handler, so callers fill only the slots they need.
      /// </summary>
      public static void TrigTopRestOfTopRow(string indent, MyRectangle sz, MyKeyboard kbrd, int row_at,
         MyXml xml_a = null, MyTouches act_a = null,
         MyXml xml_b = null, MyTouches act_b = null,
         MyXml xml_c = null, MyTouches act_c = null,
         MyXml xml_d = null, MyTouches act_d = null,
         MyXml xml_e = null, MyTouches act_e = null,
         MyXml xml_f = null, MyTouches act_f = null) {

         if (xml_a != null)
            AddKeyToKeyboard_XML(indent, row_at, xml_a, sz, kbrd, act_a, 0);
         if (xml_b != null)
            AddKeyToKeyboard_XML(indent, row_at, xml_b, sz, kbrd, act_b, 0);
         if (xml_c != null)
            AddKeyToKeyboard_XML(indent, row_at, xml_c, sz, kbrd, act_c, 0);
         if (xml_d != null)
            AddKeyToKeyboard_XML(indent, row_at, xml_d, sz, kbrd, act_d, 0);
         if (xml_e != null)
            AddKeyToKeyboard_XML(indent, row_at, xml_e, sz, kbrd, act_e, 0);
         if (xml_f != null)
            AddKeyToKeyboard_XML(indent, row_at, xml_f, sz, kbrd, act_f, 0);
      }

      /// <summary>
      /// Adds two digit columns, even digits 0 to 8 and odd digits 1 to 9, at the given font size.
      /// This happens only when the keyboard has exactly five rows, one digit per row; for any
      /// other row count, nothing is added.
      /// </summary>
      public static void addNumKeyStack(string indent,
         MyRectangle sz, MyKeyboard kbrd, int fontSize) {

         int nRows;
         nRows = kbrd.numRows;

         MyDebug.FP_DPrint("{0}{1}       KB FontSize: {2}      sz: {3}", indent, kbrd.namedPtr, fontSize, sz.ToString());

         MyRectangle fiveSeven_sz = new MyRectangle(0, 0, sz.W, sz.H);

         if (nRows == 5) addKeyColumn_XML(indent,
                  sz, kbrd, act,
                  getXmlForEntity(Entity._0, ""), fontSize,
                  getXmlForEntity(Entity._2, ""), fontSize,
                  getXmlForEntity(Entity._4, ""), fontSize,
                  getXmlForEntity(Entity._6, ""), fontSize,
                  getXmlForEntity(Entity._8, ""), fontSize);

         if (nRows == 5) addKeyColumn_XML(indent,
                  sz, kbrd, act,
                  getXmlForEntity(Entity._1, ""), fontSize,
                  getXmlForEntity(Entity._3, ""), fontSize,
                  getXmlForEntity(Entity._5, ""), fontSize,
                  getXmlForEntity(Entity._7, ""), fontSize,
                  getXmlForEntity(Entity._9, ""), fontSize);
      }

      /// <summary>
      /// Appends two columns. The first holds backspace, delete, close-keyboard and enter keys in
      /// the navigation colour; the second holds fraction templates. The two optional flags are
      /// accepted, and the default arguments keep older call sites working.
      /// </summary>
      public static void addNavKeyStack_qwerty(string indent,
         MyRectangle sz, MyKeyboard kbrd, int fontSize,
         bool isCalcEntry = false,
         bool isForTB = false) {

         int nRows;
         nRows = kbrd.numRows;
         MyTouches lessTouches;

         lessTouches = new MyTouches(MyKey.MyNavClose, null, null);

         MyDebug.FP_DPrint("{0}{1}       KB FontSize: {2}      sz: {3}", indent, kbrd.namedPtr, fontSize, sz.ToString());

         MyRectangle fiveSeven_sz = new MyRectangle(0, 0, sz.W, sz.H);

         // The four navigation keys use handlers fired on button-down, except close, which uses
         // MyNavClose.
         MyKey[] backSpaceStack = addKeyColumn_XML(indent,
            sz, kbrd,
            getXmlForEntity(Entity.BackSpace, navStack_scale), new MyTouches(MyKey.MyBackspace, MyButton.Button_Down, null),
            getXmlForEntity(Entity.Playback_Delete, navStack_scale), new MyTouches(MyKey.MyDel, MyButton.Button_Down, null),
            getXmlForEntity(Entity.KeyboardOff, navStack_scale), lessTouches,
            getXmlForEntity(Entity.Enter, navStack_scale), new MyTouches(MyKey.MyEnter, MyButton.Button_Down, null));
         backSpaceStack[0]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;
         backSpaceStack[1]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;
         backSpaceStack[2]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;
         backSpaceStack[3]._myBackgroundColor = SysConst.kDef_Key_Nav_BackColor;

         // Four fraction templates in order: a boxed fraction in parentheses, a reciprocal in
         // parentheses, a fraction with parenthesised top and bottom, and 1 over a parenthesised
         // box.
         MyKey[] fractionsCol = addKeyColumn_XML(indent,
            sz, kbrd,
            new MyXml(ML.mrow(ML.wrap_parens(ML.mfrac(ML.mo(Entity.EmptyBox, ""), ML.mo(Entity.EmptyBox, ""), "")), "")),
            act, new MyXml(ML.mrow(ML.wrap_parens(ML.mfrac(ML.mo(Entity._1, ""), ML.mo(Entity.EmptyBox, ""), "")), "")),
            act, new MyXml(ML.mrow(ML.mfrac(ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), ""), "")),
            act, new MyXml(ML.mrow(ML.mfrac(ML.mo(Entity._1, ""), ML.wrap_parens(ML.mo(Entity.EmptyBox, "")), ""), "")),
            act);
         // Navigation keys use 0.75 and fraction keys 0.65 of fontSize, truncated: 20 gives 15 and
         // 13. Both loops assume four keys per column.
         int fs = (int)(fontSize * 0.75F);
         for (int i = 0; i < 4; i++) backSpaceStack[i].SetChildren_FontSize(indent, fs);

         fs = (int)(fontSize * 0.65F);
         for (int i = 0; i < 4; i++) fractionsCol[i].SetChildren_FontSize(indent, fs);
      }
   }
}
