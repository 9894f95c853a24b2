/*
 * A local component info that hides the parameters named in PrivatParamsIntegratedLib. All other
 * parameters go into a case-insensitive map.
 */
using System;
using System.Collections.Generic;
using RT_IntegratedLibrary;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    internal class SourceComponentInfo : LocalComponentInfo
    {
        public SourceComponentInfo(LibraryRelatedDetails libraryDetails, ILibraryComponentData component) :
            base(libraryDetails, component)
        {
        }

        protected override IDictionary<string, string> GetDisplayedParametersByNameMap(IEnumerable<KeyValuePair<string, string>> parameters)
        {
            var parametersByNameMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var keyValuePair in parameters)
            {
                // Names in PrivatParamsDatabaseLib are not filtered here. Kept keys that differ
                // only in case become one entry, and the later value wins.
                if (!PrivatParamsIntegratedLib.Contains(keyValuePair.Key))
                {
                    parametersByNameMap[keyValuePair.Key] = keyValuePair.Value;
                }
            }

            return parametersByNameMap;
        }
    }
}
