/*
 * Turns XML strings into the shape's graph-equation and grid-point data, builds a straight-line
 * shape from percentage endpoints, maps small palette indices to colours and stroke widths, and
 * creates the rows of format buttons for free drawing and for lines. ParseGraphEqs and
 * ParseGridPts both replace the free-draw and adjustable-corner point lists with new empty lists
 * before reading, so calling either one discards points gathered earlier. Each button builder
 * creates MyShapeButton objects wired to touch handlers, adds them as children, gives each the
 * fixed square size SysConst.kDef_ShapeButton_WH with skipCalc_XY set, and ends by calling
 * setupSelectedStuff. The cur* properties read and write stored index numbers, and the public
 * getters translate them through getColor_From and getThick_From.
 */
using System;
using System.Windows;
using static DebugStuff.Global;
using DebugStuff;
using System.Collections.Generic;
using System.Xml;
using static TMA_Cloud.CloudML;
using TMA_Cloud;

namespace FenvaTra
{
   public partial class MyDrawnShape : MyStack
   {
      /// <summary>
      /// Reads an "eq_list" element whose "obj" children each give equation markup, a colour number
      /// and a line number, and passes each one to graphEq_List__Add; only a shape in eGrid mode
      /// collects anything, though the point lists are reset in every mode.
      /// </summary>
      public void ParseGraphEqs (string indent, string list_xml)
      {
         bool trace = false;
         // Both point lists are replaced before any check, so even empty or invalid input leaves
         // them empty afterwards.
         gridPoint_FreeDraw_List = new MyArrayList<MyPoint_Rel> ();
         gridPoint_AdjCorners_List = new MyArrayList<MyPoint_Rel> ();
         try {
            if (list_xml != null && list_xml != "") {
               if (trace) {
                  MyDebug.DPrint (Global.sprintf ("{0} list_xml: '{1}'", indent, list_xml));
               }
               var list = CloudML.Get_XmlDocElement (indent, list_xml);
               // A null element or one with no children ends parsing here, after the lists have
               // already been reset.
               if (list == null || list.HasChildNodes == false) {
                  MyDebug.DPrint (Global.sprintf ("{0}must have one child here            list: '{1}'", indent, list_xml));
                  return;
               }
               // Shapes in any other mode skip the equation list entirely.
               if (myShape == MyBase.eDrawMode_Shape.eGrid) {
                  if (list.HasChildNodes && list.LocalName == "eq_list") {
                     foreach (XmlNode node in list) {
                        if (node.LocalName == "obj") {
                           string eqXml = "";
                           // Defaults used when an "obj" lacks the matching child: colour number 1
                           // and line number 2.
                           int color = 1;
                           int line = 2;
                           foreach (XmlNode child in node) {
                              switch (child.LocalName) {
                                 case "eq_xml":
                                    // InnerXml keeps the child's markup intact, so the equation
                                    // XML is passed on as markup rather than flattened text.
                                    eqXml = child.InnerXml;
                                    break;
                                 case "color":
                                    color = getInteger (indent, child.InnerText);
                                    break;
                                 case "line":
                                    line = getInteger (indent, child.InnerText);
                                    break;
                                 // Unknown child elements are ignored rather than rejected.
                                 default:
                                    break;
                              }
                           }
                           // Called once per "obj" even when it had no "eq_xml" child, in which
                           // case the equation string is empty.
                           graphEq_List__Add (indent ,eqXml, color, line);
                        }
                     }
                  }
               }
            } else {
               MyDebug.DPrint (Global.sprintf ("{0}invalid grid point list xml: {1}", indent, list_xml));
            }
         } catch (Exception ex) {
            // Any exception is logged and swallowed, so the caller gets no signal and the lists
            // keep whatever was added before the failure.
            DumpException_no_Assert (ex, "");
         }
      }

      /// <summary>
      /// Reads a "list" element of "obj" entries holding "x,y" point text; the first entries, up to
      /// a count set by the shape mode, become adjustable corners and the rest go to the free-draw
      /// list.
      /// </summary>
      public void ParseGridPts (string indent, string list_xml)
      {
         bool trace = false;
         gridPoint_FreeDraw_List = new MyArrayList<MyPoint_Rel> ();
         gridPoint_AdjCorners_List = new MyArrayList<MyPoint_Rel> ();
         try {
            if (list_xml != null && list_xml != "") {
               if (trace) {
                  MyDebug.DPrint (Global.sprintf ("{0} list_xml: '{1}'", indent, list_xml));
               }
               var list = CloudML.Get_XmlDocElement (indent, list_xml);
               if (list == null || list.HasChildNodes == false) {
                  MyDebug.DPrint (Global.sprintf ("{0}must have one child here            list: '{1}'", indent, list_xml));
                  return;
               }
               // Corner count by mode: 4 for eRect_Adj, 3 for eTri_Adj, eArc, eArcCircle and
               // eAngle_Adj, and 0 for every other mode, which sends all points to free draw.
               int corners = 0;
               if (myShape == MyBase.eDrawMode_Shape.eRect_Adj) {
                  corners = 4;
               }
               if (myShape == MyBase.eDrawMode_Shape.eTri_Adj) {
                  corners = 3;
               }
               if (myShape == MyBase.eDrawMode_Shape.eArc) {
                  corners = 3;
               }
               if (myShape == MyBase.eDrawMode_Shape.eArcCircle) {
                  corners = 3;
               }
               if (myShape == MyBase.eDrawMode_Shape.eAngle_Adj) {
                  corners = 3;
               }
               if (list.HasChildNodes) {
                  if (list.LocalName == "list") {
                     // Each string produced for an "obj" element is parsed again on its own, and
                     // its child nodes supply the point text.
                     var contacts_list = xCloud.BuildStrsFromListOf (indent, "obj", list);
                     // index counts "obj" entries, not child nodes, so every child of one entry is
                     // routed the same way.
                     int index = 0;
                     foreach (string strP in contacts_list) {
                        int indX = 0;
                        int indY = 0;
                        var xmlEntry = Get_XmlDocElement (indent, strP);
                        foreach (XmlNode child in xmlEntry) {
                           string PtStr = child.InnerText;
                           if (trace) {
                              MyDebug.DPrint (Global.sprintf ("{0}grid point string: {1}", indent, PtStr));
                           }
                           // Splits at the first comma: "12,34" gives strX "12" and strY "34";
                           // text with no comma makes IndexOf return -1, Remove throws, and the
                           // outer catch ends parsing with the points read so far kept.
                           string strX = PtStr.Remove (PtStr.IndexOf (","));
                           string strY = PtStr.Remove (0, PtStr.IndexOf (",") + 1);
                           // Convert.ToInt32 throws on non-numeric text or values outside the int
                           // range, which also ends parsing through the catch below.
                           indX = Convert.ToInt32 (strX);
                           indY = Convert.ToInt32 (strY);
                           // With eRect_Adj (corners 4), entries 0 to 3 become corners and entry 4
                           // onward goes through gridPt_FreeDrawListAdd.
                           if (index < corners) {
                              gridPoint_AdjCorners_List.Add (new MyPoint_Rel (indX, indY));
                           } else {
                              gridPt_FreeDrawListAdd (indent, new MyPoint_Rel (indX, indY));
                           }
                        }
                        // Advanced once per entry after all its children are handled, so a corner
                        // entry with several children still uses up a single corner slot.
                        index++;
                     }
                  } else {
                     // A root element with any name other than "list" is only logged, and the
                     // lists stay empty.
                     MyDebug.DPrint (Global.sprintf ("{0}invalid contact string: {1}", indent, list.LocalName));
                  }
               }
            } else {
               MyDebug.DPrint (Global.sprintf ("{0}invalid grid point list xml: {1}", indent, list_xml));
            }
         } catch (Exception ex) {
            // Exceptions are logged without rethrowing, as in ParseGraphEqs.
            DumpException_no_Assert (ex, "");
         }
      }

      /**************************************************************************************/
      public MyDrawnShape (string indent, MyBase owner, MyPoint_Rel PtStart, MyPoint_Rel PtEnd, int width, MyColor color) :     
         base (indent, getShapeStr (MyBase.eDrawMode_Shape.eLine), null, true, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center)
      {
         // The width, colour and endpoint arguments must already be filled in by the caller; these
         // assertions report a missing value but do not stop the assignments below.
         MyDebug.DoAssert (width != 0, "must have width here, check xml style");
         MyDebug.DoAssert (color != null, "must have color here, check xml style");
         MyDebug.DoAssert (color.Equals (MyColors.Clear) == false, "must have non-clear color here, check xml style");
         MyDebug.DoAssert (PtStart != null, "must have start point here, check xml style");
         MyDebug.DoAssert (PtEnd != null, "must have start point here, check xml style");
         // The base constructor was given the eLine shape string, and the mode is set to match it.
         myShape = MyBase.eDrawMode_Shape.eLine;   // could be a grid shap
         setmyOwner (indent, owner);
         // Width and colour go into the override fields, not through the palette index properties
         // further down.
         StrokeWidth_override = width;
         StrokeColor_override = color;
         isVisible = true;
         // Endpoints are stored as percentages of the owner's area, and the stored references are
         // the caller's own point objects.
         PtPct_Start = PtStart;
         PtPct_End = PtEnd;
         // Only the upper bound of 100 is checked; negative coordinates pass without a report.
         if (PtPct_End.X > 100 || PtPct_End.Y > 100 ||
             PtPct_Start.X > 100 || PtPct_Start.Y > 100) {
            MyDebug.DPrint_whereFrom (Global.sprintf ("DrawnLine constructor: {0}   start: {1}   end: {2}", Dynamics.NamedPtr_rect (myOwner), PtPct_Start.ToString (), PtPct_End.ToString ()));
            MyDebug.DoAssert (false, "Can't have lines > 100% ");
         }
         myRect.owner = this;    // this really shouldn't be set this way - CODE SMELL CODE SMELL - the others, like inepts or radio need to worry about this (this because this is a throw away class) (again CODE SMELL)
      }
      /// <summary>
      /// Pads grid X and W right-aligned to four characters and Y and H left-aligned, so values
      /// line up in debug output.
      /// </summary>
      public string getShapeGrid ()
      {
         return Global.sprintf ("grid_x:y {0,4}:{1,-4} w:h {2,4}:{3,-4}        ",
                                   getGrid_X, getGrid_Y, getGrid_W, getGrid_H);
      }

      public string NamedPtr {
         // Builds a label from the word "Shape" and the instance number in hex for debug printing.
         get { return Global.AddLeading_Hex ("Shape", LB_myInstanceNumber); }
      }

      public string ToString ()
      {
         string str;
         // When myStart is set the text describes the shape by its attached start and end objects;
         // otherwise it prints the percentage endpoints, with "-null-" for a missing one.
         if (myStart != null) {
            str = Global.sprintf ("{0} {1}  from/to {2} ==>> {3}    width: {4}   color {5}    {6}",
                                  Dynamics.NamedPtr (this), Dynamics.NamedPtr (myOwner), Dynamics.NamedPtr (myStart), Dynamics.NamedPtr (myEnd),
                                            StrokeWidth, StrokeColor.ToString (), myShape);
         } else {
            str = Global.sprintf ("{0} {1} from/to {2}/{3}    width: {4}   color {5}    {6}  {7}",
                                  Dynamics.NamedPtr (this), Dynamics.NamedPtr (myOwner),
                                  PtPct_Start != null ? PtPct_Start.ToString () : "-null-",
                                  PtPct_End != null ? PtPct_End.ToString () : "-null-",
                                            StrokeWidth, StrokeColor?.ToString (),
                                            myShape, cursorTouched?.ToString ());
         }
         return str;
      }

      /// <summary>
      /// Returns the palette colour at index num; any index outside the palette, negative or too
      /// large, falls back to entry 0, so with seven entries an index of 7 gives the first colour.
      /// </summary>
      public static MyColor getColor_From (int num)
      {
         if (num < 0 || num >= ShapeColorList.Length) {
            num = 0;  // default to first in list
         }
         return ShapeColorList [num].color;
      }
      /// <summary>
      /// Maps thickness choices 1 to 4 to a stroke width that depends on the platform; 0, negative
      /// or larger values take the thinnest width for that platform.
      /// </summary>
      public static int getThick_From (int num)
      {
         // line thickness is in device pixles
         if (APP.isMAC) {
            // On Mac the widths are 1, 2, 4 and 6, so choice 3 gives 4.
            switch (num) {
               case 1:
                  return 1;
               case 2:
                  return 2;
               case 3:
                  return 4;
               case 4:
                  return 6;
               default:
                  return 1;
            }
         } else if (APP.isIOS) {
            // On iOS the choice number is itself the width, 1 to 4.
            switch (num) {
               case 1:
                  return 1;
               case 2:
                  return 2;
               case 3:
                  return 3;
               case 4:
                  return 4;
               default:
                  return 1;
            }
         } else {
            // Every other platform doubles the choice, so choice 3 gives 6 and an unknown choice
            // gives 2.
            switch (num) {
               case 1:
                  return 2;
               case 2:
                  return 4;
               case 3:
                  return 6;
               case 4:
                  return 8;
               default:
                  return 2;
            }
         }
      }
      /// <summary>
      /// Same bounds rule as getColor_From, but returns the palette entry's glyph entity instead of
      /// its colour; the button builders use these entities as colour swatches.
      /// </summary>
      public static ML.EntityPair getColorInt_From (int num)
      {
         if (num < 0 || num >= ShapeColorList.Length) {
            num = 0;  // default to first in list
         }
         return ShapeColorList [num].ent;
      }
      /// <summary>
      /// Width in device pixels for lines, taken from the stored thickness choice.
      /// </summary>
      public int curLine_Thick {
         get { return getThick_From (curLine_ThickNum); }
      }
      public MyColor curLine_Color {
         get { return getColor_From (curLine_ColorNum); }
      }
      /// <summary>
      /// Same conversions for free drawing, which keeps its own stored colour and thickness choices
      /// apart from the line ones.
      /// </summary>
      public int curFD_Thick {
         get { return getThick_From (curFD_ThickNum); }
      }
      public MyColor curFD_Color {
         get { return getColor_From (curFD_ColorNum); }
      }






      /// <summary>
      /// These properties only hold index numbers; reading and writing go through the get/set
      /// members for free-draw and shape style.
      /// </summary>
      int curFD_ColorNum {
         get { return getFree_draw_color; }
         set { setFree_draw_color (value); }
      }
      int curFD_ThickNum { 
         get { return getFree_draw_thick; }
         set { setFree_draw_thick (value); }
      }
      int curFD_DashNum {
         get { return getFree_draw_dash; }
         set { setFree_draw_dash (value); }
      }

      int curLine_ThickNum {
         get { return getShape_thick; }
         set { setShape_thick (value); }
      }
      /// <summary>
      /// curLine_ColorNum and curLine_DashNum are public while the line thickness choice is
      /// private, so outside code can set line colour and dash but not thickness through these.
      /// </summary>
      public int curLine_ColorNum {
         get { return getShape_color; }
         set { setShape_color (value); }
      }
      public int curLine_DashNum {
         get { return getShape_dash; }
         set { setShape_dash (value); }
      }

      /// <summary>
      /// Builds the free-draw tool row: four tool buttons, four thickness buttons, seven colour
      /// buttons and three dash buttons, all sharing one rectangle object and each bound to its own
      /// touch handler.
      /// </summary>
      public void addFDButtons (string indent)
      {
         FD_ThickList = new MyLinkedList<MyShapeButton> ("");
         FD_ColorList = new MyLinkedList<MyShapeButton> ("");
         FD_ButtonList = new MyLinkedList<MyShapeButton> ("");
         int width  = SysConst.kDef_ShapeButton_WH;
         int height = SysConst.kDef_ShapeButton_WH;
         // One rectangle is passed to every button, each sized kDef_ShapeButton_WH square at the
         // origin; the size is fixed again explicitly after the buttons are added.
         var btnRect = new MyRectangle (0, 0, width, height);

         // Each assignment inside the Add call also keeps the button in its own field, so the
         // pencil, eraser, brush and format buttons can be reached later by name.
         FD_ButtonList.Add (myBut_FD =new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Pencil, ""), "")),
                                                   btnRect, 
                                                   new MyTouches (myBut_FreeDraw)));
         FD_ButtonList.Add (myBut_FD_Eraser = new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Eraser, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FreeDraw_erase)));
         FD_ButtonList.Add (myBut_FD_Clr = new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Brush, ""), "")), 
                                                   btnRect,
                                                   new MyTouches(myBut_FreeDraw_Clr)));
         FD_ButtonList.Add (myBut_FD_Format = new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Pencil_1, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Format_)));

         // Thickness buttons 1 to 4 line up with the choices that getThick_From understands.
         FD_ThickList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Thick_1, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Thick_1)));
         FD_ThickList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Thick_2, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Thick_2)));
         FD_ThickList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Thick_3, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Thick_3)));
         FD_ThickList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Thick_4, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Thick_4)));

         // Colour buttons use palette entries 0 to 6, so ShapeColorList must have at least seven
         // entries or this indexing throws.
         FD_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[0].ent, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Color_0)));
         FD_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[1].ent, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Color_1)));
         FD_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[2].ent, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Color_2)));
         FD_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[3].ent, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Color_3)));
         FD_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[4].ent, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Color_4)));
         FD_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[5].ent, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Color_5)));
         FD_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[6].ent, ""), "")), 
                                                   btnRect,
                                                   new MyTouches (myBut_FD_Color_6)));

         // FD_DashList is appended to here, not created, so it must already exist when this method
         // runs.
         FD_DashList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.LineNotDashed, ""), "")), btnRect,
                                                   new MyTouches (myBut_FD_Dash_0)));
         FD_DashList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.LineDashed, ""), "")), btnRect,
                                                   new MyTouches (myBut_FD_Dash_1)));
         FD_DashList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.LineDotted, ""), "")), btnRect,
                                                   new MyTouches (myBut_FD_Dash_2)));

         // Children are added before sizing; the later loops adjust buttons that are already
         // attached.
         foreach (MyShapeButton child in FD_ButtonList) {
            myAddChild (indent, child, false);
         }
         foreach (MyShapeButton child in FD_ColorList) {
            myAddChild (indent, child, false);
         }
         foreach (MyShapeButton child in FD_ThickList) {
            myAddChild (indent, child, false);
         }
         foreach (MyShapeButton child in FD_DashList) {
            myAddChild (indent, child, false);
         }

         // skipCalc_XY and the fixed size keep layout from moving or resizing these buttons; tool
         // buttons get no border settings, unlike the option rows below.
         foreach (var child in FD_ButtonList) {
            child.skipCalc_XY = true;
            child.Set_fixed_Size (indent, width, height);
            child.SetChildSingleNodeSize (indent, null, null);
         }
         foreach (var child in FD_ThickList) {
            child.skipCalc_XY = true;
            child.Set_fixed_Size (indent, width, height);
            child.SetChildSingleNodeSize (indent, null, null);
            // Selection rows get a border type applied, separating them visually from the tool
            // buttons.
            child.setBorderType (eBorderType.All, eBorderType.none, eBorderType.none, eBorderType.none);
         }
         foreach (var child in FD_ColorList) {
            child.skipCalc_XY = true;
            child.Set_fixed_Size (indent, width, height);
            child.SetChildSingleNodeSize (indent, null, null);
            child.setBorderType (eBorderType.All, eBorderType.none, eBorderType.none, eBorderType.none);
         }
         foreach (var child in FD_DashList) {
            child.skipCalc_XY = true;
            child.Set_fixed_Size (indent, width, height);
            child.SetChildSingleNodeSize (indent, null, null);
            child.setBorderType (eBorderType.All, eBorderType.none, eBorderType.none, eBorderType.none);
         }

         // The format button was already sized in the first loop because it is in FD_ButtonList;
         // this repeats the sizing for it alone.
         if (myBut_FD_Format != null) {
            myBut_FD_Format?.Set_fixed_Size (indent, width, height);
            myBut_FD_Format?.SetChildSingleNodeSize (indent, null, null);
            myBut_FD_Format.skipCalc_XY = true;
         }
         // The icon update, hiding the format rows and the selection setup run only after every
         // button exists and is sized.
         do_FD_Icon (indent);
         // The format rows start hidden, passing false to FD_turnFormatButtons.
         FD_turnFormatButtons ("", false);
         setupSelectedStuff (indent, false);
      }

      /// <summary>
      /// Builds the line format controls: one settings button plus four thickness and seven colour
      /// buttons, wired to the line handlers rather than the free-draw ones.
      /// </summary>
      public void addShapeFormatButtons (string indent)
      {
         int width = SysConst.kDef_ShapeButton_WH;
         int height = SysConst.kDef_ShapeButton_WH;
         var btnRect = new MyRectangle (0, 0, width, height);

         // The format button is added as a child on its own, not through a list, so its sizing is
         // done separately further down.
         myBut_Line_Format = new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Settings, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Format_));

         Line_ThickList = new MyLinkedList<MyShapeButton> ("");
         Line_ThickList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Thick_1, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Thick_1)));
         Line_ThickList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Thick_2, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Thick_2)));
         Line_ThickList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Thick_3, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Thick_3)));
         Line_ThickList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.Thick_4, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Thick_4)));

         // The colour row again indexes ShapeColorList entries 0 to 6.
         Line_ColorList = new MyLinkedList<MyShapeButton> ("");
         Line_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[0].ent, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Color_0)));
         Line_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[1].ent, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Color_1)));
         Line_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[2].ent, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Color_2)));
         Line_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[3].ent, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Color_3)));
         Line_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[4].ent, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Color_4)));
         Line_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[5].ent, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Color_5)));
         Line_ColorList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (ShapeColorList[6].ent, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Color_6)));

         myAddChild (indent, myBut_Line_Format, false);
         foreach (MyShapeButton child in Line_ThickList) {
            myAddChild (indent, child, false);
         }
         foreach (MyShapeButton child in Line_ColorList) {
            myAddChild (indent, child, false);
         }

         foreach (var child in Line_ThickList) {
            child.skipCalc_XY = true;
            child.Set_fixed_Size (indent, width, height);
            child.SetChildSingleNodeSize (indent, null, null);
            child.setBorderType (eBorderType.All, eBorderType.none, eBorderType.none, eBorderType.none);
         }
         foreach (var child in Line_ColorList) {
            child.skipCalc_XY = true;
            child.Set_fixed_Size (indent, width, height);
            child.SetChildSingleNodeSize (indent, null, null);
            child.setBorderType (eBorderType.All, eBorderType.none, eBorderType.none, eBorderType.none);
         }

         // The null check is always true here, since the button was just created above.
         if (myBut_Line_Format != null) {
            myBut_Line_Format?.Set_fixed_Size (indent, width, height);
            myBut_Line_Format?.SetChildSingleNodeSize (indent, null, null);
            myBut_Line_Format.skipCalc_XY = true;
         }
         do_Line_Icon (indent);
         // A graph-equation box shows its format button right away; other shapes leave its
         // visibility to later code.
         if (isGraphEquationBox) {
            myBut_Line_Format.MySetIsVisible (indent, true);
         }
         // The thickness and colour rows start hidden, passing false to Line_turnFormatButtons.
         Line_turnFormatButtons ("", false);
         setupSelectedStuff (indent, false);
      }

      /// <summary>
      /// Builds the dash row for lines: three dash styles, plus four arrow styles when withArrows
      /// is true, giving seven buttons.
      /// </summary>
      public void addShapeDashButtons (string indent, bool withArrows = false)
      {
         int width = SysConst.kDef_ShapeButton_WH;
         int height = SysConst.kDef_ShapeButton_WH;
         var btnRect = new MyRectangle (0, 0, width, height);

         // Line_DashList is replaced with a new list, so a second call drops the earlier buttons
         // from the list but not from the children already added.
         Line_DashList = new MyLinkedList<MyShapeButton> ("");
         Line_DashList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.LineNotDashed, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Dash_0)));
         Line_DashList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.LineDashed, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Dash_1)));
         Line_DashList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.LineDotted, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Dash_2)));
         // The arrow buttons share the list and sizing of the dash buttons, so they appear and
         // behave as one row.
         if (withArrows) {
            Line_DashList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.LineNote, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Arrow_0)));
            Line_DashList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.LineNote_ArrowStart, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Arrow_1)));
            Line_DashList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.LineNote_ArrowEnd, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Arrow_2)));
            Line_DashList.Add (new MyShapeButton (indent, new MyXml (ML.mrow (ML.mo (Entity.LineNote_Arrows, ""), "")), btnRect,
                                                            new MyTouches (myBut_Line_Arrow_3)));
         }

         foreach (MyShapeButton child in Line_DashList) {
            myAddChild (indent, child, false);
         }

         foreach (var child in Line_DashList) {
            child.skipCalc_XY = true;
            child.Set_fixed_Size (indent, width, height);
            child.SetChildSingleNodeSize (indent, null, null);
            child.setBorderType (eBorderType.All, eBorderType.none, eBorderType.none, eBorderType.none);
         }
         // Resets the stored dash choice to 0, the plain undashed style, through setShape_dash
         // before the selection state is set up.
         curLine_DashNum = 0;
         setupSelectedStuff (indent, false);
      }
   }
}
