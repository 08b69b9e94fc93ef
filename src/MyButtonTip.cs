/*
 * Builds a tooltip panel from a ToolTip_Contents object. The constructor turns the string arrays
 * and ready-made stacks in the contents into children of the tip itself, in the fixed order strs,
 * strs_1, stack_1, strs_2, stack_2, strs_3, stack_3, strs_4, and always adds the common_stk footer
 * last. Each piece goes in as its own left-aligned vertical block, and null pieces are skipped.
 * The contents' namedPtr names the tip for the base class and the log. Any exception while
 * building is caught and dumped, so a tip can be left holding only the pieces added before the
 * failure.
 */
using System;
using System.Collections.Generic;

using DebugStuff;

namespace FenvaTra
{
  public class MyButtonTip : MyLogicalDiagBase, IDisposable
  {
    /// <summary>
    /// Bundles the optional pieces of one tooltip; the builders skip every null field.
    /// </summary>
    public class ToolTip_Contents
    {
      public object       button;
      public string[]     strs;
      public string[]     strs_1;
      public MyStack      stack_1;
      public string[]     strs_2;
      public MyStack      stack_2;
      public string[]     strs_3;
      public MyStack      stack_3;
      public string[]     strs_4;
     
      public MyColor color;
      
      public bool           disconnected;
      bool          ___disabled;
      public bool           invisible;

      public ToolTip_Contents (string indent, object _button, string[] _strs = null, 
      string[] _strs_1 = null, MyStack _stack_1 = null,  string[] _strs_2 = null, MyStack _stack_2 = null,  string[] _strs_3 = null, MyStack _stack_3 = null,
      string[] _strs_4 = null)
      {
        button = _button; strs = _strs;
        stack_1 = _stack_1; strs_1 = _strs_1;
        stack_2 = _stack_2; strs_2 = _strs_2;
        stack_3 = _stack_3; strs_3 = _strs_3;
        strs_4 = _strs_4;
      }

      /// <summary>
      /// Built by a call on every read and not cached here, so each read gets the result of a
      /// separate call.
      /// </summary>
      public MyStack common_stk
      { get 
        { return MyForms.setTxt_Icons_MyStk ("", "  Disable tool-tips with ", Entity.ToolTipTgl_L, " at top-right.");
        }
      }

      public bool disabled { get { return ___disabled; } set { ___disabled = value; } }
      /// <summary>
      /// True when at least one content field is non-null; button, color and the flags do not
      /// count. For example, only stack_2 set gives true, yet namedPtr then falls through to
      /// "no-strs-tool-tip" because no string array is present.
      /// </summary>
      public bool isValid { get { return (strs != null || strs_1 != null || stack_1 != null || strs_2 != null || stack_2 != null || strs_3 != null
      || stack_3 != null || strs_4 != null); } }
      /// <summary>
      /// Takes the first element of the first array that passes APP.isValid, checking strs, strs_1,
      /// strs_2 and strs_3 in that order; strs_4 is never consulted.
      /// </summary>
      public string namedPtr
      { get
        { if ( ! isValid) return "invalid-tooltip";
          if (APP.isValid(strs)) return strs [0];
          if (APP.isValid(strs_1)) return strs_1 [0];
          if (APP.isValid(strs_2)) return strs_2 [0];
          if (APP.isValid(strs_3)) return strs_3 [0];
          return "no-strs-tool-tip";
        }
      }
    }
    /// <summary>
    /// Set to null by the constructor.
    /// </summary>
    public List<MyRowStk>    rowStk_List;

    /// <summary>
    /// Adds nothing unless both the array and its first element pass APP.isValid, so an array whose
    /// first entry fails adds nothing even if later entries are valid. Each valid string is padded
    /// with two spaces on each side and built into its own stack; invalid entries are skipped. The
    /// stacks are collected first, then left-aligned and added, and null results are dropped.
    /// </summary>
    public static void get_stk_of_strs (string indent, string[] strs, MyStack addToStk)
    { if (APP.isValid (strs) && APP.isValid(strs[0]))
      {
        var aMyStack_Z_Array = new MyArrayList<MyStack>();

        var strs_Stk = new MyStack (indent, "",
        null, true, eStkDir.Vert_TopDown, eHorzAlign.Center, eVertAlign.Center);
        strs_Stk.setMyHorzAlign (eHorzAlign.Left);

        foreach (string sIn in strs)
        { if (APP.isValid(sIn))
          { MyStack aStk = (MyStack)ML.MakeFromXml (indent, ML.mrow (ML.mo ("  " + sIn + "  ")));
            // each tip should have one line of text horz-centered for balance
            aMyStack_Z_Array.Add (aStk);
          }
        }
        // now vert-left adjust
        foreach (MyStack aStk in aMyStack_Z_Array)
        { if (aStk != null)
          { aStk.setMyHorzAlign (eHorzAlign.Left);
            strs_Stk.myAddChild (indent, aStk);
          }
        }
        // One wrapper child per call, so each array becomes a single block in addToStk.
        addToStk.myAddChild (indent, strs_Stk);
      }
    }
    /// <summary>
    /// Wraps a ready-made stack in a fresh vertical container; null adds nothing. The caller's
    /// stack is itself switched to left alignment.
    /// </summary>
    public static void add_stk_to_strs (string indent, MyStack stack, MyStack addToStk)
    {
      if (stack != null)
      { var strs_Stk = new MyStack (indent, "",
        null, true, eStkDir.Vert_TopDown, eHorzAlign.Center, eVertAlign.Center);
        stack.setMyHorzAlign (eHorzAlign.Left);
        strs_Stk.setMyHorzAlign (eHorzAlign.Left);
        strs_Stk.myAddChild (indent, stack);
        addToStk.myAddChild (indent, strs_Stk);
      }
    }
    public MyButtonTip (string indent, ToolTip_Contents tip_contents)
      : base ("ButtonTip__", tip_contents.namedPtr, null, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center)
    {
      try
      { indent += "ToolTip: ";

        // No borders, a fixed size and min size, and doNotAlign, all set before any content is
        // added.
        setBorderType (eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);

        Set_fixed_Size (indent);
        Set_fixed_MinSize (indent);
        doNotAlign = true;

        rowStk_List = null;

        // The base was constructed Horz_LeftRight; switching to Vert_TopDown here, before children
        // are added, stacks the pieces top to bottom.
        setMyVertAlign (eVertAlign.Top);
        SetOrientation (eStkDir.Vert_TopDown);

        get_stk_of_strs (indent, tip_contents.strs, this);
        get_stk_of_strs (indent, tip_contents.strs_1, this);


        add_stk_to_strs (indent, tip_contents.stack_1, this);
        get_stk_of_strs (indent, tip_contents.strs_2, this);

        add_stk_to_strs (indent, tip_contents.stack_2, this);
        get_stk_of_strs (indent, tip_contents.strs_3, this);

        add_stk_to_strs (indent, tip_contents.stack_3, this);
        get_stk_of_strs (indent, tip_contents.strs_4, this);

        // The footer is appended even when the contents are invalid, so every tip that gets this
        // far ends with it.
        add_stk_to_strs (indent, tip_contents.common_stk, this);

        MyDebug.DPrint (indent + $"MyButtonTip:  {Dynamics.NamedPtr_rect (this)}        '{tip_contents.namedPtr}'", false);

        _myBackgroundColor = SysConst.kDef_Dialog_BackColor;
      }
      catch (Exception ex)
      {
        // The tip keeps whatever children were added before the exception, and construction still
        // completes.
        Global.DumpException (ex);
      }
    }
    /// <summary>
    /// Adds each padded, left-aligned string directly to tb with no wrapper stack and no
    /// first-element check; strs must be non-null for the foreach.
    /// </summary>
    public static void make_stkOfstrs (string indent, string[] strs, MyStack tb)
    {
      foreach (string sIn in strs)
      { if (APP.isValid (sIn))
        { MyStack aStk = (MyStack)ML.MakeFromXml (indent, ML.mrow (ML.mo ("  " + sIn + "  ")));
          // each tip should have one line of text horz-centered for balance
          aStk.setMyHorzAlign (eHorzAlign.Left);
          // and stack-left
          tb.myAddChild (indent,aStk);
        }
      }
    }
    /// <summary>
    /// The copy list holds the same references, so the caller's stacks themselves are left-aligned
    /// and added to the new vertical container that is returned.
    /// </summary>
    public static MyStack make_stkOfstrs (string indent, MyArrayList <MyStack> stks_in)
    {
      var aMyStack_Z_Array = new MyArrayList<MyStack>();

      var horzCenter_Stk = new MyStack (indent, "",
        null, true, eStkDir.Vert_TopDown, eHorzAlign.Center, eVertAlign.Center);

      foreach (MyStack aStk in stks_in)
      { MyStack newStk = aStk;
        aMyStack_Z_Array.Add (newStk);
      }

      foreach (MyStack aStk in aMyStack_Z_Array)
      {
        // each tip should have one line of text horz-centered for balance
        aStk.setMyHorzAlign (eHorzAlign.Left);
        // and stack-left
        horzCenter_Stk.myAddChild (indent, aStk);
      }
      return horzCenter_Stk;
    }
    public override bool isEqualTo (string indent, MyBase n)
    {
      // Instances of different runtime types are never equal; only same-typed nodes reach the
      // recursive comparison.
      if (this.GetType() != n.GetType())
        return false;

      return isEqualTo_recurse (indent + "    ", n);
    }
    /// <summary>
    /// Only logs the tip's name and rectangle, and always reports success.
    /// </summary>
    public override bool Init_Dialog (string indent)
    {
      MyDebug.DPrint (indent + $"{Dynamics.NamedPtr_rect (this)}", false);

      return true;
    }

    bool isDisposed = false;

    public void Dispose ()
    {
      Dispose (true);
      GC.SuppressFinalize (this);
    }

    /// <summary>
    /// The flag makes repeated Dispose calls return early; the first call sets it, and nothing else
    /// is released here.
    /// </summary>
    protected virtual void Dispose (bool disposing)
    {
      if (isDisposed)
        return;
      isDisposed = true;
    }
  }

}
