// Stand-in for DevExpress.Data (DevExpress.Data.Filtering): criteria operator tree, text parser and evaluator.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    public enum UnaryOperatorType { Not, IsNull, Minus }
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual }
    public enum GroupOperatorType { And, Or }
    public enum FunctionOperatorType { Custom, IsNullOrEmpty, Contains, StartsWith, EndsWith }

    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
        public CriteriaOperatorCollection() { }
        public CriteriaOperatorCollection(IEnumerable<CriteriaOperator> operands) : base(operands) { }
    }

    public abstract class CriteriaOperator
    {
        /// <summary>Parses criteria text; returns null when the text is not valid criteria.</summary>
        public static CriteriaOperator TryParse(string criteria)
        {
            try { return new CriteriaParser(criteria).ParseAll(); }
            catch (FormatException) { return null; }
        }

        internal abstract object Evaluate(Func<string, object> getProperty);
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
        internal override object Evaluate(Func<string, object> getProperty) => Value;
    }

    public class ConstantValue : OperandValue
    {
        public ConstantValue(object value) : base(value) { }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        internal override object Evaluate(Func<string, object> getProperty) => getProperty(PropertyName);
    }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand) { OperatorType = operatorType; Operand = operand; }
        public UnaryOperatorType OperatorType { get; set; }
        public CriteriaOperator Operand { get; set; }

        internal override object Evaluate(Func<string, object> getProperty)
        {
            object v = Operand.Evaluate(getProperty);
            switch (OperatorType)
            {
                case UnaryOperatorType.Not: return !Evaluator.ToBool(v);
                case UnaryOperatorType.IsNull: return v == null;
                default: return v == null ? null : -Convert.ToDecimal(v, CultureInfo.InvariantCulture);
            }
        }
    }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand; RightOperand = rightOperand; OperatorType = type;
        }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }

        internal override object Evaluate(Func<string, object> getProperty)
        {
            object l = LeftOperand.Evaluate(getProperty), r = RightOperand.Evaluate(getProperty);
            if (l == null || r == null)
            {
                if (OperatorType == BinaryOperatorType.Equal) return l == null && r == null;
                if (OperatorType == BinaryOperatorType.NotEqual) return !(l == null && r == null);
                return false;
            }
            int c = Evaluator.Compare(l, r);
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal: return c == 0;
                case BinaryOperatorType.NotEqual: return c != 0;
                case BinaryOperatorType.Greater: return c > 0;
                case BinaryOperatorType.GreaterOrEqual: return c >= 0;
                case BinaryOperatorType.Less: return c < 0;
                default: return c <= 0;
            }
        }
    }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type; Operands = new CriteriaOperatorCollection(operands);
        }
        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; }

        internal override object Evaluate(Func<string, object> getProperty)
        {
            return OperatorType == GroupOperatorType.And
                ? Operands.All(o => Evaluator.ToBool(o.Evaluate(getProperty)))
                : Operands.Any(o => Evaluator.ToBool(o.Evaluate(getProperty)));
        }
    }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type; Operands = new CriteriaOperatorCollection(operands);
        }
        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; }

        internal override object Evaluate(Func<string, object> getProperty)
        {
            var args = Operands.Select(o => o.Evaluate(getProperty)).ToArray();
            string S(int i) => args[i]?.ToString();
            switch (OperatorType)
            {
                case FunctionOperatorType.IsNullOrEmpty: return string.IsNullOrEmpty(S(0));
                case FunctionOperatorType.Contains: return S(0) != null && S(1) != null && S(0).IndexOf(S(1), StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FunctionOperatorType.StartsWith: return S(0) != null && S(1) != null && S(0).StartsWith(S(1), StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.EndsWith: return S(0) != null && S(1) != null && S(0).EndsWith(S(1), StringComparison.CurrentCultureIgnoreCase);
            }
            if (args.Length == 3 && "Like".Equals(S(0), StringComparison.OrdinalIgnoreCase))
            {
                if (S(1) == null || S(2) == null) return false;
                string pattern = "^" + Regex.Escape(S(2)).Replace("%", ".*").Replace("_", ".") + "$";
                return Regex.IsMatch(S(1), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            throw new NotSupportedException("Unknown function " + S(0));
        }
    }

    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
        {
            TestExpression = testExpression; BeginExpression = beginExpression; EndExpression = endExpression;
        }
        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }

        internal override object Evaluate(Func<string, object> getProperty)
        {
            object v = TestExpression.Evaluate(getProperty), b = BeginExpression.Evaluate(getProperty), e = EndExpression.Evaluate(getProperty);
            return v != null && b != null && e != null && Evaluator.Compare(v, b) >= 0 && Evaluator.Compare(v, e) <= 0;
        }
    }

    public class InOperator : CriteriaOperator
    {
        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
        {
            LeftOperand = leftOperand; Operands = new CriteriaOperatorCollection(operands);
        }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; }

        internal override object Evaluate(Func<string, object> getProperty)
        {
            object v = LeftOperand.Evaluate(getProperty);
            return Operands.Any(o =>
            {
                object x = o.Evaluate(getProperty);
                return v == null ? x == null : x != null && Evaluator.Compare(v, x) == 0;
            });
        }
    }

    internal static class Evaluator
    {
        public static bool ToBool(object value) => value is bool b && b;

        public static int Compare(object l, object r)
        {
            if (IsNumber(l) || IsNumber(r))
            {
                if (TryNumber(l, out decimal a) && TryNumber(r, out decimal b)) return a.CompareTo(b);
            }
            if (l is IComparable c && l.GetType() == r.GetType()) return c.CompareTo(r);
            return string.Compare(Convert.ToString(l, CultureInfo.InvariantCulture), Convert.ToString(r, CultureInfo.InvariantCulture), StringComparison.CurrentCultureIgnoreCase);
        }

        private static bool IsNumber(object v) => v is int || v is long || v is double || v is decimal || v is float || v is short || v is byte || v is uint || v is ulong;

        private static bool TryNumber(object v, out decimal d)
        {
            if (IsNumber(v)) { d = Convert.ToDecimal(v, CultureInfo.InvariantCulture); return true; }
            return decimal.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }
    }

    /// <summary>Recursive-descent parser for criteria text such as <c>[Name] = 'x' And Contains([Value], '1')</c>.</summary>
    internal class CriteriaParser
    {
        private readonly string text;
        private int pos;

        public CriteriaParser(string text) { this.text = text ?? string.Empty; }

        public CriteriaOperator ParseAll()
        {
            SkipSpaces();
            if (pos >= text.Length) return null;
            var result = ParseOr();
            SkipSpaces();
            if (pos < text.Length) throw new FormatException("Unexpected text at " + pos);
            return result;
        }

        private CriteriaOperator ParseOr()
        {
            var items = new List<CriteriaOperator> { ParseAnd() };
            while (TryKeyword("Or") || TrySymbol("||")) items.Add(ParseAnd());
            return items.Count == 1 ? items[0] : new GroupOperator(GroupOperatorType.Or, items);
        }

        private CriteriaOperator ParseAnd()
        {
            var items = new List<CriteriaOperator> { ParseNot() };
            while (TryKeyword("And") || TrySymbol("&&")) items.Add(ParseNot());
            return items.Count == 1 ? items[0] : new GroupOperator(GroupOperatorType.And, items);
        }

        private CriteriaOperator ParseNot()
        {
            if (TryKeyword("Not") || TrySymbol("!")) return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            var left = ParsePrimary();
            foreach (var op in new[] { ("==", BinaryOperatorType.Equal), ("<>", BinaryOperatorType.NotEqual), ("!=", BinaryOperatorType.NotEqual),
                                       (">=", BinaryOperatorType.GreaterOrEqual), ("<=", BinaryOperatorType.LessOrEqual), ("=", BinaryOperatorType.Equal),
                                       (">", BinaryOperatorType.Greater), ("<", BinaryOperatorType.Less) })
                if (TrySymbol(op.Item1)) return new BinaryOperator(left, ParsePrimary(), op.Item2);
            if (TryKeyword("Is"))
            {
                bool not = TryKeyword("Not");
                Expect(TryKeyword("Null"));
                var isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return not ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }
            if (TryKeyword("Like")) return new FunctionOperator(FunctionOperatorType.Custom, new ConstantValue("Like"), left, ParsePrimary());
            if (TryKeyword("Between"))
            {
                var args = ParseArguments();
                Expect(args.Count == 2);
                return new BetweenOperator(left, args[0], args[1]);
            }
            if (TryKeyword("In")) return new InOperator(left, ParseArguments());
            return left;
        }

        private CriteriaOperator ParsePrimary()
        {
            SkipSpaces();
            Expect(pos < text.Length);
            char c = text[pos];
            if (c == '(')
            {
                pos++;
                var inner = ParseOr();
                Expect(TrySymbol(")"));
                return inner;
            }
            if (c == '[')
            {
                int end = text.IndexOf(']', pos);
                Expect(end > pos);
                string name = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return new OperandProperty(name);
            }
            if (c == '\'') return new OperandValue(ReadString());
            if (char.IsDigit(c) || c == '-' || c == '.') return new OperandValue(ReadNumber());
            string ident = ReadIdentifier();
            Expect(ident.Length > 0);
            if (ident.Equals("Null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
            if (ident.Equals("True", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
            if (ident.Equals("False", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
            SkipSpaces();
            if (pos < text.Length && text[pos] == '(')
            {
                var args = ParseArguments();
                if (Enum.TryParse(ident, true, out FunctionOperatorType type) && type != FunctionOperatorType.Custom)
                    return new FunctionOperator(type, args);
                args.Insert(0, new ConstantValue(ident));
                return new FunctionOperator(FunctionOperatorType.Custom, args);
            }
            return new OperandProperty(ident);
        }

        private List<CriteriaOperator> ParseArguments()
        {
            Expect(TrySymbol("("));
            var args = new List<CriteriaOperator>();
            if (TrySymbol(")")) return args;
            do args.Add(ParseOr()); while (TrySymbol(","));
            Expect(TrySymbol(")"));
            return args;
        }

        private string ReadString()
        {
            var sb = new StringBuilder();
            pos++;
            while (true)
            {
                Expect(pos < text.Length);
                if (text[pos] == '\'')
                {
                    if (pos + 1 < text.Length && text[pos + 1] == '\'') { sb.Append('\''); pos += 2; continue; }
                    pos++;
                    return sb.ToString();
                }
                sb.Append(text[pos++]);
            }
        }

        private object ReadNumber()
        {
            int start = pos;
            if (text[pos] == '-') pos++;
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.')) pos++;
            string s = text.Substring(start, pos - start);
            if (pos < text.Length && char.ToLowerInvariant(text[pos]) == 'm') pos++;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
            Expect(decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal d));
            return d;
        }

        private string ReadIdentifier()
        {
            int start = pos;
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.')) pos++;
            return text.Substring(start, pos - start);
        }

        private bool TryKeyword(string word)
        {
            SkipSpaces();
            int end = pos + word.Length;
            if (end > text.Length || string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            if (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_')) return false;
            pos = end;
            return true;
        }

        private bool TrySymbol(string symbol)
        {
            SkipSpaces();
            if (string.CompareOrdinal(text, pos, symbol, 0, symbol.Length) != 0) return false;
            pos += symbol.Length;
            return true;
        }

        private void SkipSpaces()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
        }

        private void Expect(bool condition)
        {
            if (!condition) throw new FormatException("Invalid criteria at " + pos);
        }
    }
}

namespace DevExpress.Data.Filtering.Helpers
{
    /// <summary>Evaluates a criteria against objects whose properties are read through the given descriptors.</summary>
    public class ExpressionEvaluator
    {
        private readonly PropertyDescriptorCollection properties;
        private readonly CriteriaOperator criteria;

        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria)
        {
            this.properties = properties;
            this.criteria = criteria;
        }

        public bool Fit(object theObject)
        {
            if (ReferenceEquals(criteria, null)) return true;
            object result = criteria.Evaluate(name =>
            {
                PropertyDescriptor descriptor = properties.Find(name, true);
                if (descriptor == null) throw new InvalidOperationException("Property '" + name + "' not found.");
                return descriptor.GetValue(theObject);
            });
            return result is bool b && b;
        }
    }
}
