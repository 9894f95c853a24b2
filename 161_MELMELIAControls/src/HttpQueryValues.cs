using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Controls
{
    /// <summary>Name/value pairs of a URL query, in the order added; ToString gives the escaped query text.</summary>
    public class HttpQueryValues : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly List<KeyValuePair<string, string>> m_values = new List<KeyValuePair<string, string>>();

        public void Add(string name, string value)
        {
            m_values.Add(new KeyValuePair<string, string>(name, value));
        }

        public void Add(HttpQueryValues values)
        {
            m_values.AddRange(values.m_values);
        }

        public override string ToString()
        {
            return string.Join("&", m_values.Select(v =>
                System.Uri.EscapeDataString(v.Key) + "=" + System.Uri.EscapeDataString(v.Value ?? string.Empty)));
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => m_values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
