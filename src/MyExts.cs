/*
 * Wraps Dynamics.NamedPtr, APP.isValid, Global.sprintf and APP.isNotEqual as extension methods and
 * passes the arguments straight through. Only the MyLinkedList overload works out its own result.
 */
using DebugStuff;

namespace FenvaTra
{
    /// <summary>Extension forms of the checks and debug names, for x.isValid() and x.NamedPtr().</summary>
    public static class MyExts
    {
        public static string NamedPtr(this object o)
        {
            return Dynamics.NamedPtr(o);
        }
        public static bool isValid(this string str)
        {
            return APP.isValid(str);
        }
        public static bool isValid(this MyArrayList<string> list, int cnt = 1)
        {
            return APP.isValid(list, cnt);
        }
        /// <summary>At least cnt entries, as APP.isValid counts them.</summary>
        public static bool isValid<T>(this MyLinkedList<T> list, int cnt = 1)
        {
            // A null list gives false. Otherwise the result is true when Count is at least cnt, so
            // a cnt of zero or below accepts any non-null list, even an empty one.
            return list != null && !(list.Count < cnt);
        }
        public static bool isValid(this MyBase[] ary)
        {
            return APP.isValid(ary);
        }
        public static string sprintf(this string format, params object[] args)
        {
            return Global.sprintf(format, args);
        }
        public static bool isNotEqual(this float x, float y)
        {
            return APP.isNotEqual(x, y);
        }
    }
}
