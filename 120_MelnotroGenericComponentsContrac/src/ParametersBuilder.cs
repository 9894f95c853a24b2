/*
 * Builds a comma-separated comment string from a design item id and parameter values. It drops
 * empty values and the component-type entry, and orders the rest by parameter name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.GenericComponents.Contracts
{
    public class ParametersBuilder
    {
        public static string GetCommentValueForGenericComponent(string designItemId,
            IDictionary<string, string> parametersNameValuePairs)
        {
            var commentValue = designItemId;

            foreach (var param in parametersNameValuePairs.Where(p => !string.IsNullOrEmpty(p.Value)).OrderBy(p => p.Key)
                .ToList())
            {
                // Example: id "D1" with A=1, B=2 and Component Type=X gives "D1,1,2". With an
                // empty id, the first value starts the string without a leading comma.
                if (param.Key != Constants.ComponentTypeParameterName)
                    commentValue += $"{(!string.IsNullOrEmpty(commentValue) ? "," + param.Value : param.Value ?? "")}";
            }

            return commentValue;
        }
    }
}
