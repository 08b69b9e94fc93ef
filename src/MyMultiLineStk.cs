/*
 * Lays out text as a vertical stack of row text fields and word-wraps it to the stack's width.
 * HandleNewLines first regroups all content into one row per line break. getRowInfo then measures
 * each row. Any row wider than the stack is emptied, cut into lines by findLineBreaks and
 * refilled, with extra rows inserted right after it. Elements are detached from their old row
 * through getAllMBs before being added to a new one, and every child of the stack is cast to
 * MyMultiLineTF, so rows must be of that type.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using DebugStuff;

namespace FenvaTra
{
    public class MyMultiLineStk : MyStack
    {
        public bool searchForPred;
        public string DumpExtraStuff()
        {
            return base.DumpExtraStuff();
        }

        /// <summary>
        /// Builds a stack maxW wide that holds one row whose children are the nodes made from str,
        /// with fontSize applied to them. The starting rectangle is maxW by 300, with 6 by 1 outer
        /// margins and 0 by 1 inner margins for each row. The fixed max size sets only the width,
        /// with 0 as the height, on both the stack and the row. The row holds the whole string;
        /// splitting it into lines is left to handleWordWrap.
        /// </summary>
        public static MyMultiLineStk wrapString(string indent, string str, int maxW, int fontSize, MyColor color, eHorzAlign horz)
        {
            MyMultiLineStk stk = MyMultiLineStk.makeInstance(
                indent, new MyRectangle(0, 0, maxW, 300), new MySize(6, 1), new MySize(0, 1),
                new FontDef(fontSize),
                color, horz);
            stk.Set_fixed_MaxSize(indent, new MySize(maxW, 0));

            MyStack text_row = null;
            text_row = stk.getNewRowTF(indent);

            MyStack _myLine = MyStack.CreateNodesFromStr_wrap(indent, null, false, str, str, null, null);
            text_row.myAddChild(indent, _myLine);
            text_row.SetChildren_FontSize(indent, fontSize);
            text_row.Set_fixed_MaxSize(indent, new MySize(maxW, 0));

            stk.myAddChild(indent, text_row);
            return stk;
        }

        /// <summary>
        /// Constructs the stack and, when word-wrap debugging is on, logs where the call came from.
        /// </summary>
        public static MyMultiLineStk makeInstance(string indent, MyRectangle rect, MySize margins, MySize innerMargins, FontDef fontDef, MyColor backColor, eHorzAlign horz)
        {
            MyMultiLineStk newStk = new MyMultiLineStk(indent, rect, margins, innerMargins, fontDef, backColor, horz);

            if (APP.Debug_WordWrap)
            {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}", indent, Dynamics.NamedPtr(newStk)), false);
            }

            return newStk;
        }

        /// <summary>
        /// Resets the XML element name, turns the cursor off and zeroes both row margins. The
        /// constructor calls this before storing its own margins, so calling it later would discard
        /// them.
        /// </summary>
        public void setupDefaults()
        {
            _myXmlElement = "my_wordwrap";
            this.SetNoCursor("");

            myWW_Margins = new MySize(0, 0);
            myWW_InnerMargins = new MySize(0, 0);
        }
        /// <summary>
        /// The base is built as a top-down vertical stack labelled with the indent plus a prefix.
        /// Vertical alignment is passed as Top and then set to Center below. The order matters:
        /// setupDefaults zeroes the margins, so the caller's margins must be stored after it.
        /// </summary>
        public MyMultiLineStk(string indent, MyRectangle rect, MySize margins, MySize innerMargins, FontDef fontDef, MyColor backColor, eHorzAlign horz)
            : base(indent += "WWStk: ", "--wwStk--", rect, false, eStkDir.Vert_TopDown, horz, eVertAlign.Top)
        {
            this.isMultiLine = true;
            this.setupDefaults();
            _myXmlElement = "my_wordwrap";
            myVertAlign = eVertAlign.Center;

            myWW_Margins = margins;
            myWW_InnerMargins = innerMargins;
            this._myBackgroundColor = backColor;
            this._myBackgroundColor_2 = null;
        }

        /// <summary>
        /// Outer margins that getNewRowTF copies onto every new row; myWW_InnerMargins below is
        /// copied the same way.
        /// </summary>
        private MySize myWW_Margins
        {
            set
            {
                this.___myWW_Margins = value;
            }
            get
            {
                return this.___myWW_Margins;
            }
        }

        private MySize ___myWW_Margins;
        private MySize myWW_InnerMargins;


        private MyArrayList<string> lineList;


        /// <summary>
        /// Removes the current children with ClearList and puts every element of mb_list, in order,
        /// into a single new row; no line breaking happens here.
        /// </summary>
        public void loadContent(string indent, MyArrayList<MyBase> mb_list)
        {
            if (APP.Debug_WordWrap)
            {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1} loadContent mb_list.Count: {2}", indent, namedPtr, mb_list.Count), MyDebug.kDeepStack);
            }


            ClearList(indent, false);

            MyMultiLineTF current_tf = getNewRowTF(indent);
            myAddChild(indent, current_tf);

            loadLineToTF(indent, mb_list, current_tf);
        }

        /// <summary>
        /// Stores a fresh rowInfo on every row, holding its total width and first-word width. Each
        /// child is cast to MyMultiLineTF, so a child of any other type makes the cast throw.
        /// </summary>
        private void getRowInfo(string indent)
        {
            MyForEach<MyBase> row_fe = new MyForEach<MyBase>(this.ChildListToArray());
            while (row_fe.inRange)
            {
                MyMultiLineTF row = (MyMultiLineTF)row_fe.current;
                int width;
                int width_extra;
                int firstWordWidth;

                width = getRowWidth_Pixels(indent, row, out width_extra, out firstWordWidth);
                row.theRowInfo = new rowInfo(width, width_extra, firstWordWidth);

                row_fe.next();
            }
        }

        /// <summary>
        /// Width measurements for one row, filled by getRowInfo and read by handleWordWrap to
        /// decide whether the row must be split. Each instance takes a number from a static counter
        /// starting at 1, which ToString shows.
        /// </summary>
        public class rowInfo
        {
            public int widthPixels;
            public int widthPixels_Extra;
            public int widthPixels_FirstWord;

            private int myInstance = instance++;
            private static int instance = 1;
            public rowInfo(int _width, int _width_extra, int _width_first)
            {
                this.widthPixels = _width;
                this.widthPixels_Extra = _width_extra;
                this.widthPixels_FirstWord = _width_first;
            }

            public string ToString()
            {
                return Global.sprintf("rowInfo__{0}   widthPixels: {1}    firstWord: {2}", this.myInstance, this.widthPixels, this.widthPixels_FirstWord);
            }
        }


        /// <summary>
        /// True only for a non-null list with at least one entry.
        /// </summary>
        private bool isValid(MyLinkedList<rowInfo> list)
        {
            return list != null && list.Count > 0;
        }

        /// <summary>
        /// Rebuilds the rows so that each line break starts a row. All elements are pulled out of
        /// every row in order, the rows are cleared, and the elements are dealt into new rows,
        /// where a line-break element opens a new row and becomes its first child. For example,
        /// elements a, b, NL, c give row one [a b] and row two [NL c]. A stack with no children is
        /// left untouched, and any exception is reported through DumpException_no_Assert and not
        /// rethrown.
        /// </summary>
        public void HandleNewLines(string indent)
        {
            try
            {

                if (!this.HasChildren()) { return; }

                // this is just to preserve any actual MLSs inside MLSs

                MyLinkedList<MyBase> mb_list = new MyLinkedList<MyBase>("");

                if (APP.Debug_WordWrap)
                {
                    DumpAll(indent + "Before getting ALL the mbs: ", 0, true);
                }
                MyForEach<MyBase> row_fe = new MyForEach<MyBase>(
                    this.ChildListToArray());
                while (row_fe.inRange)
                {
                    getAllMBs(indent, mb_list, (MyMultiLineTF)row_fe.current);
                    row_fe.next();
                }

                if (APP.Debug_WordWrap)
                {
                    MyDebug.DPrint(Global.sprintf("{0}  mb_list: {1}", indent, mb_list.Count));
                }
                // getAllMBs has already taken the elements out of the rows, so this clears the
                // rows themselves.
                ChildClearAll(indent);


                // This first row is created even when mb_list starts with a line break, so in that
                // case it stays empty and the break opens row two.
                MyMultiLineTF current_tf = getNewRowTF(indent);
                myAddChild(indent, current_tf);

                MyForEach<MyBase> mb_fe = new MyForEach<MyBase>(
                    mb_list.ToArray());
                while (mb_fe.inRange)
                {
                    MyBase mb = mb_fe.current;
                    if (mb.isLineBreak())
                    {
                        current_tf = getNewRowTF(indent);
                        myAddChild(indent, current_tf);
                    }

                    current_tf.myAddChild(indent, mb);

                    mb_fe.next();
                }


                if (APP.Debug_WordWrap)
                {
                    MyDebug.DPrint(Global.sprintf("{0}after splitting for new lines    should have only TF's for each newLine, including first  ", indent));
                    DumpAll(indent + "after splitting for new lines", 0, true);
                }


            }
            catch (Exception ex2)
            {
                Global.DumpException_no_Assert(ex2, "");
            }
        }

        /// <summary>
        /// Depth of nested handleWordWrap calls, used only to tag the indent of debug output; it is
        /// incremented on entry and decremented before returning.
        /// </summary>
        private static int nestCnt = 0;
        /// <summary>
        /// Runs the whole wrap: regroup by line breaks, measure each row, split each row wider than
        /// myWidth, then recompute layout.
        /// </summary>
        public bool handleWordWrap(string indent)
        {
            string orig_indent = indent;
            nestCnt++;
            indent += "WW__" + nestCnt.ToString() + "__:";

            bool retval = false;
            try
            {
                if (APP.Debug_WordWrap)
                {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1,-40}   Count: {2}", indent, Dynamics.NamedPtr(this), this.Count));
                }

                bool needWordWrap = false;


                // Must run before getRowInfo, because it rebuilds the rows that getRowInfo
                // measures and the loop below reads.
                HandleNewLines(indent);
                // build myList with 1 MyBaseStack for each logical line
                // each line has 0 or more words

                getRowInfo(indent);



                MyForEach<MyBase> row_fe;
                int line;
                row_fe = new MyForEach<MyBase>(this.ChildListToArray());
                line = 0;
                while (row_fe.inRange)
                {
                    MyMultiLineTF row = (MyMultiLineTF)row_fe.current;

                    if (APP.Debug_WordWrap)
                    {

                        MyDebug.DPrint(
                            Global.sprintf("{0}{1,-40}   TF.theRowInfo.widthPixels {2}   this.myWidth {3}",
                                indent,
                                Dynamics.NamedPtr_rect(this),
                                row.theRowInfo.widthPixels, this.myWidth));

                    }
                    // Only rows strictly wider than the stack are split, so a row exactly myWidth
                    // wide stays whole. Splitting inserts new rows after this one; the rows
                    // visited here come from the array taken above.
                    if (row.theRowInfo.widthPixels > this.myWidth)
                    {
                        if (APP.Debug_WordWrap)
                        {
                            MyDebug.DPrint(
                                Global.sprintf("{0}{1,-40}  needWordWrap = true;",
                                    indent,
                                    Dynamics.NamedPtr_rect(this)));

                        }

                        needWordWrap = true;
                        doTheWordWrap_TF(indent, row);
                    }


                    line++;
                    row_fe.next();
                }

                MyBase tmp_eqRow = this.Get_myEqRow(false);
                MyBase tmp_eqRowCmt = this.Get_myEqRowCmt(false);

                // The layout owner is whichever of the equation row and equation comment row
                // getNonNull yields; with neither, the ?. calls below do nothing.
                MyBase tmp_mynode = MyBase.getNonNull(tmp_eqRow, tmp_eqRowCmt);

                // After a wrap the whole page is laid out again, since rows were added. Otherwise
                // only the owner's size is recomputed, and the section and page Y positions are
                // refreshed.
                if (needWordWrap)
                {
                    tmp_mynode?.Get_myPage(false)?.CalcSizeLayout(
                        indent,
                        FenvaTra.eDebug.Turn_Off,
                        true, false, false, false, false);
                }
                else
                {
                    tmp_mynode?.CalcSizeLayout(indent, FenvaTra.eDebug.Turn_Off, true, false, false, false, false);
                    tmp_mynode?.Get_mySection(false)?.Calc_Ys(indent);
                    tmp_mynode?.Get_myPage(false)?.Calc_Ys(indent);
                }
            }
            catch (Exception ex2)
            {
                Global.DumpException(ex2);
                retval = false;
            }

            // Reached on every path, because the catch above does not rethrow, so the nesting
            // depth stays balanced.
            nestCnt--;
            indent = orig_indent;
            return retval;
        }
        /// <summary>
        /// Splits one over-wide row in place. Its children are detached into a flat list and cut
        /// into lines. The first line goes back into TF itself, and each further line goes into a
        /// new row inserted directly after the previous one, so the rows keep text order. TF's
        /// parent must be a MyMultiLineStk, because new rows are created and added through it.
        /// </summary>
        private static void doTheWordWrap_TF(string indent, MyMultiLineTF TF)
        {
            MyLinkedList<MyBase> allMyBases = new MyLinkedList<MyBase>("");
            getAllMBs(indent, allMyBases, TF);

            int orig_TF_width = TF.myWidth;

            if (APP.isValid(allMyBases, 1))
            {
                MyLinkedList<MyArrayList<MyBase>> lines = WordWrap_getWords_TF(indent, TF, allMyBases);



                if (APP.Debug_WordWrap)
                {
                    MyForEach<MyArrayList<MyBase>> lines_fe = new MyForEach<MyArrayList<MyBase>>(lines.ToArray());
                    int cnt = 0;
                    while (lines_fe.inRange)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} LineList[{1}]: {2}", indent, cnt++, debug_Str_FromArrayList(lines_fe.current)));

                        lines_fe.next();
                    }
                }

                if (APP.Debug_WordWrap)
                {
                    TF.DumpAll(indent);
                }

                MyMultiLineTF current_tf = TF;
                int current_tf_Idx = current_tf.myIndex;
                // current_tf is TF only for the first line and null afterwards, which forces a new
                // row for each later line. current_tf_Idx tracks the last inserted row so the next
                // one goes right after it. Example: three lines from a row at index 2 fill row 2
                // and new rows at 3 and 4.
                foreach (MyArrayList<MyBase> _line in lines)
                {

                    if (current_tf == null)
                    {
                        if (APP.Debug_WordWrap)
                        {
                            MyDebug.DPrint(Global.sprintf("{0} Add a row ", indent));
                        }
                        current_tf = ((MyMultiLineStk)TF._myParent).getNewRowTF(indent);
                        ((MyMultiLineStk)TF._myParent).myAddChild(indent, current_tf, true, current_tf_Idx + 1);
                        current_tf_Idx = current_tf.myIndex;
                    }
                    else
                    {
                        if (APP.Debug_WordWrap)
                        {
                            MyDebug.DPrint(Global.sprintf("{0} use existing row", indent));
                        }
                    }

                    loadLineToTF(indent, _line, current_tf);

                    if (APP.Debug_WordWrap)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} currentTF: {1}", indent, current_tf.namedPtr));
                    }
                    current_tf = null;
                }
            }
        }

        /// <summary>
        /// Creates an empty row configured from this stack: its horizontal alignment, row margins
        /// and font. The row stretches to the available width, is not width-matched and takes no
        /// cursor.
        /// </summary>
        public MyMultiLineTF getNewRowTF(string indent)
        {
            MyMultiLineTF current_tf = new MyMultiLineTF(indent, "multiTF", this.myHorzAlign);
            current_tf.myMargins = myWW_Margins;
            current_tf.myInnerMargins = myWW_InnerMargins;

            current_tf._myBackgroundColor = this._myBackgroundColor;
            current_tf._myStkFontDef = this._myStkFontDef;


            current_tf._myAttr.matched_w = false;
            current_tf._myAttr.stretch_w = true;
            current_tf._myAttr.no_cursor = true;

            // The background copied from the stack above is overwritten here, so both row
            // backgrounds end up Clear.
            current_tf._myBackgroundColor = MyColors.Clear;
            current_tf._myBackgroundColor_2 = MyColors.Clear;
            return current_tf;
        }

        /// <summary>
        /// Serialises the stack as the concatenation of each row's XML, with rows indented one
        /// level deeper; an empty stack gives an empty string. A row of another type first dumps
        /// the parent and raises an assertion before the cast.
        /// </summary>
        public string getXml_Cell(
            string indent, ML.eGetXml getXml, bool debug_this = false)
        {
            string xml = "";

            MyForEach<MyBase> row_fe = new MyForEach<MyBase>(this.ChildListToArray());
            while (row_fe.inRange)
            {
                MyBase row = row_fe.current;
                if (!(row is MyMultiLineTF))
                {
                    _myParent?.DumpAll(indent);
                    MyDebug.DoAssert(row is MyMultiLineTF,
                        "all rows must be MyMultiLineTF, got: " + row.GetType()?.ToString());
                }


                MyMultiLineTF mlTF = (MyMultiLineTF)row;

                xml += mlTF.getXml(indent + "    ", getXml, debug_this);
                row_fe.next();
            }
            return xml;
        }

        // for this object
        public override bool isEqualTo(string indent, MyBase n)
        {
            // Equality needs the same runtime type and the same savedOriginalName; row content is
            // not compared.
            if (this.GetType() != n.GetType())
            {
                return false;
            }

            if (this.savedOriginalName.Equals(((MyMultiLineStk)n).savedOriginalName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parses xml into one node with ML.MakeFromXml and appends it as a child. A non-null act
        /// is replaced by a handler built from APP.DoSelectTF and APP.DoNothing before parsing; a
        /// null act is passed on as null.
        /// </summary>
        public void addMBList(string indent, string xml, bool editable, MyTouches act)
        {
            if (APP.Debug_WordWrap)
            {
                MyDebug.DPrint(Global.sprintf("{0} here", indent));
            }
            bool fromtml = false;
            if (act != null)
            {
                act = new MyTouches(new Func<object, eKeyBehavior>(APP.DoSelectTF), new Func<object, eKeyBehavior>(APP.DoNothing), null);
            }
            MyBase mb = ML.MakeFromXml(indent, xml, editable, act, ref fromtml);

            this.myAddChild(indent, mb);
        }

        /// <summary>
        /// Prints each string in lineList on its own debug line.
        /// </summary>
        private void dumpWordList(string indent)
        {
            foreach (string word in lineList)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1}", indent, word));
            }
        }


        /// <summary>
        /// Returns the summed width of all children of row and sets first_word_width to the width
        /// of the children before the first split point. Example: widths 5 and 7, then a split
        /// point of 3, then 9 give 24 and 12. width_extra is set to 0, and an empty row yields 0
        /// for all three.
        /// </summary>
        private int getRowWidth_Pixels(
            string indent, MyStack row,
            out int width_extra, out int first_word_width)
        {
            bool stop = false;
            int retval = 0;
            first_word_width = 0;
            width_extra = 0;
            if (row.Count == 0)
            {
                return 0;
            }

            // how wide is this row, not including extra?
            foreach (MyBase mb in row.ChildList())
            {
                retval += mb.myWidth;
                if (APP.Debug_WordWrap)
                {
                    MyDebug.DPrint(Global.sprintf("{0}    width: {1}   vs. {2}        {3}", indent, retval, myW,
                        Dynamics.NamedPtr(mb)));
                }
                // stop latches at the first split point, so later children no longer add to
                // first_word_width; the split element itself is not counted.
                if (!stop)
                {
                    if (APP.Debug_WordWrap)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}                                       need first word: ",
                            indent));
                    }
                    if (mb.isSplitHere())
                    {
                        stop = true;
                    }
                    else
                    {
                        first_word_width = first_word_width + mb.myWidth;
                    }
                }
            }

            if (APP.Debug_WordWrap)
            {
                MyDebug.DPrint(Global.sprintf("{0} ret: {1}   width_extra: {2}          first_word_width: {3}        {4}", indent, retval,
                    width_extra, first_word_width, Dynamics.NamedPtr(this)));
            }
            return retval;
        }



        /// <summary>
        /// Copies myText[start] through myText[end], both inclusive, into a new list; the assertion
        /// requires start &lt;= end and end inside the array.
        /// </summary>
        private static MyArrayList<MyBase> getSplit(int start, int end, MyBase[] myText)
        {
            MyDebug.DoAssert(start <= end && end < myText.Length,
                Global.sprintf("start/end not in range: {0}/{1}    length: {2}", start, end, myText.Length));
                
            MyArrayList<MyBase> split = new MyArrayList<MyBase>();
            for (int curr = start; curr <= end; curr++)
            {
                split.Add(myText[curr]);
            }
            return split;
        }

        private static MyLinkedList<MyArrayList<MyBase>> WordWrap_getWords_TF(
            string indent, MyMultiLineTF TF, MyLinkedList<MyBase> allList
            )
        {
            MyLinkedList<MyArrayList<MyBase>> linesList =
                new MyLinkedList<MyArrayList<MyBase>>("");
            MyBase[] myText = allList.ToArray();
            allList.Clear("");


            // lineBreaks are 0-based
            MyArrayList<int> lineBreaks = findLineBreaks(indent, myText, TF._myParent.myWidth);

            int start = 0, end = 0;
            if (lineBreaks.Count > 0)
            {
                for (int curr = 0; curr < lineBreaks.Count; curr++)
                {
                    end = lineBreaks.AtIndex(curr);
                    MyArrayList<MyBase> split = getSplit(start, end, myText);
                    linesList.Add(split);
                    start = end + 1;

                }
                // put out the last line
                if (start < myText.Length)
                {
                    MyArrayList<MyBase> split_tail = getSplit(start, myText.Length - 1, myText);
                    linesList.Add(split_tail);
                }
            }
            else
            {
                // just 1 line, so just add back the whole thing
                MyArrayList<MyBase> split = getSplit(0, myText.Length - 1, myText);
                linesList.Add(split);
            }

            if (APP.Debug_WordWrap)
            {
                MyForEach<MyArrayList<MyBase>> fe = new MyForEach<MyArrayList<MyBase>>(linesList.ToArray());
                while (fe.inRange)
                {
                    MyDebug.DPrint(Global.sprintf(
                        "{0} WordWrap words[{1}]: {2} ",
                        indent, fe.currentIdx, debug_Str_FromArrayList(fe.current)));
                    fe.next();
                }
            }
            return linesList;
        }

        /// <summary>
        /// Smallest usable width, in the same units as myWidth, that findLineBreaks will wrap to,
        /// however narrow the field.
        /// </summary>
        private static int kMinSizeForWrap = 20;

        /// <summary>
        /// Returns 0-based, inclusive end indices for each line when myText is fitted into
        /// field_Width. Widths accumulate until they pass the usable width. The line then ends just
        /// before an overflowing split point, or at the nearest earlier split point found by
        /// walking back, or is cut inside a word when no such point lies past the previous break.
        /// </summary>
        private static MyArrayList<int> findLineBreaks(string indent, MyBase[] myText, int field_Width)
        {

            int lbmW = field_Width;


            // Example: a field 30 wide with a margin of 5 gives 30 - 15 = 15, which is raised to
            // 20.
            int useWidth = Math.Max(lbmW - 3 * SysConst.kDef_Mrg_NoteText_X, kMinSizeForWrap);

            MyArrayList<int> lineBreaks = new MyArrayList<int>();

            int runningWidth = 0;
            int last_line_break_at = 0;
            for (int i = 0; i < myText.Length; i++)
            {
                runningWidth += myText[i].myWidth;
                if (APP.Debug_WordWrap)
                {
                    MyDebug.DPrint(Global.sprintf("{0} runningWidth {1} vs useWidth {2}      myText[{3}] {4}",
                        indent, runningWidth, useWidth, i, myText[i].namedPtr));
                }
                if (runningWidth > useWidth)
                {
                    // The overflowing element is itself a split point, so the line ends on the
                    // element before it. Decrementing i makes the loop's i++ revisit the split
                    // point, so it begins the next line and its width is counted there.
                    if (myText[i].isSplitHere())
                    {
                        i--;
                        lineBreaks.Add(i);
                        last_line_break_at = i;
                        if (APP.Debug_WordWrap)
                        {
                            MyDebug.DPrint(Global.sprintf("{0} add lineBreak       myText[{1}] {2}",
                                indent, i, Dynamics.NamedPtr(myText[i])));
                        }
                    }
                    else
                    {
                        // Overflow on an ordinary element: drop it and walk back to the nearest
                        // split point, which then ends the line. Example with usable width 20 and
                        // widths 8, 8, split 4, 8: the total passes 20 at index 3, the walk stops
                        // at the split at index 2, so the break is 2 and the next line starts at
                        // index 3.
                        int save_i = i;
                        if (i > last_line_break_at + 1)
                        {
                            runningWidth -= myText[i].myWidth;
                            i--;
                            save_i = i;
                            // i is pointing at the next thing to look at for find the NEXT break
                            while (i > 0 && !myText[i].isSplitHere())
                            {
                                if (APP.Debug_WordWrap)
                                {
                                    MyDebug.DPrint(Global.sprintf("{0}myText[{1}] {2}   working back to find break",
                                        indent, i, Dynamics.NamedPtr(myText[i])));
                                }
                                runningWidth -= myText[i].myWidth;
                                i--;
                            }
                        }
                        // The walked-back point is used only if it lies more than one past the
                        // previous break. Otherwise the line is cut at save_i, which is the
                        // element before the overflow, or the overflowing element itself when it
                        // comes right after the previous break.
                        if (i > last_line_break_at + 1)
                        {
                            lineBreaks.Add(i);
                            last_line_break_at = i;
                            if (APP.Debug_WordWrap)
                            {
                                MyDebug.DPrint(Global.sprintf("{0} add lineBreak       myText[{1}] {2}",
                                    indent, i, Dynamics.NamedPtr(myText[i])));
                            }
                        }
                        else
                        {
                            i = save_i;
                            lineBreaks.Add(i);
                            last_line_break_at = i;
                            if (APP.Debug_WordWrap)
                            {
                                MyDebug.DPrint(Global.sprintf("{0} add lineBreak ----- myText[{1}] {2}",
                                    indent, i, Dynamics.NamedPtr(myText[i])));
                            }
                        }

                    }
                    // Each new line counts from zero, and the loop's i++ resumes at the element
                    // after the break.
                    runningWidth = 0;
                }
            }
            // Makes the final element close the last line, so the text after the last wrap point
            // still forms a line.
            if (lineBreaks.Last() != myText.Length - 1)
            {
                lineBreaks.Add(myText.Length - 1);
                if (APP.Debug_WordWrap)
                {
                    MyDebug.DPrint(Global.sprintf("{0} add lineBreak       myText[{1}] {2}",
                        indent, lineBreaks.Last(), Dynamics.NamedPtr(myText[lineBreaks.Last()])));
                }
            }
            return lineBreaks;
        }


        /// <summary>
        /// Moves every child of TF, in order, to the end of mb_list, detaching each with RemoveMe
        /// so that it can be added to another row.
        /// </summary>
        private static void getAllMBs(string indent, MyLinkedList<MyBase> mb_list, MyMultiLineTF TF)
        {
            MyBase _this_ = TF;
            if (APP.Debug_WordWrap)
            {
                MyDebug.DPrint(
                    Global.sprintf("{0} _this_: {1}     _this_.Count {2}", indent, Dynamics.NamedPtr(_this_), _this_.Count));
            }


            MyForEach<MyBase> row_fe = new MyForEach<MyBase>(
                _this_.ChildListToArray());
            while (row_fe.inRange)
            {
                MyBase mb;
                mb = row_fe.current;
                mb.RemoveMe(indent, false);
                mb_list.Add(mb);
                if (APP.Debug_WordWrap)
                {
                    MyDebug.DPrint(Global.sprintf("{0} mbList: {1}", indent, Dynamics.NamedPtr(mb)));
                }
                row_fe.next();
            }
        }


        private static void loadLineToTF(string indent, MyArrayList<MyBase> list, MyTextField tf)
        {
            MyStack _tf = tf;
            if (APP.Debug_WordWrap)
            {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}  {1}", indent, tf.namedPtr), MyDebug.kDeepStack);
            }
            if (APP.Debug_WordWrap)
            {
                MyDebug.DPrint(Global.sprintf("{0} MyBase list.Count: {1}", indent, list.Count));
            }
            // The row takes its parent's horizontal alignment, so tf must already have a parent
            // before its elements are appended in order below.
            _tf.myHorzAlign = tf._myParent.myHorzAlign;


            MyBase[] mbArray = list.ToArray();
            if (APP.isValid(mbArray))
            {
                foreach (MyBase mb in mbArray)
                {

                    if (APP.Debug_WordWrap)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}         mb: {1}", indent, mb.namedPtr));
                    }
                    _tf.myAddChild(indent, mb);
                }
            }
        }


        /// <summary>
        /// Builds a readable debug string from a line: tabs and new lines become the escapes \t and
        /// \n, other nodes add their entity code or character, and elements that are not MyNode are
        /// skipped.
        /// </summary>
        private static string debug_Str_FromArrayList(MyArrayList<MyBase> list)
        {
            string retval = "";
            foreach (MyBase mb in list)
            {
                if (mb is MyNode)
                {

                    if (mb.isEntity(Entity.Tab))
                    {
                        retval += @"\t";
                    }
                    else if (mb.isEntity(Entity.NewLine))
                    {
                        retval += @"\n";
                    }
                    else
                    {
                        retval +=
                            ((MyNode)mb).myEntity != null
                                ? ((MyNode)mb).myEntity.getUCode()
                                : ((MyNode)mb).myUChar;
                    }
                }
            }
            return retval;
        }
    }
}
