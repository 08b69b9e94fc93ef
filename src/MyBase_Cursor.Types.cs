/*
 * Declares, inside the MyBase partial class, the cursor outline shapes and a set of nested helper
 * types and enums for notes, drawn shapes, math nodes and deferred drawing. InitCursorLines builds
 * four relative-coordinate line segments and shares those same objects among three lists, so the
 * left, right and box cursors reuse shapes instead of copying them. The fraction accessors treat
 * the current node as a MyStack whose first child is a vertical stack holding numerator then
 * denominator. NoteShape groups NoteShape_corner objects, each tied to a MyBase, and numbers
 * itself from a static counter that explicit instance numbers can push forward. The remaining
 * static fields are shared by every MyBase instance.
 */
#define Show_Equality_List
#define ParanoidCURSOR

using System;
using System.Collections.Generic;
using static FenvaTra.MyBase;
using System.Linq;
using System.Timers;
using DebugStuff;
using static FenvaTra.MyBase.DoLast;
using static FenvaTra.APP;
using static DebugStuff.Global;

namespace FenvaTra 
{
	public abstract partial class MyBase : MyUniveralBase
	{
		/// <summary>
		/// These lists hold shared MyDrawnShape objects: right gets the right and bottom edges,
		/// left gets the left and bottom edges, box gets all four; they stay null until
		/// InitCursorLines runs.
		/// </summary>
		public List<MyDrawnShape> _cursorLines_Left;
		public List<MyDrawnShape> _cursorLines_Right;
		public List<MyDrawnShape> _cursorLines_Box;

		/// <summary>
		/// Coordinates are relative, 0 to 100 on each axis; indent and this are passed to every
		/// MyDrawnShape, and all four segments share one width and colour.
		/// </summary>
		private void InitCursorLines(string indent)
		{
			_cursorLines_Left = new List<MyDrawnShape>();
			_cursorLines_Right = new List<MyDrawnShape>();
			_cursorLines_Box = new List<MyDrawnShape>();

			// The Black default is replaced two lines down by kDef_Cursor_Color, so the colour
			// always comes from SysConst.
			MyColor _lineColor = MyColors.Black;
			int _lineWidth = SysConst.kDef_EqCursor_LineWidth;

            _lineColor = SysConst.kDef_Cursor_Color;

			// Android draws 3 wide, iOS and Mac 2; any other platform keeps
			// kDef_EqCursor_LineWidth.
			if (APP.isDrd)          { _lineWidth = 3; }
			else if (APP.isIOS)     { _lineWidth = 2; }
			else if (APP.isMAC)     { _lineWidth = 2; }

			MyPoint_Rel pt_1;
			MyPoint_Rel pt_2;
			MyDrawnShape ds;

			// Right edge: a vertical line at x=100 spanning the full height.
			pt_1 = new MyPoint_Rel(100, 0);
			pt_2 = new MyPoint_Rel(100, 100);

			ds = new MyDrawnShape(indent, this, pt_1, pt_2, _lineWidth, _lineColor);
			_cursorLines_Right.Add(ds);
			_cursorLines_Box.Add(ds);

			// Left edge, placed at x=2 rather than 0.
			pt_1 = new MyPoint_Rel(2, 0);
			pt_2 = new MyPoint_Rel(2, 100);

			ds = new MyDrawnShape(indent, this, pt_1, pt_2, _lineWidth, _lineColor);
			_cursorLines_Left.Add(ds);
			_cursorLines_Box.Add(ds);

			//-----------------------------------------------

			pt_1 = new MyPoint_Rel(0, 100);
			pt_2 = new MyPoint_Rel(100, 100);

			// The bottom edge, from (0,100) to (100,100), is the one segment put in all three
			// lists, so a change to it shows on every cursor form.
			ds = new MyDrawnShape(indent, this, pt_1, pt_2, _lineWidth, _lineColor);
			_cursorLines_Left.Add(ds);
			_cursorLines_Right.Add(ds);
			_cursorLines_Box.Add(ds);
			
			// Top edge, used only by the box cursor.
			pt_1 = new MyPoint_Rel(0, 0);
			pt_2 = new MyPoint_Rel(100, 0);

			ds = new MyDrawnShape(indent, this, pt_1, pt_2, _lineWidth, _lineColor);
			_cursorLines_Box.Add(ds);
		}

		/// <summary>
		/// The cast throws InvalidCastException when the first child is not a MyStack.
		/// </summary>
		public MyStack getFracVert()
		{
			MyStack fracVert = (MyStack)ChildFirst();
			return fracVert;
		}
		/// <summary>
		/// Casting this to MyStack throws when called on any other node type; returns child 0 of
		/// the vertical stack only when APP.isValid(fracVert, 2) passes, otherwise null.
		/// </summary>
		public MyBase getNumer_this_is_broke___fixme_with_myFrac()
		{
			MyStack _this = (MyStack)this;
			MyStack fracVert = _this.getFracVert();
			if (APP.isValid(fracVert, 2))
			{
				MyBase ret = fracVert.ChildAt(0);
				return ret;
			}
			return null;
		}

		/// <summary>
		/// Same path as the numerator accessor but returns child 1; null when APP.isValid(fracVert,
		/// 2) fails.
		/// </summary>
		public MyBase getDenom()
		{
			MyStack _this = (MyStack)this;
			MyStack fracVert = _this.getFracVert();
			if (APP.isValid(fracVert, 2))
			{
				MyBase ret = fracVert.ChildAt(1);
				return ret;
			}
			return null;
		}


		/// <summary>
		/// Static initializers run in textual order, so kNot_IncludeParens reads kIncludeParens
		/// already set and becomes false.
		/// </summary>
		static bool kIncludeParens = true;
		static bool kNot_IncludeParens = !kIncludeParens;

		public static bool Debug_DupRow = true;
		public static int which = 0;

		public static int LB_GlobalInstanceCount = 1;

		/// <summary>
		/// Static, so one value is shared by every MyBase instance.
		/// </summary>
		private static MyPoint Rel_FirstTouch_Pt = new MyPoint(0, 0);
		/*=======================================*/


		/*==============================================================================================
		 * Associated 'groups';
		 * 
		 */

		// elements will be LiveSelection MyBase items, on the screen, that are ordered left-to-right.
		public static MyStackList<MyBase> LiveSelection_List = new MyStackList<MyBase>();

		/*=====================================================*/
		
		public class visibleShapePairs
		{
			/// <summary>
			/// Pairs a start and end MyBase with a line number; the constructor leaves myTextField
			/// null and sets color to Blue.
			/// </summary>
			public int lineNumber;		// line number

			public MyBase myStart;		// 'Analytic' start

			public MyBase myEnd;		// 'Analytic' end

			public MyTextField myTextField;

			public MyColor color;

			/// <summary>
			/// Static counter shared by all pairs; nothing in this class reads or changes it.
			/// </summary>
			public static int nextColor = 0;

			public visibleShapePairs(int line_num, MyBase start, MyBase end)
			{
				this.lineNumber = line_num;
				this.myStart = start;
				this.myEnd = end;
				color = MyColors.Blue;
                
			}

			public string ToString()
			{
				string ret;

				// Fields print as line number, start, end, colour, then text field, each node
				// through Dynamics.NamedPtr.
				ret = sprintf("[{0}]  {1} ==>> {2}          {3}         {4}",
					lineNumber,
					Dynamics.NamedPtr(myStart), Dynamics.NamedPtr(myEnd),
					color, Dynamics.NamedPtr(myTextField)
					);
				return ret;
			}
		}

		/// <summary>
		/// Only forwards the FencedToks array to the MyForEach base constructor.
		/// </summary>
		public class MyForEach_FToks : MyForEach<FencedToks>
		{
			public MyForEach_FToks(FencedToks[] ary)
				: base(ary)
			{ }
		}

		#region ==================================  MB_CursorEntry ======================================





		/// <summary>
		/// Holds a left node and an optional right one, which defaults to null when only one is
		/// given.
		/// </summary>
		private class MatchedEntities
		{
			public MyBase left;
			public MyBase right;

			public MatchedEntities(MyBase _left, MyBase _right = null)
			{
				left = _left;
				right = _right;
			}
		}

		/// <summary>
		/// One cursor record: the node, which cursor location it carries, and an indent depth used
		/// only when printing.
		/// </summary>
		public class MB_CursorEntry
		{
			public int indent;
			public MyBase _this;
			public eCursorLoc _whichCursor;

            public MB_CursorEntry(MyBase mb, eCursorLoc curs, int debug_indent)
			{
				indent = debug_indent;
				_this = mb;
				_whichCursor = curs;
			}

			/// <summary>
			/// Adds four spaces per indent level, so indent 2 gives eight spaces; the countdown
			/// stops only at exactly zero, so indent must not be negative, and _this must be
			/// non-null because its _myAttr is read.
			/// </summary>
			public string ToString()
			{
				int indent = this.indent;
				string sIndent = "";
				while (indent-- != 0)
				{
					sIndent += "    ";
				}

				var _indent = sIndent;
				var _left_1 = Dynamics.NamedPtr(_this);
				var _right_2 = _whichCursor != eCursorLoc.none ? _whichCursor.ToString() : "none";
				var _right_3 = _this._myAttr.ToStringSmall();

				var ss = _indent + _left_1;
				
				// {0,-70} left-aligns the indented node name in 70 columns and {1,-5} the cursor
				// location in 5, so rows line up in debug output.
				string s = sprintf("{0, -70} {1,-5}   {2}",
					ss, _right_2, _right_3);

				return s;
				
			}

		}

		#endregion  // =============  MB_CursorEntry ===============




		#region  ====================================    From 'MyGlobals.cs'    ========

		/// <summary>
		/// Explicit values 0 to 4.
		/// </summary>
		public enum eSelectType
		{
			deleted = 0,
			selected = 1, 
			replaced = 2,
			copied = 3,
			highlight = 4,
		}


		/// <summary>
		/// Values start at 0 and run consecutively in declaration order.
		/// </summary>
		public enum eShapeCursor
		{
			topLeft = 0, topRight, bottomLeft, bottomRight, lineStart, lineEnd, 
			vertLineTop, vertLineBot, 
			corner, 
			moveMe, 
			moveMe_fixed,
			moveMe_topLeft,
			moveMe_topRight,
			rotate,
			flipHorz
		}


		#endregion		// from 'MyGlobals.cs'




		/// <summary>
		/// The field initializer on myInstance runs before every constructor body, so each new
		/// NoteShape first takes the next class_instance value.
		/// </summary>
		public class NoteShape
		{
			MyPoint __activePt;
			private NoteShape_corner ___endPt;
			private NoteShape_corner __left;
			private NoteShape_corner __top;
			private NoteShape_corner __right;
			private NoteShape_corner __bottom;

			public string namedPtr
			{ get  {
				return DebugStuff.Global.AddLeading_("NS_", myInstance);  }
			}

			public NoteShape(eNoteType _type, NoteShape_corner _left, NoteShape_corner _top, NoteShape_corner _right, NoteShape_corner _bottom, int NS_instance)
			{
				makeNoteShape( _type,  _left,  _top,  _right,  _bottom, null, NS_instance);
			}

			public NoteShape(eNoteType _type, NoteShape_corner _left, NoteShape_corner _top, NoteShape_corner _right, NoteShape_corner _bottom, NoteShape_corner _endPt, int NS_instance)
			{
				makeNoteShape(_type, _left, _top, _right, _bottom, _endPt, NS_instance);
			}

			/// <summary>
			/// An instance of 0 falls back to the auto-assigned myInstance; all four corners get
			/// that number and the same note type, and endPt stays null.
			/// </summary>
			public NoteShape(eNoteType _type, MyBase _left, MyBase _top, MyBase _right, MyBase _bottom, int instance = 0)
			{
				if (instance == 0) { instance = this.myInstance; }  // it's the correct default

				left = new NoteShape_corner(_type, eNoteWhich.eLeft, instance, _left);
				top = new NoteShape_corner(_type, eNoteWhich.eTop, instance, _top);
				right = new NoteShape_corner(_type, eNoteWhich.eRight, instance, _right);
				bottom = new NoteShape_corner(_type, eNoteWhich.eBottom, instance, _bottom);
			}


			/// <summary>
			/// Only endPt and activePt are set here, so left stays null and type falls through to
			/// endPt.type.
			/// </summary>
			public NoteShape(eNoteType _type, MyBase _downOn, MyPoint _pt)
			{  // diagonal shape (line)
				if (endPt == null) endPt = new NoteShape_corner(_type, eNoteWhich.eEndPt, this.myInstance, _downOn);
				activePt = _pt;
			}

			public void makeNoteShape(eNoteType _type, NoteShape_corner _left, NoteShape_corner _top, NoteShape_corner _right, NoteShape_corner _bottom, NoteShape_corner _endPt, int NS_instance)
			{
				this.myInstance = NS_instance;
				this.left = _left;
                this.top = _top;
                this.right = _right;
                this.bottom = _bottom;
                endPt = _endPt;
				// Keeps the counter above any explicit number: with class_instance at 5 and
				// NS_instance 9, the initializer gave myInstance 5 and the counter 6, then this
				// sets myInstance 9 and the counter Max(6, 10) = 10.
				NoteShape.class_instance = System.Math.Max(NoteShape.class_instance, NS_instance + 1);
			}

			// ====================
			// type...
			//
			public eNoteType type
			{
				// Order of preference: the left corner's type, then endPt's, otherwise eRectangle.
				get
				{
					if(left != null) return left.type;
					if(endPt != null) return endPt.type;
					return eNoteType.eRectangle;
				}

			}

			// ====================
			// activePt...
			//
			public MyPoint activePt
			{
				get { return __activePt; }
				// Each setter in this class logs through MyDebug only when APP.Debug_NoteShapes is
				// on and the value is non-null; null is still stored, without a log line.
				set {
					if(APP.Debug_NoteShapes && value != null)
					{
						MyDebug.DPrint_whereFrom(sprintf("{0}   set corner  activePt << {1}", namedPtr, value.ToString()));
					}
					__activePt = value; }
			}


			// ====================
			// endPt...
			//
			public NoteShape_corner endPt
			{
				get { return ___endPt; }
				set {
					if(APP.Debug_NoteShapes && value != null)
					{
                        MyDebug.DPrint_whereFrom(sprintf("{0}   set corner endPt    << {1}", namedPtr, value.namedPtr));
					}
					___endPt = value; }
			}


			// ====================
			// left...
			//
			public NoteShape_corner left
			{
				get { return __left; }
				set {
					if (APP.Debug_NoteShapes && value != null)
					{
						MyDebug.DPrint_whereFrom(sprintf("{0}   set corner left     << {1}", namedPtr, value.namedPtr));
					}
					__left = value; }
			}


			// ====================
			// top..
			//
			public NoteShape_corner top
			{
				get { return __top; }
				set {
					if (APP.Debug_NoteShapes && value != null)
					{
						MyDebug.DPrint_whereFrom(sprintf("{0}   set corner top      << {1}", namedPtr, value.namedPtr));
					}
					__top = value;
				}
			}


			// ====================
			// right...
			//
			public NoteShape_corner right
			{
				get { return __right; }
				set {
					if (APP.Debug_NoteShapes && value != null)
					{
						MyDebug.DPrint_whereFrom(sprintf("{0}   set corner right    << {1}", namedPtr, value.namedPtr));
					}
					__right = value;
				}
			}


			// ====================
			// bottom...
			//
			public NoteShape_corner bottom
			{
				get { return __bottom; }
				set {
					if (APP.Debug_NoteShapes && value != null)
					{
						MyDebug.DPrint_whereFrom(sprintf("{0}   set corner bottom   << {1}", namedPtr, value.namedPtr));
					}
					__bottom = value;
				}
			}

			/// <summary>
			/// Post-increment: the shape gets the current counter value and the counter moves up by
			/// one.
			/// </summary>
			public int myInstance = class_instance++;

			public string ToString()
			{
				string ret;

				// Null-conditional access lets missing corners, endPt or activePt print as empty
				// fields.
				ret = sprintf("{0}  {1}    {2}   {3}   {4}   {5}   {6}   {7}",
					this.namedPtr, this.type, this.left?.namedPtr, this.top?.namedPtr, this.right?.namedPtr, this.bottom?.namedPtr, this.endPt?.namedPtr,
					activePt?.ToString()
					);
				return ret;
			}

			//==============================

			public static int class_instance = 1;

		}   // =============  end class NoteShape ===============

		public class NoteShape_corner
		{
			/// <summary>
			/// The constructor sets this and NS_instance to the same number.
			/// </summary>
			public int myInstance_forNamedPtr;
			public eNoteType ___type;
			public eNoteWhich which;
			public int NS_instance;
			private MyBase __theMB;


			public string namedPtr
			{
				get {
					return DebugStuff.Global.AddLeading_("NSC_", myInstance_forNamedPtr) + "___" + this.getAttr() + "___" + theMB?.namedPtr;
				}
			}

			/// <summary>
			/// Built from the enum integers: type eLine (8), instance 3 and eTop (1) give
			/// "NS@8-3-1".
			/// </summary>
			public string getAttr()
			{
				string ret = "NS@" + ((int)this.type) + "-" + NS_instance + "-" + ((int)this.which);
				return ret;
			}

			public NoteShape_corner(eNoteType _type, eNoteWhich _which, int _instance, MyBase mb)
			{
				myInstance_forNamedPtr = _instance;
				type = _type;
				which = _which;
				NS_instance = _instance;
				// Assigned before the debug print so namedPtr already includes the node's name.
				theMB = mb;


				// Logging here depends on APP.Debug_NoteShapes.
				if (APP.Debug_NoteShapes)
				{
					MyDebug.DPrint_whereFrom(sprintf("{0}   NoteShape_corner( {1} )", namedPtr, mb?.namedPtr));
				}


			}



			public eNoteType type
			{
				get { return this.___type; }
				set {
					// Setting eLine is logged whatever APP.Debug_NoteShapes holds; the constructor
					// goes through this setter, so new eLine corners log too.
					if (value == eNoteType.eLine)
					{
						MyDebug.DPrint_whereFrom(sprintf("{0}   Setting: {1}", namedPtr, value));
					}
					this.___type = value;
				}
			}


			public MyBase theMB { get { return __theMB; } set { __theMB = value; } }
			public string ToString()
			{
				string ret;

				ret = sprintf("{0} {1}[ {2} ]   {3}     {4}     {5}",
					this.namedPtr, this.type, this.NS_instance, this.getAttr(), theMB?.namedPtr, this.which);
				return ret;
			}


		}  // =============  end class NoteShape_corner ===============


		/// <summary>
		/// Explicit numbers appear in getAttr strings, so renumbering changes those strings.
		/// </summary>
		public enum eNoteType { eBrackTop = 0, eBrackBot = 1, eBrackTop_leader = 2, eBrackBot_leader = 3,
			eEllipse = 4, eEllipse_leader = 5,
			eRectangle_leader = 6, eRectangle = 7,
			eLine = 8, eLine_arrow = 9, eLine_arrows = 10, eLine_arc = 11, eLine_arc1 = 12,
			eLine_dash = 13, eLine_dash_arrow = 14, eLine_dash_arrows = 15,eLineBot = 16
		}
		/// <summary>
		/// eLeft is 0 and the rest follow, up to eEndPt at 4.
		/// </summary>
		public enum eNoteWhich : int { eLeft = 0, eTop, eRight, eBottom, eEndPt }




		/*==========================================================
		 * PointPair defines a MyPoint, pt0, for start, and pt1, for end...
		 * 
		 */
		public class PointPair
		{
			public MyPoint pt0;
			public MyPoint pt1;	
			public int lineWidth;
			public MyColor color;
			public bool continous;

			/// <summary>
			/// lineWidth is set only for width above 0, otherwise it keeps 0; color may stay null.
			/// </summary>
			public PointPair(MyPoint p0, MyPoint p1 ,/*width default 0...*/ int width = 0, MyColor _color = null)
			{
				this.pt0 = new MyPoint( p0 );
				this.pt1 = new MyPoint( p1 );
				if(width > 0) lineWidth = width; 
				this.color = _color;

			}

			/// <summary>
			/// This form uses SysConst.kDef_Shape_LineWidth and Black instead of caller values.
			/// </summary>
			public PointPair(MyPoint p0, MyPoint p1, bool _continous)
			{
				this.continous = _continous;
				this.pt0 = new MyPoint(p0);
				this.pt1 = new MyPoint(p1);
				this.lineWidth = SysConst.kDef_Shape_LineWidth;
				this.color = MyColors.Black;
			}


			public string ToString()
			{
				string ret = sprintf("{0}  -->> {1}", 
					pt0.ToString(), pt1.ToString());
				return ret;

			}

		} // =============  end class PointPair ===============



		/// <summary>
		/// Single bits from 2 upward; start combines 2|4|8 = 14, end 16|32|64 = 112 and both
		/// 128|256|512 = 896.
		/// </summary>
		[Flags]
		public enum eEndType
		{	
				none = 0,

				start_arrow_0 = 2,
				start_arrow_1 = 4,
				start_arrow_2 = 8,

				end_arrow_0 = 16,
				end_arrow_1 = 32,
				end_arrow_2 = 64,

				both_arrow_0 = 128,
				both_arrow_1 = 256,
				both_arrow_2 = 512,

				start = start_arrow_0 | start_arrow_1 | start_arrow_2,
				end = end_arrow_0 | end_arrow_1 | end_arrow_2,
				both = both_arrow_0 | both_arrow_1 | both_arrow_2
		}


		/// <summary>
		/// none is 0 and the rest count up from eArc at 1.
		/// </summary>
		public enum eDrawMode_Shape { none = 0, 
			eArc,
			eArcCircle,
			eLine,  
			eRect, eCircle, eUnitCircle, eEllipse, ePoint, eSquare,
			eTri_R, eTri_R3060,  eTri_Eq, eTri_Adj,
			eAngle_Adj, eRect_Adj,
			ePoly_Hex, ePoly_Pent, ePoly_Oct,	
			eImage, 
			eProtractor, eTextBox,
			eFreeDraw, eGrid
		};


		/// <summary>
		/// none is 0; later members are numbered in declaration order.
		/// </summary>
		public enum eMathType
		{
			none = 0,
			eEmpty,
			eLeftBrace, eRightBrace, eDelimiter,
			eNumber,
			eVariable,
			eFunction,      // trig, logs & inverse & more
			eOperator,		// mult, sum, integral & more
			eSign,
			eInternal_Mrow,
			eInternal,
			eFraction,
			eNumerator,
			eDenominator,
			eRadican,
			eRadical,
			eSuperscript,
			eSubscript

		}


		/// <summary>
		/// none is 0; later members are numbered in declaration order.
		/// </summary>
		public enum eNodeOperator
		{
			none = 0,
			ePlus, eMinus, eSubtract, eExp, eFrac, 
			eStacked, eSqrt, eSup, eSub, eSubSup,
			eMRoot, eTable,
			eMult, eFunc, eDivide, 
			eIntegral, eSum,
			eLog, 
			eTrig, eTrigInverse,
			eSeparator
		}

		/// <summary>
		/// Records a drawing step to run later: the node, the kind of step, a colour and an
		/// optional rectangle.
		/// </summary>
		public class DoLast
		{
			public MyBase _myBase;
			public MyRectangle _rect;
			public eDoLast _doLast;
			public MyColor _color;

			public enum eDoLast
			{
				eBorder = 0,
				eBorderRect,
				eBorderAll, eBorderAllNoBottom, eBorderAllNoTop,
				eBorderThick,
				eBorderTopBottom, eBorderTop, eBorderBottom, eBorderLeft, eBorderRight,
				eCursor, eIcon_Scroll
			}

			public DoLast(MyBase mb, eDoLast eDo, MyColor color = null, MyRectangle r = null)
			{
				_myBase = mb;
				_rect = r;
				_doLast = eDo;
				// A null colour becomes Black; the rectangle may stay null.
				if(color == null) color = MyColors.Black;
				_color = color;
			}
		}

		/// <summary>
		/// Static counters shared by every MyBase instance, not reset per object.
		/// </summary>
		private static int CalcSizeLayout_Counter = 0;
		private static int timesCalled = 0;
		private static int nestCnt = 0;

		/// <summary>
		/// Static list shared by all instances; created with an empty name string.
		/// </summary>
		public static MyLinkedList<NoteShape_corner> NSC_NotFoundList = new MyLinkedList<NoteShape_corner>("");

		public static MyColor test_color = MyColors.Red;
		public static long gb_drawn = 0;


		/// <summary>
		/// Static stack shared across all MyBase instances.
		/// </summary>
		public static MyStackList<MyBase> GraphicRelativeToo_Stack = new MyStackList<MyBase>();


		public static bool doOnce = true;
		private static bool doOnce_waiting = false;

		/// <summary>
		/// Static flag shared across all MyBase instances.
		/// </summary>
		public static bool StopDrawing = false;



	}   // class MyBase : MyUniveralBase
}
