/*
 * First-in, first-out queue over a MyLinkedList: Enqueue and Add append at the end, Dequeue and
 * Next read index 0, and Dequeue also removes it. Empty reads return default(T) instead of
 * throwing, so a stored default value looks the same as an empty queue.
 */
using static DebugStuff.Global;

namespace FenvaTra
{
    using System;
    using System.Security.AccessControl;
    using System.Collections.Generic;

    public class MyQueue<T>
    {
        MyLinkedList<T> _queue = new MyLinkedList<T>("");

        public int Count { get { return _queue.Count; } } 
        public bool Contains(T t)   { return _queue.Contains(t); }
        public new string ToString() { return _queue.ToString(); }
        public T AtIndex(int idx) { return _queue.AtIndex(idx); }
      
        public void RemoveAt(int idx)  { _queue.RemoveAt(idx); }
        public void Remove(T t)     { _queue.Remove(t); }

        //--------------------------------------------------------------------
        public T Last(out int idx)  // Last
        {
            // idx stays -1 when the queue is empty, which callers can test instead of the returned
            // default.
            idx = -1;
            if (Count > 0)
            {
                idx = Count - 1;
                return _queue.AtIndex(idx);
            }
            return default(T);
        }

        //--------------------------------------------------------------------
        public void Enqueue(T t) // Last
        {
            _queue.Add(t); 
        }

        //--------------------------------------------------------------------
        public T Dequeue()
        {
            T t;
            if (_queue.Count == 0) return default(T);

            // Read before removing, since the item at index 0 changes once it is gone.
            t = _queue.AtIndex(0);
            _queue.RemoveAt(0); 
            return t;
        }

        public T Next()
        {
            T t;
            if (_queue.Count == 0) return default(T);

            t = _queue.AtIndex(0);
            return t;
        }

        public void Add(T t)
        {
            Enqueue(t);
        }

        public T[] ToArray()
        {
            return _queue.ToArray();
        }
    }
}
