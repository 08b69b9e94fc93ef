using System;
using System.Reflection;
using System.Windows.Forms;
using DebugStuff;

namespace FenvaTra
{
    /// <summary>
    /// Debug names of any object, found without the dynamic keyword: the name property that the
    /// object's own (most derived) class declares is read by reflection.
    /// </summary>
    public static partial class Dynamics
    {
        // Name properties, in the order they are looked for. MyBase.namedPtr and NamedPtr call back
        // here, so for a MyBase only the first two are read.
        static readonly string[] kNameProps = { "SS_NamedPtr", "LB_NamedPtr", "NamedPtr", "namedPtr" };

        [ThreadStatic] static int depth;

        /// <summary>
        /// "null" for null; the class's SS_NamedPtr (stacks), else LB_NamedPtr (other views), else
        /// its NamedPtr or namedPtr, else a Control's Name, else the type name and hash code.
        /// </summary>
        public static string NamedPtr(object o)
        {
            if (o == null)
                return "null";
            if (o is string s)
                return s;
            if (depth > 2)
                return o.GetType().Name;
            depth++;
            try
            {
                int n = o is MyBase ? 2 : kNameProps.Length;
                for (int i = 0; i < n; i++)
                {
                    string name = ReadDeclared(o, kNameProps[i]);
                    if (name != null)
                        return name;
                }
                if (o is Control c && !string.IsNullOrEmpty(c.Name))
                    return c.Name;
                return o.GetType().Name + "_" + o.GetHashCode().ToString("X");
            }
            finally
            {
                depth--;
            }
        }
        public static string NamedPtr(string indent, object o)
        {
            return indent + NamedPtr(o);
        }

        /// <summary>The name followed by the rectangle, for views and controls.</summary>
        public static string NamedPtr_rect(object o)
        {
            if (o is MyBase mb)
                return NamedPtr(mb) + "   " + mb.myRect_RO?.ToString();
            if (o is Control c)
                return NamedPtr(c) + "   " + Global.FormatRectStr_blank(c.Left, c.Top, c.Width, c.Height, 0);
            return NamedPtr(o);
        }
        public static string NamedPtr_rect(string indent, object o)
        {
            return indent + NamedPtr_rect(o);
        }

        /// <summary>True for MyStack and every class derived from it.</summary>
        public static bool is_MyStack_Type(object o)
        {
            return o is MyStack;
        }

        /// <summary>The rule for file names the app creates (APP.isValidFilename).</summary>
        public static bool IsValidFilename(string name)
        {
            return APP.isValidFilename(name);
        }

        // The value of a string property declared by the object's class or the nearest base that
        // declares it (so a 'new' property in a derived class wins), or null.
        static string ReadDeclared(object o, string prop)
        {
            for (Type t = o.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(prop, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null && p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0)
                    return (string)p.GetValue(o);
                FieldInfo f = t.GetField(prop, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f != null && f.FieldType == typeof(string))
                    return (string)f.GetValue(o);
            }
            return null;
        }
    }
}
