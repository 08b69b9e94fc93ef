/*
 * Parses an equation string into a tree of elements and evaluates it. Term.Parse walks the text
 * one character position at a time, trying operators, numbers, constants, functions, variables and
 * then bracketed sub-expressions; each bracketed sub-expression becomes a nested Term that is
 * parsed recursively. Add inserts implicit multiplication between adjacent values and folds sign
 * operators into the value that follows. After a successful scan, three regrouping passes wrap
 * runs of operators into sub-Terms so that the strictly left-to-right evaluation in
 * Get_eqVal_Result gives the usual precedence. Number, Variable and Constant are the leaf values,
 * and MyTrig wraps MathNet.Numerics trigonometric functions so that angles are in degrees.
 */
namespace FenvaTra
{
	using DebugStuff;
	using MathNet.Numerics;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	/// <summary>
	/// A parenthesised subexpression held as an ordered list that alternates values and operators.
	/// It is evaluated strictly left to right, so precedence comes only from how Parse nests
	/// sub-Terms.
	/// </summary>
	public class Term : EquationValue
	{
		/// <summary>
		/// Per-object number taken from a static counter that starts at 1; it appears only in
		/// namedPtr for debug output.
		/// </summary>
		private int instance = instanceCtr++;
		private static int instanceCtr = 1;

		/// <summary>
		/// Backing field for hadParseError. Once it is set, Get_eqVal_Result returns NaN without
		/// evaluating anything.
		/// </summary>
		public bool ___hadParseError = false;
		public bool hadParseError
		{
			set { ___hadParseError = value; }
			get { return ___hadParseError; }
		}
		/// <summary>
		/// Debug label "Term__&lt;instance&gt;" followed by the contents. The contents are omitted
		/// when ToString gives "()", which is an empty, unsigned term.
		/// </summary>
		public override string namedPtr
		{
			get
			{
				string there = Global.sprintf("Term__{0}    {1}", instance, ToString().Equals("()") ? "" : ToString());
				return there;
			}
		}
		/// <summary>
		/// Evaluates the term and discards the frac value reported by Get_eqVal_Result.
		/// </summary>
		public override double eqVal_Result
		{
			get
			{
				Operator.eFrac the_frac;
				return Get_eqVal_Result(out the_frac);
			}
		}
		/// <summary>
		/// Starts from the first value and folds each following (operator, value) pair into the
		/// running result with op.Perform. For example, "2-3*4" is regrouped by Parse into [2, -,
		/// (3*4)], which gives 2 - 12 = -10. Left ungrouped, the same list would give (2-3)*4 = -4.
		/// Any NaN operand stops evaluation and returns NaN.
		/// </summary>
		public double Get_eqVal_Result(out Operator.eFrac the_frac)
		{
			the_frac = Operator.eFrac.eNone;

			if (EqParser.Debug_NaN) MyDebug.DPrint(Global.sprintf("term: {0}       ", namedPtr));
			try
			{
				if (this.hadParseError) return double.NaN;

				double result = 0;

				// An empty term evaluates to 0, not NaN.
				if (Stack.Count == 0) return result;

				// The first element must be a value. If it is an operator, for example one allowed
				// to start a term but never folded into a sign, the result is NaN.
				EquationValue equationValue = Stack[0] as EquationValue;
				if (equationValue == null)
				{
					if (EqParser.Debug_NaN) MyDebug.DPrint(Global.sprintf("Term returns Nan"));
					return double.NaN;
				}

				result = equationValue.eqVal_Result;
				if (double.IsNaN(result))
				{
					result = equationValue.eqVal_Result;
						if (EqParser.Debug_NaN) MyDebug.DPrint(Global.sprintf("Term returns Nan"));
					return double.NaN;
				}

				// Operators sit at odd indexes and their right operands at the following even
				// index. A trailing operator with no operand after it fails the null check and is
				// skipped.
				for (int i = 1; i < Stack.Count; i += 2)
				{
					Operator op = null;
					EquationValue eqVal = null;

					if (i < Stack.Count) op = Stack[i] as Operator;
					if (i + 1 < Stack.Count) eqVal = Stack[i + 1] as EquationValue;

					if (op != null && eqVal != null)
					{
						double val;
						Operator.eFrac LHSFrac = Operator.eFrac.eNone;
						// A nested Term reports its own frac through the out parameter, and that
						// frac is passed to Perform as the third argument.
						if (eqVal is Term)
						{
							val = (eqVal as Term).Get_eqVal_Result(out LHSFrac);
						}
						else
						{
							val = eqVal.eqVal_Result;
						}

						if (!double.IsNaN(val))
						{
							result = op.Perform(result, val, LHSFrac);
							// the_frac ends up holding only the frac of the last operator applied.
							the_frac = op.frac;
						}
						else
						{
							if (EqParser.Debug_NaN) MyDebug.DPrint(Global.sprintf("Term returns Nan"));
							return double.NaN;
						}
					}
				}
				// The sign applies after the whole chain is evaluated, so a signed term holding
				// 2+3 gives -5.
				if (Signed) return -result;

				return result;
			}
			catch (Exception ex)
			{
				// On any exception the message is logged ten times and NaN is returned.
				for (int i = 10; i > 0; i--)
				{
					MyDebug.DPrint_Output(Global.sprintf("bad format for equation '{0}'     Message: {1}", theEquation, ex.Message));
				}
				if (EqParser.Debug_NaN) MyDebug.DPrint(Global.sprintf("Term returns Nan"));
			}
			return double.NaN;
		}

		/// <summary>
		/// Set to the text most recently passed to the four-argument Parse; it is used only in the
		/// exception message of Get_eqVal_Result.
		/// </summary>
		public string theEquation ="";
	/// <summary> the contents of the term itself </summary>
	#region public List<EqElement> Stack
	public List<EqElement> Stack
		{
			// The parameterless constructor creates an empty list. Parse clears and refills it,
			// and the combine passes replace runs of it with sub-Terms.
			get;
			set;
		}

		/// <summary>
		/// '(' and '[' open a sub-term. Term.Parse checks for these only after every other element
		/// type has failed to match.
		/// </summary>
		public static bool IsValidDigit(char ch)
		{
			if (ch == '(' || ch == '[') return true;
			return false;
		}

		public override bool IsValid(string equation, int index)
		{
			char ch = equation[index];
			return IsValidDigit(ch);
		}

		#endregion public List<EqElement> Stack

		/// <summary>
		/// The arguments are not used; the caller fills the term afterwards through the
		/// four-argument Parse.
		/// </summary>
		public Term(string src, int start) : this()
		{
			if (APP.Debug_Equation) MyDebug.DPrint_Output(Global.sprintf("Term(): {0}", namedPtr));
			}

		public Term() : base()
		{
			Stack = new List<EqElement>();
			
			if (APP.Debug_Equation) MyDebug.DPrint_Output(Global.sprintf("Term(): {0}", namedPtr));
			}

		#region public override string ToString()
		/// <summary>
		/// Renders an optional "s" for Signed, then each child's text inside parentheses; an empty
		/// unsigned term becomes "()".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			if (Signed) sb.Append("s");
			sb.Append("(");
			foreach (var item in Stack)
			{
				sb.Append(item.ToString());
			}
			sb.Append(")");
			return sb.ToString();
		}
		#endregion public override string ToString()

		/// <summary>
		/// Logs this term and then dumps each child with the same indent.
		/// </summary>
		public override void Dump(string indent)
		{
			if (APP.Debug_Equation) MyDebug.DPrint_Output(Global.sprintf("{0} {1}   last: {2}", indent, namedPtr, LastElement.namedPtr));
			if (Stack != null && Stack.Count > 0)
			{
				foreach (var child in Stack)
				{
					child.Dump(indent);
				}
			}
		}

		/// <summary>
		/// Rewrites "((sin)^-1)" and "(sin)^-1", and the same forms for the other eleven names,
		/// into the single token "sin^-1" that MyExtractName recognises. The doubly bracketed form
		/// is replaced first, because replacing the inner form first would leave "(sin^-1)" inside
		/// an extra pair of brackets.
		/// </summary>
		public void Parse(string indent, string eq)
		{
			if (!APP.isValid(eq)) return;

			var f = "sin^-1";
			eq = eq.Replace("((sin)"+"^-1)", f);
			eq = eq.Replace("(" + "sin)" + "^-1", f);

			var g = "cos^-1";
			eq = eq.Replace("((cos)" + "^-1)", g);
			eq = eq.Replace("(" + "cos)" + "^-1", g);

			var h = "tan^-1";
			eq = eq.Replace("((tan)" + "^-1)", h);
			eq = eq.Replace("(" + "tan)" + "^-1", h);

			var i = "cot^-1";
			eq = eq.Replace("((cot)" + "^-1)", i);
			eq = eq.Replace("(" + "cot)" + "^-1", i);

			var j = "csc^-1";
			eq = eq.Replace("((csc)" + "^-1)", j);
			eq = eq.Replace("(" + "csc)" + "^-1", j);

			var k = "sec^-1";
			eq = eq.Replace("((sec)" + "^-1)", k);
			eq = eq.Replace("(" + "sec)" + "^-1", k);

			var l = "sinh^-1";
			eq = eq.Replace("((sinh)" + "^-1)", l);
			eq = eq.Replace("(" + "sinh)" + "^-1", l);

			var m = "cosh^-1";
			eq = eq.Replace("((cosh)" + "^-1)", m);
			eq = eq.Replace("(" + "cosh)" + "^-1", m);

			var n = "tanh^-1";
			eq = eq.Replace("((tanh)" + "^-1)", n);
			eq = eq.Replace("(" + "tanh)" + "^-1", n);

			var o = "coth^-1";
			eq = eq.Replace("((coth)" + "^-1)", o);
			eq = eq.Replace("(" + "coth)" + "^-1", o);

			var p = "csch^-1";
			eq = eq.Replace("((csch)" + "^-1)", p);
			eq = eq.Replace("(" + "csch)" + "^-1", p);

			var q = "sech^-1";
			eq = eq.Replace("((sech)" + "^-1)", q);
			eq = eq.Replace("(" + "sech)" + "^-1", q);

			// Passes this term as root, so variable lookups during parsing are answered by this
			// term.
			this.Parse(indent, eq, this);
		}

		/// <summary>
		/// Resets the stack and the error flag, so the same Term can be parsed again.
		/// </summary>
		public void Parse(string indent, string equation, EqElement root)
		{
			this.Stack.Clear();
			this.hadParseError = false;

			// An equation ending in '!' has every trailing '!' stripped and is parsed and
			// evaluated, then the term is flagged as a parse error. Its value is therefore NaN,
			// and APP.msg2 carries the message.
			if (APP.isValid(equation) && equation.EndsWith("!"))
			{
			string equationToParse = equation.TrimEnd(new char[] { '!' });
				this.Parse(indent, equationToParse, 0, root);
				double dbl = this.eqVal_Result;

				MyDebug.DPrint_Output(Global.sprintf("{0} hadParseError {1}", indent, equation));
				this.hadParseError = true;
				APP.msg2 = "Factorial calculation coming soon!";
				return;
			}

			this.Parse(indent, equation, 0, root);

			if (!this.hadParseError)
			{
				// The order matters. Runs of '^' are wrapped first, CombineTopDown then nests each
				// power right to left, and only then are '*' and '/' runs grouped. In "2*3^2+1"
				// this yields ((2*(3^2))+1).
				this.CombineTerms(new char[] { '^' });
				this.CombineTopDown();
				this.CombineTerms(new char[] { '*', '/' });
		}
			else
			{
				MyDebug.DPrint_Output(Global.sprintf("{0} hadParseError {1}", indent, equation));
			}
		}

		/// <summary>
		/// Removes a trailing sign operator so that Add can mark the next value as Signed. It does
		/// this only when the sign directly follows another operator, as in "2*-3", or is the only
		/// element, as in a leading "-3". In "2-3" the '-' stays as a binary operator.
		/// </summary>
		public EqElement PopSignOperator()
		{
			if (Stack.Count > 1)
			{
				int last = Stack.Count - 1;
				var op = Stack[last] as Operator;
				var prevOP = Stack[last - 1] as Operator;
				if (prevOP != null && op != null && op.IsSign)
				{
					this.Stack.RemoveAt(last);
					return op;
				}
			}
			else if (Stack.Count == 1)
			{
				int last = Stack.Count - 1;
				Operator op = Stack[last] as Operator;
				if (op != null && op.IsSign)
				{
					this.Stack.RemoveAt(last);
					return op;
				}
			}
			return null;
		}

		/// <summary>
		/// Null when the stack is empty.
		/// </summary>
		public EqElement LastElement
		{
			get
			{
				if (Stack.Count == 0) return null;
				return this.Stack[this.Stack.Count - 1];
			}
		}

		/// <summary>
		/// Counts consecutive operators at the end of the stack. For example, [2, *, -] gives 2,
		/// and [2] gives 0.
		/// </summary>
		public int OperatorCount
		{
			get
			{
				int count = 0;
				for (int i = this.Stack.Count - 1; i >= 0; i--)
				{
					if (!(Stack[i] is Operator)) break;
					count++;
				}

				return count;
			}
		}

		/// <summary>
		/// Sets the item's Parent before storing it. Values get an implicit '*' and possibly the
		/// sign, while operators are checked against the rules for valid sequences.
		/// </summary>
		public EqElement Add(EqElement item)
		{
			item.Parent = this;
			if (item is EquationValue)
			{
				if (LastElement is EquationValue)
				{
					// Two adjacent values imply multiplication. For example, "2x" becomes 2 * x,
					// and "2(3)" becomes 2 * (3).
					Stack.Add(new Operator('*'));
				}
				if (this.PopSignOperator() != null)
				{
					((EquationValue)item).Signed = true;
				}
				Stack.Add(item);
				return item;
			}
			else if (item is Operator)
			{
				// A ParseException is thrown here and caught by the four-argument Parse, which
				// sets hadParseError.
				if (!((Operator)item).CanStartTerm && this.Stack.Count == 0) throw new ParseException(string.Empty, 0, "Term cannot start with operator");
				var lastOp = LastElement as Operator;
				// After an operator, only a sign operator may follow.
				if (lastOp != null && !((Operator)item).IsSign)
				{
					throw new ParseException("", 0, "consecutive operators are not valid");
				}

				// At most two operators may be in a row, so "2*--3" is rejected.
				if (OperatorCount >= 2) throw new ParseException("", 0, "consecutive operators are not valid");

				Stack.Add(item);
				return item;
			}
			// Any other element type is not stored, and null is returned.
			return null;
		}

		/// <summary>
		/// Scans from index and returns the position where it stopped. For a sub-term parsed from a
		/// substring starting at 0, that is the substring's length.
		/// </summary>
		public int Parse(string indent, string equation, int index, EqElement root)
		{
			try
			{
				this.theEquation = equation;
				while (index < equation.Length)
				{
					char ch = equation[index];

					if (char.IsWhiteSpace(ch))
					{
						index++;
						continue;
					}

					// The order of the checks decides ambiguous text. Digits are tried before
					// constants, and constants before functions and variables. A lowercase 'e'
					// that is not inside a number is therefore always read as the constant e, even
					// where a variable name starts with it.
					if (Operator.IsValidOperator(ch))
					{
						var op = this.Add(new Operator(indent, equation, index));
						index += op.Length;
						continue;
					}

					if (Number.IsValidDigit(equation, index))
					{
						var number = this.Add(new Number(indent, equation, index));
						index += number.Length;
						continue;
					}

					if (Constant.IsValidDigit(equation, index))
					{
						var number = this.Add(new Constant(indent, equation, index));
						index += number.Length;
						continue;
					}

					if (Function.IsValidFunction(equation, index))
					{
						var function = new Function(indent, equation, index, root);
						var element = this.Add(function);

						index += element.Length;
						continue;
					}

					if (Variable.IsValidDigit(equation, index, root))
					{
						var element = this.Add(new Variable(indent, equation, index, root));
						index += element.Length;
						continue;
					}

					// The index moves past the current character before the bracket check, which
					// is why index-1 points at the opening bracket.
					index++;

					if (IsValidDigit(ch))
					{
						int endParanth = Term.FindMatchingEnd(ch, equation, index-1);
						// In "2*(3+4)" the '(' is at 2, index becomes 3 and the match is at 6.
						// That gives the substring "3+4" of length 3. Empty brackets "()" give
						// endParanth == index and so raise the error.
						if (endParanth > index)
						{
							int length = endParanth - index;
							string newQuation = equation.Substring(index, length);

							Term subTerm = this.Add(new Term(newQuation, 0)) as Term;
							// The sub-parse returns 3 for "3+4", and the +1 steps over the closing
							// bracket, giving index 7.
							length = subTerm.Parse(indent + "    ", newQuation, 0, root)+1;
							index += length;
						}
						else
						{
							throw new ParseException(equation, index-1, "No matching end parantheses found");
						}

					}
					else
					{
						// An unrecognised character flags the error, but scanning continues.
						this.hadParseError = true;
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception, including a ParseException from Add, Number or the bracket
				// lookup, flags the error and ends the scan at the current index.
				APP.DoNothing(ex);
				MyDebug.DPrint_Output(Global.sprintf("{0} hadParseError {1}", indent, equation));
				this.hadParseError = true;
			}
			return index;
		}

		/// <summary>
		/// Children are processed first. The scan then runs from the end toward the start, wrapping
		/// each lhs ^ rhs into a sub-Term, so powers nest to the right. For example, [2, ^, 3, ^,
		/// 2] becomes [2, ^, (3^2)] and then [(2^(3^2))].
		/// </summary>
		public void CombineTopDown()
		{
			char charToFind = '^';
			foreach (var item in this.Stack)
			{
				if (item is Term) ((Term)item).CombineTopDown();
			}

			for (int index = this.Stack.Count - 1; index > 0; )
			{
				var op = this.Stack[index] as Operator;
				--index;

				if (op != null && op.Value == charToFind)
				{
					// A '^' with no right operand flags a parse error and stops the pass.
					if (index + 2 >= this.Stack.Count)
					{
						this.hadParseError = true;
						return;
					}
					EqElement lhs = this.Stack[index];
					EqElement rhs = this.Stack[index + 2];

					Term subTerm = new Term();
					subTerm.Parent = this;
					subTerm.Add(lhs);
					subTerm.Add(op);
					subTerm.Add(rhs);

					// The sign moves from the base to the power term, so "-2^2" gives -(2^2) = -4.
					if (((EquationValue)lhs).Signed)
					{
						((EquationValue)lhs).Signed = false;
						subTerm.Signed = true;
					}
					// Removes the three elements lhs, op and rhs and puts the new sub-Term in
					// their place.
					this.Stack.RemoveRange(index, subTerm.Stack.Count);
					this.Stack.Insert(index, subTerm);
				}
			}
		}

		/// <summary>
		/// Wraps each run of values joined by the given operators into a sub-Term, after recursing
		/// into the children. For example, with '*' and '/', the stack [1, +, 2, *, 3, -, 4]
		/// becomes [1, +, (2*3), -, 4].
		/// </summary>
		public void CombineTerms(char[] operators)
		{
			foreach (var item in this.Stack)
			{
				if (item is Term) ((Term)item).CombineTerms(operators);
			}

			// If every operator already belongs to the set, or there is none, grouping is skipped,
			// because it would only wrap the whole stack.
			if (!this.NeedSubTerms(operators)) return;

			int index = 0;
			int startIndex = 0;
			while (index < this.Stack.Count)
			{
				index = this.FindOperator(index, operators);
				if (index < 0) return;

				Term subTerm = new Term();
				subTerm.Parent = this;
				// Steps back to include the left operand of the operator that was found.
				index--;

				startIndex = index;

				while (index < this.Stack.Count)
				{
					EqElement item = this.Stack[index];
					if (item is EquationValue)
					{
						subTerm.Add(item);
						index++;
					}

					if (item is Operator)
					{
						Operator op = item as Operator;
						if (op == null || !operators.Contains(op.Value))
						{
							// The run ends at the first operator outside the set. The collected
							// elements are replaced by the sub-Term, and the search resumes just
							// after it.
							this.Stack.RemoveRange(startIndex, subTerm.Stack.Count);
							this.Stack.Insert(startIndex, subTerm);
							index = startIndex + 1;
							break;
						}
						subTerm.Add(item);
						index++;
					}

					// The run reaches the end of the stack, so it is replaced and the pass is
					// finished.
					if (index >= this.Stack.Count)
					{
						this.Stack.RemoveRange(startIndex, subTerm.Stack.Count);
						this.Stack.Insert(startIndex, subTerm);
						return;
					}
				}
			}
		}

		/// <summary> return true if Stack node operator(s) need to be in sub Term(s) </summary>
		public bool NeedSubTerms(char[] operators)
		{
			for (int i = 0; i < this.Stack.Count; i++)
			{
				var op = this.Stack[i] as Operator;
				if (op != null && !operators.Contains(op.Value))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the index of the first operator from startIndex that belongs to the set, or -1
		/// if there is none.
		/// </summary>
		private int FindOperator(int startIndex, char[] operators)
		{
			for (int i = startIndex; i < this.Stack.Count; i++)
			{
				var op = this.Stack[i] as Operator;
				if (op != null && operators.Contains(op.Value))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the index of the matching closing bracket, or -1. Only the same bracket kind is
		/// counted for nesting. For example, "((1))" with beginCharindex 0 sees '(' at 1, which
		/// makes the depth 1, then ')' at 3, which brings it back to 0, and returns 4.
		/// </summary>
		public static int FindMatchingEnd(char beginChar, string equation, int beginCharindex)
		{
			int start = beginCharindex;
			int subTerm = 0;
			char target = ')';
			if (beginChar == '[')
			{
				target = ']';
			}

			while (start < equation.Length - 1)
			{
				start++;
				char ch = equation[start];
				if (ch == beginChar)
				{
					subTerm++;
				}
				else if (ch == target)
				{
					if (subTerm == 0) return start;
					subTerm--;
				}
			}

			return -1;
		}

		/// <summary>
		/// Tries the twelve inverse-function tokens in order; later checks are skipped once retVal
		/// passes APP.isValid. Otherwise it falls back to ExtractName lowercased. "sin^-1" cannot
		/// match a "sinh^-1" prefix, since the fourth characters differ. Matching of these tokens
		/// is case-sensitive. An index past the end gives an empty result.
		/// </summary>
		static public string MyExtractName(string equation, int index, bool allowDigits = true)
		{
			string retVal = "";
			if (index >= equation.Length) return retVal;

			string eqSub = null;
			if (index == 0) eqSub = equation;
			else
				eqSub = equation.Remove(0, index);

			    if (!APP.isValid(retVal))
			    {
			var f = "sin^-1";
				if (eqSub.StartsWith(f)) retVal = f;
			    }
			    if (!APP.isValid(retVal))
			    {
			var g = "cos^-1";
				if (eqSub.StartsWith(g)) retVal = g;
			    }
			    if (!APP.isValid(retVal))
			    {
			var h = "tan^-1";
				if (eqSub.StartsWith(h)) retVal = h;
			    }
			    if (!APP.isValid(retVal))
			    {
			var i = "cot^-1";
				if (eqSub.StartsWith(i)) retVal = i;
			    }
			    if (!APP.isValid(retVal))
			    {
			var j = "csc^-1";
				if (eqSub.StartsWith(j)) retVal = j;
			    }
			    if (!APP.isValid(retVal))
			    {
			var k = "sec^-1";
				if (eqSub.StartsWith(k)) retVal = k;
			    }
			    if (!APP.isValid(retVal))
			    {
			var l = "sinh^-1";
				if (eqSub.StartsWith(l)) retVal = l;
			    }
			    if (!APP.isValid(retVal))
			    {
			var m = "cosh^-1";
				if (eqSub.StartsWith(m)) retVal = m;
			    }
			    if (!APP.isValid(retVal))
			    {
			var n = "tanh^-1";
				if (eqSub.StartsWith(n)) retVal = n;
			    }
			    if (!APP.isValid(retVal))
			    {
			var o = "coth^-1";
				if (eqSub.StartsWith(o)) retVal = o;
			    }
			    if (!APP.isValid(retVal))
			    {
			var p = "csch^-1";
				if (eqSub.StartsWith(p)) retVal = p;
			    }
			    if (!APP.isValid(retVal))
			    {
			var q = "sech^-1";
				if (eqSub.StartsWith(q)) retVal = q;
			    }
			    if (!APP.isValid(retVal))
			    {
			retVal = Term.ExtractName(equation, index, allowDigits).ToLower();
			    }
			return retVal;
		}

		/// <summary>
		/// True when equation passes APP.isValid and starts with any of the three given prefixes.
		/// </summary>
		static bool isValidFunc(string equation, string _s0, string _s1, string _s2)
		{
			if (APP.isValid(equation))
			{
				if (equation.StartsWith(_s0)) return true;
				if (equation.StartsWith(_s1)) return true;
				if (equation.StartsWith(_s2)) return true;
			}
			return false;
		}
		static public string ExtractName(string equation, int index)
		{
			return ExtractName(equation, index, true);
		}

		/// <summary> return string of letters or digits </summary>
		static public string ExtractName(string equation, int index, bool allowDigits)
		{
			StringBuilder sb = new StringBuilder();
			while (index < equation.Length)
			{
				char ch = equation[index++];
				if (char.IsLetter(ch))
				{
					sb.Append(ch);
				}
				else if (allowDigits)
				{
					// Digits are accepted only after at least one letter. For example, "x2y+1"
					// gives "x2y", while "2x" gives an empty string. With allowDigits false, "x2y"
					// gives "x".
					if (char.IsDigit(ch) && sb.Length > 0)
					{
						sb.Append(ch);
					}
					else
						break;
				}
				else
					break;
			}
			return sb.ToString();
		}



	}


	/// <summary>
	/// A numeric literal parsed from the text. Its text is kept in m_sb and its value in
	/// eqVal_Result.
	/// </summary>
	public class Number : EquationValue
	{
		/// <summary>get the number, everything past the number is ignored</summary>
		/// <returns>a number, can be negative or have decimal or be exponential</returns>
		private static string GetNumber(string equation, int index)
		{
			StringBuilder sb = new StringBuilder();
		// Characters that may appear in a number. ',' is accepted as a decimal separator.
		char[] validCharacters = new char[] { ',', '.', 'e', 'E', '-', '+', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
			bool hasExponent = false;
			while (index < equation.Length)
			{
				char ch = equation[index++];
				if (ch >= '0' && ch <= '9')
				{
					sb.Append(ch);
				}
				else if (validCharacters.Contains(ch))
				{
					// Only one exponent is allowed, and 'e' must be followed by another number
					// character. In "2ex" the scan stops before 'e', so the 'e' is left for the
					// next element.
					if (ch == 'e' || ch == 'E')
					{
						if (hasExponent) break;
						hasExponent = true;

						if (index >= equation.Length) break;
						char nextChar = equation[index];
						if (!validCharacters.Contains(nextChar))
						{
							break;
						}
					}

					if (sb.Length > 0)
					{
						char lastChar = char.ToLower(sb[sb.Length - 1]);

						// A sign is kept only directly after 'e'. For example, "1.5e-3*2" yields
						// "1.5e-3", while "3-2" yields only "3".
						if ((ch == '-' && lastChar != 'e') || (ch == '+' && lastChar != 'e')) break;
					}
					
					sb.Append(ch);
				}
				else
					break;
			}
			return sb.ToString();
		}

		/// <summary>
		/// A number must start with a digit or '.', so a leading sign is never part of a Number.
		/// </summary>
		public static bool IsValidDigit(string equation, int index)
		{
			char ch = equation[index];
			if (ch >= '0' && ch <= '9' || ch == '.')
			{
				string num = GetNumber(equation, index);
				return (num.Length > 0);
			}
			return false;
		}

		public override bool IsValid(string equation, int index)
		{
			return IsValidDigit(equation, index);
		}

		/// <summary>
		/// Converts ',' to the invariant '.' before parsing, so "1,5" gives 1.5. Text that is not a
		/// valid double, such as "." or "1.2.3", throws a ParseException.
		/// </summary>
		public Number(string indent, string src, int start)
		{
			string number = GetNumber(src, start);
			if (number.Length > 0)
			{
				this.m_sb.Append(number);
			}
			double result;
			string SDecimal = System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;
			string actualNumberNUmberic = this.m_sb.ToString();
			actualNumberNUmberic=actualNumberNUmberic.Replace(",", SDecimal);
			if(!double.TryParse(actualNumberNUmberic, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
			{
				throw new ParseException(src, start, "Unable to convert to double");
			}
			this.eqVal_Result = result;
		}
	}

	/// <summary>
	/// A named value whose result is looked up through Root.GetVar each time it is evaluated.
	/// </summary>
	public class Variable : EquationValue
	{

		/// <summary>
		/// Takes the longest name that root reports as an existing variable. Otherwise it takes a
		/// single ASCII letter with its case kept. For example, with no variable "xy" defined, "xy"
		/// parses as x and then y, joined by implicit multiplication.
		/// </summary>
		private static string GetVarName(string equation, int index, EqElement root)
		{
			string possibleNamedVar = FenvaTra.Term.MyExtractName(equation, index, true).ToLower();
			if (root != null && root.VarExist(possibleNamedVar))
				return possibleNamedVar;

			char ch = equation[index];
			if (ch >= 'a' && ch <= 'z') return new string(ch, 1);
			if (ch >= 'A' && ch <= 'Z') return new string(ch, 1);
			return string.Empty;
		}

		public static bool IsValidDigit(string equation, int index, EqElement root)
		{
			string num = GetVarName(equation, index, root);
			return (num.Length > 0);
		}

		public override bool IsValid(string equation, int index)
		{
			// Without a root, only single letters are recognised.
			return IsValidDigit(equation, index, null);
		}

		public bool IsValid(string equation, int index, EqElement root)
		{
			return IsValidDigit(equation, index, root);
		}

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
		/// Looks up the current value by name and negates it when Signed. Any exception gives NaN.
		/// </summary>
		public override double eqVal_Result
		{
			get
			{
				try
				{
					double result = this.Root.GetVar(m_sb.ToString());
					if (double.IsNaN(result))
					{
						if (EqParser.Debug_NaN) MyDebug.DPrint(Global.sprintf("Variable returns Nan"));
					}
					if (Signed)
						return -result;
					return result;
				}
				catch (Exception ex)
				{
					MyDebug.DPrint(Global.sprintf("Message: {0} ", ex.Message));
					if (EqParser.Debug_NaN) MyDebug.DPrint(Global.sprintf("Variable returns Nan"));
				}
				if (EqParser.Debug_NaN) MyDebug.DPrint(Global.sprintf("Variable returns Nan"));
				return double.NaN;
			}
		}

		public Variable(string indent, string src, int start, EqElement root)
		{
			string variable = GetVarName(src, start, root);
			if (variable.Length > 0)
			{
				this.m_sb.Append(variable);
			}
		}
	}

	/// <summary>
	/// Recognises the constants e and pi and stores their values when it is constructed.
	/// </summary>
	public class Constant : EquationValue
	{
		/// <summary>
		/// Requires at least two characters from index. It compares the letters-only name
		/// case-insensitively, so "PI" and "pi2" match, but "pix" does not.
		/// </summary>
		static bool IsPI(string equation, int index)
		{
			if (equation.Length > index + 1)
			{
				string s2 = FenvaTra.Term.MyExtractName(equation, index, false).ToLower();
				if (s2 == "pi") return true;
			}
			return false;
		}
		/// <summary>
		/// Only a lowercase 'e' counts.
		/// </summary>
		static bool IsE(string equation, int index)
		{
			char ch = equation[index];
			if (ch == 'e') return true;
			return false;
		}

		public static bool IsValidDigit(string equation, int index)
		{
			if (IsE(equation, index)) return true;
			if (IsPI(equation, index)) return true;
			return false;
		}

		public override bool IsValid(string equation, int index)
		{
			return IsValidDigit(equation, index);
		}

		public Constant(string indent, string src, int start)
		{
			if (IsE(src, start))
			{
				this.m_sb.Append("e");
				this.eqVal_Result = 2.718281828459045;
			}
			if (IsPI(src, start))
			{
				this.m_sb.Append("pi");
				this.eqVal_Result = 3.141592653589793;
			}
		}
	}

	/// <summary>
	/// Degree-based versions of the MathNet.Numerics Trig functions.
	/// </summary>
	public static class MyTrig
	{
		#region MyTrig functions  (need:  using MathNet.Numerics";
		/// <summary>
		/// Forward functions convert the input from degrees to radians. For example, Sin(30)
		/// evaluates Trig.Sin(π/6), which is about 0.5.
		/// </summary>
		public static double Sin(double degree)
		{
			// RadianToDegree, DegreeToRadian
			double value = Trig.Sin(Trig.DegreeToRadian(degree));
			return value;
		}
		public static double Cos(double degree)
		{
			double value = Trig.Cos(Trig.DegreeToRadian(degree));
			return value;
		}
		public static double Tan(double degree)
		{
			double value = Trig.Tan(Trig.DegreeToRadian(degree));
			return value;
		}
		public static double Cot(double degree)
		{
			double value = Trig.Cot(Trig.DegreeToRadian(degree));
			return value;
		}
		public static double Csc(double degree)
		{
			double value = Trig.Csc(Trig.DegreeToRadian(degree));
			return value;
		}
		public static double Sec(double degree)
		{
			double value = Trig.Sec(Trig.DegreeToRadian(degree));
			return value;
		}
		/// <summary>
		/// The hyperbolic functions apply the same degree-to-radian conversion to their argument.
		/// </summary>
		public static double Sinh(double degree)
		{
			// RadianToDegree, DegreeToRadian
			double value = Trig.Sinh(Trig.DegreeToRadian(degree));
			return value;
		}
		public static double Cosh(double degree)
		{
			double value = Trig.Cosh(Trig.DegreeToRadian(degree));
			return value;
		}
		public static double Tanh(double degree)
		{
			double value = Trig.Tanh(Trig.DegreeToRadian(degree));
			return value;
		}
		public static double Coth(double degree)
		{
			double value = Trig.Coth(Trig.DegreeToRadian(degree));
			return value;
		}
		public static double Csch(double degree)
		{
			double value = Trig.Csch(Trig.DegreeToRadian(degree));
			return value;
		}
		public static double Sech(double degree)
		{
			double value = Trig.Sech(Trig.DegreeToRadian(degree));
			return value;
		}
		/// <summary>
		/// Delegates to MathNet.Numerics.SpecialFunctions.Factorial.
		/// </summary>
		public static System.Numerics.BigInteger Factorial(System.Numerics.BigInteger i)
		{
			System.Numerics.BigInteger test = MathNet.Numerics.SpecialFunctions.Factorial(i);
			return test;
		}
		/// <summary>
		/// Inverse functions convert their radian result to degrees. For example, Asin(1) gives 90.
		/// </summary>
		public static double Asin(double x)
		{
			double value = Trig.RadianToDegree(Trig.Asin(x));
			return value;
		}
		public static double Acos(double x)
		{
			double value = Trig.RadianToDegree(Trig.Acos(x));
			return value;
		}
		public static double Atan(double x)
		{
			double value = Trig.RadianToDegree(Trig.Atan(x));
			return value;
		}
		public static double Acot(double x)
		{
			double value = Trig.RadianToDegree(Trig.Acot(x));
			return value;
		}
		public static double Acsc(double x)
		{
			double value = Trig.RadianToDegree(Trig.Acsc(x));
			return value;
		}
		public static double Asec(double x)
		{
			double value = Trig.RadianToDegree(Trig.Asec(x));
			return value;
		}
		public static double Asinh(double x)
		{
			double value = Trig.RadianToDegree(Trig.Asinh(x));
			return value;
		}
		public static double Acosh(double x)
		{
			double value = Trig.RadianToDegree(Trig.Acosh(x));
			return value;
		}
		public static double Atanh(double x)
		{
			double value = Trig.RadianToDegree(Trig.Atanh(x));
			return value;
		}
		public static double Acoth(double x)
		{
			double value = Trig.RadianToDegree(Trig.Acoth(x));
			return value;
		}
		public static double Acsch(double x)
		{
			double value = Trig.RadianToDegree(Trig.Acsch(x));
			return value;
		}
		public static double Asech(double x)
		{
			double value = Trig.RadianToDegree(Trig.Asech(x));
			return value;
		}
		#endregion MyTrig functions  (need:  using MathNet.Numerics";

	} // public class MyTrig
}
