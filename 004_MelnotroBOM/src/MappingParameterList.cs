using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM
{
    /// <summary>
    /// A parameter read and written through a getter and (optionally) a setter, converting to and from the
    /// requested type.
    /// </summary>
    public sealed class ParameterMapping<T> : IParameterMapping
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;

        private ParameterMapping(Func<T> getter, Action<T> setter)
        {
            this.getter = getter;
            this.setter = setter;
        }

        public static IParameterMapping Create(Func<T> getter, Action<T> setter = null)
        {
            return new ParameterMapping<T>(getter, setter);
        }

        public bool IsReadOnly => setter == null;

        public TValue GetValue<TValue>()
        {
            return ConvertFrom<T>.ToType<TValue>(getter());
        }

        public void SetValue<TValue>(TValue value)
        {
            if (setter == null)
                throw new BomException("The parameter is read-only.");
            setter(ConvertFrom<TValue>.ToType<T>(value));
        }
    }

    /// <summary>
    /// Parameters of an object: names that have a mapping are read from and written to the object's properties,
    /// all other names are kept in the underlying parameter list.
    /// </summary>
    public sealed class MappingParameterList : ParameterList
    {
        private readonly IParameterList parameters;
        private readonly List<string> mappedNames = new List<string>();
        private readonly Dictionary<string, IParameterMapping> mappings = new Dictionary<string, IParameterMapping>(StringComparer.OrdinalIgnoreCase);

        public MappingParameterList(IParameterList parameters)
        {
            this.parameters = parameters;
        }

        public void AddMapping(string name, IParameterMapping mapping)
        {
            if (!mappings.ContainsKey(name))
                mappedNames.Add(name);
            mappings[name] = mapping;
        }

        public override IEnumerable<string> Names => mappedNames.Concat(parameters.Names.Where(name => !mappings.ContainsKey(name))).ToList();

        public override int Count => Names.Count();

        public override bool Contains(string name) => name != null && (mappings.ContainsKey(name) || parameters.Contains(name));

        public override bool TryGet(string name, out string value)
        {
            if (name != null && mappings.TryGetValue(name, out var mapping))
            {
                value = mapping.GetValue<string>();
                return true;
            }
            return parameters.TryGet(name, out value);
        }

        public override void Set(string name, string value)
        {
            if (mappings.TryGetValue(name, out var mapping))
                mapping.SetValue(value);
            else
                parameters.Set(name, value);
        }

        /// <summary>Mapped parameters belong to the object and cannot be removed.</summary>
        public override bool Remove(string name)
        {
            return name != null && !mappings.ContainsKey(name) && parameters.Remove(name);
        }

        public override void Clear()
        {
            parameters.Clear();
        }

        public override IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return Names.Select(name => new KeyValuePair<string, string>(name, TryGet(name, out string value) ? value : null)).ToList().GetEnumerator();
        }
    }
}
