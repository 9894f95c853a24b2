/*
 * Keyed collection whose keys ignore letter case: each key passes through the base conversion and
 * is then upper-cased.
 */
using ProtoBuf;
using MELMELIA.Common;

namespace MELMELIA.Collections
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true)]
    public class CaselessStringKeyCollection<T> : StringKeyCollection<T> where T : IHasKey
    {
        public CaselessStringKeyCollection()
        {}

        public CaselessStringKeyCollection(System.Collections.Generic.IEnumerable<T> items):base(items)
        {}

        protected override string ConvertKey(string key)
        {
            // Invariant upper-casing ignores the current culture, so "pin" and "PIN" both become
            // "PIN" and find the same item.
            return base.ConvertKey(key).ToUpperInvariant();
        }
    }
}
