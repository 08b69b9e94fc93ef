/*
 * Wraps a dialog button so it can carry a row note, and writes that note's XML under a
 * "my_row_button" element name.
 */
using DebugStuff;
using static FenvaTra.MyForms;

namespace FenvaTra
{
    public class MyRowButton : MyDiagButton
    {
        public MyRowNote myRowNote;

        public MyRowButton(string indent, MyRowNote _myRowNote, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
            : base(indent, xml, debug_name, rect, act)
        {
            myRowNote = _myRowNote;
            _myXmlElement = "my_row_button";
            _myBackgroundColor = null;
            _myBackgroundColor_2 = null;
        }

        /// <summary>
        /// Returns an empty string when no row note is attached. Otherwise it wraps the note's XML
        /// in a my_row_note element, passing an indent with "--RB--" appended.
        /// </summary>
        public static string getXml(string indent, MyRowButton _this_, ML.eGetXml getXml, bool debug_this)
        {
            string xmlText = "";
            if (_this_.myRowNote != null)
            {
                xmlText = ML.my_row_note(MyRowNote.getXml(indent + "--RB--", _this_.myRowNote, getXml, debug_this), "");
            }
            return xmlText;
        }
    }
}
