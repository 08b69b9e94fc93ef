/*
 * Manages the shared per-element state of a tree of MyNode leaves and MyStack containers:
 * selection flags, layout attributes, grid geometry, drawing styles and size scalers. Most layout
 * and drawing values live in a MyAttrs object reached through _myAttr, which is created on first
 * read, and the many get/set helpers here read and write its fields. Selection, highlight, copy
 * and delete marks are pushed down the tree by recursive methods that walk each element's
 * children. verifyContiguousSelects and fix_ContiguousSelects work as a pair to merge scattered
 * selected runs into one block. copyScaler moves font scale, font and zoom settings between any
 * pairing of nodes and stacks.
 */
using System.Linq;
using DebugStuff;
using static FenvaTra.SysConst;
using MathNet.Numerics;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// Read-only view of the stack recorded by setSG_Parent_Top; outside code changes it only
        /// through that method.
        /// </summary>
        public MyStack SG_Parent_Top { get { return this.___SG_Parent_Top; } }
        public void setSG_Parent_Top(string indent, MyStack stk)
        {
            // A null stack is ignored, so the earlier parent stays recorded and nothing is logged.
            if (stk != null)
            {
                ___SG_Parent_Top = stk;
                MyDebug.DPrint_whereFrom( Global.sprintf( "{0}{1} list <<==  {2}    SG_Parent_Top", 
                                            indent, this.namedPtr, stk.namedPtr), false);
            }
        }

        /// <summary>
        /// After a whole combo, function or table is found to be deleted, the check moves on to
        /// its parent, so that enclosing structures can also be found fully deleted. The three
        /// branches are tried in order, and only the first one that exists is used.
        /// </summary>
        public void checkIfWholeFunc_Deleted(string indent)
        {
            // Only one branch runs: a combo base takes precedence over a function, and a function
            // over a table, even when the element belongs to more than one.
            if (this.Get_myComboBase(false) != null)
            {
                // checkDelete_WholeFunc returns true when the whole combo turned out to be
                // deleted; only then does the climb continue to the combo's parent.
                if (this.Get_myComboBase(false).checkDelete_WholeFunc(indent))
                {
                    // continue up the chain
                    if (this.Get_myComboBase(false) != null)  // did a deletion test, could be null
                    {
                        // Recursing on the parent lets an enclosing combo, function or table be
                        // found fully deleted in turn, and the climb stops at the first level that
                        // is not wholly deleted or has no parent.
                        var parent = this.Get_myComboBase(false)._myParent;
                        if (parent != null)
                            parent.checkIfWholeFunc_Deleted(indent);
                    }
                }
            }
            else if (this.Get_myFunction(false) != null)
            {
                // Same climb as the combo branch, but started from the function that owns this
                // element.
                if (this.Get_myFunction(false).checkDelete_WholeFunc(indent))
                {
                    // continue up the chain
                    if (this.Get_myFunction(false) != null)  // did a deletion test, could be null
                    {
                        var parent = this.Get_myFunction(false)._myParent;
                        if (parent != null)
                            parent.checkIfWholeFunc_Deleted(indent);
                    }
                }
            }
            else if (this.Get_myTable(false) != null)
            {
                // Tables use checkDelete_WholeTable; once it reports true, the climb goes on
                // through the table's parent exactly as in the other branches.
                if (this.Get_myTable(false).checkDelete_WholeTable(indent))
                {
                    // continue up the chain
                    if (this.Get_myTable(false) != null)  // did a deletion test, could be null
                    {
                        var parent = this.Get_myTable(false)._myParent;
                        parent?.checkIfWholeFunc_Deleted(indent);
                    }
                }
            }
        }

        /// <summary>
        /// Every assignment writes a debug line with the new value and this element's name, even
        /// when the value does not change.
        /// </summary>
        public bool isEclipse 
        { 
            get 
            {
                return _isEclipse;
            } 
            set 
            {
                _isEclipse = value;
                MyDebug.DPrint(Global.sprintf("isEclipse = {0}          {1}", value, this.NamedPtr()), false);
            } 
        }

        /// <summary>
        /// Number of direct children only, not descendants; an element whose child list was never
        /// created reports 0.
        /// </summary>
        public int Count
        {

            get
            {
                if (this.MyChildList != null)
                    return this.MyChildList.Count;
                else
                    return 0;
            }
        }

        public string _myXmlElement
        {
            get
            {
                return ___myXmlElement;
            }
            set
            {
                ___myXmlElement = value;
            }
        }

        public bool isNode_Base
        {
            set
            {
                ___isNode_Base = value;
            }
            get
            {
                return ___isNode_Base;
            }
        }

        /// <summary>
        /// Returns 1.0 for ordinary elements and the shared sub/superscript factor when the element
        /// is marked as either a subscript or a superscript.
        /// </summary>
        public float _mySubSupScaler
        {
            get
            {
                if (!this.isNode_Super && !this.isNode_Sub)
                    return 1.0f;
                return SysConst.kDef_SubSup_Scaler;
            }
        }

        /// <summary>
        /// Same pattern as _mySubSupScaler, using the over/under factor for elements marked over or
        /// under.
        /// </summary>
        public float _myOverUnderScaler
        {
            get
            {
                if (!this.isNode_Over && !this.isNode_Under)
                    return 1.0f;
                return SysConst.kDef_UnderOver_Scaler;
            }
        }

        /// <summary>
        /// Returns a fixed 1.0, so functions add no scaling of their own at this level.
        /// </summary>
        public float _myFunctionScaler
        {
            get
            {
                return 1.0f;
            }
        }

        /// <summary>
        /// Returns a fixed 1.0, so fractions add no scaling here.
        /// </summary>
        public float _myFracScaler
        {
            get
            {
                return 1.0f;
            }
        }

        /// <summary>
        /// Elements marked as either kind of units use kDef_Units_Scaler; everything else gets 1.0.
        /// </summary>
        public float _myUnitsScaler
        {
            get
            {
                if (!this.isNode_Units && !this.isNode_EUnits)
                    return 1.0f;
                return SysConst.kDef_Units_Scaler;
            }
        }

        /// <summary>
        /// Returns kDef_BUnits_Scaler only for elements with the BUnits flag set, otherwise 1.0.
        /// </summary>
        public float _myBUnitsScaler
        {
            get
            {
                if (!this.isNode_BUnits && !this.isNode_BUnits)
                    return 1.0f;
                return SysConst.kDef_BUnits_Scaler;
            }
        }

        /// <summary>
        /// An atomic element gets the atomic factor unless it is also a function, in which case it
        /// gets 1.0.
        /// </summary>
        public float _myAtomicScaler
        {
            get
            {
                if (!this.isNode_Atomic
                    || this.isNode_Function
                    )
                    return 1.0f;
                return SysConst.kDef_Atomic_Scaler;
            }
        }

        /// <summary>
        /// Copies the role flags from 'from' to 'too' so the scaler properties above compute the
        /// same factors for both; no attributes, children or sizes are copied.
        /// </summary>
        public static void CopyNodeSizing(string indent, MyBase too, MyBase from)
        {
            // MyStack
            too.isNode_Function = from.isNode_Function;
            too.isNode_Frac = from.isNode_Frac;
            too.isNode_Atomic = from.isNode_Atomic;
            // MyNode
            too.isNode_Over = from.isNode_Over;
            too.isNode_Under = from.isNode_Under;
            too.isNode_Sub = from.isNode_Sub;
            too.isNode_Super = from.isNode_Super;
            too.isNode_Units = from.isNode_Units;
            too.isNode_BUnits = from.isNode_BUnits;
            too.isNode_Base = from.isNode_Base;
            too.isNode_EUnits = from.isNode_EUnits;
        }
#nullable enable

        /// <summary>
        /// Points the attribute object back at this element. Reading _myAttr creates an ownerless
        /// MyAttrs when none exists, so calling this also ensures one is present.
        /// </summary>
        public void setAttrOwner()
        {
            if (_myAttr != null)
                _myAttr.owner = this;
        }

#nullable disable

        /// <summary>
        /// Gives access to this element's layout and style attributes. Reads never return null, and
        /// writes can trigger a size recalculation for nodes.
        /// </summary>
        public MyAttrs _myAttr
        {
            get
            {
                // The object is built with a null owner; setAttrOwner fills in the back-reference
                // afterwards.
                if (____myAttr == null)
                    ____myAttr = new MyAttrs((MyBase)null);
                return ____myAttr;
            }
            set
            {
                // Replacing an existing attribute object is logged with the new object's hash and
                // owner name.
                if (____myAttr != null)
                {

                    MyDebug.DPrint_whereFrom( Global.sprintf("Set new ____myAttr:  {0}   for  {1}",
                                                                    value.GetHashCode(),
                                                                    value.owner.NamedPtr()), false);
                    ____myAttr = value;

                }

                /// setting from FrontEnd has a scaler, 
                if (value.scaler != 0.0f           // data from Testbench has uninitialized scaler
                        && value.scaler != 1.0f    // no fontsize change
                    )
                {
                    // Font-size logging is controlled by its own switch, separate from the general
                    // debug output.
                    if (APP.Debug_ShowFontSize)
                        MyDebug.DPrint_whereFrom( Global.sprintf("{0}    set fontSizeScaler:   {1}", this.NamedPtr(), value.scaler), false);

                    // The new attributes are stored before doMySizeCalc runs, so the recalculation
                    // uses the new scaler. A scaler of 0 or 1 is stored without any recalculation.
                    ____myAttr = value;
                    // Only MyNode elements are resized here; stacks just keep the new attributes.
                    if (this is MyNode)
                        ((MyNode)this).doMySizeCalc("_myAttr: ", false);
                }
                else ____myAttr = value;
            }               
        }

        /// <summary>
        /// Turns every selected element in this subtree into a highlighted, unselected one and
        /// returns true if at least one element was converted.
        /// </summary>
        public bool ChgSelectArray_recur(string indent)
        {
            bool ret_status = false;
            // The mark is swapped, not added: selection is cleared before highlight is set, so an
            // element never holds both marks after this step.
            if (isSelected)
            {
                    clrIsSelected();
                    setIsHighlight();
                    ret_status = true;
            }
            // Children are visited even when this element was not selected, so selections deeper
            // in the tree are converted too.
            if (this.Count > 0)
            {
                var mca = new MyForEach<MyBase>(ChildListToArray());
                while (mca.inRange)
                {
                    if (mca.current.ChgSelectArray_recur(indent))
                        ret_status = true;
                    mca.next();
                }
            }
            return ret_status;
        }

        /// <summary>
        /// Sets no_redLineDelete on this element and on every descendant, depth first, with no
        /// check of earlier values.
        /// </summary>
        public void set_No_redLineDelete_recur()
        {
            no_redLineDelete = true;
            if (this.HasChildren())
            {
                var mca = new MyForEach<MyBase>(ChildListToArray());
                while (mca.inRange)
                {
                    mca.current.set_No_redLineDelete_recur();
                    mca.next();
                }
            }
        }

        // returns true if changed
        public bool setMeSelected(string indent, eSelectType which, bool toggleSelected = false)
        {
            // ret_status becomes true for a non-toggle select whether or not the element was
            // already selected. Toggling, deleting, highlighting and copying add nothing to the
            // result for this element, although a child can still report true.
            bool ret_status = false;
            switch (which)
            {
                case eSelectType.selected:
                    bool wasSelected = isSelected;
                    // In toggle mode the flag flips, so a selected element becomes unselected.
                    if (toggleSelected)
                        toggleIsSelected();
                    else
                    {
                        ret_status = true;
                        setIsSelected();
                    }
                    // this is to make the display distinct one you've convinced yourself its right
                    if (!wasSelected
                        && isSelected
                        )
                    {
                        // A stack checks its own function for full selection, while a leaf asks
                        // its combo base, if it has one. This runs only when the element has just
                        // become selected.
                        if (this is MyStack)
                            (this as MyStack).checkIfWholeFunc_Selected(indent);
                        else
                            this.Get_myComboBase(false)?.checkIfWholeFunc_Selected(indent);
                    }
                    break;
                // Marks the element deleted; selection flags are left untouched here.
                case eSelectType.deleted:  // only doing PHASE III
                    setIsDeleted();
                    break;
                case eSelectType.highlight:
                    setIsHighlight();
                    break;
                // Sets the copied mark directly; the caller is expected to apply it to elements
                // already selected.
                case eSelectType.copied: // note that copied is based on Selected
                    setIsCopied();
                    break;
                default:
                    MyDebug.DoAssert(false, "handle all eSelectType types here");
                    break;
            }
            // Every child receives the same request with a deeper indent, so a request on a stack
            // marks its whole subtree.
            if (this.HasChildren())
            {
                MyBase[] mba = this.ChildListToArray();
                foreach (MyBase mb in mba)
                {
                    if (mb.setMeSelected(indent + "   ", which, toggleSelected))
                        ret_status = true;
                }
            }
            return ret_status;
        }

        /// <summary>
        /// Applies a mark to a selectable element and its subtree, records newly selected elements,
        /// and triggers the whole-function check. Elements whose type is not selectable are skipped
        /// entirely, with no recursion and a false result.
        /// </summary>
        public bool DoSetSelected(string indent, eSelectType which, bool toggleSelected = false)
        {
            bool ret_status = false;
            if (this.isTypeSelectable())
            {
                // An element is pushed onto LiveSelection_List only when it is not already
                // selected, so repeated requests do not add it twice through this path.
                if (!isSelected)
                {
                    LiveSelection_List.Push(this);
                }
                // The earlier state is captured before setMeSelected changes it. It decides both
                // the selection repair and whether the element counts as newly selected.
                bool wasSelected = this.isSelected;
                if (this.setMeSelected(indent, which, toggleSelected))
                    ret_status = true;
                // repair conditional selection by clearing
                if (wasSelected
                    && which != eSelectType.selected)
                    this.clrIsSelected();
                // this is to make the display distinct one you've convinced yourself its right
                if (which == eSelectType.selected
                    && !wasSelected
                    && isSelected)
                        (this._myParent as MyStack).checkIfWholeFunc_Selected(indent);
            }

            return ret_status;
        }

        // return true if changed
        private bool clrMeSelected(string indent, eSelectType which = eSelectType.selected)
        {
            // Clears one kind of mark from this element and its subtree and returns true if any
            // element reports a change. Only selected, deleted and copied are handled here.
            bool ret_status = false;
            // there is only 1 valid back here  ... deleting 
            switch (which)
            {
                case eSelectType.selected:
                    // For selection, the result depends on clrIsSelected reporting that the flag
                    // was actually set, so clearing an unselected element does not count as a
                    // change.
                    if (clrIsSelected())
                        ret_status = true;
                    break;
                case eSelectType.deleted:
                    clrIsDeleted();
                    ret_status = true;
                    break;
                // Copied is reported as changed without clearing any flag on the element.
                case eSelectType.copied:
                    ret_status = true;
                    break;
                // Highlight and any other type fall here and raise an assertion, and no flag is
                // changed.
                default:
                    MyDebug.DoAssert(false, "handle all eSelectType types here");
                    break;
            }
            if (HasChildren())
            {
                MyBase[] mba = this.ChildListToArray();
                foreach (MyBase mb in mba)
                {
                    if (mb.clrMeSelected(indent + "   ", which))
                        ret_status = true;
                }
            }
            return ret_status;
        }


        /// <summary>
        /// Public entry for clearing. Unselectable elements return false without their subtree
        /// being visited.
        /// </summary>
        public bool DoClrSelected(string indent, eSelectType which = eSelectType.selected)
        {
            bool ret_status = false;
            if (this.isTypeSelectable()
                && this.clrMeSelected(indent, which)
                )
                    ret_status = true;

            return ret_status;
        }

        // as described this will terminate selected operations
        // e.g. subset Selection
        public bool verifyContiguousSelects(string indent)
        {
            // A run is a stretch of consecutive selected or copied nodes in depth-first order.
            // Exactly one run means the selection is contiguous.
            int select_area_cnt = 0; // >1 means, something not right
            bool in_select = false;
            MyArrayList<MyBase> myArrayList = new MyArrayList<MyBase>();
            // The first pass counts runs and puts the first node of each run into myArrayList.
            verifyContiguousSelects( indent, ref select_area_cnt, ref in_select, myArrayList);
            // With two or more runs, or with none, the fill pass is tried. With no runs the list
            // is empty, so the fill does nothing and the result stays false.
            if (select_area_cnt != 1)
            {
                MyDebug.DPrint(Global.sprintf( "{0} select_area_cnt: {1}", indent, select_area_cnt), false);
                bool setting = false;
                // Example: leaves A B C D E with A, B and D selected give two runs and the list
                // [A, D]. The fill pass selects B, C and D, which leaves one run.
                fix_ContiguousSelects(indent, myArrayList, ref setting);
            }
            // reverify to see if its right
            select_area_cnt = 0; // >1 means, something not right
            in_select = false;
            // The second pass starts with fresh counters but reuses the list. Only the recount
            // decides the result.
            verifyContiguousSelects(indent, ref select_area_cnt, ref in_select, myArrayList);

            // True only when the tree now holds a single run.
            return select_area_cnt == 1;
        }

        /// <summary>
        /// Depth-first helper. in_select carries across the whole tree, so a run can span nodes
        /// under different stacks.
        /// </summary>
        public void verifyContiguousSelects(string indent, ref int select_area_cnt, ref bool in_select, MyArrayList<MyBase> list)
        {
            // Only MyNode leaves open or close a run. Stacks just pass the walk down to their
            // children, so a selected stack by itself neither starts nor ends a run.
            if (this is MyNode)
            {
                if (isSelected || isCopied)
                {
                    if (!in_select)
                    {
                        // Only the first node of each run is recorded, so the list grows by one
                        // per run and its length equals select_area_cnt.
                        list.Add(this);
                        select_area_cnt = select_area_cnt + 1;
                        MyDebug.DPrint(Global.sprintf("{0} select_area_cnt: {1}     {2}", indent, select_area_cnt, namedPtr), false);
                    }
                    in_select = true;
                }
                else
                    in_select = false;

            }
            // a stack can be selected - think what you want results to be and recursive
            if (this.HasChildren())
            {
                MyForEach<MyBase> mfea = new MyForEach<MyBase>(ChildListToArray());
                while (mfea != null && mfea.inRange)
                {
                    mfea.current.verifyContiguousSelects(indent + "   ", ref select_area_cnt, ref in_select, list);
                    mfea.next();
                }
            }
        }

        // this is effectively a hack
        public void fix_ContiguousSelects(string indent, MyArrayList<MyBase> list, ref bool setting)
        {
            // Once the last run start has been reached the list is cleared, so every later visit
            // returns at once. The same happens when there was nothing to fix.
            if (list.Count == 0)  
                return;
            if (this is MyNode)
            {
                if (!setting)
                {
                    // start list only one on it; piecemeal is death
                    if (list.First() == this)
                    {
                        // The first recorded node is already selected; it only switches on setting
                        // so the nodes after it get selected.
                        setting = true;
                    }
                }
                else
                {
                    // Every node after the first run start, up to and including the last run
                    // start, is selected, which fills the gaps between runs.
                    setIsSelected(); // The MAIN POINT                    
                    MyDebug.DPrint(Global.sprintf("{0} {1} setSelected ", indent, namedPtr), false);
                    // The last recorded node is the start of the final run, so the nodes after it
                    // are already selected and filling can stop.
                    if (list.Last() == this)
                    {
                        // done had 1 in it næ had 1st noted but not last
                        MyDebug.DPrint(Global.sprintf("{0} {1} end of setting section", indent, namedPtr), false);
                        setting = false;
                        // Clearing the list makes every remaining visit hit the empty-list return,
                        // which ends the whole walk. This node's children are not visited.
                        list.Clear(); // vitally important
                        return;
                    }
                }

            }
            // a stack can be selected - think what you want results to be and recursive
            if (this.HasChildren())
            {
                MyForEach<MyBase> mfea = new MyForEach<MyBase>(ChildListToArray());
                while (mfea != null && mfea.inRange)
                {
                    mfea.current.fix_ContiguousSelects(indent + "   ", list, ref setting);
                    mfea.next();
                }
            }
        }

        // using this for delete and copy as new paradigm
        // one cursor means setting only
        //
        // This sets the parent and then sets the depth properly
        //
        public bool DoSetSelected_Recur(string indent, eSelectType which = eSelectType.selected, bool toggleSelected = false)
        {
            // DoSetSelected already passes the request down through setMeSelected. This loop then
            // calls DoSetSelected on each descendant as well, so a descendant is reached more than
            // once, and each visit can push it onto LiveSelection_List if it is still unselected.
            bool ret_status = false;
            if (DoSetSelected(indent, which, toggleSelected))
                ret_status = true;

            // Unlike the other walks, there is no HasChildren guard; the loop relies on
            // ChildListToArray for a childless element.
            MyForEach<MyBase> mfea = new MyForEach<MyBase>(ChildListToArray());
            while (mfea != null && mfea.inRange)
            {
                if (mfea.current.DoSetSelected_Recur(indent + "    ", which, toggleSelected))
                    ret_status = true;
                mfea.next();
            }

            return ret_status;
        }

        /// <summary>
        /// Counts elements in this subtree, including this one, that carry the given mark.
        /// </summary>
        public int numberSelected(string indent, eSelectType which)
        {
            int count = 0;

            // The shared counter is passed by reference and the recursive call returns it, so the
            // total reflects the whole subtree.
            return numberSelected_Recur(indent, which, ref count);
        }

        public int numberSelected_Recur(string indent, eSelectType which, ref int count)
        {
            // Only deleted and selected are counted. Any other type, such as copied or highlight,
            // gives 0.
            switch (which)
            {
                case eSelectType.deleted:
                    if (this.isDeleted)
                        count++;
                    break;
                case eSelectType.selected:
                    if (this.isSelected)
                        count++;
                    break;
            }

            MyForEach<MyBase> mfea = new MyForEach<MyBase>(ChildListToArray());
            while (mfea != null && mfea.inRange)
            {
                // The return value of the child call is ignored; the total builds up through the
                // ref counter.
                mfea.current.numberSelected_Recur(indent + "    ", which, ref count);
                mfea.next();
            }
            return count;
        }

#nullable disable
        /// <summary>
        /// Matched width and stretched width must not both be set; the assertion checks this after
        /// the flag is set.
        /// </summary>
        public void setMatchedSib_Width()
        {
            if (this._myAttr != null)
            {
                this._myAttr.matched_w = true;
                MyDebug.DoAssert(!this._myAttr.stretch_w, "can't have stretch and matched_w both set");
            }
        }

        /// <summary>
        /// Same rule for height: matched and stretched height must not both be set.
        /// </summary>
        public void setMatchedSib_Height()
        {
            if (this._myAttr != null)
            {
                this._myAttr.matched_h = true;
                MyDebug.DoAssert(!this._myAttr.stretch_h, "can't have stretch_h and matched_h both set");
            }
        }

        public void clrMatchedSib_Width()
        {
            if (this._myAttr != null)
            {
                this._myAttr.matched_w = false;
            }
        }

        public void clrIsStretched_w()
        {
            if (this._myAttr != null)
            {
                this._myAttr.stretch_w = false;
            }
        }

        public void clrMatchedSib_Height()
        {
            if (this._myAttr != null)
                this._myAttr.matched_h = false;
        }

        public bool MatchSibling_h_Left
        {
            get
            {
                if (this._myAttr == null)
                    return false;
                return this._myAttr.matched_h_l;
            }
        }

        public bool MatchSibling_h_Right
        {
            get
            {
                if (this._myAttr == null)
                    return false;
                return this._myAttr.matched_h_r;
            }
        }
        public void setMatchSiblingLeft()
        {
            if (this._myAttr != null)
                this._myAttr.matched_h_l = true;
        }
        public void setMatchSiblingRight()
        {
            if (this._myAttr != null)
                this._myAttr.matched_h_r = true;
        }
        public void clrMatchSiblingLeft()
        {
            if (this._myAttr != null)
                this._myAttr.matched_h_l = false;
        }
        public void clrMatchSiblingRight()
        {
            if (this._myAttr != null)
                this._myAttr.matched_h_r = false;
        }
        /// <summary>
        /// Right and left docking exclude each other. Docking right clears docked_l, and stretching
        /// width must be off.
        /// </summary>
        public void setDocked_Right()
        {
            if (this._myAttr != null)
            {
                this._myAttr.docked_r = true;
                this._myAttr.docked_l = false;
                MyDebug.DoAssert(!this._myAttr.stretch_w, "can't have stretch and docked_r both set");
            }
        }

        /// <summary>
        /// Mirror of setDocked_Right: clears docked_r and asserts that width stretch is off.
        /// </summary>
        public void setDocked_Left()
        {
            if (this._myAttr != null)
            {
                this._myAttr.docked_l = true;
                this._myAttr.docked_r = false;
                MyDebug.DoAssert(!this._myAttr.stretch_w, "can't have stretch and docked_l both set");
            }
        }

        /// <summary>
        /// Bottom docking clears no other flag, but it must not be combined with height stretch.
        /// </summary>
        public void setDocked_Bottom()
        {
            if (this._myAttr != null)
            {
                this._myAttr.docked_b = true;
                MyDebug.DoAssert(!this._myAttr.stretch_h, "can't have stretch_h and docked_b both set");
            }
        }


        /// <summary>
        /// Width stretch asserts that neither matched width nor right docking is set. Left docking
        /// is not checked.
        /// </summary>
        public void setIsStretched_w()
        {
            if (this._myAttr != null)
            {
                this._myAttr.stretch_w = true;
                MyDebug.DoAssert(!this._myAttr.matched_w, "can't have stretch and matched_w both set");
                MyDebug.DoAssert(!this._myAttr.docked_r, "can't have stretch and docked_r both set");
            }
        }

        /// <summary>
        /// Height stretch asserts that matched height and bottom docking are both off.
        /// </summary>
        public void setIsStretched_h()
        {
            if (this._myAttr != null)
            {
                this._myAttr.stretch_h = true;
                MyDebug.DoAssert(!this._myAttr.matched_h, "can't have stretch_h and matched_h both set");
                MyDebug.DoAssert(!this._myAttr.docked_b, "can't have stretch_h and docked_b both set");
            }
        }

        /// <summary>
        /// Each of these flag readers reports false when there is no attribute object rather than
        /// failing.
        /// </summary>
        public bool isDocked_Right { get { return this._myAttr != null && this._myAttr.docked_r; } }
        public bool isDocked_Left { get { return this._myAttr != null && this._myAttr.docked_l; } }
        public bool isDocked_Bottom { get { return this._myAttr != null && this._myAttr.docked_b; } }
        public bool isStretched_Width { get { return this._myAttr != null && this._myAttr.stretch_w; } }
        public bool isStretched_Bottom { get { return this._myAttr != null && this._myAttr.stretch_h; } }
        /// <summary>
        /// True when nothing pins the element to the top or bottom, so the layout centres it
        /// vertically.
        /// </summary>
        public bool Not_VerticallyCentered
        {
            // Example: alignment Top gives false, and a middle-aligned element docked at the
            // bottom also gives false.
            get { return myVertAlign != eVertAlign.Top && myVertAlign != eVertAlign.Bottom && !isDocked_Bottom; }
        }

        /// <summary>
        /// Every grid getter returns 0 when there are no attributes, so callers cannot tell a
        /// missing value from a real 0.
        /// </summary>
        public int getGrid_X
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_x;
            }
        }

        public int getGrid_Y
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_y;
            }
        }


        public int getGrid_X_rem
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_x_rem;
            }
        }

        public int getGrid_Y_rem
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_y_rem;
            }
        }


        public int getGrid_W
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_w;
            }
        }

        public int getGrid_H
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_h;
            }
        }

        /// <summary>
        /// Integer division rounds the half width down. Example: grid_x 10 and grid_w 5 give 10 + 2
        /// = 12.
        /// </summary>
        public int getGrid_X_center
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_x + this._myAttr.grid_w / 2;
            }
        }

        /// <summary>
        /// Same rule vertically: grid_y 4 and grid_h 7 give 4 + 3 = 7.
        /// </summary>
        public int getGrid_Y_center
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_y + this._myAttr.grid_h / 2;
            }
        }

        public int getGrid_end_X
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_end_x;
            }
        }

        public int getGrid_end_Y
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_end_y;
            }
        }

        public int getGrid_end_X_rem
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_end_x_rem;
            }
        }

        public int getGrid_end_Y_rem
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_end_y_rem;
            }
        }

        /// <summary>
        /// Reads the stored angle as stored, with no range normalising here.
        /// </summary>
        public int getAngle
        {   get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.angle;
            }
        }

        public bool getFlipped
        {   get
            {
                if (this._myAttr == null)
                    return false;
                return this._myAttr.flipped;
            }
        }

        /// <summary>
        /// The side count is stored in misc_int of the attributes.
        /// </summary>
        public int getNumSides
        {   get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.misc_int;
            }
        }

        /// <summary>
        /// The stored int is cast back to eEndType, and eEndType.none is returned when there are no
        /// attributes.
        /// </summary>
        public eEndType getEndType
        {   get
            {
                if (this._myAttr != null)
                    return (eEndType)this._myAttr.end_type;
                return eEndType.none;
            }
        }

        /// <summary>
        /// Stores the enum as an int, which getEndType casts back. There is no null guard here.
        /// </summary>
        public void setEndType(eEndType type)
        {
            this._myAttr.end_type = (int)type;
        }

        public int getGrid_fixed_X
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_fixed_x;
            }
        }

        public int getGrid_fixed_Y
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_fixed_y;
            }
        }

        /// <summary>
        /// Each getter reads the grid_len_* field for its direction and returns 0 when there are no
        /// attributes.
        /// </summary>
        public int getGrid_hashes_left
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_len_left;
            }
        }

        public int getGrid_hashes_right
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_len_right;
            }
        }

        public int getGrid_hashes_up
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_len_up;
            }
        }

        public int getGrid_hashes_down
        {
            get
            {
                if (this._myAttr == null)
                    return 0;
                return this._myAttr.grid_len_down;
            }
        }

        /// <summary>
        /// Returns the stored Minor_HashLines flag itself, and false when there are no attributes.
        /// The same pattern holds for the other hide properties below.
        /// </summary>
        public bool hideMinor_HashLines
        {
            get
            {
                if (this._myAttr == null)
                    return false;
                return this._myAttr.Minor_HashLines;
            }
        }


        public bool hideMajor_HashLines
        {
            get
            {
                if (this._myAttr == null)
                    return false;
                return this._myAttr.Major_HashLines;
            }
        }

        public bool hideHashLabels
        {
            get
            {
                if (this._myAttr == null)
                    return false;
                return this._myAttr.HashLabels;
            }
        }

        public bool hideAxis_X
        {
            get
            {
                if (this._myAttr == null)
                    return false;
                return this._myAttr.Axis_X;
            }
        }

        public bool hideAxis_Y
        {
            get
            {
                if (this._myAttr == null)
                    return false;
                return this._myAttr.Axis_Y;
            }
        }

        /// <summary>
        /// The hash-line, label and axis setters store the given flag on the attributes and do
        /// nothing when none exist.
        /// </summary>
        public void setMinor_HashLines(bool x)
        {
            if (this._myAttr != null)
                this._myAttr.Minor_HashLines = x;
        }

        public void setMajor_HashLines(bool x)
        {
            if (this._myAttr != null)
                this._myAttr.Major_HashLines = x;
        }

        public void setHashLabels(bool x)
        {
            if (this._myAttr != null)
                this._myAttr.HashLabels = x;
        }

        public void setAxis_X(bool x)
        {
            if (this._myAttr != null)
                this._myAttr.Axis_X = x;
        }

        public void setAxis_Y(bool x)
        {
            if (this._myAttr != null)
                this._myAttr.Axis_Y = x;
        }

        /// <summary>
        /// The free-draw and shape style setters store the raw int on the attributes. The getters
        /// below return 0 when there are none.
        /// </summary>
        public void setFree_draw_thick(int x)
        {
            if (this._myAttr != null)
                this._myAttr.free_draw_thick = x;
        }

        public void setFree_draw_color(int x)
        {
            if (this._myAttr != null)
                this._myAttr.free_draw_color = x;
        }

        public void setFree_draw_dash(int x)
        {
            if (this._myAttr != null)
                this._myAttr.free_draw_dash = x;
        }

        public void setShape_thick(int x)
        {
            if (this._myAttr != null)
                this._myAttr.shape_thick = x;
        }

        public void setShape_color(int x)
        {
            if (this._myAttr != null)
                this._myAttr.shape_color = x;
        }


        public void setShape_dash(int x)
        {
            if (this._myAttr != null)
                this._myAttr.shape_dash = x;
        }

        public int getFree_draw_thick
        {
            get
            {
                if (this._myAttr != null)
                    return this._myAttr.free_draw_thick;
                else
                    return 0;
            }
        }

        public int getFree_draw_color
        {
            get
            {
                if (this._myAttr != null)
                    return this._myAttr.free_draw_color;
                else
                    return 0;
            }
        }

        public int getFree_draw_dash
        {
            get
            {
                if (this._myAttr != null)
                    return this._myAttr.free_draw_dash;
                else
                    return 0;
            }
        }

        public int getShape_thick
        {
            get
            {
                if (this._myAttr != null)
                    return this._myAttr.shape_thick;
                else
                    return 0;
            }
        }

        public int getShape_color
        {
            get
            {
                if (this._myAttr != null)
                    return this._myAttr.shape_color;
                else
                    return 0;
            }
        }

        public int getShape_dash
        {
            get
            {
                if (this._myAttr != null)
                    return this._myAttr.shape_dash;
                else
                    return 0;
            }
        }

        /// <summary>
        /// The debug line is written whenever APP.Debug_Grid is on, even if there were no
        /// attributes to update. setGrid_Y through setGrid_H behave the same way.
        /// </summary>
        public void setGrid_X(int i)
        {
            if (this._myAttr != null)
                this._myAttr.grid_x = i;
            if (APP.Debug_Grid)
                MyDebug.DPrint_whereFrom( Global.sprintf("{0}{1,-40}  setGrid_x        : {2}","",this.NamedPtr(), i), false);
        }

        public void setGrid_Y(int i)
        {
            if (this._myAttr != null)
                this._myAttr.grid_y = i;
            if (APP.Debug_Grid)
                MyDebug.DPrint_whereFrom( Global.sprintf("{0}{1,-40}  setGrid_y        : {2}","",this.NamedPtr(), i), false);
        }

        public void setGrid_X_rem(int i)
        {
            if (this._myAttr != null)
                this._myAttr.grid_x_rem = i;
            if (APP.Debug_Grid)
                MyDebug.DPrint_whereFrom( Global.sprintf("{0}{1,-40}  setGrid_x_rem    : {2}","",this.NamedPtr(), i), false);
        }

        public void setGrid_Y_rem(int i)
        {
            if (this._myAttr != null)
                this._myAttr.grid_y_rem = i;
            if (APP.Debug_Grid)
                MyDebug.DPrint_whereFrom( Global.sprintf("{0}{1,-40}  setGrid_y_rem    : {2}","",this.NamedPtr(), i), false);
        }
        public void setGrid_W(int i)
        {
            if (this._myAttr != null)
                this._myAttr.grid_w = i;
            if (APP.Debug_Grid)
                MyDebug.DPrint_whereFrom( Global.sprintf("{0}{1,-40}  setGrid_w        : {2}","",this.NamedPtr(), i), false);
        }

        public void setGrid_H(int i)
        {
            if (this._myAttr != null)
                this._myAttr.grid_h = i;
            if (APP.Debug_Grid)
                MyDebug.DPrint_whereFrom( Global.sprintf("{0}{1,-40}  setGrid_h        : {2}","",this.NamedPtr(), i), false);
        }

        /// <summary>
        /// The grid end setters store their value silently, without the debug line the position and
        /// size setters write.
        /// </summary>
        public void setGrid_end_X(int i)
        {
            if (this._myAttr != null)
                this._myAttr.grid_end_x = i;
        }

        public void setGrid_end_Y(int i)
        {
            if (this._myAttr != null)
                this._myAttr.grid_end_y = i;
        }

        public void setGrid_end_X_rem(int i)
        {
            if (this._myAttr != null)
                this._myAttr.grid_end_x_rem = i;
        }
        // set at the lower levels so it is in their MyAttr
        public static void copyScaler(string indent, MyBase toMB, MyBase fromMB)
        {
            // There are four branches for each pairing of node and stack. When either side is not
            // a valid node or stack, nothing is copied.
            if (APP.isValid_MyNode(toMB) && APP.isValid_MyNode(fromMB))
            {
                MyNode toMN = toMB as MyNode;
                MyNode fromMN = fromMB as MyNode;

                // The scaler is set on the destination's attributes, with the destination passed
                // as the owner for setScaler.
                toMB._myAttr.setScaler(indent, fromMB._myAttr.scaler, toMB);
                // Font and colour are copied only when the source has them, so a destination keeps
                // its own when the source has none.
                if (fromMN._myFontDef != null)
                    toMN._myFontDef = fromMN._myFontDef;
                if (fromMN._myFontColor != null)
                    toMN._myFontColor = fromMN._myFontColor;

                // Between two nodes the zoom scaler is copied directly.
                toMN._myZoomScaler = fromMN._myZoomScaler;
            }
            else if (APP.isValid_MyNode(toMB) && APP.isValid_MyStack(fromMB))
            {
                MyNode toMN = toMB as MyNode;
                MyStack fromMS = fromMB as MyStack;

                toMN._myAttr.setScaler(indent, fromMS._myAttr.scaler, toMN);
                if (fromMS._myStkFontDef != null)
                    toMN._myFontDef = fromMS._myStkFontDef;
                if (fromMS._myStkFontColor != null)
                    toMN._myFontColor = fromMS._myStkFontColor;

                // A stack has no single zoom value, so a node takes the zoom the stack computes
                // for its children.
                toMN._myZoomScaler = fromMS.GetChildrenZoomScaler(indent);
            }
            else if (APP.isValid_MyStack(toMB) && APP.isValid_MyNode(fromMB))
            {
                MyStack toMS = toMB as MyStack;
                MyNode fromMN = fromMB as MyNode;

                toMS._myAttr.setScaler(indent, fromMN._myAttr.scaler, toMS);
                if (fromMN._myFontDef != null)
                    toMS._myStkFontDef = fromMN._myFontDef;
                if (fromMN._myFontColor != null)
                    toMS._myStkFontColor = fromMN._myFontColor;

                // A stack destination receives the zoom through its children's attributes rather
                // than storing it on itself.
                toMS.SetChildren_AttrScaler(indent, fromMN.GetChildrenZoomScaler(indent));
            }
            else if (APP.isValid_MyStack(toMB) && APP.isValid_MyStack(fromMB))
            {
                MyStack toMS = toMB as MyStack;
                MyStack fromMS = fromMB as MyStack;

                toMB._myAttr.setScaler(indent, fromMB._myAttr.scaler, toMS);
                if (fromMS._myStkFontDef != null)
                    toMS._myStkFontDef = fromMS._myStkFontDef;
                if (fromMS._myStkFontColor != null)
                    toMS._myStkFontColor = fromMS._myStkFontColor;

                // Between two stacks, the zoom the source computes for its children is passed on
                // to the destination's children.
                toMS.SetChildren_AttrScaler(indent, fromMS.GetChildrenZoomScaler(indent));
            }
        }

    }
}
