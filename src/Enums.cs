/*
 * Plain enumerations shared across the program: options for matrix operations, bit-flag sets for
 * UI class kinds, border sides and key behavior, and single-choice lists for alignment, fonts,
 * platforms, cursor placement and colors. None of them carry methods. The [Flags] types are
 * combined with bitwise OR and tested with bitwise AND. In the other types the first member is the
 * default value 0.
 */
using System;

namespace FenvaTra
{
    public enum AngleUnit
    {
        Radians,
        Degrees,
    }

    public enum Matrix3DReflectionPlane
    {
        XY,
        YZ,
        ZX,
    }

    public enum MatrixAxis
    {
        X,
        Y,
        Z,
    }

    public enum MatrixDirection
    {
        Horizontal,
        Vertical,
    }

    public enum MatrixPosition
    {
        Start,
        End,
    }

    public enum MatrixReductionForm
    {
        RowEchelonForm,
        ReducedRowEchelonForm,
    }

    public enum MatrixRotationDirection
    {
        Clockwise,
        CounterClockwise,
    }

    public enum MatrixSolutionState
    {
        None,
        Unique,
        Infinite,
    }

    /// <summary>
    /// Each class kind owns one bit, so a long mask can name several kinds at once: myButton |
    /// myLabel is 8 + 16 = 24, and none is 0, the empty mask.
    /// </summary>
    [Flags]
    public enum bClassType : long
    {
        none = 0L,
        myNode = 1L,
        myStack = 2L,
        myView_Stk = 4L,
        myButton = 8L,
        myLabel = 16L,
        myEqLabel = 32L,
        myTextField = 64L,
        myCell = 128L,
        myEqRow = 256L,
        myEqCmt = 512L,
        mySection = 1024L,
        myPage = 2048L,
        myProject = 4096L,
        myKey = 8192L,
        myKbRow = 16384L,
        myKeyboard = 32768L,
        myMsgBox = 131072L,
        myDialog = 262144L,
        myLogDialog = 524288L,
        myMenuDiag = 1048576L,
        myNavBar = 2097152L,
        myTable = 4194304L,
        myTableRow = 8388608L,
        myGrabBar = 16777216L,
        myScrollBar = 33554432L,
        myMessage = 67108864L,
        myLogView_Stk = 134217728L,
        myMultiLineTF = 268435456L,
        myFunction = 536870912L,
        my_Unused_1 = 1073741824L,
        my_Unused_2 = -2147483648L,
    }

    /// <summary>
    /// Sides and line weight are separate bits, so a value such as Top | Thick (1 + 16 = 17) asks
    /// for a thick top border.
    /// </summary>
    [Flags]
    public enum eBorderType : long
    {
        none = 0L,
        Top = 1L,
        Bottom = 2L,
        Left = 4L,
        Right = 8L,
        Thick = 16L,
        Mid = 32L,
        Thin = 64L,
        drawLast = 128L,
        /// <summary>
        /// These combine only side bits: TopBottom is 3, LeftRight is 12 and All is 15, with no
        /// weight bits set.
        /// </summary>
        TopBottom = Top | Bottom,
        LeftRight = Left | Right,
        All = Top | Bottom | Left | Right,
    }

    public enum eCursorLoc
    {
        none,
        Left,
        Right,
        Box,
        TouchedPoint,
    }

    public enum eDebug
    {
        Turn_On,
        Turn_Off,
        Leave_Alone,
    }

    public enum eDevicePlatform
    {
        Android,
        iOS,
        WindowsPhone,
        Windows,
        WindowsTablet,
        SurfaceHub,
        Xbox,
        IoT,
        Unknown,
        tvOS,
        watchOS,
        macOS,
        Tizen,
        Linux,
    }

    public enum eDiagCheckBoxType
    {
        none,
        Marked,
        Share,
        Editor,
        Enable,
        Help,
        Call,
        Mute,
    }

    public enum eEqRules
    {
        None,
        ReadOnly,
        TBD,
    }

    public enum eEqeType
    {
        Invalid,
        Given,
        Edit,
        Conversion,
        Answer,
        Chemistry,
        Other,
    }

    public enum eFontType
    {
        NoChange,
        Default,
        Node_Default,
        Node_Italic,
        Node_Bold,
        /// <summary>
        /// NumberOfFonts is fifth from zero, so its value is 5, the count of members above it, and
        /// it can size a table indexed by those members; None follows it at 6.
        /// </summary>
        NumberOfFonts,
        None,
    }

    public enum eGradientDir
    {
        horz,
        vert,
        fwdDiag,
        backDiag,
        radial,
    }

    public enum eHorzAlign
    {
        /// <summary>
        /// invalid sits first, so an unset alignment with value 0 reads as invalid rather than as
        /// Left; eVertAlign and eStkDir follow the same pattern.
        /// </summary>
        invalid,
        Left,
        Center,
        Right,
    }

    /// <summary>
    /// Every member is a distinct power of two and none is zero, so default(eKeyBehavior) is 0 and
    /// matches no named member; callers combine these flags with bitwise OR.
    /// </summary>
    [Flags]
    public enum eKeyBehavior
    {
        DoNothing = 1,
        EverythingOff = 2,
        Menus_Off = 4,
        LeaveMenus_On = 8,
        LeaveKeyboard_On = 16,
        TurnKeyboard_Off = 32,
        LeaveToolTip_On = 64,
    }

    public enum eKeyDirection
    {
        Left,
        Right,
        Up,
        Down,
        PageUp,
        PageDown,
    }

    public enum ePlatform
    {
        IOS,
        Drd,
        UWP,
        MAC,
        Win,
        Crm,
        Lnx,
    }

    public enum eStkDir
    {
        invalid,
        Vert_BotUp,
        Vert_TopDown,
        Horz_LeftRight,
        Random,
    }

    public enum eVertAlign
    {
        invalid,
        Top,
        Center,
        Bottom,
    }

    public enum eWhichBox
    {
        Left,
        Right,
        Modify,
        Center,
        Left_Static,
        Right_Static,
    }

    public enum eXmlColors
    {
        Default,
        eNode_BackColor_1,
        eNode_BackColor_2,
        eNode_BackColor_3,
        eNode_BackColor_4,
        eNode_BackColor_5,
        eNode_BackColor_Highlight,
    }
} // namespace
