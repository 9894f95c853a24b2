/*
 * Turns a filter string into a list of clauses and tests list items against them. Setting
 * FilterExpression runs the lexer, which splits the text into tokens on unquoted spaces. A state
 * machine then reads each property-operation-value triple, joined by AND, into a FilterClause.
 * Each clause resolves its property through TypeDescriptor, picks an operation from a fixed table
 * and converts the value text to the property's type once, at parse time. IsItemIncludedByFilter
 * then requires every clause to match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using MELMELIA.Common;

namespace MELMELIA.Controls.Lists
{
    /// <summary>
    /// Processes filter expressions provided by XJBindingListView. Contains lexing and parsing code to allow items to be filtered
    /// based on a basic grammar (example: "property1 = &quot;my value containing a space&quot; AND property2 contains SubString").
    /// </summary>
    /// <typeparam name="TListItem">The type of the items being filtered.</typeparam>
    internal class XJBindingListViewFilter<TListItem> where TListItem : class
    {
        private string m_filterExpression;

        private const string FilterExpressionANDOperator = "AND";

        private List<FilterClause> m_filterClauses = new List<FilterClause>();

        public string FilterExpression
        {
            get { return m_filterExpression; }
            set
            {
                if (m_filterExpression != value)
                {
                    // Parsing runs before the text is stored, and the clauses are replaced only
                    // once parsing succeeds, so a parse or conversion exception leaves the
                    // previous filter fully in effect. Null is parsed as an empty string.
                    ParseFilterExpression(value ?? string.Empty);
                    m_filterExpression = value;
                }
            }
        }

        /// <summary>
        /// Clauses are combined with AND, and checking stops at the first clause that fails. With
        /// no clauses, as for an empty expression, every item is included.
        /// </summary>
        public bool IsItemIncludedByFilter(TListItem item)
        {
            var result = true;
            foreach (FilterClause clause in m_filterClauses)
            {
                result &= clause.IsMatch(item);
                if (!result) break;
            }
            return result;
        }

        private void ParseFilterExpression(string filterExpression)
        {
            var tokens = LexFilterExpression(filterExpression);

            string propertyName = null;
            string operation = null;
            var filterClauses = new List<FilterClause>();

            // Reads tokens in groups of three (property, operation, value), with an AND token
            // between groups; for example, 'Name = Bob AND Age = 3' yields two clauses.
            var parseState = ParseState.AwaitPropertyName;
            foreach (string token in tokens)
            {
                switch (parseState)
                {
                    case ParseState.AwaitPropertyName:
                    // RequirePropertyName acts like AwaitPropertyName here but is not an accepted
                    // end state, so a trailing AND is rejected.
                    case ParseState.RequirePropertyName:
                        propertyName = token;
                        parseState = ParseState.AwaitOperation;
                        break;
                    case ParseState.AwaitOperation:
                        operation = token;
                        parseState = ParseState.AwaitValue;
                        break;
                    case ParseState.AwaitValue:
                        filterClauses.Add(FilterClause.BuildFilterClause(propertyName, operation, token));
                        propertyName = null;
                        operation = null;
                        parseState = ParseState.AwaitContinuationOrEol;
                        break;
                    case ParseState.AwaitContinuationOrEol:
                        // The keyword is compared case-sensitively, so 'and' is rejected.
                        if (token != FilterExpressionANDOperator) throw new ParseException("Missing AND keyword in filter expression.");
                        parseState = ParseState.RequirePropertyName;
                        break;
                }
            }

            // Ending is valid only before any token or right after a value; ending after a
            // property name, an operation or AND throws.
            switch (parseState)
            {
                case ParseState.AwaitPropertyName:
                case ParseState.AwaitContinuationOrEol:
                    m_filterClauses = filterClauses;
                    break;
                default:
                    throw new ParseException("Unexpected end of filter expression.");
            }
        }

        /// <summary>
        /// Splits on spaces outside double quotes, drops the quotes themselves and makes the
        /// character after a backslash literal. For example, the input Note contains "a b" gives
        /// the tokens Note, contains and a b, and the input x\"y gives x"y.
        /// </summary>
        protected IEnumerable<string> LexFilterExpression(string filterString)
        {
            StringBuilder tokenBuilder = new StringBuilder();
            bool insideDoubleQuotes = false;
            bool insideToken = false;
            bool escapedNextCharacter = false;

            foreach (char character in filterString)
            {
                switch (character)
                {
                    case ' ':
                        if (insideDoubleQuotes)
                        {
                            tokenBuilder.Append(character);
                        }
                        else if (insideToken)
                        {
                            yield return tokenBuilder.ToString();
                            tokenBuilder.Clear();
                            insideToken = false;
                        }
                        break;
                    // A quote also marks a token as started, so an empty pair of quotes still
                    // yields an empty token.
                    case '"':
                        if (!escapedNextCharacter)
                        {
                            insideDoubleQuotes = !insideDoubleQuotes;
                            insideToken = true;
                        }
                        else
                        {
                            tokenBuilder.Append(character);
                        }
                        break;
                    case '\\':
                        if (escapedNextCharacter)
                        {
                            tokenBuilder.Append(character);
                        }
                        else
                        {
                            escapedNextCharacter = true;
                            // Skips the reset below so the escape flag survives into the next
                            // character.
                            continue;
                        }
                        break;
                    default:
                        tokenBuilder.Append(character);
                        insideToken = true;
                        break;
                }
                // Any character other than an unescaped backslash clears the escape, so only the
                // very next character is affected; an escaped space outside quotes still ends the
                // token.
                escapedNextCharacter = false;
            }

            if (insideDoubleQuotes) throw new ParseException("Unexpected end of filter expression whilst inside double quotes.");
            // Flushes the last token when the string ends without a trailing space.
            if (insideToken) yield return tokenBuilder.ToString();
        }


        private class FilterClause
        {
            /// <summary>
            /// Operator keys are matched exactly as written, so only '=' and lowercase 'contains'
            /// are recognised.
            /// </summary>
            private static readonly Dictionary<string, IFilterOperation> m_filterOperations = new Dictionary<string, IFilterOperation>
            {
                { "=", new FilterOperatorEquals() },
                { "contains", new FilterOperatorContains() }
            };
            
            private readonly PropertyDescriptor m_property;
            private readonly IFilterOperation m_operation;
            private readonly object m_value;


            public bool IsMatch(object item)
            {
                return m_operation.Perform(item, m_property, m_value);
            }

            /// <summary>
            /// Resolves the property first because both the operation check and the value
            /// conversion depend on its type.
            /// </summary>
            public static FilterClause BuildFilterClause(string propertyName, string operation, string value)
            {
                PropertyDescriptor propertyDescriptor = ProcessPropertyName(propertyName);
                IFilterOperation filterOperation = ProcessOperation(propertyDescriptor, operation);
                object filterValue = ProcessValue(propertyDescriptor, value);
                return new FilterClause(propertyDescriptor, filterOperation, filterValue);
            }

            private FilterClause(PropertyDescriptor propertyDescriptor, IFilterOperation operation, object value)
            {
                m_property = propertyDescriptor;
                m_operation = operation;
                m_value = value;
            }


            private static PropertyDescriptor ProcessPropertyName(string propertyName)
            {
                PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(typeof(TListItem))[propertyName];
                if (propertyDescriptor == null) throw new ParseException("Unknown property '" + propertyName + "' encountered in filter expression.");
                // Requires a converter that accepts strings, since ProcessValue uses it to turn
                // the value token into the property's type.
                if (!TypeDescriptor.GetConverter(propertyDescriptor.PropertyType).CanConvertFrom(typeof(string)))
                {
                    throw new NotSupportedException($"Property '{propertyName}' with unsupported type encountered in filter expression.");
                }
                return propertyDescriptor;
            }

            private static IFilterOperation ProcessOperation(PropertyDescriptor propertyDescriptor, string operation)
            {
                if (!m_filterOperations.ContainsKey(operation)) throw new ParseException("Unknown filter operation '" + operation + "' encountered in filter expression.");
                
                var filterOperation = m_filterOperations[operation];
                if (!filterOperation.IsTypeSupported(propertyDescriptor.PropertyType))
                {
                    throw new ParseException($"The '{operation}' operator cannot be used with a property of " +
                        $"type '{propertyDescriptor.PropertyType}'.");
                }
                return filterOperation;
            }

            private static object ProcessValue(PropertyDescriptor propertyDescriptor, string value)
            {
                try
                {
                    // Only a FormatException is rewrapped with the offending value; other
                    // exceptions from the converter pass through unchanged.
                    return TypeDescriptor.GetConverter(propertyDescriptor.PropertyType).ConvertFromString(value);
                }
                catch (FormatException ex)
                {
                    throw new FormatException($"The value '{value}' in the filter expression cannot be " +
                        $"converted to type '{propertyDescriptor.PropertyType}'.", ex);
                }
            }
        }


        private class FilterOperatorEquals : IFilterOperation
        {
            public bool IsTypeSupported(Type type)
            {
                return true;
            }

            public bool Perform(object item, PropertyDescriptor property, object value)
            {
                if (item == null) return false;
                // Compares the converted value with the property value using object.Equals, so '3'
                // parsed for an int property matches 3.
                return Equals(property.GetValue(item), value);
            }
        }


        private class FilterOperatorContains : IFilterOperation
        {
            public bool IsTypeSupported(Type type)
            {
                return type == typeof(string);
            }

            public bool Perform(object item, PropertyDescriptor property, object value)
            {
                if (item == null) return false;
                // A null property value is treated as empty text, which contains only an empty
                // search value.
                string propertyValue = (string)property.GetValue(item) ?? "";
                // Case is ignored using the current culture's rules.
                return propertyValue.Contains((string)value, StringComparison.CurrentCultureIgnoreCase);
            }
        }


        private interface IFilterOperation
        {
            bool IsTypeSupported(Type type);
            bool Perform(object item, PropertyDescriptor property, object value);
        }

        /// <summary>
        /// RequirePropertyName is entered only after AND, which is what lets the end-of-input check
        /// tell a trailing AND from an empty expression.
        /// </summary>
        private enum ParseState
        {
            AwaitPropertyName,
            AwaitOperation,
            AwaitValue,
            AwaitContinuationOrEol,
            RequirePropertyName
        }
    }
}
