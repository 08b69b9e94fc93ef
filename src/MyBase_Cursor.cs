/*
 * Hit-tests a point against a tree of MyBase objects and returns the deepest object under it. It
 * also reports the shape cursor touched and the point translated into the hit object's
 * coordinates. Is_InChild removes each level's location on the way down and calls itself on the
 * hit child, so every level sees coordinates relative to its own corner. Page diagrams test their
 * grab bar and resize bar before their contents, drawn shapes go through cursor, button,
 * graph-equation and text-box checks, and other objects are matched by their bounds. When a
 * ShapeCursorList is passed, touched drawn-shape cursors are gathered into it instead of ending
 * the search.
 */
using System;
using System.Windows.Forms;

using MathNet.Numerics.Providers.FourierTransform;
using System.Runtime.CompilerServices;

using DebugStuff;
using static DebugStuff.MyDebug;
using static DebugStuff.Global;

namespace FenvaTra
{
	public abstract partial class MyBase : MyUniveralBase
	{
		/// <summary>
		/// point's x and y are relative to the upper left corner of 'this'
		/// </summary>
		/// <param name="pt">the current mouse-click point in the coordinate space of our current 'this' object.</param>  
		/// <param name="rel_pt_out">change this to be relative to where ever the shapecursor was clicked.</param>
		/// <param name="touched">the shape cursor that was hit, if any.</param>
		/// <returns>the object that was clicked on, or null when nothing in the tree was hit</returns>
		public object Is_InChild(	string			indent,
									MyPoint			pt, 
									ref MyPoint		rel_pt_out, 
									out ShapeCursor	touched,  
									bool			force_first = false, 
									bool			doingFreeDraw = false, 
									bool			doingFreeDraw_erase = false, 
									bool			debug_this = false, 
									MyLinkedList<ShapeCursor> ShapeCursorList = null)
		{
			// APP.Debug_FreeDraw turns tracing on for the whole recursion, because debug_this is
			// passed down to every nested call.
			debug_this = (debug_this || APP.Debug_FreeDraw);
			// A hidden object hides its whole subtree: nothing below it is tested and touched is
			// cleared.
			if (!__myIsVisible)
			{
				if (debug_this)
				{
					MyDebug.DPrint(sprintf("{0}{1} NOT visible ", indent, Dynamics.NamedPtr(this)));
				}
				touched = null;
				return null;
			}
			// Stays null until a hit is recorded; each later candidate is skipped once it is set,
			// so the first hit in list order wins.
			object found_it = null;

			if (debug_this)
			{
				DebugStuff.MyDebug.DPrint(sprintf("{0}Is_InChild( {1} )  {2}  {3}            ************************ this.Count: {4}    rel_pt_out: {5}      type: {6}     debug_this: {7}",
			 																		indent, pt?.ToString(), Dynamics.NamedPtr(this), myRect.ToString(), Count, rel_pt_out?.ToString(), myType, debug_this));
			}
			if (debug_this && ShapeCursorList != null)
			{
				DebugStuff.MyDebug.DPrint(sprintf("{0}Is_InChild( {1} )  {2}  ShapeCursorList: {3}  cnt: {4}  ",
			 																		indent, pt?.ToString(), Dynamics.NamedPtr(this), ShapeCursorList.GetHashCode(), ShapeCursorList.Count));
			}

			// indent is lengthened for the page-bar traces and restored from this copy afterwards.
			string indent_copy = indent;

			MyPoint	use_pt;

			ShapeCursor temp_touched = null;
			// Guards the free-draw offset so myLoc_Copy is added back at most once per call,
			// however many drawn shapes the list holds.
			bool freeDraw_offset_restored = false;

			MyBase[] use_found_list = null;
			// Set when the first pass scans only the selected shapes, which causes a second pass
			// over all children afterwards.
			bool deselect_Shapes = false;
			if (this is MyPageDiag)
			{
				// The page diagram's own location is removed so the grab bar and resize bar are
				// tested in page-local coordinates; e.g. a click at (250, 90) on a page at (200,
				// 40) is tested as (50, 50).
				MyPoint use_PageDiag_pt = pt - (this as MyPageDiag).myLoc_Copy;

				if (debug_this)
				{
					DebugStuff.MyDebug.DPrint_whereFrom(sprintf("{0}{1} new use_pt: {2}  ", indent, Dynamics.NamedPtr(this), use_PageDiag_pt.ToString()));
				}

				indent = indent_copy + "check grab-bar: ";
				if (debug_this)
				{
					MyDebug.DPrint(sprintf("{0}{1} use_pt: {2}  check grab-bar", indent, Dynamics.NamedPtr(this), use_PageDiag_pt.ToString()));
				}
				// The grab bar is tested first and wins outright; its result and touched cursor
				// are returned without looking at the page contents.
				object res_gb = (this as MyPageDiag).myGrabBar.Is_InChild(indent, use_PageDiag_pt, ref rel_pt_out, out ShapeCursor temp_touched_begin, force_first, doingFreeDraw, doingFreeDraw_erase, debug_this);
				if (res_gb != null)
				{
					touched = temp_touched_begin;
					return res_gb;
				}
				indent = indent_copy;
				//	don't forget that dense-pages do not have resize bars and so the pageDiag's resizebar is null

				indent = indent_copy + "check resize-bar: ";
				if (debug_this)
				{
					MyDebug.DPrint_whereFrom(sprintf("{0}{1} use_pt: {2} check resize-bar first because the container is larger than the diag so the resize bar is 'overlapped' ", indent, Dynamics.NamedPtr(this), use_PageDiag_pt.ToString()));
				}
				// The null-conditional call yields null when there is no resize bar, so the code
				// falls through to the page contents.
				object res_rb = (this as MyPageDiag).myResizeBar?.Is_InChild(indent, use_PageDiag_pt, ref rel_pt_out, out ShapeCursor temp_touched_end, force_first, doingFreeDraw, doingFreeDraw_erase, debug_this);
				if (res_rb != null)
				{
					if (debug_this)
					{
						MyDebug.DPrint(sprintf("{0}{1} is in resizeBar", indent, Dynamics.NamedPtr(this)));
					}
					// The resize buttons are tested in resize-bar coordinates, so the bar's
					// location is removed from the page-local point once more.
					MyPoint	resize__rel_pt = use_PageDiag_pt - (this as MyPageDiag).myResizeBar.myLoc_Copy;
					if (debug_this)
					{
						MyDebug.DPrint(sprintf("{0}{1} is in resizeBar    resize__rel_pt: {2}", indent, Dynamics.NamedPtr(this), resize__rel_pt.ToString()));
					}
					// next check if triangle was hit...

					MyBase res = (MyBase)(this as MyPageDiag).myResizeBar._myResizeLeft.Is_InChild(indent + "chk-left: ", resize__rel_pt, ref rel_pt_out, out temp_touched_end, force_first, doingFreeDraw, doingFreeDraw_erase, debug_this);
					// The right button is only tried when the left one missed; temp_touched_end
					// holds the cursor from whichever call ran last.
					if (res == null)
						res = (MyBase)(this as MyPageDiag).myResizeBar._myResizeRight.Is_InChild(indent + "chk-right: ", resize__rel_pt, ref rel_pt_out, out temp_touched_end, force_first, doingFreeDraw, doingFreeDraw_erase, debug_this);
					if (res != null)
					{
						if (debug_this)
						{
							MyDebug.DPrint(sprintf("{0}{1} found resize-button {2}", indent, Dynamics.NamedPtr(this), res.namedPtr));
						}
						touched = temp_touched_end;
						return res;
					}
					touched = temp_touched_end;
					if (debug_this)
					{
						MyDebug.DPrint(sprintf("{0}{1} is in resizeBar but returns null because not a button", indent, Dynamics.NamedPtr(this)));
					}
					// this only happens when the click is in the resizeBar but not in one of the resizeButtons
					// this add-on, will unselect all shapes in the page which
					// otherwise, would remain selected if the user clicked on resize-bar instead of on the page
					return (this as MyPageDiag).myResizeBar;
				}
				indent = indent_copy;
			}

			// The general search starts again from the caller's pt, not from the page-local point
			// used for the bars.
			use_pt = pt;
			if (debug_this)
			{
				DebugStuff.MyDebug.DPrint(sprintf("{0} rel_pt: {1}     this: {2}", indent, use_pt.ToString(), namedPtr_rect));
			}
			// touched is cleared before the general search; the point is then made relative to
			// this object unless this is a MyView_Stk or force_first is set.
			touched = null;
			#region Generalized
			// this subtraction was done in a higher layer
			if (!(this is MyView_Stk) && !force_first)
				use_pt -= myLoc_Copy;

			if (debug_this)
			{
				DebugStuff.MyDebug.DPrint(sprintf("{0} rel_pt: {1}", indent, use_pt.ToString()));
			}

			temp_touched = null;

			use_found_list = null;
			deselect_Shapes = false;
			// set up use_found_list
			if (this is MyDrawing)
			{
				// if ShapeCursorList == null then this must be the highest level drawing that was clicked.
				if (ShapeCursorList != null)
					use_found_list = (this as MyDrawing).ChildListToArray();
				else
				{
					// With no ShapeCursorList and shapes already selected, only the selected
					// shapes are scanned first, so a click on one of them matches it ahead of
					// other children.
					if ((this as MyDrawing).Selected_Shapes.Count > 0)
					{
						deselect_Shapes = true;

						use_found_list = (this as MyDrawing).Selected_Shapes.ToArray();
					}
				}
			}
			// Non-drawings, collecting drawings and drawings with no selection all scan their full
			// child list.
			if (use_found_list == null)
				use_found_list = ChildListToArray();
			// This pass only traces the candidates; the search itself is in the loop below.
			if (APP.isValid(use_found_list))
			{
				foreach (MyBase mb_array in use_found_list)
				{
					if (debug_this)
					{
						DebugStuff.MyDebug.DPrint(sprintf("{0} mb_array: {1} ", indent, mb_array.namedPtr));
					}
				}
			}
			#endregion

			// Runs once over the child list, or twice when the first pass was over the selected
			// shapes.
			while (APP.isValid(use_found_list))
			{
				foreach (MyBase mb in use_found_list)
				{
					// Once found_it is set the remaining candidates are skipped, but the loop
					// still walks to the end of the list.
					if (found_it == null)
					{
						if (mb is MyDrawnShape)
						{
							if (debug_this)
							{
								MyDebug.DPrint(sprintf("{0} rel_pt: {1}  in this shape {2}", indent, use_pt.ToString(), Dynamics.NamedPtr_rect(mb)));
							}

							// In free-draw mode drawn shapes are not hit-tested; the offset is
							// added back instead. This undoes the earlier subtraction once,
							// at the first drawn shape met.
							if (doingFreeDraw)
							{
								if (!freeDraw_offset_restored)
								{
									use_pt += myLoc_Copy;
									freeDraw_offset_restored = true;
								}
							}
							else
							{
								// childs are set do this first
								if ((mb as MyDrawnShape).Is_InCursor(indent, use_pt, out ShapeCursor shapeCursor_child, doingFreeDraw, doingFreeDraw_erase, debug_this))
								{
									// The cursor is kept even when collecting, so touched reports
									// the last cursor hit in this call.
									temp_touched = shapeCursor_child;
									force_first = false;
									// only used when making an eixsting selection of drawn shapes
									if (ShapeCursorList != null && shapeCursor_child != null)
									{
										// Duplicates are skipped, so a cursor reached by more than
										// one path is listed once.
										if (!ShapeCursorList.Contains(shapeCursor_child))
										{
											if (debug_this)
											{
												MyDebug.DPrint(sprintf("{0}ShapeCursorList {1}    {2}", indent, ShapeCursorList.Count, ShapeCursorList.GetHashCode()));
											}
											if (debug_this)
											{
												MyDebug.DPrint(sprintf("{0}ShapeCursorList.Add {1} ", indent, shapeCursor_child.ToString()));
											}
											// found_it stays null here, so scanning goes on and
											// every drawn shape under the point can add its
											// cursor.
											ShapeCursorList.Add(shapeCursor_child);
										}
									}
									else
									{
										found_it = mb;
										if (debug_this)
										{
											MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found It %%%%%%%%%%%%%%%%%%% {3}", indent, Dynamics.NamedPtr(found_it), rel_pt_out.ToString(), mb.TouchedRightSide ? "Right-Side" : "Left-Side"));
										}
									}
									// rel_pt_out gets a copy of the point in this object's
									// coordinates, not in the shape's own coordinates.
									rel_pt_out = new MyPoint(use_pt);
									if (debug_this)
									{
										MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found Shape %%%%%%%%%%%%%%%%%%%", indent, Dynamics.NamedPtr(mb), rel_pt_out.ToString()));
									}
								}
								else //check button
								{
									// When the shape's cursor was not hit, the shape kind chooses
									// how its buttons and inner content are tested.
									if ((mb as MyDrawnShape).myShape == eDrawMode_Shape.eGrid)
									{
										// Grid buttons and equation boxes are tested in the grid's
										// own coordinates, hence the removal of the grid's
										// location.
										MyPoint use_pt_grid = new MyPoint(use_pt - mb.myLoc_Copy);
										// new to check button

										MyDrawnShape mb_grid = mb as MyDrawnShape;
										MyButton grid_cur;
										if (found_it == null && mb_grid.Is_In_Button(indent, use_pt_grid, out grid_cur, debug_this))
										{
											found_it = grid_cur;
											if (debug_this)
											{
												MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found It %%%%%%%%%%%%%%%%%%% {3}", indent, Dynamics.NamedPtr(found_it), rel_pt_out.ToString(), mb.TouchedRightSide ? "Right-Side" : "Left-Side"));
											}
										} // end check button
										else if (APP.isValid((mb as MyDrawnShape).graphEq_List))
										{
											MyPoint use_pt_eq_box = new MyPoint(use_pt_grid);
											// Running sum of the heights of the equation boxes
											// already passed; e.g. after boxes 20 and 30 high, the
											// next button test uses the point shifted up by 50.
											int y_eq = 0;
											foreach (MyDrawnShape.MyGraphEq graphEq in (mb as MyDrawnShape).graphEq_List)
											{
												if (graphEq.eq_box.Is_In(indent, use_pt_eq_box))
												{
													// The point is moved into the equation box's
													// coordinates before the box's first child is
													// searched.
													use_pt_eq_box -= graphEq.eq_box.myLoc_Copy;
													if (debug_this)
													{
														MyDebug.DPrint(sprintf("{0}{1}    use_rel_pt: {2} ", indent, Dynamics.NamedPtr(graphEq.eq_box), use_pt_eq_box.ToString()));
													}
													MyBase mb_eq_box = graphEq.eq_box.ChildFirst();
													object tmp_found_it = mb_eq_box.Is_InChild(indent + "  ", use_pt_eq_box, ref rel_pt_out, false, doingFreeDraw, doingFreeDraw_erase, debug_this);
													// A hit inside the equation box's content wins;
													// otherwise the box itself is reported. Both paths
													// break out of the equation loop.
													if (tmp_found_it != null)
													{
														{
															force_first = false;
															found_it = tmp_found_it;
															if (debug_this)
															{
																MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found It %%%%%%%%%%%%%%%%%%% {3}", indent, Dynamics.NamedPtr(found_it), rel_pt_out.ToString(), mb.TouchedRightSide ? "Right-Side" : "Left-Side"));
															}
															rel_pt_out = new MyPoint(use_pt_eq_box);
															if (debug_this)
															{
																MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found Shape %%%%%%%%%%%%%%%%%%%", indent, Dynamics.NamedPtr(mb_eq_box), rel_pt_out.ToString()));
															}
															break;
														}
													}
													else
													{
														force_first = false;
														found_it = graphEq.eq_box;
														if (debug_this)
														{
															MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found It %%%%%%%%%%%%%%%%%%% {3}", indent, Dynamics.NamedPtr(found_it), rel_pt_out.ToString(), mb.TouchedRightSide ? "Right-Side" : "Left-Side"));
														}
														rel_pt_out = new MyPoint(use_pt_eq_box);
														break;

													}
												}
												else // myGraphEq does NOT Contain the point
												{
													MyButton graph_cur;
													// The button test uses the grid-relative point
													// shifted up by y_eq, while the box test above uses
													// it unshifted.
													if (graphEq.eq_box.Is_In_Button(indent, use_pt_eq_box - new MyPoint(0, y_eq), out graph_cur, debug_this))
													{
														if (debug_this)
														{
															MyDebug.DPrint(sprintf("{0}    rel_pt_out: {1}                          %%%%%%%%%%%%%%%%%%%%%%%% Found Shape %%%%%%%%%%%%%%%%%%%", indent, rel_pt_out.ToString()));
														}

														found_it = graph_cur;
														if (debug_this)
														{
															MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found It %%%%%%%%%%%%%%%%%%% {3}", indent, Dynamics.NamedPtr(found_it), rel_pt_out.ToString(), mb.TouchedRightSide ? "Right-Side" : "Left-Side"));
														}
													}
												}
												y_eq += graphEq.eq_box.myH;
											}
										} // end of found a graph line list
										// This bounds test only traces; a grid hit outside its
										// buttons and equations leaves found_it null.
										if (found_it == null)
											if ((mb as MyDrawnShape).Is_In(indent, use_pt))
											{
												if (debug_this)
												{
													MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found Shape %%%%%%%%%%%%%%%%%%%", indent, Dynamics.NamedPtr(mb), rel_pt_out.ToString()));
												}
											}
									}
									else if ((mb as MyDrawnShape).myShape == eDrawMode_Shape.eTextBox)
									{
										if ((mb as MyDrawnShape).Is_In(indent, use_pt))
										{
											if (debug_this)
											{
												MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found Shape %%%%%%%%%%%%%%%%%%%", indent, Dynamics.NamedPtr(mb), rel_pt_out.ToString()));
											}
											// myShape being eTextBox and isTextBox are checked
											// separately; only when both hold is the text content
											// searched directly.
											if ((mb as MyDrawnShape).isTextBox)
											{
												if (debug_this)
												{
													MyDebug.DPrint(sprintf("{0}{1} is TextBox ", indent, Dynamics.NamedPtr(mb)));
												}
												if ((mb as MyDrawnShape).Is_In(indent, use_pt))
												{
													if (debug_this)
													{
														MyDebug.DPrint(sprintf("{0}{1}    rel_pt: {2} ", indent, Dynamics.NamedPtr(mb), use_pt.ToString()));
													}
													// use_pt itself is changed here, not a copy; every
													// path through this block ends in a break, so the
													// changed value is not used for later candidates.
													use_pt -= (mb as MyDrawnShape).myLoc_Copy;
													if (debug_this)
													{
														MyDebug.DPrint(sprintf("{0}{1}    rel_pt: {2} ", indent, Dynamics.NamedPtr(mb), use_pt.ToString()));
													}
													if (debug_this)
													{
														MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found Shape %%%%%%%%%%%%%%%%%%%", indent, Dynamics.NamedPtr(mb), rel_pt_out.ToString()));
													}
													MyBase mb_text = (mb as MyDrawnShape).ChildFirst();
													object tmp_found_text = mb_text.Is_InChild(indent, use_pt, ref rel_pt_out, false, doingFreeDraw, doingFreeDraw_erase, debug_this);
													// A miss in the text content breaks out of the
													// candidate loop, so no later candidate in this pass
													// is tested and found_it stays null.
													if (tmp_found_text == null)
														break;
													force_first = false;
													found_it = tmp_found_text;
													if (debug_this)
													{
														MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found It %%%%%%%%%%%%%%%%%%% {3}", indent, Dynamics.NamedPtr(found_it), rel_pt_out.ToString(), mb.TouchedRightSide ? "Right-Side" : "Left-Side"));
													}
													rel_pt_out = new MyPoint(use_pt);
													if (debug_this)
													{
														MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found Shape %%%%%%%%%%%%%%%%%%%", indent, Dynamics.NamedPtr(mb_text), rel_pt_out.ToString()));
													}
													break;
												}
											}
											// look for a text box contained in this shape
											MyPoint use_pt_text = use_pt - mb.myLoc_Copy;
											if ((mb as MyDrawnShape).Count > 0)
											{
												foreach (MyBase mb_child in mb.ChildListToArray())
												{
													if (mb_child is MyDrawnShape)
													{
														MyDrawnShape text_child = mb_child as MyDrawnShape;
														if (text_child.isTextBox && text_child.Is_In(indent, use_pt_text))
														{
															use_pt_text -= text_child.myLoc_Copy;
															if (debug_this)
															{
																MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found Shape %%%%%%%%%%%%%%%%%%%", indent, Dynamics.NamedPtr(text_child), rel_pt_out.ToString()));
															}
															MyBase mb_text_child = text_child.ChildFirst();
															object tmp_found_child = mb_text_child.Is_InChild(indent, use_pt_text, ref rel_pt_out, false, doingFreeDraw, doingFreeDraw_erase, debug_this);
															// A miss inside a nested text box stops only the
															// child search; the outer candidate loop goes on.
															if (tmp_found_child == null)
																break;
															force_first = false;
															found_it = tmp_found_child;
															if (debug_this)
															{
																MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found It %%%%%%%%%%%%%%%%%%% {3}", indent, Dynamics.NamedPtr(found_it), rel_pt_out.ToString(), mb.TouchedRightSide ? "Right-Side" : "Left-Side"));
															}
															rel_pt_out = new MyPoint(use_pt_text);
															if (debug_this)
															{
																MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found Shape %%%%%%%%%%%%%%%%%%%", indent, Dynamics.NamedPtr(mb_text_child), rel_pt_out.ToString()));
															}
															break;
														}
													}
												}
											}
										}
									}
									else // not a textBox
									{
										// Check Button
										MyPoint use_pt_not_eq = new MyPoint(use_pt - mb.myLoc_Copy);
										MyDrawnShape mb_not_eq = mb as MyDrawnShape;
										MyButton not_eq_cur;
										// Other drawn shapes can only be hit here through their
										// buttons; a point on their body alone leaves found_it
										// null.
										if (found_it == null && mb_not_eq.Is_In_Button(indent, use_pt_not_eq, out not_eq_cur, debug_this))
										{
											found_it = not_eq_cur;
											if (debug_this)
											{
												MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found It %%%%%%%%%%%%%%%%%%% {3}", indent, Dynamics.NamedPtr(found_it), rel_pt_out.ToString(), mb.TouchedRightSide ? "Right-Side" : "Left-Side"));
											}
										} // End Check Button
									}
								} // end check button

							}
						}
						else //if (mb is MyDrawnShape) i.e. this piece is NOT our custom drawing shape class
						{
							#region Generalized_for_rest

							if (debug_this)
							{
								MyDebug.DPrint(sprintf("{0} is {1}  in this?      {2}", indent, use_pt.ToString(), Dynamics.NamedPtr_rect(mb)));
							}

							// Force_first = true for when named Pages all have negative locations
							if ((mb.Is_In(indent, use_pt)) || force_first)
							{
								// reset force_first if it hasn't been used by now...
								force_first = false;
								found_it = mb;

								rel_pt_out = new MyPoint(use_pt);
								mb.TouchedRightSide = false;
								// The side is judged against the child's midpoint in this level's
								// coordinates; e.g. myLoc_X 100 and myWidth 40 give 120, so an X
								// of 125 marks the right side.
								if (use_pt.X > mb.myLoc_X + mb.myWidth / 2)
									mb.TouchedRightSide = true;
								if (debug_this)
								{
									MyDebug.DPrint(sprintf("{0}{1}    rel_pt_out: {2}                          %%%%%%%%%%%%%%%%%%%%%%%% Found It %%%%%%%%%%%%%%%%%%% {3}", indent, Dynamics.NamedPtr(found_it), rel_pt_out.ToString(), mb.TouchedRightSide ? "Right-Side" : "Left-Side"));
								}


								// this does a deep is_in return
								// if this guy is tested - he had better have been hit as well.
								//  just used for hit detection

								MyBase temp_mb = mb;
								ShapeCursor temp_shapeCursor_child;
								{
									// check all children
									MyBase found_child = (MyBase)temp_mb.Is_InChild(indent + "   | ", use_pt, ref rel_pt_out, out temp_shapeCursor_child, false, doingFreeDraw, doingFreeDraw_erase, debug_this, ShapeCursorList);

									if (found_child != null)
									{
										temp_touched = temp_shapeCursor_child;
										if (debug_this)
										{
											MyDebug.DPrint(sprintf("{0}{1} one of my children   rel_pt: {2}   rel_pt_out: {3}     Found It   {4}   touched: {5}", indent, Dynamics.NamedPtr(mb), use_pt.ToString(), rel_pt_out.ToString(), Dynamics.NamedPtr(found_child), temp_touched?.ToString()));
										}
										// When collecting, mb stays the result and the cursor goes
										// into the list; otherwise the deeper child replaces mb as
										// the result.
										if (ShapeCursorList != null && temp_shapeCursor_child != null)
										{
											if (!ShapeCursorList.Contains(temp_shapeCursor_child))
											{
												if (debug_this)
												{
													MyDebug.DPrint(sprintf("{0}ShapeCursorList {1}    {2}", indent, ShapeCursorList.Count, ShapeCursorList.GetHashCode()));
												}
												if (debug_this)
												{
													MyDebug.DPrint(sprintf("{0}ShapeCursorList.Add {1} ", indent, temp_shapeCursor_child.ToString()));
												}
												ShapeCursorList.Add(temp_shapeCursor_child);
											}
										}
										else
										{
											found_it = found_child;
										}
										if (debug_this)
										{
											MyDebug.DPrint(sprintf("{0}{1}  new rel_pt_out: {2}    found_one: ",
																				indent, Dynamics.NamedPtr(mb), rel_pt_out.ToString()));
										}
									}
									else
									{
										if (debug_this)
										{
											MyDebug.DPrint(sprintf("{0}{1}  new rel_pt_out: {2}    found_one: ",
																				indent, Dynamics.NamedPtr(mb), rel_pt_out.ToString()));
										}
									}
									// just keep looking amongst the rest of mb.mychildren until done.
									use_pt -= (found_it as MyBase).myLoc_Copy;
								}
							}
							#endregion
						}// this piece is NOT our custom drawing shape class
					}
				}

				// Clearing the list ends the while loop unless the selected-shapes pass asks for a
				// second pass over all children; deselect_Shapes is cleared so that pass is the
				// last.
				use_found_list = null;
				if (deselect_Shapes)
				{
					use_found_list = ChildListToArray();
				}
				deselect_Shapes = false;
			}

			// touched carries the last cursor recorded by Is_InCursor or a recursive call, even
			// when found_it is null in collection mode.
			touched = temp_touched;

			if (debug_this && found_it != null)
				DebugStuff.MyDebug.DPrint(sprintf("{0}{1}   return      Found It   rel_pt_out: {2}", indent, Dynamics.NamedPtr(found_it), rel_pt_out?.ToString()));

			// Null when nothing in this subtree was hit; rel_pt_out then holds only changes made
			// by the cursor hits recorded above, or the caller's value.
			return found_it;

		}
	}
}
