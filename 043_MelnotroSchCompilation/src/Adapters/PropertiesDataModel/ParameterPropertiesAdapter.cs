/*
 * Wraps one net parameter for display, holding its underlying schematic parameter, a display name
 * and value, and possibly an editable parameter set. The set is kept only when the parameter came
 * from a directive that lies in no blanket and has exactly one connection. Without that set the
 * parameter reports itself read-only. Rule parameters have their name and body split out of the
 * value, and class parameters get readable names.
 */
using Melnotro.Sch.Compilation.AdaptersUtils;
using RT_PropertiesDataModel;
using Rt_Schematic;
using System;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Compilation.Adapters.PropertiesDataModel
{
    public class ParameterPropertiesAdapter : IParameterProperties
    {
        private readonly string name;
        private readonly string value;
        private readonly ISch_Parameter parameter;
        private readonly ISch_ParameterSet parameterSet;

        public ParameterPropertiesAdapter(ParameterAdapter baseParameter)
        {
            parameter = baseParameter.Parameter.ParameterData?.GetOwner() as ISch_Parameter;

            var originalOwnerNetItem = baseParameter.OriginalOwnerObject as NetItemDirectiveAdapter;
            if (originalOwnerNetItem is {DirectiveObject: var directiveObject} && directiveObject.GetBlanketsIds().Count == 0 && directiveObject.GetConnectionsIds().Count == 1)
            {
                parameterSet = directiveObject.SchData?.GetOwner() as ISch_ParameterSet;
            }

            var parameterName = baseParameter.DM_Name() ?? string.Empty;
            var parameterValue = baseParameter.DM_Value() ?? string.Empty;
            
            // A rule value "Name [body]" is split into the text before the first '[' with trailing
            // spaces trimmed, and the text up to the next ']'. For example, "Width [Min=10]" gives
            // name "Width" and value "Min=10". Without both brackets the name stays as given and
            // the value is unchanged.
            if ("Rule".Equals(parameterName, StringComparison.OrdinalIgnoreCase))
            {
                var openingBracketIndex = parameterValue.IndexOf('[');
                var closingBracketIndex = parameterValue.IndexOf(']', openingBracketIndex + 1);

                if (openingBracketIndex != -1 && closingBracketIndex != -1)
                {
                    parameterName = parameterValue.Substring(0, openingBracketIndex).TrimEnd();
                    parameterValue = parameterValue.Substring(openingBracketIndex + 1,
                        closingBracketIndex - openingBracketIndex - 1);
                }
            }
            else if ("ClassName".Equals(parameterName, StringComparison.OrdinalIgnoreCase))
            {
                parameterName = "Net Class Name";
            }
            else if ("DifferentialPairClassName".Equals(parameterName, StringComparison.OrdinalIgnoreCase))
            {
                parameterName = "Diff. Pair Net Class Name";
            }
            
            name = parameterName;
            value = parameterValue;
        }

        public string GetName() => name;

        public string GetValue() => value;

        public object GetParameter() => parameter;

        /// <summary>
        /// The parameter is read-only whenever the constructor found no qualifying directive
        /// parameter set.
        /// </summary>
        public bool IsReadOnly() => parameterSet == null;

        public object GetParameterSet() => parameterSet;
    }
}
