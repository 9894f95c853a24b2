/*
 * Caches filter collections per component type and fetches each on first access through a blocking
 * call into the generic components service. When no service instance exists, the result is an
 * empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.GenericComponents.Contracts;
using Melnotro.GenericComponents.Contracts.Filters;

namespace Melnotro.Sch.DataModel.Utils
{
    public class GenericComponentParametersProvider
    {
        private Dictionary<string, IReadOnlyCollection<Filter>> loadedParameters;

        public GenericComponentParametersProvider()
        {
            loadedParameters = new Dictionary<string, IReadOnlyCollection<Filter>>();
        }

        public IReadOnlyCollection<Filter> this[string key]
        {
            get
            {
                // A key is fetched again while its cached value is missing, null or empty, so
                // types with no filters go back to the service on every access.
                if (!loadedParameters.ContainsKey(key) ||
                    loadedParameters[key] == null ||
                    !loadedParameters[key].Any())
                {
                    LoadParametersForType(key);
                }

                return loadedParameters[key];
            }
        }

        private void LoadParametersForType(string type)
        {
            // Blocks the caller until the task finishes; the task built below completes
            // synchronously, since it only wraps the already-fetched filters.
            loadedParameters[type] = InitParametersFromServer(type).GetAwaiter().GetResult();
        }

        private async Task<IReadOnlyCollection<Filter>> InitParametersFromServer(string componentType)
        {
            var filters = GenericComponentsServiceEntry.Instance?.GetFilters(componentType);
            return await Task.FromResult(filters ?? new List<Filter>());
        }
    }
}
