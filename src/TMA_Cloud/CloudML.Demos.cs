/*
 * Supplies ready-made worksheet documents as markup strings, exposed as static read-only
 * properties on the partial class CloudML. kAlgebra returns one hand-written literal. The shorter
 * pages are assembled when read: demoProject wraps a title comment row and the rows from demoRow
 * in the same project, page and section envelope that kAlgebra spells out by hand. demoRow and
 * demoProject both call demoLabel for row labels, and demoSquare and demoFrac build the msup and
 * mfrac fragments that callers pass in as row sides. No field is read or written, so the
 * properties can be read in any order and as often as needed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TMA_Cloud
{
    public partial class CloudML 
    {
        /// <summary>
        /// Worked example on a single page named Algebra.tma that solves 3x+5y=7 and 4x−3y=19 by
        /// elimination. Section A gives the task and the two equations as rows A2 and A3. Section B
        /// states the method. Section C multiplies A2 by 3 and A3 by 5: first with the factor shown
        /// in parentheses, then as products with the old tokens kept but flagged my_deleted beside
        /// the new digits (3·3x becomes 9x, 7·3 becomes 21, 19·5 becomes 95), then as the results
        /// 9x+15y=21 and 20x−15y=95.
        /// </summary>
        public static string kAlgebra
        {
            // Takes no input and reads no state, so every read returns the same text. The worked
            // example continues: section D adds C6 and C10 (9x+20x=29x, 21+95=116) and divides by
            // (1/29) to reach x=4, which section E restates. The my_section_cmp block, labelled F1
            // and G2 to G6, substitutes x=4 into A2: 3(4)+5y=7, then subtracts 12 from both sides,
            // giving 5y=−5, then divides by 5, giving y=−1. The last section restates y=−1 and
            // ends with a drawing row holding a Grid with both equations, a Point and a TextBox
            // reading (4,−1).
            get
            {
                // Nesting runs my_project, list, obj, my_page, then my_section or my_section_cmp,
                // then the rows. Every symbol is its own element: mi for letters, mn for digits,
                // and mo for operators, spaces and parentheses. A multi-digit number is one mn per
                // digit, so 19 is two mn elements. Nothing here checks the nesting. Any opening
                // tag that is added needs its matching close tag in the same place in the
                // sequence, because each row is a long run of adjacent literals and a misplaced
                // close tag is easy to miss.
                return "<my_project" +
     " my_page=\"0\"" +
     " >" +
     "<list><obj>"+"<my_page" +
     " my_stretch=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_filename=\"Algebra.tma\"" +
     " my_justify=\"Left\"" +
     ">"+
     
    "<my_section" +  //A

    " my_widthp=\"100\"" +
    " my_stretch=\"True\"" +
    " my_matched_w=\"True\"" +
    " my_no_cursor_lt=\"True\"" +
    " my_no_cursor_rt=\"True\"" +
    " my_justify=\"Left\"" +
    ">" +

                // A.1
                "<my_eqrow_cmt" +
                " my_widthp=\"100\"" +
                " my_stretch=\"True\"" +
                " my_matched_w=\"True\"" +
                " my_no_cursor_lt=\"True\"" +
                " my_no_cursor_rt=\"True\"" +
                " my_justify=\"Left\"" +
                ">" +
                "<my_eqlabel" +
                " my_color_3=\"True\"" +
                " my_stretch_h=\"True\"" +
                " my_row=\"1\"" +
                " my_col=\"1\"" +
                " my_no_cursor_lt=\"True\"" +
                " my_no_cursor_rt=\"True\"" +
                ">" +
                 "<mrow>"+"<mrow>" +
                "<mi>@@A;</mi><mi>@@1;</mi><mi>@@hyphen;</mi>"+
                "</mrow>" + "</mrow>" +
                "</my_eqlabel>" +
                "<my_eq_cmt" +     // A.1 command
                " my_widthp=\"100\"" +
                " my_color_3=\"True\"" +
                " my_stretch=\"True\"" +
                " my_matched_h=\"True\"" +
                " my_no_cursor_lt=\"True\"" +
                " my_no_cursor_rt=\"True\"" +
                ">" +
                "<mi>@@S;</mi><mi>@@o;</mi><mi>@@l;</mi><mi>@@v;</mi><mi>@@e;</mi><mo>@@Space;</mo><mi>@@f;</mi><mi>@@o;</mi><mi>@@r;</mi><mo>@@Space;</mo>" +
                "<mi>@@x;</mi><mo>@@Space;</mo><mi>@@a;</mi><mi>@@n;</mi><mi>@@d;</mi><mo>@@Space;</mo><mi>@@y;</mi><mo>@@Space;</mo>" +
                "<mi>@@t;</mi><mi>@@o;</mi><mo>@@Space;</mo><mi>@@s;</mi><mi>@@h;</mi><mi>@@o;</mi><mi>@@w;</mi><mo>@@Space;</mo>" +
                "<mi>@@t;</mi><mi>@@h;</mi><mi>@@a;</mi><mi>@@t;</mi><mo>@@Space;</mo><mi>@@x;</mi><mi>@@equals;</mi><mn>@@4;</mn><mo>@@Space;</mo>" +
                "<mi>@@a;</mi><mi>@@n;</mi><mi>@@d;</mi><mo>@@Space;</mo><mi>@@y;</mi><mi>@@equals;</mi><mo>@@hyphen;</mo><mn>@@1;</mn>" +
                "</my_eq_cmt>" +
                "</my_eqrow_cmt>" +
                // A.2

                "<my_eqrow" +
                " my_widthp=\"100\"" +
                " my_newrow=\"True\"" +
                " my_stretch=\"True\"" +
                " my_matched_w=\"True\"" +
                " my_no_cursor_lt=\"True\"" +
                " my_no_cursor_rt=\"True\"" +
                " my_justify=\"Left\"" +
                ">" +
                "<my_eqlabel" +
                " my_color_3=\"True\"" +
                " my_stretch_h=\"True\"" +
                " my_row=\"1\"" +
                " my_col=\"1\"" +
                " my_no_cursor_lt=\"True\"" +
                " my_no_cursor_rt=\"True\"" +
                ">" +
                "<mrow>" + "<mrow>" +
                "<mi>@@A;</mi><mi>@@2;</mi>" + 
                "</mrow>" + "</mrow>" +
                "</my_eqlabel>" +
                "<my_cell" +
                " my_widthp=\"45\"" +
                " my_color_3=\"True\"" +
                " my_matched_h=\"True\"" +
                " my_row=\"1\"" +
                " my_col=\"2\"" +
                " my_no_cursor_lt=\"True\"" +
                " my_no_cursor_rt=\"True\"" +
                " my_justify=\"Right\"" +
                ">" +
                "<mn>@@3;</mn><mi>@@x;</mi><mo>@@plus;</mo><mn>@@5;</mn><mi>@@y;</mi>" +
                "</my_cell>" +
                "<my_cell" +
                " my_color_3=\"True\"" +
                " my_matched_h=\"True\"" +
                " my_row=\"1\"" +
                " my_col=\"3\"" +
                " my_no_cursor_lt=\"True\"" +
                " my_no_cursor_rt=\"True\"" +
                " my_justify=\"Left\"" +
                ">" +
                "<mo>@@equals;</mo>" +
                "</my_cell>" +
                "<my_cell" +    // cell 4 - note shows here
                " my_widthp=\"-1\"" +
                " my_color_3=\"True\"" +
                " my_stretch=\"True\"" +
                " my_matched_h=\"True\"" +
                " my_row=\"1\"" +
                " my_col=\"4\"" +
                " my_no_cursor_lt=\"True\"" +
                " my_no_cursor_rt=\"True\"" +
                " my_justify=\"Left\"" +
                ">" +
                "<mn>@@7;</mn>" +
                "<my_row_note>" +
                "<mrow" +
                " my_color_3=\"True\"" +
                " my_stretch=\"True\"" +
                " my_stretch_h=\"True\"" +
                " my_no_cursor_lt=\"True\"" +
                " my_no_cursor_rt=\"True\"" +
                " my_justify=\"Left\"" +
                ">" +
                "<mo>@@EmptyBox;</mo>" +
                
                "</mrow>" +
                "</my_row_note>" +
                "</my_cell>" +
                "</my_eqrow>" +
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_color_3=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@A;</mi><mi>@@3;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"45\"" +
     " my_color_3=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mn>@@4;</mn><mi>@@x;</mi><mo>@@minus;</mo><mn note_shape=\" NS@9-2842-1\">@@3;</mn><mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_color_3=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" + // cell 4
     " my_widthp=\"-1\"" +
     " my_color_3=\"True\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn>@@1;</mn><mn>@@9;</mn>" +
     "<my_row_note>" +
     "<mrow" +
     " my_color_3=\"True\"" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                "<mo>@@EmptyBox;</mo>" +
      
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     "</my_section>" +
     // section B
     "<my_section" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqrow_cmt" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@B;</mi><mi>@@1;</mi><mi>@@hyphen;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_eq_cmt" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mi>@@S;</mi><mi>@@o;</mi><mi>@@l;</mi><mi>@@v;</mi><mi>@@e;</mi><mo>@@Space;</mo>" +
     "<mi>@@e;</mi><mi>@@q;</mi><mi>@@u;</mi><mi>@@a;</mi><mi>@@t;</mi><mi>@@i;</mi><mi>@@o;</mi><mi>@@n;</mi><mi>@@s;</mi><mo>@@Space;</mo>" +
     "<mi>@@b;</mi><mi>@@y;</mi><mo>@@Space;</mo>" +
     "<mi>@@e;</mi><mi>@@l;</mi><mi>@@i;</mi><mi>@@m;</mi><mi>@@i;</mi><mi>@@n;</mi><mi>@@a;</mi><mi>@@t;</mi><mi>@@i;</mi><mi>@@o;</mi><mi>@@n;</mi><mo>@@Space;</mo>" +
     "<mi>@@m;</mi><mi>@@e;</mi><mi>@@t;</mi><mi>@@h;</mi><mi>@@o;</mi><mi>@@d;</mi>" +
     "</my_eq_cmt>" +
     "</my_eqrow_cmt>" +
     "</my_section>" +
     // section C
     "<my_section" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqrow_cmt" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@C;</mi><mi>@@1;</mi><mi>@@hyphen;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_eq_cmt" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mo>@@minus;</mo>" +
     "</my_eq_cmt>" +
     "</my_eqrow_cmt>" +
     "<my_eqrow_cmt" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@C;</mi><mi>@@2;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_eq_cmt" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mi>@@M;</mi><mi>@@u;</mi><mi>@@l;</mi><mi>@@t;</mi><mi>@@i;</mi><mi>@@p;</mi><mi>@@l;</mi><mi>@@y;</mi><mo>@@Space;</mo>" +
     "<mi>@@t;</mi><mi>@@o;</mi><mi>@@p;</mi><mo>@@Space;</mo><mi>@@b;</mi><mi>@@y;</mi><mo>@@Space;</mo><mn>@@3;</mn><mo>@@Space;</mo>" +
     "<mi>@@a;</mi><mi>@@n;</mi><mi>@@d;</mi><mo>@@Space;</mo><mi>@@b;</mi><mi>@@o;</mi><mi>@@t;</mi><mi>@@t;</mi><mi>@@o;</mi><mi>@@m;</mi><mo>@@Space;</mo>" +
     "<mi>@@b;</mi><mi>@@y;</mi><mo>@@Space;</mo><mn>@@5;</mn><mo>@@Space;</mo><mi>@@t;</mi><mi>@@o;</mi><mo>@@Space;</mo>" +
     "<mi>@@c;</mi><mi>@@a;</mi><mi>@@n;</mi><mi>@@c;</mi><mi>@@e;</mi><mi>@@l;</mi><mo>@@Space;</mo><mi>@@t;</mi><mi>@@h;</mi><mi>@@e;</mi><mo>@@Space;</mo>" +
     "<mi>@@y;</mi><mo>@@Space;</mo><mi>@@t;</mi><mi>@@e;</mi><mi>@@r;</mi><mi>@@m;</mi><mi>@@s;</mi><mo>@@Space;</mo>" +
     "<mi>@@w;</mi><mi>@@i;</mi><mi>@@t;</mi><mi>@@h;</mi><mo>@@Space;</mo><mo>@@PlusMinus;</mo><mn>@@1;</mn><mn>@@5;</mn><mi>@@y;</mi>" +
     "</my_eq_cmt>" +
     "</my_eqrow_cmt>" +
     // C.3
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@C;</mi><mi>@@3;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"46\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mn>@@3;</mn><mi>@@x;</mi><mo>@@plus;</mo><mn>@@5;</mn><mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn>@@7;</mn>" +
     "<my_row_note>" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     // C.4
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@C;</mi><mi>@@4;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"46\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mo  my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_font_color2=\"True\">@@3;</mn><mo  my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<mn>@@3;</mn><mi>@@x;</mi><mo>@@plus;</mo>" +
     "<mo  my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_font_color2=\"True\">@@3;</mn><mo  my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<mn>@@5;</mn><mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +    // cell 4 - note shows here
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn>@@7;</mn>" +
     "<mo  my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_font_color2=\"True\">@@3;</mn><mo  my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<my_row_note my_widthp=\"25\"" +
     " my_stretch_h=\"True\"" +
     " my_docked_r=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_enabled=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@M;</mo><mi>@@u;</mi><mi>@@l;</mi><mi>@@t;</mi><mi>@@i;</mi><mi>@@p;</mi><mi>@@l;</mi><mi>@@y;</mi><mo>@@Space;</mo>" +
     "<mo  my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_font_color2=\"True\" note_shape=\" NS@9-2842-0\">@@3;</mn><mo  my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo><mo>@@Space;</mo>" +
     "<mi>@@t;</mi><mi>@@o;</mi><mo>@@Space;</mo><mi>@@b;</mi><mi>@@o;</mi><mi>@@t;</mi><mi>@@h;</mi><mo>@@Space;</mo>" +
     "<mi>@@s;</mi><mi>@@i;</mi><mi>@@d;</mi><mi>@@e;</mi><mi>@@s;</mi><mo>@@period;</mo><mo>@@Space;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     // C.5
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@C;</mi><mi>@@5;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"46\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mo  my_deleted=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_deleted=\"True\">@@3;</mn><mo  my_deleted=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<mn  my_deleted=\"True\">@@3;</mn><mn>@@9;</mn><mi>@@x;</mi><mo>@@plus;</mo>" +
     "<mo  my_deleted=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_deleted=\"True\">@@3;</mn><mo  my_deleted=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<mn  my_deleted=\"True\">@@5;</mn><mn>@@1;</mn><mn>@@5;</mn><mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn  my_deleted=\"True\">@@7;</mn>" +
     "<mo  my_deleted=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_deleted=\"True\">@@3;</mn><mo  my_deleted=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<mn>@@2;</mn><mn>@@1;</mn>" +
     "<my_row_note>" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     // C.6
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_color_2=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@C;</mi><mi>@@6;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"46\"" +
     " my_color_2=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mn>@@9;</mn><mi>@@x;</mi><mo>@@plus;</mo><mn>@@1;</mn><mn>@@5;</mn><mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_color_2=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +
     " my_widthp=\"-1\"" +
     " my_color_2=\"True\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn>@@2;</mn><mn>@@1;</mn>" +
     "<my_row_note>" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     // C.7
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@C;</mi><mi>@@7;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"46\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mn>@@4;</mn><mi>@@x;</mi><mo>@@minus;</mo><mn>@@3;</mn><mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn>@@1;</mn><mn>@@9;</mn>" +
     "<my_row_note>" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     // C.8
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@C;</mi><mi>@@8;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"46\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mn>@@4;</mn>" +
     "<mo  my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_font_color2=\"True\">@@5;</mn><mo  my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<mi>@@x;</mi><mo>@@minus;</mo><mn>@@3;</mn>" +
     "<mo  my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_font_color2=\"True\">@@5;</mn><mo  my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +    // cell 4 - note shows here
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn>@@1;</mn><mn>@@9;</mn>" +
     "<mo  my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_font_color2=\"True\">@@5;</mn><mo  my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<my_row_note my_widthp=\"25\"" +
     " my_stretch_h=\"True\"" +
     " my_docked_r=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_enabled=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@M;</mo><mi>@@u;</mi><mi>@@l;</mi><mi>@@t;</mi><mi>@@i;</mi><mi>@@p;</mi><mi>@@l;</mi><mi>@@y;</mi><mo>@@Space;</mo>" +
     "<mo  my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_font_color2=\"True\">@@5;</mn><mo  my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo><mo>@@Space;</mo>" +
     "<mi>@@t;</mi><mi>@@o;</mi><mo>@@Space;</mo><mi>@@b;</mi><mi>@@o;</mi><mi>@@t;</mi><mi>@@h;</mi><mo>@@Space;</mo>" +
     "<mi>@@s;</mi><mi>@@i;</mi><mi>@@d;</mi><mi>@@e;</mi><mi>@@s;</mi><mo>@@period;</mo><mo>@@Space;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     // C.9
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@C;</mi><mi>@@9;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"46\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mo  my_deleted=\"True\" my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_deleted=\"True\" my_font_color2=\"True\">@@5;</mn><mo  my_deleted=\"True\" my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<mn  my_deleted=\"True\">@@4;</mn><mn>@@2;</mn><mn>@@0;</mn><mi>@@x;</mi><mo>@@minus;</mo><mn  my_deleted=\"True\">@@3;</mn>" +
     "<mo  my_deleted=\"True\" my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_deleted=\"True\" my_font_color2=\"True\">@@5;</mn><mo  my_deleted=\"True\" my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<mn>@@1;</mn><mn>@@5;</mn><mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn  my_deleted=\"True\">@@1;</mn><mn  my_deleted=\"True\">@@9;</mn>" +
     "<mo  my_deleted=\"True\" my_font_color2=\"True\" my_matched_h_r=\"True\">@@lpar;</mo><mn  my_deleted=\"True\" my_font_color2=\"True\">@@5;</mn><mo  my_deleted=\"True\" my_font_color2=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
     "<mn>@@9;</mn><mn>@@5;</mn>" +
     "<my_row_note>" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     // C.10
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_color_2=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@C;</mi><mi>@@1;</mi><mi>@@0;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"46\"" +
     " my_color_2=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mn>@@2;</mn><mn>@@0;</mn><mi>@@x;</mi><mo>@@minus;</mo><mn>@@1;</mn><mn>@@5;</mn><mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_color_2=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +
     " my_widthp=\"-1\"" +
     " my_color_2=\"True\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn>@@9;</mn><mn>@@5;</mn>" +
     "<my_row_note>" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     "</my_section>" +
     // section D
     "<my_section" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqrow_cmt" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@D;</mi><mi>@@1;</mi><mi>@@hyphen;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_eq_cmt" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mi>@@A;</mi><mi>@@d;</mi><mi>@@d;</mi><mo>@@Space;</mo><mi>@@t;</mi><mi>@@h;</mi>" +
     "<mi>@@e;</mi><mo>@@Space;</mo><mn>@@2;</mn><mo>@@Space;</mo><mi>@@h;</mi><mi>@@i;</mi><mi>@@g;</mi><mi>@@h;</mi><mi>@@l;</mi>" +
     "<mi>@@i;</mi><mi>@@g;</mi><mi>@@h;</mi><mi>@@t;</mi><mi>@@e;</mi><mi>@@d;</mi><mo>@@Space;</mo>" +
     "<mi>@@e;</mi><mi>@@q;</mi><mi>@@u;</mi><mi>@@a;</mi><mi>@@t;</mi><mi>@@i;</mi><mi>@@o;</mi><mi>@@n;</mi><mi>@@s;</mi><mo>@@Space;</mo>" +
     "<mi>@@a;</mi><mi>@@n;</mi><mi>@@d;</mi><mo>@@Space;</mo><mi>@@s;</mi><mi>@@o;</mi><mi>@@l;</mi><mi>@@v;</mi><mi>@@e;</mi>" +
     "<mo>@@Space;</mo><mi>@@f;</mi><mi>@@o;</mi><mi>@@r;</mi><mo>@@Space;</mo><mi>@@x;</mi><mo>@@period;</mo>" +
     "</my_eq_cmt>" +
     "</my_eqrow_cmt>" +
     // D.2
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@D;</mi><mi>@@2;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"45\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mn>@@2;</mn><mn>@@9;</mn><mi>@@x;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn>@@1;</mn><mn>@@1;</mn><mn>@@6;</mn>" +
     "<my_row_note>" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     // D.3
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_newrow=\"True\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@D;</mi><mi>@@3;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +     // cell 2
     " my_widthp=\"45\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mo  my_font_color2=\"True\">@@lpar;</mo>" +
     "<mfrac  my_font_color2=\"True\">" +
     "<mrow  my_font_color2=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" +
     "<mo  my_font_color2=\"True\">@@1;</mo>" +
     "</mrow>" +
     "<mrow  my_font_color2=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" +
     "<mrow_wrapper  my_font_color2=\"True\">" +
     "<mn  my_font_color2=\"True\">@@2;</mn><mn  my_font_color2=\"True\">@@9;</mn>" +
     "</mrow_wrapper>" +
     "</mrow>" +
     "</mfrac>" +
     "<mo  my_font_color2=\"True\">@@rpar;</mo><mn>@@2;</mn><mn>@@9;</mn><mi>@@x;</mi>" +
     "</my_cell>" +
     "<my_cell" +     // cell 3
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +     // cell 4
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn>@@1;</mn><mn>@@1;</mn><mn>@@6;</mn>" +
     "<mo  my_font_color2=\"True\">@@lpar;</mo>" +
     "<mfrac  my_font_color2=\"True\">" +
     "<mrow  my_font_color2=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" +
     "<mo  my_font_color2=\"True\">@@1;</mo>" +
     "</mrow>" +
     "<mrow  my_font_color2=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" +
     "<mrow_wrapper  my_font_color2=\"True\">" +
     "<mn  my_font_color2=\"True\">@@2;</mn><mn  my_font_color2=\"True\">@@9;</mn>" +
     "</mrow_wrapper>" +
     "</mrow>" +
     "</mfrac>" +
     "<mo  my_font_color2=\"True\">@@rpar;</mo>" +
     "<my_row_note my_widthp=\"25\"" +
     " my_stretch_h=\"True\"" +
     " my_docked_r=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_enabled=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@D;</mo><mi>@@i;</mi><mi>@@v;</mi><mi>@@i;</mi><mi>@@d;</mi><mi>@@e;</mi><mo>@@Space;</mo><mi>@@b;</mi><mi>@@o;</mi><mi>@@t;</mi><mi>@@h;</mi><mo>@@Space;</mo>" +
     "<mi>@@s;</mi><mi>@@i;</mi><mi>@@d;</mi><mi>@@e;</mi><mi>@@s;</mi><mo>@@Space;</mo><mi>@@b;</mi><mi>@@y;</mi><mo>@@Space;</mo>" +
     "<mo  my_font_color2=\"True\">@@Space;</mo><mo  my_font_color2=\"True\">@@lpar;</mo><mn  my_font_color2=\"True\">@@2;</mn><mn  my_font_color2=\"True\">@@9;</mn><mo  my_font_color2=\"True\">@@rpar;</mo>" +
     "<mo>@@Space;</mo><mo>@@period;</mo><mo>@@Space;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     // D.4
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@D;</mi><mi>@@4;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"45\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mo  my_deleted=\"True\">@@lpar;</mo>" +
     "<mfrac  my_deleted=\"True\">" +
     "<mrow  my_deleted=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" +
     "<mo  my_deleted=\"True\">@@1;</mo>" +
     "</mrow>" +
     "<mrow  my_deleted=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" +
     "<mrow_wrapper  my_deleted=\"True\">" +
     "<mn  my_deleted=\"True\">@@2;</mn><mn  my_deleted=\"True\">@@9;</mn>" +
     "</mrow_wrapper>" +
     "</mrow>" +
     "</mfrac>" +
     "<mo  my_deleted=\"True\">@@rpar;</mo><mn  my_deleted=\"True\">@@2;</mn><mn  my_deleted=\"True\">@@9;</mn><mi>@@x;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +     // cell 4
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mn>@@4;</mn>" +
     "<my_row_note>" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     "</my_section>" +
     // section E
     "<my_section" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@E;</mi><mi>@@1;</mi><mi>@@hyphen;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"45\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
     "<mi>@@x;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +     // cell 4
     " my_widthp=\"-1\"" +
     " my_color_1=\"True\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                "<mn note_shape=\" NS@9-115-0\">@@4;</mn>" +
     "<my_row_note my_widthp=\"25\"" +
     " my_stretch_h=\"True\"" +
     " my_docked_r=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_enabled=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mrow" +
     " my_color_1=\"True\"" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     "</my_section>" +

    // section comparison red and yellow
    "<my_section_cmp" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqrow_cmt" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" +
      "<mrow>" +
       "<mi>@@F;</mi><mi>@@1;</mi><mi>@@plus;</mi>" +
      "</mrow>" +
     "</mrow>" +
     "</my_eqlabel>" +
     "<my_eq_cmt" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mi>@@U;</mi><mi>@@s;</mi><mi>@@e;</mi><mo>@@Space;</mo>" +
     "<mi>@@v;</mi><mi>@@a;</mi><mi>@@l;</mi><mi>@@u;</mi><mi>@@e;</mi><mo>@@Space;</mo>" +
     "<mi>@@f;</mi><mi>@@o;</mi><mi>@@r;</mi><mo>@@Space;</mo>" +
     "<mi>@@x;</mi><mo>@@Space;</mo>" +
     "<mi>@@t;</mi><mi>@@o;</mi><mo>@@Space;</mo>" +
     "<mi>@@s;</mi><mi>@@o;</mi><mi>@@l;</mi><mi>@@v;</mi><mi>@@e;</mi><mo>@@Space;</mo>" +
     "<mi>@@f;</mi><mi>@@o;</mi><mi>@@r;</mi><mo>@@Space;</mo>" +
     "<mi>@@y;</mi><mo>@@Space;</mo>" +
     "<mi>@@i;</mi><mi>@@n;</mi><mo>@@Space;</mo>" +
     "<mi>@@e;</mi><mi>@@q;</mi><mi>@@u;</mi><mi>@@a;</mi><mi>@@t;</mi><mi>@@i;</mi><mi>@@o;</mi><mi>@@n;</mi><mo>@@Space;</mo>"+ 
            "<mi>@@A;</mi><mn>@@2;</mn>" +
     "</my_eq_cmt>" +
     "</my_eqrow_cmt>" +
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow" +  " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\">" +
      "<mrow>" +
       "<mi>@@G;</mi><mi>@@2;</mi>" +
      "</mrow>" +
     "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +   // cell 2
     " my_widthp=\"45\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
                "<mn>@@3;</mn>" +
                 "<mi  my_deleted=\"True\">@@x;</mi>" +
                "<mo>@@lpar;</mo>" +
     "<mn>@@4;</mn>" +
                "<mo>@@rpar;</mo>" +
                "<mo>@@plus;</mo>"+"<mn>@@5;</mn>"+ 
                "<mi>@@y;</mi>"+
     "</my_cell>" +
     "<my_cell" +    // cell 3
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +    // cell 4
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                "<mn>@@7;</mn>" +
     "<my_row_note my_widthp=\"25\"" +
     " my_stretch_h=\"True\"" +
     " my_docked_r=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_enabled=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                "<mi>@@r;</mi><mi>@@e;</mi><mi>@@p;</mi><mi>@@l;</mi><mi>@@a;</mi><mi>@@c;</mi><mi>@@e;</mi>" +
     "<mo>@@Space;</mo>" +
                "<mi>@@x;</mi><mo>@@Space;</mo>" +
     "<mi>@@w;</mi><mi>@@i;</mi><mi>@@t;</mi><mi>@@h;</mi>" +
                "<mo>@@Space;</mo>"+ "<mo>@@lpar;</mo><mn>@@4;</mn><mo>@@rpar;</mo>"+
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
   "<my_eqrow" +  // eqrow 2
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow" +  " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\">" +
      "<mrow>" +
       "<mi>@@G;</mi><mi>@@3;</mi>" +
      "</mrow>" +
     "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +     // cell 2
     " my_widthp=\"45\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
                "<mn>@@1;</mn>" +
                "<mn>@@2;</mn>" +
                "<mo  my_font_color2=\"True\">@@minus;</mo>" +
                "<mn  my_font_color2=\"True\">@@1;</mn>" +
                "<mn  my_font_color2=\"True\">@@2;</mn>" +   
                "<mo>@@plus;</mo>" +
                "<mn>@@5;</mn>" +
                "<mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +    // cell 3
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +     // cell 4
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
        "<mn>@@7;</mn>" +
                "<mo  my_font_color2=\"True\">@@minus;</mo>" +
                "<mn  my_font_color2=\"True\">@@1;</mn>" +
                "<mn  my_font_color2=\"True\">@@2;</mn>" +   
     "<my_row_note my_widthp=\"25\"" +
     " my_stretch_h=\"True\"" +
     " my_docked_r=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_enabled=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@minus;</mo>" +
                "<mn>@@1;</mn><mn>@@2;</mn>" +   
                "<mo>@@Space;</mo>"+ 
                "<mi>@@b;</mi><mi>@@o;</mi><mi>@@t;</mi><mi>@@h;</mi><mo>@@Space;</mo>" +
     "<mi>@@s;</mi><mi>@@i;</mi><mi>@@d;</mi><mi>@@e;</mi><mi>@@s;</mi>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
   "<my_eqrow" +  // eqrow 3
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow" +  " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\">" +
      "<mrow>" +
       "<mi>@@G;</mi><mi>@@4;</mi>" +
      "</mrow>" +
     "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +     // cell 2
     " my_widthp=\"45\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
                "<mn  my_deleted=\"True\">@@1;</mn>" +
                "<mn  my_deleted=\"True\">@@2;</mn>" +
                "<mo  my_deleted=\"True\">@@minus;</mo>" +
                "<mn  my_deleted=\"True\">@@1;</mn>" +
                "<mn  my_deleted=\"True\">@@2;</mn>" +   
                "<mo  my_deleted=\"True\">@@plus;</mo>" +
                "<mn>@@5;</mn>" +
                "<mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +    // cell 3
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +     // cell 4
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                       "<mn  my_deleted=\"True\">@@7;</mn>" +
                        "<mo  my_deleted=\"True\">@@minus;</mo>" +
                        "<mn  my_deleted=\"True\">@@1;</mn>" +
                        "<mn  my_deleted=\"True\">@@2;</mn>" +   
                        "<mo>@@minus;</mo>" +
                "<mn>@@5;</mn>" +
     "<my_row_note my_widthp=\"25\"" +
     " my_stretch_h=\"True\"" +
     " my_docked_r=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_enabled=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                      "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
   "<my_eqrow" +  // eqrow 4
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow" +  " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\">" +
      "<mrow>" +
       "<mi>@@G;</mi><mi>@@5;</mi>" +
      "</mrow>" +
     "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +    // cell 2
     " my_widthp=\"45\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
                "<mn>@@5;</mn>" +
                "<mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +     // cell 3
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                "<mo>@@minus;</mo>" +
                "<mn>@@5;</mn>" +
     "<my_row_note my_widthp=\"25\"" +
     " my_stretch_h=\"True\"" +
     " my_docked_r=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_enabled=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
   "<my_eqrow" +  // eqrow 5
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow" +  " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\">" +
      "<mrow>" +
       "<mi>@@G;</mi><mi>@@6;</mi>" +
      "</mrow>" +
     "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +   // cell 2
     " my_widthp=\"45\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
                    "<mo  my_deleted=\"True\" my_matched_h_r=\"True\">@@lpar;</mo>" +
            "<mfrac  my_deleted=\"True\">" +
                "<mrow  my_deleted=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" +
                    "<mo  my_deleted=\"True\">@@1;</mo>" +
                "</mrow>" +
                "<mrow  my_deleted=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" +
                    "<mn  my_deleted=\"True\">@@5;</mn>" +
                "</mrow>" +
            "</mfrac>" +
               "<mo  my_deleted=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
                "<mn  my_deleted=\"True\">@@5;</mn>" +
                "<mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +    // cell 4
     " my_widthp=\"-1\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                   "<mo  my_deleted=\"True\">@@minus;</mo>" +
                   "<mn  my_deleted=\"True\">@@5;</mn>" +
                    "<mo  my_deleted=\"True\" my_matched_h_r=\"True\">@@lpar;</mo>" +
            "<mfrac  my_deleted=\"True\">" +
                "<mrow  my_deleted=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" +
                    "<mo  my_deleted=\"True\">@@1;</mo>" +
                "</mrow>" +
                "<mrow  my_deleted=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" +
                    "<mn  my_deleted=\"True\">@@5;</mn>" +
                "</mrow>" +
            "</mfrac>" +
               "<mo  my_deleted=\"True\" my_matched_h_l=\"True\">@@rpar;</mo>" +
                "<mo>@@minus;</mo>" +
                "<mn>@@1;</mn>" +  
     "<my_row_note my_widthp=\"25\"" +
     " my_stretch_h=\"True\"" +
     " my_docked_r=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_enabled=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mrow" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                "<mi>@@D;</mi><mi>@@i;</mi><mi>@@v;</mi><mi>@@i;</mi><mi>@@d;</mi><mi>@@e;</mi><mo>@@Space;</mo>" +
     "<mi>@@b;</mi><mi>@@o;</mi><mi>@@t;</mi><mi>@@h;</mi><mo>@@Space;</mo><mi>@@s;</mi><mi>@@i;</mi><mi>@@d;</mi><mi>@@e;</mi><mi>@@s;</mi>" +
     "<mo>@@Space;</mo><mi>@@b;</mi><mi>@@y;</mi><mo>@@Space;</mo><mn>@@5;</mn>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +  // eqrow 5 ends
     "</my_section_cmp>" +
     // reasoning
     "<my_section" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqrow" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@G;</mi><mi>@@1;</mi><mi>@@hyphen;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_cell" +
     " my_widthp=\"45\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"2\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Right\"" +
     ">" +
                "<mi>@@y;</mi>" +
     "</my_cell>" +
     "<my_cell" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"3\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@equals;</mo>" +
     "</my_cell>" +
     "<my_cell" +     // cell 4
     " my_widthp=\"-1\"" +
     " my_color_1=\"True\"" +
     " my_stretch=\"True\"" +
     " my_matched_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"4\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                "<mo>@@minus;</mo>" +
                "<mn>@@1;</mn>" +

     "<my_row_note my_widthp=\"25\"" +
     " my_stretch_h=\"True\"" +
     " my_docked_r=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_enabled=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mrow" +
     " my_color_1=\"True\"" +
     " my_stretch=\"True\"" +
     " my_stretch_h=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<mo>@@EmptyBox;</mo>" +
     "</mrow>" +
     "</my_row_note>" +
     "</my_cell>" +
     "</my_eqrow>" +
     "<my_eqrow_drw" +
     " my_widthp=\"100\"" +
     " my_stretch=\"True\"" +
     " my_matched_w=\"True\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
     "<my_eqlabel" +
     " my_stretch_h=\"True\"" +
     " my_row=\"1\"" +
     " my_col=\"1\"" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
     "<mrow>" + "<mrow>" +
    "<mi>@@G;</mi><mi>@@2;</mi>" +
    "</mrow>" + "</mrow>" +
     "</my_eqlabel>" +
     "<my_drawing" +
     " my_color_1=\"False\" " +
     " my_color_2=\"False\" " +
     " my_color_3=\"False\" " +
     " my_color_4=\"False\" " +
     " my_color_5=\"False\" " +
     " my_grid_h=\"60\"" +
     ">" +
     "<my_shape" +
     " my_grid_x=\"34\"" +
     " my_grid_y=\"22\"" +
     " my_grid_end_x=\"94\"" +
     " my_grid_end_y=\"22\"" +
     " my_grid_fixed_x=\"64\"" +
     " my_grid_fixed_y=\"22\"" +
     " my_grid_hashes_left=\"3\"" +
     " my_grid_hashes_right=\"3\"" +
     " my_grid_hashes_up=\"2\"" +
     " my_grid_hashes_down=\"2\"" +
     " ZoomScaler=\"2.000\"" +
     " my_shape_name=\"Grid\"" +
     ">" +
       "<eq_list>" +
                    "<obj>" +
        "<eq_xml>" +
     "<my_textfield" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
                "<mo>@@Space;</mo><mn>@@4;</mn><mi>@@x;</mi><mi>@@equals;</mi><mn>@@3;</mn><mi>@@y;</mi><mo>@@plus;</mo>" +
                "<mn>@@1;</mn><mn>@@9;</mn>" +
                "<mo>@@Space;</mo>" +
     "</my_textfield>" +
                  "</eq_xml>" +
                  "<color>1</color>" +
                  "<line>2</line>" +
                  "</obj>" +
         "<obj>" +
        "<eq_xml>" +
     "<my_textfield" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     ">" +
                "<mo>@@Space;</mo><mn>@@3;</mn><mi>@@x;</mi><mo>@@plus;</mo><mn>@@5;</mn><mi>@@y;</mi><mo>@@equals;</mo>" +
                "<mn>@@7;</mn>" +
                "<mo>@@Space;</mo>" +
     "</my_textfield>" +
                  "</eq_xml>" +
                  "<color>2</color>" +
                  "<line>2</line>" +
                  "</obj>" +
                  "</eq_list>" +
     "</my_shape>" +
     "<my_shape" +
     " my_grid_x=\"83\"" +
     " my_grid_y=\"26\"" +
     " my_grid_x_rem=\"7\"" +
     " my_grid_y_rem=\"28\"" +
     " my_grid_w=\"2\"" +
     " my_grid_h=\"2\"" +
     " shape_thick=\"6\"" +
     " note_shape=\" NS@9-115-1\"" +
     " my_shape_name=\"Point\"" +
     "></my_shape>" +
     "<my_shape" +
     " my_grid_x=\"88\"" +
     " my_grid_y=\"25\"" +
     " my_grid_x_rem=\"28\"" +
     " my_grid_y_rem=\"28\"" +
     " my_grid_w=\"5\"" +
     " my_grid_h=\"1\"" +
     " my_shape_name=\"TextBox\"" +
     ">" +
     "<my_textfield" +
     " my_no_cursor_lt=\"True\"" +
     " my_no_cursor_rt=\"True\"" +
     " my_justify=\"Left\"" +
     ">" +
                "<mo>@@lpar;</mo><mn>@@4;</mn><mo>@@comma;</mo><mo>@@minus;</mo><mn>@@1;</mn><mo>@@rpar;</mo>" +
     "</my_textfield>" +
     "</my_shape>" +
     "</my_drawing>" +
     "</my_eqrow_drw>" +
     "</my_section>" +
     "</my_page></obj></list></my_project>";
            }
        }
    
        // The other demo pages (MyFileSystem.kDemoFile_xml_1 to _6), built like kAlgebra: a
        // comment row saying what to do, then one equation row per step, every symbol in its own
        // element.
        public static string kAlgebra2 { get { return demoProject("Algebra2.tma", "Solve for x",
            demoRow("A2", "<mn>@@2;</mn><mi>@@x;</mi><mo>@@minus;</mo><mn>@@3;</mn>", "<mn>@@7;</mn>"),
            demoRow("A3", "<mn>@@2;</mn><mi>@@x;</mi>", "<mn>@@1;</mn><mn>@@0;</mn>"),
            demoRow("A4", "<mi>@@x;</mi>", "<mn>@@5;</mn>")); } }

        /// <summary>
        /// Steps through the Pythagorean relation: c²=a²+b², then the same with 3 and 4
        /// substituted, then c²=25, then c=5. Each square is built by demoSquare, and the right
        /// side of A2 and A3 is two squares joined by a plus mo. The title passes through
        /// demoProject's character loop, so the '=' in "a=3" becomes an equals mo and the digits
        /// become mn elements.
        /// </summary>
        public static string kPythagorean { get { return demoProject("Pythagorean.tma", "Find c when a=3 and b=4",
            demoRow("A2", demoSquare("<mi>@@c;</mi>"), demoSquare("<mi>@@a;</mi>") + "<mo>@@plus;</mo>" + demoSquare("<mi>@@b;</mi>")),
            demoRow("A3", demoSquare("<mi>@@c;</mi>"), demoSquare("<mn>@@3;</mn>") + "<mo>@@plus;</mo>" + demoSquare("<mn>@@4;</mn>")),
            demoRow("A4", demoSquare("<mi>@@c;</mi>"), "<mn>@@2;</mn><mn>@@5;</mn>"),
            demoRow("A5", "<mi>@@c;</mi>", "<mn>@@5;</mn>")); } }

        /// <summary>
        /// Two rows: 3 ft = 3 × 12 in, then 3 ft = 36 in. The unit letters f, t, i and n are
        /// separate mi elements. 12 and 36 are each written as two mn elements, one per digit,
        /// following the same per-digit rule that kAlgebra uses.
        /// </summary>
        public static string kConversion { get { return demoProject("Conversion.tma", "Convert 3 feet to inches",
            demoRow("A2", "<mn>@@3;</mn><mi>@@f;</mi><mi>@@t;</mi>", "<mn>@@3;</mn><mo>@@times;</mo><mn>@@1;</mn><mn>@@2;</mn><mi>@@i;</mi><mi>@@n;</mi>"),
            demoRow("A3", "<mn>@@3;</mn><mi>@@f;</mi><mi>@@t;</mi>", "<mn>@@3;</mn><mn>@@6;</mn><mi>@@i;</mi><mi>@@n;</mi>")); } }

        /// <summary>
        /// Computes moles as mass over molar mass: A2 is n = 36/18, built with demoFrac taking "36"
        /// as numerator and "18" as denominator, and A3 is n = 2. Swapping the two arguments of
        /// demoFrac would swap numerator and denominator, giving 18/36.
        /// </summary>
        public static string kChemistry { get { return demoProject("Chemistry.tma", "Moles in 36 g of water",
            demoRow("A2", "<mi>@@n;</mi>", demoFrac("<mn>@@3;</mn><mn>@@6;</mn>", "<mn>@@1;</mn><mn>@@8;</mn>")),
            demoRow("A3", "<mi>@@n;</mi>", "<mn>@@2;</mn>")); } }

        /// <summary>
        /// Rows run y = x² (via demoSquare), then m = 2x, then m = 6, which is 2·3 evaluated at the
        /// x=3 given in the title. The '=' and '3' in the title become an equals mo and an mn
        /// through demoProject's loop.
        /// </summary>
        public static string kCalculus { get { return demoProject("Calculus.tma", "Slope of x squared at x=3",
            demoRow("A2", "<mi>@@y;</mi>", demoSquare("<mi>@@x;</mi>")),
            demoRow("A3", "<mi>@@m;</mi>", "<mn>@@2;</mn><mi>@@x;</mi>"),
            demoRow("A4", "<mi>@@m;</mi>", "<mn>@@6;</mn>")); } }

        /// <summary>
        /// Newton's second law in three rows: F = ma, F = 2 × 3, F = 6. The m and a in A2 are two
        /// adjacent mi elements with no operator between them. The digits 2 and 3 in the title
        /// become mn elements through demoProject.
        /// </summary>
        public static string kPhysics { get { return demoProject("Physics.tma", "Force on 2 kg at 3 m per s per s",
            demoRow("A2", "<mi>@@F;</mi>", "<mi>@@m;</mi><mi>@@a;</mi>"),
            demoRow("A3", "<mi>@@F;</mi>", "<mn>@@2;</mn><mo>@@times;</mo><mn>@@3;</mn>"),
            demoRow("A4", "<mi>@@F;</mi>", "<mn>@@6;</mn>")); } }

        static string demoSquare(string base_xml)
        {
            // The order of the children matters: in msup the first child is the base and the
            // second is the superscript, so the fixed 2 must come second.
            return "<msup><mrow>" + base_xml + "</mrow><mrow><mn>@@2;</mn></mrow></msup>";
        }

        /// <summary>
        /// Builds a fraction from two caller-supplied fragments, each wrapped in its own mrow, so a
        /// multi-element numerator such as the two digits of 36 stays grouped as a single child.
        /// Neither argument is checked, and an empty argument gives an empty mrow on that side.
        /// </summary>
        static string demoFrac(string num, string den)
        {
            // In mfrac the first child is the numerator and the second the denominator, so num
            // must come before den here.
            return "<mfrac><mrow>" + num + "</mrow><mrow>" + den + "</mrow></mfrac>";
        }

        /// <summary>
        /// Turns a label such as "A2" into the my_eqlabel element used in column 1 of every demo
        /// row. Each character, digits included, becomes an mi element. This matches kAlgebra's
        /// hand-written labels, which also put digits in mi, and differs from demoProject's title
        /// loop, which puts digits in mn. An empty label yields the label element with an empty
        /// inner mrow.
        /// </summary>
        static string demoLabel(string label)
        {
            // Accumulates the per-character elements. Labels are a few characters long, so
            // repeated concatenation stays small.
            string lbl = "";
            // Walks the label one character at a time, so a multi-character number is split: "A10"
            // gives three elements, just as kAlgebra's C10 label does.
            foreach (char c in label)
            {
                // The character goes straight between the @@ prefix and the ; suffix, so 'A'
                // becomes <mi>@@A;</mi>. The character is not escaped or checked.
                lbl += "<mi>@@" + c + ";</mi>";
            }
            // The attributes match kAlgebra's label elements (row 1, column 1, my_stretch_h, both
            // my_no_cursor flags), but none of the my_color flags is set. The doubled mrow repeats
            // kAlgebra's label nesting.
            return "<my_eqlabel my_stretch_h=\"True\" my_row=\"1\" my_col=\"1\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mrow><mrow>" + lbl + "</mrow></mrow></my_eqlabel>";
        }

        /// <summary>
        /// Builds one equation row in the four-column layout that kAlgebra uses: the label in
        /// column 1, left in column 2 at my_widthp 45 and right-justified, a lone equals mo in
        /// column 3, and right in column 4 with my_widthp -1 and my_stretch. left and right are raw
        /// fragments inserted as given. Unlike kAlgebra's equation rows, the column-4 cell gets no
        /// my_row_note child.
        /// </summary>
        static string demoRow(string label, string left, string right)
        {
            // Holds the attributes shared by all three cells. It begins with a space so it can
            // follow either the element name or another attribute directly. Each cell then appends
            // its own my_col, and column 2 and column 4 also add their width attributes.
            string cell = " my_matched_h=\"True\" my_row=\"1\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"";
            // Cells are emitted in column order 2, 3, 4 after the label, matching the sequence in
            // kAlgebra. For example, demoRow("A4", "<mi>@@x;</mi>", "<mn>@@5;</mn>") gives label
            // A4, x right-justified in column 2, an equals sign, and 5 in column 4.
            return "<my_eqrow my_widthp=\"100\" my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\">" +
                demoLabel(label) +
                "<my_cell my_widthp=\"45\"" + cell + " my_col=\"2\" my_justify=\"Right\">" + left + "</my_cell>" +
                "<my_cell" + cell + " my_col=\"3\" my_justify=\"Left\"><mo>@@equals;</mo></my_cell>" +
                "<my_cell my_widthp=\"-1\" my_stretch=\"True\"" + cell + " my_col=\"4\" my_justify=\"Left\">" + right + "</my_cell>" +
                "</my_eqrow>";
        }

        /// <summary>
        /// Wraps the given rows in a full one-page project: filename becomes the page's
        /// my_filename, and title becomes the A1 comment row. rows is a params array, so callers
        /// list rows directly. Callers label their rows from A2 on, because demoProject always
        /// emits A1 itself. With no rows, the page holds only the comment row.
        /// </summary>
        static string demoProject(string filename, string title, params string[] rows)
        {
            // Collects the title converted to one element per character, in the same style as
            // kAlgebra's comment rows.
            string text = "";
            // Goes through the title one character at a time, so "36" in "Moles in 36 g of water"
            // becomes two separate mn elements.
            foreach (char c in title)
            {
                // Chooses the element per character: a space becomes a Space mo, a digit an mn,
                // '=' an equals mo, and any other character an mi. For "a=3 ": 'a' becomes
                // <mi>@@a;</mi>, '=' becomes <mo>@@equals;</mo>, '3' becomes <mn>@@3;</mn>, and '
                // ' becomes <mo>@@Space;</mo>. Uppercase letters take the mi branch too, so 'F' in
                // "Find" becomes <mi>@@F;</mi>.
                text += c == ' ' ? "<mo>@@Space;</mo>" : char.IsDigit(c) ? "<mn>@@" + c + ";</mn>" : c == '=' ? "<mo>@@equals;</mo>" : "<mi>@@" + c + ";</mi>";
            }
            // The envelope repeats the attributes of kAlgebra's opening project, page, section and
            // comment-row elements, so all demo pages share one outer structure. filename goes
            // between the quotes as given; the shown callers pass plain names without quotes or
            // angle brackets. string.Concat joins the rows in argument order, and for an empty
            // rows array it contributes an empty string. The closing tags run in reverse of the
            // opening order.
            return "<my_project my_page=\"0\" ><list><obj><my_page my_stretch=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_filename=\"" + filename + "\" my_justify=\"Left\">" +
                "<my_section my_widthp=\"100\" my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\">" +
                "<my_eqrow_cmt my_widthp=\"100\" my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\">" +
                demoLabel("A1") +
                "<my_eq_cmt my_widthp=\"100\" my_stretch=\"True\" my_matched_h=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">" + text + "</my_eq_cmt>" +
                "</my_eqrow_cmt>" +
                string.Concat(rows) +
                "</my_section></my_page></obj></list></my_project>";
        }
    }
}
