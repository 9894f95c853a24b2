/*
 * A named, abstract group of properties. Disposing the group also disposes Content when it is
 * IDisposable. A null Content makes HasContent false, and NoContentText is shown instead.
 */
using System;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public abstract partial class PropertiesGroup : IDisposable
    {
        public PropertiesGroup(string fullViewPath)
        {
            FullViewPath = fullViewPath;
        }

        public abstract string DisplayName { get; }

        public abstract object Content { get; }

        public virtual void Dispose()
        {
            ( Content as IDisposable )?.Dispose();
        }

        public string FullViewPath { get; }
        public virtual string NoContentText => "No item selected";
        public virtual bool HasContent => Content != null;
    }
}
