/*
 * Edits a text field through its attached MyControl_TextBox, which must be set before any handler
 * runs. The arrow, Home and End handlers read the caret and text from the control. With shift,
 * they toggle or set selection on the MyNode characters in the control's text stack, then move the
 * caret with mySetCursor. Delete and backspace rebuild the string without one character. Insert
 * splices an element's inner text at the caret and passes the result to the view's text box
 * control. Edits pass their new text and caret to mySet_Text, and exceptions are dumped, not
 * rethrown.
 */
using System;
using System.Linq;
using System.Windows.Forms;   // for the cursor definition
using DebugStuff;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;

namespace FenvaTra
	{
	public class MyTextBox : MyTextField
      {
      public static int instanceCtr = 1;

      public string SS_NamedPtr { get {return AddLeading_Hex( DrawMode_Shape__TextBox, myInstance );}}
      private int    myInstance;
      public MyForms.MyControl_TextBox myControl_TextBox;


      public MyTextBox(string indent, MyRectangle rect, eHorzAlign horz = eHorzAlign.Left) : base( indent += "TextBox: ", "textBox" )
			{
			myType.SetBit( bClassType.myCell );
         if (!Dynamics.is_MyStack_Type(this))
            MyAssert_.DoAssert_("This dynamic thing fails in a macbook.  Therefore every class derived from MyStack must be included);");

         myRect = rect;
			}

      public string GetMyString()
         {
         return ML.myInnerText(  "----", this);
         }
      public string GetMyString(string indent)
         {
         return ML.myInnerText(indent, this);
         }
      /// <summary>
      /// For a password box the control's hiddenText is returned in place of the inner text, so
      /// edits work on the hidden characters. nodes is filled by myInnerText.
      /// </summary>
      public string GetMyString(string indent, ref MyLinkedList<MyNode> nodes)
         {
         string rv = ML.myInnerText(indent, this, ref nodes);
         
         if (rv.Contains("*"))
            {
            int nodesCount = nodes.Count;
            int lng = rv.Length;
            }

         if (myControl_TextBox != null)
            if (myControl_TextBox.isPasswordTB)
               rv = myControl_TextBox.hiddenText;

         return rv;

         }
      /// <summary>
      /// Nothing moves when the text is not valid. With shift, the character at caret-1, the one
      /// being passed, is toggled. For example, caret 3 toggles index 2, and the cursor goes to 2.
      /// </summary>
      public void HandleKeystroke_Left( string indent, bool shifted = false)
         {
         MyForms.MyControl_TextBox ctrl = myControl_TextBox;
            
         int caret = ctrl.getCurrentCaret(indent);
         string text = ctrl.myText;
         DPrint(sprintf( "{0}current caret: {1}   text '{2}'", indent, caret, text ));
            
         if (APP.isValid( text ))
            {
            MyStack myTextStack = ctrl.getTextStack();
            if (shifted)
               if (myTextStack != null)
                  if (caret > 0)
                     {
                     MyNode n1 = (MyNode) myTextStack.ChildAt(caret - 1);
                     if (n1.isSelected) 
                        n1.clrIsSelected();           //configured to just deselect the letter being passed.
                     else              
                        n1.setIsSelected();           //configured to just select the letter being passed (other end selected by mousedown)
                     }
            ctrl.mySetCursor(indent, --caret);
            }
         }
      public void HandleKeystroke_Right( string indent, bool shifted = false )
         {
         MyForms.MyControl_TextBox ctrl = myControl_TextBox;
            
         int caret = ctrl.getCurrentCaret(indent);
         string text = ctrl.myText;
         DPrint(sprintf( "{0}current caret: {1}   text '{2}'", indent, caret, text ));

         // The caret moves right even when the text is empty. For a shifted move, only the
         // character just passed, left of the new caret index, is toggled.
         caret += 1;
         if (APP.isValid( text ))
            {
            MyStack myTextStack = ctrl.getTextStack();
            if (shifted)
               if (myTextStack != null)
                  if (caret <= myTextStack.Count)
                     {
                     MyNode n1 = (MyNode) myTextStack.ChildAt(caret - 1);
                     if (n1.isSelected) 
                        n1.clrIsSelected();           //configured to just deselect the letter being passed.
                     else              
                        n1.setIsSelected();           //configured to just select the letter being passed (other end selected by mousedown)
                     }
            }
         ctrl.mySetCursor(indent, caret);
         }
      /// <summary>
      /// Walks from caret-1 down to index 0, selecting each character when shifted. For example,
      /// caret 3 selects indices 2, 1 and 0. The loop leaves caret at -1, which is the value passed
      /// to mySetCursor. With invalid text, the caret is set back unchanged.
      /// </summary>
      public void HandleKeystroke_Home( string indent, bool shifted = false )
         {
         MyForms.MyControl_TextBox ctrl = myControl_TextBox;
            
         int caret = ctrl.getCurrentCaret(indent);
         string text = ctrl.myText;
         DPrint(sprintf( "{0}current caret: {1}   text '{2}'", indent, caret, text ));

         if (APP.isValid( text ))
            {
            MyStack myTextStack = ctrl.getTextStack();
            caret--;
            if (myTextStack != null)
               if (caret >= 0)
                  { while (caret >= 0)
                     {
                     MyNode n1 = (MyNode) myTextStack.ChildAt(caret--);
                     if (shifted) 
                        n1.setIsSelected();
                     }
                  }
            }
         ctrl.mySetCursor(indent, caret);
         }
      /// <summary>
      /// Walks from the caret to the last character, selecting each when shifted. For example,
      /// caret 1 with 4 characters selects indices 1, 2 and 3, and the caret ends at 4. An invalid
      /// text leaves it unchanged.
      /// </summary>
      public void HandleKeystroke_End(string indent, bool shifted = false)
         {
         MyForms.MyControl_TextBox ctrl = myControl_TextBox;
            
         int caret = ctrl.getCurrentCaret(indent);
         string text = ctrl.myText;
         DPrint(sprintf( "{0}current caret: {1}   text '{2}'", indent, caret, text ));

         if (APP.isValid( text ))
            {
            MyStack myTextStack = ctrl.getTextStack();
            if (myTextStack != null)
               if (caret < myTextStack.Count )
                  { while (caret < myTextStack.Count)
                     {
                     MyNode n1 = (MyNode) myTextStack.ChildAt(caret++);
                     if (shifted) 
                        n1.setIsSelected();
                     }
                  }
            }
         ctrl.mySetCursor(indent, caret);
         }
      /// <summary>
      /// Backspace removes the character before the caret, and delete removes the one at it. With
      /// "abc" and caret 2, backspace drops index 1, giving "ac" with caret 1. Delete drops index
      /// 2, giving "ab" with caret 2. Backspace at caret 0 makes the index negative, so nothing is
      /// changed. A caret at or past the end removes nothing, but the text is still set again.
      /// </summary>
      public void doDelete( string indent, bool backspace )
         {
         try 
            {
            MyLinkedList<MyNode> nodes = null;

            string text = GetMyString( indent, ref nodes );

            int caret = myControl_TextBox.getCurrentCaret( indent );
            DPrint_whereFrom(sprintf( "{0}caret: {1}   {2}   '{3}'", indent, caret, (backspace ? "backspace" : "delete"), text ));
            if (backspace)
               caret--;

            char[] charText = text.ToCharArray();

            string newStr = "";

            if (caret >= 0) 
               {
               int iii = 0;
               foreach (char c in charText)
                  {
                  if (iii++ != caret)
                     newStr += c;
                  }

               // An emptied box is given a single space with caret 1. Insert treats that single
               // space as an empty box.
               if (newStr == "")
                  {
                  newStr = " ";
                  caret = 1;
                  }

               myControl_TextBox.mySet_Text( indent, newStr, caret, backspace );
               }
            }
         catch (Exception ex)
            {
            Global.DumpException( ex, indent );
            }
         }
      public void HandleKeystroke_BackSpace( string indent )
         {

         doDelete( indent, true );
         }
      public void HandleKeystroke_Delete( string indent )
         {
         doDelete( indent, false );
         }

      /// <summary>
      /// The XML is parsed as a stack, and each child is inserted in order. Each insert re-reads
      /// the text and caret, so later children follow earlier ones.
      /// </summary>
      public void HandleKeystroke_Insert( string indent, string text_xml )
         {    // this might be 1, or multiple MyBases for instance paragraphs can have multiple lines added
         if (APP.isValid(text_xml))
            {
            MyStack dropped = (MyStack) ML.MakeFromXml( indent, text_xml );
            MyForEach<MyBase> forEach = new MyForEach<MyBase>( dropped.ChildListToArray() );
            while (forEach.inRange)
               {
               HandleKeystroke_Insert( indent, forEach.current );
               forEach.next();
               }
            }
         }
      public void HandleKeystroke_Insert(string indent, MyBase mb)
			{
         bool debug = false;
         try
            {
            MyLinkedList<MyNode> nodes = null;
            string text = GetMyString( indent, ref nodes );

            int caret =	myControl_TextBox.getCurrentCaret( indent);
            if (debug) DPrint(sprintf( "{0} {1} <<<<<<<<<<<<<<< Enter <<<<<<<<<<   caret: {2} ", indent, text, caret ));

            int newCaret;
            // HandlePlaceholder may rewrite the text. A newCaret of -1 means the caret is kept.
            text = myControl_TextBox.HandlePlaceholder( indent, text, out newCaret );
            if (newCaret != -1)
               {
               caret = newCaret;
               if (debug) DPrint(sprintf( "{0} {1}    caret: {2}", indent, text, caret ));
               }

            char[] charArrwithNumbers = text.ToCharArray();

            string oldStr = ML.myInnerText(indent, mb);
            if (debug) DPrint(sprintf( "{0} {1}    caret: {2}        <<=== {3}", indent, text, caret, oldStr ));


            string newStr = "";

            // A single space means the box is empty, so the new text is just the inserted string.
            if (text == " ")
               {
               newStr = oldStr;
               caret = oldStr.Length;       // several typed characters can come in one insert
               if (debug) DPrint(sprintf( "{0} {1}    caret: {2}             '{3}'", indent, text, caret, oldStr ));
               }
            else
               {
               // The caret moves past the inserted string, and the loop places the string before
               // the character at the original caret. With "abcd", caret 2 and "xy", caret becomes
               // 4. At index 2 (4 minus 2), "xy" goes in before 'c', giving "abxycd". Caret 0
               // prepends it, and a caret at the end appends it after the loop.
               caret += oldStr.Length;

               if (debug) DPrint(sprintf( "{0} {1}    caret: {2}             '{3}'", indent, text, caret, oldStr ));


               int iii = 0;		//the index INSIDE the text.

               bool placedOldStr = false; if (caret == 0) { newStr += oldStr; placedOldStr = true; if (debug) DPrint(sprintf( "{0} {1}    str_out:  '{2}'", indent, text, newStr ));}

               foreach (char c in charArrwithNumbers)
                  {
                  if (!placedOldStr) 
                     if (iii++ == caret - oldStr.Length) { newStr += oldStr; placedOldStr = true; if (debug) DPrint(sprintf( "{0} {1}    str_out:  '{2}'", indent, text, newStr ));}

                  newStr += c.ToString();
                  if (debug) DPrint(sprintf( "{0} {1}    str_out:  '{2}'", indent, text, newStr ));

						}       
                                    //and the last one is appended to the end (for the case where the caret is at the end of the already existing number
               if (!placedOldStr)
                  { newStr += oldStr; if (debug) DPrint(sprintf( "{0} {1}    str_out:  '{2}'", indent, text, newStr ));}

               if (debug) DPrint(sprintf( "{0} {1}    caret: {2}             '{3}'", indent, text, caret, oldStr ));
               }

            // The control's resulting text is then passed to the view stack's bitmap control,
            // which is cast to a text box.
            myControl_TextBox.mySet_Text( indent, newStr, caret, false );
            var newText = myControl_TextBox.myText;
            (Get_myView_Stk(false).myControl_BitMap as MyForms.MyControl_TextBox).TB_doTextChanged(indent, newText );
            }
         catch (Exception ex)
            {
            Global.DumpException( ex, indent );
            }
         }
      }
   }
