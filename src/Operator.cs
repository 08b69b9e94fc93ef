/*
 * Binary operator element for the five characters + - * / ^, applied to double operands by
 * Perform. An invalid character leaves the element empty with Value as '\0'. Dividing records the
 * parity of numerator and denominator in frac through getEvenOddness. For a negative base, ^ uses
 * a parity class passed in by the caller to choose the sign of the result.
 */
using System;
using System.Linq;
using MathNet.Numerics;

namespace FenvaTra
{
    public class Operator : EqElement
    {
        public static bool IsValidOperator(char ch)
        {
            var operators = new[] { '+', '-', '/', '*', '^' };
            return operators.Contains(ch);
        }

        public char Value {get;private set;}

        public override bool IsValid(string equation, int index)
        {
            return IsValidOperator(equation[index]);
        }

        public Operator(string indent, string src, int start)
        {
            // Only a valid character is stored and added. An invalid one leaves Value at its
            // default.
            if (IsValid(src, start))
            {
                Value = src[start];
                base.Add(Value);
            }
        }

        public Operator(char ch)
        {
            if (IsValidOperator(ch))
            {
                Value = ch;
                base.Add(Value);
            }
        }

        public bool CanStartTerm
        {
            get
            {
                return Value == '-';
            }
        }

        public bool IsSign
        {
            get
            {
                return Value == '-';
            }
        }

        public enum eFrac {eNone, eNumer_Even, eDenom_Even, eBoth_Odd};

        public bool isEven(double dbl) {
            // A double counts as even only when it lies within EPSILON of a whole number and that
            // truncated value is even. 1.5 and 3 both count as not even.
            return ((Math.Abs(Math.Round(dbl, 0) - dbl) < DebugStuff.Global.EPSILON)
                && isEven((long)dbl));
        }
        
        public bool isEven(long _int) {
            if (MathNet.Numerics.Euclid.IsEven(_int)) {
                return true;
            }
            return false;
        }

        public eFrac        getEvenOddness(double left, double right) {
            //     left/right

            //     (4 / 8) = (2 / 4) = (1 / 2) : all even
            //     possible results:  a0:   b/c = (a/b)/(a/c)
            //                        a1:   (1/x)   (1/2)    1/x^2 regardless of x,  since (1/2) is a CD

            //                        b0:   (1,3) or (1/5) Are GCD: mod by gcd results in none are even
            //                        b1:   (8/12):  2/3 - numerator is even
            //                        b2:   (7/20):  mod by GCD does nothing.  numerator is odd, denom even

            //                        c:    (7/3):   mod by GCD does nothing.  numerator is odd, denom odd
            while (!APP.isEqualZero(left) && !APP.isEqualZero(right) && isEven(left) && isEven(right)) {
                left /= 2.0;
                right /= 2.0;
            }
            if (!isEven(left) && !isEven(right)) {
                return eFrac.eBoth_Odd;
            }
            if (isEven(left)) {
                return eFrac.eNumer_Even;
            }
            if (isEven(right)) {
                return eFrac.eDenom_Even;
            }
            return eFrac.eNone;
        }

        public eFrac frac;

        public double Perform(double left, double right, eFrac ops_frac)
        {
            double result;
            if (Value == '-') result= left - right;
            else if (Value == '+') result= left + right;
            else if (Value == '*') result= left * right;
            else if (Value == '/') {
                // The division's parity is stored on the instance so it is available after this
                // call.
                frac = getEvenOddness(left, right);
                result= left / right;
            }
            else if (Value == '^' && left >= 0.0) result = Math.Pow(left, right);
            else if (Value == '^') {
                switch (ops_frac) {
                    case eFrac.eNone:
                        result = Math.Pow(left, right);
                        break;
                    case eFrac.eNumer_Even:
                        // An even numerator makes the root an even power, so the result is
                        // positive. Example: (-8)^(2/3) becomes Pow(8, 0.667) = 4.
                        result = Math.Pow(-left, right);
                        break;
                    case eFrac.eDenom_Even:
                        // Math.Pow with a negative base and a non-integer exponent returns NaN.
                        result = Math.Pow(left, right);
                        break;
                    case eFrac.eBoth_Odd:
                        // Both parts odd keeps the negative sign. Example: (-8)^(1/3) becomes
                        // -Pow(8, 0.333) = -2.
                        result = -Math.Pow(-left, right);
                        break;
                    default:
                        result = Math.Pow(left, right);

                        break;
                }
            }
            else throw new ParseException("", 0, string.Format("Unsupported operator '{0}'", Value));
            return result;
        }
    }
}
