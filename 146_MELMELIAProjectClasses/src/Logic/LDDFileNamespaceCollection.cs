/*
 * A two-level store: each namespace maps to its own string-keyed collection of elements. A
 * namespace's collection is created on its first Add and is never removed by RemoveKey, only by
 * Clear. Lookups through the indexers or TryGetValue return default or false for a missing
 * namespace or key rather than throwing. Enumeration yields one (namespace, element) pair per
 * element, walking the namespaces in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses.Logic
{
    public class LDDFileNamespaceCollection<T> : IEnumerable<LDDFileNamespacePair<T>>
        where T : IHasKey, ICloneable
    {
        /// <summary>
        /// A namespace is a key here exactly when Add has put an element into it at least once
        /// since the last Clear.
        /// </summary>
        private readonly Dictionary<LDDFileNamespace, StringKeyCollection<T>> m_namespaces = new Dictionary<LDDFileNamespace, StringKeyCollection<T>>();

        public T this[LDDFileNamespacePair<string> key]
        {
            get
            {
                // Both levels are tested first, so a missing namespace or key gives default
                // instead of an exception.
                if (this.m_namespaces.ContainsKey(key.Namespace) && this.m_namespaces[key.Namespace].ContainsKey(key.Element))
                {
                    return this.m_namespaces[key.Namespace][key.Element];
                }
                else
                {
                    return default;
                }
            }
        }

        public T this[LDDFileNamespace ns, string key]
        {
            get
            {
                if (this.m_namespaces.ContainsKey(ns) && this.m_namespaces[ns].ContainsKey(key))
                {
                    return this.m_namespaces[ns][key];
                }
                else
                {
                    return default;
                }
            }
        }

        public IEnumerable<LDDFileNamespace> Namespaces => this.m_namespaces.Keys;

        public ReadOnlyStringKeyCollection<T> this[LDDFileNamespace ns]
        {
            get
            {
                return this.AsReadOnly(ns);
            }
        }

        public LDDFileNamespaceCollection()
        {
        }

        /// <summary>
        /// The delegate picks each element's namespace; each element then goes through Add, with
        /// its null checks.
        /// </summary>
        public LDDFileNamespaceCollection(ICollection<T> collection, Func<T, LDDFileNamespace> getNamespace)
        {
            foreach (T item in collection)
            {
                this.Add(getNamespace(item), item);
            }
        }

        public IEnumerator<LDDFileNamespacePair<T>> GetEnumerator()
        {
            foreach (LDDFileNamespace ns in this.m_namespaces.Keys)
            {
                StringKeyCollection<T> namespaceLDDs = this.m_namespaces[ns];
                foreach (T ldd in namespaceLDDs)
                {
                    // A new pair is built for every element; order follows the dictionary and each
                    // inner collection.
                    yield return new LDDFileNamespacePair<T>() { Namespace = ns, Element = ldd };
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public ReadOnlyStringKeyCollection<T> AsReadOnly(LDDFileNamespace ns)
        {
            if (this.m_namespaces.ContainsKey(ns))
            {
                return this.m_namespaces[ns].AsReadOnly();
            }
            else
            {
                // A fresh empty collection is returned and not stored, so asking for an unknown
                // namespace does not create it.
                return (new StringKeyCollection<T>()).AsReadOnly();
            }
        }

        public void Add(LDDFileNamespace ns, T elem)
        {
            if (ns == null || elem == null)
            {
                throw new ArgumentNullException();
            }

            if (!this.m_namespaces.ContainsKey(ns))
            {
                // Created on demand, the first time an element goes into this namespace.
                this.m_namespaces.Add(ns, new StringKeyCollection<T>());
            }

            this.m_namespaces[ns].Add(elem);
        }

        public bool RemoveKey(LDDFileNamespace ns, string key)
        {
            if (ns == null || key == null)
            {
                throw new ArgumentNullException();
            }

            // Short-circuits to false for an unknown namespace. Removing the last element leaves
            // an empty collection in the dictionary.
            return this.m_namespaces.ContainsKey(ns) && this.m_namespaces[ns].RemoveKey(key);
        }

        public bool ContainsKey(LDDFileNamespace ns, string key)
        {
            if (ns == null || key == null)
            {
                throw new ArgumentNullException();
            }

            return this.m_namespaces.ContainsKey(ns) && this.m_namespaces[ns].ContainsKey(key);
        }

        public bool TryGetValue(LDDFileNamespace ns, string key, out T elem)
        {
            // No explicit null check here, unlike ContainsKey and RemoveKey.
            if (this.m_namespaces.ContainsKey(ns))
            {
                return this.m_namespaces[ns].TryGetValue(key, out elem);
            }
            else
            {
                elem = default;
                return false;
            }
        }

        public void RefreshKeys(LDDFileNamespace ns)
        {
            if (this.m_namespaces.ContainsKey(ns))
            {
                this.m_namespaces[ns].RefreshKeys();
            }
            else
            {
                // Unlike the lookups, refreshing an unknown namespace throws KeyNotFoundException.
                throw new KeyNotFoundException();
            }
        }

        public void Clear()
        {
            this.m_namespaces.Clear();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is LDDFileNamespaceCollection<T> other))
            {
                return false;
            }

            // Namespace sets must match, empty namespaces included; then each namespace's elements
            // are compared as sets. For example, namespace A holding [x, y] equals A holding [y,
            // x].
            if (!this.m_namespaces.Keys.IsSameSet(other.m_namespaces.Keys))
            {
                return false;
            }

            foreach (LDDFileNamespace ns in this.m_namespaces.Keys)
            {
                if (!this.m_namespaces[ns].IsSameSet(other.m_namespaces[ns]))
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Only namespace hashes are XORed, so order does not matter and elements are ignored;
            // equal collections have equal namespace sets and so equal hashes.
            int retVal = 0;
            foreach (var ns in this.m_namespaces.Keys)
            {
                retVal ^= ns.GetHashCode();
            }

            return retVal;
        }

        public LDDFileNamespaceCollection<T> Clone()
        {
            LDDFileNamespaceCollection<T> newCollection = new LDDFileNamespaceCollection<T>();
            // Flattens to (namespace, element) pairs. A namespace whose collection is empty yields
            // no pair, so it does not appear in the clone.
            var dataClones = this.m_namespaces.SelectMany(x => x.Value, (x, y) => new { x.Key, Data = y });
            foreach (var data in dataClones)
            {
                // Each element is cloned and re-added through Add, so the copy holds no element
                // shared with the original.
                newCollection.Add(data.Key, (T)data.Data.Clone());
            }

            return newCollection;
        }
    }
}
