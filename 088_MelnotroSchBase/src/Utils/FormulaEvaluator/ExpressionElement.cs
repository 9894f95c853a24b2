/*
 * Base element that accumulates characters pushed by Expression's tokenizer; it is used directly
 * for apostrophe literals, and delimiter runs inherit its GetValue.
 */
using System;
using System.Text;


namespace Melnotro.Sch.Base.Utils.FormulaEvaluator
{
    public class ExpressionElement
    {
        protected StringBuilder Builder { get; set; } = new StringBuilder();

        /// <summary>
        /// Doubles every apostrophe, leaving one outer wrapping pair untouched, e.g. 'it's' becomes
        /// 'it''s' and it's becomes it''s. The value must not be null.
        /// </summary>
        public static string EscapeApostrophe(string value)
        {
            var startIndex = 0;
            var length = value.Length;
            if (value.IsInApostrophes())
            {
                startIndex = 1;
                length = value.Length - 2;
            }
            var stringBuilder = new StringBuilder(value);
            stringBuilder.Replace("'", "''", startIndex, length);
            return stringBuilder.ToString();
        }

        public string Value
        {
            get
            {
                return Builder.ToString();
            }
        }

        public void PushChar(char c)
        {
            Builder.Append(c);
        }

        public virtual string GetValue(Func<string, Expression> expressionSupplier)
        {
            // Trimming makes a delimiter run " + " yield "+", and a whitespace-only run yields
            // null, which Expression.Calculate skips.
            var value = EscapeApostrophe(Builder.ToString().Trim());

            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
