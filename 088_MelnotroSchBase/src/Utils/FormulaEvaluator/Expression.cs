/*
 * Parses one formula string into typed elements and later computes its value. PrepareExpression
 * must run first. It either tokenizes the text after '=' through SplitExpression into literals,
 * variables, delimiter runs and function calls, or stores a non-formula value as the finished
 * result. Calculate asks each element for its value through the supplier delegate, which maps
 * names to other Expression objects. It joins those values into one expression text, hands that to
 * FormulaEvaluator.CalculateFormula and caches the result. cycleGuard turns a loop of references
 * between expressions into an ArgumentException.
 */
using Melnotro.Sch.Base.Utils;
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.Base.Utils.FormulaEvaluator
{
    public class Expression
    {
        /// <summary>
        /// Characters kept inside a variable name even though they are not letters or digits, so
        /// "a_b.c" or "#32" stays one variable; every other non-alphanumeric character is a
        /// delimiter.
        /// </summary>
        private static readonly List<char> NonDelimiters = new List<char> { '.', ',', '_', '%', '#' };

        private readonly bool hierarchical;
        private readonly string rawExpression;
        /// <summary>
        /// Elements in source order; Calculate concatenates their values in this order.
        /// </summary>
        private readonly List<ExpressionElement> expressionElements = new List<ExpressionElement>();

        /// <summary>
        /// Cached result; null means "not yet calculated" unless the flag below says the raw value
        /// itself was null.
        /// </summary>
        private string calculatedExpression;
        /// <summary>
        /// Set only for a null raw value, so Calculate returns null instead of trying to parse it.
        /// </summary>
        private bool useCalculatedExpressionAsNull;
        /// <summary>
        /// True only while Calculate runs on this instance; a nested call that reaches it again
        /// means a reference loop.
        /// </summary>
        private bool cycleGuard;

        public Expression(string rawExpression, bool hierarchical)
        {
            this.rawExpression = rawExpression;
            this.hierarchical = hierarchical;
        }

        /// <summary>
        /// Returns false only when tokenizing fails; FormulaEvaluator.Add then drops the entry. A
        /// plain value becomes the final result, so Calculate returns it unchanged.
        /// </summary>
        public bool PrepareExpression()
        {
            if (FormulasUtils.IsFormulaString(rawExpression))
            {
                return SplitExpression(rawExpression.Substring(1));
            }
            else
            {
                if (rawExpression == null)
                {
                    useCalculatedExpressionAsNull = true;
                }
                calculatedExpression = rawExpression;
                return true;
            }
        }

        /// <summary>
        /// The supplier resolves a name to another entry's Expression, or returns null; each
        /// referenced Expression computes and caches its own value on first use.
        /// </summary>
        public string Calculate(Func<string, Expression> expressionSupplier)
        {
            if (cycleGuard)
            {
                throw new ArgumentException("Parameter value has a recursive reference");
            }
            cycleGuard = true;
            if (calculatedExpression == null && !useCalculatedExpressionAsNull)
            {
                // Empty string serves as the accumulator for the element values appended below.
                calculatedExpression = string.Empty;

                // The whole text after '=' is first tried as a single name, so "=Width" forwards
                // to the entry Width, while "=Width + 1" finds no entry and falls through to the
                // elements.
                Expression forwardExpression = expressionSupplier(rawExpression.Substring(1));

                if (forwardExpression != null)
                {
                    string value = forwardExpression.Calculate(expressionSupplier) ?? string.Empty;
                    // The forwarded value is quoted as a string literal with inner apostrophes
                    // doubled, so a value of 5 becomes '5' and computes back to 5.
                    calculatedExpression = "'" + ExpressionElement.EscapeApostrophe(value) + "'";
                }
                else
                {
                    // Elements that yield null, such as whitespace-only delimiter runs, add
                    // nothing.
                    foreach (var element in expressionElements)
                    {
                        var elementValue = element.GetValue(expressionSupplier);
                        if (elementValue != null)
                        {
                            calculatedExpression += elementValue;
                        }
                    }
                }

                // If computing fails, CalculateFormula returns its input, so the cached value is
                // the joined text with a leading '='.
                calculatedExpression = FormulaEvaluator.CalculateFormula("=" + calculatedExpression);
            }
            cycleGuard = false;
            return calculatedExpression;
        }

        public string GetRawExpression()
        {
            return rawExpression;
        }

        /// <summary>
        /// Single-pass tokenizer with two modes: outside quotes it groups runs of name characters
        /// and runs of delimiters and cuts out function calls; inside apostrophes or double quotes
        /// it copies characters until the closing mark.
        /// </summary>
        private bool SplitExpression(string expression)
        {
            if (expression == null)
            {
                return false;
            }
            ExpressionElement expressionElement = null;
            bool isApostropheMode = false;
            bool isQuotesMode = false;
            for (var i = 0; i < expression.Length; ++i)
            {
                var c = expression[i];
                if (!isApostropheMode && !isQuotesMode)
                {
                    // A '(' right after a variable whose text is a supported function name starts
                    // a call; any other '(' is treated as a delimiter.
                    if (IsFunction(c, expressionElement))
                    {
                        if (expressionElement is ExpressionVariable functionName)
                        {
                            var function = new ExpressionFunction(functionName.Value, hierarchical);
                            // Starts at 1 for the '(' already held in c, so the loop ends on the
                            // ')' that matches it, e.g. "Pos('a',Copy(x,1,2))" ends on the final
                            // ')'.
                            var bracketsBalance = 1;
                            expressionElement = null;
                            while (c != ')' || bracketsBalance > 0)
                            {
                                function.PushChar(c);
                                // Text ending before the matching ')' makes the whole parse fail.
                                if (i >= expression.Length - 1)
                                {
                                    return false;
                                }
                                c = expression[++i];
                                if (c == '(')
                                {
                                    ++bracketsBalance;
                                }
                                else if (c == ')')
                                {
                                    --bracketsBalance;
                                }
                            }
                            // The closing ')' is stored too, because SplitParameters locates the
                            // argument list by the last ')'.
                            function.PushChar(c);
                            if (!function.SplitParameters())
                            { 
                                return false;
                            }
                            expressionElements.Add(function);
                        }
                    }
                    else
                    {
                        // An apostrophe starts a string literal that keeps its quotes, ending any
                        // open element first.
                        if (c == '\'')
                        {
                            if (expressionElement != null)
                            {
                                expressionElements.Add(expressionElement);
                            }
                            expressionElement = new ExpressionElement();
                            expressionElement.PushChar(c);
                            isApostropheMode = true;
                        }
                        else if (c == '"')
                        {
                            if (expressionElement != null)
                            {
                                expressionElements.Add(expressionElement);
                            }
                            // Double quotes let a name contain any characters; the quote marks
                            // themselves are not stored.
                            expressionElement = new ExpressionVariable(hierarchical);
                            isQuotesMode = true;
                        }
                        else if (!IsDelimiter(c))
                        {
                            // A name character closes a pending literal or delimiter run and then
                            // extends the current variable.
                            if (expressionElement != null && !(expressionElement is ExpressionVariable))
                            {
                                expressionElements.Add(expressionElement);
                                expressionElement = null;
                            }
                            if (expressionElement == null)
                            {
                                expressionElement = new ExpressionVariable(hierarchical);
                            }
                            expressionElement.PushChar(c);
                        }
                        else
                        {
                            // A delimiter closes a pending variable or literal and extends the
                            // current delimiter run.
                            if (expressionElement != null && !(expressionElement is ExpressionConstant))
                            {
                                expressionElements.Add(expressionElement);
                                expressionElement = null;
                            }
                            if (expressionElement == null)
                            {
                                expressionElement = new ExpressionConstant();
                            }
                            expressionElement.PushChar(c);
                        }
                    }
                }
                else
                {
                    if (c == '\'' && isApostropheMode)
                    {
                        // An apostrophe inside a literal counts as part of the text when another
                        // apostrophe follows before any delimiter; otherwise it closes the
                        // literal.
                        if (IsInsideApostrophes(expression, i + 1))
                        {
                            if (expressionElement == null)
                            {
                                return false;
                            }
                            expressionElement.PushChar(c);
                        }
                        else
                        {
                            isApostropheMode = false;
                            expressionElement.PushChar(c);
                            expressionElements.Add(expressionElement);
                            expressionElement = null;
                        }
                    }
                    else if (c == '\'')
                    {
                        if (expressionElement != null)
                        {
                            expressionElements.Add(expressionElement);
                        }
                        expressionElement = new ExpressionElement();
                        expressionElement.PushChar(c);
                        isApostropheMode = true;
                    }
                    else if (c == '"' && isQuotesMode && !isApostropheMode)
                    {
                        expressionElements.Add(expressionElement);
                        isQuotesMode = false;
                        expressionElement = null;
                    }
                    else
                    {
                        if (expressionElement == null)
                        {
                            return false;
                        }
                        expressionElement.PushChar(c);
                    }
                }
            }
            // Flushes the element still open when the text ends.
            if (expressionElement != null)
            {
                expressionElements.Add(expressionElement);
            }
            return true;
        }

        /// <summary>
        /// Letters, digits and the characters in NonDelimiters are name characters; everything
        /// else, including spaces, is a delimiter.
        /// </summary>
        private bool IsDelimiter(char c)
        {
            if (NonDelimiters.Contains(c))
            {
                return false;
            }
            return !char.IsLetterOrDigit(c);
        }

        private bool IsFunction(char c, ExpressionElement element)
        {
            if (c == '(')
            {
                if (element is ExpressionVariable variable)
                {
                    return Functions.IsSupportedFunction(variable.Value);
                }
            }
            return false;
        }

        /// <summary>
        /// Scans ahead from startIndex: finding an apostrophe first returns true, and a delimiter
        /// other than whitespace first returns false. For "'it's' + x", the apostrophe after "it"
        /// sees "s'" and stays inside, while the last one sees " +" and closes.
        /// </summary>
        private bool IsInsideApostrophes(string expression, int startIndex)
        {
            for (var i = startIndex; i < expression.Length; ++i)
            {
                if (expression[i] == '\'')
                {
                    return true;
                }
                if (!char.IsWhiteSpace(expression[i]) && IsDelimiter(expression[i]))
                {
                    return false;
                }
            }
            return false;
        }
    }
}
