/*
 * Last-in, first-out stack over Stack<T> whose Pop and Peek return default(T) on an empty stack
 * where Stack<T> itself would throw InvalidOperationException.
 */
namespace FenvaTra
{
    using System;
    using System.Security.AccessControl;
    using System.Collections.Generic;
    using System.Collections;

    public class MyStackList<T>
    {
        private Stack<T> _stack = new Stack<T>();

        public int Count { get { return _stack.Count; } }
        public bool Contains(T t)   { return _stack.Contains(t); }

        public new string ToString()
        {
            // Stack<T> keeps object's ToString, so this gives the type name, not the items.
            return _stack.ToString();
        }

        public T[] ToArray()
        {
            // The array lists items from the top down, the last one pushed first.
            return _stack.ToArray();
        }

        public void Clear()
        {
            _stack.Clear();
        }

        //---------------------------------------------------------------------
        public void Push(T t)
        {
            _stack.Push(t); 
        }

        public T Pop()
        {
            T t;
            if (_stack.Count == 0)
                return default(T);

            t = _stack.Pop(); 
            return t;
        }

        public T Peek()
        {
            T t;
            if (_stack.Count == 0)
                return default(T);

            t = _stack.Peek();
            return t;
        }

    }
}
