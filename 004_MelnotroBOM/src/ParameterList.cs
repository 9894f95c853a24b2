using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM
{
    /// <summary>
    /// Ordered name/value parameters with case-insensitive names, read from and written to
    /// "Name1=Value1|Name2=Value2" strings.
    /// </summary>
    public class ParameterList : IParameterList, ICopyable<IParameterList>
    {
        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ParameterList()
        {
        }

        public ParameterList(IEnumerable<KeyValuePair<string, string>> nameValuePairs)
        {
            SetParameters(nameValuePairs);
        }

        public static ParameterList FromString(string parameters, bool useQuotes = true, char quoteChar = Consts.QuoteChar)
        {
            var result = new ParameterList();
            result.SetParameters(parameters, useQuotes, quoteChar);
            return result;
        }

        public static ParameterList FromString(string parameters, char delimiter, bool useQuotes = true, char quoteChar = Consts.QuoteChar)
        {
            var result = new ParameterList();
            result.SetParameters(parameters, delimiter, useQuotes, quoteChar);
            return result;
        }

        public static ParameterList FromEnumerable(IEnumerable<KeyValuePair<string, string>> nameValuePairs)
        {
            return new ParameterList(nameValuePairs);
        }

        public string this[string name]
        {
            get { return TryGet(name, out string value) ? value : throw new KeyNotFoundException($"Parameter not found: {name}."); }
            set { Set(name, value); }
        }

        public virtual IEnumerable<string> Names => names;

        public virtual int Count => names.Count;

        public virtual bool Contains(string name) => name != null && values.ContainsKey(name);

        public virtual bool TryGet(string name, out string value)
        {
            value = null;
            return name != null && values.TryGetValue(name, out value);
        }

        public bool TryGet<T>(string name, out T value)
        {
            value = default(T);
            return TryGet(name, out string str) && ConvertFrom<string>.TryToType(str, out value);
        }

        public bool TryGet<T>(string name, out T? value) where T : struct
        {
            if (TryGet(name, out T typed))
            {
                value = typed;
                return true;
            }
            value = null;
            return false;
        }

        public string Get(string name, string defaultValue = "")
        {
            return TryGet(name, out string value) ? value : defaultValue;
        }

        public T Get<T>(string name, T defaultValue = default(T))
        {
            return TryGet(name, out T value) ? value : defaultValue;
        }

        public T? GetNullable<T>(string name, T? defaultValue = null) where T : struct
        {
            return TryGet(name, out T? value) ? value : defaultValue;
        }

        public virtual void Set(string name, string value)
        {
            if (!values.ContainsKey(name))
                names.Add(name);
            values[name] = value ?? string.Empty;
        }

        public void Set<T>(string name, T value)
        {
            if (value == null)
                Remove(name);
            else
                Set(name, ConvertFrom<T>.ToString(value));
        }

        public void Set<T>(string name, T? value) where T : struct
        {
            if (value.HasValue)
                Set(name, value.Value);
            else
                Remove(name);
        }

        /// <summary>Adds the parameter or replaces its value; true when it was new.</summary>
        public bool Add(string name, string value)
        {
            var added = !Contains(name);
            Set(name, value);
            return added;
        }

        public bool Add<T>(string name, T value)
        {
            var added = !Contains(name);
            Set(name, value);
            return added && Contains(name);
        }

        public bool Add<T>(string name, T? value) where T : struct
        {
            var added = !Contains(name);
            Set(name, value);
            return added && Contains(name);
        }

        public virtual bool Remove(string name)
        {
            if (name == null || !values.Remove(name))
                return false;
            names.RemoveAt(names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)));
            return true;
        }

        public virtual void Clear()
        {
            names.Clear();
            values.Clear();
        }

        public void SetParameters(string parameters, bool useQuotes = true, char quoteChar = Consts.QuoteChar, bool clear = true)
        {
            SetParameters(parameters, Consts.ParameterDelimiter, useQuotes, quoteChar, clear);
        }

        public void SetParameters(string parameters, char delimiter, bool useQuotes = true, char quoteChar = Consts.QuoteChar, bool clear = true)
        {
            SetParameters(parameters, new[] { delimiter }, useQuotes, quoteChar, clear);
        }

        public void SetParameters(string parameters, char[] delimiters, bool useQuotes = true, char quoteChar = Consts.QuoteChar, bool clear = true)
        {
            if (clear)
                Clear();
            if (string.IsNullOrEmpty(parameters))
                return;

            var items = useQuotes ? parameters.SplitOutsideQuotes(delimiters, quoteChar) : parameters.Split(delimiters);
            foreach (var item in items)
            {
                if (string.IsNullOrWhiteSpace(item))
                    continue;
                var separator = item.IndexOf('=');
                var name = (separator < 0 ? item : item.Substring(0, separator)).Trim();
                var value = separator < 0 ? string.Empty : item.Substring(separator + 1);
                Set(name, useQuotes ? value.Unquote(quoteChar) : value);
            }
        }

        /// <summary>Sets parameters from a flat name, value, name, value... sequence.</summary>
        public void SetParameters(IEnumerable<string> nameValues, bool clear = true)
        {
            if (clear)
                Clear();
            using (var enumerator = nameValues.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var name = enumerator.Current;
                    var value = enumerator.MoveNext() ? enumerator.Current : string.Empty;
                    Set(name, value);
                }
            }
        }

        public void SetParameters(IEnumerable<KeyValuePair<string, string>> nameValuePairs, bool clear = true)
        {
            if (clear)
                Clear();
            foreach (var pair in nameValuePairs.ToList())
                Set(pair.Key, pair.Value);
        }

        public string AsString(bool nameToUpper = false, bool useQuotes = true, char quoteChar = Consts.QuoteChar, bool quoteSpace = false)
        {
            return AsString(Consts.ParameterDelimiter, nameToUpper, useQuotes, quoteChar, quoteSpace);
        }

        public string AsString(char delimiter, bool nameToUpper = false, bool useQuotes = true, char quoteChar = Consts.QuoteChar, bool quoteSpace = false)
        {
            var specialChars = quoteSpace ? new[] { delimiter, ' ' } : new[] { delimiter };
            return string.Join(delimiter.ToString(), this.Select(pair =>
                (nameToUpper ? pair.Key.ToUpperInvariant() : pair.Key) + "=" +
                (useQuotes ? pair.Value.QuoteIfNeeded(quoteChar, specialChars) : pair.Value)));
        }

        public virtual IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return names.Select(name => new KeyValuePair<string, string>(name, values[name])).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Assign(IParameterList other)
        {
            SetParameters(other, true);
        }

        public void CopyFrom(IParameterList source)
        {
            Assign(source);
        }

        public void CopyTo(IParameterList destination)
        {
            destination.SetParameters(this, true);
        }

        public override string ToString()
        {
            return AsString();
        }
    }

    public static class ParameterListExtensions
    {
        /// <summary>The object as something that reads itself from a parameter list.</summary>
        public static IImportable<IParameterList> AsImportable(this object obj)
        {
            return (IImportable<IParameterList>)obj;
        }

        /// <summary>The object as something that writes itself to a parameter list.</summary>
        public static IExportable<IParameterList> AsExportable(this object obj)
        {
            return (IExportable<IParameterList>)obj;
        }

        /// <summary>
        /// Copies the pairs into the list without clearing it; existing names get the new value only when
        /// <paramref name="overwriteExisting"/> is set.
        /// </summary>
        public static void SetParameters(this IParameterList parameters, IEnumerable<KeyValuePair<string, string>> nameValuePairs, bool overwriteExisting)
        {
            foreach (var pair in nameValuePairs.ToList())
            {
                if (overwriteExisting || !parameters.Contains(pair.Key))
                    parameters.Set(pair.Key, pair.Value);
            }
        }
    }
}
