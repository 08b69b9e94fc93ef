/*
 * Wraps one value of type T whose setters can log each change through MyDebug.DPrint_whereFrom,
 * with the caller's member, file and line filled in by the compiler. All logged setters go through
 * do_set, which stores the new value and returns the previous one; set_noDPrint skips logging and
 * returns the new value. Logging is on by default and is switched per instance by the DebugThis
 * flag.
 */
using System;
using System.Runtime.CompilerServices;
using DebugStuff;

namespace FenvaTra
{
  public class get_set<T>
  {
    public static bool kDontDebugThis { get => false; }
    T __t = default;
    bool DebugThis = true;
    public get_set() { }

    public get_set(bool _DebugThis)
    {
      DebugThis = _DebugThis;
    }

    public get_set(T initial)
    {
      set("Initialize: ", initial);
    }

    /// <summary>
    /// DebugThis is assigned after the initial set, so that first assignment is logged whatever
    /// value is passed.
    /// </summary>
    public get_set(T initial, bool _DebugThis)
    {
      set("Initialize: ", initial);
      DebugThis = _DebugThis;
    }

    public T get { get => __t; }

    public T set_from(string indent, T t, string flag_name, [CallerMemberName] string m = "", [CallerFilePath] string p = "", [CallerLineNumber] int n = 0)
    {
      return do_set(indent, t, "", null, m, p, n, flag_name);
    }

    public T set(string indent, T t, bool deep = false,
    [CallerMemberName] string m = "",
    [CallerFilePath] string p = "",
    [CallerLineNumber] int n = 0)
    {
      return do_set(indent, t, "", null, m, p, n, "", false, deep);
    }

    public T set_noDPrint(string indent, T t)
    {
      T prev;
      __t = prev = t;
      return prev;
    }

    public T set_fromOnly(string indent, T t, [CallerMemberName] string m = "", [CallerFilePath] string p = "", [CallerLineNumber] int n = 0)
    {
      return do_set(indent, t, "", null, m, p, n, "", true);
    }

    public T set_w_this(string indent, T t, object debug_this_, [CallerMemberName] string m = "", [CallerFilePath] string p = "", [CallerLineNumber] int n = 0)
    {
      return do_set(indent, t, "", debug_this_, m, p, n);
    }

    public T set_w_name(string indent, T t, string debug_name, [CallerMemberName] string m = "", [CallerFilePath] string p = "", [CallerLineNumber] int n = 0)
    {
      return do_set(indent, t, debug_name, null, m, p, n);
    }
    public T do_set(string indent, T t, string debug_name, object debug_this_,
    string m = "",
    string s = "",
    int n = 0,
    string flag_name = "",
    bool from_only = false,
    bool deep = false)
    {
      T prev = __t;
      try
      {
        var dthis = "";

        if (debug_this_ != null)
        {
          dthis = "_this_: " + debug_this_.NamedPtr();
        }
        // When both the new and the stored value are null, nothing is stored or logged and null is
        // returned.
        if (t != null || __t != null)
        {
          __t = t;
        }
        else
        {
          return prev;
        }

        // With from_only, only the indent, the owner and the flag name are logged, not the values;
        // debug_name is prefixed to the caller's member name.
        if (DebugThis)
        {
          if (!from_only)
          {
            MyDebug.DPrint_whereFrom(
            Global.sprintf("{0}{1} :  {2}   {3}  Prev: {4}", indent, t.NamedPtr(), dthis, flag_name, prev.NamedPtr()),
            deep, debug_name + m, s, n);
          }
          else
          {
            MyDebug.DPrint_whereFrom(Global.sprintf("{0} :  {1}   {2}", indent, dthis, flag_name), deep, debug_name + m, s, n);
          }
        }
      }
      catch (Exception e)
      {
        // A failure while logging is dumped without an assert, and the new value stays stored.
        Global.DumpException_no_Assert(e);
      }
      return prev;
    }

  }
}
