/*
 * Event data that carries a single category search source key, set once in the constructor.
 */
using System;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class CategoryContextEventArgs : EventArgs
    {
        public CategoryContextEventArgs(string categorySearchSourceKey)
        {
            CategorySearchSourceKey = categorySearchSourceKey;
        }

        public string CategorySearchSourceKey { get; }
    }
}
