using System;
using System.Collections.Generic;

namespace Melnotro.BOM
{
    /// <summary>
    /// A list of pairs that can be filled with a collection initializer: <c>{ { a, b }, ... }</c>.
    /// </summary>
    public class TupleList<T1, T2> : List<Tuple<T1, T2>>
    {
        public TupleList()
        {
        }

        public TupleList(IEnumerable<Tuple<T1, T2>> items)
            : base(items)
        {
        }

        public void Add(T1 item1, T2 item2)
        {
            Add(Tuple.Create(item1, item2));
        }
    }
}
