/*
 * A local component info that shows every parameter, with no private names filtered out.
 */
using System;
using System.Collections.Generic;

using RT_IntegratedLibrary;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    internal class DatabaseComponentInfo : LocalComponentInfo
    {
        public DatabaseComponentInfo(LibraryRelatedDetails libraryDetails, ILibraryComponentData component) :
            base(libraryDetails, component)
        {
        }

        protected override IDictionary<string, string> GetDisplayedParametersByNameMap(IEnumerable<KeyValuePair<string, string>> parameters)
        {
            // Keys are compared case-insensitively, so "Value"="10k" followed by "VALUE"="4k7"
            // leaves one entry. That entry keeps the key "Value" and takes the later value "4k7".
            var parametersByNameMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var keyValuePair in parameters)
            {
                parametersByNameMap[keyValuePair.Key] = keyValuePair.Value;
            }

            return parametersByNameMap;
        }
    }
}
