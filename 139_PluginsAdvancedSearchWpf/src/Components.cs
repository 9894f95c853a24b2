using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Plugins.AdvancedSearch.Wpf.ViewModels;

namespace Plugins.AdvancedSearch.Wpf.Components
{
    /// <summary>
    /// Makes search parameters of the view-model type their parameter type (GUID) maps to, or
    /// else of the default type T.
    /// </summary>
    public class ParameterCreator<T> where T : ParameterViewModelBase, new()
    {
        private readonly IDictionary<string, Type> typesByGuid;

        public ParameterCreator(IDictionary<string, Type> typesByGuid)
        {
            this.typesByGuid = typesByGuid ?? new Dictionary<string, Type>();
        }

        public ParameterViewModelBase Create(string typeGuid, string name)
        {
            var parameter = (ParameterViewModelBase)Activator.CreateInstance(TypeOf(typeGuid));
            parameter.TypeName = typeGuid;
            parameter.Name = name;
            return parameter;
        }

        /// <summary>
        /// Parameters from their JSON list (as saved in a search template).
        /// </summary>
        public IEnumerable<ParameterViewModelBase> Deserialize(string json)
        {
            return JArray.Parse(json).OfType<JObject>()
                .Select(item => (ParameterViewModelBase)item.ToObject(TypeOf((string)item["SearchParameterType"])));
        }

        private Type TypeOf(string typeGuid)
        {
            return typeGuid != null && typesByGuid.TryGetValue(typeGuid, out var type) ? type : typeof(T);
        }
    }
}

namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
    /// <summary>
    /// A text parameter set by name from outside (a navigation link or the host).
    /// </summary>
    public class GenericTextParameterViewModel : ParameterViewModelBase
    {
        public GenericTextParameterViewModel()
        {
            TypeName = VaultExplorer.Common.Utils.Helpers.ParameterTypes.Keys.First();
        }
    }
}
