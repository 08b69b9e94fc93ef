/*
 * Keeps one page of a document: a vertical stack whose children are treated as sections, each
 * holding rows. It keeps the page's note shapes, which are annotations anchored to elements
 * through corner records. Shapes are committed to NoteShape_List, chosen through
 * selectedNoteShape_List, and drafted in three temporary slots. Before serializing,
 * loadNoteShapeMBs pushes each shape's corners onto the elements they anchor to, and
 * clrNoteShape_Corners removes them afterwards; NoteShapes_fromCorners rebuilds shapes from those
 * element corner lists. An undo/redo list of page XML snapshots is walked by an index that starts
 * at -1. The page also builds XML for saving and PDF export, runs bulk section operations
 * (compress, row notes), and gathers the current selection.
 */
using System;

using System.Xml;
using TMA_Cloud;

using static FenvaTra.MyDrawing;
using static FenvaTra.MyForms;
using System.Collections.Generic;
using DebugStuff;


namespace FenvaTra
{
    public class MyPage : MyStack
    {
        /// <summary>
        /// Takes the current value of the static counter and then increments it; the static
        /// initializer runs first, so the first page gets 1, the next 2, and so on. The number
        /// labels the page in SS_NamedPtr.
        /// </summary>
        public int myInstance = myPageInstance++; 
        public static int myPageInstance = 1;
        /// <summary>
        /// Holds the last non-null value given to temp_NoteShape, set by that property's setter, so
        /// it survives when the slot is cleared to null.
        /// </summary>
        public MyBase.NoteShape temp_NoteShape__last;
        private MyBase.NoteShape __temp_NoteShape;

        /// <summary>
        /// Starts at -1; nothing in this class changes it.
        /// </summary>
        public int currentStep_zeroBased = -1;

        /// <summary>
        /// Backing field for active_temp_NoteShape; it is public, so assigning it directly skips
        /// the property's debug logging.
        /// </summary>
        public MyBase.NoteShape __active_temp_NoteShape;
        /// <summary>
        /// Backing field for active_temp_leader; despite its name it holds every leader type, not
        /// only ellipse leaders.
        /// </summary>
        private MyBase.NoteShape ___active_temp_EllipseLeader;

        /// <summary>
        /// Set by AddNoteLeader_tempAttached to each non-null end element it receives, so it keeps
        /// the most recent one.
        /// </summary>
        public MyBase endMB__last;

        public MyLogicalDiagWinBase ___myLogDiagWinBase;

        public int call_cnt;
        /// <summary>
        /// Holds the last XML string accepted by UndoXmlList__Add, so an identical snapshot taken
        /// twice in a row is dropped rather than stored twice.
        /// </summary>
        public string last_undo_xml;
        /// <summary>
        /// Static, so it is shared by every page: pdfMakeFinished writes it and OpenPDF launches
        /// it, and the most recently finished PDF wins.
        /// </summary>
        public static string full_pdf_path;
        /// <summary>
        /// Attribute text passed to ML.my_page when building PDF page XML; the leading space lets
        /// it follow the element name or earlier attributes directly.
        /// </summary>
        public static string kBookmark_attr = " bookmark=\"True\"";

        /// <summary>
        /// Committed note shapes of this page. AddNoteShape appends to it, DeleteSelectedNoteShapes
        /// and loadNoteShapeMBs remove from it, and NoteShapes_fromCorners can clear and rebuild it
        /// from element corner lists.
        /// </summary>
        public MyLinkedList<MyBase.NoteShape> NoteShape_List = new MyLinkedList<MyBase.NoteShape>("");
        /// <summary>
        /// Subset of NoteShape_List currently chosen by the user; DeleteSelectedNoteShapes removes
        /// these from the page and then empties this list.
        /// </summary>
        public MyArrayList<MyBase.NoteShape> selectedNoteShape_List = new MyArrayList<MyBase.NoteShape>();
        /// <summary>
        /// Page snapshots for undo/redo, oldest at index 0; undoFifo_idx points at the step
        /// currently shown.
        /// </summary>
        private MyLinkedList<SavedSteps> UndoXmlList = new MyLinkedList<SavedSteps>("");

        public string SS_NamedPtr
        {
            get { return DebugStuff.Global.AddLeading_Hex("MyPage_scPg_", myInstance); }
        }

        /// <summary>
        /// Returns the widest section content width, found by asking each child section; a page
        /// with no children returns 0. Each child is cast to MySection by the foreach, so a child
        /// of another type would throw.
        /// </summary>
        public int getContentWidth(string indent)
        {
            int max_width = 0;
            foreach (MySection section in ChildListToArray())
            {
                int width = section.getContentWidth(indent);
                if (max_width < width)
                    max_width = width;
            }
            return max_width;
        }

        /// <summary>
        /// Collects the drawing held by each drawing row (MyEqRowDrw) across all sections, in
        /// section then row order. If the row list does not pass APP.isValid(rows, 1), the result
        /// is an empty list.
        /// </summary>
        public MyLinkedList<MyDrawing> Get_Drawings(string indent)
        {
            MyLinkedList<MyBase> rows = getVisibleRowList();
            MyLinkedList<MyDrawing> drawings = new MyLinkedList<MyDrawing>("");
            if (APP.isValid(rows, 1))
            {
                foreach (MyBase mb in rows.ToArray())
                {
                    if (mb is MyEqRowDrw)
                        drawings.Add(((MyEqRowDrw)mb).GetChild_myDrawing());
                }
            }
            return drawings;
        }

        /// <summary>
        /// Same row walk as Get_Drawings, but hands each drawing to
        /// MyView_Stk.doDrawingMax_H_Resize instead of collecting it.
        /// </summary>
        public void SetMaxSize_Drawings(string indent)
        {
            MyLinkedList<MyBase> rows = getVisibleRowList();
            if (APP.isValid(rows, 1))
            {
                foreach (MyBase mb in rows.ToArray())
                {
                    if (mb is MyEqRowDrw)
                        MyView_Stk.doDrawingMax_H_Resize(indent, ((MyEqRowDrw)mb).GetChild_myDrawing());
                }
            }
        }

        /// <summary>
        /// Clears the drawn-shape selection inside every drawing row; clearSelections calls this
        /// before clearing element selections recursively.
        /// </summary>
        public void Clr_Selected_Shapes(string indent)
        {
            MyLinkedList<MyBase> rows = getVisibleRowList();
            if (APP.isValid(rows, 1))
            {
                foreach (MyBase mb in rows.ToArray())
                {
                    if (mb is MyEqRowDrw)
                        ((MyEqRowDrw)mb).GetChild_myDrawing().Sel_DrawnShapes__Clr(indent);
                }
            }
        }

        /// <summary>
        /// Checks every committed shape's five anchors (left, top, right, bottom, endPt) against mb
        /// by reference, with null anchors skipped by the ?. operator. Each matching shape is
        /// appended to the caller's foundNS_list, which is not cleared first. The whole test is one
        /// condition, so a shape whose left and endPt both point at mb is added once. Returns true
        /// if any shape matched.
        /// </summary>
        public bool isNoteShape_MB(string indent, MyBase mb, MyArrayList<MyBase.NoteShape> foundNS_list)
        {
            bool found = false;
            if (APP.isValid(NoteShape_List))
            {
                foreach (MyBase.NoteShape ns in NoteShape_List.ToArray())
                {
                    if (ns.left?.theMB == mb || ns.top?.theMB == mb || ns.right?.theMB == mb || ns.bottom?.theMB == mb || ns.endPt?.theMB == mb)
                    {
                        foundNS_list.Add(ns);
                        found = true;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Removes from NoteShape_List every shape that is also in selectedNoteShape_List, then
        /// empties the selection. If NoteShape_List does not pass APP.isValid, nothing happens and
        /// the selection is kept.
        /// </summary>
        public void DeleteSelectedNoteShapes(string indent)
        {
            bool removed = false;
            if (APP.isValid(NoteShape_List))
            {
                if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} find NoteShapes NoteShape_List {NoteShape_List.Count}   and on selectedNoteShape_List {selectedNoteShape_List.Count}");

                foreach (MyBase.NoteShape ns in NoteShape_List.ToArray())
                {
                    if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} ary.current {ns.ToString()}");

                    if (selectedNoteShape_List.Contains(ns))
                    {
                        if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} this.NoteShape_List.Remove {ns.ToString()}");
                        NoteShape_List.Remove(ns);
                        if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} NoteShapes NoteShape_List {NoteShape_List.Count}   and on selectedNoteShape_List {selectedNoteShape_List.Count}");
                        removed = true;
                    }
                }
                // An autosave is triggered only when at least one shape was actually removed.
                if (removed)
                    APP.DoAutoSave_Local(indent, null);

                // The selection is emptied even when none of its shapes was found in the committed
                // list.
                selectedNoteShape_List.ClearList();
            }
        }

        /// <summary>
        /// Works in two modes. With topmost given, it toggles the shapes attached to that one
        /// element. Without it, it rebuilds the selection from every selected element on the page.
        /// </summary>
        public void get_NoteShapesInSelected(string indent, MyBase topmost = null)
        {
            // Toggle mode: each shape anchored to topmost is removed from the selection if present
            // and added otherwise, so clicking the same element twice selects and then deselects
            // its shapes. A refresh happens only when a shape was found, and the method returns
            // without touching other selections.
            if (topmost != null)
            {
                MyArrayList<MyBase.NoteShape> found = new MyArrayList<MyBase.NoteShape>();
                if (isNoteShape_MB(indent, topmost, found))
                {
                    if (APP.isValid(found))
                    {
                        foreach (MyBase.NoteShape ns in found.ToArray())
                        {
                            if (selectedNoteShape_List.Contains(ns))
                                selectedNoteShape_List.Remove(ns);
                            else
                                selectedNoteShape_List.Add(ns);
                        }
                    }
                    APP.RefreshMe(indent, topmost, false);
                }
                return;
            }

            // Rebuild mode: the selection starts empty, and the page is flattened into cursor
            // entries so that every nested element is visited once.
            selectedNoteShape_List.ClearList();
            MyDebug.DPrint($"{indent} clear selectedNoteShape_List");

            MyArrayList<MyBase.MB_CursorEntry> entries = new MyArrayList<MyBase.MB_CursorEntry>();
            MyBase.FlatListForCursor(indent, this, ref entries, 0, null, false);

            foreach (MyBase.MB_CursorEntry entry in entries.ToArray())
            {
                MyBase mb = entry._this;
                if (mb.isSelected)
                {
                    MyDebug.DPrint($"{indent} selectedNoteShape_List  mb selected: {mb.namedPtr}");

                    MyArrayList<MyBase.NoteShape> found = new MyArrayList<MyBase.NoteShape>();
                    if (isNoteShape_MB(indent, mb, found) && APP.isValid(found))
                    {
                        foreach (MyBase.NoteShape ns in found.ToArray())
                        {
                            // The Contains check keeps a shape from being listed twice when it is
                            // anchored to two selected elements.
                            if (!selectedNoteShape_List.Contains(ns))
                            {
                                selectedNoteShape_List.Add(ns);
                                MyDebug.DPrint($"{indent} selectedNoteShape_List << {ns.namedPtr}");
                            }
                        }
                    }
                }
            }
            // The refresh here is called with topmost null, since this branch runs only when no
            // element was passed.
            APP.RefreshMe(indent, topmost, false);
        }

        /// <summary>
        /// Computes the page-logical bounding rectangle of the selected stacks, nodes and drawn
        /// shapes, plus any shapes in APP.Selected_Shapes. The out parameters report which element
        /// set each edge. For example, a selected element at (50,20) sized 30x10 and another at
        /// (10,40) sized 5x5 give left = second (X 10), top = first (Y 20), right = first (80) and
        /// bottom = second (45), so the rectangle is at (10,20) with size 70x25.
        /// </summary>
        public MyRectangle get_CornersOfSelections(string indent, out MyBase left, out MyBase top, out MyBase right, out MyBase bottom)
        {
            bool debug_this = false;

            left = null;
            top = null;
            right = null;
            bottom = null;

            MyArrayList<MyBase.MB_CursorEntry> entries = new MyArrayList<MyBase.MB_CursorEntry>();
            MyBase.FlatListForCursor(indent, this, ref entries, 0, null, false);

            // The sentinels 100000 and 0 make the first qualifying element set all four edges; an
            // element placed beyond 100000 would not move the top-left corner.
            MyPoint topLeft_pt = new MyPoint(100000, 100000);
            MyPoint botRight_pt = new MyPoint(0, 0);

            foreach (MyBase.MB_CursorEntry entry in entries.ToArray())
            {
                MyBase mb = entry._this;
                if (mb is MyStack || mb is MyNode || mb is MyDrawnShape)
                {
                    if (mb.isSelected)
                    {
                        // The element's position is its container offset from
                        // CalcLogical_LocOffset plus its own location, so elements in different
                        // rows and sections are compared in one coordinate space.
                        MyPoint rel_pt = MyBase.CalcLogical_LocOffset(indent, mb, false);
                        rel_pt += mb.myLoc_Copy;

                        if (debug_this) MyDebug.DPrint($"{indent}                              mb: {mb.namedPtr}     rel_pt: {rel_pt.ToString()}  {mb.mySize_RO.ToString()}");

                        // The comparisons are strict, so on a tie the element met first keeps the
                        // edge and the out parameter.
                        if (topLeft_pt.X > rel_pt.X)
                        {
                            topLeft_pt.X = rel_pt.X;
                            left = mb;
                            if (debug_this) MyDebug.DPrint($"{indent} use mb:    left: {mb.namedPtr} ");
                        }
                        if (topLeft_pt.Y > rel_pt.Y)
                        {
                            topLeft_pt.Y = rel_pt.Y;
                            top = mb;
                            if (debug_this) MyDebug.DPrint($"{indent} use mb:     top: {mb.namedPtr} ");
                        }
                        if (botRight_pt.X < rel_pt.X + mb.myW)
                        {
                            botRight_pt.X = rel_pt.X + mb.myW;
                            right = mb;
                            if (debug_this) MyDebug.DPrint($"{indent} use mb:   right: {mb.namedPtr} ");
                        }
                        if (botRight_pt.Y < rel_pt.Y + mb.myH)
                        {
                            botRight_pt.Y = rel_pt.Y + mb.myH;
                            bottom = mb;
                            if (debug_this) MyDebug.DPrint($"{indent} use mb:  bottom: {mb.namedPtr} ");
                        }

                        if (debug_this) MyDebug.DPrint($"{indent}  topLeft_pt: {topLeft_pt.ToString()} ");
                        if (debug_this) MyDebug.DPrint($"{indent} botRight_pt: {botRight_pt.ToString()} ");
                    }
                    else if (debug_this)
                    {
                        MyDebug.DPrint($"{indent}            not selected     mb: {mb.namedPtr}");
                    }
                }
            }

            // Second pass over the application-wide selected shapes; it extends the same running
            // extremes and out parameters as the page walk above.
            MyArrayList<MyBase> shapes = APP.Selected_Shapes;
            if (APP.isValid(shapes, 1))
            {
                if (debug_this) MyDebug.DPrint($"{indent}check Selected_DrawnShapes  {shapes.Count}");

                foreach (MyBase mb in shapes)
                {
                    if (mb is MyStack || mb is MyNode || mb is MyDrawnShape)
                    {
                        MyPoint rel_pt = MyBase.CalcLogical_LocOffset(indent, mb, false);
                        rel_pt += mb.myLoc_Copy;

                        if (debug_this) MyDebug.DPrint($"{indent}                              mb: {mb.namedPtr}     rel_pt: {rel_pt.ToString()}  {mb.mySize_RO.ToString()}");

                        if (topLeft_pt.X > rel_pt.X)
                        {
                            topLeft_pt.X = rel_pt.X;
                            left = mb;
                            if (debug_this) MyDebug.DPrint_eyeCatcher($"{indent} use mb:    left: {mb.namedPtr} ");
                        }
                        if (topLeft_pt.Y > rel_pt.Y)
                        {
                            topLeft_pt.Y = rel_pt.Y;
                            top = mb;
                            if (debug_this) MyDebug.DPrint_eyeCatcher($"{indent} use mb:     top: {mb.namedPtr} ");
                        }
                        if (botRight_pt.X < rel_pt.X + mb.myW)
                        {
                            botRight_pt.X = rel_pt.X + mb.myW;
                            right = mb;
                            if (debug_this) MyDebug.DPrint_eyeCatcher($"{indent} use mb:   right: {mb.namedPtr} ");
                        }
                        if (botRight_pt.Y < rel_pt.Y + mb.myH)
                        {
                            botRight_pt.Y = rel_pt.Y + mb.myH;
                            bottom = mb;
                            if (debug_this) MyDebug.DPrint_eyeCatcher($"{indent} use mb:  bottom: {mb.namedPtr} ");
                        }

                        if (debug_this) MyDebug.DPrint($"{indent}  topLeft_pt: {topLeft_pt.ToString()} ");
                        if (debug_this) MyDebug.DPrint($"{indent} botRight_pt: {botRight_pt.ToString()} ");
                    }
                }
            }

            MyRectangle rect = null;
            // A rectangle is produced only when all four edges were set. Only elements of the
            // three accepted types are ever assigned, so this holds exactly when at least one such
            // element was processed; otherwise the result is null.
            if ((left is MyStack || left is MyNode || left is MyDrawnShape) &&
                (top is MyStack || top is MyNode || top is MyDrawnShape) &&
                (right is MyStack || right is MyNode || right is MyDrawnShape) &&
                (bottom is MyStack || bottom is MyNode || bottom is MyDrawnShape))
            {
                // A right edge still at 0 also yields null rather than a rectangle.
                if (botRight_pt.X != 0)
                {
                    MySize size = new MySize(botRight_pt.X - topLeft_pt.X, botRight_pt.Y - topLeft_pt.Y);
                    rect = new MyRectangle(topLeft_pt, size);
                }
                else if (debug_this)
                {
                    MyDebug.DPrint($"{indent} No valid rect: ");
                }
            }
            else if (debug_this)
            {
                MyDebug.DPrint($"{indent} No valid rect: ");
            }
            return rect;
        }

        /// <summary>
        /// Loads every shape's corners onto its elements, rebuilds NoteShape_List from those
        /// corners (a shape whose corners no longer form a complete group is not recreated), then
        /// strips the corners off the elements again.
        /// </summary>
        public void reLoadNoteShapes(string indent)
        {
            loadNoteShapeMBs(indent);
            NoteShapes_fromCorners(indent, NoteShape_List);
            foreach (MyBase.NoteShape ns in NoteShape_List)
            {
                if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} NoteShape:  {ns.ToString()}");
            }
            clrNoteShape_Corners(indent);
        }

        /// <summary>
        /// Attaches each committed shape's corners to the elements they anchor to, through
        /// NoteShapeCornerListAdd, and returns the number of shapes visited. The corners stay on
        /// the elements afterwards, so callers such as getXml_MyPage and getPage_Xml_for_pdf call
        /// clrNoteShape_Corners when they are done.
        /// </summary>
        public int loadNoteShapeMBs(string indent)
        {
            if (APP.Debug_NoteShapes) MyDebug.DPrint_whereFrom($"{indent} this.NoteShape_List: {NoteShape_List.Count}", false);

            // NSC_NotFoundList is static on MyBase and shared by every page, so it is replaced
            // here to hold only this pass's entries.
            MyBase.NSC_NotFoundList = new MyLinkedList<MyBase.NoteShape_corner>("");
            // Existing corner lists are cleared first, so corners from an earlier load are not
            // added a second time.
            clrNoteShape_Corners(indent);
            DumpNoteShapes(indent + " after clrNoteShapes", 0, true);

            int count = 0;
            foreach (MyBase.NoteShape ns in NoteShape_List.ToArray())
            {
                // Counts shapes, not corners, and counts before any removal below; three shapes
                // give 3 even if one is then dropped.
                count++;
                MyBase leftMB = ns.left != null ? ns.left.theMB : null;
                MyBase topMB = ns.top != null ? ns.top.theMB : null;
                MyBase rightMB = ns.right != null ? ns.right.theMB : null;
                MyBase bottomMB = ns.bottom != null ? ns.bottom.theMB : null;
                MyBase endMB = ns.endPt != null ? ns.endPt.theMB : null;

                if (leftMB != null) leftMB.NoteShapeCornerListAdd(indent, ns.left);
                if (topMB != null) topMB.NoteShapeCornerListAdd(indent, ns.top);
                if (rightMB != null) rightMB.NoteShapeCornerListAdd(indent, ns.right);
                if (bottomMB != null) bottomMB.NoteShapeCornerListAdd(indent, ns.bottom);
                if (endMB != null) endMB.NoteShapeCornerListAdd(indent, ns.endPt);
            }

            // Any corner recorded in NSC_NotFoundList during the adds above leads to removing
            // every shape that has an anchor on the same element as that corner.
            if (MyBase.NSC_NotFoundList.Count != 0)
            {
                if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} NSC_NotFoundList.Count {MyBase.NSC_NotFoundList.Count}");

                foreach (MyBase.NoteShape_corner notFound in MyBase.NSC_NotFoundList)
                {
                    if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} NSC_NotFoundList: {notFound.namedPtr}");

                    foreach (MyBase.NoteShape ns in NoteShape_List.ToArray())
                    {
                        if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} NoteShape_List: {ns.ToString()}");

                        // The match is by element, not by corner identity: a shape goes if any of
                        // its five anchors refers to the element of the not-found corner.
                        if ((ns.left != null && ns.left.theMB == notFound.theMB) ||
                            (ns.top != null && ns.top.theMB == notFound.theMB) ||
                            (ns.right != null && ns.right.theMB == notFound.theMB) ||
                            (ns.bottom != null && ns.bottom.theMB == notFound.theMB) ||
                            (ns.endPt != null && ns.endPt.theMB == notFound.theMB))
                        {
                            if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} Remove this NoteShape as one point is deleted: {ns.ToString()}");

                            if (NoteShape_List.Contains(ns))
                                NoteShape_List.Remove(ns);

                            // The whole corner list of each element of the removed shape is
                            // cleared, including corners that other shapes placed on those
                            // elements in this pass.
                            ns.left?.theMB?.clrNoteShape_Corners(indent);
                            ns.top?.theMB?.clrNoteShape_Corners(indent);
                            ns.right?.theMB?.clrNoteShape_Corners(indent);
                            ns.bottom?.theMB?.clrNoteShape_Corners(indent);
                            ns.endPt?.theMB?.clrNoteShape_Corners(indent);
                        }
                    }
                }
            }
            else if (APP.Debug_NoteShapes)
            {
                MyDebug.DPrint($"{indent} NSC_NotFoundList.Count is zero");
            }
            return count;
        }

        /// <summary>
        /// Depth-first collector of every element, under and including mb, that holds a corner list
        /// passing APP.isValid; list.Contains keeps each element once. A right cell also
        /// contributes its row's note elements. A compressed section also walks its compressedRows.
        /// The normal children are then walked, so a parent is listed before its descendants.
        /// </summary>
        public static void getNoteShapeMBs(string indent, MyBase mb, MyArrayList<MyBase> list)
        {
            if (APP.isValid(mb.NoteShapeCornerList) && !list.Contains(mb))
            {
                if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} Add: {mb.namedPtr}");
                list.Add(mb);
            }

            if (mb is MyCell && ((MyCell)mb).isRightCell)
            {
                MyArrayList<MyBase> noteMBs = ((MyCell)mb).getRowNoteMBs(indent);
                if (APP.isValid(noteMBs, 1))
                {
                    foreach (MyBase noteMB in noteMBs.ToArray())
                    {
                        if (APP.isValid(noteMB.NoteShapeCornerList) && !list.Contains(noteMB))
                        {
                            if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} Add: {mb.namedPtr}");
                            list.Add(noteMB);
                        }
                    }
                }
            }

            if (mb is MySection && ((MySection)mb).isCompressed)
            {
                foreach (MyBase row in ((MySection)mb).compressedRows.ToArray())
                {
                    getNoteShapeMBs(indent + "--Compressed--", row, list);
                }
            }

            if (mb.HasChildren())
            {
                foreach (MyBase child in mb.ChildListToArray())
                {
                    getNoteShapeMBs(indent + "    ", child, list);
                }
            }
        }

        /// <summary>
        /// Comparison used to keep the gathered corners sorted: by note type, then by shape
        /// instance, then by which corner. Corners of one shape therefore sit next to each other.
        /// Equal keys mean two corners claim the same slot of the same shape, which is reported,
        /// and 0 is returned.
        /// </summary>
        public static int CompareNoteShapes(object n1, object n2)
        {
            MyBase.NoteShape_corner nsc1 = (MyBase.NoteShape_corner)n1;
            MyBase.NoteShape_corner nsc2 = (MyBase.NoteShape_corner)n2;

            // The assert compares the two object references, catching an attempt to sort a corner
            // against itself.
            MyDebug.DoAssert(!(n1 == n2), $"Comparing the same NS Corner: {nsc1.ToString()}");

            if (nsc1.type < nsc2.type) return -1;
            if (nsc1.type > nsc2.type) return 1;

            if (nsc1.NS_instance < nsc2.NS_instance) return -1;
            if (nsc1.NS_instance > nsc2.NS_instance) return 1;

            if (nsc1.which < nsc2.which) return -1;
            if (nsc1.which > nsc2.which) return 1;

            MyDebug.DPrint_eyeCatcher("should never have equal copies of NoteShapes: " + nsc1.ToString());
            MyDebug.DPrint_eyeCatcher("should never have equal copies of NoteShapes: " + nsc2.ToString());
            return 0;
        }

        /// <summary>
        /// Rebuilds the given shape list purely from the corners currently held by elements under
        /// this page. All corners are gathered into one list sorted by CompareNoteShapes. Runs of
        /// corners sharing type and instance are then cut off: four for box types, two for line
        /// types, five for leader types. Each complete run becomes a shape.
        /// </summary>
        public void NoteShapes_fromCorners(string indent, MyLinkedList<MyBase.NoteShape> ___NoteShape_List)
        {
            bool debug_this = APP.Debug_NoteShapes;
            // call_cnt is only incremented here; it counts how many times shapes were rebuilt from
            // corners.
            call_cnt++;

            if (debug_this) MyDebug.DPrint_whereFrom($"{indent}Clear NoteShape_List.Count:   {NoteShape_List.Count}", MyDebug.kDeepStack);

            // The target list is emptied first, so shapes with no corners on any element
            // disappear.
            ___NoteShape_List.Clear(indent);

            MyLinkedList<MyBase.NoteShape_corner> corners = new MyLinkedList<MyBase.NoteShape_corner>("");
            MyArrayList<MyBase> noteShapeMBs = new MyArrayList<MyBase>();
            getNoteShapeMBs(indent, this, noteShapeMBs);

            if (APP.isValid(noteShapeMBs, 1))
            {
                foreach (MyBase mb in noteShapeMBs.ToArray())
                {
                    if (debug_this)
                    {
                        MyDebug.DPrint($"{indent} NoteShapeMBs: {mb.namedPtr}   NoteShapeCornerList.Count: {mb.NoteShapeCornerList.Count} ");
                        foreach (MyBase.NoteShape_corner corner in mb.NoteShapeCornerList)
                        {
                            MyDebug.DPrint($"{indent} NoteShapeMBs: {mb.namedPtr}   NoteShapeCorner: {corner.ToString()} ");
                        }
                    }

                    foreach (MyBase.NoteShape_corner corner in mb.NoteShapeCornerList.ToArray())
                    {
                        // A corner object reached through two elements is added only once; the
                        // repeat is reported.
                        if (corners.Contains(corner))
                            MyDebug.DPrint_eyeCatcher($"{indent} already on list: {mb.namedPtr} ");
                        else
                            corners.AddSort(corner, CompareNoteShapes, 0, true);
                    }
                }

                bool allFound = true;
                int idx = 0;

                // Reads the corner at idx and advances. If it does not belong to the same shape as
                // first, it steps idx back so that corner starts the next group, and it marks
                // allFound false. Example: for [R7a, R7b, R7c, L9a, L9b], R7 needs four corners,
                // but L9a breaks the run. No R7 shape is made, idx returns to L9a, and L9a with
                // L9b then form a line shape.
                bool nextMatches(MyBase.NoteShape_corner first, out MyBase.NoteShape_corner next)
                {
                    next = corners.AtIndex(idx++);
                    if (next.type == first.type && next.NS_instance == first.NS_instance)
                        return true;
                    idx--;
                    allFound = false;
                    return false;
                }

                while (idx < corners.Count)
                {
                    MyBase.NoteShape_corner first = corners.AtIndex(idx++);
                    MyBase.NoteShape_corner second;
                    MyBase.NoteShape_corner third;
                    MyBase.NoteShape_corner fourth;
                    MyBase.NoteShape_corner fifth;

                    // A type that matches none of the cases consumes just its first corner and
                    // produces no shape.
                    switch (first.type)
                    {
                        case MyBase.eNoteType.eBrackTop:
                        case MyBase.eNoteType.eBrackBot:
                        case MyBase.eNoteType.eEllipse:
                        case MyBase.eNoteType.eRectangle:
                        case MyBase.eNoteType.eLineBot:
                            // idx already points past first, so idx + 3 <= Count checks that three
                            // more corners exist. When too few remain, each leftover corner is
                            // taken as first in turn and skipped; this path does not clear
                            // allFound.
                            if (idx + 3 <= corners.Count &&
                                nextMatches(first, out second) &&
                                nextMatches(first, out third) &&
                                nextMatches(first, out fourth))
                            {
                                MyBase.NoteShape ns = new MyBase.NoteShape(first.type, first, second, third, fourth, first.NS_instance);
                                if (debug_this) MyDebug.DPrint($"{indent}adding NoteShape_List: {ns.ToString()}");
                                ___NoteShape_List.Add(ns);
                            }
                            break;

                        case MyBase.eNoteType.eLine:
                        case MyBase.eNoteType.eLine_arrow:
                        case MyBase.eNoteType.eLine_arrows:
                        case MyBase.eNoteType.eLine_arc:
                        case MyBase.eNoteType.eLine_dash:
                        case MyBase.eNoteType.eLine_dash_arrow:
                        case MyBase.eNoteType.eLine_dash_arrows:
                            if (idx + 1 <= corners.Count &&
                                nextMatches(first, out second))
                            {
                                // Line shapes have only two anchors, so right and bottom are
                                // passed as null.
                                MyBase.NoteShape ns = new MyBase.NoteShape(first.type, first, second, (MyBase.NoteShape_corner)null, (MyBase.NoteShape_corner)null, first.NS_instance);
                                if (debug_this) MyDebug.DPrint($"{indent}adding NoteShape_List: {ns.ToString()}");
                                ___NoteShape_List.Add(ns);
                            }
                            break;

                        case MyBase.eNoteType.eBrackTop_leader:
                        case MyBase.eNoteType.eBrackBot_leader:
                        case MyBase.eNoteType.eEllipse_leader:
                        case MyBase.eNoteType.eRectangle_leader:
                            if (idx + 4 <= corners.Count &&
                                nextMatches(first, out second) &&
                                nextMatches(first, out third) &&
                                nextMatches(first, out fourth) &&
                                nextMatches(first, out fifth))
                            {
                                // Leader shapes take a fifth corner, the end point attached by
                                // AddNoteLeader.
                                MyBase.NoteShape ns = new MyBase.NoteShape(first.type, first, second, third, fourth, fifth, first.NS_instance);
                                if (debug_this) MyDebug.DPrint($"{indent}adding NoteShape_List: {ns.ToString()}");
                                ___NoteShape_List.Add(ns);
                            }
                            break;
                    }
                }
                // Tells APP.removeWarning whether every group met the count its type needs.
                APP.removeWarning(allFound);
            }
            // Runs even when no element held corners, so no corner lists are left on elements
            // after a rebuild.
            clrNoteShape_Corners(indent);
        }

        /// <summary>
        /// Draft shape while a box or line is being sized. Its setter also records each non-null
        /// value in temp_NoteShape__last.
        /// </summary>
        public MyBase.NoteShape temp_NoteShape
        {
            get { return __temp_NoteShape; }
            set
            {
                if (APP.Debug_NoteShapes)
                {
                    if (value == null)
                        MyDebug.DPrint_whereFrom($"setting temp_NoteShape: Null", false);
                    else
                        MyDebug.DPrint_whereFrom($"setting temp_NoteShape: {value.ToString()}", false);
                }
                if (value != null)
                    temp_NoteShape__last = value;

                __temp_NoteShape = value;
            }
        }

        /// <summary>
        /// Draft shape being drawn from the element and point where the press started; see
        /// AddActiveNoteShape.
        /// </summary>
        public MyBase.NoteShape active_temp_NoteShape
        {
            get { return __active_temp_NoteShape; }
            set
            {
                if (APP.Debug_NoteShapes)
                {
                    if (value == null)
                        MyDebug.DPrint_whereFrom($"setting active_temp_NoteShape: Null", false);
                    else
                        MyDebug.DPrint_whereFrom($"setting active_temp_NoteShape: {value.ToString()}", false);
                }
                __active_temp_NoteShape = value;
            }
        }

        /// <summary>
        /// Draft leader shape whose free end follows the pointer until it is attached to an end
        /// element.
        /// </summary>
        public MyBase.NoteShape active_temp_leader
        {
            get { return ___active_temp_EllipseLeader; }
            set
            {
                if (APP.Debug_NoteShapes)
                {
                    if (value == null)
                        MyDebug.DPrint_whereFrom($"setting active_temp_leader: Null", false);
                    else
                        MyDebug.DPrint_whereFrom($"setting active_temp_leader: {value.ToString()}", false);
                }
                ___active_temp_EllipseLeader = value;
            }
        }

        /// <summary>
        /// Starts a draft of the current APP.doLine_type from the pressed element and point, and
        /// clears the other two draft slots so only one draft is live. A null element does nothing.
        /// </summary>
        public void AddActiveNoteShape(string indent, MyBase downOn_mb, MyPoint curPt)
        {
            if (downOn_mb == null) return;

            MyBase.eNoteType type = APP.doLine_type;
            active_temp_NoteShape = new MyBase.NoteShape(type, downOn_mb, curPt);
            temp_NoteShape = null;
            active_temp_leader = null;
        }

        /// <summary>
        /// Moves the draft leader's free end to the touched point and drops any attached end
        /// corner, so the leader follows the pointer again. Without a draft leader it does nothing.
        /// </summary>
        public void AddNoteLeader_temp(string indent, MyPoint touchedPt)
        {
            MyBase.NoteShape leader = active_temp_leader;
            if (leader == null) return;

            leader.activePt = touchedPt;
            MyDebug.DPrint($"{indent}adding activePt : {leader.ToString()}");
            leader.endPt = null;
        }

        /// <summary>
        /// Picks the leader type from the APP flags in a fixed priority (bracket top, bracket
        /// bottom, ellipse, rectangle), defaulting to ellipse leader. It then attaches a
        /// provisional end corner to the draft leader without committing it. The end corner takes
        /// the draft's shape instance, so NoteShapes_fromCorners later groups it with the other
        /// four corners.
        /// </summary>
        public void AddNoteLeader_tempAttached(string indent, MyBase endMB)
        {
            MyBase.eNoteType type = MyBase.eNoteType.eEllipse_leader;
            if (APP.doBrackTopLeader)
                type = MyBase.eNoteType.eBrackTop_leader;
            else if (APP.doBrackBotLeader)
                type = MyBase.eNoteType.eBrackBot_leader;
            else if (APP.doEllipseLeader)
                type = MyBase.eNoteType.eEllipse_leader;
            else if (APP.doRectangleLeader)
                type = MyBase.eNoteType.eRectangle_leader;

            // endMB__last is updated even when no draft leader exists and the method returns just
            // below.
            if (endMB != null)
                endMB__last = endMB;

            MyBase.NoteShape leader = active_temp_leader;
            if (leader == null) return;

            // 0 means no instance seen yet; the first non-null corner sets it, and each later
            // corner must agree or the assert fires.
            int instance = 0;
            void checkInstance(MyBase.NoteShape_corner corner)
            {
                if (corner == null) return;
                if (instance == 0)
                    instance = corner.NS_instance;
                else
                    MyDebug.DoAssert(instance == corner.NS_instance, "All instances of corners in an NS must be the same: " + leader.ToString());
            }
            checkInstance(leader.left);
            checkInstance(leader.top);
            checkInstance(leader.right);
            checkInstance(leader.bottom);

            // A leader needs at least one corner already carrying an instance; otherwise the end
            // corner would get instance 0.
            MyDebug.DoAssert(instance != 0, "Must have created a valid instance of NS prior to this: " + leader.ToString());

            MyBase.NoteShape_corner endCorner = new MyBase.NoteShape_corner(type, MyBase.eNoteWhich.eEndPt, instance, endMB);
            leader.activePt = null;
            leader.endPt = endCorner;
            MyDebug.DPrint($"{indent}adding endPt: {leader.ToString()}");
        }

        /// <summary>
        /// Same type choice and end-corner attachment as AddNoteLeader_tempAttached, then it
        /// commits the leader. endMB is dereferenced, so it must not be null here.
        /// </summary>
        public void AddNoteLeader(string indent, MyBase endMB)
        {
            MyBase.eNoteType type = MyBase.eNoteType.eEllipse_leader;
            if (APP.doBrackTopLeader)
                type = MyBase.eNoteType.eBrackTop_leader;
            else if (APP.doBrackBotLeader)
                type = MyBase.eNoteType.eBrackBot_leader;
            else if (APP.doEllipseLeader)
                type = MyBase.eNoteType.eEllipse_leader;
            else if (APP.doRectangleLeader)
                type = MyBase.eNoteType.eRectangle_leader;

            MyBase.NoteShape leader = active_temp_leader;
            if (leader == null) return;

            int instance = 0;
            void checkInstance(MyBase.NoteShape_corner corner)
            {
                if (corner == null) return;
                if (instance == 0)
                    instance = corner.NS_instance;
                else
                    MyDebug.DoAssert(instance == corner.NS_instance, "All instances of corners in an NS must be the same: " + leader.ToString());
            }
            checkInstance(leader.left);
            checkInstance(leader.top);
            checkInstance(leader.right);
            checkInstance(leader.bottom);

            MyDebug.DoAssert(instance != 0, "Must have created a valid instance of NS prior to this: " + leader.ToString());

            MyBase.NoteShape_corner endCorner = new MyBase.NoteShape_corner(type, MyBase.eNoteWhich.eEndPt, instance, endMB);
            leader.activePt = null;
            leader.endPt = endCorner;

            if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent}endMB: {endMB.namedPtr}");

            // The undo snapshot is taken on endMB's page before the leader is added, so an undo
            // returns to the page without it.
            endMB.Get_myPage(false).Page_UndoXmlList_Append(indent);
            AddNoteShape(indent, leader);
        }

        /// <summary>
        /// Two-anchor draft, used while only the first corner and the current position are known.
        /// </summary>
        public void AddNoteShapeTemp(string indent, MyBase left, MyBase top)
        {
            __AddNoteShape(indent, left, top, null, null, true, MyBase.eNoteType.eRectangle, null);
        }

        public void AddNoteShapeTemp(string indent, MyBase left, MyBase top, MyBase right, MyBase bottom)
        {
            __AddNoteShape(indent, left, top, right, bottom, true, MyBase.eNoteType.eRectangle, null);
        }

        /// <summary>
        /// Commits a shape from its anchor elements; the type argument is used only when no APP
        /// drawing flag is set.
        /// </summary>
        public void AddNoteShape(string indent, MyBase left, MyBase top, MyBase right, MyBase bottom, MyBase.eNoteType type = MyBase.eNoteType.eRectangle, MyRowNote rn = null)
        {
            __AddNoteShape(indent, left, top, right, bottom, false, type, rn);
        }

        /// <summary>
        /// Builds either a draft shape (temp true) held in a slot, or a committed shape appended
        /// through AddNoteShape. A null left element does nothing in either case.
        /// </summary>
        private void __AddNoteShape(string indent, MyBase left, MyBase top, MyBase right, MyBase bottom, bool temp, MyBase.eNoteType type = MyBase.eNoteType.eRectangle, MyRowNote rn = null)
        {
            MyBase.NoteShape ns = null;

            if (left == null) return;

            // Any set APP flag overrides the type argument, tested in this order: bracket top,
            // bracket bottom, line bottom, ellipse, rectangle, the four leaders, then line using
            // APP.doLine_type.
            if (APP.doBrackTop)
                type = MyBase.eNoteType.eBrackTop;
            else if (APP.doBrackBot)
                type = MyBase.eNoteType.eBrackBot;
            else if (APP.doLineBot)
                type = MyBase.eNoteType.eLineBot;
            else if (APP.doEllipse)
                type = MyBase.eNoteType.eEllipse;
            else if (APP.doRectangle)
                type = MyBase.eNoteType.eRectangle;
            else if (APP.doBrackTopLeader)
                type = MyBase.eNoteType.eBrackTop_leader;
            else if (APP.doBrackBotLeader)
                type = MyBase.eNoteType.eBrackBot_leader;
            else if (APP.doEllipseLeader)
                type = MyBase.eNoteType.eEllipse_leader;
            else if (APP.doRectangleLeader)
                type = MyBase.eNoteType.eRectangle_leader;
            else if (APP.doLine)
                type = APP.doLine_type;

            MyDebug.DPrint_whereFrom($"{indent}do the Add Note Shape {type.ToString()}", false);

            // The new shape reuses a draft's instance. The later assignments win, so
            // active_temp_NoteShape beats active_temp_leader, which beats temp_NoteShape; with no
            // draft the instance stays 0.
            int instance = 0;
            if (temp_NoteShape != null)
                instance = temp_NoteShape.myInstance;
            if (active_temp_leader != null)
                instance = active_temp_leader.myInstance;
            if (active_temp_NoteShape != null)
                instance = active_temp_NoteShape.myInstance;

            // Draft path: the shape is never put in NoteShape_List, and exactly one draft slot is
            // left non-null.
            if (temp)
            {
                ns = new MyBase.NoteShape(type, left, top, right, bottom, instance);
                if (APP.doNoteLeader)
                {
                    // A leader draft needs all four anchors. Its free end starts offset by (200,
                    // -200) from the center of the right element. Example: right at logical
                    // (100,300) sized 40x20 has center (120,310), giving activePt (320,110).
                    if (top == null || right == null || bottom == null) return;

                    MyPoint center = MyBase.CalcLogical_LocOffset(indent, right, false) + right.myLoc_Copy + new MyPoint(right.myW / 2, right.myH / 2);
                    ns.activePt = center + new MyPoint(200, -200);
                    active_temp_leader = ns;
                    temp_NoteShape = null;
                    active_temp_NoteShape = null;
                    if (APP.Debug_NoteShapes) MyDebug.DPrint_whereFrom($"{indent}adding active_temp_EllipseLeader: {ns.ToString()}", false);
                }
                else
                {
                    // A non-leader draft needs at least left and top; returning here leaves the
                    // draft slots as they were.
                    if (top == null) return;

                    temp_NoteShape = ns;
                    active_temp_leader = null;
                    active_temp_NoteShape = null;
                    if (APP.Debug_NoteShapes) MyDebug.DPrint_whereFrom($"{indent}adding Shape : {ns.ToString()}", false);
                }
                return;
            }

            // Committed path: the listed line types need only left and top, while every other type
            // needs all four anchors.
            if (APP.doLine || type == MyBase.eNoteType.eLine || type == MyBase.eNoteType.eLine_arrow || type == MyBase.eNoteType.eLine_dash ||
                type == MyBase.eNoteType.eLine_arrows || type == MyBase.eNoteType.eLine_arc || type == MyBase.eNoteType.eLine_dash_arrow)
            {
                if (left == null || top == null) return;
            }
            else if (left == null || top == null || right == null || bottom == null)
            {
                return;
            }

            // A cell anchor is replaced by its node child before the shape is built; this applies
            // to left and top only.
            if (left is MyCell)
                left = ((MyCell)left).GetChild_myNode();
            if (top is MyCell)
                top = ((MyCell)top).GetChild_myNode();

            ns = new MyBase.NoteShape(type, left, top, right, bottom, instance);
            // An undo snapshot is taken on left's page, when it has one, before the shape is
            // added.
            left.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
            AddNoteShape(indent, ns);
        }

        /// <summary>
        /// Clears all three draft slots, clears the shape's free-end point, and appends the shape;
        /// there is no duplicate check. The row note of each anchor's row is opened, and an
        /// autosave follows.
        /// </summary>
        public void AddNoteShape(string indent, MyBase.NoteShape ns)
        {
            temp_NoteShape = null;
            active_temp_NoteShape = null;
            active_temp_leader = null;

            if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent}adding NoteShape_List: {ns.ToString()}");

            ns.activePt = null;
            NoteShape_List.Add(ns);

            getRowNote(ns.left)?.do_myOpen(indent, true);
            getRowNote(ns.right)?.do_myOpen(indent, true);
            getRowNote(ns.top)?.do_myOpen(indent, true);
            getRowNote(ns.bottom)?.do_myOpen(indent, true);
            getRowNote(ns.endPt)?.do_myOpen(indent, true);

            APP.DoAutoSave_Local(indent, null);
        }

        /// <summary>
        /// Finds the note for a corner's row: corner to element, element to its containing equation
        /// row, then that row's RowNote child. It falls back to the row button's note. Returns null
        /// at the first missing link.
        /// </summary>
        public MyRowNote getRowNote(MyBase.NoteShape_corner nsc)
        {
            if (nsc == null || nsc.theMB == null) return null;

            MyEqRow row = nsc.theMB.Get_myEqRow(false);
            if (row == null) return null;

            MyRowNote rowNote = row.GetChild_myRowNote();
            if (rowNote != null) return rowNote;

            MyRowButton rowButton = row.GetChild_myRowButton();
            return rowButton?.myRowNote;
        }

        /// <summary>
        /// Walks rows in order, placing each at row Y + section Y + parent location Y, and returns
        /// the first row whose position is beyond the panel height, or the last row if none is.
        /// Example: panel height 500 and rows at 0, 300, 600, 900 returns the row at 600. With no
        /// rows it returns null. The panel is dereferenced, so the page must belong to a
        /// MyPageDiag.
        /// </summary>
        public MyBase getLastVisibleRow(string indent, out MyLinkedList<MyBase> rowsList)
        {
            DumpAll(indent, 0, true);
            MyPageDiag panel = Get_myPageDiag(false);
            int panel_h = panel.myH;
            rowsList = getRowsAsList(indent);
            MyBase lastRow = null;
            foreach (MyBase row in rowsList)
            {
                lastRow = row;
                int y = row.myY + row._myParent.myY + _myParent.myLoc_Y;
                if (y > panel_h)
                    break;
            }
            return lastRow;
        }

        /// <summary>
        /// Same walk as getLastVisibleRow, but stops at the first row whose position is not
        /// negative. Example: parent location Y -350 with rows at 0, 300 and 600 gives -350, -50
        /// and 250, so the third row is returned. If every row is above the top, the last row is
        /// returned.
        /// </summary>
        public MyBase getFirstVisibleRow(string indent, out MyLinkedList<MyBase> rowsList)
        {
            DumpAll(indent, 0, true);
            MyPageDiag panel = Get_myPageDiag(false);
            int panel_h = panel.myH;
            rowsList = getRowsAsList(indent);
            MyBase firstRow = null;
            foreach (MyBase row in rowsList)
            {
                firstRow = row;
                int y = row.myY + row._myParent.myY + _myParent.myLoc_Y;
                if (y >= 0)
                    break;
            }
            return firstRow;
        }

        /// <summary>
        /// Counts the child sections whose isCompressed flag is set.
        /// </summary>
        public int GetCompressedSections_Cnt()
        {
            int count = 0;
            foreach (MySection section in ChildListToArray())
            {
                if (section.isCompressed)
                    count++;
            }
            return count;
        }

        public void DoRowLabels00(string indent)
        {
        }

        public void DoRowLabels(string indent)
        {
            foreach (MySection section in ChildListToArray())
            {
                section.DoRowLabels(indent);
            }
        }

        /// <summary>
        /// Takes an undo snapshot first, so undo restores the pre-compress layout. It then turns
        /// off shape hiding, drops the held button, and for every section resets showRowCnt to 0,
        /// compresses it and relabels its rows.
        /// </summary>
        public void CompressAll(string indent)
        {
            Page_UndoXmlList_Append(indent);
            APP.doHideShapes = false;
            APP.Selected_ButtonHold_2 = null;
            foreach (MySection section in ChildListToArray())
            {
                section.showRowCnt = 0;
                section.CompressMe(indent);
                section.DoRowLabels(indent);
            }
            // Re-zooms at the current zoom and recomputes section positions, because compressing
            // changed section heights; the autosave runs last so it stores the final layout.
            MyForms.Form_Editor.zoomDiagWin(indent, Get_myView_Stk(false), new MyPoint(), MyForms.Form_Editor.currentZoom, false);
            DoCalc_Ys_Sec_inPage(indent, false);
            MyForms.Form_Picker.AutoSaveFileAsync_Loc(indent, Get_myPageDiag(false));
        }

        /// <summary>
        /// Mirror of CompressAll: showRowCnt is reset on every section, but only sections that are
        /// compressed are uncompressed and relabeled.
        /// </summary>
        public void UnCompressAll(string indent)
        {
            Page_UndoXmlList_Append(indent);
            APP.doHideShapes = false;
            APP.Selected_ButtonHold_2 = null;
            foreach (MySection section in ChildListToArray())
            {
                section.showRowCnt = 0;
                if (section.isCompressed)
                {
                    section.UnCompressMe(indent);
                    section.DoRowLabels(indent);
                }
            }
            MyForms.Form_Editor.zoomDiagWin(indent, Get_myView_Stk(false), new MyPoint(), MyForms.Form_Editor.currentZoom, false);
            DoCalc_Ys_Sec_inPage(indent, false);
            MyForms.Form_Picker.AutoSaveFileAsync_Loc(indent, Get_myPageDiag(false));
        }

        /// <summary>
        /// Sums the visible row notes reported by each section.
        /// </summary>
        public int GetVisibleRowNotes_Cnt()
        {
            int count = 0;
            foreach (MySection section in ChildListToArray())
            {
                count += section.GetVisibleRowNotes_Cnt();
            }
            return count;
        }

        /// <summary>
        /// Snapshot first, then each section opens all its row notes, then autosave; unlike
        /// CompressAll it does not re-zoom or recompute positions.
        /// </summary>
        public void ShowAllRowNotes(string indent)
        {
            Page_UndoXmlList_Append(indent);
            APP.doHideShapes = false;
            APP.Selected_ButtonHold_2 = null;
            foreach (MySection section in ChildListToArray())
            {
                section.ShowAllRowNotes(indent);
            }
            MyForms.Form_Picker.AutoSaveFileAsync_Loc(indent, Get_myPageDiag(false));
        }

        /// <summary>
        /// Same sequence as ShowAllRowNotes, closing the row notes instead.
        /// </summary>
        public void CloseAllRowNotes(string indent)
        {
            Page_UndoXmlList_Append(indent);
            APP.doHideShapes = false;
            APP.Selected_ButtonHold_2 = null;
            foreach (MySection section in ChildListToArray())
            {
                section.CloseAllRowNotes(indent);
            }
            MyForms.Form_Picker.AutoSaveFileAsync_Loc(indent, Get_myPageDiag(false));
        }

        public MyLogicalDiagWinBase myLogDiagWinBase
        {
            get { return ___myLogDiagWinBase; }
            set { ___myLogDiagWinBase = value; }
        }

        /// <summary>
        /// Re-marks every element in every list with selectType and returns true if at least one
        /// element changed. row receives the equation row, or comment row, of the last element
        /// processed. Lists that fail APP.isValid return false with row null.
        /// </summary>
        public bool ChgSelectArray_2(string indent, MyBase.eSelectType selectType, MyLinkedList<MyLinkedList<MyBase>> lists, out MyBase row)
        {
            bool ret;

            ret = false;
            row = null;

            if (!APP.isValid(lists))
            {
                MyDebug.DPrint($"{indent}this.SelectedNodeArray_Row is invalid ");

                return ret;
            }
            MyDebug.DPrint_whereFrom($"{indent}list count: {lists.Count}   change to: {selectType}", false);

            foreach (MyLinkedList<MyBase> list in lists)
            {
                foreach (MyBase mb in list)
                {
                    bool chkOK = true;

                    // Only a delete is refused for stacks flagged noDelete; copying or other
                    // select types still apply to them.
                    if (selectType == MyBase.eSelectType.deleted &&
                        (mb is MyStack) && ((MyStack) mb).noDelete)
                        chkOK = false;

                    if (chkOK == false) continue;

                    ret = true;

                    // The old selection state is cleared before the new kind is set, so an element
                    // does not keep both.
                    mb.clrIsSelected();
                    mb.setMeSelected(indent, selectType, false);

                    row = mb.Get_myEqRow(false);
                    if (row == null)
                        row = mb.Get_myEqRowCmt(false);
                    MyDebug.DPrint($"{indent}doing setSelectedOrDeleted: {Dynamics.NamedPtr(mb)}");
                }
            }

            return ret;
        }


        /// <summary>
        /// Clears the selection rectangle unless one of the rectangle or drag states is active, so
        /// a drag in progress keeps its rectangle. Drawn-shape selections and element selections
        /// are then cleared. It returns false in every case.
        /// </summary>
        public bool clearSelections(string indent)
        {

            if (!APP.DD__isState(APP.eDD__State.DownOn_SelectRect_TL) &&
                !APP.DD__isState(APP.eDD__State.DownOn_SelectRect_BR) &&
                !APP.DD__isState(APP.eDD__State.Dragging) &&
                !APP.DD__isState(APP.eDD__State.Dragging_TL) &&
                !APP.DD__isState(APP.eDD__State.Dragging_BR) &&
                !APP.DD__isStateDraggable(APP.eDD__StateDraggable.selectRect_TL) &&
                !APP.DD__isStateDraggable(APP.eDD__StateDraggable.selectRect_TL))

                APP.clrSelRect_TopBottom(indent);

            Clr_Selected_Shapes(indent);

            ForceClrIsSelected_recur(indent, null);

            return false;
        }

        /// <summary>
        /// A page is a vertical, top-down stack aligned left and top; the class bit lets type
        /// checks elsewhere recognize it as a page.
        /// </summary>
        public MyPage(string indent, MyRectangle rect) : base(indent, "-MyPage-myStk-", null, false, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Top)
        {
            myType.SetBit(bClassType.myPage);
        }

        /// <summary>
        /// Returns the direct children of every section, in section then row order. A page with no
        /// children gives an empty list.
        /// </summary>
        public MyLinkedList<MyBase> getVisibleRowList()
        {
            MyLinkedList<MyBase> visibleRowList = new MyLinkedList<MyBase>("");

            if (this.HasChildren())
            {
                foreach (MySection asection in ChildListToArray())
                {
                    foreach (MyBase mb in asection.ChildListToArray())
                    {
                        visibleRowList.Add(mb);
                    }
                }
            }

            return visibleRowList;
        }

        /// <summary>
        /// Relabels each child that is a section; other children are skipped.
        /// </summary>
        public void reorderLabels(string indent)
        {
            if (this.HasChildren())
            {
                foreach (MyBase section in ChildListToArray())
                {
                    if (section is MySection)
                        ((MySection) section).reorderLabels(indent);
                }
            }
        }

        //------------------------------------------------
        //------------------------------------------------
        public void DoCalc_Ys_Sec_inPage(string indent, bool debug_this = false)
        {
            if (this == null)
            {
                MyDebug.DPrint($"{indent}  not a page:  {namedPtr}");
                return;
            }
            if (debug_this) MyDebug.DPrint($"{indent}  here for:  {namedPtr}");

            // Sections are stacked top-down: each gets Y equal to the heights before it plus one
            // inner margin per gap, and then lays out its own rows. Example: heights 100 and 50
            // with margin 10 give Ys 0 and 110, and local_h is 150 + 200 = 350, since margins are
            // not added to local_h.
            int local_h = 0;
            int y = 0;

            foreach (MyBase child in ChildListToArray())
            {
                if (debug_this) MyDebug.DPrint($"{indent}{child.getDumpItStr("")}");
                child.Set_Y_MinChk(indent, y);
                // The Y advance reads the section height before DoCalc_Ys_1_Level runs, while
                // local_h below reads it after.
                y += child.myH + this.myInnerMargins.H;

                if (child is MySection)
                    ((MySection)child).DoCalc_Ys_1_Level(indent + "|  ", debug_this);

                local_h += child.myH;
            }

            local_h += 200;             // tail space for editting

            if (debug_this) MyDebug.DPrint($"{indent} _H  {local_h} ");
            // The total height is applied to the parent, and to the grandparent only when the
            // parent is not a MyScrollablePage. Neither is resized when it is a MyScrollablePage.
            if (this._myParent != null)
            {
                if (!(this._myParent is MyScrollablePage))
                {
                    this._myParent.Set_Height(indent, local_h);
                    if (this._myParent._myParent != null)
                    {
                        if (!(this._myParent._myParent is MyScrollablePage))
                        {
                            this._myParent._myParent.Set_Height(indent, local_h);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the last row of the last section, or null when the row list fails APP.isValid.
        /// </summary>
        public MyBase getLastEqRow(string indent)
        {
            MyLinkedList<MyBase> rows = getRowsAsList(indent);
            if (APP.isValid(rows) == true)
                return rows.Last();

            return null;
        }

        /// <summary>
        /// Flattens sections into their rows, in order; every child is cast to MySection by the
        /// foreach.
        /// </summary>
        public MyLinkedList<MyBase> getRowsAsList(string indent)
        {
            MyLinkedList<MyBase> rows = new MyLinkedList<MyBase>("");
            foreach (MySection ms in ChildListToArray())
            {
                foreach (MyBase mb in ms.ChildListToArray())
                {
                    rows.Add(mb);
                }
            }
            return rows;
        }


        public int UndoXmlList_Count { get { return UndoXmlList.Count; } }

        public bool inRange_undoFifo_idx { get { return inRange_UndoXmlList(undoFifo_idx); } }
        /// <summary>
        /// In range means 0 &lt;= idx &lt; Count, so the starting index -1 and any index on an
        /// empty list are out of range.
        /// </summary>
        public bool inRange_UndoXmlList(int idx)
        {
            bool ret = (this.UndoXmlList_Count > 0) && ((idx >= 0) && (idx < UndoXmlList_Count));
            return (ret);
        }

        /// <summary>
        /// Returns null rather than throwing for an out-of-range index.
        /// </summary>
        public SavedSteps UndoXmlList_at(int idx)
        {
            if (!this.inRange_UndoXmlList(idx)) return null;

            return this.UndoXmlList.AtIndex(idx);
        }

        /// <summary>
        /// Created on first access with value -1, meaning nothing saved yet; the APP.Debug_Undo
        /// flag is read once at creation.
        /// </summary>
        private get_set<int> ___undoFifo_idx_value = null;
        private get_set<int> ___undoFifo_idx
        {
            get
            {
                if (___undoFifo_idx_value == null)
                    ___undoFifo_idx_value = new get_set<int>(-1, APP.Debug_Undo);

                return ___undoFifo_idx_value;
            }
        }

        public int undoFifo_idx
        {
            get { return ___undoFifo_idx.get; }
        }
        public int set_undoFifo_idx(string indent, int t)
        {
            return (this.___undoFifo_idx.set(indent, t));
        }
        /// <summary>
        /// Moves forward one step but never past the last entry. Example: with 3 entries, index 2
        /// stays 2. On an empty list the result is -1.
        /// </summary>
        public void inc_undoFifo_idx(string indent)
        {
            int _idx = this.undoFifo_idx + 1;

            if (_idx >= this.UndoXmlList_Count)
                _idx = (this.UndoXmlList_Count - 1);

            this.___undoFifo_idx.set(indent, _idx);
        }

        /// <summary>
        /// Moves back one step, never below 0; from 0, or from the starting -1, the result is 0.
        /// </summary>
        public void dec_undoFifo_idx(string indent)
        {
            int _idx = this.undoFifo_idx - 1;

            if (_idx < 0)
                _idx = 0;

            this.___undoFifo_idx.set(indent, _idx);
        }





        /// <summary>
        /// Appends a snapshot and makes it the current step. Invalid XML, or XML identical to the
        /// previous accepted string, is dropped without changing the index.
        /// </summary>
        public void UndoXmlList__Add(string indent, string xml)
        {
            if (!APP.isValid(xml)) return;

            if (xml.CompareTo(this.last_undo_xml) == 0)
            {
                // two saves in a row the same!
                if (APP.Debug_Undo) MyDebug.DPrint_Output($"{indent} duplicate xml");
                return;
            }
            this.last_undo_xml = xml;

            // Every entry after the current index is discarded before appending, so redo steps are
            // lost once a new change is saved. Example: [A,B,C,D] at index 1 plus E gives [A,B,E]
            // at index 2; with index -1 the whole list is cleared first.
            while (this.undoFifo_idx < this.UndoXmlList.Count - 1)
            {
                if (this.UndoXmlList.Count <= 0) break;

                int removeAt = this.UndoXmlList.Count - 1;
                if (APP.Debug_Undo) MyDebug.DPrint($"{indent} remove idx: {removeAt}");
                this.UndoXmlList.Remove(removeAt);
            }

            Dump_UndoXmlList(indent);

            // The snapshot is stored with the default scale of 1.
            this.UndoXmlList.Add(new SavedSteps(xml));
            set_undoFifo_idx(indent, this.UndoXmlList.Count - 1);
        }

        //------------

        public void Page_UndoXmlList_Append(string indent)
        {
            bool showCursor = true;
            bool needAllRows = true;

            MyBase Selected_Node = APP.ActiveNode;

            // The snapshot includes the cursor and the sequence list (need_arrow_end), built
            // between the makingXml and doneMakingXml calls.
            OpMenuSequence.makingXml(indent);

            string xml = this.getXml_MyPage(indent, "", need_cursor: showCursor, need_arrow_end: needAllRows);
            if (APP.Debug_Undo) this.DumpAll(indent+"making undo-xml: ");
            if (APP.Debug_Undo) MyDebug.DPrint($"{indent}xml: {xml}", MyDebug.kNoTrim);
            
            OpMenuSequence.doneMakingXml(indent);

            if (APP.Debug_Undo)
            {
                MyPageDiag mypanel = Get_myPageDiag(false);
                if (mypanel != null)
                {
                    MyDebug.DPrint($"{indent}Panel current Page {mypanel.curPageIdx}");
                }

                MyDebug.DPrint_whereFrom($"{indent}undo_xml: {this.namedPtr}");
            }
            MyPage ForSaveToList = APP.getTopmostMyPage();
            // The snapshot can still be dropped here as a duplicate of the previous one.
            this.UndoXmlList__Add(indent, xml);
        }
        //------------
        public bool UndoXml_Can_Undo(MyForms.MyControl_Button but = null)
        {
            // True for any in-range index, including 0; an undo at 0 reloads step 0, because the
            // decrement is clamped.
            return this.inRange_undoFifo_idx;
        }
        //------------
        public bool UndoXml_Can_Redo()
        {
            // True only when a later step exists after the current index.
            return (this.undoFifo_idx + 1) < UndoXmlList_Count;
        }
        //------------
        public void UndoXml_doUndo_fmBut(string indent, bool loseCurrent = false)
        {
            bool debug_this = false;
            bool invalidate = false;

            // Example: list [A,B,C] at index 2, with C taken just before the latest edit. The
            // current page XML differs from C, so it is appended as D (index 3), the decrement
            // gives 2, and C is loaded; a redo can then reach D. If nothing changed since C, the
            // duplicate is dropped, the index goes from 2 to 1, and B is loaded.
            if (this.inRange_undoFifo_idx || !loseCurrent && this.undoFifo_idx == this.UndoXmlList.Count)
            {
                if (APP.Debug_Undo) MyDebug.DPrint($"{indent} {namedPtr}  Undo at undoFifo_idx: {undoFifo_idx}");
                // The live page is saved only when the current step is the newest one and
                // loseCurrent is false; with loseCurrent the unsaved state is abandoned.
                if (!loseCurrent && this.undoFifo_idx == this.UndoXmlList.Count - 1)
                {
                    bool showCursor = true;
                    bool needAllRows = true;

                    if (APP.Debug_Undo) MyDebug.DPrint($"{indent} Add saved page for the Redo to get back here");

                    OpMenuSequence.makingXml(indent);

                    string _xml = this.getXml_MyPage(indent, "", need_cursor: showCursor, need_arrow_end: needAllRows);

                    OpMenuSequence.doneMakingXml(indent);

                    debug_this = APP.Debug_Undo;
                    if(debug_this) MyDebug.DPrint($"{indent} xml for last saved page: {_xml}", MyDebug.kNoTrim);

                    this.UndoXmlList__Add(indent, _xml);
                }

                // The index moves one step back, clamped at 0, before loading, so it stays on the
                // step shown: repeated undos walk toward the oldest snapshot and a redo loads the
                // step after the one shown.
                this.dec_undoFifo_idx(indent);
                APP.TurnCurrentCursorOff(indent);
                UndoXml_loadFrom(indent);
                invalidate = true;
            }
            // The user space is refreshed only when a step was actually loaded.
            if (invalidate)
                APP.RefreshMe(indent, APP.UserSpace_VS);
        }
        //------------
        public static MyColor getCurrentBackColor(MyBase _this_)
        {
            // Returns the read-only color only for a grab bar on a page the editor reports as not
            // editable; in every other case it returns null.
            MyColor Back_Color = null;
            MyPage _page = _this_.Get_myPage(false);
            if (_page != null)
            {
                if (_this_ is MyGrabBar)
                {
                    if (!MyForms.Form_Editor.isPageEditable("", _page))
                        Back_Color = SysConst.kDef_ReadOnly_Color;
                }
            }
            return Back_Color;
        }
        //------------
        public void UndoXml_List_Redo(string indent)
        {
            this.Dump_UndoXmlList(indent);
            // Moves the index forward one step and loads that snapshot; with no later step it only
            // logs.
            if (UndoXml_Can_Redo() == true)
            {
                {
                    APP.TurnCurrentCursorOff(indent);
                    this.inc_undoFifo_idx(indent);
                    UndoXml_loadFrom(indent);
                }
            }
            else
            {
                MyDebug.DPrint($"{indent} nothing to pop");
            }
        }
        //------------
        public void Dump_UndoXmlList(string indent)
        {
            // Prints each stored step's label, only when undo debugging is on.
            if (!APP.Debug_Undo) return;

            if (UndoXmlList.Count > 0)
            {
                int i = 0;
                foreach (SavedSteps item in UndoXmlList.ToArray())
                {
                    MyDebug.DPrint($"{indent}          UndoXmlList[ {i++} ]: {item.namedPtr} ");
                }
            }
        }
        //------------
        public void UndoXml_loadFrom(string indent)
        {
            // Replaces this page's content with the snapshot at the current index. It clears the
            // children, rebuilds them from the parsed XML, then restores sequence markers, scale,
            // layout, the active node and the zoom. An out-of-range index only refreshes.
            bool debug_this = APP.Debug_Undo;

            if (this.inRange_undoFifo_idx)
            {
                SavedSteps item =  UndoXmlList.AtIndex(undoFifo_idx);

                if (APP.Debug_Undo) MyDebug.DPrint($"{indent}{namedPtr}     UndoXmlList[ {undoFifo_idx} ] edit: {item?.namedPtr} ");

                string xml = UndoXmlList_at(undoFifo_idx).xml;

                if (!APP.isValid(xml)) return;
                if(!APP.isValid(xml)) MyDebug.DoAssert( false, $"if there's something on the fifo, (i.e. count > 0), then MUST get an xml off" );

                debug_this |= APP.Debug_Undo;

                if (debug_this)  MyDebug.DPrint($"{indent}UndoFifoList[ {undoFifo_idx} ] xml: {xml} ", MyDebug.kNoTrim);
                if (debug_this)
                {
                    if (xml.Contains(MyAttrs.str___my_cursor_lt) || xml.Contains(MyAttrs.str___my_cursor_rt))
                        MyDebug.DPrint($"{indent} found my_cursor ");
                }

                // The XML is parsed into an element before any content is removed.
                XmlElement xmlElem = ML.Get_XmlDocElement(indent, xml, want_PI: false, in_Multi_Undo_Redo: false, want_BMP: false);

                // Children are cleared first, so the parsed elements rebuild the page instead of
                // being added to it. activeNodeMB receives the node the XML marked as active.
                this.ChildClearAll(indent);
                bool debug_parse = false;
                bool chgCopyOnPaste = true;
                bool in_MultiUndo = true;
                MyBase activeNodeMB = null;
                ML.MakeFromXml(indent, xmlElem, this, false, null, ref debug_parse, chgCopyOnPaste, ref activeNodeMB, false, false, in_MultiUndo);

                MyPage _page = APP.getTopmostMyPage();      //has to be set to new page or error!!

                if (debug_this)  this.DumpAll(indent + "after make from undo xml: ");

                // Sequence markers are searched for only when a step sequence exists.
                if (MyOp.SeqList.Count > 0)
                {
                    this.find_SeqMBs_recur(indent);
                }

                // Pre-scale sizes are saved before ScaleMe runs. Snapshots added through
                // UndoXmlList__Add carry scale 1, so the page is scaled at 1.
                this.SavePreScaled_recur(indent);

                _page.currentScale = item.scale;
                _page.ScaleMe(indent, _page.currentScale);
                _page.CalcSizeLayout(indent, eDebug.Turn_Off);

                // Selections are cleared after rebuilding, so selection states stored in the XML
                // are not left active.
                _page.ForceClrIsSelected_recur(indent);

                if(activeNodeMB != null )
                {
                    APP.Set_NewActiveNode(indent, activeNodeMB);
                }

                bool wantToAutoFit = true;
                MyForms.Form_Editor.zoomDiagWin_Current(indent, wantToAutoFit);

                APP.RefreshMe(indent, this);
            }
            else
            {
                MyDebug.DPrint($"{indent} invalid undoFifo_idx");
                APP.RefreshMe(indent, this);
            }


        }

        //find all the arrows in Step Order/ Sequence
        public void find_SeqMBs(string indent)
        {
            // Uses the same guard as UndoXml_loadFrom, searching only when a sequence exists.
            if (MyOp.SeqList.Count > 0)
            {
                find_SeqMBs_recur(indent);
            }
        }


        //--------------------------------------
        public bool ChgSelectArray_2_Copied(string indent)
        {
            // Marks every selected element on the page as copied and returns whether any was
            // marked; the row result is not needed here.
            MyLinkedList<MyLinkedList<MyBase>> lists = this.SelectedNodeArray_all;

            bool ret = ChgSelectArray_2(indent, MyBase.eSelectType.copied, lists, out MyBase row);

            return ret;
        }

        public bool ChgSelectArray_2_Delete(string indent, MyLinkedList<MyLinkedList<MyBase>> lists, out MyBase row_NA)
        {
            // Deletes through the caller's lists; stacks flagged noDelete are left out.
            bool ret = ChgSelectArray_2(indent, MyBase.eSelectType.deleted, lists, out row_NA);

            return ret;
        }
        //--------
        public bool ChgSelectArray_2(string indent, MyBase.eSelectType selectType, out MyLinkedList<MyLinkedList<MyBase>> lists, out MyBase row)
        {
            // When nothing is selected, lists comes back null and the call below returns false.
            lists = this.SelectedNodeArray_all;

            bool ret = this.ChgSelectArray_2(indent, selectType, lists, out row);

            return ret;
        }

        public void getFilename(string indent, out string filename, out string nickname, string filetype = ".pdf")
        {
            // getXml is called before the name is built; its result is not kept.
            getXml(indent);

            // A panel-less page falls back to a placeholder name.
            filename = "___unknown_filename___";
            MyPageDiag panel = Get_myPageDiag(false);
            if (panel != null)
                filename = panel.filename_attr;

            string timeStamp = MyTime.Format_forFileName(DateTime.Now);
            // ".tma" is rewritten inside the name. Example: "plan.tma" becomes "plan_tma__", so
            // the file is "<UserName>___plan_tma____<timestamp>.pdf" and the nickname is the same
            // text with the nickname prefix and no extension.
            filename = filename.Replace(".tma", "_tma__");
            string baseName = filename;
            filename = $"{MyCntx.Current_Login.UserName}___{filename}__{timeStamp}{filetype}";
            nickname = $"{MyCntx.Current_Login.NickName}___{baseName}__{timeStamp}";
        }

        /// <summary>
        /// Looks up the page's panel and forwards to the full overload.
        /// </summary>
        public static bool _getPdfFromCloud(string indent, string page_list_xml, MyPage page, string filename)
        {
            MyPageDiag panel = page.Get_myPageDiag(false);
            return _getPdfFromCloud(indent, page_list_xml, page, panel, filename);
        }

        /// <summary>
        /// Writes the PDF into the PDFs documents folder. Success shows the finished message;
        /// failure closes any open message and shows a failure box. It returns true whether the PDF
        /// was made or not.
        /// </summary>
        public static bool _getPdfFromCloud(string indent, string page_list_xml, MyPage page, MyPageDiag panel, string filename)
        {
            if (APP.isValid(page_list_xml))
            {
                string fullPath = System.IO.Path.Combine(MyFileSystem.kTMA_MyDocs_Path__PDFs, filename);
                if (MyPDF.MakePdf_toFile(indent, page_list_xml, filename, fullPath))
                {
                    MyDebug.DPrint($"{indent} after CreatePDF");
                    pdfMakeFinished(indent, filename);
                }
                else
                {
                    MyDebug.DPrint($"{indent} after CreatePDF");
                    MyForms.MyFormType topForm = MyForms.getTopInstance(indent);
                    if (topForm.isMsgOpen(indent))
                        topForm.TurnMsg_Off(indent);
                    MyForms.OpenMsgBox_OKBut(indent, "PDF failed to create", null);
                }
            }
            return true;
        }

        /// <summary>
        /// Wraps the page XML in a list, derives the file name, and queues an eMakePDF job instead
        /// of making the PDF here; invalid XML queues nothing.
        /// </summary>
        public static void startTheMake(string indent, string xml, MyPage page)
        {
            if (APP.isValid(xml))
            {
                xml = ML.list(xml, "");
                page.getFilename(indent, out string filename, out string nickname, ".pdf");
                APP.addMyToDo(indent, APP.eToDo.eMakePDF, xml, filename, page);
            }
        }

        /// <summary>
        /// Launches the path stored by the last pdfMakeFinished; the argument is ignored.
        /// </summary>
        public static bool OpenPDF(string na)
        {
            System.Diagnostics.Process.Start(full_pdf_path);
            return true;
        }

        public static void pdfMakeFinished(string indent, string filename)
        {
            // The folder shown to the user has the documents base removed, except on Windows,
            // where the full path is shown.
            string folder = MyFileSystem.kTMA_MyDocs_remove_Base(MyFileSystem.kTMA_MyDocs_Path__PDFs);
            if (APP.isWin)
                folder = MyFileSystem.kTMA_MyDocs_Path__PDFs;

            full_pdf_path = System.IO.Path.Combine(MyFileSystem.kTMA_MyDocs_Path__PDFs, filename);

            // On Windows and Mac the message offers an Open PDF action wired to OpenPDF; on other
            // platforms it offers only Cancel.
            if (APP.isWin || APP.isMAC)
            {
                MyForms.Form_Editor._this_.TurnMsg_On(indent, filename, "PDF created in ", folder, null, APP.defaultMsg_OK, OpenPDF, false, "Open PDF");
                return;
            }
            MyForms.Form_Editor._this_.TurnMsg_On(indent, filename, "PDF created in ", folder, null, APP.defaultMsg_OK, null, false, "Cancel");
        }

        public static bool _printWholeFile(string indent)
        {
            // Exports every page of the topmost page's panel. With no panel the XML is empty and
            // startTheMake queues nothing.
            MyPage page = APP.getTopmostMyPage();
            MyPageDiag panel = page?.Get_myPageDiag(false);
            string xml = getPanel_Xml_for_pdf(indent, panel);
            startTheMake(indent, xml, page);
            return true;
        }

        public static bool _printPageOnly(string indent)
        {
            // Exports only the topmost page; that page is dereferenced, so it must exist.
            MyPage page = APP.getTopmostMyPage();
            string xml = page.getPage_Xml_for_pdf(indent);
            startTheMake(indent, xml, page);
            return true;
        }

        /// <summary>
        /// Loads corners so they sit on the elements while those are serialized, emits each section
        /// (without shapes when APP.doHideShapes is set), wraps the result as a bookmarked page
        /// object, and strips the corners again.
        /// </summary>
        public string getPage_Xml_for_pdf(string indent)
        {
            string xml = "";
            loadNoteShapeMBs(indent);
            MyBase[] sections = ChildListToArray();
            if (APP.isValid(sections))
            {
                foreach (MyBase mb in sections)
                {
                    if (APP.doHideShapes)
                        xml += mb.getXml(indent, ML.eGetXml.no_shapes, false);
                    else
                        xml += ML.getXml(indent, mb, false, false, false, false, false);
                }
            }
            xml = ML.obj(ML.my_page(xml, kBookmark_attr), "");
            if (APP.Debug_NoteShapes) MyDebug.DPrint($"{indent} page_xml: {ML.list(xml, "")}", MyDebug.kNoTrim);

            clrNoteShape_Corners(indent);
            return xml;
        }

        public static bool haveSinglePagesAndNoSteps_for_pdf(string indent, MyPageDiag panel)
        {
            // Checks only that the panel exists and has exactly one page.
            if (panel != null && APP.isValid(panel._myPageList, 1) && panel._myPageList.Count == 1)
                return true;

            return false;
        }

        public static string getPanel_Xml_for_pdf(string indent, MyPageDiag panel)
        {
            // Concatenates the PDF XML of each page in the panel's order; with no panel or no
            // valid page list the result is empty.
            string xml = "";
            if (panel != null && APP.isValid(panel._myPageList, 1))
            {
                foreach (MyPage page in panel._myPageList)
                {
                    string page_xml = page.getPage_Xml_for_pdf(indent);
                    xml += page_xml;
                }
            }
            return xml;
        }

        public int getScrollBy_Y
        {
            // The page's scroll offset is the Y location of its enclosing scrollable page, or 0
            // when there is none.
            get
            {
                MyScrollablePage scrollable = Get_myScrollablePage(false);
                if (scrollable != null)
                    return scrollable.myLoc_Y;
                return 0;
            }
        }

        public int setScrollBy_Y
        {
            // Write-only counterpart of getScrollBy_Y; without an enclosing scrollable page the
            // value is discarded.
            set
            {
                MyScrollablePage scrollable = Get_myScrollablePage(false);
                if (scrollable != null)
                    scrollable.myLoc_Y = value;
            }
        }

        public static void reCalcGraphs(string indent, MyLinkedList<MyPage> _pageList = null)
        {
            // Recalculates graphs on each page of the list; a list that fails APP.isValid does
            // nothing.
            if (APP.isValid(_pageList, 1))
            {
                foreach (MyPage page in _pageList)
                {
                    page.reCalcGraphs(indent);
                }
            }
        }

        public static string getPanelXml(string indent, MyLinkedList<MyPage> _pageList = null, string filename = "", int cur_pg_idx = 0)
        {
            // Wraps each page's XML as an object and joins them in list order, then wraps the list
            // as a project carrying the current page index, which defaults to 0 here.
            string xml = "";
            if (APP.isValid(_pageList, 1))
            {
                foreach (MyPage page in _pageList)
                {
                    string page_xml = page.getXml_MyPage(indent, filename, false, false);
                    xml += ML.obj(page_xml, "");
                }
            }
            return ML.my_project(ML.list(xml, ""), MyAttrs.attr___my_page(cur_pg_idx, ""));
        }

        public string getPanelXml(string indent)
        {
            // Uses the panel's file name and current page index. Without a MyPageDiag, the project
            // holds no pages and the index stays 1.
            string xml = "";
            int cur_pg_idx = 1;
            if (myLogDiagWinBase != null && myLogDiagWinBase is MyPageDiag)
            {
                MyPageDiag panel = (MyPageDiag)myLogDiagWinBase;
                if (APP.isValid(panel._myPageList, 1))
                {
                    foreach (MyPage page in panel._myPageList)
                    {
                        string page_xml = page.getXml_MyPage(indent, panel.filename, false, false);
                        xml += ML.obj(page_xml, "");
                    }
                }
                cur_pg_idx = panel.curPageIdx;
            }
            return ML.my_project(ML.list(xml, ""), MyAttrs.attr___my_page(cur_pg_idx, ""));
        }

        public void clearBitmapCache(string indent)
        {
            // Clears the cached bitmap of every row in every section.
            foreach (MySection section in ChildListToArray())
            {
                foreach (MyBase row in section.ChildListToArray())
                {
                    MyBitmapCache.ClearGraphicsBM(indent, row);
                }
            }
        }

        public void reCalcGraphs(string indent)
        {
            // Recalculates graphs only in drawing rows that actually hold a drawing.
            foreach (MySection section in ChildListToArray())
            {
                foreach (MyBase row in section.ChildListToArray())
                {
                    if (row is MyEqRowDrw)
                        ((MyEqRowDrw)row).GetChild_myDrawing()?.reCalcGraphs(indent);
                }
            }
        }

        /// <summary>
        /// Serializes the page: sections with the chosen flags, with note-shape corners loaded
        /// during serialization. The page attributes (scroll Y, file name, read-only) are set, the
        /// sequence list is prepended when arrow ends are needed, and the result is wrapped as a
        /// page element. The result is re-parsed as a check.
        /// </summary>
        public string getXml_MyPage(string indent, string filename = "", bool need_cursor = false, bool need_arrow_end = false)
        {
            MyBase[] sections = ChildListToArray();
            MyDebug.DoAssert(APP.isValid(sections), "Cannot have a fully blank project, likely deleted last section");

            ML.eGetXml getXmlFlags = ML.eGetXml.none;
            // The global getXml debug flag is saved here and restored after the sections are
            // serialized.
            bool saved_Debug_getXml = APP.____Debug_getXml;

            if (need_cursor)
                getXmlFlags |= ML.eGetXml.need_cursor;
            if (need_arrow_end)
                getXmlFlags |= ML.eGetXml.need_arrow_end;

            loadNoteShapeMBs(indent);

            string xml = "";
            foreach (MyBase mb in sections)
            {
                xml += ML.getXml(indent, mb, getXmlFlags, false);
            }

            APP.____Debug_getXml = saved_Debug_getXml;

            if (APP.Debug_NoteShapes)
            {
                int num_note_shape_corners = 0;
                string rest = xml;
                // Counts "NS@" markers by cutting the string after each hit. Example: "aNS@bNS@c"
                // counts 2.
                while (rest.Contains("NS@"))
                {
                    rest = rest.Remove(0, rest.IndexOf("NS@") + 3);
                    num_note_shape_corners++;
                }
                MyDebug.DPrint($"{indent}num_note_shape_corners: {num_note_shape_corners}");
            }

            clrNoteShape_Corners(indent);

            // page_y is recorded only when the page has a parent. The file name is always
            // overwritten, so the empty default clears any earlier value.
            if (_myParent != null)
                _myAttr.page_y = getScrollBy_Y;

            _myAttr.filename = filename;
            // read_only is only ever set to true here, never reset to false.
            if (isReadOnly)
                _myAttr.read_only = true;

            if (need_arrow_end)
                xml = OpMenuSequence.getXml_seqList() + xml;

            xml = ML.my_page(xml, _myAttr.ToString(false, false, false, true));

            // If the result does not parse back, it is logged and asserted, but the XML is still
            // returned.
            if (ML.Get_XmlDocElement(indent, new MyXml(xml), true, false) == null)
            {
                MyDebug.DPrint_whereFrom($"{indent}Invalid xml", false);
                MyDebug.DPrint($"{indent}Invalid xml: {xml}", MyDebug.kNoTrim);
                MyDebug.DoAssert(false, "Invalid xml");
            }
            return xml;
        }

        public static MyPage MakePageFromXml(string indent, string xml, bool read_only = false)
        {
            bool debug_parse = false;
            bool chgCopyOnPaste = true;
            MyBase activeNodeMB = null;
            // The parsed root is cast to MyPage, so a root of another type throws, while a null
            // result stays null.
            MyPage page = (MyPage)ML.MakeFromXml(indent, xml, read_only, null, ref debug_parse, chgCopyOnPaste, false, false, ref activeNodeMB, false);
            return page;
        }

        public MyLinkedList<MyBase> SelectedArray_Cell_first
        {
            get
            {
                // Returns the first selection list, or null when there is none.
                MyLinkedList<MyLinkedList<MyBase>> lists =
                    this.getMultiSelectionList("internal: ");
                if (APP.isValid(lists))
                    return lists.First();
                return null;
            }
        }

        public MyLinkedList<MyLinkedList<MyBase>> SelectedNodeArray_all
        {
            get
            {
                // Returns all selection lists, or null when they fail APP.isValid.
                MyLinkedList<MyLinkedList<MyBase>> lists =
                    this.getMultiSelectionList("internal: ");
                if (APP.isValid(lists))
                    return lists;
                return null;
            }
        }

        //--------
        //-------------------------------
        public MyLinkedList<MyLinkedList<MyBase>> getMultiSelectionList(string indent)
        {
            // Same as the three-argument overload, with the row and cell results discarded and the
            // lists dumped for debugging.
            MyLinkedList<MyLinkedList<MyBase>> retList = this.getMultiSelectionList(indent, out MyBase row, out MyBase cell_or_Cmt);
            APP.DumpLists(indent, retList);
            return retList;
        }

        /// <summary>
        /// Walks every section's rows and collects selected elements into one shared list. Comment
        /// rows ask their comment; equation rows with both cells ask the left cell, the right cell,
        /// then the right cell's row note. Once a row yields selections, row is set and later rows
        /// are skipped. The walk returns at once unless special edit mode is on or that row is the
        /// drag source row.
        /// </summary>
        public MyLinkedList<MyLinkedList<MyBase>> getMultiSelectionList(string indent, out MyBase row, out MyBase cell_or_Cmt)
        {
            bool debug_me = false;

            debug_me |= APP.Debug_Selection;

            if (debug_me) MyDebug.DPrint($"{indent} {namedPtr}");

            MyLinkedList<MyLinkedList<MyBase>> retList = null;

            row = null;
            cell_or_Cmt = null;

            MyBase[] mbs = this.ChildListToArray();


            if (APP.isValid(mbs))
            {
                foreach (MyBase ch in mbs)
                {
                    if (debug_me) MyDebug.DPrint($"{indent} {ch.namedPtr}");

                    MyBase[] chChs = ch.ChildListToArray();       //find all selected mbs

                    if (APP.isValid(chChs))
                    {
                        // The list is created at the first section that has rows, so a page whose
                        // sections all lack rows returns null rather than an empty list.
                        if (retList == null) retList = new MyLinkedList<MyLinkedList<MyBase>>("");

                        foreach (MyBase section_sibling in chChs)
                        {
                            if (debug_me) MyDebug.DPrint($"{indent} {section_sibling.namedPtr}");
                            if ((section_sibling) is MyEqRowCmt)
                            {
                                if (row == null)
                                {
                                    MyComment _cmt = ((MyEqRowCmt)section_sibling).Comment; 
                                    if (_cmt != null)
                                    {
                                        if (debug_me) MyDebug.DPrint($"{indent} check Comment {_cmt.namedPtr}");
                                        MyLinkedList<MyBase> doNotNeed_1 = null;
                                        _cmt.getSelections(indent, retList, ref doNotNeed_1, false, debug_me);
                                        // APP.isValid tests the shared list, not just this
                                        // comment's contribution, so selections gathered earlier
                                        // also count here.
                                        if (APP.isValid(retList))
                                        {
                                            if (cell_or_Cmt == null)
                                                cell_or_Cmt = _cmt;

                                                // row is set whenever the list is valid, whether or
                                                // not cell_or_Cmt was already set.
                                                row = section_sibling;
                                            if (!APP.doSpecialEditMode && (row != APP.DD__Source.theRow))
                                                return retList;
                                        }
                                    }
                                }

                            }
                            else if (section_sibling is MyEqRow)
                            {
                                // Rows missing either cell are skipped entirely, including their
                                // row note.
                                if (row == null && ((MyEqRow)section_sibling).LeftCell != null && ((MyEqRow)section_sibling).RightCell != null)
                                {
                                    if (debug_me) MyDebug.DPrint($"{indent} check LeftCell {((MyEqRow)section_sibling).LeftCell.namedPtr}");
                                    MyLinkedList<MyBase> doNotNeed_1 = null;
                                    ((MyEqRow)section_sibling).LeftCell.getSelections(indent, retList, ref doNotNeed_1, false, debug_me);
                                    if (APP.isValid(retList))
                                        cell_or_Cmt = ((MyEqRow)section_sibling).LeftCell;

                                    if (debug_me) MyDebug.DPrint($"{indent} check RightCell {((MyEqRow)section_sibling).RightCell.namedPtr}");
                                    doNotNeed_1 = null;
                                    ((MyEqRow)section_sibling).RightCell.getSelections(indent, retList, ref doNotNeed_1, false, debug_me);
                                    if (APP.isValid(retList))
                                    {
                                        if (cell_or_Cmt == null)
                                            cell_or_Cmt = ((MyEqRow)section_sibling).RightCell;

                                        row = section_sibling;
                                        if (!APP.doSpecialEditMode && (row != APP.DD__Source.theRow))
                                            return retList;
                                    }

                                    // The row note is taken from the right cell, and its
                                    // selections are added even when the right cell already
                                    // matched.
                                    MyRowNote rowNote = ((MyEqRow)section_sibling).RightCell.GetChild_myRowNote(); 
                                    if (rowNote != null)
                                    {
                                        rowNote.getSelections(indent, retList, ref doNotNeed_1, false, debug_me);
                                        if (APP.isValid(retList))
                                        {
                                            if (cell_or_Cmt == null)
                                                cell_or_Cmt = ((MyEqRow)section_sibling).RightCell;

                                            row = section_sibling;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }

            return retList;
        }
        //------------
        public void matchLabelWidths(string indent)
        {
            // Two passes over every row. The first finds the widest label that is a row's first
            // child; the second sets each such label to that width. Example: label widths 40, 65
            // and 52 all become 65. When no label is found, nothing changes.
            bool debug = false;

            if (debug) MyDebug.DPrint($"{indent} {this.namedPtr}");

            int max_width = 0;

            MyBase[] mbs = this.ChildListToArray();

            if (APP.isValid(mbs))
            {
                foreach (MyBase secRow in mbs)
                {

                    if (debug) MyDebug.DPrint($"{indent}Get Max:  {secRow.namedPtr}");

                    MyBase[] secRowChildArray = secRow.ChildListToArray();

                    if (APP.isValid(secRowChildArray))
                    {
                        foreach (MyBase nextChild in secRowChildArray)
                        {

                            if (debug) MyDebug.DPrint($"{indent}Get Max:  {nextChild.namedPtr}");

                            MyBase child = nextChild.ChildFirst(); 
                            if (child is MyEqLabel)
                            {
                                max_width = System.Math.Max(max_width, child.myW);
                            }
                        }
                    }
                }
            }

            if (max_width > 0)
            {
                if (APP.isValid(mbs))
                {
                    foreach (MyBase secRow in mbs)
                    {
                        if (debug) MyDebug.DPrint($"{indent}set Max:  {secRow.namedPtr}");

                        MyBase[] secRowChildArray = secRow.ChildListToArray();

                        if (APP.isValid(secRowChildArray))
                        {
                            foreach (MyBase nextChild in secRowChildArray)
                            {

                                if (debug) MyDebug.DPrint($"{indent}set Max:  {nextChild.namedPtr}");

                                MyBase child = nextChild.ChildFirst(); 
                                if (child is MyEqLabel)
                                {
                                    child.Set_Width(indent, max_width);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void DumpSections(string indent)
        {
            int i = 0;
            // Each child is cast to MySection to read its compressed flag.
            foreach (MyBase mb in this.ChildListToArray())
            {
                MyDebug.DPrint($"{indent}Sections[{i++}]:    {mb.namedPtr}        compressed: {((MySection)mb).isCompressed}");
            }
        }

        /// <summary>
        /// One undo step: the page XML, the scale to restore it at, and a hidden flag. Both
        /// constructors draw a label number from one static counter.
        /// </summary>
        public class SavedSteps
        {
            private static int instance = 1;

            private int myInstance;
            public string xml;
            public bool isHidden;
            public float scale;

            public string namedPtr
            {
                get { return DebugStuff.Global.AddLeading_Hex("Step_", myInstance); }
            }

            public SavedSteps(SavedSteps step)
            {
                // A copy gets its own new label number; only the xml, scale and hidden values are
                // taken from the source.
                myInstance = instance++;
                isHidden = step.isHidden;
                xml = step.xml;
                scale = step.scale;
            }

            public SavedSteps(string xml, float scale = 1f, bool hidden = false)
            {
                myInstance = instance++;
                isHidden = hidden;
                this.xml = xml;
                this.scale = scale;
            }

            /// <summary>
            /// Emits the scale only when it is neither 1 nor 0, then the XML when it is valid.
            /// Example: scale 1.5 gives a float part followed by the message part; scale 1 gives
            /// only the message part.
            /// </summary>
            public string getXml()
            {
                string ret = "";
                if (APP.isNotEqual_1f(scale) && !APP.isEqualZero(scale))
                    ret += CloudML.float_(scale);
                if (APP.isValid(xml))
                    ret += CloudML.msg_xml(xml);
                return ret;
            }
        }
    }

}
