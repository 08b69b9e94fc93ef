/*
 * Extends List<T> with a display name and with reads that work on a snapshot taken with ToArray.
 * The snapshot enumerator records the index it is on in the instance field Enumerator_idx, so a
 * caller can act on that index while the walk goes on, and changes to the list during the walk do
 * not disturb it. First, Last and AtIndex return default(T) instead of throwing when the list is
 * empty.
 */
namespace FenvaTra
{
    using System.Collections.Generic;

    public class MyArrayList<T> : List<T>
    {
        public string Name = "-none-";

        // ---------------------------------------------------------------------------
        public MyArrayList() : base() {}
        public MyArrayList(string name) : base() { Name = name; }

        //--------------------------------------------------------------------------
        // Index of the item the current NewEnumerator walk is on.
        public int Enumerator_idx = -1;

        /// <summary>
        /// Walks a copy of the list, front to back or, with reverse, back to front, so the list may
        /// change during the walk. Enumerator_idx holds the index of the item handed out.
        /// </summary>
        public IEnumerable<T> NewEnumerator(bool reverse = false)
        {
            // The copy is taken when enumeration starts, not when NewEnumerator is called, because
            // an iterator body runs only on the first MoveNext.
            T[] tarr = this.ToArray();
            for (int i = 0; i < tarr.Length; i++)
            {
                // Example: four items reversed give indexes 3, 2, 1, 0. Two walks over the same
                // list at once share this one field, so it holds whichever walk advanced last.
                Enumerator_idx = reverse ? tarr.Length - 1 - i : i;
                yield return tarr[Enumerator_idx];
            }
        }

        //--------------------------------------------------------------------------
        public void ClearList()
        {
            this.Clear();
        }

        //-------------------------------------------------------------------------
        public T First()
        {
            if (this.Count == 0) return default(T);
            T[] tarr = this.ToArray();
            return tarr[0];
        }

        //-------------------------------------------------------------------------
        public T Last()
        {
            if (this.Count == 0) return default(T);
            T[] tarr = this.ToArray();
            if (tarr.Length == 0) return default(T);
            return tarr[tarr.Length - 1];
        }

        //-------------------------------------------------------------------------
        private static object _myArrayLock_atIndex = new object();

        public T AtIndex(int idx)
        {
            T t = default;

            if (this.Count == 0) return t;
            T[] tarr = this.ToArray();
            if (tarr.Length == 0) return t;
            // An index at or past the end gives default(T) rather than an exception.
            if (idx < tarr.Length)
                t = tarr[(int)idx];
            return t;
        }

        //-------------------------------------------------------------------------
        public new string ToString()
        {
            string Contents = "";
            string sep = "";

            if (this.Count == 0) return Contents;

            T[] tarr = this.ToArray();
            if (tarr.Length >= 1)
                Contents = Contents + sep + tarr[0].ToString();

            if (tarr.Length >= 2)
                Contents = Contents + sep + tarr[1].ToString();

            if (tarr.Length >= 3)
                Contents = Contents + sep + tarr[2].ToString();

            return First().ToString();
        }
    }
}
