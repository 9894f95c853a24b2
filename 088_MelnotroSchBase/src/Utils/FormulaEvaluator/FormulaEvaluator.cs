/*
 * Holds named values, some of them formulas starting with '=', and evaluates them all. Add parses
 * each value into an Expression keyed by name. Evaluate calculates every entry, letting formulas
 * refer to other entries through SupplyNode, and maps failures to an error marker or the raw text.
 * CalculateFormula hands the joined expression text to DataTable.Compute.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Data;

namespace Melnotro.Sch.Base.Utils.FormulaEvaluator
{
    public class FormulaEvaluator
    {
        /// <summary>
        /// Result reported when a token starting with a digit is not a number.
        /// </summary>
        private const string NA_Value = "#NAME?";
        /// <summary>
        /// One DataTable shared by all instances, used only for its Compute method.
        /// </summary>
        private static readonly DataTable dataTable = new DataTable();

        private readonly bool hierarchical;
        /// <summary>
        /// Names compare case-insensitively, so "Width" and "WIDTH" are one entry and formulas can
        /// reference either spelling.
        /// </summary>
        private readonly Dictionary<string, Expression> expressions =
            new Dictionary<string, Expression>(System.StringComparer.InvariantCultureIgnoreCase);

        public FormulaEvaluator(bool hierarchical)
        {
            this.hierarchical = hierarchical;
        }

        /// <summary>
        /// Empty names and values that fail to parse are ignored; a repeated name replaces the
        /// earlier entry.
        /// </summary>
        public void Add(string name, string value)
        {
            if (string.IsNullOrEmpty(name))
                return;
            var expression = new Expression(value, hierarchical);
            if (expression.PrepareExpression())
            {
                expressions[name] = expression;
            }
        }

        /// <summary>
        /// Each entry is computed at most once thanks to Expression's cache, even when several
        /// formulas reference it.
        /// </summary>
        public Dictionary<string, string> Evaluate()
        {
            var results = new Dictionary<string, string>();
            foreach (var expression in expressions)
            {
                try
                {
                    results[expression.Key] = expression.Value.Calculate(SupplyNode);
                }
                catch (InvalidExpressionException)
                {
                    results[expression.Key] = NA_Value;
                }
                catch (Exception ex) when (ex is ArgumentException || ex is FormatException)
                {
                    // Reference loops, bad function arguments (including out-of-range Copy) and
                    // number parse errors keep the unevaluated raw text and are logged.
                    results[expression.Key] = expression.Value.GetRawExpression();
                    LogManager.GetCurrentClassLogger().Error("Evaluating formulas", ex);
                }
            }
            return results;
        }

        /// <summary>
        /// Expects a leading '=' and strips one character; if Compute throws or returns null, the
        /// input comes back unchanged with its '='.
        /// </summary>
        public static string CalculateFormula(string formula)
        {
            string result;
            try
            {
                result = dataTable.Compute(formula.Substring(1), string.Empty)?.ToString();
            }
            catch
            {
                result = null;
            }
            return result ?? formula;
        }

        /// <summary>
        /// Resolver given to Expression.Calculate; it returns null for unknown names so the caller
        /// falls back to other rules.
        /// </summary>
        private Expression SupplyNode(string parameterName)
        {
            Expression expression;
            if (expressions.TryGetValue(parameterName, out expression))
            {
                return expression;
            }
            return null;
        }
    }
}
