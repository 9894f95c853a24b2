using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.Infrastructure.Wpf.Extensions
{
    public static class ViewModelCollectionExtensions
    {
        /// <summary>
        /// View-model variant of SynchronizeWith: removed view models are disposed; each view
        /// model added or removed is reported afterwards. Tells whether the list changed.
        /// </summary>
        public static bool SynchronizeVMWith<TSource, TTarget>(this IList<TTarget> target, IEnumerable<TSource> source,
            Func<TSource, TTarget, bool> match, Func<TSource, TTarget> create, Action<TSource, TTarget> update = null,
            Action<TTarget> added = null, Action<TTarget> removed = null)
        {
            var before = target.ToList();
            target.SynchronizeWith(source, match ?? ((src, dst) => false), create, item =>
            {
                removed?.Invoke(item);
                (item as IDisposable)?.Dispose();
            }, update);
            foreach (var item in target.Where(i => !before.Contains(i)).ToList())
                added?.Invoke(item);
            return !before.SequenceEqual(target);
        }
    }
}
