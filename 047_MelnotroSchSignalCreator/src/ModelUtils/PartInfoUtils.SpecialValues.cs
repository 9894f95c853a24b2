using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Utils;

namespace Melnotro.Sch.SignalCreator.ModelUtils
{
    public static partial class PartInfoUtils
    {
        /// <summary>
        /// Resolves a formula value that names another parameter ("=Name"): first from the part's
        /// other parameters, then from the system parameters. Returns false when the name is not
        /// found or refers to the parameter itself.
        /// </summary>
        private static bool TryToFillSpecialValue(PartInfo partInfo, ParameterInfo collectedParameterWithSpecialValue,
            ParametersProvider parametersProvider)
        {
            string referencedName = collectedParameterWithSpecialValue.Value.Substring(1).Unquote();
            string value;
            string rawValue;

            if (parametersProvider.Map.TryGetValue(referencedName, out ParameterInfo referencedParameter)
                && !ReferenceEquals(referencedParameter, collectedParameterWithSpecialValue))
            {
                value = referencedParameter.Value;
                rawValue = referencedParameter.RawValue;
            }
            else if (TryToFindInSystemParameters(referencedName, partInfo, out value))
            {
                rawValue = value;
            }
            else
            {
                return false;
            }

            return TryToFillSpecialValueIfParameterIsValid(collectedParameterWithSpecialValue, collectedParameterWithSpecialValue.Name,
                value, rawValue, partInfo.HierarchyPath, out _);
        }
    }
}
