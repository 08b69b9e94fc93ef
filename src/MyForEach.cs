/*
 * Walks an array of items forward or backward with a public cursor index. The constructor or one
 * of the static init and init_new helpers sets up a walk. The helpers take a list's ToArray result
 * and set the direction and start index, and they hand back null for a null or empty list. Callers
 * then either loop on iterate, which returns the item at the cursor and then steps, or read
 * current and call next, which steps first and then reports whether the cursor still points into
 * the array.
 */
namespace FenvaTra {
    public class MyForEach<T> {
        /// <summary>
        /// Items being walked. This may be null, and then Length is 0 and every read returns
        /// default(T).
        /// </summary>
        private T[] array;
        /// <summary>
        /// Cursor position. It is public, so outside code can move it, and every read checks it
        /// against the array bounds first.
        /// </summary>
        public int idx;
        /// <summary>
        /// Direction set at setup. When true, iterate and next step the cursor downward.
        /// </summary>
        private bool myReverse;
        public int  Length {
            get {
                if( array == null) {
                    return 0;
                }
                return array.Length;
            }
        }
        public T[] getArray( ) {
            return array;
        }
        /// <summary>
        /// Returns the item at the cursor and then moves the cursor up one. Once the cursor passes
        /// the end it stays there and default(T) comes back.
        /// </summary>
        private T getNext() {
            if (array != null && idx < array.Length) {
                return array[idx++];
            }
            return default(T);
        }
        /// <summary>
        /// Mirror of getNext: it reads and then moves down. From index 0 the cursor drops to -1,
        /// after which the bounds check fails and default(T) is returned.
        /// </summary>
        private T getPrev() {
            if (array != null && idx >= 0 && idx < array.Length) {
                return array[idx--];
            }
            return default(T);
        }
        public int currentIdx {
            get {
                return idx;
            }
        }
        /// <summary>
        /// Always returns true, so it can be passed as the reverse argument of the constructor or
        /// the init helpers.
        /// </summary>
        public static bool reverse{
            get{
                return true;
            }
        }
        /// <summary>
        /// Forward: a start_idx below the array length is kept and anything else gives 0. Backward:
        /// a start_idx in [0, Length) is kept, and otherwise the walk starts at the last item, so 5
        /// items with start_idx -1 give 4. A null array gives 0 either way.
        /// </summary>
        public MyForEach(T[] _array, bool reverse = false, int start_idx = -1) {
            array = _array;
            myReverse = reverse;
            if (!reverse) {
                if (array != null && start_idx < array.Length) {
                    idx = start_idx;
                } else {
                    idx = 0;
                }
            } else {
                if(array != null) {
                    if (start_idx < array.Length && start_idx >= 0) {
                        idx = start_idx;
                    } else {
                        idx = array.Length - 1;
                    }
                } else {
                    idx = 0;
                }
            }
            // Turns the forward default of -1 into 0. It also catches a backward walk over an
            // empty array, where Length - 1 is -1; the cursor becomes 0, which inRange still
            // rejects.
            this.idx = System.Math.Max(0, this.idx);
        }
        public static MyForEach<T> init_new(MyLinkedList<T> list, bool reverse = false) {
            int dummy;
            return init_new(list, out dummy, reverse);
        }
        /// <summary>
        /// Builds a forward walker, then sets direction and cursor itself: the last index when
        /// reversed, 0 otherwise. A null or empty list gives null with out_idx 0, and iterate
        /// accepts that null and returns false at once.
        /// </summary>
        public static MyForEach<T> init_new(MyLinkedList<T> list, out int out_idx, bool reverse = false) {
            MyForEach<T> instance = null;
            if (list != null && list.Count != 0) {
                instance = new MyForEach<T>(list.ToArray(), false, -1);
                instance.myReverse = reverse;
                if (reverse) {
                    instance.idx = list.Count - 1;
                } else {
                    instance.idx = 0;
                }
                out_idx = instance.idx;
            } else {
                out_idx = 0;
            }
            return instance;
        }
        /// <summary>
        /// Same setup as init_new, but the walker comes back through the out parameter.
        /// </summary>
        public static void init(out MyForEach<T> instance, MyLinkedList<T> list, bool reverse = false) {
            if (list != null && list.Count != 0) {
                instance = new MyForEach<T>(list.ToArray(), false, -1);
                instance.myReverse = reverse;
                if (reverse) {
                    instance.idx = list.Count - 1;
                } else {
                    instance.idx = 0;
                }
            } else {
                instance = null;
            }
        }
        /// <summary>
        /// Same setup for a MyArrayList source.
        /// </summary>
        public static void init(out MyForEach<T> instance, MyArrayList<T> list, bool reverse = false) {
            if (list != null && list.Count != 0) {
                instance = new MyForEach<T>(list.ToArray(), false, -1);
                instance.myReverse = reverse;
                if (reverse) {
                    instance.idx = list.Count - 1;
                } else {
                    instance.idx = 0;
                }
            } else {
                instance = null;
            }
        }
        /// <summary>
        /// Same setup for a MyStackList source.
        /// </summary>
        public static void init(out MyForEach<T> instance, MyStackList<T> list, bool reverse = false) {
            if (list != null && list.Count != 0) {
                instance = new MyForEach<T>(list.ToArray(), false, -1);
                instance.myReverse = reverse;
                if (reverse) {
                    instance.idx = list.Count - 1;
                } else {
                    instance.idx = 0;
                }
            } else {
                instance = null;
            }
        }
        /// <summary>
        /// Typical use is while (iterate(out item, ref w)). The range test is taken before the
        /// step, because getNext and getPrev read first and move after. Forward over [a, b], it
        /// yields a, then b, then false once the cursor is 2.
        /// </summary>
        public static bool iterate(out T item, ref MyForEach<T> instance) {
            if (instance != null) {
                bool hadItem = instance.inRange;
                if (instance.myReverse) {
                    item = instance.getPrev();
                } else {
                    item = instance.getNext();
                }
                // A null item ends the walk, so a list holding null stops early. For value types
                // the item is never null, so the walk ends when the index leaves the array.
                return hadItem && item != null;
            }
            item = default(T);
            return false;
        }
        /// <summary>
        /// Reads any position without moving the cursor. An index outside the array gives
        /// default(T).
        /// </summary>
        public T atIndex(int idx) {
            if (idx >= 0 && array != null && idx < array.Length) {
                return array[idx];
            } {
                return default(T);
            }
        }
        public bool inRange{
            get {
                return idx >= 0 && array != null && idx < array.Length;
            }
        }
        /// <summary>
        /// Gives the item under the cursor without moving it, or default(T) when the cursor is
        /// outside the array.
        /// </summary>
        public T current {
            get {
                T ret = default(T);
                if (inRange) {
                    ret = array[idx];
                }
                return ret;
            }
        }
        /// <summary>
        /// Steps first, so the item at the start position has to be read through current before the
        /// first call.
        /// </summary>
        public bool next() {
            if (myReverse) {
                return prev();
            }
            else {
                return _next();
            }
        }
        /// <summary>
        /// With a null array the cursor stays put and the result is false.
        /// </summary>
        private bool _next() {
            bool ret = false;
            if (array != null) {
                idx++;
                ret = inRange;
            }
            return ret;
        }

        /// <summary>
        /// Always moves the cursor down, whatever direction was set. It is also the step that next
        /// uses for a reversed walk.
        /// </summary>
        public bool prev() {
            bool ret = false;
            if (array != null) {
                idx--;
                ret = inRange;
            }
            return ret;
        }
    }
}
