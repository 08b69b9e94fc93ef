using System;
using DebugStuff;

namespace FenvaTra
{
    /// <summary>
    /// A lettered group of rows on a page (equation, comment and drawing rows). Compressed, it
    /// shows only its first showRowCnt + 1 rows; the others are taken off the child list and kept
    /// in compressedRows, in order, until it is uncompressed.
    /// </summary>
    public partial class MySection : MyStack
    {
        bool ___isCompressed;
        public bool isCompressed { get { return ___isCompressed; } }
        /// <summary>
        /// Rows shown past the first one while compressed; 0 while uncompressed means all rows.
        /// </summary>
        public int showRowCnt;
        public MyLinkedList<MyBase> compressedRows = new MyLinkedList<MyBase>("compressedRows");

        public MySection(string indent, string name)
            : base((indent = indent + "Section: "), name, null, false, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Top)
        {
            myType.SetBit(bClassType.mySection);
            _myXmlElement = "my_section";

            setPercentage_Width(100);
            setMatchedSib_Width();
        }

        public override bool isEqualTo(string indent, MyBase n)
        {
            if (GetType() != n.GetType())
            {
                return false;
            }
            return isEqualTo_recurse(indent + "    ", n);
        }

        /// <summary>
        /// Shown and hidden rows, in order.
        /// </summary>
        public int totalRowCount { get { return Count + compressedRows.Count; } }
        public MyLinkedList<MyBase> allRows
        {
            get
            {
                MyLinkedList<MyBase> rows = new MyLinkedList<MyBase>("");
                MyBase[] kids = ChildListToArray();
                if (kids != null)
                {
                    foreach (MyBase row in kids)
                        rows.Add(row);
                }
                foreach (MyBase row in compressedRows.ToArray())
                    rows.Add(row);
                return rows;
            }
        }

        #region compress
        /// <summary>
        /// Keeps the first showRowCnt + 1 rows and folds the rest away; a section already
        /// compressed is folded again with the current showRowCnt, and uncompressed when a
        /// showRowCnt past 0 leaves none to fold.
        /// </summary>
        public void CompressMe(string indent)
        {
            restoreRows(indent);
            if (showRowCnt < 0)
                showRowCnt = 0;
            // expanded back to every row, it is shown and saved whole again
            if (showRowCnt > 0 && showRowCnt + 1 >= Count)
            {
                UnCompressMe(indent);
                return;
            }
            MyBase[] kids = ChildListToArray();
            if (kids != null)
            {
                for (int i = showRowCnt + 1; i < kids.Length; i++)
                {
                    kids[i].RemoveMe(indent, false);
                    compressedRows.Add(kids[i]);
                }
            }
            ___isCompressed = true;
            _myXmlElement = "my_section_cmp";
            if (APP.Debug_Allow_DebugCalcs)
                MyDebug.DPrint(Global.sprintf("{0}{1}  shows {2} of {3} rows", indent, namedPtr, Count, totalRowCount));
            DoCalc_Ys_1_Level(indent);
        }

        public void UnCompressMe(string indent)
        {
            restoreRows(indent);
            ___isCompressed = false;
            showRowCnt = 0;
            _myXmlElement = "my_section";
            DoCalc_Ys_1_Level(indent);
        }

        /// <summary>
        /// Puts the folded rows back after the shown ones.
        /// </summary>
        void restoreRows(string indent)
        {
            foreach (MyBase row in compressedRows.ToArray())
            {
                compressedRows.Remove(row);
                myAddChild(indent, row, false);
            }
        }

        /// <summary>
        /// A tap on the section's label: with touchAll the section is folded again with its
        /// current showRowCnt, else it toggles. The labels are redone; recalc lays out the whole
        /// view, else this section is laid out and the page's sections stacked again.
        /// </summary>
        public void SectionLabelTouch(string indent, bool touchAll = false, bool recalc = false)
        {
            if (touchAll || !isCompressed)
                CompressMe(indent);
            else
                UnCompressMe(indent);
            DoRowLabels(indent);

            MyPage page = Get_myPage(false);
            if (recalc)
            {
                Get_myView_Stk(false)?.CalcSizeLayout(indent);
            }
            else
            {
                CalcSizeLayout(indent);
                page?.DoCalc_Ys_Sec_inPage(indent);
            }
            APP.RefreshMe(indent, page != null ? (MyBase)page : this);
        }

        /// <summary>
        /// True when the section may be edited; a compressed one says how to open it and gives
        /// false.
        /// </summary>
        public bool checkCompressed(string indent)
        {
            if (!isCompressed)
                return true;
            string sLetter = Global.getLetterFor(myIndex);
            APP.SendMsgBox_OK(indent, "Section is compressed, ", "Click the [" + sLetter + "+] on the", "left to allow editing");
            return false;
        }
        #endregion

        #region labels
        /// <summary>
        /// Labels each shown row with the section letter and its number, A1, A2...; the first
        /// row's label also shows the compress mark, + compressed and a hyphen (U+2010) open (not in
        /// a PDF).
        /// </summary>
        public void DoRowLabels(string indent)
        {
            string letter = Global.getLetterFor(myIndex);
            MyBase[] kids = ChildListToArray();
            if (kids == null)
                return;
            for (int i = 0; i < kids.Length; i++)
            {
                string label = letter + (i + 1).ToString();
                if (i == 0 && !APP.__DoingPDF)
                    label += isCompressed ? "+" : Entity.hyphen.getUCode();
                setRowLabel(kids[i], label);
            }
        }

        public void reorderLabels(string indent)
        {
            DoRowLabels(indent);
        }

        static void setRowLabel(MyBase row, string label)
        {
            if (row is MyEqRow eqRow)
                eqRow.SetMyLabel(label, eqRow.Label?._myBackgroundColor);
            else if (row is MyEqRowCmt rowCmt)
                rowCmt.SetMyLabel(label);
            else if (row is MyEqRowDrw rowDrw)
                rowDrw.SetMyLabel(label);
        }
        #endregion

        #region layout
        /// <summary>
        /// Stacks the shown rows top down inside the margins and sets the section's height to
        /// hold them.
        /// </summary>
        public void DoCalc_Ys_1_Level(string indent, bool debug_this = false)
        {
            int y = myMargins.Height;
            int gap = 0;
            MyBase[] kids = ChildListToArray();
            if (kids != null)
            {
                foreach (MyBase row in kids)
                {
                    y += gap;
                    row.Set_Y_MinChk(indent, y);
                    y += row.myH;
                    gap = myInnerMargins.Height;
                }
            }
            y += myMargins.Height;
            if (debug_this)
                MyDebug.DPrint(Global.sprintf("{0}{1}  rows: {2}   height: {3}", indent, namedPtr, Count, y));
            Set_Height(indent, y);
        }

        /// <summary>
        /// The widest content of the section's rows, hidden rows included.
        /// </summary>
        public int getContentWidth(string indent)
        {
            int max_width = 0;
            foreach (MyBase row in allRows)
            {
                int width = 0;
                if (row is MyEqRow eqRow)
                    width = eqRow.getContentWidth(indent);
                else if (row is MyEqRowCmt rowCmt)
                    width = rowCmt.getContentWidth(indent);
                max_width = Math.Max(max_width, width);
            }
            return max_width;
        }

        /// <summary>
        /// Gives the label, left and balance cells of the equation rows their column's widest
        /// width, so the columns line up from row to row.
        /// </summary>
        public void AlignColumns(string indent, bool debug_this)
        {
            int[] max_col_w = new int[3];
            MyBase[] kids = ChildListToArray();
            if (kids == null)
                return;
            foreach (MyBase row in kids)
            {
                if (row is MyEqRow)
                {
                    for (int i = 0; i < max_col_w.Length && i < row.Count; i++)
                        max_col_w[i] = Math.Max(max_col_w[i], row.ChildAt(i).myWidth);
                }
            }
            foreach (MyBase row in kids)
            {
                if (row is MyEqRow)
                {
                    for (int i = 0; i < max_col_w.Length && i < row.Count; i++)
                    {
                        MyBase cell = row.ChildAt(i);
                        if (cell.myWidth != max_col_w[i])
                            cell.setMySize_MinChk(indent, new MySize(max_col_w[i], cell.myHeight));
                    }
                    if (debug_this)
                        MyDebug.DPrint(Global.sprintf("{0}{1}  columns: {2} {3} {4}", indent, row.namedPtr, max_col_w[0], max_col_w[1], max_col_w[2]));
                }
            }
        }

        /// <summary>
        /// Gives row's cells the width shares of the section's other equation rows.
        /// </summary>
        public void matchEqRowCellWidths(string indent, MyBase row)
        {
            MyEqRow newRow = row as MyEqRow;
            if (newRow == null)
                return;
            foreach (MyBase other in allRows)
            {
                if (other is MyEqRow model && model != newRow && model.Count == newRow.Count)
                {
                    for (int i = 0; i < newRow.Count; i++)
                        newRow.ChildAt(i)._myAttr.my_widthp = model.ChildAt(i)._myAttr.my_widthp;
                    return;
                }
            }
        }

        /// <summary>
        /// Moves the balance column of every row, hidden rows too, by delta_x; with theRow only
        /// that row is set, to the balance width of the section's other rows.
        /// </summary>
        public void resizeForBalance(string indent, int delta_x, MyEqRow theRow = null)
        {
            if (theRow != null)
            {
                foreach (MyBase other in allRows)
                {
                    if (other is MyEqRow model && model != theRow && model.RightCell != null)
                    {
                        MyView_Stk.Orig_Cell_w = model.RightCell.myW;
                        APP.Adjust_BalanceCell(indent, theRow, delta_x);
                        MyView_Stk.Orig_Cell_w = 0;
                        break;
                    }
                }
                return;
            }
            foreach (MyBase row in allRows)
                APP.Adjust_BalanceCell(indent, row, delta_x);
        }
        #endregion

        #region row notes
        static MyRowNote getRowNote(MyBase row)
        {
            MyCell cell = (row as MyEqRow)?.RightCell;
            if (cell == null)
                return null;
            MyRowNote note = cell.GetChild_myRowNote();
            if (note == null)
                note = cell.GetChild_myRowButton()?.myRowNote;
            return note;
        }

        public int GetVisibleRowNotes_Cnt()
        {
            int count = 0;
            MyBase[] kids = ChildListToArray();
            if (kids != null)
            {
                foreach (MyBase row in kids)
                {
                    MyRowNote note = getRowNote(row);
                    if (note != null && note.isNoteEnabled && note.hasParent)
                        count++;
                }
            }
            return count;
        }

        public void ShowAllRowNotes(string indent)
        {
            foreach (MyBase row in allRows)
            {
                MyRowNote note = getRowNote(row);
                if (note != null && !note.isNoteEnabled)
                    note.do_myOpen(indent, false);
            }
        }

        public void CloseAllRowNotes(string indent)
        {
            foreach (MyBase row in allRows)
            {
                MyRowNote note = getRowNote(row);
                if (note != null && note.isNoteEnabled && note.hasParent)
                    note.do_myClose(indent, false);
            }
        }
        #endregion
    }
}
