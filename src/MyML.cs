using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DebugStuff;

namespace FenvaTra
{
    /// <summary>
    /// The program's MathML: equations are kept as MathML text. ML builds that text, parses it
    /// into the view tree and writes the tree back; it also holds the entity table.
    /// </summary>
    public partial class ML : TMA_Cloud.CloudML
    {
        [System.Flags]
        public enum eGetXml
        {
            none = 0,
            no_color = 1,
            no_shapes = 2,
            need_cursor = 4,
            need_arrow_end = 8,
        }

        #region Entities

        /// <summary>
        /// Every known entity: the font entities (Entity.init_Entity) and each icon entity as its
        /// getter first builds it (makeEntityPair).
        /// </summary>
        public static List<EntityPair> theEntities = new List<EntityPair>();

        /// <summary>
        /// One entity: its "&amp;Name" key, its code string, its display string and what draws it
        /// (a font glyph, one or two icon line tables with their colours, or image bits).
        /// </summary>
        public partial class EntityPair
        {
            public string _name;                // "&Name"
            public string _ucode;
            public string _str;
            public MyColor _color = MyColors.Black;
            public MyColor _color2;
            public int[,] _lineAry_new;
            public int[,] _lineAry2_new;
            public MyImgBits[] _imgBitsAry;
            public int font_rows;               // the glyph's or the icon's size
            public int font_cols;
            protected ulong[,] _fontUintAry;
            bool _isIcon;

            /// <summary>
            /// A font entity (the MyFonts classes): name, code, the display string when it differs
            /// from the code, and the glyph bits (two 64-bit words per row at most four) with
            /// their size.
            /// </summary>
            public EntityPair(string name, string ucode, string str = null, ulong[,] fontUintAry = null, int rows = 0, int cols = 0)
            {
                _name = name;
                _ucode = ucode;
                _str = str;
                _fontUintAry = fontUintAry;
                font_rows = rows;
                font_cols = cols;
            }

            /// <summary>
            /// An icon entity: the first icon draws in color, the second (when given) over it in
            /// color2.
            /// </summary>
            public EntityPair(string name, string ucode, MyIcon icon, MyColor color, MyIcon icon2, MyColor color2, string str = null)
            {
                _name = name;
                _ucode = ucode;
                _str = str;
                _isIcon = true;
                if (icon != null)
                {
                    _lineAry_new = icon.lineAry_new;
                    font_rows = icon.rows;
                    font_cols = icon.cols;
                }
                if (icon2 != null)
                {
                    _lineAry2_new = icon2.lineAry_new;
                    font_rows = Math.Max(font_rows, icon2.rows);
                    font_cols = Math.Max(font_cols, icon2.cols);
                }
                if (color != null)
                {
                    _color = color;
                }
                _color2 = color2;
            }

            /// <summary>
            /// The icon getters of Entity pass their own backing field: the entry is built and
            /// registered once, later calls return the stored one.
            /// </summary>
            static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon, MyColor color, MyIcon icon2, MyColor color2, string str)
            {
                if (ep == null)
                {
                    ep = new EntityPair(name, ucode, icon, color, icon2, color2, str);
                    lock (theEntities)
                    {
                        theEntities.Add(ep);
                    }
                }
                return ep;
            }
            public static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon)
            {
                return makeEntityPair(ref ep, name, ucode, icon, null, null, null, null);
            }
            public static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon, string str)
            {
                return makeEntityPair(ref ep, name, ucode, icon, null, null, null, str);
            }
            public static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon, MyColor color)
            {
                return makeEntityPair(ref ep, name, ucode, icon, color, null, null, null);
            }
            /// <summary>
            /// Two icons and one colour: the colour is the second icon's, the first draws black
            /// (makeEntityCopy tints the first).
            /// </summary>
            public static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon, MyIcon icon2, MyColor color2)
            {
                return makeEntityPair(ref ep, name, ucode, icon, null, icon2, color2, null);
            }
            public static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon, MyColor color, MyIcon icon2, MyColor color2)
            {
                return makeEntityPair(ref ep, name, ucode, icon, color, icon2, color2, null);
            }

            /// <summary>
            /// A copy of ep whose first colour is color; the copy is not registered, so lookups
            /// still find the shared entry.
            /// </summary>
            public static EntityPair makeEntityCopy(EntityPair ep, MyColor color)
            {
                EntityPair c = (EntityPair)ep.MemberwiseClone();
                if (color != null)
                {
                    c._color = color;
                }
                return c;
            }

            /// <summary>The entity as MathML text: "@@Name;".</summary>
            public string getEntity()
            {
                string n = _name ?? "";
                if (n == "")
                {
                    return "";
                }
                if (n.StartsWith("&"))
                {
                    n = n.Substring(1);
                }
                return kAmpsandReplacement + n + ";";
            }
            public string getUCode() { return _ucode; }
            /// <summary>The display string, or the code when there is none.</summary>
            public string getStr() { return _str ?? _ucode; }
            public string getName() { return _name; }
            public MyColor getColor() { return _color; }
            public int getRows() { return font_rows; }
            public int getCols() { return font_cols; }
            public void getMySize(string indent, out int w, out int h)
            {
                w = getCols();
                h = getRows();
            }
            public bool getIsIcon() { return _isIcon; }
            public bool getIsImage() { return _imgBitsAry != null; }
            public bool getIsFont() { return getFontUintAry(eFontType.Default) != null; }

            /// <summary>The glyph bits for the font type; one table serves every type.</summary>
            public virtual ulong[,] getFontUintAry(eFontType fontType)
            {
                return _fontUintAry;
            }

            /// <summary>
            /// The glyph drawn in color; cols/rows of 0 take the entity's own size.
            /// </summary>
            public object getBitmap(MyColor color, eFontType fontType, string str, int cols, int rows)
            {
                if (cols <= 0) { cols = getCols(); }
                if (rows <= 0) { rows = getRows(); }
                return MyBase.buildFontBitMap("", getFontUintAry(fontType), cols, rows, color, _name, str ?? getStr());
            }

            public string namedPtr { get { return "Ent_" + _name; } }

            public override string ToString()
            {
                return namedPtr;
            }
        }

        /// <summary>"@@Name;", "&amp;Name;", "&amp;Name" and "Name" all give "Name".</summary>
        static string bareEntityName(string s)
        {
            if (s == null)
            {
                return "";
            }
            if (s.StartsWith(kAmpsandReplacement))
            {
                s = s.Substring(kAmpsandReplacement.Length);
            }
            else if (s.StartsWith("&"))
            {
                s = s.Substring(1);
            }
            return s.TrimEnd(';');
        }

        static EntityPair findEntity(Predicate<EntityPair> match)
        {
            lock (theEntities)
            {
                return theEntities.Find(match);
            }
        }

        /// <summary>The entity by name in any of its spellings ("@@Name;", "&amp;Name", "Name").</summary>
        public static EntityPair getEntityPair_Name(string name)
        {
            string n = bareEntityName(name);
            if (n == "")
            {
                return null;
            }
            return findEntity(x => bareEntityName(x._name) == n);
        }

        /// <summary>The entity whose code is ucode.</summary>
        public static EntityPair getEntityPair_UCode(string ucode)
        {
            if (string.IsNullOrEmpty(ucode))
            {
                return null;
            }
            return findEntity(x => x._ucode == ucode);
        }

        /// <summary>By code, then by display string, then by name.</summary>
        public static EntityPair getEntityPair(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            return getEntityPair_UCode(str) ?? findEntity(x => x._str == str) ?? getEntityPair_Name(str);
        }

        /// <summary>The entity written as entity text ("@@Name;" or "&amp;Name;"), else null.</summary>
        public static EntityPair getUCodeFor_Entity(string entity)
        {
            if (entity == null || !(entity.StartsWith(kAmpsandReplacement) || entity.StartsWith("&")) || !entity.EndsWith(";"))
            {
                return null;
            }
            return getEntityPair_Name(entity);
        }

        /// <summary>The entity text ("@@Name;") for a code, or "" when no entity has it.</summary>
        public static string getEntityFor_UCode(string ucode)
        {
            EntityPair ep = getEntityPair_UCode(ucode);
            return ep == null ? "" : ep.getEntity();
        }

        /// <summary>The string an entity text stands for; an unknown one is returned as given.</summary>
        public static string getStringForEntity(string entity)
        {
            EntityPair ep = getUCodeFor_Entity(entity);
            return ep == null ? entity : ep.getStr();
        }

        #endregion
    }
}
