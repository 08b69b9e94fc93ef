using System.Collections.Generic;
using System.Text;
using DebugStuff;

namespace FenvaTra
{
    /// <summary>
    /// One element of a parsed equation: an Operator or an EquationValue. Each element keeps the
    /// characters it was read from, and the root of the tree keeps the variables.
    /// </summary>
    public abstract partial class EqElement
    {
        /// <summary> the characters of the equation this element was read from </summary>
        protected StringBuilder m_sb = new StringBuilder();

        /// <summary> variable values by name; only the root's are used </summary>
        private Dictionary<string, double> m_vars = new Dictionary<string, double>();

        /// <summary> the term or function this element sits in; null for the root </summary>
        public EqElement Parent { get; set; }

        /// <summary> the topmost element above this one, or this one when it has no parent </summary>
        public EqElement Root
        {
            get
            {
                EqElement root = this;
                while (root.Parent != null) root = root.Parent;
                return root;
            }
        }

        public abstract bool IsValid(string equation, int index);

        /// <summary> number of characters this element takes in the equation </summary>
        public virtual int Length { get { return m_sb.Length; } }

        public void Add(char ch)
        {
            m_sb.Append(ch);
        }

        public virtual string namedPtr
        {
            get { return Global.sprintf("{0}    {1}", GetType().Name, ToString()); }
        }

        public virtual void Dump(string indent)
        {
            if (APP.Debug_Equation) MyDebug.DPrint_Output(Global.sprintf("{0} {1}", indent, namedPtr));
        }

        public override string ToString()
        {
            return m_sb.ToString();
        }

        #region variables, kept in the root
        public void SetVar(string name, double value)
        {
            Root.m_vars[name] = value;
        }

        /// <summary> throws KeyNotFoundException for a name that was never set </summary>
        public double GetVar(string name)
        {
            return Root.m_vars[name];
        }

        public bool VarExist(string name)
        {
            return Root.m_vars.ContainsKey(name);
        }

        public void ClearVars()
        {
            Root.m_vars.Clear();
        }
        #endregion variables, kept in the root
    }
}
