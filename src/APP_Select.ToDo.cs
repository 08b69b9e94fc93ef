#define DONTUSE_TABLEAU_SLIDES

using System;

using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

using DebugStuff;
using MathNet.Numerics.Providers.LinearAlgebra;

namespace FenvaTra
    {
    public static partial class APP
        {
        private static MyQueue<MyToDo> ___ToDoSync_FIFO = null;
        public static MyQueue<MyToDo>   ToDoSync_FIFO       { get
                {
                if (___ToDoSync_FIFO == null)
                    {
                    ___ToDoSync_FIFO = new MyQueue<MyToDo>();
                    }
                return ___ToDoSync_FIFO;
                }
            }

        public static void addMyToDo(string indent, eToDo td, string xml, TMA_Cloud.MyFileInfo fi,
                    [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            // The object initializer fills xml and fi after the constructor runs with
            // Is_MyToDo_combine__self false; this method keeps no reference to the item.
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myString   = xml,
                    _myFileInfo =   fi,
                    };
            // The member, file and line come from the compiler through the Caller attributes
            // unless the caller passes them explicitly.
            td1.ToDo_DebugPrint(m, p, l);
            }
        public static void addMyToDo_noDP(string indent, eToDo td, string xml, TMA_Cloud.MyFileInfo fi,
                    [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myString   = xml,
                    _myFileInfo =   fi,
                    };
            }
        /// <summary>
        /// Adds a MyBase to the string and file-info payload of the overload above.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, string xml, TMA_Cloud.MyFileInfo fi, MyBase mb,
                    [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myString   = xml,
                    _myFileInfo =   fi,
                    _myBase     = mb,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }
        /// <summary>
        /// Carries only a text box control; _myString and _myFileInfo are not set.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, MyForms.MyControl_TextBox myTextBox,
                [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myTB       = myTextBox,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Pairs a MyBase with a nested list of MyBase lists, stored in _myNestedList.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, MyBase mbase, MyLinkedList<MyLinkedList<MyBase>> list,
                    [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myBase         = mbase,
                    _myNestedList   = list
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Carries one flat MyBase list in _myBaseList and nothing else.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, MyLinkedList<MyBase> list,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myBaseList = list
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Carries only the eForms value that identifies a form.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, MyForms.eForms theForm,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myForm     = theForm,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }
        /// <summary>
        /// Carries a MyFormType rather than the eForms enum value.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, MyForms.MyFormType theFormType,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myFormType     = theFormType,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// The _myB flag records whether the request came from a navigation button.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, MyForms.eForms theForm, bool fromNavButton,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myForm         = theForm,
                    _myB            = fromNavButton,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Stores the page number in _myInt and the navigation flag in _myB.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, MyForms.eForms theForm, int pageNumInForm, bool fromNavButton,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myForm         = theForm,
                    _myInt          = pageNumInForm,
                    _myB            = fromNavButton,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Stores a form and an int in _myInt. addMyToDo_combineScroll_Editor also calls this
        /// overload, so a scroll delta ends up in the same _myInt field as a page number.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, MyForms.eForms theForm, int pageNumInForm,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myForm         = theForm,
                    _myInt          = pageNumInForm,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Returns the built item so the caller can keep or adjust it; obj is stored untyped in
        /// _myObject.
        /// </summary>
        public static MyToDo addMyToDo(string indent, eToDo td, string str, MyBase mb, bool b, object obj,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myString       = str,
                    _myBase         = mb,
                    _myB            = b,
                    _myObject       = obj,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            return td1;
            }

        /// <summary>
        /// The string goes to _myMethodStr instead of _myString, and the row number and sender go
        /// to _myInt and _myObject. This overload makes no debug print.
        /// </summary>
        public static MyToDo addMyToDo(string indent, eToDo td, string str, MyForms.MyFormType form, int rowNum, object sender,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myMethodStr    = str,
                    _myFormType     = form,
                    _myInt          = rowNum,
                    _myObject       = sender,
                    };
            //      We only need to know if the input TB was changed, so... Only process the 1st one.
            if (td1._myToDo == APP.eToDo.eFormEventMethod
             && ToDoSync_FIFO.Count > 0
             && isValid(td1._myMethodStr) 
             && td1._myMethodStr.Contains("_TB_Chngd_"))
                {
                // The check runs only for form-event items whose method string passes isValid and
                // contains "_TB_Chngd_". Next() supplies the existing item that is compared with
                // the new one.
                var last_item   = ToDoSync_FIFO.Next();
                // Only an exact match of the method string counts. Change events from a different
                // text-box method are left alone.
                if (last_item != null && last_item._myMethodStr == td1._myMethodStr)
                    {
                    MyDebug.DPrint(Global.sprintf("{0} skip {1} since we only need on change check, it will check the last value",
                                td1._myIndent, td1._myToDo, ToDoSync_FIFO.Count));
                    // When the method strings match, one item is dequeued, so repeated change
                    // events for the same text box leave one fewer pending item.
                    ToDoSync_FIFO.Dequeue();
                    }
                }
            // The new item is returned whether or not an item was dequeued.
            return td1;
            }

        /// <summary>
        /// The str argument is written to _myIndent, not _myString; no debug print is made.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, string str, MyForms.eForms theForm, int i, 
                    [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myIndent       = str,
                    _myForm         = theForm,
                    _myInt          = i,
                    };
            }

        /// <summary>
        /// Carries a single success callback that takes a string.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td,
        Func<string, bool> success,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _mySuccessMethod        = success,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// The fail callback takes two strings while success takes one; both are stored as given,
        /// null included.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, Func<string, bool> success, Func<string, string, bool> fail,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _mySuccessMethod        = success,
                    _myFailMethod           = fail,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Same callbacks as the overload above, plus a string in _myString.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, string str, Func<string, bool> success, Func<string, string, bool> fail,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myString               = str,
                    _mySuccessMethod        = success,
                    _myFailMethod           = fail,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

    /// <summary>
    /// Uses the separate _1 callback fields, whose delegates also receive a MyFormType; the form
    /// passed as _this_ is stored in _myFormType.
    /// </summary>
    static public void addMyToDo_v(string indent, eToDo td,
    string str, string str1,
                    Func<string, MyForms.MyFormType, bool> success,
                    Func<string, MyForms.MyFormType, bool> fail,
                    MyForms.MyFormType _this_,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
        {
        var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                {
                _myString           = str,
                _myString_1         = str1,
                _mySuccessMethod_1   = success,
                _myFailMethod_1      = fail,
                _myFormType         = _this_,
                };
        td1.ToDo_DebugPrint(m, p, l);
        }

        /// <summary>
        /// Two strings plus string-only success and fail callbacks, which go into the unsuffixed
        /// callback fields.
        /// </summary>
        static public void addMyToDo(string indent, eToDo td,
        string str, string str1,
                    Func<string, bool> success,
                    Func<string, string, bool> fail,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
        {
        var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                {
                _myString           = str,
                _myString_1         = str1,
                _mySuccessMethod       =  success,
                _myFailMethod          =  fail,
                };
        td1.ToDo_DebugPrint(m, p, l);
        }

         /// <summary>
         /// Carries just two strings, in _myString and _myString_1.
         /// </summary>
         static public void addMyToDo(string indent, eToDo td,
             string str, string str1, 
                    [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
             {
             var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                     {
                    _myString       = str,
                    _myString_1     = str1
                     };
             td1.ToDo_DebugPrint(m, p, l);
             }

        /// <summary>
        /// A string list with optional OK and Cancel callbacks. When they are left at their
        /// defaults, both callbacks are null and _myWhereFrom is an empty string.
        /// </summary>
        static public void addMyToDo(string indent, eToDo     td,
        MyArrayList<String> list,
        Func<string, bool> ok = null,
        Func<string, bool> cancel = null,
        string whereFrom = "",
        [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
        {
        var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                {
                _myStrList      = list,
                _myOKMethod     = ok,
                _myCancelMethod  = cancel,
                _myWhereFrom    = whereFrom,
                };
        td1.ToDo_DebugPrint(m, p, l);
        }

        /// <summary>
        /// Stores a mouse action that takes an int, in _myMouseAction_int, together with its int
        /// argument in _myInt.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, Func<string, int, bool> method, int i,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myMouseAction_int      = method,  
                    _myInt                  = i,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Uses the same delegate field as the overload above but stores a point instead of an int,
        /// so _myInt is not set here.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, Func<string, int, bool> method, MyPoint pt,
                     [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myMouseAction_int      = method,
                    _myPoint                = pt,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// The full mouse-action delegate with a point, an optional time (default 0) and flag
        /// (default false); _myB1 is not set by this overload.
        /// </summary>
        public static void addMyToDo(string indent, eToDo                                    td,
                            Func<string, MyPoint, long, bool, bool, bool>   method, 
                            MyPoint                                         pt,
                            long                                            time = 0,
                            bool                                            b = false,
                     [CallerMemberName]     string                          m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myMouseAction          = method,  
                    _myPoint                = pt,
                    _myT                    = time,
                    _myB                    = b,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Stores an object and a point with no delegate.
        /// </summary>
        public static void addMyToDo2(string indent, eToDo td, object obj, MyPoint pt,
                        [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myObject               = obj,  
                    _myPoint                = pt,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Stores a delegate that receives an object and a point, in _myMouseAction_obj, along with
        /// both arguments.
        /// </summary>
        public static void addMyToDo1(string indent, eToDo td, Func<string, object, MyPoint, bool> method, object obj, MyPoint pt,
                        [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myMouseAction_obj      = method,  
                    _myObject               = obj,
                    _myPoint                = pt,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }

        /// <summary>
        /// Like the overload above but requires both flags and sets _myB1. addToDoEvent_wDupChk
        /// passes all ten arguments, so its call binds here.
        /// </summary>
        public static void addMyToDo(string indent,  eToDo                                td,
                        Func<string, MyPoint, long, bool, bool, bool>   method, 
                        MyPoint                                         pt,
                        long                                            time,
                        bool                                            b,
                        bool                                            b1,
                        [CallerMemberName]     string                   m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myMouseAction          = method,  
                    _myPoint                = pt,
                    _myT                    = time,
                    _myB                    = b,
                    _myB1                    = b1,
                    };
            td1.ToDo_DebugPrint(m, p, l);
            }
        /// <summary>
        /// Sets no time (_myT is left untouched) and skips the debug print.
        /// </summary>
        public static void addMyToDo_noDPrint(string indent,  eToDo                        td,
                        Func<string, MyPoint, long, bool, bool, bool>   method, 
                        MyPoint                                         pt,
                        bool                                            b,
                        bool                                            b1, 
                        [CallerMemberName]     string                   m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            var td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: false)
                    {
                    _myMouseAction          = method,  
                    _myPoint                = pt,
                    _myB                    = b,
                    _myB1                    = b1,
                    };
            }

        /// <summary>
        /// Appends an item of kind td, except that a repeated Backspace or Delete bumps a count on
        /// the newest queued item instead.
        /// </summary>
        public static void addMyToDo_wMultChk(string indent, eToDo td,
                        [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            // With an empty queue there is nothing to merge with, so control goes straight to the
            // append at the end.
            if (ToDoSync_FIFO.Count > 0)
                {
                int index               = -1;
                // Last returns the newest item and reports its position through index.
                var td_last             = ToDoSync_FIFO.Last(out index);
                // Merging needs the same kind and a real position; index -1 means Last did not
                // report a position.
                if (td_last._myToDo == td && index != -1)
                    {
                    switch (td)
                        {
                        case APP.eToDo.eButton_BackSpace:
                        case APP.eToDo.eButton_Delete:
                            // A count of zero or less is first raised to 1 so the increment below
                            // yields 2. For example, _myInt 0 becomes 1 and then 2, meaning two
                            // presses; a third press makes it 3.
                            if (td_last._myInt <= 0)
                                td_last._myInt = 1;
                            td_last._myInt += 1;
                            MyDebug.DPrint(Global.sprintf("{0}ToDoSync_FIFO inc the count on the existing item: {1}",
                                        indent, td_last.ToString()));
                            // Returning here means no new item is appended; the existing one now
                            // stands for several presses.
                            return;
                        }
                    // Matching items of any other kind leave the switch and are still appended as
                    // a separate item below.
                    MyDebug.DPrint(Global.sprintf("{0}not an item we group: {1}", indent, td_last.ToString()));
                    }
                else
                    {
                    MyDebug.DPrint(Global.sprintf("{0}ToDoSync_FIFO not a char: {1}   {2}", indent, td_last._myToDo, td_last._myBase?.namedPtr));
                    }
                }
            // Reached when nothing was merged. The two-argument addMyToDo overload appends the
            // fresh item.
            addMyToDo(indent, td);
            }

        /// <summary>
        /// Ensures that a mouse action of the same kind and delegate is queued only once, as the
        /// newest item.
        /// </summary>
        public static void addToDoEvent_wDupChk(string indent, eToDo td,
                        Func<string, MyPoint, long, bool, bool, bool>   method,
                        MyPoint                                         pt,
                        long                                            tm = 0,
                        bool                                            b = false,
                        bool                                            b1 = false, 
                        [CallerMemberName]     string                   m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            if (ToDoSync_FIFO.Count > 0)
                {
                int index               = -1;
                var td_last             = ToDoSync_FIFO.Last(out index);
                // Delegate equality compares target and method, so the same handler bound to the
                // same object counts as a duplicate even when the point differs.
                if (td_last._myToDo == td && td_last._myMouseAction == method)
                    {
                    MyDebug.DPrint(Global.sprintf("{0}ToDoSync_FIFO remove {1}", indent, td_last.ToString()));
                    // The older copy is removed by position, and the new one is appended below.
                    // The latest point, time and flags survive, and the action moves to the end of
                    // the queue.
                    ToDoSync_FIFO.RemoveAt(index);
                    }
                else
                    {
                    // Two traces, one for the queued item and one for the incoming item, so a
                    // mismatch in kind or delegate can be compared.
                    MyDebug.DPrint(Global.sprintf("{0}ToDoSync_FIFO not duplicate: {1}   {2}", indent, td_last._myToDo, td_last._myMouseAction?.GetHashCode()));
                    MyDebug.DPrint(Global.sprintf("{0}ToDoSync_FIFO not duplicate: {1}   {2}", indent, td, method?.GetHashCode()));
                    }
                }
            // The Caller values received here are passed on, so the trace shows this method's
            // caller, not this method.
            addMyToDo(indent, td, method, pt, tm, b, b1, m, p, l);
            }

        /// <summary>
        /// Collects consecutive character presses into one queued item whose _myBase gathers the
        /// characters.
        /// </summary>
        public static void addMyToDo_combine_char(string indent, eToDo td, MyBase mbase,
                        [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            MyToDo  td1;
            if (ToDoSync_FIFO.Count > 0)
                {
                int index               = -1;
                var td_last             = ToDoSync_FIFO.Last(out index);
                // All four conditions are required: both items must be eButton_Char, the queued
                // one must already hold a base, and its position must be known.
                if (td_last._myToDo == APP.eToDo.eButton_Char
                 && td == APP.eToDo.eButton_Char
                 && td_last._myBase != null
                 && index != -1)
                    {
                    // When the queued base is already a wrapper element, the new character is
                    // attached as another child.
                    if (td_last._myBase._myXmlElement == "mrow_wrapper")
                        td_last._myBase.myAddChild(indent, mbase, false);
                    else if (  (td_last._myBase is MyNode))
                        {
                        // A single node is replaced by a fresh base built from the XML of both
                        // characters wrapped by ML.mrow_wrapper. Later characters can then be
                        // grouped with it.
                        td_last._myBase = ML.MakeFromXml_leave_mrow_wrapper(indent, 
                                    ML.mrow_wrapper(td_last._myBase.getXml(indent) + mbase.getXml(indent), ""));
                        }
                    MyDebug.DPrint(Global.sprintf("{0}ToDoSync_FIFO modify:     too: {1}", indent, td_last.ToString()));
                    // Returns in every matching case; if the queued base is neither a wrapper nor
                    // a MyNode, neither branch runs and the queued item is left as it was.
                    return;
                    }
                else
                    {
                    MyDebug.DPrint(Global.sprintf("{0}ToDoSync_FIFO not a char: {1}   {2}", indent, td_last._myToDo, td_last._myBase?.namedPtr));
                    }
                }
            // Starts a new item with Is_MyToDo_combine__self true; _myBase is set after
            // construction rather than in an initializer, and no debug print is made.
            td1 = new MyToDo(indent, td, Is_MyToDo_combine__self: true);
            td1._myBase = mbase;
            }

        /// <summary>
        /// Adds scroll deltas into the newest queued item when its kind equals td.
        /// </summary>
        public static void addMyToDo_combineScroll_Editor(string indent, eToDo td, int delta,
                        [CallerMemberName]     string  m = "", [CallerFilePath] string p = "", [CallerLineNumber] int l = 0)
            {
            if (ToDoSync_FIFO.Count > 0)
                {
                int index               = -1;
                var td_last             = ToDoSync_FIFO.Last(out index);
                // Any kind equal to td qualifies; the form stored in the queued item is not
                // compared.
                if (td == td_last._myToDo)
                    {
                    // For example, a queued _myInt of 120 plus a delta of -120 leaves 0, and the
                    // item stays queued.
                    td_last._myInt     += delta;
                    td_last.ToDo_DebugPrint(m, p, l);
                    return;
                    }
                }
            // When nothing matched, this always queues eScrollWheel for the editor form whatever
            // td was, with delta carried in _myInt through the page-number overload.
            addMyToDo(indent, APP.eToDo.eScrollWheel, MyForms.eForms.eForm_Editor, delta);
            }

        private static void ToDoSync_FIFO__Add(MyToDo _todo_)
            {
            // eBM_mouse and eDoNothing are never traced. eRefreshMB and eRedrawRow are traced only
            // when Debug_Refresh is set; the condition reduces to kind != X || Debug_Refresh.
            if (    _todo_._myToDo   != eToDo.eBM_mouse
                &&  _todo_._myToDo   != eToDo.eDoNothing
                &&  ((_todo_._myToDo    != eToDo.eRefreshMB) || (_todo_._myToDo == eToDo.eRefreshMB   && Debug_Refresh))
                &&  ((_todo_._myToDo    != eToDo.eRedrawRow) || (_todo_._myToDo == eToDo.eRedrawRow   && Debug_Refresh))
              )
                {
                // Forces the where-from flag on for this one print and then restores the saved
                // value, so other code sees its earlier setting.
                bool _o_ = ___Debug_whereFrom;
                ___Debug_whereFrom  = true;
                    {
                    // Count is read before Add, so it shows the position the item is about to
                    // take: with 3 items queued, it prints [ 3 ].
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0} ====== ToDoSync_FIFO[ {1} ] <<=======  {2}", 
                                _todo_._myIndent, ToDoSync_FIFO.Count, _todo_.ToString()));
                    }
                ___Debug_whereFrom  = _o_;
                }
            // The append happens whether or not the item was traced.
            ToDoSync_FIFO.Add(_todo_);
            }

        private static MyQueue<MyToDo> ___BG__ToDoSync_FIFO = null;
        private static MyQueue<MyToDo>   BG__ToDoSync_FIFO          { get
                {
                if (___BG__ToDoSync_FIFO == null)
                    ___BG__ToDoSync_FIFO = new MyQueue<MyToDo>();
                return ___BG__ToDoSync_FIFO;
                }
            }
        /// <summary>
        /// Selects the chat message that contains the given item and always reports DoNothing to
        /// the key handling.
        /// </summary>
        public static eKeyBehavior DoSelectTF(object o)
            {
            string m = "DoSelectTF: ";
            // A direct cast passes null through but throws InvalidCastException for any object
            // that is not a MyBase.
            var stk = (MyBase)o;
            MyDebug.DPrint(Global.sprintf("{0} {1}    tf: {2}", m, Dynamics.NamedPtr(o), Dynamics.NamedPtr(stk)));
            if (stk != null)
                {
                // Only a non-null chat message is selected. The cast to MyStack throws if the
                // message is some other MyBase.
                MyBase chatMsg  = stk.Get_myChatMsg();
                if (chatMsg != null)
                    Set_Selected(m, (MyStack)chatMsg);
                }
            return eKeyBehavior.DoNothing;
            }

        /// <summary>
        /// Has no side effect beyond the trace; the EverythingOff result tells the caller what to
        /// do.
        /// </summary>
        public static eKeyBehavior EverythingOff(object o)
            {
            MyDebug.DPrint(Global.sprintf("EverythingOff"));
            return eKeyBehavior.EverythingOff;
            }

        /// <summary>
        /// Empties Touch_FIFO and sends each touch to the matching handler on its view. It returns
        /// true when at least one touch was handled and false when the queue was already empty.
        /// </summary>
        public static bool HandleTouches(string indent)
            {
            bool ans = false;
            // The prefixed indent is used only by the hover trace; each handler call builds its
            // own label from kMainThreadPrefix.
            indent = kMainThreadPrefix + indent;
            // Handlers must run on the main thread, so a call from an event thread trips this
            // assert.
            MyDebug.DoAssert(APP.InMainThread, "Only do this from sync'd thread. Not from an Event");

            // Count is checked again on every pass, so touches added while handlers run are
            // handled in this same call.
            while (Touch_FIFO.Count != 0)
                {
                ans = true;
                TouchInfo   _ti            = Touch_FIFO.Dequeue();
                if (Debug_Hover)
                    {
                    MyDebug.DPrint(Global.sprintf("{0}Handle touches {1} hover-test pt: {2}      {3}", 
                                indent, _ti.eDoThis.ToString(), _ti.pt.ToString(), Dynamics.NamedPtr(_ti.stk_view)));
                    }
                // This value is never changed, so Up always passes fromTouch true.
                bool donothingFirst = true;
                switch (_ti.eDoThis)
                    {
                    case TouchInfo.eAct.Up:
                        _ti.stk_view.TouchUp_Event(kMainThreadPrefix + "TchUp: ", _ti.pt, 
                                    fromTouch: donothingFirst);
                        break;

                    case TouchInfo.eAct.Down:
                        _ti.stk_view.TouchDown_Event(kMainThreadPrefix + "TchDown: ", _ti.pt);
                        break;

                    case TouchInfo.eAct.Panning:
                        // Panning passes the touch's creation time so the view can relate movement
                        // to time.
                        _ti.stk_view.Panning_Event(kMainThreadPrefix + "Panning: ", 
                                _ti.pt, _ti.createTime);
                        break;

                    case TouchInfo.eAct.Pinched:
                        // A pinch passes its scale factor along with the point.
                        _ti.stk_view.Pinched_Event(kMainThreadPrefix + "Pinched: ", _ti.pt, _ti.scaler);
                        break;

                    case TouchInfo.eAct.DblClk:
                        _ti.stk_view.DblClk_Event(kMainThreadPrefix + "DblClk: ",  _ti.pt);
                        break;

                    case TouchInfo.eAct.RightUp:
                        _ti.stk_view.TouchUpRight_Event(kMainThreadPrefix + "Right: ", _ti.pt);
                        break;

                    case TouchInfo.eAct.CtrlUp:
                        _ti.stk_view.TouchCtrlUp_Event(kMainThreadPrefix + "CtrlUp: ", _ti.pt);
                        break;

                    case TouchInfo.eAct.ShiftedUp:
                        _ti.stk_view.TouchUpShifted_Event(kMainThreadPrefix + "Shifted: ", _ti.pt);
                        break;

                    case TouchInfo.eAct.ShiftedDown:
                        _ti.stk_view.TouchShiftedDown_Event(kMainThreadPrefix + "ShiftedDown: ", _ti.pt);
                        break;

                    case TouchInfo.eAct.ShiftedPanning:
                        // Shifted panning passes the creation time, the same as plain panning.
                        _ti.stk_view.PanningShifted_Event(kMainThreadPrefix + "ShiftedPanning: ", _ti.pt, _ti.createTime);
                        break;

                    default:
                        // An unknown action only asserts; the touch has already been dequeued and
                        // is not retried.
                        MyDebug.DoAssert(false, "Must handle all DoThis types: " + _ti.eDoThis.ToString());
                        break;
                    }
                }
            return ans;
            }

        #region .    Cursor and marker stuff

        //         =========================================================
        static get_set<bool> this___BlinkCursor_On;
        /// <summary>
        /// Created on first read with kDontDebugThis, the same pattern as the other two flags in
        /// this region.
        /// </summary>
        private static get_set<bool>    ___BlinkCursor_On       { get
                                            {
                                            if (this___BlinkCursor_On == null)
                                                this___BlinkCursor_On = new get_set<bool>(get_set<bool>.kDontDebugThis);
                                            return this___BlinkCursor_On;
                                            }
                                            }
        /// <summary>
        /// Reads the current state of the cursor-blink flag.
        /// </summary>
        public static bool              BlinkCursor_On          { get
                                            {
                                            return ___BlinkCursor_On.get;
                                            }
                                            }
        /// <summary>
        /// Returns the bool that get_set.set reports, held here as was.
        /// </summary>
        public static bool              setBlinkCursor_On(string indent, bool t)
                                            {
                                            bool was = ___BlinkCursor_On.set(indent, t);
                                            return was;
                                            }
        static get_set<bool> this___PauseCursorBlink;
        /// <summary>
        /// Created on first read, like ___BlinkCursor_On.
        /// </summary>
        private static get_set<bool>    ___PauseCursorBlink     { get
                                            {
                                            if (this___PauseCursorBlink == null)
                                                this___PauseCursorBlink = new get_set<bool>(get_set<bool>.kDontDebugThis);
                                            return this___PauseCursorBlink;
                                            }
                                            }
        /// <summary>
        /// Reads the pause flag from its wrapper.
        /// </summary>
        public static bool              PauseCursorBlink        { get
                                            {
                                            return ___PauseCursorBlink.get;
                                            }
                                            }
        /// <summary>
        /// Stores t and returns the bool that set reports.
        /// </summary>
        public static bool              setPauseCursorBlink(string indent, bool t)
                                            {
                                            bool was        = ___PauseCursorBlink.set(indent, t);
                                            return was;
                                            }
        static get_set<bool> this___StartupPauseCursorBlink;
        /// <summary>
        /// A separate wrapper from PauseCursorBlink; each one is created on its first read.
        /// </summary>
        private static get_set<bool>    ___StartupPauseCursorBlink { get
                                            {
                                            if (this___StartupPauseCursorBlink == null)
                                                this___StartupPauseCursorBlink = new get_set<bool>(get_set<bool>.kDontDebugThis);
                                            return this___StartupPauseCursorBlink;
                                            }
                                            }
        /// <summary>
        /// Reads the startup pause flag.
        /// </summary>
        public static bool              StartupPauseCursorBlink { get
                                            {
                                            return ___StartupPauseCursorBlink.get;
                                            }
                                            }
        /// <summary>
        /// Stores t through the wrapper and returns the bool that set reports.
        /// </summary>
        public static bool              setStartupPauseCursorBlink(string indent, bool t)
                                            {
                                            bool was        = ___StartupPauseCursorBlink.set(indent, t);
                                            return was;
                                            }
        #endregion  e    Cursor and marker stuff
        }
    }
