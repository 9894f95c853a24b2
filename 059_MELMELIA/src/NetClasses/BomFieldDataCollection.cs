/*
 * Holds a row's field data keyed by field name, ignoring case. When two entries share a name the
 * later one replaces the earlier, so Count can be smaller than the number of inputs. The indexer
 * uses TryGetValue and returns the default for an unknown name instead of throwing, and
 * enumeration yields the stored values.
 */
namespace MELMELIA.NetClasses
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class BomFieldDataCollection : IEnumerable<BomFieldData>
    {
        private readonly Dictionary<string, BomFieldData> m_dictByName = new Dictionary<string, BomFieldData>(StringComparer.OrdinalIgnoreCase);

        public BomFieldDataCollection(IEnumerable<BomFieldData> data)
        {
            foreach (var d in data)
            {
                this.m_dictByName[d.Field.Name] = d;
            }
        }

        public int Count => this.m_dictByName.Count;

        public IEnumerable<string> Fields => this.m_dictByName.Keys;

        public BomFieldData this[string fieldName]
        {
            get
            {
                this.m_dictByName.TryGetValue(fieldName, out var value);
                return value;
            }
        }

        public bool ContainsFieldByName(string name)
        {
            return this.m_dictByName.ContainsKey(name);
        }

        /// <summary>
        /// Scans the stored values one by one, comparing them with their own equality.
        /// </summary>
        public bool Contains(BomFieldData fieldData)
        {
            return this.m_dictByName.ContainsValue(fieldData);
        }

        public IEnumerator<BomFieldData> GetEnumerator()
        {
            return this.m_dictByName.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
