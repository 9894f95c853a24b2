/*
 * Parses a subcircuit parameter's label string into a display label, a value type and an optional
 * list of allowed values.
 */
using System.Collections.Generic;

using SimModel.Infrastructure;


namespace SimModel.DataModels.ImplementationsData
{
    public class SubcircuitParameter
    {
        private const string BooleanParamKey = "BOOL";
        private const string IntegerParamKey = "INTEGER";
        private const string ListParamKey = "LIST";
        private const char LabelDelimiterKey = ':';
        private const char RangeDelimiterKey = '|';

        /// <summary>
        /// The label string is split on ':' into label, type and range tokens, and the range is
        /// split again on '|'. Example: "Gain:INTEGER:1|2|4" gives Label "Gain", IntegerType and
        /// Range ["1","2","4"]. With no tokens, the label falls back to Name.
        /// </summary>
        public SubcircuitParameter(string name, string labelString)
        {
            Name = name;
            var labelTokens = new List<string>();
            StringUtils.ExtractStrings(new[] { LabelDelimiterKey }, null, labelString, labelTokens);
            Label = labelTokens.Count > 0 ? labelTokens[0] : Name;
            // Float is the default and stays when there is no type token or it is not recognized.
            Type = SubcircuitParameterType.FloatType;
            if (labelTokens.Count > 1)
            {
                TryParseParameterType(labelTokens);
            }

            if (labelTokens.Count > 2)
            {
                Range = new List<string>();
                StringUtils.ExtractStrings(new[] { RangeDelimiterKey }, null, labelTokens[2], Range);
            }
            else
            {
                // Fewer than three tokens means no range, signalled by null rather than an empty
                // list.
                Range = null;
            }
        }

        private void TryParseParameterType(List<string> labelTokens)
        {
            if (StringUtils.StringsEqualIgnoreCase(labelTokens[1], BooleanParamKey))
            {
                Type = SubcircuitParameterType.BooleanType;
            }
            else if (StringUtils.StringsEqualIgnoreCase(labelTokens[1], IntegerParamKey))
            {
                Type = SubcircuitParameterType.IntegerType;
            }
            else if (StringUtils.StringsEqualIgnoreCase(labelTokens[1], ListParamKey))
            {
                // LIST maps to the string type; all three keys are matched ignoring case.
                Type = SubcircuitParameterType.StringType;
            }
        }

        public string Name { get; private set; }

        public string Label { get; private set; }

        public SubcircuitParameterType Type { get; private set; }

        public List<string> Range { get; private set; }
    }
}
