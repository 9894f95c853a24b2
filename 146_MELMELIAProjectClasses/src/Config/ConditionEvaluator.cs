/*
 * Validates and evaluates a variable's condition, which names another variable whose integer value
 * decides the result. Parse runs checks in a fixed order: empty text, validity, self-reference,
 * existence, then integer type. Any failure throws ConditionParseException and leaves the
 * condition's ContainsError flag set. On success it looks up the referenced variable's current
 * value and returns a closure. Validate throws that closure away, while Evaluate calls it.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses.Config
{
    /// <summary>
    /// Base for failures raised here; ConditionParseException derives from it, so one catch handles
    /// both.
    /// </summary>
    [Serializable]
    public class ConditionEvaluationException : Exception
    {
        public ConditionEvaluationException()
        {
        }

        public ConditionEvaluationException(string message)
            : base(message)
        {
        }

        public ConditionEvaluationException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor that pairs with the [Serializable] attribute.
        /// </summary>
        protected ConditionEvaluationException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    [Serializable]
    public class ConditionParseException : ConditionEvaluationException
    {
        public ConditionParseException()
        {
        }

        public ConditionParseException(string message)
            : base(message)
        {
        }

        public ConditionParseException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected ConditionParseException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// This class is used for evaluating the condition expression for a variable
    /// It notes if a value references a variable that doesn't exist
    /// or if a variable is conditional on itself
    /// This class is useful in the variable drop-down menus where variables can't be naiively iterated over
    /// </summary>
    public class ConditionEvaluator
    {
        private readonly StringKeyCollection<Variable> m_variables;
        /// <summary>
        /// Current values by variable name; the reference passed in is stored as given, so the
        /// caller's collection is the one consulted.
        /// </summary>
        private readonly StringKeyCollection<ConfigValue> m_values;
        public ConditionEvaluator(IEnumerable<Variable> variables)
            : this(variables, new StringKeyCollection<ConfigValue>())
        {
        }

        public ConditionEvaluator(IEnumerable<Variable> variables, StringKeyCollection<ConfigValue> values)
        {
            m_variables = new StringKeyCollection<Variable>(variables);
            m_values = values;
        }

        /// <summary>
        /// Parses the conditional statement
        /// </summary>
        /// <param name="varName">Variable to be set by this condition</param>
        /// <param name="condition">The condition</param>
        public void Validate(string varName, Condition condition)
        {
            // Only the exceptions matter here; the returned closure is not used.
            Parse(varName, condition);
        }

        /// <summary>
        /// Parses the conditional statement and evaluates it
        /// </summary>
        /// <param name="varName">Variable to be set by this condition</param>
        /// <param name="condition">The condition</param>
        public bool Evaluate(string varName, Condition condition)
        {
            Func<bool> parsed = Parse(varName, condition);

            return parsed();
        }

        private Func<bool> Parse(string varName, Condition condition)
        {
            if (varName == null || condition == null)
            {
                // Thrown without a parameter name, so the message does not say which argument was
                // null.
                throw new ArgumentNullException();
            }

            // Whitespace-only text trims to empty and counts as no condition.
            string acond = condition.Text.Trim();

            if (acond.Length == 0)
            {
                // An empty condition always holds and leaves ContainsError unchanged.
                return () => true;
            }

            condition.ContainsError = true;

            if (!condition.IsValid)
            {
                throw new ConditionParseException(String.Format("Invalid condition for {0}: '{1}'", varName, condition));
            }

            // For example, variable "A" whose condition names "A" is rejected.
            if (condition.Name == varName)
            {
                throw new ConditionParseException(String.Format("Variable {0} is conditional on itself", varName));
            }

            if (!m_variables.TryGetValue(condition.Name, out Variable lvar))
            {
                throw new ConditionParseException(String.Format("Variable \"{0}\" in condition for {1} not found", condition.Name, varName));
            }

            // Compares object identity, so only the exact Integer instance counts as numeric.
            if (!ReferenceEquals(lvar.Type.BaseType, VariableType.Integer))
            {
                throw new ConditionParseException(String.Format("Variable \"{0}\" in condition for {1} is non-numeric", condition.Name, varName));
            }

            condition.ContainsError = false;

            // The value is read here, at parse time, and captured; the closure does not see later
            // changes to m_values.
            bool? value = CheckValue(condition.Name);
            if (value.HasValue)
            {
                // Nonzero gives true; inverted, it gives false. Zero gives false; inverted, it
                // gives true.
                if (condition.Inverted)
                {
                    return () => value == false;
                }
                else
                {
                    return () => value == true;
                }
            }
            else
            {
                // A missing value makes the condition false, even when inverted.
                return () => false;
            }
        }

        private bool? CheckValue(string varName)
        {
            // Null from this lookup yields null below, which Parse treats as unset.
            ConfigValue value = m_values[varName];
            if (value == null)
            {
                return null;
            }

            var ivalue = value as IntegerConfigValue;
            // Parse has already required an integer variable, so a non-integer value breaks that
            // expectation.
            System.Diagnostics.Trace.Assert(ivalue != null);

            return !ivalue.IsZero;
        }
    }
}
