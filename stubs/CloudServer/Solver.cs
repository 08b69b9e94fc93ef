// Get_EqSolution for the stand-in cloud server: solves an equation in x and y for y, as the client's graphs need.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CloudServer
{
    /// <summary>
    /// Reads the equation as a polynomial in y whose coefficients are expressions in the other
    /// names (x), and solves it when y's degree is 1 or 2. Returns the "y=..." forms, or null.
    /// </summary>
    public static class Solver
    {
        // A polynomial in y: degree to coefficient text; a missing degree is 0.
        class Poly : Dictionary<int, string>
        {
            public int Degree => Count == 0 ? 0 : Keys.Max();
            public static Poly Of(int deg, string c) { var p = new Poly(); p[deg] = c; return p; }
            public string At(int d) => TryGetValue(d, out string c) ? c : null;
        }

        static string Add(string a, string b) => a == null ? b : b == null ? a : b.StartsWith("-") ? a + b : $"{a}+{b}";
        static string Mul(string a, string b) => a == "1" ? b : b == "1" ? a : $"({a})*({b})";
        static string Neg(string a) => a == null ? null : $"-({a})";

        static Poly Plus(Poly a, Poly b, bool minus)
        {
            var r = new Poly();
            foreach (int d in a.Keys.Union(b.Keys)) r[d] = Add(a.At(d), minus ? Neg(b.At(d)) : b.At(d));
            return r;
        }

        static Poly Times(Poly a, Poly b)
        {
            var r = new Poly();
            foreach (var x in a) foreach (var y in b)
                {
                    if (x.Key + y.Key > 2) throw new FormatException("degree");
                    r[x.Key + y.Key] = Add(r.At(x.Key + y.Key), Mul(x.Value, y.Value));
                }
            return r;
        }

        static string Const(Poly p) => p.Degree == 0 ? (p.At(0) ?? "0") : throw new FormatException("y in a constant place");

        public static List<string> SolveForY(string equation)
        {
            try
            {
                string[] sides = equation.Replace(" ", "").Split('=');
                if (sides.Length != 2 || !equation.Contains("y")) return null;
                Poly p = Plus(new Parser(sides[0]).Parse(), new Parser(sides[1]).Parse(), true);
                string c0 = p.At(0) ?? "0", c1 = p.At(1), c2 = p.At(2);
                if (p.Degree == 1) return new List<string> { $"y=-({c0})/({c1})" };
                if (p.Degree != 2) return null;
                c1 = c1 ?? "0";
                string disc = $"sqrt(({c1})^2-4*({c2})*({c0}))";
                return new List<string> { $"y=(-({c1})+{disc})/(2*({c2}))", $"y=(-({c1})-{disc})/(2*({c2}))" };
            }
            catch (FormatException) { return null; }
        }

        // Sum := Term {(+|-) Term};  Term := Factor {[*|/] Factor};  Factor := [-] Atom [^ Factor]
        class Parser
        {
            readonly string s;
            int i;
            public Parser(string text) { s = text; }

            public Poly Parse()
            {
                Poly p = Sum();
                if (i != s.Length) throw new FormatException("at " + i);
                return p;
            }

            char Peek => i < s.Length ? s[i] : '\0';

            Poly Sum()
            {
                Poly p = Term();
                while (Peek == '+' || Peek == '-') { bool minus = s[i++] == '-'; p = Plus(p, Term(), minus); }
                return p;
            }

            Poly Term()
            {
                Poly p = Factor();
                while (true)
                {
                    if (Peek == '*') { i++; p = Times(p, Factor()); }
                    else if (Peek == '/') { i++; string d = Const(Factor()); var r = new Poly(); foreach (var x in p) r[x.Key] = $"({x.Value})/({d})"; p = r; }
                    else if (char.IsLetterOrDigit(Peek) || Peek == '(' || Peek == '.') p = Times(p, Factor());   // 2x, x(x+1)
                    else return p;
                }
            }

            Poly Factor()
            {
                if (Peek == '-') { i++; var neg = Factor(); var r = new Poly(); foreach (var x in neg) r[x.Key] = Neg(x.Value); return r; }
                Poly b = Atom();
                if (Peek != '^') return b;
                i++;
                string e = Const(Factor());
                if (b.Degree == 0) return Poly.Of(0, $"({Const(b)})^({e})");
                if (!int.TryParse(e, out int n) || n < 0 || n * b.Degree > 2) throw new FormatException("power of y");
                Poly r2 = Poly.Of(0, "1");
                for (int k = 0; k < n; k++) r2 = Times(r2, b);
                return r2;
            }

            Poly Atom()
            {
                if (Peek == '(') { i++; Poly p = Sum(); if (Peek != ')') throw new FormatException(")"); i++; return p; }
                int start = i;
                if (char.IsDigit(Peek) || Peek == '.')
                {
                    while (char.IsDigit(Peek) || Peek == '.') i++;
                    return Poly.Of(0, double.Parse(s.Substring(start, i - start), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                }
                if (!char.IsLetter(Peek)) throw new FormatException("at " + i);
                while (char.IsLetter(Peek)) i++;
                string name = s.Substring(start, i - start);
                if (Peek == '(' && name.Length > 1)   // a function: its argument must not hold y
                {
                    i++;
                    string arg = Const(Sum());
                    if (Peek != ')') throw new FormatException(")");
                    i++;
                    return Poly.Of(0, $"{name}({arg})");
                }
                // Single letters multiply: "xy" is x*y.
                Poly r = Poly.Of(0, "1");
                foreach (char c in name) r = Times(r, c == 'y' ? Poly.Of(1, "1") : Poly.Of(0, c.ToString()));
                return r;
            }
        }
    }
}
