/*
 * Resolves a name token to text that DataTable.Compute can read. It tries, in order, a "#"
 * character code, the constants pi and e, another entry through the supplier, then a number or the
 * word "value". Resolved values are quoted as strings unless they look like plain numbers.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Melnotro.Sch.Base.Utils.FormulaEvaluator
{
    public class ExpressionVariable : ExpressionElement
    {
        /// <summary>
        /// Fixed culture so the constants always use '.' as decimal separator.
        /// </summary>
        private static readonly CultureInfo UsCulture = new CultureInfo("en-US");
        private static readonly string DoubleApostrophe = "''";
        /// <summary>
        /// Case-insensitive, so "PI" and "Pi" also match.
        /// </summary>
        private static readonly Dictionary<string, string> Constants =
            new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase)
            {
                {"pi", System.Math.PI.ToString(UsCulture)},
                {"e", System.Math.E.ToString(UsCulture)}
            };
        private readonly bool hierarchical;

        public ExpressionVariable(bool hierarchical)
        {
            this.hierarchical = hierarchical;
        }

        /// <summary>
        /// Decides whether a resolved value enters the formula as a number or as a quoted string;
        /// null becomes an empty literal.
        /// </summary>
        private string Wrap(string variableValue)
        {
            if (variableValue == null)
            {
                return "''";
            }
            double value;
            if (double.TryParse(variableValue, out value))
            {
                var hasExponent = variableValue.Contains("E", System.StringComparison.OrdinalIgnoreCase);
                // Values like "007" or "1E5" parse as numbers but are quoted, so their text is
                // kept as written.
                var hasLeadingZero = variableValue.Length > 1 && variableValue.StartsWith("0") && char.IsDigit(variableValue[1]);
                if (!hasExponent && !hasLeadingZero)
                {
                    return FixDoubleFormat(variableValue);
                }
            }
            variableValue = ExpressionElement.EscapeApostrophe(variableValue);
            var wrapped = variableValue.IsInApostrophes();
            // A value of exactly two apostrophes is quoted again, becoming four, instead of
            // passing through as an empty literal.
            if (variableValue == DoubleApostrophe)
            {
                wrapped = false;
            }
            
            return wrapped ? variableValue : "'" + variableValue + "'";
        }


        private string FixDoubleFormat(string value)
        {
            return value.Replace(',', '.');
        }

        public override string GetValue(System.Func<string, Expression> expressionSupplier)
        {
            var value = Builder.ToString();

            // "#" followed by an integer becomes that character as a one-character literal, e.g.
            // "#32" gives a quoted space.
            if (value.StartsWith("#"))
            {
                int charCode;
                if (int.TryParse(value.Substring(1), out charCode))
                {
                    return "'" + (char)charCode + "'";
                }
            }

            string constant;
            if (Constants.TryGetValue(value, out constant))
            {
                return constant;
            }

            // A name of another entry yields that entry's calculated value, computing it first if
            // needed.
            var forwardingExpression = expressionSupplier(value);
            if (forwardingExpression != null)
            {
                return Wrap(forwardingExpression.Calculate(expressionSupplier));
            }

            double d;
            if (value.Equals("value", System.StringComparison.OrdinalIgnoreCase) || double.TryParse(value, out d))
            {
                // Title-casing turns "value" into "Value"; for digits it changes nothing.
                value = UsCulture.TextInfo.ToTitleCase(value.ToLower());

                // Without hierarchy the number goes in bare with commas replaced by dots; with
                // hierarchy it goes through Wrap.
                if (!hierarchical)
                {
                    return FixDoubleFormat(value);
                }

                return Wrap(value);
            }
            // A token that starts with a digit but is not a number, like "2x", is rejected;
            // Evaluate reports it as "#NAME?".
            if (value.Length > 0 && char.IsNumber(value[0]))
            {
                throw new InvalidExpressionException();
            }
            // Any other unknown name evaluates as an empty string literal.
            return "''";
        }
    }
}
