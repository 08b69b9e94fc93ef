/*
 * Declares one nested ML.EntityPair subclass per font entity and collects their shared instances
 * into a caller's list. Each class passes its name, beginning with an ampersand, and its text to
 * the base constructor. Each keeps an instance in its static _this_ field, which the class's own
 * field initializer and every later constructor call both write. MyEnts.loadEntityList reads those
 * fields for every class from Sin to u__2224, in declaration order, and appends them. The list
 * keeps whatever _this_ holds at the moment of that call, so the timing of construction decides
 * which objects the list and the _this_ fields share.
 */
using System.Collections.Generic;

namespace FenvaTra
{
    /// <summary>
    /// The font entities: one ML.EntityPair class per character, named after its HTML entity (or
    /// u__XXXX for code point U+XXXX). Each holds its entry in _this_; constructing one makes it the
    /// entry, so the instance Entity.init_Entity registers is the one the Entity getters return.
    /// </summary>
    public partial class MyFonts
    {
        /// <summary>
        /// Trace for amp: the first read of amp._this_ runs the field initializer, which calls
        /// amp(). That constructor stores the new object in _this_, and the initializer then stores
        /// the same object again. A later new amp() overwrites _this_ with the newer object, so
        /// anything still holding the first one now has a different instance from the one _this_
        /// returns.
        /// </summary>
        public class amp : ML.EntityPair { public static ML.EntityPair _this_ = new amp(); public amp() : base("&amp", "\u0026") { _this_ = this; } }
        public class Space : ML.EntityPair { public static ML.EntityPair _this_ = new Space(); public Space() : base("&Space", "\u0020") { _this_ = this; } }
        public class apos : ML.EntityPair { public static ML.EntityPair _this_ = new apos(); public apos() : base("&apos", "\u0027") { _this_ = this; } }
        /// <summary>
        /// NewLine and Tab hold control characters as escapes. In a C# string literal a line-feed
        /// escape gives a one-character string and does not end the source line, so each
        /// declaration still compiles as one line.
        /// </summary>
        public class NewLine : ML.EntityPair { public static ML.EntityPair _this_ = new NewLine(); public NewLine() : base("&NewLine", "\u000a") { _this_ = this; } }
        public class Tab : ML.EntityPair { public static ML.EntityPair _this_ = new Tab(); public Tab() : base("&Tab", "\u0009") { _this_ = this; } }
        /// <summary>
        /// By its name SpaceRadical's text is another kind of space, and its escape differs from
        /// Space's. Text comparisons therefore treat the two as unequal even where both show as
        /// blank.
        /// </summary>
        public class SpaceRadical : ML.EntityPair { public static ML.EntityPair _this_ = new SpaceRadical(); public SpaceRadical() : base("&SpaceRadical", "\u2002") { _this_ = this; } }
        /// <summary>
        /// The class is called times1, but the name passed is "&amp;times". The base receives the
        /// string, not the class name, so renaming the class leaves the entity name as it is.
        /// </summary>
        public class times1 : ML.EntityPair { public static ML.EntityPair _this_ = new times1(); public times1() : base("&times", "\u00d7") { _this_ = this; } }
        /// <summary>
        /// menuright_mac and menuright further down pass different names and different escapes.
        /// Only menuright is in the list that loadEntityList builds.
        /// </summary>
        public class menuright_mac : ML.EntityPair { public static ML.EntityPair _this_ = new menuright_mac(); public menuright_mac() : base("&menuright_mac", "\u203a") { _this_ = this; } }
        /// <summary>
        /// From Sin to Atom the text is a run of lowercase letters, not a single character, and the
        /// name is the same word capitalised after the ampersand. For Sin, "&amp;Sin" stands for
        /// the three-character text "sin". These are the first entries loadEntityList appends, in
        /// this same order.
        /// </summary>
        public class Sin : ML.EntityPair { public static ML.EntityPair _this_ = new Sin(); public Sin() : base("&Sin", "sin") { _this_ = this; } }
        /// <summary>
        /// Each hyperbolic form follows its base function and adds an h to both the name and the
        /// text; for example "&amp;Tanh" gives "tanh". They are separate classes, so Sin and Sinh
        /// each keep their own _this_.
        /// </summary>
        public class Sinh : ML.EntityPair { public static ML.EntityPair _this_ = new Sinh(); public Sinh() : base("&Sinh", "sinh") { _this_ = this; } }
        public class Cos : ML.EntityPair { public static ML.EntityPair _this_ = new Cos(); public Cos() : base("&Cos", "cos") { _this_ = this; } }
        public class Cosh : ML.EntityPair { public static ML.EntityPair _this_ = new Cosh(); public Cosh() : base("&Cosh", "cosh") { _this_ = this; } }
        public class Tan : ML.EntityPair { public static ML.EntityPair _this_ = new Tan(); public Tan() : base("&Tan", "tan") { _this_ = this; } }
        public class Tanh : ML.EntityPair { public static ML.EntityPair _this_ = new Tanh(); public Tanh() : base("&Tanh", "tanh") { _this_ = this; } }
        /// <summary>
        /// _this_ is a public writable field typed ML.EntityPair, not Sec. Any code may store any
        /// ML.EntityPair in it, and getting a Sec back needs a cast that succeeds only while the
        /// field still holds a Sec.
        /// </summary>
        public class Sec : ML.EntityPair { public static ML.EntityPair _this_ = new Sec(); public Sec() : base("&Sec", "sec") { _this_ = this; } }
        public class Sech : ML.EntityPair { public static ML.EntityPair _this_ = new Sech(); public Sech() : base("&Sech", "sech") { _this_ = this; } }
        public class Cot : ML.EntityPair { public static ML.EntityPair _this_ = new Cot(); public Cot() : base("&Cot", "cot") { _this_ = this; } }
        public class Coth : ML.EntityPair { public static ML.EntityPair _this_ = new Coth(); public Coth() : base("&Coth", "coth") { _this_ = this; } }
        public class Csc : ML.EntityPair { public static ML.EntityPair _this_ = new Csc(); public Csc() : base("&Csc", "csc") { _this_ = this; } }
        public class Csch : ML.EntityPair { public static ML.EntityPair _this_ = new Csch(); public Csch() : base("&Csch", "csch") { _this_ = this; } }
        /// <summary>
        /// Every class has its own static field and its own type initializer, so building Ln._this_
        /// never builds Log's. Each class is set up on its own first use, in whatever order callers
        /// reach them.
        /// </summary>
        public class Ln : ML.EntityPair { public static ML.EntityPair _this_ = new Ln(); public Ln() : base("&Ln", "ln") { _this_ = this; } }
        public class Lim : ML.EntityPair { public static ML.EntityPair _this_ = new Lim(); public Lim() : base("&Lim", "lim") { _this_ = this; } }
        public class Log : ML.EntityPair { public static ML.EntityPair _this_ = new Log(); public Log() : base("&Log", "log") { _this_ = this; } }
        /// <summary>
        /// Rt, Rad, Deg, Mol and Atom follow the same rule of a capitalised name and lowercase
        /// text. Deg gives the letters "deg", while the lowercase class deg further down gives a
        /// single character, so the two names differ only by the case of one letter.
        /// </summary>
        public class Rt : ML.EntityPair { public static ML.EntityPair _this_ = new Rt(); public Rt() : base("&Rt", "rt") { _this_ = this; } }
        public class Rad : ML.EntityPair { public static ML.EntityPair _this_ = new Rad(); public Rad() : base("&Rad", "rad") { _this_ = this; } }
        public class Deg : ML.EntityPair { public static ML.EntityPair _this_ = new Deg(); public Deg() : base("&Deg", "deg") { _this_ = this; } }
        public class Mol : ML.EntityPair { public static ML.EntityPair _this_ = new Mol(); public Mol() : base("&Mol", "mol") { _this_ = this; } }
        public class Atom : ML.EntityPair { public static ML.EntityPair _this_ = new Atom(); public Atom() : base("&Atom", "atom") { _this_ = this; } }
        public class PlusMinus : ML.EntityPair { public static ML.EntityPair _this_ = new PlusMinus(); public PlusMinus() : base("&PlusMinus", "\u00b1") { _this_ = this; } }
        public class DoubleLeftArrow : ML.EntityPair { public static ML.EntityPair _this_ = new DoubleLeftArrow(); public DoubleLeftArrow() : base("&DoubleLeftArrow", "\u21d0") { _this_ = this; } }
        public class DoubleRightarrow : ML.EntityPair { public static ML.EntityPair _this_ = new DoubleRightarrow(); public DoubleRightarrow() : base("&DoubleRightarrow", "\u21d2") { _this_ = this; } }
        /// <summary>
        /// The unchecked and checked box entries use adjacent escapes, 2610 and 2611, so their
        /// texts differ by exactly one code point.
        /// </summary>
        public class CkBxUnCkd : ML.EntityPair { public static ML.EntityPair _this_ = new CkBxUnCkd(); public CkBxUnCkd() : base("&CkBxUnCkd", "\u2610") { _this_ = this; } }
        public class CkBxCkd : ML.EntityPair { public static ML.EntityPair _this_ = new CkBxCkd(); public CkBxCkd() : base("&CkBxCkd", "\u2611") { _this_ = this; } }
        /// <summary>
        /// lt and gt use the markup entity names for the angle brackets, with the ampersand and no
        /// closing semicolon. "&amp;lt" stands for "&lt;" and "&amp;gt" for "&gt;".
        /// </summary>
        public class lt : ML.EntityPair { public static ML.EntityPair _this_ = new lt(); public lt() : base("&lt", "\u003c") { _this_ = this; } }
        public class gt : ML.EntityPair { public static ML.EntityPair _this_ = new gt(); public gt() : base("&gt", "\u003e") { _this_ = this; } }
        /// <summary>
        /// EmptyBox is a separate entry from CkBxUnCkd, and its escape is 25a1 against 2610.
        /// </summary>
        public class EmptyBox : ML.EntityPair { public static ML.EntityPair _this_ = new EmptyBox(); public EmptyBox() : base("&EmptyBox", "\u25a1") { _this_ = this; } }
        /// <summary>
        /// A through Z and a through z map each letter to itself: "&amp;A" gives "A". Each letter's
        /// name is therefore two characters long and its text one.
        /// </summary>
        public class A : ML.EntityPair { public static ML.EntityPair _this_ = new A(); public A() : base("&A", "A") { _this_ = this; } }
        public class B : ML.EntityPair { public static ML.EntityPair _this_ = new B(); public B() : base("&B", "B") { _this_ = this; } }
        /// <summary>
        /// The single-letter class names are nested in MyFonts. Inside MyFonts they hide any other
        /// type named C, D and so on that is visible from the namespace, so code there that names
        /// such a type reaches the nested class instead.
        /// </summary>
        public class C : ML.EntityPair { public static ML.EntityPair _this_ = new C(); public C() : base("&C", "C") { _this_ = this; } }
        public class D : ML.EntityPair { public static ML.EntityPair _this_ = new D(); public D() : base("&D", "D") { _this_ = this; } }
        public class E : ML.EntityPair { public static ML.EntityPair _this_ = new E(); public E() : base("&E", "E") { _this_ = this; } }
        public class F : ML.EntityPair { public static ML.EntityPair _this_ = new F(); public F() : base("&F", "F") { _this_ = this; } }
        public class G : ML.EntityPair { public static ML.EntityPair _this_ = new G(); public G() : base("&G", "G") { _this_ = this; } }
        public class H : ML.EntityPair { public static ML.EntityPair _this_ = new H(); public H() : base("&H", "H") { _this_ = this; } }
        public class I : ML.EntityPair { public static ML.EntityPair _this_ = new I(); public I() : base("&I", "I") { _this_ = this; } }
        public class J : ML.EntityPair { public static ML.EntityPair _this_ = new J(); public J() : base("&J", "J") { _this_ = this; } }
        public class K : ML.EntityPair { public static ML.EntityPair _this_ = new K(); public K() : base("&K", "K") { _this_ = this; } }
        public class L : ML.EntityPair { public static ML.EntityPair _this_ = new L(); public L() : base("&L", "L") { _this_ = this; } }
        public class M : ML.EntityPair { public static ML.EntityPair _this_ = new M(); public M() : base("&M", "M") { _this_ = this; } }
        public class N : ML.EntityPair { public static ML.EntityPair _this_ = new N(); public N() : base("&N", "N") { _this_ = this; } }
        public class O : ML.EntityPair { public static ML.EntityPair _this_ = new O(); public O() : base("&O", "O") { _this_ = this; } }
        public class P : ML.EntityPair { public static ML.EntityPair _this_ = new P(); public P() : base("&P", "P") { _this_ = this; } }
        public class Q : ML.EntityPair { public static ML.EntityPair _this_ = new Q(); public Q() : base("&Q", "Q") { _this_ = this; } }
        public class R : ML.EntityPair { public static ML.EntityPair _this_ = new R(); public R() : base("&R", "R") { _this_ = this; } }
        public class S : ML.EntityPair { public static ML.EntityPair _this_ = new S(); public S() : base("&S", "S") { _this_ = this; } }
        public class T : ML.EntityPair { public static ML.EntityPair _this_ = new T(); public T() : base("&T", "T") { _this_ = this; } }
        public class U : ML.EntityPair { public static ML.EntityPair _this_ = new U(); public U() : base("&U", "U") { _this_ = this; } }
        public class V : ML.EntityPair { public static ML.EntityPair _this_ = new V(); public V() : base("&V", "V") { _this_ = this; } }
        public class W : ML.EntityPair { public static ML.EntityPair _this_ = new W(); public W() : base("&W", "W") { _this_ = this; } }
        public class X : ML.EntityPair { public static ML.EntityPair _this_ = new X(); public X() : base("&X", "X") { _this_ = this; } }
        public class Y : ML.EntityPair { public static ML.EntityPair _this_ = new Y(); public Y() : base("&Y", "Y") { _this_ = this; } }
        public class Z : ML.EntityPair { public static ML.EntityPair _this_ = new Z(); public Z() : base("&Z", "Z") { _this_ = this; } }
        /// <summary>
        /// C# identifiers are case-sensitive, so the lowercase letters are separate classes from
        /// the capitals. a and A hold different instances with different texts.
        /// </summary>
        public class a : ML.EntityPair { public static ML.EntityPair _this_ = new a(); public a() : base("&a", "a") { _this_ = this; } }
        public class b : ML.EntityPair { public static ML.EntityPair _this_ = new b(); public b() : base("&b", "b") { _this_ = this; } }
        public class c : ML.EntityPair { public static ML.EntityPair _this_ = new c(); public c() : base("&c", "c") { _this_ = this; } }
        public class d : ML.EntityPair { public static ML.EntityPair _this_ = new d(); public d() : base("&d", "d") { _this_ = this; } }
        public class e : ML.EntityPair { public static ML.EntityPair _this_ = new e(); public e() : base("&e", "e") { _this_ = this; } }
        public class f : ML.EntityPair { public static ML.EntityPair _this_ = new f(); public f() : base("&f", "f") { _this_ = this; } }
        public class g : ML.EntityPair { public static ML.EntityPair _this_ = new g(); public g() : base("&g", "g") { _this_ = this; } }
        public class h : ML.EntityPair { public static ML.EntityPair _this_ = new h(); public h() : base("&h", "h") { _this_ = this; } }
        /// <summary>
        /// i, j, k and the rest are type names here. A loop variable called i inside another member
        /// of MyFonts is still legal; the local simply hides the class within its scope.
        /// </summary>
        public class i : ML.EntityPair { public static ML.EntityPair _this_ = new i(); public i() : base("&i", "i") { _this_ = this; } }
        public class j : ML.EntityPair { public static ML.EntityPair _this_ = new j(); public j() : base("&j", "j") { _this_ = this; } }
        public class k : ML.EntityPair { public static ML.EntityPair _this_ = new k(); public k() : base("&k", "k") { _this_ = this; } }
        public class l : ML.EntityPair { public static ML.EntityPair _this_ = new l(); public l() : base("&l", "l") { _this_ = this; } }
        public class m : ML.EntityPair { public static ML.EntityPair _this_ = new m(); public m() : base("&m", "m") { _this_ = this; } }
        public class n : ML.EntityPair { public static ML.EntityPair _this_ = new n(); public n() : base("&n", "n") { _this_ = this; } }
        public class o : ML.EntityPair { public static ML.EntityPair _this_ = new o(); public o() : base("&o", "o") { _this_ = this; } }
        public class p : ML.EntityPair { public static ML.EntityPair _this_ = new p(); public p() : base("&p", "p") { _this_ = this; } }
        public class q : ML.EntityPair { public static ML.EntityPair _this_ = new q(); public q() : base("&q", "q") { _this_ = this; } }
        public class r : ML.EntityPair { public static ML.EntityPair _this_ = new r(); public r() : base("&r", "r") { _this_ = this; } }
        public class s : ML.EntityPair { public static ML.EntityPair _this_ = new s(); public s() : base("&s", "s") { _this_ = this; } }
        public class t : ML.EntityPair { public static ML.EntityPair _this_ = new t(); public t() : base("&t", "t") { _this_ = this; } }
        public class u : ML.EntityPair { public static ML.EntityPair _this_ = new u(); public u() : base("&u", "u") { _this_ = this; } }
        public class v : ML.EntityPair { public static ML.EntityPair _this_ = new v(); public v() : base("&v", "v") { _this_ = this; } }
        public class w : ML.EntityPair { public static ML.EntityPair _this_ = new w(); public w() : base("&w", "w") { _this_ = this; } }
        public class x : ML.EntityPair { public static ML.EntityPair _this_ = new x(); public x() : base("&x", "x") { _this_ = this; } }
        public class y : ML.EntityPair { public static ML.EntityPair _this_ = new y(); public y() : base("&y", "y") { _this_ = this; } }
        /// <summary>
        /// z is the last letter entry. loadEntityList appends tilde right after it, matching
        /// declaration order.
        /// </summary>
        public class z : ML.EntityPair { public static ML.EntityPair _this_ = new z(); public z() : base("&z", "z") { _this_ = this; } }
        /// <summary>
        /// tilde and DiacriticalTilde further down pass the same escape under different names. A
        /// lookup from text back to a name has two candidates for this character, and which one it
        /// finds depends on that lookup's own order.
        /// </summary>
        public class tilde : ML.EntityPair { public static ML.EntityPair _this_ = new tilde(); public tilde() : base("&tilde", "\u02dc") { _this_ = this; } }
        /// <summary>
        /// A C# identifier cannot start with a digit, so the digit classes carry a leading
        /// underscore while their names keep the bare digit. _0 passes "&amp;0" with the text "0".
        /// </summary>
        public class _0 : ML.EntityPair { public static ML.EntityPair _this_ = new _0(); public _0() : base("&0", "0") { _this_ = this; } }
        public class _1 : ML.EntityPair { public static ML.EntityPair _this_ = new _1(); public _1() : base("&1", "1") { _this_ = this; } }
        public class _2 : ML.EntityPair { public static ML.EntityPair _this_ = new _2(); public _2() : base("&2", "2") { _this_ = this; } }
        public class _3 : ML.EntityPair { public static ML.EntityPair _this_ = new _3(); public _3() : base("&3", "3") { _this_ = this; } }
        public class _4 : ML.EntityPair { public static ML.EntityPair _this_ = new _4(); public _4() : base("&4", "4") { _this_ = this; } }
        public class _5 : ML.EntityPair { public static ML.EntityPair _this_ = new _5(); public _5() : base("&5", "5") { _this_ = this; } }
        public class _6 : ML.EntityPair { public static ML.EntityPair _this_ = new _6(); public _6() : base("&6", "6") { _this_ = this; } }
        public class _7 : ML.EntityPair { public static ML.EntityPair _this_ = new _7(); public _7() : base("&7", "7") { _this_ = this; } }
        public class _8 : ML.EntityPair { public static ML.EntityPair _this_ = new _8(); public _8() : base("&8", "8") { _this_ = this; } }
        public class _9 : ML.EntityPair { public static ML.EntityPair _this_ = new _9(); public _9() : base("&9", "9") { _this_ = this; } }
        /// <summary>
        /// From excl to rbrace each ASCII punctuation mark gets a word name. euro and fracsl are
        /// the only escapes in this run outside the ASCII range.
        /// </summary>
        public class excl : ML.EntityPair { public static ML.EntityPair _this_ = new excl(); public excl() : base("&excl", "\u0021") { _this_ = this; } }
        /// <summary>
        /// The text for quot is a double quote given as an escape. In C# that escape is a character
        /// inside the literal, not the literal's closing delimiter, so the string holds one quote
        /// mark.
        /// </summary>
        public class quot : ML.EntityPair { public static ML.EntityPair _this_ = new quot(); public quot() : base("&quot", "\u0022") { _this_ = this; } }
        public class num : ML.EntityPair { public static ML.EntityPair _this_ = new num(); public num() : base("&num", "\u0023") { _this_ = this; } }
        public class dollar : ML.EntityPair { public static ML.EntityPair _this_ = new dollar(); public dollar() : base("&dollar", "\u0024") { _this_ = this; } }
        public class percnt : ML.EntityPair { public static ML.EntityPair _this_ = new percnt(); public percnt() : base("&percnt", "\u0025") { _this_ = this; } }
        public class euro : ML.EntityPair { public static ML.EntityPair _this_ = new euro(); public euro() : base("&euro", "\u20ac") { _this_ = this; } }
        public class lpar : ML.EntityPair { public static ML.EntityPair _this_ = new lpar(); public lpar() : base("&lpar", "\u0028") { _this_ = this; } }
        public class rpar : ML.EntityPair { public static ML.EntityPair _this_ = new rpar(); public rpar() : base("&rpar", "\u0029") { _this_ = this; } }
        public class ast : ML.EntityPair { public static ML.EntityPair _this_ = new ast(); public ast() : base("&ast", "\u002a") { _this_ = this; } }
        public class plus : ML.EntityPair { public static ML.EntityPair _this_ = new plus(); public plus() : base("&plus", "\u002b") { _this_ = this; } }
        public class comma : ML.EntityPair { public static ML.EntityPair _this_ = new comma(); public comma() : base("&comma", "\u002c") { _this_ = this; } }
        /// <summary>
        /// This ASCII hyphen-minus has no word name, so its class and its name use the u__
        /// code-point form. hyphen and minus further down pass different escapes under word names.
        /// </summary>
        public class u__002D : ML.EntityPair { public static ML.EntityPair _this_ = new u__002D(); public u__002D() : base("&u__002D", "\u002d") { _this_ = this; } }
        public class period : ML.EntityPair { public static ML.EntityPair _this_ = new period(); public period() : base("&period", "\u002e") { _this_ = this; } }
        public class sol : ML.EntityPair { public static ML.EntityPair _this_ = new sol(); public sol() : base("&sol", "\u002f") { _this_ = this; } }
        public class colon : ML.EntityPair { public static ML.EntityPair _this_ = new colon(); public colon() : base("&colon", "\u003a") { _this_ = this; } }
        public class semi : ML.EntityPair { public static ML.EntityPair _this_ = new semi(); public semi() : base("&semi", "\u003b") { _this_ = this; } }
        public class equals : ML.EntityPair { public static ML.EntityPair _this_ = new equals(); public equals() : base("&equals", "\u003d") { _this_ = this; } }
        public class quest : ML.EntityPair { public static ML.EntityPair _this_ = new quest(); public quest() : base("&quest", "\u003f") { _this_ = this; } }
        public class commat : ML.EntityPair { public static ML.EntityPair _this_ = new commat(); public commat() : base("&commat", "\u0040") { _this_ = this; } }
        public class lbrack : ML.EntityPair { public static ML.EntityPair _this_ = new lbrack(); public lbrack() : base("&lbrack", "\u005b") { _this_ = this; } }
        /// <summary>
        /// fracsl sits between lbrack and bslash in both declaration and list order, though its
        /// escape is far outside ASCII. Order in this run follows neither code point nor name.
        /// </summary>
        public class fracsl : ML.EntityPair { public static ML.EntityPair _this_ = new fracsl(); public fracsl() : base("&fracsl", "\u2044") { _this_ = this; } }
        /// <summary>
        /// bslash's escape is itself the whole backslash, so it does not escape the closing quote
        /// that follows it and the literal ends normally.
        /// </summary>
        public class bslash : ML.EntityPair { public static ML.EntityPair _this_ = new bslash(); public bslash() : base("&bslash", "\u005c") { _this_ = this; } }
        public class rbrack : ML.EntityPair { public static ML.EntityPair _this_ = new rbrack(); public rbrack() : base("&rbrack", "\u005d") { _this_ = this; } }
        /// <summary>
        /// Hat gives the ASCII caret. topHat further down passes a different escape, from the 02xx
        /// range, under its own name.
        /// </summary>
        public class Hat : ML.EntityPair { public static ML.EntityPair _this_ = new Hat(); public Hat() : base("&Hat", "\u005e") { _this_ = this; } }
        public class under : ML.EntityPair { public static ML.EntityPair _this_ = new under(); public under() : base("&under", "\u005f") { _this_ = this; } }
        public class lbrace : ML.EntityPair { public static ML.EntityPair _this_ = new lbrace(); public lbrace() : base("&lbrace", "\u007b") { _this_ = this; } }
        public class vert : ML.EntityPair { public static ML.EntityPair _this_ = new vert(); public vert() : base("&vert", "\u007c") { _this_ = this; } }
        public class rbrace : ML.EntityPair { public static ML.EntityPair _this_ = new rbrace(); public rbrace() : base("&rbrace", "\u007d") { _this_ = this; } }
        /// <summary>
        /// u__2318 is the one entry in this stretch whose name is built from its code point; its
        /// neighbours all have word names.
        /// </summary>
        public class u__2318 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2318(); public u__2318() : base("&u__2318", "\u2318") { _this_ = this; } }
        /// <summary>
        /// pound and yen, along with dollar and euro earlier, each pass one escape. Of the four,
        /// only dollar is in the ASCII range.
        /// </summary>
        public class pound : ML.EntityPair { public static ML.EntityPair _this_ = new pound(); public pound() : base("&pound", "\u00a3") { _this_ = this; } }
        public class yen : ML.EntityPair { public static ML.EntityPair _this_ = new yen(); public yen() : base("&yen", "\u00a5") { _this_ = this; } }
        /// <summary>
        /// From Atilde to yuml the accented Latin letters use single escapes in the 00C0–00FF
        /// range, in rising code-point order within each case. The capitals run from 00C3 to 00D6
        /// and the lowercase letters from 00E3 to 00FF.
        /// </summary>
        public class Atilde : ML.EntityPair { public static ML.EntityPair _this_ = new Atilde(); public Atilde() : base("&Atilde", "\u00c3") { _this_ = this; } }
        public class Auml : ML.EntityPair { public static ML.EntityPair _this_ = new Auml(); public Auml() : base("&Auml", "\u00c4") { _this_ = this; } }
        public class Aring : ML.EntityPair { public static ML.EntityPair _this_ = new Aring(); public Aring() : base("&Aring", "\u00c5") { _this_ = this; } }
        public class AElig : ML.EntityPair { public static ML.EntityPair _this_ = new AElig(); public AElig() : base("&AElig", "\u00c6") { _this_ = this; } }
        public class Ccedil : ML.EntityPair { public static ML.EntityPair _this_ = new Ccedil(); public Ccedil() : base("&Ccedil", "\u00c7") { _this_ = this; } }
        public class Egrave : ML.EntityPair { public static ML.EntityPair _this_ = new Egrave(); public Egrave() : base("&Egrave", "\u00c8") { _this_ = this; } }
        public class Eacute : ML.EntityPair { public static ML.EntityPair _this_ = new Eacute(); public Eacute() : base("&Eacute", "\u00c9") { _this_ = this; } }
        public class Ecirc : ML.EntityPair { public static ML.EntityPair _this_ = new Ecirc(); public Ecirc() : base("&Ecirc", "\u00ca") { _this_ = this; } }
        public class Euml : ML.EntityPair { public static ML.EntityPair _this_ = new Euml(); public Euml() : base("&Euml", "\u00cb") { _this_ = this; } }
        public class Igrave : ML.EntityPair { public static ML.EntityPair _this_ = new Igrave(); public Igrave() : base("&Igrave", "\u00cc") { _this_ = this; } }
        public class Iacute : ML.EntityPair { public static ML.EntityPair _this_ = new Iacute(); public Iacute() : base("&Iacute", "\u00cd") { _this_ = this; } }
        public class Icirc : ML.EntityPair { public static ML.EntityPair _this_ = new Icirc(); public Icirc() : base("&Icirc", "\u00ce") { _this_ = this; } }
        public class Iuml : ML.EntityPair { public static ML.EntityPair _this_ = new Iuml(); public Iuml() : base("&Iuml", "\u00cf") { _this_ = this; } }
        /// <summary>
        /// ETH is written in capitals in both its class name and its entity name, unlike its
        /// neighbours, which capitalise only the first letter, AElig aside.
        /// </summary>
        public class ETH : ML.EntityPair { public static ML.EntityPair _this_ = new ETH(); public ETH() : base("&ETH", "\u00d0") { _this_ = this; } }
        public class Ntilde : ML.EntityPair { public static ML.EntityPair _this_ = new Ntilde(); public Ntilde() : base("&Ntilde", "\u00d1") { _this_ = this; } }
        public class Ograve : ML.EntityPair { public static ML.EntityPair _this_ = new Ograve(); public Ograve() : base("&Ograve", "\u00d2") { _this_ = this; } }
        public class Oacute : ML.EntityPair { public static ML.EntityPair _this_ = new Oacute(); public Oacute() : base("&Oacute", "\u00d3") { _this_ = this; } }
        public class Ocirc : ML.EntityPair { public static ML.EntityPair _this_ = new Ocirc(); public Ocirc() : base("&Ocirc", "\u00d4") { _this_ = this; } }
        public class Otilde : ML.EntityPair { public static ML.EntityPair _this_ = new Otilde(); public Otilde() : base("&Otilde", "\u00d5") { _this_ = this; } }
        public class Ouml : ML.EntityPair { public static ML.EntityPair _this_ = new Ouml(); public Ouml() : base("&Ouml", "\u00d6") { _this_ = this; } }
        /// <summary>
        /// C# keeps Atilde and atilde apart by case, and so must any comparison of names, since
        /// "&amp;Atilde" and "&amp;atilde" differ only in the case of one letter.
        /// </summary>
        public class atilde : ML.EntityPair { public static ML.EntityPair _this_ = new atilde(); public atilde() : base("&atilde", "\u00e3") { _this_ = this; } }
        public class auml : ML.EntityPair { public static ML.EntityPair _this_ = new auml(); public auml() : base("&auml", "\u00e4") { _this_ = this; } }
        public class aring : ML.EntityPair { public static ML.EntityPair _this_ = new aring(); public aring() : base("&aring", "\u00e5") { _this_ = this; } }
        public class aelig : ML.EntityPair { public static ML.EntityPair _this_ = new aelig(); public aelig() : base("&aelig", "\u00e6") { _this_ = this; } }
        public class ccedil : ML.EntityPair { public static ML.EntityPair _this_ = new ccedil(); public ccedil() : base("&ccedil", "\u00e7") { _this_ = this; } }
        public class egrave : ML.EntityPair { public static ML.EntityPair _this_ = new egrave(); public egrave() : base("&egrave", "\u00e8") { _this_ = this; } }
        public class eacute : ML.EntityPair { public static ML.EntityPair _this_ = new eacute(); public eacute() : base("&eacute", "\u00e9") { _this_ = this; } }
        public class ecirc : ML.EntityPair { public static ML.EntityPair _this_ = new ecirc(); public ecirc() : base("&ecirc", "\u00ea") { _this_ = this; } }
        public class euml : ML.EntityPair { public static ML.EntityPair _this_ = new euml(); public euml() : base("&euml", "\u00eb") { _this_ = this; } }
        public class igrave : ML.EntityPair { public static ML.EntityPair _this_ = new igrave(); public igrave() : base("&igrave", "\u00ec") { _this_ = this; } }
        public class iacute : ML.EntityPair { public static ML.EntityPair _this_ = new iacute(); public iacute() : base("&iacute", "\u00ed") { _this_ = this; } }
        public class icirc : ML.EntityPair { public static ML.EntityPair _this_ = new icirc(); public icirc() : base("&icirc", "\u00ee") { _this_ = this; } }
        public class iuml : ML.EntityPair { public static ML.EntityPair _this_ = new iuml(); public iuml() : base("&iuml", "\u00ef") { _this_ = this; } }
        public class oacute : ML.EntityPair { public static ML.EntityPair _this_ = new oacute(); public oacute() : base("&oacute", "\u00f3") { _this_ = this; } }
        public class ocirc : ML.EntityPair { public static ML.EntityPair _this_ = new ocirc(); public ocirc() : base("&ocirc", "\u00f4") { _this_ = this; } }
        public class otilde : ML.EntityPair { public static ML.EntityPair _this_ = new otilde(); public otilde() : base("&otilde", "\u00f5") { _this_ = this; } }
        public class ouml : ML.EntityPair { public static ML.EntityPair _this_ = new ouml(); public ouml() : base("&ouml", "\u00f6") { _this_ = this; } }
        /// <summary>
        /// divide sits among the lowercase letters only because its escape falls between theirs.
        /// The run stays in code-point order from atilde to yuml.
        /// </summary>
        public class divide : ML.EntityPair { public static ML.EntityPair _this_ = new divide(); public divide() : base("&divide", "\u00f7") { _this_ = this; } }
        /// <summary>
        /// oslash, the u, y and thorn entries have no capital partner in the run above. ETH, Ntilde
        /// and Ograve have no lowercase partner in this run.
        /// </summary>
        public class oslash : ML.EntityPair { public static ML.EntityPair _this_ = new oslash(); public oslash() : base("&oslash", "\u00f8") { _this_ = this; } }
        public class ugrave : ML.EntityPair { public static ML.EntityPair _this_ = new ugrave(); public ugrave() : base("&ugrave", "\u00f9") { _this_ = this; } }
        public class uacute : ML.EntityPair { public static ML.EntityPair _this_ = new uacute(); public uacute() : base("&uacute", "\u00fa") { _this_ = this; } }
        public class ucirc : ML.EntityPair { public static ML.EntityPair _this_ = new ucirc(); public ucirc() : base("&ucirc", "\u00fb") { _this_ = this; } }
        public class uuml : ML.EntityPair { public static ML.EntityPair _this_ = new uuml(); public uuml() : base("&uuml", "\u00fc") { _this_ = this; } }
        public class yacute : ML.EntityPair { public static ML.EntityPair _this_ = new yacute(); public yacute() : base("&yacute", "\u00fd") { _this_ = this; } }
        public class thorn : ML.EntityPair { public static ML.EntityPair _this_ = new thorn(); public thorn() : base("&thorn", "\u00fe") { _this_ = this; } }
        public class yuml : ML.EntityPair { public static ML.EntityPair _this_ = new yuml(); public yuml() : base("&yuml", "\u00ff") { _this_ = this; } }
        /// <summary>
        /// DiacriticalTilde repeats tilde's escape under a second name, and both go into the list.
        /// The list therefore holds that text twice, once under each name.
        /// </summary>
        public class DiacriticalTilde : ML.EntityPair { public static ML.EntityPair _this_ = new DiacriticalTilde(); public DiacriticalTilde() : base("&DiacriticalTilde", "\u02dc") { _this_ = this; } }
        /// <summary>
        /// From Gamma to bepsi the Greek letters use their entity names. The capitals come first in
        /// code-point order, except that the lowercase pi follows Pi before Sigma resumes the
        /// capitals.
        /// </summary>
        public class Gamma : ML.EntityPair { public static ML.EntityPair _this_ = new Gamma(); public Gamma() : base("&Gamma", "\u0393") { _this_ = this; } }
        public class Delta : ML.EntityPair { public static ML.EntityPair _this_ = new Delta(); public Delta() : base("&Delta", "\u0394") { _this_ = this; } }
        public class Theta : ML.EntityPair { public static ML.EntityPair _this_ = new Theta(); public Theta() : base("&Theta", "\u0398") { _this_ = this; } }
        public class Lambda : ML.EntityPair { public static ML.EntityPair _this_ = new Lambda(); public Lambda() : base("&Lambda", "\u039b") { _this_ = this; } }
        public class Xi : ML.EntityPair { public static ML.EntityPair _this_ = new Xi(); public Xi() : base("&Xi", "\u039e") { _this_ = this; } }
        public class Pi : ML.EntityPair { public static ML.EntityPair _this_ = new Pi(); public Pi() : base("&Pi", "\u03a0") { _this_ = this; } }
        /// <summary>
        /// pi and Pi are separate classes whose names differ only in case, each with its own
        /// escape.
        /// </summary>
        public class pi : ML.EntityPair { public static ML.EntityPair _this_ = new pi(); public pi() : base("&pi", "\u03c0") { _this_ = this; } }
        public class Sigma : ML.EntityPair { public static ML.EntityPair _this_ = new Sigma(); public Sigma() : base("&Sigma", "\u03a3") { _this_ = this; } }
        public class Phi : ML.EntityPair { public static ML.EntityPair _this_ = new Phi(); public Phi() : base("&Phi", "\u03a6") { _this_ = this; } }
        public class Psi : ML.EntityPair { public static ML.EntityPair _this_ = new Psi(); public Psi() : base("&Psi", "\u03a8") { _this_ = this; } }
        public class Omega : ML.EntityPair { public static ML.EntityPair _this_ = new Omega(); public Omega() : base("&Omega", "\u03a9") { _this_ = this; } }
        /// <summary>
        /// The lowercase Greek entries do not follow code-point order; for example rho is declared
        /// after varpi and sigma. The list keeps the declaration order, not the code-point order.
        /// </summary>
        public class alpha : ML.EntityPair { public static ML.EntityPair _this_ = new alpha(); public alpha() : base("&alpha", "\u03b1") { _this_ = this; } }
        public class beta : ML.EntityPair { public static ML.EntityPair _this_ = new beta(); public beta() : base("&beta", "\u03b2") { _this_ = this; } }
        public class gamma : ML.EntityPair { public static ML.EntityPair _this_ = new gamma(); public gamma() : base("&gamma", "\u03b3") { _this_ = this; } }
        public class delta : ML.EntityPair { public static ML.EntityPair _this_ = new delta(); public delta() : base("&delta", "\u03b4") { _this_ = this; } }
        /// <summary>
        /// epsiv and epsi near the end are two epsilon entries with different escapes. The plainer
        /// name, epsi, is the one declared later.
        /// </summary>
        public class epsiv : ML.EntityPair { public static ML.EntityPair _this_ = new epsiv(); public epsiv() : base("&epsiv", "\u03f5") { _this_ = this; } }
        public class zeta : ML.EntityPair { public static ML.EntityPair _this_ = new zeta(); public zeta() : base("&zeta", "\u03b6") { _this_ = this; } }
        public class eta : ML.EntityPair { public static ML.EntityPair _this_ = new eta(); public eta() : base("&eta", "\u03b7") { _this_ = this; } }
        public class theta : ML.EntityPair { public static ML.EntityPair _this_ = new theta(); public theta() : base("&theta", "\u03b8") { _this_ = this; } }
        public class iota : ML.EntityPair { public static ML.EntityPair _this_ = new iota(); public iota() : base("&iota", "\u03b9") { _this_ = this; } }
        public class kappa : ML.EntityPair { public static ML.EntityPair _this_ = new kappa(); public kappa() : base("&kappa", "\u03ba") { _this_ = this; } }
        public class lambda : ML.EntityPair { public static ML.EntityPair _this_ = new lambda(); public lambda() : base("&lambda", "\u03bb") { _this_ = this; } }
        public class mu : ML.EntityPair { public static ML.EntityPair _this_ = new mu(); public mu() : base("&mu", "\u03bc") { _this_ = this; } }
        public class nu : ML.EntityPair { public static ML.EntityPair _this_ = new nu(); public nu() : base("&nu", "\u03bd") { _this_ = this; } }
        public class xi : ML.EntityPair { public static ML.EntityPair _this_ = new xi(); public xi() : base("&xi", "\u03be") { _this_ = this; } }
        public class varsigma : ML.EntityPair { public static ML.EntityPair _this_ = new varsigma(); public varsigma() : base("&varsigma", "\u03c2") { _this_ = this; } }
        public class upsi : ML.EntityPair { public static ML.EntityPair _this_ = new upsi(); public upsi() : base("&upsi", "\u03c5") { _this_ = this; } }
        /// <summary>
        /// varphi and straightphi pass the same escape under different names. After tilde and
        /// DiacriticalTilde this is the second such pair, and both members of each pair are in the
        /// list.
        /// </summary>
        public class varphi : ML.EntityPair { public static ML.EntityPair _this_ = new varphi(); public varphi() : base("&varphi", "\u03d5") { _this_ = this; } }
        public class vartheta : ML.EntityPair { public static ML.EntityPair _this_ = new vartheta(); public vartheta() : base("&vartheta", "\u03d1") { _this_ = this; } }
        public class straightphi : ML.EntityPair { public static ML.EntityPair _this_ = new straightphi(); public straightphi() : base("&straightphi", "\u03d5") { _this_ = this; } }
        public class varpi : ML.EntityPair { public static ML.EntityPair _this_ = new varpi(); public varpi() : base("&varpi", "\u03d6") { _this_ = this; } }
        public class rho : ML.EntityPair { public static ML.EntityPair _this_ = new rho(); public rho() : base("&rho", "\u03c1") { _this_ = this; } }
        public class sigma : ML.EntityPair { public static ML.EntityPair _this_ = new sigma(); public sigma() : base("&sigma", "\u03c3") { _this_ = this; } }
        public class tau : ML.EntityPair { public static ML.EntityPair _this_ = new tau(); public tau() : base("&tau", "\u03c4") { _this_ = this; } }
        public class chi : ML.EntityPair { public static ML.EntityPair _this_ = new chi(); public chi() : base("&chi", "\u03c7") { _this_ = this; } }
        public class psi : ML.EntityPair { public static ML.EntityPair _this_ = new psi(); public psi() : base("&psi", "\u03c8") { _this_ = this; } }
        public class omega : ML.EntityPair { public static ML.EntityPair _this_ = new omega(); public omega() : base("&omega", "\u03c9") { _this_ = this; } }
        /// <summary>
        /// Upsi has a capitalised name but is declared after omega, not with the capitals. The list
        /// keeps the same placement.
        /// </summary>
        public class Upsi : ML.EntityPair { public static ML.EntityPair _this_ = new Upsi(); public Upsi() : base("&Upsi", "\u03d2") { _this_ = this; } }
        public class Gammad : ML.EntityPair { public static ML.EntityPair _this_ = new Gammad(); public Gammad() : base("&Gammad", "\u03dc") { _this_ = this; } }
        public class gammad : ML.EntityPair { public static ML.EntityPair _this_ = new gammad(); public gammad() : base("&gammad", "\u03dd") { _this_ = this; } }
        public class kappav : ML.EntityPair { public static ML.EntityPair _this_ = new kappav(); public kappav() : base("&kappav", "\u03f0") { _this_ = this; } }
        public class rhov : ML.EntityPair { public static ML.EntityPair _this_ = new rhov(); public rhov() : base("&rhov", "\u03f1") { _this_ = this; } }
        public class epsi : ML.EntityPair { public static ML.EntityPair _this_ = new epsi(); public epsi() : base("&epsi", "\u03b5") { _this_ = this; } }
        public class bepsi : ML.EntityPair { public static ML.EntityPair _this_ = new bepsi(); public bepsi() : base("&bepsi", "\u03f6") { _this_ = this; } }
        /// <summary>
        /// From ShortLeftArrow the entries turn to arrows, angles and shapes. ShortLeftArrow and
        /// uarr use escapes 2190 and 2191, while rarr and darr, the next two code points, come
        /// later after the bars and braces.
        /// </summary>
        public class ShortLeftArrow : ML.EntityPair { public static ML.EntityPair _this_ = new ShortLeftArrow(); public ShortLeftArrow() : base("&ShortLeftArrow", "\u2190") { _this_ = this; } }
        public class uarr : ML.EntityPair { public static ML.EntityPair _this_ = new uarr(); public uarr() : base("&uarr", "\u2191") { _this_ = this; } }
        /// <summary>
        /// The angle entries span two blocks. AngleLeft and AngleMeasureR are in the 22xx range,
        /// while AcuteAngle, AcuteAngleBar, RightAngleSq and AngleMeasureL are in 29xx.
        /// </summary>
        public class AngleLeft : ML.EntityPair { public static ML.EntityPair _this_ = new AngleLeft(); public AngleLeft() : base("&AngleLeft", "\u2220") { _this_ = this; } }
        public class AcuteAngle : ML.EntityPair { public static ML.EntityPair _this_ = new AcuteAngle(); public AcuteAngle() : base("&AcuteAngle", "\u299f") { _this_ = this; } }
        public class AcuteAngleBar : ML.EntityPair { public static ML.EntityPair _this_ = new AcuteAngleBar(); public AcuteAngleBar() : base("&AcuteAngleBar", "\u29a4") { _this_ = this; } }
        public class RightAngleSq : ML.EntityPair { public static ML.EntityPair _this_ = new RightAngleSq(); public RightAngleSq() : base("&RightAngleSq", "\u299c") { _this_ = this; } }
        public class AngleMeasureR : ML.EntityPair { public static ML.EntityPair _this_ = new AngleMeasureR(); public AngleMeasureR() : base("&AngleMeasureR", "\u2221") { _this_ = this; } }
        public class AngleMeasureL : ML.EntityPair { public static ML.EntityPair _this_ = new AngleMeasureL(); public AngleMeasureL() : base("&AngleMeasureL", "\u299b") { _this_ = this; } }
        /// <summary>
        /// The four triangle arrows and their two _low forms all use 25xx escapes. The _low suffix
        /// is part of the name passed, as in "&amp;ArrowTriLeft_low".
        /// </summary>
        public class ArrowTriLeft : ML.EntityPair { public static ML.EntityPair _this_ = new ArrowTriLeft(); public ArrowTriLeft() : base("&ArrowTriLeft", "\u25c0") { _this_ = this; } }
        public class ArrowTriUp : ML.EntityPair { public static ML.EntityPair _this_ = new ArrowTriUp(); public ArrowTriUp() : base("&ArrowTriUp", "\u25b2") { _this_ = this; } }
        public class ArrowTriRight : ML.EntityPair { public static ML.EntityPair _this_ = new ArrowTriRight(); public ArrowTriRight() : base("&ArrowTriRight", "\u25b6") { _this_ = this; } }
        public class ArrowTriDown : ML.EntityPair { public static ML.EntityPair _this_ = new ArrowTriDown(); public ArrowTriDown() : base("&ArrowTriDown", "\u25bc") { _this_ = this; } }
        public class ArrowTriLeft_low : ML.EntityPair { public static ML.EntityPair _this_ = new ArrowTriLeft_low(); public ArrowTriLeft_low() : base("&ArrowTriLeft_low", "\u25c2") { _this_ = this; } }
        public class ArrowTriRight_low : ML.EntityPair { public static ML.EntityPair _this_ = new ArrowTriRight_low(); public ArrowTriRight_low() : base("&ArrowTriRight_low", "\u25b8") { _this_ = this; } }
        /// <summary>
        /// vertBar, VerticalBar and vert are three different entries whose names all mention a
        /// vertical bar, each with its own escape. vertBar and VerticalBar also differ in spelling,
        /// not only in case.
        /// </summary>
        public class vertBar : ML.EntityPair { public static ML.EntityPair _this_ = new vertBar(); public vertBar() : base("&vertBar", "\u23d0") { _this_ = this; } }
        public class horzBar : ML.EntityPair { public static ML.EntityPair _this_ = new horzBar(); public horzBar() : base("&horzBar", "\u2015") { _this_ = this; } }
        /// <summary>
        /// The top and bot entries form pairs: topBrace with botBrace, topBrack with botBrack, and
        /// topArc with botPar. topHat has no bot partner here.
        /// </summary>
        public class topArc : ML.EntityPair { public static ML.EntityPair _this_ = new topArc(); public topArc() : base("&topArc", "\u23dc") { _this_ = this; } }
        public class topHat : ML.EntityPair { public static ML.EntityPair _this_ = new topHat(); public topHat() : base("&topHat", "\u02c6") { _this_ = this; } }
        public class topBrace : ML.EntityPair { public static ML.EntityPair _this_ = new topBrace(); public topBrace() : base("&topBrace", "\u23de") { _this_ = this; } }
        public class topBrack : ML.EntityPair { public static ML.EntityPair _this_ = new topBrack(); public topBrack() : base("&topBrack", "\u23b4") { _this_ = this; } }
        public class botPar : ML.EntityPair { public static ML.EntityPair _this_ = new botPar(); public botPar() : base("&botPar", "\u23dd") { _this_ = this; } }
        public class botBrace : ML.EntityPair { public static ML.EntityPair _this_ = new botBrace(); public botBrace() : base("&botBrace", "\u23df") { _this_ = this; } }
        public class botBrack : ML.EntityPair { public static ML.EntityPair _this_ = new botBrack(); public botBrack() : base("&botBrack", "\u23b5") { _this_ = this; } }
        /// <summary>
        /// rarr through swarr take the escapes 2192 to 2199 one by one, in order, and carry on from
        /// the ShortLeftArrow and uarr pair above.
        /// </summary>
        public class rarr : ML.EntityPair { public static ML.EntityPair _this_ = new rarr(); public rarr() : base("&rarr", "\u2192") { _this_ = this; } }
        public class darr : ML.EntityPair { public static ML.EntityPair _this_ = new darr(); public darr() : base("&darr", "\u2193") { _this_ = this; } }
        public class harr : ML.EntityPair { public static ML.EntityPair _this_ = new harr(); public harr() : base("&harr", "\u2194") { _this_ = this; } }
        public class varr : ML.EntityPair { public static ML.EntityPair _this_ = new varr(); public varr() : base("&varr", "\u2195") { _this_ = this; } }
        public class nwarr : ML.EntityPair { public static ML.EntityPair _this_ = new nwarr(); public nwarr() : base("&nwarr", "\u2196") { _this_ = this; } }
        public class nearr : ML.EntityPair { public static ML.EntityPair _this_ = new nearr(); public nearr() : base("&nearr", "\u2197") { _this_ = this; } }
        public class searr : ML.EntityPair { public static ML.EntityPair _this_ = new searr(); public searr() : base("&searr", "\u2198") { _this_ = this; } }
        public class swarr : ML.EntityPair { public static ML.EntityPair _this_ = new swarr(); public swarr() : base("&swarr", "\u2199") { _this_ = this; } }
        /// <summary>
        /// nlarr and nrarr follow at 219a and 219b, then Larr, Uarr and Rarr at 219e to 21a0, so
        /// the capitalised arrows are distinct names from rarr and uarr.
        /// </summary>
        public class nlarr : ML.EntityPair { public static ML.EntityPair _this_ = new nlarr(); public nlarr() : base("&nlarr", "\u219a") { _this_ = this; } }
        public class nrarr : ML.EntityPair { public static ML.EntityPair _this_ = new nrarr(); public nrarr() : base("&nrarr", "\u219b") { _this_ = this; } }
        public class Larr : ML.EntityPair { public static ML.EntityPair _this_ = new Larr(); public Larr() : base("&Larr", "\u219e") { _this_ = this; } }
        public class Uarr : ML.EntityPair { public static ML.EntityPair _this_ = new Uarr(); public Uarr() : base("&Uarr", "\u219f") { _this_ = this; } }
        public class Rarr : ML.EntityPair { public static ML.EntityPair _this_ = new Rarr(); public Rarr() : base("&Rarr", "\u21a0") { _this_ = this; } }
        /// <summary>
        /// Uparrow and Downarrow fill 21d1 and 21d3 between DoubleLeftArrow at 21d0 and
        /// DoubleRightarrow at 21d2, which are declared near the top. The 21d0–21d5 block is
        /// therefore spread over two places in the file.
        /// </summary>
        public class Uparrow : ML.EntityPair { public static ML.EntityPair _this_ = new Uparrow(); public Uparrow() : base("&Uparrow", "\u21d1") { _this_ = this; } }
        public class Downarrow : ML.EntityPair { public static ML.EntityPair _this_ = new Downarrow(); public Downarrow() : base("&Downarrow", "\u21d3") { _this_ = this; } }
        public class DoubleLeftRightArrow : ML.EntityPair { public static ML.EntityPair _this_ = new DoubleLeftRightArrow(); public DoubleLeftRightArrow() : base("&DoubleLeftRightArrow", "\u21d4") { _this_ = this; } }
        public class DoubleUpDownArrow : ML.EntityPair { public static ML.EntityPair _this_ = new DoubleUpDownArrow(); public DoubleUpDownArrow() : base("&DoubleUpDownArrow", "\u21d5") { _this_ = this; } }
        /// <summary>
        /// sum, minus and infin use their entity names. hyphen, between them, passes a different
        /// escape from both minus and the ASCII u__002D entry.
        /// </summary>
        public class sum : ML.EntityPair { public static ML.EntityPair _this_ = new sum(); public sum() : base("&sum", "\u2211") { _this_ = this; } }
        public class minus : ML.EntityPair { public static ML.EntityPair _this_ = new minus(); public minus() : base("&minus", "\u2212") { _this_ = this; } }
        public class hyphen : ML.EntityPair { public static ML.EntityPair _this_ = new hyphen(); public hyphen() : base("&hyphen", "\u2010") { _this_ = this; } }
        public class infin : ML.EntityPair { public static ML.EntityPair _this_ = new infin(); public infin() : base("&infin", "\u221e") { _this_ = this; } }
        public class VerticalBar : ML.EntityPair { public static ML.EntityPair _this_ = new VerticalBar(); public VerticalBar() : base("&VerticalBar", "\u2223") { _this_ = this; } }
        /// <summary>
        /// int is a C# keyword, so the single integral class is _int. The double integral class is
        /// _int_ yet passes "&amp;Int", so here the class name does not follow the entity name.
        /// </summary>
        public class _int : ML.EntityPair { public static ML.EntityPair _this_ = new _int(); public _int() : base("&int", "\u222b") { _this_ = this; } }
        public class _int_ : ML.EntityPair { public static ML.EntityPair _this_ = new _int_(); public _int_() : base("&Int", "\u222c") { _this_ = this; } }
        /// <summary>
        /// iiint through awconint rise one code point at a time from 222d to 2233. Together with
        /// _int and _int_ they form one unbroken run from 222b.
        /// </summary>
        public class iiint : ML.EntityPair { public static ML.EntityPair _this_ = new iiint(); public iiint() : base("&iiint", "\u222d") { _this_ = this; } }
        public class conint : ML.EntityPair { public static ML.EntityPair _this_ = new conint(); public conint() : base("&conint", "\u222e") { _this_ = this; } }
        public class Conint : ML.EntityPair { public static ML.EntityPair _this_ = new Conint(); public Conint() : base("&Conint", "\u222f") { _this_ = this; } }
        public class Cconint : ML.EntityPair { public static ML.EntityPair _this_ = new Cconint(); public Cconint() : base("&Cconint", "\u2230") { _this_ = this; } }
        public class cwint : ML.EntityPair { public static ML.EntityPair _this_ = new cwint(); public cwint() : base("&cwint", "\u2231") { _this_ = this; } }
        public class ClockwiseContourIntegral : ML.EntityPair { public static ML.EntityPair _this_ = new ClockwiseContourIntegral(); public ClockwiseContourIntegral() : base("&ClockwiseContourIntegral", "\u2232") { _this_ = this; } }
        public class awconint : ML.EntityPair { public static ML.EntityPair _this_ = new awconint(); public awconint() : base("&awconint", "\u2233") { _this_ = this; } }
        /// <summary>
        /// Colon, with a capital, is a different entry from the lowercase colon in the ASCII
        /// punctuation run. Tilde here and tilde above are likewise different entries.
        /// </summary>
        public class Colon : ML.EntityPair { public static ML.EntityPair _this_ = new Colon(); public Colon() : base("&Colon", "\u2237") { _this_ = this; } }
        public class Tilde : ML.EntityPair { public static ML.EntityPair _this_ = new Tilde(); public Tilde() : base("&Tilde", "\u223c") { _this_ = this; } }
        /// <summary>
        /// approx and ne, like ge and le below, use the short entity names for relations, while
        /// Congruent uses a word name.
        /// </summary>
        public class approx : ML.EntityPair { public static ML.EntityPair _this_ = new approx(); public approx() : base("&approx", "\u2248") { _this_ = this; } }
        public class ne : ML.EntityPair { public static ML.EntityPair _this_ = new ne(); public ne() : base("&ne", "\u2260") { _this_ = this; } }
        /// <summary>
        /// intcal through Diamond use rising escapes between 22ba and 22c4, though not every code
        /// point in that span has an entry.
        /// </summary>
        public class intcal : ML.EntityPair { public static ML.EntityPair _this_ = new intcal(); public intcal() : base("&intcal", "\u22ba") { _this_ = this; } }
        public class Xor : ML.EntityPair { public static ML.EntityPair _this_ = new Xor(); public Xor() : base("&Xor", "\u22bb") { _this_ = this; } }
        public class barvee : ML.EntityPair { public static ML.EntityPair _this_ = new barvee(); public barvee() : base("&barvee", "\u22bd") { _this_ = this; } }
        public class Wedge : ML.EntityPair { public static ML.EntityPair _this_ = new Wedge(); public Wedge() : base("&Wedge", "\u22c0") { _this_ = this; } }
        public class Vee : ML.EntityPair { public static ML.EntityPair _this_ = new Vee(); public Vee() : base("&Vee", "\u22c1") { _this_ = this; } }
        public class Intersection : ML.EntityPair { public static ML.EntityPair _this_ = new Intersection(); public Intersection() : base("&Intersection", "\u22c2") { _this_ = this; } }
        public class Union : ML.EntityPair { public static ML.EntityPair _this_ = new Union(); public Union() : base("&Union", "\u22c3") { _this_ = this; } }
        public class Diamond : ML.EntityPair { public static ML.EntityPair _this_ = new Diamond(); public Diamond() : base("&Diamond", "\u22c4") { _this_ = this; } }
        /// <summary>
        /// Dot's escape is in the 00xx range, far below its neighbours. The list keeps it between
        /// Diamond and InvisibleComma, as declared.
        /// </summary>
        public class Dot : ML.EntityPair { public static ML.EntityPair _this_ = new Dot(); public Dot() : base("&Dot", "\u00a8") { _this_ = this; } }
        /// <summary>
        /// By its name, InvisibleComma's text does not show on screen, so two texts that look alike
        /// can differ by it. Comparing them character by character still tells them apart.
        /// </summary>
        public class InvisibleComma : ML.EntityPair { public static ML.EntityPair _this_ = new InvisibleComma(); public InvisibleComma() : base("&InvisibleComma", "\u2063") { _this_ = this; } }
        /// <summary>
        /// menuright is the one of the two menuright entries that the list includes. Both names
        /// begin with "&amp;menuright", so a prefix match on names alone would hit both.
        /// </summary>
        public class menuright : ML.EntityPair { public static ML.EntityPair _this_ = new menuright(); public menuright() : base("&menuright", "\u25ba") { _this_ = this; } }
        /// <summary>
        /// The ArrowBar and ArrowBox sets each run Left, Right, Up, Down. The bar forms' escapes
        /// lie in two blocks: 21e4 and 21e5, then 2912 and 2913.
        /// </summary>
        public class LeftArrowBar : ML.EntityPair { public static ML.EntityPair _this_ = new LeftArrowBar(); public LeftArrowBar() : base("&LeftArrowBar", "\u21e4") { _this_ = this; } }
        public class RightArrowBar : ML.EntityPair { public static ML.EntityPair _this_ = new RightArrowBar(); public RightArrowBar() : base("&RightArrowBar", "\u21e5") { _this_ = this; } }
        public class UpArrowBar : ML.EntityPair { public static ML.EntityPair _this_ = new UpArrowBar(); public UpArrowBar() : base("&UpArrowBar", "\u2912") { _this_ = this; } }
        public class DownArrowBar : ML.EntityPair { public static ML.EntityPair _this_ = new DownArrowBar(); public DownArrowBar() : base("&DownArrowBar", "\u2913") { _this_ = this; } }
        /// <summary>
        /// The box forms use 2347, 2348, 2350 and 2357, so their escapes are not consecutive even
        /// though the names follow a pattern.
        /// </summary>
        public class LeftArrowBox : ML.EntityPair { public static ML.EntityPair _this_ = new LeftArrowBox(); public LeftArrowBox() : base("&LeftArrowBox", "\u2347") { _this_ = this; } }
        public class RightArrowBox : ML.EntityPair { public static ML.EntityPair _this_ = new RightArrowBox(); public RightArrowBox() : base("&RightArrowBox", "\u2348") { _this_ = this; } }
        public class UpArrowBox : ML.EntityPair { public static ML.EntityPair _this_ = new UpArrowBox(); public UpArrowBox() : base("&UpArrowBox", "\u2350") { _this_ = this; } }
        public class DownArrowBox : ML.EntityPair { public static ML.EntityPair _this_ = new DownArrowBox(); public DownArrowBox() : base("&DownArrowBox", "\u2357") { _this_ = this; } }
        /// <summary>
        /// qint is declared apart from the other integrals, and its escape lies in a different
        /// block, 2a0c.
        /// </summary>
        public class qint : ML.EntityPair { public static ML.EntityPair _this_ = new qint(); public qint() : base("&qint", "\u2a0c") { _this_ = this; } }
        /// <summary>
        /// deg gives one character, while Deg near the top gives the letters "deg". Only the case
        /// of the first letter tells "&amp;deg" from "&amp;Deg", so name lookups must be
        /// case-sensitive to keep both.
        /// </summary>
        public class deg : ML.EntityPair { public static ML.EntityPair _this_ = new deg(); public deg() : base("&deg", "\u00b0") { _this_ = this; } }
        public class ge : ML.EntityPair { public static ML.EntityPair _this_ = new ge(); public ge() : base("&ge", "\u2265") { _this_ = this; } }
        public class u__2270 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2270(); public u__2270() : base("&u__2270", "\u2270") { _this_ = this; } }
        public class u__2286 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2286(); public u__2286() : base("&u__2286", "\u2286") { _this_ = this; } }
        public class u__2289 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2289(); public u__2289() : base("&u__2289", "\u2289") { _this_ = this; } }
        public class u__2266 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2266(); public u__2266() : base("&u__2266", "\u2266") { _this_ = this; } }
        public class u__2269 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2269(); public u__2269() : base("&u__2269", "\u2269") { _this_ = this; } }
        public class u__2222 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2222(); public u__2222() : base("&u__2222", "\u2222") { _this_ = this; } }
        public class u__2243 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2243(); public u__2243() : base("&u__2243", "\u2243") { _this_ = this; } }
        public class u__2244 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2244(); public u__2244() : base("&u__2244", "\u2244") { _this_ = this; } }
        /// <summary>
        /// le sits among the coded entries with a word name, as ge does above. The order here
        /// follows neither name nor code point; for example, u__2271 comes after le.
        /// </summary>
        public class le : ML.EntityPair { public static ML.EntityPair _this_ = new le(); public le() : base("&le", "\u2264") { _this_ = this; } }
        public class u__2271 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2271(); public u__2271() : base("&u__2271", "\u2271") { _this_ = this; } }
        public class u__2287 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2287(); public u__2287() : base("&u__2287", "\u2287") { _this_ = this; } }
        public class u__2288 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2288(); public u__2288() : base("&u__2288", "\u2288") { _this_ = this; } }
        public class u__2267 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2267(); public u__2267() : base("&u__2267", "\u2267") { _this_ = this; } }
        public class u__2268 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2268(); public u__2268() : base("&u__2268", "\u2268") { _this_ = this; } }
        public class u__226B : ML.EntityPair { public static ML.EntityPair _this_ = new u__226B(); public u__226B() : base("&u__226B", "\u226b") { _this_ = this; } }
        public class u__226A : ML.EntityPair { public static ML.EntityPair _this_ = new u__226A(); public u__226A() : base("&u__226A", "\u226a") { _this_ = this; } }
        public class u__2245 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2245(); public u__2245() : base("&u__2245", "\u2245") { _this_ = this; } }
        public class u__2246 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2246(); public u__2246() : base("&u__2246", "\u2246") { _this_ = this; } }
        public class u__226E : ML.EntityPair { public static ML.EntityPair _this_ = new u__226E(); public u__226E() : base("&u__226E", "\u226e") { _this_ = this; } }
        public class u__2283 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2283(); public u__2283() : base("&u__2283", "\u2283") { _this_ = this; } }
        public class u__2284 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2284(); public u__2284() : base("&u__2284", "\u2284") { _this_ = this; } }
        public class u__220B : ML.EntityPair { public static ML.EntityPair _this_ = new u__220B(); public u__220B() : base("&u__220B", "\u220b") { _this_ = this; } }
        public class u__2209 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2209(); public u__2209() : base("&u__2209", "\u2209") { _this_ = this; } }
        public class u__2203 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2203(); public u__2203() : base("&u__2203", "\u2203") { _this_ = this; } }
        public class u__2204 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2204(); public u__2204() : base("&u__2204", "\u2204") { _this_ = this; } }
        public class u__2207 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2207(); public u__2207() : base("&u__2207", "\u2207") { _this_ = this; } }
        /// <summary>
        /// le and Congruent are the only word-named entries from u__2270 to the end; every other
        /// entry there uses the u__ form.
        /// </summary>
        public class Congruent : ML.EntityPair { public static ML.EntityPair _this_ = new Congruent(); public Congruent() : base("&Congruent", "\u2261") { _this_ = this; } }
        public class u__2262 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2262(); public u__2262() : base("&u__2262", "\u2262") { _this_ = this; } }
        public class u__226F : ML.EntityPair { public static ML.EntityPair _this_ = new u__226F(); public u__226F() : base("&u__226F", "\u226f") { _this_ = this; } }
        public class u__2282 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2282(); public u__2282() : base("&u__2282", "\u2282") { _this_ = this; } }
        public class u__2285 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2285(); public u__2285() : base("&u__2285", "\u2285") { _this_ = this; } }
        public class u__2208 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2208(); public u__2208() : base("&u__2208", "\u2208") { _this_ = this; } }
        public class u__220C : ML.EntityPair { public static ML.EntityPair _this_ = new u__220C(); public u__220C() : base("&u__220C", "\u220c") { _this_ = this; } }
        public class u__2225 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2225(); public u__2225() : base("&u__2225", "\u2225") { _this_ = this; } }
        public class u__2226 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2226(); public u__2226() : base("&u__2226", "\u2226") { _this_ = this; } }
        /// <summary>
        /// u__2224 is the last class declared and the last entry loadEntityList appends, so the
        /// list order matches declaration order from Sin to here.
        /// </summary>
        public class u__2224 : ML.EntityPair { public static ML.EntityPair _this_ = new u__2224(); public u__2224() : base("&u__2224", "\u2224") { _this_ = this; } }

        /// <summary>
        /// MyEnts holds no state of its own. It only collects the _this_ fields of the classes
        /// above.
        /// </summary>
        public static class MyEnts
        {
            /// <summary>
            /// Adds every font entity except those Entity.init_Entity adds itself (amp, Space, apos
            /// before this call; NewLine, Tab, SpaceRadical, times1, menuright_mac after it).
            /// </summary>
            public static void loadEntityList(List<ML.EntityPair> list)
            {
                // Building this array reads each _this_ and runs that class's field initializer if
                // it has not run yet, so the call may construct instances on the spot. The list
                // keeps whatever each field holds now, and a later construction leaves the older
                // object in the list. AddRange appends after any existing entries with no
                // duplicate check, so two calls on one list add every entry twice. With a null
                // list the call throws after the array has been built and its initializers have
                // run.
                list.AddRange(new ML.EntityPair[] {
                    Sin._this_, Sinh._this_, Cos._this_, Cosh._this_, Tan._this_, Tanh._this_, Sec._this_,
                    Sech._this_, Cot._this_, Coth._this_, Csc._this_, Csch._this_, Ln._this_, Lim._this_, Log._this_,
                    Rt._this_, Rad._this_, Deg._this_, Mol._this_, Atom._this_, PlusMinus._this_,
                    DoubleLeftArrow._this_, DoubleRightarrow._this_, CkBxUnCkd._this_, CkBxCkd._this_, lt._this_,
                    gt._this_, EmptyBox._this_, A._this_, B._this_, C._this_, D._this_, E._this_, F._this_, G._this_,
                    H._this_, I._this_, J._this_, K._this_, L._this_, M._this_, N._this_, O._this_, P._this_,
                    Q._this_, R._this_, S._this_, T._this_, U._this_, V._this_, W._this_, X._this_, Y._this_,
                    Z._this_, a._this_, b._this_, c._this_, d._this_, e._this_, f._this_, g._this_, h._this_,
                    i._this_, j._this_, k._this_, l._this_, m._this_, n._this_, o._this_, p._this_, q._this_,
                    r._this_, s._this_, t._this_, u._this_, v._this_, w._this_, x._this_, y._this_, z._this_,
                    tilde._this_, _0._this_, _1._this_, _2._this_, _3._this_, _4._this_, _5._this_, _6._this_,
                    _7._this_, _8._this_, _9._this_, excl._this_, quot._this_, num._this_, dollar._this_,
                    percnt._this_, euro._this_, lpar._this_, rpar._this_, ast._this_, plus._this_, comma._this_,
                    u__002D._this_, period._this_, sol._this_, colon._this_, semi._this_, equals._this_, quest._this_, commat._this_,
                    lbrack._this_, fracsl._this_, bslash._this_, rbrack._this_, Hat._this_, under._this_,
                    lbrace._this_, vert._this_, rbrace._this_, u__2318._this_, pound._this_, yen._this_,
                    Atilde._this_, Auml._this_, Aring._this_, AElig._this_, Ccedil._this_, Egrave._this_,
                    Eacute._this_, Ecirc._this_, Euml._this_, Igrave._this_, Iacute._this_, Icirc._this_,
                    Iuml._this_, ETH._this_, Ntilde._this_, Ograve._this_, Oacute._this_, Ocirc._this_,
                    Otilde._this_, Ouml._this_, atilde._this_, auml._this_, aring._this_, aelig._this_,
                    ccedil._this_, egrave._this_, eacute._this_, ecirc._this_, euml._this_, igrave._this_,
                    iacute._this_, icirc._this_, iuml._this_, oacute._this_, ocirc._this_, otilde._this_,
                    ouml._this_, divide._this_, oslash._this_, ugrave._this_, uacute._this_, ucirc._this_,
                    uuml._this_, yacute._this_, thorn._this_, yuml._this_, DiacriticalTilde._this_, Gamma._this_,
                    Delta._this_, Theta._this_, Lambda._this_, Xi._this_, Pi._this_, pi._this_, Sigma._this_,
                    Phi._this_, Psi._this_, Omega._this_, alpha._this_, beta._this_, gamma._this_, delta._this_,
                    epsiv._this_, zeta._this_, eta._this_, theta._this_, iota._this_, kappa._this_, lambda._this_,
                    mu._this_, nu._this_, xi._this_, varsigma._this_, upsi._this_, varphi._this_, vartheta._this_,
                    straightphi._this_, varpi._this_, rho._this_, sigma._this_, tau._this_, chi._this_, psi._this_,
                    omega._this_, Upsi._this_, Gammad._this_, gammad._this_, kappav._this_, rhov._this_, epsi._this_,
                    bepsi._this_, ShortLeftArrow._this_, uarr._this_, AngleLeft._this_, AcuteAngle._this_,
                    AcuteAngleBar._this_, RightAngleSq._this_, AngleMeasureR._this_, AngleMeasureL._this_,
                    ArrowTriLeft._this_, ArrowTriUp._this_, ArrowTriRight._this_, ArrowTriDown._this_,
                    ArrowTriLeft_low._this_, ArrowTriRight_low._this_, vertBar._this_, horzBar._this_, topArc._this_,
                    topHat._this_, topBrace._this_, topBrack._this_, botPar._this_, botBrace._this_, botBrack._this_,
                    rarr._this_, darr._this_, harr._this_, varr._this_, nwarr._this_, nearr._this_, searr._this_,
                    swarr._this_, nlarr._this_, nrarr._this_, Larr._this_, Uarr._this_, Rarr._this_, Uparrow._this_,
                    Downarrow._this_, DoubleLeftRightArrow._this_, DoubleUpDownArrow._this_, sum._this_,
                    minus._this_, hyphen._this_, infin._this_, VerticalBar._this_, _int._this_, _int_._this_,
                    iiint._this_, conint._this_, Conint._this_, Cconint._this_, cwint._this_,
                    ClockwiseContourIntegral._this_, awconint._this_, Colon._this_, Tilde._this_, approx._this_,
                    ne._this_, intcal._this_, Xor._this_, barvee._this_, Wedge._this_, Vee._this_,
                    Intersection._this_, Union._this_, Diamond._this_, Dot._this_, InvisibleComma._this_,
                    menuright._this_, LeftArrowBar._this_, RightArrowBar._this_, UpArrowBar._this_,
                    DownArrowBar._this_, LeftArrowBox._this_, RightArrowBox._this_, UpArrowBox._this_,
                    DownArrowBox._this_, qint._this_, deg._this_, ge._this_, u__2270._this_, u__2286._this_,
                    u__2289._this_, u__2266._this_, u__2269._this_, u__2222._this_, u__2243._this_, u__2244._this_,
                    le._this_, u__2271._this_, u__2287._this_, u__2288._this_, u__2267._this_, u__2268._this_,
                    u__226B._this_, u__226A._this_, u__2245._this_, u__2246._this_, u__226E._this_, u__2283._this_,
                    u__2284._this_, u__220B._this_, u__2209._this_, u__2203._this_, u__2204._this_, u__2207._this_,
                    Congruent._this_, u__2262._this_, u__226F._this_, u__2282._this_, u__2285._this_, u__2208._this_,
                    u__220C._this_, u__2225._this_, u__2226._this_, u__2224._this_
                });
            }
        }
    }
}
