/*
 * A category whose membership is decided by a predicate supplied at construction.
 */
using System;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.AppsCommon.Categories
{
    public abstract class BuiltInCategory<T> : Category<T>
    {
        private readonly Predicate<T> m_filterMatcher;
        
        protected BuiltInCategory(string displayName, Predicate<T> filterMatcher) : base(displayName)
        {
            m_filterMatcher = filterMatcher;
        }

        /// <summary>
        /// The device query argument is not used; membership depends only on the stored predicate
        /// applied to the element.
        /// </summary>
        public override bool ElementInCategory(IDeviceSelectorQueryService deviceQuery, T element)
        {
            return m_filterMatcher.Invoke(element);
        }
    }
}
