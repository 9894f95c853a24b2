using System;

namespace Melnotro.BOM
{
    /// <summary>
    /// An indexed property backed by a getter and a setter.
    /// </summary>
    public sealed class IndexableProperty<TIndex, TValue> : IIndexableProperty<TIndex, TValue>, IReadOnlyIndexableProperty<TIndex, TValue>
    {
        private readonly Func<TIndex, TValue> getter;
        private readonly Action<TIndex, TValue> setter;

        public IndexableProperty(Func<TIndex, TValue> getter, Action<TIndex, TValue> setter)
        {
            this.getter = getter;
            this.setter = setter;
        }

        public TValue this[TIndex index]
        {
            get { return getter(index); }
            set { setter(index, value); }
        }
    }
}
