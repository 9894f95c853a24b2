/*
 * Gathers the integer constants used by generated code and emits a C# class with one static
 * readonly IntValue field per distinct value. LiteralValues.Get records a value and returns a
 * reference to its field. GenerateText sorts the recorded values and fills a text template. Every
 * Get call must come before GenerateText, or its field will be missing.
 */
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;

namespace MELMELIA.XJEase.Compilation
{
    // Template to create the "Literal" class with integer constants for generated code.
    internal class LiteralsTemplate : TextTemplate
    {
        private readonly IEnumerable<UInt64> m_values;

        public string Namespace { get; set; }
        public string ClassName { get; set; }

        public LiteralsTemplate(IEnumerable<UInt64> values) : base(Properties.Resources.Literals)
        {
            m_values = values;

            // Template placeholders are written as {{name}}, matching the keys returned by
            // GetParameters.
            PlaceholderStart = "{{";
            PlaceholderEnd = "}}";
        }

        protected override Dictionary<string, string> GetParameters()
        {
            return new Dictionary<string, string>
            {
                { "namespace", Namespace },
                { "className", ClassName },
                { "fields", GenerateFields() }
            };
        }

        private string GenerateFields()
        {
            return m_values
                .Select((v) => GenerateField(v))
                .ToArray()
                .StringJoin("\r\n");
        }

        private string GenerateField(UInt64 value)
        {
            // For the value 255 this emits: public static readonly IntValue _FF = new
            // IntValue(0xFFuL);
            return $"\t\tpublic static readonly IntValue {LiteralValues.MakeLiteralFieldName(value)} = new IntValue(0x{value:X}uL);";
        }
    }

    internal class LiteralValues
    {
        /// <summary>
        /// A set, so repeated Get calls for the same value yield a single field.
        /// </summary>
        private HashSet<UInt64> m_smallLiterals = new HashSet<UInt64>();

        public LiteralValues()
        {
        }

        public CodeExpression Get(UInt64 value)
        {
            m_smallLiterals.Add(value);
            // The name is qualified with Literal, which matches the ClassName set in GenerateText.
            return new CodeFieldReferenceExpression(null, $"Literal.{MakeLiteralFieldName(value)}");
        }

        public static string MakeLiteralFieldName(UInt64 value)
        {
            // The leading underscore keeps the name a valid identifier: 4096 gives _1000.
            return $"_{value:X}";
        }

        public string GenerateText()
        {
            var template = new LiteralsTemplate(m_smallLiterals.OrderBy(i => i))
            {
                Namespace = "Generated",
                ClassName = "Literal"
            };

            return template.Instantiate();
        }
    }
}
