/*
 * Implements a collapsible note docked to the right of an equation cell. The constructor builds
 * the note text, a resize button, two open buttons ('+' for a note with content, '-' for an empty
 * one) and a close button, then loads content parsed from XML. Only the text and close button are
 * attached at first. doOpenClose_onCreate must run once the note has a MyCell parent, because it
 * stores that parent in myParCell, which later open, close and coloring steps use. Opening
 * re-attaches the note with its close button. Closing detaches the note and puts the matching open
 * button on the parent cell. The static myOpen and myClose are the button touch handlers, and they
 * find the note through each button's misc_MyBase.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DebugStuff;
using static DebugStuff.Global;


namespace FenvaTra
	{
	public class MyRowNote : MyStack
		{
      public string SS_NamedPtr { get {return AddLeading_Hex( "RowNote", myInstance );}}
      /// <summary>
      /// Initialized from the static counter, so each note gets the next number starting at 1.
      /// </summary>
      private int    myInstance = instance++;


      public static int instance = 1;
      public MyNoteText					myNoteText;
      public MyRowNoteResizeBut myResizeBut;
      public MyRowButton			myCloseBut;
      public MyRowButton			myOpenBut;
      public MyRowButton			myOpenBut_empty;

      public MyCell myParCell;  //added along w/ do_myOpen and do_myClose because the calls to ClearMyParent and AddChild were causing bypassing of AddChild / RemoveChild (and needed versions) and therefore creating a bunch of needless SA


      public MyRowNote(string indent, string xml, bool enabled) : base( indent, "RN", null, false, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center )
         {
         indent += "MyRowNote(): ";

         isMultiLine = true;               //MyBase override.  allows MyPageDiag to decide if there should be a cursor or not
         _myXmlElement = "my_row_note";

         setPercentage_Width( SysConst.kRowNote_Percentage_W );
         myRect = new MyRectangle( 0, 0, 100, 10 );
         _fixed_MinSize = new MySize( 100, 0 );

         setIsStretched_h();
         setDocked_Right();
         // Half the header button height, truncated to int (for example, 25 gives 12), used for
         // the rectangles of all four buttons.
         int gr = (int) (SysConst.kHeaderButton_H * .5f);

         myNoteText					= new MyNoteText( indent );
         myResizeBut					= new MyRowNoteResizeBut( indent, new MyXml(ML.mo(Entity.LeftRightArrow,"")), "RN_resize", new MyRectangle( gr, gr ), new MyTouches( APP.DoNothing, MyButton.Button_Down, null ) );
         myResizeBut.setDocked_Left();

         // Both open buttons run the same myOpen handler. They differ only in the '+' and '-'
         // glyphs, which tell the user whether the closed note has content.
         myOpenBut					= new MyRowButton		( indent, this, new MyXml(ML.mi('+', "")), "RN_Open", new MyRectangle( gr, gr ), new MyTouches( myOpen, MyButton.Button_Down, null ) );
         myOpenBut.setDocked_Right();

         myOpenBut_empty				= new MyRowButton		( indent, this, new MyXml(ML.mi('-', "")), "RN_Open", new MyRectangle( gr, gr ), new MyTouches( myOpen, MyButton.Button_Down, null ) );
         myOpenBut_empty.setDocked_Right();

         myCloseBut					= new MyRowButton		( indent, this, new MyXml(ML.mo(Entity.lt_, "")), "RN_Close", new MyRectangle( gr, gr ), new MyTouches( myClose, MyButton.Button_Down, null ) );
         myCloseBut.setDocked_Right();

         myCloseBut._myBackgroundColor		= null;
         myOpenBut._myBackgroundColor	= null;

         myNoteText.setIsStretched_h();
         myNoteText.myMargins	= new MySize( SysConst.kDef_Mrg_NoteText_X, 5 );

         _myAttr.no_cursor = true;
         myNoteText._myAttr.no_cursor = true;

         myCloseBut.SetNoCursor_recur( indent );
         myOpenBut.SetNoCursor_recur( indent );
         myOpenBut_empty.SetNoCursor_recur( indent );



         // The touch handlers read misc_MyBase to get back to this note, so every button that can
         // be pressed needs it set.
         myCloseBut.misc_MyBase = this;
         myOpenBut.misc_MyBase = this;
         myOpenBut_empty.misc_MyBase = this;


         myOpenBut	.SetChildren_FontSize( indent, SysConst.kDef_EqLabel_FontSize);
         myOpenBut_empty.SetChildren_FontSize( indent, SysConst.kDef_EqLabel_FontSize);
         myCloseBut	.SetChildren_FontSize( indent, SysConst.kDef_EqLabel_FontSize);

         myAddChild( indent, myNoteText, false );
         myAddChild( indent, myCloseBut, false );

         MyBase mbNote = ML.MakeFromXml(indent,xml);

         MyArrayList<MyBase> contentStack = new MyArrayList<MyBase>();

         // Each child of the parsed wrapper is detached before being collected, so loadContent
         // receives elements with no other parent. When the XML yields nothing or an empty
         // element, one EmptyBox placeholder becomes the content.
         if (mbNote != null && mbNote.Count > 0)
            {
            MyForEach<MyBase>	child				= new MyForEach<MyBase>( mbNote.ChildListToArray() );
            
            while (child.inRange)
               {
               child.current.RemoveMe( indent, false );
               contentStack.Add( child.current );
               child.next();
               }
            }
         else
            contentStack.Add( ML.MakeFromXml(indent, ML.mo(Entity.EmptyBox,"")) );

         myNoteText.loadContent( indent, contentStack );

         isNoteEnabled = enabled;
         }

      public bool isNoteEnabled { get { return _myAttr.enabled; } set { if (APP.Debug_NoteShapes) MyDebug.DPrint_whereFrom(sprintf( "{0}  set isNoteEnabled to:  {1}", namedPtr, value ) ); _myAttr.enabled = value; } }
      /// <summary>
      /// A null attrs does nothing. The flags are tested in order 1 to 5, and only the first set
      /// one is applied: to all three buttons, the note text and the parent cell's row button. This
      /// expects myParCell to be assigned already.
      /// </summary>
      public void          setRowNoteColors(string indent, MyAttrs attrs)
         {
         if (attrs == null) return;

         if (attrs.isColor_1) 
            {
            myOpenBut	._myAttr.setColor_1();	
            myOpenBut_empty._myAttr.setColor_1();	
            myCloseBut	._myAttr.setColor_1();	
            myNoteText	?._myAttr?.setColor_1();
            myParCell.GetChild_myRowButton()?._myAttr.setColor_1();
            return;
            }
         if (attrs.isColor_2) 
            {
            myOpenBut	._myAttr.setColor_2();	
            myOpenBut_empty._myAttr.setColor_2();	
            myCloseBut	._myAttr.setColor_2();	
            myNoteText	?._myAttr?.setColor_2();
            myParCell.GetChild_myRowButton()?._myAttr.setColor_2();
            return;
            }
         if (attrs.isColor_3) 
            {
            myOpenBut	._myAttr.setColor_3();	
            myOpenBut_empty._myAttr.setColor_3();	
            myCloseBut	._myAttr.setColor_3();	
            myNoteText	?._myAttr?.setColor_3();
            myParCell.GetChild_myRowButton()?._myAttr.setColor_3();
            return;
            }
         if (attrs.isColor_4) 
            {
            myOpenBut	._myAttr.setColor_4();	
            myOpenBut_empty._myAttr.setColor_4();	
            myCloseBut	._myAttr.setColor_4();	
            myNoteText	?._myAttr?.setColor_4();
            myParCell.GetChild_myRowButton()?._myAttr.setColor_4();
            return;
            }
         if (attrs.isColor_5) 
            {
            myOpenBut	._myAttr.setColor_5();	
            myOpenBut_empty._myAttr.setColor_5();	
            myCloseBut	._myAttr.setColor_5();	
            myNoteText	?._myAttr?.setColor_5();
            myParCell.GetChild_myRowButton()?._myAttr.setColor_5();
            return;
            }
         }

      /// <summary>
      /// Only the note text is serialized; the buttons are not part of the saved XML.
      /// </summary>
      public static string getXml( string indent, MyRowNote _this_, ML.eGetXml getXml, bool debug_this )
         {
         return ML.getXml( indent + "--RN--", _this_.myNoteText, getXml, debug_this );
         }

      /// <summary>
      /// Records the current parent as myParCell, then opens or closes according to the stored
      /// enabled flag. Passing false skips the autosave on open.
      /// </summary>
      public void doOpenClose_onCreate(string indent)
         {
         myParCell = (MyCell) _myParent;

         if (!isNoteEnabled)
            do_myClose( indent, false );
         else
            do_myOpen( indent, false );
         }

      public string ToString()
         {
         StringBuilder sb = new StringBuilder();
         sb.Append(namedPtr);
         sb.Append("   ");
         sb.Append(myOpenBut.namedPtr);
         sb.Append("   ");
         sb.Append(myNoteText.getXml(""));

         return sb.ToString();
         }

      /// <summary>
      /// o is the touched element. Its enclosing diagram button carries the note in misc_MyBase.
      /// The handler always returns DoNothing, whether or not a note was found.
      /// </summary>
      public static eKeyBehavior myOpen(object o)
         {
         string indent = MyDebug.GetIndent( "myOpen" );
         if (o != null)
            {
            MyDiagButton myDiagBut = (o as MyBase).Get_myDiagButton(false);
            
            MyRowNote rn = (MyRowNote) myDiagBut.misc_MyBase;

            if (rn != null)
               {
               rn.do_myOpen( indent );
               }
            }
         return eKeyBehavior.DoNothing;
         }
      /// <summary>
      /// The note is closed only when it lies in an equation row that has a row note child. The
      /// selected cell is then cleared.
      /// </summary>
      public static eKeyBehavior myClose(object o)
         {
         string indent = MyDebug.GetIndent("myClose");
         if (o != null)
            {
            MyRowNote rn = (MyRowNote) ((o as MyBase).Get_myDiagButton(false)).misc_MyBase;

            if (rn != null)
               {
               MyEqRow myEqRow = rn.Get_myEqRow( false );
               MyRowNote myRowNote = myEqRow?.GetChild_myRowNote();
               if (myEqRow != null && myRowNote != null)
                  {
                  MyPage myPage = rn.Get_myPage( false );
                  rn.do_myClose( indent );
                  APP.setSelected_Cell(indent,null);
                  }
               }
            }
         return eKeyBehavior.DoNothing;
         }
      public void do_myOpen(string indent, bool doAutoSave = true)
         {
         isNoteEnabled = true;

         // Both open buttons are removed because either one may be showing, depending on whether
         // the note was empty when closed.
         myOpenBut	.RemoveMe( indent, false );
         myOpenBut_empty	.RemoveMe( indent, false );

         MyRowButton aButton = myCloseBut;
         
         _myAttr.clrRowColor();

         // The note text and close button take the parent cell's color, using the first of flags 1
         // to 5 that is set. When none is set, both keep their current colors.
         if (myParCell._myAttr.isColor_1) 
            {
            myNoteText	?._myAttr.setColor_1();    //the note needs colors to add the note!
            }
         else if (myParCell._myAttr.isColor_2) 
            {
            myNoteText	?._myAttr.setColor_2();
            }
         else if (myParCell._myAttr.isColor_3) 
            {
            myNoteText	?._myAttr.setColor_3();
            }
         else if (myParCell._myAttr.isColor_4) 
            {
            myNoteText	?._myAttr.setColor_4();
            }
         else if (myParCell._myAttr.isColor_5) 
            {
            myNoteText	?._myAttr.setColor_5();
            }

         if (myParCell._myAttr.isColor_1)       //the note needs colors to add the note!
            {
            aButton		._myAttr.setColor_1();
            }
         else if (myParCell._myAttr.isColor_2) 
            {
            aButton		._myAttr.setColor_2();
            }
         else if (myParCell._myAttr.isColor_3) 
            {
            aButton		._myAttr.setColor_3();
            }
         else if (myParCell._myAttr.isColor_4) 
            {
            aButton		._myAttr.setColor_4();
            }
         else if (myParCell._myAttr.isColor_5) 
            {
            aButton		._myAttr.setColor_5();
            }


         // The note is re-attached under myParCell only when it has no parent. This covers
         // reopening after do_myClose detached it.
         if (!hasParent)
            if (myParCell != null)
               myParCell.myAddChild( indent, this, false );
         
         // The layout is recalculated before the refresh so the cell is drawn at the note's new
         // size.
         MyPage myPage = myParCell?.Get_myPage(false);
         if (myPage != null)
            myPage.CalcSizeLayout( indent, eDebug.Turn_Off );

         APP.RefreshMe(indent, myParCell, false );

         if (doAutoSave) 
            APP.DoAutoSave_Local( indent, Get_myPageDiag(false), "do_myOpen" );
         }




      public MyArrayList<MyBase> getRowNoteMBs( string indent )
         {
         MyArrayList<MyBase> list = new MyArrayList<MyBase>();
         MyCell.getAllMBs_recur( indent, this, list );
         return list;
         }
      /// <summary>
      /// The note's leaves are gathered with getAllMBs_recur. It counts as non-empty when there is
      /// more than one leaf, when the single leaf is neither an empty box nor empty, or when the
      /// parent's equation row has a note shape. Otherwise it is empty, which selects the '-' open
      /// button on close.
      /// </summary>
      public bool isEmptyNote
         {
         get
            {
            MyArrayList<MyBase> list = getRowNoteMBs( "" );

            if (APP.isValid(list,1))
               if (list.Count > 1 || (!list.First().isEmptyBox && !list.First().isEmpty))
                  return false;

            MyEqRow r = myParCell?.Get_myEqRow(false);
            if (r != null)
               if (r.hasNoteShape)
                  return false;

            return true;
            }
         }
      public void do_myClose(string indent, bool doAutoSave = true)
         {
         isNoteEnabled = false;

         // The parent is captured before RemoveMe detaches the note, because after that call the
         // parent can no longer be read from it.
         myParCell = (MyCell) _myParent;

         myOpenBut	.RemoveMe( indent, false );
         myOpenBut_empty	.RemoveMe( indent, false );

         RemoveMe    ( indent, false );

         MyRowButton aButton = null;

         // isEmptyNote still works after detaching: it reads the note's own children and
         // myParCell, which was captured above.
         if (isEmptyNote)
            {
            myParCell.myAddChild( indent, myOpenBut_empty, false );
            aButton = myOpenBut_empty;
            }
         else
            {
            myParCell.myAddChild( indent, myOpenBut, false );
            aButton = myOpenBut;
            }

         if (myParCell._myAttr.isColor_1)       //the note needs colors to add the note!
            {
            aButton		._myAttr.setColor_1();
            }
         else if (myParCell._myAttr.isColor_2) 
            {
            aButton		._myAttr.setColor_2();
            }
         else if (myParCell._myAttr.isColor_3) 
            {
            aButton		._myAttr.setColor_3();
            }
         else if (myParCell._myAttr.isColor_4) 
            {
            aButton		._myAttr.setColor_4();
            }
         else if (myParCell._myAttr.isColor_5) 
            {
            aButton		._myAttr.setColor_5();
            }


         MyPage myPage = myParCell?.Get_myPage(false);
         if (myPage != null)
            myPage.CalcSizeLayout( indent, eDebug.Turn_Off );

         APP.RefreshMe(indent, myParCell, false );
         APP.DoAutoSave_Local( indent, null, "do_myClose" );
         }
      }
	}
