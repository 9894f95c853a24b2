using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Melnotro.Sdk.DxpAppServer.LocalSearch
{
    /// <summary>
    /// Evaluates a vault filter on records held locally: comparisons "FIELD = 'v'", "&lt;&gt;",
    /// "LIKE 'a%'", "IN ('a','b')", "NOT IN (...)", joined by AND / OR / NOT and parentheses.
    /// Field names and texts compare without regard to case; an empty filter takes every record.
    /// </summary>
    public static class VaultQueryFilter
    {
        public static Func<JObject, bool> Parse(string filter)
        {
            if (string.IsNullOrWhiteSpace(filter))
            {
                return record => true;
            }

            var parser = new Parser(Tokenize(filter));
            var predicate = parser.Expression();
            if (!parser.AtEnd)
            {
                throw new FormatException("Unexpected text in filter: " + filter);
            }

            return predicate;
        }

        /// <summary>The record's value of the field as text; null when absent.</summary>
        public static string FieldText(JObject record, string field)
        {
            var token = record.Properties().FirstOrDefault(p => string.Equals(p.Name, field, StringComparison.OrdinalIgnoreCase))?.Value;
            if (token == null || token.Type == JTokenType.Null)
            {
                return null;
            }

            return token.Type == JTokenType.Date ? ((DateTime)token).ToString("o") : token.ToString();
        }

        private static List<string> Tokenize(string text)
        {
            var tokens = new List<string>();
            for (var i = 0; i < text.Length;)
            {
                var c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '\'')
                {
                    var value = new StringBuilder("'");
                    for (i++; i < text.Length; i++)
                    {
                        if (text[i] == '\'' && i + 1 < text.Length && text[i + 1] == '\'')
                        {
                            value.Append('\'');
                            i++;
                        }
                        else if (text[i] == '\'')
                        {
                            break;
                        }
                        else
                        {
                            value.Append(text[i]);
                        }
                    }

                    i++;
                    tokens.Add(value.ToString());
                }
                else if (c == '<' && i + 1 < text.Length && text[i + 1] == '>' || c == '!' && i + 1 < text.Length && text[i + 1] == '=')
                {
                    tokens.Add("<>");
                    i += 2;
                }
                else if ("(),=".IndexOf(c) >= 0)
                {
                    tokens.Add(c.ToString());
                    i++;
                }
                else
                {
                    var start = i;
                    while (i < text.Length && !char.IsWhiteSpace(text[i]) && "(),=<!'".IndexOf(text[i]) < 0)
                    {
                        i++;
                    }

                    tokens.Add(text.Substring(start, i - start));
                }
            }

            return tokens;
        }

        private class Parser
        {
            private readonly List<string> tokens;
            private int position;

            public Parser(List<string> tokens)
            {
                this.tokens = tokens;
            }

            public bool AtEnd => position >= tokens.Count;

            private string Peek => AtEnd ? null : tokens[position];

            private bool Accept(string token)
            {
                if (!AtEnd && string.Equals(tokens[position], token, StringComparison.OrdinalIgnoreCase))
                {
                    position++;
                    return true;
                }

                return false;
            }

            private string Next()
            {
                if (AtEnd)
                {
                    throw new FormatException("Filter ends too early.");
                }

                return tokens[position++];
            }

            public Func<JObject, bool> Expression()
            {
                var left = And();
                while (Accept("OR"))
                {
                    var l = left;
                    var r = And();
                    left = record => l(record) || r(record);
                }

                return left;
            }

            private Func<JObject, bool> And()
            {
                var left = Unary();
                while (Accept("AND"))
                {
                    var l = left;
                    var r = Unary();
                    left = record => l(record) && r(record);
                }

                return left;
            }

            private Func<JObject, bool> Unary()
            {
                if (Accept("NOT"))
                {
                    var inner = Unary();
                    return record => !inner(record);
                }

                if (Accept("("))
                {
                    var inner = Expression();
                    if (!Accept(")"))
                    {
                        throw new FormatException("Missing ')' in filter.");
                    }

                    return inner;
                }

                return Comparison();
            }

            private Func<JObject, bool> Comparison()
            {
                var field = Next();
                var negate = Accept("NOT");
                Func<string, bool> test;
                if (Accept("IN"))
                {
                    var values = List();
                    test = v => v != null && values.Contains(v, StringComparer.OrdinalIgnoreCase);
                }
                else if (Accept("LIKE"))
                {
                    var pattern = new Regex("^" + Regex.Escape(Value() ?? string.Empty).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    test = v => v != null && pattern.IsMatch(v);
                }
                else if (Accept("="))
                {
                    var value = Value();
                    test = v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase);
                }
                else if (Accept("<>"))
                {
                    var value = Value();
                    test = v => !string.Equals(v, value, StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    throw new FormatException($"No comparison after '{field}' in filter.");
                }

                return record => test(FieldText(record, field)) != negate;
            }

            private List<string> List()
            {
                if (!Accept("("))
                {
                    throw new FormatException("IN takes a list in parentheses.");
                }

                var values = new List<string>();
                if (Accept(")"))
                {
                    return values;
                }

                do
                {
                    values.Add(Value());
                }
                while (Accept(","));

                if (!Accept(")"))
                {
                    throw new FormatException("Missing ')' after IN list.");
                }

                return values;
            }

            private string Value()
            {
                var token = Next();
                if (token.StartsWith("'"))
                {
                    return token.Substring(1);
                }

                return string.Equals(token, "NULL", StringComparison.OrdinalIgnoreCase) ? null : token;
            }
        }
    }
}
