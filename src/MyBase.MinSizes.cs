using System;
using System.Windows;
using DebugStuff;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Services;
using System.Management;
using System.Numerics;
using System.Runtime.Remoting.Contexts;
using static DebugStuff.Global;

namespace FenvaTra {
	// Purpose: This is the "MyCtrl_XYZ" base class of all the graphical elements.
	public abstract partial class MyBase : MyUniveralBase {

		// Terms used:
		//  |			"parent" is the immediate owner of a particular element.
		//  |			"ancestors" are elements up the chain before the top-level form.
		//  |			"children" are "reachable" elements owned by any particular element.

		private void ResetSizeLocMins(string indent, bool forceMins, bool top = true) {
			// This is the FIRST "walk" in the two-stage-process of my layout engine.
			// This code block does several things:
			//			1) Pushes setting XY location from HOST level, down through child elements, recursively.
			//			2) Sets a "deafult size" for the element(s).
			try {
				bool dbg = APP.Debug_Allow_DebugCalcs;

				// drawOnTop views are skipped only when reached as a child; when one is the
				// starting element it is still reset.
				if (!top) {
					if (this.myType.isMyView_Stk) {
						// It is safe to skip the first walk on "drawOnTop" elements, because the next walk will try to restore them anyway.
						MyView_Stk vs = (MyView_Stk)this;
						if (vs.drawOnTop) {
							DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} Skip the calc on this", indent, this.NamedPtr_rect()), false);
							return;
						}
					}
				} else {
					indent += "ResetAll: ";
					if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} Top ========================================: ", indent, this.NamedPtr_rect()), false);
				}
				string nNm = this.namedPtr;
				if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0} {1}                  Doing ResetSizeLocMins:", indent, nNm), false);

				// Unwrapping a multi-line stack comes first so the size checks below see its
				// unwrapped contents.
				switch (this) {
					case MyMultiLineStk mls:
						DoMultiline_UnwrapSection(indent, mls);
						break;
				}
				switch (this) {
					case MyStack ms:
						// A single-node-sized stack returns before its location, size and children
						// are touched.
						if (ms.isSingleNodeSize) {
							if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} done here: ", indent, this.NamedPtr_rect()), false);
							return;
						}
						break;
				}

				// If the user, or "layoout engine" has decided that an element will be left and centered, then that manual value that was "set_XY" has precedence.
				if (this is MyView_Stk) { 
				} else if (this is MyPageDiag) {
				} else if (this is MyScrollablePage) { 
				}else if (this is MyLogicalDiagBase) {
				} else if (skipCalc_XY) { 
				} else if(hasParent && _myParent.myMargins != null) {
					this.setMyLoc(indent, new MyPoint(_myParent.myMargins.Width, _myParent.myMargins.Height));
				} else {
					this.setMyLoc(indent, new MyPoint());
				}

				// Ignore Draw'ings of arrows, and shapes
				if (this is MyDrawing) return;

				// Clears any earlier temporary fixed size so values from the previous pass don't
				// carry over.
				this.Set_fixed_Size_Temp(indent, null);

				// Set fixed sizes based on the user sizing
				if (this is MyNode mn) {
					MyNode foo = mn;
					float scaler = foo.getMyScaler();
					// Scaled node sizes never drop below 2 pixels, e.g. 3 high at scale 0.5
					// truncates to 1 and becomes 2.
					int h = Math.Max(2, (int)(myOriginalSize.Height * scaler));
					int w = Math.Max(2, (int)(myOriginalSize.Width * scaler));
					this.Set_Height(indent, h);
					this.Set_Width(indent, w);
					if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} setting to original height: {2}:{3}", indent, this.NamedPtr_rect(), w, h), false);
				} else if (this is MyView_Stk) {
				} else if (this is MyPageDiag) {
				} else if (skipCalc_XY) { 
				} else { 
					if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} : {2}       this.fixed: {3}     this.par.fixed: {4}", indent, this.NamedPtr_rect(), this._myParent.NamedPtr_rect(), getfixed_Size(), this._myParent.getfixed_Size()), false);
					DebugStuff.MyDebug.DoAssert(_myParent != null, "C. must have parent here: " + this.NamedPtr_rect());
					// Takes the parent's fixed size only when this element has no fixed size of
					// its own, or is matched to a sibling on an axis whose fixed value is zero;
					// otherwise the element's own fixed size is kept below.
					if (_myParent.getfixed_Size() != null && (getfixed_Size() == null || (isMatchedSib_Width && getfixed_Size().W == 0) || ((getfixed_Size() == null || isMatchedSib_Height) && getfixed_Size().H == 0))) {
						if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} parent: {2}     parent's fixed size: {3}          this fixed min: {4}        {5} {6}", indent, this.NamedPtr_rect(), this._myParent.NamedPtr_rect(), this._myParent.getfixed_Size()?.ToString(), this._fixed_MinSize?.ToString(), this.isMatchedSib_Width? "Matched_Width" : "", this.isMatchedSib_Height ? "Matched_Height" : ""), false);
						int min_w = _fixed_MinSize.Width;
						int min_h = _fixed_MinSize.Height;

							if (isMatchedSib_Width) {
								// A matched width fills the parent's fixed width less a margin on
								// each side, e.g. parent 200 wide with margin 10 gives 180.
								min_w = (int)(_myParent.getfixed_Size().Width - _myParent.myMargins.Width * 2);		// Because the user ran out of drag-area trying to size us bigger
							}
							if (isMatchedSib_Height) {
								min_h = (int)(_myParent.getfixed_Size().Height - _myParent.myMargins.Height * 2);
							}

						if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} new w:h  {2}:{3}", indent, this.NamedPtr_rect(), (int)min_w, (int)min_h), false);
						// Keyboard rows never take a temporary fixed size in this pass.
						if (!(this is MyKeyboard.MyKeyboardRow)) {
							this.Set_fixed_Size_Temp(indent, new MySize(min_w, min_h));
						}
						if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}", indent, this.NamedPtr_rect()), false);
					} else {
						if (getfixed_Size() != null) {
							if (!(this is MyKeyboard.MyKeyboardRow)) { 
								if(!(this is MyKey))
								{
									this.Set_fixed_Size_Temp(indent, getfixed_Size());
								}
							}
							if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}", indent, this.NamedPtr_rect()), false);
						} else {
							// With no fixed size anywhere, size starts at 1x1 and grows from the
							// children in the width pass.
							this.setMySize_MinChk(indent, new MySize(1, 1));
							if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  Setting to min", indent, this.NamedPtr_rect()), false);
						}
					}
				}

				// Now get the child ctrls
				if (this.HasChildren()) {
					if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  has children", indent, this.NamedPtr_rect()), false);

					// Iterates over an array copy of the child list.
					MyForEach<MyBase> fe = new MyForEach<MyBase>(this.ChildListToArray());
					while (fe.inRange) {
						{
							MyBase child = fe.current;

							// For now, ignore this (the next "layout" options)
							if (child is MyView_Stk) {

								// This handles access to the split-view capability
							} else if (child is MyPageDiag) {
							} else if (child is MyScrollablePage) {
							}else if (child is MyLogicalDiagBase) {
							} else if (child.skipCalc_XY) { 
							} else if(myMargins != null) {
								// Each child is placed inside this element's margins before its
								// own reset, which may apply its own rule afterwards.
								child.setMyLoc(indent, new MyPoint(myMargins.Width, myMargins.Height));
							} else {
								child.setMyLoc(indent, new MyPoint());
							}

							child.ResetSizeLocMins(indent + "-   ", forceMins, false);
							if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  Reset: {2}", indent, this.NamedPtr_rect(), child.NamedPtr_rect()), false);
						}

						fe.next();
					}
				}
			} catch (Exception e) {
				// Exceptions are logged without asserting, so one failing element ends its own
				// walk without stopping the caller.
				DebugStuff.Global.DumpException_no_Assert(e);
			}
		}



		private int CalcMinSz_W_rcrs(string indent, int stkMax_W, bool top = true) {
			// "Minimum" and "Inner margins"
			// Ask children for their minimum sizes, and get back the max either individually or combined, depending on orientation.
			// For the entire down-path from a host to leaf, set "child sizes"
			bool dbg = APP.Debug_Allow_DebugCalcs;
			dbg = APP.___Debug_ShowSetSize_w;

			// Only the top call is exempt, so a drawOnTop view reached from its parent returns 0
			// and adds no width to that parent.
			if(!top && this.myType.isMyView_Stk) {
				// It is safe to skip the first walk on "drawOnTop" elements, because the next walk will try to restore them anyway.
				MyView_Stk vs = (MyView_Stk)this;
				if (vs.drawOnTop) {
					if(dbg)DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}     Skip the calc on this", indent, this.NamedPtr_rect()), false);
					return 0;
				}
			}

			string old_indent = indent;
			indent += "-    ";
			
			if (dbg)DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}   stkMax_W: {2}", indent, this.NamedPtr_rect(), stkMax_W), false);

			int ret_w = 0;
			int my_w = 0;

			int fixed_Max_w = this.fixedMax_W();
			// A limit of zero or less means "no limit"; the Min runs when both sides are positive,
			// otherwise the one positive limit, if any, is kept.
			if (stkMax_W > 0 && fixed_Max_w>0) {
				stkMax_W = Math.Min(stkMax_W, fixed_Max_w);
			} else {
				stkMax_W = Math.Max(stkMax_W, fixed_Max_w);
			}

			if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}   stkMax_W: {2}", indent, this.NamedPtr_rect(), stkMax_W), false);

			if (!HasChildren()) {
				MyNode n = null;
				if (this is MyNode) {
					n = this as MyNode;
				}
				
				if (stkMax_W > 0) {
					ret_w = Math.Min(stkMax_W, myWidth);
				} else {
					ret_w = myWidth;
				}
				my_w = ret_w;
				if (dbg)DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} A. Setting ret_w: {2}        fixedMin: {3}   myWidth: {4}", indent, this.NamedPtr_rect(), my_w, _fixed_MinSize.ToString(), myWidth), false);

				// An empty or null character node with a positive limit reports the whole limit
				// upward while keeping its own width within it, so the parent reserves the full
				// available space for it.
				if (this is MyNode && (((MyNode)this).myUChar == "" || ((MyNode)this).myUChar == null)) {
					if (stkMax_W > 0) {
						ret_w = stkMax_W;
						my_w = Math.Min(stkMax_W, myWidth);
						if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} B. Setting ret_w: {2}", indent, this.NamedPtr_rect(), my_w), false);
					}
				}
			} else {
				int max_stretched_child_stack_h = 0;
				int max_stretched_child_stack_w = 0;
				int max_child_w = 0;
				int my_x_margin = myMargins.Width;
				int my_x_inner_margin = 0;

				if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} Setting my_x_margin: {2}    {3}  child count: {4}", indent, this.NamedPtr_rect(), my_x_margin, this.NamedPtr(), this.Count), false);

				string old_x_indent = indent;
				indent += "  ";
				MyBase[] children = ChildListToArray();
				if(APP.isValid(children)) {
					foreach (MyBase ch in children) {
						if (ch.isStretched_Bottom) {
							if (ch._myParent.myOrientation == eStkDir.Vert_TopDown || ch._myParent.myOrientation == eStkDir.Vert_BotUp) {
								max_stretched_child_stack_h++;
							}
						}
						if (ch.isStretched_Width) {
							if (ch._myParent.myOrientation == eStkDir.Horz_LeftRight) {
								max_stretched_child_stack_w++;
								if (ch.isDocked_Right) {
									DebugStuff.MyDebug.DPrint(sprintf("{0} Can't be both stretched AND docked on the right. ", ch.NamedPtr()), false);
									DebugStuff.MyDebug.DPrint(sprintf("{0} lb._myAttr hash: {1} ", ch.NamedPtr(), ch._myAttr.GetHashCode()), false);
									DebugStuff.MyDebug.DoAssert(!ch.isDocked_Right, "Can't be both stretched AND docked on the right. Only makes sense to dock left (default) and stretch to the right.");
								}
							}
						}
						// At most one child per stack may stretch along the stack direction, since
						// the spare space can only go to one element.
						DebugStuff.MyDebug.DoAssert(max_stretched_child_stack_w <= 1 && max_stretched_child_stack_h <= 1, "Can't have more than one stretched item in any given stack: " + ch.NamedPtr_rect());

						if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40} call CalcMinSz_W_rcrs for {1}", indent, ch.NamedPtr_rect()), false);
						// Recursion: Ask children for their minimum sizes.
						int x_stkMax = Math.Max(ch.fixedMax_W(), stkMax_W);
						int child_x = ch.CalcMinSz_W_rcrs(indent ?? "", x_stkMax, false);

						// Horizontal stacks add children side by side with the inner margin placed
						// only between them: widths 30, 40, 50 with inner margin 5 give 130.
						// Vertical stacks keep only the widest child.
						if (this.myOrientation == eStkDir.Horz_LeftRight) {
							if (!this.ignoreMinSizeCalc_w) {
								// The inner margin is still zero for the first child and is taken
								// from myInnerMargins only after a child has been added, so no gap
								// is added before the first one.
								max_child_w += my_x_inner_margin;
								if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  C. Setting w: {2}   min_w: {3}   my_x_inner_margin: {4}", indent, ch.NamedPtr_rect(), max_child_w, child_x, my_x_inner_margin), false);
								max_child_w += child_x;
								if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  D. Setting w: {2}   min_w: {3}", indent, ch.NamedPtr_rect(), max_child_w, child_x), false);
								my_x_inner_margin = myInnerMargins.Width;
							}
						} else {
							max_child_w = Math.Max(max_child_w, child_x);
							if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  E. Setting w: {2}  my children: {3}", indent, ch.NamedPtr_rect(), max_child_w, child_x), false);
						}
					}
				}
				indent = old_x_indent;

				ret_w = max_child_w;

				if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  type: {2}   {3}", indent, this.NamedPtr_rect(), this.GetType(), this._myXmlElement), false);
				// End of For Each Child

				ret_w += my_x_margin * 2;
				if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  F. Setting children_w: {2}   my_x_margin: {3}", indent, this.NamedPtr_rect(), ret_w, my_x_margin), false);

				if (stkMax_W > 0) {
					// The stack has a max-width, which force USER choice.
					max_child_w = Math.Min(stkMax_W, ret_w);
					if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  G. Setting ret_w: {2}  fixed_MinSize: {3}", indent, this.NamedPtr_rect(), max_child_w, _fixed_MinSize?.ToString()), false);
				} else {
					max_child_w = ret_w;
				}

				my_w = max_child_w;
				if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  H. Setting ret_w: {2}", indent, this.NamedPtr(), my_w), false);
			}

			// A zero width here means a leaf with no width or a container whose children all
			// reported zero.
			DebugStuff.MyDebug.DoAssert(my_w != 0, indent + " width  Can't be zero here " + this.NamedPtr());

			// Calling Set_Width here causes problems for strip-stk therefore I've added the "ignoreMinSizeCalc_w" exception here. 
			if (this is MyDrawnShape ds) {
				// a shape keeps its own size, so its buttons add no width to its drawing
				my_w = myWidth;
			} else {
				if (!this.ignoreMinSizeCalc_w) {
					this.setChildrenSize_w(indent, ret_w);
					if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  I. Set ChildrenSize: {2}", indent, this.NamedPtr_rect(), ret_w), false);
					// My size might not be valid right now, so I can't look at it to see if I've been set. So I use a "flag" on my attributes I call "stretched" and I look at it down here.

					// We also don't want to add it to any fixed widths that we manually set because the user is manually setting us to a location
					if (!this.isStretched_Width) {
						if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  call Set_Width_aspectChk  ret_w: {2}", indent, this.NamedPtr(), my_w.ToString()), false);
						this.Set_Width_aspectChk(indent, my_w);
					}
				}
				if (dbg)DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  return {2}", indent, this.NamedPtr(), my_w.ToString()), false);
				if (my_w == 0){
					DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  Can't be zero here B.", indent, this.NamedPtr()), false);
				}
			}
			return my_w;
		}
		private int CalcMinSz_H(string indent, int stkMax_H) {
			int ret_h = 0;
			// Height is worked out by a separate recursive pass that writes its result into ret_h.
			CalcMinSz_H_rcrs(indent, stkMax_H, ref ret_h);
			return ret_h;
		}

		/// <summary>
		/// The height pass of CalcMinSz_W_rcrs: vertical stacks add their children's heights with
		/// the inner margin between them, other stacks keep the tallest child; both add their own
		/// margins, and a positive stkMax_H caps the result.
		/// </summary>
		private void CalcMinSz_H_rcrs(string indent, int stkMax_H, ref int ret_h, bool top = true) {
			bool dbg = APP.___Debug_ShowSetSize_h;
			ret_h = 0;
			if (!top && this.myType.isMyView_Stk && ((MyView_Stk)this).drawOnTop) {
				return;
			}
			int fixed_Max_h = this.fixedMax_H();
			if (stkMax_H > 0 && fixed_Max_h > 0) {
				stkMax_H = Math.Min(stkMax_H, fixed_Max_h);
			} else {
				stkMax_H = Math.Max(stkMax_H, fixed_Max_h);
			}

			int children_h;
			if (!HasChildren()) {
				children_h = myHeight;
			} else {
				bool isVert = myOrientation == eStkDir.Vert_TopDown || myOrientation == eStkDir.Vert_BotUp;
				int max_child_h = 0;
				int my_y_inner_margin = 0;
				foreach (MyBase ch in ChildListToArray()) {
					int y_stkMax = Math.Max(ch.fixedMax_H(), stkMax_H);
					int child_h = 0;
					ch.CalcMinSz_H_rcrs(indent + "-    ", y_stkMax, ref child_h, false);
					if (isVert) {
						if (!this.ignoreMinSizeCalc_h_forScContainer && !(this is MyDrawing)) {
							max_child_h += my_y_inner_margin + child_h;
							my_y_inner_margin = myInnerMargins.Height;
						}
					} else {
						max_child_h = Math.Max(max_child_h, child_h);
					}
				}
				children_h = max_child_h + myMargins.Height * 2;
			}
			int my_h = (stkMax_H > 0) ? Math.Min(stkMax_H, children_h) : children_h;
			if (dbg) DebugStuff.MyDebug.DPrint(sprintf("{0}{1,-40}  children_h: {2}   my_h: {3}", indent, this.NamedPtr_rect(), children_h, my_h), false);

			if (!(this is MyDrawnShape)) {
				this.setChildrenSize_h(indent, children_h);
				if (!this.isStretched_Bottom) {
					this.Set_Height_aspectChk(indent, my_h);
				}
			}
			ret_h = my_h;
		}

		private void CalcMinSz_H_bottomUp(string indent, bool debug_this) {
			CalcMinSz_H(indent, fixedMax_H());
		}
	}
}
