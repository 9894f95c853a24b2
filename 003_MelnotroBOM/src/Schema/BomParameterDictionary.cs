using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Schema
{
    /// <summary>
    /// The parameters of a component (or the totals of a schema), by case-insensitive name, in the order added.
    /// </summary>
    internal sealed class BomParameterDictionary : IBomParameterDictionary
    {
        private readonly List<IBomParameter> items = new List<IBomParameter>();
        private readonly Dictionary<string, IBomParameter> byName = new Dictionary<string, IBomParameter>(StringComparer.OrdinalIgnoreCase);

        public BomParameterDictionary()
        {
            Value = new IndexableProperty<string, object>(name => GetValueOrDefault<object>(name), (name, value) => SetValue(name, value));
            StrValue = new IndexableProperty<string, string>(name => GetValueOrDefault<string>(name), (name, value) => SetValue(name, value));
            BoolValue = new IndexableProperty<string, bool>(name => GetValueOrDefault<bool>(name), (name, value) => SetValue(name, value));
            IntValue = new IndexableProperty<string, int>(name => GetValueOrDefault<int>(name), (name, value) => SetValue(name, value));
            FloatValue = new IndexableProperty<string, double>(name => GetValueOrDefault<double>(name), (name, value) => SetValue(name, value));
        }

        public int Count => items.Count;

        public bool IsReadOnly => false;

        public IBomParameter this[string name]
        {
            get
            {
                if (!byName.TryGetValue(name, out var parameter))
                    throw new BomException($"Parameter not found: {name}.");
                return parameter;
            }
            set { Set(value); }
        }

        public ICollection<string> Names => items.Select(p => p.Name).ToList();

        public bool Contains(string name) => name != null && byName.ContainsKey(name);

        public bool Contains(IBomParameter item) => item != null && byName.TryGetValue(item.Name, out var parameter) && ReferenceEquals(parameter, item);

        public bool TryGet(string name, out IBomParameter parameter)
        {
            parameter = null;
            return name != null && byName.TryGetValue(name, out parameter);
        }

        public bool TryGet<T>(string name, out T value)
        {
            if (TryGet(name, out IBomParameter parameter))
            {
                value = parameter.GetValue<T>();
                return true;
            }
            value = default(T);
            return false;
        }

        public IBomParameter Get(string name) => TryGet(name, out IBomParameter parameter) ? parameter : null;

        public T Get<T>(string name, T defaultValue = default(T)) => TryGet(name, out IBomParameter parameter) ? parameter.GetValue(defaultValue) : defaultValue;

        /// <summary>Adds the parameter, replacing one of the same name in its place.</summary>
        public void Set(IBomParameter parameter)
        {
            if (byName.TryGetValue(parameter.Name, out var existing))
                items[items.IndexOf(existing)] = parameter;
            else
                items.Add(parameter);
            byName[parameter.Name] = parameter;
        }

        public void Set<T>(string name, T value, BomParameterSource source = BomParameterSource.BOM, IComparer<IBomParameter> comparer = null)
            => Set(new BomParameter<T>(name, value, source, comparer));

        public void Set<T>(string name, Func<T> valueFactory, BomParameterSource source = BomParameterSource.BOM, IComparer<IBomParameter> comparer = null)
            => Set(new BomParameter<T>(name, valueFactory, source, comparer));

        /// <summary>Adds the parameter unless one of the same name exists; true when added.</summary>
        public bool Add(IBomParameter parameter)
        {
            if (Contains(parameter.Name))
                return false;
            Set(parameter);
            return true;
        }

        void ICollection<IBomParameter>.Add(IBomParameter item) => Add(item);

        public bool Add<T>(string name, T value, BomParameterSource source = BomParameterSource.BOM, IComparer<IBomParameter> comparer = null)
            => !Contains(name) && Add(new BomParameter<T>(name, value, source, comparer));

        public bool Add<T>(string name, Func<T> valueFactory, BomParameterSource source = BomParameterSource.BOM, IComparer<IBomParameter> comparer = null)
            => !Contains(name) && Add(new BomParameter<T>(name, valueFactory, source, comparer));

        public bool AddSystem<T>(string name, T value) => !Contains(name) && Add(new BomSystemParameter<T>(name, value));

        public bool AddSystem<T>(string name, Func<T> valueFactory) => !Contains(name) && Add(new BomSystemParameter<T>(name, valueFactory));

        public bool Remove(string name)
        {
            if (!TryGet(name, out IBomParameter parameter))
                return false;
            items.Remove(parameter);
            byName.Remove(name);
            return true;
        }

        public bool Remove(IBomParameter item) => Contains(item) && Remove(item.Name);

        public void Clear()
        {
            items.Clear();
            byName.Clear();
        }

        public void CopyTo(IBomParameter[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

        public IEnumerator<IBomParameter> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Values by name; reading a missing parameter gives the type's default.</summary>
        public IIndexableProperty<string, object> Value { get; }

        public IIndexableProperty<string, string> StrValue { get; }

        public IIndexableProperty<string, bool> BoolValue { get; }

        public IIndexableProperty<string, int> IntValue { get; }

        public IIndexableProperty<string, double> FloatValue { get; }

        private T GetValueOrDefault<T>(string name) => TryGet(name, out IBomParameter parameter) ? parameter.GetValue<T>() : default(T);

        /// <summary>Writing a value sets it on the existing parameter (in its own type), or adds a new parameter.</summary>
        private void SetValue<T>(string name, T value)
        {
            if (TryGet(name, out IBomParameter parameter))
                parameter.SetValue(value);
            else
                Set(name, value);
        }
    }
}
