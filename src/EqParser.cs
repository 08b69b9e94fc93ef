/*
 * Evaluates text equations and turns math XML into either text or MyBase objects. Calculate splits
 * an optional string of 'name=value' definitions on semicolons, sets each value on the shared
 * m_term, then parses the equation into that same m_term. ParserResult, CalcForVar and
 * SetLastAnswer all work on that one Term, so variables build up across calls on an instance.
 * xml2Str loads an XML string and walks it with xml2Str_recur, which appends text for each element
 * according to its tag and hands structured tags to their My* classes. ML_Stk_Parse builds a
 * MyBase from a node through ML.MakeFromXml and merges the inherited attributes into it.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace FenvaTra
{
  public class EqParser
  {
    public static bool doingGraph = true;

    /// <summary>
    /// Fixed at false, so every NaN debug print guarded by it is skipped.
    /// </summary>
    public static bool Debug_NaN =>
      false;

    public static string[] FunctionsList => Function.FunctionsList;

    public string Equation { get; private set; }

    /// <summary>
    /// The one Term this instance parses into and keeps its variables on. It is never reassigned,
    /// so variables set by earlier calls stay defined.
    /// </summary>
    private Term m_term = new Term();

    public EqParser()
    {
    }

    public double ParserResult
    {
      get
      {
        // Reads the result stored by the last parse without parsing again; a NaN result passes
        // straight through to the caller.
        double n = m_term.eqVal_Result;
        if (double.IsNaN(n) && Debug_NaN)
        {
          DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
            "EqParser returns Nan"));
        }
        return n;
      }
    }

    public string ValueAsString { get { return ParserResult.ToString(); } }

    public void SetLastAnswer(double value)
    {
      // Stores the value as the variable 'ans' on m_term, where it stays for any later parse on
      // this instance.
      m_term.SetVar("ans", value);
    }



    public double Calculate(string indent, string equation)
    {
      // An empty variable string makes the overload skip its definition loop and only parse the
      // equation.
      return Calculate(indent, equation, string.Empty);
    }

    public double Calculate
      (string indent, string equation, string variablestring)
    {
      // Stored before any definition is checked, so Equation holds the new text even when this
      // call throws or returns NaN early.
      Equation = equation;

      if (variablestring.Length > 0)
      {
        // Definitions are split on ';' and then on '='. For example, 'x=10; y=12' gives the pieces
        // 'x=10' and ' y=12', and each is trimmed to a name and a value.
        string[] vars = variablestring.Split(';');
        foreach (string vardef in vars)
        {
          string[] varparts = vardef.Split('=');
          // Blank pieces are skipped instead of raising an error: the piece after a trailing ';'
          // in 'x=1;' splits into a single empty part.
          if (varparts.Length == 1 && varparts[0].Trim().Length == 0)
            continue;

          // A piece with no '=' or with more than one, such as 'x' or 'a=b=c', raises
          // ParseException at position 0.
          if (varparts.Length != 2)
          {
            throw new ParseException
              (variablestring, 0, 
              "string must be a comma seperated list, e.g 'x=10; y=12'");
          }

          string name = varparts[0].Trim();
          string value = varparts[1].Trim();

          // A name that m_term already reports through VarExist raises ParseException instead of
          // being overwritten.
          if (m_term.VarExist(name))
          {
            throw new ParseException
              (variablestring, 0, 
              string.Format("Variable {0} already exist", name));
          }

          // Each value is evaluated by its own new Term, not by m_term, and only its numeric
          // result is stored as the variable.
          var term = new Term();
          term.Parse(indent, value);
          double val = term.eqVal_Result;
          if (double.IsNaN(val))
          {
            if (Debug_NaN)
            {
              DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
                "EqParser returns Nan"));
            }
            // A definition that evaluates to NaN ends the call before the equation is parsed.
            // Names set by earlier pieces of the same string stay on m_term.
            return double.NaN;
          }

          m_term.SetVar(name, val);
        }
      }

      // Runs only after every definition from the string has been set on m_term, so the equation
      // is parsed with all of them in place.
      m_term.Parse(indent, equation);

      var ans = m_term.eqVal_Result;
      if (double.IsNaN(ans) && Debug_NaN)
      {
        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
          "EqParser returns Nan"));
      }
      return ans;
    }

    /// <summary>
    /// Sets one variable on m_term and reads eqVal_Result without calling Parse, so it works on
    /// whatever equation the last Calculate parsed. Unlike Calculate, it overwrites an existing
    /// name without a VarExist check.
    /// </summary>
    public double CalcForVar(string varname, double varvalue)
    {
      m_term.SetVar(varname, varvalue);
      return m_term.eqVal_Result;
    }

    //***********************************************************************
    private string NextWord(string equation, ref int startindex)
    {
      // Reads one token starting at startindex and leaves startindex just after what it consumed.
      // Letters, digits, '.' and '-' are collected, and '=' is a token of its own. Tracing '
      // x1=5' from 0: the spaces are skipped to 2 and 'x1' is collected. The '=' arrives with text
      // already read, so 'x1' is returned with startindex left at 4, on the '='. The next call
      // returns '=' with startindex 5, and the one after returns '5'.
      while (startindex < equation.Length && equation[startindex] == ' ')
        ++startindex;

      // An empty string here means only spaces were left.
      if (startindex >= equation.Length)
        return string.Empty;

      var ret = new StringBuilder();

      while (startindex < equation.Length)
      {
        char c = equation[startindex];
        // An '=' that follows collected text ends the word without being consumed, so the next
        // call returns it as its own token.
        if (ret.Length > 0 && (c == '='))
        {
          return ret.ToString();
        }

        ++startindex;

        if (ret.Length == 0 && (c == '='))
        {
          ret.Append('=');
          return ret.ToString();
        }

        if (char.IsLetterOrDigit(c) || c == '.' || c == '-')
        {
          ret.Append(c);
        }
        else
        {
          // Any other character, such as '+' or a later space, ends the word and is consumed, so
          // 'a+b' yields 'a' and then 'b'. If such a character comes first, an empty string is
          // returned even though input remains.
          return ret.ToString();
        }
      }

      return ret.ToString();
    }

    /// <summary>
    /// Loads xml_in with ML.Get_XmlDocElement and flattens the resulting tree to text with
    /// xml2Str_recur. The root element is dispatched by its tag like any other node.
    /// </summary>
    public static string xml2Str(string indent, string xml_in)
    {
      StringBuilder strBuilder = new StringBuilder();
      System.Xml.XmlElement xE_root = 
        ML.Get_XmlDocElement
        (indent, xml_in, false, true, false);

      xml2Str_recur(indent, xE_root, strBuilder);
      string str = strBuilder.ToString();
      return str;
    }

    /// <summary>
    /// Appends the text for one node and its subtree to retSB, choosing how to handle the node by
    /// its local name. It returns true on every path, including after an exception. Tags not listed
    /// in the switch add nothing, and their children are not visited.
    /// </summary>
    public static bool xml2Str_recur
        (string indent, System.Xml.XmlNode xE, 
        StringBuilder retSB)
      {
        bool keepon = true;
        bool debug_this = true;
        // Forced off, so the trace below never runs and the debug flag passed to the My* builders
        // is always false.
        debug_this = false;
        // Null nodes and nodes without children add nothing. For mo, mi and mn the text node
        // counts as a child, so only empty elements are dropped here.
        if (xE == null || (xE.HasChildNodes == false))
          return keepon;
        try
        {
          int children_cnt = 
            xE.ChildNodes.Count;
          bool deleteMe = false;
          string tag = xE.LocalName;
          if (debug_this)
          {
            DebugStuff.MyDebug.DPrint
              (DebugStuff.Global.sprintf
              ("{0}here    name '{1}'", indent, tag));
          }

          switch (tag)
          {
            case "my_shape":
              // Only the first child of my_shape is converted; any later children are not visited.
              xml2Str_recur
                (indent + "-----: ", xE.FirstChild, retSB);
              break;
            case "svg":
            case "g":
              DebugStuff.MyDebug.DoAssert
                (false, "no svg support ");
              break;
            case "my_eqrow":
            case "my_cell":
            case "my_textfield":
            case "my_wordwrap":
            case "my_textbox":
              // Container tags add no text of their own; each child is converted in document
              // order.
              foreach (System.Xml.XmlNode xE_child in xE)
              {
                xml2Str_recur
                  (indent + "-----: ", 
                  xE_child, retSB);
              }
              break;

            case "mfunc":
              {
                // Two-child tags pass the outer XML of children 0 and 1 through ML.verifyWrapped,
                // build the matching object, and let it write its own text from the original node.
                // The third ref gets a local wrapStr that is not read again. If a node has fewer
                // children, the code fails inside the try, the catch logs it, and that node adds
                // no text.
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string wrapStr = "";
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref wrapStr);
                MyFunction mbase =
                  new MyFunction
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  true, null, null,
                  debug_this);
                if (mbase == null)
                  break;
                mbase.xml2str
                  (indent, xE, retSB, debug_this);

                break;
              }
              
            case "msubsup":
              {
                // Three-child tags follow the same steps with children 0, 1 and 2, so all three go
                // through verifyWrapped.
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string xml_in_3 =
                  xE.ChildNodes[2].OuterXml;
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref xml_in_3);
                MySubSup mss =
                  new MySubSup
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  xml_in_3,
                  true, null,
                  ref deleteMe,
                  out bool debugStop,
                  debug_this);
                if (mss == null)
                  break;

                mss.xml2str(indent, xE, retSB, debug_this);

                break;
              }
            case "munderover":
              {
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string xml_in_3 =
                  xE.ChildNodes[2].OuterXml;
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref xml_in_3);
                MyUnderOver munder =
                  new MyUnderOver
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  xml_in_3,
                  true, null,
                  ref deleteMe,
                  out bool debugStop,
                  debug_this);
                if (munder == null)
                  break;

                munder.xml2str
                  (indent, xE, retSB, debug_this);

                break;
              }
            case "msup":
              {
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string wrapStr = "";
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref wrapStr);
                MySup ms =
                  new MySup
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  true, null, ref deleteMe,
                  out bool debugStop, false,
                  debug_this);
                if (ms == null)
                  break;
                ms.xml2str
                  (indent, xE, retSB, debug_this);

                break;
              }
            case "msup_nc":
              {
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string wrapStr = "";
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref wrapStr);
                // Same as msup, except that the argument after debugStop is true instead of false.
                MySup ms =
                  new MySup
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  true, null, ref deleteMe,
                  out bool debugStop, true,
                  debug_this);
                if (ms == null)
                  break;
                ms.xml2str
                  (indent, xE, retSB, debug_this);

                break;
              }
            case "msub":
              {
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string wrapStr = "";
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref wrapStr);
                MySub ms =
                  new MySub
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  true, null, ref deleteMe,
                  out bool debugstop, 
                  debug_this);
                if (ms == null)
                  break;
                ms.xml2str
                  (indent, xE, retSB, debug_this);

                break;
              }
            case "munder":
              {
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string wrapStr = "";
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref wrapStr);
                MyUnder mu =
                  new MyUnder
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  true, null, ref deleteMe,
                  out bool debugstop, 
                  debug_this);
                if (mu == null)
                  break;
                mu.xml2str
                  (indent, xE, retSB, debug_this);

                break;
              }
            case "mover":
              {
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string wrapStr = "";
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref wrapStr);
                MyOver mo =
                  new MyOver
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  true, null, ref deleteMe,
                  out bool debugstop, 
                  debug_this);
                if (mo == null)
                  break;
                mo.xml2str
                  (indent, xE, retSB, debug_this);

                break;
              }
            case "mroot":
              {
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string wrapStr = "";
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref wrapStr);
                MyMroot mb =
                  new MyMroot
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  true, null, ref deleteMe,
                  out bool debugStop, debug_this);
                if (mb == null)
                  break;
                mb.xml2str
                  (indent, xE, retSB, debug_this);

                break;
              }
            case "mfrac":
              {
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string wrapStr = "";
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref wrapStr);
                MyFrac mb =
                  new MyFrac
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  true, null, ref deleteMe,
                  out bool debugStop, debug_this);
                if (mb == null)
                  break;
                mb.xml2str
                  (indent, xE, retSB, debug_this);

                break;
              }
            case "mstacked":
              {
                string xml_in_1 =
                  xE.ChildNodes[0].OuterXml;
                string xml_in_2 =
                  xE.ChildNodes[1].OuterXml;
                string wrapStr = "";
                ML.verifyWrapped
                  (ref deleteMe,
                  ref xml_in_1, ref xml_in_2,
                  ref wrapStr);
                MyStacked mb =
                  new MyStacked
                  (indent, tag,
                  xml_in_1, xml_in_2,
                  true, null, ref deleteMe,
                  out bool debugStop, debug_this);
                if (mb == null)
                  break;
                mb.xml2str
                  (indent, xE, retSB, debug_this);

                break;
              }

            case "mrow":
            case "mfenced":
            case "mrow_wrapper":
              if (children_cnt == 0)
              {
                DebugStuff.MyDebug.DPrint(
                  DebugStuff.Global.sprintf
                  ("{0} got zero children, skip this empty mrow to delete it: {1}",
                  indent, xE.OuterXml));
                deleteMe = true;
                break;
              }
              // Rows and fences recurse with the same indent instead of extending it, and add no
              // text of their own.
              foreach (System.Xml.XmlNode xE_child in xE)
              {
                xml2Str_recur(indent,
                  xE_child,
                  retSB);
              }
              break;

            case "mo":
              {
                DebugStuff.MyDebug.DoAssert
                  (children_cnt <= 1,
                  DebugStuff.Global.sprintf
                  ("{1} expected <= 1    got {1}     {2}",
                  indent, children_cnt, xE.OuterXml));

                // Multi-character operators that pass APP.isValid and are not '@@' names are
                // appended exactly as written, one character at a time; for example '<=' gives
                // '<='.
                if (APP.isValid(xE.InnerText) &&
                  !xE.InnerText.StartsWith("@@") &&
                  xE.InnerText.Length > 1)
                {
                  string innerTxt =
                    xE.InnerText;
                  for (int i = 0;
                    i < innerTxt.Length; i++)
                  {
                    char c = innerTxt[i];
                    retSB.Append(c);
                  }
                }
                else
                {
                  string str = xE.InnerText;
                  // The '@@Space_str' test must come before the general '@@' test: that name also
                  // starts with '@@' and would otherwise go to ML.getStringForEntity. It becomes a
                  // single space, and plain text is appended unchanged.
                  if (str.StartsWith("@@Space_str"))
                    str = " ";
                  else if (str.StartsWith("@@"))
                    str = ML.getStringForEntity(str);
                  retSB.Append(str);
                }
                break;
              }
            case "mi":
            case "mn":
              {
                //leaf node
                DebugStuff.MyDebug.DoAssert
                  (children_cnt <= 1,
                  DebugStuff.Global.sprintf
                  ("{1} expected <= 1    got {1}     {2}",
                  indent, children_cnt, xE.OuterXml));
                // Leaf identifiers and numbers are appended as their inner text, with '@@' names
                // swapped for their text first.
                string str = xE.InnerText;
                //get stuff like &sum &quot; and &dash
                if (str.StartsWith("@@"))
                  str = ML.getStringForEntity(str);

                retSB.Append(str);
                break;
              }

            default:
              break;
          }
        }
        catch (Exception ex)
        {
          // A failure in this node is logged without asserting, and the walk goes on with the
          // caller's next sibling. Any text appended before the failure stays in retSB.
          DebugStuff.Global.DumpException_no_Assert
            (ex, "", "xml2Str_recur");
        }

        return true;
      }



    /// <summary>
    /// Builds one MyBase from stk_xmlNode through ML.MakeFromXml, passing cursor and fixedXml
    /// through by ref. Depending on the tag, it then merges attr into the result's attributes and
    /// sets their owner or no_cursor. It returns null for mtext, #text and my_row_button, which are
    /// not built.
    /// </summary>
    static MyBase ML_Stk_Parse
      (string indent,
      System.Xml.XmlNode stk_xmlNode, bool read_only,
      MyTouches act, ref bool fixedXml,
      MyAttrs attr, bool debug_this,
      ref MyBase cursor)
    {
      MyBase toRet = null;

      //if it exists just pass it on
      if (attr == null)
      {
        // attr is replaced by a new MyAttrs with no owner, built from the incoming one or left
        // empty when it is null. That new object is what the cases below merge or attach.
        attr = new MyAttrs((MyBase)null);
      }
      else
      {
        attr = new MyAttrs(attr, (MyBase)null);
      }
      if (debug_this)
      {
        DebugStuff.MyDebug.DPrint_whereFrom
          (DebugStuff.Global.sprintf
          ("{0}{1}          {2}",
          indent,
          stk_xmlNode.LocalName,
          stk_xmlNode.InnerXml));
      }

      if (debug_this)
      {
        ML.DumpXml
          (indent + "stk_parse: ",
          stk_xmlNode.OuterXml);
      }

      switch (stk_xmlNode.LocalName)
      {
        default:
          toRet =
            ML.MakeFromXml(indent + "    ", stk_xmlNode,
            read_only, act,
            ref fixedXml, false,
            debug_this, ref cursor);
          // The default case keeps MakeFromXml's attributes as they are and only points their
          // owner at the new object; attr is not merged here.
          if (toRet != null && toRet._myAttr != null)
          {
            toRet._myAttr.owner = toRet;
          }
          if (debug_this)
          {
            DebugStuff.MyDebug.DPrint
              (DebugStuff.Global.sprintf
              ("{0}{1}",
              indent,
              Dynamics.NamedPtr(toRet)));
          }
          break;

        case "my_eqrow":
        case "my_eqrow_drw":
        case "my_cell":
        case "matrix_cell":
        case "my_flt_cmt":   //anything inside a "cell" is centered
        case "my_textbox":
        case "my_drawing":
        case "my_project":
        case "my_section":
        case "my_section_cmp":
          eHorzAlign justify =
            eHorzAlign.Center;
          if (attr != null &&
            attr.justify != eHorzAlign.invalid)
          {
            justify = attr.justify;
          }

          //no mods to justify, just
          //pass it on, it was likely
          //assigned in 
          //attr parameter
          toRet = ML.MakeFromXml
            (indent + ">-->:  ",
            stk_xmlNode, read_only, act, ref fixedXml,
            false, debug_this, ref cursor);

          // Cell-like containers merge attr into the attributes MakeFromXml produced, or attach it
          // as a new MyAttrs when there were none. Owner is then set and no_cursor is turned on.
          if (toRet._myAttr != null)
          {
            toRet._myAttr.MergeAttr(attr, false);
          }
          else
          {
            toRet._myAttr = 
              new MyAttrs(attr, (MyBase)null);
          }
          toRet._myAttr.owner = toRet;
          toRet._myAttr.no_cursor = true;
          if (debug_this)
          {
            DebugStuff.MyDebug.DPrint
              (DebugStuff.Global.sprintf
              ("{0}{1}",
              indent,
              Dynamics.NamedPtr(toRet)));
          }
          break;
        case "my_eqrow_cmt":
          toRet = ML.MakeFromXml
            (indent + ">-->:  ",
            stk_xmlNode, read_only, act, ref fixedXml,
            false, debug_this, ref cursor);

          if (toRet._myAttr != null)
          {
            toRet._myAttr.MergeAttr(attr, false);
          }
          else
          {
            toRet._myAttr = new MyAttrs(attr, (MyBase)null);
          }
          // Sets no_cursor like the group above, but leaves owner as the merge or the new MyAttrs
          // left it.
          toRet._myAttr.no_cursor = true;
          if (debug_this)
          {
            DebugStuff.MyDebug.DPrint
              (DebugStuff.Global.sprintf
              ("{0}{1}",
              indent,
              Dynamics.NamedPtr(toRet)));
          }
          break;
        case "my_textfield":
        case "mrow_wrapper":
        case "mfenced":
        case "my_row_note":
        case "mrow":
          eHorzAlign justify2 =
            eHorzAlign.Center;
          if (attr != null &&
            attr.justify != eHorzAlign.invalid)
          {
            justify2 = attr.justify;
          }

          toRet = ML.MakeFromXml
            (indent + ">-->:  ",
            stk_xmlNode, read_only, act, ref fixedXml,
            false, debug_this, ref cursor);
          // Row-like tags merge attr the same way and set owner, checking the result for null, but
          // leave no_cursor alone.
          if (toRet != null)
          {
            if (toRet._myAttr != null)
            {
              toRet._myAttr.MergeAttr(attr, false);
            }
            else
            {
              toRet._myAttr = 
                new MyAttrs(attr, (MyBase)null);
            }
            toRet._myAttr.owner = toRet;
          }
          if (debug_this)
          {
            DebugStuff.MyDebug.DPrint_whereFrom
              (DebugStuff.Global.sprintf
              ("{0}{1}   {2}", indent, stk_xmlNode.LocalName,
              Dynamics.NamedPtr(toRet)),
              DebugStuff.MyDebug.kDeepStack);
          }
          break;
        case "mtext":
          DebugStuff.MyDebug.DoAssert(false,
            "Shouldn't ever use mtext or change mtext to mo");
          break;
        case "#text":
          // No object is built for #text; the message prints the still-null toRet and null is
          // returned.
          DebugStuff.MyDebug.DPrint_eyeCatcher
            (DebugStuff.Global.sprintf
            ("{0}{1}     testing where #text is coming from",
            indent, Dynamics.NamedPtr(toRet)));
          break;
        case "my_row_button":
          break;
      }
      return toRet;
    }

  }
}
