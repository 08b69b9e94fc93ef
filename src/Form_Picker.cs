/*
 * Holds the file picker form as one lazily created instance. Its control tree is described by an
 * embedded XML string. makeInstance creates and builds the form only once, and _this_ returns that
 * instance, or null before the first call. Static fields hold the picker's controls and its state,
 * such as the open directory, the sort direction, the current operation and the last file info.
 * That state is shared by every caller because it is static.
 */
using DebugStuff;

namespace FenvaTra {
    public partial class MyForms
    {
        public partial class Form_Picker : MyForms.MyFormType
        {

            /// <summary>
            /// The single instance. It stays null until makeInstance runs.
            /// </summary>
            private  static   Form_Picker ___inst = null;
            /// <summary>
            /// Nested class elements give the layout tree: main panel, content panels, list and
            /// keyboard panels, and a header with its buttons. The fsList element lists two
            /// columns, Name and Modified, each with two integers.
            /// </summary>
            private  static   string __xml_str__ = "<class name=\"Form_Picker\">   <class  type=\"Panel\" name=\"mainPnl\"                                  >       <class  type=\"Panel\" name=\"contentPnlBrdr\"                       >           <class  type=\"Panel\" name=\"contentPnl\"                       >               <class  type=\"Panel\" name=\"nonKeyboardPnlBrdr\"           >                   <class  type=\"Panel\" name=\"nonKeyboardPnl\"           >                       <class  type=\"Panel\" name=\"buttonPnl\"            >                           <class  type=\"Button\" name=\"newRecentsBut\"   icon=\"file_open_256\" ></class>                           <class  type=\"Button\" name=\"newBrowseBut\"    icon=\"file_open_256\" ></class>                           <class  type=\"Label\" name=\"titleLbl\"         text=\"where are my files\" ></class>                       </class>                       <class  type=\"Panel\" name=\"fsListPnl\"            >                           <class  type=\"Panel\" name=\"listHeaderPnl\"    >                           </class>                           <class  type=\"ListView\" name=\"fsList\"        ><list><obj><name>Name</name><int>0</int><int>400</int></obj><obj><name>Modified</name><int>0</int><int>85</int></obj></list></class>                       </class>                   </class>               </class>               <class  type=\"Panel\" name=\"keyboardPnl\"                  >                   <class  type=\"BitMap\" name=\"keyboardPB\"              ></class>               </class>           </class>       </class>       <class  type=\"Panel\" name=\"headerPnl\"                            >           <class  type=\"Button\" name=\"cancelBut\"                       icon=\"cancel\" ></class>           <class  type=\"Button\" name=\"pickerDone\"                      icon=\"save\" ></class>           <class  type=\"Button\" name=\"tipsBut\"                         icon=\"tool_tip\" ></class>           <class  type=\"Button\" name=\"iconBut\"                         text=\"Icon\" ></class>           <class  type=\"Button\" name=\"contactsBut\"                     icon=\"contacts_256\" ></class>           <class  type=\"Button\" name=\"keyboardBut\"                     icon=\"keyboard\" ></class>           <class  type=\"Button\" name=\"touchBehaviorBut\"                ></class>           <class  type=\"Button\" name=\"helpBut\"                         icon=\"help\" ></class>           <class  type=\"Button\" name=\"fsOpenBut\"                       icon=\"file_open_256\" ></class>           <class  type=\"Button\" name=\"forwardBut\"                      icon=\"nav_right_256\" ></class>           <class  type=\"Button\" name=\"fsNewFileBut\"                    icon=\"file_new_256\" ></class>           <class  type=\"Button\" name=\"hamburgerBut\"                    icon=\"hamburger\" ></class>           <class  type=\"Button\" name=\"homeBut\"                         icon=\"home\" ></class>           <class  type=\"Button\" name=\"fsPasteBut\"                      icon=\"file_paste_256\" ></class>           <class  type=\"Button\" name=\"fsNewDirBut\"                     icon=\"file_newDir_256\" ></class>           <class  type=\"Button\" name=\"backBut\"                         icon=\"nav_left_256\" ></class>           <class  type=\"Button\" name=\"fsRenameBut\"                     icon=\"file_rename_256\" ></class>           <class  type=\"Button\" name=\"fsCopyBut\"                       icon=\"file_copy_256\" ></class>           <class  type=\"Button\" name=\"connectedBut\"                    ></class>           <class  type=\"Button\" name=\"fsDeleteBut\"                     icon=\"file_delete_256\" ></class>       </class>   </class> </class>";



                                public static bool haveInstance()
                                {
                                    return ___inst != null;
                                }

                                /// <summary>
                                /// Calling this again does nothing once the instance exists. The
                                /// first call builds the form from its description right away.
                                /// </summary>
                                public static void makeInstance(string indent)
                                {
                                    if ( ___inst == null ) {
                                        ___inst = new Form_Picker();
                                        StartBuildForm_Instance(indent, ___inst, true);

                                    }
                                }

                                /// <summary>
                                /// Returns null until makeInstance has been called, so callers must
                                /// create the instance first or check haveInstance.
                                /// </summary>
                                public static Form_Picker _this_
                                {
                                    get { return ___inst; }
                                }


            /// <summary>
            /// Static flag, false by default, for the file version history mode of the picker.
            /// </summary>
            public static bool         do_FilelVerHistory = false;
            public static MyFilePicker        _myFilePicker;
            public static MyControl_Button    _myHamburgerBut;
            public static MyControl_Button    _myHomeBut;
            public static MyControl_Button    _myContactsBut;
            public static MyControl_Button    _myFsCopyBut;
            public static MyControl_Button    _myFsDeleteBut;
            public static MyControl_Button    _myFsNewFileBut;
            public static MyControl_Button    _myFsNewDirBut;
            public static MyControl_Button    _myFsPasteBut;
            public static MyControl_Button    _myFsRenameBut;
            public static MyControl_Button    _myFsOpenBut;
            public static MyControl_Button    _myTouchBehaviorMsg;
            public static MyControl_Button    _myPickerDoneBut;
            public static MyControl_Button    _myCancelBut;
            /// <summary>
            /// Static directory path of the picker. It is not set in this class body.
            /// </summary>
            public static string              OpenDirPath;
            public static MyControl_Panel     _myFsListPnl;
            public static MyControl_Panel     _myListHeaderPnl;
            public static MyControl_ListView  _myFsList;
            /// <summary>
            /// Sort direction flag for dates. It starts as false.
            /// </summary>
            public static bool                DateAscending = false;

            /// <summary>
            /// The current picker operation. It starts as a file open.
            /// </summary>
            private static eDoing ___doing = eDoing.eFileOpen;

            /// <summary>
            /// Starts as null. It is kept as TMA_Cloud file info for the top MyDocs directory.
            /// </summary>
            public static TMA_Cloud.MyFileInfo top_MyDocs_Directory = null;

            public static int  touchBehaviorFontSize;

            /// <summary>
            /// Passes the picker's form enum to the base form constructor.
            /// </summary>
            public Form_Picker() : base(eForms.eForm_Picker) {
            }

            #region Control Properties//##################################################
            /// <summary>
            /// Finds the fsList control by the form name and the control name through getInstance
            /// on the current instance.
            /// </summary>
            private static MyControl_ListView fsList() {
                return (MyControl_ListView)getInstance("Form_Picker", __METHOD__("fsList"), ___inst);            
            }
            #endregion

            /// <summary>
            /// Static flag that starts as true.
            /// </summary>
            private static bool doOnce = true;

            /// <summary>
            /// The last file info handled by the picker, kept together with an XML string in
            /// lastFIxml.
            /// </summary>
            public static TMA_Cloud.MyFileInfo lastFI;
            public static string lastFIxml;
        } //End ClasForm_Picker
    }

}
