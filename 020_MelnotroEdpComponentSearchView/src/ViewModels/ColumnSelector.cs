/*
 * Collects a name-to-parameter-id pair for every component parameter with a non-empty name and
 * value, keeping the first id seen for each name. GetColumnNames puts fields that match the given
 * default columns first, with the column's ParamName as the value, then adds the remaining
 * component fields.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ColumnSelector
    {
        public IReadOnlyDictionary<string, string> GetColumnNames(IEnumerable<ColumnViewModel> defaultColumns,
            IEnumerable<ComponentViewModel> components)
        {
            IDictionary<string, string> componentFields = GetFields(components);
            // A default column is kept only if some component has that field; ToDictionary throws
            // if two such columns share a header.
            IDictionary<string, string> defaultColumnsFields = defaultColumns.Where(defaultColumn =>
                    componentFields.Any(m => m.Key == defaultColumn.Header))
                .ToDictionary(m => m.Header, m => m.ParamName);
            var result = componentFields.Where(c => !defaultColumnsFields.ContainsKey(c.Key))
                .ToDictionary(c => c.Key, c => c.Value);

            // The keys of the two parts never overlap, so the union just concatenates them into
            // one dictionary.
            return defaultColumnsFields.Union(result).ToDictionary(m => m.Key, m => m.Value);
        }


        private IDictionary<string, string> GetFields(IEnumerable<ComponentViewModel> items)
        {
            var fieldsNames = new Dictionary<string, string>();
            foreach (var model in items)
            {
                foreach (var parameter in model.ComponentParameters)
                {
                    string name = parameter.Name;
                    // A parameter with an empty value adds no field; for repeated names the first
                    // id wins.
                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(parameter.Value) &&
                        !fieldsNames.ContainsKey(name))
                    {
                        fieldsNames[name] = parameter.Id;
                    }
                }
            }

            return fieldsNames;
        }
    }
}
