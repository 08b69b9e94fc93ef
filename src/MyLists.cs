/*
 * Wraps a LinkedList<T> in a list type that adds a stored cursor, index access, sorted insertion
 * and debug checks, plus a small string wrapper. First, Last, Next and Prev move the cursor, and
 * so do the enumerators, which walk through First and Next; any enumeration therefore moves the
 * same cursor that direct callers use. Inserts and removals log through MyDebug when the
 * IsIterating flag is set. Apart from strings, the insert paths assert that an item is not already
 * on the list. Most reads and writes take a static lock object, which every list with the same
 * element type shares.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DebugStuff;
using System;


namespace FenvaTra
{
    /// <summary>
    /// Equality throughout comes from Equals. For reference types without an override, two distinct
    /// objects holding the same data count as different items.
    /// </summary>
    public class MyLinkedList<T> : IEnumerable
    {
        /// <summary>
        /// Kept per closed generic type and starting at 1. Each new list takes the current value as
        /// its instance number and then bumps it, so the first MyLinkedList&lt;string&gt; is number
        /// 1.
        /// </summary>
        static int numInstances = 1;

        string myName;
        LinkedList<T> _list = null;
        /// <summary>
        /// Cursor node. Null means no position, and the next call to Next or Prev then starts from
        /// the head or the tail.
        /// </summary>
        LinkedListNode<T> _cur = null;
        static object _loopLock_atIndex = new object();
        public static object _loopLock = new object();
        /// <summary>
        /// Returns the name with "_List" appended when APP.isValid accepts it. Otherwise it returns
        /// a name the helper builds from "List_" and this list's instance number.
        /// </summary>
        public string namedPtr{
            get{
                if (APP.isValid(myName)) {
                    return myName + "_List";
                }
                return DebugStuff.Global.AddLeadingSmall_("List_", myInstance);
            }
        }

        #region AtIndex ###################################################
        public bool inRange(int idx) {
            return idx >= 0 && idx < this.Count;
        }
        /// <summary>
        /// Clamps into [0, Count - 1], so with 3 items -2 gives 0 and 7 gives 2. On an empty list
        /// the upper bound is -1, so every input returns -1.
        /// </summary>
        public int forceRange(int idx){
            idx = Math.Max(idx, 0);
            idx = Math.Min(idx, this.Count-1);
            return idx;
        }
        #endregion
        private static readonly T[] s_emptyArray = new T[0];

        int myInstance = numInstances++;
        /// <summary>
        /// The check fires only when T is int, since default(T) boxes to an int only then. Reset
        /// then leaves the cursor null, because the new list is empty.
        /// </summary>
        public MyLinkedList(string name = "") {
            if (default(T) is int) {
                MyDebug.DoAssert(false, "Cant have linked list of ints, has to do with needing ability to NULL things. default(int) is 0, a valid int, use MyArrayList instead");
            }
            this.myName = name;
            this._list = new LinkedList<T>();
            Reset();
        }
        /// <summary>
        /// Clearing while IsIterating is set is logged and asserted, and the cursor is dropped.
        /// With APP.Debug_AddChild on, the first item is fetched for the log line, which also moves
        /// the cursor before the clear.
        /// </summary>
        public void Clear(string indent = "") {
            if (IsIterating) {
                MyDebug.DPrint_whereFrom(Global.sprintf("Can't change the size if we're walking the list. {0}", GetHashCode()));
                MyDebug.DPrint_whereFrom(Global.sprintf("grep CalcSizeLayout|Assert to find likely start of long interation, with keystroke collision"));
                MyDebug.DoAssert(!IsIterating, "Can't change the size if we're walking the list.  ");
            }
            T first = default(T);
            if (APP.Debug_AddChild) {
                first = First();
            }
            lock (_loopLock_atIndex){
                if (APP.Debug_AddChild) {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0} clear: {1}     first      {2}", indent, myName, Dynamics.NamedPtr(first)));
                }
                this._list.Clear();
            }
            this._cur = null;
        }
        public void Reset() {
            this._cur = this._list.First;
        }
        /// <summary>
        /// Moves the cursor to the head and returns its value. On an empty list the cursor becomes
        /// null and default(T) is returned.
        /// </summary>
        public T First() {
            lock (_loopLock_atIndex)
            {
                this._cur = this._list.First;
                if (_cur != null) {
                    return this._cur.Value;
                } {
                    return default(T);
                }
            }
        }
        public T Last() {
            lock (_loopLock_atIndex)
            {
                this._cur = this._list.Last;
                if (_cur != null) {
                    return this._cur.Value;
                } {
                    return default(T);
                }
            }
        }
        /// <summary>
        /// A null cursor starts at the head, and stepping past the tail sets the cursor to null, so
        /// the call after a default(T) wraps to the first item. On [a, b] starting from a null
        /// cursor, the calls return a, b, default, a.
        /// </summary>
        public T Next() {
            lock (_loopLock_atIndex)
            {
                if (this._list.Count == 0) {
                    return default(T);
                }
                if (this._cur == null) {
                    this._cur = this._list.First;
                } else {
                    this._cur = this._cur.Next;
                }
                if (this._cur == null) {
                    return default(T);
                } {
                    return this._cur.Value;
                }
            }
        }
        /// <summary>
        /// Mirror of Next toward the head. A null cursor starts at the tail, and stepping before
        /// the head returns default(T) and starts over from the tail on the next call.
        /// </summary>
        public T Prev() {
            lock (_loopLock_atIndex)
            {
                if (this._list.Count == 0) {
                    return default(T);
                }
                if (this._cur == null) {
                    this._cur = this._list.Last;
                } else {
                    this._cur = this._cur.Previous;
                }
                if (this._cur == null) {
                    return default(T);
                } {
                    return this._cur.Value;
                }
            }
        }
        /// <summary>
        /// Linear scan by Equals on each boxed element, without the lock. It returns the zero-based
        /// position of the first match, or -1.
        /// </summary>
        public int IndexOf(T t) {
            int ret = 0;
            foreach (var compareTo in this._list) {
                object obj = compareTo;
                if (obj.Equals(t)) {
                    return ret;
                }
                ret++;
            }
            return -1;
        }

        #region AtIndex ###################################################
        /// <summary>
        /// Removes by value, so if the value at idx also appears earlier, the earlier copy is the
        /// one removed.
        /// </summary>
        public void RemoveAt(int idx) {
            var t = this.AtIndex(idx);
            Remove(t);
        }
        /// <summary>
        /// ElementAt steps from the head on each call, so a loop over AtIndex costs O(n²). An index
        /// at or past Count fails the assert; if execution goes on, default(T) is returned.
        /// </summary>
        public T AtIndex(int which) {
            MyDebug.DoAssert(which < this._list.Count, "index too high: " + which.ToString());
            lock (_loopLock_atIndex) {
                if (which < this._list.Count) {
                    return this._list.ElementAt(which);
                }
            }
            return default(T);
            #endregion
        }
        #region Inserts ###################################################
        public void Add(T n) {
            InsertLast(n);
        }
        public void AddLast(T n) {
            InsertLast(n);
        }
        /// <summary>
        /// Goes through InsertBefore with the default target, which puts the item at the head.
        /// </summary>
        public void AddFirst(T n) {
            InsertBefore(n);
        }
        /// <summary>
        /// An empty list returns one shared empty array. Any exception thrown while copying is
        /// swallowed and also yields that array.
        /// </summary>
        public T[] ToArray() {
            lock (_loopLock_atIndex){
                try {
                    if (this._list.Count == 0) {
                        return s_emptyArray;
                    }
                    T[] array = this._list.ToArray();
                    return array;
                }
                catch (Exception e) {
                    APP.DoNothing(e);
                    return s_emptyArray;
                }
            }
        }
        /// <summary>
        /// The copy and the clear happen within one lock hold, so no other locked operation can run
        /// between them. The cursor is reset because its node is gone.
        /// </summary>
        public T[] ToArrayClear() {
            lock (_loopLock_atIndex) {
                if (this._list.Count == 0) {
                    return s_emptyArray;
                }
                T[] array = this._list.ToArray();
                this._list.Clear();
                this._cur = null;
                return array;
            }
        }
        /// <summary>
        /// Puts n after the first node equal to on_list. A target that is null, or that equals
        /// default(T) and is not on the list, means append at the tail. A target on the list must
        /// occur only once, which the Find and FindLast comparison checks by node identity.
        /// </summary>
        public void InsertAfter(T n, T on_list = default(T)) {
            MyDebug.DoAssert(!n.Equals(default(T)), "item must be valid here");
            if (this.IsIterating) {
                MyDebug.DPrint_whereFrom(Global.sprintf("Can't change the size if we're walking the list. {0}", GetHashCode()));
                MyDebug.DPrint_whereFrom(Global.sprintf("grep CalcSizeLayout|Assert to find likely start of long interation, with keystroke collision"));
                MyDebug.DoAssert(!IsIterating, "Can't change the size if we're walking the list.  ");
            }
            if (!(n is string)){
                if (this._list.Contains(n)) {
                    MyDebug.DoAssert(!this._list.Contains(n), "After: CANNOT be on list twice " + Dynamics.NamedPtr(n));
                }
            }
            if (on_list == null || (on_list.Equals(default(T)) && !this._list.Contains(on_list))) {
                lock (_loopLock_atIndex)
                {
                    this._list.AddLast(n);
                }
            } else {
                var t = this._list.Find(on_list);
                if (t == null) {
                    MyDebug.DoAssert(t != null, "item MUST be on the list " + Dynamics.NamedPtr(on_list));
                }
                MyDebug.DoAssert(t.Equals(this._list.FindLast(on_list)), "After: CANNOT be on list twice " + Dynamics.NamedPtr(on_list));
                lock (_loopLock_atIndex)
                {
                    this._list.AddAfter(t, n);
                }
            }
        }
        /// <summary>
        /// A null item is dropped silently before any check. Duplicates other than strings trip the
        /// assert before the append.
        /// </summary>
        public void InsertLast(T n) {
            if (n ==null){
                return;
            }
            MyDebug.DoAssert(!n.Equals(default(T)), "item must be valid here");
            if (this.IsIterating) {
                MyDebug.DPrint_whereFrom(Global.sprintf("Can't change the size if we're walking the list. {0}", GetHashCode()));
                MyDebug.DPrint_whereFrom(Global.sprintf("grep CalcSizeLayout|Assert to find likely start of long interation, with keystroke collision"));
                MyDebug.DoAssert(!IsIterating, "Can't change the size if we're walking the list.  ");
            }
            if (!(n is string)){
                if (this._list.Contains(n)) {
                    MyDebug.DoAssert(!this._list.Contains(n), "After: CANNOT be on list twice " + Dynamics.NamedPtr(n));
                }
            }
            lock (_loopLock_atIndex){
                this._list.AddLast(n);
            }
        }
        /// <summary>
        /// Puts n before the first node equal to on_list, or at the head when the target is null or
        /// an absent default(T). The default-value assert is skipped when n is an int. If the
        /// target is missing, the whole list is printed before the assert.
        /// </summary>
        public void InsertBefore(T n, T on_list = default(T)) {
            if (this.IsIterating) {
                MyDebug.DPrint_whereFrom(Global.sprintf("Can't change the size if we're walking the list. {0}", GetHashCode()));
                MyDebug.DPrint_whereFrom(Global.sprintf("grep CalcSizeLayout|Assert to find likely start of long interation, with keystroke collision"));
                MyDebug.DoAssert(!IsIterating, "Can't change the size if we're walking the list.  ");
            }
            if (!(n is int)){
                MyDebug.DoAssert(!n.Equals(default(T)), "item must be valid here");
            }
            if (!(n is string)){
                if (this._list.Contains(n)) {
                    MyDebug.DoAssert(!this._list.Contains(n), "After: CANNOT be on list twice " + Dynamics.NamedPtr(n));
                }
            }
            if (on_list == null || (on_list.Equals(default(T)) && !this._list.Contains(on_list))) {
                lock (_loopLock_atIndex){
                    this._list.AddFirst(n);
                }
                return;
            }
            if (!this._list.Contains(on_list)) {
                foreach (var info in this._list) {
                    MyDebug.DPrint(Global.sprintf("                  {0}", Dynamics.NamedPtr(info)), false);
                }
                MyDebug.DoAssert(false, Global.sprintf("item MUST be on the list {0}::::{1}", on_list.GetType().ToString(), Dynamics.NamedPtr(on_list)));
            }
            var t = this._list.Find(on_list);
            lock (_loopLock_atIndex){
                this._list.AddBefore(t, n);
            }
        }
        /// <summary>
        /// An index at or past Count appends. Otherwise n goes before the item now at at_idx and
        /// takes that index, so InsertAt(x, 1) on [a, b, c] gives [a, x, b, c]. AtIndex and
        /// InsertBefore take the lock again while it is held here; C# locks are re-entrant, so the
        /// thread does not block itself.
        /// </summary>
        public void InsertAt(T n, int at_idx) {
            if (this.IsIterating) {
                MyDebug.DPrint_whereFrom(Global.sprintf("Can't change the size if we're walking the list. {0}", GetHashCode()));
                MyDebug.DPrint_whereFrom(Global.sprintf("grep CalcSizeLayout|Assert to find likely start of long interation, with keystroke collision"));
                MyDebug.DoAssert(!IsIterating, "Can't change the size if we're walking the list.  ");
            }
            MyDebug.DoAssert(!n.Equals(default(T)), "item must be valid here");
            if (!(n is string)){
                if (this._list.Contains(n)) {
                    MyDebug.DoAssert(!this._list.Contains(n), "After: CANNOT be on list twice " + Dynamics.NamedPtr(n));
                }
            }
            if (at_idx >= this._list.Count) {
                Add(n);
                return;
            }
            lock (_loopLock_atIndex)
            {
                var atndx_n = AtIndex(at_idx);
                InsertBefore(n, atndx_n);
            }
        }
        #endregion
        #region Remove ###################################################
        public bool Contains(T n) {
            return Contains(n, null);
        }
        /// <summary>
        /// A given compare replaces the Equals result entirely. The scan stops at the first null
        /// element, so items after it are not checked. Any exception makes the result false. Each
        /// ElementAt call walks from the head again.
        /// </summary>
        public bool Contains(T n, Func<object, object, bool> compare) {
            bool ret = false;
            lock (_loopLock_atIndex) {
                try {
                    int num = 0;
                    if (this._list != null) {
                        num = this._list.Count;
                    }
                    if (num > 0) {
                        for (int i = 0; i < num; i++) {
                            var me = this._list.ElementAt(i);
                            if (me == null) {
                                break;
                            }
                            bool eq = me.Equals(n);
                            if (compare != null) {
                                eq = compare(me, n);
                            }
                            if (eq) {
                                ret = true;
                                break;
                            }
                        }
                    }
                    return ret;
                }
                catch (Exception e) {
                    APP.DoNothing(e);
                    return false;
                }
            }
        }
        /// <summary>
        /// Returns the position the item had, or -1 when it is absent. The Count test also passes
        /// for -1, but LinkedList.Remove returns false for a missing value instead of throwing. A
        /// set IsIterating flag is only logged here, not asserted.
        /// </summary>
        public int Remove(T n) {
            int num = -1;
            lock (_loopLock_atIndex){
                num = IndexOf(n);
                if (this.IsIterating) {
                    MyDebug.DPrint_whereFrom(Global.sprintf("Can't change the size if we're walking the list. {0}", GetHashCode()));
                    MyDebug.DPrint_whereFrom(Global.sprintf("grep CalcSizeLayout|Assert to find likely start of long interation, with keystroke collision"));
                }
                if (this._list.Count > num) {
                    this._list.Remove(n);
                }
            }
            return num;
        }
        /// <summary>
        /// Removes the value found at idx, by value, and returns idx whether or not anything was
        /// removed. An idx at or past Count leaves the list as is.
        /// </summary>
        public int Remove(int idx) {
            if (this.IsIterating) {
                MyDebug.DPrint_whereFrom(Global.sprintf("Can't change the size if we're walking the list. {0}", GetHashCode()));
                MyDebug.DPrint_whereFrom(Global.sprintf("grep CalcSizeLayout|Assert to find likely start of long interation, with keystroke collision"));
                MyDebug.DoAssert(!IsIterating, "Can't change the size if we're walking the list.  ");
            }
            lock (_loopLock_atIndex)
            {
                if (this._list.Count > idx){
                    this._list.Remove(AtIndex(idx));
                }
            }
            return idx;
        }
        #endregion

        #region Statistics ################################################
        public int Count {
            get {
                return this._list.Count;
            }
        }
        #endregion
        #region extra ##########################
        /// <summary>
        /// Logs the count and every item without taking the lock.
        /// </summary>
        public void DumpList(string indent = ""){
            MyDebug.DPrint_whereFrom(Global.sprintf("{0}                {1}:   _list.Count {2}", indent, myName, this._list.Count));
            foreach (var node in this._list) {
                MyDebug.DPrint(Global.sprintf("{0}                    {1}", indent, Dynamics.NamedPtr(node)), false);
            }
        }
        #endregion

        #region Enumerator interface ######################################
        /// <summary>
        /// Restarts and moves this list's cursor, so two enumerations of one list at once share it.
        /// The loop ends at the first element that is null or equals default(T), so for value types
        /// a stored default such as 0 ends it early.
        /// </summary>
        public IEnumerator<T> GetEnumerator() {
            for (T processor = this.First(); processor != null && !processor.Equals(default(T)); processor = this.Next()) {
                yield return processor;
            }
        }
        /// <summary>
        /// Same walk as the generic form, boxing each item.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            for (T processor = this.First(); processor != null && !processor.Equals(default(T)); processor = this.Next()) {
                yield return (object)processor;
            }
        }
        /// <summary>
        /// Only a stored flag, changed through this setter. The enumerators here never set it; the
        /// inserts and removals read it to log and assert.
        /// </summary>
        private bool __IsIterating;
        public bool IsIterating{
            get{
                return this.__IsIterating;
            }
            set{
                this.__IsIterating = value;
            }
        }
        #endregion
        #region SortMe ########################
        /// <summary>
        /// Casts both arguments to string, so the default sort works only when items are strings;
        /// any other type throws InvalidCastException. string.CompareTo orders by the current
        /// culture.
        /// </summary>
        public static int Compare_DefaultString(object n1, object n2){
            string s1 = (string)n1;
            string s2 = (string)n2;
            int ret = s1.CompareTo(s2);
            return ret;
        }
        /// <summary>
        /// Inserts n before the first element, from startIdx on, that n does not sort after, and
        /// appends n when there is none. With the default comparer an equal element also counts, so
        /// n goes in front of existing equals. With a custom comparer, an equal element either
        /// stops the insert when skip_if_equal is set or takes n in front of it.
        /// </summary>
        public void AddSort(T n, Func<object, object, int> compare = null, int startIdx = 0, bool skip_if_equal = false){
            MyLinkedList<T> dupe = new MyLinkedList<T>();
            #region dupe list ###########################
            for (int idx = 0; idx < this.Count; idx++){
                dupe.Add(this.AtIndex(idx));
            }
            #endregion
            T insert_before = default(T);
            bool found = false;
            bool skip = false;
            for (int idx = startIdx; idx < dupe.Count; idx++){
                var elem = dupe.AtIndex(idx);
                if (compare == null){
                    if (Compare_DefaultString(n, elem) <= 0){
                        insert_before = elem;
                        found = true;
                        break;
                    }
                }
                else{
                    if (compare(n, elem) < 0){
                        insert_before = elem;
                        found = true;
                        break;
                    }
                    else if (compare(n, elem) == 0){
                        if (skip_if_equal){
                            skip = true; // no-repeats
                            break;
                        }
                        else{
                            insert_before = elem;
                            found = true;
                            break;
                        }
                    }
                }
            }
            if (!skip){
                if (found){
                    InsertBefore(n, insert_before);
                }
                else{
                    Add(n);
                }
            }
        }
        /// <summary>
        /// AddSorts each item into a fresh list, then clears this one and appends the sorted items
        /// back. Each new item goes in front of its equals, so equal items come out reversed: [b1,
        /// a, b2] with a comparer on the letter builds [b1], then [a, b1], then [a, b2, b1].
        /// </summary>
        public void SortMe(Func<object, object, int> compare = null){
            MyLinkedList<T> dupe = new MyLinkedList<T>();
            if (this.Count > 0){
                foreach (T elem in this){
                    dupe.AddSort(elem, compare);
                }
                this.Clear();
                foreach (T elem in dupe){
                    this.Add(elem);
                }
            }
        }
        #endregion
    }

#region MyMonoList ################################################################
    /// <summary>
    /// Holds a string in a public field that can be reassigned at any time. ToString hands back
    /// whatever the field holds, including null.
    /// </summary>
    public class MyString{
        public string _value;
        public MyString(string str){
            this._value = str;
        }
        /// <summary>
        /// This overrides object.ToString, so a call through an object reference returns the
        /// wrapped string.
        /// </summary>
        public override string ToString(){
            return this._value;
        }
    }

    #endregion
}
