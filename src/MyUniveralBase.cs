/*
 * MyClassType stores a set of bClassType flags, so an object can carry the bits of every class in
 * its chain. For example, MyMultiLineTF gets myTextField from its base constructor and then
 * myMultiLineTF, so both isMyTextField and isMyMultiLineTF tests hold. MyLL_MyBase is a child list
 * tied to an owner. Every insertion checks that the node is on no other list, records this list in
 * List_Im_On and sets the node's parent to the owner. Remove undoes both, so list membership and
 * parent always change together.
 */
using System.Collections.Generic;
using System.Linq;

using System.Resources;

using static FenvaTra.MyForms;
using DebugStuff;


namespace FenvaTra
{
    public class MyUniveralBase
    {
        public MyClassType myType = new MyClassType();

        public MyUniveralBase()
        {

        }
    }

    public class MyClassType
    {
        bClassType ___myType;

        public MyClassType()
        {
            this.___myType = bClassType.none;
        }

        /// <summary>
        /// ORs the bit in. Bits that are already set are kept.
        /// </summary>
        public void SetBit(bClassType t)
        {
            this.___myType |= t;
        }
        /// <summary>
        /// Clears only the given bits.
        /// </summary>
        public void ClrBit(bClassType t)
        {
            this.___myType &= ~t;
        }
        /// <summary>
        /// True if any bit of t is set, which for a single-bit t means that bit.
        /// </summary>
        public bool isSet(bClassType t)
        {
            return ((this.___myType & t) != 0);
        }
        static bClassType ClearBit(bClassType type, bClassType bit)
        {
            return type & ~bit;
        }


        public bool isMyNode { get { return isSet(bClassType.myNode); } }         /* used to be 'isNode' */

        public bool isMyView_Stk { get { return isSet(bClassType.myView_Stk); } }
        public bool isMyLogView_Stk { get { return isSet(bClassType.myLogView_Stk); } }
        public bool isMyButton { get { return isSet(bClassType.myButton); } }
        public bool isMyLabel { get { return isSet(bClassType.myLabel); } }
        public bool isMyEqLabel { get { return isSet(bClassType.myEqLabel); } }
        public bool isMyTextField { get { return isSet(bClassType.myTextField); } }

        public bool isMyCell { get { return isSet(bClassType.myCell); } }
        public bool isMyEqRow { get { return isSet(bClassType.myEqRow); } }
        public bool isMyEqCmt { get { return isSet(bClassType.myEqCmt); } }
        public bool isMySection { get { return isSet(bClassType.mySection); } }
        public bool isMyPage { get { return isSet(bClassType.myPage); } }
        public bool isMyProject { get { return isSet(bClassType.myProject); } }
        public bool isMyStack { get { return isSet(bClassType.myStack); } }

        public bool isMyKey { get { return isSet(bClassType.myKey); } }
        public bool isMyKbRow { get { return isSet(bClassType.myKbRow); } }
        public bool isMyKeyboard { get { return isSet(bClassType.myKeyboard); } }

        public bool isMyMsgBox { get { return isSet(bClassType.myMsgBox); } }
        public bool isMyDialog { get { return isSet(bClassType.myDialog); } }
        public bool isMyLogDialog { get { return isSet(bClassType.myLogDialog); } }
        public bool isMyMenuDiag { get { return isSet(bClassType.myMenuDiag); } }
        public bool isMyNavBar { get { return isSet(bClassType.myNavBar); } }
        public bool isMyTable { get { return isSet(bClassType.myTable); } }
        public bool isMyTableRow { get { return isSet(bClassType.myTableRow); } }
        public bool isMyGrabBar { get { return isSet(bClassType.myGrabBar); } }
        public bool isMyScrollBar { get { return isSet(bClassType.myScrollBar); } }
        public bool isMyMessage { get { return isSet(bClassType.myMessage); } }


        /// <summary>
        /// Formats the stored flag value using the enum's general format.
        /// </summary>
        public string ToString()
        {
            return Global.sprintf("{0:G}", this.___myType);
        }
    }

    /// <summary>
    /// A child list whose nodes get _owner as parent while they are on it.
    /// </summary>
    public class MyLL_MyBase : MyLinkedList<MyBase>
    {
        MyBase _owner;
        public MyLL_MyBase(MyBase lb_owner)
            : base("layout_base")
        {
            _owner = lb_owner;
        }

        public MyBase[] ToArray()
        {
            return base.ToArray();
        }


        /// <summary>
        /// Each insertion method runs the same steps in the same order: assert that the node is
        /// free, link it to this list and owner, then insert. Skipping the first two steps would
        /// break the membership check in Remove.
        /// </summary>
        public void Add(MyBase n)
        {
            MyDebug.DoAssert(n.List_Im_On == null, "can't be on two lists: " + Dynamics.NamedPtr(n));
            n.List_Im_On = this;
            n.set_myParent("", _owner);
            base.InsertAfter(n, null);
        }
        // add at end of list
        public void AddLast(MyBase n)
        {
            MyDebug.DoAssert(n.List_Im_On == null, "can't be on two lists: " + Dynamics.NamedPtr(n));
            n.List_Im_On = this;
            n.set_myParent("", _owner);
            base.InsertAfter(n, null);
        }
        // add at beginning of list
        public void AddFirst(MyBase n)
        {
            MyDebug.DoAssert(n.List_Im_On == null, "can't be on two lists: " + Dynamics.NamedPtr(n));
            n.List_Im_On = this;
            n.set_myParent("", _owner);
            base.InsertBefore(n, null);
        }
        public void InsertAt(MyBase n, int idx)
        {
            MyDebug.DoAssert(n.List_Im_On == null, "can't be on two lists: " + Dynamics.NamedPtr(n));
            n.List_Im_On = this;
            n.set_myParent("", _owner);
            base.InsertAt(n, idx);
        }
        public void InsertAfter(MyBase n, MyBase on_list)
        {
            MyDebug.DoAssert(n.List_Im_On == null, "can't be on two lists: " + Dynamics.NamedPtr(n));
            n.List_Im_On = this;
            n.set_myParent("", _owner);
            base.InsertAfter(n, on_list);
        }
        public void InsertBefore(MyBase n, MyBase on_list)
        {
            MyDebug.DoAssert(n.List_Im_On == null, "can't be on two lists: " + Dynamics.NamedPtr(n));
            n.List_Im_On = this;
            n.set_myParent("", _owner);
            base.InsertBefore(n, on_list);
        }

        /// <summary>
        /// A null node returns 0. Otherwise the node must be on this list. It is unlinked from the
        /// list and its parent is cleared before the base removal, whose result is returned.
        /// </summary>
        public int Remove(MyBase n)
        {
            if (n == null)
            {
                return 0;
            }
            MyDebug.DoAssert((n.List_Im_On == this), "must be List_Im_On here " + Dynamics.NamedPtr(n) + "  parent: " + Dynamics.NamedPtr(n._myParent));
            n.List_Im_On = null;
            n.set_myParent("", null);
            return base.Remove(n);
        }


        /* ======================================================= */
        /*                        debugging                        */
        /* ======================================================= */
        public void AssertNotIterating(MyBase n)
        {
            MyDebug.DoAssert(n.List_Im_On != null, "Must have list here:   " + Dynamics.NamedPtr(n));
            MyDebug.DoAssert((n.List_Im_On.IsIterating == false), "Cannot be iterating this list. look for nested loop:   " + Dynamics.NamedPtr(n));
        }
        /// <summary>
        /// Shows the owner's named pointer, not the list contents.
        /// </summary>
        public string ToString()
        {
            return Dynamics.NamedPtr(_owner);
        }

         /* end debugging */
    }
}
