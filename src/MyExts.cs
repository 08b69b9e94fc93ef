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
        public static bool isNotEqual(this float x, float y)
        {
            return APP.isNotEqual(x, y);
        }
    }
}
