/*
 * Holds one call to a supported function. Expression fills it with the name and bracketed argument
 * text, then SplitParameters turns each argument into its own prepared Expression. GetValue
 * calculates every argument with the same supplier and passes the results to
 * Functions.InvokeFunction.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Melnotro.Sch.Base.Utils.FormulaEvaluator
{
    public class ExpressionFunction : ExpressionElement
    {
        private readonly bool hierarchical;
        private string functionName;
        private readonly List<Expression> parameters = new List<Expression>();

        public ExpressionFunction(string value, bool hierarchical)
        {
            // Seeds the builder with the function name; Expression then pushes the characters from
            // '(' through the matching ')'.
            Builder = new StringBuilder(value);
            this.hierarchical = hierarchical;
        }

        /// <summary>
        /// For "Copy(Name, 2, 3)" the name is "Copy" and the argument text "Name, 2, 3" yields
        /// three expressions; one unparsable argument makes the whole call fail.
        /// </summary>
        public bool SplitParameters()
        {
            var functionString = Builder.ToString();
            var startParametersBracketIndex = functionString.IndexOf('(');
            var endParameterBracketIndex = functionString.LastIndexOf(')');
            functionName = functionString.Substring(0, startParametersBracketIndex);
            var parametersString = functionString.Substring(startParametersBracketIndex + 1, endParameterBracketIndex - startParametersBracketIndex - 1);

            foreach (var parameterString in SplitParameters(parametersString))
            {
                // The '=' prefix makes each argument parse as a formula, so names, literals and
                // nested calls all work inside it.
                var parameterExpression = new Expression("=" + parameterString, hierarchical);
                var parseResult = parameterExpression.PrepareExpression();
                if (!parseResult)
                    return false;

                parameters.Add(parameterExpression);
            }
            return true;
        }

        /// <summary>
        /// Arguments arrive as computed values, so a literal 'abc' is passed as abc without quotes.
        /// </summary>
        public override string GetValue(Func<string, Expression> expressionSupplier)
        {
            var parametersValues = new string[parameters.Count];
            for (var i = 0; i < parameters.Count; i++)
            {
                parametersValues[i] = parameters[i].Calculate(expressionSupplier);
            }

            return Functions.InvokeFunction(functionName, parametersValues);
        }

        /// <summary>
        /// Cuts at commas at bracket depth 0 outside apostrophes; a doubled apostrophe toggles
        /// twice and so stays inside. An empty list still yields one empty string.
        /// </summary>
        private string[] SplitParameters(string parametersString)
        {
            var level = 0;
            var isInApostrophes = false;
            var expressions = new List<string>();
            var stringBuilder = new StringBuilder();

            foreach (var c in parametersString)
            {
                if (c == ',' && level == 0 && !isInApostrophes)
                {
                    expressions.Add(stringBuilder.ToString());
                    stringBuilder = new StringBuilder();
                    continue;
                }

                stringBuilder.Append(c);
                if (c == '(')
                {
                    ++level;
                }
                if (c == ')')
                {
                    --level;
                }
                if (c == '\'')
                {
                    isInApostrophes = !isInApostrophes;
                }
            }
            expressions.Add(stringBuilder.ToString());
            return expressions.ToArray();
        }
    }
}
