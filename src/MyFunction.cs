/*
 * A function-application node. The constructor builds four children from xml (function part, left
 * parenthesis, argument, right parenthesis) and adds them left to right. The function part and
 * both parentheses are marked no-cursor, and only function and argument are written out as xml or
 * text. The selection and deletion checks mark the whole node selected once every present part
 * reports all its children selected or deleted. xml2str renders the node as the function in
 * parentheses followed by the argument in parentheses.
 */
using System.Windows.Forms;
using System.Xml;
namespace FenvaTra
{
using System;
using System.Windows;
using DebugStuff;

// ==============================================================================


/***

             MyFunction

***/

// ==============================================================================

public class MyFunction : MyStack
{
    // ==================  class vars  ==================
	private static string kDebugName => "mfunc";
    /// <summary>
    /// The static counter is initialized before any instance exists, so the first node gets 1 and
    /// each later node the next number.
    /// </summary>
    private int myInstance = instance++;
    private static int instance = 1;
	
	public MyStack function;
	private  MyStack _lpar;
	public  MyStack argument;
	private  MyStack _rpar;

	public string SS_NamedPtr
	{
		get
		{
			return Global.AddLeading_Hex(kDebugName, myInstance);
		}
	}


	public MyFunction (string indent, string ele_name, string base_xml, string arg_xml, bool read_only, MyTouches act, MyAttrs attrs, bool debug_this)
			:
			base ((indent + kDebugName + ": "), "", null, read_only, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center)
	{
		indent = indent + kDebugName + ": ";
		myType.SetBit (bClassType.myFunction);
		MyDebug.DoAssert(Dynamics.is_MyStack_Type(this), "The dynamic keyword doesn't work on Mac, so this function MUST include every class derived from MyStack");
		_myXmlElement = "mfunc";

		bool have_root = false;
		// The same have_root flag is passed by ref to all four MakeFromXml calls, so each call
		// sees whatever the previous one left in it.
		function = (MyStack)ML.MakeFromXml(indent, base_xml, read_only, act, ref have_root);
		_lpar = (MyStack)ML.MakeFromXml(indent, ML.kLeftPar_xml, read_only, act, ref have_root);
		argument = (MyStack)ML.MakeFromXml(indent, arg_xml, read_only, act, ref have_root);  
		_rpar = (MyStack)ML.MakeFromXml(indent, ML.kRightPar_xml, read_only, act, ref have_root);
	    

		// The adding order fixes the child positions: function 0, left parenthesis 1, argument 2,
		// right parenthesis 3.
		myAddChild (indent, function);
		myAddChild (indent, _lpar);
		myAddChild (indent, argument);
		myAddChild (indent, _rpar);
		if (function != null)
			function.LB_NamedPtr = "func";
		if (_lpar != null)
			_lpar.LB_NamedPtr = "lpar";
		if (argument != null)
		{
			argument.LB_NamedPtr = "arg";
		}
		if (_rpar != null)
			_rpar.LB_NamedPtr = "rpar";


		argument?.setIsLeaveEditableSpace();

		function?.SetNoCursor(indent);
		_lpar?.SetNoCursor(indent);
		_rpar?.SetNoCursor(indent);

		// The italic function styling applies unless the attributes carry the NoScale mod number;
		// a null attrs also gets it.
		if (attrs == null || attrs.mod_num != MyAttrs.kFunction_NoScale) // interested in NoScale coming from xml
		{
			function?.SetKids_Function();
			function?.SetChildren_FontType(indent, eFontType.Node_Italic);
		}
	}

	/// <summary>
	/// count tallies the parts that exist, and counter those whose children are all selected. E.g.
	/// with both parts present but only the function fully selected, 2 against 1 leaves the node
	/// unselected. When both parts are null, both counts are 0 and the node is marked selected.
	/// </summary>
	public bool checkSel_WholeFunc(String indent)
	{
		bool selected = false;
		this.DumpAll(indent);
		int count = 0;
		int counter = 0;
		MyStack func = function;
		MyStack arg = argument;

		if (func != null)
		{
			count++;
			if (MyStack.chkSG_ChildrenSelected(indent, func))
			{
				counter++;
				MyDebug.DPrint((Global.sprintf("{0}{1}   has all children selcted:  {2}", indent, namedPtr, func.namedPtr)));
			}
		}
		if (arg != null)
		{
			count++;
			if (MyStack.chkSG_ChildrenSelected(indent, arg))
			{
				counter++;
				MyDebug.DPrint((Global.sprintf("{0}{1}   has all children selcted:  {2}", indent, namedPtr, arg.namedPtr)));
			}
		}
		if (count == counter)
		{
			this.setIsSelected();
			selected = true;
		}


		return selected;
	}

	/// <summary>
	/// Same tally as the selection check but keyed on deletion; a full match still calls
	/// setIsSelected.
	/// </summary>
	public bool checkDelete_WholeFunc(String indent)
	{
		bool selected = false;
		int count = 0;
		int counter = 0;
		MyStack func = function;
		MyStack arg = argument;

		if (func != null)
		{
			count++;
			if (MyStack.chkSG_ChildrenDeleted(indent, func))
			{
				counter++;
				MyDebug.DPrint((Global.sprintf("{0}{1}   has all children deleted:  {2}", indent, namedPtr, func.namedPtr)));
			}
		}
		if (arg != null)
		{
			count++;
			if (MyStack.chkSG_ChildrenDeleted(indent, arg))
			{
				counter++;
				MyDebug.DPrint((Global.sprintf("{0}{1}   has all children deleted:  {2}", indent, namedPtr, arg.namedPtr)));
			}
		}
		if (count == counter)
		{
			this.setIsSelected();
			selected = true;
		}

		return selected;
	}

	/// <summary>
	/// Serializes only function and argument inside this node's element with the given attrs; a
	/// null part adds nothing.
	/// </summary>
	public string getXml(string indent, string attrs, bool no_color_pos = false, bool innerOnly = false, bool no_shapes = false)
	{
		string xml = "";

		xml += function?.getXml(indent, no_color_pos, innerOnly, no_shapes);
		xml += argument?.getXml(indent, no_color_pos, innerOnly, no_shapes);

		return ML.CreateXml(xml, _myXmlElement, attrs);
	}

	/// <summary>
	/// All four outputs are set to null, so this node offers no cursor moves of its own.
	/// </summary>
	public void 	getCursorOptions ( string indent, MyBase _cur_cursor, out MyBase left, out MyBase right, out MyBase up, out MyBase down)
	{
        MyBase result = null;
        down = null;
        left = right = up = result;

	}
/// <summary>
/// Each part is turned back into xml, parsed to an element and rendered between its own
/// parentheses. A missing or failing part makes the result false, but its brackets are still
/// appended.
/// </summary>
public bool xml2str (string indent, XmlNode xE, System.Text.StringBuilder retSB, bool debug_this)
{
	bool sts = true;
	retSB.Append("(");
	if (this.function == null || !EqParser.xml2Str_recur(indent, ML.Get_XmlDocElement(indent, this.function.getXml(indent), false, false, false), retSB))
		sts = false;
	retSB.Append(")");

	retSB.Append("(");
	if (this.argument == null || !EqParser.xml2Str_recur(indent, ML.Get_XmlDocElement(indent, this.argument.getXml(indent), false, false, false), retSB))
		sts = false;
	retSB.Append(")");
	return sts;
}
}
}
