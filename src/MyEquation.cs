/*
 * Evaluates equations through one shared static term: doParse parses text into it, setVariables
 * assigns variable values on it, and getResult or getResult_forGraph evaluates it. calcIt converts
 * markup to equation text, then parses and evaluates in one step, while doCalc parses, evaluates
 * and then clears every variable. Failures are logged and returned as NaN or a sentinel value
 * rather than thrown. Because each method acts on that same static term, the order of calls
 * matters.
 */
using System;

using System.Windows.Forms;
using System.Drawing.Drawing2D;


using DebugStuff;

namespace FenvaTra
{
    using static DebugStuff.Global;

    public class MyEquation
    {
        public static bool getSolutions(string indent, string eq, out MyLinkedList<string> sols,  out bool connect_attempt_failed)
        {
            string kudos;
            return TMA_Cloud.xCloud.Get_EqSolution(indent, eq, out sols, out kudos, out connect_attempt_failed);
        }


        /// <summary>
        /// Returns NaN without parsing when the converted text is not valid; otherwise it parses
        /// into the shared term and evaluates with doingGraph cleared.
        /// </summary>
        public static double calcIt(string indent, string xml)
        {
            double result = double.NaN;

            var eq = EqParser.xml2Str(indent, ML.mrow(xml, ""));
            if (APP.isValid(eq))
            {
                doParse(indent, eq);
                result = getResult();
                if (double.IsNaN(result))
                {
                    MyDebug.DPrint_Output(sprintf("{0} invalid equation returned NaN:   {1} ", indent, eq));
                    return result;
                }
            }
            return result;
        }


        /// <summary>
        /// Every method of this class reads or changes this single term, so a parse here replaces
        /// the equation that later results and variables apply to.
        /// </summary>
        static Term m_term = new Term();

        /// <summary>
        /// Clearing doingGraph lets Function use the degree-input trig callbacks when the editor
        /// assumes degrees; getResult_forGraph sets it, so graphs use the radian callbacks.
        /// </summary>
        public static double getResult()
        {
            EqParser.doingGraph = false;
            return do__getResult();
        }

        public static double getResult_forGraph()
        {
            EqParser.doingGraph = true;
            return do__getResult();
        }

        /// <summary>
        /// Exceptions during evaluation are logged and mapped to NaN, so callers need only test for
        /// NaN.
        /// </summary>
        public static double do__getResult()
        {
            try
            {
                double result = m_term.eqVal_Result;
                if (double.IsNaN(result))
                {
                    if (EqParser.Debug_NaN) MyDebug.DPrint(sprintf("Term returns Nan"));
                    return double.NaN;
                }

                return result;

            }
            catch (Exception ex)
            {
                MyDebug.DPrint(sprintf("{0} failed for equation: '{1}'", "", m_term.theEquation));
                var err = MyDebug.DPrint(sprintf("{0} failed with error: {1}", "", ex.Message));
            }

            if (EqParser.Debug_NaN) MyDebug.DPrint(sprintf("Term returns Nan"));
            return double.NaN;
        }

        public static void setVariables(string indent, string theVar, double varValue)
        {
            m_term.SetVar(theVar, varValue);
        }

        public static void setVariables(string theVar, double varValue)
        {
            m_term.SetVar(theVar, varValue);
        }

        /// <summary>
        /// An exception also sets hadParseError, so the returned value is false on any parse
        /// failure.
        /// </summary>
        public static bool doParse(string indent, string equation)
        {
            try
            {
                m_term.Parse(indent, equation);
            }
            catch (Exception ex)
            {
                MyDebug.DPrint(sprintf("{0} failed for equation: '{1}'", indent, equation));
                var err = MyDebug.DPrint(sprintf("{0} failed with error: {1}", indent, ex.Message));

                m_term.hadParseError = true;
            }
            return !m_term.hadParseError;
        }

        //
        // Do a calculation.  Don't leave any variables set
        //
        public static void doCalc(string indent, string equation, out double result)
        {
            // Stays PositiveInfinity if parsing or evaluation throws, which separates a failure
            // from a NaN result; ClearVars runs in both cases.
            result = double.PositiveInfinity;

            try
            {
                m_term.Parse(indent, equation);

                result = m_term.eqVal_Result;
                if (double.IsNaN(result))
                {
                    if (EqParser.Debug_NaN) MyDebug.DPrint(sprintf("Equation returns Nan"));
                }
            }
            catch (Exception ex)
            {
                MyDebug.DPrint(sprintf("{0} failed for equation: '{1}'", indent, equation));
                var err = MyDebug.DPrint(sprintf("{0} failed with error: {1}", indent, ex.Message));
            }

            m_term.ClearVars();
        }

        public static void clearVariables()
        {
            m_term?.ClearVars();
        }
    }
}
