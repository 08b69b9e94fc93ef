/*
 * Abstract base for equation values that holds a numeric result, starting as NaN, and a sign flag.
 * Setting the flag flips the stored result's sign so the two agree. ToString prefixes "s" when
 * signed. The frac field holds an Operator.eFrac parity classification.
 */
using Global = DebugStuff.Global;
using System;

namespace FenvaTra
{
    public abstract class EquationValue:EqElement
    {
        double __Result = double.NaN;

        protected bool m_signed;

        public virtual double eqVal_Result
        {
            get
            {
                return __Result;
            }
            protected set
            {
                __Result = value;
            }
        }

        public virtual bool Signed
        {
            get { return m_signed; }
            set { 
                m_signed = value;
                // Example: result 3 with Signed set true becomes -3, and setting it false again
                // gives 3. Zero and NaN fail both comparisons and are left unchanged.
                if (m_signed && eqVal_Result > 0)
                {
                    eqVal_Result = -eqVal_Result;
                }
                else if (!m_signed && eqVal_Result < 0)
                {
                    eqVal_Result = Math.Abs(eqVal_Result);
                }

            }
        }

        public virtual bool CanBeSigned
        {
            get { return true; }
        }

        protected EquationValue()
        {

        }

        public override string ToString()
        {
            if (Signed)
                return "s" + base.ToString();

            return base.ToString();
        }
        public Operator.eFrac frac;
    }
}
