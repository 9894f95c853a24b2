/*
 * Table of string functions callable in formulas, keyed case-insensitively by name. Expression
 * checks IsSupportedFunction while tokenizing, and ExpressionFunction later calls InvokeFunction
 * with already computed argument values. Wrong argument counts throw ArgumentException, which
 * FormulaEvaluator.Evaluate turns into the raw formula text.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Interfaces.Core;
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.Base.Utils.FormulaEvaluator
{
    public static class Functions
    {
        private static readonly Dictionary<string, Func<string[], string>> FunctionsImplementation =
            new Dictionary<string, Func<string[], string>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "Copy", (parameters) =>
                    {
                        if (parameters.Length != 3) throw new ArgumentException("Function 'Copy' requires 3 parameters");
                        // The start index is 1-based: Copy('abcdef', 2, 3) takes Substring(1, 3),
                        // giving 'bcd', returned quoted as a string literal.
                        var paramIndex = int.Parse(parameters[1]);
                        var paramSize = int.Parse(parameters[2]);
                        return "'" + parameters[0].Substring(paramIndex - 1, paramSize) + "'";
                    }
                },
                {
                    "Length", (parameters) =>
                    {
                        if (parameters.Length != 1) throw new ArgumentException("Function 'Length' requires 1 parameters");
                        // Returns the character count unquoted, so it enters the outer formula as
                        // a number.
                        return parameters[0].Length.ToString();
                    }
                },
                {
                    "Pos", (parameters) =>
                    {
                        if (parameters.Length != 2)  throw new ArgumentException("Function 'Pos' requires 2 parameters");
                        // Position of the first argument inside the second, 1-based and ordinal,
                        // with 0 when absent: Pos('c', 'abc') gives 3.
                        return (parameters[1].IndexOf(parameters[0], StringComparison.Ordinal) + 1).ToString();
                    }
                }
            };

        public static bool IsSupportedFunction(string name)
        {
            return FunctionsImplementation.ContainsKey(name);
        }

        /// <summary>
        /// The name must be supported; the dictionary indexer throws for an unknown key.
        /// </summary>
        public static string InvokeFunction(string name, string[] parameters)
        {
            return FunctionsImplementation[name](parameters);
        }
    }
}
