/*
 * Static helpers for the APP class, grouped by purpose. Page-dialog lookups ask
 * MyForms.Form_Picker for the topmost dialog and can cycle to the next dialog among UserSpace_VS's
 * children. Format checks accept or reject passwords, filenames, nicknames, user names and digit
 * strings by length and allowed characters. Paste helpers fill empty mrow nodes and round-trip
 * pasted xml. A set of xml clipboards share static backing fields, and every setter except
 * ClpBrd_forLatePaste_xml empties the others first, so a new copy replaces the old one. Highlight
 * predicates compare an element by reference against the shared Selected_* and key fields.
 */
using DebugStuff;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;
using Microsoft.Win32;
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Numerics;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Windows.Markup;
using System.Xml.Serialization;
using TMA_Cloud;
using static DebugStuff.Global;

namespace FenvaTra
{
    public static partial class APP
    {


        #region  page stack Stuff

        /// <summary>
        /// Passes an empty indent, so any debug output from the lookup is unindented.
        /// </summary>
        public static MyPageDiag getTopmostPageDiag()
        { return MyForms.Form_Picker.getTopmostPageDiag(""); }
        /// <summary>
        /// Returns the next page dialog after the topmost one among UserSpace_VS's children,
        /// wrapping past the end. If the topmost dialog is null or not one of those children, it is
        /// returned unchanged. Example with three children and a topmost myIndex of 2: the scan
        /// tries slots 0, 1, 2 and returns the first MyPageDiag found, which may be the topmost
        /// dialog itself when no other dialog exists.
        /// </summary>
        public static MyPageDiag getNextPageDiag(string indent)
        {
            MyPageDiag pageDiag = MyForms.Form_Picker.getTopmostPageDiag(indent);

            if (pageDiag != null && UserSpace_VS.ChildList().Contains(pageDiag))
            {
                int index = (int)pageDiag.myIndex;
                MyDebug.DPrint(sprintf("{0} panel.myIndex  {1} ", indent, index));
                // The scan starts one slot past the current dialog's index so the current dialog
                // is only reached last.
                index += 1;
                MyBase[] myChildList = UserSpace_VS.ChildListToArray();
                int next = index;
                if (isValid(myChildList))
                {
                    // Counts down over Length iterations only to bound the scan, so each slot is
                    // visited once and the loop cannot spin forever.
                    for (int j = myChildList.Length; j > 0; j--)
                    {
                        // Wraps back to the first child when the scan runs past the end of the
                        // array.
                        if (next >= myChildList.Length) next = 0;
                        MyBase mB = myChildList[next];
                        if (mB is MyPageDiag)
                        {
                            pageDiag = mB as MyPageDiag;
                            break;
                        }
                        next++;
                    }
                }
            }
            return pageDiag;
        }
        /// <summary>
        /// Returns null when there is no topmost page dialog, so callers must check the result.
        /// </summary>
        public static MyGrabBar getTopMostGrabBar()
        {
            MyPageDiag pageDiag = getTopmostPageDiag();
            if (pageDiag != null)
            {
                return pageDiag.GetChild_myGrabBar();
            }
            return null;
        }
        /// <summary>
        /// Returns null both when no page dialog is open and when the dialog has no current page.
        /// </summary>
        public static MyPage getTopmostMyPage()
        {
            MyPageDiag pageDiag = getTopmostPageDiag();
            if (pageDiag != null)
            {
                MyPage mypage = pageDiag?.getCurrentPage();
                if (mypage != null)
                {
                    return mypage;
                }
            }
            return null;
        }


        /// <summary>
        /// Creates the file picker lazily and caches it on Form_Picker, so the indent only matters
        /// on the first call. Later calls return the same instance.
        /// </summary>
        public static MyFilePicker getFilePicker(string indent)
        {
            if (MyForms.Form_Picker._myFilePicker == null)
            {
                MyForms.Form_Picker._myFilePicker = new MyFilePicker(indent, "picker", TMA_Cloud.eFileLoc.cloud_my, MyForms.Form_Picker.getFilePickerList());
            }
            return MyForms.Form_Picker._myFilePicker;
        }
        #endregion



        #region  check format




        /// <summary>
        /// A non-null password passes exactly when its length is 4 to 12 inclusive. For example,
        /// "abc" (3) fails, "abcd" (4) passes and a 13-character string fails.
        /// </summary>
        public static bool isValidPassword(string password)
        {
            if (password == null) return false;
            bool isValid = true;
            if (4 > password.Length || password.Length > 12) isValid = false;
            Global.isValid_Password(password);
            bool valid = isValid ? true : false;
            return valid;
        }
        /// <summary>
        /// Accepts 1 to 32 characters, each a cased letter, a digit, '.', '-' or '_'. For example,
        /// "notes_v2.txt" passes, while "my file" fails on the space and an empty string fails on
        /// length.
        /// </summary>
        public static bool isValidFilename(string filename)
        {
            if (filename == null) return false;
            bool isValid = true;
            if (1 > filename.Length || filename.Length > 32) return false;
            string str1 = filename;
            foreach (char c in str1)
            {
                if (!isValidNumOrDigit(c) && c != '.' && c != '-' && c != '_')
                {
                    return false;
                }
            }
            return isValid;
        }
        /// <summary>
        /// Same character set as filenames plus '@', with a 1 to 60 length range. The isValid check
        /// runs before Length is read.
        /// </summary>
        public static bool isValidNickName(string nickname)
        {
            if (!isValid(nickname)) return false;
            if (1 > nickname.Length || nickname.Length > 60) return false;

            string str1 = nickname;
            foreach (char c in str1)
            {
                if (!isValidNumOrDigit(c) && c != '@' && c != '.' && c != '_' && c != '-') return false;
            }
            return true;
        }
        public static bool isValidUserName(string nickname)
        {
            if (!isValid(nickname)) return false;
            if (nickname == xCloud.kTMA_Name) return true;
            if (1 > nickname.Length || nickname.Length > 60) return false;
            string str1 = nickname;
            foreach (char c in str1)
            {
                if (!isValidNumOrDigit(c) && c != '@' && c != '.' && c != '_' && c != '-') return false;
            }

            // The '@' test comes after the character loop, so a name with a bad character is
            // rejected even if it contains '@'.
            if (nickname.Contains("@")) return true;

            return false;
        }
        /// <summary>
        /// Every character must satisfy char.IsDigit, so signs and separators fail. For example,
        /// "-5" and "1.5" return false and "042" returns true.
        /// </summary>
        public static bool isNumber(string str)
        {
            if (!isValid(str)) return false;
            string str1 = str;
            foreach (char c in str1)
            {
                if (!char.IsDigit(c)) return false;
            }
            return true;
        }
        /// <summary>
        /// Uses IsUpper/IsLower rather than IsLetter, so letters that have no case are rejected
        /// while cased letters outside ASCII are accepted.
        /// </summary>
        public static bool isValidNumOrDigit(char c) { return char.IsUpper(c) || char.IsLower(c) || char.IsDigit(c); }
        /// <summary>
        /// Returns str2 as the fallback whenever str1 fails isValid. str2 itself is not checked.
        /// </summary>
        public static string pickValid(string str1, string str2)
        {
            if (isValid(str1)) return str1;
            return str2;
        }
        #endregion


        #region create MyBase Lists
        // has to recurse




        public static bool isAlreadyMarkedDeleted(string indent, MyBase mb)
        {
            // Reports whether mb or anything it contains carries the isDeleted flag.
            return isAlreadyMarkedDeleted_recur(indent, mb);
        }
        /// <summary>
        /// Walks the tree depth-first and ORs the isDeleted flags. The loop does not stop at the
        /// first hit, so every branch is still visited and logged.
        /// </summary>
        private static bool isAlreadyMarkedDeleted_recur(string indent, MyBase mb)
        {
            bool ret = false;
            if (mb.isDeleted) ret = true;
            // When mb is a view stack or logical view stack drawn on top, the check ends here.
            // Only that stack's own isDeleted flag counts, and none of its children are visited.
            if ((mb.myType.isMyView_Stk && ((MyView_Stk)mb).drawOnTop) ||
               (mb.myType.isMyLogView_Stk && ((MyLogicalView_Stk)mb).drawOnTop))
            {
                MyDebug.DPrint(sprintf("{0}stop the recurse for nested selections {1}", indent, MyBase.NamedPtr_rect(mb)));
                return ret; // don't do grandchildren of a selected stack, just its children (I.e., don't recurse that level.
            }
            if (mb.HasChildren())
            {
                MyBase[] myChildList = mb.ChildListToArray();
                if (isValid(myChildList))
                {
                    foreach (MyBase child in myChildList)
                    {
                        // The indent grows by one level per depth so nested debug lines line up.
                        bool check = isAlreadyMarkedDeleted_recur(indent + "-   ", child);
                        if (check) ret = true;
                    }
                }
            }
            return ret;
        }
        #endregion


        #region paste xML from clipboard

        /// <summary>
        /// Recursively finds mrow elements with no children and gives each one an EmptyBox operator
        /// child so it stays non-empty. Returns true if anything was inserted at any depth. A null
        /// or empty list returns false.
        /// </summary>
        static bool fixStruct(string indent, MyLL_MyBase list)
        {
            bool ret = false;
            if (list != null && list.Count != 0)
           {
                foreach (MyBase mb in list)
                {
                    MyDebug.DPrint(sprintf("{0}Check: {1}       element: '{2}'", indent, Dynamics.NamedPtr(mb), mb._myXmlElement));
                    if (mb._myXmlElement == "mrow" && mb.Count == 0)
                    {
                        MyDebug.DPrint(sprintf("{0}add empty node: ", indent, Dynamics.NamedPtr(mb)));
                        bool fissile = false;
                        MyBase temp_mb = ML.MakeFromXml(indent, ML.mo(Entity.EmptyBox), false, null, ref fissile);
                        mb.myAddChild(indent, temp_mb, false);
                        ret = true;
                    }
                    // Recurses only into nodes that have children. The indent deepens by four
                    // spaces per level.
                    if (mb.HasChildren() && fixStruct(indent + "    ", mb.ChildList()))
                    {
                        ret = true;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Parses the xml with cleanup enabled and serializes the result again, so the caller gets
        /// normalized markup rather than the raw input. The result is a string, not a yes/no
        /// answer.
        /// </summary>
        public static string checkIfValidXml(string indent, string xml)
        {
            MyDebug.DPrint(sprintf("{0}xml: '{1}'", indent, xml));
            // clean it up in case it was pasted in from the system clipboard (html text) that SOMETIMES adds crap after the end of the mxlm
            bool cleanIt = true;
            bool fissile = false;
            MyBase xErrors = null;
            MyBase temp_mb = ML.MakeFromXml(indent, xml, true, null, ref fissile, cleanIt, false, false, ref xErrors, false);
            xml = ML.getXml(indent, temp_mb, false);
            return xml;
        }

        #endregion


        #region copy to clipboards : xml forms

        /// <summary>
        /// Needs both an empty DD__TT_OpMenu and a usable ClipBoard_xml. haveClipboardXml below
        /// skips the menu condition.
        /// </summary>
        public static bool haveClipboard_Op_Xml { get { return DD__TT_OpMenu == null && isValid(ClipBoard_xml); } }
        public static bool haveClipboardXml { get { return isValid(ClipBoard_xml); } }
        /// <summary>
        /// True when any of the eqRow, comment, multi-row or drawing clipboards holds xml, and only
        /// while DD__TT_OpMenu is null. The shapes clipboard is not part of this test.
        /// </summary>
        public static bool haveClipboardRowXml
        {
            get
            {
                return DD__TT_OpMenu == null && (
                isValid(ClipBoard_eqRow_xml) ||
                isValid(ClipBoard_Cmt_xml) ||
                isValid(ClipBoard_multiRow_xml) ||
                isValid(ClipBoard_Drawing_xml));
            }
        }
        public static bool haveClipboardMultiXml
        { get { return DD__TT_OpMenu == null && isValid(ClipBoard_multiRow_xml); } }
        public static bool haveClipboardShapesXml
        { get { return DD__TT_OpMenu == null && isValid(ClipBoard_Shapes_xml); } }

        /// <summary>
        /// The setter clears every clipboard before storing the new value. Assigning null therefore
        /// empties all of them.
        /// </summary>
        public static string ClipBoard_xml
        {
            get { return ___ClipBoard_xml; }

            set
            {
                Clr_AllClipBoards_xml("ClipBoard_xml: ");
                ___ClipBoard_xml = value;
            }
        }
        /// <summary>
        /// Unlike the other setters, this one only stores and logs, and leaves the remaining
        /// clipboards as they are. That is why the clear routines can park content here.
        /// </summary>
        public static string ClpBrd_forLatePaste_xml
        {
            get { return ___ClpBrd_forLatePaste_xml; }

            set
            {
                if (Debug_Clipboards) MyDebug.DPrint_whereFrom(sprintf("setting: '{0}'", value));
                ___ClpBrd_forLatePaste_xml = value;
            }
        }

        public static string ClipBoard_Cmt_xml { get { return ___ClipBoard_Cmt_xml; } }
        private static bool ___InsertRowIntoComment = false;
        /// <summary>
        /// A set backing flag always reads true. Otherwise the value comes from
        /// DD__TT_OpMenu.isTT_InsertRowIntoCmt, and is false when that menu is null. Setting false
        /// therefore does not guarantee a false read.
        /// </summary>
        public static bool InsertRowIntoComment
        {
            get { if (!___InsertRowIntoComment) { if (DD__TT_OpMenu == null) return false; return DD__TT_OpMenu.isTT_InsertRowIntoCmt; } return true; }
            set { ___InsertRowIntoComment = value; }
        }

        public static string ClipBoard_eqRow_xml { get { return ___ClipBoard_eqRow_xml; } }
        /// <summary>
        /// Clears all clipboards before storing, so only the equation-row xml remains. Unlike the
        /// comment and multi-row setters, it does not copy the xml to the system clipboard.
        /// </summary>
        public static void setClipBoard_eqRow_xml(string indent, bool insertIntoCmt, string xml)
        {
            Clr_AllClipBoards_xml(indent);
            InsertRowIntoComment = insertIntoCmt;
            ___ClipBoard_eqRow_xml = xml;
            if (Debug_Clipboards) MyDebug.DPrint_whereFrom(sprintf("{0} setting:  cmt: {1}   '{2}'", indent, insertIntoCmt, xml));
            ClpBrd_forLatePaste_xml = null;
        }


        /// <summary>
        /// Puts copied xml on the system clipboard as its text; a paste reads it back through
        /// Get_SysClipboard and ParseWords_toXml.
        /// </summary>
        public static void Set_SysClipboard_xml(string indent, string xml)
        {
            Set_SysClipboard(indent, xml);
        }

        /// <summary>
        /// Keeps three forms of one copy. The mrow-wrapped xml serves internal pastes, the
        /// text-only xml goes into ___ClipBoard_xml, and the raw xml goes to the system clipboard
        /// when valid.
        /// </summary>
        public static void setClipBoard_Cmt_xml(string indent, bool insertIntoCmt, string xml, string xml_text_only)
        {
            Clr_AllClipBoards_xml(indent);
            InsertRowIntoComment = insertIntoCmt;
            ___ClipBoard_Cmt_xml = ML.mrow_wrapper(xml); // this wrapper if required for the clipboard because we DO want the closing element
            if (Debug_Clipboards) MyDebug.DPrint_whereFrom(sprintf("{0} setting:  cmt: {1}   '{2}'", indent, insertIntoCmt, xml));
            ClpBrd_forLatePaste_xml = null;
            // Written to the backing field directly, because the ClipBoard_xml setter would clear
            // the comment clipboard stored just above.
            ___ClipBoard_xml = xml_text_only;
            if (isValid(xml))
            {
                Set_SysClipboard_xml(indent, xml);
            }
        }


        public static string ClipBoard_multiRow_xml { get { return ___ClipBoard_multiRow_xml; } }
        /// <summary>
        /// Clears every clipboard, stores the multi-row xml, and copies it to the system clipboard
        /// only when it passes isValid.
        /// </summary>
        public static void set_ClipBoard_multiRow_xml(string indent, string xml)
        {
            bool valid = isValid(xml);
            Clr_AllClipBoards_xml("ClipBoard_multiRow_xml: ");
            ___ClipBoard_multiRow_xml = xml;
            if (Debug_Clipboards) MyDebug.DPrint_whereFrom(sprintf("setting ClipBoard_multiRow_xml: '{0}'", xml));
            ClpBrd_forLatePaste_xml = null;
            if (isValid(xml))
            {
                Set_SysClipboard_xml(indent, xml);
            }
        }
        /// <summary>
        /// Clears all clipboards and drops any late-paste text before storing the drawing xml.
        /// Nothing is sent to the system clipboard.
        /// </summary>
        public static string ClipBoard_Drawing_xml
        {
            get { return ___ClipBoard_Drawing_xml; }

            set
            {
                Clr_AllClipBoards_xml("ClipBoard_Drawing_xml: ");
                ___ClipBoard_Drawing_xml = value;
                if (Debug_Clipboards) MyDebug.DPrint_whereFrom(sprintf("setting: '{0}'", value));
                ClpBrd_forLatePaste_xml = null;
            }
        }
        /// <summary>
        /// Same order as the drawing setter: clear everything, store the value, then reset late
        /// paste.
        /// </summary>
        public static string ClipBoard_Shapes_xml
        {
            get { return ___ClipBoard_Shapes_xml; }

            set
            {
                Clr_AllClipBoards_xml("ClipBoard_Shapes_xml: ");
                ___ClipBoard_Shapes_xml = value;
                if (Debug_Clipboards) MyDebug.DPrint_whereFrom(sprintf("setting: '{0}'", value));
                ClpBrd_forLatePaste_xml = null;
            }
        }

        /// <summary>
        /// Clears the five row-type clipboards. Drawing, comment and eqRow contents are moved into
        /// ClpBrd_forLatePaste_xml, while shapes and multi-row set it to null. The steps run in
        /// order, so the last filled one decides. For example, with drawing and eqRow both filled,
        /// late paste ends holding the eqRow xml, and with drawing and shapes filled it ends null.
        /// ___ClipBoard_xml is left as it is.
        /// </summary>
        public static void Clr_RowClipBoards_xml(string indent)
        {// the set above clears all clipboards, but sometimes we don't want to do that.
            if (isValid(___ClipBoard_Drawing_xml))
            {
                ClpBrd_forLatePaste_xml = ___ClipBoard_Drawing_xml;     ___ClipBoard_Drawing_xml = null;
            }
            if (isValid(___ClipBoard_Shapes_xml))
            {
                ClpBrd_forLatePaste_xml = null; ___ClipBoard_Shapes_xml = null;
            }
            if (isValid(___ClipBoard_Cmt_xml))
            {
                ClpBrd_forLatePaste_xml = ___ClipBoard_Cmt_xml;         ___ClipBoard_Cmt_xml = null;
            }
            if (isValid(___ClipBoard_eqRow_xml))
            {
                ClpBrd_forLatePaste_xml = ___ClipBoard_eqRow_xml;       ___ClipBoard_eqRow_xml = null;
            }
            if (isValid(___ClipBoard_multiRow_xml))
            {
                ClpBrd_forLatePaste_xml = null;          ___ClipBoard_multiRow_xml = null;
            }
        }
        /// <summary>
        /// Runs the row clear, then the plain xml clear. With the default noLate of true it also
        /// wipes ClpBrd_forLatePaste_xml, so content parked by the row clear survives only when the
        /// caller passes false.
        /// </summary>
        public static void Clr_AllClipBoards_xml(string indent, bool noLate = true)
        {
            Clr_RowClipBoards_xml(indent);
            if (isValid(___ClipBoard_xml)) { ___ClipBoard_xml = null; MyDebug.DPrint_whereFrom(sprintf("{0} clear ___ClipBoard_xml:          ", indent)); }
            if (noLate) ClpBrd_forLatePaste_xml = null; // get pasted before anything else
        }

        #endregion
        #region boolean highlight/choose stuff

        /// <summary>
        /// Matches by reference against either highlighted key slot. The debug branch only logs and
        /// does not change the result.
        /// </summary>
        public static bool isHighlightedKey(string indent, MyBase mb)
        {
            bool ret = false;
            if (mb != null)
            {
                ret = mb == CurrentKeyHighlighted || mb == CurrentKeyHighlighted_1;
                if (ret && Debug_Highlights)
                {
                    MyBase myMyKey;
                    myMyKey = CurrentKeyHighlighted;
                    if (myMyKey != null) MyDebug.DPrint(sprintf("{0}HighLight  CurrentKeyHighlighted      : {1}", indent, myMyKey.namedPtr));
                    myMyKey = CurrentKeyHighlighted_1;
                    if (myMyKey != null) MyDebug.DPrint(sprintf("{0}HighLight  CurrentKeyHighlighted_1    : {1}", indent, myMyKey.namedPtr));
                }
            }
            return ret;
        }
        /// <summary>
        /// The single key currently chosen. isChosenKey compares against it by reference, and null
        /// matches nothing because mb is checked for null first.
        /// </summary>
        public static MyKey CurrentChosenKey = null;

        public static bool isChosenKey(string indent, MyBase mb)
        {
            bool ret = false;
            if (mb != null)
            {
                ret = mb == CurrentChosenKey;
                if (ret && Debug_Highlights)
                {
                    MyBase myMyKey;
                    myMyKey = CurrentKeyHighlighted;
                    if (myMyKey != null) MyDebug.DPrint(sprintf("{0}HighLight  CurrentKeyHighlighted      : {1}", indent, myMyKey.namedPtr));
                }
            }
            return ret;
        }
        /// <summary>
        /// A drawing counts as highlighted when it is the selected drawing or the selected drawing
        /// row.
        /// </summary>
        public static bool isHighlightedDrawing(string indent, MyBase mb)
        {
            bool ret = false;
            if (mb != null)
            {
                if (mb == Selected_Drawing || mb == Selected_EqRowDrw)
                {
                    ret = true;
                    if (Debug_Highlights) MyDebug.DPrint(sprintf("{0}HighLight  Selected_Drawing: {1}", indent, mb.namedPtr));
                }
            }
            return ret;
        }
        public static bool isHighlightedTextBox(string indent, MyBase mb)
        {
            bool ret = false;
            if (mb != null)
            {
                if (mb == Selected_MyTextBox)
                {
                    ret = true;
                    if (Debug_Highlights) MyDebug.DPrint(sprintf("{0}HighLight  TextBox: {1}", indent, mb.namedPtr));
                }
            }
            return ret;
        }

        /// <summary>
        /// Only the listed element types are considered. Each is mapped to its enclosing equation,
        /// comment or drawing row, which is returned through on_row even when the result is false.
        /// Membership in Selected_Row_List decides first; otherwise the row must be one of the
        /// three single-row selections.
        /// </summary>
        public static bool isOnHighlightedRow(string indent, MyBase mb, out MyBase on_row) // could be cell, eqrow, eqrowCmt, rowNote, multiLineStr, eqLabel, drawing, or rowDraw
        {
            on_row = null;
            bool ret = false;
            if (mb is MyCell || mb is MyEqRow || mb is MyEqRowCmt || mb is MyRowNote || mb is MyMultiLineStk || mb is MyEqLabel || mb is MyDrawing || mb is MyEqRowDrw)
            {
                mb.Get_Parents(indent, out MyEqRow eqRow, out MyEqRowCmt eqRowCmt, out MyEqRowDrw eqRowDrw);
                on_row = MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrw);
                // An element with no enclosing row of the three kinds cannot be on a highlighted
                // row.
                if (on_row == null) return false;
                if (isValid(Selected_Row_List, 1) && Selected_Row_List.Contains(on_row))
                {
                    ret = true;
                }
                else
                {
                    ret = on_row == Selected_EqRow || on_row == Selected_EqRowCmt || on_row == Selected_EqRowDrw;
                }
            }
            return ret;
        }
        /// <summary>
        /// bottomOnly is set when mb is in Selected_Row_List but not first. For example, with the
        /// list [rowA, cmtB], cmtB returns true with bottomOnly true. A selected comment that owns
        /// or contains a text box is switched off. A MyComment is switched back on by the later
        /// check when its parent comment row is selected, because that check runs last.
        /// </summary>
        public static bool isHighlightedEqRowCmt(string indent, MyBase mb, out bool bottomOnly)
        {
            bottomOnly = false;
            bool ret = false;
            if (mb != null)
            {
                if (mb is MyEqRowCmt || mb is MyComment)
                {
                    ret = mb == Selected_EqRowCmt || mb == Selected_MyComment;

                    // independent of the rest, I don't want them to highlight when TextField_Opertions is in operation (probably only required for MyTextBox
                    if (isValid(Selected_Row_List, 1) && Selected_Row_List.Contains(mb))
                    {
                        ret = true;
                        if (Selected_Row_List.IndexOf(mb) != 0) bottomOnly = true;
                    }
                    if (mb == Selected_MyComment)
                    {
                        if (mb.Get_myTextBox() != null || mb.GetChild_myTextBox() != null)
                        {
                            ret = false;
                        }
                    }

                    if (mb is MyComment)
                    {
                        // A comment counts as highlighted whenever its parent comment row is
                        // selected, either in the row list or as Selected_EqRowCmt.
                        MyEqRowCmt cmt = mb.Get_myEqRowCmt();
                        if (cmt != null)
                        {
                            if (isValid(Selected_Row_List, 1) && Selected_Row_List.Contains(cmt) || cmt == Selected_EqRowCmt)
                            {
                                ret = true;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        // these check to see if the specified mb is on a row with a highlighted cell or label
        public static bool isLabelOnRowList(string indent, MyBase mb)
        {
            MyEqRow myRow = null;
            if (mb is MyLabel)
            {
                myRow = mb.Get_myEqRow(false);
            }
            bool draw = myRow != null && isValid(Selected_Row_List, 1) && Selected_Row_List.Contains(myRow);
            return draw;
        }
        /// <summary>
        /// Same test as isLabelOnRowList, but for MyCell.
        /// </summary>
        public static bool isCellOnRowList(string indent, MyBase mb)
        {
            MyEqRow myRow = null;
            if (mb is MyCell)
            {
                myRow = mb.Get_myEqRow(false);
            }
            bool draw = myRow != null && isValid(Selected_Row_List, 1) && Selected_Row_List.Contains(myRow);
            return draw;
        }

        /// <summary>
        /// Same test for MyDrawing, using its enclosing drawing row instead of an equation row.
        /// </summary>
        public static bool isDrawingOnRowList(string indent, MyBase mb)
        {
            MyEqRowDrw myRow = null;
            if (mb is MyDrawing)
            {
                myRow = mb.Get_myEqRowDrw();
            }
            bool draw = myRow != null && isValid(Selected_Row_List, 1) && Selected_Row_List.Contains(myRow);
            return draw;
        }
        /// <summary>
        /// Handles equation rows, comment rows and drawings. A row in Selected_Row_List is
        /// highlighted, and bottomOnly marks every member except the first. The text-box check
        /// comes last here, so a Selected_MyComment holding a text box always ends false.
        /// </summary>
        public static bool isHighlightedEqRow(string indent, MyBase mb, out bool bottomOnly)
        {
            bottomOnly = false;
            bool ret = false;
            if (mb != null)
            {
                if (mb is MyEqRow || mb is MyEqRowCmt || mb is MyDrawing)
                {
                    ret = mb == Selected_EqRow || mb == Selected_EqRowCmt || mb == Selected_EqRowDrw || mb == Selected_MyComment;

                    // independent of the rest, I don't want them to highlight when TextField_Opertions is in operation (probably only required for MyTextBox
                    if (isValid(Selected_Row_List, 1) && Selected_Row_List.Contains(mb))
                    {
                        ret = true;
                        if (Selected_Row_List.IndexOf(mb) != 0) bottomOnly = true;
                    }
                    if (mb == Selected_MyComment)
                    {
                        if (mb.Get_myTextBox() != null || mb.GetChild_myTextBox() != null)
                        {
                            ret = false;
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Compares by reference against seven selection fields, then falls back to the keyboard's
        /// last key. The logging lines need both Debug_Highlights and the local debug flag.
        /// </summary>
        public static bool isHighlightedStack(string indent, MyBase mb)
        {
            bool ret = false;
            bool debug = false;
            if (mb != null)
            {
                ret = mb == Selected_Stack ||
                   mb == Selected_ListRow_Contacts ||
                   mb == Selected_ListRow_Orgs ||
                   mb == Selected_ListRow_Other_1 ||
                   mb == Selected_ListRow_Other_2 ||
                   mb == Selected_ListRow_Other_3 ||
                   mb == Selected_TextField;

                if (!ret && CurrentKeyboard != null) ret = mb == CurrentKeyboard.lastKey;

                if (ret && Debug_Highlights)
                {
                    MyStack myMyStack;
                    if (Selected_Stack != null)
                    {
                        if (Selected_Stack is MyView_Stk)
                        {
                            myMyStack = Selected_Stack;
                            if (debug) MyDebug.DPrint(sprintf("{0}HighLight  Selected_Stack             : {1}", indent, (myMyStack as MyView_Stk).VS_NamedPtr));
                        }
                        else
                        {
                            myMyStack = Selected_Stack;
                            if (debug) MyDebug.DPrint(sprintf("{0}HighLight  Selected_Stack             : {1}", indent, myMyStack.namedPtr));
                        }
                    }
                    MyBase myMyKey;
                    myMyKey = CurrentKeyHighlighted;
                    if (debug && myMyKey != null) MyDebug.DPrint(sprintf("{0}HighLight  CurrentKeyHighlighted      : {1}", indent, myMyKey.namedPtr));
                    myMyKey = CurrentKeyHighlighted_1;
                    if (debug && myMyKey != null) MyDebug.DPrint(sprintf("{0}HighLight  CurrentKeyHighlighted_1    : {1}", indent, myMyKey.namedPtr));
                    myMyStack = Selected_ListRow_Contacts;
                    if (debug && myMyStack != null) MyDebug.DPrint(sprintf("{0}HighLight  Selected_ListRow_Contacts  : {1}", indent, myMyStack.namedPtr));
                    myMyStack = Selected_ListRow_Orgs;
                    if (debug && myMyStack != null) MyDebug.DPrint(sprintf("{0}HighLight  Selected_ListRow_Orgs      : {1}", indent, myMyStack.namedPtr));
                    myMyStack = Selected_ListRow_Other_1;
                    if (debug && myMyStack != null) MyDebug.DPrint(sprintf("{0}HighLight  Selected_ListRow_Other_1   : {1}", indent, myMyStack.namedPtr));
                    myMyStack = Selected_ListRow_Other_2;
                    if (debug && myMyStack != null) MyDebug.DPrint(sprintf("{0}HighLight  Selected_ListRow_Other_2   : {1}", indent, myMyStack.namedPtr));
                    myMyStack = Selected_ListRow_Other_3;
                    if (debug && myMyStack != null) MyDebug.DPrint(sprintf("{0}HighLight  Selected_ListRow_Other_3   : {1}", indent, myMyStack.namedPtr));
                    myMyStack = Selected_TextField;
                    if (debug && myMyStack != null) MyDebug.DPrint(sprintf("{0}HighLight  Selected_TextField         : {1}", indent, myMyStack.namedPtr));
                    myMyStack = CurrentKeyboard?.lastKey;
                    if (debug && myMyStack != null) MyDebug.DPrint(sprintf("{0}HighLight  APP.CurrentKeyboard.lastKey: {1}", indent, myMyStack.namedPtr));
                }
            }
            return ret;
        }


        /// <summary>
        /// outline_it always mirrors the result. The locked color and lock buttons are always
        /// highlighted and also set filled_in. For example, passing locked_LockButton gives true,
        /// filled_in true and outline_it true.
        /// </summary>
        public static bool isHighlightedButton(string indent, MyBase mb, out bool outline_it, out bool filled_in)
        {
            outline_it = false;
            filled_in = false;
            bool ret = false;
            if (mb != null)
            {
                ret = mb == Selected_Button;
                if (!ret && CurrentKeyboard != null) ret = mb == CurrentKeyboard.lastKey;

                if (mb == locked_ColorButton || mb == locked_LockButton)
                {
                    filled_in = true;
                    ret = true;
                    if (Debug_Highlights) MyDebug.DPrint(sprintf("{0}HighLight  locked color menu button : {1}", indent, mb.namedPtr));
                }
                if (ret && Debug_Highlights)
                {
                    MyView_Stk myMyStack;
                    myMyStack = Selected_Button;
                    if (myMyStack != null) MyDebug.DPrint(sprintf("{0}HighLight  Selected_Button            : {1}", indent, myMyStack.namedPtr));
                }
                if (ret) outline_it = true;
            }
            return ret;
        }
        /// <summary>
        /// True when mb occupies any of the four button-hold slots.
        /// </summary>
        public static bool isButtonHoldHighlightedList(MyBase mb)
        {
            bool ret = false;
            if (mb != null)
            {
                ret = mb == Selected_ButtonHold;
                ret = ret || mb == Selected_ButtonHold_1;
                ret = ret || mb == Selected_ButtonHold_2;
                ret = ret || mb == Selected_ButtonHold_3;

                if (ret && Debug_Highlights)
                {
                    MyDebug.DPrint(sprintf("HighLight  Button: {0}", mb.namedPtr));
                }
            }
            return ret;
        }


        /// <summary>
        /// The selected equation row counts as highlighted when no cell is selected or when the
        /// selected cell is a balance cell. If a regular cell is selected, only the cell counts.
        /// For example, with row R and a plain cell C selected, isHighlighted(R) is false and
        /// isHighlighted(C) is true. Because &amp;&amp; binds tighter than ||, the second condition
        /// reads (row selected and no cell) or cell or comment row or drawing row.
        /// </summary>
        public static bool isHighlighted(MyBase mb)
        {
            bool ret = false;
            if (mb != null)
            {
                if (mb == Selected_EqRow && Selected_Cell != null && Selected_Cell.isBalanceCell)
                {
                    ret = true;
                }
                else if (mb == Selected_EqRow && Selected_Cell == null || mb == Selected_Cell || mb == Selected_EqRowCmt || mb == Selected_EqRowDrw)
                {
                    ret = true;
                }

                if (ret && Debug_Highlights)
                {
                    MyDebug.DPrint(sprintf("{0} is highlighted: ", Dynamics.NamedPtr("", mb)));
                    string namedPtr = mb.namedPtr;
                    bool test = namedPtr.Contains("Cell___");
                }
            }
            return ret;
        }
        #endregion // boolean stuff


    }




}
