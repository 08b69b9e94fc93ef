/*
 * Keeps a registry of font types, each with a per-character width and height table stated at a
 * reference font size, and uses it to measure strings. Init, reached once through
 * BuildAllFontTables, registers the entries, and every lookup by eFontType goes through
 * Get_FontTypeEntry. GetString_Size measures strings longer than one character with TextRenderer.
 * It measures a single character from the table and asks MiscVeneer_Device to build any missing
 * entry, then rescales from the table size to the requested size. new_GetString_Size takes
 * per-character column and row counts from ML instead, and both apply the same rescaling and phone
 * widening.
 */
using DebugStuff;
using System;

namespace FenvaTra
{
    public class FontMgr
    {
        /// <summary>
        /// The doOnce flag makes Init run only on the first call. Calling Init again directly would
        /// register a second entry for each type, and lookups would still return the first one.
        /// </summary>
        public static void BuildAllFontTables()
        {
            if (doOnce)
            {
                doOnce = false;

                Init();
            }
        }

        //======================================================================

        public class FontTypeEntry
        {
            /// <summary>
            /// One registered font type. Constructing it appends it to FontType_List, so creating
            /// an entry is how a type gets registered.
            /// </summary>
            public eFontType fontType;
            public string Name;
			/// <summary>
			/// The font size at which the widths and heights in SizeList are stated. GetString_Size
			/// scales its results by the requested size divided by this value.
			/// </summary>
			public int table_fontSize;
			/// <summary>
			/// Starts empty and is named after the font. When a character is missing,
			/// GetString_Size passes this entry to MiscVeneer_Device.Build_FontSizeTable and then
			/// searches this list again.
			/// </summary>
			public MyArrayList<FontSizeEntry> SizeList;
            public FontTypeEntry(
                eFontType type, 
                string name, 
                int size = 20)
            {
                fontType = type;
                Name = name;
				table_fontSize = size;
                SizeList = new MyArrayList<FontSizeEntry>(name);
                // Registration happens here, so the bare new calls in Init need no assignment.
                // Every construction adds another entry, even when the type is already present.
                FontType_List.Add(this);
            }
        }

		/// <summary>
		/// One character's measured width and height within a font type's table.
		/// </summary>
		public class FontSizeEntry
		{
			public char aChar;
			public int Width;
			public int Height;
			public FontSizeEntry(char c,
				  				 int w,
								 int h)
			{
				aChar = c;
				Width = w;
				Height = h;
                // A zero width or height trips the assert, but the entry still keeps the values it
                // was given.
                if ((w == 0) || (h == 0))
                {
                    MyDebug.DoAssert(w != 0 && h != 0, "Must have valid size here");
                }
			}
		}
		/// <summary>
		/// The shared registry, searched in insertion order. It stays empty until Init runs, so
		/// every lookup returns null before then.
		/// </summary>
		public static MyArrayList<FontTypeEntry> FontType_List = new MyArrayList<FontTypeEntry>();

		/// <summary>
		/// Cleared on the first call to BuildAllFontTables.
		/// </summary>
		private static bool doOnce = true;

		//======================================================================

		public static void Init()
        {
            // Default and Node_Default use the same font name but get separate entries, and so
            // separate size tables. All three entries use reference size 20.
            new FontTypeEntry(eFontType.Default,        "Calibri", 20);
            new FontTypeEntry(eFontType.Node_Default,   "Calibri",20 );
            new FontTypeEntry(eFontType.Node_Italic,    "Calibri-Italic",20 );
        }

        /// <summary>
        /// A linear scan that returns the first entry whose type matches, or null when the type was
        /// never registered.
        /// </summary>
        public static FontTypeEntry Get_FontTypeEntry(eFontType type)
        {
            int cnt = FontType_List.Count;
            for (int tx = 0; tx < cnt; tx++)
            {
                FontTypeEntry fte = FontType_List.AtIndex(tx);
                if (fte.fontType == type)
                {
                    return fte;
                }
            }
            return null;
        }

        /// <summary>
        /// This and GetFont_Name both yield null for an unregistered type rather than throwing.
        /// </summary>
        public static MyArrayList<FontSizeEntry> GetFont_List(eFontType type)
		{
            FontTypeEntry fte = Get_FontTypeEntry(type);
            if (fte != null) { return fte.SizeList; }
			return null;
		}

        public static string GetFont_Name(eFontType type)
        {
            FontTypeEntry fte = Get_FontTypeEntry(type);
            if (fte != null) { return fte.Name; }
            return null;
        }
        //======================================================================

        static MyRectangle GetChar_Size(string indent,
                                        char c, 
										MyArrayList<FontSizeEntry> list)
        {

            // Finds c by linear scan, and the first match wins. When c is absent the result is a 0
            // by 0 rectangle, which GetString_Size takes as the signal to build the entry.
            int w = 0;
            int h = 0;

            if (APP.Debug_ShowFontSize)
            {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}table: '{1}'  '{2}'  ",
                        indent, Global.getUcode_str(c.ToString()), c.ToString()));
            }

            int cnt = list.Count;
            for (int tx = 0; tx < cnt; tx++)
            {
                FontSizeEntry fse = list.AtIndex(tx);
                if (fse.aChar == c)
                {

                    w = fse.Width; h = fse.Height;

                    // The EmptyBox character is widened by a quarter, with truncation. A stored
                    // width of 16 comes back as 20, and 15 comes back as 18.
                    if (c.ToString() == Entity.EmptyBox.getUCode())
                    {
                        w = (int)(1.25 * w);
                    }

                    if (APP.Debug_ShowFontSize)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}found  '{1}'    w:h  {2}:{3}      {4}", indent, c.ToString(), w, h, list.Name));
                    }

                    break;
                }
            }

            return new MyRectangle(0, 0, w, h);
        }

        /// <summary>
        /// Returns an origin-based rectangle sized for str in font, or null when str fails isValid.
        /// Any exception inside is logged, and the width and height reached so far are still
        /// returned, so a caller can receive zero sizes.
        /// </summary>
        public static MyRectangle GetString_Size(string indent,
                                                 string str,
                                                 FontDef font)
        {
            int wid = 0;
            int ht = 0;

            try
            {
                if (!str.isValid())
                {
                    return null;
                }

                FontTypeEntry fte = Get_FontTypeEntry(font.fontType);

                // A zero size is replaced by the node default and written into font.fontSize
                // before the scaling step reads it.
                if (font.fontSize == 0)
                {
                    font.fontSize = SysConst.kDef_Node_FontSize;
                }
                MyDebug.DoAssert(font.fontSize != 0, "MUST have valid fontsize here");

                // Any length other than one takes the TextRenderer path. A string of exactly one
                // character takes the table path below.
                if (str.Length != 1)
                {
                    //  Measure using winforms, and adjust using a factor
                    //
                    //  Winforms misreports strings composed of single chars.  Pay attention here
                    //
                    //  The reason is WYSIWYG style characters composed of one or two chars, and 
                    //   the underlying font needs to know how many chars, because at one point it
                    //   had to fit it all into one cell in the FontGen.exe file, for upload to the
                    //   web site.
                    var measure = System.Windows.Forms.TextRenderer.MeasureText(str, MiscVeneer_Device.GlobalFont);
                    // Width comes from TextRenderer with the global font, and height comes from
                    // the first character's metrics. Both are then scaled by factors that depend
                    // only on the string length.
                    MySize ms = MiscVeneer_Device.GetStringLength(indent, fte, str[0].ToString());

                    float factor_width, factor_height;
                    MiscVeneer_Device.getStringSizeFactors(out factor_width, out factor_height, str.Length);

                    // The int casts truncate, so a measured width of 41 with a factor of 0.9 gives
                    // 36.
                    wid = (int)(measure.Width * factor_width);
                    ht = (int)(ms.Height * factor_height);

                    if (APP.Debug_ShowFontSize)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}font_size: {1}     w: {2}:{3}   '{4}'  '{5}'",
                            indent, font.fontSize, wid, ht, str, Global.getUcode_str(str)));
                    }
                }
                else
                {
                    //  compute assuming single char, summing the constituent chars
                    //   each numbers already assume proper font size in "table_fontSize"
                    foreach (var c in str)
                    {
                        // Line feeds add neither width nor height.
                        if (c != '\x0A')    // LF
                        {
                            var csize = GetChar_Size(indent, c, fte.SizeList);

                            if (APP.Debug_ShowFontSize)
                            {
                                string ecode = ML.getEntityFor_UCode(c.ToString());
                                ecode = ecode.TrimEnd(';');

                                if (ecode == "")
                                {
                                    ecode = c.ToString();
                                }
                                if (APP.Debug_ShowFontSize)
                                {
                                    MyDebug.DPrint(Global.sprintf("{0}font_size: {1}         '{2}'   char size: {3}",
                                        indent, font.fontSize, ecode, csize.ToSize().ToString()));
                                }
                            }

                            // A zero dimension means the character is missing from the table. It
                            // is built through MiscVeneer_Device and looked up again, while
                            // InvisibleTimes skips the build and gets a fixed 2 by 20.
                            if ((csize.Width == 0) || (csize.Height == 0))
                            {
                                if (c.ToString() != Entity.InvisibleTimes.getUCode())
                                {
                                    MiscVeneer_Device.Build_FontSizeTable(indent, fte, c.ToString());

                                    csize = GetChar_Size(indent, c, fte.SizeList);
                                }
                                else
                                {
                                    csize = new MyRectangle(2, 20);
                                }
                            }

                            //   Catch-All for undefined characters
                            if (csize.Width == 0)
                            {
                                // If the build still left a dimension at zero, that dimension
                                // falls back to 15. This keeps the assert below satisfied and
                                // still adds width for the character.
                                csize.Width = 15;
                            }
                            if (csize.Height == 0)
                            {
                                csize.Height = 15;
                            }

                            MyDebug.DoAssert(csize.Width != 0 && csize.Height != 0, "MUST have char defined here: '" + c.ToString() + "'");
                            // Widths add and the height is the tallest seen. For the single
                            // character that reaches this loop, the result is just its own size.
                            wid += csize.Width;
                            ht = Math.Max(ht, csize.Height);
                        }
                    }
                }

                // Rescales from the table's reference size. With table size 20 and requested size
                // 30 the factor is 1.5, so 13 by 20 becomes 19 by 30 (19.5 truncates to 19).
                // Clamping to 1 keeps very small results from becoming zero.
                if (fte.table_fontSize != font.fontSize)
                {
                    float factor = ((float)font.fontSize) / ((float)fte.table_fontSize);
					wid = (int)(wid * factor);
                    ht = (int)(ht * factor);
                    if (wid == 0) { wid = 1; }
                    if (ht == 0) { ht = 1; }

                    if (APP.Debug_ShowFontSize)
                    {
                        // For the log only, ML's entity name with its trailing semicolon removed
                        // stands in for str. The raw string is used when no entity name exists.
                        var str2 = ML.getEntityFor_UCode(str);
                        str2 = str2.TrimEnd(';');
                        if (str2 == "")
                        {
                            str2 = str;
                        }
                        if (APP.Debug_ShowFontSize)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}{1}    adjust for different font size: {2} vs. {3}      {4}    w:h {5}:{6}",
                                indent, str2, font.fontSize, fte.table_fontSize, factor, wid, ht));
                        }
                    }
                }

                if (APP.Debug_ShowFontSize)
                {
                    var str2 = ML.getEntityFor_UCode(str);
                    str2 = str2.TrimEnd(';');
                    if (str2 != "")
                    {
                        str = str2;
                    }
                    if (APP.Debug_ShowFontSize)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}{1}            Size: {2}:{3}     {4}",
                            indent, str, wid, ht, GetFont_List(font.fontType).Name));
                    }
                }

                MyDebug.DoAssert(wid != 0 && ht != 0, "MUST have char defined here: '" + str + "'");

            }
            catch (Exception ex)
            {
                Global.DumpException(ex, "");
            }
            // Phone builds widen by 20 percent after everything else, even after a caught
            // exception, so a width of 50 becomes 60.
            if (APP.isPhone) { wid = (int)(wid * 1.20f); }

            return new MyRectangle(0, 0, (float)wid, (float)ht);
        }
        //======================================================================
        
        public static MyRectangle new_GetString_Size(string indent,
                                                     string str,
                                                     FontDef font)
        {
            // Follows GetString_Size's flow, but has no isValid check, no TextRenderer measurement
            // and no table building. Each character's size comes from ML's entity pair, and those
            // sizes are treated as stated at table_fontSize.
            int wid = 0;
            int ht = 0;

            try
            {
                FontTypeEntry fte = Get_FontTypeEntry(font.fontType);

                if (font.fontSize == 0)
                {
                    font.fontSize = SysConst.kDef_Node_FontSize;
                }
                MyDebug.DoAssert(font.fontSize != 0, "MUST have valid fontsize here");

                int ht2 = 0;
                //  compute assuming single char, summing the constituent chars
                //   each numbers already assume proper font size in "table_fontSize"
                foreach (var c in str)
                {
                    if (c != '\x0A')    // LF
                    {
                        var ep = ML.getEntityPair_UCode(c.ToString());

                        var csize_cols = ep.font_cols; 
                        var csize_rows = ep.font_rows;

						// Columns add and rows take the maximum. Characters of 8 and 10 columns
						// with 20 and 24 rows give 18 by 24 before scaling.
						wid += csize_cols;  
                        ht2 = Math.Max(csize_rows, ht2);
                    }
                }
                ht = ht2;
                if (fte.table_fontSize != font.fontSize)
                {
                    float factor = ((float)font.fontSize) / ((float)fte.table_fontSize);
                    wid = (int)(wid * factor);
                    ht = (int)(ht * factor);
                    if (wid == 0) { wid = 1; }
                    if (ht == 0) { ht = 1; }

                    if (APP.Debug_ShowFontSize)
                    {
                        var str2 = ML.getEntityFor_UCode(str);
                        str2 = str2.TrimEnd(';');
                        if (str2 == "")
                        {
                            str2 = str;
                        }
                        if (APP.Debug_ShowFontSize)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}{1}    adjust for different font size: {2} vs. {3}      {4}    w:h {5}:{6}",
                                indent, str2, font.fontSize, fte.table_fontSize, factor, wid, ht));
                        }
                    }
                }

                if (APP.Debug_ShowFontSize)
                {
                    var str2 = ML.getEntityFor_UCode(str);
                    str2 = str2.TrimEnd(';');
                    if (str2 != "")
                    {
                        str = str2;
                    }
                    if (APP.Debug_ShowFontSize)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}{1}            Size: {2}:{3}     {4}",
                            indent, str, wid, ht, GetFont_List(font.fontType).Name));
                    }
                }

                MyDebug.DoAssert(wid != 0 && ht != 0, "MUST have char defined here: '" + str + "'");

            }
            catch (Exception ex)
            {
                Global.DumpException(ex, "");
            }
            // The phone widening is applied exactly as in GetString_Size, so both measurement
            // paths agree on phones.
            if (APP.isPhone) { wid = (int)(wid * 1.20f); }

            return new MyRectangle(0, 0, wid, ht);
        }
        //======================================================================

        public static MyArrayList<string> GetWindowsFontNames()
        {
            // Builds a new list on every call, so callers may change it freely. It holds eight
            // fixed names and does not query the system.
            MyArrayList<string> list = new MyArrayList<string>();

            list.Add("AcadEref");
            list.Add("Agency FB");
            list.Add("Algerian");
            list.Add("AmdtSymbols");
            list.Add("Arial");
            list.Add("Arial Black");
            list.Add("Arial Narrow");
            list.Add("Arial Rounded MT Bold");

            return list;
        }
        //======================================================================
    }
}
