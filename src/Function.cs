using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MathNet.Numerics;

using DebugStuff;

namespace FenvaTra
{
    using static DebugStuff.Global;

    // "Function" means special Functions such as Sin, Cos that are known to this file
    public class Function : EquationValue
    {
        /// <summary>
        /// Set of all MATH functions in this App
        /// </summary>
        public static string[] FunctionsList { get; private set; }

        public delegate double FunctionCallback(double value);
        
        /// <summary>
        /// Need variables for functions with 2 arguments, such as Log
        /// </summary>
        public delegate double FunctionCallback2(double value, double value1);   // for Log

        public static Dictionary<string, FunctionCallback> Functions = new Dictionary<string, FunctionCallback>();
        public static Dictionary<string, FunctionCallback> FuncInputDeg = new Dictionary<string, FunctionCallback>();    // where input into trig function is DEgrees

        public static Dictionary<string, FunctionCallback2> Functions2 = new Dictionary<string, FunctionCallback2>();

        private int m_startIndex;
        private int m_endindex;
        private List<Term> m_terms;

        /// <summary>
        /// Natural logarithm: Math.Log with base e, so ln(e) = 1.
        /// </summary>
        private static double Ln(double value) { return Math.Log(value, Math.E); }

        
        /// <summary>
        /// Every lookup key is compared against a name lowered with ToLower, so only all-lowercase
        /// keys can be reached through IsValidFunction or the constructor.
        /// </summary>
        static Function()
        {
            // handle functions "Abs", "Log", "Sqrt" and "Ceiling".
            // handle functions   "Min" and "Max"  which have two variables inside the brackets

            // So in EqParser.cs we can assume Abs, etc will be valid.  But if someone writes Xbs then EqParser.cs assumes it is
            // a variable.   So we have to handle the error where we see EqParser.ExtractVariable("Xbs")

                Functions["abs"]     = new FunctionCallback(Math.Abs);
                Functions["sqrt"]    = new FunctionCallback(Math.Sqrt);
                Functions["log"]     = new FunctionCallback(Math.Log10);
                // "log" is in both tables. One argument gives base 10 (log(100) = 2). Two
                // arguments give Math.Log(value, newBase), so log(8, 2) = 3.
                Functions2["log"]    = new FunctionCallback2(Math.Log);
                Functions["ln"]      = new FunctionCallback(Ln);
                Functions["ceiling"] = new FunctionCallback(Math.Ceiling);
                Functions["floor"]   = new FunctionCallback(Math.Floor);
                // Max and min are only in Functions2, so they need exactly two arguments. With one
                // argument the result is NaN.
                Functions2["max"]    = new FunctionCallback2(Math.Max);
                Functions2["min"]    = new FunctionCallback2(Math.Min);
                Functions["sin"]     = new FunctionCallback(Trig.Sin);
                Functions["cos"]     = new FunctionCallback(Trig.Cos);
                Functions["tan"]     = new FunctionCallback(Trig.Tan);
                Functions["cot"]     = new FunctionCallback(Trig.Cot);
                Functions["csc"]     = new FunctionCallback(Trig.Csc);
                Functions["sec"]     = new FunctionCallback(Trig.Sec);
                Functions["sinh"]    = new FunctionCallback(Trig.Sinh);
                Functions["cosh"]    = new FunctionCallback(Trig.Cosh);
                Functions["tanh"]    = new FunctionCallback(Trig.Tanh);
                Functions["coth"]    = new FunctionCallback(Trig.Coth);
                Functions["csch"]    = new FunctionCallback(Trig.Csch);
                Functions["sech"]    = new FunctionCallback(Trig.Sech);
                
                // for the TRIG functions with input in DEGREES
                FuncInputDeg["sin"]     = new FunctionCallback(MyTrig.Sin);
                FuncInputDeg["cos"]     = new FunctionCallback(MyTrig.Cos);
                FuncInputDeg["tan"]     = new FunctionCallback(MyTrig.Tan);
                FuncInputDeg["cot"]     = new FunctionCallback(MyTrig.Cot);
                FuncInputDeg["csc"]     = new FunctionCallback(MyTrig.Csc);
                FuncInputDeg["sec"]     = new FunctionCallback(MyTrig.Sec);
                FuncInputDeg["sinh"]    = new FunctionCallback(MyTrig.Sinh);
                FuncInputDeg["cosh"]    = new FunctionCallback(MyTrig.Cosh);
                FuncInputDeg["tanh"]    = new FunctionCallback(MyTrig.Tanh);
                FuncInputDeg["coth"]    = new FunctionCallback(MyTrig.Coth);
                FuncInputDeg["csch"]    = new FunctionCallback(MyTrig.Csch);
                FuncInputDeg["sech"]    = new FunctionCallback(MyTrig.Sech);
                FuncInputDeg["asin"]    = new FunctionCallback(MyTrig.Asin);
                FuncInputDeg["acos"]    = new FunctionCallback(MyTrig.Acos);
                FuncInputDeg["atan"]    = new FunctionCallback(MyTrig.Atan);
                FuncInputDeg["acot"]    = new FunctionCallback(MyTrig.Acot);
                FuncInputDeg["acsc"]    = new FunctionCallback(MyTrig.Acsc);
                FuncInputDeg["asec"]    = new FunctionCallback(MyTrig.Asec);
                // The "^-1" spellings map to the same delegates as the "a" names, so sin^-1(x) and
                // asin(x) give the same result.
                FuncInputDeg["sin^-1"]  = new FunctionCallback(MyTrig.Asin);
                FuncInputDeg["cos^-1"]  = new FunctionCallback(MyTrig.Acos);
                FuncInputDeg["tan^-1"]  = new FunctionCallback(MyTrig.Atan);
                FuncInputDeg["cot^-1"]  = new FunctionCallback(MyTrig.Acot);
                FuncInputDeg["csc^-1"]  = new FunctionCallback(MyTrig.Acsc);
                FuncInputDeg["sec^-1"]  = new FunctionCallback(MyTrig.Asec);
                FuncInputDeg["asinh"]   = new FunctionCallback(MyTrig.Asinh);
                FuncInputDeg["acosh"]   = new FunctionCallback(MyTrig.Acosh);
                FuncInputDeg["atanh"]   = new FunctionCallback(MyTrig.Atanh);
                FuncInputDeg["acoth"]   = new FunctionCallback(MyTrig.Acoth);
                FuncInputDeg["acsch"]   = new FunctionCallback(MyTrig.Acsch);
                FuncInputDeg["asech"]   = new FunctionCallback(MyTrig.Asech);
                FuncInputDeg["sinh^-1"] = new FunctionCallback(MyTrig.Asinh);
                FuncInputDeg["cosh^-1"] = new FunctionCallback(MyTrig.Acosh);
                FuncInputDeg["tanh^-1"] = new FunctionCallback(MyTrig.Atanh);
                FuncInputDeg["coth^-1"] = new FunctionCallback(MyTrig.Acoth);
                FuncInputDeg["csch^-1"] = new FunctionCallback(MyTrig.Acsch);
                FuncInputDeg["sech^-1"] = new FunctionCallback(MyTrig.Asech);


                // for the TRIG functions WITHOUT input in DEGREES.     Call with: Functions[funcName].Invoke(x)
                Functions["asin"]       = new FunctionCallback(Trig.Asin);
                Functions["acos"]       = new FunctionCallback(Trig.Acos);
                Functions["atan"]       = new FunctionCallback(Trig.Atan);
                Functions["acot"]       = new FunctionCallback(Trig.Acot);
                Functions["acsc"]       = new FunctionCallback(Trig.Acsc);
                Functions["asec"]       = new FunctionCallback(Trig.Asec);
                Functions["sin^-1"]     = new FunctionCallback(Trig.Asin);
                Functions["cos^-1"]     = new FunctionCallback(Trig.Acos);
                Functions["tan^-1"]     = new FunctionCallback(Trig.Atan);
                Functions["cot^-1"]     = new FunctionCallback(Trig.Acot);
                Functions["csc^-1"]     = new FunctionCallback(Trig.Acsc);
                Functions["sec^-1"]     = new FunctionCallback(Trig.Asec);
                Functions["asinh"]      = new FunctionCallback(Trig.Asinh);
                Functions["acosh"]      = new FunctionCallback(Trig.Acosh);
                Functions["atanh"]      = new FunctionCallback(Trig.Atanh);
                Functions["acoth"]      = new FunctionCallback(Trig.Acoth);
                Functions["acsch"]      = new FunctionCallback(Trig.Acsch);
                Functions["asech"]      = new FunctionCallback(Trig.Asech);
                Functions["sinh^-1"]    = new FunctionCallback(Trig.Asinh);
                Functions["cosh^-1"]    = new FunctionCallback(Trig.Acosh);
                Functions["tanh^-1"]    = new FunctionCallback(Trig.Atanh);
                Functions["coth^-1"]    = new FunctionCallback(Trig.Acoth);
                Functions["csch^-1"]    = new FunctionCallback(Trig.Acsch);
                Functions["sech^-1"]    = new FunctionCallback(Trig.Asech);

                // MathNet funcs
                #region testSomeFunctions

                Functions["Sqrt"]               = new FunctionCallback(Math.Sqrt);
                Functions["sqrt"]               = new FunctionCallback(Math.Sqrt);
                Functions["sinc"]               = new FunctionCallback(MathNet.Numerics.Trig.Sinc);
                Functions["DegreeToGrad"]       = new FunctionCallback(MathNet.Numerics.Trig.DegreeToGrad);
                Functions["DegreeToRadian"]     = new FunctionCallback(MathNet.Numerics.Trig.DegreeToRadian);
                Functions["GradToDegree"]       = new FunctionCallback(MathNet.Numerics.Trig.GradToDegree);
                Functions["GradToRadian"]       = new FunctionCallback(MathNet.Numerics.Trig.GradToRadian);
                Functions["RadianToDegree"]     = new FunctionCallback(MathNet.Numerics.Trig.RadianToDegree);
                Functions["RadianToGrad"]       = new FunctionCallback(MathNet.Numerics.Trig.RadianToGrad);
                Functions["Sec"]                = new FunctionCallback(MathNet.Numerics.Trig.Sec);

                #endregion testSomeFunctions



        }

        /// <summary>
        /// When true, the result is negated after it is computed, so -sin(x) is stored as a signed
        /// sin(x).
        /// </summary>
        public override bool Signed
        {
            get
            {
                return m_signed;
            }
            set
            {
                m_signed = value;
            }
        }

        /// <summary>
        /// Calculate the value by calling the correct callback function
        /// </summary>
        public override double eqVal_Result
        {
            get
            {
                // The number of parsed arguments picks the table. One argument uses Functions or
                // FuncInputDeg, two use Functions2, and any other count gives NaN.
                if (m_terms.Count == 1)
                {
                    // Argument NaN is passed straight up, so the callback never runs on an invalid
                    // argument.
                    double value = m_terms[0].eqVal_Result;
                    if (double.IsNaN(value))
                    {
                        if (EqParser.Debug_NaN) MyDebug.DPrint(sprintf("Function arg returned Nan"));
                        return double.NaN;
                    }

                    // Include check on "assumeDegrees" so that if we
                    // have "sin(45deg)" where deg is a variable we 
                    // don't add 2 deg to the variable.
                    double rval;
                    // The degree tables are used only when the editor is in degrees mode and a
                    // single value is being computed. Graphing always uses radians, and names
                    // without a degree version fall through to Functions.
                    if (MyForms.Form_Editor.assumeDegrees
                        && !EqParser.doingGraph
                        && FuncInputDeg.ContainsKey(m_func))
                    {
                            double AA = MyTrig.Asin(value);
                            rval = FuncInputDeg[m_func].Invoke(value);
                    } else if (Functions.ContainsKey(m_func))
                    rval = Functions[m_func].Invoke(value);
                    else
                    {
                        MyDebug.DPrint(sprintf("no function which takes {0} arguments", m_terms.Count));
                        if (EqParser.Debug_NaN) MyDebug.DPrint(sprintf("Function returns Nan"));
                        return double.NaN;
                    }

                    if (double.IsNaN(rval))
                    {
                        if (EqParser.Debug_NaN) MyDebug.DPrint(sprintf("Function returned Nan"));
                        return rval;
                    }

                    // The sign is applied after the NaN check, so a signed call on a bad argument
                    // still yields NaN.
                    if (Signed) return -rval;
                    return rval;
                }
                else if (m_terms.Count == 2)
                {
                    double v1 = m_terms[0].eqVal_Result;
                    if (double.IsNaN(v1))
                    {
                        if (EqParser.Debug_NaN) MyDebug.DPrint(sprintf("Function arg returned Nan"));
                        return double.NaN;
                    }
                    double v2 = m_terms[1].eqVal_Result;
                    if (double.IsNaN(v2))
                    {
                        if (EqParser.Debug_NaN) MyDebug.DPrint(sprintf("Function arg2 returned Nan"));
                        return double.NaN;
                    }

                    // Throws KeyNotFoundException for a name with no two-argument entry, such as
                    // sqrt(4, 2).
                    double rval = Functions2[m_func].Invoke(v1, v2);
                    if (double.IsNaN(rval))
                    {
                        if (EqParser.Debug_NaN) MyDebug.DPrint(sprintf("Function returned Nan"));
                        return double.NaN;
                    }
                    if (Signed) return -rval;
                    return rval;
                }

                // Reached for zero arguments, for example "sin()" where GetTerms drops the empty
                // term, or for three or more arguments.
                MyDebug.DPrint(sprintf("no function which takes {0} arguments", m_terms.Count));
                if (EqParser.Debug_NaN) MyDebug.DPrint(sprintf("Function returns Nan"));
                return double.NaN;
            }
        }


        /// <summary>
        /// Is this string (starting at the given index) a function?
        /// </summary>
        public static bool IsValidFunction(string equation, int index)
        {
            string func = null;

            // An index at or past the end cannot start a name.
            if (index >= equation.Length) return false;


            var orig = equation;

            if (APP.isValid(orig))
            {
                func = Term.MyExtractName(orig, index, true).ToLower();
                // Single-character names are rejected so that one-letter variables such as x are
                // never taken for functions.
                if (func.Length < 2)
                    return false;

                // Checking all three tables lets a name count as a function when it exists in any
                // of them, whatever its argument count.
                if (Function.FuncInputDeg.ContainsKey(func))
                    return true;

                if (Function.Functions.ContainsKey(func))
                    return true;

                if (Function.Functions2.ContainsKey(func))
                    return true;

            }
            return false;
        }



        /// <summary>
        /// Function object have been updated to do their own parsing and evaluating so I moved all that here
        /// </summary>
        public override bool IsValid(string equation, int index)
        {
            return IsValidFunction(equation, index);
        }


        /// <summary>
        /// number of characters in this Function
        /// </summary>
        public override int Length { get { return m_endindex - m_startIndex + 1; } }

        private string m_func = string.Empty;


        public Function(string indent, string src, int start, EqElement root)
        {
            // extract the name of the function
            m_startIndex = start;
            // The name is lowered here, so "SIN(x)" and "sin(x)" parse the same way, and ToString
            // writes it back in lowercase.
            m_func = Term.MyExtractName(src, start, true).ToLower();
            // Start now points just past the name, where only spaces or '(' may follow.
            start += m_func.Length;

            // skip any spaces
            while (src[start] == ' ') start++;

            // a function must be followed by a '('
            if (src[start] != '(')
            {
                MyDebug.DPrint_Output(sprintf("{0}{1}             at: {2}", indent, src, start));
                throw new ParseException(src, m_startIndex, "Function must start with '('");
            }

            // Find the closing ) of the function.   We cannot just search for ')' because of cases like:
            // sin(cos(pi/2))  (the function has terms that are themselves functions)
            //             or
            // sin((-2 / 3)*25)        (the function has one term with a '(' ')' inside)
            int beginindex = start;
            // Returns the index of the '(' that closes the one at beginindex, skipping nested
            // pairs.
            int endindex = Term.FindMatchingEnd('(', src, beginindex);

            // A result before beginindex means no closing parenthesis was found.
            if (endindex < beginindex)
                throw new ParseException(src, m_startIndex, "No matching end parantheses found");

            m_endindex = endindex;

            // terms is the string between the ()
            //       [    beginindex..endindex]
            string terms = src.Substring(beginindex + 1, endindex - beginindex - 1);

            // constructing the terms
            string[] termsarr = GetTerms(terms);
            m_terms = new List<Term>();

            foreach (string s in termsarr)
            {
                Term term = new Term();
                // Each argument is parsed as a full term, so nested functions and brackets inside
                // an argument are handled recursively.
                term.Parse(indent, s, root);

                // A failed argument aborts the whole function, so a partly built function is never
                // kept.
                if (term.hadParseError)
                    throw new ParseException(src, m_startIndex, "newterm.hadParseError");

                // Links the argument back to this function so the term tree can be walked upward.
                term.Parent = this;

                m_terms.Add(term);
            }


        }

        // For func with 2 terms, like log(100, 10)
        // Split on ',' but not on ',' inside () or [] (and the () could be nested like in:
        //        log(1/(2-cos(pi*x/(2L))), (sinh(pi*w/(2*L/wHeVal)))*100))
        // so we have to find the matching ')'.
        private string[] GetTerms(string allterms)
        {
            // Fast path: without any comma the whole text is one argument, even when it contains
            // brackets.
            int idx = allterms.IndexOf(',');
            if (idx < 0) return new string[] { allterms };

            // Commas inside '(' or '[' groups are jumped over, so only top-level commas split
            // arguments.
            char[] SplitterOrParanth = new char[] { '(', '[', ',' };
            List<string> terms = new List<string>();

            int termStart = 0;
            int searchFrom = 0;
            while (searchFrom < allterms.Length)
            {
                int fIdx = allterms.IndexOfAny(SplitterOrParanth, searchFrom);
                if (fIdx < 0) break;

                char idxChar = allterms[fIdx];

                if (idxChar == ',')
                {
                    string theTerm = allterms.Substring(termStart, fIdx - termStart).Trim();
                    // Empty pieces are dropped. "min(,2)" therefore yields one term and takes the
                    // one-argument path.
                    if (theTerm.Length > 0) terms.Add(theTerm);

                    // The next term starts just after the comma, with surrounding spaces trimmed
                    // later.
                    termStart = fIdx + 1;
                    searchFrom = fIdx + 1;
                }
                else // must be '(' or '[': skip to its matching end
                {
                    int endIdx = Term.FindMatchingEnd(idxChar, allterms, fIdx);
                    // When no match is found, the search moves on by one character, so the loop
                    // still ends.
                    searchFrom = (endIdx > fIdx) ? endIdx + 1 : fIdx + 1;
                }
            }

            var lastTerm = allterms.Substring(termStart).Trim();
            // A trailing comma leaves nothing after it, so no extra term is added.
            if (lastTerm.Length > 0) terms.Add(lastTerm);     // '... sin(45,)' gives no last term

            return terms.ToArray();
        }
        /// <summary>
        /// Returns the function as text.
        ///
        /// When called after the parsing, the output must be the
        /// same as the original input.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            // The name is written in its lowered form, so input text matches the output exactly
            // only when it was typed in lowercase.
            buffer.Append(m_func);
            buffer.Append('(');

            for (int i = 0; i < m_terms.Count; i++)
            {
                buffer.Append(m_terms[i].ToString());
                if (i < m_terms.Count - 1)
                {
                    // Arguments are joined with a bare ',' and any spaces from the input are not
                    // kept.
                    buffer.Append(',');
                }
            }

            buffer.Append(')');
            return buffer.ToString();
        }
    }
}
