using System;
using System.Linq.Expressions;

namespace Melnotro.Infrastructure.Data
{
    /// <summary>
    /// Records the changes of one object graph: the root and what the selectors reach from it.
    /// </summary>
    public class ObjectGraphStateTracker<T> : ObjectStateTracker
    {
        private readonly ObjectGraphTracker graph;

        public ObjectGraphStateTracker(T root, params Expression<Func<T, object>>[] selectors)
        {
            graph = ObjectGraphTracker.Create(root, selectors);
            RegisterSource(graph);
        }

        public T Root => (T)graph.Root;
    }
}
