/*
 * Draws note shapes for a page, meaning outlines around groups of items, leader arrows and
 * connecting lines, all anchored to items and placed in logical page coordinates. DrawNoteShapes
 * walks the page's shape list and hands each shape to DrawNoteShape. DrawNoteShape resolves the
 * anchor items and drops any shape whose anchors are hidden, deleted or not on a page. It then
 * builds the enclosing box from the anchors' outer edges and works out line endpoints.
 * getCenterToEdge and shortenLines trim those endpoints so lines meet item or box borders instead
 * of centres, and the APP flags switch hiding, selection marks and platform arc sizes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Markup;
using DebugStuff;
using MathNet.Numerics;
using PdfSharp.Drawing;
using Point = System.Drawing.Point;

namespace FenvaTra {
	// -----------------------------------------------------------------------------------

	public abstract partial class MyBase : MyUniveralBase {
		#region  draw

		// How far a note shape stands off the symbols it encloses.
		public const int expand_W = 4;
		public const int expand_H = 3;
		/// <summary>
		/// Added to both half-sizes of the box to give the radii of the ellipse that an ellipse
		/// leader's arrow ends on.
		/// </summary>
		public const int expand_WH_ellipse = 6;

		/// <summary>
		/// Draws the page's note shapes over its content, unless shapes are hidden.
		/// </summary>
		public static void DrawNoteShapes ( string indent, object g, MyPage page ) {
			if ( page == null || APP.doHideShapes || !APP.isValid( page.NoteShape_List ) ) return;
			// Loops over a ToArray snapshot, so changes to NoteShape_List made while shapes are
			// drawn cannot break the enumeration.
			foreach ( NoteShape ns in page.NoteShape_List.ToArray() ) {
				DrawNoteShape( indent, g, ns, page );
			}
		}

		/// <summary>
		/// Draws the input cursor of mb.
		/// </summary>
		public static void DrawCursor ( string indent, object g, MyBase mb ) {
			mb?.myDrawMe_Cursor( indent, g, false );
		}

		/// <summary>
		/// A null item passes; an item shows only when it and all its parents are visible.
		/// </summary>
		public static bool isVisibleForNoteShape ( string indent, MyBase mb, bool debug_this = false ) {
			// Walks from mb up through _myParent, so one hidden ancestor hides the item; a null mb
			// skips the loop and returns true.
			for ( MyBase lb = mb; lb != null; lb = lb._myParent ) {
				if ( !lb.Get_MyIsVisible() ) {
					if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}{1} not visible", indent, Dynamics.NamedPtr( lb ) ) );
					return false;
				}
				// A node that is its own parent would otherwise keep the loop running forever, so
				// the walk ends there.
				if ( lb == lb._myParent ) break;
			}
			return true;
		}

		/// <summary>
		/// Distance from the centre of rect to its edge, along the line toward pt.
		/// </summary>
		public static int getCenterToEdge ( string indent, MyRectangle rect, MyPoint pt ) {
			double dx = pt.X - rect.Center.X;
			double dy = pt.Y - rect.Center.Y;
			if ( dx == 0 && dy == 0 ) return 0;
			// tx and ty are the scale factors at which the ray from the centre reaches a vertical
			// or horizontal edge, and the smaller one is the edge hit first. Example: W=100, H=40,
			// dx=50, dy=50 gives tx=1 and ty=0.4.
			double tx = dx != 0 ? ( rect.W / 2.0 ) / Math.Abs( dx ) : double.MaxValue;
			double ty = dy != 0 ? ( rect.H / 2.0 ) / Math.Abs( dy ) : double.MaxValue;
			double t = Math.Min( tx, ty );
			// Scales the centre-to-pt distance by t and truncates toward zero. Continuing the
			// example: 0.4 × 70.71 = 28.28 gives 28. A pt directly right at dx=100 gives 0.5 × 100
			// = 50.
			return ( int )( t * Math.Sqrt( dx * dx + dy * dy ) );
		}

		/// <summary>
		/// Moves from_pt toward to_pt by from_len and to_pt toward from_pt by to_len.
		/// </summary>
		public static void shortenLines ( string indent, ref MyPoint from_pt, ref MyPoint to_pt, int from_len, int to_len ) {
			double dx = to_pt.X - from_pt.X;
			double dy = to_pt.Y - from_pt.Y;
			double len = Math.Sqrt( dx * dx + dy * dy );
			// Coincident points have no direction, so both stay unchanged.
			if ( len == 0 ) return;
			double ux = dx / len, uy = dy / len;
			MyPoint from_org = from_pt;
			// Both moves use the same unit vector. Example: from (0,0) to (10,0) with lengths 2
			// and 3 gives from (2,0) and to (7,0). If from_len + to_len exceeds the distance, the
			// points end up past each other.
			from_pt = new MyPoint( from_org.X + ux * from_len, from_org.Y + uy * from_len );
			to_pt = new MyPoint( to_pt.X - ux * to_len, to_pt.Y - uy * to_len );
		}

		/// <summary>
		/// Draws one note shape. It resolves the anchors from left, top, right, bottom and endPt,
		/// stops if any present anchor is hidden or deleted, and when check_if_delete is set and
		/// there is no endPt item it also requires each type's needed anchors to be on a page. It
		/// builds the box spanning the anchors, chooses from_pt and to_pt for leaders or lines, and
		/// applies the selection colour. Finally it dispatches on ns.type to the renderer; types
		/// with no case draw nothing.
		/// </summary>
		public static void DrawNoteShape ( string indent, Object g, NoteShape ns, MyPage page, bool check_if_delete=true, bool debug_this=false ) {
			// Prefixes the shape type so every debug line below names it.
			indent = indent +  ns.type.ToString() + ": ";
			MyRectangle rect = null;
			MyPoint from_pt = null;
			MyPoint to_pt = null;
			if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0} draw this: {1}", indent, ns.namedPtr ) );

			// Each anchor reference may be absent; a missing one becomes a null item, and the
			// checks below let null items pass.
			MyBase left_mb = ns.left!=null ? ns.left.theMB : null;
			MyBase top_mb = ns.top!=null ? ns.top.theMB : null;
			MyBase right_mb = ns.right!=null ? ns.right.theMB : null;
			MyBase bottom_mb = ns.bottom!=null ? ns.bottom.theMB : null;
			MyBase endPt_mb = ns.endPt!=null ? ns.endPt.theMB : null;

			if ( !isVisibleForNoteShape( indent, left_mb, debug_this ) ) return;
			if ( !isVisibleForNoteShape( indent, top_mb, debug_this ) ) return;
			if ( !isVisibleForNoteShape( indent, right_mb, debug_this ) ) return;
			if ( !isVisibleForNoteShape( indent, bottom_mb, debug_this ) ) return;
			if ( !isVisibleForNoteShape( indent, endPt_mb, debug_this ) ) return;

			if ( left_mb  !=null && left_mb.isDeleted ) return;
			if ( top_mb  !=null && top_mb.isDeleted ) return;
			if ( right_mb  !=null && right_mb.isDeleted ) return;
			if ( bottom_mb  !=null && bottom_mb.isDeleted ) return;
			if ( endPt_mb !=null && endPt_mb.isDeleted ) return;

			// This switch is reached only when endPt_mb is null. A leader type here therefore
			// always fails its endPt check and returns, so a leader with no end item is not drawn
			// while check_if_delete is set.
			if ( check_if_delete && endPt_mb == null ) {
				switch ( ns.type ) {
				case eNoteType.eBrackTop:
				case eNoteType.eBrackBot:
				case eNoteType.eEllipse:
				case eNoteType.eRectangle:
				case eNoteType.eLineBot:
					if ( left_mb is null || left_mb.Get_myPage( false ) == null ) {
						return;
					}
					if ( top_mb is null || top_mb.Get_myPage( false ) == null )  {
						return;
					}
					if ( right_mb is null || right_mb.Get_myPage( false ) == null )  {
						return;
					}
					if ( bottom_mb is null || bottom_mb.Get_myPage( false ) == null )  {
						return;
					}
					break;
				case eNoteType.eBrackTop_leader:
				case eNoteType.eBrackBot_leader:
				case eNoteType.eEllipse_leader:
				case eNoteType.eRectangle_leader:
					if ( left_mb is null || left_mb.Get_myPage( false ) == null ) {
						return;
					}
					if ( top_mb is null || top_mb.Get_myPage( false ) == null )  {
						return;
					}
					if ( right_mb is null || right_mb.Get_myPage( false ) == null )  {
						return;
					}
					if ( bottom_mb is null || bottom_mb.Get_myPage( false ) == null )  {
						return;
					}
					if ( endPt_mb == null || endPt_mb.Get_myPage( false ) == null ) {
						return;
					}
					break;
				// Line types use only left and top, as the line's two end items.
				case eNoteType.eLine:
				case eNoteType.eLine_arrow:
				case eNoteType.eLine_arrows:
				case eNoteType.eLine_arc:
				case eNoteType.eLine_dash:
				case eNoteType.eLine_dash_arrow:
				case eNoteType.eLine_dash_arrows:
					if ( left_mb is null || left_mb.Get_myPage( false ) == null ) {
						return;
					}
					if ( top_mb is null || top_mb.Get_myPage( false ) == null ) {
						return;
					}
					break;
				}
			}



			MyPoint left_center_pt = new MyPoint();
			MyPoint top_center_pt = new MyPoint();
			MyPoint left_pt = new MyPoint();
			MyPoint top_pt = new MyPoint();
			MyPoint right_pt = new MyPoint();
			MyPoint bottom_pt = new MyPoint();

			MyPoint endPt = new MyPoint();
			// Every position below is the anchor's logical offset plus its own location, so all
			// points share one coordinate space.
			MyBase mb = left_mb;
			if ( mb != null ) {
				left_center_pt = CalcLogical_LocOffset( indent, mb ) + mb.myLoc_Copy + new MyPoint( mb.myW /2, mb.myH/2 );
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}{1} left center: {2}", indent, mb.namedPtr_rect, left_center_pt.ToString() ) );
			}
			mb = top_mb;
			if ( mb != null ) {
				top_center_pt = CalcLogical_LocOffset( indent, mb ) + mb.myLoc_Copy + new MyPoint( mb.myW /2, mb.myH/2 );
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}{1}  top center: {2}", indent, mb.namedPtr_rect, top_center_pt.ToString() ) );
			}
			mb = left_mb;
			if ( mb != null ) {
				left_pt = CalcLogical_LocOffset( indent, mb ) + mb.myLoc_Copy;
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}{1}        left: {2}", indent, mb.namedPtr_rect, left_pt.ToString() ) );
			}
			mb = top_mb;
			if ( mb != null ) {
				top_pt = CalcLogical_LocOffset( indent, mb ) + mb.myLoc_Copy;
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}{1}         top: {2}", indent, mb.namedPtr_rect, top_pt.ToString() ) );
			}
			mb = right_mb;
			if ( mb != null ) {
				// right_pt is the right item's upper-right corner and bottom_pt the bottom item's
				// lower-left corner, so their X and Y are the box's right and bottom edges.
				right_pt = CalcLogical_LocOffset( indent, mb ) + mb.myLoc_Copy + new MyPoint( mb.myW, 0 );
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}{1}       right: {2}", indent, mb.namedPtr_rect, right_pt.ToString() ) );
			}
			mb = bottom_mb;
			if ( mb != null ) {
				bottom_pt = CalcLogical_LocOffset( indent, mb ) + mb.myLoc_Copy + new MyPoint( 0, mb.myH );
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}{1}      bottom: {2}", indent, mb.namedPtr_rect, bottom_pt.ToString() ) );
			}

			mb = endPt_mb;
			if ( mb != null ) {
				// For a drawn shape the end point is moved from its location to the middle of its
				// moveMe cursor rectangle, and the loop stops at the first such cursor.
				endPt = CalcLogical_LocOffset( indent, mb ) + mb.myLoc_Copy;
				if ( mb is MyDrawnShape ) {
					foreach ( var ca in ( mb as MyDrawnShape ).cursorPts ) {
						if ( ca.cursor == eShapeCursor.moveMe ) {
							endPt.X += ca.rect.X + ( ca.rect.W / 2 );
							endPt.Y += ca.rect.Y + ( ca.rect.W / 2 );
							break;
						}
					}
				}
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}{1} have endPt: {2}", indent, mb.namedPtr_rect, endPt.ToString() ) );
			}

			// The page passed in is replaced by a page read from the anchors; this page's
			// selection list is checked later.
			page = getNonNull( endPt_mb, left_mb )?.Get_myPage( false );
			if ( page == null ) {
				return;
			}

			//     mark
			//         this section, draws the little orange boxes arround the ID
			if ( APP.doSelectShape ) {

				// Each border is drawn at the item's upper-left corner. The right and bottom
				// points are shifted back by the item's width or height because they hold far
				// corners.
				mb = left_mb;
				if ( mb != null ) {
					MyPhysicalView.Renderer_DrawBorder( indent, g, new MyRectangle( left_pt, mb.myRect.ToSize() ), MyColors.DarkOrange, 2, eBorderType.All, mb, new MyPoint() );
				}
				mb = top_mb;
				if ( mb != null ) {
					MyPhysicalView.Renderer_DrawBorder( indent, g, new MyRectangle( top_pt, mb.myRect.ToSize() ), MyColors.DarkOrange, 2, eBorderType.All, mb, new MyPoint() );
				}
				mb = right_mb;
				if ( mb != null ) {
					MyPhysicalView.Renderer_DrawBorder( indent, g, new MyRectangle( right_pt - new MyPoint( mb.myW, 0 ), mb.myRect.ToSize() ), MyColors.DarkOrange, 2, eBorderType.All, mb, new MyPoint() );
				}
				mb = bottom_mb;
				if ( mb != null ) {
					MyPhysicalView.Renderer_DrawBorder( indent, g, new MyRectangle( bottom_pt - new MyPoint( 0, mb.myH ), mb.myRect.ToSize() ), MyColors.DarkOrange, 2, eBorderType.All, mb, new MyPoint() );
				}

				mb = endPt_mb;
				if ( mb != null ) {
					MyPhysicalView.Renderer_DrawBorder( indent, g, new MyRectangle( endPt, mb.myRect.ToSize() ), MyColors.DarkOrange, 2, eBorderType.All, mb, new MyPoint() );
				}
			}


			// These defaults hold unless a leader or line still being placed switches to a thin
			// gray line, or selection turns it red and doubles it.
			int lineWidth = SysConst.kDef_NoteShape_LineWidth;
			MyColor color = MyColors.NoteShapeColor;
			int len = 0;
			if ( left_pt != null || top_pt != null || right_pt != null || bottom_pt != null ) {
				// The box runs from the left item's left edge to the right item's right edge and
				// from the top item's top edge to the bottom item's bottom edge. to_pt starts at
				// its centre.
				rect = new MyRectangle(
						x: left_pt.X,
						y: top_pt.Y,
						w: ( right_pt.X - left_pt.X ),
						h: ( bottom_pt.Y - top_pt.Y ) );
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}   left_actual_pt  {1} ", indent, left_pt?.ToString() ) );
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}    top_actual_pt  {1} ", indent, top_pt?.ToString() ) );
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0}  right_actual_pt  {1} ", indent, right_pt?.ToString() ) );
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0} bottom_actual_pt  {1} ", indent, bottom_pt?.ToString() ) );

				len = ( int )( Math.Sqrt( Math.Pow( ( double )rect.W, 2 ) + Math.Pow( ( double )rect.H, 2 ) ) );

				to_pt = new MyPoint( rect.Center.X, rect.Center.Y );
			}

			if ( ns.type == eNoteType.eBrackTop_leader
					|| ns.type == eNoteType.eBrackBot_leader
					|| ns.type == eNoteType.eEllipse_leader
					|| ns.type == eNoteType.eRectangle_leader ) {
				// A leader needs a box with positive size; an empty or inverted box draws nothing.
				if ( rect == null || rect.W <= 0 || rect.H <= 0 ) {
					return;
				}
				if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0} draw eXXX_leader    endPt_mb {1}   endPt {2}       ns: {3}", indent, endPt_mb?.ToString(), endPt?.ToString(),ns.ToString() ) );

				// With a non-zero activePt the leader runs gray from activePt to the box. It is
				// shortened only at the box end, by the centre-to-edge distance, so it stops on
				// the box border.
				if ( APP.isNonZero( ns.activePt ) ) {
					lineWidth = 1;
					color = MyColors.Gray;
					from_pt = new MyPoint( ns.activePt );

					to_pt = new MyPoint( rect.Center.X, rect.Center.Y );
					int rectLength = getCenterToEdge( indent, rect, from_pt );
					shortenLines( indent, ref from_pt, ref to_pt, 0, rectLength );
					if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0} draw eEllipse_leader temp line  {1} -->> {2}", indent, from_pt.ToString(), rect.Center.ToString() ) );

				} else if ( APP.isNonZero( endPt ) ) {
					int rectLength = 0;
					int endPtLength = 0;
					MyRectangle aRect;

					// For a drawn shape, aRect is the box itself and myRect shares its centre, so
					// rectLength comes out near zero and the line starts at the shape's moveMe
					// point.
					if ( endPt_mb is MyDrawnShape ) {
						from_pt = new MyPoint( endPt.X, endPt.Y );
						aRect = rect;
					} else {
						// Otherwise from_pt is the end item's centre, and aRect is that item's
						// bounds rebuilt around the centre.
						from_pt = CalcLogical_LocOffset( indent, endPt_mb );
						from_pt.X += endPt_mb.myX;
						from_pt.Y += endPt_mb.myY;
						from_pt = from_pt + new MyPoint( mb.myW / 2, mb.myH / 2 );
						aRect = new MyRectangle( from_pt.X - endPt_mb.myW / 2, from_pt.Y - endPt_mb.myH / 2, endPt_mb.myW, endPt_mb.myH );
					}
					to_pt = new MyPoint( rect.Center.X, rect.Center.Y );
					if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0} draw shape.._leader      line  {1} -->> {2}", indent, from_pt.ToString(), to_pt.ToString() ) );

					// This rectangle has the box size and is centred on the box centre.
					MyRectangle myRect = new MyRectangle( to_pt.X - rect.W/2, to_pt.Y - rect.H/2, rect.W, rect.H );

					rectLength = getCenterToEdge( indent, aRect, myRect.Center );
					endPtLength = getCenterToEdge( indent, myRect, aRect.Center );

					// Trims the start by the end item's centre-to-edge length toward the box, and
					// the finish by the box's length toward the item, so the line runs border to
					// border.
					shortenLines( indent, ref from_pt, ref to_pt, rectLength, endPtLength );
				}

			} else if ( ns.type == eNoteType.eLine
					   || ns.type == eNoteType.eLine_arrow
					   || ns.type == eNoteType.eLine_arrows
					   || ns.type == eNoteType.eLine_arc
					   || ns.type == eNoteType.eLine_dash
					   || ns.type == eNoteType.eLine_dash_arrow
					   || ns.type == eNoteType.eLine_dash_arrows ) {
				// With an end item present, the gray line runs from that item's centre to activePt
				// and is trimmed only at the item's edge.
				if ( APP.isNonZero( endPt ) ) {
					lineWidth = 1;
					color = MyColors.Gray;
					from_pt = new MyPoint( endPt.X + endPt_mb.myW / 2, endPt.Y + endPt_mb.myH / 2 );
					to_pt = new MyPoint( ns.activePt );

					MyPoint ul = CalcLogical_LocOffset( indent, endPt_mb ) + endPt_mb.myLoc_Copy;
					MyRectangle rect_mb = new MyRectangle( ul.X, ul.Y, endPt_mb.myW, endPt_mb.myH );

					int rectLength = getCenterToEdge( indent, rect_mb, to_pt );
					shortenLines( indent, ref from_pt, ref to_pt, rectLength, 0 );
					if ( debug_this ) MyDebug.DPrint( Global.sprintf( "{0} here, no target yet:  {1} ", indent, ns.ToString() ) );

				} else {
					bool leftMB_MyDrawnShape = left_mb is MyDrawnShape;
					bool rightMB_MyDrawnShape = top_mb is MyDrawnShape;

					// Otherwise the line joins the centres of left_mb and top_mb. Example: 20×10
					// items at (0,0) and (100,0) have centres (10,5) and (110,5) and edge lengths
					// 10 and 10, so the line runs from (20,5) to (100,5).
					from_pt = CalcLogical_LocOffset( indent, left_mb ) + left_mb.myLoc_Copy;
					MyRectangle leftRect = new MyRectangle( from_pt.X, from_pt.Y, left_mb.myW, left_mb.myH );
					from_pt.X = from_pt.X + left_mb.myW / 2;
					from_pt.Y = from_pt.Y + left_mb.myH / 2;
					to_pt = CalcLogical_LocOffset( indent, top_mb ) + top_mb.myLoc_Copy;
					MyRectangle rightRect = new MyRectangle( to_pt.X, to_pt.Y, top_mb.myW, top_mb.myH );
					to_pt.X = to_pt.X + top_mb.myW / 2;
					to_pt.Y = to_pt.Y + top_mb.myH / 2;

					int leftLength = getCenterToEdge( indent, leftRect, to_pt );
					int rightLength = getCenterToEdge( indent, rightRect, from_pt );

					shortenLines( indent, ref from_pt, ref to_pt, leftLength, rightLength );
				}

			} else {
				// Box types use the same spanning box and skip drawing when it has no positive
				// size.
				rect = new MyRectangle(
						x: left_pt.X,
						y: top_pt.Y,
						w: ( right_pt.X - left_pt.X ),
						h: ( bottom_pt.Y - top_pt.Y ) );
				if ( rect == null || rect.W <= 0 || rect.H <= 0 ) {
					return;
				}
			}
			// A selected shape is drawn red at double width, but only while shape selection is on.
			if ( APP.doSelectShape && page.selectedNoteShape_List.Contains( ns ) ) {
				color = MyColors.Red;
				lineWidth *= 2;
			}
			// Every leader and line case below needs from_pt and to_pt set by the branches above.
			switch ( ns.type ) {
			default:
				return;
			case eNoteType.eBrackTop:
			case eNoteType.eBrackBot:
			case eNoteType.eEllipse:
			case eNoteType.eRectangle:
			case eNoteType.eLineBot:
				DrawNoteShape_base( indent, g, ns, rect, color, lineWidth );
				break;
			case eNoteType.eEllipse_leader:
				DrawNoteShape_base( indent, g, ns, rect, color, lineWidth );
				// The radii are half the box size plus expand_WH_ellipse, so the arrow ends on an
				// ellipse standing off the drawn outline.
				double rx = ( double )( rect.W / 2f ) + expand_WH_ellipse;
				double ry = ( double )( rect.H / 2f ) + expand_WH_ellipse;
				bool my_above = ( from_pt.Y > rect.Center.Y );

				// The angle points from to_pt toward from_pt, which is the direction from the box
				// centre since trimming keeps the points on that line. It is then normalised to
				// the range 0 to 2π.
				double body_theta = -Math.Atan2( ( double )( from_pt.Y - to_pt.Y ), ( double )( from_pt.X - to_pt.X ) );
				if ( body_theta < 0.0 ) {
					body_theta = Math.PI * 2.0 + body_theta;
				}
				// cos(-θ) and sin(-θ) undo the negation, so the arrow end sits on the ellipse on
				// the side facing from_pt. Example: from_pt straight above gives the point ry
				// above the centre.
				to_pt = new MyPoint( rect.Center.X + rx * Math.Cos( -body_theta ), rect.Center.Y + ry * Math.Sin( -body_theta ) );
				MyPhysicalView.Renderer_DrawLine( indent, g, color, lineWidth, from_pt, to_pt );

				MyPhysicalView.Renderer_DrawArrow( indent, g, color, lineWidth, from_pt, to_pt, eEndType.end_arrow_0 );
				break;
			case eNoteType.eRectangle_leader:
				DrawNoteShape_base( indent, g, ns, rect, color, lineWidth );

				MyPoint center_right = new MyPoint( to_pt );

				// deg_theta is the direction of from_pt as a counter-clockwise angle in 0 to 360.
				// trig_tan_deg is the angle of the box's diagonal and marks where one side's
				// sector ends.
				double theta = Math.Atan2( ( double )( from_pt.Y - to_pt.Y ), ( double )( from_pt.X - to_pt.X ) );
				double deg_theta = -Trig.RadianToDegree(theta);
				bool b_above = ( from_pt.Y > rect.Center.Y );
				if ( deg_theta < 0.0 ) {
					deg_theta = 360 + deg_theta;
				}
				double trig_tan = System.Math.Atan( ( double )rect.H / ( double )rect.W );
				double trig_tan_deg = Trig.RadianToDegree( trig_tan );

				if ( trig_tan_deg < 0 ) {
					trig_tan_deg = -trig_tan_deg;

				}
				bool topRight = false;
				bool topLeft = false;
				bool bottomLeft = false;
				bool bottomRight = false;
				// The four sectors pick the side the arrow meets. (d, 180-d] is the top, (180-d,
				// 180+d] the left, (180+d, 360-d] the bottom, and the rest the right. Example: a
				// 100×100 box gives d=45, so from_pt straight above, at 90°, lands on the top.
				if ( trig_tan_deg < deg_theta && deg_theta <= ( 180 - trig_tan_deg ) ) {
					topLeft = true;

				} else if ( ( 180 - trig_tan_deg ) < deg_theta && deg_theta <= ( 180 + trig_tan_deg ) ) {
					bottomLeft = true;

				} else if ( ( 180 + trig_tan_deg ) < deg_theta && deg_theta <= ( 360 - trig_tan_deg ) ) {
					bottomRight= true;
				} else if ( ( 360 - trig_tan_deg ) < deg_theta || deg_theta <= ( trig_tan_deg ) ) {
					topRight = true;
				}
				// to_pt already lies on the box edge, so moving only one coordinate out by
				// expand_H or expand_W sets the arrow end just off that side.
				if ( topLeft ) {
					to_pt.Y = rect.Top - expand_H;
				}
				if ( bottomLeft ) {
					to_pt.X = rect.Left - expand_W;
				}
				if ( bottomRight ) {
					to_pt.Y = rect.Bottom + expand_H;
				}
				if ( topRight ) {
					to_pt.X = rect.Right + expand_W;
				}

				double offSet = to_pt.Y;       //     mark
				if ( APP.isMAC || APP.isIOS ) {
					if(!b_above) offSet += rect.H;
				}

				MyPhysicalView.Renderer_DrawLine( indent, g, color, lineWidth, from_pt, to_pt );

				MyPhysicalView.Renderer_DrawArrow( indent, g, color, lineWidth, from_pt, to_pt, eEndType.end_arrow_0 );
				break;
			case eNoteType.eBrackTop_leader:
				DrawNoteShape_base( indent, g, ns, rect, color, lineWidth );
				// The bracket leader keeps the trimmed X and ends expand_H above the box top.
				MyPoint srcPt = new MyPoint( to_pt );
				srcPt.Y = rect.Top - expand_H;
				MyPhysicalView.Renderer_DrawLine( indent, g, color, lineWidth, from_pt, srcPt );

				MyPhysicalView.Renderer_DrawArrow( indent, g, color, lineWidth, from_pt, srcPt, eEndType.end_arrow_0 );
				break;

			case eNoteType.eBrackBot_leader:
				DrawNoteShape_base( indent, g, ns, rect, color, lineWidth );
				// The bracket leader keeps the trimmed X and ends expand_H below the box bottom.
				MyPoint selfPt = new MyPoint( to_pt );
				selfPt.Y = rect.Bottom + expand_H;
				MyPhysicalView.Renderer_DrawLine( indent, g, color, lineWidth, from_pt, selfPt );

				MyPhysicalView.Renderer_DrawArrow( indent, g, color, lineWidth, from_pt, selfPt, eEndType.end_arrow_0 );
				break;
			case eNoteType.eLine:
				MyPhysicalView.Renderer_DrawLine( indent, g, color, lineWidth, from_pt, to_pt );
				break;
			case eNoteType.eLine_dash:
				// dotted is declared in this section, and later sections only assign it because a
				// switch's sections share one scope; removing this case would leave them without a
				// declaration.
				bool dotted = true;
				MyPhysicalView.Renderer_DrawLine(indent, g, color, lineWidth, from_pt, to_pt, dotted);
				break;
			case eNoteType.eLine_arrow:
				MyPhysicalView.Renderer_DrawLine( indent, g, color, lineWidth, from_pt, to_pt );
				MyPhysicalView.Renderer_DrawArrow( indent, g, color, lineWidth, from_pt, to_pt, eEndType.end_arrow_0 );
				break;
			case eNoteType.eLine_arrows:
				MyPhysicalView.Renderer_DrawLine( indent, g, color, lineWidth, from_pt, to_pt );
				MyPhysicalView.Renderer_DrawArrow( indent, g, color, lineWidth, from_pt, to_pt, eEndType.end_arrow_0 );
				// The arrow is drawn again with the points swapped, so the other end gets one too.
				MyPhysicalView.Renderer_DrawArrow( indent, g, color, lineWidth, to_pt, from_pt, eEndType.end_arrow_0 );
				break;

			case eNoteType.eLine_arc: {
					// Arc height is 50, or 25 on Mac and iOS. Example: 50 gives a 12 left margin
					// (12.5 truncated) and raises the rectangle by 45.
					int arc_h = 50;
					if ( APP.isMAC || APP.isIOS ) arc_h = 25;
					int po1x = ( int )( arc_h * 0.25f );
					int po2x = ( int )( arc_h * 0.9f );
					// The arc's bounding rectangle starts at from_pt and spans to to_pt's X only;
					// to_pt.Y does not affect it.
					MyPhysicalView.Renderer_DrawArc( indent, g, color, lineWidth, new MyRectangle( from_pt.X - po1x, from_pt.Y - po2x, to_pt.X - from_pt.X + po1x, arc_h ), 190, 350 );
				}
				break;
			case eNoteType.eLine_dash_arrow:           //mark  draw with line  
				dotted = true;
				MyPhysicalView.Renderer_DrawLine( indent, g, color, lineWidth, from_pt, to_pt, dotted);
				MyPhysicalView.Renderer_DrawArrow( indent, g, color, lineWidth, from_pt, to_pt, eEndType.end_arrow_0 );
				break;
			case eNoteType.eLine_dash_arrows:           //mark  draw with line #2
				dotted = true;
				MyPhysicalView.Renderer_DrawLine( indent, g, color, lineWidth, from_pt, to_pt, dotted );
				MyPhysicalView.Renderer_DrawArrow( indent, g, color, lineWidth, from_pt, to_pt, eEndType.end_arrow_0 );
				MyPhysicalView.Renderer_DrawArrow( indent, g, color, lineWidth, to_pt, from_pt, eEndType.end_arrow_0 );

				break;
			// This type draws nothing.
			case eNoteType.eLine_arc1:
				return;
			}
			return;
		}


	}
}
	#endregion
