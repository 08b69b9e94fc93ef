using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Runtime.CompilerServices;
using DebugStuff;

namespace FenvaTra
  {
  public abstract partial class MyBase: MyUniveralBase
    {
    /* ================================================================ Math_combineMult
     * . recursively combine_MyTokens all FencedToks()
     *   this essentially pushed code into each paren group
     */
    public static void Math_combineMult ( string indent, FencedToks FTok, 
      MyLinkedList<FencedToks> fencedList ,
      bool debug_this = true )
      {
      // Every fenced group is first converted into a single token list, so the pairwise multiply
      // pass below sees the groups as one sequence of neighbouring tokens.
      MyLinkedList<MyToken> list1 = FencedToks.castListToMyToks ( indent, fencedList, debug_this );
      // The loop walks a copied array of the list, and only fenced groups are touched here: each
      // runs combine_MyTokens on its own contents before any pair is multiplied, while plain
      // tokens pass through unchanged.
      foreach ( MyToken tok in list1.ToArray ( ) )
        {
        if ( tok is FencedToks )
          {
          ( tok as FencedToks ).combine_MyTokens ( indent );
          }
        }
      // The dumped equation string is used only by the debug prints that follow.
      string eq_str = 
      DumpList_Fenced   ( indent, list1,   
        true );
      if ( debug_this ) 
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} after combine_MyTokens: ====================================================== after combine_MyTokens ======================================================" ,
            indent ) );
      // For display only, the markers are rewritten as readable operators: "[Plus]" becomes " + "
      // and "[Neg]" becomes "-", and then each remaining "+" gets spaces around it.
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} after combine_MyTokens: eq_str:        {1}" ,
          indent, eq_str?.Replace ( "[Plus]", " + " )?.Replace ( "[Neg]", "-" )?.Replace ( "+", " + " ) ) );
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} after combine_MyTokens: ====================================================== after combine_MyTokens ======================================================" ,
            indent ) );

      // The top-level list is passed with FTok as its enclosing group, so the function-argument
      // rule in the recursion applies when FTok is a function.
      Math_combineMult_recur ( indent, FTok, list1, debug_this );
      }
    /* ======================================================= Math_combineMult_recur
     * . recursively combine_MyTokens all FencedToks()
     *   this essentially pushed code into each paren group
     */
    public static bool Math_combineMult_recur ( string indent, FencedToks FTok,
        MyLinkedList<MyToken> fList,
        bool debug_this = true )
      {
      // The group's name is added to the indent at each level, so nested debug lines show the path
      // down through the groups.
      indent += ( "C::" ) + FTok?.namedPtr + ": ";
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}{1}   HERE:" , 
            indent, fList.namedPtr ) );

      // An empty list can't change, so it reports false, meaning nothing was done.
      if ( fList.Count == 0 )
        return false;

      if(FTok != null)
        Dump_MyToken_raw ( indent, FTok );


      string eq_str = DumpList_Fenced ( indent, fList,
        true );
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} Math_combineMult_recur:  ====================================================== Math_combineMult_recur ======================================================" ,
            indent ) );
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} Math_combineMult_recur:  eq_str:        {1}             {2}  {3}" ,
          indent, eq_str?.Replace ( "[Plus]", " + " )?.Replace ( "[Neg]", "-" )?.Replace ( "+", " + " ), FTok?.namedPtr, FTok?.ToString_long() ) );
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} Math_combineMult_recur:  ====================================================== Math_combineMult_recur ======================================================" ,
            indent ) );

      // something_done is the result for the caller and stays true once any merge happens here or
      // in a child. somethingCloned starts true so the loop runs at least once, and every pass
      // that changes anything sets it again, so the loop ends only after a pass with no change.
      bool something_done = false;
      bool somethingCloned = true;
      // iterate again while a sub group reports changes
      while ( somethingCloned )
      {
      MyToken prev = null;
      somethingCloned = false;
      // The pass iterates over a copy because fList is edited in place during a merge. After an
      // edit, the break ends this copy, and the next pass takes a fresh one.
      foreach ( MyToken tok in fList.ToArray ( ) )
        {
        if ( debug_this )
          MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}{1}      {2}" ,
            indent, fList.namedPtr, tok.namedPtr ) );

        // This check only logs; function groups are handled by the branch further down.
        if ( FTok != null && FTok.isFunction )
          {
          if ( debug_this )
            MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}{1}      Function: process the compression on the args only, NOT combine the args" ,
              indent, fList.namedPtr ) );
          }

        // Children are reduced depth-first before their neighbours are paired. If a child reports
        // a change, this level is scanned again, because the child's new form may now combine with
        // its neighbours.
        if ( tok is FencedToks )
          {
          FencedToks ftok = tok as FencedToks;
          if ( Math_combineMult_recur ( indent+"    ", ftok, ftok.tokenList, debug_this ) )
            {
            something_done = true;
            somethingCloned = true;
            }
          }
        // Inside a function group (FTok.isFunction), prev is never set, so no two arguments are
        // ever multiplied together; only their inner groups are reduced by the recursion above.
        if ( FTok != null && FTok.isFunction )
          {
          if ( debug_this )
            {
            MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}{1}      Function: DO NOT combine the args    {2}" ,
                indent,
                FTok?.namedPtr,
                FTok?.ToString_long()
                ) );
            }
          }
        else
          {
          // A pair is multiplied unless a fenced side is marked isImpliedPlus. Two plain tokens
          // always pair. Examples: plain a followed by a non-implied-plus group (b+c) pairs; two
          // groups pair only if neither is implied-plus; a plain token next to an implied-plus
          // group does not pair.
          if ( prev != null )
            {
            bool process_it = false;
            if ( prev.isFencedToks && tok.isFencedToks && !( prev as FencedToks ).isImpliedPlus && !( tok as FencedToks ).isImpliedPlus)
              {
              if ( debug_this )
                MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}prev/tok: {1}    multiplyMe   for  {2} {3}  and   {4} {5}" ,
                    indent,
                    tok.namedPtr,
                    prev.namedPtr, prev.ToString_long (),
                    tok.namedPtr, tok.ToString_long ()
                    ) );
              process_it = true;
              }
            if ( !prev.isFencedToks && tok.isFencedToks && !(tok as FencedToks).isImpliedPlus)
              {
              if ( debug_this )
                MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}tok: {1}    multiplyMe   for  {2} {3}  and   {4} {5}" ,
                    indent,
                    tok.namedPtr,
                    prev.namedPtr, prev.ToString_long (),
                    tok.namedPtr, tok.ToString_long ()
                    ) );
              process_it = true;
              }
            if ( prev.isFencedToks && !tok.isFencedToks && ! (prev as FencedToks).isImpliedPlus)
              {
              if ( debug_this )
                MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}prev: {1}    multiplyMe   for  {2} {3}  and   {4} {5}" ,
                    indent,
                    tok.namedPtr,
                    prev.namedPtr, prev.ToString_long (),
                    tok.namedPtr, tok.ToString_long ()
                    ) );
              process_it = true;
              }
            if ( !prev.isFencedToks && !tok.isFencedToks )
              {
              if ( debug_this )
                MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}toks only {1}    multiplyMe   for  {2} {3}  and   {4} {5}" ,
                    indent,
                    tok.namedPtr,
                    prev.namedPtr, prev.ToString_long (),
                    tok.namedPtr, tok.ToString_long ()
                    ) );
              process_it = true;
              }
            if ( process_it )
              {
              // A null result means doMultiply did not combine this pair. In that case the list is
              // left alone and prev moves on to tok.
              FencedToks ftok_result = doMultiply ( indent, prev, tok, debug_this );
              if ( ftok_result != null )
                {
                if ( debug_this ) 
                  MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}{1}         prev: {2}            {3}" ,
                    indent, prev.namedPtr, prev.ToString(false),   prev.ToString_long()  
                    ) );
                if ( debug_this ) 
                  MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}{1}         ftok: {2}            {3}",
                    indent, tok.namedPtr, tok.ToString(false),     tok.ToString_long ()
                    ) );
                if ( debug_this )
                  MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}{1}  ftok_result: {2}            {3}",
                    indent, ftok_result.namedPtr, ftok_result.ToString() , ftok_result.ToString_long () 
                    ) );
                something_done = true;
                // Remove(prev) returns the position used for insertion, and tok is removed as
                // well. The result then takes their place at that position, so the rest of the
                // list keeps its order.
                int idx1 = fList.Remove ( prev );
                fList.Remove ( tok );
                // A function result is inserted as one token. Any other result is spliced in, so
                // its tokens are inserted one by one at rising positions, keeping their order,
                // e.g. a result holding [2, x] goes in as 2 then x.
                if ( ftok_result.isFunction)
                  {
                  fList.InsertAt ( ftok_result, idx1++ );
                  }
                else
                  {
                  foreach(MyToken ttok in ftok_result.tokenList.ToArray ( ))
                    {
                    if ( debug_this )
                      MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}{1}  fList {2} FFF1--<<< {3}        {4} {5}", 
                          indent,  tok.namedPtr,   fList.namedPtr, ttok.namedPtr, ttok.ToString ( false ),   ttok.ToString_long () ) );
                    fList.InsertAt ( ttok, idx1++ );
                    }
                  }

                // The list changed under the loop's copy, so the pass stops here, and the while
                // loop starts a new pass from the front.
                somethingCloned = true;
                break;
                }
              }
            }
          // prev only advances in non-function groups and only after a pair has not merged, so
          // each comparison is always between two tokens next to each other.
          prev = tok;
          }
        }

      // This dump runs after every pass, not only the last one, so debug output shows how the list
      // changes pass by pass.
      eq_str = DumpList_Fenced ( indent, fList,
        true );

      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} after somethingDone loop: ====================================================== after somethingDone loop ======================================================" ,
            indent ) );
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} after somethingDone loop: eq_str:        {1}" ,
          indent, eq_str?.Replace ( "[Plus]", " + " )?.Replace ( "[Neg]", "-" )?.Replace ( "+", " + " ) ) );
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} after somethingDone loop: ====================================================== after somethingDone loop ======================================================" ,
            indent ) );

      }

      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} leaving Math_combineMult_recur: ================================================================" ,
              indent ) );

      // True if this list or any nested list changed during any pass.
      return something_done;
      }
    /* ================================================================= doCombineVars_power_old
     * . given var of format var^power, return result: var^(power*power1)
     */
    public static MyBase doCombineVars_power_old (string indent,
        MyBase mbVar,
        int power,
        bool debug_this )
      {
      // result is set directly only when the input itself is returned; otherwise rstr gathers new
      // XML, which is parsed at the end.
      MyBase    result = null;
      string    rstr = "";

      if ( mbVar != null )
        {
        string vstr = mbVar.getXml ( indent );
        XmlElement v0 = ML.Get_XmlDocElement ( indent, vstr );
        // For a function node, the case is chosen by operator. Operators that only break, and
        // operators that fall outside the switch, produce no result.
        if (  mbVar.M_isFunction )
          {
          switch ( mbVar.myOperator )
            {
            case eNodeOperator.eMRoot:
            case eNodeOperator.eTable:
            case eNodeOperator.eMult:
            case eNodeOperator.eFunc:
            case eNodeOperator.eDivide:
            case eNodeOperator.eIntegral:
            case eNodeOperator.eSum:
            case eNodeOperator.eLog:
            case eNodeOperator.eTrig:
              break;

            case eNodeOperator.eSub:
              // For a subscripted base, the subscript is kept and the power becomes a new
              // superscript, e.g. x_1 with power 3 gives x_1^3.
              string bstr = "", pstr = "";
              if(ML.msub_xml(vstr, out bstr, out pstr))
                rstr = ML.msubsup(bstr, pstr, ML.mn(power));
              break;

            case eNodeOperator.eSup:
              string bstr1 = "", pstr1 = "";
              string x1 = "", y1 = "";
              // The existing exponent must parse as an int, or no result is made. The exponents
              // multiply: x^3 with power 2 gives x^6.
              if ( ML.msup_xml ( vstr, out bstr1, out pstr1 ) &&
                 ML.msup_text ( vstr, out x1, out y1 ) &&
                 int.TryParse ( y1, out int pow_1 ) )
                rstr = ML.msup ( bstr1, ML.mn ( power*pow_1 ) );

              break;

            case eNodeOperator.eSubSup:
              string bstr2 = "", pstr2 = "", yr2 = "";
              string x2 = "", y2 = "", z2 = "";
              // The second parse supplies the exponent text z2, which must be an integer; the
              // subscript is kept. For example x_1^2 with power 3 gives x_1^6.
              if ( ML.msubsup_xml ( vstr, out bstr2, out pstr2, out yr2 ) &&
                 ML.msubsup_xml ( vstr, out x2, out y2, out z2 ) &&
                 int.TryParse ( z2, out int pow_2 ) )
                rstr = ML.msubsup ( bstr2, pstr2, ML.mn ( power*pow_2 ) );
              break;

            case eNodeOperator.eSqrt:
              // A root raised to 1 is returned unchanged. Raised to 2, it becomes the inner XML of
              // its element, so sqrt(y) with power 2 gives y. Other powers give no result.
              if ( power == 1 )
                result = mbVar;
              if ( power == 2 )
                rstr = v0.InnerXml;
              break;

            }
          }
        else if ( mbVar.isVariable )
          {
          // A plain variable with power 1 is the same object; any other power wraps it, e.g. x
          // with power 4 gives x^4.
          if ( power == 1 )
            result = mbVar;
          else
            rstr = ML.msup ( vstr, ML.mn ( power ) );
          }
        }
      // New XML is parsed into a fresh node only when no node was returned directly, and that node
      // then has its math type set.
      if ( result == null && APP.isValid ( rstr ) )
        {
        result = ML.MakeFromXml ( indent, rstr );

        result?.setMathType ( indent, true, false );
        }
      return result;
      }

    /* ================================================================= doCombineVars_mult
     * . combine occurances of the same Var so it appears only 1 time
     *   x * x --> x^2
     */
    public static bool doCombineVars_mult ( string indent,
      MyToken tok,
      bool debug_this )
      {
      bool result = false;
      // The token's like bases are gathered into groups first, and the token's own
      // doCombineVars_mult then merges them; its true/false outcome is passed straight back.
      tok.Dump ( indent, "doCombineVars_mult" );

      tok.getLikeVars_base ( indent, out MyLinkedList<MyLinkedList<MyBase>> sortedBases_list, debug_this );

      APP.DumpLists ( indent, sortedBases_list );

      if ( tok.doCombineVars_mult ( indent, sortedBases_list, debug_this ) )
        result = true;

      return result;
      }
    /// <summary>
    /// Returns the node a power or index applies to: the first child for sub, sup, subsup, sqrt and
    /// mroot nodes, the node itself for a variable, and null for everything else.
    /// </summary>
    public MyBase get_base ( string indent, bool debug_this = false)
      {
      MyBase mbBase = null;
      string xstr = ML.getXml ( indent, this );
      XmlElement v0 = ML.Get_XmlDocElement ( indent, xstr );

      if ( M_isFunction )
        {
        switch ( myOperator )
          {
          case eNodeOperator.eTable:
          case eNodeOperator.eMult:
          case eNodeOperator.eFunc:
          case eNodeOperator.eDivide:
          case eNodeOperator.eIntegral:
          case eNodeOperator.eSum:
          case eNodeOperator.eLog:
          case eNodeOperator.eTrig:
            break;

          case eNodeOperator.eSub:
            mbBase = ChildFirst();
            break;

          case eNodeOperator.eSup:
            mbBase = ChildFirst();
            break;

          case eNodeOperator.eSubSup:
            mbBase = ChildFirst();
            break;

          case eNodeOperator.eSqrt:
            mbBase = ChildFirst ( );
            break;
          case eNodeOperator.eMRoot:
            mbBase = ChildFirst ( );
            break;

          }
        }
      else if ( isVariable )
        {
        mbBase = this;
        }

      return mbBase;
      }

    public static void Math_combineVars ( string indent,
       MyLinkedList<FencedToks> fencedList,
       bool debug_this = true )
      {
      // The fenced groups are flattened into one token list, in the same way as for the multiply
      // pass, before the recursive variable merge.
      MyLinkedList<MyToken> fList = FencedToks.castListToMyToks ( indent, fencedList, debug_this );

      Math_combineVars_recur ( indent, fList, debug_this );
      }
    public static bool Math_combineVars_recur ( string indent,
       MyLinkedList<MyToken> fList,
       bool debug_this = true )
      {
      if ( fList.Count == 0 )
        {
        return false;
        }
      // The list's name, without its "_List" suffix, is added to the indent so nested debug output
      // shows its depth.
      indent = indent + ( fList.namedPtr ).Replace ( "_List", "" );
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}==== Enter: ============================================================" ,
            indent ) );
      bool isFmt2 = true;
      string eq_str = DumpList_Fenced ( indent, fList,
          isFmt2 );
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} eq: {1}" ,
          indent, eq_str  ) );


      // something_done stays true once any merge has happened and is returned to the parent, which
      // then restarts its own scan.
      bool something_done = false;
      // iterate till no changes found, when the pairs exchange, a change will be seen, so iterate again
      gotSomeClone:   //breaks out to process something else
      {
      // The pass walks over a copy of the list. Any change jumps back to the label and restarts
      // from a fresh copy, so the method returns only after a full pass in which nothing merged.
      foreach ( MyToken tok in fList.ToArray ( ) )
        {
        if ( tok is FencedToks )
          {
          FencedToks tok_se = tok as FencedToks;
          FencedToks ftok = tok_se;
          if ( debug_this )
            MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} call Math_combineVars_recur for: {1}  {2}",
                indent, ftok.namedPtr, ftok.ToString_long()  ) );
          // A group's contents are merged first. Only when nothing inside changed is the group
          // merged as a whole, so inner x*x becomes x^2 before the outer level looks at it.
          if ( Math_combineVars_recur ( indent, ftok.tokenList, debug_this ) )
            {
            something_done = true;
            goto gotSomeClone;
            }
          if ( debug_this )
            MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} call doCombineVars_mult for ftok: {1}  {2}" ,
                indent, ftok.namedPtr, ftok.ToString_long ( )  ) );
          if ( doCombineVars_mult ( indent, ftok,  debug_this ) )
            {
            something_done = true;
            goto gotSomeClone;
            }
          }
        else
          {
          if ( debug_this )
            MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0} call doCombineVars_mult for tok: {1}   {2}" ,
                indent, tok.namedPtr, tok.ToString_long ( )  ) );
          // A plain token gets the same merge check directly; any success restarts the scan.
          if ( doCombineVars_mult ( indent, tok,  debug_this ) )
            {
            something_done = true;
            goto gotSomeClone;
            }
          }
        }
      }

      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}==== Leaving: ============================================================" ,
            indent ) );
      return something_done;
      }

    private static MyToken insert_beforeGroup ( string indent,
        MyToken prev,
        MyToken tok2insert,
        bool debug_this ,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0 )
      {
      // Every node held by the inserted token has its math type set before it goes on the list.
      foreach ( MyBase tok in tok2insert.list.ToArray ( ) )
        tok.setMathType ( indent, debug_this, true );

      // prev must already sit on a list, because InsertBefore places the new token relative to
      // prev's position there. The caller details are passed on for debug tracing.
      MyDebug.DoAssert ( prev.tok_listImOn != null, "Must be on list to insert before it: " + prev.namedPtr );
      prev.InsertBefore ( indent, tok2insert, debug_this, memberName, sourceFilePath, sourceLineNumber  );

      return tok2insert;
      }
    private static void insert_beforeGroup ( string indent,
        FencedToks prev,
        FencedToks term2insert,
        bool debug_this ,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0 )
      {
      MyDebug.DoAssert ( prev.First.tok_listImOn != null, "Must be on list to insert before it: " + prev.namedPtr );
      // Each token is inserted before the same anchor, the group's first token, so they end up in
      // their original order ahead of it: [a, b] before F gives a b F. Unlike the other overload,
      // this one does not set math types.
      foreach(MyToken tok in term2insert.tokenList.ToArray ( ))
        {
        prev.First.InsertBefore ( indent, tok, debug_this, memberName, sourceFilePath, sourceLineNumber );
        }
      }
    private static MyToken insert_afterGroup ( string indent,
        MyToken prev,
        MyToken tok2insert,
        bool debug_this ,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0 )
      {
      // As in insert_beforeGroup, math types are set on the inserted token's nodes before it is
      // placed after prev.
      foreach ( MyBase tok in tok2insert.list.ToArray ( ) )
        tok.setMathType ( indent, debug_this, true );

      prev.Dump ( indent, "insert_afterGroup" );
      if ( debug_this )
        MyDebug.DPrint ( DebugStuff.Global.sprintf ( "{0}  after  {1} " ,
          indent, prev?.namedPtr ), false, memberName, sourceFilePath, sourceLineNumber, false );
      prev.InsertAfter ( indent, tok2insert, debug_this, memberName, sourceFilePath, sourceLineNumber );

      return tok2insert;
      }

    public static void do_RemoveInvis ( string indent, MyToken next, bool debug_this )
      {
      if ( next == null )
        return;

      // Runs only when APP.isNonZero(next.list, 1) holds: every invisible-times node is taken out
      // of the token's list and detached with RemoveMe.
      if ( APP.isNonZero ( next.list, 1 ) )
        {
        foreach ( MyBase node in next.list.ToArray ( ) )
          {
          if ( node.isInvisibleTimes )
            {
            next.list.Remove ( node );
            node.RemoveMe ( indent, false );
            }
          }
        // If the list no longer passes that same check after the removal, the token itself is
        // removed, so a token that held only invisible times disappears.
        if ( !APP.isNonZero ( next.list, 1 ) )
          next.RemoveMe ( indent, true );
        }
      }
    public bool isLetter_Digit
      {
      get
        {
        bool result = false;
        // Only MyNode instances are checked; anything else is false, and the matched string from
        // ML is thrown away.
        if ( this is MyNode )
          {
          MyNode node = this as MyNode;
          result = ML.isLetter_Digit ( node, out string rstr );
          }
        return result;
        }
      }
    public bool isNumber_Digit
      {
      get
        {
        bool result = false;
        if ( this is MyNode )
          {
          MyNode node = this as MyNode;
          result = ML.isNumber_Digit ( node, out string rstr );
          }
        return result;
        }
      }
    public bool isNumber_Digit_numsOnly
      {
      get
        {
        bool result = false;
        if ( this is MyNode )
          {
          MyNode node = this as MyNode;
          result = ML.isNumber_Digit_numsOnly ( node, out string rstr );
          }
        return result;
        }
      }
    public bool isNumber_Int
      {
      get
        {
        // True only for a MyStack whose children pass getNumber_Float; the parsed value is thrown
        // away.
        return  this is MyStack && ( this as MyStack ).getNumber_Float ( out var junk ) ;
        }
      }
    public bool getNumber_Float ( out int result )
      {
      result = 0;
      // A stack with no children, or anything that isn't a MyStack, is not a number.
      if ( this is MyStack )
        {
        MyStack stack = this as MyStack;

        if ( stack.HasChildren ( ) )
          {
          StringBuilder sb = new StringBuilder ( );

          bool gotDecimal_Pt = false;
          // Children that aren't MyNode are skipped. Each MyNode child must be a digit or a
          // decimal point, and only one point is allowed: 3 . 5 passes, 3 . . fails at the second
          // point, and 3 x fails at x.
          foreach ( MyBase node in stack.ChildListToArray ( ) )
            {
            if ( node is MyNode )
              {
              MyNode num = node as MyNode;
              if ( num.isDecimalPt )
                {
                if ( gotDecimal_Pt )
                  {
                  result = 0;
                  return false;                       // not a number
                  }
                gotDecimal_Pt = true;
                sb.Append ( "." );
                }
              else if ( num.isNumber_Digit )
                {
                sb.Append ( ( node as MyNode ).getNumber ( ).ToString ( ) );
                }
              else
                {
                result = 0;
                return false;                       // not a number
                }
              }
            }
          return true;
          }
        }
      return false;
      }

    public bool isMB_aFunction ( )
      {
      bool result = false;

      // A node is a function only when its attributes exist and mark it as an atomic group.
      if ( _myAttr != null )
        {
        if ( _myAttr.atomic_grp )
          result = true;
        }

      return result;
      }
    public bool isMB_aOperator ( out eNodeOperator which )
      {
      bool result = false;

      which = eNodeOperator.none;
      // Only "mo" elements count. Their character decides the kind: times or invisible times is
      // eMult, div or divide is eDivide, and the integral sign, plus, minus and invisible comma
      // map to their own kinds. Any other "mo" character gives false, with which left as none.
      if(this is MyNode)
        {
        MyNode node = (MyNode)this;
        if ( node._myXmlElement == "mo" )
          {
          result = true;
          if ( node.myUChar == Entity.times.getUCode ( ) || node.myUChar == Entity.InvisibleTimes.getUCode ( ) )
            which = eNodeOperator.eMult;
          else if ( node.myUChar == Entity.div.getUCode ( ) || node.myUChar == Entity.divide.getUCode ( ) )
            which = eNodeOperator.eDivide;
          else if ( node.myUChar == Entity.int_.getUCode ( ) )
            which = eNodeOperator.eIntegral;
          else if ( node.myUChar == Entity.plus.getUCode ( ) )
            which = eNodeOperator.ePlus;
          else if ( node.myUChar == Entity.minus.getUCode ( ) )
            which = eNodeOperator.eMinus;
          else if ( node.myUChar == Entity.InvisibleComma.getUCode ( ) )
            which = eNodeOperator.eSeparator;
          else
            result = false;
          }
        }
      return result;
      }
    public bool isOperatorEntity ( ref ML.EntityPair ent )
      {
      bool result = false;
      if ( this is MyNode )
        {
        MyNode me = (MyNode)this;
        // Because ent is a ref parameter, it is left unchanged when there is no entity, so the
        // caller's value survives a false result.
        if ( me.myEntity != null )
          {
          ent = me.myEntity;
          result = true;
          }
        }
      return result;
      }
    public int getNumber ( )
      {
      // -1 is returned for non-digit nodes and whenever Convert.ToInt32 throws; in that case the
      // exception is logged rather than passed on.
      int result = -1;
      if ( this is MyNode && isNumber_Digit_numsOnly )
        {
        try
          {
          result = Convert.ToInt32 ( ( this as MyNode ).myUChar );
          }
        catch ( Exception ex )
          {
          MyDebug.DPrint_eyeCatcher ( DebugStuff.Global.sprintf ( "{0}  myUChar: {1}",
            Dynamics.NamedPtr ( this ),
            ( this as MyNode ).myUChar
            ) );
          DebugStuff.Global.DumpException ( ex );
          }
        }
      return result;
      }
    public bool isEntity ( ML.EntityPair ent )
      {
      // Matches only a MyNode whose entity equals ent; the other overloads test for any entity, or
      // compare myUChar as a string.
      if ( this is MyNode && ( (MyNode)this ).myEntity != null && ( (MyNode)this ).myEntity.Equals(ent) )
        {
        return true;
        }
      return false;
      }
    public bool isEntity ()
      {
      return this is MyNode && ( this as MyNode).myEntity != null;
      }
    public bool isEntity(string ent )
      {
      if ( this is MyNode && ( (MyNode)this ).myUChar == ent )
        {
        return true;
        }
      return false;
      }
    public bool hasEntity_recur(ML.EntityPair ent )
      {
      // The search is depth-first: the node itself is checked first, then each child's subtree,
      // and the first match ends it.
      if ( isEntity ( ent ) )
        return true;
      if ( HasChildren ( ) )
        {
        foreach ( MyBase tok in ChildListToArray ( ) )
          if ( tok.hasEntity_recur ( ent ) )
            return true;
        }
      return false;
      }
    public bool is_lpar
      {
      get 
        {
        bool result = false;
        if ( this is MyNode )
          {
          MyNode me = (MyNode)this;
          // Either the lpar entity or a literal "(" character counts as a left parenthesis.
          result = me.isEntity ( Entity.lpar ) || me.myUChar == "(" ;
          }
        return result;
        }
      }
    public bool is_rpar
      {
      get
        {
        bool result = false;
        if ( this is MyNode )
          {
          MyNode me = (MyNode)this;
          // Either the rpar entity or a literal ")" character counts as a right parenthesis.
          result = me.isEntity ( Entity.rpar ) || me.myUChar == ")";
          }
        return result;
        }
      }
    } // class
  } // namespace
